using System;
using System.IO;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Resources;
using System.Threading; 
using System.Xml;
using System.Text;
using System.Reflection;

using Leadtools;
using VelmeTro.Drawing.UI;
using UI = VelmeTro.Framework.UI;
using VelmeTro.Framework.Diagnostics;
using System.Windows.Forms;
using VelmeTro.Framework.CameraHelpers;
using VelmeTro.HardwareModel.ImageSource;
using VelmeTro.Framework.Camera.SaveRestore;
using VelmeTro.Framework.SaveRestore;
using VelmeTro.Framework.ExtensionMethods;
using Property = VelmeTro.HardwareModel.Property;
using SaveRestoreWrp = VelmeTro.HardwareModel.SaveRestoreWrp;

namespace VelmeTro.Framework
{
	/// <summary>
	/// Camera hardware model for controlling the cameras using the Alrinor AHM
	/// </summary>
	public class CameraHWModel : 
        BaseHardwareModel,
        ILiveCamera,
        ICameraHwModel,
        ImagingInterfaces.IDisplaySource
	{
        /// <summary>
        /// The camera dc camera.
        /// </summary>
        private const string AlrinorDCCamerasDSName = "AlrinorDC5.ds";
        /// <summary>
        /// The ez004 family search text.
        /// </summary>
        private const string Ez4FamilySearchText = "ez4";
        /// <summary>
        /// The ec3 search text.
        /// </summary>
        private const string Ec3SearchText = "ec3";
        /// <summary>
        /// The icc50 search text.
        /// </summary>
        private const string Icc50SearchText = "icc";
        /// <summary>
        /// The ic80 hd search text.
        /// </summary>
        private const string Ic80HdSearchText = "ic80";
        /// <summary>
        /// The m C1X search text.
        /// </summary>
        private const string MC1XSearchText = "mc1";
        /// <summary>
        /// The name of DMS300
        /// </summary>
        private const string DMS300 = "dms300";
        /// <summary>
        /// The name of DMS1000
        /// </summary>
        private const string DMS1000 = "dms1000";
        /// <summary>
        /// The camera monitor interval.
        /// </summary>
        private const int CameraMonitorIntervalMilliseconds = 500;

        /// <summary>
        /// The last used config file.
        /// </summary>
        private const string LastUsedConfigFilePrefName = "LastUsedConfigFile";
        /// <summary>
        /// Gets the last used config name.
        /// </summary>
        public const string LastUsedConfigName = "Last Used";

        /// <summary>
        /// Class for ConnectedCameraDevice
        /// </summary>
        public class ConnectedCameraDevice
        {
            public int index;
            /// <summary>
            /// Name of Camera
            /// </summary>
            public string Name;
            /// <summary>
            /// Camera's Display Name: CameraName - Serial Number
            /// </summary>
            public string DisplayName;
        }

        /// <summary>
        /// List of image sources which actually contain a camera NMK-144
        /// </summary>
		private List<HardwareUnit> _configuredImageSources = new List<HardwareUnit>();

        /// <summary>
        /// Identifies whether the image viewer state change event has been subscribed to.
        /// </summary>
        private bool _stateEventSubscribedTo = false;

		/// <summary>
		/// Delegate event handlerRef: <see cref="LiveChanged"/>
		/// </summary>
		public event EventHandler LiveChanged;
        
        private readonly object _lockCameraWatch = new object();

        /// <summary>
        /// The current number of cameras connected to the system.
        /// </summary>
        private int _currentNumberOfCameras;

        /// <summary>
        /// The currently connected cameras.
        /// </summary>
        private List<ConnectedCameraDevice> _connectedCameras;

		/// <summary>delegate for exposure changed event</summary>
        public delegate void ExposureChangedEventHandler(object sender, ExposureChangedEventArgs e);
		/// <summary>delegate for under over exposure changed event</summary>
        public delegate void UnderOverExposureEventHandler(object sender, UnderOverExposureEventArgs e);
		
		/// <summary>event for exposure value changed</summary>
		public event ExposureChangedEventHandler ExposureChanged;
		/// <summary>event for under overexposure showup toggled</summary>
		public event UnderOverExposureEventHandler UnderOverExposureChanged;

		/// <summary>delegate for Gain changed event</summary>
        public delegate void GainChangedEventHandler(object sender, GainChangedEventArgs e);
		/// <summary>event for Gain</summary>
		public event GainChangedEventHandler GainChanged;

		/// <summary>event for pixel bit depth changed</summary>
        public event EventHandler PixelBitDepthChanged;
		/// <summary>event handler</summary>
		public event EventHandler ColourPixelsChanged;
        /// <summary>event handler</summary>
        public event EventHandler ActiveCameraChanged;

		/// <summary>Event handler</summary>
		public event AutoChangedEventHandler AutoBrightnessChanged;

		/// <summary>Raised when spot exposure is enabled or disabled.</summary>
		public AutoChangedEventHandler SpotExposureChanged;

		/// <summary>event handler</summary>
		public delegate void GammaChangedEventHandler(object sender, GammaChangedEventArgs e);
		/// <summary>Event for gamma value changed</summary>
		public event GammaChangedEventHandler GammaChanged;
		/// <summary>delegate for auto gamma is changed</summary>
		public event AutoChangedEventHandler AutoGammaChanged;

        /// <summary>
        /// The live format changed.
        /// </summary>
		public event EventHandler LiveFormatChanged;
		/// <summary>
        /// The capture format changed.
        /// </summary>
        public event EventHandler CaptureFormatChanged;

        /// <summary>Resouce manager - will be in this namespace</summary>
        protected ResourceManager _resouceManager;

        #region member variables

        /// <summary>
        /// The TraceSwitch used for debugging CameraHWModel code.
        /// </summary>
        private readonly TraceSwitch _traceSwitcher;

        /// <summary>
        /// The _is initialized.
        /// </summary>
        private bool _isInitialised = false;

        /// <summary>
        /// The _brightness tracker.
        /// </summary>
        private BrightnessTracker _brightnessTracker;

        /// <summary>
        /// The _CameraMonitorThread.
        /// </summary>
        private Thread _cameraMonitorThread;

        /// <summary>
        /// This segment is used as an Alternative path for AHM Configuration file, it will be set only on init and before anything is created
        /// </summary>
        private string _externalAHMConfigFile = string.Empty;

        /// <summary>
        /// The current configuration file per camera name.
        /// </summary>
        private readonly HybridDictionary _currentUserConfig = new HybridDictionary();

        /// <summary>
        /// The save/restore extension that restores the live format of the active camera.
        /// </summary>
        private readonly ISaveRestoreExtension _formatSaveRestoreExtension;

        /// <summary>
        /// The SaveRestore interface.
        /// </summary>
        private SaveRestoreWrp _configurationHelper;

        /// <summary>
        /// CameraRangeTracker Object.
        /// </summary>
        private CameraRangeTracker _exposureTracker;
        /// <summary>
        /// CameraRangeTracker Object.
        /// </summary>
        private CameraRangeTracker _gainTracker;
        /// <summary>
        /// GammaTracker Object.
        /// </summary>
        private GammaTracker _gammaTracker;
        /// <summary>
        /// SaturationTracker Object.
        /// </summary>
        private SaturationTracker _saturationTracker;

        /// <summary>
        /// The HW model to use to connect to the Alrinor core Hardware.
        /// </summary>
        private HWModelWrp _hardware;

        /// <summary>
        /// To Retrieve data of type VelmeTro.HardwareModel.ImageSource.AutoColourCalibration
        /// </summary>
        private VelmeTro.HardwareModel.ImageSource.AutoColourCalibration _autoColourCalibration;
        /// <summary>
        /// To Retrieve data of type VelmeTro.HardwareModel.ImageSource.AutoWhiteBalance
        /// </summary>
        private VelmeTro.HardwareModel.ImageSource.AutoWhiteBalance _autoWhiteBalance;
        /// <summary>
        /// To Retrieve data of type VelmeTro.Imaging.IImageFormatControl
        /// </summary>
        private Imaging.IImageFormatControl _capturedimageFormatControl;
        /// <summary>
        /// To Retrieve data of type VelmeTro.HardwareModel.ImageSource.ColourCalibration
        /// </summary>
        private ColourCalibration _colourCalibration;
        /// <summary>
        /// To Retrieve data of type VelmeTro.HardwareModel.ImageSource.FocusScore
        /// </summary>
        private VelmeTro.HardwareModel.ImageSource.FocusScore _focusScore;
        /// <summary>
        /// To Retrieve data of type VelmeTro.HardwareModel.ImageSource.ImageGrabber
        /// </summary>
        private ImageGrabber _imageGrabber;
        /// <summary>
        /// To Retrieve data of type VelmeTro.Imaging.IImageStream
        /// </summary>
        private Imaging.IImageStream _liveImage;
        /// <summary>
        /// To Retrieve data of type VelmeTro.HardwareModel.ImageSource.LiveImageInfo
        /// </summary>
        private LiveImageInfo _liveImageInfo;
        /// <summary>
        /// To Retrieve data of type VelmeTro.Imaging.IImageFormatControl
        /// </summary>
        private Imaging.IImageFormatControl _liveimageFormatControl;
        /// <summary>
        /// To Retrieve data of type VelmeTro.HardwareModel.Properties
        /// </summary>
        private VelmeTro.HardwareModel.Properties _imageSourceProperties; 
        /// <summary>
        /// To Retrieve data of type VelmeTro.HardwareModel.PropertiesUI
        /// </summary>
        private VelmeTro.HardwareModel.PropertiesUI _imageSourceSettingsUI;
        /// <summary>
        /// To Retrieve data of type VelmeTro.HardwareModel.ImageSource.ShadingCorrection
        /// </summary>
        private ShadingCorrection _imageSourceShadingCorrection; 
        /// <summary>
        /// To Retrieve data of type VelmeTro.HardwareModel.ImageSource.SourceManager
        /// </summary>
        private SourceManager _imageSourceManager; 
        /// <summary>
        /// The image source unit.
        /// </summary>
        private VelmeTro.HardwareModel.Unit _imageSourceUnit;


        /// <summary>
        /// The _allow live.
        /// </summary>
        private bool _allowLive = false;

        /// <summary>
        /// The _kill camera monitor thread.
        /// </summary>
        private ManualResetEvent _killCameraMonitorThread;

        /// <summary>
        /// The active camera index last seen.
        /// </summary>
        private int _currentActiveCamera = -1;

        /// <summary>
        /// Cached support states of properties and interfaces.
        /// </summary>
        private readonly System.Collections.Hashtable _cachedStates = new System.Collections.Hashtable();

        #endregion 

        #region constructor and destructor region
        /// <summary>
        /// explicit default constructor 
        /// </summary>
        public CameraHWModel() 
		{
            _traceSwitcher = new TraceSwitch("CameraHWModel", "The Alrinor 'CameraHWModel' Tracer");
            IxleNor.Enter(_traceSwitcher.TraceVerbose, "CameraHWModel.CameraHWModel()");

			// The base class keys this model by csName, so the string must match the settings
			// entry exactly or the plugin is not matched to its configuration.
			csName = "CameraHWModel"; // cs name must be same as in VRSettings.xml

            // Only this constructor builds the format save/restore extension; with the
            // plugin-parameter constructor it stays null, and that null value is later registered
            // and unregistered.
            _formatSaveRestoreExtension = new CameraFormatSaveRestoreExtension(SetActiveCameraLiveFormat);

			InitDataMember();
			
            IxleNor.Leave(_traceSwitcher.TraceVerbose, "CameraHWModel.CameraHWModel()");
		}
		
		/// <summary>
        /// This is constructor for UnitTest. loads a fake hardware from nmkDLLs 
		/// </summary>
		/// <param name="plgParameter">a varaible (array) contains parameters set by User.AbstractPlugin: not implemented yet
        /// but may be release in the future, so plugin developers need to modify on the basic of template to get it work</param>
		public CameraHWModel( PluginParamBase plgParameter )
		{
            _traceSwitcher = new TraceSwitch("CameraHWModel", "The Alrinor 'CameraHWModel' Tracer");
            IxleNor.Enter(_traceSwitcher.TraceVerbose, "CameraHWModel.CameraHWModel( aryAdditionalParameter({0}) )", plgParameter );

            csName = "CameraHWModel"; // cs name must be same as in VRSettings.xml

            InitDataMember();

            IxleNor.Leave(_traceSwitcher.TraceVerbose, "CameraHWModel.CameraHWModel(...)");
		}


		#endregion
        /// <summary>The destructor.</summary>
        public override void Destroy() 
		{
            IxleNor.Enter(_traceSwitcher.TraceVerbose, "CameraHWModel.Destroy()");
            // The selected camera is saved before teardown, while the source manager is still
            // alive; after the interfaces are released ActiveCamera can no longer be read.
            this.SaveActiveCamera();
		    base.Destroy();

            theFramework.GUIManager.ApplicationStarted -= new EventHandler(GUIManager_ApplicationStarted);
            theFramework.GUIManager.ApplicationStopped -= new EventHandler(GUIManager_ApplicationStopped);
                
            if (_hardware != null)
            {
                // The monitor thread is stopped first so it cannot call CheckForActiveCameraChange
                // while the hardware and units below are being disposed.
                StopMonitoringCameraChanges();

                // Preferences are written only when a camera is present and save/restore is
                // available; the last used config name goes to user preferences under this
                // plugin's name.
                if (this.HasCamera && _configurationHelper != null)
                {
                    if (this.ActiveConfigFile != null)
                    {
                        theFramework.UserManager.SaveUserPreference(LastUsedConfigFilePrefName, this.ActiveConfigFile, this.Name);
                    }
                    SaveUserPrefs(null);
                }

                if (_configurationHelper != null)
                {
                    // The extension is unregistered before the helper plugin is destroyed, so the
                    // helper never calls back into a model that is going away.
                    _configurationHelper.UnregisterExtension(_formatSaveRestoreExtension);
                    theFramework.PluginManager.DestroyPlugin(_configurationHelper);
                    _configurationHelper = null;
                }

                // Live is stopped before the units are disposed, because the stream belongs to the
                // image source unit.
                if (IsLive)
                {
                    SetImageMode(false);
                }

                // Clearing the active unit first makes GetActiveInterface return null for any late
                // caller while the units are being disposed.
                _imageSourceUnit = null;
                
                foreach (HardwareUnit hUnit in _configuredImageSources)
                {
                    _hardware.DisposeUnit(hUnit.Unit);
                }
                _configuredImageSources.Clear();

                // The flag is cleared before the hardware plugin is destroyed, so HasCamera
                // reports false from here on.
                this._isInitialised = false;

                theFramework.PluginManager.DestroyPlugin(_hardware);
                _hardware = null;
            }

            IxleNor.Leave(_traceSwitcher.TraceVerbose, "CameraHWModel.Destroy()");
		}

		#region overriden methods of BaseHardwareModel
        /// <summary>
        /// Perform any required behaviour checks on the hardware plugin so that we can authenticate it at startup.
        /// </summary>
        /// <remarks>
        /// <para>
        /// This method is called after Initialise() and before the plugin is created.
        /// </para>
        /// </remarks>
        public override void SelfTest()
        {
            IxleNor.Enter(_traceSwitcher.TraceVerbose, "CameraHWModel.SelfTest()");

            IxleNor.Leave(_traceSwitcher.TraceVerbose, "CameraHWModel.SelfTest()");
        }

        /// <summary>
        /// Initialises this instance.
        /// </summary>
        public override void Initialise()
        {
           IxleNor.Enter(_traceSwitcher.TraceVerbose, "CameraHWModel.Initialise()");

           //base function shall be called first
		   base.Initialise();

           theFramework.GUIManager.ApplicationStarted += new EventHandler(GUIManager_ApplicationStarted);
           theFramework.GUIManager.ApplicationStopped += new EventHandler(GUIManager_ApplicationStopped);

           // Only the named application uses an AHM config file beside the executable; every other
           // application keeps the empty path, so CreateHardwareModel takes the default model.
           if (ownerApp.ApplicationName == AlrinorConstants.EZ4DAppName)
           {
               ExternalAhmConfigFile = Path.Combine(
                    Path.GetDirectoryName(Application.ExecutablePath),
                    AlrinorConstants.EZ4DAHMConfigFile);
           }

           IxleNor.Leave(_traceSwitcher.TraceVerbose, "CameraHWModel.Initialise()");
        }

        #endregion
        
        /// <summary>
        /// Gets a value indicating whether Camera Settings dialog Supports Store and Recall.
        /// </summary>
        public bool SupportsStoreAndRecall
        {
            get
            {
                bool storeAndRecallSupported = true;
                // The index compare guards against an active image source that has no matching
                // definition; in that case the property reports true.
                List<XmlElement> imageSourceDefinitions = _hardware.GetImageSourceDefinitions();
                int activeImageSource = _hardware.ActiveImageSource;
                if (activeImageSource < imageSourceDefinitions.Count)
                {
                    XmlElement imageSourceDefinition = imageSourceDefinitions[activeImageSource];
                    string driver = imageSourceDefinition.GetAttribute("driver").ToLower();
                    if (driver.Contains("twain"))
                    {
                        // The XPath begins with "//", so it searches the whole document rather
                        // than only this definition; the first such node in the document wins.
                        XmlElement parameters = imageSourceDefinition.SelectSingleNode("//parameters/image-source-parameters") as XmlElement;
                        if (parameters != null)
                        {
                            string dataSourceName = parameters.GetAttribute("datasource-name");
                            //EZ1 Connected through DCCameras can not support Save and recall camera settings
                            storeAndRecallSupported = dataSourceName.ToLower() != AlrinorDCCamerasDSName.ToLower() ? true : false;
                        }
                    }
                }

                return storeAndRecallSupported;
            }
        }
        /// <summary>
        /// Used to get or set the alternative Path for the external AHM config file
        /// </summary>
        public string ExternalAhmConfigFile
        {
            get { return _externalAHMConfigFile; }
            set { _externalAHMConfigFile = value; }
        }
       
		#region ILiveCamera Members
        /// <summary>
        /// Gets or sets the UI Thread Synchronization Object.
        /// </summary>
        public static ISynchronizeInvoke UiThreadSync { get; set; }


        /// <summary>
        /// Gets Image Source Unit
        /// </summary>
        public VelmeTro.HardwareModel.Unit ImageSourceUnit
        {
            get
            {
                return this._imageSourceUnit;
            }
        }

        #region live image methods and properties	
		/// <summary>
		/// Gets a value indicating whether the camera is actively acquiring live images. 
		/// </summary>
		public bool IsLive
		{	
            get
            {
                bool isLive = false;
                try
                {
                    // The stream interface is created lazily and cached; it stays null while there
                    // is no camera, and then this reports not live.
                    GetLiveImageInterface();
                    if (_liveImage != null)
                    {
                        isLive = _liveImage.IsStreamRunning();
                    }
                }
                catch (VelmeTro.HardwareModel.Exception ex)
                {
                    IxleNor.Trace(true, "Error determining live state.\nMessage: {0}\nSource: {1}\nStack Trace: {2}",
                    ex.Message, ex.Source, ex.StackTrace);
                }

                return isLive;

            }
		}
		
		/// <summary>
        /// Gets the live histogram.
		/// If the camera is not live this will return null. 
		/// </summary>
		public int[] GetLiveHistogram
		{
			get
			{
                try
                {
                    GetLiveImageInfoInterface();
                    if (_liveImageInfo != null)
                    {
                        int[] histogram, mask, alpha, alpharange;
                        _liveImageInfo.getHistogram(out histogram, out mask, out alpha, out alpharange);
                        return histogram;
                    }
                }
                catch (VelmeTro.HardwareModel.Exception ex)
                {
                    IxleNor.Trace(true, "Error getting live image histogram.\nMessage: {0}\nSource: {1}\nStack Trace: {2}",
                        ex.Message, ex.Source, ex.StackTrace);
                }

                return null;

            }
		}

		/// <summary>
		/// Gets The live image stream interface.
		/// </summary>
		public Imaging.IImageStream LiveImageStream
		{
			get
            {
                GetLiveImageInterface();
				return _liveImage;
			}
		}

		/// <summary>
        /// Shows/hides the live image if live true/false.  
		/// If the live state is changed, the LiveChanged event will be fired
		/// </summary>
		/// <param name="live">Whether to set the image to live.</param>
		public void SetImageMode(bool live)
		{
            IxleNor.Enter(_traceSwitcher.TraceVerbose, "CameraHWModel.SetImageMode()");

            try
            {
				// Until the application-started event sets _allowLive, and while the settings
				// dialog is open, every start or stop request is ignored.
				if( !_allowLive ) { return; }
				
				// The viewer state handler is attached on first use rather than at construction,
				// because the GUI's image viewer may not exist yet.
				if ( !_stateEventSubscribedTo )
                {
					theFramework.GUIManager.ImageViewer.ImageViewerStateChanged += ImageViewer_ImageViewerStateChanged;
					_stateEventSubscribedTo = true;
				}

                GetLiveImageInterface();
				// (IsLive(Mode) == mode) condition to avoid frame rate loss after a record
				bool trigger = !( live == IsLive ) ;

                if (live)
                {
                    if (_liveImage != null)
                    {
                        _liveImage.StartStream();

                    }
                }
                else
                {
                    // IsLive returns true only when _liveImage is not null, so the stop call
                    // cannot dereference a null stream.
                    if (this.IsLive)
                    {
                        _liveImage.StopStream();
                    }
                }

                if (trigger)
                {
                    OnLiveChanged();
                }
            }
            catch (VelmeTro.HardwareModel.Exception ex)
            {

                IxleNor.Trace(true, "Error starting / stopping live image.\nMessage: {0}\nSource: {1}\nStack Trace: {2}",
                  ex.Message, ex.Source, ex.StackTrace);
            }

            IxleNor.Leave(_traceSwitcher.TraceVerbose, "CameraHWModel.SetImageMode()");
		}
		
		/// <summary>
		/// Start the live camera image
		/// </summary>
        public void StartLive()
        {
			//disable fast acquire mode when live mode begins
			this.EnableFastAcquire(false);
            SetImageMode(true);
		}
		
		/// <summary>
		/// Stop the live camera image
		/// </summary>
        public void StopLive()
        {
			SetImageMode(false);
		}

		/// <summary>
		/// Fires the <see cref="LiveChanged"/> event if needed;
		/// </summary>
		protected void OnLiveChanged()
		{
			if (LiveChanged != null) {
				LiveChanged( this, EventArgs.Empty);
			}
		}
				
		/// <summary>
		/// Returns the histograms of the captured live image. If the camera is not
		/// live then this is undefined. All returned values must be non-null, valid
		/// references.
		/// </summary>
		/// <param name="IHistogram">luminance histogram</param>
		/// <param name="RHistogram">red histogram</param>
		/// <param name="GHistogram">green histogram</param>
		/// <param name="BHistogram">blue histogram</param>
		public void GetHistograms(ref int[] IHistogram,ref int[] RHistogram,ref int[] GHistogram,ref int[] BHistogram)
		{
            try
            {
                IHistogram = null;
                RHistogram = null;
                GHistogram = null;
                BHistogram = null;

                GetLiveImageInfoInterface();
                if (_liveImageInfo != null)
                {
                    _liveImageInfo.getHistogram(out IHistogram, out RHistogram, out GHistogram, out BHistogram);
                }
            }
            catch (VelmeTro.HardwareModel.Exception ex)
            {

                IxleNor.Trace(true, "Error getting live image histograms.\nMessage: {0}\nSource: {1}\nStack Trace: {2}",
                        ex.Message, ex.Source, ex.StackTrace);
            }

		}

        private VelmeTro.HardwareModel.ImageSource.TriggerMode TriggerMode
        {
            get
            {
                // LIVE_LOW_QUALITY is the fallback returned when the trigger-mode property cannot
                // be read.
                VelmeTro.HardwareModel.ImageSource.TriggerMode result = VelmeTro.HardwareModel.ImageSource.TriggerMode.LIVE_LOW_QUALITY;
                GetPropertiesInterfaces();
                result =
                    (VelmeTro.HardwareModel.ImageSource.TriggerMode)VelmeTro.Framework.CameraHelpers.HelperMethods.GetPropertyValue(
                        _imageSourceProperties, (int)PID.TRIGGER_MODE, result);
                return result;
            }
            set
            {
                this.GetPropertiesInterfaces();
                VelmeTro.Framework.CameraHelpers.HelperMethods.SetPropertyValue(this._imageSourceProperties, (int)PID.TRIGGER_MODE, (int)value);
            }
        }

        private bool TriggerModeSupported
        {
            get { return IsImageSourcePropertySupported((int)PID.TRIGGER_MODE); }
        }
		#endregion
		
		#region fast imaging methods and properties

		/// <summary>
		/// Begin the sequence of images to be shot.
		/// </summary>
		/// <param name="enable"></param>
        public void EnableFastAcquire(bool enable)
        {
            if (TriggerModeSupported)
            { 
                GetGrabberInterfaces();
                if (_imageGrabber != null)
                {
                    // The checks against the current trigger mode make repeat calls do nothing, so
                    // StartSequence and EndSequence are each called only once per switch.
                    if (enable && TriggerMode != VelmeTro.HardwareModel.ImageSource.TriggerMode.CAPTURE_QUICK_QUALITY)
                    {
                        TriggerMode = VelmeTro.HardwareModel.ImageSource.TriggerMode.CAPTURE_QUICK_QUALITY;
                        _imageGrabber.StartSequence();
                    }
                    else if (!enable && TriggerMode != VelmeTro.HardwareModel.ImageSource.TriggerMode.LIVE_LOW_QUALITY)
                    {
                        // The sequence is ended before the trigger mode is set back to live, which
                        // is the reverse of the order used to start it.
                        _imageGrabber.EndSequence();

                        TriggerMode = VelmeTro.HardwareModel.ImageSource.TriggerMode.LIVE_LOW_QUALITY;
                    }
                }
            }
        }
        #endregion
        #endregion

        private readonly string[] _invalidCameraNameSegments = new[] { "Alrinor", "Camera", "Microscope" };

        /// <summary>
        /// Removes every "Alrinor", "Camera" and "Microscope" substring, case-sensitive, then
        /// trims; for example "Alrinor Camera EC3" becomes "EC3".
        /// </summary>
        private string GetCameraName(string cameraName)
        {
            foreach (string segment in _invalidCameraNameSegments)
            {
                cameraName = cameraName.Replace(segment, string.Empty);
            }

            return cameraName.Trim();
        }
		/// <summary>
		/// Returns the image in the capture buffer.<br></br>
		/// Returns whatever was last captured - does not begin a live capture - onus on caller 
		/// to know it will be whatever was last captured
		/// </summary>		
        public RasterImage GrabImage()
        {

            // The wait cursor is reset after the try/catch, so it is restored even when a hardware
            // exception is logged; other exception types skip the reset.
            Cursor.Current = Cursors.WaitCursor;
            IRasterImage image = null;

            try 
            {		
                GetGrabberInterfaces();
                if (_imageGrabber != null)
                {
                    // Live is stopped before grabbing, and this method never restarts it; the
                    // caller must start live again if it is wanted.
                    StopLive();
                    VelmeTro.Imaging.IImage grabbedImage = _imageGrabber.GrabImage();

                    try
                    {
                        // If conversion fails, image stays null but the grabbed image is still
                        // disposed below; the caller then receives null.
                        image = VelmeTro.HardwareModel.ImageSource.ImageConverter.ToLeadBitmap(grabbedImage); 
                    }
                    catch (VelmeTro.HardwareModel.Exception ex)
                    {

                        IxleNor.Trace(true, "CameraHWModel - ConvertToLeadBitmap Message: {0};\n  Source: {1};\n  StackTrace: {2}",
                            ex.Message, ex.Source, ex.StackTrace);
                    }

                    // The grabbed native image is disposed once converted, so only the converted
                    // raster image survives this call.
                    IDisposable cleanUp = grabbedImage as IDisposable;
                    if ( cleanUp != null )
                    {
                        cleanUp.Dispose();
                    }
                }
            }
            catch (VelmeTro.HardwareModel.Exception ex)
            {

                IxleNor.Trace(true, "Message: {0};\n  Source: {1};\n  StackTrace: {2}",
                    ex.Message, ex.Source, ex.StackTrace);
            }

            Cursor.Current = Cursors.Default;
            
            // The result can be null when there is no grabber, on a hardware error, or when the
            // converted image is not a RasterImage.
            return image as RasterImage; 
		}

        #region ImageSource Settings
        /// <summary>
        /// Occurs when [settings UI closed].
        /// </summary>
        public event EventHandler SettingsUIClosed;

        /// <summary>
        /// Raises the <see cref="E:SettingsUIClosed"/> event.
        /// </summary>
        protected void OnSettingsUIClosed()
        {
            if (this.SettingsUIClosed != null)
            {
                this.SettingsUIClosed(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Occurs when [about to show settings UI].
        /// </summary>
        public event EventHandler AboutToShowSettingsUI;

        /// <summary>
        /// Raises the <see cref="E:AboutToShowSettingsUI"/> event.
        /// </summary>
        protected void OnAboutToShowSettingsUI()
        {
            if (this.AboutToShowSettingsUI != null)
            {
                this.AboutToShowSettingsUI(this, EventArgs.Empty);
            }
        }

		/// <summary>
		/// Shows the image source settings UI. This is normally a modal dialog window.
		/// </summary>
        public void ShowSettings()
        {
            try
            {
                GetPropertiesUIInterface();
                
                if (_imageSourceSettingsUI != null)
                {
                    if (this.IsLive)
                    {
                        this.StopLive();
                    }

                    // While the dialog is open, live requests from viewer state events are
                    // ignored; _allowLive is set back only on the normal path, so an exception
                    // thrown by Show leaves live blocked.
                    _allowLive = false;

                    // Lock the watch thread so that we know the active camera hasn't changed while the settings UI is showing.
                    lock (_lockCameraWatch)
                    {
                        this.OnAboutToShowSettingsUI();
                        _imageSourceSettingsUI.SetParentWindow(theFramework.GUIManager.GetMainForm());
                        _imageSourceSettingsUI.Show();

                        // If the dialog switched cameras, CheckForActiveCameraChange has already
                        // reset the interfaces and raised ActiveCameraChanged, so only an
                        // unchanged camera needs the reset and the closed event here.
                        if (!this.CheckForActiveCameraChange())
                        {
                            this.ResetInterfaces();
                            this.OnSettingsUIClosed();
                        }

                        _allowLive = true;

                        // Live restarts only when the viewer was left in live state; it is not
                        // restarted from whether the stream was running before the dialog.
                        if (theFramework.GUIManager.ImageViewer.State == ImageViewerState.Live)
                        {
                            StartLive();
                        }
                    }
                }
            }
            catch (VelmeTro.HardwareModel.Exception ex)
            {
                IxleNor.Trace(true, "Error showing Properties UI interface.\nMessage: {0}", 
                    ex.Message);
            }
        }
        #endregion
	
		#region Exposure Time
		/// <summary>
		/// Gets the exposure time tracker.
		/// </summary>
		/// <remarks>This should be refactored away</remarks>
        public IIndexTracker ExposureTracker 
		{
			get 
			{
                GetPropertiesInterfaces();
                if (_imageSourceProperties != null)
                {
                    // The tracker is rebound on every access, because the cached properties
                    // interface is replaced after a camera change.
                    this._exposureTracker.Property = this._imageSourceProperties.FindProperty((int)PID.EXPOSURE);
                }

				return this._exposureTracker;
			}
		}

		/// <summary>
		/// Holds a reference to the exposure time in milliseconds.
		/// </summary>
		public VelmeTro.HardwareModel.Property ExposureProp
		{
			get
			{
				return this._exposureTracker.Property;
			}
		}
		
		/// <summary>
		/// Gets the exposure time in milliseconds.
		/// </summary>
		public double Exposure
		{
			get 
			{
				return ExposureTracker.ValueFromIndex(ExposureTracker.Index);
			}
		}

		/// <summary>
		/// Gets or sets the exposure by index
		/// </summary>
		public int ExposureByIndex
		{
			get
			{
				return ExposureTracker.Index;
			}
			set
			{
				ExposureTracker.Index = value;
			}
		}

		/// <summary>
		/// Gets the number of exposure options.
		/// </summary>
		public int NumberExposureOptions
		{
			get
			{
				// Range.Max is returned as the option count, so this assumes a zero-based range
				// whose maximum equals the count.
				return ExposureTracker.Range.Max;
			}


		}

		/// <summary>
		/// Whether or not to show under/over exposure
		/// </summary>
		public bool ShowUnderOverExposure
		{
			set
			{
				this.GetPropertiesInterfaces();
                
                VelmeTro.Framework.CameraHelpers.HelperMethods.SetPropertyValue(
                    this._imageSourceProperties, (int)PID.SHOWUNDEROVEREXPOSURE, value);

				// The event reports the current black and white levels, so subscribers get the
				// full under/over-exposure state in one call.
				OnUnderOverExposureChanged(new UnderOverExposureEventArgs(value, BlackLevel, WhiteLevel));
			}
			get
			{
				this.GetPropertiesInterfaces();
                
                // Reads fall back to false when there is no properties interface or the property
                // is missing.
                bool showOverUnderExposure = Convert.ToBoolean(VelmeTro.Framework.CameraHelpers.HelperMethods.GetPropertyValue(
					this._imageSourceProperties, (int)PID.SHOWUNDEROVEREXPOSURE, false));
                return showOverUnderExposure;
			}
		}
        #region UI calls event for hardware changes

		/// <summary>
		/// This is triggered only from the ExposureTracker.IndexChanged event 
		/// The event is received by SetExposure;
		/// will handle StartLive/StopLive here when clients send use
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ExposureTracker_IndexChanged( object sender, IndexTrackerChangedEventArgs e )
		{
			// send the event that the shutter speed has changed
			OnExposureChanged( new ExposureChangedEventArgs( ExposureTracker.ValueFromIndex(e.Index) ) );
		}
		
		/// <summary>
		/// Raises the ExposureChanged event.
		/// </summary>
		/// <param name="e"></param>
		protected void OnExposureChanged( ExposureChangedEventArgs e )
		{
			if ( ExposureChanged != null )
			{
				ExposureChanged( this, e );
			}
		}
		#endregion
		/// <summary>
		/// Convert an index into an exposure.
		/// </summary>
		/// <param name="index">The index.</param>
		/// <returns></returns>
		public double GetExposureFromIndex( int index )
		{
			// values for each index returned directly from the index tracker
			return ExposureTracker.ValueFromIndex( index );
		}
		
		/// <summary>
		/// Set the current exposure to the default value for each camera.
		/// </summary>
		public void SetDefaultExposure()
		{
			try
			{
				ExposureTracker.SetToDefault();
			}
			catch( Exception ex )
			{
				ReportError( "Error setting exposure to default.",ex );
			}
		}
		#endregion
		
		#region Under/Overexposure
		
		#region UI calls event for hardware changes

        /// <summary>
        /// Raises the UnderOverExposureChanged event.
        /// </summary>
        /// <param name="e"></param>
		protected void OnUnderOverExposureChanged( UnderOverExposureEventArgs e )
		{
			if ( UnderOverExposureChanged != null )
			{
				UnderOverExposureChanged( this, e );
			}
		}		
		#endregion
		#endregion

		#region Gain
		/// <summary>
		/// Gets the gain tracker.
		/// </summary>
		/// <remarks>This should be refactored away</remarks>
        public IIndexTracker GainTracker 
		{
			get 
			{
                GetPropertiesInterfaces();
                if (_imageSourceProperties != null)
                {
                    this._gainTracker.Property = this._imageSourceProperties.FindProperty((int)PID.ANALOG_GAIN);
                }
				return this._gainTracker;
			}
		}

		/// <summary>
		/// Gets the gain prop.
		/// </summary>
		public VelmeTro.HardwareModel.Property GainProp
		{
			get
			{
				return this._gainTracker.Property;
			}
		}

        /// <summary>
        /// Gets the gain value.
        /// </summary>
		public double Gain
		{
			get 
			{
				return GainTracker.ValueFromIndex(GainTracker.Index);
			}
		}

		/// <summary>
		/// Gets or sets the gain by index.
		/// </summary>
		public int GainByIndex
		{
			get
			{
				return GainTracker.Index;
			}
			set
			{
				GainTracker.Index = value;
			}
		}

		/// <summary>
		/// Gets the number of gain options.
		/// </summary>
		public int NumberOfGainOptions
		{
			get
			{
				return GainTracker.Range.Max;
			}
		}

		#region UI calls event for hardware changes

		/// <summary>
		/// Used to ensure the event triggered from the IndexTracker is forwarded to our GainChanged event.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void gainTracker_IndexChanged( object sender, IndexTrackerChangedEventArgs e )
		{
			// The current tracker index is used rather than e.Index; the two differ only if the
			// index changes again during the event.
			OnGainChanged( new GainChangedEventArgs( GainTracker.ValueFromIndex(GainTracker.Index) ) );
		}
		
		/// <summary>
		/// Raises the GainChanged event.
		/// </summary>
		/// <param name="e"></param>
		protected void OnGainChanged( GainChangedEventArgs e )
		{
			if ( GainChanged != null )
			{
				GainChanged( this, e );
			}
		}
		#endregion
		
		/// <summary>
		/// Set the current gain to the default for each camera.
		/// </summary>
		public void SetDefaultGain()
		{
			try
			{
				GainTracker.SetToDefault();
			}
			catch( Exception ex )
			{
				ReportError( "Error setting gain to default.",ex );
			}
		}

		/// <summary>
		/// Convert a gain index into a gain value.
		/// </summary>
		/// <param name="index">The gain index.</param>
		/// <returns></returns>
		public double GetGainFromIndex( int index )
		{
			// values for each index returned directly from the index tracker
			return GainTracker.ValueFromIndex( index );
		}		
		#endregion
				
		#region Resolution
		/// <summary>
        /// Gets the size of the cameras detector chip. For example, the size if a half inch square chip would return 
        /// {width,height} = {.5,.5}. These values are the colour ROI chip size and not the mono chip size.
        /// If the camera does not provide this value 0 is returned.
		/// </summary>
        public System.Drawing.SizeF ChipSize
        {
            get
            {
                // Each dimension stays 0 when the camera does not report it, so (0,0) means the
                // chip size is unknown.
                System.Drawing.SizeF chipSize = new SizeF(0, 0);
                this.GetPropertiesInterfaces();

                int propID = (int)PID.CHIP_WIDTH;
                chipSize.Width = Convert.ToSingle(VelmeTro.Framework.CameraHelpers.HelperMethods.GetPropertyValue(
                    this._imageSourceProperties, propID, chipSize.Width));

                propID = (int)PID.CHIP_HEIGHT;
                chipSize.Height = Convert.ToSingle(VelmeTro.Framework.CameraHelpers.HelperMethods.GetPropertyValue(
                    this._imageSourceProperties, propID, chipSize.Height));

                return chipSize;
            }
        }

		/// <summary>
		/// Gets the pixel dimensions of a single capture image (size of one single pixel on the cameras detector chip).
		/// For instance values of ( .003, .003 ) means the capture image will cover an area of camera chip .003 x .003 units square.
		/// </summary>
        public System.Drawing.SizeF CapturePixelSize
        {
            get
            {
                System.Drawing.SizeF PixelSize = new SizeF(0, 0);
                GetPropertiesInterfaces();

                int propID = (int)PID.RESOLUTIONCAPTURE_X_um;
                PixelSize.Width = Convert.ToSingle(VelmeTro.Framework.CameraHelpers.HelperMethods.GetPropertyValue(
                    this._imageSourceProperties, propID, PixelSize.Width));

                propID = (int)PID.RESOLUTIONCAPTURE_Y_um;
                PixelSize.Height = Convert.ToSingle(VelmeTro.Framework.CameraHelpers.HelperMethods.GetPropertyValue(
                    this._imageSourceProperties, propID, PixelSize.Height));

                return PixelSize;
            }
        }

		/// <summary>
		/// Gets the pixel dimensions of a single live image (size of one single pixel on the cameras detector chip).
		/// For instance values of ( .003, .003 ) means the capture image will cover an area of camera chip .003 x .003 units square.
		/// </summary>
        public System.Drawing.SizeF LivePixelSize
        {
            get
            {
                System.Drawing.SizeF PixelSize = new SizeF(0, 0);
                GetPropertiesInterfaces();

                int propID = (int)PID.RESOLUTIONLIVE_X_um;
                PixelSize.Width = Convert.ToSingle(VelmeTro.Framework.CameraHelpers.HelperMethods.GetPropertyValue(
                    this._imageSourceProperties, propID, PixelSize.Width));

                propID = (int)PID.RESOLUTIONLIVE_Y_um;
                PixelSize.Height = Convert.ToSingle(VelmeTro.Framework.CameraHelpers.HelperMethods.GetPropertyValue(
                    this._imageSourceProperties, propID, PixelSize.Height));

                return PixelSize;
            }
        }
        
        /// <summary>
        /// Gets a value indicating whether capture image pixel size is supported.
        /// For example, the Nikon 5000 cooled camera doesnt support this feature.
        /// </summary>
        public bool IsCapturePixelSizeSupported
        {
            get
            {
                // Support is checked only for the Y property; the X value is assumed to be present
                // whenever Y is.
                return IsImageSourcePropertySupported((int)PID.RESOLUTIONCAPTURE_Y_um, Property.EAccessRights.EAR_READ);
            }
        }
        
        /// <summary>
        /// Gets a value indicating whether live image pixel size is supported.
        /// For example, the Nikon 5000 cooled camera doesnt support this feature.
        /// </summary>
        public bool IsLivePixelSizeSupported
        {
            get
            {
                return IsImageSourcePropertySupported((int)PID.RESOLUTIONLIVE_Y_um, Property.EAccessRights.EAR_READ);
            }
        }

        /// <summary>
        /// Gets the capture image X resolution in pixels.
        /// </summary>
        public int CaptureXResolution
        {
            get
            {
                this.GetPropertiesInterfaces();

                int resolution = Convert.ToInt32(VelmeTro.Framework.CameraHelpers.HelperMethods.GetPropertyValue(
                    this._imageSourceProperties, (int)PID.RESOLUTIONCAPTURE_X, 0));

                return resolution;
            }
        }

        /// <summary>
        /// Gets the capture image Y resolution in pixels.
        /// </summary>
        public int CaptureYResolution
        {
            get
            {
                this.GetPropertiesInterfaces();

                int resolution = Convert.ToInt32(VelmeTro.Framework.CameraHelpers.HelperMethods.GetPropertyValue(
                    this._imageSourceProperties, (int)PID.RESOLUTIONCAPTURE_Y, 0));

                return resolution;
            }
        }

        /// <summary>
        /// Gets a value indicating whether setting the live image X resolution is supported.
        /// For example, the Nikon 5000 cooled camera doesnt support this feature.
        /// </summary>
        public bool IsLiveXResolutionSupported
        {
            get
            {
                return IsImageSourcePropertySupported((int)PID.RESOLUTIONLIVE_X, Property.EAccessRights.EAR_READ);
            }
        }

        /// <summary>
        /// Gets the live image X resolution in pixels.
        /// </summary>
        public int LiveXResolution
        {
            get
            {
                this.GetPropertiesInterfaces();

                int resolution = Convert.ToInt32(VelmeTro.Framework.CameraHelpers.HelperMethods.GetPropertyValue(
                   this._imageSourceProperties, (int)PID.RESOLUTIONLIVE_X, 0));

                return resolution;
            }
        }

        /// <summary>
        /// Gets a value indicating whether setting the live image Y resolution is supported.
        /// For example, the Nikon 5000 cooled camera doesnt support this feature.
        /// </summary>
        public bool IsLiveYResolutionSupported
        {
            get
            {
                return IsImageSourcePropertySupported((int)PID.RESOLUTIONLIVE_Y, Property.EAccessRights.EAR_READ);
            }
        }

        /// <summary>
        /// Gets the live image Y resolution in pixels.
        /// </summary>
        public int LiveYResolution
        {
            get
            {
                int resolution = 0;
               this.GetPropertiesInterfaces();

               resolution = Convert.ToInt32(VelmeTro.Framework.CameraHelpers.HelperMethods.GetPropertyValue(
                   this._imageSourceProperties, (int)PID.RESOLUTIONLIVE_Y, resolution));

                return resolution;
            }
        }
        #endregion
        
        #region Bit Depth

        /// <summary>
        /// Gets a value indicating whether the pixel bit depth setting is supported.
        /// For example, the Nikon 5000 cooled camera doesnt support this feature. While this
        /// property is supported the number of bit depth options may be zero (0).
        /// </summary>
        public bool IsPixelBitDepthSupported
        {
            get
            {
                return IsImageSourcePropertySupported((int)PID.BITS_PER_PIXEL_CAPTURE);
            }
        }

		/// <summary>
		/// Gets or the pixel bit depth by index.
		/// </summary>
		public int PixelBitDepthByIndex
		{
			get
			{
				this.GetPropertiesInterfaces();

                int index = VelmeTro.Framework.CameraHelpers.HelperMethods.GetPropertyIndex(this._imageSourceProperties, (int)PID.BITS_PER_PIXEL_CAPTURE);
				
				return index;
			}
			set
			{
				this.GetPropertiesInterfaces();

                VelmeTro.Framework.CameraHelpers.HelperMethods.SetPropertyIndex(this._imageSourceProperties, (int)PID.BITS_PER_PIXEL_CAPTURE, value);

				this.OnPixelBitDepthChanged();
			}
		}

        /// <summary>
        /// Gets or sets the number of pixel bit depth options.
        /// </summary>
        public int PixelBitDepthOptions
        {
            get
            {
                int value = -1;
                this.GetPropertiesInterfaces();
                if (this._imageSourceProperties != null)
                {
                    VelmeTro.HardwareModel.Property bitsPerPixel = this._imageSourceProperties.FindProperty((int)PID.BITS_PER_PIXEL_CAPTURE);
                    value = VelmeTro.Framework.CameraHelpers.HelperMethods.NumberOfOptions(bitsPerPixel);
                }

                return value;
            }
        }

		/// <summary>
		/// Gets the pixel bit depth from index.
		/// </summary>
		/// <param name="index">The index.</param>
		/// <returns></returns>
		public int PixelBitDepthFromIndex(int index)
		{
			// -1 is returned when the index cannot be resolved to a bit depth.
			int value = -1;
            this.GetPropertiesInterfaces();
            value = Convert.ToInt32(VelmeTro.Framework.CameraHelpers.HelperMethods.GetPropertyValueFromIndex(
                this._imageSourceProperties, (int)PID.BITS_PER_PIXEL_CAPTURE, index, value));
			return value;
		}

		
        #region UI calls event for hardware changes
        /// <summary>
        /// Raises the PixelBitDepthChanged event.
        /// </summary>
		protected void OnPixelBitDepthChanged()
		{
			if (this.PixelBitDepthChanged != null)
			{
				PixelBitDepthChanged( this, EventArgs.Empty );
			}
		}		
		#endregion
		#endregion
		
		/// <summary>
		/// Gets the capture image size.
		/// </summary>
		public int CaptureImageSize
		{
			get 
			{
				int pixelBitDepth = this.PixelBitDepthFromIndex( this.PixelBitDepthByIndex ); 
                // Depths under 8 bits still count as one byte per pixel, and colour triples it;
                // for example 12 bits gives 1 byte, and colour gives 3.
                int bytesPerPixel = pixelBitDepth / 8;
                if ( bytesPerPixel < 1 )
                {
                    bytesPerPixel = 1;
                }
				if ( this.ColourPixels )
				{
					bytesPerPixel *= 3;
				}			
				// Example: 2048 x 1536 at 8-bit colour gives 2048 * 1536 * 3 = 9,437,184 bytes.
				// The product is an int and can overflow on very large sensors or depths.
				return this.CaptureXResolution * this.CaptureYResolution * bytesPerPixel;
			}
		}
		
		#region Colour Pixel

		/// <summary>
		/// Gets a value indicating whether colour pixels are supported. <b>Note:</b><br></br> If the camera supports capturing 
		/// colour images and is connected, this property will return <b>true</b> irrespective of whether the connected camera is mono or colour.<br></br>
		/// To check if the connected camera is colour or mono, the <b>ColourPixels</b> property can be used.
		/// </summary>
		public bool IsColourSupported
		{
			get 
			{
                // The cached support state for GRAY is marked dirty so it is re-read on every
                // call, because it depends on the current format and connection.
                SetCachedStateToDirty((int)PID.GRAY);
                if( IsImageSourcePropertySupported( (int)PID.GRAY, Property.EAccessRights.EAR_READ_WRITE ) )
				{
					return true;
				}
				else
				{
                    // The entry was refreshed with read/write access just before, so it must be
                    // marked dirty again or the read-only check would reuse that cached result.
                    SetCachedStateToDirty((int)PID.GRAY);
					// A read-only GRAY property means the mode is fixed, so colour is supported
					// only when the camera currently delivers colour pixels.
					return IsImageSourcePropertySupported( (int)PID.GRAY, Property.EAccessRights.EAR_READ ) && this.ColourPixels;
				}
				
			}
		}

		/// <summary>
		/// Gets a value indicating whether the camera is capable of doing monochrome capture. <b>Note:</b><br></br> If the camera supports capturing 
		/// monochrome images and is connected, this property will return <b>true</b> irrespective of whether the connected camera is mono or colour.<br></br>
		/// To check if the connected camera is colour or mono, the <b>ColourPixels</b> property can be used.
		/// </summary>
		public bool IsMonoSupported
		{
			get
			{
				this.SetCachedStateToDirty( (int)PID.GRAY );
				if( IsImageSourcePropertySupported( (int)PID.GRAY, Property.EAccessRights.EAR_READ_WRITE ) )
				{
					return true;
				}
				else
				{
					this.SetCachedStateToDirty( (int)PID.GRAY );
					return IsImageSourcePropertySupported( (int)PID.GRAY, Property.EAccessRights.EAR_READ ) && !this.ColourPixels;
				}
				
			}
		}
		
		/// <summary>
		/// Gets or sets a value indicating whether colour pixels are used.
		/// </summary>
		public bool ColourPixels
		{
			get
			{
				this.GetPropertiesInterfaces();
				
                bool colourPixels = Convert.ToBoolean(VelmeTro.Framework.CameraHelpers.HelperMethods.GetPropertyValue(
					this._imageSourceProperties, (int)PID.GRAY, false));
                return colourPixels;
			}
			set
			{
				this.GetPropertiesInterfaces();

                // Switching between colour and mono can change capture resolution and saturation
                // support, so those cached states are marked dirty.
                VelmeTro.Framework.CameraHelpers.HelperMethods.SetPropertyValue(this._imageSourceProperties, (int)PID.GRAY, value);

				this.SetCachedStateToDirty( (int)PID.RESOLUTIONCAPTURE_X );
				this.SetCachedStateToDirty( (int)PID.SATURATION );

				this.OnColourPixelsChanged();
			}
		}
		
        #region UI calls event for hardware changes

        /// <summary>
        /// Raises the ColourPixelsChanged event.
        /// </summary>
		protected void OnColourPixelsChanged()
		{
			if (this.ColourPixelsChanged != null)
			{
				ColourPixelsChanged( this, EventArgs.Empty);
			}
		}

		#endregion

		#endregion

		#region Sensitivity / Resolution  / Averaging


		#region Sensitivity Binning

		/// <summary>
		/// Gets a value indicating whether Sensitizatin is supported
		/// </summary>
		public bool IsSensitivityBinningSupported
		{
			get
			{
				return IsImageSourcePropertySupported((int)PID.SENSITIVITY_BINNING);
			}
		}

		/// <summary>
		/// Gets or sets Sensitizatin Binning 
		/// </summary>
		public bool SensitivityBinning
		{
			get
			{
				this.GetPropertiesInterfaces();

                bool sensitivityBinning = Convert.ToBoolean(VelmeTro.Framework.CameraHelpers.HelperMethods.GetPropertyValue(
                    this._imageSourceProperties, (int)PID.SENSITIVITY_BINNING, false));

				return sensitivityBinning;
			}
			set
			{
				this.GetPropertiesInterfaces();
                VelmeTro.Framework.CameraHelpers.HelperMethods.SetPropertyValue(this._imageSourceProperties, (int)PID.SENSITIVITY_BINNING, value);
			}
		}
		#endregion
				
		#region Averaging

		/// <summary>
		/// Gets a value indicating whether Averaging is supported
		/// </summary>
		public bool IsAveragingSupported
		{
			get
			{
				return IsImageSourcePropertySupported((int)PID.AVERAGING);
			}
		}
		/// <summary>
		/// Gets or sets Averaging level
		/// </summary>
		public int AveragingLevel
		{
			get
			{
				int activeLevel = 0;
				this.GetPropertiesInterfaces();

                activeLevel = Convert.ToInt32(VelmeTro.Framework.CameraHelpers.HelperMethods.GetPropertyValue(
                    this._imageSourceProperties, (int)PID.AVERAGING, activeLevel));

				return activeLevel;
			}
			set
			{
				this.GetPropertiesInterfaces();
                VelmeTro.Framework.CameraHelpers.HelperMethods.SetPropertyValue(this._imageSourceProperties, (int)PID.AVERAGING, value);
			}
		}
		#endregion
		#endregion

		#region Region Of Interest
		/// <summary>
		/// Gets a value indicating whether this camera supports Region of Interest
		/// </summary>
		public bool IsCaptureROISupported
		{
			get
			{
				return IsImageSourcePropertySupported( ( int ) PID.ROI );
			}
		}
		/// <summary>
        /// Gets or sets region of interest on the camera chip.
		/// </summary>
		/// <value>A rectangle composed of left, top, right, bottom, values with 0-1.0 scaling.</value>
        public System.Drawing.RectangleF CaptureROI
        {
            get
            {
                System.Drawing.RectangleF value = new RectangleF(0, 0, 1, 1);

                this.GetPropertiesInterfaces();
                value = (RectangleF)VelmeTro.Framework.CameraHelpers.HelperMethods.GetPropertyValue(
                    this._imageSourceProperties, (int)PID.ROI, value);

                return value;
            }
            set
            {
                this.GetPropertiesInterfaces();

                VelmeTro.Framework.CameraHelpers.HelperMethods.SetPropertyValue(this._imageSourceProperties, (int)PID.ROI, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the capture ROI is enabled.
        /// </summary>
        public bool CaptureROIEnabled
        {
            get
            {
                this.GetPropertiesInterfaces();
                
                // Unlike the Convert.ToBoolean reads, this direct cast throws InvalidCastException
                // if the helper returns a non-bool value.
                bool value = (bool)VelmeTro.Framework.CameraHelpers.HelperMethods.GetPropertyValue(
                    this._imageSourceProperties, (int)PID.ROI_ENABLE, false);
                
                return value;
            }
            set
            {
                this.GetPropertiesInterfaces();

                VelmeTro.Framework.CameraHelpers.HelperMethods.SetPropertyValue(this._imageSourceProperties, (int)PID.ROI_ENABLE, value);

            }
        }
        
        /// <summary>
        /// Resetting the capture ROI is not performed; this method does nothing.
        /// </summary>
		public void ResetCaptureROI()
		{
		}
		#endregion

		#region Zoom ROI

		/// <summary>
		///  Gets a value indicating whether this camera supports Zoom Region of Interest for Fast Focus Search
		/// </summary>
		public bool IsZoomFocusROISupported
		{
			get
			{
                return IsImageSourcePropertySupported( (int)PID.FASTFOCUS_ENABLE );
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether the Zoom Region Of Interst is enabled
		/// </summary>
		private bool ZoomFocusROIEnabled // Replaced with Fast Focus: Zoom
		{
			get
			{
				this.GetPropertiesInterfaces();

				bool value = ( bool ) VelmeTro.Framework.CameraHelpers.HelperMethods.GetPropertyValue(
                    this._imageSourceProperties, (int)PID.FASTFOCUS_ENABLE, false);

				return value;
			}
			set 
			{
				this.GetPropertiesInterfaces();
                VelmeTro.Framework.CameraHelpers.HelperMethods.SetPropertyValue(this._imageSourceProperties, (int)PID.FASTFOCUS_ENABLE, value);
				// Enabling fast-focus zoom can change whether spot exposure is available, so its
				// cached support state is refreshed on the next query.
				this.SetCachedStateToDirty( ( int ) PID.SPOTEXPOSURE_ROI_ENABLE );
			}
		}

		/// <summary>
		/// Gets or sets the camera focus mode.
		/// </summary>
		public CameraFocusMode FocusMode
		{
			get
			{
            	CameraFocusMode focusMode = CameraFocusMode.Off;

				// Zoom is checked first, so if both flags are set the mode reports Zoom.
				if ( this.ZoomFocusROIEnabled )
				{
					focusMode = CameraFocusMode.Zoom;
				}
				else if ( this.LiveFocusScoringEnabled )
				{
					focusMode = CameraFocusMode.Find;
				}

				return focusMode;
			}
			set
			{
				// Both modes are cleared before one is set, so at most one is ever active; Off
				// leaves both disabled.
				this.ZoomFocusROIEnabled = false;
				this.LiveFocusScoringEnabled = false;
			
				switch ( value )
				{
					case CameraFocusMode.Find:
						this.LiveFocusScoringEnabled = true;
						break;
					case CameraFocusMode.Zoom:
						this.ZoomFocusROIEnabled = true;
						break;
					default:
						//do nothing.
						break;
				}
			}
		}
		#endregion

		#region Flip Horizontal

		/// <summary>
        /// Determines whether the camera has the capability to flip images horinzontally.
		/// </summary>
        public bool IsFlipHorizontalSupported
        {
            get
            {
                return IsImageSourcePropertySupported((int)PID.MIRRORIMAGE);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to horizontally flip the captured/live image. This property
        /// does not persist device settings. This is not supporte on the DC camera product family.
        /// </summary>
        public bool FlipHorizontal
        {
            get
            {
                this.GetPropertiesInterfaces();

                bool value = (bool)VelmeTro.Framework.CameraHelpers.HelperMethods.GetPropertyValue(
                    this._imageSourceProperties, (int)PID.MIRRORIMAGE, false);

                return value;
            }
            set
            {
                this.GetPropertiesInterfaces();

                VelmeTro.Framework.CameraHelpers.HelperMethods.SetPropertyValue(this._imageSourceProperties, (int)PID.MIRRORIMAGE, value);
            }
        }

		#endregion

		#region Flip Vertical
		/// <summary>
        /// Determines whether the camera has the capability to flip images vertically.
		/// </summary>
        public bool IsFlipVerticalSupported
        {
            get
            {
                return IsImageSourcePropertySupported((int)PID.FLIPIMAGE);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to vertically flip the captured/live image.
        /// </summary>
        public bool FlipVertical
        {
            get
            {
                this.GetPropertiesInterfaces();

                bool value = (bool)
                    VelmeTro.Framework.CameraHelpers.HelperMethods.GetPropertyValue(
                    this._imageSourceProperties, (int)PID.FLIPIMAGE, false);

                return value;
            }
            set
            {
                this.GetPropertiesInterfaces();
                VelmeTro.Framework.CameraHelpers.HelperMethods.SetPropertyValue(this._imageSourceProperties, (int)PID.FLIPIMAGE, value);
            }
        }

		#endregion

		#region Sharpening

		/// <summary>
		/// Gets a value indicating whether the sharpening is enabled.
		/// </summary>
		public bool SharpeningEnabled
		{
			get
			{
                // The sharpening method is read only for its side effect of refreshing the
                // SHARPENING_ENABLE and SHARPENING_LEVEL support cache; the local variable is not
                // used.
                var sharpeningeMethod = this.SupportedSharpeningMethod;
				this.GetPropertiesInterfaces();
                bool value = (bool)VelmeTro.Framework.CameraHelpers.HelperMethods.GetPropertyValue(
                    this._imageSourceProperties, (int)PID.SHARPENING_ENABLE, false);
                return value;
			}
			set
			{
                var sharpeningeMethod = this.SupportedSharpeningMethod;
                this.GetPropertiesInterfaces();
                VelmeTro.Framework.CameraHelpers.HelperMethods.SetPropertyValue(this._imageSourceProperties, (int)PID.SHARPENING_ENABLE, value);
			}
		}

		/// <summary>
		/// Gets or sets the sharpening level.
		/// </summary>
		public int SharpeningLevel
		{
			get
			{
                var sharpeningeMethod = this.SupportedSharpeningMethod;
                this.GetPropertiesInterfaces();
                int value = VelmeTro.Framework.CameraHelpers.HelperMethods.GetPropertyIndex(this._imageSourceProperties, (int)PID.SHARPENING_LEVEL);
				
				return value;
			}
			set
			{
                var sharpeningeMethod = this.SupportedSharpeningMethod;
                this.GetPropertiesInterfaces();

                VelmeTro.Framework.CameraHelpers.HelperMethods.SetPropertyIndex(this._imageSourceProperties, (int)PID.SHARPENING_LEVEL, value);

                // Changing the sharpening level can change whether live sharpening is available,
                // so its cached state is refreshed on the next query.
                SetCachedStateToDirty((int)PID.SHARPENING_LEVEL_LIVE);
            }
		}

        /// <summary>
        /// Gets a value indicating whether this camera supports Sharpening
        /// </summary>
        public bool IsSharpeningSupported
        {
            get
            {
                bool supported = true;
                var sharpeningMethod = this.SupportedSharpeningMethod;

                if (sharpeningMethod == SharpeningMethodSupported.None)
                {
                    supported = false;
                }

                return supported;
            }
        }

        /// <summary>
        /// Gets the sharpening method supported by the camera.
        /// </summary>
        public SharpeningMethodSupported SupportedSharpeningMethod
        {
            get
            {
                int propID = (int)PID.SHARPENING_ENABLE;

                // OnOff is preferred: the level property is tried only when the enable property is
                // not writable.
                if (IsImageSourcePropertySupported(propID, Property.EAccessRights.EAR_WRITE))
                {
                    return SharpeningMethodSupported.OnOff;
                }
                else
                {
                    propID = (int)PID.SHARPENING_LEVEL;

                    if (IsImageSourcePropertySupported(propID, Property.EAccessRights.EAR_WRITE))
                    {
                        return SharpeningMethodSupported.Levels;
                    }
                }

                return SharpeningMethodSupported.None;
            }
        }

        /// <summary>
        /// Gets the <see cref="T:NumberOfSharpeningLevels"/>
        /// </summary>
        public int NumberOfSharpeningLevels
        {
            get
            {
                var sharpeningeMethod = this.SupportedSharpeningMethod;
                
                int value = 0;
                this.GetPropertiesInterfaces();
                if (this._imageSourceProperties != null)
                {
                    VelmeTro.HardwareModel.Property sharpeningLevel = this._imageSourceProperties.FindProperty((int)PID.SHARPENING_LEVEL);
                    if (sharpeningLevel != null)
                    {
                        value = VelmeTro.Framework.CameraHelpers.HelperMethods.NumberOfOptions(sharpeningLevel);
                    }
                }

                return value;
            }
        }
        #region ViewerState Tracked live Sharpening
		/// <summary>
		/// Checks to see if sharpening is currently turned on in Live
		/// </summary>
		public bool LiveSharpeningEnabled
		{
			get
			{
				this.GetPropertiesInterfaces();
                bool value = (bool)VelmeTro.Framework.CameraHelpers.HelperMethods.GetPropertyValue(
                    this._imageSourceProperties, (int)PID.SHARPENING_LEVEL_LIVE, false);
				return value;
			}
			set 
			{
				this.GetPropertiesInterfaces();
                VelmeTro.Framework.CameraHelpers.HelperMethods.SetPropertyValue(this._imageSourceProperties, (int)PID.SHARPENING_LEVEL_LIVE, value);
			}
		}
		
		/// <summary>
        /// Gets a value indicating whether this camera supports LiveSharpening
		/// </summary>
        public bool IsLiveSharpeningSupported
		{
			get
			{
                return IsImageSourcePropertySupported((int)PID.SHARPENING_LEVEL_LIVE);
			}
		}
		#endregion
		#endregion
		#region Brightness

		/// <summary>
		/// Gets the brightness tracker.
		/// </summary>
        public IIndexTracker BrightnessTracker 
		{
            get
            {
                GetPropertiesInterfaces();
                if (_imageSourceProperties != null)
                {
                    this._brightnessTracker.Property = _imageSourceProperties.FindProperty((int)PID.BRIGHTNESS);
                }
                
                return this._brightnessTracker;
            }
		}
		/// <summary>
		/// Gets or sets a value indicating whether auto brightness is enabled.
		/// </summary>
		public bool AutoBrightnessEnabled
		{
            get
            {                
                bool value = false;
                
                try
                {
                    GetPropertiesInterfaces();

                    if (this._imageSourceProperties != null)
                    {
                        VelmeTro.HardwareModel.Property automaticBrightness = this._imageSourceProperties.FindProperty((int)PID.AUTO_BRIGHTNESS);


                        if (automaticBrightness != null)
                        {
                            // Some cameras report this property as an int rather than a bool, so
                            // both value types are handled and any non-zero int counts as enabled.
                            if (automaticBrightness.GetValue() is VelmeTro.HardwareModel.PropertyValueBool)
                            {
                                value = ((VelmeTro.HardwareModel.PropertyValueBool)(automaticBrightness.GetValue())).GetValue();
                            }
                            // Seen on Mac-5000 systems, where incorrect data type is reported
                            else if (automaticBrightness.GetValue() is VelmeTro.HardwareModel.PropertyValueInt)
                            {
                                value = Convert.ToBoolean(((VelmeTro.HardwareModel.PropertyValueInt)(automaticBrightness.GetValue())).GetValue());
                            }
                        }
                    }
                }
                catch (VelmeTro.HardwareModel.Exception)
                {
                    //this is normal (in other words No properties avalibale for this Camera)
                }


                return value;
            }
            set
            {
                try
                {
                    GetPropertiesInterfaces();
                    if (this._imageSourceProperties != null)
                    {

                        VelmeTro.HardwareModel.Property automaticBrightness = this._imageSourceProperties.FindProperty((int)PID.AUTO_BRIGHTNESS);
                        //For some strange reason, the SetValue( ) function sometimes throws Alrinor exceptions (katmai:1357).
                        //What's more annoying, is that the setting is still called properly, even though the Alrinor exception is thrown.
                        //This appears to be Hardware error, not an
                        //error related to logic in this software.
                        if (automaticBrightness != null)
                        {

                            // SetValue is called on the object returned by GetValue; the new value
                            // reaches the hardware only if that object writes through to the
                            // property.
                            if (automaticBrightness.GetValue() is VelmeTro.HardwareModel.PropertyValueBool)
                            {
                                ((VelmeTro.HardwareModel.PropertyValueBool)automaticBrightness.GetValue()).SetValue(value);
                                // The change event fires only when one of the two value types
                                // matched; a hardware exception thrown by SetValue also skips it.
                                OnAutoBrightnessChanged(value);
                            }
                            // Seen on Mac-5000 systems, where incorrect data type is reported
                            else if (automaticBrightness.GetValue() is VelmeTro.HardwareModel.PropertyValueInt)
                            {
                                ((VelmeTro.HardwareModel.PropertyValueInt)automaticBrightness.GetValue()).SetValue(Convert.ToInt32(value));
                                OnAutoBrightnessChanged(value);
                            }
                        }
                    }

                }
                catch (VelmeTro.HardwareModel.Exception)
                {
                }

            }
        }

		/// <summary>
		/// Gets a value indicating whether auto brightness is supported.
		/// </summary>
        public bool IsAutoBrightnessSupported
        {
            get
            {
                return IsImageSourcePropertySupported((int)PID.AUTO_BRIGHTNESS);
            }
        }
           
		/// <summary>
		/// Gets or sets the brightness level.
		/// </summary>
		public int BrightnessLevel
		{
            get
            {
                return _brightnessTracker.Index;
            }
            set
            {
                _brightnessTracker.Index = value;
            }
		}

        /// <summary>
        /// Gets the number of brightness options.
        /// </summary>
        public int NumberOfBrightnessOptions
        {
            get
            {
                return _brightnessTracker.Range.Max;
            }
        }

		#region UI calls event for hardware changes
		/// <summary>
		/// Raised when the AutoBrightness property changes enabled state.
		/// </summary>
		/// <param name="enabled"></param>
		protected void OnAutoBrightnessChanged( bool enabled )
		{
			if ( this.AutoBrightnessChanged != null )
			{
				this.AutoBrightnessChanged( this, new AutoChangedEventArgs( enabled ) );
			}
		}
		#endregion

		/// <summary>
		/// Sets the brightness to default.
		/// </summary>
		public void SetDefaultBrightness()
		{
			try
			{
				BrightnessTracker.SetToDefault();
			}
			catch( Exception ex )
			{
				ReportError( "Error setting brightness to default.",ex );
			}
		}
		#endregion

		#region Contrast

		/// <summary>
		/// Gets or sets a value indicating whether auto contrast is enabled.
		/// </summary>
		public bool AutoContrastEnabled
		{
			get 
            {
				this.GetPropertiesInterfaces();
				
                bool value = (bool)VelmeTro.Framework.CameraHelpers.HelperMethods.GetPropertyValue(
					this._imageSourceProperties, (int)PID.AUTO_CONTRAST, false);

				return value;
			}
			set 
			{
				this.GetPropertiesInterfaces();

                VelmeTro.Framework.CameraHelpers.HelperMethods.SetPropertyValue(this._imageSourceProperties, (int)PID.AUTO_CONTRAST, value);
			}
		}
		/// <summary>
		/// Gets a value indicating whether auto contrast is supported.
		/// </summary>
        public bool IsAutoContrastSupported
        {
            get
            {
                return IsImageSourcePropertySupported((int)PID.AUTO_CONTRAST);
            }
        }


		/// <summary>
		/// Gets or sets the black level.
		/// </summary>
		public int BlackLevel
		{
			get
			{
				this.GetPropertiesInterfaces();

                int value = VelmeTro.Framework.CameraHelpers.HelperMethods.GetPropertyIndex(this._imageSourceProperties, (int)PID.BLACKLEVEL);
				
				return value;
			}
			set
			{
				this.GetPropertiesInterfaces();

                VelmeTro.Framework.CameraHelpers.HelperMethods.SetPropertyIndex(this._imageSourceProperties, (int)PID.BLACKLEVEL, value);

				this.OnUnderOverExposureChanged( new UnderOverExposureEventArgs( this.ShowUnderOverExposure, this.BlackLevel, this.WhiteLevel ) );
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether [auto black enabled].
		/// </summary>
		/// <value><c>true</c> if [auto black enabled]; otherwise, <c>false</c>.</value>
        public bool AutoBlackEnabled
        {
            get
            {
                this.GetPropertiesInterfaces();

                bool value = (bool)VelmeTro.Framework.CameraHelpers.HelperMethods.GetPropertyValue(
                    _imageSourceProperties, (int)PID.AUTO_BLACK, false);

                return value;
            }
            set
            {
                this.GetPropertiesInterfaces();

                VelmeTro.Framework.CameraHelpers.HelperMethods.SetPropertyValue(this._imageSourceProperties, (int)PID.AUTO_BLACK, value);
            }
        }

        /// <summary>
        /// Gets a value indicating whether [auto black supported].
        /// </summary>
        /// <value><c>true</c> if [auto black supported]; otherwise, <c>false</c>.</value>
        public bool IsAutoBlackSupported
        {
            get
            {
                return IsImageSourcePropertySupported((int)PID.AUTO_BLACK);
            }

        }

		/// <summary>
		/// Gets or sets the white level.
		/// </summary>
		public int WhiteLevel
		{
			get
			{
				this.GetPropertiesInterfaces();
				
                int value = VelmeTro.Framework.CameraHelpers.HelperMethods.GetPropertyIndex(this._imageSourceProperties, (int)PID.WHITELEVEL);
			
				return value;
			}
			set
			{
				this.GetPropertiesInterfaces();

				// This is here to traceback why the HW is having trouble with the white level
				// WhiteLevel option range is 0-1023, except in the vary rare case when the NumberOfWhiteBlackLevelOptions is reported incorrectly.
				// In this case, we may be setting the option outside the allowed range of this enum &
				// hence the exception (otherwise, we would never imagine that the HW would complain, given the strict option range check
				// kept by us & the services binding it in a combo box
				int whiteLevelOption = value;
				// An index above count - 1 is clamped to the last option; for example, with 1024
				// options, 2000 becomes 1023. If the count is unknown (-1), the index is forced to
				// -2.
				if ( whiteLevelOption > this.NumberOfWhiteBlackLevelOptions - 1 ) // -1 as the option range for this Enum is 0-1023, whereas the nbr of options returned includes the '0', so its value is one higher than the max option desired
				{
					whiteLevelOption = this.NumberOfWhiteBlackLevelOptions - 1;
				}
				VelmeTro.Framework.CameraHelpers.HelperMethods.SetPropertyIndex(this._imageSourceProperties, (int)PID.WHITELEVEL, whiteLevelOption);

				this.OnUnderOverExposureChanged( new UnderOverExposureEventArgs( this.ShowUnderOverExposure, this.BlackLevel, this.WhiteLevel ) );
			}
		}
		/// <summary>
		/// Gets or sets a value indicating whether [auto white enabled].
		/// </summary>
		/// <value><c>true</c> if [auto white enabled]; otherwise, <c>false</c>.</value>
        public bool AutoWhiteEnabled
        {
            get
            {
                this.GetPropertiesInterfaces();

                bool value = (bool)VelmeTro.Framework.CameraHelpers.HelperMethods.GetPropertyValue(
                    this._imageSourceProperties, (int)PID.AUTO_WHITE, false);

                return value;
            }
            set
            {
                this.GetPropertiesInterfaces();

                VelmeTro.Framework.CameraHelpers.HelperMethods.SetPropertyValue(this._imageSourceProperties, (int)PID.AUTO_WHITE, value);
            }
        }

        /// <summary>
        /// Gets a value indicating whether [auto white supported].
        /// </summary>
        /// <value><c>true</c> if [auto white supported]; otherwise, <c>false</c>.</value>
        public bool IsAutoWhiteSupported
        {
            get
            {
                return IsImageSourcePropertySupported((int)PID.AUTO_WHITE);
            }
        }

		/// <summary>
		/// Gets the number of white/black level options.
		/// </summary>
		public int NumberOfWhiteBlackLevelOptions
		{
			get
            {
                // -1 means the option count is unknown: there is no properties interface, the
                // property is missing, or a hardware error occurred.
                int value = -1;
                
                try
                {
                
                    this.GetPropertiesInterfaces();
                    if (this._imageSourceProperties != null)
                    {
                        VelmeTro.HardwareModel.Property whiteLevel = this._imageSourceProperties.FindProperty((int)PID.WHITELEVEL);
                        if (whiteLevel != null)
                        {
                            value = VelmeTro.Framework.CameraHelpers.HelperMethods.NumberOfOptions(whiteLevel);
                        }
                    }

                }
                catch (VelmeTro.HardwareModel.Exception)
                {
                    //this is normal (in other words No properties avalibale for this Camera)
                }
				return value;
			}
		}

		#endregion

		#region Gamma
		
		/// <summary>
		/// Gets the gamma tracker.
		/// </summary>
        public IIndexTracker GammaTracker 
		{
            get
            {
                GetPropertiesInterfaces();
                if (_imageSourceProperties != null)
                {
                    this._gammaTracker.Property = _imageSourceProperties.FindProperty((int)PID.GAMMA);
                }
                return this._gammaTracker;
            }
		}

		/// <summary>
		/// Gets or sets a value indicating whether auto gamma is enabled.
		/// </summary>
		public bool AutoGammaEnabled
		{
            get
            {
                bool value = false;
                
                try
                {
                    GetPropertiesInterfaces();

                    if (this._imageSourceProperties != null)
                    {
                        VelmeTro.HardwareModel.Property automaticGamma = this._imageSourceProperties.FindProperty((int)PID.AUTO_GAMMA);

                        if (automaticGamma != null)
                        {
                            if (automaticGamma.GetValue() is VelmeTro.HardwareModel.PropertyValueBool)
                            {
                                value = ((VelmeTro.HardwareModel.PropertyValueBool)(automaticGamma.GetValue())).GetValue();
                            }
                        }
                    }
                }
                catch (VelmeTro.HardwareModel.Exception)
                {
                    //this is normal (in other words No properties avalibale for this Camera)
                }
                
                return value;
            }
            set
            {
                try
                {
                    GetPropertiesInterfaces();
                    
                    if (this._imageSourceProperties != null)
                    {

                        VelmeTro.HardwareModel.Property automaticGamma = this._imageSourceProperties.FindProperty((int)PID.AUTO_GAMMA);
                        //For some strange reason, the SetValue( ) function sometimes throws Alrinor exceptions (katmai:1357).
                        //What's more annoying, is that the setting is still called properly, even though the Alrinor exception is thrown.
                        //This appears to be Hardware error, not an
                        //error related to logic in this software.
                        if (automaticGamma != null)
                        {
                            if (automaticGamma.GetValue() is VelmeTro.HardwareModel.PropertyValueBool)
                            {
                                ((VelmeTro.HardwareModel.PropertyValueBool)automaticGamma.GetValue()).SetValue(value);
                                OnAutoGammaChanged(value);
                            }
                        }
                    }
                }
                catch (VelmeTro.HardwareModel.Exception)
                {
                }
            }
        }

		/// <summary>
		/// Gets a value indicating whether auto gamma is supported.
		/// </summary>
        public bool IsAutoGammaSupported
        {
            get
            {
                return IsImageSourcePropertySupported((int)PID.AUTO_GAMMA);
            }
        }
        
		/// <summary>
		/// Gets the gamma level.
		/// </summary>
		public double GammaLevel
		{
			get
			{
				return _gammaTracker.ValueFromIndex(_gammaTracker.Index);
			}
		}

        /// <summary>
        /// Gets the number gamma options.
        /// </summary>
        public int NumberGammaOptions
        {
            get
            {
                return _gammaTracker.Range.Max;
            }
        }

		/// <summary>
		/// Gets or sets the gamma level by index.
		/// </summary>
		public int GammaByIndex
		{
			get 
			{
				return _gammaTracker.Index;
			}
			set
			{
				_gammaTracker.Index = value;
			}
		}

        #region UI calls event for hardware changes

        /// <summary>
        /// Used to ensure the event triggered from the IndexTracker is forwarded to our GammaChanged event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void gammaTracker_IndexChanged( object sender, IndexTrackerChangedEventArgs e )
		{
			OnGammaChanged( new GammaChangedEventArgs( _gammaTracker.ValueFromIndex( e.Index ) ) );

			// A gamma change alters the under/over-exposure display, so that event is raised as
			// well, with the current levels.
			this.OnUnderOverExposureChanged( new UnderOverExposureEventArgs( this.ShowUnderOverExposure, this.BlackLevel, this.WhiteLevel ) );
		}

		/// <summary>
		/// Raises the GammaChanged event.
		/// </summary>
		/// <param name="e"></param>
		protected void OnGammaChanged( GammaChangedEventArgs e )
		{
			if ( GammaChanged != null )
			{
				GammaChanged( this, e );
			}
		}

		/// <summary>
		/// Raised when the AutoGamma property changes enabled state.
		/// </summary>
		/// <param name="enabled"></param>
		protected void OnAutoGammaChanged( bool enabled )
		{
			if ( this.AutoGammaChanged != null )
			{
				this.AutoGammaChanged( this, new AutoChangedEventArgs( enabled ) );
			}
		}
					
		#endregion

		/// <summary>
		/// Set the gamma level to the default.
		/// </summary>
		public void SetDefaultGamma()
		{
			try
			{
				GammaTracker.SetToDefault();
			}
			catch( Exception ex )
			{
				ReportError( "Error setting gamma to default.",ex );
			}
		}

		/// <summary>
		/// Get the gamma level from an index.
		/// </summary>
		/// <param name="index">Index representing a gamma level.</param>
		/// <returns></returns>
		public double GetGammaFromIndex( int index )
		{
			// values for each index returned directly from the index tracker
			return _gammaTracker.ValueFromIndex( index );
		}
		#endregion

		#region Scaling
		/// <summary>
		/// Gets a value indicating whether [supports X direction scaling].
		/// </summary>
		/// <value>
		/// 	<c>true</c> if [supports X direction scaling]; otherwise, <c>false</c>.
		/// </value>
        public bool SupportXDirectionScaling
        {
            get
            {
                return IsImageSourcePropertySupported((int)PID.ADVANCED_MAGNIFICATION_FACTOR_X);
            }
        }

        /// <summary>
        /// Gets or sets the X direction scaling.
        /// </summary>
        /// <value>
        /// The X direction scaling.
        /// </value>
        public double XDirectionScaling
        {
            get
            {
                // -1 is returned when scaling cannot be read. The direct cast to double throws if
                // the helper returns a boxed value of another type.
                double value = -1;
                this.GetPropertiesInterfaces();

                value = (double)VelmeTro.Framework.CameraHelpers.HelperMethods.GetPropertyValue(
                    this._imageSourceProperties, (int)PID.ADVANCED_MAGNIFICATION_FACTOR_X, value);
                
                return value;
            }
            set
            {
                this.GetPropertiesInterfaces();

                VelmeTro.Framework.CameraHelpers.HelperMethods.SetPropertyValue(this._imageSourceProperties, (int)PID.ADVANCED_MAGNIFICATION_FACTOR_X, value);
            }
        }

        /// <summary>
        /// Gets a value indicating whether [support Y direction scaling].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [support Y direction scaling]; otherwise, <c>false</c>.
        /// </value>
        public bool SupportYDirectionScaling
        {
            get
            {
                return IsImageSourcePropertySupported((int)PID.ADVANCED_MAGNIFICATION_FACTOR_Y);
            }
        }

        /// <summary>
        /// Gets or sets the Y direction scaling.
        /// </summary>
        /// <value>
        /// The Y direction scaling.
        /// </value>
        public double YDirectionScaling
        {
            get
            {
                double value = -1;
                this.GetPropertiesInterfaces();

                value = (double)VelmeTro.Framework.CameraHelpers.HelperMethods.GetPropertyValue(
                    this._imageSourceProperties, (int)PID.ADVANCED_MAGNIFICATION_FACTOR_Y, value);

                return value;
            }
            set
            {
                this.GetPropertiesInterfaces();

                VelmeTro.Framework.CameraHelpers.HelperMethods.SetPropertyValue(this._imageSourceProperties, (int)PID.ADVANCED_MAGNIFICATION_FACTOR_Y, value);
            }
        }
		#endregion

        #region Cooling
        /// <summary>
        /// Gets a value indicating whether the camera has the capability to cool the detector.
        /// </summary>
        public bool IsCoolingSupported
        {
            get
            {
                return IsImageSourcePropertySupported((int)PID.COOLED);
            }
        }
        /// <summary>
        /// Gets or sets a value indicating whether to enable cooled mode. This property does not
        /// save data to the cameras setup and will be reset at application startup.
        /// </summary>
        public bool CoolingEnabled
        {
            get
            {
                this.GetPropertiesInterfaces();
                
                bool value = (bool)VelmeTro.Framework.CameraHelpers.HelperMethods.GetPropertyValue(
                    this._imageSourceProperties, (int)PID.COOLED, false);
                
                return value;
            }
            set
            {
                this.GetPropertiesInterfaces();

                VelmeTro.Framework.CameraHelpers.HelperMethods.SetPropertyValue(this._imageSourceProperties, (int)PID.COOLED, value);
            }
        }

        #endregion

        #region ImageFormatControl

        /// <summary>
        /// Is the live image format control supported.
        /// </summary>
        public bool LiveFormatControlSupported
        {
            get
            {
                bool Supported = false;

                this.GetLiveFormatControlInterface();
                if (this._liveimageFormatControl != null)
                {
                    Supported = true;
                }
                return Supported;
            }
        }

        /// <summary>
        /// Is the captured image format control supported.
        /// </summary>
        public bool CapturedFormatControlSupported
        {
            get
            {
                bool Supported = false;

                this.GetCapturedFormatControlInterface();
                if (this._capturedimageFormatControl != null)
                {
                    Supported = true;
                }
                return Supported;
            }
        }
        /// <summary>
        /// gets the list of available source formats
        /// </summary>
        public List<ImageFormatInfo> LiveFormatOptions
        {
            get
            {
                List<ImageFormatInfo> imageFormatInfos = new List<ImageFormatInfo>();

                try
                {
                    GetLiveImageInterface();
                    // Only GetLiveImageInterface is called here, so the format control is found
                    // only on the first creation of the stream; afterwards it comes from the
                    // cached field.
                    if (this._liveimageFormatControl != null)
                    {
                        int nFormats = this._liveimageFormatControl.GetNumFormats();
                        for (int i = 0; i < nFormats; ++i)
                        {
                            int nFormatID = this._liveimageFormatControl.GetFormatID(i);
                            string FormatName = this._liveimageFormatControl.GetFormatDescription(nFormatID);
                            imageFormatInfos.Add(new ImageFormatInfo(nFormatID, FormatName));
                        }

                    }
                }
                catch (VelmeTro.HardwareModel.Exception ex)
                {
                    IxleNor.Trace(true, "Error getting live format options.\nMessage: {0}\nSource: {1}\nStack Trace: {2}",
                        ex.Message, ex.Source, ex.StackTrace);
                }

                return imageFormatInfos;
            }
        }

        ///<summary>
        /// gets/sets the current format
        ///</summary> 
        public int LiveFormat
        {
            get
            {
                int nFormat = -1;
                try
                {
                    GetLiveImageInterface();
                    if (this._liveimageFormatControl != null)
                    {
                        nFormat = this._liveimageFormatControl.GetFormat();
                    }
                }
                catch (VelmeTro.HardwareModel.Exception ex)
                {
                    IxleNor.Trace(true, "Error getting format options.\nMessage: {0}\nSource: {1}\nStack Trace: {2}",
                        ex.Message, ex.Source, ex.StackTrace);
                }
                return nFormat;
            }
            set
            {
                try
                {
                    GetLiveImageInterface();
                    if (this._liveimageFormatControl != null && this._liveImage != null)
                    {
                        // The stream is stopped around SetFormat and restarted only if it was
                        // running before; fast-focus support may differ between formats, so its
                        // cache is marked dirty.
                        bool live = this._liveImage.IsStreamRunning();
                        if (live) { this._liveImage.StopStream(); }
                        this._liveimageFormatControl.SetFormat(value);
						this.SetCachedStateToDirty( (int)PID.FASTFOCUS_ENABLE );
						OnLiveFormatChanged();
                        if (live) { this._liveImage.StartStream(); }
                    }
                }
                catch (VelmeTro.HardwareModel.Exception ex)
                {
                    IxleNor.Trace(true, "Error getting format options.\nMessage: {0}\nSource: {1}\nStack Trace: {2}",
                        ex.Message, ex.Source, ex.StackTrace);
                }

            }
        }

        /// <summary>
        /// Whether or not to show all the format options supported by the image source when 
        /// showing format list.
        /// </summary>
        public bool ShowAllFormatOptions
        {
            get
            {
                this.GetPropertiesInterfaces();
                return (bool)VelmeTro.Framework.CameraHelpers.HelperMethods.GetPropertyValue(
					this._imageSourceProperties, (int)PID.ALLPROPERTIES, false);
            }
            set
            {
                this.GetPropertiesInterfaces();
                VelmeTro.Framework.CameraHelpers.HelperMethods.SetPropertyValue(this._imageSourceProperties, (int)PID.ALLPROPERTIES, value);
            }
        }

        /// <summary>
        /// gets the list of available source formats
        /// </summary>
        public List<ImageFormatInfo> CapturedFormatOptions
        {
            get
            {
                List<ImageFormatInfo> imageFormatInfo = new List<ImageFormatInfo>();
                try
                {
                    GetGrabberInterfaces();
                    if (this._capturedimageFormatControl != null)
                    {
                        int nFormats = this._capturedimageFormatControl.GetNumFormats();
                        for (int i = 0; i < nFormats; ++i)
                        {
                            int nFormatID = this._capturedimageFormatControl.GetFormatID(i);
                            string FormatName = this._capturedimageFormatControl.GetFormatDescription(nFormatID);
                            imageFormatInfo.Add(new ImageFormatInfo(nFormatID, FormatName));
                        }
                    }
                }
                catch (VelmeTro.HardwareModel.Exception ex)
                {
                    IxleNor.Trace(true, "Error getting captured format options.\nMessage: {0}\nSource: {1}\nStack Trace: {2}",
                        ex.Message, ex.Source, ex.StackTrace);
                }

                return imageFormatInfo;
            }
        }

        ///<summary>
        /// gets/sets the current format
        ///</summary> 
        public int CapturedFormat
        {
            get
            {
                int nFormat = -1;
                try
                {
                    GetGrabberInterfaces();
                    if (this._capturedimageFormatControl != null)
                    {
                        nFormat = this._capturedimageFormatControl.GetFormat(); 
                    }
                }
                catch (VelmeTro.HardwareModel.Exception ex)
                {
                    IxleNor.Trace(true, "Error getting format options.\nMessage: {0}\nSource: {1}\nStack Trace: {2}",
                        ex.Message, ex.Source, ex.StackTrace);
                }
                return nFormat;
            }
            set
            {
                try
                {
                    GetGrabberInterfaces();
                    if (this._capturedimageFormatControl != null)
                    {
                        this._capturedimageFormatControl.SetFormat(value);
						// Bit-depth options can differ between capture formats, so the cached
						// state is marked dirty.
						this.SetCachedStateToDirty( (int)PID.BITS_PER_PIXEL_CAPTURE );
						OnCaptureFormatChanged();
                    }
                }
                catch (VelmeTro.HardwareModel.Exception ex)
                {
                    IxleNor.Trace(true, "Error getting format options.\nMessage: {0}\nSource: {1}\nStack Trace: {2}",
                        ex.Message, ex.Source, ex.StackTrace);
                }

            }
        }
        #region UI calls event for hardware changes
		/// <summary>
		/// Raises the LiveFormatChanged event.
		/// </summary>
		protected void OnLiveFormatChanged()
		{
			if ( this.LiveFormatChanged != null )
			{
				LiveFormatChanged( this, new EventArgs() );
			}
		}

		private void SetCachedStateToDirty( int id )
		{
			// Ids that have never been queried have no cache entry and need no marking.
			if ( _cachedStates.ContainsKey( id ) )
			{
				( (Framework.CameraHelpers.CacheState)_cachedStates[id] ).Dirty = true;
			}
		}
		/// <summary>
		/// Raises the CaptureFormatChanged event.
		/// </summary>
		protected void OnCaptureFormatChanged()
		{
			if ( this.CaptureFormatChanged != null )
			{
				CaptureFormatChanged( this, new EventArgs() );
			}
		}
		#endregion
        #endregion

		#region FocusScore
		/// <summary>
		/// Returns the focus score for the frame last acquired. If the Focus
		/// score is not currently available a value of -1 is returned. This
		/// happens when the sensor is not capturing live images. For the best
		/// results allow the sensor to acquire a few live frames before sampling
		/// the focus score and enable the LiveFocusScoring property.
		/// </summary>
        public double FocusScore
        {
            get
            {
                double score = -1;
                try
                {
                    GetFocusScoreInterface();
                    if (this._focusScore != null)
                    {
                        // The score is -1 unless live focus calculation is enabled, even when the
                        // interface exists.
                        if (this._focusScore.IsLiveFocusCalculationEnabled())
                        {
                            score = this._focusScore.GetFocusScore();
                        }
                    }
                }
                catch (VelmeTro.HardwareModel.Exception ex)
                {
                    IxleNor.Trace(true, "Error getting format options.\nMessage: {0}\nSource: {1}\nStack Trace: {2}",
                        ex.Message, ex.Source, ex.StackTrace);
                }
                return score;
            }
        }
		/// <summary>
		/// Sets the state of enabling live focus scoring.
		/// </summary>
        public bool LiveFocusScoringEnabled
        {
            get
            {
                bool isLiveFocusCalculationEnabled = false;
                try
                {
                    GetFocusScoreInterface();
                    if (this._focusScore != null)
                    {
                        isLiveFocusCalculationEnabled = this._focusScore.IsLiveFocusCalculationEnabled();
                    }
                }
                catch (VelmeTro.HardwareModel.Exception ex)
                {
                    IxleNor.Trace(true, "Error getting format options.\nMessage: {0}\nSource: {1}\nStack Trace: {2}",
                        ex.Message, ex.Source, ex.StackTrace);
                }
                return isLiveFocusCalculationEnabled;
            }
            set
            {
                try
                {
                    GetFocusScoreInterface();
                    if (this._focusScore != null)
                    {
                        this._focusScore.EnableLiveFocusCalculation(value);
                    }
                }
                catch (VelmeTro.HardwareModel.Exception ex)
                {
                    IxleNor.Trace(true, "Error getting format options.\nMessage: {0}\nSource: {1}\nStack Trace: {2}",
                        ex.Message, ex.Source, ex.StackTrace);
                }

            }
        }

        /// <summary>
        /// Gets a value indicating whether [RO I focus region supported].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [RO I focus region supported]; otherwise, <c>false</c>.
        /// </value>
        public bool IsROIFocusRegionSupported
        {
            get
            {
                return IsImageSourcePropertySupported((int)PID.ROIFOCUSMEASURE);
            }
        }

        /// <summary>
        /// Gets or sets the RO i_ focus region.
        /// </summary>
        /// <value>The RO i_ focus region.</value>
        public System.Drawing.RectangleF ROIFocusRegion
        {
            get
            {
                // An empty rectangle is returned when there is no focus interface.
                System.Drawing.RectangleF value = System.Drawing.Rectangle.Empty;
                try
                {
                    GetFocusScoreInterface();
                    if (this._focusScore != null)
                    {
                        value = this._focusScore.GetFocusRoi();
                    }
                }
                catch (VelmeTro.HardwareModel.Exception ex)
                {
                    IxleNor.Trace(true, "Error getting ROIFocusRegion.\nMessage: {0}\nSource: {1}\nStack Trace: {2}",
                        ex.Message, ex.Source, ex.StackTrace);
                }

                return value;
            }
            set
            {
                try
                {
                    GetFocusScoreInterface();
                    if (this._focusScore != null)
                    {
                        this._focusScore.SetFocusRoi(value);
                    }
                }
                catch (VelmeTro.HardwareModel.Exception ex)
                {
                    IxleNor.Trace(true, "Error getting format options.\nMessage: {0}\nSource: {1}\nStack Trace: {2}",
                        ex.Message, ex.Source, ex.StackTrace);
                }
            }
        }

		/// <summary>
		/// Resets the focus search window back to the default
		/// </summary>
		public void ResetROIFocusRegion()
		{
			try
			{
                GetFocusScoreInterface();
			if ( this._focusScore != null )
            {
                this._focusScore.ResetFocusRoi();
				}
            }
            catch (VelmeTro.HardwareModel.Exception)
            {
            }
		}
		#endregion
		
		#region White Balance
		/// <summary>
		/// Gets a value indicating whether [IS auto white balance supported].
		/// </summary>
		/// <value>
		/// 	<c>true</c> if [IS auto white balance supported]; otherwise, <c>false</c>.
		/// </value>
        public bool ISAutoWhiteBalanceSupported
        {
            get
            {
                return IsImageSourceInterfaceSupported((int)IID.AUTO_WHITE_BALANCE);
            }
        }

        /// <summary>
        /// Gets a value indicating whether [is continuous white balance supported].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [is continuous white balance supported]; otherwise, <c>false</c>.
        /// </value>
        public bool IsContinuousWhiteBalanceSupported
        {
            get
            {
                return IsImageSourcePropertySupported((int)PID.CONTINUOUS_WHITE_BALANCE);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [continuous white balance enabled].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [continuous white balance enabled]; otherwise, <c>false</c>.
        /// </value>
        public bool ContinuousWhiteBalanceEnabled
        {
            get
            {
                this.GetPropertiesInterfaces();

                bool value = (bool)VelmeTro.Framework.CameraHelpers.HelperMethods.GetPropertyValue(
                    this._imageSourceProperties, (int)PID.CONTINUOUS_WHITE_BALANCE, false);

                return value;
            }
            set
            {
                this.GetPropertiesInterfaces();

                VelmeTro.Framework.CameraHelpers.HelperMethods.SetPropertyValue(this._imageSourceProperties,
                    (int)PID.CONTINUOUS_WHITE_BALANCE, value);
            }
        }

        /// <summary>
		/// Performs auto white balance calculation
		/// </summary>
		public bool AutoWhiteBalance()
		{
			bool Successful = false;
            GetAutoWhiteBalanceInterface();

            if (this._autoWhiteBalance != null)
            {
                try
                {
                    this._autoWhiteBalance.ExecuteWhiteBalance();
                    Successful = true;
                }
                catch (VelmeTro.HardwareModel.Exception ex)
                {
                    IxleNor.Trace( true, "Auto White balance error.  Message: {0}", ex.GetErrorText() );
                }
            }

			return Successful;
		}
		
		/// <summary>
		/// Performas AWB using selected region in the image
		/// </summary>
		public bool AutoWhiteBalanceROI(double left, double top, double right, double bottom)
		{
			bool Successful = false;
            
            GetAutoWhiteBalanceInterface();

			if (this._autoWhiteBalance != null)
			{
				try 
				{
					this._autoWhiteBalance.ExecuteWhiteBalance(left, top, right, bottom);
					Successful = true;
				}
				catch(VelmeTro.HardwareModel.Exception ex) 
				{
					IxleNor.Trace( true, "CameraHWModel::AutoWhiteBalanceROI(...)\nError Message: {0}", ex.GetErrorText() );
				}
			}
			
			return Successful;
		}
		
		/// <summary>
		/// Resets white balance values to default
		/// </summary>
		public void ResetWhiteBalance()
		{
            this.GetAutoWhiteBalanceInterface();

			if (this._autoWhiteBalance != null)
			{
				try
				{
					this._autoWhiteBalance.ResetWhiteBalance();
				}
                catch (VelmeTro.HardwareModel.Exception)
				{
				}
			}
		}
		#endregion

		#region ColourCalibration

		/// <summary>
		/// Gets a value indicating whether [is colour calibration supported].
		/// </summary>
        public bool IsColourCalibrationSupported  
        {
            get 
            {
                return IsImageSourceInterfaceSupported((int)IID.COLOR_CALIBRATION);
            }
        }
		/// <summary>
		/// Determins the number of rows and columns contained in the
		/// calibration matrix.
		/// </summary>
		/// <param name="rows">The number of rows.</param>
		/// <param name="columns">The number of columns.</param>
        public unsafe void GetColourCalibrationMatrixSize(ref int rows, ref int columns)
        {
            try
            {
                this.GetColourCalibrationInterface();

                if (this._colourCalibration != null)
                {
                    int r = 0;
                    int c = 0;
                    // The unmanaged call writes through raw pointers to these locals; rows and
                    // columns are left unchanged on failure.
                    this._colourCalibration.GetCalibrationMatrixSize(&r, &c);
                    rows = r;
                    columns = c;
                }
            }
            catch (VelmeTro.HardwareModel.Exception)
            {
            }
        }
		/// <summary>
		/// Returns the value of the calibration value at (row, column).
		/// </summary>
		/// <param name="row">Row</param>
		/// <param name="column">Column</param>
        public double GetCalibrationMaxtrixValue(int row, int column)
        {
            double value = 0;
            try
            {
                this.GetColourCalibrationInterface();
                if (this._colourCalibration != null)
                {
                    value = this._colourCalibration.GetMatrixData(row, column);
                }
            }
            catch (VelmeTro.HardwareModel.Exception)
            {
            }
            
            return value;
        }

		/// <summary>
		/// Sets the calibration matrix value at (row, column) to data.
		/// </summary>
		/// <param name="row">Row.</param>
		/// <param name="column">Column.</param>
		/// <param name="data">New value to set to calibration.</param>
		public void SetCalibrationMatrixValue(int row, int column, double data)
		{
            this.GetColourCalibrationInterface();
            if (this._colourCalibration != null)
			{
				try
				{
					this._colourCalibration.SetMatrixData(row, column, data);
				}
                catch (VelmeTro.HardwareModel.Exception)
				{
				}
			}
		}

		/// <summary>
		/// Apply colour calibration across the whole image.
		/// </summary>
		public void AutoColourCalibration()
		{
            this.GetAutoColourCalibrationInterface();
            if (this._autoColourCalibration != null)
			{
				try
				{
					this._autoColourCalibration.ExecuteColourCalibration();
				}
                catch (VelmeTro.HardwareModel.Exception)
				{
				}
			}
		}

		/// <summary>
		/// Apply colour calibration across the specifed region.
		/// </summary>
		/// <param name="left">Left region.</param>
		/// <param name="top">Top region.</param>
		/// <param name="right">Right region.</param>
		/// <param name="bottom">Bottom region.</param>
		public void AutoColourCalibrationROI(double left, double top, double right, double bottom)
		{
            this.GetAutoColourCalibrationInterface();
            if (this._autoColourCalibration != null)
			{
				try
				{
					this._autoColourCalibration.ExecuteColourCalibration(left, top, right, bottom);
				}
                catch (VelmeTro.HardwareModel.Exception)
				{
				}
			}
		}

		/// <summary>
		/// Resets the colour calibration settings to their default values.
		/// </summary>
		public void ResetColourCalibration()
		{
            this.GetAutoColourCalibrationInterface();
            if (this._autoColourCalibration != null)
			{
				try
				{
					this._autoColourCalibration.ResetColourCalibration();
				}
                catch (VelmeTro.HardwareModel.Exception)
				{
				}
			}
		}
		#endregion

		#region Shading Correction

        /// <summary>
        /// Gets or sets a value indicating whether [live shading correction enabled].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [live shading correction enabled]; otherwise, <c>false</c>.
        /// </value>
        public bool LiveShadingCorrectionEnabled
        {
            get
            {
                this.GetPropertiesInterfaces();

                bool value = (bool)VelmeTro.Framework.CameraHelpers.HelperMethods.GetPropertyValue(
                    this._imageSourceProperties, (int)PID.LIVESSHADINGREFERENCE, false);

                return value;
            }
            set
            {
                this.GetPropertiesInterfaces();

                VelmeTro.Framework.CameraHelpers.HelperMethods.SetPropertyValue(this._imageSourceProperties, (int)PID.LIVESSHADINGREFERENCE, value);
            }
        }

        /// <summary>
        /// Gets a value indicating whether [is live shading correction supported].
        /// </summary>
        public bool IsLiveShadingCorrectionSupported
        {
            get
            {
                return IsImageSourcePropertySupported((int)PID.LIVESSHADINGREFERENCE);
            }
        }

		/// <summary>
		/// Gets the active shading correction reference file.
		/// </summary>
        public string DefaultShadingReferenceFileLocation
        {
            get
            {
                string fileLocation = null;
                try
                {
                    GetShadingCorrectionInterface();
                    if (_imageSourceShadingCorrection != null)
                    {
                        fileLocation = _imageSourceShadingCorrection.GetDefaultFileLocation();
                    }

                    // When fileLocation is null, we need to set a default directory
                    if (fileLocation == null)
                    {
                        // C:\ProgramData\VelmeTro\Alrinor Application Suite\Cameras
                        fileLocation = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                        // Fallback when the hardware gives no default location: a Camera folder
                        // under the common application data folder.
                        if (!fileLocation.EndsWith(@"\"))
                        {
                            fileLocation += @"\";
                        }

                        fileLocation += @"VelmeTro\Alrinor Application Suite\Camera\";
                    }
                }
                catch (VelmeTro.HardwareModel.Exception)
                {
                }
                return fileLocation;
            }
        }

        /// <summary>
        /// Gets or sets the active correction file.
        /// </summary>
        public string ShadingCorrectionFile
        {
            get
            {
                string result = null;

                try
                {
                    GetShadingCorrectionInterface();
                    if (this._imageSourceShadingCorrection != null)
                    {
                        result = this._imageSourceShadingCorrection.GetActiveShadingReference();
                    }
                }
                catch (VelmeTro.HardwareModel.Exception ex)
                {
                    ReportError("Error getting the active shading correction file.", ex);
                }

                return result;
            }
            set
            {
                // A null, empty or missing path resets shading correction instead of loading, so a
                // stale saved path falls back to the default.
                if ( String.IsNullOrEmpty( value ) || !File.Exists( value ) )
                {
                    this.ResetShadingCorrection();
                }
                else
                {
                    GetShadingCorrectionInterface();
                    if (this._imageSourceShadingCorrection != null)
                    {
                        try
                        {
                            this._imageSourceShadingCorrection.LoadShadingReference( value );
					 		// Loading a reference can change whether live shading is available, so
					 		// its cached state is marked dirty.
					 		this.SetCachedStateToDirty( ( int )PID.LIVESSHADINGREFERENCE );
                        }
                        catch (Exception ex)
                        {
                            ReportError("Error loading shading correction file [" + value + "].", ex);
                            // The error is logged first and then rethrown with an empty message;
                            // the cause is kept as the inner exception.
                            throw new Exception(string.Empty, ex);
                        }
                    }
                }
            }
        }

		/// <summary>
		/// Gets a value indicating whether [shading correction supported].
		/// </summary>
        public bool IsShadingCorrectionSupported
        {
            get
            {
                return IsImageSourceInterfaceSupported((int)IID.SHADING_CORRECTION);
            }
        }

        /// <summary>
        /// Gets a value indicating whether [is shading correction creation supported].
        /// </summary>
        public bool IsShadingCorrectionCreationSupported
        {
            get
            {
                return this.IsShadingCorrectionSupported;
            }
        }

		/// <summary>
		/// Resets the shading correction reference to default
		/// </summary>
		public void ResetShadingCorrection()
		{
            this.GetShadingCorrectionInterface();
            if (this._imageSourceShadingCorrection != null)
			{
				try
				{
					this._imageSourceShadingCorrection.ResetShadingReference();
				}
				catch ( Exception ex)
				{
					ReportError( "Error resetting shading reference.", ex );
				}
			}
		}

        /// <summary>
        /// Creates the shading reference.
        /// </summary>
        /// <param name="filename">The filename.</param>
        /// <param name="overwrite">if set to <c>true</c> [overwrite].</param>
        public void CreateShadingReference(string filename, bool overwrite)
        {
            this.GetShadingCorrectionInterface();
            if (this._imageSourceShadingCorrection != null)
            {
                try
                {
                    this._imageSourceShadingCorrection.CreateShadingReference(filename, overwrite);
                }
                catch (VelmeTro.HardwareModel.Exception ex)
                {
                    ReportError("Error creating shading reference file.", ex);
                    throw new Exception(String.Empty, ex);
                }
            }
        }

		/// <summary>
		/// Gets a value indicating whether [is restore default configuration supported].
		/// </summary>
        public bool IsRestoreDefaultConfigurationSupported
        {
            get
            {
                return this.IsConfigurationMethodSupported(ESourceConfigMethods.CONFIG_METHOD_RESTORE_DEFAULTS);
            }
        }
		#endregion

		#region Camera Configuration Methods
       
        #region Cameras
		/// <summary>
		/// Gets the number of cameras connected to the hardware.
		/// </summary>
        public int NumberOfCameras
        {
            get
            {
                int cameras = 0;
                try
                {
                    this.GetSourceManagerInterface();
                    if (this._imageSourceManager != null)
                    {
                        cameras = this._imageSourceManager.NumInputs();
                    }
                }
                catch (VelmeTro.HardwareModel.Exception)
                {
                }
                return cameras;
            }
        }

		/// <summary>
        /// Gets the connected cameras.
 	    /// </summary>
        public Dictionary<int, string> ConnectedCameras
        {
            get
            {
                Dictionary<int, string> result = new Dictionary<int, string>();
				// The list is cached and rebuilt only after ResetInterfaces or a change in the
				// camera count, so indices stay stable between those events.
				List<ConnectedCameraDevice> cameras = ConnectedCamerasWithDisplayName;

				foreach (ConnectedCameraDevice conn in cameras)
				{
					// Dictionary.Add throws if two entries share an index; the index comes from
					// the loop counter, so each one is unique.
					result.Add(conn.index, conn.Name);
				}

		        return result;
            }
        }

        private static bool isValidName(char[] name)
        {
            foreach (char c in name)
            {
                if (!Char.IsLetterOrDigit(c))
                {
                    return false;
                }
            }

            return true;
        }
		/// <summary>
		/// Gets a list of connected camera indexes, name and display name
		/// </summary>
		public List<ConnectedCameraDevice> ConnectedCamerasWithDisplayName
		{
			get
			{
				if (_connectedCameras == null)
				{
					_connectedCameras = new List<ConnectedCameraDevice>();
					try
					{
						this.GetSourceManagerInterface();
						if (this._imageSourceManager != null)
						{
							int cameras = this.NumberOfCameras;
							for (int c = 0; c < cameras; ++c)
							{
								string name = this._imageSourceManager.GetInputName(c);
								string displayName = this._imageSourceManager.getInputDisplayName(c);
								string displayText = this.GetCameraName(name);
								// Blank display names, and names with any character that is not a
								// letter or digit (spaces included), fall back to the raw input
								// name.
								if (String.IsNullOrEmpty(displayName) || String.IsNullOrEmpty(displayName.Trim()) || !isValidName(displayName.ToCharArray()))
								{
									displayName = name;
								}
								string calibrationText = displayName;
								// The vendor words are stripped only when the name is the raw
								// input name, so a custom display name from the device is kept as
								// given.
								if (name.CompareTo(displayName) == 0)
								{
									calibrationText = this.GetCameraName(displayName);
								}
								// The entry is "name - serial"; SaveActiveCamera stores this
								// string and RecallActiveCamera looks it up, so changing the
								// format breaks recall of the selected camera.
								string displayWithSN = String.Format("{0} - {1}", displayText, this._imageSourceManager.GetInputSerialNumber(c));
								string calibrationDisplayWithSN = String.Format("{0} - {1}", calibrationText, this._imageSourceManager.GetInputSerialNumber(c));

								// The index can not be retrieved from inside the foreach loop over _imageCollection, as it inherits from stron, thus its index as specified from the HW is lost (using c for instance will fail in multi-camera scenario). As intigrated now, the index is retrived when iterating through the _imageCollection. Supporting this method inside here will be a chnage that is harder for future updates to account for, as calling the method 'ConnectedCameras()' does not alow for any more parameters. Since no issues were found mixing an enum count val with a going index, it was left as is.
								_connectedCameras.Add(new ConnectedCameraDevice() { index = c, Name = displayWithSN, DisplayName = calibrationDisplayWithSN });
							}
						}
					}
					catch (VelmeTro.HardwareModel.Exception)
					{
					}
				}

				return _connectedCameras;
			}
		}
		/// <summary>
        /// Gets or sets the index of the active camera.
 	    /// </summary>
        public int ActiveCamera
        {
            get
            {
                // When the source manager is unavailable, the last recorded camera index is
                // returned instead of failing.
                int index = _currentActiveCamera;

                try
                {
                    GetSourceManagerInterface();
                    if (this._imageSourceManager != null)
                    {
                        index = this._imageSourceManager.GetActiveInput();
                    }
                }
                catch (VelmeTro.HardwareModel.Exception ex)
                {

                    IxleNor.Trace(_traceSwitcher.TraceError, "Error reading the active input from the image source.");
                    IxleNor.DumpException(_traceSwitcher.TraceError, ex);
                }
                return index;
            }
            set
            {
                try
                {
                    // The monitor lock is held so the watch thread does not report this deliberate
                    // switch as a hardware change.
                    lock (_lockCameraWatch)
                    {
                        this.GetSourceManagerInterface();
                        // A negative index is not rejected here; only values at or above the
                        // camera count are ignored.
                        if (this._imageSourceManager != null
                            && value < this.NumberOfCameras)
                        {
                            // Save outgoing camera prefs.
                            this.SaveUserPrefs(null);

                            this.OnActiveCameraChanging();

                            try
                            {
                                this._imageSourceManager.SetActiveInput(value);
                                this.CurrentActiveCamera = value;
                                // The new camera's last used settings are applied before
                                // ActiveCameraChanged, so handlers see the restored values.
                                this.LoadOrCreateLastUsedConfig();
                            }
                            finally
                            {
                                // This re-enables the UI that OnActiveCameraChanging disabled, also
                                // when an exception is thrown in between.
                                this.SetWorkflowBarEnable(true);
                            }

                            IxleNor.Trace(_traceSwitcher.TraceError, "Set active camera on image source to {0}.", value);

                            this.OnActiveCameraChanged(EventArgs.Empty);
                        }
                    }
                }
                catch (VelmeTro.HardwareModel.Exception ex)
                {
                    IxleNor.Trace(_traceSwitcher.TraceError, "Error setting active camera on image source.");
                    IxleNor.DumpException(_traceSwitcher.TraceError, ex);
                }
            }
        }
        #endregion

        #region Camera Setup
        /// <summary>
		/// This would bring up the Camera Setup UI 
		/// </summary>
		public void Configure()
		{
            // CONFIG_METHOD_NONE is still executed when neither method is supported; its effect depends
            // on the source manager.
            ESourceConfigMethods configMethod = ESourceConfigMethods.CONFIG_METHOD_NONE;

            try
            {
                // Try PLUG_N_PLAY_DLG first
                if (IsConfigurationMethodSupported(ESourceConfigMethods.CONFIG_METHOD_AUTO_DETECT))
                {
                    configMethod = ESourceConfigMethods.CONFIG_METHOD_AUTO_DETECT;
                }
                else if (IsConfigurationMethodSupported(ESourceConfigMethods.CONFIG_METHOD_UI))
                {
                    configMethod = ESourceConfigMethods.CONFIG_METHOD_UI;
                }

                ExecuteConfigurationMethod(configMethod);
            }
            catch (VelmeTro.HardwareModel.Exception ex)
            {
                IxleNor.Trace(true, "Error executing configuration method [Method: {0}, Error: {1}].", 
                    configMethod.ToString(), ex.GetErrorText());
            }
		}

        private bool IsConfigurationMethodSupported(ESourceConfigMethods method)
        {
            GetSourceManagerInterface();

            return (_imageSourceManager != null &&_imageSourceManager.IsConfigMethodSupported((int)method));
        }

        private void ExecuteConfigurationMethod(ESourceConfigMethods method)
        {
            // Lock the watch thread so that we know the active camera hasn't changed.
            lock (_lockCameraWatch)
            {
                GetSourceManagerInterface();

                if (_imageSourceManager != null)
                {
                    _imageSourceManager.ExecConfigMethod((int)method);
                }

                // A configuration method may change cameras or formats, so every cached interface
                // is dropped and fetched again.
                ResetInterfaces();

				OnCameraConfigured(new EventArgs());
            }

            // Runs outside the lock so StartLive does not hold the monitor lock while the stream
            // starts.
            if (theFramework.GUIManager.ImageViewer.State == ImageViewerState.Live)
            {
                StartLive();
            }
        }

        /// <summary>
        /// Executes default configuration.
        /// </summary>
        public void RestoreDefaultConfiguration()
        {
            try
            {
                bool wasLive = this.IsLive;
                StopLive();

                ExecuteConfigurationMethod(ESourceConfigMethods.CONFIG_METHOD_RESTORE_DEFAULTS);

                // The "last used" filename is made current again, so a later save does not go to a
                // named configuration that no longer matches the defaults.
                this.CurrentUserConfig = this.GetConfigFilename(null);

                if (wasLive)
                {
                    StartLive();
                }
            }
            catch (VelmeTro.HardwareModel.Exception ex)
            {
                IxleNor.Trace(true, "Error restoring default camera configuration [{0}].", ex.GetErrorText());
            }
        }

        /// <summary>
		/// Event handler: <see cref="CameraConfigured"/>
		/// </summary>
        public event EventHandler CameraConfigured;

        /// <summary>
        /// Event handler: <see cref="NumberOfCamerasChanged"/>
        /// </summary>
        public event EventHandler NumberOfCamerasChanged;

		/// <summary>
		/// Event handler: <see cref="ActiveCameraChanging"/>
		/// </summary>
		public event EventHandler ActiveCameraChanging;

		/// <summary>
		/// Fires the ActiveCameraChanging event.
		/// </summary>
		private void OnActiveCameraChanging()
		{
			EventHandler e = this.ActiveCameraChanging;
			if (e != null)
			{
				// The UI is disabled only when someone handles the changing event; the active
				// camera setter re-enables it afterwards.
				this.SetWorkflowBarEnable(false);
				e( this, EventArgs.Empty );
			}	
		}

        /// <summary>
        /// Method to enable/disable mainmenu, context menu and workflow bar
        /// </summary>
        /// <param name="enable"></param>
        private void SetWorkflowBarEnable(bool enable)
        {
            Form mainForm = theFramework.GUIManager.GetMainForm();
            // Called from the monitor thread as well, so the work is marshalled to the UI thread;
            // Invoke blocks until it is done.
            if (mainForm.InvokeRequired)
            {
                mainForm.Invoke((MethodInvoker)delegate() { this.SetWorkflowBarEnable(enable); });
                return;
            }
            mainForm.MainMenuStrip.Enabled = enable;
            theFramework.GUIManager.WorkflowBarEnabled = enable;
        }

		/// <summary>
		/// Fires the NumberOfCamerasChanged event.
		/// </summary>
		private void OnNumberOfCamerasChanged()
		{
            EventHandler e = this.NumberOfCamerasChanged;
            if (e != null)
            {
                e(this, new EventArgs());
            }
		}

		/// <summary>
		/// Raise the <see cref="CameraConfigured"/> event.
		/// </summary>
        protected void OnCameraConfigured(EventArgs e)
        {
            if (this.CameraConfigured != null)
            {
                this.CameraConfigured(this, e);
            }
        }
        #endregion

        #region event raising
        /// <summary>
		/// Raise the ActiveCameraChanged event.
		/// </summary>
		protected void OnActiveCameraChanged( EventArgs e )
		{
            // Live is stopped so handlers do not reconfigure the camera while it streams; it is
            // restarted below only if the viewer is live.
            if (this.IsLive)
            {
                this.StopLive();
            }

            this.SaveActiveCamera();

            if (this.ActiveCameraChanged != null)
			{
                // now make sure all event handlers are called, and do not fail. Or will kill the whole app
                Delegate[] handlers = this.ActiveCameraChanged.GetInvocationList();
                // Each handler is called on its own and its exceptions are logged, so one faulty
                // subscriber cannot stop the others or end the monitor thread.
                foreach (Delegate handler in handlers)
                {
                    EventHandler innerHandler = (EventHandler)handler;

                    try
                    {
                        innerHandler(this, e);
                    }
                    catch (Exception ex)
                    {
                        string description = "Target: " + innerHandler.Target.GetType().Name + Environment.NewLine +
                                "Method: " + innerHandler.Method.Name + Environment.NewLine +
                                "Error information: " + ex.Message;

                        IxleNor.Trace(true, "One of the ActiveCameraChanged event handlers threw an exception on the " + Thread.CurrentThread.Name + " thread." +
                            Environment.NewLine + description);
                        IxleNor.DumpException(true, ex);
                    }
                }
			}

            IImageViewer viewer = theFramework.GUIManager.ImageViewer;
            if (viewer != null && viewer.State == ImageViewerState.Live)
            {
                // Setting the state again to the same value is kept; StartLive below restarts the
                // stream for the new camera.
                viewer.State = ImageViewerState.Live;
                this.StartLive();
            }
		}
		#endregion
		#endregion
		
		#region Saturation
		
		/// <summary>
		/// Gets the saturation tracker.
		/// </summary>
        public IIndexTracker SaturationTracker 
		{
			get 
			{
                GetPropertiesInterfaces();
                if (_imageSourceProperties != null)
                {
                    this._saturationTracker.Property = _imageSourceProperties.FindProperty((int)PID.SATURATION);
                }
				return this._saturationTracker;
			}
		}

		/// <summary>
		/// Gets a value indicating whether the camera supports setting saturation.
		/// </summary>
        public bool IsSaturationSupported
        {
            get
            {
                return IsImageSourcePropertySupported((int)PID.SATURATION);
            }
        }
		
		/// <summary>
		/// Gets the saturation options supported by this camera.
		/// </summary>
		public int NumberOfSaturationOptions
		{
			get
			{
				return _saturationTracker.Range.Max;
			}
		}

		/// <summary>
		/// Gets the saturation level.
		/// </summary>
		public double Saturation
		{
			get
			{
				return _saturationTracker.ValueFromIndex(_saturationTracker.Index);
			}
		}

		/// <summary>
		/// Gets or sets the level of saturation by index.
		/// </summary>
		public int SaturationByIndex
		{
			get
			{
				return _saturationTracker.Index;
			}

			set
			{				
                _saturationTracker.Index = value;
			}
		}

		/// <summary>
		/// Called when the saturation level is changed.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void saturationTracker_IndexChanged( object sender, IndexTrackerChangedEventArgs e )
		{
		}

		/// <summary>
		/// sets the saturation back to the default value
		/// </summary>
		public void SetDefaultSaturation()
		{
			try
			{
				SaturationTracker.SetToDefault();
			}
			catch( Exception ex )
			{
				ReportError( "Error setting saturation to default.", ex );
			}
		}
				
		/// <summary>
		/// Convert an index into a saturation level.
		/// </summary>
		/// <param name="index">The index.</param>
		/// <returns></returns>
		public double GetSaturationFromIndex( int index )
		{
			return _saturationTracker.ValueFromIndex( index );
		}
		#endregion

		#region RefreshRate

		/// <summary>
		/// Gets the refresh rate.
		/// </summary>
        public double RefreshRate
        {
            get
            {
                try
                {
                    GetLiveImageInterface();

                    if (_liveImage != null)
                    {
                    }
                }
                catch (VelmeTro.HardwareModel.Exception)
                {
                }

                return 0;
            }
        }
		#endregion
		#region SpotExposure

		/// <summary>
        /// Determines whether the camera has the capability to alter spot exposure mode.
		/// </summary>
        public bool IsSpotExposureSupported
        {
            get
            {
                return IsImageSourcePropertySupported((int)PID.SPOTEXPOSURE_ROI);
            }
        }

        /// <summary>
        /// Gets or sets the spot exposure.
        /// </summary>
        /// <value>The spot exposure.</value>
        public RectangleF SpotExposure
        {
            get
            {
                RectangleF value = new RectangleF(0, 0, 0, 0);
                this.GetPropertiesInterfaces();

                value = (RectangleF)VelmeTro.Framework.CameraHelpers.HelperMethods.GetPropertyValue(
                    this._imageSourceProperties, (int)PID.SPOTEXPOSURE_ROI, value);

                return value;
            }
            set
            {
                this.GetPropertiesInterfaces();

                VelmeTro.Framework.CameraHelpers.HelperMethods.SetPropertyValue(this._imageSourceProperties, (int)PID.SPOTEXPOSURE_ROI, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [spot exposure enabled].
        /// </summary>
        /// <value><c>true</c> if [spot exposure enabled]; otherwise, <c>false</c>.</value>
        public bool SpotExposureEnabled
        {
            get
            {
                this.GetPropertiesInterfaces();

                bool value = (bool)VelmeTro.Framework.CameraHelpers.HelperMethods.GetPropertyValue(
                    this._imageSourceProperties, (int)PID.SPOTEXPOSURE_ROI_ENABLE, false);

                return value;
            }
            set
            {
                this.GetPropertiesInterfaces();

                VelmeTro.Framework.CameraHelpers.HelperMethods.SetPropertyValue(this._imageSourceProperties, (int)PID.SPOTEXPOSURE_ROI_ENABLE, value);

                this.OnSpotExposureChanged(value);

            }
        }
		#region UI calls event for hardware changes
		/// <summary>
		/// Raised when the SpotExposure property changes enabled state.
		/// </summary>
		/// <param name="enabled"></param>
		protected void OnSpotExposureChanged( bool enabled )
		{
			if ( this.SpotExposureChanged != null )
			{
				this.SpotExposureChanged( this, new AutoChangedEventArgs( enabled ) );
			}
		}
		#endregion

	
		#endregion

		#region Camera Information

		/// <summary>
        /// Determines the cameras Name.
		/// </summary>
        public string CameraName
        {
            get
            {
                string value = "";

                if (_imageSourceUnit != null)
                {
                    try
                    {
                        GetSourceManagerInterface();

                        if (this._imageSourceManager != null)
                        {
                            int activeInput = this._imageSourceManager.GetActiveInput();
                            if (activeInput > -1)
                            {
                                value = this._imageSourceManager.GetInputName(activeInput);
                            }
                        }
                    }
                    catch (VelmeTro.HardwareModel.Exception ex)
                    {
                        IxleNor.Trace(this._traceSwitcher.TraceError, "Error getting camera name.\nMessage: {0}\nSource: {1}\nStack Trace: {2}",ex.Message, ex.Source, ex.StackTrace);
                    }
                }

                return value;
            }
        }

		/// <summary>
		/// Gets the type of the active camera.
		/// </summary>
        public CameraType ActiveCameraType
        {
            get
            {
                CameraType type = CameraType.None;

                // ActiveCamera reads the hardware, so None means no active input; Unknown means a
                // camera whose name matches no known family.
                if (this.ActiveCamera > -1)
                {
                    string cameraName = this.CameraName.ToLower();
                    type = GetCameraType(cameraName);
                }

                return type;
            }
        }

        private static CameraType GetCameraType(string cameraName)
        {
            cameraName = cameraName.ToLower();
            CameraType result;
            // Matching takes the first substring found, so the order matters: "ez4" is tested
            // before "icc", "ec3", and the rest.
            if (cameraName.Contains(Ez4FamilySearchText))
            {
                result = CameraType.EZ4Family;
            }
            else if(cameraName.Contains(Icc50SearchText))
            {
                result = CameraType.ICC50;
            }
            else if (cameraName.Contains(Ec3SearchText))
            {
                result = CameraType.EC3;
            }
            else if (cameraName.Contains(Ic80HdSearchText))
            {
                result = CameraType.IC80HD;
            }
            else if (cameraName.Contains(MC1XSearchText))
            {
                result = CameraType.MC1;
            }
            else if (cameraName.Contains(DMS300))
            {
                result = CameraType.DMS300;
            }
            else if (cameraName.Contains(DMS1000))
            {
                result = CameraType.DMS1000;
            }
            else
            {
                result = CameraType.Unknown;
            }
            return result;
        }

		/// <summary>
        /// Determines the cameras Serial Number.
		/// </summary>
        public string CameraSerialNumber
        {
            get
            {
                string value = "";

                if (this._imageSourceUnit != null)
                {
                    try
                    {
                        GetSourceManagerInterface();

                        if (this._imageSourceManager != null)
                        {
                            int activeInput = this._imageSourceManager.GetActiveInput();
                            if (activeInput > -1)
                            {
                                value = this._imageSourceManager.GetInputSerialNumber(activeInput);
                            }
                        }
                    }
                    catch (VelmeTro.HardwareModel.Exception ex)
                    {
                        IxleNor.Trace(this._traceSwitcher.TraceError, "Error getting camera serial number.\nMessage: {0}\nSource: {1}\nStack Trace: {2}", ex.Message, ex.Source, ex.StackTrace);
                    }
                }

                return value;
            }
        }

        /// <summary>
        /// Gets Firmware supported by the camera
        /// </summary>
        public string CameraVersionInformation
        {
            get
            {
                string value = string.Empty;
                this.GetPropertiesUIInterface();
                VelmeTro.HardwareModel.Properties imageSourceProperties = null;

                try
                {
                    // Reads the cached field and does not fetch the properties interface, so the
                    // result is empty until another call has loaded it.
                    imageSourceProperties = this._imageSourceProperties;
                }
                catch (VelmeTro.HardwareModel.Exception excep)
                {
                    //Log this error only if tracing is enabled
                    IxleNor.Trace(this._traceSwitcher.TraceVerbose, "Error accessing the properties interface while trying to retrieve camera version information. [{0}]", excep.GetErrorText());
                    IxleNor.DumpException(this._traceSwitcher.TraceVerbose, excep);
                }

                int options = NumberOfOptions(imageSourceProperties, PID.VERSIONINFO);
                for (int i = 0; i < options; i++)
                {
                    value += GetPropertyValueFromIndex(imageSourceProperties, PID.VERSIONINFO, i, string.Empty);
                    // Version lines are joined with CRLF and no separator follows the last one.
                    if (i<options-1) value += "\r\n";
                }
                return value;
            }
            
        }

        private static int NumberOfOptions(VelmeTro.HardwareModel.Properties properties, PID propID)
        {
            return VelmeTro.Framework.CameraHelpers.HelperMethods.NumberOfOptions(properties, (int)propID);
        }

        private static PropertyType GetPropertyValueFromIndex<PropertyType>(VelmeTro.HardwareModel.Properties properties, PID propID, int i, PropertyType defaultValue)
        {
            return (PropertyType)VelmeTro.Framework.CameraHelpers.HelperMethods.GetPropertyValueFromIndex(properties, (int)propID, i, defaultValue);
        }
        #endregion

		#region Initialise Camera

		/// <summary>
		/// Gets a value indicating whether [has camera].
		/// </summary>
		/// <value><c>true</c> if [has camera]; otherwise, <c>false</c>.</value>
        public bool HasCamera
        {
            get
            {
                bool result = false;

                try
                {
                    // ConnectedCameras can query the hardware; hardware exceptions count as having
                    // no camera.
                    if (this._isInitialised && this.ConnectedCameras.Count > 0)
                    {
                        result = true;
                    }
                }
                catch (VelmeTro.HardwareModel.Exception)
                {
                }

                return result;
            }
        }

		/// <summary>
        /// Initialises the image source.
        /// </summary>
        /// <returns>True for success, 
        /// False for failure.</returns>
        public bool InitialiseImageSource()
        {
            IxleNor.Enter(_traceSwitcher.TraceVerbose, "CameraHWModel.InitialiseImageSource()");
            
            Cursor.Current = Cursors.WaitCursor;

            if (!_isInitialised)
            {
                try
                {
                    if (_hardware == null)
                    {
                        _hardware = (HWModelWrp)theFramework.PluginManager.CreatePlugin("HWModelWrp", ownerApp);
                    }

                    if (_hardware != null)
                    {
                        VelmeTro.HardwareModel.HardwareModel hardwareModel = this.CreateHardwareModel();
                        if (hardwareModel != null)
                        {
                            // The wrapper is registered with the hardware model before image
                            // source units are read, so they are created through it.
                            VelmeTro.HardwareModel.Extensions.ImageSourceWrapper.Register(hardwareModel);
                        }

                        IxleNor.Trace(_traceSwitcher.TraceVerbose, "Hardware Wrapper detected");

                        // Get the image source configuration.
                        _configuredImageSources = _hardware.GetImageSourceUnits();
                        if (_traceSwitcher.TraceInfo)
                        {
                            IxleNor.Trace(_traceSwitcher.TraceInfo, "Loaded {0} image sources.", _configuredImageSources.Count);
                            for (int i = 0; i < _configuredImageSources.Count; i++)
                            {
                                IxleNor.Trace(_traceSwitcher.TraceInfo, "Image source {0}: Config name = {1}, Image source name = {2}.", 
                                    i, _configuredImageSources[i].ConfigurationName, _configuredImageSources[i].Unit.GetName());
                            }
                        }

                        // Start with the first available image source (with a camera attached).
                        ActivateFirstAvailableImageSource();

                        // Interfaces are cleared after choosing the image source, so later lookups
                        // use the newly active unit.
                        this.ResetInterfaces();

                        // The stored selected camera is restored before the save/restore helper
                        // exists, so the setter saves nothing for a camera that is about to
                        // change.
                        this.RecallActiveCamera();
                        this.CurrentActiveCamera = this.ActiveCamera;

                        if(this.SupportsStoreAndRecall)
                        {
                            // The save/restore helper is created only for sources that support it;
                            // when it is missing, every config save and recall is skipped.
                            _configurationHelper = theFramework.PluginManager.CreatePlugin("SaveRestoreWrp", this.ownerApp) as SaveRestoreWrp;
                        }
                        if (_configurationHelper != null)
                        {
                            foreach (HardwareUnit inputUnit in _configuredImageSources)
                            {
                                _configurationHelper.AddUnit(inputUnit.Unit);
                                // This runs once per unit, so the same extension is registered as
                                // many times as there are units.
                                _configurationHelper.RegisterExtension(_formatSaveRestoreExtension);

                            }
                        }

                        // The flag is set before loading the last used config, because
                        // LoadOrCreateLastUsedConfig depends on HasCamera, which requires it.
                        this._isInitialised = true;

                        LoadOrCreateLastUsedConfig();
                    }
                    else
                    {
                        this._isInitialised = false;
                        IxleNor.Trace(_traceSwitcher.TraceVerbose, "No Hardware Wrapper detected");
                    }
                }
                catch (Exception ex)
                {
                    IxleNor.Trace(true, "Message: {0};\n  Source: {1};\n  StackTrace: {2}", ex.Message, ex.Source, ex.StackTrace);

                    this._isInitialised = false;
                }
            }

            Cursor.Current = Cursors.Default;

            IxleNor.Leave(_traceSwitcher.TraceVerbose, "CameraHWModel.InitialiseImageSource()");
       
            return this._isInitialised;
        }

        /// <summary>
        /// This function tries to recall the camera which was selected by the user before closing the application, If it could not an Error is logged, 
        /// This Function gets the sserial number of the camera from the user preferences and selects the camera in the image source if it is available.
        /// </summary>
        private void RecallActiveCamera()
        {
            string camSerialNo = theFramework.UserManager.GetUserPreference("SelectedCamera", string.Empty, "CameraSetupCtrlEducational") as string;
            int availableCamera = 0;
            // Falls back to camera 0 when no preference is stored or the saved "name - serial" is
            // not connected.
            if (!string.IsNullOrEmpty(camSerialNo) && ConnectedCameras.ContainsValue(camSerialNo))
            {
                availableCamera = ConnectedCameras.FindKeyByValue(camSerialNo);
            }

            if (ActiveCamera != availableCamera && ConnectedCameras.Count > 0)
            {
                ActiveCamera = availableCamera;
            }
        }

        private void SaveActiveCamera()
        {            
            // The full "name - serial" string is saved, and RecallActiveCamera matches it against
            // the values of ConnectedCameras.
            if (ConnectedCameras.ContainsKey(ActiveCamera))
            {
                string activeCamName = ConnectedCameras[ActiveCamera]; 
                theFramework.UserManager.SaveUserPreference("SelectedCamera", activeCamName, "CameraSetupCtrlEducational");                
            } 
        }

        /// <summary>
        /// Called when the restoree should update its live format setting.
        /// </summary>
        /// <param name="cameraSerial">Camera type and serial number.</param>
        /// <param name="width">Width of the camera.</param>
        /// <param name="height">Height of the camera.</param>
        private void SetActiveCameraLiveFormat(string cameraSerial, int width, int height)
        {
            // Only update the current camera when it supports width and height and its aspect ratio differs.
            if (cameraSerial == null
                || !cameraSerial.Equals(this.CameraName + this.CameraSerialNumber, StringComparison.InvariantCultureIgnoreCase)
                || !this.IsLiveXResolutionSupported
                || !this.IsLiveYResolutionSupported
                || width * this.LiveYResolution == height * this.LiveXResolution
                )
            {
                return;
            }
            
            // Disable live mode while setting size format (to stop freeze).
            bool live = this.IsLive;
            if (live)
            {
                this.StopLive();
            }

            // Find the format that matches the associated width.
            foreach (ImageFormatInfo format in this.LiveFormatOptions)
            {
                // Each format other than the current one is applied in turn until the width
                // matches; if none matches, the last format tried stays active.
                if (format.ID != this.LiveFormat)
                {
                    this.LiveFormat = format.ID;

                    // Try to match width.
                    if (width == this.LiveXResolution)
                    {
                        break;
                    }
                }
            }

            // Restart live mode (up to listener to determine whether or not to do so)
            if (live)
            {
                this.StartLive();
            }
        }

        /// <summary>
        /// Activates the first available image source.
        /// </summary>
        private void ActivateFirstAvailableImageSource()
        {
            IxleNor.Trace(_traceSwitcher.TraceInfo, "Looking for first image source with a camera. Checking {0} image sources...", 
                _configuredImageSources.Count);
            if (_configuredImageSources.Count > 0)
            {
                // Defaults to the first source, so a camera-less system still has an active unit
                // for later queries.
                _imageSourceUnit = _configuredImageSources[0].Unit;

                // Start at the first image source.
                int imageSourceToActivate = 0;

                // Because there are more than one configured image source, 
                // find the first one with a camera attached and use that one as the active image source.
                if (_configuredImageSources.Count > 1)
                {
                    int imageSourceOn = 0;
                    foreach (HardwareUnit hUnit in _configuredImageSources)
                    {
                        IxleNor.Trace(_traceSwitcher.TraceInfo, "Checking image source {0} [Config name: {1}, Image source name: {2}].", imageSourceOn, hUnit.ConfigurationName, hUnit.Unit.GetName());
                        SourceManager imageSourceManager = this.GetSourceManagerInterface(hUnit.Unit);
                        if (imageSourceManager != null)
                        {
                            int nosOfCameras = imageSourceManager.NumInputs();
                            IxleNor.Trace(_traceSwitcher.TraceInfo, "Image source {0} [{1}] reports {2} {3}.", imageSourceOn, hUnit.ConfigurationName, nosOfCameras, nosOfCameras == 1 ? "camera" : "cameras");
                            if (nosOfCameras > 0)
                            {
                                _imageSourceUnit = hUnit.Unit;
                                imageSourceToActivate = imageSourceOn;
                                break;
                            }
                        }
                        imageSourceOn++;
                    }
                }
                _hardware.ActiveImageSource = imageSourceToActivate;
            }
        }

        /// <summary>
        /// Creates the hardware model.
        /// </summary>
        /// <returns></returns>
        private VelmeTro.HardwareModel.HardwareModel CreateHardwareModel()
        {
            VelmeTro.HardwareModel.HardwareModel hardwareModel;

            // An empty path uses the default model; a non-empty path loads the model from the
            // hwmodel library folder with that config file.
            if (ExternalAhmConfigFile != "")
            {
                hardwareModel = VelmeTro.HardwareModel.HardwareModel.TheHardwareModelInDirectory(@"libraries\hwmodel");
                if (hardwareModel != null)
                {
                    hardwareModel.SetConfigFileName(ExternalAhmConfigFile);
                }
            }
            else
            {
                hardwareModel = VelmeTro.HardwareModel.HardwareModel.TheHardwareModelLAS();
            }

            return hardwareModel;
        }

        /// <summary>
        /// Initialises all non-hardware related member variables
        /// </summary>
        protected void InitDataMember()
		{
            IxleNor.Enter(_traceSwitcher.TraceVerbose, "CameraHWModel.InitDataMember()");
			
            _resouceManager = new ResourceManager("VelmeTro.Framework.Resources.CameraHWModelStrings", Assembly.GetExecutingAssembly());
			
			// init all tracker objects
			_exposureTracker = new CameraRangeTracker();
			_exposureTracker.IndexChanged += new IndexTrackerChangedEventHandler( ExposureTracker_IndexChanged );

			_gainTracker = new CameraRangeTracker();
			_gainTracker.IndexChanged += new IndexTrackerChangedEventHandler( gainTracker_IndexChanged );

			_saturationTracker= new SaturationTracker();
			_saturationTracker.IndexChanged += new IndexTrackerChangedEventHandler( saturationTracker_IndexChanged );

			_brightnessTracker = new BrightnessTracker();
			_brightnessTracker.IndexChanged += new IndexTrackerChangedEventHandler( brightnessTracker_IndexChanged );
			
			_gammaTracker = new GammaTracker();
			_gammaTracker.IndexChanged += new IndexTrackerChangedEventHandler( gammaTracker_IndexChanged );
            IxleNor.Leave(_traceSwitcher.TraceVerbose, "CameraHWModel.InitDataMember()");

        }

        private int CurrentActiveCamera
        {
            get { return _currentActiveCamera; }
            set
            {
                // A negative index means there is no camera, so the cached interfaces are dropped
                // before the index is stored.
                if (value < 0)
                {
                    this.ResetInterfaces();
                }
                _currentActiveCamera = value;
            }
        }

        private static void ReportError(string message, Exception ex)
        {
            VelmeTro.HardwareModel.Exception hwException = ex as VelmeTro.HardwareModel.Exception;
			if (hwException != null)
			{
				// Hardware errors are logged with their class and code in hex.
				IxleNor.Trace(true, "{0} [Error class = 0x{1}, Error code = 0x{2}].", message, hwException.GetErrorClass().ToString("X"), hwException.GetErrorCode().ToString("X"));
			}
			else
			{
				IxleNor.Trace(true, message);
			}
			IxleNor.DumpException( true, ex );
        }

        /// <summary>
        /// Starts watching for camera changes.
        /// </summary>
        private void CameraMonitorThreadEntry()
        {
            try
            {
                IxleNor.Trace(_traceSwitcher.TraceInfo, "{0} thread started monitoring camera changes.", Thread.CurrentThread.Name);

                // WaitOne returns true only when the stop event is set, so this polls every 500 ms
                // until stopped.
                while (!_killCameraMonitorThread.WaitOne(CameraMonitorIntervalMilliseconds, false))
                {
                    try
                    {
                        this.CheckForActiveCameraChange();
                    }
                    catch (Exception ex) //catch all to keep the app running
                    {
                        // Ignore just log.  Live image monitoring should be able 
                        // to recover and invalid states will be exposed from the Hardware 
                        // via exceptions on our get methods.
                        IxleNor.Trace( true, "An error occurred on the {0} thread.", Thread.CurrentThread.Name );
                        IxleNor.DumpException( true, ex );
                    }
                }
            }
            catch (ThreadAbortException)
            {
                // StopMonitoringCameraChanges may abort this thread; ResetAbort lets it log its
                // exit instead of the abort being raised again.
                Thread.ResetAbort();
            }
            IxleNor.Trace(_traceSwitcher.TraceInfo, "{0} thread exiting.", Thread.CurrentThread.Name);
        }

        private bool CheckForActiveCameraChange()
        {
            lock (_lockCameraWatch)
            {
                int activeCamera = this.ActiveCamera;
                bool imageSourceChanged = false;
                
                if (activeCamera == -1)
                {
                    // Usually occurs after Hardware.DisconnectCamera or Camera Setup has occurred.
                    IxleNor.Trace(_traceSwitcher.TraceInfo, "No active camera on current image source.");

                    VelmeTro.HardwareModel.Unit currentImageSource = _imageSourceUnit;
                    // After a disconnect or camera setup, this looks for another source with a
                    // camera; a different unit means the hardware type changed.
                    this.ActivateFirstAvailableImageSource();
                    if (_imageSourceUnit != currentImageSource)
                    {
                        imageSourceChanged = true;
                        this.ResetInterfaces();

                        // Must wait before querying the tracked image sources 
                        // for the new active camera.  Fails when camera switching 
                        // from one hardware type to another.
                        while (this.HasCamera && this.ActiveCamera < 0)
                        {
                            Thread.Sleep(10);
                        }
                        activeCamera = this.ActiveCamera;
                    }
                }

                if (activeCamera != this.CurrentActiveCamera || imageSourceChanged)
                {
                    // Active camera changed through hardware layer.
                    this.CurrentActiveCamera = activeCamera;
                    this.ResetInterfaces();

                    // With no camera left, the stream is stopped directly, because IsLive needs
                    // HasCamera and would not see it.
                    if (activeCamera == -1)
                    {
                        ForceStopLive();
                    }
                    else
                    {
                        LoadOrCreateLastUsedConfig();
                    }

                    try
                    {
                        this.OnActiveCameraChanged(EventArgs.Empty);
                    }
                    finally
                    {
                        // Logged in finally so the new camera is recorded even if the change event
                        // throws.
                        if (_traceSwitcher.TraceInfo)
                        {
                            IxleNor.Trace(_traceSwitcher.TraceInfo, "Active camera is camera {0} on image source {1}.", activeCamera, _hardware.ConfigurationInfo_GetImagesourceConfig());
                        }
                    }

                    return true; // camera changed
                }
                else
                {
                    // Camera not changed, check connected cameras
                    if (_currentNumberOfCameras != NumberOfCameras)
                    {
                        _currentNumberOfCameras = NumberOfCameras;
                        // The cached camera list is cleared when the count changes, so the next
                        // read rebuilds it with the new indices.
                        _connectedCameras = null;

                        this.OnNumberOfCamerasChanged();
                    }
                }
            }

            return false; // Camera not changed
        }

        private void LoadOrCreateLastUsedConfig()
        {
            if (!this.HasCamera)
            {
                return;
            }

            // With no saved file for this camera, the current hardware state becomes its first
            // last used file.
            if (!File.Exists(this.GetConfigFilename(null)))
            {
                // Save current hardware state
                this.SaveUserPrefs(null);
            }
            else
            {
                // Recall for current camera
                try
                {
                    this.RecallUserPrefs(null, false);
                }
                catch
                {
                    // Last Used configuration file may be corrupted, so ignore restore failures.
                }
            }
        }

        private void ForceStopLive()
        {
            VelmeTro.Imaging.IImageStream stream = GetLiveImageStream();
            if (stream != null)
            {
                stream.StopStream();
            }
        }

        private bool GetLiveImageInterface()
        {
            try
            {
                // Cached after the first success; ResetInterfaces must clear it before a different
                // camera's stream can be obtained.
                if (this.HasCamera && _liveImage == null)
                {
                    _liveImage = this.GetLiveImageStream();

                    if (_liveImage != null)
                    {
                        if (_liveImage.GetImageControl().GetControlMode() == (int)VelmeTro.Imaging.ImageControlMode.IMAGE_CONTROL_FORMAT_ID)
                        {
                            _liveimageFormatControl = _liveImage.GetImageControl() as VelmeTro.Imaging.IImageFormatControl;
                        }
                        
                        return true;
                    }
                }
            }
            catch (VelmeTro.HardwareModel.Exception ex)
            {

                IxleNor.Trace(true, "Message: {0};\n  Source: {1};\n  StackTrace: {2}", ex.Message, ex.Source, ex.StackTrace);
            }

            return _liveImage != null;
        }


        private Imaging.IImageStream GetLiveImageStream()
        {
            int interfaceID = (int)IID.LIVE_IMAGE;
            Imaging.IImageStream liveImage = GetActiveInterface(interfaceID) as VelmeTro.Imaging.IImageStream;
            if (liveImage == null)
            {
                interfaceID = (int)IID.LIVE_IMAGE_DFK;
                liveImage = GetActiveInterface(interfaceID) as VelmeTro.Imaging.IImageStream; 
            }
            return liveImage;
        }
        
        
        private bool GetLiveImageInfoInterface()
        {
            bool valid = false;
            try
            {
                if (this.HasCamera && _liveImageInfo == null)
                {
                    _liveImageInfo = GetActiveInterface((int)IID.LIVE_IMAGE_CONTENT) as VelmeTro.HardwareModel.ImageSource.LiveImageInfo;
                }

                valid = (_liveImageInfo != null);
            }
            catch (VelmeTro.HardwareModel.Exception ex)
            {

                IxleNor.Trace(true, "Message: {0};\n  Source: {1};\n  StackTrace: {2}",
                    ex.Message, ex.Source, ex.StackTrace);
            }
            return valid;

        }

        private bool GetLiveFormatControlInterface()
        {
            bool valid = false;

            try
            {

                if (this.HasCamera && _liveimageFormatControl == null)
                {
                    this.GetLiveImageInterface();
                    if (_liveImage != null)
                    {
                        if (_liveImage.GetImageControl().GetControlMode() == (int)VelmeTro.Imaging.ImageControlMode.IMAGE_CONTROL_FORMAT_ID)
                        {
                            _liveimageFormatControl = _liveImage.GetImageControl() as VelmeTro.Imaging.IImageFormatControl;
                        }

                        valid = true;
                    }
                }


            }
            catch (VelmeTro.HardwareModel.Exception ex)
            {
                IxleNor.Trace(this._traceSwitcher.TraceError, "Error getting LiceFormatControl interface.  Message: {0}", ex.GetErrorText());
            }

            return valid;

        }

        private bool GetPropertiesInterfaces()
        {
            bool isModelUnitValid = false;
            try
            {

                if (this.HasCamera && _imageSourceProperties == null)
                {
                    _imageSourceProperties = GetActiveInterface((int)IID.PROPERTIES) as VelmeTro.HardwareModel.Properties;
                }


                isModelUnitValid = (_imageSourceProperties != null);
            }
            catch (VelmeTro.HardwareModel.Exception ex)
            {
                isModelUnitValid = false;
                IxleNor.Trace(this._traceSwitcher.TraceVerbose,
                    "Unable to Detect all  Property interfaces on image source.Message: {0}\nSource: {1}\nStack Trace: {2}",
                    ex.Message, ex.Source, ex.StackTrace);
            }

            return isModelUnitValid;
        }

        private object GetActiveInterface(int iid)
        {
            object iface = null;

            // A local copy is used because the monitor thread can replace _imageSourceUnit during
            // this call.
            VelmeTro.HardwareModel.Unit imageSourceUnit = _imageSourceUnit; // keep a copy

            if (imageSourceUnit != null)
            {
                SourceManager imageSourceManager = GetSourceManagerInterface(imageSourceUnit);
                if (iid == (int)IID.SOURCE_MANAGER)
                {
                    iface = imageSourceManager;
                }
                else
                {
                    VelmeTro.HardwareModel.Interface hwInterface = 
                        imageSourceUnit.GetInterfaces().FindInterface(iid);
                    // An interface is used only when it exists on the unit and the source manager
                    // reports it active for the current camera.
                    if (hwInterface != null && imageSourceManager != null && imageSourceManager.IsInterfaceActive(iid))
                    {
                        iface = hwInterface.GetObject();
                    }
                }
            }

            return iface;
        }

        private void ResetInterfaces()
        {
            try
            {
                lock (_lockCameraWatch)
                {
                    // Dropping the camera list along with the interfaces keeps camera indices
                    // consistent with the new source.
                    _connectedCameras = null;
                    this.ResetAllInterfacesToNothing();
                }
            }
            catch (VelmeTro.HardwareModel.Exception ex)
            {
                IxleNor.Trace(this._traceSwitcher.TraceError, "Error resetting image source interfaces.");
                IxleNor.DumpException(this._traceSwitcher.TraceError, ex);
            }
        }

        /// <summary>
        /// Checks if the active camera supports the specified property with read/write access.
        /// </summary>
        /// <param name="propID">The property ID (PID).</param>
        /// <returns><b>true</b> if the active camera supports the propID; <b>false</b> otherwise.</returns>
        private bool IsImageSourcePropertySupported(int propID)
        {
            return this.IsImageSourcePropertySupported( propID, Property.EAccessRights.EAR_READ_WRITE );
        }

        /// <summary>
        /// Checks if the active camera supports the specified property.
        /// </summary>
        /// <param name="propID">The property ID</param>
        /// <param name="access">The access rights</param>
        /// <returns></returns>
        private bool IsImageSourcePropertySupported( int propID, VelmeTro.HardwareModel.Property.EAccessRights access )
        {
            bool supported = false;

            // A clean cache entry is trusted. Entries become stale only when marked dirty or when
            // ResetInterfaces clears the whole cache.
            if ( _cachedStates.ContainsKey( propID ) && !( ( Framework.CameraHelpers.CacheState ) _cachedStates[ propID ] ).Dirty )
            {
                supported = ( ( Framework.CameraHelpers.CacheState ) _cachedStates[ propID ] ).Supported;
            }
            else
            {
                try
                {
                    this.GetPropertiesInterfaces();

                    if ( _imageSourceProperties != null )
                    {
                        VelmeTro.HardwareModel.Property prop = _imageSourceProperties.FindProperty( propID );
                        if ( prop != null )
                        {
                            // This relies on the access rights numbering ordering read, write and
                            // read/write, so that a numeric >= means at least the requested
                            // access.
                            if ( prop.GetInfo().GetAccessRights() >= ( int ) access )
                            {
                                supported = true;
                            }
                        }

                        // No cache entry is written when there is no properties interface, so the
                        // next call asks the hardware again.
                        this.UpdateCacheState( propID, supported );
                    }
                }
                catch ( VelmeTro.HardwareModel.Exception ex )
                {
                    IxleNor.Trace( true, "Error determining if property {0} supported.\nMessage {1}\nSource: {2}\nStack Trace: {3}",
                        Enum.GetName( typeof( PID ), propID ), ex.Message, ex.Source, ex.StackTrace );
                }
            }

            return supported;
        }

        private bool IsImageSourceInterfaceSupported(int interfaceID)
        {
            bool supported = false;

            if (_cachedStates.ContainsKey(interfaceID) && !((Framework.CameraHelpers.CacheState)_cachedStates[interfaceID]).Dirty)
            {
                supported = ((Framework.CameraHelpers.CacheState)_cachedStates[interfaceID]).Supported;
            }
            else
            {
                try
                {
                    this.GetSourceManagerInterface();
                    if (_imageSourceManager != null)
                    {
                        supported = _imageSourceManager.IsInterfaceActive(interfaceID);
                    }

                    // Interface support is cached under the same table as property ids, so an
                    // interface id equal to a property id would share its entry.
                    this.UpdateCacheState(interfaceID, supported);
                }
                catch (VelmeTro.HardwareModel.Exception ex)
                {
                    IxleNor.Trace(true, "Error determining if interface {0} supported.\nMessage {1}\nSource: {2}\nStack Trace: {3}",
                        Enum.GetName(typeof(IID), interfaceID), ex.Message, ex.Source, ex.StackTrace);
                }
            }

            return supported;
        }

        private void UpdateCacheState(int id, bool supported)
        {
            if (this._cachedStates.ContainsKey(id))
            {
                ((Framework.CameraHelpers.CacheState)_cachedStates[id]).Supported = supported;
            }
            else
            {
                _cachedStates.Add(id, new Framework.CameraHelpers.CacheState(supported));
            }
        }

        private void GetGrabberInterfaces()
        {
            try
            {
                if (this.HasCamera && _imageGrabber == null && _imageSourceUnit != null)
                {
                    IxleNor.Trace(_traceSwitcher.TraceVerbose, "Image Source Unit found detected: {0}", _imageSourceUnit.GetName());
                    _imageGrabber = GetActiveInterface((int)IID.IMAGE_GRABBER) as VelmeTro.HardwareModel.ImageSource.ImageGrabber;

                    if (_imageGrabber != null)
                    {
                        if (_imageGrabber.GetImageControl().GetControlMode() == (int)VelmeTro.Imaging.ImageControlMode.IMAGE_CONTROL_FORMAT_ID)
                        {
                            _capturedimageFormatControl = _imageGrabber.GetImageControl() as VelmeTro.Imaging.IImageFormatControl;
                        }
                    }
                }
            }
            catch (VelmeTro.HardwareModel.Exception)
            {
            }
        }

        private void GetCapturedFormatControlInterface()
        {
            try
            {
                if (this.HasCamera && _capturedimageFormatControl == null)
                {
                    this.GetGrabberInterfaces();

                    if (_imageGrabber != null)
                    {
                        if (_imageGrabber.GetImageControl().GetControlMode() == (int)VelmeTro.Imaging.ImageControlMode.IMAGE_CONTROL_FORMAT_ID)
                        {
                            _capturedimageFormatControl = _imageGrabber.GetImageControl() as VelmeTro.Imaging.IImageFormatControl;
                        }
                    }
                }
            }
            catch (VelmeTro.HardwareModel.Exception ex)
            {
                IxleNor.Trace(this._traceSwitcher.TraceError, "Error getting LiceFormatControl interface.  Message: {0}", ex.GetErrorText());
            }
        }

        private void GetPropertiesUIInterface()
        {
            try
            {
                if (_imageSourceSettingsUI == null && _imageSourceUnit != null)
                {
                    _imageSourceSettingsUI = this.GetActiveInterface((int)IID.SHOW_SETTINGS_UI) as VelmeTro.HardwareModel.PropertiesUI;
                }
            }
            catch (VelmeTro.HardwareModel.Exception)
            {
            }
        }

        private void GetFocusScoreInterface()
        {
            try
            {
                if (this.HasCamera && _focusScore == null && _imageSourceUnit != null)
                {
                    _focusScore = this.GetActiveInterface((int)IID.FOCUS_SCORE) as VelmeTro.HardwareModel.ImageSource.FocusScore;
                }
            }
            catch (VelmeTro.HardwareModel.Exception)
            {
            }
        }

        private void GetAutoWhiteBalanceInterface()
        {
            try
            {
                if (this.HasCamera && _autoWhiteBalance == null && _imageSourceUnit != null)
                {
                    _autoWhiteBalance = GetActiveInterface((int)IID.AUTO_WHITE_BALANCE) as VelmeTro.HardwareModel.ImageSource.AutoWhiteBalance;
                }
            }
            catch (VelmeTro.HardwareModel.Exception)
            {
            }
        }

        private void GetColourCalibrationInterface()
        {
            try
            {
                if (this.HasCamera && _colourCalibration == null && _imageSourceUnit != null)
                {
                    _colourCalibration = GetActiveInterface((int)IID.COLOR_CALIBRATION) as VelmeTro.HardwareModel.ImageSource.ColourCalibration;
                }
            }
            catch (VelmeTro.HardwareModel.Exception)
            {
            }
        }

        private void GetAutoColourCalibrationInterface()
        {
            try
            {
                if (this.HasCamera && _autoColourCalibration == null && _imageSourceUnit != null)
                {
                    _autoColourCalibration = GetActiveInterface((int)IID.AUTO_COLOR_CALIBRATION) as VelmeTro.HardwareModel.ImageSource.AutoColourCalibration;
                }
            }
            catch (VelmeTro.HardwareModel.Exception)
            {
            }
        }

        private void GetShadingCorrectionInterface()
        {
            try
            {
                if (this.HasCamera && _imageSourceShadingCorrection == null && _imageSourceUnit != null)
                {
                    _imageSourceShadingCorrection = GetActiveInterface((int)IID.SHADING_CORRECTION) as VelmeTro.HardwareModel.ImageSource.ShadingCorrection;
                }
            }
            catch (VelmeTro.HardwareModel.Exception)
            {
            }
        }

        private void GetSourceManagerInterface()
        {
            if (_imageSourceUnit != null && _imageSourceManager == null)
            {
                _imageSourceManager = GetSourceManagerInterface(_imageSourceUnit);

                if (_imageSourceManager == null)
                {
                    IxleNor.Trace(_traceSwitcher.TraceWarning, "Unable to retrieve the Source Manager interface from the image source.");
                }
            }
        }

        private SourceManager GetSourceManagerInterface(VelmeTro.HardwareModel.Unit imgSrcUnit)
        {
			SourceManager sourceManager = null;
			try
			{
				VelmeTro.HardwareModel.Interface sourceManagerInterface 
					= imgSrcUnit.GetInterfaces().FindInterface((int)IID.SOURCE_MANAGER);

				if (sourceManagerInterface != null)
				{
					sourceManager = sourceManagerInterface.GetObject() as SourceManager;
				}
			} 
			catch (VelmeTro.HardwareModel.Exception) 
			{}

        	return sourceManager;
        }

        private void ResetAllInterfacesToNothing()
        {
			_autoColourCalibration = null;
			_autoWhiteBalance = null;
#pragma warning disable 612
			_capturedimageFormatControl = null;
#pragma warning restore 612
			_colourCalibration = null;
			_focusScore = null;
            _imageGrabber = null;
			_liveImage = null;
#pragma warning disable 612
			_liveimageFormatControl = null;
#pragma warning restore 612
			_imageSourceProperties = null;
			_imageSourceSettingsUI = null;            
            _imageSourceShadingCorrection = null;
            _imageSourceManager = null;

            // Every cached support state is cleared with the interfaces, because it was valid only
            // for the old camera.
            _cachedStates.Clear();

            IxleNor.Trace(_traceSwitcher.TraceInfo, "Released all image source interfaces.");
        }


        /// <summary>
        /// Handles camera LiveImage State changes.
        /// </summary>
        /// <param name="sender">Object raising this event.</param>
        /// <param name="e">Object containing Live ImageViewerState.</param>
		private void ImageViewer_ImageViewerStateChanged( object sender, ImageViewerStateChangedEventArgs e )
		{
			// if Change in State is to LiveState then resume StartingLive State if applicable
			if (e.State == ImageViewerState.Live)
			{
				// resume LiveState 
				this.StartLive();
			}
			else if (e.State == ImageViewerState.Acquire)
			{
				// nothing to do
			}
			else
			{
				this.StopLive();
			}
		}
		#endregion
		
		#region SaveRestore
		/// <summary>
        /// Returns a collection of strings originating from the application's current user configuration directory representing the configuration name.
		/// </summary>
        public List<string> CurrentUserConfigFiles
        {
            get
            {
                List<string> configs = new List<string>();

                try
                {
                    DirectoryInfo info = new DirectoryInfo(this.GetCurrentUserDirectory);
                    // File names follow "<config><CameraName>.xml"; this pattern picks this
                    // camera's files.
                    String extension = String.Format("*{0}.xml", this.CameraName);
                    foreach (FileInfo fi in info.GetFiles(extension))
                    {
                        StringBuilder builder = new StringBuilder(fi.Name);
                        // The pattern is 1 longer than the suffix because of its "*", hence the
                        // +1. Example: "Day1EC3.xml" with pattern "*EC3.xml" gives "Day1".
                        string file = builder.ToString(0, fi.Name.Length - extension.Length + 1);
                        if (file == LastUsedConfigName)
                        {
                            // The last used configuration is always listed first.
                            configs.Insert(0, file);
                        }
                        else
                        {
                            configs.Add(file);
                        }
                    }
                }
                catch (VelmeTro.HardwareModel.Exception)
                {
                }

                return configs;
            }
        }

        /// <summary>
        /// Gets/sets the active camera config file.
        /// </summary>
        public string ActiveConfigFile
        {
            get
            {
                string value = System.IO.Path.GetFileNameWithoutExtension(this.CurrentUserConfig);
				// The camera name is removed from the end of the file name; this assumes the file
				// name ends with the current camera name.
				return value != null ? value.Substring(0, value.Length - this.CameraName.Length) : string.Empty;
            }
            set
            {
                this.RecallUserPrefs(value, true);
            }
        }

		/// <summary>
		/// Gets the current user directory.
		/// </summary>
        private string GetCurrentUserDirectory
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                sb.Append(theFramework.UserAppDataPath);

                if (!sb.ToString().EndsWith(@"\"))
                {
                    sb.Append(@"\");
                }

                if (!Directory.Exists(sb.ToString()))
                {
                    Directory.CreateDirectory(sb.ToString());
                }

                return sb.ToString();
            }
        }

		/// <summary>
		/// Gets or sets the current user configuration of the active camera.
		/// </summary>
        private string CurrentUserConfig
        {
            get
            {
                // There is one current config per camera name, which defaults to that camera's
                // last used file.
                if (!this._currentUserConfig.Contains(this.CameraName))
                {
                    this._currentUserConfig.Add(this.CameraName, this.GetConfigFilename(null));
                }
                return this._currentUserConfig[this.CameraName] as string;
            }
            set
            {
                this._currentUserConfig[this.CameraName] = value;
            }
        }

        /// <summary>
        /// Event raised when a new configuration is loaded.
        /// </summary>
        public event EventHandler ConfigurationLoaded;

		/// <summary>
		/// Raises the <see cref="ConfigurationLoaded"/> event.
		/// </summary>
		/// <param name="e">Event args.</param>
        protected void OnConfigurationLoaded(EventArgs e)
        {
            if (this.ConfigurationLoaded != null)
            {
                this.ConfigurationLoaded(this, e);
            }
        }

		/// <summary>
		/// Saves the configuration.
		/// </summary>
		/// <param name="configName">Name of the config.</param>
		/// <returns></returns>
        public bool SaveConfiguration(string configName)
        {
            bool saved = true;

            try
            {
                this.SaveUserPrefs(configName);
                saved = File.Exists(this.GetConfigFilename(configName));
            }
            catch (Exception)
            {
                saved = false;
            }
            return saved;
        }

		/// <summary>
		/// Deletes the configuration.
		/// </summary>
		/// <param name="configName">Name of the config.</param>
        public void DeleteConfiguration(string configName)
        {
            FileInfo file = new FileInfo(this.GetConfigFilename(configName));
            if (file.Exists)
            {
                file.Delete();
            }
        }

        private void RecallUserPrefs(string configName, bool sendEvent)
        {
            string filename = this.GetConfigFilename(configName);

            if (!File.Exists(filename))
            {
                return;
            }
            //conversion of older version data to v3.0 format
            UpdateSharpeningValues(filename);

            if (this._configurationHelper != null && this._imageSourceUnit != null && this.ActiveCamera >= 0)
            {
                try
                {
                    // An exception from the load is rethrown after logging; with sendEvent true,
                    // ConfigurationLoaded is still raised through finally.
                    this._configurationHelper.LoadHardwareSettings(2, filename);
                    this.CurrentUserConfig = filename;
                }
                catch (Exception ex)
                {
                    ReportError(String.Format("Error recalling configuration [{0}]", filename), ex);
                    throw;
                }
                finally
                {
                    if (sendEvent)
                    {
                        this.OnConfigurationLoaded(EventArgs.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// To convert earlier version config data to v3.0
        /// </summary>
        /// <param name="fileName"></param>
        private void UpdateSharpeningValues(string fileName)
        {
            try
            { 
                //the older config data should have SHARPENING-LEVEL value as numbers which should be converted to v3.0 format

                XmlDocument doc = new XmlDocument();
                // External entity resolution is turned off before loading the config file.
                doc.XmlResolver = null;
                doc.Load(fileName);
                XmlNode node = doc.SelectSingleNode(@"//property[@id='SHARPENING-LEVEL']/value[@type='int']");
                if (node == null)
                {
                    return;
                }

                IxleNor.Trace(true, "Sharpening inner xml: {0}", node.InnerText);
                int index = 0;
                string Value = string.IsNullOrEmpty(node.InnerText) ? "0" : node.InnerText.Trim();
                // Any non-zero old value maps to index 2 and zero maps to 0; the old value is kept
                // as the enum value.
                if (Value != "0")
                {
                    index = 2;
                }

                XmlNode parentNode = node.ParentNode;
                if (parentNode != null)
                { 
                    string xml =string.Format(@"<value type='enum'><enum-value type='int'>{0}</enum-value>{1}</value>", Value, index);
                    parentNode.InnerXml = xml;
                }
               
                doc.Save(fileName);
            }
            catch(Exception ex)
            {
                IxleNor.Trace(true, ex.ToString());
            }
        }


        private void SaveUserPrefs(string configName)
        {
            string filename = this.GetConfigFilename(configName);

            if (this._configurationHelper != null && this._imageSourceUnit != null)
            {
                // The existing file is deleted before saving, so a failed save leaves no file and the
                // next LoadOrCreateLastUsedConfig creates a new one.
                if (File.Exists(filename))
                {
                    File.Delete(filename);
                }

                try
                {
                    // Only the active image source unit is written; errors are logged, and
                    // SaveConfiguration reports failure when no file was written.
                    this._configurationHelper.SaveHardwareSettings(2, new VelmeTro.HardwareModel.Unit[] { this._imageSourceUnit }, filename);
                    IxleNor.Trace(this._traceSwitcher.TraceInfo, "Saved camera config file [{0}].", filename);
                }
                catch (Exception ex)
                {
                    ReportError(String.Format("Error saving configuration [{0}]", filename), ex);
                }
            }
        }

		/// <summary>
		/// Gets the name of the config file.
		/// </summary>
		/// <param name="config">The config.</param>
		/// <returns></returns>
        private string GetConfigFilename(string config)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(this.GetCurrentUserDirectory);
            if (config == null)
            {
                sb.Append(LastUsedConfigName);
            }
            else
            {
                sb.Append(config);
            }

            String camera = this.CameraName;
            // The camera name is not appended again when the config name already ends with it, so
            // a name taken from a file is not doubled.
            if (!sb.ToString().EndsWith(camera))
            {
                sb.Append(camera);
            }
            sb.Append(".xml");
            return sb.ToString();
        }
		#endregion

		#region Begin/End Monitoring Camera Changes
		/// <summary>
		/// Starts the camera monitor thread.
		/// </summary>
        private void StartMonitoringCameraChanges()
        {
            _killCameraMonitorThread = new ManualResetEvent(false);
            _cameraMonitorThread = new Thread(
                 new ThreadStart(CameraMonitorThreadEntry));
            // A background thread cannot keep the process alive if stopping it is missed.
            _cameraMonitorThread.IsBackground = true;
            _cameraMonitorThread.Name = "Camera Monitor";
            _cameraMonitorThread.Start();
        }

        /// <summary>
		/// Triggers the camera monitoring thread to stop if it's already running.
        /// </summary>
        private void StopMonitoringCameraChanges()
        {
			if (_cameraMonitorThread != null && _cameraMonitorThread.IsAlive)
            {
                _killCameraMonitorThread.Set();
                // The thread gets one poll interval to exit cleanly, then it is aborted and
                // awaited.
                if (!_cameraMonitorThread.Join(CameraMonitorIntervalMilliseconds))
                {
                    _cameraMonitorThread.Abort();
                    _cameraMonitorThread.Join();
                }
                _cameraMonitorThread = null;
            }
        }

		/// <summary>
		/// Called when some of the brightness properties change.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void brightnessTracker_IndexChanged( object sender, IndexTrackerChangedEventArgs e )
		{
		}

		/// <summary>
        /// Allows live mode and starts monitoring camera changes.
		/// </summary>
        private void GUIManager_ApplicationStarted(object sender, EventArgs e)
        {
			// Live requests are blocked until the application has started, so no stream starts
			// while the GUI is still being built.
			this._allowLive = true;
            if (theFramework.GUIManager.ImageViewer.State == ImageViewerState.Live)
            {
                StartLive();
            }
			this.StartMonitoringCameraChanges();
        }

        /// <summary>
		/// Triggers the camera monitoring thread to stop.
        /// </summary>
        private void GUIManager_ApplicationStopped(object sender, EventArgs e)
        {
			this.StopMonitoringCameraChanges();
        }
        #endregion

		
        
    }
}
