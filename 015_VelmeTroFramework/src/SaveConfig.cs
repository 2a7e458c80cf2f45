/*
 * Modal dialog that asks for the name a configuration is saved under and closes with OK or Cancel
 * through DialogResult. The entered name stays in the public configName text box after the dialog
 * closes. Two handlers guard the name: KeyPress blocks characters that FileHelper.IsCharValid
 * rejects, and TextChanged re-checks the whole text, enabling OK only for a valid, non-empty name.
 * Trace enter/leave calls bracket construction and disposal.
 */
#region Using directives

using System;
using System.Windows.Forms;
using System.ComponentModel;

using System.Diagnostics;

using VelmeTro.Framework.Diagnostics;
using VelmeTro.GUI;
using VelmeTro.Framework.Utilities;

#endregion

namespace VelmeTro.Framework
{
	/// <summary>
	/// Dialog for entering the name under which a configuration is saved.
	/// </summary>
	internal class SaveConfig : RALVONOForm
	{
		protected TraceSwitch theTraceSwitcher;

        private RALVONOLabel ralvonoLabel1;
		private RALVONOButton cancelBtn;
		private RALVONOButton okBtn;
		public RALVONOTextBox configName;
		private RALVONOLabel ralvonoLabelMaxLength;
		private System.ComponentModel.Container components;

		public SaveConfig()
		{
			theTraceSwitcher = new TraceSwitch("SaveConfig", "The Alrinor 'SaveConfig' Tracer");

			IxleNor.Enter(theTraceSwitcher.TraceVerbose, "SaveConfig.SaveConfig()");
			IxleNor.Trace(theTraceSwitcher.TraceVerbose, "$Header: /RALVONO/Views/SetupView/SaveConfig.cs 1     5/10/04 18:27 Jdoe $");
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// The handlers are attached only after InitializeComponent, because configName is
			// created there and is null before it.
			configName.TextChanged += new System.EventHandler(this.configName_TextChanged);
			configName.KeyPress += new KeyPressEventHandler(configName_KeyPress);
			IxleNor.Leave(theTraceSwitcher.TraceVerbose, "SaveConfig.SaveConfig()");
		}

        /// <summary>
        /// Character code 8 is backspace, so it is let through and deletion still works.
        /// </summary>
        private const char BACKSPACE = (char)8;
		private void configName_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Setting Handled blocks the key. Backspace always gets through, and any other key
			// gets through only when FileHelper.IsCharValid returns true for it.
			e.Handled = (e.KeyChar != BACKSPACE) && (!FileHelper.IsCharValid(e.KeyChar));
		}

