/*
 * Builds a form with one tab page of preference controls: three store radio buttons, three recall
 * radio buttons, an image-mode pair and an undo checkbox, each group in its own rounded panel.
 * Text, layout and most properties load from the resource file, keyed by control name, so renaming
 * a control means renaming its resource entries. Defaults are always-store, ask-recall, live-after
 * and undo enabled.
 */
using System.Drawing;
using System.Windows.Forms;
using VelmeTro.GUI;
using System.ComponentModel;
using VelmeTro.Framework;

namespace VelmeTro.Framework
{
	/// <summary>
	/// Preferences page for the store and recall settings
	/// </summary>
	public class prefTabPage : System.Windows.Forms.Form
	{
		/// <summary>
		/// Internal so other code in this assembly can read the chosen options.
		/// </summary>
		internal VelmeTro.GUI.RALVONORadioButton alwaysStoreRadioBtn;
		internal VelmeTro.GUI.RALVONORadioButton askStoreRadioBtn;
		internal VelmeTro.GUI.RALVONORadioButton neverStoreRadioBtn;
		internal VelmeTro.GUI.RALVONORadioButton alwaysRecallRadioBtn;
		internal VelmeTro.GUI.RALVONORadioButton askRecallRadioBtn;
		internal VelmeTro.GUI.RALVONORadioButton neverRecallRadioBtn;
		internal VelmeTro.GUI.RALVONORadioButton liveAfterRadioBtn;
		internal VelmeTro.GUI.RALVONORadioButton stillAfterRadioBtn;
		internal VelmeTro.GUI.RALVONOCheckBox enableUndoCheckbox;
		private VelmeTro.GUI.RALVONOControlPanel storePanel;
		private VelmeTro.GUI.RALVONOControlPanel recallPanel;
		private VelmeTro.GUI.RALVONOLabel ralvonoLabel1;
		internal VelmeTro.GUI.RALVONOTabControl tabControl;
		internal System.Windows.Forms.TabPage storeAndRecallTabPage;
        private VelmeTro.GUI.RALVONOControlPanel ImageMode;
        private VelmeTro.GUI.RALVONOControlPanel UndoRecall;
        private System.ComponentModel.Container components = null;

