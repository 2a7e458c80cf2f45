using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using VelmeTro.Framework.Resources;

using Leadtools;


namespace VelmeTro.Framework
{
	/// <summary>
	/// Inherits functions to <see cref="LASProcessingCtrl" />. This class implements the processing control for 
	/// educational use.
	/// </summary>
	internal class LASProcessingCtrlEducational : LASProcessingCtrl
	{
		#region Member variables for controls

        private VelmeTro.GUI.RALVONOButton invertButton;
        ///<summary>
        /// Convert to Monochrome.
        /// </summary>
        private VelmeTro.GUI.RALVONOButton convertToMonoBtn;
        ///<summary>
        /// Collapsible panel to house the buttons.
        /// </summary>
        private VelmeTro.GUI.RALVONOControlPanel invertPanel;
        #endregion
		/// <summary>
		/// Default constructor.
		/// </summary>
		public LASProcessingCtrlEducational()
		{
		}

        /// <summary>
        /// Constructor with framework instance.
        /// </summary>
        /// <param name="framework">
        /// Framework instance.
        /// </param>
        public LASProcessingCtrlEducational(IFrameworkServices framework)
            : base(framework)
        {
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            
            //Perform additional initialisation
            invertPanel.PanelStyle = VelmeTro.GUI.ControlPanelStyle.PopupType;
            // Starts collapsed and as a popup, overriding the extended page style set in
            // InitializeComponent.
            invertPanel.Collapse();
            // Hidden in this variant, where this panel adds only invert and monochrome.
            convertToColour.Visible = false;
            // Shortens hsiPanel to end 40 pixels below the top of the intensity control, so with
            // intensity at Y = 120 the extended height is 160. Controls placed lower in that panel
            // fall outside it.
            hsiPanel.ExtendedHeight = intensity.Location.Y + 40;
            
        }

