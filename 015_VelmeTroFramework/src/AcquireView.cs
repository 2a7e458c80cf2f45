/*
 * Builds and runs the camera acquisition tab of a workflow GUI. Initialise gets the camera and
 * calibration plugins from the plugin manager, hooks the camera's events and creates the exposure,
 * processing and setup controls. Outside educational mode it also creates the region, histogram
 * and calibration controls. Activate then creates the tab page and places each control's
 * collapsible panel on it in a fixed order. Every camera event ends in
 * RefreshCameraRelatedControls, which moves to the UI thread and re-reads the camera, while
 * Deactivate and Destroy undo Activate and Initialise.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.IO;
using System.Drawing.Imaging;
using System.Reflection;
using System.Diagnostics;
using System.Resources;

namespace VelmeTro.Framework
{
	/// <summary>
	/// Description of AcquireView.
	/// </summary>
	public class AcquireView : BaseView
	{
    #region Fields
    /// <summary>
    /// Used as the tab page title, as the page key in every AddCollapsiblePanel and
    /// RemoveCollapsiblePanel call, and compared with ActiveTabPageName to decide whether to change
    /// the action button's visibility.
    /// </summary>
    public static readonly string AcquirePageLabel = Resources.AcquireViewStrings.Camera;
    /// <summary>
    /// Created in Activate and set back to null in Deactivate; Deactivate relies on that null to
    /// know there is nothing to tear down.
    /// </summary>
    private VelmeTro.SubControls.RALVONOTabPageImaging theAcquireTabPage;
    /// <summary>
    /// One-shot flag set by active camera change, configuration load and reset; Setup passes it to
    /// the processing control and then clears it, so only the next Setup after such an event loads
    /// shading from the camera.
    /// </summary>
    private bool _loadShadingFromCamera;
    /// <summary>
    /// Overwritten by Activate; RemovePanel and Deactivate read it so panels and tab are removed
    /// from the same topic they were added to.
    /// </summary>
    private WorkflowTopic displayTabInTopic = WorkflowTopic.ACQUISITION;
    // An optional handler which overrides the standard image capture code.
    private System.EventHandler _actionEventHandler;
    
    /// <summary>
    /// Only created outside educational mode, so Destroy and Deactivate must check it for null.
    /// </summary>
    private CalibrationControl _calibrationControl = null;
    private CalibrationModel _calibrationModel;
    /// <summary>
    /// Created together with _calibrationModel only while null, so later Initialise calls reuse the
    /// same plugin instances.
    /// </summary>
    private CameraHWModel _camera;
    /// <summary>
    /// Comes from a factory; whether it implements IManualCalibrationRequired or is the educational
    /// variant decides manual calibration support and reset button wiring.
    /// </summary>
    private AdjustCameraSettings _exposureAdjustCtrl = null;
    /// <summary>
    /// Stays null in educational mode; StopEvents, RestartEvents and UpdateHistogramRangeFromCamera
    /// check for that.
    /// </summary>
    private ILiveHistogramCtrl _histoCtrl;
    private ImagePreferences _imagePrefs;
    private CameraProcessing _processingCtrl = null;
    /// <summary>
    /// Also null in educational mode, checked before each use.
    /// </summary>
    private ICameraRegions _roiCtrl;
    private ICameraSetupCtrl _setup;
    /// <summary>
    /// Only one callback is held; it runs after every tab activation and every camera refresh.
    /// </summary>
    private Action _restrictCalibrationCallback;
    /// <summary>
    /// Keeps the tab page's action button handler attached at most once, since enable and disable
    /// paths call subscribe and unsubscribe repeatedly.
    /// </summary>
    private bool _isAlrinorActionButtonClickSubscribed = false;

    /// <summary>
    /// Its TraceVerbose level gates the enter and leave traces written by the methods of this view.
    /// </summary>
    private readonly System.Diagnostics.TraceSwitch _traceSwitcher;
    
	///Localization resource manager.
  private System.Resources.ResourceManager _resourceManager;

    #endregion
   
    #region Constructors
    /// <summary>
    /// Standard constructor for AcquireView. This view is used to set up the GUI
    /// for the acquisition part of the workflow.
    /// </summary>
    public AcquireView()
    {
			_traceSwitcher = new System.Diagnostics.TraceSwitch( "AcquireView", "The Alrinor 'AcquireView' Tracer");
    
      // InitDataMember runs here because the resource manager it creates is needed later by
      // Initialise and by tab activation.
      VelmeTro.Framework.Diagnostics.IxleNor.Enter(this._traceSwitcher.TraceVerbose, "AcquireView.AcquireView()");   

      //---------------------------------- INIT ----------------------------------
      // Init private data members
      InitDataMember();

      VelmeTro.Framework.Diagnostics.IxleNor.Leave(this._traceSwitcher.TraceVerbose, "AcquireView.AcquireView()");
    }
    #endregion

    #region Properties and Events
    /// <summary>
    /// Returns/sets the value to enable/disable the 'Acquire' GUI tab.
    /// </summary>
    public bool AcquireTabEnabled
    {
      get
      {
        // Only valid between Activate and Deactivate, while the tab page exists.
        return theAcquireTabPage.Enabled;
      }
      set
      {
        theAcquireTabPage.Enabled = value;
      }
    }

    public bool ManualCalibrationEnabled
    {
      get
      {
        // Reports false when the exposure control has no manual calibration support, instead of
        // failing.
        bool result = false;
        IManualCalibrationRequired m = _exposureAdjustCtrl as IManualCalibrationRequired;
        if (m != null)
        {
          result = m.PerformManualCalibration;
        }
        return result;
      }
      set
      {
        IManualCalibrationRequired m = _exposureAdjustCtrl as IManualCalibrationRequired;
        // Setting false on an unsupported control is ignored; setting true throws
        // NotSupportedException.
        if (m != null)
        {
          m.PerformManualCalibration = value;
        }
        else
        {
          if (value)
          {
            throw new System.NotSupportedException("Manual calibration is only available when using the LAS educational UI");
          }
        }
      }
    }

    /// <summary>
    /// Does nothing when the exposure control has no manual calibration support.
    /// </summary>
    public void RestrictCalibration(bool value)
    {
      IManualCalibrationRequired m = _exposureAdjustCtrl as IManualCalibrationRequired;
      if (m != null)
      {
        m.RestrictCalibration(value);
      }
    }

    /// <summary>
    /// Event for the 'Controls Toolbar Created' event.
    /// </summary>
    /// <remarks>
    /// This event is only available in the educational UI, in which the adjust exposure
    /// control is a toolbar.
    /// </remarks>
    public event EventHandler CameraToolbarCreated
    {
      add
      {
        // Subscriptions go straight to the exposure control, so Initialise must have created it
        // first.
        _exposureAdjustCtrl.CameraToolbarCreated += value;
      }
      remove
      {
        _exposureAdjustCtrl.CameraToolbarCreated -= value;
      }
    }
    #endregion
    #region Methods

    #region IBaseApp Members
    /// <summary>
    /// Handle the destruction and freeing of resources
    /// </summary>
    public override void Destroy()
    {
      VelmeTro.Framework.Diagnostics.IxleNor.Enter(this._traceSwitcher.TraceVerbose, "AcquireView.Destroy()");   

      base.Destroy();

      // Detaches the reset handler attached in Initialise so the educational control stops calling
      // back into this view.
      if (_exposureAdjustCtrl is AdjustCameraSettingsEducational)
      {
        ((AdjustCameraSettingsEducational)_exposureAdjustCtrl).ResetButtonClicked -=
          new EventHandler(exposureAdjustCtrl_ResetButtonClicked);
      }


      if (_calibrationControl != null)
        _calibrationControl.Destroy();

      // Plugins obtained from the plugin manager are handed back to it rather than disposed here.
      IPluginManager pluginManager = theFramework.PluginManager;
      if (_camera != null)
        pluginManager.DestroyPlugin(_camera);
      if (_calibrationModel != null)
        pluginManager.DestroyPlugin(_calibrationModel);
      if (_imagePrefs != null)
        pluginManager.DestroyPlugin(_imagePrefs);

      VelmeTro.Framework.Diagnostics.IxleNor.Leave(this._traceSwitcher.TraceVerbose, "AcquireView.Destroy()");
    }

    /// <summary>
    /// Initialise all GUI controls and their listeners.
    /// Add the GUI Acquire tabpage to the GUI
    /// </summary>
    override public void Initialise()
    {
      VelmeTro.Framework.Diagnostics.IxleNor.Enter(this._traceSwitcher.TraceVerbose, "AcquireView.Initialise()");

      base.Initialise();

      // CameraController plugin
      IPluginManager pluginManager = theFramework.PluginManager;
      // Only the first call creates the camera and calibration plugins; both are created together.
      if (_camera == null)
      {
        _camera = (CameraHWModel)pluginManager.CreatePlugin("CameraHWModel", ownerApp);
        _calibrationModel = (CalibrationModel)pluginManager.CreatePlugin("CalibrationModel",
          ownerApp);
      }
      
      if (_camera != null)
      {
        // The five hooked events each end in disabling the controls or in
        // RefreshCameraRelatedControls, which keeps the panels in step with the attached camera.
        _camera.InitialiseImageSource();

        _camera.ActiveCameraChanging += new EventHandler(_camera_ActiveCameraChanging);
        _camera.ActiveCameraChanged += new EventHandler(theCameraController_ActiveCameraChanged);
        _camera.CameraConfigured += new EventHandler(theCameraController_CameraConfigured);
        _camera.ConfigurationLoaded += new EventHandler(theCameraController_ConfigurationLoaded);
        _camera.SettingsUIClosed += new EventHandler(theCameraController_SettingsUIClosed);
      }

      // Controls
      _exposureAdjustCtrl = CreateCameraControlsFactory.CreateAdjustCameraSettingsControl(
        _camera, theFramework);
      // Only the educational control has a reset button; its handler forces a refresh that reloads
      // shading.
      if (_exposureAdjustCtrl is AdjustCameraSettingsEducational)
      {
        ((AdjustCameraSettingsEducational)_exposureAdjustCtrl).ResetButtonClicked +=
          new EventHandler(exposureAdjustCtrl_ResetButtonClicked);
      }

      // The processing control gets its camera here, but its framework and page location only in
      // Activate.
      _processingCtrl = new CameraProcessing();
      _processingCtrl.SetCamera(_camera);

      _setup = CreateCameraControlsFactory.CreateCameraSetupControl(
        _camera, theFramework);

      // The as-cast yields null if the plugin has another type, which Destroy allows for.
      _imagePrefs = pluginManager.CreatePlugin("ImagePreferences",
        ownerApp) as ImagePreferences;

      // Initialize controls based on limited regions of interest and educational switch.
      if (!theFramework.IsRunningLASEducational)
      {
        // These three exist only outside educational mode, and Activate's non-educational branch
        // relies on them being set.
        _roiCtrl = new CameraRegions();
        
        _histoCtrl = new LiveHistogramCtrl();
                
        _calibrationControl = new CalibrationControl(theFramework, _calibrationModel, _camera,
          _resourceManager);
      }
    }

    public override void Deactivate()
    {
      // theCurrentView and theAcquireView is created (in SetMainWindowView),
      // but not yet loaded (in LoadCurrentView). As a result, the acquire tabpage
      // may not yet exist, and there is nothing to deactivate.
      if (theAcquireTabPage != null)
      {
        // The manual calibration preference is saved while the exposure control is still in place,
        // before its panels are removed.
        SaveUserInfo();
        //Remove camera specific commands
        RemovePanel(_exposureAdjustCtrl.AutomatedPanel);
        RemovePanel(_exposureAdjustCtrl.ExposurePanel);

        if (_histoCtrl != null)
          RemovePanel(_histoCtrl.LiveHistogramPanel);

        if (_processingCtrl != null)
          RemovePanel(_processingCtrl.ProcessingPanel);

        if (_roiCtrl != null)
          RemovePanel(_roiCtrl.RegionsPanel);

        if (_setup != null)
          RemovePanel(_setup.Panel);

        if (_calibrationControl != null)
        {
          RemovePanel(_calibrationControl.CalibrationPanel);
          RemovePanel(_calibrationControl.ScaleBarPanel);
        }


        // The click handler hangs on the tab page, so it is detached before the page is removed
        // and disposed.
        UnsubscribeFromAlrinorActionButtonClick();
        theFramework.GUIManager.RemoveTabPage(this.displayTabInTopic, this.theAcquireTabPage);
        // A fresh tab page is built by the next Activate, so this one is disposed and the field
        // cleared.
        this.theAcquireTabPage.Dispose();
        this.theAcquireTabPage = null;
      }
    }
    #endregion

    /// <summary>
    /// Remove the given panel.
    /// </summary>
    /// <param name="panel">The collapsible container to be removed</param>
    private void RemovePanel(VelmeTro.GUI.RALVONOControlPanel panel)
    {
      // A floating panel is hidden and loses TopMost before it is detached from the tab page.
      if (panel.FloatingState)
      {
        panel.Visible = false;
        panel.TopMost = false;
        panel.Hide();
      }
      theFramework.GUIManager.RemoveCollapsiblePanel(displayTabInTopic, 
          AcquirePageLabel, panel);
    }
    #region IBaseView Members
    /// <summary>
    /// Activate the necessary methods to display and control the GUI.
    /// </summary>
    override public void Activate()
    {
      // Without an explicit topic, the tab goes into the acquisition topic.
      Activate(WorkflowTopic.ACQUISITION);
    }

    public void Activate(WorkflowTopic displayInTopic)
    {
      // Stored so that later removal uses the same topic as this placement.
      displayTabInTopic = displayInTopic;

      // Both controls are told the page label and topic so they can place their own GUI items in
      // the same place.
      _exposureAdjustCtrl.SetTabpageAndWorkflowItemLocation(AcquirePageLabel, displayInTopic);
      _processingCtrl.SetFramework(theFramework, displayInTopic, AcquirePageLabel);
      // Add tabpage

      this.theAcquireTabPage = new VelmeTro.SubControls.RALVONOTabPageImaging( AcquirePageLabel );
      
      // Adding 'HelpRequested' event to RALVONO tabpage.
      this.theAcquireTabPage.RALVONOHelpRequested += new System.Windows.Forms.HelpEventHandler(this.theAcquireTabPage_RALVONOHelpRequested);

      // add base tab pages to workbench
      IGUIManager guiManager = theFramework.GUIManager;
      // The tab page is added before its panels, since the panels are addressed by the page label.
      // Outside educational mode the panel order is automated 0, exposure 1, histogram 2, setup 3,
      // calibration 4, scale bar 5, processing 6, regions 7; in educational mode it is 0, 1, 3 and
      // processing at 4.
      guiManager.AddTabPage(displayInTopic, this.theAcquireTabPage);

      // add the panels
      guiManager.AddCollapsiblePanel(displayInTopic, AcquirePageLabel,
          this._exposureAdjustCtrl.AutomatedPanel, 0);
      guiManager.AddCollapsiblePanel(displayInTopic, AcquirePageLabel,
         this._exposureAdjustCtrl.ExposurePanel, 1);

      guiManager.AddCollapsiblePanel(displayInTopic, AcquirePageLabel,
         this._setup.Panel, 3);
      
      if (theFramework.IsRunningLASEducational)
      {
        // In educational mode the processing panel is shown expanded.
        _processingCtrl.ProcessingPanel.PanelState = VelmeTro.GUI.ControlPanelState.VisibleExpanded;
          guiManager.AddCollapsiblePanel(displayInTopic, AcquirePageLabel,
              this._processingCtrl.ProcessingPanel, 4);
      }
      else //Only exist if not running educational
      {
          //Histogram
          _roiCtrl.Setup(theFramework, _camera, displayInTopic);
          _histoCtrl.Setup(theFramework, _camera);
          theFramework.GUIManager.AddCollapsiblePanel(displayInTopic, AcquirePageLabel,
            this._histoCtrl.LiveHistogramPanel, 2);
          //Calibration
          _calibrationControl.Activate();
          theFramework.GUIManager.AddCollapsiblePanel(displayInTopic, AcquirePageLabel,
            this._calibrationControl.CalibrationPanel, 4);
          theFramework.GUIManager.AddCollapsiblePanel(displayInTopic, AcquirePageLabel,
           this._calibrationControl.ScaleBarPanel, 5);

          guiManager.AddCollapsiblePanel(displayInTopic, AcquirePageLabel,
               this._processingCtrl.ProcessingPanel, 6);

          guiManager.AddCollapsiblePanel(displayInTopic, AcquirePageLabel,
              this._roiCtrl.RegionsPanel, 7);
      }

      // Subscribe to events
      this.SubscribeToAlrinorActionButtonClick() ;

      // The saved manual calibration setting is restored first, then Setup sets the action button
      // and refreshes the controls from the current camera.
      LoadSavedInfo();
      this.Setup();

      // Each later activation of the tab repeats Setup through this handler.
      theAcquireTabPage.Activated += new System.EventHandler(theAcquireTabPage_Activated);
    }
    
    private void theAcquireTabPage_Activated(object sender, System.EventArgs e)
    {
      // Every time the tab is shown, the image viewer is shown, the controls are refreshed, the
      // action button gets its localized text and the viewer is set to optimal size.
      IGUIManager guiManager = theFramework.GUIManager;
      guiManager.ShowImageViewer();
      Setup();
      guiManager.AlrinorActionButtonName = _resourceManager.GetString("actionButtonText");
      guiManager.ImageViewer.State = ImageViewerState.OptimalSize;
      InvokeRestrictCalibrationCallback();
    }

    private void InvokeRestrictCalibrationCallback()
    {
      // No callback set means nothing runs.
      if (_restrictCalibrationCallback != null)
      {
        _restrictCalibrationCallback();
      }
    }

    /// <summary>
    /// Subscribe the acquire tabpage to the alrinor action button event
    /// </summary>
    private void SubscribeToAlrinorActionButtonClick()
    {
      // The flag prevents a second attachment, which would make one click run the capture twice.
      if (!_isAlrinorActionButtonClickSubscribed)
      {
        this.theAcquireTabPage.AlrinorActionButtonClicked += new System.EventHandler(this.theAcquireTabPage_AlrinorActionButtonClicked) ;
        _isAlrinorActionButtonClickSubscribed = true;
      }
    }

    /// <summary>
    /// Unsubscribe the acquire tabpage from the alrinor action button event
    /// </summary>
    private void UnsubscribeFromAlrinorActionButtonClick()
    {
      // Does nothing when not subscribed, so it is safe to call from both disable and Deactivate
      // paths.
      if (_isAlrinorActionButtonClickSubscribed)
      {
        this.theAcquireTabPage.AlrinorActionButtonClicked -= new System.EventHandler(this.theAcquireTabPage_AlrinorActionButtonClicked) ;
        _isAlrinorActionButtonClickSubscribed = false;
      }
    }

    private void theAcquireTabPage_AlrinorActionButtonClicked(object sender, System.EventArgs e)
    {
      // Histogram and region updates are paused while the capture or the replacing handler runs,
      // and resumed afterwards; an exception from either skips RestartEvents and propagates.
      StopEvents();
      // A handler set through SubscribeToAlrinorActionButton replaces the standard capture
      // entirely. Only one handler is held, so a second subscription overwrites the first.
      if (_actionEventHandler == null)
      {
        theFramework.GUIManager.ImageViewer.CaptureImage();
      }
      else
      {
        _actionEventHandler(sender, e);
      }
      RestartEvents();
    }

    /// <summary>
    /// Gets the control of this MVC GUIView component.
    /// </summary>
    /// <returns>Returns a control element (e.g. Panel).</returns>
    public override Control GetControl()
    {
      VelmeTro.Framework.Diagnostics.IxleNor.Enter(this._traceSwitcher.TraceVerbose, "AcquireView.GetControl()");
			
      VelmeTro.Framework.Diagnostics.IxleNor.Leave(this._traceSwitcher.TraceVerbose, "AcquireView.GetControl() return:");
      // The view supplies no single control; its UI is the tab page and panels added in Activate.
      return null;
    }
    /// <summary>
    /// Refreshes values read off the camera.
    /// </summary>
    /// <remarks>
    /// Should be used after a camera configuration is changed.
    /// </remarks>
    public void RefreshCameraRelatedControls()
    {
      System.Windows.Forms.Form mainForm = theFramework.GUIManager.GetMainForm();
      // Camera events can arrive on other threads, so the method re-runs itself synchronously on
      // the main form's thread and returns.
      if (mainForm.InvokeRequired)
      {
        mainForm.Invoke(
          new System.Windows.Forms.MethodInvoker(RefreshCameraRelatedControls));
        return;
      }
      try
      {
        // Do not access CameraHWModel when there is no camera.
        if (_camera != null)
        {
          // With a camera the controls are enabled and refreshed through Setup; without one they
          // are reset to camera defaults and disabled. The no-camera path does not go through
          // Setup, so a pending shading flag stays set until the next Setup.
          if (_camera.HasCamera)
          {
            EnableAllCameraControls();
            Setup();
            VelmeTro.Framework.Diagnostics.IxleNor.Trace(this._traceSwitcher.TraceVerbose, "Camera has been Setup in RefreshCameraRelatedControls");
          }
          else
          {

            // If for some reason the camera is not ready, may be dead or whatever,
            // don't freeze up the GUI. Just reset all the GUI parameters to default.
            _exposureAdjustCtrl.RefreshFromCamera();
            _processingCtrl.RefreshFromCamera();
            if (_roiCtrl != null)
              _roiCtrl.SetupFromCamera();

            DisableAllCameraControls();
          }
        }
        // Runs even when no camera plugin exists.
        InvokeRestrictCalibrationCallback();
      }
      catch (System.Exception e)
      {
        // Errors are traced and swallowed so a failing refresh does not reach the event source.
        VelmeTro.Framework.Diagnostics.IxleNor.Trace(true, "Error refreshing camera controls.  MEssage: {0}", e.Message);
      }
    }


    #region Load/Save user info
    private void SaveUserInfo()
    {
      // Only saved for controls with manual calibration support, keyed by
      // "manual_calibration_enabled" and the view's Name.
      IManualCalibrationRequired m = _exposureAdjustCtrl as IManualCalibrationRequired;
      if (m != null)
      {
        theFramework.UserManager.SaveUserPreference("manual_calibration_enabled",
        this.ManualCalibrationEnabled, Name);
      }
    }
    public void LoadSavedInfo()
    {
      try
      {
        IManualCalibrationRequired m = _exposureAdjustCtrl as IManualCalibrationRequired;
        if (m != null)
        {
          // The current value is passed as the default; any failure, such as a failing cast, is
          // traced and the current value is kept.
          this.ManualCalibrationEnabled = (Boolean)theFramework.UserManager.GetUserPreference("manual_calibration_enabled",
            ManualCalibrationEnabled, Name);
        }
      }
      catch (System.Exception e)
      {
        VelmeTro.Framework.Diagnostics.IxleNor.Trace(true, "Error loading saved info.  Message: {0}", e.Message);
      }
    }
    #endregion

		/// <summary>
		/// Subscribe an event handler to the Alrinor action button event
		/// </summary>
		/// <param name="handler"></param>
		/// <remarks>
		/// If this event is subscribed to, the image capture event will not fire.
		/// </remarks>
		public void SubscribeToAlrinorActionButton(System.EventHandler handler)
		{
			// Holds one handler only: a new one replaces the old, and while any is set the button
			// no longer captures an image.
			_actionEventHandler = handler;
		}

		public void UnsubscribeToAlrinorActionButton()
		{
			// Restores the standard image capture on the action button.
			_actionEventHandler = null;
		}

		public void SetCameraControlPanelEnabled( bool enabled )
		{
			_setup.SetPanelEnabled( enabled );
		}

		/// <summary>
		/// Counterpart of StopEvents; either control may be null in educational mode.
		/// </summary>
		public void RestartEvents()
		{
			if (_histoCtrl != null)
				_histoCtrl.Start();

			if (_roiCtrl != null)
				_roiCtrl.Start();
		}

		/// <summary>
		/// Pauses live histogram and region updates, used around the action button's capture.
		/// </summary>
		public void StopEvents()
		{
			if (_histoCtrl != null)
				_histoCtrl.Pause();

			if (_roiCtrl != null)
				_roiCtrl.Pause();
		}

		public void UpdateHistogramRangeFromCamera()
		{
			// Does nothing in educational mode, where no histogram exists.
			if (_histoCtrl != null)
				_histoCtrl.SetupFromCamera();
		}

    #region Camera toolbar stuff
    public void AddCameraToolbarButton(VelmeTro.SubControls.ToolBarBtn toolBarBtn)
    {
      // The exposure control owns the camera toolbar, so buttons are added there.
      _exposureAdjustCtrl.AddToolbarButton(toolBarBtn);
    }
    #endregion

    #region GetIcon
    /// <summary>
    /// Returns the graphical representation of the view.
    /// </summary>
    /// <returns></returns>
    public override Icon GetIcon()
    {
      VelmeTro.Framework.Diagnostics.IxleNor.Enter(this._traceSwitcher.TraceVerbose, "AcquireView.GetIcon()");

      Icon icon = null;
      try
      {
        // Loads the icon from an embedded resource; a missing resource gives a null stream and
        // leaves icon null.
        System.IO.Stream mystream = this.GetType().Assembly.GetManifestResourceStream("VelmeTro.Framework.AcquireView.ico");
        if (mystream != null)
          icon = new Icon(mystream);
      }
      catch (Exception e)
      {
        VelmeTro.Framework.Diagnostics.IxleNor.Trace(true, 
          "Exception Message: {0}; Source: {1}; StackTrace: {2}", e.Message, e.Source, e.StackTrace);
      }

      // Traces the failure whenever no icon was loaded, whether or not an exception occurred.
      VelmeTro.Framework.Diagnostics.IxleNor.Trace(null == icon, "AcquireView.GetIcon() Error Icon load failed!");
      VelmeTro.Framework.Diagnostics.IxleNor.Leave(this._traceSwitcher.TraceVerbose, "AcquireView.GetIcon() return: {0}", icon);

      return icon;
    }

    /// <summary>
    /// Returns a string representing name of the Icon to be used by the GUIViewMenu.
    /// </summary>
    /// <returns></returns>
    public override string GetIconName()
    {
      VelmeTro.Framework.Diagnostics.IxleNor.Enter(this._traceSwitcher.TraceVerbose, "AcquireView.GetIconName()");

      string strName = "AcquireView";

      VelmeTro.Framework.Diagnostics.IxleNor.Leave(this._traceSwitcher.TraceVerbose, "AcquireView.GetIconName() return: {0}", strName);
      return strName;
    }
    #endregion
   
    #region InitDataMember
    protected void InitDataMember()
    {
      // Sets up the localized string lookup used for the action button text and the calibration
      // control, and sets the name kept by the base class.
      VelmeTro.Framework.Diagnostics.IxleNor.Enter(this._traceSwitcher.TraceVerbose, "AcquireView.InitDataMember()");

      // Init resource manager for localized strings.
			_resourceManager = new System.Resources.ResourceManager("VelmeTro.Framework.Resources.AcquireViewStrings",
				System.Reflection.Assembly.GetExecutingAssembly());

      // Init data members

      // set Name property from base class
      this.csName = "AcquireView";

      VelmeTro.Framework.Diagnostics.IxleNor.Leave(this._traceSwitcher.TraceVerbose, "AcquireView.InitDataMember()");
		}
    #endregion
  
    /// <summary>
    /// Enables or disables the action button by camera presence, refreshes the controls, then
    /// consumes the shading flag. For example, after ConfigurationLoaded the next Setup passes true
    /// and clears the flag, so the Setup on the next tab activation passes false.
    /// </summary>
    private void Setup() 
    {
      // Setup the camera
      if ((_camera != null) && (_camera.HasCamera))
      {
        EnableAllCameraControls();
      }
      else
      {
        DisableAllCameraControls();
      }
      
      _exposureAdjustCtrl.RefreshFromCamera();
      _processingCtrl.RefreshFromCamera(_loadShadingFromCamera);

      if (_roiCtrl != null)
        _roiCtrl.SetupFromCamera();

      _loadShadingFromCamera = false;
    }

    private void DisableAllCameraControls()
    {
      // Disables only when there is no camera plugin or it reports no camera.
      DisableAllCameraControls(_camera == null || !(_camera.HasCamera));
    }

    private void DisableAllCameraControls(bool disable)
    {
      // Passing false does nothing; passing true detaches the click handler and hides the button
      // only if this tab is the active page.
      if (disable)
      {
        UnsubscribeFromAlrinorActionButtonClick();
        var guiManager = theFramework.GUIManager;
        if (guiManager.ActiveTabPageName == AcquirePageLabel)
        {
          guiManager.AlrinorActionButtonVisible = false;
        }
      }
    }
    private void EnableAllCameraControls()
    {
      // Does nothing without a camera plugin.
      if (_camera != null)
      {
        SubscribeToAlrinorActionButtonClick();
        var guiManager = theFramework.GUIManager;
        if (guiManager.ActiveTabPageName == AcquirePageLabel)
        {
          guiManager.AlrinorActionButtonVisible = true;
        }
      }
    }

    #region CameraController event handlers
    private void _camera_ActiveCameraChanging(object sender, EventArgs e)
    {
      // Before the active camera switches, all panels are disabled on the UI thread; the later
      // ActiveCameraChanged refresh enables them again through Setup.
      System.Windows.Forms.Form mainForm = theFramework.GUIManager.GetMainForm();
      if (mainForm.InvokeRequired)
      {
        mainForm.Invoke(
          new System.Windows.Forms.MethodInvoker(() => { SetAllCameraControlsEnableState(false); }));
        return;
      }

      SetAllCameraControlsEnableState(false);
    }

    private void SetAllCameraControlsEnableState(bool enable)
    {
      // Passing true here always detaches the action button, whatever the camera state.
      DisableAllCameraControls(true);
      SetCameraControlPanelEnabled(enable);
      _exposureAdjustCtrl.SetPanelEnableState(enable);
      _processingCtrl.SetPanelEnableState(enable);
      if (_roiCtrl != null)
       _roiCtrl.SetPanelEnableState(enable);
    }

    private void theCameraController_ActiveCameraChanged(object sender, System.EventArgs e)
    {
      // A new camera needs its shading loaded on the next Setup.
      _loadShadingFromCamera = true;
      this.RefreshCameraRelatedControls();
    }
    private void theCameraController_CameraConfigured(object sender, System.EventArgs e)
    {
      // Unlike a camera change or configuration load, this refresh does not reload shading.
      this.RefreshCameraRelatedControls();
    }
    private void theCameraController_ConfigurationLoaded(object sender, System.EventArgs e)
    {
      _loadShadingFromCamera = true;
      RefreshCameraRelatedControls();
    }
    private void theCameraController_SettingsUIClosed(object sender, System.EventArgs e)
    {
      // The wait cursor covers the refresh; live view is restarted afterwards.
      System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
      this.RefreshCameraRelatedControls();
      _camera.StartLive();
      System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
    }
    #endregion

    private void exposureAdjustCtrl_ResetButtonClicked(object sender, EventArgs e)
    {
      System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
      // A reset forces shading to reload from the camera on the next Setup.
      _loadShadingFromCamera = true;
      RefreshCameraRelatedControls();
      System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
    }

    public void SetRestrictCalibrationCallback(Action callback)
    {
      // Replaces any earlier callback; passing null turns the callback off.
      _restrictCalibrationCallback = callback;
    }

    private void theAcquireTabPage_RALVONOHelpRequested(object sender, HelpEventArgs hlpevent)
    {
      VelmeTro.Framework.RoboHelpWrp.ShowHelp(this.theFramework.GUIManager.GetMainForm(), 31);

      // Marked handled so the help request is not passed on after the topic is shown.
      hlpevent.Handled = true;
    }
    #endregion
    #endregion
  }
}
