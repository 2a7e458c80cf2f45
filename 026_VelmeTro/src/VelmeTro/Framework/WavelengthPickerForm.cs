/*
 * Modal dialog around a wavelength colour picker control: callers set or read Wavelength, read
 * RGBColour, and check DialogResult after the OK or Cancel button closes the form. Both properties
 * delegate to the embedded control, which the designer code starts at 380.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;
using System.Resources;

using VelmeTro.GUI;
using VelmeTro.Framework;
using VelmeTro.Framework.Diagnostics;

namespace VelmeTro.Framework
{
	public class WavelengthPickerForm : GUI.RALVONOForm
	{
		protected TraceSwitch theTraceSwitcher;
		private WavelengthColourPickerCtrl wavelengthColourPickerCtrl1;
		private GUI.RALVONOButton RALVONOCancelButton;

		private System.ComponentModel.Container components = null;

		private RALVONOButton LMSOKButton;

		public WavelengthPickerForm()
		{
			theTraceSwitcher = new TraceSwitch("WavelengthPickerForm","The Alrinor 'WavelengthPickerForm' Tracer");
			IxleNor.Enter( theTraceSwitcher.TraceVerbose, "WavelengthPickerForm::WavelengthPickerForm()" );
			IxleNor.Trace(theTraceSwitcher.TraceVerbose,"$Header: /RALVONO/Views/WavelengthColourPicker/WavelengthPickerForm.cs 5     13/12/04 11:46 devuser $");
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
	
			IxleNor.Leave( theTraceSwitcher.TraceVerbose, "WavelengthPickerForm::WavelengthPickerForm()" );
		}

		/// <summary>
		/// Reads and writes go straight to the picker control; the form keeps no copy of its own.
		/// </summary>
		public int Wavelength
		{
			get
			{
				return this.wavelengthColourPickerCtrl1.Wavelength;
			}
			set
			{
				this.wavelengthColourPickerCtrl1.Wavelength = value;
			}
		}

		/// <summary>
		/// Read-only, and taken from the picker control each time it is read.
		/// </summary>
		public Color RGBColour
		{
			get
			{
				return this.wavelengthColourPickerCtrl1.RGBColour;
			}
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			IxleNor.Enter( theTraceSwitcher.TraceVerbose, "WavelengthPickerForm::Dispose( disposing({0}) )", disposing );
			// Designer components are released only on an explicit dispose, because during
			// finalization the managed objects they hold may already be gone.
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
			IxleNor.Leave( theTraceSwitcher.TraceVerbose, "WavelengthPickerForm::Dispose()" );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(WavelengthPickerForm));
			this.RALVONOCancelButton = new VelmeTro.GUI.RALVONOButton();
			this.LMSOKButton = new VelmeTro.GUI.RALVONOButton();
			this.wavelengthColourPickerCtrl1 = new VelmeTro.Framework.WavelengthColourPickerCtrl();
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
			// RALVONOCancelButton
			// 
			this.RALVONOCancelButton.AccessibleDescription = resources.GetString("RALVONOCancelButton.AccessibleDescription");
			this.RALVONOCancelButton.AccessibleName = resources.GetString("RALVONOCancelButton.AccessibleName");
			this.RALVONOCancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("RALVONOCancelButton.Anchor")));
			this.RALVONOCancelButton.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.RALVONOCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.RALVONOCancelButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("RALVONOCancelButton.Dock")));
			this.RALVONOCancelButton.Enabled = ((bool)(resources.GetObject("RALVONOCancelButton.Enabled")));
			this.RALVONOCancelButton.FixAlignment = true;
			this.RALVONOCancelButton.FixButtonSize = VelmeTro.GUI.ButtonSize.Definite;
			this.RALVONOCancelButton.Font = ((System.Drawing.Font)(resources.GetObject("RALVONOCancelButton.Font")));
			this.RALVONOCancelButton.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.RALVONOCancelButton.Image = ((System.Drawing.Image)(resources.GetObject("RALVONOCancelButton.Image")));
			this.RALVONOCancelButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("RALVONOCancelButton.ImageAlign")));
			this.RALVONOCancelButton.ImageIndex = ((int)(resources.GetObject("RALVONOCancelButton.ImageIndex")));
			this.RALVONOCancelButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("RALVONOCancelButton.ImeMode")));
			this.RALVONOCancelButton.RALVONOContextMenu = null;
			this.RALVONOCancelButton.Location = ((System.Drawing.Point)(resources.GetObject("RALVONOCancelButton.Location")));
			this.RALVONOCancelButton.Name = "RALVONOCancelButton";
			this.RALVONOCancelButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("RALVONOCancelButton.RightToLeft")));
			this.RALVONOCancelButton.SecondTextLine = "";
			this.RALVONOCancelButton.Size = ((System.Drawing.Size)(resources.GetObject("RALVONOCancelButton.Size")));
			this.RALVONOCancelButton.TabIndex = ((int)(resources.GetObject("RALVONOCancelButton.TabIndex")));
			this.RALVONOCancelButton.Text = resources.GetString("RALVONOCancelButton.Text");
			this.RALVONOCancelButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("RALVONOCancelButton.TextAlign")));
			this.RALVONOCancelButton.Valid = false;
			this.RALVONOCancelButton.Visible = ((bool)(resources.GetObject("RALVONOCancelButton.Visible")));
			this.RALVONOCancelButton.Click += new System.EventHandler(this.RALVONOCancelButton_Click);
			// 
			// LMSOKButton
			// 
			this.LMSOKButton.AccessibleDescription = resources.GetString("LMSOKButton.AccessibleDescription");
			this.LMSOKButton.AccessibleName = resources.GetString("LMSOKButton.AccessibleName");
			this.LMSOKButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("LMSOKButton.Anchor")));
			this.LMSOKButton.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.LMSOKButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("LMSOKButton.Dock")));
			this.LMSOKButton.Enabled = ((bool)(resources.GetObject("LMSOKButton.Enabled")));
			this.LMSOKButton.FixAlignment = true;
			this.LMSOKButton.FixButtonSize = VelmeTro.GUI.ButtonSize.Definite;
			this.LMSOKButton.Font = ((System.Drawing.Font)(resources.GetObject("LMSOKButton.Font")));
			this.LMSOKButton.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.LMSOKButton.Image = ((System.Drawing.Image)(resources.GetObject("LMSOKButton.Image")));
			this.LMSOKButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LMSOKButton.ImageAlign")));
			this.LMSOKButton.ImageIndex = ((int)(resources.GetObject("LMSOKButton.ImageIndex")));
			this.LMSOKButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("LMSOKButton.ImeMode")));
			this.LMSOKButton.RALVONOContextMenu = null;
			this.LMSOKButton.Location = ((System.Drawing.Point)(resources.GetObject("LMSOKButton.Location")));
			this.LMSOKButton.Name = "LMSOKButton";
			this.LMSOKButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("LMSOKButton.RightToLeft")));
			this.LMSOKButton.SecondTextLine = "";
			this.LMSOKButton.Size = ((System.Drawing.Size)(resources.GetObject("LMSOKButton.Size")));
			this.LMSOKButton.TabIndex = ((int)(resources.GetObject("LMSOKButton.TabIndex")));
			this.LMSOKButton.Text = resources.GetString("LMSOKButton.Text");
			this.LMSOKButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LMSOKButton.TextAlign")));
			this.LMSOKButton.Valid = false;
			this.LMSOKButton.Visible = ((bool)(resources.GetObject("LMSOKButton.Visible")));
			this.LMSOKButton.Click += new System.EventHandler(this.LMSOKButton_Click);
			// 
			// wavelengthColourPickerCtrl1
			// 
			this.wavelengthColourPickerCtrl1.AccessibleDescription = resources.GetString("wavelengthColourPickerCtrl1.AccessibleDescription");
			this.wavelengthColourPickerCtrl1.AccessibleName = resources.GetString("wavelengthColourPickerCtrl1.AccessibleName");
			this.wavelengthColourPickerCtrl1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("wavelengthColourPickerCtrl1.Anchor")));
			this.wavelengthColourPickerCtrl1.AutoScroll = ((bool)(resources.GetObject("wavelengthColourPickerCtrl1.AutoScroll")));
			this.wavelengthColourPickerCtrl1.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("wavelengthColourPickerCtrl1.AutoScrollMargin")));
			this.wavelengthColourPickerCtrl1.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("wavelengthColourPickerCtrl1.AutoScrollMinSize")));
			this.wavelengthColourPickerCtrl1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("wavelengthColourPickerCtrl1.BackgroundImage")));
			this.wavelengthColourPickerCtrl1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("wavelengthColourPickerCtrl1.Dock")));
			this.wavelengthColourPickerCtrl1.Enabled = ((bool)(resources.GetObject("wavelengthColourPickerCtrl1.Enabled")));
			this.wavelengthColourPickerCtrl1.Font = ((System.Drawing.Font)(resources.GetObject("wavelengthColourPickerCtrl1.Font")));
			this.wavelengthColourPickerCtrl1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("wavelengthColourPickerCtrl1.ImeMode")));
			this.wavelengthColourPickerCtrl1.Location = ((System.Drawing.Point)(resources.GetObject("wavelengthColourPickerCtrl1.Location")));
			this.wavelengthColourPickerCtrl1.Name = "wavelengthColourPickerCtrl1";
			this.wavelengthColourPickerCtrl1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("wavelengthColourPickerCtrl1.RightToLeft")));
			this.wavelengthColourPickerCtrl1.Size = ((System.Drawing.Size)(resources.GetObject("wavelengthColourPickerCtrl1.Size")));
			this.wavelengthColourPickerCtrl1.TabIndex = ((int)(resources.GetObject("wavelengthColourPickerCtrl1.TabIndex")));
			this.wavelengthColourPickerCtrl1.Visible = ((bool)(resources.GetObject("wavelengthColourPickerCtrl1.Visible")));
			this.wavelengthColourPickerCtrl1.Wavelength = 380;
			// 
			// WavelengthPickerForm
			// 
			this.AcceptButton = this.LMSOKButton;
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.CancelButton = this.RALVONOCancelButton;
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.CloseButton = false;
			this.ControlBox = false;
			this.Controls.Add(this.LMSOKButton);
			this.Controls.Add(this.RALVONOCancelButton);
			this.Controls.Add(this.wavelengthColourPickerCtrl1);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.MaximizeBox = false;
			this.MaximizeButton = false;
			this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
			this.MinimizeBox = false;
			this.MinimizeButton = false;
			this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
			this.Name = "WavelengthPickerForm";
			this.Resizeable = false;
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.ShowInTaskbar = false;
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.Controls.SetChildIndex(this.wavelengthColourPickerCtrl1, 0);
			this.Controls.SetChildIndex(this.RALVONOCancelButton, 0);
			this.Controls.SetChildIndex(this.LMSOKButton, 0);
			this.Controls.SetChildIndex(this.MinimizeBtnBox, 0);
			this.Controls.SetChildIndex(this.MaximizeBtnBox, 0);
			this.Controls.SetChildIndex(this.CloseBtnBox, 0);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Sets OK explicitly before closing, so a caller of ShowDialog sees an accepted result.
		/// </summary>
		private void LMSOKButton_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.OK;
			Close();
		}

		/// <summary>
		/// Mirrors the OK handler with Cancel; the designer also gives this button a DialogResult
		/// of Cancel.
		/// </summary>
		private void RALVONOCancelButton_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			Close();
		}
	}
}
