using System;
using System.Collections;

using VelmeTro.HardwareModel;
using VelmeTro.Framework.MicControl;

using ImagingInterfaces;

namespace VelmeTro.Framework.MicControl.Discovery
{
    /// <summary>
    /// Class that implements the stand interface for Discovery microscope.
    /// </summary>
    public class DiscoveryStand : Stand, IStandContrastMethods
    {
        /// <summary>
        /// Event which occurs when the contrast methods were changed.
        /// </summary>
        public event ContrastMethodChangedEventHandler ContrastMethodsChangedEvent;

        /// <summary>
        /// Class that represents the stand.
        /// </summary>
        private MicroscopeBaseClass stand;
        /// <summary>
        /// Count of contrast methods.
        /// </summary>
        private int contrastMethodCount;
        /// <summary>
        /// Array of all available contrast methods.
        /// </summary>
        private ArrayList methods = new ArrayList();
        /// <summary>
        /// Contrast method control
        /// </summary>
        private MicroscopeContrastControlClass contrastMethodCtrl;   
        /// <summary>
        /// Total magnification for camera.
        /// </summary>
        private double totalMagCamera;
        /// <summary>
        /// Model that reports calibration changes
        /// </summary>
        private CalibrationModel calibModel;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="root">The Discovery stand.</param>
        public DiscoveryStand(MicroscopeBaseClass root)
        {
            stand = root;
            if (stand != null)
            {
                calibModel = MicControlModel.CalibrationModel;
                if (calibModel != null)
                {
                    calibModel.CalibrationChanged +=
                        new VelmeTro.Framework.CalibrationChangedEventHandler(calibModel_CalibrationChanged);
                }

                if (stand.HasContrastControl)
                {
                    // The method list is captured once here; methods the control adds later are
                    // not listed in AllMethods.
                    contrastMethodCtrl = stand.theContrastControl;
                    contrastMethodCount = contrastMethodCtrl.theMethods.Count;

                    contrastMethodCtrl.StartAutoUpdate();
                    contrastMethodCtrl.OnCurrentValueChanged +=
                        new MicroscopeContrastControlClass.CurrentValueChanged(contrastMethodCtrl_OnCurrentValueChanged);

                    for (int i = 0; i < contrastMethodCount; i++)
                    {
                        methods.Add(new DiscoveryContrastMethod(contrastMethodCtrl.theMethods[i].Name));
                    }
                    // The camera magnification is cached here only when contrast control exists;
                    // TotalMagCamera reads the current value from the stand.
                    totalMagCamera = stand.dTMCameraport;
                }
            }
            else
            {
                // A null root is rejected, so the stand field is always non-null after
                // construction.
                throw new ArgumentException("root must not be null", "root");
            }
        }

        /// <summary>
        /// Remove registered events and Auto updates
        /// </summary>
        public override void Destroy()
        {
            if (calibModel != null)
            {
                calibModel.CalibrationChanged -= 
                    new VelmeTro.Framework.CalibrationChangedEventHandler(calibModel_CalibrationChanged);
            }

            // This repeats the constructor's condition, so contrastMethodCtrl is non-null whenever
            // it is unhooked here.
            if (stand != null && stand.HasContrastControl)
            {
                contrastMethodCtrl.StopAutoUpdate();
                contrastMethodCtrl.OnCurrentValueChanged -= 
                    new MicroscopeContrastControlClass.CurrentValueChanged(contrastMethodCtrl_OnCurrentValueChanged);
            }
        }

        /// <summary>
        /// Gets the name of the stand type.
        /// </summary>
        public override string Name
        {
            [System.Diagnostics.DebuggerStepThrough]
            get {
                return stand.MicroscopeName;
            }
        }

        /// <summary>
        /// Gets the total magnification of the current optic path including the
        /// telescope. (Optovar * Zoom * Objective + TelescopeObjective)
        /// </summary>
        public override double TotalMagCamera
        {
            [System.Diagnostics.DebuggerStepThrough]
            get {
                return stand.dTMCameraport;
            }
        }

