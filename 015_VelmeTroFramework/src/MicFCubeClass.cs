/*
 * Describes one fluorescence filter cube position. Its data comes from the cube's property indexer
 * and from a FluoInfo lookup keyed by the cube name, built over the application's
 * Libraries\HWModel folder. ReadInitialSettings first reads the name and uses it to fetch the
 * filter, mirror, dazzle and description texts. It then reads the methods, wavelengths,
 * specialties, bands and filter set from the indexer; an absent property leaves the earlier value
 * in place. The constructor reads once without refreshing the indexer, while Update refreshes it
 * first. IsValidMethod, IsMultiband and GetFirstMethod work only on the cached strings.
 */
using System;
using System.Diagnostics;

using VelmeTro.Framework;
using VelmeTro.Framework.Diagnostics;
using VelmeTro.Framework.HardwareInfo;

namespace VelmeTro.Framework
{
    /// <summary>
    /// MicFCubeClass
    /// </summary>
    public class MicFCubeClass : MicItemBaseClass
    {
        /// <summary>
        /// Set only from the cube's specialties property, which must contain "TIRF". If that
        /// property is missing, the flag keeps its earlier value.
        /// </summary>
        protected Boolean _bTIFTCube = false;
        protected string _sName = "?";
        protected string _sMethods = "";
        protected string _sFirstMethod = "";
        /// <summary>
        /// IsMultiband treats "", "-" and "--" as a single band, so this default means single-band.
        /// </summary>
        protected string _sEmitterBands = "-";
        /// <summary>
        /// Stays -1 when there is no indexer. The FluoInfo fallback gives only 1 or 0, while the
        /// indexer value is taken as it is.
        /// </summary>
        protected Int32 _iDazzle = -1;
        /// <summary>
        /// Each wavelength field stays -1 until its matching property has been found.
        /// </summary>
        protected Int32 _iExciterMin = -1;
        protected Int32 _iExciterMax = -1;
        protected Int32 _iEmitterMin = -1;
        protected Int32 _iEmitterMax = -1;
        protected Int32 _iBeamsplitterWavelength = -1;
        /// <summary>
        /// These five texts come from the FluoInfo lookup at the end of each read, not from the
        /// indexer.
        /// </summary>
        protected string _sExcitationRange = "";
        protected string _sExcitationFilter = "";
        protected string _sDichromaticMirror = "";
        protected string _sSuppressionFilter = "";
        protected string _sDescription = "";
        protected string _sFilterset = "";

