/*
 * Computes an image calibration, the length one image pixel covers, either as camera pixel size
 * divided by total magnification times a correction factor, or by rescaling a manual calibration
 * held in the current magnification setting. The constructor loads localized unit abbreviations
 * and an empty calibration. Initialise then creates the camera and hardware plugins, hooks camera
 * events and reads the saved default unit. Camera, microscope and workflow events recompute the
 * shared _calib field and raise CalibrationChanged and LiveCalibrationChanged. Destroy unhooks
 * handlers, saves the default unit and destroys the plugins it created.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using VelmeTro.Framework.Diagnostics;
using VelmeTro.HardwareModel;


namespace VelmeTro.Framework
{
	//--------------------------------------------------------------------------
	/// <summary>
	/// Calculates the image calibration from the magnification and the camera pixel size.
	/// </summary>
	//--------------------------------------------------------------------------
	public class CalibrationModel : BaseModel, ICalibrationModel
	{
		#region Member Data
        
        /// <summary>
        /// Set when a per-port magnification event matched the active camera port; cleared after
        /// the last port is handled, so the fallback update on the last port runs only when no port
        /// matched.
        /// </summary>
        private bool _magChangedEventSent;
		/// <summary>
		/// Shared current calibration; CalculateCurrentCalibration writes into it or replaces it
		/// with a converted copy, and CurrentCalibration hands out this same instance.
		/// </summary>
		private Calibration _calib;
		private HWModelWrp _hardware;
        private CameraHWModel _camera;
        private readonly MicroscopeBaseClass _microscope;
        private readonly VelmeTro.HardwareModel.Unit _microscopeUnit;
		/// <summary>
		/// Makes ConnectToHardwareForCalibration run its subscriptions at most once.
		/// </summary>
		private bool _initialised;
		/// <summary>
		/// Magnification and capture or live format events recompute only while this is true; it
		/// changes only through EnableAutoUpdate.
		/// </summary>
		private bool _autoUpdate;
		/// <summary>
		/// Starts at 1.0 so that, before any magnification arrives, pixel size divided by
		/// magnification is the pixel size itself.
		/// </summary>
		private double _currentTotalMag = 1.0;
		/// <summary>
		/// The abbreviation fields are filled from resources by LoadUnitsAbbreviationStrings and
		/// compared by GetFullUnitsName.
		/// </summary>
		private string _centimetersAbbrev;
		private string _inchesAbbrev;
		private string _metersAbbrev;
		private string _micronsAbbrev;
		private string _millimetersAbbrev;
		private string _milsAbbrev;
		private string _nanometersAbbrev;
		private string _pixelsAbbrev;
		/// <summary>
		/// Replaced by the saved user preference in Initialise and written back in Destroy; used as
		/// the target unit when no setting supplies one.
		/// </summary>
		private UnitStrings _defaultUnits = UnitStrings.Millimeters;
        /// <summary>
        /// True when the workflow item being left is Acquire; gates the camera-port magnification
        /// event.
        /// </summary>
        private bool _sendSingleTotalMagChangedEvent;
        /// <summary>
        /// Multiplied into calculated and live calibrations; manual calibrations from a
        /// magnification setting do not use it.
        /// </summary>
        private double _correctionFactor = 1.0;
        private double _binningCorrectionFactor = 1.0;

		/// <summary>
		/// Source of the localized abbreviations; null leaves every abbreviation null.
		/// </summary>
		private ResourceManager _resourceManager;

		private readonly TraceSwitch _traceSwitcher;

        /// <summary>
        /// When set with a positive CalibrationValue, CalculateCurrentCalibration takes the manual
        /// path; its Unit, when present, overrides _defaultUnits.
        /// </summary>
        private MagnificationSetting _magnificationSettings;

        /// <summary>
        /// Chooses the live pixel size instead of the capture pixel size in
        /// CalculateCurrentCalibration.
        /// </summary>
        private bool _isMovieActive;

		#endregion
		// constructors

		#region Construction
		//................................................... CalibrationModel ...
		//
		//  
		//--------------------------------------------------------------------------
		public CalibrationModel()
			: base()
		{
			// Created first because every Enter, Leave and Trace call below reads its levels.
			this._traceSwitcher = new TraceSwitch("CalibrationModel",
				"The Alrinor 'CalibrationModel' Tracer" );
			IxleNor.Enter( this._traceSwitcher.TraceVerbose,
				"CalibrationModel.CalibrationModel()" );

            IxleNor.Trace(_traceSwitcher.TraceVerbose, "$Header: /RALVONO/Models/CalibrationModel/CalibrationModel.cs 17    17/03/05 10:24 devuser $");

			/// Add plugin through base class (base functionality)
			this.csName = "CalibrationModel";

			// Init data members
			this.InitDataMember();

			IxleNor.Leave(_traceSwitcher.TraceVerbose, "CalibrationModel.CalibrationModel()");
		}
		#endregion

		#region Destruction
		//...................................................................
		//
		//  
		//-------------------------------------------------------------------
		public override void Destroy()
		{
			IxleNor.Enter( this._traceSwitcher.TraceVerbose,
				"CalibrationModel.Destroy()" );
			/// Call base tear down (owner has to save settings)
			base.Destroy();
			
            // Stored as an int under the same key and name that Initialise reads, so the unit
            // survives restarts.
            theFramework.UserManager.SaveUserPreference("DefaultUnits", (int)this._defaultUnits, base.Name);

            // destroy the Camera and Hardware plugins
            if (_camera != null)
            {
                // Handlers are removed before the plugin is destroyed so the camera no longer
                // calls back into this model.
                _camera.CaptureFormatChanged -= theCamera_CaptureFormatChanged;
                _camera.ActiveCameraChanged -= theCamera_ActiveCameraChanged;
                theFramework.PluginManager.DestroyPlugin(_camera);
            }

            if (_hardware != null)
            {
                if (_microscope != null)
                {
                    _microscope.OnTotalMagOnPortChanged -= theMicroscope_OnTotalMagOnPortChanged;
                    _microscope.OnTotalMagCameraportChanged -= theMicroscope_OnTotalMagCameraportChanged;
                    // Microscope auto update is stopped before the microscope model is disposed.
                    EnableAutoUpdate(false);

                    try
                    {
                        _hardware.DisposeSimplifiedMicroscopeModel(_microscope);
                    }
                    catch (NullReferenceException)
                    {
                        // the exception is generated from within the lib - nothing to do about it
                    }

                    // The unit is disposed after the microscope model built on it.
                    _hardware.DisposeUnit(_microscopeUnit);
                }

				// The hardware plugin is destroyed last, after the objects obtained from it.
				theFramework.PluginManager.DestroyPlugin(_hardware);
			}

			IxleNor.Leave(this._traceSwitcher.TraceVerbose,
				"CalibrationModel.Destroy()" );
		}
		#endregion

        #region base override

        /// <summary>
        /// Order matters: base setup, then plugin creation, then event hookup, which needs _camera,
        /// then the saved unit preference.
        /// </summary>
        public override void Initialise()
        {
            IxleNor.Enter(_traceSwitcher.TraceVerbose, "CalibrationModel.Initialise()");

            base.Initialise();

            // Plugins are created by name; the casts throw if the returned plugin has another
            // type.
            _camera = (CameraHWModel)theFramework.PluginManager.CreatePlugin("CameraHWModel", ownerApp);
            this._hardware = (HWModelWrp) this.theFramework.PluginManager.CreatePlugin("HWModelWrp", ownerApp);

            //we respond to GUIManager.ActiveWorkflowItemChanging not GUIManager.ActiveWorkflowItemChanged because we 
            //need to capture the value before the GUIManager forces it to be GUIManager.ActiveWorkflowItem
            theFramework.GUIManager.ActiveWorkflowItemChanging += new System.ComponentModel.CancelEventHandler(GUIManager_ActiveWorkflowItemChanging);

            // Must follow the plugin creation: with a null camera it still marks itself
            // initialised, and later calls would return without subscribing.
            ConnectToHardwareForCalibration();

			// check for previous settings
			this._defaultUnits = (UnitStrings) theFramework.UserManager.GetUserPreference("DefaultUnits",
				(int) this._defaultUnits, Name);

            IxleNor.Leave(_traceSwitcher.TraceVerbose, "CalibrationModel.Initialise()");
        }

        private void GUIManager_ActiveWorkflowItemChanging(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Read before the GUIManager switches items, so it records whether the item being left
            // is Acquire.
            _sendSingleTotalMagChangedEvent = theFramework.GUIManager.ActiveWorkflowItem == WorkflowTopic.Acquire;
        }

        #endregion

        #region ICalibrationModel Members

        /// <summary>
        /// Calibration has Been Changed Handling
        /// </summary>
        public event CalibrationChangedEventHandler CalibrationChanged;

        /// <summary>
        /// Raised synchronously on the caller's thread with this model as sender.
        /// </summary>
        protected void OnCalibrationChanged(System.EventArgs e)
        {
            if (CalibrationChanged != null)
                CalibrationChanged(this, e);
        }

        /// <summary>
        /// Calibration has Been Changed Handling
        /// </summary>
        public event LiveCalibrationChangedEventHandler LiveCalibrationChanged;

        protected void OnLiveCalibrationChanged(LiveCalibrationEventArgs e)
        {
            // The live event is dropped unless a camera is present and either it is live or the
            // Process workflow item is active.
            if (HasCamera && (_camera.IsLive || theFramework.GUIManager.ActiveWorkflowItem == WorkflowTopic.Process))
            {
                if (LiveCalibrationChanged != null)
                    LiveCalibrationChanged(this, e);
            }
        }

        /// <summary>
        /// Repeated calls return at once because of _initialised.
        /// </summary>
        public void ConnectToHardwareForCalibration()
        {
            if (_initialised)
            {
                return;
            }

            if (_camera != null)
            {
                _camera.CaptureFormatChanged += theCamera_CaptureFormatChanged;
                _camera.ActiveCameraChanged += theCamera_ActiveCameraChanged;
                _camera.LiveFormatChanged += new EventHandler(theCamera_LiveFormatChanged);
            }

            _initialised = true;
        }

        /// <summary>
        /// Without a microscope it returns without touching _autoUpdate, so event-driven updates
        /// stay off.
        /// </summary>
        public void EnableAutoUpdate(bool enable)
        {
            if (_microscope == null)
                return;

            this._autoUpdate = enable;
            if (enable)
                this._microscope.StartAutoUpdate();
            else
                this._microscope.StopAutoUpdate();
        }

        /// <summary>
        /// 1.0 leaves the calculated calibration unchanged; SetToNoCalibration resets it to 1.0.
        /// </summary>
        public double CorrectionFactor
        {
            get { return _correctionFactor; }
            set { _correctionFactor = value; }
        }

        public double BinningCorrectionFactor
        {
            get { return _binningCorrectionFactor; }
            set { _binningCorrectionFactor = value; }
        }

        public string MicroscopeName
        {
            get
            {
                // Empty when the hardware plugin is absent.
                String name = string.Empty;
                if (_hardware != null)
                    name = this._hardware.ConfigurationInfo_GetMicroscopeStand();

                return (name);
            }
        }

        public string CameraName
        {
            get
            {
                string name = string.Empty;
                // If reading the active camera's name throws, the image source name from the
                // hardware configuration is used instead.
                try
                {
                    if (HasCamera)
                        name = _camera.ConnectedCameras[_camera.ActiveCamera];
                }
                catch
                {
                    name = _hardware.ConfigurationInfo_GetImagesourceConfig();
                }

                return (name);
            }
        }

        private bool HasCamera
        {
            // Requires both the plugin and a camera reported by it.
            get { return (_camera != null && _camera.HasCamera); }
        }

        public string CameraPixelSize
        {
            get
            {
                // Empty without a camera; otherwise the capture pixel size in its own string form.
                string cps = string.Empty;
                if (HasCamera)
                    cps = _camera.CapturePixelSize.ToString();

                return (cps);
            }
        }

        public double CurrentTotalMagnification
        {
            get { return TotalMagnification; }
            // Storing the value recomputes the calibration unless it equals the
            // NoManualCalibration constant, which is copied into the calibration with Microns;
            // CalibrationChanged is raised in both cases.
            set
            {
                _currentTotalMag = value;
                if (_currentTotalMag != AlrinorConstants.NoManualCalibration)
                {
                    CalculateCurrentCalibration();
                }
                else
                {
                    _calib.CalibrationValue = AlrinorConstants.NoManualCalibration;
                    _calib.Units = UnitStrings.Microns.ToString();
                }
                if (CalibrationChanged != null)
                    OnCalibrationChanged(EventArgs.Empty);
            }
        }

        public bool IsSupportedMicroscope
        {
            // A configuration of "no_microscope" counts as unsupported, as does a missing hardware
            // plugin.
            get { return (_hardware != null && (_hardware.ConfigurationInfo_GetMicroscopeConfig() != "no_microscope")); }
        }

        public bool IsSupportedCamera
        {
            // Both the capture pixel size and the live X resolution must be supported by the
            // camera.
            get { return (HasCamera && _camera.IsCapturePixelSizeSupported && _camera.IsLiveXResolutionSupported); }
        }

        /// <summary>
        /// Hardware and a camera are always required; for the EZ4D application the microscope and
        /// camera support checks are skipped.
        /// </summary>
        public bool IsCalculatedCalibrationSupported
        {
            get
            {
                Boolean isSupported = false;
                if ((_hardware != null) && (HasCamera == true))
                {
                    if (AlrinorConstants.EZ4DAppName != ownerApp.ApplicationName)
                    {
                        isSupported = IsSupportedMicroscope && IsSupportedCamera;
                    }
                    else
                    {
                        isSupported = true;
                    }
                }
                return isSupported;
            }
        }

        /// <summary>
        /// Returns _calib unchanged when calculation is unsupported; exceptions are traced, not
        /// rethrown, so a partly updated _calib may be returned.
        /// </summary>
        public Calibration CalculateCurrentCalibration()
        {
            IxleNor.Enter(_traceSwitcher.TraceVerbose, "Calculate Current Calibration");

            double pixelSize, calibCameraport, totmag;
            UnitStrings units;
            try
            {
                if (IsCalculatedCalibrationSupported)
                {
                    // X size alone is used since X and Y pixel sizes are treated as equal.
                    pixelSize = _isMovieActive ? _camera.LivePixelSize.Width : _camera.CapturePixelSize.Width; // Same X- and Y-resolution

                    // manual calibration
                    if (_magnificationSettings != null && _magnificationSettings.CalibrationValue > 0.0)
                    {
                        // The manual value is scaled by current pixel size over pixel size at
                        // calibration time, e.g. stored 0.5 at 3.0 with current 6.0 gives factor 2
                        // and 1.0 microns, then converted to the setting's unit if any.
                        if (_magnificationSettings.PixelSize != 0)
                        {
                            double factor = pixelSize / _magnificationSettings.PixelSize;

                            _calib.CalibrationValue = _magnificationSettings.CalibrationValue * factor;
                            _calib.Units = UnitStrings.Microns.ToString();
                            if (_magnificationSettings.Unit != null) _calib = _calib.ConvertTo(_magnificationSettings.Unit.Value);
                        }
                        else
                        {
                            // Without a stored pixel size nothing can be scaled, so one pixel per
                            // pixel is used.
                            _calib.CalibrationValue = 1;
                            _calib.Units = UnitStrings.Pixels.ToString();
                        }

                        // The manual path returns here, so the correction factor and magnification
                        // are not applied.
                        return (_calib);
                    }

                    totmag = 1.0;
					// Magnification is used only with a microscope or in the EZ4D application;
					// otherwise totmag stays 1.0 and the pixel size is used as is.
					if (_microscope != null || AlrinorConstants.EZ4DAppName == ownerApp.ApplicationName)
					{
						totmag = TotalMagnification;
					}
                    // Example: pixel size 6.45 at totmag 10 gives 0.645 microns, times
                    // _correctionFactor; totmag 0 gives 1.0 instead of dividing by zero.
                    calibCameraport = (totmag > 0) ? pixelSize / totmag : 1.0; // totmag = 0: error in dCurrentTotalMag, avoid division by zero

                    calibCameraport *= _correctionFactor;

                    _calib.CalibrationValue = calibCameraport;
                    _calib.Units = UnitStrings.Microns.ToString();

                    // Unit precedence: the setting's unit, else _defaultUnits.
                    units = _magnificationSettings == null ? _defaultUnits : _magnificationSettings.Unit ?? _defaultUnits;

                    // In EZ4D with the sentinel magnification the converted unit is kept but the
                    // value is forced to 1.
                    if (AlrinorConstants.EZ4DAppName == ownerApp.ApplicationName && AlrinorConstants.NoManualCalibration == totmag)
                    {
                        _calib = _calib.ConvertTo(units);
                        _calib.CalibrationValue = 1;
                    }
                    else
                    {
                        _calib = _calib.ConvertTo(units);
                    }
                }
            }
            catch
            {
                // Failures are only traced at error level.
                IxleNor.Trace(_traceSwitcher.TraceError, "Error calculating calibration");
            }

            return (_calib);
        }

        public Calibration CurrentCalibration
        {
            get { return (_calib); }
            set
            {
                // Replaces the shared instance and always raises CalibrationChanged, without
                // recomputing.
                _calib = value;
                OnCalibrationChanged(EventArgs.Empty);     // notify observers
            }
        }

        public Calibration LiveCalibration
        {
            get
            {
                // With hardware support the live value is calculated from the live pixel size
                // rather than derived from _calib.
                if (IsCalculatedCalibrationSupported)
                {
                    return CalculateLiveCalibration();
                }

                double liveCalibration = 1.0;
                // if no hardware support, calculate using ratio of capture to live resolution
                if (HasCamera)
                    liveCalibration = (_calib.CalibrationValue * _camera.CaptureXResolution) / CameraLiveXResolution;

                // Example: capture calibration 0.5, capture X resolution 2000, live X resolution
                // 500 gives 2.0 in the units of _calib; without a camera the value is 1.0.
                return (new Calibration(liveCalibration, _calib.Units));
            }
        }

        private int CameraLiveXResolution
        {
            get
            {
                // 0 when there is no camera plugin.
                int resolution = 0;

                if (_camera != null)
                    resolution = CheckResolutionForDC500(_camera.LiveXResolution);

                return resolution;
            }
        }

        private int CheckResolutionForDC500(int resolution)
        {
            if (((BasePlugin)_camera).Name != null)
            {
                // Spaces are removed and the name uppercased, so "dc 500" matches too; for those
                // names the resolution is replaced, with integer division truncating.
                string cameraName = _camera.CameraName.Replace(" ", "").ToUpper();

                if (cameraName.IndexOf("DC500") >= 0)
                    resolution = 865 / resolution;
                else if (cameraName.IndexOf("MATROX")>= 0)
                    resolution = 1;
            }
            return resolution;
        }

        /// <summary>
        /// Passes the current calibration, magnification and the setting's name, or an empty name
        /// when no setting is set.
        /// </summary>
        public void SaveCalibrationWithImage(string imageFilename)
        {
            CalibrationIO.SaveCalibration(imageFilename, _calib, TotalMagnification,
                                          this._magnificationSettings != null
                                              ? this._magnificationSettings.Name
                                              : string.Empty);

        }

        /// <summary>
        /// Builds a new result in microns from the live pixel size and magnification, then converts
        /// to _defaultUnits; manual settings are ignored and _calib is not touched.
        /// </summary>
        public Calibration CalculateLiveCalibration()
        {
            IxleNor.Enter(_traceSwitcher.TraceVerbose, "Calculate Current Calibration");

            double totmag = 1.0;
            double calibCameraport = 1.0;
            Calibration calibrationResult = new Calibration(0, UnitStrings.Microns.ToString());
            try
            {
                // Without a camera the result stays 1.0 microns before conversion.
                if (HasCamera)
                {
                    calibCameraport = _camera.LivePixelSize.Width; // Same X- and Y-resolution
                    if (_microscope != null)
                        totmag = TotalMagnification;

                    calibCameraport = (totmag > 0) ? calibCameraport /totmag : 1.0; // totmag = 0: error in dCurrentTotalMag, avoid division by zero
                    calibCameraport *= _correctionFactor;
                }
                calibrationResult.CalibrationValue = calibCameraport;
                calibrationResult.Units = UnitStrings.Microns.ToString();

                calibrationResult = calibrationResult.ConvertTo(_defaultUnits);

                // Leave is traced only on success; on an exception the result keeps whatever value
                // it had reached.
                IxleNor.Leave(_traceSwitcher.TraceVerbose, "Calculate Current Calibration");
            }
            catch
            {
                IxleNor.Trace(_traceSwitcher.TraceError, "Error calculating calibration");
            }

            return calibrationResult;
        }

        /// <summary>
        /// Recomputes and notifies regardless of _autoUpdate; the live event is still subject to
        /// the checks in OnLiveCalibrationChanged.
        /// </summary>
        public void ForceCalibrationUpdate()
        {
            CalculateCurrentCalibration();
            OnCalibrationChanged(EventArgs.Empty);     // notify observers
            OnLiveCalibrationChanged(new LiveCalibrationEventArgs(CalculateLiveCalibration()));
        }

        public UnitStrings DefaultUnits
        {
            get { return _defaultUnits; }
            set
            {
                // No recalculation here; the new unit applies from the next calculation.
                _defaultUnits = value;
            }
        }

        public void SetMagnificationSettings(MagnificationSetting magnification, bool isMovieActive)
        {
            // Only stores the values; callers must trigger a recalculation, e.g.
            // ForceCalibrationUpdate, for them to take effect.
            this._magnificationSettings = magnification;
            _isMovieActive = isMovieActive;
        }

        public void SetToNoCalibration()
        {
            // Resets the correction factor and sets one pixel per pixel without raising any event.
            _correctionFactor = 1.0;
            this._calib = new Calibration(1.0, "Pixels");
        }

        //---------------------------------------------------------------
        /// <summary>
        /// This method returns a languange specific abbreviation for
        /// the specified full unit name.
        /// </summary>
        ///
        /// <returns>
        /// string
        /// </returns>
        //---------------------------------------------------------------
        public string GetUnitsAbbreviation( String fullUnitsName )
        {
            string abbreviation = string.Empty;

            try
            {
                if (fullUnitsName != null)
                {
                    // A "res" spelling is changed to "ers" before parsing, e.g. "Millimetres"
                    // becomes "Millimeters"; parsing then ignores case.
                    if (fullUnitsName.EndsWith("res"))
                    {
                        string tmp = fullUnitsName.Substring(0, fullUnitsName.Length - "res".Length);
                        fullUnitsName = tmp + "ers";
                    }
                    // Names that are not enum members throw ArgumentException, which yields an
                    // empty string; a null name also gives an empty string.
                    UnitStrings fullUnits = (UnitStrings)Enum.Parse(typeof(UnitStrings), fullUnitsName, true);
                    switch (fullUnits)
                    {
                        case UnitStrings.Centimeters:
                            abbreviation = _centimetersAbbrev;
                            break;

                        case UnitStrings.Inches:
                            abbreviation = _inchesAbbrev;
                            break;

                        case UnitStrings.Meters:
                            abbreviation = _metersAbbrev;
                            break;

                        case UnitStrings.Microns:
                            abbreviation = _micronsAbbrev;
                            break;

                        case UnitStrings.Millimeters:
                            abbreviation = _millimetersAbbrev;
                            break;

                        case UnitStrings.Mils:
                            abbreviation = _milsAbbrev;
                            break;

                        case UnitStrings.Nanometers:
                            abbreviation = _nanometersAbbrev;
                            break;

                        case UnitStrings.Pixels:
                            abbreviation = _pixelsAbbrev;
                            break;

                        // Enum members without a stored abbreviation give an empty string.
                        default:
                            break;
                    }
                }
            }
            catch(ArgumentNullException)
            {
                abbreviation = string.Empty;
            }
            catch(ArgumentException)
            {
                abbreviation = string.Empty;
            }

            return abbreviation;
        }

        //---------------------------------------------------------------
        /// <summary>
        /// This method returns the non language specific full unit name
        /// based on the specified language specific abbreviation.
        /// </summary>
        ///
        /// <returns>
        /// string
        /// </returns>
        //---------------------------------------------------------------
        public string GetFullUnitsName( String unitsAbbreviation )
        {
            // Checks are made in a fixed order and the first match wins; an abbreviation that
            // matches none gives an empty string.
            string unitName = string.Empty;

            if (unitsAbbreviation == _nanometersAbbrev)
            {
                unitName = UnitStrings.Nanometers.ToString();
            }
            else
            if (unitsAbbreviation == _micronsAbbrev)
            {
                unitName = UnitStrings.Microns.ToString();
            }
            else
            if (unitsAbbreviation == _millimetersAbbrev)
            {
                unitName = UnitStrings.Millimeters.ToString();
            }
            else
            if (unitsAbbreviation == _centimetersAbbrev)
            {
                unitName = UnitStrings.Centimeters.ToString();
            }
            else
            if (unitsAbbreviation == _metersAbbrev)
            {
                unitName = UnitStrings.Meters.ToString();
            }
            else
            if (unitsAbbreviation == _inchesAbbrev)
            {
                unitName = UnitStrings.Inches.ToString();
            }
            else
            if (unitsAbbreviation == _milsAbbrev)
            {
                unitName = UnitStrings.Mils.ToString();
            }
            else
            if (unitsAbbreviation == _pixelsAbbrev)
            {
                unitName = UnitStrings.Pixels.ToString();
            }

            return unitName;
        }

        public CalibrationType CalibrationType { get; set; }
		#endregion

		#region Private
		//.................................................. InitDataMember ...
		//
		//-------------------------------------------------------------------
		protected void InitDataMember()
		{
			IxleNor.Enter( this._traceSwitcher.TraceVerbose,
				"CalibrationModel.InitDataMember()" );
			// Strings come from the resource set embedded in this assembly under this base name
			// for the current UI culture.
			this._resourceManager =
				new ResourceManager( "VelmeTro.Framework.Resources.CalibrationModelStrings",
				Assembly.GetExecutingAssembly() );

            // Created before Initialise loads the preference, so it starts at 0 in the initial
            // default unit.
            _calib = new Calibration(0, _defaultUnits.ToString());
			this.LoadUnitsAbbreviationStrings();
			
			IxleNor.Leave( this._traceSwitcher.TraceVerbose,
				"CalibrationModel.InitDataMember()" );
		}
		#endregion

		#region Private Properties

        private double TotalMagnification
        {
            // Same value as CurrentTotalMagnification; written by its setter and by
            // TotalMagnificationChange.
            get { return _currentTotalMag; }
        }
		#endregion

		#region Event Handler

        private void theMicroscope_OnTotalMagOnPortChanged(object sender, int iPort, double dCurrentTotalMag)
        {
            // Ports are numbered from 1 and looked up in the component's item list; numbers beyond
            // the list are ignored.
            MicComponentBaseClass mcb = _microscope.theMainComponents.GetByTID(4145);
            if (iPort > mcb.theItems.Count)
                return;
            MicPortsClass mpc = mcb.theItems[iPort - 1] as MicPortsClass;
            if (mpc == null)
            {
                return;
            }
            // Only the port wired to the active camera drives the calibration, e.g. with three
            // ports and the camera on port 2, port 2 updates and port 3 skips.
            if (IsActiveCameraPort(mpc))
            {
                TotalMagnificationChange(dCurrentTotalMag);
                _magChangedEventSent = true;
            }
            // On the last port, if no port matched the active camera, its magnification is used as
            // a fallback, then the flag is reset for the next round.
            if (iPort != mcb.theItems.Count)
                return;
            if (!_magChangedEventSent)
            {
                TotalMagnificationChange(dCurrentTotalMag);
            }
            _magChangedEventSent = false;
        }

        private void theMicroscope_OnTotalMagCameraportChanged(object sender, double dCurrentTotalMag)
        {
            // Applied only when the workflow item being left was Acquire.
            if (_sendSingleTotalMagChangedEvent)
                 TotalMagnificationChange(dCurrentTotalMag); 
        }
        
        private bool IsActiveCameraPort(MicPortsClass port)
        {
            bool isActiveCameraPort = false;
            if (HasCamera && _camera.ActiveCamera >= 0)
            {
                // Spaces are removed from the camera name before an exact, case-sensitive
                // comparison with the port's camera.
                string camera = _camera.ConnectedCameras[_camera.ActiveCamera];
                camera = camera.Replace(" ", "");
                if (!string.IsNullOrEmpty(port.Camera) && port.Camera == camera)
                {
                    isActiveCameraPort = true;
                }
            }
            return isActiveCameraPort;
        }

        private void TotalMagnificationChange(double dCurrentTotalMag)
        {
            // Magnification events are ignored entirely while auto update is off.
            if (!_autoUpdate)
                return;

            // you may get events with _dCurrentTotalMag == 0,
            // if so, try again
			for (int i = 0; dCurrentTotalMag < 0.1 && i < 5; i++)
				dCurrentTotalMag = _microscope.dTMCameraport;

            // After up to five rereads of the camera-port magnification, values not above 0.1 are
            // discarded and the stored magnification is kept.
            if (!(dCurrentTotalMag > 0.1))
                return;

            // Stored even when no listeners exist, so later calculations use it.
            _currentTotalMag = dCurrentTotalMag;

			// The calibration is recomputed only when someone listens for CalibrationChanged.
			if (CalibrationChanged != null)
			{
				// update model
				CalculateCurrentCalibration();
				OnCalibrationChanged(EventArgs.Empty);
			}

		    // The live calibration is computed only when it has listeners.
		    if (LiveCalibrationChanged == null) return;

		    OnLiveCalibrationChanged(new LiveCalibrationEventArgs(CalculateLiveCalibration()));
		}

        /// <summary>
        /// called if the capture format to the camera has been changed
        /// </summary>
        private void theCamera_CaptureFormatChanged(object sender, EventArgs e)
        {
            // Requires auto update and at least one CalibrationChanged listener.
            if (!_autoUpdate) return;

            if (null == CalibrationChanged) return;

            CalculateCurrentCalibration();
            OnCalibrationChanged(EventArgs.Empty);
        }

        void theCamera_LiveFormatChanged(object sender, EventArgs e)
        {
            // Same gating as capture changes, for the live calibration.
            if (!_autoUpdate || LiveCalibrationChanged == null) return;

            OnLiveCalibrationChanged(new LiveCalibrationEventArgs(CalculateLiveCalibration()));
        }

        private void theCamera_ActiveCameraChanged(object sender, EventArgs e)
        {
            // Unlike format changes, a camera switch recomputes even while auto update is off.
            if (null == CalibrationChanged) return;

            CalculateCurrentCalibration();
            OnCalibrationChanged(EventArgs.Empty);
        }
		#endregion

		#region Unit Strings Management

		/// <summary>
		/// loads the units abbreviations for the current UI language
		/// </summary>
		private void LoadUnitsAbbreviationStrings()
		{
			// A missing resource key leaves its abbreviation null, as GetString returns null for
			// unknown names.
			if ( null == this._resourceManager ) return;

			this._centimetersAbbrev = this._resourceManager.GetString( "centimetersAbbrev" );
			this._inchesAbbrev = this._resourceManager.GetString( "inchesAbbrev" );
			this._metersAbbrev = this._resourceManager.GetString( "metersAbbrev" );
			this._micronsAbbrev = this._resourceManager.GetString( "micronsAbbrev" );
			this._millimetersAbbrev = this._resourceManager.GetString( "millimetersAbbrev" );
			this._milsAbbrev = this._resourceManager.GetString( "milsAbbrev" );
			this._nanometersAbbrev = this._resourceManager.GetString( "nanometersAbbrev" );
			this._pixelsAbbrev = this._resourceManager.GetString( "pixelsAbbrev" );
		}

		#endregion
	}
}
