/*
 * Binds a camera model to a user control with two panels: one panel of sliders for exposure or
 * brightness, saturation, gamma and gain, and one panel holding a toolbar of camera actions.
 * SetCameraHWModel stores the camera and runs SetupFromCamera, which calls SetPanelEnableState.
 * That method tears down and rebuilds the toolbar, points the trackers at the camera's trackers,
 * then calls SetupSaturation, which ends in ArrangeControls to stack the sliders and size the
 * panel. Camera events and the framework's application start and stop events later rebind sliders
 * or start and stop the four trackers, with _isTracking as the shared guard. SetFramework and
 * SetTabpageAndWorkflowItemLocation supply the framework, topic and tab name that ArrangeControls
 * needs to request a tab-page relayout.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Resources;
using System.Reflection;
using System.Data;

using VelmeTro.GUI;
using VelmeTro.ExceptionManagement;
using VelmeTro.SubControls;

namespace VelmeTro.Framework
{
	/// <summary>
	/// Summary description for AdjustCameraSettings.
	/// </summary>
	public class AdjustCameraSettings : System.Windows.Forms.UserControl
	{
		#region Member Variables
		private readonly System.ComponentModel.Container components = null;

		protected VelmeTro.GUI.RALVONOControlPanel exposurePanel;
	    protected VelmeTro.GUI.CameraExposureTracker exposure;
		protected VelmeTro.GUI.CameraGainTracker gain;
		protected VelmeTro.GUI.CameraGammaTracker gamma;
		protected VelmeTro.GUI.RALVONOControlPanel automatedControlsPanel;
		protected VelmeTro.GUI.CameraSaturationTracker saturation;
		protected System.Resources.ResourceManager resourceManager;

		/// <summary>
		/// Assigned only by SetCameraHWModel and may be null; HasSafeCamera is false when it is
		/// null or reports no camera.
		/// </summary>
		protected CameraHWModel Camera;
		/// <summary>
		/// Makes StartTracking and StopTracking idempotent, so camera rewiring and application
		/// start or stop events never start or stop the trackers twice in a row.
		/// </summary>
		private bool _isTracking = false;
	    /// <summary>
	    /// Removed from CameraName by GetCameraName with a case-sensitive Replace; e.g. "Alrinor
	    /// Camera X5" becomes "X5" after trimming.
	    /// </summary>
	    private string[] _invalidCameraNameSegments = new string[] { "Alrinor", "Camera", "Microscope" };

		protected IFrameworkServices	framework;

		/// <summary>
		/// Passed with topic to RefreshTabPageLayout in ArrangeControls; both stay null until
		/// SetTabpageAndWorkflowItemLocation is called.
		/// </summary>
		protected string tabPage;
		protected WorkflowTopic topic;

		/// <summary>
		/// These toolbar fields are rebuilt by every CreateToolBar and nulled by DestroyToolBar;
		/// autoExpBtn and whiteBalanceBtn stay null when the camera lacks the matching capability.
		/// </summary>
		protected VelmeTro.SubControls.ToolBarBtn 	autoExpBtn;
	    protected VelmeTro.SubControls.ToolBarBtn whiteBalanceBtn;
	    protected VelmeTro.SubControls.ToolBarBtn twainUIBtn;
		protected VelmeTro.GUI.RALVONOToolBar	adjustCameraToolbar;
		private VelmeTro.GUI.RALVONOContextMenu contextMenu;
		private VelmeTro.SubControls.MenuCommand resetWhiteBalance;

		/// <summary>
		/// Pixel gap used both between stacked trackers and around the toolbar.
		/// </summary>
		protected const int PADDING = 5;
		#endregion

		#region Events
		/// <summary>
		/// Raised at the end of every CreateToolBar that gets past the ShowToolbar check, after the
		/// toolbar is in the panel and centred, so handlers can add buttons with AddToolbarButton.
		/// </summary>
		public event System.EventHandler CameraToolbarCreated;
		#endregion

		#region Constructor and Disposer
		public AdjustCameraSettings()
		{
			InitializeComponent();

			// Loaded after InitializeComponent so the localized panel captions replace the
			// designer's fixed English texts.
			resourceManager = new ResourceManager("VelmeTro.Framework.Resources.AcquireViewStrings", System.Reflection.Assembly.GetExecutingAssembly());
			exposurePanel.Text = resourceManager.GetString("exposureAdjust");
			automatedControlsPanel.Text = resourceManager.GetString("imageControls");

		}

		#region Properties

        public RALVONOControlPanel ExposurePanel
        {
            get { return exposurePanel; }
        }

        public RALVONOControlPanel AutomatedPanel
        {
            get { return this.automatedControlsPanel; }
        }


		/// <summary>
		/// Read only while saturation is set up and laid out; a change takes effect on the next
		/// SetupFromCamera or RefreshFromCamera.
		/// </summary>
		private bool m_showSaturation = true;
        [DefaultValue(true)]
		public bool ShowSaturation
		{
			get { return m_showSaturation; }
			set { m_showSaturation = value; }
		}

        /// <summary>
        /// Checked only when the toolbar is built; when false, CreateToolBar leaves
        /// adjustCameraToolbar null and AddToolbarButton does nothing.
        /// </summary>
        private bool m_showToolbar = true;
        [DefaultValue(true)]
		public bool ShowToolbar
		{
			get { return m_showToolbar; }
			set { m_showToolbar = value; }
		}

		#endregion

		/// <summary>
		/// Sets the Camera property of this control.
		/// </summary>
		/// <param name="value"></param>
		public void SetCameraHWModel(CameraHWModel value)
		{
			// The outgoing camera must be unwired before the field is overwritten, since its
			// handlers can only be removed through the old reference; unwiring also stops
			// tracking.
			if (this.Camera != value)
			{
				UnwireCameraEvents();
			}
			this.Camera = value;

			// Trackers are retargeted to the new camera before WireCameraEvents restarts tracking
			// on them.
			SetupFromCamera();
            
            WireCameraEvents();
		}

		/// <summary>
		/// Provides a reference to the Application Framework
		/// so that the AdjustCameraSettings control can communicate
		/// with the Application Framework
		/// </summary>
		/// <param name="theFramework">
		/// A reference to the IFrameworkServices provided by the
		/// Application Framework
		/// </param>
		public void SetFramework(IFrameworkServices theFramework)
		{
			// theFramework must be non-null; its application start and stop events then start and
			// stop tracker updates.
			framework = theFramework;
			framework.GUIManager.ApplicationStarted += new EventHandler(GUIManager_ApplicationStarted);
			framework.GUIManager.ApplicationStopped += new EventHandler(GUIManager_ApplicationStopped);
		}
		#region Workflow
		/// <summary>
		/// Set the Tab page and Workflow object so the parent tab page
		/// for this usercontrol can be refreshed when the floating state
		/// of the AutomatedPanel changes
		/// </summary>
		/// <param name="tabPageName"></param>
		/// <param name="workflow"></param>
		public void SetTabpageAndWorkflowItemLocation(string tabPageName, WorkflowTopic workflow)
		{
			tabPage = tabPageName;
			topic = workflow;
		}
		#endregion
		public void RefreshFromCamera()
		{
			SetupFromCamera();
		}
        /// <summary>
        /// Sets the tools box title to the camera name and camera serial number.
        /// </summary>
        protected void  SetToolboxTitle()
        {
            // Without a camera the panel keeps its localized caption; otherwise a name "X5" and
            // serial "1234" give "X5 - 1234".
            if (this.Camera != null)
            {
                string name = GetCameraName();
                automatedControlsPanel.Text = String.Format("{0} - {1}", name, this.Camera.CameraSerialNumber);
            }
        }

        /// <summary>
        /// Get the camera name with the invalid segments removed.
        /// </summary>
        /// <returns></returns>
        private string GetCameraName()
        {
            // Callers must ensure Camera is non-null; only SetToolboxTitle calls this, after
            // checking.
            string cameraName = this.Camera.CameraName;
            foreach (string invalidName in _invalidCameraNameSegments)
            {
                cameraName = cameraName.Replace(invalidName, string.Empty);
            }
            return cameraName.Trim();
        }

		/// <summary>
		/// Sets the enable state of the panels to the appropriate states
		/// </summary>
		/// <param name="enabled">
		/// A value where true indicates the panels will be enabled, and false
		/// will indicate them being disabled
		/// </param>
		/// <remarks>
		/// The ControlPanels maintain separate enable values.  Calls to 
		/// "SetPanelEnableState" will cause the values of the panels to change
		/// regardless of their current values
		/// </remarks>
		public virtual void SetPanelEnableState(bool enabled)
		{
			// Trash the toolbar
			DestroyToolBar();

            // The toolbar is destroyed first and recreated below so its buttons always reflect the
            // current camera's capabilities.
            automatedControlsPanel.Refresh();
            

			// Enable or disable the exposure adjustment controls
            this.exposure.Enabled				= enabled;
            this.saturation.Enabled  		    = enabled;
            // Gamma ignores the argument: it is disabled with no camera or while auto gamma is on.
            this.gamma.Enabled  			    = EnableGammaTracker;
            this.gain.Enabled        			= enabled;

			// Need to set these targets to match the camera settings model.
			if (enabled)
			{
				// Targets are bound only when enabled because Camera may be null otherwise; when
				// disabled the trackers keep their previous targets.
				this.gain.Target = this.Camera.GainTracker;
                this.gamma.Target = this.Camera.GammaTracker;
				// This also sets gain.Enabled to the inverse of auto brightness, overriding the
				// value assigned above.
				SetupExposureOrBrightness(this.Camera.AutoBrightnessEnabled);
             
                SetToolboxTitle();

			}

			CreateToolBar(false);

			if (autoExpBtn != null )
			{
				if (enabled)
				{
					// The new toggle button starts unchecked, so it is synced to the camera's auto
					// brightness mode.
					autoExpBtn.CheckState = this.Camera.AutoBrightnessEnabled;
				}
			}

			// Depends on the pixel format of the camera.
			SetupSaturation();
		}

		/// <summary>
		/// Switches the exposure slider between the camera's brightness tracker (auto mode) and its
		/// exposure tracker (manual mode), swapping caption and scale formatter, and only when the
		/// target actually changes; gain is disabled in auto mode.
		/// </summary>
		protected virtual void SetupExposureOrBrightness(bool autoBrightnessEnabled)
		{
			if (autoBrightnessEnabled)
			{
				if (this.exposure.Target != this.Camera.BrightnessTracker)
				{
					this.exposure.Text = resourceManager.GetString("brightness");
					this.exposure.Formatter = new BrightnessScaleConverter();
					bool visible = exposure.Visible;
					// The slider is hidden while it is retargeted, then its earlier visibility is
					// restored.
					exposure.Visible = false;
					this.exposure.Target = this.Camera.BrightnessTracker;
					exposure.Visible = visible;
				}
			}
			else
			{
				// Gain is reread from its target before being re-enabled at the end of this
				// method.
				this.gain.SyncToTarget();
				if (this.exposure.Target != this.Camera.ExposureTracker)
				{
					this.exposure.Text = resourceManager.GetString("exposure");
					this.exposure.Formatter = new ExposureScaleConvertor();
					bool visible = exposure.Visible;
					exposure.Visible = false;
					this.exposure.Target = this.Camera.ExposureTracker;
					exposure.Visible = visible;
				}
			}
			gain.Enabled = !autoBrightnessEnabled;
		}

		

		/// <summary>
		/// Trash all resources.
		/// </summary>
		/// <param name="disposing">
		/// Set to true to tell the garbage collector to also destroy
		/// all contained objects for which we maintain reference or are
		/// deriving from in this control
		/// </param>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Layout

		/// <summary>
		/// Stacks the trackers below exposure with PADDING gaps, e.g. exposure at Top 27 with
		/// height 40 gives saturation 72, gamma 117, gain 162 and ExtendedHeight 212; without
		/// saturation gamma is at 72 and ExtendedHeight is 167.
		/// </summary>
		protected virtual void ArrangeControls()
		{
			if (ShowSaturation && SafeIsSaturationSupported)
			{
				this.saturation.Top = exposure.Bottom + PADDING;
				this.gamma.Top = this.saturation.Bottom + PADDING;
				this.gain.Top = this.gamma.Bottom + PADDING;
			}
			else
			{
                this.gamma.Top = exposure.Bottom + PADDING;
                this.gain.Top = this.gamma.Bottom + PADDING;
			}
			exposurePanel.ExtendedHeight = (this.gain.Bottom + PADDING) + PADDING;

			// Height is applied only in the Normal state; other states keep ExtendedHeight for
			// later, and the tab page is relaid out only when a framework is set and the panel is
			// docked.
			if ( exposurePanel.PanelState == ControlPanelState.Normal )
			{
				exposurePanel.Height = exposurePanel.ExtendedHeight;

				if(framework != null && exposurePanel.FloatingState == false)
				{
					framework.GUIManager.RefreshTabPageLayout(topic, tabPage);
				}
			}
		}

		protected virtual void SetupFromCamera()
		{
			SetPanelEnableState(HasSafeCamera);
		}

		/// <summary>
		/// Builds a new toolbar on every call, so callers destroy the previous one first as
		/// SetPanelEnableState does; Columns starts at 0 and grows by one per button in a single
		/// row.
		/// </summary>
		protected virtual void CreateToolBar(bool hidden)
		{
			if (!ShowToolbar)
				return;

			adjustCameraToolbar = new VelmeTro.GUI.RALVONOToolBar();
			// Provisional position; CentreToolbar sets the final location after the buttons are
			// added.
			adjustCameraToolbar.Top = this.automatedControlsPanel.Bottom - adjustCameraToolbar.Height - PADDING;
			adjustCameraToolbar.Left = PADDING;
			adjustCameraToolbar.Buttons.Clear();
			adjustCameraToolbar.Rows = 1;
			adjustCameraToolbar.Columns = 0;

			if (hidden)
				adjustCameraToolbar.Visible = false;

			Assembly assembly = System.Reflection.Assembly.GetExecutingAssembly();
			ToolTip toolTip = new ToolTip();
			// With no camera an empty toolbar is still added to the panel and the event still
			// raised; with a camera the settings button is always added.
			if ( this.Camera != null)
			{
				Stream imageStream = null;
				Image resourceImage = null;

				if (this.Camera.IsAutoBrightnessSupported)
				{
					autoExpBtn = new ToolBarBtn();
					if (autoExpBtn != null)
					{
						autoExpBtn.Style = ToolBarBtnStyle.ToggleButton;
						autoExpBtn.Click += new EventHandler(autoExpBtn_Click);
						// The image is read from an embedded resource; GetManifestResourceStream
						// returns null if the name is not found.
						imageStream = assembly.GetManifestResourceStream("VelmeTro.Framework.Resources.Auto expose V1.png");
						resourceImage = Image.FromStream(imageStream, true);
						autoExpBtn.Image = resourceImage;
						toolTip.SetToolTip(autoExpBtn, resourceManager.GetString("AutoExp"));
						adjustCameraToolbar.Buttons.Add(autoExpBtn);
						adjustCameraToolbar.Columns++;
					}
				}

				if (this.Camera.ISAutoWhiteBalanceSupported)
				{
					whiteBalanceBtn = new ToolBarBtn();
					if (whiteBalanceBtn != null)
					{
						// The reset command sits in a context menu shown when the white balance
						// button is right-clicked.
						resetWhiteBalance = new MenuCommand(resourceManager.GetString("resetWhiteBalance"));
						resetWhiteBalance.Click += new EventHandler(resetWhiteBalance_Click);
						contextMenu = new RALVONOContextMenu();
						contextMenu.MenuCommands.Add(resetWhiteBalance);

						whiteBalanceBtn.Style = ToolBarBtnStyle.ToggleButton;
						whiteBalanceBtn.Click += new EventHandler(whiteBalanceBtn_Click);
						whiteBalanceBtn.MouseUp += new MouseEventHandler(this.whiteBalanceBtn_MouseUp);
						imageStream = assembly.GetManifestResourceStream("VelmeTro.Framework.Resources.023_White Balance.png");
						resourceImage = Image.FromStream(imageStream, true);
						whiteBalanceBtn.Image = resourceImage;
						toolTip.SetToolTip(whiteBalanceBtn, resourceManager.GetString("AutoWhite"));
						adjustCameraToolbar.Buttons.Add(whiteBalanceBtn);
						adjustCameraToolbar.Columns++;
					}
				}

				twainUIBtn = new ToolBarBtn();
				if (twainUIBtn != null)
				{
					twainUIBtn.Style = ToolBarBtnStyle.ToggleButton;
					twainUIBtn.Click += new EventHandler(twainUIBtn_Click);
					imageStream = assembly.GetManifestResourceStream("VelmeTro.Framework.Resources.Twain.png");
					resourceImage = Image.FromStream(imageStream, true);
					twainUIBtn.Image = resourceImage;
					toolTip.SetToolTip(twainUIBtn, resourceManager.GetString("ShowSettingsUI"));
					adjustCameraToolbar.Buttons.Add(twainUIBtn);
					adjustCameraToolbar.Columns++;
				}
			}
			automatedControlsPanel.Controls.Add(adjustCameraToolbar);

			CentreToolbar();

			OnCameraToolbarCreated();
		}

		/// <summary>
		/// No-op when no toolbar exists; otherwise removes each button's handlers, clears the
		/// buttons, nulls the fields, and removes and disposes the toolbar so the next
		/// CreateToolBar starts clean.
		/// </summary>
		protected virtual void DestroyToolBar()
		{
			if (adjustCameraToolbar == null)
				return;

			if (autoExpBtn != null)
			{
				autoExpBtn.Click -= new EventHandler(autoExpBtn_Click);
			}
			if (whiteBalanceBtn != null)
			{
				whiteBalanceBtn.Click -= new EventHandler(whiteBalanceBtn_Click);
				whiteBalanceBtn.MouseUp -= new MouseEventHandler(this.whiteBalanceBtn_MouseUp);
				// resetWhiteBalance and contextMenu are created together with whiteBalanceBtn, so
				// they are non-null here.
				resetWhiteBalance.Click -= new EventHandler(resetWhiteBalance_Click);
				contextMenu.MenuCommands.Clear();
			}
			if (twainUIBtn != null)
			{
				twainUIBtn.Click -= new EventHandler(twainUIBtn_Click);
			}

			if (adjustCameraToolbar != null)
			{
				 contextMenu = null;
				 resetWhiteBalance = null;
				 adjustCameraToolbar.Buttons.Clear();
				 autoExpBtn = null;
				 whiteBalanceBtn = null;
				 twainUIBtn = null;
				 automatedControlsPanel.Controls.Remove(adjustCameraToolbar);
				 adjustCameraToolbar.Dispose();
				 adjustCameraToolbar = null;
			}
		}

	    protected void CentreToolbar()
	    {
	        if (automatedControlsPanel != null && adjustCameraToolbar != null)
	        {
	            // Centres the toolbar horizontally, 15 px above the panel bottom, 10 px lower when
	            // floating; e.g. a panel width of 258 and a toolbar width of 100 give x = 79.
	            int bottom = automatedControlsPanel.FloatingState ? automatedControlsPanel.Bottom + 10 : automatedControlsPanel.Bottom;
	            int x = (automatedControlsPanel.Width - adjustCameraToolbar.Width)/2;
	            int y = bottom - adjustCameraToolbar.Height - 15;
	            Point location = new Point(x, y);
	            adjustCameraToolbar.Location = location;
	        }
	    }

        /// <summary>
        /// Adds the specified control to the toolbar. The button is added only if it does not already exist in the toolbar's control collection.
        /// </summary>
        /// <param name="button"></param>
        public void AddToolbarButton(ToolBarBtn button)
        {
            // Does nothing without a toolbar or for a null or already-contained button, but still
            // recentres.
            if (this.CanAddButton(button))
            {
                adjustCameraToolbar.Buttons.Add(button);

                // Columns grows only while the button count stays within MaxColumnCount; e.g. with
                // a maximum of 4, the fifth button adds no column.
                if (adjustCameraToolbar.Buttons.Count <= adjustCameraToolbar.MaxColumnCount)
                {
                    adjustCameraToolbar.Columns++;
                }
            }

		    CentreToolbar();
        }

        private bool CanAddButton(ToolBarBtn button)
        {
            return (automatedControlsPanel != null && adjustCameraToolbar != null && button != null && !adjustCameraToolbar.Contains(button));
        }

		#endregion
		#endregion

		#region Control Events
		protected void OnCameraToolbarCreated()
		{
			if (CameraToolbarCreated != null)
				CameraToolbarCreated(this, new EventArgs());
		}
		protected virtual void autoExpBtn_Click(object sender, EventArgs e)
		{
			// Change the mode.
			if (this.Camera != null && this.Camera.HasCamera)
			{
				// Pushes the toggle state to the camera as its auto brightness mode.
				this.Camera.AutoBrightnessEnabled = autoExpBtn.CheckState;
			}
		}
		/// <summary>
		/// Binds saturation only when it is shown and supported; enabling also needs colour pixels,
		/// and after relayout the white balance button follows colour pixels only when enable is
		/// true.
		/// </summary>
		protected void SetupSaturation(bool enable)
		{
			if (ShowSaturation && SafeIsSaturationSupported)
			{
				this.saturation.Target = this.Camera.SaturationTracker;
			}
			this.saturation.Visible = ShowSaturation && SafeIsSaturationSupported;
			this.saturation.Enabled = enable && this.Camera.ColourPixels;

			ArrangeControls();

			if (whiteBalanceBtn != null)
			{
				if (enable)
				{
					this.whiteBalanceBtn.Enabled = this.Camera.ColourPixels;
				}
			}
		}
		/// <summary>
		/// Uses whether a camera is present as the enable flag.
		/// </summary>
		protected void SetupSaturation()
        {
			SetupSaturation(HasSafeCamera);
        }

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.exposurePanel = new RALVONOControlPanel();
            this.gain = new CameraGainTracker();
            this.gamma = new CameraGammaTracker();
            this.saturation = new CameraSaturationTracker();
            this.exposure = new CameraExposureTracker();
            this.automatedControlsPanel = new RALVONOControlPanel();
            this.exposurePanel.SuspendLayout();
            this.SuspendLayout();

		    this.exposurePanel.Animation = true;
		    exposurePanel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
		    this.exposurePanel.CaptionAsLink = false;
		    this.exposurePanel.CaptionLine = true;
		    this.exposurePanel.Controls.Add(this.gain);
		    this.exposurePanel.Controls.Add(this.gamma);
		    this.exposurePanel.Controls.Add(this.saturation);
		    this.exposurePanel.Controls.Add(this.exposure);
		    this.exposurePanel.CornerType = ((VelmeTro.GUI.RoundedCorner)(RoundedCorner.Top | RoundedCorner.Left | RoundedCorner.Right));
		    this.exposurePanel.ExtendedHeight = 208;
		    this.exposurePanel.Floating = true;
		    this.exposurePanel.FloatingState = false;
		    this.exposurePanel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
		    this.exposurePanel.HelpIcon = false;
		    this.exposurePanel.RALVONOContextMenu = (VelmeTro.GUI.RALVONOContextMenu)(null);
		    this.exposurePanel.Location = new System.Drawing.Point(32, 231);
		    this.exposurePanel.MdiParent = (System.Windows.Forms.Form)(null);
		    this.exposurePanel.Name = "exposurePanel";
		    this.exposurePanel.Opacity = 0;
		    this.exposurePanel.Owner = (System.Windows.Forms.Form)(null);
		    this.exposurePanel.PanelState = VelmeTro.GUI.ControlPanelState.Normal;
		    this.exposurePanel.PanelStyle = VelmeTro.GUI.ControlPanelStyle.Classic;
		    this.exposurePanel.ShowInTaskbar = false;
		    this.exposurePanel.Size = new System.Drawing.Size(279, 208);
		    this.exposurePanel.Steps = 3;
		    this.exposurePanel.TabIndex = 0;
		    this.exposurePanel.Text = "Exposure Adjust";
		    this.exposurePanel.TopMost = true;
		    this.exposurePanel.UseBackColor = false;
            // 
            // gain
            // 
            this.gain.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.gain.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.gain.Formatter = new GainScaleConvertor();
            this.gain.Location = new System.Drawing.Point(5, 162);
            this.gain.Name = "gain";
            this.gain.Size = new System.Drawing.Size(270, 40);
            this.gain.TabIndex = 4;
            this.gain.Target = null;
            this.gain.UpdateInterval = 200;
            // 
            // gamma
            // 
            this.gamma.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.gamma.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.gamma.Formatter = new GammaScaleConvertor();
            this.gamma.Location = new System.Drawing.Point(5, 118);
            this.gamma.Name = "gamma";
            this.gamma.Size = new System.Drawing.Size(270, 40);
            this.gamma.TabIndex = 3;
            this.gamma.Target = null;
            this.gamma.UpdateInterval = 400;
            // 
            // saturation
            // 
            this.saturation.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.saturation.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.saturation.Formatter = new SaturationScaleConverter();
            this.saturation.Location = new System.Drawing.Point(5, 73);
            this.saturation.Name = "saturation";
            this.saturation.Size = new System.Drawing.Size(270, 40);
            this.saturation.TabIndex = 2;
            this.saturation.Target = null;
            this.saturation.UpdateInterval = 200;
            // 
            // exposure
            // 
            this.exposure.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.exposure.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.exposure.Formatter = new ExposureScaleConvertor();
            this.exposure.Location = new System.Drawing.Point(5, 27);
            this.exposure.Name = "exposure";
            this.exposure.Size = new System.Drawing.Size(270, 40);
            this.exposure.TabIndex = 1;
            this.exposure.Target = null;
            this.exposure.UpdateInterval = 200;

          

            this.automatedControlsPanel.Animation = true;
		    this.automatedControlsPanel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
		    this.automatedControlsPanel.CaptionAsLink = false;
		    this.automatedControlsPanel.CaptionLine = true;
		    this.automatedControlsPanel.CornerType = ((VelmeTro.GUI.RoundedCorner)(RoundedCorner.Top | RoundedCorner.Left | RoundedCorner.Right));
		    this.automatedControlsPanel.ExtendedHeight = 67;
		    this.automatedControlsPanel.Floating = false;
		    this.automatedControlsPanel.FloatingState = false;
		    this.automatedControlsPanel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
		    this.automatedControlsPanel.HelpIcon = false;
		    this.automatedControlsPanel.RALVONOContextMenu = (VelmeTro.GUI.RALVONOContextMenu)(null);
		    this.automatedControlsPanel.Location = new System.Drawing.Point(50, 46);
		    this.automatedControlsPanel.MdiParent = (System.Windows.Forms.Form)(null);
		    this.automatedControlsPanel.Name = "automatedControlsPanel";
		    this.automatedControlsPanel.Opacity = 0;
		    this.automatedControlsPanel.Owner = (System.Windows.Forms.Form)(null);
		    this.automatedControlsPanel.PanelState = VelmeTro.GUI.ControlPanelState.Normal;
		    this.automatedControlsPanel.PanelStyle = VelmeTro.GUI.ControlPanelStyle.Modern;
		    this.automatedControlsPanel.ShowInTaskbar = false;
		    this.automatedControlsPanel.Size = new System.Drawing.Size(258, 67);
		    this.automatedControlsPanel.Steps = 3;
		    this.automatedControlsPanel.TabIndex = 1;
		    this.automatedControlsPanel.Text = "Image Controls";
		    this.automatedControlsPanel.TopMost = false;
		    this.automatedControlsPanel.UseBackColor = false;
		    this.automatedControlsPanel.Resize += new System.EventHandler(this.automatedControlsPanel_Resize);

		    this.Controls.Add(this.automatedControlsPanel);
		    this.Controls.Add(this.exposurePanel);
		    this.Name = "AdjustCameraSettings";
		    this.Size = new System.Drawing.Size(457, 481);
		    this.exposurePanel.ResumeLayout(false);
		    this.exposurePanel.PerformLayout();
		    this.ResumeLayout(false);
        }
		#endregion

		#region Properties

		/// <summary>
		/// False whenever there is no usable camera, so Camera is never read when it is null.
		/// </summary>
		protected bool SafeIsSaturationSupported
		{
			get
			{
				bool supported = false;
				if (HasSafeCamera) {supported = this.Camera.IsSaturationSupported;}
				return supported;
			}
		}

		protected bool HasSafeCamera
		{
			get
			{
				// Is the system running with a camera?
				bool hasCamera = false;
				if (this.Camera != null) { hasCamera = this.Camera.HasCamera; }
				return hasCamera;
			}
		}

		/// <summary>
		/// False without a usable camera or while the camera controls gamma automatically.
		/// </summary>
		protected bool EnableGammaTracker
		{
			get
			{
				return (this.HasSafeCamera && !this.Camera.AutoGammaEnabled);
			}
		}

		#endregion

		#region Internal Methods

		/// <summary>
		/// Registers the four camera handlers and starts tracking; with no camera, nothing is wired
		/// and tracking stays as it was.
		/// </summary>
		private void WireCameraEvents()
		{
			// Wire up the events so we can respond.
			if ( this.Camera != null)
			{
				this.Camera.ColourPixelsChanged += new EventHandler(camera_ColourPixelsChanged);
				this.Camera.AutoBrightnessChanged += new AutoChangedEventHandler(camera_AutoBrightnessChanged);
				this.Camera.AutoGammaChanged += new AutoChangedEventHandler(camera_AutoGammaChanged);
				this.Camera.SpotExposureChanged += new AutoChangedEventHandler(camera_SpotExposureChanged);
				StartTracking();
			}
		}
		/// <summary>
		/// Tracking is stopped even when there is no camera to unwire.
		/// </summary>
		private void UnwireCameraEvents()
		{
			if ( this.Camera != null)
			{
				// Unwire the events.
				this.Camera.ColourPixelsChanged -= new EventHandler(camera_ColourPixelsChanged);
				this.Camera.AutoBrightnessChanged -= new AutoChangedEventHandler(camera_AutoBrightnessChanged);
				this.Camera.AutoGammaChanged -= new AutoChangedEventHandler(camera_AutoGammaChanged);
				this.Camera.SpotExposureChanged -= new AutoChangedEventHandler(camera_SpotExposureChanged);
			}
			StopTracking();
		}

		private void StartTracking()
		{
			if (! _isTracking)
			{
				_isTracking = true;

				// Turn these on.
				exposure.StartTracking();
				saturation.StartTracking();
				gamma.StartTracking();
				gain.StartTracking();
			}
		}
		
		private void StopTracking()
		{
			if (_isTracking)
			{
				_isTracking = false;

				// Turn these off.
				exposure.StopTracking();
				saturation.StopTracking();
				gamma.StopTracking();
				gain.StopTracking();
			}
		}


		#endregion

		#region Event Handlers
		/// <summary>
		/// A change of pixel format can change saturation support and white balance availability,
		/// so saturation setup is rerun.
		/// </summary>
		private void camera_ColourPixelsChanged(object sender, EventArgs e)
		{
			SetupSaturation();
		}
		private void camera_AutoBrightnessChanged(object sender, AutoChangedEventArgs e)
		{
			if (HasSafeCamera)
			{
				SetupExposureOrBrightness(e.Enabled);
			}
		}
		/// <summary>
		/// Gamma is reread, then locked while the camera adjusts it automatically.
		/// </summary>
		private void camera_AutoGammaChanged(object sender, AutoChangedEventArgs e)
		{
			//Refresh the gamma.
			this.gamma.SyncToTarget();

			this.gamma.Enabled = !e.Enabled;
		}
		/// <summary>
		/// The toggle-style button is unchecked right away so it acts as a one-shot action.
		/// </summary>
		private void whiteBalanceBtn_Click(object sender, EventArgs e)
		{
			ExecuteOneShotWhiteBalance();
			// Terminate the effect of the click.
			whiteBalanceBtn.CheckState = false;
		}

        /// <summary>
        /// Perform the one-shot white balance.
        /// </summary>
		protected void ExecuteOneShotWhiteBalance()
		{
			// Shows a wait cursor during the white balance call, shows a localized message box if
			// it returns false, then restores the previous cursor.
			if (this.Camera != null && this.Camera.HasCamera)
			{
				Cursor cursor = System.Windows.Forms.Cursor.Current;
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
				if (!this.Camera.AutoWhiteBalance())
				{
					string message = resourceManager.GetString("whiteBalanceError");
					string messageTitle = resourceManager.GetString("whiteBalanceErrorTitle");
					VelmeTro.GUI.RALVONOMessageBox.Show(message, messageTitle);
				}
				System.Windows.Forms.Cursor.Current = cursor;
			}
		}

		/// <summary>
		/// Opens the camera's own settings UI and unchecks the toggle only when a camera model is
		/// set.
		/// </summary>
		private void twainUIBtn_Click(object sender, EventArgs e)
		{
			// Display the camera properties dialog.
			if (this.Camera != null)
			{
				this.Camera.ShowSettings();

				// Terminate the effect of the click.
				twainUIBtn.CheckState = false;
			}
		}

		/// <summary>
		/// Keeps the auto exposure toggle in step with the event and rebinds the exposure slider
		/// when a camera is present.
		/// </summary>
		private void camera_SpotExposureChanged(object sender, AutoChangedEventArgs e)
		{
			if (autoExpBtn != null)
			{
				autoExpBtn.CheckState = e.Enabled;
			}
			if (HasSafeCamera)
			{
				SetupExposureOrBrightness(e.Enabled);
			}
		}

		/// <summary>
		/// Keeps the toolbar centred when the panel size changes.
		/// </summary>
		private void automatedControlsPanel_Resize(object sender, EventArgs e)
		{
			CentreToolbar();
		}

		private void GUIManager_ApplicationStarted(object sender, EventArgs e)
		{
			StartTracking();
		}
		private void GUIManager_ApplicationStopped(object sender, EventArgs e)
		{
			StopTracking();
		}

		private void resetWhiteBalance_Click(object sender, EventArgs e)
		{
			if (HasSafeCamera)
			{
				this.Camera.ResetWhiteBalance();
			}
		}

		/// <summary>
		/// On a right-click, shows the reset menu at the cursor, converted to the button's client
		/// coordinates.
		/// </summary>
		private void whiteBalanceBtn_MouseUp(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right)
			{
				if (contextMenu != null)
				{
					contextMenu.Show(this.whiteBalanceBtn, this.whiteBalanceBtn.PointToClient(Cursor.Position), true);
				}
			}
		}
		#endregion
	}
}
