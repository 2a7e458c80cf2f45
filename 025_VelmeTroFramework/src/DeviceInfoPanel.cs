/*
 * Hosts a docked RALVONOControlPanel holding a read-only description text box, a recall button and
 * an undo button. When the panel's ExtendedChanged event fires, the handler lays out the three
 * controls inside it and then shows the recall button.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using VelmeTro.GUI;
using VelmeTro.General;
using VelmeTro.Framework;

namespace VelmeTro.Framework
{
	/// <summary>
	/// Panel showing the description of a stored device state with recall and undo buttons.
	/// </summary>
	public class DeviceInfoPanel : System.Windows.Forms.UserControl
	{
		internal VelmeTro.GUI.RALVONOControlPanel storeRecallPanel;
		internal VelmeTro.GUI.RALVONOTextBox deviceDesc;
		internal VelmeTro.GUI.RALVONOButton recallBtn;
		internal VelmeTro.GUI.RALVONOButton undoButton;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
	
		public DeviceInfoPanel()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Runs after InitializeComponent, so this font replaces the one loaded from resources
			// there.
			deviceDesc.Font = FontHelper.F02_Medium;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The designer container is disposed only on explicit disposal; the base call runs in
			// both cases.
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
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(DeviceInfoPanel));
			this.storeRecallPanel = new VelmeTro.GUI.RALVONOControlPanel();
			this.recallBtn = new VelmeTro.GUI.RALVONOButton();
			this.undoButton = new VelmeTro.GUI.RALVONOButton();
			this.deviceDesc = new VelmeTro.GUI.RALVONOTextBox();
			this.storeRecallPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// storeRecallPanel
			// 
			this.storeRecallPanel.AccessibleDescription = resources.GetString("storeRecallPanel.AccessibleDescription");
			this.storeRecallPanel.AccessibleName = resources.GetString("storeRecallPanel.AccessibleName");
			this.storeRecallPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("storeRecallPanel.Anchor")));
			this.storeRecallPanel.Animation = true;
			this.storeRecallPanel.AutoScroll = ((bool)(resources.GetObject("storeRecallPanel.AutoScroll")));
			this.storeRecallPanel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("storeRecallPanel.AutoScrollMargin")));
			this.storeRecallPanel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("storeRecallPanel.AutoScrollMinSize")));
			this.storeRecallPanel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.storeRecallPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("storeRecallPanel.BackgroundImage")));
			this.storeRecallPanel.CaptionLine = true;
			this.storeRecallPanel.Controls.Add(this.recallBtn);
			this.storeRecallPanel.Controls.Add(this.undoButton);
			this.storeRecallPanel.Controls.Add(this.deviceDesc);
			this.storeRecallPanel.CornerType = VelmeTro.GUI.RoundedCorner.One;
			this.storeRecallPanel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("storeRecallPanel.Dock")));
			this.storeRecallPanel.Enabled = ((bool)(resources.GetObject("storeRecallPanel.Enabled")));
			this.storeRecallPanel.ExtendedHeight = 410;
			this.storeRecallPanel.Floating = false;
			this.storeRecallPanel.FloatingState = false;
			this.storeRecallPanel.Font = ((System.Drawing.Font)(resources.GetObject("storeRecallPanel.Font")));
			this.storeRecallPanel.HelpIcon = false;
			this.storeRecallPanel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("storeRecallPanel.ImeMode")));
			this.storeRecallPanel.RALVONOContextMenu = null;
			this.storeRecallPanel.Location = ((System.Drawing.Point)(resources.GetObject("storeRecallPanel.Location")));
			this.storeRecallPanel.MdiParent = null;
			this.storeRecallPanel.Name = "storeRecallPanel";
			this.storeRecallPanel.Owner = null;
			this.storeRecallPanel.PanelState = VelmeTro.GUI.ControlPanelState.Docked;
			this.storeRecallPanel.PanelStyle = VelmeTro.GUI.ControlPanelStyle.Normal;
			this.storeRecallPanel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("storeRecallPanel.RightToLeft")));
			this.storeRecallPanel.ShowInTaskbar = false;
			this.storeRecallPanel.Size = ((System.Drawing.Size)(resources.GetObject("storeRecallPanel.Size")));
			this.storeRecallPanel.Steps = 3;
			this.storeRecallPanel.TabIndex = ((int)(resources.GetObject("storeRecallPanel.TabIndex")));
			this.storeRecallPanel.Text = resources.GetString("storeRecallPanel.Text");
			this.storeRecallPanel.TopMost = false;
			this.storeRecallPanel.Visible = ((bool)(resources.GetObject("storeRecallPanel.Visible")));
			this.storeRecallPanel.ExtendedChanged += new System.EventHandler(this.storeRecallPanel_ExtendedChanged);
			// 
			// recallBtn
			// 
			this.recallBtn.AccessibleDescription = resources.GetString("recallBtn.AccessibleDescription");
			this.recallBtn.AccessibleName = resources.GetString("recallBtn.AccessibleName");
			this.recallBtn.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("recallBtn.Anchor")));
			this.recallBtn.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.recallBtn.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("recallBtn.Dock")));
			this.recallBtn.Enabled = ((bool)(resources.GetObject("recallBtn.Enabled")));
			this.recallBtn.FixAlignment = true;
			this.recallBtn.FixButtonSize = VelmeTro.GUI.ButtonSize.Small;
			this.recallBtn.Font = ((System.Drawing.Font)(resources.GetObject("recallBtn.Font")));
			this.recallBtn.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.recallBtn.Image = ((System.Drawing.Image)(resources.GetObject("recallBtn.Image")));
			this.recallBtn.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("recallBtn.ImageAlign")));
			this.recallBtn.ImageIndex = ((int)(resources.GetObject("recallBtn.ImageIndex")));
			this.recallBtn.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("recallBtn.ImeMode")));
			this.recallBtn.RALVONOContextMenu = null;
			this.recallBtn.Location = ((System.Drawing.Point)(resources.GetObject("recallBtn.Location")));
			this.recallBtn.Name = "recallBtn";
			this.recallBtn.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("recallBtn.RightToLeft")));
			this.recallBtn.SecondTextLine = "";
			this.recallBtn.Size = ((System.Drawing.Size)(resources.GetObject("recallBtn.Size")));
			this.recallBtn.TabIndex = ((int)(resources.GetObject("recallBtn.TabIndex")));
			this.recallBtn.Text = resources.GetString("recallBtn.Text");
			this.recallBtn.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("recallBtn.TextAlign")));
			this.recallBtn.Valid = false;
			this.recallBtn.Visible = ((bool)(resources.GetObject("recallBtn.Visible")));
			// 
			// undoButton
			// 
			this.undoButton.AccessibleDescription = resources.GetString("undoButton.AccessibleDescription");
			this.undoButton.AccessibleName = resources.GetString("undoButton.AccessibleName");
			this.undoButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("undoButton.Anchor")));
			this.undoButton.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.undoButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("undoButton.Dock")));
			this.undoButton.Enabled = ((bool)(resources.GetObject("undoButton.Enabled")));
			this.undoButton.FixAlignment = true;
			this.undoButton.FixButtonSize = VelmeTro.GUI.ButtonSize.Small;
			this.undoButton.Font = ((System.Drawing.Font)(resources.GetObject("undoButton.Font")));
			this.undoButton.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.undoButton.Image = ((System.Drawing.Image)(resources.GetObject("undoButton.Image")));
			this.undoButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("undoButton.ImageAlign")));
			this.undoButton.ImageIndex = ((int)(resources.GetObject("undoButton.ImageIndex")));
			this.undoButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("undoButton.ImeMode")));
			this.undoButton.RALVONOContextMenu = null;
			this.undoButton.Location = ((System.Drawing.Point)(resources.GetObject("undoButton.Location")));
			this.undoButton.Name = "undoButton";
			this.undoButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("undoButton.RightToLeft")));
			this.undoButton.SecondTextLine = "";
			this.undoButton.Size = ((System.Drawing.Size)(resources.GetObject("undoButton.Size")));
			this.undoButton.TabIndex = ((int)(resources.GetObject("undoButton.TabIndex")));
			this.undoButton.Text = resources.GetString("undoButton.Text");
			this.undoButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("undoButton.TextAlign")));
			this.undoButton.Valid = false;
			this.undoButton.Visible = ((bool)(resources.GetObject("undoButton.Visible")));
			// 
			// deviceDesc
			// 
			this.deviceDesc.AccessibleDescription = resources.GetString("deviceDesc.AccessibleDescription");
			this.deviceDesc.AccessibleName = resources.GetString("deviceDesc.AccessibleName");
			this.deviceDesc.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("deviceDesc.Anchor")));
			this.deviceDesc.AutoSize = ((bool)(resources.GetObject("deviceDesc.AutoSize")));
			this.deviceDesc.AutoSubmit = true;
			this.deviceDesc.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(224)), ((System.Byte)(223)), ((System.Byte)(218)));
			this.deviceDesc.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceDesc.BackgroundImage")));
			this.deviceDesc.Border = true;
			this.deviceDesc.BorderColorBottom = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(128)), ((System.Byte)(128)));
			this.deviceDesc.BorderColorTop = System.Drawing.Color.FromArgb(((System.Byte)(35)), ((System.Byte)(39)), ((System.Byte)(46)));
			this.deviceDesc.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("deviceDesc.Dock")));
			this.deviceDesc.Enabled = ((bool)(resources.GetObject("deviceDesc.Enabled")));
			this.deviceDesc.Font = ((System.Drawing.Font)(resources.GetObject("deviceDesc.Font")));
			this.deviceDesc.ForeColor = System.Drawing.Color.Black;
			this.deviceDesc.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("deviceDesc.ImeMode")));
			this.deviceDesc.RALVONOContextMenu = null;
			this.deviceDesc.Location = ((System.Drawing.Point)(resources.GetObject("deviceDesc.Location")));
			this.deviceDesc.MaxLength = ((int)(resources.GetObject("deviceDesc.MaxLength")));
			this.deviceDesc.Multiline = ((bool)(resources.GetObject("deviceDesc.Multiline")));
			this.deviceDesc.Name = "deviceDesc";
			this.deviceDesc.PasswordChar = ((char)(resources.GetObject("deviceDesc.PasswordChar")));
			this.deviceDesc.ReadOnly = true;
			this.deviceDesc.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("deviceDesc.RightToLeft")));
			this.deviceDesc.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("deviceDesc.ScrollBars")));
			this.deviceDesc.Size = ((System.Drawing.Size)(resources.GetObject("deviceDesc.Size")));
			this.deviceDesc.SubmitInterval = 2000;
			this.deviceDesc.TabIndex = ((int)(resources.GetObject("deviceDesc.TabIndex")));
			this.deviceDesc.Text = resources.GetString("deviceDesc.Text");
			this.deviceDesc.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("deviceDesc.TextAlign")));
			this.deviceDesc.Visible = ((bool)(resources.GetObject("deviceDesc.Visible")));
			this.deviceDesc.WordWrap = ((bool)(resources.GetObject("deviceDesc.WordWrap")));
			// 
			// DeviceInfoPanel
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.storeRecallPanel);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "DeviceInfoPanel";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.storeRecallPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		internal void storeRecallPanel_ExtendedChanged(object sender, EventArgs e)
		{
			// Layout runs before the recall button is shown; undo button visibility is left
			// unchanged here.
			RecalculateControlPositions();
			recallBtn.Visible = true;
		}
		// Recalculates the positions of these controls in order to not overlap
		private void RecalculateControlPositions()
		{
			// With ExtendedHeight 410 and a 24-pixel button, the text box gets 410 - 25 - 24 - 20
			// = 341 pixels.
			int extendedHeight = storeRecallPanel.ExtendedHeight;
			extendedHeight -= 25; // control panel caption
			extendedHeight -= this.recallBtn.Height;
			extendedHeight -= 20; // border of control panel
			this.deviceDesc.Height = extendedHeight; 
			this.deviceDesc.Top = 30; // leave space for the label

			// control panel does not autoscale, so the width is set here
			this.deviceDesc.Width = this.storeRecallPanel.Width - 10; // 5 on each side
			this.deviceDesc.Left = 5;

			// Both buttons are placed from the text box's final bounds, so those must be set
			// first: recall goes 5 pixels below it, right-aligned, and undo shares that row,
			// left-aligned.
			this.recallBtn.Top = this.deviceDesc.Bottom + 5;
			this.recallBtn.Left = this.deviceDesc.Right - this.recallBtn.Width;

			this.undoButton.Top = this.recallBtn.Top;
			this.undoButton.Left = this.deviceDesc.Left;
		}
	}
}
