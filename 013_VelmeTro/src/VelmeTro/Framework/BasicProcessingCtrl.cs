/*
 * Builds a user control with two collapsible panels: one holding trackbars, value labels and
 * buttons for brightness, contrast, saturation, hue and gamma, the other holding flip buttons and
 * a rotation spinner. Most layout values are read from the class's resources. The controls are
 * internal so other code in the assembly can read and wire them, since no handlers are attached
 * here.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using VelmeTro.GUI;

namespace VelmeTro.Framework
{
	/// <summary>
	/// UserControl With basic image managing ctrl's
	/// </summary>
	public class BasicProcessingCtrl : System.Windows.Forms.UserControl
	{

		internal RALVONOControlPanel basicProcPanel;		
		private RALVONOLabel brightnessLbl;
		private RALVONOLabel hueLbl;
		private RALVONOLabel contrastLbl;
		private RALVONOLabel satLbl;
		private RALVONOLabel gammaLbl;
		/// <summary>
		/// Brightness, contrast and saturation trackbars span -1000 to 1000 starting at 0, hue
		/// spans -180 to 180, and gamma spans 0 to 1000 starting at 500.
		/// </summary>
		internal RALVONOTrackBar contrastTrackbar;
		internal RALVONOTrackBar satTrackbar;
		internal RALVONOTrackBar hueTrackbar;
		internal RALVONOTrackBar gammaTrackbar;
		internal RALVONOLabel brightnessValueLbl;
		internal RALVONOLabel gammaValueLbl;
		internal RALVONOLabel contrastValueLbl;
		internal RALVONOLabel satValueLbl;
		internal RALVONOLabel hueValueLbl;
		internal RALVONOButton restoreButton;
		internal RALVONOTrackBar brightnessTrackbar;
		internal RALVONOButton flipHorizBtn;
		internal RALVONOButton flipVertBtn;
		internal RALVONOLabel rotateLbl;
		internal RALVONOControlPanel orientationPanel;
		/// <summary>
		/// Limited to 0 through 360.
		/// </summary>
		internal System.Windows.Forms.NumericUpDown rotateUpDown;
		internal RALVONOButton convertToMonoBtn;
		internal RALVONOButton invertColoursBtn;

		/// <summary>
		/// Nothing assigns this, so it stays null and Dispose skips it.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public BasicProcessingCtrl()
		{
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		
		/// <summary>
		/// Layout is suspended and each trackbar and the spinner is put in BeginInit until every
		/// property is set, then resumed with EndInit.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(BasicProcessingCtrl));
			this.basicProcPanel = new VelmeTro.GUI.RALVONOControlPanel();
			this.invertColoursBtn = new VelmeTro.GUI.RALVONOButton();
			this.convertToMonoBtn = new VelmeTro.GUI.RALVONOButton();
			this.restoreButton = new VelmeTro.GUI.RALVONOButton();
			this.hueValueLbl = new VelmeTro.GUI.RALVONOLabel();
			this.satValueLbl = new VelmeTro.GUI.RALVONOLabel();
			this.contrastValueLbl = new VelmeTro.GUI.RALVONOLabel();
			this.gammaValueLbl = new VelmeTro.GUI.RALVONOLabel();
			this.brightnessValueLbl = new VelmeTro.GUI.RALVONOLabel();
			this.gammaTrackbar = new VelmeTro.GUI.RALVONOTrackBar();
			this.hueTrackbar = new VelmeTro.GUI.RALVONOTrackBar();
			this.satTrackbar = new VelmeTro.GUI.RALVONOTrackBar();
			this.contrastTrackbar = new VelmeTro.GUI.RALVONOTrackBar();
			this.brightnessTrackbar = new VelmeTro.GUI.RALVONOTrackBar();
			this.gammaLbl = new VelmeTro.GUI.RALVONOLabel();
			this.satLbl = new VelmeTro.GUI.RALVONOLabel();
			this.contrastLbl = new VelmeTro.GUI.RALVONOLabel();
			this.hueLbl = new VelmeTro.GUI.RALVONOLabel();
			this.brightnessLbl = new VelmeTro.GUI.RALVONOLabel();
			this.orientationPanel = new VelmeTro.GUI.RALVONOControlPanel();
			this.rotateUpDown = new System.Windows.Forms.NumericUpDown();
			this.rotateLbl = new VelmeTro.GUI.RALVONOLabel();
			this.flipVertBtn = new VelmeTro.GUI.RALVONOButton();
			this.flipHorizBtn = new VelmeTro.GUI.RALVONOButton();
			this.basicProcPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gammaTrackbar)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.hueTrackbar)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.satTrackbar)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.contrastTrackbar)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.brightnessTrackbar)).BeginInit();
			this.orientationPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.rotateUpDown)).BeginInit();
			this.SuspendLayout();
			// 
			// basicProcPanel
			// 
			this.basicProcPanel.AccessibleDescription = resources.GetString("basicProcPanel.AccessibleDescription");
			this.basicProcPanel.AccessibleName = resources.GetString("basicProcPanel.AccessibleName");
			this.basicProcPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("basicProcPanel.Anchor")));
			this.basicProcPanel.Animation = true;
			this.basicProcPanel.AutoScroll = ((bool)(resources.GetObject("basicProcPanel.AutoScroll")));
			this.basicProcPanel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("basicProcPanel.AutoScrollMargin")));
			this.basicProcPanel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("basicProcPanel.AutoScrollMinSize")));
			this.basicProcPanel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.basicProcPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("basicProcPanel.BackgroundImage")));
			this.basicProcPanel.CaptionAsLink = false;
			this.basicProcPanel.CaptionLine = true;
			this.basicProcPanel.Controls.Add(this.invertColoursBtn);
			this.basicProcPanel.Controls.Add(this.convertToMonoBtn);
			this.basicProcPanel.Controls.Add(this.restoreButton);
			this.basicProcPanel.Controls.Add(this.hueValueLbl);
			this.basicProcPanel.Controls.Add(this.satValueLbl);
			this.basicProcPanel.Controls.Add(this.contrastValueLbl);
			this.basicProcPanel.Controls.Add(this.gammaValueLbl);
			this.basicProcPanel.Controls.Add(this.brightnessValueLbl);
			this.basicProcPanel.Controls.Add(this.gammaTrackbar);
			this.basicProcPanel.Controls.Add(this.hueTrackbar);
			this.basicProcPanel.Controls.Add(this.satTrackbar);
			this.basicProcPanel.Controls.Add(this.contrastTrackbar);
			this.basicProcPanel.Controls.Add(this.brightnessTrackbar);
			this.basicProcPanel.Controls.Add(this.gammaLbl);
			this.basicProcPanel.Controls.Add(this.satLbl);
			this.basicProcPanel.Controls.Add(this.contrastLbl);
			this.basicProcPanel.Controls.Add(this.hueLbl);
			this.basicProcPanel.Controls.Add(this.brightnessLbl);
			this.basicProcPanel.CornerType = VelmeTro.GUI.RoundedCorner.All;
			this.basicProcPanel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("basicProcPanel.Dock")));
			this.basicProcPanel.Enabled = ((bool)(resources.GetObject("basicProcPanel.Enabled")));
			this.basicProcPanel.ExtendedHeight = 419;
			this.basicProcPanel.Floating = false;
			this.basicProcPanel.FloatingState = false;
			this.basicProcPanel.Font = ((System.Drawing.Font)(resources.GetObject("basicProcPanel.Font")));
			this.basicProcPanel.HelpIcon = false;
			this.basicProcPanel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("basicProcPanel.ImeMode")));
			this.basicProcPanel.RALVONOContextMenu = null;
			this.basicProcPanel.Location = ((System.Drawing.Point)(resources.GetObject("basicProcPanel.Location")));
			this.basicProcPanel.MdiParent = null;
			this.basicProcPanel.Name = "basicProcPanel";
			this.basicProcPanel.Opacity = 0;
			this.basicProcPanel.Owner = null;
			this.basicProcPanel.PanelState = VelmeTro.GUI.ControlPanelState.COLLAPSED;
			this.basicProcPanel.PanelStyle = VelmeTro.GUI.ControlPanelStyle.LIGHT;
			this.basicProcPanel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("basicProcPanel.RightToLeft")));
			this.basicProcPanel.ShowInTaskbar = false;
			this.basicProcPanel.Size = ((System.Drawing.Size)(resources.GetObject("basicProcPanel.Size")));
			this.basicProcPanel.Steps = 3;
			this.basicProcPanel.TabIndex = ((int)(resources.GetObject("basicProcPanel.TabIndex")));
			this.basicProcPanel.Text = resources.GetString("basicProcPanel.Text");
			this.basicProcPanel.TopMost = false;
			this.basicProcPanel.Visible = ((bool)(resources.GetObject("basicProcPanel.Visible")));
			// 
			// invertColoursBtn
			// 
			this.invertColoursBtn.AccessibleDescription = resources.GetString("invertColoursBtn.AccessibleDescription");
			this.invertColoursBtn.AccessibleName = resources.GetString("invertColoursBtn.AccessibleName");
			this.invertColoursBtn.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("invertColoursBtn.Anchor")));
			this.invertColoursBtn.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.invertColoursBtn.CornerType = VelmeTro.GUI.RoundedCorner.All;
			this.invertColoursBtn.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("invertColoursBtn.Dock")));
			this.invertColoursBtn.Enabled = ((bool)(resources.GetObject("invertColoursBtn.Enabled")));
			this.invertColoursBtn.FixAlignment = true;
			this.invertColoursBtn.FixButtonSize = VelmeTro.GUI.ButtonSize.LARGE;
			this.invertColoursBtn.Font = ((System.Drawing.Font)(resources.GetObject("invertColoursBtn.Font")));
			this.invertColoursBtn.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.invertColoursBtn.Image = ((System.Drawing.Image)(resources.GetObject("invertColoursBtn.Image")));
			this.invertColoursBtn.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("invertColoursBtn.ImageAlign")));
			this.invertColoursBtn.ImageIndex = ((int)(resources.GetObject("invertColoursBtn.ImageIndex")));
			this.invertColoursBtn.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("invertColoursBtn.ImeMode")));
			this.invertColoursBtn.RALVONOContextMenu = null;
			this.invertColoursBtn.Location = ((System.Drawing.Point)(resources.GetObject("invertColoursBtn.Location")));
			this.invertColoursBtn.Name = "invertColoursBtn";
			this.invertColoursBtn.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("invertColoursBtn.RightToLeft")));
			this.invertColoursBtn.SecondTextLine = "";
			this.invertColoursBtn.Size = ((System.Drawing.Size)(resources.GetObject("invertColoursBtn.Size")));
			this.invertColoursBtn.TabIndex = ((int)(resources.GetObject("invertColoursBtn.TabIndex")));
			this.invertColoursBtn.Text = resources.GetString("invertColoursBtn.Text");
			this.invertColoursBtn.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("invertColoursBtn.TextAlign")));
			this.invertColoursBtn.Valid = false;
			this.invertColoursBtn.Visible = ((bool)(resources.GetObject("invertColoursBtn.Visible")));
			// 
			// convertToMonoBtn
			// 
			this.convertToMonoBtn.AccessibleDescription = resources.GetString("convertToMonoBtn.AccessibleDescription");
			this.convertToMonoBtn.AccessibleName = resources.GetString("convertToMonoBtn.AccessibleName");
			this.convertToMonoBtn.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("convertToMonoBtn.Anchor")));
			this.convertToMonoBtn.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.convertToMonoBtn.CornerType = VelmeTro.GUI.RoundedCorner.All;
			this.convertToMonoBtn.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("convertToMonoBtn.Dock")));
			this.convertToMonoBtn.Enabled = ((bool)(resources.GetObject("convertToMonoBtn.Enabled")));
			this.convertToMonoBtn.FixAlignment = true;
			this.convertToMonoBtn.FixButtonSize = VelmeTro.GUI.ButtonSize.LARGE;
			this.convertToMonoBtn.Font = ((System.Drawing.Font)(resources.GetObject("convertToMonoBtn.Font")));
			this.convertToMonoBtn.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.convertToMonoBtn.Image = ((System.Drawing.Image)(resources.GetObject("convertToMonoBtn.Image")));
			this.convertToMonoBtn.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("convertToMonoBtn.ImageAlign")));
			this.convertToMonoBtn.ImageIndex = ((int)(resources.GetObject("convertToMonoBtn.ImageIndex")));
			this.convertToMonoBtn.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("convertToMonoBtn.ImeMode")));
			this.convertToMonoBtn.RALVONOContextMenu = null;
			this.convertToMonoBtn.Location = ((System.Drawing.Point)(resources.GetObject("convertToMonoBtn.Location")));
			this.convertToMonoBtn.Name = "convertToMonoBtn";
			this.convertToMonoBtn.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("convertToMonoBtn.RightToLeft")));
			this.convertToMonoBtn.SecondTextLine = "";
			this.convertToMonoBtn.Size = ((System.Drawing.Size)(resources.GetObject("convertToMonoBtn.Size")));
			this.convertToMonoBtn.TabIndex = ((int)(resources.GetObject("convertToMonoBtn.TabIndex")));
			this.convertToMonoBtn.Text = resources.GetString("convertToMonoBtn.Text");
			this.convertToMonoBtn.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("convertToMonoBtn.TextAlign")));
			this.convertToMonoBtn.Valid = false;
			this.convertToMonoBtn.Visible = ((bool)(resources.GetObject("convertToMonoBtn.Visible")));
			// 
			// restoreButton
			// 
			this.restoreButton.AccessibleDescription = resources.GetString("restoreButton.AccessibleDescription");
			this.restoreButton.AccessibleName = resources.GetString("restoreButton.AccessibleName");
			this.restoreButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("restoreButton.Anchor")));
			this.restoreButton.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.restoreButton.CornerType = VelmeTro.GUI.RoundedCorner.All;
			this.restoreButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("restoreButton.Dock")));
			this.restoreButton.Enabled = ((bool)(resources.GetObject("restoreButton.Enabled")));
			this.restoreButton.FixAlignment = true;
			this.restoreButton.FixButtonSize = VelmeTro.GUI.ButtonSize.LARGE;
			this.restoreButton.Font = ((System.Drawing.Font)(resources.GetObject("restoreButton.Font")));
			this.restoreButton.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.restoreButton.Image = ((System.Drawing.Image)(resources.GetObject("restoreButton.Image")));
			this.restoreButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("restoreButton.ImageAlign")));
			this.restoreButton.ImageIndex = ((int)(resources.GetObject("restoreButton.ImageIndex")));
			this.restoreButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("restoreButton.ImeMode")));
			this.restoreButton.RALVONOContextMenu = null;
			this.restoreButton.Location = ((System.Drawing.Point)(resources.GetObject("restoreButton.Location")));
			this.restoreButton.Name = "restoreButton";
			this.restoreButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("restoreButton.RightToLeft")));
			this.restoreButton.SecondTextLine = "";
			this.restoreButton.Size = ((System.Drawing.Size)(resources.GetObject("restoreButton.Size")));
			this.restoreButton.TabIndex = ((int)(resources.GetObject("restoreButton.TabIndex")));
			this.restoreButton.Text = resources.GetString("restoreButton.Text");
			this.restoreButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("restoreButton.TextAlign")));
			this.restoreButton.Valid = false;
			this.restoreButton.Visible = ((bool)(resources.GetObject("restoreButton.Visible")));
			// 
			// hueValueLbl
			// 
			this.hueValueLbl.AccessibleDescription = resources.GetString("hueValueLbl.AccessibleDescription");
			this.hueValueLbl.AccessibleName = resources.GetString("hueValueLbl.AccessibleName");
			this.hueValueLbl.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("hueValueLbl.Anchor")));
			this.hueValueLbl.AutoSize = ((bool)(resources.GetObject("hueValueLbl.AutoSize")));
			this.hueValueLbl.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("hueValueLbl.Dock")));
			this.hueValueLbl.Enabled = ((bool)(resources.GetObject("hueValueLbl.Enabled")));
			this.hueValueLbl.Font = ((System.Drawing.Font)(resources.GetObject("hueValueLbl.Font")));
			this.hueValueLbl.Image = ((System.Drawing.Image)(resources.GetObject("hueValueLbl.Image")));
			this.hueValueLbl.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("hueValueLbl.ImageAlign")));
			this.hueValueLbl.ImageIndex = ((int)(resources.GetObject("hueValueLbl.ImageIndex")));
			this.hueValueLbl.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("hueValueLbl.ImeMode")));
			this.hueValueLbl.RALVONOContextMenu = null;
			this.hueValueLbl.Location = ((System.Drawing.Point)(resources.GetObject("hueValueLbl.Location")));
			this.hueValueLbl.Name = "hueValueLbl";
			this.hueValueLbl.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("hueValueLbl.RightToLeft")));
			this.hueValueLbl.Size = ((System.Drawing.Size)(resources.GetObject("hueValueLbl.Size")));
			this.hueValueLbl.TabIndex = ((int)(resources.GetObject("hueValueLbl.TabIndex")));
			this.hueValueLbl.Text = resources.GetString("hueValueLbl.Text");
			this.hueValueLbl.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("hueValueLbl.TextAlign")));
			this.hueValueLbl.Visible = ((bool)(resources.GetObject("hueValueLbl.Visible")));
			// 
			// satValueLbl
			// 
			this.satValueLbl.AccessibleDescription = resources.GetString("satValueLbl.AccessibleDescription");
			this.satValueLbl.AccessibleName = resources.GetString("satValueLbl.AccessibleName");
			this.satValueLbl.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("satValueLbl.Anchor")));
			this.satValueLbl.AutoSize = ((bool)(resources.GetObject("satValueLbl.AutoSize")));
			this.satValueLbl.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("satValueLbl.Dock")));
			this.satValueLbl.Enabled = ((bool)(resources.GetObject("satValueLbl.Enabled")));
			this.satValueLbl.Font = ((System.Drawing.Font)(resources.GetObject("satValueLbl.Font")));
			this.satValueLbl.Image = ((System.Drawing.Image)(resources.GetObject("satValueLbl.Image")));
			this.satValueLbl.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("satValueLbl.ImageAlign")));
			this.satValueLbl.ImageIndex = ((int)(resources.GetObject("satValueLbl.ImageIndex")));
			this.satValueLbl.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("satValueLbl.ImeMode")));
			this.satValueLbl.RALVONOContextMenu = null;
			this.satValueLbl.Location = ((System.Drawing.Point)(resources.GetObject("satValueLbl.Location")));
			this.satValueLbl.Name = "satValueLbl";
			this.satValueLbl.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("satValueLbl.RightToLeft")));
			this.satValueLbl.Size = ((System.Drawing.Size)(resources.GetObject("satValueLbl.Size")));
			this.satValueLbl.TabIndex = ((int)(resources.GetObject("satValueLbl.TabIndex")));
			this.satValueLbl.Text = resources.GetString("satValueLbl.Text");
			this.satValueLbl.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("satValueLbl.TextAlign")));
			this.satValueLbl.Visible = ((bool)(resources.GetObject("satValueLbl.Visible")));
			// 
			// contrastValueLbl
			// 
			this.contrastValueLbl.AccessibleDescription = resources.GetString("contrastValueLbl.AccessibleDescription");
			this.contrastValueLbl.AccessibleName = resources.GetString("contrastValueLbl.AccessibleName");
			this.contrastValueLbl.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("contrastValueLbl.Anchor")));
			this.contrastValueLbl.AutoSize = ((bool)(resources.GetObject("contrastValueLbl.AutoSize")));
			this.contrastValueLbl.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("contrastValueLbl.Dock")));
			this.contrastValueLbl.Enabled = ((bool)(resources.GetObject("contrastValueLbl.Enabled")));
			this.contrastValueLbl.Font = ((System.Drawing.Font)(resources.GetObject("contrastValueLbl.Font")));
			this.contrastValueLbl.Image = ((System.Drawing.Image)(resources.GetObject("contrastValueLbl.Image")));
			this.contrastValueLbl.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("contrastValueLbl.ImageAlign")));
			this.contrastValueLbl.ImageIndex = ((int)(resources.GetObject("contrastValueLbl.ImageIndex")));
			this.contrastValueLbl.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("contrastValueLbl.ImeMode")));
			this.contrastValueLbl.RALVONOContextMenu = null;
			this.contrastValueLbl.Location = ((System.Drawing.Point)(resources.GetObject("contrastValueLbl.Location")));
			this.contrastValueLbl.Name = "contrastValueLbl";
			this.contrastValueLbl.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("contrastValueLbl.RightToLeft")));
			this.contrastValueLbl.Size = ((System.Drawing.Size)(resources.GetObject("contrastValueLbl.Size")));
			this.contrastValueLbl.TabIndex = ((int)(resources.GetObject("contrastValueLbl.TabIndex")));
			this.contrastValueLbl.Text = resources.GetString("contrastValueLbl.Text");
			this.contrastValueLbl.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("contrastValueLbl.TextAlign")));
			this.contrastValueLbl.Visible = ((bool)(resources.GetObject("contrastValueLbl.Visible")));
			// 
			// gammaValueLbl
			// 
			this.gammaValueLbl.AccessibleDescription = resources.GetString("gammaValueLbl.AccessibleDescription");
			this.gammaValueLbl.AccessibleName = resources.GetString("gammaValueLbl.AccessibleName");
			this.gammaValueLbl.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("gammaValueLbl.Anchor")));
			this.gammaValueLbl.AutoSize = ((bool)(resources.GetObject("gammaValueLbl.AutoSize")));
			this.gammaValueLbl.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("gammaValueLbl.Dock")));
			this.gammaValueLbl.Enabled = ((bool)(resources.GetObject("gammaValueLbl.Enabled")));
			this.gammaValueLbl.Font = ((System.Drawing.Font)(resources.GetObject("gammaValueLbl.Font")));
			this.gammaValueLbl.Image = ((System.Drawing.Image)(resources.GetObject("gammaValueLbl.Image")));
			this.gammaValueLbl.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("gammaValueLbl.ImageAlign")));
			this.gammaValueLbl.ImageIndex = ((int)(resources.GetObject("gammaValueLbl.ImageIndex")));
			this.gammaValueLbl.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("gammaValueLbl.ImeMode")));
			this.gammaValueLbl.RALVONOContextMenu = null;
			this.gammaValueLbl.Location = ((System.Drawing.Point)(resources.GetObject("gammaValueLbl.Location")));
			this.gammaValueLbl.Name = "gammaValueLbl";
			this.gammaValueLbl.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("gammaValueLbl.RightToLeft")));
			this.gammaValueLbl.Size = ((System.Drawing.Size)(resources.GetObject("gammaValueLbl.Size")));
			this.gammaValueLbl.TabIndex = ((int)(resources.GetObject("gammaValueLbl.TabIndex")));
			this.gammaValueLbl.Text = resources.GetString("gammaValueLbl.Text");
			this.gammaValueLbl.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("gammaValueLbl.TextAlign")));
			this.gammaValueLbl.Visible = ((bool)(resources.GetObject("gammaValueLbl.Visible")));
			// 
			// brightnessValueLbl
			// 
			this.brightnessValueLbl.AccessibleDescription = resources.GetString("brightnessValueLbl.AccessibleDescription");
			this.brightnessValueLbl.AccessibleName = resources.GetString("brightnessValueLbl.AccessibleName");
			this.brightnessValueLbl.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("brightnessValueLbl.Anchor")));
			this.brightnessValueLbl.AutoSize = ((bool)(resources.GetObject("brightnessValueLbl.AutoSize")));
			this.brightnessValueLbl.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("brightnessValueLbl.Dock")));
			this.brightnessValueLbl.Enabled = ((bool)(resources.GetObject("brightnessValueLbl.Enabled")));
			this.brightnessValueLbl.Font = ((System.Drawing.Font)(resources.GetObject("brightnessValueLbl.Font")));
			this.brightnessValueLbl.Image = ((System.Drawing.Image)(resources.GetObject("brightnessValueLbl.Image")));
			this.brightnessValueLbl.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("brightnessValueLbl.ImageAlign")));
			this.brightnessValueLbl.ImageIndex = ((int)(resources.GetObject("brightnessValueLbl.ImageIndex")));
			this.brightnessValueLbl.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("brightnessValueLbl.ImeMode")));
			this.brightnessValueLbl.RALVONOContextMenu = null;
			this.brightnessValueLbl.Location = ((System.Drawing.Point)(resources.GetObject("brightnessValueLbl.Location")));
			this.brightnessValueLbl.Name = "brightnessValueLbl";
			this.brightnessValueLbl.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("brightnessValueLbl.RightToLeft")));
			this.brightnessValueLbl.Size = ((System.Drawing.Size)(resources.GetObject("brightnessValueLbl.Size")));
			this.brightnessValueLbl.TabIndex = ((int)(resources.GetObject("brightnessValueLbl.TabIndex")));
			this.brightnessValueLbl.Text = resources.GetString("brightnessValueLbl.Text");
			this.brightnessValueLbl.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("brightnessValueLbl.TextAlign")));
			this.brightnessValueLbl.Visible = ((bool)(resources.GetObject("brightnessValueLbl.Visible")));
			// 
			// gammaTrackbar
			// 
			this.gammaTrackbar.AccessibleDescription = resources.GetString("gammaTrackbar.AccessibleDescription");
			this.gammaTrackbar.AccessibleName = resources.GetString("gammaTrackbar.AccessibleName");
			this.gammaTrackbar.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("gammaTrackbar.Anchor")));
			this.gammaTrackbar.AutoSize = false;
			this.gammaTrackbar.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("gammaTrackbar.BackgroundImage")));
			this.gammaTrackbar.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("gammaTrackbar.Dock")));
			this.gammaTrackbar.Enabled = ((bool)(resources.GetObject("gammaTrackbar.Enabled")));
			this.gammaTrackbar.FillColor = System.Drawing.Color.Empty;
			this.gammaTrackbar.Font = ((System.Drawing.Font)(resources.GetObject("gammaTrackbar.Font")));
			this.gammaTrackbar.GradientFillColor_1 = System.Drawing.Color.Empty;
			this.gammaTrackbar.GradientFillColor_2 = System.Drawing.Color.Empty;
			this.gammaTrackbar.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("gammaTrackbar.ImeMode")));
			this.gammaTrackbar.IsSizeable = false;
			this.gammaTrackbar.RALVONOContextMenu = null;
			this.gammaTrackbar.Location = ((System.Drawing.Point)(resources.GetObject("gammaTrackbar.Location")));
			this.gammaTrackbar.Maximum = 1000;
			this.gammaTrackbar.Minimum = 0;
			this.gammaTrackbar.Name = "gammaTrackbar";
			this.gammaTrackbar.Orientation = ((System.Windows.Forms.Orientation)(resources.GetObject("gammaTrackbar.Orientation")));
			this.gammaTrackbar.RangeHeight = 6;
			this.gammaTrackbar.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("gammaTrackbar.RightToLeft")));
			this.gammaTrackbar.Size = ((System.Drawing.Size)(resources.GetObject("gammaTrackbar.Size")));
			this.gammaTrackbar.TabIndex = ((int)(resources.GetObject("gammaTrackbar.TabIndex")));
			this.gammaTrackbar.Text = resources.GetString("gammaTrackbar.Text");
			this.gammaTrackbar.TickFrequency = 500;
			this.gammaTrackbar.TrackerPos = 131;
			this.gammaTrackbar.TransparentBackround = true;
			this.gammaTrackbar.Value = 500;
			this.gammaTrackbar.ValueWithoutEvent = 500;
			this.gammaTrackbar.Visible = ((bool)(resources.GetObject("gammaTrackbar.Visible")));
			// 
			// hueTrackbar
			// 
			this.hueTrackbar.AccessibleDescription = resources.GetString("hueTrackbar.AccessibleDescription");
			this.hueTrackbar.AccessibleName = resources.GetString("hueTrackbar.AccessibleName");
			this.hueTrackbar.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("hueTrackbar.Anchor")));
			this.hueTrackbar.AutoSize = false;
			this.hueTrackbar.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("hueTrackbar.BackgroundImage")));
			this.hueTrackbar.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("hueTrackbar.Dock")));
			this.hueTrackbar.Enabled = ((bool)(resources.GetObject("hueTrackbar.Enabled")));
			this.hueTrackbar.FillColor = System.Drawing.Color.Empty;
			this.hueTrackbar.Font = ((System.Drawing.Font)(resources.GetObject("hueTrackbar.Font")));
			this.hueTrackbar.GradientFillColor_1 = System.Drawing.Color.Empty;
			this.hueTrackbar.GradientFillColor_2 = System.Drawing.Color.Empty;
			this.hueTrackbar.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("hueTrackbar.ImeMode")));
			this.hueTrackbar.IsSizeable = false;
			this.hueTrackbar.RALVONOContextMenu = null;
			this.hueTrackbar.Location = ((System.Drawing.Point)(resources.GetObject("hueTrackbar.Location")));
			this.hueTrackbar.Maximum = 180;
			this.hueTrackbar.Minimum = -180;
			this.hueTrackbar.Name = "hueTrackbar";
			this.hueTrackbar.Orientation = ((System.Windows.Forms.Orientation)(resources.GetObject("hueTrackbar.Orientation")));
			this.hueTrackbar.RangeHeight = 6;
			this.hueTrackbar.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("hueTrackbar.RightToLeft")));
			this.hueTrackbar.Size = ((System.Drawing.Size)(resources.GetObject("hueTrackbar.Size")));
			this.hueTrackbar.TabIndex = ((int)(resources.GetObject("hueTrackbar.TabIndex")));
			this.hueTrackbar.Text = resources.GetString("hueTrackbar.Text");
			this.hueTrackbar.TickFrequency = 180;
			this.hueTrackbar.TrackerPos = 131;
			this.hueTrackbar.TransparentBackround = true;
			this.hueTrackbar.ValueWithoutEvent = 0;
			this.hueTrackbar.Visible = ((bool)(resources.GetObject("hueTrackbar.Visible")));
			// 
			// satTrackbar
			// 
			this.satTrackbar.AccessibleDescription = resources.GetString("satTrackbar.AccessibleDescription");
			this.satTrackbar.AccessibleName = resources.GetString("satTrackbar.AccessibleName");
			this.satTrackbar.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("satTrackbar.Anchor")));
			this.satTrackbar.AutoSize = false;
			this.satTrackbar.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("satTrackbar.BackgroundImage")));
			this.satTrackbar.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("satTrackbar.Dock")));
			this.satTrackbar.Enabled = ((bool)(resources.GetObject("satTrackbar.Enabled")));
			this.satTrackbar.FillColor = System.Drawing.Color.Empty;
			this.satTrackbar.Font = ((System.Drawing.Font)(resources.GetObject("satTrackbar.Font")));
			this.satTrackbar.GradientFillColor_1 = System.Drawing.Color.Empty;
			this.satTrackbar.GradientFillColor_2 = System.Drawing.Color.Empty;
			this.satTrackbar.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("satTrackbar.ImeMode")));
			this.satTrackbar.IsSizeable = false;
			this.satTrackbar.RALVONOContextMenu = null;
			this.satTrackbar.Location = ((System.Drawing.Point)(resources.GetObject("satTrackbar.Location")));
			this.satTrackbar.Maximum = 1000;
			this.satTrackbar.Minimum = -1000;
			this.satTrackbar.Name = "satTrackbar";
			this.satTrackbar.Orientation = ((System.Windows.Forms.Orientation)(resources.GetObject("satTrackbar.Orientation")));
			this.satTrackbar.RangeHeight = 6;
			this.satTrackbar.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("satTrackbar.RightToLeft")));
			this.satTrackbar.Size = ((System.Drawing.Size)(resources.GetObject("satTrackbar.Size")));
			this.satTrackbar.TabIndex = ((int)(resources.GetObject("satTrackbar.TabIndex")));
			this.satTrackbar.Text = resources.GetString("satTrackbar.Text");
			this.satTrackbar.TickFrequency = 1000;
			this.satTrackbar.TrackerPos = 131;
			this.satTrackbar.TransparentBackround = true;
			this.satTrackbar.ValueWithoutEvent = 0;
			this.satTrackbar.Visible = ((bool)(resources.GetObject("satTrackbar.Visible")));
			// 
			// contrastTrackbar
			// 
			this.contrastTrackbar.AccessibleDescription = resources.GetString("contrastTrackbar.AccessibleDescription");
			this.contrastTrackbar.AccessibleName = resources.GetString("contrastTrackbar.AccessibleName");
			this.contrastTrackbar.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("contrastTrackbar.Anchor")));
			this.contrastTrackbar.AutoSize = false;
			this.contrastTrackbar.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("contrastTrackbar.BackgroundImage")));
			this.contrastTrackbar.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("contrastTrackbar.Dock")));
			this.contrastTrackbar.Enabled = ((bool)(resources.GetObject("contrastTrackbar.Enabled")));
			this.contrastTrackbar.FillColor = System.Drawing.Color.Empty;
			this.contrastTrackbar.Font = ((System.Drawing.Font)(resources.GetObject("contrastTrackbar.Font")));
			this.contrastTrackbar.GradientFillColor_1 = System.Drawing.Color.Empty;
			this.contrastTrackbar.GradientFillColor_2 = System.Drawing.Color.Empty;
			this.contrastTrackbar.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("contrastTrackbar.ImeMode")));
			this.contrastTrackbar.IsSizeable = false;
			this.contrastTrackbar.RALVONOContextMenu = null;
			this.contrastTrackbar.Location = ((System.Drawing.Point)(resources.GetObject("contrastTrackbar.Location")));
			this.contrastTrackbar.Maximum = 1000;
			this.contrastTrackbar.Minimum = -1000;
			this.contrastTrackbar.Name = "contrastTrackbar";
			this.contrastTrackbar.Orientation = ((System.Windows.Forms.Orientation)(resources.GetObject("contrastTrackbar.Orientation")));
			this.contrastTrackbar.RangeHeight = 6;
			this.contrastTrackbar.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("contrastTrackbar.RightToLeft")));
			this.contrastTrackbar.Size = ((System.Drawing.Size)(resources.GetObject("contrastTrackbar.Size")));
			this.contrastTrackbar.TabIndex = ((int)(resources.GetObject("contrastTrackbar.TabIndex")));
			this.contrastTrackbar.Text = resources.GetString("contrastTrackbar.Text");
			this.contrastTrackbar.TickFrequency = 1000;
			this.contrastTrackbar.TrackerPos = 131;
			this.contrastTrackbar.TransparentBackround = true;
			this.contrastTrackbar.ValueWithoutEvent = 0;
			this.contrastTrackbar.Visible = ((bool)(resources.GetObject("contrastTrackbar.Visible")));
			// 
			// brightnessTrackbar
			// 
			this.brightnessTrackbar.AccessibleDescription = resources.GetString("brightnessTrackbar.AccessibleDescription");
			this.brightnessTrackbar.AccessibleName = resources.GetString("brightnessTrackbar.AccessibleName");
			this.brightnessTrackbar.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("brightnessTrackbar.Anchor")));
			this.brightnessTrackbar.AutoSize = false;
			this.brightnessTrackbar.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("brightnessTrackbar.BackgroundImage")));
			this.brightnessTrackbar.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("brightnessTrackbar.Dock")));
			this.brightnessTrackbar.Enabled = ((bool)(resources.GetObject("brightnessTrackbar.Enabled")));
			this.brightnessTrackbar.FillColor = System.Drawing.Color.Empty;
			this.brightnessTrackbar.Font = ((System.Drawing.Font)(resources.GetObject("brightnessTrackbar.Font")));
			this.brightnessTrackbar.GradientFillColor_1 = System.Drawing.Color.Empty;
			this.brightnessTrackbar.GradientFillColor_2 = System.Drawing.Color.Empty;
			this.brightnessTrackbar.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("brightnessTrackbar.ImeMode")));
			this.brightnessTrackbar.IsSizeable = false;
			this.brightnessTrackbar.RALVONOContextMenu = null;
			this.brightnessTrackbar.Location = ((System.Drawing.Point)(resources.GetObject("brightnessTrackbar.Location")));
			this.brightnessTrackbar.Maximum = 1000;
			this.brightnessTrackbar.Minimum = -1000;
			this.brightnessTrackbar.Name = "brightnessTrackbar";
			this.brightnessTrackbar.Orientation = ((System.Windows.Forms.Orientation)(resources.GetObject("brightnessTrackbar.Orientation")));
			this.brightnessTrackbar.RangeHeight = 6;
			this.brightnessTrackbar.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("brightnessTrackbar.RightToLeft")));
			this.brightnessTrackbar.Size = ((System.Drawing.Size)(resources.GetObject("brightnessTrackbar.Size")));
			this.brightnessTrackbar.TabIndex = ((int)(resources.GetObject("brightnessTrackbar.TabIndex")));
			this.brightnessTrackbar.Text = resources.GetString("brightnessTrackbar.Text");
			this.brightnessTrackbar.TickFrequency = 1000;
			this.brightnessTrackbar.TrackerPos = 131;
			this.brightnessTrackbar.TransparentBackround = true;
			this.brightnessTrackbar.ValueWithoutEvent = 0;
			this.brightnessTrackbar.Visible = ((bool)(resources.GetObject("brightnessTrackbar.Visible")));
			// 
			// gammaLbl
			// 
			this.gammaLbl.AccessibleDescription = resources.GetString("gammaLbl.AccessibleDescription");
			this.gammaLbl.AccessibleName = resources.GetString("gammaLbl.AccessibleName");
			this.gammaLbl.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("gammaLbl.Anchor")));
			this.gammaLbl.AutoSize = ((bool)(resources.GetObject("gammaLbl.AutoSize")));
			this.gammaLbl.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("gammaLbl.Dock")));
			this.gammaLbl.Enabled = ((bool)(resources.GetObject("gammaLbl.Enabled")));
			this.gammaLbl.Font = ((System.Drawing.Font)(resources.GetObject("gammaLbl.Font")));
			this.gammaLbl.Image = ((System.Drawing.Image)(resources.GetObject("gammaLbl.Image")));
			this.gammaLbl.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("gammaLbl.ImageAlign")));
			this.gammaLbl.ImageIndex = ((int)(resources.GetObject("gammaLbl.ImageIndex")));
			this.gammaLbl.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("gammaLbl.ImeMode")));
			this.gammaLbl.RALVONOContextMenu = null;
			this.gammaLbl.Location = ((System.Drawing.Point)(resources.GetObject("gammaLbl.Location")));
			this.gammaLbl.Name = "gammaLbl";
			this.gammaLbl.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("gammaLbl.RightToLeft")));
			this.gammaLbl.Size = ((System.Drawing.Size)(resources.GetObject("gammaLbl.Size")));
			this.gammaLbl.TabIndex = ((int)(resources.GetObject("gammaLbl.TabIndex")));
			this.gammaLbl.Text = resources.GetString("gammaLbl.Text");
			this.gammaLbl.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("gammaLbl.TextAlign")));
			this.gammaLbl.Visible = ((bool)(resources.GetObject("gammaLbl.Visible")));
			// 
			// satLbl
			// 
			this.satLbl.AccessibleDescription = resources.GetString("satLbl.AccessibleDescription");
			this.satLbl.AccessibleName = resources.GetString("satLbl.AccessibleName");
			this.satLbl.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("satLbl.Anchor")));
			this.satLbl.AutoSize = ((bool)(resources.GetObject("satLbl.AutoSize")));
			this.satLbl.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("satLbl.Dock")));
			this.satLbl.Enabled = ((bool)(resources.GetObject("satLbl.Enabled")));
			this.satLbl.Font = ((System.Drawing.Font)(resources.GetObject("satLbl.Font")));
			this.satLbl.Image = ((System.Drawing.Image)(resources.GetObject("satLbl.Image")));
			this.satLbl.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("satLbl.ImageAlign")));
			this.satLbl.ImageIndex = ((int)(resources.GetObject("satLbl.ImageIndex")));
			this.satLbl.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("satLbl.ImeMode")));
			this.satLbl.RALVONOContextMenu = null;
			this.satLbl.Location = ((System.Drawing.Point)(resources.GetObject("satLbl.Location")));
			this.satLbl.Name = "satLbl";
			this.satLbl.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("satLbl.RightToLeft")));
			this.satLbl.Size = ((System.Drawing.Size)(resources.GetObject("satLbl.Size")));
			this.satLbl.TabIndex = ((int)(resources.GetObject("satLbl.TabIndex")));
			this.satLbl.Text = resources.GetString("satLbl.Text");
			this.satLbl.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("satLbl.TextAlign")));
			this.satLbl.Visible = ((bool)(resources.GetObject("satLbl.Visible")));
			// 
			// contrastLbl
			// 
			this.contrastLbl.AccessibleDescription = resources.GetString("contrastLbl.AccessibleDescription");
			this.contrastLbl.AccessibleName = resources.GetString("contrastLbl.AccessibleName");
			this.contrastLbl.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("contrastLbl.Anchor")));
			this.contrastLbl.AutoSize = ((bool)(resources.GetObject("contrastLbl.AutoSize")));
			this.contrastLbl.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("contrastLbl.Dock")));
			this.contrastLbl.Enabled = ((bool)(resources.GetObject("contrastLbl.Enabled")));
			this.contrastLbl.Font = ((System.Drawing.Font)(resources.GetObject("contrastLbl.Font")));
			this.contrastLbl.Image = ((System.Drawing.Image)(resources.GetObject("contrastLbl.Image")));
			this.contrastLbl.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("contrastLbl.ImageAlign")));
			this.contrastLbl.ImageIndex = ((int)(resources.GetObject("contrastLbl.ImageIndex")));
			this.contrastLbl.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("contrastLbl.ImeMode")));
			this.contrastLbl.RALVONOContextMenu = null;
			this.contrastLbl.Location = ((System.Drawing.Point)(resources.GetObject("contrastLbl.Location")));
			this.contrastLbl.Name = "contrastLbl";
			this.contrastLbl.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("contrastLbl.RightToLeft")));
			this.contrastLbl.Size = ((System.Drawing.Size)(resources.GetObject("contrastLbl.Size")));
			this.contrastLbl.TabIndex = ((int)(resources.GetObject("contrastLbl.TabIndex")));
			this.contrastLbl.Text = resources.GetString("contrastLbl.Text");
			this.contrastLbl.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("contrastLbl.TextAlign")));
			this.contrastLbl.Visible = ((bool)(resources.GetObject("contrastLbl.Visible")));
			// 
			// hueLbl
			// 
			this.hueLbl.AccessibleDescription = resources.GetString("hueLbl.AccessibleDescription");
			this.hueLbl.AccessibleName = resources.GetString("hueLbl.AccessibleName");
			this.hueLbl.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("hueLbl.Anchor")));
			this.hueLbl.AutoSize = ((bool)(resources.GetObject("hueLbl.AutoSize")));
			this.hueLbl.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("hueLbl.Dock")));
			this.hueLbl.Enabled = ((bool)(resources.GetObject("hueLbl.Enabled")));
			this.hueLbl.Font = ((System.Drawing.Font)(resources.GetObject("hueLbl.Font")));
			this.hueLbl.Image = ((System.Drawing.Image)(resources.GetObject("hueLbl.Image")));
			this.hueLbl.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("hueLbl.ImageAlign")));
			this.hueLbl.ImageIndex = ((int)(resources.GetObject("hueLbl.ImageIndex")));
			this.hueLbl.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("hueLbl.ImeMode")));
			this.hueLbl.RALVONOContextMenu = null;
			this.hueLbl.Location = ((System.Drawing.Point)(resources.GetObject("hueLbl.Location")));
			this.hueLbl.Name = "hueLbl";
			this.hueLbl.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("hueLbl.RightToLeft")));
			this.hueLbl.Size = ((System.Drawing.Size)(resources.GetObject("hueLbl.Size")));
			this.hueLbl.TabIndex = ((int)(resources.GetObject("hueLbl.TabIndex")));
			this.hueLbl.Text = resources.GetString("hueLbl.Text");
			this.hueLbl.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("hueLbl.TextAlign")));
			this.hueLbl.Visible = ((bool)(resources.GetObject("hueLbl.Visible")));
			// 
			// brightnessLbl
			// 
			this.brightnessLbl.AccessibleDescription = resources.GetString("brightnessLbl.AccessibleDescription");
			this.brightnessLbl.AccessibleName = resources.GetString("brightnessLbl.AccessibleName");
			this.brightnessLbl.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("brightnessLbl.Anchor")));
			this.brightnessLbl.AutoSize = ((bool)(resources.GetObject("brightnessLbl.AutoSize")));
			this.brightnessLbl.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("brightnessLbl.Dock")));
			this.brightnessLbl.Enabled = ((bool)(resources.GetObject("brightnessLbl.Enabled")));
			this.brightnessLbl.Font = ((System.Drawing.Font)(resources.GetObject("brightnessLbl.Font")));
			this.brightnessLbl.Image = ((System.Drawing.Image)(resources.GetObject("brightnessLbl.Image")));
			this.brightnessLbl.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("brightnessLbl.ImageAlign")));
			this.brightnessLbl.ImageIndex = ((int)(resources.GetObject("brightnessLbl.ImageIndex")));
			this.brightnessLbl.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("brightnessLbl.ImeMode")));
			this.brightnessLbl.RALVONOContextMenu = null;
			this.brightnessLbl.Location = ((System.Drawing.Point)(resources.GetObject("brightnessLbl.Location")));
			this.brightnessLbl.Name = "brightnessLbl";
			this.brightnessLbl.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("brightnessLbl.RightToLeft")));
			this.brightnessLbl.Size = ((System.Drawing.Size)(resources.GetObject("brightnessLbl.Size")));
			this.brightnessLbl.TabIndex = ((int)(resources.GetObject("brightnessLbl.TabIndex")));
			this.brightnessLbl.Text = resources.GetString("brightnessLbl.Text");
			this.brightnessLbl.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("brightnessLbl.TextAlign")));
			this.brightnessLbl.Visible = ((bool)(resources.GetObject("brightnessLbl.Visible")));
			// 
			// orientationPanel
			// 
			this.orientationPanel.AccessibleDescription = resources.GetString("orientationPanel.AccessibleDescription");
			this.orientationPanel.AccessibleName = resources.GetString("orientationPanel.AccessibleName");
			this.orientationPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("orientationPanel.Anchor")));
			this.orientationPanel.Animation = true;
			this.orientationPanel.AutoScroll = ((bool)(resources.GetObject("orientationPanel.AutoScroll")));
			this.orientationPanel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("orientationPanel.AutoScrollMargin")));
			this.orientationPanel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("orientationPanel.AutoScrollMinSize")));
			this.orientationPanel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.orientationPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("orientationPanel.BackgroundImage")));
			this.orientationPanel.CaptionAsLink = false;
			this.orientationPanel.CaptionLine = true;
			this.orientationPanel.Controls.Add(this.rotateUpDown);
			this.orientationPanel.Controls.Add(this.rotateLbl);
			this.orientationPanel.Controls.Add(this.flipVertBtn);
			this.orientationPanel.Controls.Add(this.flipHorizBtn);
			this.orientationPanel.CornerType = VelmeTro.GUI.RoundedCorner.All;
			this.orientationPanel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("orientationPanel.Dock")));
			this.orientationPanel.Enabled = ((bool)(resources.GetObject("orientationPanel.Enabled")));
			this.orientationPanel.ExtendedHeight = 136;
			this.orientationPanel.Floating = false;
			this.orientationPanel.FloatingState = false;
			this.orientationPanel.Font = ((System.Drawing.Font)(resources.GetObject("orientationPanel.Font")));
			this.orientationPanel.HelpIcon = false;
			this.orientationPanel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("orientationPanel.ImeMode")));
			this.orientationPanel.RALVONOContextMenu = null;
			this.orientationPanel.Location = ((System.Drawing.Point)(resources.GetObject("orientationPanel.Location")));
			this.orientationPanel.MdiParent = null;
			this.orientationPanel.Name = "orientationPanel";
			this.orientationPanel.Opacity = 0;
			this.orientationPanel.Owner = null;
			this.orientationPanel.PanelState = VelmeTro.GUI.ControlPanelState.COLLAPSED;
			this.orientationPanel.PanelStyle = VelmeTro.GUI.ControlPanelStyle.LIGHT;
			this.orientationPanel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("orientationPanel.RightToLeft")));
			this.orientationPanel.ShowInTaskbar = false;
			this.orientationPanel.Size = ((System.Drawing.Size)(resources.GetObject("orientationPanel.Size")));
			this.orientationPanel.Steps = 3;
			this.orientationPanel.TabIndex = ((int)(resources.GetObject("orientationPanel.TabIndex")));
			this.orientationPanel.Text = resources.GetString("orientationPanel.Text");
			this.orientationPanel.TopMost = false;
			this.orientationPanel.Visible = ((bool)(resources.GetObject("orientationPanel.Visible")));
			// 
			// rotateUpDown
			// 
			this.rotateUpDown.AccessibleDescription = resources.GetString("rotateUpDown.AccessibleDescription");
			this.rotateUpDown.AccessibleName = resources.GetString("rotateUpDown.AccessibleName");
			this.rotateUpDown.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("rotateUpDown.Anchor")));
			this.rotateUpDown.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("rotateUpDown.Dock")));
			this.rotateUpDown.Enabled = ((bool)(resources.GetObject("rotateUpDown.Enabled")));
			this.rotateUpDown.Font = ((System.Drawing.Font)(resources.GetObject("rotateUpDown.Font")));
			this.rotateUpDown.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("rotateUpDown.ImeMode")));
			this.rotateUpDown.InterceptArrowKeys = false;
			this.rotateUpDown.Location = ((System.Drawing.Point)(resources.GetObject("rotateUpDown.Location")));
			this.rotateUpDown.Maximum = new System.Decimal(new int[] {
																		 360,
																		 0,
																		 0,
																		 0});
			this.rotateUpDown.Name = "rotateUpDown";
			this.rotateUpDown.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("rotateUpDown.RightToLeft")));
			this.rotateUpDown.Size = ((System.Drawing.Size)(resources.GetObject("rotateUpDown.Size")));
			this.rotateUpDown.TabIndex = ((int)(resources.GetObject("rotateUpDown.TabIndex")));
			this.rotateUpDown.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("rotateUpDown.TextAlign")));
			this.rotateUpDown.ThousandsSeparator = ((bool)(resources.GetObject("rotateUpDown.ThousandsSeparator")));
			this.rotateUpDown.UpDownAlign = ((System.Windows.Forms.LeftRightAlignment)(resources.GetObject("rotateUpDown.UpDownAlign")));
			this.rotateUpDown.Visible = ((bool)(resources.GetObject("rotateUpDown.Visible")));
			// 
			// rotateLbl
			// 
			this.rotateLbl.AccessibleDescription = resources.GetString("rotateLbl.AccessibleDescription");
			this.rotateLbl.AccessibleName = resources.GetString("rotateLbl.AccessibleName");
			this.rotateLbl.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("rotateLbl.Anchor")));
			this.rotateLbl.AutoSize = ((bool)(resources.GetObject("rotateLbl.AutoSize")));
			this.rotateLbl.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("rotateLbl.Dock")));
			this.rotateLbl.Enabled = ((bool)(resources.GetObject("rotateLbl.Enabled")));
			this.rotateLbl.Font = ((System.Drawing.Font)(resources.GetObject("rotateLbl.Font")));
			this.rotateLbl.Image = ((System.Drawing.Image)(resources.GetObject("rotateLbl.Image")));
			this.rotateLbl.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("rotateLbl.ImageAlign")));
			this.rotateLbl.ImageIndex = ((int)(resources.GetObject("rotateLbl.ImageIndex")));
			this.rotateLbl.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("rotateLbl.ImeMode")));
			this.rotateLbl.RALVONOContextMenu = null;
			this.rotateLbl.Location = ((System.Drawing.Point)(resources.GetObject("rotateLbl.Location")));
			this.rotateLbl.Name = "rotateLbl";
			this.rotateLbl.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("rotateLbl.RightToLeft")));
			this.rotateLbl.Size = ((System.Drawing.Size)(resources.GetObject("rotateLbl.Size")));
			this.rotateLbl.TabIndex = ((int)(resources.GetObject("rotateLbl.TabIndex")));
			this.rotateLbl.Text = resources.GetString("rotateLbl.Text");
			this.rotateLbl.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("rotateLbl.TextAlign")));
			this.rotateLbl.Visible = ((bool)(resources.GetObject("rotateLbl.Visible")));
			// 
			// flipVertBtn
			// 
			this.flipVertBtn.AccessibleDescription = resources.GetString("flipVertBtn.AccessibleDescription");
			this.flipVertBtn.AccessibleName = resources.GetString("flipVertBtn.AccessibleName");
			this.flipVertBtn.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("flipVertBtn.Anchor")));
			this.flipVertBtn.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.flipVertBtn.CornerType = VelmeTro.GUI.RoundedCorner.All;
			this.flipVertBtn.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("flipVertBtn.Dock")));
			this.flipVertBtn.Enabled = ((bool)(resources.GetObject("flipVertBtn.Enabled")));
			this.flipVertBtn.FixAlignment = true;
			this.flipVertBtn.FixButtonSize = VelmeTro.GUI.ButtonSize.LARGE;
			this.flipVertBtn.Font = ((System.Drawing.Font)(resources.GetObject("flipVertBtn.Font")));
			this.flipVertBtn.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.flipVertBtn.Image = ((System.Drawing.Image)(resources.GetObject("flipVertBtn.Image")));
			this.flipVertBtn.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("flipVertBtn.ImageAlign")));
			this.flipVertBtn.ImageIndex = ((int)(resources.GetObject("flipVertBtn.ImageIndex")));
			this.flipVertBtn.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("flipVertBtn.ImeMode")));
			this.flipVertBtn.RALVONOContextMenu = null;
			this.flipVertBtn.Location = ((System.Drawing.Point)(resources.GetObject("flipVertBtn.Location")));
			this.flipVertBtn.Name = "flipVertBtn";
			this.flipVertBtn.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("flipVertBtn.RightToLeft")));
			this.flipVertBtn.SecondTextLine = "";
			this.flipVertBtn.Size = ((System.Drawing.Size)(resources.GetObject("flipVertBtn.Size")));
			this.flipVertBtn.TabIndex = ((int)(resources.GetObject("flipVertBtn.TabIndex")));
			this.flipVertBtn.Text = resources.GetString("flipVertBtn.Text");
			this.flipVertBtn.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("flipVertBtn.TextAlign")));
			this.flipVertBtn.Valid = false;
			this.flipVertBtn.Visible = ((bool)(resources.GetObject("flipVertBtn.Visible")));
			// 
			// flipHorizBtn
			// 
			this.flipHorizBtn.AccessibleDescription = resources.GetString("flipHorizBtn.AccessibleDescription");
			this.flipHorizBtn.AccessibleName = resources.GetString("flipHorizBtn.AccessibleName");
			this.flipHorizBtn.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("flipHorizBtn.Anchor")));
			this.flipHorizBtn.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.flipHorizBtn.CornerType = VelmeTro.GUI.RoundedCorner.All;
			this.flipHorizBtn.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("flipHorizBtn.Dock")));
			this.flipHorizBtn.Enabled = ((bool)(resources.GetObject("flipHorizBtn.Enabled")));
			this.flipHorizBtn.FixAlignment = true;
			this.flipHorizBtn.FixButtonSize = VelmeTro.GUI.ButtonSize.LARGE;
			this.flipHorizBtn.Font = ((System.Drawing.Font)(resources.GetObject("flipHorizBtn.Font")));
			this.flipHorizBtn.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.flipHorizBtn.Image = ((System.Drawing.Image)(resources.GetObject("flipHorizBtn.Image")));
			this.flipHorizBtn.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("flipHorizBtn.ImageAlign")));
			this.flipHorizBtn.ImageIndex = ((int)(resources.GetObject("flipHorizBtn.ImageIndex")));
			this.flipHorizBtn.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("flipHorizBtn.ImeMode")));
			this.flipHorizBtn.RALVONOContextMenu = null;
			this.flipHorizBtn.Location = ((System.Drawing.Point)(resources.GetObject("flipHorizBtn.Location")));
			this.flipHorizBtn.Name = "flipHorizBtn";
			this.flipHorizBtn.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("flipHorizBtn.RightToLeft")));
			this.flipHorizBtn.SecondTextLine = "";
			this.flipHorizBtn.Size = ((System.Drawing.Size)(resources.GetObject("flipHorizBtn.Size")));
			this.flipHorizBtn.TabIndex = ((int)(resources.GetObject("flipHorizBtn.TabIndex")));
			this.flipHorizBtn.Text = resources.GetString("flipHorizBtn.Text");
			this.flipHorizBtn.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("flipHorizBtn.TextAlign")));
			this.flipHorizBtn.Valid = false;
			this.flipHorizBtn.Visible = ((bool)(resources.GetObject("flipHorizBtn.Visible")));
			// 
			// BasicProcessingCtrl
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.orientationPanel);
			this.Controls.Add(this.basicProcPanel);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "BasicProcessingCtrl";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.basicProcPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gammaTrackbar)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.hueTrackbar)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.satTrackbar)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.contrastTrackbar)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.brightnessTrackbar)).EndInit();
			this.orientationPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.rotateUpDown)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
