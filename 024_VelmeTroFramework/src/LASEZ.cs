namespace VelmeTro.Framework
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Diagnostics.CodeAnalysis;
	using System.Drawing;
	using System.Globalization;
	using System.Reflection;
	using System.Text.RegularExpressions;
	using System.Windows.Forms;
	using VelmeTro.Framework.Diagnostics;
	using VelmeTro.GUI;
	using VelmeTro.Framework.Movie;
	using VelmeTro.Imaging;
	using Leadtools;

	/// <summary>
	/// Used for all application-specific functions.
	/// </summary>
	public class LASEZ : BaseApplication
	{
		#region Constants

		private const double EZ4D_8X_MAG = 0.4832;
		private const double EZ4D_10X_MAG = 0.6016;
		private const double EZ4D_12_5X_MAG = 0.7456;
		private const double EZ4D_16X_MAG = 0.9504;
		private const double EZ4D_20X_MAG = 1.2032;
		private const double EZ4D_25X_MAG = 1.4848;
		private const double EZ4D_30X_MAG = 1.7664;
		private const double EZ4D_35X_MAG = 2.0832;
		private const double DMS_0_75X_MAG = 0.1972;
		private const double DMS_1X_MAG = 0.2632;
		private const double DMS_1_25X_MAG = 0.3290;
		private const double DMS_1_6X_MAG = 0.4211;
		private const double DMS_2X_MAG = 0.5264;
		private const double DMS_2_5X_MAG = 0.6580;
		private const double DMS_3_2X_MAG = 0.8422;
		private const double DMS_4X_MAG = 1.0528;
		private const double DMS_5X_MAG = 1.3160;
		private const double DMS_6X_MAG = 1.5792;

		private const string EZ4DCalibrationUnitsName = "EZ4DUnits";

		private const string SetupView = "SetupView";
		private const int AllowedMagnificationCount = 12;

		private readonly System.Resources.ResourceManager _resourceManager;

		#endregion

		#region Variables

		/// <summary>
		/// The movie module.
		/// </summary>
		private MovieViewPlugIn _movieViewPlugIn = null;

		/// <summary>
		/// Pointer to the plugin .
		/// </summary>
		private BaseModule _basicProcessing = null;

		/// <summary>
		/// Pointer to the plugin .
		/// </summary>
		private CameraHWModel _camera = null;

		/// <summary>
		/// Pointer to the plugin .
		/// </summary>
		private ImagePreferences _imagePreferences = null;

		/// <summary>
		/// Pointer to the plugin .
		/// </summary>
		private PreferencesView _prefsView = null;

    private SplashScreen _splashScreen = null;

		private AcquireView _acquireView = null;
		
		private BaseModule _annotation = null;
		
		private BrowseView _browseView = null;

		private CalibrationModel _calibrationModel = null;
		
		private HWModelWrp _hardwareModel = null;

		private SaveRestoreModule _saveAndRestore = null;

		private ImageViewerView _viewerView = null;

		private bool _cameraChanged = false;

		/// <summary>
		/// The toolstrip menu item for camera info.
		/// </summary>
		private ToolStripMenuItem _cameraInfoMenuItem = null;

		/// <summary>
		/// The toolstrip menu item for application help.
		/// </summary>
		private ToolStripMenuItem _lasHelp = null;

		/// <summary>
		/// The list of configured magnifications.
		/// </summary>
		private List<MagnificationSetting> _availableMagnifications = new List<MagnificationSetting>();

		/// <summary>
		/// The magnification preferences.
		/// </summary>
		private IMagnificationPreferencesView _magnificationPrefsControl = null;

		/// <summary>
		/// Name of the last used magnification
		/// </summary>
		private string _lastSelectedMagnificationName = string.Empty;

		/// <summary>
		/// True if the preferences page is open, otherwise false.
	  /// </summary>
		private bool _preferencesOpen = false;

		/// <summary>
		/// The shutdown preferences
		/// </summary>
		private ShutdownPreferencesControl _shutdownPrefsControl = null;

		/// <summary>
		/// Is the shutdown preference enabled
		/// </summary>
		private bool _showCameraSettingsOnShutdown = false;		

		#endregion

		#region Constructors
		/// <summary>
		/// Initializes a new instance of the <see cref="LASEZ"/> class.
		/// </summary>
		public LASEZ()
		{
			this._resourceManager = new System.Resources.ResourceManager("VelmeTro.Framework.EZ4DStrings", Assembly.GetExecutingAssembly());
			this.csName = AlrinorConstants.EZ4DAppName;

			this.ownerApp = new OwnerApplication(ApplicationIDGenerator.GetID, this.csName);
		}
		#endregion
		#region Public Methods
		/// <summary>
		/// Run this BaseApplication. This method is called after the Initialise
		/// of all application.
		/// </summary>
		public override void Run()
		{	
			// Activate the owner application.
			this.theFramework.PluginManager.SetActiveApplication(this.ownerApp);	
		}

		/// <summary>
		/// Destroy the BaseApplication.
		/// </summary>
		public override void Destroy()
		{
			// Runs before base.Destroy and before the plugins are destroyed, because the dialog
			// uses _camera and the main form.
			ShowCameraSettingsOnShutDown();

			base.Destroy();

			this.RemoveMagnificationPreferences();
			this.RemoveShutdownPreferences();
			
			// Unsubscribe from events
			this.UnSubscribeFromEvents();

			// Clean up resources.
			this.DestroyAllPlugins();

			// Remove LAS Help
			this.UninitialiseLASHelp();
		}

		#region ShutDown settings

		/// <summary>
		/// Shows the ShutDown form.
		/// </summary>
		private void ShowCameraSettingsOnShutDown()
		{
			if (!CanShowCameraSettingsOnShutDown()) return;

		  using (ShutdownSettingsForm form = new ShutdownSettingsForm(this._camera))
		  {
		    ShutdownSettingsForm.ShutdownAction defaultAction = ShutdownSettingsForm.ShutdownAction.RestoreFactorySettings;
		    IUserManager userManager = this.theFramework.UserManager;

		    // Falls back to RestoreFactorySettings when the preference is missing or unparsable; a
		    // parse failure leaves the default unchanged.
		    string settings = (string) userManager.GetUserPreference("selected_shutdown_action", defaultAction.ToString(), this.Name); ;
		    try
		    {
		      defaultAction = (ShutdownSettingsForm.ShutdownAction) Enum.Parse(typeof (ShutdownSettingsForm.ShutdownAction), settings);
		    }
		    catch (Exception)
		    {
		    }

		    form.SelectedAction = defaultAction;

		    //show the ShutdownSettings form dialog
		    form.ShowDialog(MainForm);

		    ShutdownSettingsForm.ShutdownAction action = form.SelectedAction;
		    userManager.SaveUserPreference("selected_shutdown_action", action.ToString(), this.Name);
		  }
		}

		/// <summary>
		/// Determines if the shutdown form can be shown.
		/// </summary>
		/// <returns>True if the form can be shown, otherwise false</returns>
		private bool CanShowCameraSettingsOnShutDown()
		{
			return IsShutDownSupported() && this._showCameraSettingsOnShutdown;
		}

		/// <summary>
		/// Determine if the supports the shut down.
		/// </summary>
		private bool IsShutDownSupported()
		{
			return this.ActiveCameraType.IsEz4Family() || 
				this.ActiveCameraType == CameraType.ICC50 ||
				this.ActiveCameraType == CameraType.IC80HD ||
				this.ActiveCameraType == CameraType.MC1 ||
				this.ActiveCameraType == CameraType.DMS300 ||
				this.ActiveCameraType == CameraType.DMS1000;
		}
		#endregion

		#endregion

		#region Private Methods

		/// <summary>
		/// Initialise the LAS EZ application.
		/// </summary>
		public override void Initialise()
		{
			base.Initialise();

			this.CreateStartupSplash();

			// Create Plugins.
			this.CreateAllPlugins();

			this.UpdateSplashScreen("InitialiseViewer");
			if (this._viewerView != null)
			{
				// This must be activated at the start because the model needs the objects created by activate.
				this._viewerView.Activate();

				// Default.
				this.theFramework.GUIManager.ImageViewer.SetLiveImageStretchMode(StretchImageMode.Scale);
			}

			this.UpdateSplashScreen("InitialiseAcquireView");
			if (this._acquireView != null)
			{
				this._acquireView.Activate();
				this._acquireView.SetRestrictCalibrationCallback(new Action(SetRestrictCalibration));
			}

			this.UpdateSplashScreen("InitialiseBrowseView");
			if (this._browseView != null)
			{
				this._browseView.Activate();
			}

			if (this._saveAndRestore != null)
			{
				this._saveAndRestore.Activate();
			}

			this.UpdateSplashScreen("InitialiseAnnotation");
			if (this._annotation != null)
			{
				this._annotation.Activate();
			}
			
			this.UpdateSplashScreen("InitialiseBasicProcessing");
			if (this._basicProcessing != null)
			{
				this._basicProcessing.Activate();
			}

			this.UpdateSplashScreen("InitialisePreferences");
			if (this._prefsView != null)
			{
				this._prefsView.Activate();
			}

			this.UpdateSplashScreen("InitialiseMovie");
			if (this._movieViewPlugIn != null)
			{
				this._movieViewPlugIn.Activate();
			}

			if (this._splashScreen != null)
			{
				this._splashScreen.Hide();
				this._splashScreen.Close();
			}

			// LAS help
			this.InitialiseLASHelp();

			// Subscribe to events.
			this.SubscribeToEvents();

			IGUIManager guiManager = this.theFramework.GUIManager;

			// Set Workflow text to Application Name.
			guiManager.WorkflowBarText = AlrinorConstants.EZ4DAppName;

			// Magnification and shutdown settings are keyed by camera, so they load only when a
			// camera is present. Without a camera the application opens in Browse.
			if (this._camera.HasCamera)
			{
				LoadAvailableMagnifications();
				LoadLastUsedMagnification();
				LoadShutdownPreferences();
				SetupPreferencesUI();
				guiManager.ActiveWorkflowItem = WorkflowTopic.Capture;
				guiManager.ImageViewer.State = ImageViewerState.LiveImage;
				this._camera.StartLive();
			}
			else
			{
				guiManager.ActiveWorkflowItem = WorkflowTopic.Browse;
				guiManager.ImageViewer.State = ImageViewerState.Browse;
				guiManager.ActiveTabPageName = "Image";
			}

			// Called after the magnifications are loaded, because the restriction depends on
			// whether a valid one exists.
			SetRestrictCalibration();
			this.theFramework.GUIManager.FullScreenModeEnabled = true;
		}

		/// <summary>
		/// Create all plugins which are needed by the application.
		/// </summary>
		private void CreateAllPlugins()
		{
			IPluginManager pluginManager = this.theFramework.PluginManager;

			// Create the first plugins needed by all applications.
			this.UpdateSplashScreen("LoadHardwareModel");
			this._hardwareModel = pluginManager.CreatePlugin("HWModelWrp", this.ownerApp) as HWModelWrp;

			this.UpdateSplashScreen("LoadCamera");
			this._camera = pluginManager.CreatePlugin("CameraHWModel", this.ownerApp) as CameraHWModel;

			this.UpdateSplashScreen("LoadImageViewer");
			this._viewerView = pluginManager.CreatePlugin("ImageViewerView", this.ownerApp) as ImageViewerView;
			
			this.UpdateSplashScreen("LoadAcquireView");
			this._acquireView = pluginManager.CreatePlugin("AcquireView", this.ownerApp) as AcquireView;
			
			this.UpdateSplashScreen("LoadCalibrationModel");
			this._calibrationModel = pluginManager.CreatePlugin( "CalibrationModel", this.ownerApp ) as CalibrationModel;
			
			this.UpdateSplashScreen("LoadSaveAndRestore");
			this._saveAndRestore = pluginManager.CreatePlugin("SaveRestoreModule", this.ownerApp) as SaveRestoreModule;

			this.UpdateSplashScreen("LoadBrowseView");
			this._browseView = pluginManager.CreatePlugin("BrowseView", this.ownerApp) as BrowseView;

			this.UpdateSplashScreen("LoadBasicProcessing");
			this._basicProcessing = pluginManager.CreatePlugin("BasicProcessing", this.ownerApp) as BaseModule;

			this.UpdateSplashScreen("LoadAnnotation");
			this._annotation = pluginManager.CreatePlugin("AnnotationModule", this.ownerApp) as BaseModule;

			this.UpdateSplashScreen("LoadPreferences");
			this._prefsView = pluginManager.CreatePlugin("PreferencesView", this.ownerApp) as PreferencesView;

			this.UpdateSplashScreen("LoadImagePreferences");
			this._imagePreferences = pluginManager.CreatePlugin("ImagePreferences", this.ownerApp) as ImagePreferences;
			
			this.UpdateSplashScreen("LoadMovieViewPlugIn");
			this._movieViewPlugIn = pluginManager.CreatePlugin("MovieViewPlugIn", this.ownerApp) as MovieViewPlugIn;
		}

		/// <summary>
		/// Destroy all plugins.  On shutdown
		/// Affter a plugin is destroyed, set the plugin's refereance to null.
		/// </summary>
		private void DestroyAllPlugins()
		{
			IPluginManager pluginManager = this.theFramework.PluginManager;
			
			if (this._movieViewPlugIn != null)
			{
				// deactivate the plugin
				this._movieViewPlugIn.Deactivate();
				pluginManager.DestroyPlugin(this._movieViewPlugIn);
				this._movieViewPlugIn = null;
			}

			if (this._imagePreferences != null)
			{
				pluginManager.DestroyPlugin(this._imagePreferences);
				this._imagePreferences = null;
			}

			if (this._prefsView != null)
			{
				// deactivate the plugin
				this._prefsView.Deactivate();
				pluginManager.DestroyPlugin(this._prefsView);
				this._prefsView = null;
			}

			if (this._basicProcessing != null)
			{
				// deactivate the plugin
				this._basicProcessing.Deactivate();
				pluginManager.DestroyPlugin(this._basicProcessing);
				this._basicProcessing = null;
			}

			if (this._annotation != null)
			{
				// deactivate the plugin
				this._annotation.Deactivate();
				pluginManager.DestroyPlugin(this._annotation);
				this._annotation = null;
			}

			if (this._acquireView != null)
			{
				// The callback is cleared before deactivation so the view no longer calls back
				// into this object.
				this._acquireView.SetRestrictCalibrationCallback(null);
				this._acquireView.Deactivate();
				pluginManager.DestroyPlugin(this._acquireView);
				this._acquireView = null;
			}

			if (this._saveAndRestore != null)
			{
				// deactivate the plugin
				this._saveAndRestore.Deactivate();
				pluginManager.DestroyPlugin(this._saveAndRestore);
				this._saveAndRestore = null;
			}

			if (this._browseView != null)
			{
				// deactivate the plugin
				this._browseView.Deactivate();
				pluginManager.DestroyPlugin(this._browseView);
				this._browseView = null;
			}

			if (this._viewerView != null)
			{
				// deactivate the plugin
				this._viewerView.Deactivate();
				pluginManager.DestroyPlugin(this._viewerView);
				this._viewerView = null;
			}

			if (this._calibrationModel != null)
			{
				pluginManager.DestroyPlugin(this._calibrationModel);
				this._calibrationModel = null;
			}

			// The camera and hardware model are destroyed last, after the views that use them.
			if (this._camera != null)
			{
				pluginManager.DestroyPlugin(this._camera);
				this._camera = null;
			}

			if (this._hardwareModel != null)
			{
				pluginManager.DestroyPlugin(this._hardwareModel);
				this._hardwareModel = null;
			}
		}

		/// <summary>
		/// Subscribe to the events.
		/// </summary>
		private void SubscribeToEvents()
		{
		  IImageViewer imageViewer = this.theFramework.GUIManager.ImageViewer;
		  if (imageViewer != null)
		  {
		    imageViewer.GrabbingImage += this.viewer_GrabbingImage; // we need the magnification selection
		    imageViewer.GrabbedImageSaved += this.ImageViewer_GrabbedImageSaved; // we need to save calibration info
		    imageViewer.ImageViewerStateChanged += this.ImageViewer_ImageViewerStateChanged;

		  }
		  
		  if (this._camera != null)
		  {
		    this._camera.ActiveCameraChanged += this.camera_ActiveCameraChanged;
		  }

		  if (this._viewerView != null)
		  {
		    this._viewerView.SetCustomGrabHandler(this.theViewerView_GrabImage);
		  }
		}

		/// <summary>
		/// Unsubscribe from events.
		/// </summary>
		private void UnSubscribeFromEvents()
		{
		  IImageViewer imageViewer = this.theFramework.GUIManager.ImageViewer;
		  if (imageViewer != null)
		  {
				imageViewer.GrabbingImage -= this.viewer_GrabbingImage;
				imageViewer.GrabbedImageSaved -= this.ImageViewer_GrabbedImageSaved;
				imageViewer.ImageViewerStateChanged -= this.ImageViewer_ImageViewerStateChanged;
		  }
		  
		  if (this._camera != null)
		  {
				this._camera.ActiveCameraChanged -= this.camera_ActiveCameraChanged;
		  }

		  if (this._viewerView != null)
		  {
		    this._viewerView.SetCustomGrabHandler(null);
		  }
		}

		/// <summary>
		/// Gets an image from the camera using a progress bar form.
		/// </summary>
		/// <returns>The image from the camera</returns>
		private IRasterImage theViewerView_GrabImage()
		{
			IRasterImage image;
			// The timeout grows with exposure: an exposure of 2 gives 2 * 11.5 + 2 = 25 seconds.
			// The fixed 2 seconds keeps the timeout above zero when the exposure is zero.
			using (ImageAcquisitionProgressForm imageAcquisitionProgressForm = new ImageAcquisitionProgressForm(this._camera, TimeSpan.FromSeconds(this._camera.Exposure * 11.5 + 2)))
			{
				imageAcquisitionProgressForm.ShowDialog(MainForm);
				image = imageAcquisitionProgressForm.GetGrabbedImage();
			}
			
			return image;
		}

		/// <summary>
		/// Event for active camera changed from camera hardware model
		/// </summary>
		/// <param name="sender">The sender of the event</param>
		/// <param name="e">The event arguments</param>
		private void camera_ActiveCameraChanged(object sender, EventArgs e)
		{
			// The camera event may arrive off the UI thread. The handler marshals to the main form
			// before it touches controls.
			if (this.MainForm.InvokeRequired)
			{
				this.MainForm.Invoke(new MethodInvoker(UpdateAfterCameraChanged));
				return;
			}
			this.UpdateAfterCameraChanged();
		}

		/// <summary>
		/// Called after the camera has changed, updates the GUI.
		/// </summary>
		private void UpdateAfterCameraChanged()
		{
			this._cameraChanged = true;

			// don't update the settings till the preferences page is closed
			if (!this._preferencesOpen)
			{
				LoadAvailableMagnifications();
				LoadLastUsedMagnification();
				LoadShutdownPreferences();
				SetupPreferencesUI();
			}

			IImageViewer viewer = this.theFramework.GUIManager.ImageViewer;

			// camera has changed restart grabbing if in live mode
			if (viewer.State == ImageViewerState.LiveImage)
			{
				// Only grab if there's a camera connected
				if (this._camera.HasCamera)
				{
					// Going through Grabbing and back to LiveImage raises ImageViewerStateChanged
					// with LiveImage, and that handler restarts live on the new camera. Setting
					// LiveImage alone would leave the state unchanged.
					viewer.State = ImageViewerState.Grabbing;
					viewer.State = ImageViewerState.LiveImage;
				}
				else
				{
					viewer.StateDescription = this._resourceManager.GetString("NoCamera");
				}
			}

			// re-apply calibration restriction in case the new camera does not support calibration
			SetRestrictCalibration();
		}

		/// <summary>
		/// Prompt user for magnification
		/// </summary>
		/// <param name="sender">The sender of the event</param>
		/// <param name="e">The event arguments</param>
		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification="This is a callback and must have no exception.")]
		private void viewer_GrabbingImage(object sender, CancelEventArgs e)
		{
			// Respects a cancel already set by another subscriber, so no dialog is shown for a
			// grab that is already cancelled.
			if (e.Cancel)
			{
				return;
			}

            if ((this._acquireView != null) && (this._acquireView.ManualCalibrationEnabled))
            {
				// need to prompt user to select a magnification
            	e.Cancel = !this.PromptUserForMagnification();
            }
			else
			{
				// Without manual calibration the previous selection is cleared, so the grabbed
				// image carries no stale magnification.
				this.ResetCalibration();
			}
		}
		
		/// <summary>
		/// Determines if any valid magnifications are defined
		/// </summary>
		/// <returns>True if a valid magnification is defined, otherwise false</returns>
		private bool IsValidMagnificationAvailable()
		{
			MagnificationSetting setting = this._availableMagnifications.Find(p => p.IsValid);

			return (setting != null);
		}

		/// <summary>
		/// Event for the imager viewer state change, starts live if switching to live, also set the
		/// 'No Camera' message if no camera
		/// </summary>
		/// <param name="sender">The sender of the event</param>
		/// <param name="e">The event arguments</param>
		private void ImageViewer_ImageViewerStateChanged(object sender, ImageViewerStateChangedEventArgs e)
		{
			if (e.State != ImageViewerState.LiveImage)
			{
				return;
			}

			// Only grab if there's a camera connected
			if (this._camera.HasCamera)
			{
				this._camera.StartLive();
			}
			else
			{
				this.theFramework.GUIManager.ImageViewer.StateDescription = this._resourceManager.GetString("NoCamera");
			}
		}

		/// <summary>
		/// Called when the image has been saved in the viewer,
		/// saves calibration info
		/// </summary>
		/// <param name="sender">The sender of the event</param>
		/// <param name="e">The event arguments</param>
		private void ImageViewer_GrabbedImageSaved(object sender, GrabbedImageSavedEventArgs e)
		{
		  if (this._calibrationModel != null)
		  {
				this._calibrationModel.SaveCalibrationWithImage(e.Filename);
		  }
		  var saveTime = DateTime.Now.ToShortTimeString();
		  var saveDate = DateTime.Now.ToShortDateString();
		  // Writes an info file next to each saved image with the local save time and date.
		  ImageInfoFile.SaveImageInfo(e.Filename, saveTime, saveDate, String.Empty, string.Empty);
		}

		#region LAS Help

		/// <summary>
		/// Initialise LAS Help Menu.
		/// </summary>
		private void InitialiseLASHelp()
		{
			// Create LAS help menu.
			this._lasHelp = new ToolStripMenuItem(this._resourceManager.GetString("MenuEntryForLASHelp"), null, this.OnOpenLASHelp);

			this.theFramework.GUIManager.HelpMenuCommand.DropDownItems.Add(this._lasHelp);
			this._cameraInfoMenuItem = new ToolStripMenuItem( this._resourceManager.GetString( "MenuEntryForCameraInfo" ),
			                                                  null, this.cameraInfoMenuItem_Click );
			this.theFramework.GUIManager.HelpMenuCommand.DropDownItems.Add( this._cameraInfoMenuItem );
		}

		/// <summary>
		/// UnInitialise LAS Help Menu.
		/// </summary>
		private void UninitialiseLASHelp()
		{
			this.theFramework.GUIManager.HelpMenuCommand.DropDownItems.Remove(this._lasHelp);
			this.theFramework.GUIManager.HelpMenuCommand.DropDownItems.Remove( this._cameraInfoMenuItem );
		}

		/// <summary>
		/// Handle the mouse click event of the LAS help menu item.
		/// </summary>
		/// <param name="sender">The sender of the event.</param>
		/// <param name="e">The EventArgs for the event.</param>
		private void OnOpenLASHelp(object sender, EventArgs e)
		{
			RoboHelpWrp.ShowHelp(this.MainForm, (int)RoboHelpWrp.RoboHelpContextEntry.LASEZFirstPage);
		}

		/// <summary>
		/// Called when the user clicked Camera Info.
		/// </summary>
		/// <param name="sender">The sender who rasied this event</param>
		/// <param name="e">The EventArgs for this event</param>
		private void cameraInfoMenuItem_Click(object sender, EventArgs e)
		{
			CameraInformationForm form = new CameraInformationForm();

			if ((this._camera != null) && this._camera.HasCamera)
			{
				// Camera was found
				form.CameraName = this._camera.CameraName;
				form.SerialNumber = this._camera.CameraSerialNumber;
			}
			else
			{
				form.CameraName = this._resourceManager.GetString( "CameraNotConnected" );
				form.SerialNumber = string.Empty;
			}				            

			// Set the camera version information if not null, otherwise take default
			if (this._camera != null)
			{
				form.CameraVersionInformation = this._camera.CameraVersionInformation;
			}

			form.ShowDialog( this.MainForm );
			form.Dispose();
		}

		#endregion


		/// <summary>
		/// Returns the product version number
		/// </summary>
		/// <returns>The product version number</returns>
		public override string  GetProductVersionNumber()
		{
			// Reads the informational version attribute of the application assembly, shown on the
			// splash screen.
			AssemblyInformationalVersionAttribute infoVersion = (AssemblyInformationalVersionAttribute)Attribute.GetCustomAttribute(this.theAssembly, typeof(AssemblyInformationalVersionAttribute));

			return infoVersion.InformationalVersion;
		}
    /// <summary>
    /// create a startup-Splashscreen
    /// </summary>
    private void CreateStartupSplash()
    {
      this._splashScreen = new SplashScreen(this.MainForm, "Resources.LAS_EZ_Splashscreen.jpg");
      //Status and copyright
      if (this._splashScreen != null && this._resourceManager != null)
      {
        this._splashScreen.VersionInfoTextBox.Lines = new[]
                                                        {
															"Version " + this.GetProductVersionNumber(),
                                                            "",
                                                            "Copyright© 2016",
                                                            "VelmeTro (Switzerland) Limited.",
                                                            "All rights reserved."
                                                        };

        this._splashScreen.SubProgress.Hide();
        this._splashScreen.MainProgress.Minimum = 1;
        // The maximum covers the UpdateSplashScreen calls made during start-up, each of which
        // advances the bar by one step.
        this._splashScreen.MainProgress.Maximum = 17;
        this._splashScreen.MainProgress.Show();
        this._splashScreen.InfoLabel.Hide();
        // bring splash screen to front
        this._splashScreen.TopMost = true;

        this._splashScreen.Show();
        this._splashScreen.InfoLabel.Show();

        this._splashScreen.SetLabel(this._resourceManager.GetString("InitialiseLAS"));
      }
    }

    /// <summary>
    /// updates the msg on the splashscreen.
    /// </summary>
    /// <param name="text">State of a View initialising </param>
    private void UpdateSplashScreen(string text)
    {
      if (this._splashScreen == null) return;

      this._splashScreen.SetLabel(this._resourceManager.GetString(text));
      this._splashScreen.UpdateMainProgress();
    }

		/// <summary>
		/// Property for the camera type
		/// </summary>
		private CameraType ActiveCameraType
		{
			get { return this._camera.ActiveCameraType; }
		}

		/// <summary>
		/// Fetches the Main window
		/// </summary>
		private Form MainForm
		{
			get
			{
				return this.theFramework.GUIManager.GetMainForm();
			}
		}

		#region Preferences

		/// <summary>
		/// Restores the preferences to the default before the magnification page 
		/// plugin was added.
		/// </summary>
		private void RemoveMagnificationPreferences()
		{
			if ((this._prefsView == null) || (this._magnificationPrefsControl == null))
			{
				return;
			}

			this._prefsView.PreferencesAboutToBeShown -= this.prefsView_PreferencesAboutToBeShown;
			this._prefsView.CancelButtonClick -= this.prefsView_CancelButtonClick;
			this._prefsView.RemoveMagnificationPage(this._magnificationPrefsControl, this.prefView_OKButtonClick);
			this._magnificationPrefsControl.Dispose();
			this._magnificationPrefsControl = null;
		}

		/// <summary>
        /// Restores the preferences to the default before the shutdown page 
		/// plugin was added.
		/// </summary>
		private void RemoveShutdownPreferences()
		{
			if ((this._prefsView == null) || (this._shutdownPrefsControl == null))
			{
				return;
			}

			this._prefsView.PreferencesAboutToBeShown -= this.prefsView_PreferencesAboutToBeShown;
			this._prefsView.CancelButtonClick -= this.prefsView_CancelButtonClick;
			this._prefsView.RemoveTabPage(this._shutdownPrefsControl.ShutdownSettingsTabPage, this.prefView_OKButtonClick);
			this._shutdownPrefsControl.Dispose();
			this._shutdownPrefsControl = null;
		}

		/// <summary>
		/// Setups the preferences user interface.
		/// </summary>
		private void SetupPreferencesUI()
		{
			if ((this._prefsView == null) || (this._camera == null))
			{
				return;
			}
			// Despite the name, this is true when the shutdown page should be present.
			bool noShutdownPage = this.IsShutdownPageRequired();
			bool haveShutdownPrefs = (this._shutdownPrefsControl != null);
			bool hasCamera = this._camera.HasCamera;
			bool haveMagPrefs = (this._magnificationPrefsControl != null);

			// The magnification page is added only once while a camera exists, and removed when
			// the camera disappears.
			if (hasCamera && !haveMagPrefs)
			{
				this._magnificationPrefsControl = new MagnificationPreferencesControl();

				// Must run after the control is created, since it sets the panel visibility on
				// _magnificationPrefsControl.
				this.LoadSaveCalibrationData();

				this._magnificationPrefsControl.Magnifications = this._availableMagnifications;

				this._prefsView.AddMagnificationPage(this._magnificationPrefsControl, this.prefView_OKButtonClick);
				this._prefsView.CancelButtonClick += this.prefsView_CancelButtonClick;
				this._prefsView.PreferencesAboutToBeShown += this.prefsView_PreferencesAboutToBeShown;
			}
			else if (!hasCamera)
			{
				if (haveMagPrefs)
				{
					this.RemoveMagnificationPreferences();
				}
			}

			if (noShutdownPage && !haveShutdownPrefs)
			{
				this._shutdownPrefsControl = new ShutdownPreferencesControl
					{
						AdjustCameraSettingsEnabled = this._showCameraSettingsOnShutdown
					};

				this._prefsView.AddTabPage(this._shutdownPrefsControl.ShutdownSettingsTabPage, this.prefView_OKButtonClick);
				this._prefsView.CancelButtonClick += this.prefsView_CancelButtonClick;
				this._prefsView.PreferencesAboutToBeShown += this.prefsView_PreferencesAboutToBeShown;
			}
			else if (!noShutdownPage && haveShutdownPrefs)
			{
				this.RemoveShutdownPreferences();
			}
		}

		/// <summary>
		/// Determines if the shutdown page is required
		/// </summary>
		/// <returns>True if a shutdown page is required, otherwise false.</returns>
		private bool IsShutdownPageRequired()
		{
			return this._camera.HasCamera && (this.ActiveCameraType.IsEz4Family()
				|| this.ActiveCameraType == CameraType.ICC50
				|| this.ActiveCameraType == CameraType.IC80HD
				|| this.ActiveCameraType == CameraType.MC1
				|| this.ActiveCameraType == CameraType.DMS300
				|| this.ActiveCameraType == CameraType.DMS1000);
		}

		/// <summary>
		/// Load from and save to user preferences calibration data
		/// like units.
		/// </summary>
		private void LoadSaveCalibrationData()
		{
			this._magnificationPrefsControl.SetCalibrationPanelVisible(this.CanShowCalibrationPanel());
		}

		/// <summary>
		/// Determines if the calibration panel can be shown.
		/// </summary>
		/// <returns>True if the calibration panel can be shown, otherwise false.</returns>
		private bool CanShowCalibrationPanel()
		{
			// The calibration panel is shown only in the Capture workflow of this application.
			return AlrinorConstants.EZ4DAppName == this.ownerApp.ApplicationName &&
				 this.theFramework.GUIManager.ActiveWorkflowItem == WorkflowTopic.Capture;
		}

		/// <summary>
		/// Preferences shift to OK event handler
		/// </summary>
		/// <param name="sender">
		/// This is the object that sent the event
		/// </param>
		/// <param name="e">
		/// The type is System.EcentArgs
		/// </param>
		private void prefsView_PreferencesAboutToBeShown(object sender, EventArgs e)
		{
			if (this._magnificationPrefsControl != null)
			{
				this._magnificationPrefsControl.SetCalibrationPanelVisible(this.CanShowCalibrationPanel());
				this._magnificationPrefsControl.Magnifications = this._availableMagnifications;
			}

			if (this._shutdownPrefsControl != null)
			{
				this._shutdownPrefsControl.AdjustCameraSettingsEnabled = this._showCameraSettingsOnShutdown;
			}

			// Capture and camera controls stay disabled while preferences are open, and are
			// re-enabled by both OK and Cancel.
			this.SetCameraControlEnabled(false);

			this._preferencesOpen = true;
			this._cameraChanged = false;
		}

		/// <summary>
		/// Preferences shift to Cancel event handler
		/// </summary>
		/// <param name="sender">
		/// This is the object that sent the event
		/// </param>
		/// <param name="e">
		/// The type is System.EventArgs
		/// </param>
		private void prefsView_CancelButtonClick(object sender, EventArgs e)
		{
			this._preferencesOpen = false;
			// If the camera changed while the page was open, the preferences UI is rebuilt for the
			// new camera.
			if (this._cameraChanged)
			{
				this.SetupPreferencesUI();
				this.LoadLastUsedMagnification();
				this.LoadShutdownPreferences();
			}

			this.SetCameraControlEnabled(true);
			// The list is reloaded from storage so that edits made in the dialog are discarded,
			// and the control is refreshed with it.
			this.LoadAvailableMagnifications();
			if (this._magnificationPrefsControl != null)
			{
				this._magnificationPrefsControl.Magnifications = this._availableMagnifications;
			}
		}

		/// <summary>
		/// Preferences shift to OK event handler
		/// </summary>
		/// <param name="sender">
		/// This is the object that sent the event
		/// </param>
		/// <param name="e">
		/// The type is System.EcentArgs
		/// </param>
		private void prefView_OKButtonClick(object sender, EventArgs e)
		{
			this._preferencesOpen = false;
			this.SetCameraControlEnabled(true);
			// When the camera changed while the page was open, the edits were made against the old
			// camera's list. They are discarded and the new camera's settings are loaded in their
			// place, so they are never saved under the new camera's key.
			if (this._cameraChanged)
			{
				this.SetupPreferencesUI();
				this.LoadAvailableMagnifications();
				this.LoadLastUsedMagnification();
				this.LoadShutdownPreferences();
			}
			else
			{
				if (this._magnificationPrefsControl != null)
				{
					// Undefined rows are dropped and then padded back in. Duplicate names are made
					// unique before saving, because FindMagnificationIndex and the stored
					// last-used name both match by name.
					this.UpdateAvailableMagnification();
					AdjustDuplicateNames(this._availableMagnifications);

					// Adjust the last used  name if it doesn't exist anymore
					if (this.FindMagnificationIndex(this._lastSelectedMagnificationName) < 0)
					{
						this._lastSelectedMagnificationName = (this._availableMagnifications.Count > 0) ? this._availableMagnifications[0].Name : string.Empty;
					}

					this.SaveMagnificationSettings();
					this.SaveLastUsedMagnification();
					this.SaveCalibrationData();
				}

				if (this._shutdownPrefsControl != null)
				{
					this._showCameraSettingsOnShutdown = this._shutdownPrefsControl.AdjustCameraSettingsEnabled;
					this.SaveShutdownPreferences();
				}
			}

			// Calibration stays restricted until at least one valid magnification exists.
			this.SetRestrictCalibration();
		}

		/// <summary>
		/// Updates the available magnification with the user input from the preferences.
		/// </summary>
		private void UpdateAvailableMagnification()
		{
			// need to remove any undefined
			this._magnificationPrefsControl.Magnifications.RemoveAll(p => !p.IsValid);

			this._availableMagnifications = this._magnificationPrefsControl.Magnifications;

			this.LoadUndefinedMagnifications();
		}

		#region Camera specific restrictions

		/// <summary>
		/// Sets the restriction for calibrating depending on the camera type
		/// </summary>
		private void SetRestrictCalibration()
		{
			this._acquireView.RestrictCalibration(this.IsValidMagnificationAvailable());
		}

		#endregion

		#endregion

		/// <summary>
		/// Sets the IsEnabled state of the controls that are used to change the gain, gamma and baseline
		/// </summary>
		/// <param name="value">True to enable the controls, false to disable them.</param>
		private void SetCameraControlEnabled(bool value)
		{
			this.theFramework.GUIManager.SetImageCaptureEnabled(value);
			this._acquireView.SetCameraControlPanelEnabled(value);
		}

		/// <summary>
		/// Adjusts duplicated names of magnifications
		/// </summary>
		/// <param name="magnifications">The magnifications</param>
		/// <returns>True if the magnification changed, otherwise false</returns>
		private static bool AdjustDuplicateNames(IList<MagnificationSetting> magnifications)
		{
			bool retValue = false;
			
			for (int index = 0; index < magnifications.Count; ++index)
			{
				string nameToAvoid = magnifications[index].Name;
				int nameExtension = 0; // name extensions start at 1
				
				// Later entries that match the name at index get _1, _2 and so on, in order. For
				// example, "A", "A", "A" becomes "A", "A_1", "A_2". A renamed entry is compared
				// again as the outer loop reaches it, so it can gain a further suffix if it now
				// matches a later entry.
				for (int duplicateIndex = index + 1; duplicateIndex < magnifications.Count; ++duplicateIndex)
				{
					if (magnifications[duplicateIndex].IsNameEqual(nameToAvoid))
					{
						++nameExtension;
						magnifications[duplicateIndex].Name += string.Format("_{0}", nameExtension);
						retValue = true;
					}
				}

			}

			return retValue;
		}

		#region Camera specific save/restore

		/// <summary>
		/// Gets the prefix for the camera settings preferences
		/// </summary>
		/// <returns>The camera specific prefix for preferences</returns>
		private string GetMagnificationSettingsPrefix()
		{
			// Preference keys are per camera type and serial number, so two cameras of the same
			// type keep separate magnification lists.
			return string.Format("{0}_{1}", this.ActiveCameraType, this._camera.CameraSerialNumber);
		}

		/// <summary>
		/// Saves the configured magnification settings
		/// </summary>
		private void SaveMagnificationSettings()
		{
			IUserManager userManager = this.theFramework.UserManager;
			string prefKeyRoot = this.GetMagnificationSettingsPrefix();

			// The count written includes padded undefined entries; the loop below stores those as
			// undefined settings, and on load any entry with an empty name or factor is skipped.
			userManager.SaveUserPreference(string.Format("{0}_magnification_count", prefKeyRoot), this._availableMagnifications.Count, this.Name);

			for (int i = 0; i < this._availableMagnifications.Count; i++)
			{
				MagnificationSetting value = this._availableMagnifications[i];

				// Make sure the Magnification Setting is valid 
				if (!value.IsValid)
				{
			      // Invalid entries are replaced in the live list too, so the list in memory
			      // matches what gets written.
			      this._availableMagnifications[i] = value = MagnificationSetting.GetUndefined();
				}

				string prefKey = string.Format("{0}_magnification{1}_name", prefKeyRoot, i);
				userManager.SaveUserPreference(prefKey, value.Name ?? string.Empty, this.Name);
				
				prefKey = string.Format("{0}_magnification{1}_value", prefKeyRoot, i);
				// Numbers are written with invariant culture so that the invariant parse on load
				// reads them the same way whatever the user's locale is. -1.0 stands for a missing
				// factor or length.
				userManager.SaveUserPreference(prefKey, GetInvariantValue(value.MagnificationFactor ?? -1.0), this.Name);

				prefKey = string.Format("{0}_magnification{1}_length", prefKeyRoot, i);
				
					// send the prefKey value to the trace
			   	IxleNor.Trace(true, "Saving " + prefKey + " = " + GetInvariantValue(value.Length ?? -1.0).ToString(), new object[0]);
				userManager.SaveUserPreference(prefKey, GetInvariantValue(value.Length ?? -1.0), this.Name);

				prefKey = string.Format("{0}_magnification{1}_CalibValue", prefKeyRoot, i);
					// send the prefKey value to the trace
					IxleNor.Trace(true, "Saving " + prefKey + " = " + GetInvariantValue(value.CalibrationValue).ToString(), new object[0]);
				userManager.SaveUserPreference(prefKey, GetInvariantValue(value.CalibrationValue), this.Name);

				prefKey = string.Format("{0}_magnification{1}_PixelSize", prefKeyRoot, i);
					// send the prefKey value to the trace
					IxleNor.Trace(true, "Saving " + prefKey + " = " + GetInvariantValue(value.PixelSize).ToString(), new object[0]);
				userManager.SaveUserPreference(prefKey, GetInvariantValue(value.PixelSize), this.Name);

				// A null unit is stored as UnitStrings.Unknown, and the load maps Unknown back to
				// null.
				int? units = value.Unit != null ? (int?)value.Unit : (int?)UnitStrings.Unknown;
				prefKey = string.Format("{0}_magnification{1}_Unit", prefKeyRoot, i);
				userManager.SaveUserPreference(prefKey, units, this.Name);
			}
		}

		/// <summary>
		/// Gets the value invariant culture float value using a period (.)compresult for the decimal separator.
		/// </summary>
		/// <typeparam name="T">The type of the number</typeparam>
		/// <param name="number">The number</param>
		/// <returns>The value invariant culture float using a period (.) for the decimal separator.</returns>
		private static string GetInvariantValue<T>(T number) where T : IConvertible
		{
			return number.ToString(CultureInfo.InvariantCulture.NumberFormat);
		}

		/// <summary>
		/// Return a string with the camera name with spaces taken out
		/// </summary>
		/// <returns>A string containing the camera name with spaces taken out</returns>
		private string getMagnificationName()
		{
			// The key is derived from the camera name, so EZ4D cameras with different names store
			// their last-used magnification separately. Every other type uses a fixed key.
			string temp = Regex.Replace(this._camera.CameraName, "alrinor ", "last_used_", RegexOptions.IgnoreCase);
			
			return Regex.Replace(temp, " microscope", "_magnification_name", RegexOptions.IgnoreCase).Replace(" ", string.Empty);
		}

		/// <summary>
		/// Saves the last used magnification name for the active camera
		/// </summary>
		private void SaveLastUsedMagnification()
		{
			IUserManager userManager = this.theFramework.UserManager;

			if (!this._camera.HasCamera)
			{
				return;
			}

			// Always save the last used magnification for the active camera.
			switch (this.ActiveCameraType)
			{
				// Camera types not listed here save no last-used name.
				default:
					break;

				case CameraType.EZ4D:
					userManager.SaveUserPreference(this.getMagnificationName(), this._lastSelectedMagnificationName, this.Name);
					break;

				case CameraType.EC3:
					userManager.SaveUserPreference("last_used_EC3_magnification_name", this._lastSelectedMagnificationName, this.Name);
					break;

				case CameraType.ICC50:
					userManager.SaveUserPreference("last_used_ICC50_magnification_name", this._lastSelectedMagnificationName, this.Name);
					break;

				case CameraType.IC80HD:
					userManager.SaveUserPreference("last_used_IC80HD_magnification_name", this._lastSelectedMagnificationName, this.Name);
					break;

				case CameraType.MC1:
					userManager.SaveUserPreference("last_used_MC1_magnification_name", this._lastSelectedMagnificationName, this.Name);
					break;

				case CameraType.DMS300:
					userManager.SaveUserPreference("last_used_DMS300_magnification_name", this._lastSelectedMagnificationName, this.Name);
					break;

				case CameraType.DMS1000:
					userManager.SaveUserPreference("last_used_DMS1000_magnification_name", this._lastSelectedMagnificationName, this.Name);
					break;
			}
		}

		/// <summary>
		/// Saves the calibration data
		/// </summary>
		private void SaveCalibrationData()
		{
			this.theFramework.UserManager.SaveUserPreference(EZ4DCalibrationUnitsName, (int)this._imagePreferences.EZ4DCalibrationUnits, SetupView);
		}

		/// <summary>
		/// Loads last magnification setting that was used
		/// </summary>
		private void LoadLastUsedMagnification()
		{
			if (!this._camera.HasCamera)
			{
				return;
			}

			IUserManager userManager = this.theFramework.UserManager;
			// Cleared first so that a camera type not listed in the switch below ends up with the
			// first available magnification rather than the name left over from the previous
			// camera.
			this._lastSelectedMagnificationName = string.Empty;

			// Always load the last magnification used
			switch (this.ActiveCameraType)
			{
				case CameraType.EZ4D:
					this._lastSelectedMagnificationName = (string)userManager.GetUserPreference(this.getMagnificationName(), string.Empty, this.Name);
					break;

				case CameraType.EC3:
					this._lastSelectedMagnificationName = (string)userManager.GetUserPreference("last_used_EC3_magnification_name", string.Empty, this.Name);
					break;

				case CameraType.ICC50:
					this._lastSelectedMagnificationName = (string)userManager.GetUserPreference("last_used_ICC50_magnification_name", string.Empty, this.Name);
					break;

				case CameraType.IC80HD:
					this._lastSelectedMagnificationName = (string)userManager.GetUserPreference("last_used_IC80HD_magnification_name", string.Empty, this.Name);
					break;

				case CameraType.MC1:
					this._lastSelectedMagnificationName = (string)userManager.GetUserPreference("last_used_MC1_magnification_name", string.Empty, this.Name);
					break;

				case CameraType.DMS300:
					this._lastSelectedMagnificationName = (string)userManager.GetUserPreference("last_used_DMS300_magnification_name", string.Empty, this.Name);
					break;

				case CameraType.DMS1000:
					this._lastSelectedMagnificationName = (string)userManager.GetUserPreference("last_used_DMS1000_magnification_name", string.Empty, this.Name);
					break;
			}

			if (string.IsNullOrEmpty(this._lastSelectedMagnificationName))
			{
			    // Falls back to the first entry when nothing was stored for this camera type. The
			    // list is expected to be non-empty here because LoadAvailableMagnifications has
			    // already run and padded it to AllowedMagnificationCount entries.
			    this._lastSelectedMagnificationName = this._availableMagnifications[0].Name;
			}
		}

		/// <summary>
		/// Loads the available magnifications from the preference file
		/// </summary>
		private void LoadAvailableMagnifications()
		{
			if (!this._camera.HasCamera)
			{
				return;
			}

			this._availableMagnifications.Clear();
			IUserManager userManager = this.theFramework.UserManager;
			string prefKeyRoot = this.GetMagnificationSettingsPrefix();

			// A count of zero means nothing has been saved for this camera, so the camera-type
			// defaults are loaded instead.
			int count = (int)userManager.GetUserPreference(string.Format("{0}_magnification_count", prefKeyRoot), 0, this.Name);

			// If preferences aren't saved, load defaults based on active camera.
			if (count == 0)
			{
				this.LoadDefaultMagnifications(this.ActiveCameraType);
				this.LoadUndefinedMagnifications();
				return;
			}

			// Load magnifications from preference file.
			for (int index = 0; index < count; index++)
			{
				// load the name
				string prefKey = string.Format("{0}_magnification{1}_name", prefKeyRoot, index);
				string magName = (string)userManager.GetUserPreference(prefKey, string.Empty, this.Name);

				// load the magnification value
				prefKey = string.Format("{0}_magnification{1}_value", prefKeyRoot, index);
				string magFactor = (string)userManager.GetUserPreference(prefKey, string.Empty, this.Name);

				// load the camera value
				prefKey = string.Format("{0}_magnification{1}_length", prefKeyRoot, index);
				// If the stored text fails to parse, TryParse sets length to 0. NaN is only left
				// in place when the preference read itself throws, and the check below turns that
				// into 0 as well.
				double length = double.NaN;
				string temp = string.Empty;
				try 
				{
					temp = (string) userManager.GetUserPreference(prefKey, string.Empty, this.Name);
					// send the prefKey value to the trace
					IxleNor.Trace(true, "Loading " + prefKey + " = " + temp, new object[0]);
					double.TryParse(temp, NumberStyles.Number, CultureInfo.InvariantCulture.NumberFormat, out length);
				} 
				catch {
					// send the temp value to the trace
					IxleNor.Trace(true, "error loading " + prefKey, new object[]{ temp });
				}

				if (double.IsNaN(length))
				{
					length = 0;
				}

                // load the calibration value
                prefKey = string.Format("{0}_magnification{1}_CalibValue", prefKeyRoot, index);
				double CalibValue = 0;
				temp = string.Empty;
				try 
				{
					temp = (string) userManager.GetUserPreference(prefKey, string.Empty, this.Name);
					// send the prefKey value to the trace
					IxleNor.Trace(true, "Loading " + prefKey + " = " + temp, new object[0]);
					double.TryParse(temp, NumberStyles.Number, CultureInfo.InvariantCulture.NumberFormat, out CalibValue);
				} 
				catch {
					// send the temp value to the trace
					IxleNor.Trace(true, "error loading " + prefKey, new object[]{ temp });
				}

                // load the PixelSize
                prefKey = string.Format("{0}_magnification{1}_PixelSize", prefKeyRoot, index);
				double PixelSize = 0;
				temp = string.Empty;
				try 
				{
					temp = (string) userManager.GetUserPreference(prefKey, string.Empty, this.Name);
					// send the prefKey value to the trace
					IxleNor.Trace(true, "Loading " + prefKey + " = " + temp, new object[0]);
					double.TryParse(temp, NumberStyles.Number, CultureInfo.InvariantCulture.NumberFormat, out PixelSize);
				} 
				catch {
					// send the temp value to the trace
					IxleNor.Trace(true, "error loading " + prefKey, new object[]{ temp });
				}

				// load the Unit
				prefKey = string.Format("{0}_magnification{1}_Unit", prefKeyRoot, index);
				UnitStrings? unit = (UnitStrings?)(int?)userManager.GetUserPreference(prefKey, (int?)UnitStrings.Unknown, this.Name);
				// Unknown is mapped back to null, matching how a null unit is saved.
				if (unit == UnitStrings.Unknown && unit != null)
				{
					unit = null;
				}
				
				// Entries without a name or factor are skipped, and so are those the
				// MagnificationSetting constructor rejects (only traced). The remaining ones keep
				// their stored order, but their indices no longer match the stored indices.
				if (magName.Length > 0 && magFactor.Length > 0)
				{
					try
					{
						// create the configured magnification
						MagnificationSetting magnification = new MagnificationSetting(magName, magFactor, (double?)length)
							{
								CalibrationValue = CalibValue,
								PixelSize = (float)PixelSize,
								Unit = unit
							};

						// add the new magnification to the standard list
						this._availableMagnifications.Add(magnification);
					}
					catch
					{
						IxleNor.Trace(true, "ERROR: Invalid magnification information [Name: {0}, Magnification: {1}]", new object[] { magName, magFactor });
					}
				}
			}

			this.LoadUndefinedMagnifications();
		}

		/// <summary>
		/// Loads the default magnification for a given StreamPix camera type
		/// </summary>
		/// <param name="cameraType">The camera type</param>
		private void LoadDefaultMagnifications( CameraType cameraType )
		{
			switch ( cameraType )
			{
				case CameraType.EC3:
				case CameraType.MC1:
					this._availableMagnifications.Add(new MagnificationSetting(EZ4DStrings.Magnification1x, 1.0));
					this._availableMagnifications.Add(new MagnificationSetting(EZ4DStrings.Magnification10x, 10.0));
					break;

				case CameraType.ICC50:
				case CameraType.IC80HD:
					this._availableMagnifications.Add(new MagnificationSetting(EZ4DStrings.Magnification4x, 2.0));
					this._availableMagnifications.Add(new MagnificationSetting(EZ4DStrings.Magnification10x, 5.0));
					this._availableMagnifications.Add(new MagnificationSetting(EZ4DStrings.Magnification40x, 20.0));
					this._availableMagnifications.Add(new MagnificationSetting(EZ4DStrings.Magnification100x, 50.0));
					break;

				case CameraType.EZ4D:
					this._availableMagnifications.Add(new MagnificationSetting(EZ4DStrings.Magnification8x, EZ4D_8X_MAG));
					this._availableMagnifications.Add(new MagnificationSetting(EZ4DStrings.Magnification10x, EZ4D_10X_MAG));
					this._availableMagnifications.Add(new MagnificationSetting(EZ4DStrings.Magnification12_5x, EZ4D_12_5X_MAG));
					this._availableMagnifications.Add(new MagnificationSetting(EZ4DStrings.Magnification16x, EZ4D_16X_MAG));
					this._availableMagnifications.Add(new MagnificationSetting(EZ4DStrings.Magnification20x, EZ4D_20X_MAG));
					this._availableMagnifications.Add(new MagnificationSetting(EZ4DStrings.Magnification25x, EZ4D_25X_MAG));
					this._availableMagnifications.Add(new MagnificationSetting(EZ4DStrings.Magnification30x, EZ4D_30X_MAG));
					this._availableMagnifications.Add(new MagnificationSetting(EZ4DStrings.Magnification35x, EZ4D_35X_MAG));
					break;

				case CameraType.DMS300:
				case CameraType.DMS1000:
					this._availableMagnifications.Add(new MagnificationSetting(EZ4DStrings.Magnification0_75x, DMS_0_75X_MAG));
					this._availableMagnifications.Add(new MagnificationSetting(EZ4DStrings.Magnification1x, DMS_1X_MAG));
					this._availableMagnifications.Add(new MagnificationSetting(EZ4DStrings.Magnification1_25x, DMS_1_25X_MAG));
					this._availableMagnifications.Add(new MagnificationSetting(EZ4DStrings.Magnification1_6x, DMS_1_6X_MAG));
					this._availableMagnifications.Add(new MagnificationSetting(EZ4DStrings.Magnification2x, DMS_2X_MAG));
					this._availableMagnifications.Add(new MagnificationSetting(EZ4DStrings.Magnification2_5x, DMS_2_5X_MAG));
					this._availableMagnifications.Add(new MagnificationSetting(EZ4DStrings.Magnification3_2x, DMS_3_2X_MAG));
					this._availableMagnifications.Add(new MagnificationSetting(EZ4DStrings.Magnification4x, DMS_4X_MAG));
					this._availableMagnifications.Add(new MagnificationSetting(EZ4DStrings.Magnification5x, DMS_5X_MAG));
					this._availableMagnifications.Add(new MagnificationSetting(EZ4DStrings.Magnification6x, DMS_6X_MAG));
					break;
			}
		}

		/// <summary>
		/// Loads the undefined magnifications to prepare for the preferences page.
		/// This adds magnifications so that the full array of magnifications is available for
		/// the preferences page editing.  These magnifications are not saved to the
		/// preferences afterwards if still undefined.
		/// </summary>
		private void LoadUndefinedMagnifications()
		{
			// Pads the list with undefined entries up to AllowedMagnificationCount (12) so the
			// preferences page always edits a full set. With 8 loaded entries the limit is 12 - 8
			// = 4, so four are added. The limit is computed once before the loop, so the Add calls
			// do not shift it. If 12 or more are already present the limit is zero or negative and
			// nothing is added.
			for (int count = 1, limit = AllowedMagnificationCount - this._availableMagnifications.Count; count <= limit; count++)
			{
				this._availableMagnifications.Add(MagnificationSetting.GetUndefined());
			}
		}

		/// <summary>
		/// Find the magnificatioon index from the name
		/// </summary>
		/// <param name="name">
		/// The name to search for in the list of magnifactions
		/// </param>
		/// <returns>
		/// The found magnification setting index
		/// </returns>
		private int FindMagnificationIndex(string name)
		{
			int index = -1;
			if (!string.IsNullOrEmpty(name))
			{
				for (int loop = 0; loop < this._availableMagnifications.Count; loop++)
				{
					if (this._availableMagnifications[loop].IsNameEqual(name))
					{
						index = loop;
						break;
					}
				}
			}

			return index;
		}

		#endregion

		#region Calibration

		/// <summary>
		/// Prompts the user to select a valid magnification
		/// </summary>
		/// <returns>True if the user selected and applied a magnification, otherwise false</returns>
		private bool PromptUserForMagnification()
		{
			bool cancelled = false;

			UnitStrings unit = this._imagePreferences.EZ4DCalibrationUnits;

			if (this._availableMagnifications.Count > 0)
			{
				using (SelectMagnificationDlg form = new SelectMagnificationDlg())
				{
					form.AvailableMagnifications = this._availableMagnifications;
					
					// Select the last selected magnification or the first one if nothing valid
					int index = this.FindMagnificationIndex(this._lastSelectedMagnificationName);
					form.SelectedIndex = index >= 0 ? index : 0;
					
					if (form.ShowDialog(this.MainForm) == DialogResult.OK)
					{
						MagnificationSetting mag = form.SelectedMagnification;

						this.SetupCalibrationModel(unit, mag, this._movieViewPlugIn.IsMovieActive);
						this._lastSelectedMagnificationName = mag.Name;
						this.SaveLastUsedMagnification();
					}
					else
					{
						// The method returns the negation of cancelled. Closing
						// the dialog without OK, or answering No to the warning, cancels the grab.
						cancelled = true;
					}
				}
			}
			else if (RALVONOMessageBox.Show(this.MainForm, this._resourceManager.GetString("NoMagnificationsAvailableWarning"), this._resourceManager.GetString("NoMagnificationsAvailableWarningCaption"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
			{
				cancelled = true;
			}
			else
			{
				// With no magnifications defined and the user choosing to continue, the image is
				// grabbed without calibration.
				this.ResetCalibration();
			}

			return !cancelled;
		}

		/// <summary>
		/// This method does all the book keeping for the manual calibration.
		/// This includes the setting of the library's manual calibration factor
		/// </summary>
		/// <param name="units">The user selected Units</param>
		/// <param name="mag">The selected magnification</param>
		/// <param name="isMovieActive">true if movie is active</param>
		private void SetupCalibrationModel(UnitStrings units, MagnificationSetting mag, bool isMovieActive)
		{
			IImageViewer viewer = this.theFramework.GUIManager.ImageViewer;
			
			viewer.SetMagnificationSettings(mag, isMovieActive);

			// A missing factor still sets the magnification, but no manual calibration factor is
			// applied.
			if (mag.MagnificationFactor != null)
			{
				viewer.ManualMagnification(mag.MagnificationFactor.Value, (int)units);
			}
		}

		/// <summary>
		/// Resets the calibration attributes
		/// </summary>
		private void ResetCalibration()
		{
			IImageViewer viewer = this.theFramework.GUIManager.ImageViewer;
			if (viewer == null)
			{
				return;
			}
			
			viewer.SetMagnificationSettings(null, false);
			// Marks the viewer as having no manual calibration.
			viewer.ManualMagnification(AlrinorConstants.NoManualCalibration, (int)UnitStrings.NoCalibration);
		}

		#endregion

		#region Shutdown settings save/restore

		/// <summary>
		/// Save the Shutdown preferences.
		/// </summary>
		private void SaveShutdownPreferences()
		{
			if (this.IsShutDownSupported())
			{
				IUserManager userManager = this.theFramework.UserManager;
				// Saved only for camera types that support the shutdown dialog, mirroring
				// LoadShutdownPreferences.
				userManager.SaveUserPreference("show_camera_settings_on_shutdown", this._showCameraSettingsOnShutdown, this.Name);
			}
		}

		/// <summary>
		/// Load the Shutdown preferences.
		/// </summary>
		private void LoadShutdownPreferences()
		{
			if (this.IsShutDownSupported())
			{
				IUserManager userManager = this.theFramework.UserManager;
				// The current value is the default, so unsupported or missing keys keep the
				// previous setting.
				this._showCameraSettingsOnShutdown = (bool)userManager.GetUserPreference("show_camera_settings_on_shutdown", this._showCameraSettingsOnShutdown, this.Name);
			}
		}
		#endregion

		#endregion
	}
}