        /// <summary>
        /// Determines the width of the current field of view.
        /// </summary>
        /// <value>Width of the field view in microns.</value>
        public override double CurrentFieldWidth
        {
            [System.Diagnostics.DebuggerStepThrough]
            get {
                // Returns -1 when there is no image source or no usable calibration.
                double fieldWidth = -1;

                IDisplaySource source = MicControlModel.ImageSource;
                if (source != null)
                {
                    source.InitialiseImageSource();
                    fieldWidth = this.GetCalibratedLength(source.CaptureXResolution);
                }
                return fieldWidth;
            }
        }

        /// <summary>
        /// Determines the height of the current field of view.
        /// </summary>
        /// <value>Height of the field view in microns.</value>
        public override double CurrentFieldHeight
        {
            [System.Diagnostics.DebuggerStepThrough]
            get {
                double fieldHeight = -1;

                IDisplaySource source = MicControlModel.ImageSource;
                if (source != null)
                {
                    source.InitialiseImageSource();
                    fieldHeight = this.GetCalibratedLength(source.CaptureYResolution);
                }
                return fieldHeight;
            }
        }

        // converts a length in pixels into microns using the current calibration
        private double GetCalibratedLength(double length)
        {
            // Returns -1 when the microscope is unsupported or the calibration is not positive.
            // Example: 0.5 µm per pixel times 1392 pixels gives 696 µm.
            double result = -1;

            // use the calibration only if the microscope is supported
            if (MicControlModel.CalibrationModel != null && MicControlModel.CalibrationModel.IsSupportedMicroscope)
            {
                // calc current calibration
                Calibration cal = MicControlModel.CalibrationModel.CalculateCurrentCalibration();
                // convert calibration to microns per pixel
                Calibration calMicPerPx = cal.ConvertTo(UnitStrings.Microns);
                double unitPerPixel = calMicPerPx.CalibrationValue;

                if (unitPerPixel > 0)
                {
                    result = length * unitPerPixel;
                }
            }

            return result;
        }

        /// <summary>
        /// Notify of changes through CurrentFieldDimensionsChanged.
        /// </summary>
        private void calibModel_CalibrationChanged(object sender, EventArgs e)
        {
            // A calibration change changes the field size, so field-dimension listeners are
            // notified.
            OnCurrentFieldDimensionsChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Gets all contrast methods.
        /// </summary>
        public ICollection AllMethods
        {
            [System.Diagnostics.DebuggerStepThrough]
            get {
                return methods;
            }
        }

        /// <summary>
        /// Gets or sets the current contrast method.
        /// </summary>
        public ContrastMethodInfo CurrentMethodInfo
        {
            [System.Diagnostics.DebuggerStepThrough]
            get {
                if (contrastMethodCtrl != null)
                {
                    return new DiscoveryContrastMethod(contrastMethodCtrl.CurrentMethod);
                }
                else
                {
                    return null;
                }
            }
            // The setter needs contrast control and a non-null value; the getter instead returns
            // null when contrast control is missing.
            set {
                contrastMethodCtrl.CurrentMethod = value.Name;
            }
        }
        /// <summary>
        /// Gets or sets the current contrast method.
        /// </summary>
        public string CurrentMethod
        {
            get
            {
                if (contrastMethodCtrl != null)
                {
                    return contrastMethodCtrl.CurrentMethod;
                }
                else
                {
                    // An empty string means the stand has no contrast control.
                    return "";
                }
            }
            set
            {
                contrastMethodCtrl.CurrentMethod = value;
            }
        }

        /// <summary>
        /// Notifies listeners about the new contrast method.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="iNewControlValue">The contrast control value.</param>
        private void contrastMethodCtrl_OnCurrentValueChanged(object sender, int iNewControlValue)
        {
            if (ContrastMethodsChangedEvent != null)
            {
                // The current method name is read again here rather than derived from
                // iNewControlValue.
                ContrastMethodsChangedEvent(this, new ContrastMethodChangedEventArgs(new DiscoveryContrastMethod(contrastMethodCtrl.CurrentMethod)));
            }
        }
    }
}