		private void configName_TextChanged(object sender, System.EventArgs e)
		{
			// OK is enabled only for a non-empty name in which every character passes
			// FileHelper.IsCharValid. This uses the same test as KeyPress, so pasted text is
			// checked too.
			bool enabled = true;

			string currentText = configName.Text;
			if (currentText.Length > 0)
			{
				foreach (char nextTestChar in currentText)
				{
					if ( !FileHelper.IsCharValid(nextTestChar) )
					{
						enabled = false;
						// One rejected character is enough to disable OK, so the scan stops at the
						// first.
						break;
					}
				}
			}
			else
			{
				enabled = false;
			}

			okBtn.Enabled = enabled;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			IxleNor.Enter(theTraceSwitcher.TraceVerbose, "SaveConfig.Dispose( disposing("+disposing+") )");
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			// The base form is disposed after the designer components, and the Leave trace is
			// written last.
			base.Dispose( disposing );
			IxleNor.Leave(theTraceSwitcher.TraceVerbose, "SaveConfig.Dispose()");
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VelmeTro.Framework.SaveConfig));
            this.ralvonoLabel1 = new VelmeTro.GUI.RALVONOLabel();
            this.configName = new VelmeTro.GUI.RALVONOTextBox();
            this.cancelBtn = new VelmeTro.GUI.RALVONOButton();
            this.okBtn = new VelmeTro.GUI.RALVONOButton();
            this.ralvonoLabelMaxLength = new VelmeTro.GUI.RALVONOLabel();
            ((System.ComponentModel.ISupportInitialize)(this.MinimizeBtnBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.MaximizeBtnBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.CloseBtnBox)).BeginInit();
            this.SuspendLayout();
            // 
            // MinimizeBtnBox
            // 
            resources.ApplyResources(this.MinimizeBtnBox, "MinimizeBtnBox");
            // 
            // MaximizeBtnBox
            // 
            resources.ApplyResources(this.MaximizeBtnBox, "MaximizeBtnBox");
            // 
            // CloseBtnBox
            // 
            resources.ApplyResources(this.CloseBtnBox, "CloseBtnBox");
            // 
            // ralvonoLabel1
            // 
            resources.ApplyResources(this.ralvonoLabel1, "ralvonoLabel1");
            this.ralvonoLabel1.RALVONOContextMenu = null;
            this.ralvonoLabel1.Name = "ralvonoLabel1";
            // 
            // configName
            // 
            this.configName.AutoSubmit = true;
            this.configName.BackColor = System.Drawing.Color.White;
            this.configName.Border = true;
            this.configName.BorderColorBottom = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.configName.BorderColorTop = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(39)))), ((int)(((byte)(46)))));
            resources.ApplyResources(this.configName, "configName");
            this.configName.ForeColor = System.Drawing.Color.Black;
            this.configName.RALVONOContextMenu = null;
            this.configName.Name = "configName";
            this.configName.SubmitInterval = 2000;
            // 
            // cancelBtn
            // 
            this.cancelBtn.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
            this.cancelBtn.CornerType = VelmeTro.GUI.RoundedCorner.LowerRight;
            this.cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelBtn.FixAlignment = true;
            this.cancelBtn.FixButtonSize = VelmeTro.GUI.ButtonSize.Small;
            resources.ApplyResources(this.cancelBtn, "cancelBtn");
            this.cancelBtn.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.cancelBtn.RALVONOContextMenu = null;
            this.cancelBtn.Name = "cancelBtn";
            this.cancelBtn.SecondTextLine = "";
            this.cancelBtn.UseVisualStyleBackColor = false;
            this.cancelBtn.Valid = false;
            this.cancelBtn.Click += new System.EventHandler(this.cancelBtn_Click);
            // 
            // okBtn
            // 
            this.okBtn.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
            this.okBtn.CornerType = VelmeTro.GUI.RoundedCorner.LowerRight;
            this.okBtn.FixAlignment = true;
            this.okBtn.FixButtonSize = VelmeTro.GUI.ButtonSize.Small;
            resources.ApplyResources(this.okBtn, "okBtn");
            this.okBtn.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.okBtn.RALVONOContextMenu = null;
            this.okBtn.Name = "okBtn";
            this.okBtn.SecondTextLine = "";
            this.okBtn.UseVisualStyleBackColor = false;
            this.okBtn.Valid = false;
            this.okBtn.Click += new System.EventHandler(this.okBtn_Click);
            // 
            // ralvonoLabelMaxLength
            // 
            resources.ApplyResources(this.ralvonoLabelMaxLength, "ralvonoLabelMaxLength");
            this.ralvonoLabelMaxLength.RALVONOContextMenu = null;
            this.ralvonoLabelMaxLength.Name = "ralvonoLabelMaxLength";
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.ControlBox = false;
            this.Controls.Add(this.cancelBtn);
            this.Controls.Add(this.okBtn);
            this.Controls.Add(this.ralvonoLabelMaxLength);
            this.Controls.Add(this.configName);
            this.Controls.Add(this.ralvonoLabel1);
            this.FontCaption = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SaveConfig";
            this.Resizeable = false;
            this.Controls.SetChildIndex(this.ralvonoLabel1, 0);
            this.Controls.SetChildIndex(this.configName, 0);
            this.Controls.SetChildIndex(this.ralvonoLabelMaxLength, 0);
            this.Controls.SetChildIndex(this.okBtn, 0);
            this.Controls.SetChildIndex(this.cancelBtn, 0);
            this.Controls.SetChildIndex(this.MinimizeBtnBox, 0);
            this.Controls.SetChildIndex(this.MaximizeBtnBox, 0);
            this.Controls.SetChildIndex(this.CloseBtnBox, 0);
            ((System.ComponentModel.ISupportInitialize)(this.MinimizeBtnBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.MaximizeBtnBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.CloseBtnBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
		}

		#endregion

		private void cancelBtn_Click(object sender, System.EventArgs e) 
		{
			// Setting DialogResult closes a modal form; the designer also sets DialogResult.Cancel
			// on cancelBtn.
			this.DialogResult = DialogResult.Cancel;
		}
		private void okBtn_Click(object sender, System.EventArgs e)    
		{
			// okBtn has no DialogResult set in the designer, so this handler is what closes the
			// dialog with OK.
			this.DialogResult = DialogResult.OK;
		}
	}
}
