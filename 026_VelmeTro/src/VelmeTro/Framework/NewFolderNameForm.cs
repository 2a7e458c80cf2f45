/*
 * Modal dialog that asks for a new folder name and blocks keystrokes that are invalid in file
 * names. The constructor hides the caption buttons, so the dialog ends only through OK or Cancel
 * (Enter and Escape map to them), and each of these sets DialogResult before closing. Callers can
 * preset FolderName before showing the dialog and read it back after OK.
 */
using System;
using System.IO;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;

using VelmeTro.Framework.Diagnostics;

namespace VelmeTro.Framework
{
	/// <summary>
	/// This form is used to retrieve a new folder name from the user.
	/// </summary>
	internal class NewFolderNameForm : GUI.RALVONOForm
	{
		private readonly System.ComponentModel.Container components = null;

		private VelmeTro.GUI.RALVONOTextBox FolderNameTextBox;
		private VelmeTro.GUI.RALVONOButton OKButton;
		private VelmeTro.GUI.RALVONOButton cancelButton;
		private VelmeTro.GUI.RALVONOLabel ralvonoLabel1;

		/// <summary>
		/// Its TraceVerbose flag is passed as the first argument of each IxleNor call in this
		/// class.
		/// </summary>
		protected System.Diagnostics.TraceSwitch theTraceSwitcher;

		public NewFolderNameForm()
		{
			theTraceSwitcher = new System.Diagnostics.TraceSwitch("NewFolderNameForm", "The Alrinor 'NewFolderNameForm' Tracer");
			IxleNor.Enter(theTraceSwitcher.TraceVerbose, "NewFolderNameForm.NewFolderNameForm()");
			IxleNor.Trace(theTraceSwitcher.TraceVerbose, "$Header: /RALVONO/Libraries/FolderViewControl/NewFolderNameForm.cs 1     2/11/04 12:38 jsmith $");

			InitializeComponent();

			this.CloseButton = false;
			this.ControlBox = false;
			this.MaximizeButton = false;
			this.MaximizeBox = false;
			this.MinimizeButton = false;
			this.MinimizeBox = false;

			IxleNor.Leave(theTraceSwitcher.TraceVerbose, "NewFolderNameForm.NewFolderNameForm()");
		}

		/// <summary>
		/// Reads and writes the text box directly, so set it before showing to prefill the name,
		/// and read it after DialogResult.OK.
		/// </summary>
		public string FolderName
		{
			get { return this.FolderNameTextBox.Text; }
			set { this.FolderNameTextBox.Text = value; }
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			IxleNor.Enter(theTraceSwitcher.TraceVerbose, "NewFolderNameForm.Dispose( disposing({0}) )", disposing);
			if( disposing )
			{
				if( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
			IxleNor.Leave(theTraceSwitcher.TraceVerbose, "NewFolderNameForm.Dispose()");
		}



		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NewFolderNameForm));
			this.ralvonoLabel1 = new VelmeTro.GUI.RALVONOLabel();
			this.FolderNameTextBox = new VelmeTro.GUI.RALVONOTextBox();
			this.OKButton = new VelmeTro.GUI.RALVONOButton();
			this.cancelButton = new VelmeTro.GUI.RALVONOButton();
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
			// FolderNameTextBox
			// 
			this.FolderNameTextBox.AutoSubmit = true;
			this.FolderNameTextBox.BackColor = System.Drawing.Color.White;
			this.FolderNameTextBox.Border = true;
			this.FolderNameTextBox.BorderColorBottom = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(128)), ((System.Byte)(128)));
			this.FolderNameTextBox.BorderColorTop = System.Drawing.Color.FromArgb(((System.Byte)(35)), ((System.Byte)(39)), ((System.Byte)(46)));
			resources.ApplyResources(this.FolderNameTextBox, "FolderNameTextBox");
			this.FolderNameTextBox.ForeColor = System.Drawing.Color.Black;
			this.FolderNameTextBox.RALVONOContextMenu = null;
			this.FolderNameTextBox.Name = "FolderNameTextBox";
			this.FolderNameTextBox.SubmitInterval = 2000;
			this.FolderNameTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.FolderNameTextBox_KeyPress);
			// 
			// OKButton
			// 
			this.OKButton.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.OKButton.CornerType = VelmeTro.GUI.RoundedCorner.All;
			this.OKButton.FixAlignment = true;
			this.OKButton.FixButtonSize = VelmeTro.GUI.ButtonSize.Huge;
			resources.ApplyResources(this.OKButton, "OKButton");
			this.OKButton.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.OKButton.RALVONOContextMenu = null;
			this.OKButton.Name = "OKButton";
			this.OKButton.SecondTextLine = "";
			this.OKButton.UseVisualStyleBackColor = false;
			this.OKButton.Valid = false;
			this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
			// 
			// cancelButton
			// 
			this.cancelButton.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.cancelButton.CornerType = VelmeTro.GUI.RoundedCorner.All;
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.FixAlignment = true;
			this.cancelButton.FixButtonSize = VelmeTro.GUI.ButtonSize.Huge;
			resources.ApplyResources(this.cancelButton, "cancelButton");
			this.cancelButton.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.cancelButton.RALVONOContextMenu = null;
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.SecondTextLine = "";
			this.cancelButton.UseVisualStyleBackColor = false;
			this.cancelButton.Valid = false;
			this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
			// 
			// NewFolderNameForm
			// 
			this.AcceptButton = this.OKButton;
			this.CancelButton = this.cancelButton;
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.OKButton);
			this.Controls.Add(this.FolderNameTextBox);
			this.Controls.Add(this.ralvonoLabel1);
			this.FontCaption = new System.Drawing.Font("UniversCondBold", 11F);
			this.Name = "NewFolderNameForm";
			this.Resizeable = false;
			this.Shadow = false;
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Controls.SetChildIndex(this.ralvonoLabel1, 0);
			this.Controls.SetChildIndex(this.MinimizeBtnBox, 0);
			this.Controls.SetChildIndex(this.MaximizeBtnBox, 0);
			this.Controls.SetChildIndex(this.CloseBtnBox, 0);
			this.Controls.SetChildIndex(this.FolderNameTextBox, 0);
			this.Controls.SetChildIndex(this.OKButton, 0);
			this.Controls.SetChildIndex(this.cancelButton, 0);
			((System.ComponentModel.ISupportInitialize)(this.MinimizeBtnBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.MaximizeBtnBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.CloseBtnBox)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		private void OKButton_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		private void cancelButton_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		private void FolderNameTextBox_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// always allow deleting characters
			if( e.KeyChar == (char)Keys.Back )
				return;
			
			// Backspace is checked first because the invalid set can include control characters,
			// which would otherwise block deleting.
			char[] invalidFoldernameChars = Path.GetInvalidFileNameChars();
			foreach( char invalid in invalidFoldernameChars )
			{
				// Setting Handled drops the keystroke so the character never reaches the text box;
				// for example, typing a/b leaves only ab.
				if( e.KeyChar == invalid ) 
					e.Handled = true;
			}
		}
	}
}
