/*
 * Shows a live camera histogram in a floating panel and lets the user set black and white points,
 * switch the camera's auto white, black, contrast and gamma modes, and choose which colour channel
 * is drawn. Nothing works until Setup supplies the framework and camera: it unwires old handlers,
 * stores the references, restores the channel choice from user preferences, syncs every control
 * from the camera, and then wires timer, camera and image-viewer events. histoTimer pulls
 * histograms from the camera and pushes levels the user dragged back to it; it runs only while the
 * viewer is Live and the panel is Open. The other three timers copy camera levels back into the
 * histogram while an auto mode is on. The previousBlackLevel and previousWhiteLevel fields are
 * shared between the range-changed handler, which records the user's drag, and the histogram tick,
 * which sends it to the camera.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;
using VelmeTro.SubControls;
using VelmeTro.GUI;
using VelmeTro.ImageDisplay;
using Alrinor.SP8.MicroscopeHardware.Model;

namespace VelmeTro.Framework
{
    public class LiveHistogramCtrl : System.Windows.Forms.UserControl, ILiveHistogramCtrl
    {
        #region Constants
        /// <summary>
        /// Preference keys for the five channel menu items. StoreUserInfo writes them and
        /// RecallUserInfo reads them, both scoped by this control's Name.
        /// </summary>
        const string CombinedOn = "CombinedOn";
        const string RedOn = "RedOn";
        const string GreenOn = "GreenOn";
        const string BlueOn = "BlueOn";
        const string AverageOn = "AverageOn";
        #endregion // Constants

        #region Forms Controls

        private RALVONOControlPanel histogramPanel;
        private RALVONOCheckBox underOverExposureCheckBox;
        /// <summary>
        /// The drawing control. Its RangeMin and RangeMax act as the black and white points, and
        /// its RangeChanged event feeds the previous level fields.
        /// </summary>
        private ImageHistogramCtrl imageHistogramCtrl;
        /// <summary>
        /// The level text boxes only show numbers. In this class they are written by code and never
        /// read back.
        /// </summary>
        private RALVONOTextBox blackLevelTextBox;
        private RALVONOTextBox whiteLevelTextBox;
        private MenuCommand _separatorMenuItem;
        private MenuCommand autoGammaMenuItem;
        private MenuCommand autoContrastMenuItem;
        /// <summary>
        /// The five channel items form a radio group by hand: each click handler checks its own
        /// item and clears the other four.
        /// </summary>
        private MenuCommand combinedHistoMenuItem;
        private MenuCommand histogramOptionsMenuItem;
        private MenuCommand redOnlyHistoMenuItem;
        private MenuCommand greenOnlyHistoMenuItem;
        private MenuCommand blueOnlyHistoMenuItem;
        private MenuCommand averageOnlyHistoMenuItem;
        private MenuCommand restBlackWhitePointsMenuItem;
        /// <summary>
        /// Unlike the channel items, the auto black and auto white items get their Click handlers
        /// in UpdateHistogramContextMenu, and only when the camera supports the feature.
        /// </summary>
        private MenuCommand autoBlackMenuItem;
        private MenuCommand autoWhiteMenuItem;
        private RALVONOContextMenu histogramContextMenu;

        #endregion // Forms Controls

        #region Fields

        /// <summary>
        /// Set only by Setup. While this or framework is null, IsInitialised is false and most
        /// public calls do nothing.
        /// </summary>
        private CameraHWModel camera;
        private IFrameworkServices framework;
        /// <summary>
        /// The last black level the histogram showed, whether the user dragged it or it came from
        /// the camera. histoTimer_Tick writes it to the camera when they differ.
        /// </summary>
        private int m_previousBlackLevel = 0;
        private int previousWhiteLevel = 0;

        /// <summary>
        /// Time the previous histogram tick finished. MinValue means no tick has run yet.
        /// </summary>
        private DateTime histogramTimerChecker = DateTime.MinValue;
        private Timer histoTimer = new Timer();
        private Timer contrastTimer = new Timer();
        private Timer autoWhiteTimer = new Timer();
        private Timer autoBlackTimer = new Timer();

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Keeps WireEvents from subscribing twice and UnwireEvents from removing handlers that
        /// were never added.
        /// </summary>
        private bool eventsWired = false;

        #endregion

        public LiveHistogramCtrl()
        {
            InitializeComponent();

            // Intervals are in milliseconds. The timers stay disabled here, and their Tick
            // handlers are attached only in WireEvents.
            histoTimer.Interval = 600;
            contrastTimer.Interval = 500;
            autoWhiteTimer.Interval = 200;
            autoBlackTimer.Interval = 200;

            // Attaching the context menu to the histogram makes a right-click on the plot show the
            // auto and channel options.
            imageHistogramCtrl.ContextMenu = histogramContextMenu;
        }

        #region Setup

        public void Setup(IFrameworkServices theFramework, CameraHWModel theCamera)
        {
            // Pull from camera first, because user might have connected to a different microscope since we last ran
            UnwireEvents();
            // UnwireEvents must run before these fields are replaced, because it unsubscribes from
            // the objects the fields still refer to.
            framework = theFramework;
            camera = theCamera;
            // Reads channel preferences through framework.UserManager, so framework must already
            // be set. WireEvents comes last, so the auto-mode clicks raised during SetupFromCamera
            // start timers that have no Tick handler yet.
            RecallUserInfo(); // initial values for histogram options menu
            SetupFromCamera();
            WireEvents();
        }

        private bool IsInitialised
        {
            get { return (framework != null && camera != null); }
        }

        // If the user changes camera while we're active, we need to get the controls to
        // match the newly selected camera.
        public void SetupFromCamera()
        {
            // Does nothing before Setup. This method is also the handler for camera and settings
            // events, so it can be called often.
            if (IsInitialised)
            {
                // When called off the UI thread, it re-runs itself on the main form's thread with
                // a blocking Invoke and returns, so every control below is touched only on the UI
                // thread.
                if (framework.GUIManager.GetMainForm().InvokeRequired)
                {
                    framework.GUIManager.GetMainForm().Invoke(new MethodInvoker(SetupFromCamera));
                    return;
                }

                // With no camera attached, the whole panel is greyed out, but the range and menus
                // are still reset below.
                histogramPanel.Enabled = SafeHasCamera;

                // Order matters: the range and text boxes first, then menu visibility and
                // handlers, then AutoSettings reconciles the check marks with the camera's current
                // auto flags.
                UpdateHistogramRangeFromCamera();
                UpdateHistogramContextMenu();
                AutoSettings();

                // if histogram window is open, reset histoTimer.Enabled
                if (histogramPanel.PanelState == ControlPanelState.Open)
                {
                    // Start also requires the viewer to be Live, so an open panel alone does not
                    // restart the histogram.
                    Start();
                }
            }
        }

        #endregion Setup

        #region Public properties

        public RALVONOControlPanel LiveHistogramPanel
        {
            get
            {
                return histogramPanel;
            }
        }

        #endregion Public properties

        #region Public methods

        /// <summary>
        /// Stops only the histogram timer. The auto white, black and contrast timers keep running.
        /// </summary>
        public void Pause()
        {
            if (HistogramTimerEnabled)
            {
                HistogramTimerEnabled = false;
            }
        }

        /// <summary>
        /// Enables the timer only in Live state and only while the panel is open. In any other
        /// viewer state, the timer keeps whatever state it already had.
        /// </summary>
        public void Start()
        {
            if (IsInitialised)
            {
                if (framework.GUIManager.ImageViewer.State == ImageViewerState.Live)
                {
                    HistogramTimerEnabled = (histogramPanel.PanelState == ControlPanelState.Open);
                }
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion // Public methods

        #region Designer code

        /// <summary>
        /// Layout values and texts come from the resource file. The handlers for panel expansion,
        /// the exposure checkbox, range changes, the channel items and the reset item are attached
        /// here; the auto items are not.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(LiveHistogramCtrl));
            this.histogramPanel = new VelmeTro.GUI.RALVONOControlPanel();
            this.underOverExposureCheckBox = new VelmeTro.GUI.RALVONOCheckBox();
            this.imageHistogramCtrl = new ImageHistogramCtrl();
            this.blackLevelTextBox = new VelmeTro.GUI.RALVONOTextBox();
            this.whiteLevelTextBox = new VelmeTro.GUI.RALVONOTextBox();
            this._separatorMenuItem = new VelmeTro.SubControls.MenuCommand();
            this.autoGammaMenuItem = new VelmeTro.SubControls.MenuCommand();
            this.autoContrastMenuItem = new VelmeTro.SubControls.MenuCommand();
            this.combinedHistoMenuItem = new VelmeTro.SubControls.MenuCommand();
            this.histogramOptionsMenuItem = new VelmeTro.SubControls.MenuCommand();
            this.redOnlyHistoMenuItem = new VelmeTro.SubControls.MenuCommand();
            this.greenOnlyHistoMenuItem = new VelmeTro.SubControls.MenuCommand();
            this.blueOnlyHistoMenuItem = new VelmeTro.SubControls.MenuCommand();
            this.averageOnlyHistoMenuItem = new VelmeTro.SubControls.MenuCommand();
            this.restBlackWhitePointsMenuItem = new VelmeTro.SubControls.MenuCommand();
            this.autoBlackMenuItem = new VelmeTro.SubControls.MenuCommand();
            this.autoWhiteMenuItem = new VelmeTro.SubControls.MenuCommand();
            this.histogramContextMenu = new VelmeTro.GUI.RALVONOContextMenu();
            this.histogramPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // histogramPanel
            // 
            this.histogramPanel.AccessibleDescription = resources.GetString("histogramPanel.AccessibleDescription");
            this.histogramPanel.AccessibleName = resources.GetString("histogramPanel.AccessibleName");
            this.histogramPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("histogramPanel.Anchor")));
            this.histogramPanel.Animation = true;
            this.histogramPanel.AutoScroll = ((bool)(resources.GetObject("histogramPanel.AutoScroll")));
            this.histogramPanel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("histogramPanel.AutoScrollMargin")));
            this.histogramPanel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("histogramPanel.AutoScrollMinSize")));
            this.histogramPanel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
            this.histogramPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("histogramPanel.BackgroundImage")));
            this.histogramPanel.CaptionAsLink = false;
            this.histogramPanel.CaptionLine = true;
            this.histogramPanel.Controls.Add(this.underOverExposureCheckBox);
            this.histogramPanel.Controls.Add(this.imageHistogramCtrl);
            this.histogramPanel.Controls.Add(this.blackLevelTextBox);
            this.histogramPanel.Controls.Add(this.whiteLevelTextBox);
            this.histogramPanel.CornerType = VelmeTro.GUI.RoundedCorner.BottomLeft;
            this.histogramPanel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("histogramPanel.Dock")));
            this.histogramPanel.Enabled = ((bool)(resources.GetObject("histogramPanel.Enabled")));
            this.histogramPanel.ExtendedHeight = 163;
            this.histogramPanel.Floating = true;
            this.histogramPanel.FloatingState = false;
            this.histogramPanel.Font = ((System.Drawing.Font)(resources.GetObject("histogramPanel.Font")));
            this.histogramPanel.HelpIcon = false;
            this.histogramPanel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("histogramPanel.ImeMode")));
            this.histogramPanel.RALVONOContextMenu = null;
            this.histogramPanel.Location = ((System.Drawing.Point)(resources.GetObject("histogramPanel.Location")));
            this.histogramPanel.MdiParent = null;
            this.histogramPanel.Name = "histogramPanel";
            this.histogramPanel.Opacity = 0;
            this.histogramPanel.Owner = null;
            this.histogramPanel.PanelState = VelmeTro.GUI.ControlPanelState.Open;
            this.histogramPanel.PanelStyle = VelmeTro.GUI.ControlPanelStyle.Windows2003;
            this.histogramPanel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("histogramPanel.RightToLeft")));
            this.histogramPanel.ShowInTaskbar = false;
            this.histogramPanel.Size = ((System.Drawing.Size)(resources.GetObject("histogramPanel.Size")));
            this.histogramPanel.Steps = 3;
            this.histogramPanel.TabIndex = (int)(resources.GetObject("histogramPanel.TabIndex"));
            this.histogramPanel.Text = resources.GetString("histogramPanel.Text");
            this.histogramPanel.TopMost = true;
            this.histogramPanel.Visible = ((bool)(resources.GetObject("histogramPanel.Visible")));
            this.histogramPanel.ExtendedChanged += new EventHandler(histogramPanel_ExtendedChanged);

            // 
            // underOverExposureCheckBox
            // 
            this.underOverExposureCheckBox.AccessibleDescription = resources.GetString("underOverExposureCheckBox.AccessibleDescription");
            this.underOverExposureCheckBox.AccessibleName = resources.GetString("underOverExposureCheckBox.AccessibleName");
            this.underOverExposureCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("underOverExposureCheckBox.Anchor")));
            this.underOverExposureCheckBox.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
            this.underOverExposureCheckBox.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("underOverExposureCheckBox.CheckAlign")));
            this.underOverExposureCheckBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("underOverExposureCheckBox.Dock")));
            this.underOverExposureCheckBox.Enabled = ((bool)(resources.GetObject("underOverExposureCheckBox.Enabled")));
            this.underOverExposureCheckBox.Font = ((System.Drawing.Font)(resources.GetObject("underOverExposureCheckBox.Font")));
            this.underOverExposureCheckBox.ForeColor = System.Drawing.Color.Black;
            this.underOverExposureCheckBox.Image = ((System.Drawing.Image)(resources.GetObject("underOverExposureCheckBox.Image")));
            this.underOverExposureCheckBox.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("underOverExposureCheckBox.ImageAlign")));
            this.underOverExposureCheckBox.ImageIndex = ((int)(resources.GetObject("underOverExposureCheckBox.ImageIndex")));
            this.underOverExposureCheckBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("underOverExposureCheckBox.ImeMode")));
            this.underOverExposureCheckBox.RALVONOContextMenu = null;
            this.underOverExposureCheckBox.Location = ((System.Drawing.Point)(resources.GetObject("underOverExposureCheckBox.Location")));
            this.underOverExposureCheckBox.Name = "underOverExposureCheckBox";
            this.underOverExposureCheckBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("underOverExposureCheckBox.RightToLeft")));
            this.underOverExposureCheckBox.Size = ((System.Drawing.Size)(resources.GetObject("underOverExposureCheckBox.Size")));
            this.underOverExposureCheckBox.TabIndex = (int)(resources.GetObject("underOverExposureCheckBox.TabIndex"));
            this.underOverExposureCheckBox.Text = resources.GetString("underOverExposureCheckBox.Text");
            this.underOverExposureCheckBox.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("underOverExposureCheckBox.TextAlign")));
            this.underOverExposureCheckBox.Visible = ((bool)(resources.GetObject("underOverExposureCheckBox.Visible")));
            this.underOverExposureCheckBox.Click += new System.EventHandler(this.showUnderOverExposedcheckBox_CheckedChanged);
            // 
            // imageHistogramCtrl
            // 
            this.imageHistogramCtrl.AccessibleDescription = resources.GetString("imageHistogramCtrl.AccessibleDescription");
            this.imageHistogramCtrl.AccessibleName = resources.GetString("imageHistogramCtrl.AccessibleName");
            this.imageHistogramCtrl.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("imageHistogramCtrl.Anchor")));
            this.imageHistogramCtrl.AutoScroll = ((bool)(resources.GetObject("imageHistogramCtrl.AutoScroll")));
            this.imageHistogramCtrl.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("imageHistogramCtrl.AutoScrollMargin")));
            this.imageHistogramCtrl.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("imageHistogramCtrl.AutoScrollMinSize")));
            this.imageHistogramCtrl.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("imageHistogramCtrl.BackgroundImage")));
            this.imageHistogramCtrl.DisplayThresholdOnHistogram = false;
            this.imageHistogramCtrl.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("imageHistogramCtrl.Dock")));
            this.imageHistogramCtrl.Enabled = ((bool)(resources.GetObject("imageHistogramCtrl.Enabled")));
            this.imageHistogramCtrl.EnableMax = true;
            this.imageHistogramCtrl.EnableMin = true;
            this.imageHistogramCtrl.Font = ((System.Drawing.Font)(resources.GetObject("imageHistogramCtrl.Font")));
            this.imageHistogramCtrl.Histogram = null;
            this.imageHistogramCtrl.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("imageHistogramCtrl.ImeMode")));
            this.imageHistogramCtrl.Location = ((System.Drawing.Point)(resources.GetObject("imageHistogramCtrl.Location")));
            this.imageHistogramCtrl.Name = "imageHistogramCtrl";
            this.imageHistogramCtrl.RangeMax = 255;
            this.imageHistogramCtrl.RangeMin = 0;
            this.imageHistogramCtrl.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("imageHistogramCtrl.RightToLeft")));
            this.imageHistogramCtrl.Size = ((System.Drawing.Size)(resources.GetObject("imageHistogramCtrl.Size")));
            this.imageHistogramCtrl.TabIndex = (int)(resources.GetObject("imageHistogramCtrl.TabIndex"));
            this.imageHistogramCtrl.Visible = ((bool)(resources.GetObject("imageHistogramCtrl.Visible")));
            this.imageHistogramCtrl.RangeChanged += new EventHandler(imageHistogramCtrl_RangeChanged);
            // 
            // blackLevelTextBox
            // 
            this.blackLevelTextBox.AccessibleDescription = resources.GetString("blackLevelTextBox.AccessibleDescription");
            this.blackLevelTextBox.AccessibleName = resources.GetString("blackLevelTextBox.AccessibleName");
            this.blackLevelTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("blackLevelTextBox.Anchor")));
            this.blackLevelTextBox.AutoSize = ((bool)(resources.GetObject("blackLevelTextBox.AutoSize")));
            this.blackLevelTextBox.AutoSubmit = true;
            this.blackLevelTextBox.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
            this.blackLevelTextBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("blackLevelTextBox.BackgroundImage")));
            this.blackLevelTextBox.Border = false;
            this.blackLevelTextBox.BorderColorBottom = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(128)), ((System.Byte)(128)));
            this.blackLevelTextBox.BorderColorTop = System.Drawing.Color.FromArgb(((System.Byte)(35)), ((System.Byte)(39)), ((System.Byte)(46)));
            this.blackLevelTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.blackLevelTextBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("blackLevelTextBox.Dock")));
            this.blackLevelTextBox.Enabled = ((bool)(resources.GetObject("blackLevelTextBox.Enabled")));
            this.blackLevelTextBox.Font = ((System.Drawing.Font)(resources.GetObject("blackLevelTextBox.Font")));
            this.blackLevelTextBox.ForeColor = System.Drawing.Color.Black;
            this.blackLevelTextBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("blackLevelTextBox.ImeMode")));
            this.blackLevelTextBox.RALVONOContextMenu = null;
            this.blackLevelTextBox.Location = ((System.Drawing.Point)(resources.GetObject("blackLevelTextBox.Location")));
            this.blackLevelTextBox.MaxLength = (int)(resources.GetObject("blackLevelTextBox.MaxLength"));
            this.blackLevelTextBox.Multiline = ((bool)(resources.GetObject("blackLevelTextBox.Multiline")));
            this.blackLevelTextBox.Name = "blackLevelTextBox";
            this.blackLevelTextBox.PasswordChar = ((char)(resources.GetObject("blackLevelTextBox.PasswordChar")));
            this.blackLevelTextBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("blackLevelTextBox.RightToLeft")));
            this.blackLevelTextBox.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("blackLevelTextBox.ScrollBars")));
            this.blackLevelTextBox.Size = ((System.Drawing.Size)(resources.GetObject("blackLevelTextBox.Size")));
            this.blackLevelTextBox.SubmitInterval = 2000;
            this.blackLevelTextBox.TabIndex = (int)(resources.GetObject("blackLevelTextBox.TabIndex"));
            this.blackLevelTextBox.Text = resources.GetString("blackLevelTextBox.Text");
            this.blackLevelTextBox.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("blackLevelTextBox.TextAlign")));
            this.blackLevelTextBox.Visible = ((bool)(resources.GetObject("blackLevelTextBox.Visible")));
            this.blackLevelTextBox.WordWrap = ((bool)(resources.GetObject("blackLevelTextBox.WordWrap")));
            // 
            // whiteLevelTextBox
            // 
            this.whiteLevelTextBox.AccessibleDescription = resources.GetString("whiteLevelTextBox.AccessibleDescription");
            this.whiteLevelTextBox.AccessibleName = resources.GetString("whiteLevelTextBox.AccessibleName");
            this.whiteLevelTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("whiteLevelTextBox.Anchor")));
            this.whiteLevelTextBox.AutoSize = ((bool)(resources.GetObject("whiteLevelTextBox.AutoSize")));
            this.whiteLevelTextBox.AutoSubmit = true;
            this.whiteLevelTextBox.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
            this.whiteLevelTextBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("whiteLevelTextBox.BackgroundImage")));
            this.whiteLevelTextBox.Border = false;
            this.whiteLevelTextBox.BorderColorBottom = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(128)), ((System.Byte)(128)));
            this.whiteLevelTextBox.BorderColorTop = System.Drawing.Color.FromArgb(((System.Byte)(35)), ((System.Byte)(39)), ((System.Byte)(46)));
            this.whiteLevelTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.whiteLevelTextBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("whiteLevelTextBox.Dock")));
            this.whiteLevelTextBox.Enabled = ((bool)(resources.GetObject("whiteLevelTextBox.Enabled")));
            this.whiteLevelTextBox.Font = ((System.Drawing.Font)(resources.GetObject("whiteLevelTextBox.Font")));
            this.whiteLevelTextBox.ForeColor = System.Drawing.Color.Black;
            this.whiteLevelTextBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("whiteLevelTextBox.ImeMode")));
            this.whiteLevelTextBox.RALVONOContextMenu = null;
            this.whiteLevelTextBox.Location = ((System.Drawing.Point)(resources.GetObject("whiteLevelTextBox.Location")));
            this.whiteLevelTextBox.MaxLength = (int)(resources.GetObject("whiteLevelTextBox.MaxLength"));
            this.whiteLevelTextBox.Multiline = ((bool)(resources.GetObject("whiteLevelTextBox.Multiline")));
            this.whiteLevelTextBox.Name = "whiteLevelTextBox";
            this.whiteLevelTextBox.PasswordChar = ((char)(resources.GetObject("whiteLevelTextBox.PasswordChar")));
            this.whiteLevelTextBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("whiteLevelTextBox.RightToLeft")));
            this.whiteLevelTextBox.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("whiteLevelTextBox.ScrollBars")));
            this.whiteLevelTextBox.Size = ((System.Drawing.Size)(resources.GetObject("whiteLevelTextBox.Size")));
            this.whiteLevelTextBox.SubmitInterval = 2000;
            this.whiteLevelTextBox.TabIndex = (int)(resources.GetObject("whiteLevelTextBox.TabIndex"));
            this.whiteLevelTextBox.Text = resources.GetString("whiteLevelTextBox.Text");
            this.whiteLevelTextBox.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("whiteLevelTextBox.TextAlign")));
            this.whiteLevelTextBox.Visible = ((bool)(resources.GetObject("whiteLevelTextBox.Visible")));
            this.whiteLevelTextBox.WordWrap = ((bool)(resources.GetObject("whiteLevelTextBox.WordWrap")));
            // 
            // _separatorMenuItem
            // 
            this._separatorMenuItem.Description = resources.GetString("_separatorMenuItem.Description");
            this._separatorMenuItem.Text = resources.GetString("_separatorMenuItem.Text");
            // 
            // autoGammaMenuItem
            // 
            this.autoGammaMenuItem.Description = resources.GetString("autoGammaMenuItem.Description");
            this.autoGammaMenuItem.Text = resources.GetString("autoGammaMenuItem.Text");
            // 
            // autoContrastMenuItem
            // 
            this.autoContrastMenuItem.Description = resources.GetString("autoContrastMenuItem.Description");
            this.autoContrastMenuItem.Text = resources.GetString("autoContrastMenuItem.Text");
            // 
            // combinedHistoMenuItem
            // 
            this.combinedHistoMenuItem.Description = resources.GetString("combinedHistoMenuItem.Description");
            this.combinedHistoMenuItem.Text = resources.GetString("combinedHistoMenuItem.Text");
            this.combinedHistoMenuItem.Click += new System.EventHandler(combinedHistoMenuItem_Click);
            // 
            // histogramOptionsMenuItem
            // 
            this.histogramOptionsMenuItem.Description = resources.GetString("histogramOptionsMenuItem.Description");
            this.histogramOptionsMenuItem.MenuCommands.AddRange(new VelmeTro.SubControls.MenuCommand[] {
            this.combinedHistoMenuItem,
            this.redOnlyHistoMenuItem,
            this.greenOnlyHistoMenuItem,
            this.blueOnlyHistoMenuItem,
            this.averageOnlyHistoMenuItem});
            this.histogramOptionsMenuItem.Text = resources.GetString("histogramOptionsMenuItem.Text");
            // 
            // redOnlyHistoMenuItem
            // 
            this.redOnlyHistoMenuItem.Description = resources.GetString("redOnlyHistoMenuItem.Description");
            this.redOnlyHistoMenuItem.Text = resources.GetString("redOnlyHistoMenuItem.Text");
            this.redOnlyHistoMenuItem.Click += new System.EventHandler(this.redOnlyHistoMenuItem_Click);
            // 
            // greenOnlyHistoMenuItem
            // 
            this.greenOnlyHistoMenuItem.Description = resources.GetString("greenOnlyHistoMenuItem.Description");
            this.greenOnlyHistoMenuItem.Text = resources.GetString("greenOnlyHistoMenuItem.Text");
            this.greenOnlyHistoMenuItem.Click += new System.EventHandler(this.greenOnlyHistoMenuItem_Click);
            // 
            // blueOnlyHistoMenuItem
            // 
            this.blueOnlyHistoMenuItem.Description = resources.GetString("blueOnlyHistoMenuItem.Description");
            this.blueOnlyHistoMenuItem.Text = resources.GetString("blueOnlyHistoMenuItem.Text");
            this.blueOnlyHistoMenuItem.Click += new System.EventHandler(this.blueOnlyHistoMenuItem_Click);
            // 
            // averageOnlyHistoMenuItem
            // 
            this.averageOnlyHistoMenuItem.Description = resources.GetString("averageOnlyHistoMenuItem.Description");
            this.averageOnlyHistoMenuItem.Text = resources.GetString("averageOnlyHistoMenuItem.Text");
            this.averageOnlyHistoMenuItem.Click += new System.EventHandler(this.averageOnlyHistoMenuItem_Click);
            // 
            // restBlackWhitePointsMenuItem
            // 
            this.restBlackWhitePointsMenuItem.Description = resources.GetString("restBlackWhitePointsMenuItem.Description");
            this.restBlackWhitePointsMenuItem.Text = resources.GetString("restBlackWhitePointsMenuItem.Text");
            this.restBlackWhitePointsMenuItem.Click += new System.EventHandler(this.restBlackWhitePointsMenuItem_Click);
            // 
            // autoBlackMenuItem
            // 
            this.autoBlackMenuItem.Description = resources.GetString("autoBlackMenuItem.Description");
            this.autoBlackMenuItem.Text = resources.GetString("autoBlackMenuItem.Text");
            // 
            // autoWhiteMenuItem
            // 
            this.autoWhiteMenuItem.Description = resources.GetString("autoWhiteMenuItem.Description");
            this.autoWhiteMenuItem.Text = resources.GetString("autoWhiteMenuItem.Text");
            // 
            // histogramContextMenu
            // 
            this.histogramContextMenu.MenuCommands.AddRange(new VelmeTro.SubControls.MenuCommand[] {
            this.autoWhiteMenuItem,
            this.autoBlackMenuItem,
            this.autoContrastMenuItem,
            this.autoGammaMenuItem,
            this._separatorMenuItem,
            this.restBlackWhitePointsMenuItem,
            this.histogramOptionsMenuItem});
            this.histogramContextMenu.Visible = false;
            // 
            // LiveHistogramCtrl
            // 
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.Controls.Add(this.histogramPanel);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.Name = "LiveHistogramCtrl";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
            this.histogramPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion // Designer code

        #region Event Handlers

        private bool SafeHasCamera
        {
            // Null-checks camera before asking HasCamera, so it can be read before Setup.
            get { return (camera != null && camera.HasCamera); }
        }

        /// <summary>
        /// Each supported auto item has its handler removed and then added again, so repeated calls
        /// leave exactly one subscription; removing a handler that was never added is a no-op. When
        /// the camera already has a mode on, the item is first unchecked and then clicked, so the
        /// handler runs its full enable path.
        /// </summary>
        private void UpdateHistogramContextMenu()
        {
            // This check covers only the menu; the camera is dereferenced below without a null
            // check.
            if (histogramContextMenu != null)
            {
                if (camera.IsAutoWhiteSupported)
                {
                    autoWhiteMenuItem.Visible = true;
                    autoWhiteMenuItem.Click -= new System.EventHandler(autoWhiteMenuItem_Click);
                    autoWhiteMenuItem.Click += new System.EventHandler(autoWhiteMenuItem_Click);
                    // The click toggles Checked to true. It writes true back to the camera, runs
                    // AutoWhiteBalance once, starts the 200 ms poll and locks the white handle.
                    if (camera.AutoWhiteEnabled)
                    {
                        autoWhiteMenuItem.Checked = false;
                        autoWhiteMenuItem_Click(this, new EventArgs());
                    }
                }
                else
                {
                    autoWhiteMenuItem.Visible = false;
                    autoWhiteMenuItem.Click -= new System.EventHandler(autoWhiteMenuItem_Click);
                }

                if (camera.IsAutoBlackSupported)
                {
                    autoBlackMenuItem.Visible = true;
                    autoBlackMenuItem.Click -= new System.EventHandler(autoBlackMenuItem_Click);
                    autoBlackMenuItem.Click += new System.EventHandler(autoBlackMenuItem_Click);
                    if (camera.AutoBlackEnabled)
                    {
                        autoBlackMenuItem.Checked = false;
                        autoBlackMenuItem_Click(this, new EventArgs());
                    }
                }
                else
                {
                    autoBlackMenuItem.Visible = false;
                    autoBlackMenuItem.Click -= new System.EventHandler(autoBlackMenuItem_Click);
                }

                if (camera.IsAutoContrastSupported)
                {
                    autoContrastMenuItem.Visible = true;
                    autoContrastMenuItem.Click -= new System.EventHandler(autoContrastMenuItem_Click);
                    autoContrastMenuItem.Click += new System.EventHandler(autoContrastMenuItem_Click);
                    // Auto contrast only mirrors the camera flag here. Its handler is not called,
                    // so contrastTimer is not started by this step.
                    autoContrastMenuItem.Checked = camera.AutoContrastEnabled;
                }
                else
                {
                    autoContrastMenuItem.Visible = false;
                    autoContrastMenuItem.Click -= new System.EventHandler(autoContrastMenuItem_Click);
                }

                if (camera.IsAutoGammaSupported)
                {
                    autoGammaMenuItem.Visible = true;
                    autoGammaMenuItem.Click -= new System.EventHandler(autoGammaMenuItem_Click);
                    autoGammaMenuItem.Click += new System.EventHandler(autoGammaMenuItem_Click);
                    if (camera.AutoGammaEnabled)
                    {
                        autoGammaMenuItem.Checked = false;
                        autoGammaMenuItem_Click(this, new EventArgs());
                    }
                }
                else
                {
                    autoGammaMenuItem.Visible = false;
                    autoGammaMenuItem.Click -= new System.EventHandler(autoGammaMenuItem_Click);
                }
            }
        }

        /// <summary>
        /// Clicks each auto item whose check mark differs from the camera flag. Example: camera
        /// AutoBlackEnabled true with the item unchecked, so the click checks it, starts
        /// autoBlackTimer and locks the black handle. Contrast is not reconciled here.
        /// </summary>
        private void AutoSettings()
        {
            if (autoBlackMenuItem.Checked != camera.AutoBlackEnabled)
            {
                autoBlackMenuItem_Click(this, new EventArgs());
            }
            if (autoWhiteMenuItem.Checked != camera.AutoWhiteEnabled)
            {
                autoWhiteMenuItem_Click(this, new EventArgs());
            }
            if (autoGammaMenuItem.Checked != camera.AutoGammaEnabled)
            {
                autoGammaMenuItem_Click(this, new EventArgs());
            }

        }

        private void UpdateHistogramRangeFromCamera()
        {
            // Without a camera, everything falls back to zero: a total range of 0..0, both levels
            // 0 and exposure marking off.
            int cameraMax = 0;
            previousBlackLevel = 0;
            previousWhiteLevel = 0;
            bool showUnderOverExposure = false;

            if (camera != null && camera.HasCamera)
            {
                // The highest selectable level is one less than the option count, so 256 options
                // give a 0..255 scale.
                cameraMax = camera.NumberOfWhiteBlackLevelOptions - 1;
                previousBlackLevel = camera.BlackLevel;
                previousWhiteLevel = camera.WhiteLevel;
                showUnderOverExposure = camera.ShowUnderOverExposure;
            }

            if (imageHistogramCtrl != null)
            {
                imageHistogramCtrl.TotalMaximum = cameraMax;
                imageHistogramCtrl.TotalMinimum = 0;

                // we have to make sure that range min is smaller than range max to prevent App crash after setting the limits
                if (imageHistogramCtrl.RangeMin > previousWhiteLevel)
                {
                    // we set the two values opposite 1st to be able to set the max one
                    imageHistogramCtrl.RangeMin = previousBlackLevel;
                    // Example: the current RangeMin is 200 and the new white level is 100. Setting
                    // the max first would put it below the min, so the min goes down to the new
                    // black level first.
                    imageHistogramCtrl.RangeMax = previousWhiteLevel;
                }
                else
                {
                    // Example: the current range is 10..50 and the new levels are 100..200.
                    // Raising the min to 100 first would pass the old max, so the max is set
                    // first.
                    imageHistogramCtrl.RangeMax = previousWhiteLevel;
                    imageHistogramCtrl.RangeMin = previousBlackLevel;
                }
            }
            if (blackLevelTextBox != null)
            {
                blackLevelTextBox.Text = previousBlackLevel.ToString();
            }

            if (whiteLevelTextBox != null)
            {
                whiteLevelTextBox.Text = previousWhiteLevel.ToString();
            }

            if (underOverExposureCheckBox != null)
            {
                underOverExposureCheckBox.Checked = showUnderOverExposure;
            }
            // Always called, so turning the option off in the camera also clears the thresholds in
            // the live view.
            EnableUnderOverExposure(showUnderOverExposure);
        }

        /// <summary>
        /// The thresholds start 12 steps in from each end, giving 243 and 12. Only one of them is
        /// then bent by the camera gamma. Gamma above 1 moves the upper one, for example gamma 2
        /// gives 255*(243/255)^2 ≈ 231. Otherwise the lower one moves, for example gamma 0.5 gives
        /// 255*sqrt(12/255) ≈ 55.
        /// </summary>
        private void EnableUnderOverExposure(bool enable)
        {
            if (enable)
            {
                byte highValue = 255 - 12;
                LiveViewer.LiveImageSettings.UpperColourThresholdLevel = highValue;
                byte lowValue = 12;
                LiveViewer.LiveImageSettings.LowerColourThresholdLevel = lowValue;

                double gamma = camera.GammaLevel;
                if (gamma > 1)
                {
                    // The cast to byte truncates the fractional part rather than rounding it.
                    LiveViewer.LiveImageSettings.UpperColourThresholdLevel = (byte)(255 * Math.Pow((double)highValue / 255, gamma));
                }
                else
                {
                    LiveViewer.LiveImageSettings.LowerColourThresholdLevel = (byte)(255 * Math.Pow((double)lowValue / 255, gamma));
                }
            }

            // When disabled, only the flags are cleared; the last threshold values stay in the
            // settings.
            LiveViewer.LiveImageSettings.ApplyColourThresholds = enable;
            imageHistogramCtrl.DisplayThresholdOnHistogram = enable;
        }

        private LiveImageViewer.LiveImageViewer LiveViewer
        {
            // An as-cast, so this yields null when the viewer's DxViewer is some other type.
            get { return framework.GUIManager.ImageViewer.DxViewer as LiveImageViewer.LiveImageViewer; }
        }

        /// <summary>
        /// Only the menu state and the stored preferences change here. The new channel shows on the
        /// next histoTimer tick.
        /// </summary>
        private void blueOnlyHistoMenuItem_Click(object sender, EventArgs e)
        {
            blueOnlyHistoMenuItem.Checked = true;
            redOnlyHistoMenuItem.Checked = false;
            greenOnlyHistoMenuItem.Checked = false;
            averageOnlyHistoMenuItem.Checked = false;
            combinedHistoMenuItem.Checked = false;
            StoreUserInfo();
        }

        private void averageOnlyHistoMenuItem_Click(object sender, EventArgs e)
        {
            averageOnlyHistoMenuItem.Checked = true;
            blueOnlyHistoMenuItem.Checked = false;
            redOnlyHistoMenuItem.Checked = false;
            greenOnlyHistoMenuItem.Checked = false;
            combinedHistoMenuItem.Checked = false;
            StoreUserInfo();
        }

        private void redOnlyHistoMenuItem_Click(object sender, EventArgs e)
        {
            redOnlyHistoMenuItem.Checked = true;
            averageOnlyHistoMenuItem.Checked = false;
            blueOnlyHistoMenuItem.Checked = false;
            greenOnlyHistoMenuItem.Checked = false;
            combinedHistoMenuItem.Checked = false;
            StoreUserInfo();
        }

        private void greenOnlyHistoMenuItem_Click(object sender, EventArgs e)
        {
            greenOnlyHistoMenuItem.Checked = true;
            averageOnlyHistoMenuItem.Checked = false;
            blueOnlyHistoMenuItem.Checked = false;
            redOnlyHistoMenuItem.Checked = false;
            combinedHistoMenuItem.Checked = false;
            StoreUserInfo();
        }

        private void combinedHistoMenuItem_Click(object sender, EventArgs e)
        {
            combinedHistoMenuItem.Checked = true;
            blueOnlyHistoMenuItem.Checked = false;
            redOnlyHistoMenuItem.Checked = false;
            greenOnlyHistoMenuItem.Checked = false;
            averageOnlyHistoMenuItem.Checked = false;
            StoreUserInfo();
        }


        private void autoWhiteMenuItem_Click(object sender, EventArgs e)
        {
            // Toggles rather than sets, so callers that want a given state must first set Checked
            // to the opposite value, as UpdateHistogramContextMenu does.
            autoWhiteMenuItem.Checked = !autoWhiteMenuItem.Checked;
            camera.AutoWhiteEnabled = autoWhiteMenuItem.Checked;
            if (camera.AutoWhiteEnabled)
            {
                // A one-shot balance when the mode turns on. After that, autoWhiteTimer copies the
                // camera's WhiteLevel into the histogram every 200 ms.
                camera.AutoWhiteBalance();
            }
            autoWhiteTimer.Enabled = camera.AutoWhiteEnabled;
            // While auto white is on, the white handle is locked so a user drag cannot fight the
            // camera's own setting.
            imageHistogramCtrl.EnableMax = !camera.AutoWhiteEnabled;
        }

        private void autoBlackMenuItem_Click(object sender, EventArgs e)
        {
            autoBlackMenuItem.Checked = !autoBlackMenuItem.Checked;
            camera.AutoBlackEnabled = autoBlackMenuItem.Checked;
            // There is no one-shot call like AutoWhiteBalance here. The timer only mirrors the
            // camera's BlackLevel, and the black handle is locked.
            autoBlackTimer.Enabled = camera.AutoBlackEnabled;
            imageHistogramCtrl.EnableMin = !camera.AutoBlackEnabled;
        }

        private void autoContrastMenuItem_Click(object sender, EventArgs e)
        {
            autoContrastMenuItem.Checked = !autoContrastMenuItem.Checked;
            camera.AutoContrastEnabled = autoContrastMenuItem.Checked;
            // While enabled, contrastTimer re-reads the whole range and exposure setting from the
            // camera every 500 ms.
            contrastTimer.Enabled = camera.AutoContrastEnabled;
        }

        private void autoGammaMenuItem_Click(object sender, EventArgs e)
        {
            autoGammaMenuItem.Checked = !autoGammaMenuItem.Checked;
            // Only the camera flag changes; no timer or handle lock is tied to gamma.
            camera.AutoGammaEnabled = autoGammaMenuItem.Checked;
        }

        private void restBlackWhitePointsMenuItem_Click(object sender, EventArgs e)
        {
            if (camera != null && camera.HasCamera)
            {
                // Resets to a fixed 0..255 regardless of the camera's option count, writing each
                // level to the camera first and then to the histogram and text box.
                camera.WhiteLevel = 255;
                imageHistogramCtrl.RangeMax = 255;
                whiteLevelTextBox.Text = imageHistogramCtrl.RangeMax.ToString(System.Globalization.NumberFormatInfo.CurrentInfo);
                camera.BlackLevel = 0;
                imageHistogramCtrl.RangeMin = 0;
                blackLevelTextBox.Text = imageHistogramCtrl.RangeMin.ToString(System.Globalization.NumberFormatInfo.CurrentInfo);
            }
        }

        private void autoWhiteTimer_Tick(object sender, EventArgs e)
        {
            // Pulls the camera's level into the histogram while auto white is on, which also keeps
            // histoTimer_Tick from pushing an old dragged value back.
            imageHistogramCtrl.RangeMax = camera.WhiteLevel;
            whiteLevelTextBox.Text = camera.WhiteLevel.ToString(System.Globalization.NumberFormatInfo.CurrentInfo);
        }

        private void autoBlackTimer_Tick(object sender, EventArgs e)
        {
            imageHistogramCtrl.RangeMin = camera.BlackLevel;
            blackLevelTextBox.Text = camera.BlackLevel.ToString(System.Globalization.NumberFormatInfo.CurrentInfo);
        }

        private void histoTimer_Tick(object sender, System.EventArgs e)
        {
            // The cast assumes the sender is the histogram timer; its Interval is used as the
            // minimum gap below.
            Timer t = sender as Timer;

            // wait until this whole method has exited and try again
            // this is to reduce the likelihood of a tick not coming in.
            // also we need the timer interval due to using an invoke to update
            // the histogram data. In certain cases the invoke is being blocked 
            // forever for some reason.
            if (histogramTimerChecker == DateTime.MinValue)
            {
                // The first tick only records the time and then goes on to update.
                histogramTimerChecker = DateTime.Now;
            }
            else
            {
                // Measured from when the previous tick finished. Example: a tick that ended at 400
                // ms is followed by one at 600 ms, so 200 < 600 and this tick is skipped.
                double elapsedTime = (DateTime.Now.Subtract(histogramTimerChecker)).TotalMilliseconds;
                if(elapsedTime < t.Interval)
                {
                    return;
                }
            }

            try
            {
                if (camera != null && camera.HasCamera)
                {
                    #region HardwareCalls
                    // The camera fills all four arrays through ref. Which ones reach the control
                    // depends on the pixel type and the checked channel.
                    int[] combinedHisto = null;
                    int[] redPixelHisto = null;
                    int[] greenPixelHisto = null;
                    int[] bluePixelHisto = null;
                    camera.GetHistograms(ref combinedHisto, ref redPixelHisto, ref greenPixelHisto, ref bluePixelHisto);
                    #endregion Hardware calls

                    // Monochrome cameras always show the combined histogram. For colour cameras,
                    // the average item or no checked item also falls back to combined only.
                    if (camera.ColourPixels)
                    {
                        if (combinedHistoMenuItem.Checked)
                        {
                            imageHistogramCtrl.SetHistograms(
                                combinedHisto,
                                redPixelHisto,
                                greenPixelHisto,
                                bluePixelHisto);
                        }
                        else if (redOnlyHistoMenuItem.Checked)
                        {
                            imageHistogramCtrl.SetHistograms(
                                null,
                                redPixelHisto,
                                null,
                                null);
                        }
                        else if (greenOnlyHistoMenuItem.Checked)
                        {
                            imageHistogramCtrl.SetHistograms(
                                null,
                                null,
                                greenPixelHisto,
                                null);
                        }
                        else if (blueOnlyHistoMenuItem.Checked)
                        {
                            imageHistogramCtrl.SetHistograms(
                                null,
                                null,
                                null,
                                bluePixelHisto);
                        }
                        else
                        {
                            imageHistogramCtrl.SetHistograms(
                                combinedHisto,
                                null,
                                null,
                                null);
                        }
                    }
                    else
                    {
                        imageHistogramCtrl.SetHistograms(
                                combinedHisto,
                                null,
                                null,
                                null);
                    }

                    // Invalidate followed by Refresh forces an immediate repaint instead of
                    // waiting for the message queue.
                    imageHistogramCtrl.Invalidate();
                    imageHistogramCtrl.Refresh();

                    // Sends a user's drag to the camera only when the histogram still shows that
                    // value and the camera differs. Example: the user drags black to 20,
                    // RangeChanged stores 20, and the camera still reports 5, so 20 is written.
                    if (previousBlackLevel == imageHistogramCtrl.RangeMin && previousBlackLevel != camera.BlackLevel)
                    {
                        camera.BlackLevel = previousBlackLevel;
                    }
                    if (previousWhiteLevel == imageHistogramCtrl.RangeMax && previousWhiteLevel != camera.WhiteLevel)
                    {
                        camera.WhiteLevel = previousWhiteLevel;
                    }
                }
            }
            finally
            {
                // Stamped even when the camera calls throw, so the next tick's gap check still has
                // a time to measure from.
                histogramTimerChecker = DateTime.Now;
            }
        }

        private void contrastTimer_Tick(object sender, System.EventArgs e)
        {
            // Rebuilds the range from the camera, which also resets both previous levels to the
            // camera's values.
            UpdateHistogramRangeFromCamera();
       }

        private void histogramPanel_ExtendedChanged(object sender, EventArgs e)
        {
            // Unlike Start, this ignores the viewer state, so expanding the panel starts the timer
            // even when the viewer is not Live.
            HistogramTimerEnabled = (histogramPanel.PanelState == ControlPanelState.Open);
        }

        /// <summary>
        /// Records the new handle positions so the next histogram tick can push them to the camera,
        /// and refreshes both text boxes.
        /// </summary>
        private void imageHistogramCtrl_RangeChanged(object sender, EventArgs e)
        {
            if (previousBlackLevel != imageHistogramCtrl.RangeMin)
            {
                previousBlackLevel = imageHistogramCtrl.RangeMin;
            }
            if (previousWhiteLevel != imageHistogramCtrl.RangeMax)
            {
                previousWhiteLevel = imageHistogramCtrl.RangeMax;
            }
            blackLevelTextBox.Text = imageHistogramCtrl.RangeMin.ToString();
            whiteLevelTextBox.Text = imageHistogramCtrl.RangeMax.ToString();
        }

        /// <summary>
        /// Attached to Click. It only writes the camera flag; the live-view thresholds change when
        /// the camera raises UnderOverExposureChanged.
        /// </summary>
        private void showUnderOverExposedcheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (camera != null && camera.HasCamera)
            {
                camera.ShowUnderOverExposure = underOverExposureCheckBox.Checked;
            }
        }

        private void camera_UnderOverExposureChanged(object sender, UnderOverExposureEventArgs e)
        {
            EnableUnderOverExposure(e.UnderOverExposureEnabled);
        }

        /// <summary>
        /// Shared handler for settings-closed, active-camera, configured and configuration-loaded
        /// events. Each of them re-syncs the whole control.
        /// </summary>
        private void UpdateFromCamera(object sender, EventArgs e)
        {
            SetupFromCamera();
        }

        private void camera_AboutToShowSettingsUI(object sender, System.EventArgs e)
        {
            // Opening camera settings stops the histogram. SettingsUIClosed then runs
            // SetupFromCamera, which restarts it if the panel is open and the viewer is Live.
            Pause();
        }

        private void camera_ColourPixelsChanged(object sender, EventArgs e)
        {
            // Channel choices mean nothing for monochrome pixels, so the submenu is hidden.
            histogramOptionsMenuItem.Visible = camera.ColourPixels;
        }

        #endregion

        #region Persistence

        /// <summary>
        /// Defaults are combined on and the rest off. The stored values are cast straight to bool,
        /// and nothing here enforces that exactly one item ends up checked.
        /// </summary>
        private void RecallUserInfo()
        {
            bool combinedHistoMenuItemState = true;
            combinedHistoMenuItemState = (bool)framework.UserManager.GetUserPreference(CombinedOn, combinedHistoMenuItemState, this.Name);
            this.combinedHistoMenuItem.Checked = combinedHistoMenuItemState;

            bool redOnlyHistoMenuItemState = false;
            redOnlyHistoMenuItemState = (bool)framework.UserManager.GetUserPreference(RedOn, redOnlyHistoMenuItemState, this.Name);
            this.redOnlyHistoMenuItem.Checked = redOnlyHistoMenuItemState;

            bool greenOnlyHistoMenuItemState = false;
            greenOnlyHistoMenuItemState = (bool)framework.UserManager.GetUserPreference(GreenOn, greenOnlyHistoMenuItemState, this.Name);
            this.greenOnlyHistoMenuItem.Checked = greenOnlyHistoMenuItemState;

            bool blueOnlyHistoMenuItemState = false;
            blueOnlyHistoMenuItemState = (bool)framework.UserManager.GetUserPreference(BlueOn, blueOnlyHistoMenuItemState, this.Name);
            this.blueOnlyHistoMenuItem.Checked = blueOnlyHistoMenuItemState;

            bool averageOnlyHistoMenuItemState = false;
            averageOnlyHistoMenuItemState = (bool)framework.UserManager.GetUserPreference(AverageOn, averageOnlyHistoMenuItemState, this.Name);
            this.averageOnlyHistoMenuItem.Checked = averageOnlyHistoMenuItemState;
        }

        /// <summary>
        /// Saves all five states on every channel click so the whole group persists together.
        /// </summary>
        private void StoreUserInfo()
        {
            framework.UserManager.SaveUserPreference(CombinedOn, this.combinedHistoMenuItem.Checked, this.Name);
            framework.UserManager.SaveUserPreference(RedOn, this.redOnlyHistoMenuItem.Checked, this.Name);
            framework.UserManager.SaveUserPreference(GreenOn, this.greenOnlyHistoMenuItem.Checked, this.Name);
            framework.UserManager.SaveUserPreference(BlueOn, this.blueOnlyHistoMenuItem.Checked, this.Name);
            framework.UserManager.SaveUserPreference(AverageOn, this.averageOnlyHistoMenuItem.Checked, this.Name);
        }

        #endregion

        #region Events Wiring
        /// <summary>
        /// Needs both framework and camera, so it does nothing before Setup.
        /// </summary>
        private void WireEvents()
        {
            if (IsInitialised && !eventsWired)
            {
                autoWhiteTimer.Tick += new System.EventHandler(autoWhiteTimer_Tick);
                autoBlackTimer.Tick += new System.EventHandler(autoBlackTimer_Tick);
                histoTimer.Tick += new System.EventHandler(histoTimer_Tick);
                contrastTimer.Tick += new System.EventHandler(contrastTimer_Tick);

                camera.UnderOverExposureChanged += new CameraHWModel.UnderOverExposureEventHandler(camera_UnderOverExposureChanged);
                camera.AboutToShowSettingsUI += new EventHandler(camera_AboutToShowSettingsUI);
                camera.SettingsUIClosed += new System.EventHandler(this.UpdateFromCamera);

                camera.ActiveCameraChanged += new EventHandler(this.UpdateFromCamera);
                camera.CameraConfigured += new EventHandler(this.UpdateFromCamera);
                camera.ConfigurationLoaded += new EventHandler(this.UpdateFromCamera);
                camera.ColourPixelsChanged += new EventHandler(camera_ColourPixelsChanged);

                framework.GUIManager.ImageViewer.ImageViewerStateChanged += new ImageViewerStateChangedEventHandler(ImageViewer_ImageViewerStateChanged);

                // The guard ensures this was false, so the toggle always sets it to true.
                eventsWired = !eventsWired;
            }
        }

        /// <summary>
        /// Removes handlers from the current camera and framework, so it must run before those
        /// fields change.
        /// </summary>
        private void UnwireEvents()
        {
            if (eventsWired)
            {
                autoWhiteTimer.Tick -= new System.EventHandler(autoWhiteTimer_Tick);
                autoBlackTimer.Tick -= new System.EventHandler(autoBlackTimer_Tick);
                histoTimer.Tick -= new System.EventHandler(histoTimer_Tick);
                contrastTimer.Tick -= new System.EventHandler(contrastTimer_Tick);

                camera.UnderOverExposureChanged -= new CameraHWModel.UnderOverExposureEventHandler(camera_UnderOverExposureChanged);
                camera.AboutToShowSettingsUI -= new System.EventHandler(camera_AboutToShowSettingsUI);
                camera.SettingsUIClosed -= new System.EventHandler(this.UpdateFromCamera);

                camera.ActiveCameraChanged -= new System.EventHandler(this.UpdateFromCamera);
                camera.CameraConfigured -= new System.EventHandler(this.UpdateFromCamera);
                camera.ConfigurationLoaded -= new System.EventHandler(this.UpdateFromCamera);
                camera.ColourPixelsChanged -= new EventHandler(camera_ColourPixelsChanged);

                framework.GUIManager.ImageViewer.ImageViewerStateChanged -= new ImageViewerStateChangedEventHandler(ImageViewer_ImageViewerStateChanged);

                eventsWired = !eventsWired;
            }
        }
        #endregion // Event Wiring

        #region ImageViewer event handling
        private void ImageViewer_ImageViewerStateChanged(object sender, ImageViewerStateChangedEventArgs e)
        {
            // Live re-reads the range and follows the panel state. Configuration, loaded and
            // no-configuration states stop the histogram. Other states leave it as it is.
            switch (e.State)
            {
                case ImageViewerState.Live:
                    UpdateHistogramRangeFromCamera();
                    HistogramTimerEnabled = (histogramPanel.PanelState == ControlPanelState.Open);
                    break;

                case ImageViewerState.Configuration:
                case ImageViewerState.Loaded:
                case ImageViewerState.NoConfiguration:
                    if (HistogramTimerEnabled)
                    {
                        HistogramTimerEnabled = false;
                    }
                    break;

                default:
                    break;
            }
        }
        #endregion // Image viewer event handling


        /// <summary>
        /// A wrapper around m_previousBlackLevel. The white level uses a plain field instead.
        /// </summary>
        private int previousBlackLevel
        {
            get { return m_previousBlackLevel; }
            set { this.m_previousBlackLevel = value; }
        }

        /// <summary>
        /// The histogram timer's Enabled flag, used as the single on/off switch for live histogram
        /// updates.
        /// </summary>
        private bool HistogramTimerEnabled
        {
            get { return histoTimer.Enabled; }
            set { histoTimer.Enabled = value; }
        }
    }
}