        #region InitializeComponent
        /// <summary>
        /// Designer generated method.
        /// </summary>
		private void InitializeComponent() 
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LASProcessingCtrlEducational));
            this.invertPanel = new VelmeTro.GUI.RALVONOControlPanel();
            this.convertToMonoBtn = new VelmeTro.GUI.RALVONOButton();
            this.invertButton = new VelmeTro.GUI.RALVONOButton();
            ((System.ComponentModel.ISupportInitialize)(this.saturation)).BeginInit();
            this.invertPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // invertPanel
            // 
            this.invertPanel.Animation = true;
            this.invertPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
            this.invertPanel.CaptionAsLink = false;
            this.invertPanel.CaptionLine = true;
            this.invertPanel.Controls.Add(this.invertButton);
            this.invertPanel.Controls.Add(this.convertToMonoBtn);
            this.invertPanel.CornerType = VelmeTro.GUI.RoundedCorner.Small;
            this.invertPanel.ExtendedHeight = 67;
            this.invertPanel.Floating = false;
            this.invertPanel.FloatingState = false;
            resources.ApplyResources(this.invertPanel, "invertPanel");
            this.invertPanel.HelpIcon = false;
            this.invertPanel.RALVONOContextMenu = null;
            this.invertPanel.MdiParent = null;
            this.invertPanel.Name = "invertPanel";
            this.invertPanel.Opacity = 0;
            this.invertPanel.Owner = null;
            this.invertPanel.PanelState = VelmeTro.GUI.ControlPanelState.Extended;
            this.invertPanel.PanelStyle = VelmeTro.GUI.ControlPanelStyle.PageType;
            this.invertPanel.ShowInTaskbar = false;
            this.invertPanel.Steps = 3;
            this.invertPanel.TopMost = false;
            this.invertPanel.UseBackColor = false;
            // 
            // convertToMonoBtn
            // 
            this.convertToMonoBtn.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
            this.convertToMonoBtn.CornerType = VelmeTro.GUI.RoundedCorner.Small;
            this.convertToMonoBtn.FixAlignment = true;
            this.convertToMonoBtn.FixButtonSize = VelmeTro.GUI.ButtonSize.Large;
            resources.ApplyResources(this.convertToMonoBtn, "convertToMonoBtn");
            this.convertToMonoBtn.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.convertToMonoBtn.RALVONOContextMenu = null;
            this.convertToMonoBtn.Name = "convertToMonoBtn";
            this.convertToMonoBtn.SecondTextLine = "";
            this.convertToMonoBtn.UseVisualStyleBackColor = false;
            this.convertToMonoBtn.Valid = false;
            this.convertToMonoBtn.Click += new System.EventHandler(this.convertToMonoBtn_Click);
            // 
            // invertButton
            // 
            this.invertButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
            this.invertButton.CornerType = VelmeTro.GUI.RoundedCorner.Small;
            this.invertButton.FixAlignment = true;
            this.invertButton.FixButtonSize = VelmeTro.GUI.ButtonSize.Large;
            resources.ApplyResources(this.invertButton, "invertButton");
            this.invertButton.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.invertButton.RALVONOContextMenu = null;
            this.invertButton.Name = "invertButton";
            this.invertButton.SecondTextLine = "";
            this.invertButton.UseVisualStyleBackColor = false;
            this.invertButton.Valid = false;
            this.invertButton.Click += new System.EventHandler(this.invertButton_Click);
            // 
            // LASProcessingCtrlEducational
            // 
            this.Controls.Add(this.invertPanel);
            this.Name = "LASProcessingCtrlEducational";
            ((System.ComponentModel.ISupportInitialize)(this.saturation)).EndInit();
            this.invertPanel.ResumeLayout(false);
            this.invertPanel.PerformLayout();
            this.ResumeLayout(false);

		}
		#endregion

        #region CreateTabPage
        /// <summary>
        /// Overriden method to create the tab page. Only called once into 
        /// lifetime of an object.
        /// </summary>
        protected override void CreateTabPage()
        {
            // The base tab page is built first, and the invert panel is then added to tabPage with
            // index 2.
            base.CreateTabPage();
            //Need additional controls
            tabPage.AddCollapsiblePanel(invertPanel, 2);
        }
        #endregion

        #region invertButton_Click
        /// <summary>
        /// Invert the image.
        /// </summary>
        /// <param name="sender">
        /// Sender invoking event.
        /// </param>
        /// <param name="e">
        /// Information about the event.
        /// </param>
        private void invertButton_Click(object sender, System.EventArgs e)
        {
            // The resets must stay between Unsubscribe and Subscribe. CloneIntermediate runs
            // before them and again after Process, and the image shown is processed.
            Unsubscribe();
            CloneIntermediate();
            currentProcessing = CurrentProcessing.None;
            ResetHueSaturationIntensity();
            ResetBrightnessContrastGamma();
            ResetRotation();
            Subscribe();

            Leadtools.ImageProcessing.Color.InvertCommand command = new Leadtools.ImageProcessing.Color.InvertCommand();
            Process(command);
            CloneIntermediate();
            DisplayImage(processed);
        }
        #endregion

        #region EnableAllControls
        /// <summary>
        /// Overriden method of <see cref="LASProcessingCtrl" /> class. Enable/Disable the controls sensitive to image loading.
        /// </summary>
        /// <param name="enable">
        /// true if controls are to be enabled, otherwise false if controls are to be disabled.
        /// </param>
        protected override void EnableAllControls(bool enable)
        {
            // Both buttons follow the same flag as the base controls.
            base.EnableAllControls(enable);
            invertButton.Enabled = enable;
            convertToMonoBtn.Enabled = enable;
        }
        #endregion

        #region convertToMonoBtn_Click
        /// <summary>
        /// Convert image to monochrome by setting the saturation to the lowest value.
        /// </summary>
        /// <param name="sender">
        /// Sender invoking event.
        /// </param>
        /// <param name="e">
        /// Information about the event.
        /// </param>
        private void convertToMonoBtn_Click(object sender, System.EventArgs e)
        {
            // No processing runs here. The image changes only through whatever reacts to the
            // saturation value.
            saturation.Value = saturation.Minimum;
        }
        #endregion
        
    }
}
