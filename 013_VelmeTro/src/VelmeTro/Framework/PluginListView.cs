/*
 * A Windows Forms dialog that shows loaded plugins in a tree next to an info text box and four
 * buttons, with layout and default texts read from the form's embedded resources. On load it
 * overwrites the caption and button texts with strings from a separate localized resource set.
 * Expanding or collapsing a node shows a wait cursor, and the matching after-event restores the
 * default cursor. In this class only OK's Click is wired; it hides and disposes the form.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

using VelmeTro.GUI;
using System.Resources;
using System.Reflection;

namespace VelmeTro.Framework
{
	public class PluginListView : VelmeTro.GUI.RALVONOForm
	{
		public RALVONOTreeView DisplayLoadedPlugins;
		private VelmeTro.GUI.RALVONOButton OK;
		public RALVONOButton btnRefresh;
		public RALVONOButton RemovePluginBtn;
		public RALVONOButton UpdatePluginBtn;
		internal System.Windows.Forms.RichTextBox PluginInfoTextBox;

		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Created in the Load handler and kept for the form's lifetime.
		/// </summary>
		ResourceManager theResourceManager;

		public PluginListView()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PluginListView));
			this.DisplayLoadedPlugins = new RALVONOTreeView();
			this.OK = new VelmeTro.GUI.RALVONOButton();
			this.btnRefresh = new VelmeTro.GUI.RALVONOButton();
			this.UpdatePluginBtn = new RALVONOButton();
			this.RemovePluginBtn = new RALVONOButton();
			this.PluginInfoTextBox = new System.Windows.Forms.RichTextBox();
			this.SuspendLayout();
			// 
			// MinimizeBtnBox
			// 
			this.MinimizeBtnBox.Location = ((System.Drawing.Point)(resources.GetObject("MinimizeBtnBox.Location")));
			this.MinimizeBtnBox.Name = "MinimizeBtnBox";
			// 
			// MaximizeBtnBox
			// 
			this.MaximizeBtnBox.Location = ((System.Drawing.Point)(resources.GetObject("MaximizeBtnBox.Location")));
			this.MaximizeBtnBox.Name = "MaximizeBtnBox";
			// 
			// CloseBtnBox
			// 
			this.CloseBtnBox.Location = ((System.Drawing.Point)(resources.GetObject("CloseBtnBox.Location")));
			this.CloseBtnBox.Name = "CloseBtnBox";
			// 
			// DisplayLoadedPlugins
			// 
			this.DisplayLoadedPlugins.AccessibleDescription = ((string)(resources.GetObject("DisplayLoadedPlugins.AccessibleDescription")));
			this.DisplayLoadedPlugins.AccessibleName = ((string)(resources.GetObject("DisplayLoadedPlugins.AccessibleName")));
			this.DisplayLoadedPlugins.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("DisplayLoadedPlugins.Anchor")));
			this.DisplayLoadedPlugins.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("DisplayLoadedPlugins.BackgroundImage")));
			this.DisplayLoadedPlugins.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("DisplayLoadedPlugins.Dock")));
			this.DisplayLoadedPlugins.Enabled = ((bool)(resources.GetObject("DisplayLoadedPlugins.Enabled")));
			this.DisplayLoadedPlugins.Font = ((System.Drawing.Font)(resources.GetObject("DisplayLoadedPlugins.Font")));
			this.DisplayLoadedPlugins.ImageList = null;
			this.DisplayLoadedPlugins.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("DisplayLoadedPlugins.ImeMode")));
			this.DisplayLoadedPlugins.Indent = 19;
			this.DisplayLoadedPlugins.ItemHeight = 16;
			this.DisplayLoadedPlugins.LabelEdit = false;
			this.DisplayLoadedPlugins.RALVONOContextMenu = null;
			this.DisplayLoadedPlugins.Location = ((System.Drawing.Point)(resources.GetObject("DisplayLoadedPlugins.Location")));
			this.DisplayLoadedPlugins.Name = "DisplayLoadedPlugins";
			this.DisplayLoadedPlugins.PathSeparator = "\\";
			this.DisplayLoadedPlugins.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("DisplayLoadedPlugins.RightToLeft")));
			this.DisplayLoadedPlugins.Scrollable = true;
			this.DisplayLoadedPlugins.SelectedImageIndex = -1;
			this.DisplayLoadedPlugins.Size = ((System.Drawing.Size)(resources.GetObject("DisplayLoadedPlugins.Size")));
			this.DisplayLoadedPlugins.SystemImageList = null;
			this.DisplayLoadedPlugins.TabIndex = ((int)(resources.GetObject("DisplayLoadedPlugins.TabIndex")));
			this.DisplayLoadedPlugins.Text = resources.GetString("DisplayLoadedPlugins.Text");
			this.DisplayLoadedPlugins.Visible = ((bool)(resources.GetObject("DisplayLoadedPlugins.Visible")));
			this.DisplayLoadedPlugins.AfterExpand += new System.Windows.Forms.TreeViewEventHandler(this.DisplayLoadedPlugins_AfterExpand);
			this.DisplayLoadedPlugins.AfterCollapse += new System.Windows.Forms.TreeViewEventHandler(this.DisplayLoadedPlugins_AfterCollapse);
			this.DisplayLoadedPlugins.BeforeCollapse += new System.Windows.Forms.TreeViewCancelEventHandler(this.DisplayLoadedPlugins_BeforeCollapse);
			this.DisplayLoadedPlugins.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.DisplayLoadedPlugins_BeforeExpand);
			// 
			// OK
			// 
			this.OK.AccessibleDescription = ((string)(resources.GetObject("OK.AccessibleDescription")));
			this.OK.AccessibleName = ((string)(resources.GetObject("OK.AccessibleName")));
			this.OK.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("OK.Anchor")));
			this.OK.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.OK.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("OK.Dock")));
			this.OK.Enabled = ((bool)(resources.GetObject("OK.Enabled")));
			this.OK.FixAlignment = true;
			this.OK.FixButtonSize = VelmeTro.GUI.ButtonSize.MiddleRect;
			this.OK.Font = ((System.Drawing.Font)(resources.GetObject("OK.Font")));
			this.OK.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.OK.Image = ((System.Drawing.Image)(resources.GetObject("OK.Image")));
			this.OK.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("OK.ImageAlign")));
			this.OK.ImageIndex = ((int)(resources.GetObject("OK.ImageIndex")));
			this.OK.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("OK.ImeMode")));
			this.OK.RALVONOContextMenu = null;
			this.OK.Location = ((System.Drawing.Point)(resources.GetObject("OK.Location")));
			this.OK.Name = "OK";
			this.OK.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("OK.RightToLeft")));
			this.OK.SecondTextLine = "";
			this.OK.Size = ((System.Drawing.Size)(resources.GetObject("OK.Size")));
			this.OK.TabIndex = ((int)(resources.GetObject("OK.TabIndex")));
			this.OK.Text = resources.GetString("OK.Text");
			this.OK.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("OK.TextAlign")));
			this.OK.Valid = false;
			this.OK.Visible = ((bool)(resources.GetObject("OK.Visible")));
			this.OK.Click += new System.EventHandler(this.OK_Click);
			// 
			// btnRefresh
			// 
			this.btnRefresh.AccessibleDescription = ((string)(resources.GetObject("btnRefresh.AccessibleDescription")));
			this.btnRefresh.AccessibleName = ((string)(resources.GetObject("btnRefresh.AccessibleName")));
			this.btnRefresh.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btnRefresh.Anchor")));
			this.btnRefresh.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.btnRefresh.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btnRefresh.Dock")));
			this.btnRefresh.Enabled = ((bool)(resources.GetObject("btnRefresh.Enabled")));
			this.btnRefresh.FixAlignment = true;
			this.btnRefresh.FixButtonSize = VelmeTro.GUI.ButtonSize.MiddleRect;
			this.btnRefresh.Font = ((System.Drawing.Font)(resources.GetObject("btnRefresh.Font")));
			this.btnRefresh.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.btnRefresh.Image = ((System.Drawing.Image)(resources.GetObject("btnRefresh.Image")));
			this.btnRefresh.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnRefresh.ImageAlign")));
			this.btnRefresh.ImageIndex = ((int)(resources.GetObject("btnRefresh.ImageIndex")));
			this.btnRefresh.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btnRefresh.ImeMode")));
			this.btnRefresh.RALVONOContextMenu = null;
			this.btnRefresh.Location = ((System.Drawing.Point)(resources.GetObject("btnRefresh.Location")));
			this.btnRefresh.Name = "btnRefresh";
			this.btnRefresh.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btnRefresh.RightToLeft")));
			this.btnRefresh.SecondTextLine = "";
			this.btnRefresh.Size = ((System.Drawing.Size)(resources.GetObject("btnRefresh.Size")));
			this.btnRefresh.TabIndex = ((int)(resources.GetObject("btnRefresh.TabIndex")));
			this.btnRefresh.Text = resources.GetString("btnRefresh.Text");
			this.btnRefresh.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnRefresh.TextAlign")));
			this.btnRefresh.Valid = false;
			this.btnRefresh.Visible = ((bool)(resources.GetObject("btnRefresh.Visible")));
			// 
			// UpdatePluginBtn
			// 
			this.UpdatePluginBtn.AccessibleDescription = ((string)(resources.GetObject("UpdatePluginBtn.AccessibleDescription")));
			this.UpdatePluginBtn.AccessibleName = ((string)(resources.GetObject("UpdatePluginBtn.AccessibleName")));
			this.UpdatePluginBtn.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("UpdatePluginBtn.Anchor")));
			this.UpdatePluginBtn.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.UpdatePluginBtn.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("UpdatePluginBtn.Dock")));
			this.UpdatePluginBtn.Enabled = ((bool)(resources.GetObject("UpdatePluginBtn.Enabled")));
			this.UpdatePluginBtn.FixAlignment = true;
			this.UpdatePluginBtn.FixButtonSize = VelmeTro.GUI.ButtonSize.MiddleRect;
			this.UpdatePluginBtn.Font = ((System.Drawing.Font)(resources.GetObject("UpdatePluginBtn.Font")));
			this.UpdatePluginBtn.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.UpdatePluginBtn.Image = ((System.Drawing.Image)(resources.GetObject("UpdatePluginBtn.Image")));
			this.UpdatePluginBtn.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("UpdatePluginBtn.ImageAlign")));
			this.UpdatePluginBtn.ImageIndex = ((int)(resources.GetObject("UpdatePluginBtn.ImageIndex")));
			this.UpdatePluginBtn.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("UpdatePluginBtn.ImeMode")));
			this.UpdatePluginBtn.RALVONOContextMenu = null;
			this.UpdatePluginBtn.Location = ((System.Drawing.Point)(resources.GetObject("UpdatePluginBtn.Location")));
			this.UpdatePluginBtn.Name = "UpdatePluginBtn";
			this.UpdatePluginBtn.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("UpdatePluginBtn.RightToLeft")));
			this.UpdatePluginBtn.SecondTextLine = "";
			this.UpdatePluginBtn.Size = ((System.Drawing.Size)(resources.GetObject("UpdatePluginBtn.Size")));
			this.UpdatePluginBtn.TabIndex = ((int)(resources.GetObject("UpdatePluginBtn.TabIndex")));
			this.UpdatePluginBtn.Text = resources.GetString("UpdatePluginBtn.Text");
			this.UpdatePluginBtn.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("UpdatePluginBtn.TextAlign")));
			this.UpdatePluginBtn.Valid = false;
			this.UpdatePluginBtn.Visible = ((bool)(resources.GetObject("UpdatePluginBtn.Visible")));
			// 
			// RemovePluginBtn
			// 
			this.RemovePluginBtn.AccessibleDescription = ((string)(resources.GetObject("RemovePluginBtn.AccessibleDescription")));
			this.RemovePluginBtn.AccessibleName = ((string)(resources.GetObject("RemovePluginBtn.AccessibleName")));
			this.RemovePluginBtn.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("RemovePluginBtn.Anchor")));
			this.RemovePluginBtn.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.RemovePluginBtn.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("RemovePluginBtn.Dock")));
			this.RemovePluginBtn.Enabled = ((bool)(resources.GetObject("RemovePluginBtn.Enabled")));
			this.RemovePluginBtn.FixAlignment = true;
			this.RemovePluginBtn.FixButtonSize = VelmeTro.GUI.ButtonSize.MiddleRect;
			this.RemovePluginBtn.Font = ((System.Drawing.Font)(resources.GetObject("RemovePluginBtn.Font")));
			this.RemovePluginBtn.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.RemovePluginBtn.Image = ((System.Drawing.Image)(resources.GetObject("RemovePluginBtn.Image")));
			this.RemovePluginBtn.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("RemovePluginBtn.ImageAlign")));
			this.RemovePluginBtn.ImageIndex = ((int)(resources.GetObject("RemovePluginBtn.ImageIndex")));
			this.RemovePluginBtn.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("RemovePluginBtn.ImeMode")));
			this.RemovePluginBtn.RALVONOContextMenu = null;
			this.RemovePluginBtn.Location = ((System.Drawing.Point)(resources.GetObject("RemovePluginBtn.Location")));
			this.RemovePluginBtn.Name = "RemovePluginBtn";
			this.RemovePluginBtn.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("RemovePluginBtn.RightToLeft")));
			this.RemovePluginBtn.SecondTextLine = "";
			this.RemovePluginBtn.Size = ((System.Drawing.Size)(resources.GetObject("RemovePluginBtn.Size")));
			this.RemovePluginBtn.TabIndex = ((int)(resources.GetObject("RemovePluginBtn.TabIndex")));
			this.RemovePluginBtn.Text = resources.GetString("RemovePluginBtn.Text");
			this.RemovePluginBtn.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("RemovePluginBtn.TextAlign")));
			this.RemovePluginBtn.Valid = false;
			this.RemovePluginBtn.Visible = ((bool)(resources.GetObject("RemovePluginBtn.Visible")));
			// 
			// PluginInfoTextBox
			// 
			this.PluginInfoTextBox.AccessibleDescription = ((string)(resources.GetObject("PluginInfoTextBox.AccessibleDescription")));
			this.PluginInfoTextBox.AccessibleName = ((string)(resources.GetObject("PluginInfoTextBox.AccessibleName")));
			this.PluginInfoTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("PluginInfoTextBox.Anchor")));
			this.PluginInfoTextBox.AutoSize = ((bool)(resources.GetObject("PluginInfoTextBox.AutoSize")));
			this.PluginInfoTextBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PluginInfoTextBox.BackgroundImage")));
			this.PluginInfoTextBox.BulletIndent = ((int)(resources.GetObject("PluginInfoTextBox.BulletIndent")));
			this.PluginInfoTextBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("PluginInfoTextBox.Dock")));
			this.PluginInfoTextBox.Enabled = ((bool)(resources.GetObject("PluginInfoTextBox.Enabled")));
			this.PluginInfoTextBox.Font = ((System.Drawing.Font)(resources.GetObject("PluginInfoTextBox.Font")));
			this.PluginInfoTextBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("PluginInfoTextBox.ImeMode")));
			this.PluginInfoTextBox.Location = ((System.Drawing.Point)(resources.GetObject("PluginInfoTextBox.Location")));
			this.PluginInfoTextBox.MaxLength = ((int)(resources.GetObject("PluginInfoTextBox.MaxLength")));
			this.PluginInfoTextBox.Multiline = ((bool)(resources.GetObject("PluginInfoTextBox.Multiline")));
			this.PluginInfoTextBox.Name = "PluginInfoTextBox";
			this.PluginInfoTextBox.RightMargin = ((int)(resources.GetObject("PluginInfoTextBox.RightMargin")));
			this.PluginInfoTextBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("PluginInfoTextBox.RightToLeft")));
			this.PluginInfoTextBox.ScrollBars = ((System.Windows.Forms.RichTextBoxScrollBars)(resources.GetObject("PluginInfoTextBox.ScrollBars")));
			this.PluginInfoTextBox.Size = ((System.Drawing.Size)(resources.GetObject("PluginInfoTextBox.Size")));
			this.PluginInfoTextBox.TabIndex = ((int)(resources.GetObject("PluginInfoTextBox.TabIndex")));
			this.PluginInfoTextBox.Text = resources.GetString("PluginInfoTextBox.Text");
			this.PluginInfoTextBox.Visible = ((bool)(resources.GetObject("PluginInfoTextBox.Visible")));
			this.PluginInfoTextBox.WordWrap = ((bool)(resources.GetObject("PluginInfoTextBox.WordWrap")));
			this.PluginInfoTextBox.ZoomFactor = ((float)(resources.GetObject("PluginInfoTextBox.ZoomFactor")));
			// 
			// PluginListView
			// 
			this.AcceptButton = this.OK;
			this.AccessibleDescription = ((string)(resources.GetObject("$this.AccessibleDescription")));
			this.AccessibleName = ((string)(resources.GetObject("$this.AccessibleName")));
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.CloseButton = false;
			this.ControlBox = false;
			this.Controls.Add(this.PluginInfoTextBox);
			this.Controls.Add(this.RemovePluginBtn);
			this.Controls.Add(this.UpdatePluginBtn);
			this.Controls.Add(this.btnRefresh);
			this.Controls.Add(this.OK);
			this.Controls.Add(this.DisplayLoadedPlugins);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.FontCaption = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.MaximizeBox = false;
			this.MaximizeButton = false;
			this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
			this.MinimizeBox = false;
			this.MinimizeButton = false;
			this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
			this.Name = "PluginListView";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.ShowInTaskbar = false;
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.Load += new System.EventHandler(this.PluginListView_Load);
			this.Controls.SetChildIndex(this.DisplayLoadedPlugins, 0);
			this.Controls.SetChildIndex(this.OK, 0);
			this.Controls.SetChildIndex(this.btnRefresh, 0);
			this.Controls.SetChildIndex(this.UpdatePluginBtn, 0);
			this.Controls.SetChildIndex(this.RemovePluginBtn, 0);
			this.Controls.SetChildIndex(this.PluginInfoTextBox, 0);
			this.Controls.SetChildIndex(this.MinimizeBtnBox, 0);
			this.Controls.SetChildIndex(this.MaximizeBtnBox, 0);
			this.Controls.SetChildIndex(this.CloseBtnBox, 0);
			this.ResumeLayout(false);

		}
		#endregion

		//close the window when the ok button is pressed
		private void OK_Click(object sender, System.EventArgs e)
		{
			this.Hide();
			// Disposing after hiding means this instance cannot be shown again, so each display
			// needs a new form.
			this.Dispose();
		}


		//show a wait cursor while a node is being expanded or collapsed
		private void DisplayLoadedPlugins_BeforeCollapse(object sender, System.Windows.Forms.TreeViewCancelEventArgs e)
		{
			// The wait cursor stays until the matching AfterCollapse handler resets it.
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

		}

		private void DisplayLoadedPlugins_BeforeExpand(object sender, System.Windows.Forms.TreeViewCancelEventArgs e)
		{
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
		}


		private void DisplayLoadedPlugins_AfterCollapse(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
		}


		private void DisplayLoadedPlugins_AfterExpand(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;

		}


		
		private void PluginListView_Load(object sender, System.EventArgs e)
		{
			// set the local resource strings
			this.theResourceManager = new ResourceManager("VelmeTro.Framework.Resources.PluginManagerResourceStrings", Assembly.GetExecutingAssembly());
			// Each key is looked up in PluginManagerResourceStrings for the current UI culture,
			// falling back to the neutral resources.
			this.Text = this.theResourceManager.GetString("Loaded Plugins");
			this.OK.Text = this.theResourceManager.GetString("OK");
			this.btnRefresh.Text = this.theResourceManager.GetString("Refresh");
			this.RemovePluginBtn.Text = this.theResourceManager.GetString("Remove Plugin");
			this.UpdatePluginBtn.Text = this.theResourceManager.GetString("Update Plugins");
		}
	}
}