        public MicFCubeClass(Int32 iPos, ComponentPropertyIndexer cpi)
        {
            theTraceSwitcher = new TraceSwitch("MicFCubeClass", "The Alrinor 'MicFCubeClass' Tracer");
            IxleNor.Enter(theTraceSwitcher.TraceVerbose, "MicFCubeClass.MicFCubeClass()");
            IxleNor.Trace(theTraceSwitcher.TraceVerbose, "$Header: /RALVONO/Models/HWModelWrp/MicItemClass.cs 42    10/03/05 11:19 Devuser-a $");

            _iPosition = iPos;
            _CPI = cpi;
            ReadInitialSettings(false);

            IxleNor.Leave(theTraceSwitcher.TraceVerbose, "MicFCubeClass.MicFCubeClass()");
        }
        protected override void ReadInitialSettings(bool bNativeRead)
        {
            string sFluoInfoLib = "";
            string sExcFilter = "-", sExcRange = "-", sDichroic = "-", sEmFilter = "-", sDazzle = "-", sDesc = "-";

            FluoInfo _SFluo = null;
            MicPropertyBaseClass cpp = null;

            // A new FluoInfo is built on every read, before the indexer check, even when _CPI is
            // null and the lookup is never used.
            sFluoInfoLib = GetRALVONORootDirectory();
            _SFluo = new FluoInfo(sFluoInfoLib);
            if (_CPI != null)
            {
                if (bNativeRead == true)
                {
                    _CPI.Update();
                }
                cpp = _CPI.GetByPID((Int32)Properties.ILFluoName);
                if (cpp != null)
                {
                    // The name must be read first, because it is the key for the FluoInfo lookup
                    // just below. If the name property is missing, the lookup uses the previous
                    // name, which is "?" on the first read.
                    _sName = cpp.ValueString;
                }
                if (_SFluo != null)
                {
                    _SFluo.GetFluoInfo(_sName, out sExcRange, out sExcFilter, out sDichroic, out sEmFilter, out sDazzle, out sDesc);
                }

                cpp = _CPI.GetByPID((Int32)Properties.ILFluoSupportedImagingMethodName);
                if (cpp != null)
                {
                    _sMethods = cpp.ValueString;
                }
                // The indexer's dazzle value wins. Only when that property is absent is the
                // FluoInfo flag used: the text "1" gives 1, and anything else, "-" included, gives
                // 0.
                cpp = _CPI.GetByPID((Int32)Properties.ILDazzleProtect);
                if (cpp != null)
                {
                    _iDazzle = cpp.ValueInt;
                }
                else
                {
                    if (_SFluo != null)
                    {
                        if (sDazzle == "1")
                            _iDazzle = 1;
                        else
                            _iDazzle = 0;
                    }
                }
                cpp = _CPI.GetByPID((Int32)Properties.ILFluoExciterWavelengthMin);
                if (cpp != null)
                {
                    _iExciterMin = cpp.ValueInt;
                }
                cpp = _CPI.GetByPID((Int32)Properties.ILFluoExciterWavelengthMax);
                if (cpp != null)
                {
                    _iExciterMax = cpp.ValueInt;
                }
                cpp = _CPI.GetByPID((Int32)Properties.ILFluoEmitterWavelengthMin);
                if (cpp != null)
                {
                    _iEmitterMin = cpp.ValueInt;
                }
                cpp = _CPI.GetByPID((Int32)Properties.ILFluoEmitterWavelengthMax);
                if (cpp != null)
                {
                    _iEmitterMax = cpp.ValueInt;
                }
                cpp = _CPI.GetByPID((Int32)Properties.ILFluoBeamsplitterWavelength);
                if (cpp != null)
                {
                    _iBeamsplitterWavelength = cpp.ValueInt;
                }
                cpp = _CPI.GetByPID((Int32)Properties.ILFluoAdditionalData);
                if (cpp != null)
                {
                    // This is a substring test, so any specialties text that contains "TIRF" sets
                    // the flag. The objective class needs an exact "TIRF".
                    if (cpp.ValueString.IndexOf("TIRF") != -1)
                    {
                        _bTIFTCube = true;
                    }
                    else
                        _bTIFTCube = false;
                }
                cpp = _CPI.GetByPID((Int32)Properties.ILFluoEmitterBands);
                if (cpp != null)
                {
                    _sEmitterBands = cpp.ValueString;
                }
                cpp = _CPI.GetByPID((Int32)Properties.ILFluoBaseName);
                if (cpp != null)
                {
                    _sFilterset = cpp.ValueString;
                }
                // _SFluo was created just above, so these texts are replaced on every read that
                // has an indexer.
                if (_SFluo != null)
                {
                    _sExcitationRange = sExcRange;
                    _sExcitationFilter = sExcFilter;
                    _sDichromaticMirror = sDichroic;
                    _sSuppressionFilter = sEmFilter;
                    _sDescription = sDesc;
                }

                // With an empty methods text, _sFirstMethod is not recomputed and keeps its
                // earlier value.
                if (_sMethods != "")
                {
                    _sFirstMethod = GetFirstMethod();
                }
            }
        }
        public override void Update()
        {
            ReadInitialSettings(true);
        }
        /// <summary>
        /// Plain substring test on the whole methods text, not split on ";": "B" matches "A;BC". An
        /// empty sMethod returns true, since IndexOf("") gives 0. An empty methods text rejects any
        /// non-empty method.
        /// </summary>
        public bool IsValidMethod(string sMethod)
        {
            Int32 iIndex = -1;
            iIndex = _sMethods.IndexOf(sMethod, 0);
            if (iIndex > -1)
            {
                return (true);
            }
            return (false);
        }
        /// <summary>
        /// True for any bands text other than "", "-" or "--". A cube without the bands property
        /// keeps "-" and counts as single-band.
        /// </summary>
        public bool IsMultiband()
        {
            if (_sEmitterBands != "" && _sEmitterBands != "-" && _sEmitterBands != "--")
            {
                return (true);
            }
            return (false);
        }
        /// <summary>
        /// Returns the text before the first ";": "A;B" gives "A". With no ";", the whole text is
        /// returned if it has at least two characters, so a one-character text gives "". A leading
        /// ";" (index 0) also takes the second branch: ";B" comes back whole.
        /// </summary>
        protected string GetFirstMethod()
        {
            string sFirstMethod = "";
            Int32 iPos = -1;
            iPos = _sMethods.IndexOf(";", 0);
            if (iPos > 0)
            {
                sFirstMethod = _sMethods.Substring(0, iPos);
            }
            else
            {
                if (_sMethods.Length > 1)
                {
                    sFirstMethod = _sMethods;
                }
            }
            return (sFirstMethod);
        }
        public string Name
        {
            get
            {
                return (_sName);
            }
        }
        public string Methods
        {
            get
            {
                return (_sMethods);
            }
        }
        public Int32 DazzleProtect
        {
            get { return (_iDazzle); }
        }
        public string FirstMethod
        {
            get
            {
                return (_sFirstMethod);
            }
        }
        public string EmitterBands
        {
            get
            {
                return (_sEmitterBands);
            }
        }
        public Int32 ExciterWavelengthMin
        {
            get
            {
                return (_iExciterMin);
            }
        }
        public Int32 ExciterWavelengthMax
        {
            get
            {
                return (_iExciterMax);
            }
        }
        public Int32 EmitterWavelengthMin
        {
            get
            {
                return (_iEmitterMin);
            }
        }
        public Int32 EmitterWavelengthMax
        {
            get
            {
                return (_iEmitterMax);
            }
        }
        public Int32 BeamsplitterWavelength
        {
            get
            {
                return (_iBeamsplitterWavelength);
            }
        }
        public bool IsTIFTCube
        {
            get { return (_bTIFTCube); }
        }
        public string ExcitationRange
        {
            get { return (_sExcitationRange); }
        }
        public string ExcitationFilter
        {
            get { return (_sExcitationFilter); }
        }
        public string DichromaticMirror
        {
            get { return (_sDichromaticMirror); }
        }
        public string SuppressionFilter
        {
            get { return (_sSuppressionFilter); }
        }
        public string Description
        {
            get { return (_sDescription); }
        }
        public string Filterset
        {
            get { return (_sFilterset); }
        }
    }
}