		/// <summary>
		/// Constructor
		/// </summary>
		public prefTabPage():base()
		{
			// Creates every control, so the fields stay null until this returns.
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed components are released only on explicit disposal, not from the finalizer.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(prefTabPage));
            this.tabControl = new VelmeTro.GUI.RALVONOTabControl();
            this.storeAndRecallTabPage = new System.Windows.Forms.TabPage();
            this.recallPanel = new VelmeTro.GUI.RALVONOControlPanel();
            this.neverRecallRadioBtn = new VelmeTro.GUI.RALVONORadioButton();
            this.askRecallRadioBtn = new VelmeTro.GUI.RALVONORadioButton();
            this.alwaysRecallRadioBtn = new VelmeTro.GUI.RALVONORadioButton();
            this.ImageMode = new VelmeTro.GUI.RALVONOControlPanel();
            this.stillAfterRadioBtn = new VelmeTro.GUI.RALVONORadioButton();
            this.liveAfterRadioBtn = new VelmeTro.GUI.RALVONORadioButton();
            this.UndoRecall = new VelmeTro.GUI.RALVONOControlPanel();
            this.enableUndoCheckbox = new VelmeTro.GUI.RALVONOCheckBox();
            this.storePanel = new VelmeTro.GUI.RALVONOControlPanel();
            this.neverStoreRadioBtn = new VelmeTro.GUI.RALVONORadioButton();
            this.askStoreRadioBtn = new VelmeTro.GUI.RALVONORadioButton();
            this.alwaysStoreRadioBtn = new VelmeTro.GUI.RALVONORadioButton();
            this.ralvonoLabel1 = new VelmeTro.GUI.RALVONOLabel();
            this.tabControl.SuspendLayout();
            this.storeAndRecallTabPage.SuspendLayout();
            this.recallPanel.SuspendLayout();
            this.ImageMode.SuspendLayout();
            this.UndoRecall.SuspendLayout();
            this.storePanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl
            // 
            this.tabControl.AccessibleDescription = resources.GetString("tabControl.AccessibleDescription");
            this.tabControl.AccessibleName = resources.GetString("tabControl.AccessibleName");
            this.tabControl.AdditionalButton = false;
            this.tabControl.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("tabControl.Anchor")));
            this.tabControl.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("tabControl.BackgroundImage")));
            this.tabControl.Controls.Add(this.storeAndRecallTabPage);
            this.tabControl.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("tabControl.Dock")));
            this.tabControl.Enabled = ((bool)(resources.GetObject("tabControl.Enabled")));
            this.tabControl.Font = ((System.Drawing.Font)(resources.GetObject("tabControl.Font")));
            this.tabControl.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("tabControl.ImeMode")));
            this.tabControl.ItemSize = ((System.Drawing.Size)(resources.GetObject("tabControl.ItemSize")));
            this.tabControl.RALVONOContextMenu = null;
            this.tabControl.Location = ((System.Drawing.Point)(resources.GetObject("tabControl.Location")));
            this.tabControl.Name = "tabControl";
            this.tabControl.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("tabControl.RightToLeft")));
            this.tabControl.SelectedIndex = 0;
            this.tabControl.ShowToolTips = ((bool)(resources.GetObject("tabControl.ShowToolTips")));
            this.tabControl.Size = ((System.Drawing.Size)(resources.GetObject("tabControl.Size")));
            this.tabControl.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            this.tabControl.TabIndex = ((int)(resources.GetObject("tabControl.TabIndex")));
            this.tabControl.Text = resources.GetString("tabControl.Text");
            this.tabControl.Visible = ((bool)(resources.GetObject("tabControl.Visible")));
            // 
            // storeAndRecallTabPage
            // 
            this.storeAndRecallTabPage.AccessibleDescription = resources.GetString("storeAndRecallTabPage.AccessibleDescription");
            this.storeAndRecallTabPage.AccessibleName = resources.GetString("storeAndRecallTabPage.AccessibleName");
            this.storeAndRecallTabPage.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("storeAndRecallTabPage.Anchor")));
            this.storeAndRecallTabPage.AutoScroll = ((bool)(resources.GetObject("storeAndRecallTabPage.AutoScroll")));
            this.storeAndRecallTabPage.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("storeAndRecallTabPage.AutoScrollMargin")));
            this.storeAndRecallTabPage.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("storeAndRecallTabPage.AutoScrollMinSize")));
            this.storeAndRecallTabPage.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(166)))), ((int)(((byte)(161)))));
            this.storeAndRecallTabPage.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("storeAndRecallTabPage.BackgroundImage")));
            this.storeAndRecallTabPage.Controls.Add(this.recallPanel);
            this.storeAndRecallTabPage.Controls.Add(this.ImageMode);
            this.storeAndRecallTabPage.Controls.Add(this.UndoRecall);
            this.storeAndRecallTabPage.Controls.Add(this.storePanel);
            this.storeAndRecallTabPage.Controls.Add(this.ralvonoLabel1);
            this.storeAndRecallTabPage.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("storeAndRecallTabPage.Dock")));
            this.storeAndRecallTabPage.Enabled = ((bool)(resources.GetObject("storeAndRecallTabPage.Enabled")));
            this.storeAndRecallTabPage.Font = ((System.Drawing.Font)(resources.GetObject("storeAndRecallTabPage.Font")));
            this.storeAndRecallTabPage.ImageIndex = ((int)(resources.GetObject("storeAndRecallTabPage.ImageIndex")));
            this.storeAndRecallTabPage.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("storeAndRecallTabPage.ImeMode")));
            this.storeAndRecallTabPage.Location = ((System.Drawing.Point)(resources.GetObject("storeAndRecallTabPage.Location")));
            this.storeAndRecallTabPage.Name = "storeAndRecallTabPage";
            this.storeAndRecallTabPage.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("storeAndRecallTabPage.RightToLeft")));
            this.storeAndRecallTabPage.Size = ((System.Drawing.Size)(resources.GetObject("storeAndRecallTabPage.Size")));
            this.storeAndRecallTabPage.TabIndex = ((int)(resources.GetObject("storeAndRecallTabPage.TabIndex")));
            this.storeAndRecallTabPage.Text = resources.GetString("storeAndRecallTabPage.Text");
            this.storeAndRecallTabPage.ToolTipText = resources.GetString("storeAndRecallTabPage.ToolTipText");
            this.storeAndRecallTabPage.Visible = ((bool)(resources.GetObject("storeAndRecallTabPage.Visible")));
            // 
            // recallPanel
            // 
            this.recallPanel.AccessibleDescription = resources.GetString("recallPanel.AccessibleDescription");
            this.recallPanel.AccessibleName = resources.GetString("recallPanel.AccessibleName");
            this.recallPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("recallPanel.Anchor")));
            this.recallPanel.Animation = true;
            this.recallPanel.AutoScroll = ((bool)(resources.GetObject("recallPanel.AutoScroll")));
            this.recallPanel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("recallPanel.AutoScrollMargin")));
            this.recallPanel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("recallPanel.AutoScrollMinSize")));
            this.recallPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
            this.recallPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("recallPanel.BackgroundImage")));
            this.recallPanel.CaptionLine = true;
            this.recallPanel.Controls.Add(this.neverRecallRadioBtn);
            this.recallPanel.Controls.Add(this.askRecallRadioBtn);
            this.recallPanel.Controls.Add(this.alwaysRecallRadioBtn);
            this.recallPanel.CornerType = VelmeTro.GUI.RoundedCorner.Round;
            this.recallPanel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("recallPanel.Dock")));
            this.recallPanel.Enabled = ((bool)(resources.GetObject("recallPanel.Enabled")));
            this.recallPanel.ExtendedHeight = 145;
            this.recallPanel.Floating = false;
            this.recallPanel.FloatingState = false;
            this.recallPanel.Font = ((System.Drawing.Font)(resources.GetObject("recallPanel.Font")));
            this.recallPanel.HelpIcon = false;
            this.recallPanel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("recallPanel.ImeMode")));
            this.recallPanel.RALVONOContextMenu = null;
            this.recallPanel.Location = ((System.Drawing.Point)(resources.GetObject("recallPanel.Location")));
            this.recallPanel.MdiParent = null;
            this.recallPanel.Name = "recallPanel";
            this.recallPanel.Owner = null;
            this.recallPanel.PanelState = VelmeTro.GUI.ControlPanelState.Normal;
            this.recallPanel.PanelStyle = VelmeTro.GUI.ControlPanelStyle.GroupBox;
            this.recallPanel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("recallPanel.RightToLeft")));
            this.recallPanel.ShowInTaskbar = false;
            this.recallPanel.Size = ((System.Drawing.Size)(resources.GetObject("recallPanel.Size")));
            this.recallPanel.Steps = 3;
            this.recallPanel.TabIndex = ((int)(resources.GetObject("recallPanel.TabIndex")));
            this.recallPanel.Text = resources.GetString("recallPanel.Text");
            this.recallPanel.TopMost = false;
            this.recallPanel.Visible = ((bool)(resources.GetObject("recallPanel.Visible")));
            // 
            // neverRecallRadioBtn
            // 
            this.neverRecallRadioBtn.AccessibleDescription = resources.GetString("neverRecallRadioBtn.AccessibleDescription");
            this.neverRecallRadioBtn.AccessibleName = resources.GetString("neverRecallRadioBtn.AccessibleName");
            this.neverRecallRadioBtn.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("neverRecallRadioBtn.Anchor")));
            this.neverRecallRadioBtn.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
            this.neverRecallRadioBtn.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("neverRecallRadioBtn.Dock")));
            this.neverRecallRadioBtn.Enabled = ((bool)(resources.GetObject("neverRecallRadioBtn.Enabled")));
            this.neverRecallRadioBtn.Font = ((System.Drawing.Font)(resources.GetObject("neverRecallRadioBtn.Font")));
            this.neverRecallRadioBtn.ForeColor = System.Drawing.Color.Black;
            this.neverRecallRadioBtn.Image = ((System.Drawing.Image)(resources.GetObject("neverRecallRadioBtn.Image")));
            this.neverRecallRadioBtn.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("neverRecallRadioBtn.ImageAlign")));
            this.neverRecallRadioBtn.ImageIndex = ((int)(resources.GetObject("neverRecallRadioBtn.ImageIndex")));
            this.neverRecallRadioBtn.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("neverRecallRadioBtn.ImeMode")));
            this.neverRecallRadioBtn.RALVONOContextMenu = null;
            this.neverRecallRadioBtn.Location = ((System.Drawing.Point)(resources.GetObject("neverRecallRadioBtn.Location")));
            this.neverRecallRadioBtn.Name = "neverRecallRadioBtn";
            this.neverRecallRadioBtn.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("neverRecallRadioBtn.RightToLeft")));
            this.neverRecallRadioBtn.Size = ((System.Drawing.Size)(resources.GetObject("neverRecallRadioBtn.Size")));
            this.neverRecallRadioBtn.TabIndex = ((int)(resources.GetObject("neverRecallRadioBtn.TabIndex")));
            this.neverRecallRadioBtn.Text = resources.GetString("neverRecallRadioBtn.Text");
            this.neverRecallRadioBtn.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("neverRecallRadioBtn.TextAlign")));
            this.neverRecallRadioBtn.Visible = ((bool)(resources.GetObject("neverRecallRadioBtn.Visible")));
            // 
            // askRecallRadioBtn
            // 
            this.askRecallRadioBtn.AccessibleDescription = resources.GetString("askRecallRadioBtn.AccessibleDescription");
            this.askRecallRadioBtn.AccessibleName = resources.GetString("askRecallRadioBtn.AccessibleName");
            this.askRecallRadioBtn.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("askRecallRadioBtn.Anchor")));
            this.askRecallRadioBtn.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
            this.askRecallRadioBtn.Checked = true;
            this.askRecallRadioBtn.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("askRecallRadioBtn.Dock")));
            this.askRecallRadioBtn.Enabled = ((bool)(resources.GetObject("askRecallRadioBtn.Enabled")));
            this.askRecallRadioBtn.Font = ((System.Drawing.Font)(resources.GetObject("askRecallRadioBtn.Font")));
            this.askRecallRadioBtn.ForeColor = System.Drawing.Color.Black;
            this.askRecallRadioBtn.Image = ((System.Drawing.Image)(resources.GetObject("askRecallRadioBtn.Image")));
            this.askRecallRadioBtn.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("askRecallRadioBtn.ImageAlign")));
            this.askRecallRadioBtn.ImageIndex = ((int)(resources.GetObject("askRecallRadioBtn.ImageIndex")));
            this.askRecallRadioBtn.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("askRecallRadioBtn.ImeMode")));
            this.askRecallRadioBtn.RALVONOContextMenu = null;
            this.askRecallRadioBtn.Location = ((System.Drawing.Point)(resources.GetObject("askRecallRadioBtn.Location")));
            this.askRecallRadioBtn.Name = "askRecallRadioBtn";
            this.askRecallRadioBtn.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("askRecallRadioBtn.RightToLeft")));
            this.askRecallRadioBtn.Size = ((System.Drawing.Size)(resources.GetObject("askRecallRadioBtn.Size")));
            this.askRecallRadioBtn.TabIndex = ((int)(resources.GetObject("askRecallRadioBtn.TabIndex")));
            this.askRecallRadioBtn.TabStop = true;
            this.askRecallRadioBtn.Text = resources.GetString("askRecallRadioBtn.Text");
            this.askRecallRadioBtn.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("askRecallRadioBtn.TextAlign")));
            this.askRecallRadioBtn.Visible = ((bool)(resources.GetObject("askRecallRadioBtn.Visible")));
            // 
            // alwaysRecallRadioBtn
            // 
            this.alwaysRecallRadioBtn.AccessibleDescription = resources.GetString("alwaysRecallRadioBtn.AccessibleDescription");
            this.alwaysRecallRadioBtn.AccessibleName = resources.GetString("alwaysRecallRadioBtn.AccessibleName");
            this.alwaysRecallRadioBtn.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("alwaysRecallRadioBtn.Anchor")));
            this.alwaysRecallRadioBtn.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
            this.alwaysRecallRadioBtn.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("alwaysRecallRadioBtn.Dock")));
            this.alwaysRecallRadioBtn.Enabled = ((bool)(resources.GetObject("alwaysRecallRadioBtn.Enabled")));
            this.alwaysRecallRadioBtn.Font = ((System.Drawing.Font)(resources.GetObject("alwaysRecallRadioBtn.Font")));
            this.alwaysRecallRadioBtn.ForeColor = System.Drawing.Color.Black;
            this.alwaysRecallRadioBtn.Image = ((System.Drawing.Image)(resources.GetObject("alwaysRecallRadioBtn.Image")));
            this.alwaysRecallRadioBtn.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("alwaysRecallRadioBtn.ImageAlign")));
            this.alwaysRecallRadioBtn.ImageIndex = ((int)(resources.GetObject("alwaysRecallRadioBtn.ImageIndex")));
            this.alwaysRecallRadioBtn.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("alwaysRecallRadioBtn.ImeMode")));
            this.alwaysRecallRadioBtn.RALVONOContextMenu = null;
            this.alwaysRecallRadioBtn.Location = ((System.Drawing.Point)(resources.GetObject("alwaysRecallRadioBtn.Location")));
            this.alwaysRecallRadioBtn.Name = "alwaysRecallRadioBtn";
            this.alwaysRecallRadioBtn.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("alwaysRecallRadioBtn.RightToLeft")));
            this.alwaysRecallRadioBtn.Size = ((System.Drawing.Size)(resources.GetObject("alwaysRecallRadioBtn.Size")));
            this.alwaysRecallRadioBtn.TabIndex = ((int)(resources.GetObject("alwaysRecallRadioBtn.TabIndex")));
            this.alwaysRecallRadioBtn.Text = resources.GetString("alwaysRecallRadioBtn.Text");
            this.alwaysRecallRadioBtn.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("alwaysRecallRadioBtn.TextAlign")));
            this.alwaysRecallRadioBtn.Visible = ((bool)(resources.GetObject("alwaysRecallRadioBtn.Visible")));
            // 
            // ImageMode
            // 
            this.ImageMode.AccessibleDescription = resources.GetString("ImageMode.AccessibleDescription");
            this.ImageMode.AccessibleName = resources.GetString("ImageMode.AccessibleName");
            this.ImageMode.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ImageMode.Anchor")));
            this.ImageMode.Animation = true;
            this.ImageMode.AutoScroll = ((bool)(resources.GetObject("ImageMode.AutoScroll")));
            this.ImageMode.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("ImageMode.AutoScrollMargin")));
            this.ImageMode.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("ImageMode.AutoScrollMinSize")));
            this.ImageMode.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
            this.ImageMode.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ImageMode.BackgroundImage")));
            this.ImageMode.CaptionLine = true;
            this.ImageMode.Controls.Add(this.stillAfterRadioBtn);
            this.ImageMode.Controls.Add(this.liveAfterRadioBtn);
            this.ImageMode.CornerType = VelmeTro.GUI.RoundedCorner.Round;
            this.ImageMode.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ImageMode.Dock")));
            this.ImageMode.Enabled = ((bool)(resources.GetObject("ImageMode.Enabled")));
            this.ImageMode.ExtendedHeight = 109;
            this.ImageMode.Floating = false;
            this.ImageMode.FloatingState = false;
            this.ImageMode.Font = ((System.Drawing.Font)(resources.GetObject("ImageMode.Font")));
            this.ImageMode.HelpIcon = false;
            this.ImageMode.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ImageMode.ImeMode")));
            this.ImageMode.RALVONOContextMenu = null;
            this.ImageMode.Location = ((System.Drawing.Point)(resources.GetObject("ImageMode.Location")));
            this.ImageMode.MdiParent = null;
            this.ImageMode.Name = "ImageMode";
            this.ImageMode.Owner = null;
            this.ImageMode.PanelState = VelmeTro.GUI.ControlPanelState.Normal;
            this.ImageMode.PanelStyle = VelmeTro.GUI.ControlPanelStyle.GroupBox;
            this.ImageMode.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ImageMode.RightToLeft")));
            this.ImageMode.ShowInTaskbar = false;
            this.ImageMode.Size = ((System.Drawing.Size)(resources.GetObject("ImageMode.Size")));
            this.ImageMode.Steps = 3;
            this.ImageMode.TabIndex = ((int)(resources.GetObject("ImageMode.TabIndex")));
            this.ImageMode.Text = resources.GetString("ImageMode.Text");
            this.ImageMode.TopMost = false;
            this.ImageMode.Visible = ((bool)(resources.GetObject("ImageMode.Visible")));
            // 
            // stillAfterRadioBtn
            // 
            this.stillAfterRadioBtn.AccessibleDescription = resources.GetString("stillAfterRadioBtn.AccessibleDescription");
            this.stillAfterRadioBtn.AccessibleName = resources.GetString("stillAfterRadioBtn.AccessibleName");
            this.stillAfterRadioBtn.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("stillAfterRadioBtn.Anchor")));
            this.stillAfterRadioBtn.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
            this.stillAfterRadioBtn.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("stillAfterRadioBtn.Dock")));
            this.stillAfterRadioBtn.Enabled = ((bool)(resources.GetObject("stillAfterRadioBtn.Enabled")));
            this.stillAfterRadioBtn.Font = ((System.Drawing.Font)(resources.GetObject("stillAfterRadioBtn.Font")));
            this.stillAfterRadioBtn.ForeColor = System.Drawing.Color.Black;
            this.stillAfterRadioBtn.Image = ((System.Drawing.Image)(resources.GetObject("stillAfterRadioBtn.Image")));
            this.stillAfterRadioBtn.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("stillAfterRadioBtn.ImageAlign")));
            this.stillAfterRadioBtn.ImageIndex = ((int)(resources.GetObject("stillAfterRadioBtn.ImageIndex")));
            this.stillAfterRadioBtn.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("stillAfterRadioBtn.ImeMode")));
            this.stillAfterRadioBtn.RALVONOContextMenu = null;
            this.stillAfterRadioBtn.Location = ((System.Drawing.Point)(resources.GetObject("stillAfterRadioBtn.Location")));
            this.stillAfterRadioBtn.Name = "stillAfterRadioBtn";
            this.stillAfterRadioBtn.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("stillAfterRadioBtn.RightToLeft")));
            this.stillAfterRadioBtn.Size = ((System.Drawing.Size)(resources.GetObject("stillAfterRadioBtn.Size")));
            this.stillAfterRadioBtn.TabIndex = ((int)(resources.GetObject("stillAfterRadioBtn.TabIndex")));
            this.stillAfterRadioBtn.Text = resources.GetString("stillAfterRadioBtn.Text");
            this.stillAfterRadioBtn.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("stillAfterRadioBtn.TextAlign")));
            this.stillAfterRadioBtn.Visible = ((bool)(resources.GetObject("stillAfterRadioBtn.Visible")));
            // 
            // liveAfterRadioBtn
            // 
            this.liveAfterRadioBtn.AccessibleDescription = resources.GetString("liveAfterRadioBtn.AccessibleDescription");
            this.liveAfterRadioBtn.AccessibleName = resources.GetString("liveAfterRadioBtn.AccessibleName");
            this.liveAfterRadioBtn.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("liveAfterRadioBtn.Anchor")));
            this.liveAfterRadioBtn.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
            this.liveAfterRadioBtn.Checked = true;
            this.liveAfterRadioBtn.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("liveAfterRadioBtn.Dock")));
            this.liveAfterRadioBtn.Enabled = ((bool)(resources.GetObject("liveAfterRadioBtn.Enabled")));
            this.liveAfterRadioBtn.Font = ((System.Drawing.Font)(resources.GetObject("liveAfterRadioBtn.Font")));
            this.liveAfterRadioBtn.ForeColor = System.Drawing.Color.Black;
            this.liveAfterRadioBtn.Image = ((System.Drawing.Image)(resources.GetObject("liveAfterRadioBtn.Image")));
            this.liveAfterRadioBtn.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("liveAfterRadioBtn.ImageAlign")));
            this.liveAfterRadioBtn.ImageIndex = ((int)(resources.GetObject("liveAfterRadioBtn.ImageIndex")));
            this.liveAfterRadioBtn.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("liveAfterRadioBtn.ImeMode")));
            this.liveAfterRadioBtn.RALVONOContextMenu = null;
            this.liveAfterRadioBtn.Location = ((System.Drawing.Point)(resources.GetObject("liveAfterRadioBtn.Location")));
            this.liveAfterRadioBtn.Name = "liveAfterRadioBtn";
            this.liveAfterRadioBtn.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("liveAfterRadioBtn.RightToLeft")));
            this.liveAfterRadioBtn.Size = ((System.Drawing.Size)(resources.GetObject("liveAfterRadioBtn.Size")));
            this.liveAfterRadioBtn.TabIndex = ((int)(resources.GetObject("liveAfterRadioBtn.TabIndex")));
            this.liveAfterRadioBtn.TabStop = true;
            this.liveAfterRadioBtn.Text = resources.GetString("liveAfterRadioBtn.Text");
            this.liveAfterRadioBtn.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("liveAfterRadioBtn.TextAlign")));
            this.liveAfterRadioBtn.Visible = ((bool)(resources.GetObject("liveAfterRadioBtn.Visible")));
            // 
            // UndoRecall
            // 
            this.UndoRecall.AccessibleDescription = resources.GetString("UndoRecall.AccessibleDescription");
            this.UndoRecall.AccessibleName = resources.GetString("UndoRecall.AccessibleName");
            this.UndoRecall.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("UndoRecall.Anchor")));
            this.UndoRecall.Animation = true;
            this.UndoRecall.AutoScroll = ((bool)(resources.GetObject("UndoRecall.AutoScroll")));
            this.UndoRecall.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("UndoRecall.AutoScrollMargin")));
            this.UndoRecall.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("UndoRecall.AutoScrollMinSize")));
            this.UndoRecall.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
            this.UndoRecall.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("UndoRecall.BackgroundImage")));
            this.UndoRecall.CaptionLine = true;
            this.UndoRecall.Controls.Add(this.enableUndoCheckbox);
            this.UndoRecall.CornerType = VelmeTro.GUI.RoundedCorner.Round;
            this.UndoRecall.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("UndoRecall.Dock")));
            this.UndoRecall.Enabled = ((bool)(resources.GetObject("UndoRecall.Enabled")));
            this.UndoRecall.ExtendedHeight = 109;
            this.UndoRecall.Floating = false;
            this.UndoRecall.FloatingState = false;
            this.UndoRecall.Font = ((System.Drawing.Font)(resources.GetObject("UndoRecall.Font")));
            this.UndoRecall.HelpIcon = false;
            this.UndoRecall.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("UndoRecall.ImeMode")));
            this.UndoRecall.RALVONOContextMenu = null;
            this.UndoRecall.Location = ((System.Drawing.Point)(resources.GetObject("UndoRecall.Location")));
            this.UndoRecall.MdiParent = null;
            this.UndoRecall.Name = "UndoRecall";
            this.UndoRecall.Owner = null;
            this.UndoRecall.PanelState = VelmeTro.GUI.ControlPanelState.Normal;
            this.UndoRecall.PanelStyle = VelmeTro.GUI.ControlPanelStyle.GroupBox;
            this.UndoRecall.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("UndoRecall.RightToLeft")));
            this.UndoRecall.ShowInTaskbar = false;
            this.UndoRecall.Size = ((System.Drawing.Size)(resources.GetObject("UndoRecall.Size")));
            this.UndoRecall.Steps = 3;
            this.UndoRecall.TabIndex = ((int)(resources.GetObject("UndoRecall.TabIndex")));
            this.UndoRecall.Text = resources.GetString("UndoRecall.Text");
            this.UndoRecall.TopMost = false;
            this.UndoRecall.Visible = ((bool)(resources.GetObject("UndoRecall.Visible")));
            // 
            // enableUndoCheckbox
            // 
            this.enableUndoCheckbox.AccessibleDescription = resources.GetString("enableUndoCheckbox.AccessibleDescription");
            this.enableUndoCheckbox.AccessibleName = resources.GetString("enableUndoCheckbox.AccessibleName");
            this.enableUndoCheckbox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("enableUndoCheckbox.Anchor")));
            this.enableUndoCheckbox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
            this.enableUndoCheckbox.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("enableUndoCheckbox.CheckAlign")));
            this.enableUndoCheckbox.Checked = true;
            this.enableUndoCheckbox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.enableUndoCheckbox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("enableUndoCheckbox.Dock")));
            this.enableUndoCheckbox.Enabled = ((bool)(resources.GetObject("enableUndoCheckbox.Enabled")));
            this.enableUndoCheckbox.Font = ((System.Drawing.Font)(resources.GetObject("enableUndoCheckbox.Font")));
            this.enableUndoCheckbox.ForeColor = System.Drawing.Color.Black;
            this.enableUndoCheckbox.Image = ((System.Drawing.Image)(resources.GetObject("enableUndoCheckbox.Image")));
            this.enableUndoCheckbox.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("enableUndoCheckbox.ImageAlign")));
            this.enableUndoCheckbox.ImageIndex = ((int)(resources.GetObject("enableUndoCheckbox.ImageIndex")));
            this.enableUndoCheckbox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("enableUndoCheckbox.ImeMode")));
            this.enableUndoCheckbox.RALVONOContextMenu = null;
            this.enableUndoCheckbox.Location = ((System.Drawing.Point)(resources.GetObject("enableUndoCheckbox.Location")));
            this.enableUndoCheckbox.Name = "enableUndoCheckbox";
            this.enableUndoCheckbox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("enableUndoCheckbox.RightToLeft")));
            this.enableUndoCheckbox.Size = ((System.Drawing.Size)(resources.GetObject("enableUndoCheckbox.Size")));
            this.enableUndoCheckbox.TabIndex = ((int)(resources.GetObject("enableUndoCheckbox.TabIndex")));
            this.enableUndoCheckbox.Text = resources.GetString("enableUndoCheckbox.Text");
            this.enableUndoCheckbox.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("enableUndoCheckbox.TextAlign")));
            this.enableUndoCheckbox.Visible = ((bool)(resources.GetObject("enableUndoCheckbox.Visible")));
            // 
            // storePanel
            // 
            this.storePanel.AccessibleDescription = resources.GetString("storePanel.AccessibleDescription");
            this.storePanel.AccessibleName = resources.GetString("storePanel.AccessibleName");
            this.storePanel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("storePanel.Anchor")));
            this.storePanel.Animation = true;
            this.storePanel.AutoScroll = ((bool)(resources.GetObject("storePanel.AutoScroll")));
            this.storePanel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("storePanel.AutoScrollMargin")));
            this.storePanel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("storePanel.AutoScrollMinSize")));
            this.storePanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
            this.storePanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("storePanel.BackgroundImage")));
            this.storePanel.CaptionLine = true;
            this.storePanel.Controls.Add(this.neverStoreRadioBtn);
            this.storePanel.Controls.Add(this.askStoreRadioBtn);
            this.storePanel.Controls.Add(this.alwaysStoreRadioBtn);
            this.storePanel.CornerType = VelmeTro.GUI.RoundedCorner.Round;
            this.storePanel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("storePanel.Dock")));
            this.storePanel.Enabled = ((bool)(resources.GetObject("storePanel.Enabled")));
            this.storePanel.ExtendedHeight = 146;
            this.storePanel.Floating = false;
            this.storePanel.FloatingState = false;
            this.storePanel.Font = ((System.Drawing.Font)(resources.GetObject("storePanel.Font")));
            this.storePanel.HelpIcon = false;
            this.storePanel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("storePanel.ImeMode")));
            this.storePanel.RALVONOContextMenu = null;
            this.storePanel.Location = ((System.Drawing.Point)(resources.GetObject("storePanel.Location")));
            this.storePanel.MdiParent = null;
            this.storePanel.Name = "storePanel";
            this.storePanel.Owner = null;
            this.storePanel.PanelState = VelmeTro.GUI.ControlPanelState.Normal;
            this.storePanel.PanelStyle = VelmeTro.GUI.ControlPanelStyle.GroupBox;
            this.storePanel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("storePanel.RightToLeft")));
            this.storePanel.ShowInTaskbar = false;
            this.storePanel.Size = ((System.Drawing.Size)(resources.GetObject("storePanel.Size")));
            this.storePanel.Steps = 3;
            this.storePanel.TabIndex = ((int)(resources.GetObject("storePanel.TabIndex")));
            this.storePanel.Text = resources.GetString("storePanel.Text");
            this.storePanel.TopMost = false;
            this.storePanel.Visible = ((bool)(resources.GetObject("storePanel.Visible")));
            // 
            // neverStoreRadioBtn
            // 
            this.neverStoreRadioBtn.AccessibleDescription = resources.GetString("neverStoreRadioBtn.AccessibleDescription");
            this.neverStoreRadioBtn.AccessibleName = resources.GetString("neverStoreRadioBtn.AccessibleName");
            this.neverStoreRadioBtn.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("neverStoreRadioBtn.Anchor")));
            this.neverStoreRadioBtn.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
            this.neverStoreRadioBtn.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("neverStoreRadioBtn.Dock")));
            this.neverStoreRadioBtn.Enabled = ((bool)(resources.GetObject("neverStoreRadioBtn.Enabled")));
            this.neverStoreRadioBtn.Font = ((System.Drawing.Font)(resources.GetObject("neverStoreRadioBtn.Font")));
            this.neverStoreRadioBtn.ForeColor = System.Drawing.Color.Black;
            this.neverStoreRadioBtn.Image = ((System.Drawing.Image)(resources.GetObject("neverStoreRadioBtn.Image")));
            this.neverStoreRadioBtn.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("neverStoreRadioBtn.ImageAlign")));
            this.neverStoreRadioBtn.ImageIndex = ((int)(resources.GetObject("neverStoreRadioBtn.ImageIndex")));
            this.neverStoreRadioBtn.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("neverStoreRadioBtn.ImeMode")));
            this.neverStoreRadioBtn.RALVONOContextMenu = null;
            this.neverStoreRadioBtn.Location = ((System.Drawing.Point)(resources.GetObject("neverStoreRadioBtn.Location")));
            this.neverStoreRadioBtn.Name = "neverStoreRadioBtn";
            this.neverStoreRadioBtn.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("neverStoreRadioBtn.RightToLeft")));
            this.neverStoreRadioBtn.Size = ((System.Drawing.Size)(resources.GetObject("neverStoreRadioBtn.Size")));
            this.neverStoreRadioBtn.TabIndex = ((int)(resources.GetObject("neverStoreRadioBtn.TabIndex")));
            this.neverStoreRadioBtn.Text = resources.GetString("neverStoreRadioBtn.Text");
            this.neverStoreRadioBtn.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("neverStoreRadioBtn.TextAlign")));
            this.neverStoreRadioBtn.Visible = ((bool)(resources.GetObject("neverStoreRadioBtn.Visible")));
            // 
            // askStoreRadioBtn
            // 
            this.askStoreRadioBtn.AccessibleDescription = resources.GetString("askStoreRadioBtn.AccessibleDescription");
            this.askStoreRadioBtn.AccessibleName = resources.GetString("askStoreRadioBtn.AccessibleName");
            this.askStoreRadioBtn.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("askStoreRadioBtn.Anchor")));
            this.askStoreRadioBtn.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
            this.askStoreRadioBtn.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("askStoreRadioBtn.Dock")));
            this.askStoreRadioBtn.Enabled = ((bool)(resources.GetObject("askStoreRadioBtn.Enabled")));
            this.askStoreRadioBtn.Font = ((System.Drawing.Font)(resources.GetObject("askStoreRadioBtn.Font")));
            this.askStoreRadioBtn.ForeColor = System.Drawing.Color.Black;
            this.askStoreRadioBtn.Image = ((System.Drawing.Image)(resources.GetObject("askStoreRadioBtn.Image")));
            this.askStoreRadioBtn.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("askStoreRadioBtn.ImageAlign")));
            this.askStoreRadioBtn.ImageIndex = ((int)(resources.GetObject("askStoreRadioBtn.ImageIndex")));
            this.askStoreRadioBtn.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("askStoreRadioBtn.ImeMode")));
            this.askStoreRadioBtn.RALVONOContextMenu = null;
            this.askStoreRadioBtn.Location = ((System.Drawing.Point)(resources.GetObject("askStoreRadioBtn.Location")));
            this.askStoreRadioBtn.Name = "askStoreRadioBtn";
            this.askStoreRadioBtn.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("askStoreRadioBtn.RightToLeft")));
            this.askStoreRadioBtn.Size = ((System.Drawing.Size)(resources.GetObject("askStoreRadioBtn.Size")));
            this.askStoreRadioBtn.TabIndex = ((int)(resources.GetObject("askStoreRadioBtn.TabIndex")));
            this.askStoreRadioBtn.Text = resources.GetString("askStoreRadioBtn.Text");
            this.askStoreRadioBtn.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("askStoreRadioBtn.TextAlign")));
            this.askStoreRadioBtn.Visible = ((bool)(resources.GetObject("askStoreRadioBtn.Visible")));
            // 
            // alwaysStoreRadioBtn
            // 
            this.alwaysStoreRadioBtn.AccessibleDescription = resources.GetString("alwaysStoreRadioBtn.AccessibleDescription");
            this.alwaysStoreRadioBtn.AccessibleName = resources.GetString("alwaysStoreRadioBtn.AccessibleName");
            this.alwaysStoreRadioBtn.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("alwaysStoreRadioBtn.Anchor")));
            this.alwaysStoreRadioBtn.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
            this.alwaysStoreRadioBtn.Checked = true;
            this.alwaysStoreRadioBtn.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("alwaysStoreRadioBtn.Dock")));
            this.alwaysStoreRadioBtn.Enabled = ((bool)(resources.GetObject("alwaysStoreRadioBtn.Enabled")));
            this.alwaysStoreRadioBtn.Font = ((System.Drawing.Font)(resources.GetObject("alwaysStoreRadioBtn.Font")));
            this.alwaysStoreRadioBtn.ForeColor = System.Drawing.Color.Black;
            this.alwaysStoreRadioBtn.Image = ((System.Drawing.Image)(resources.GetObject("alwaysStoreRadioBtn.Image")));
            this.alwaysStoreRadioBtn.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("alwaysStoreRadioBtn.ImageAlign")));
            this.alwaysStoreRadioBtn.ImageIndex = ((int)(resources.GetObject("alwaysStoreRadioBtn.ImageIndex")));
            this.alwaysStoreRadioBtn.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("alwaysStoreRadioBtn.ImeMode")));
            this.alwaysStoreRadioBtn.RALVONOContextMenu = null;
            this.alwaysStoreRadioBtn.Location = ((System.Drawing.Point)(resources.GetObject("alwaysStoreRadioBtn.Location")));
            this.alwaysStoreRadioBtn.Name = "alwaysStoreRadioBtn";
            this.alwaysStoreRadioBtn.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("alwaysStoreRadioBtn.RightToLeft")));
            this.alwaysStoreRadioBtn.Size = ((System.Drawing.Size)(resources.GetObject("alwaysStoreRadioBtn.Size")));
            this.alwaysStoreRadioBtn.TabIndex = ((int)(resources.GetObject("alwaysStoreRadioBtn.TabIndex")));
            this.alwaysStoreRadioBtn.TabStop = true;
            this.alwaysStoreRadioBtn.Text = resources.GetString("alwaysStoreRadioBtn.Text");
            this.alwaysStoreRadioBtn.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("alwaysStoreRadioBtn.TextAlign")));
            this.alwaysStoreRadioBtn.Visible = ((bool)(resources.GetObject("alwaysStoreRadioBtn.Visible")));
            // 
            // ralvonoLabel1
            // 
            this.ralvonoLabel1.AccessibleDescription = resources.GetString("ralvonoLabel1.AccessibleDescription");
            this.ralvonoLabel1.AccessibleName = resources.GetString("ralvonoLabel1.AccessibleName");
            this.ralvonoLabel1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ralvonoLabel1.Anchor")));
            this.ralvonoLabel1.AutoSize = ((bool)(resources.GetObject("ralvonoLabel1.AutoSize")));
            this.ralvonoLabel1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ralvonoLabel1.Dock")));
            this.ralvonoLabel1.Enabled = ((bool)(resources.GetObject("ralvonoLabel1.Enabled")));
            this.ralvonoLabel1.Font = ((System.Drawing.Font)(resources.GetObject("ralvonoLabel1.Font")));
            this.ralvonoLabel1.Image = ((System.Drawing.Image)(resources.GetObject("ralvonoLabel1.Image")));
            this.ralvonoLabel1.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ralvonoLabel1.ImageAlign")));
            this.ralvonoLabel1.ImageIndex = ((int)(resources.GetObject("ralvonoLabel1.ImageIndex")));
            this.ralvonoLabel1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ralvonoLabel1.ImeMode")));
            this.ralvonoLabel1.RALVONOContextMenu = null;
            this.ralvonoLabel1.Location = ((System.Drawing.Point)(resources.GetObject("ralvonoLabel1.Location")));
            this.ralvonoLabel1.Name = "ralvonoLabel1";
            this.ralvonoLabel1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ralvonoLabel1.RightToLeft")));
            this.ralvonoLabel1.Size = ((System.Drawing.Size)(resources.GetObject("ralvonoLabel1.Size")));
            this.ralvonoLabel1.TabIndex = ((int)(resources.GetObject("ralvonoLabel1.TabIndex")));
            this.ralvonoLabel1.Text = resources.GetString("ralvonoLabel1.Text");
            this.ralvonoLabel1.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ralvonoLabel1.TextAlign")));
            this.ralvonoLabel1.Visible = ((bool)(resources.GetObject("ralvonoLabel1.Visible")));
            // 
            // prefTabPage
            // 
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
            this.Controls.Add(this.tabControl);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
            this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
            this.Name = "prefTabPage";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
            this.Text = resources.GetString("$this.Text");
            this.tabControl.ResumeLayout(false);
            this.storeAndRecallTabPage.ResumeLayout(false);
            this.recallPanel.ResumeLayout(false);
            this.ImageMode.ResumeLayout(false);
            this.UndoRecall.ResumeLayout(false);
            this.storePanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
		#endregion
	}
}
