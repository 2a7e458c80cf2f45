using System;
using VelmeTro.Framework.Diagnostics;

namespace VelmeTro.Framework
{
    /// <summary>
    /// acquisition by Autofocus module
    /// </summary>
    public class MicAutofocusClass
    {
        private bool _bInitialized = false;
        private HardwareModel.DCAutofocusInit _DCAFInitObject = null;
        private HardwareModel.Autofocus _DCAFObject = null;
        private MicroscopeBaseClass _theMicroscope = null;
        private HardwareModel.Unit _theImageSource = null;
        private HardwareModel.Unit _theAFUnit = null;

        /// <summary>
        /// Start direction for extended AF
        /// </summary>
        public enum STARTMODE { FromUpperThreshold, FromCurrentPosition };

        /// <summary>
        /// Defaults to starting from the current position until StartMode is set.
        /// </summary>
        private STARTMODE _iExtAFMode = STARTMODE.FromCurrentPosition;

        /// <summary>
        /// Extended AF modus - gets or sets the start mode
        /// </summary>
        public STARTMODE StartMode
        {
            get { return _iExtAFMode; }
            set { _iExtAFMode = value; }
        }

        /// <summary>
        /// returns initialized state (true if object is already initialized; otherwise false)
        /// </summary>
        public bool IsInitialized
        {
            get { return _bInitialized; }
        }

        /// <summary>
        /// gets the DC Autofocus adjustment object
        /// </summary>
        public HardwareModel.Autofocus theDCAFObject
        {
            get { return _DCAFObject; }
        }
        /// <summary>
        /// gets the DC Autofocus initialization object
        /// </summary>
        public HardwareModel.DCAutofocusInit theDCAFInitObject
        {
            get { return _DCAFInitObject; }
        }
        /// <summary>
        /// gets the Autofocus (hardware) unit object
        /// </summary>
        public HardwareModel.Unit theAFUnit
        {
            get { return _theAFUnit; }
        }

        /// <summary>
        /// constructor
        /// </summary>
        public MicAutofocusClass(MicroscopeBaseClass MicBase, HardwareModel.Unit theAF, HardwareModel.Unit theImageSource)
        {
            // Fields start null on a new instance, so these checks always pass and each argument
            // is stored as given, including null.
            if (_theMicroscope == null)
            {
                _theMicroscope = MicBase;
            }
            if (_theImageSource == null)
            {
                _theImageSource = theImageSource;
            }
            if (_theAFUnit == null)
            {
                _theAFUnit = theAF;
            }
        }

        /// <summary>
        /// initializes the AutofocusClass (only possible if all framework objects (like MicroscopeBaseClass, MicroscopeClass, CameraClass) are already initialized)
        /// </summary>
        /// <returns>true on success, otherwise false</returns>
        public bool Initialize()
        {
            // Both the microscope and the image source are required because they are handed to the
            // init object below.
            if (_theMicroscope == null)
            {
                return false; //uninitialized AutofocusClass not applicable
            }
            if (_theImageSource == null)
            {
                return false; //uninitialized AutofocusClass not applicable
            }


            try
            {
                // Without an autofocus unit there are no interfaces to look up.
                if (_theAFUnit != null)
                {
                    HardwareModel.Interface theInterface = null;
                    HardwareModel.Interfaces theInterfaces = _theAFUnit.GetInterfaces();

                    if (theInterfaces != null)
                    {
                        theInterface = theInterfaces.FindInterface(12545); //autofocus initialization interface
                        if (theInterface != null)
                        {
                            _DCAFInitObject = (HardwareModel.DCAutofocusInit)theInterface.GetObject();
                        }
                        else
                        {
                            return false; //interface not found!
                        }
                        theInterface = theInterfaces.FindInterface(12544); //autofocus adjustment interface
                        if (theInterface != null)
                        {
                            _DCAFObject = (HardwareModel.Autofocus)theInterface.GetObject();
                        }
                        else
                        {
                            return false; //interface not found!
                        }

                        // The casts above return null only if GetObject itself returned null, so
                        // this check can still fail after both interfaces were found; then nothing
                        // is configured and the object stays uninitialized.
                        if (_DCAFInitObject != null && _DCAFObject != null)
                        {
                            // Microscope, parameters file and image source are set only after both
                            // interface objects exist, so a failed lookup leaves the init object
                            // unconfigured.
                            _DCAFInitObject.SetMicroscope(_theMicroscope.theUnit); //microscope on system to be handled

                            _DCAFInitObject.SetParametersFileName("autofocus.xml");
                            
                            _DCAFInitObject.SetImageSource(_theImageSource); //source of images to be evaluated

                            // Set only on this path; any earlier return or caught exception leaves
                            // IsInitialized false, though the interface objects fetched so far
                            // stay stored.
                            _bInitialized = true;
                            return true; //initialization successful
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            catch (HardwareModel.Exception exc)
            {
                string _errTxt = exc.GetErrorText();
                IxleNor.Trace(true, "Exception Message: {0}; ErrorText: {1}; Source: {2}; StackTrace: {3}", _errTxt, _errTxt, exc.Source, exc.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// Calls autofocus in near range mode - AF direction depends on property StartMode
        /// </summary>
        public void ExecuteNearRangeAF()
        {
            try
            {
                // A null adjustment object, meaning Initialize failed or was never called, makes
                // this a silent no-op.
                if (_DCAFObject != null)
                {

                    // RunAutofocus mode codes are paired by start mode: near range uses 0 from the
                    // upper threshold and 2 from the current position; wide range uses 1 and 3.
                    switch (_iExtAFMode)
                    {
                        case STARTMODE.FromUpperThreshold:
                            _DCAFObject.RunAutofocus(0);
                            break;
                        case STARTMODE.FromCurrentPosition:
                            _DCAFObject.RunAutofocus(2);
                            break;
                    }
                }

            }
            catch (HardwareModel.Exception exc)
            {
                IxleNor.Trace(true, "Exception Message: {0}; Source: {1}; StackTrace: {2}", exc.GetErrorText(), exc.Source, exc.StackTrace);
            }
        }

        /// <summary>
        /// Calls autofocus in farrange mode - AF direction depends on property StartMode
        /// </summary>
        public void ExecuteWideRangeAF()
        {
            try
            {
                if (_DCAFObject != null)
                {

                    // Same start-mode switch as the near-range call, each case shifted by one: 1
                    // from the upper threshold, 3 from the current position.
                    switch (_iExtAFMode)
                    {
                        case STARTMODE.FromUpperThreshold:
                            _DCAFObject.RunAutofocus(1);
                            break;
                        case STARTMODE.FromCurrentPosition:
                            _DCAFObject.RunAutofocus(3);
                            break;
                    }
                }

            }
            catch (HardwareModel.Exception exc)
            {
                IxleNor.Trace(true, "Exception Message: {0}; Source: {1}; StackTrace: {2}", exc.GetErrorText(), exc.Source, exc.StackTrace);
            }
        }
    }
}
