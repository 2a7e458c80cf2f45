/*
 * An about dialog that shows product version, current user and licensing text, and closes on
 * almost any click. The constructor stores the framework services, builds the controls through
 * InitializeComponent, then turns off every title-bar button. Callers should set CurrentUsername
 * before the form loads, because AboutBox_Load reads it when filling the text boxes. Loading swaps
 * the picture for educational builds, applies one shared font and fills three text boxes. Clicking
 * the form or the picture, releasing the mouse over any text box, or following the link all close
 * the dialog, and the link also launches its own text.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.Drawing;
using VelmeTro.GUI;
using VelmeTro.General;

namespace VelmeTro.Framework
{
	/// <summary>
	/// Summary description for AboutBox.
	/// </summary>
	public class AboutBox : VelmeTro.GUI.RALVONOForm
	{
		/// <summary>
		/// Gates the verbose enter, leave and trace calls below; its level is read from the
		/// application configuration under the name "AboutBox".
		/// </summary>
		private System.Diagnostics.TraceSwitch theTraceSwitcher = new System.Diagnostics.TraceSwitch("AboutBox", "The Alrinor 'AboutBox' Tracer");

		private VelmeTro.GUI.RALVONOTextBox VersionInfoText;
		private VelmeTro.GUI.RALVONOLinkLabel webpage;
		private VelmeTro.GUI.RALVONOTextBox userInfoText;
		private VelmeTro.GUI.RALVONOTextBox appInfoText;
		private System.Windows.Forms.PictureBox pictureBox1;
		
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Stays null if the setter is never called, in which case the user line reads just
		/// "Current User: ", since concatenating null adds nothing.
		/// </summary>
		private String currentUsername;
		private System.Collections.ObjectModel.Collection<PluginInfo> applications;
		private IFrameworkServices theFramework;

		public AboutBox(IFrameworkServices frameworkServices)
		{
			VelmeTro.Framework.Diagnostics.IxleNor.Enter(theTraceSwitcher.TraceVerbose, "AboutBox::AboutBox()");
			VelmeTro.Framework.Diagnostics.IxleNor.Trace(theTraceSwitcher.TraceVerbose, "$Header: /RALVONO/Framework/GUIManager/AboutBox.cs 17    14/01/05 11:52 jsmith $");

			// Stored before InitializeComponent because the Load handler later queries it for the
			// build type and the loaded plugins.
			theFramework = frameworkServices;

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Set after InitializeComponent so they override anything the designer or the
			// resources applied; both the base form's custom buttons and the standard Form boxes
			// are cleared.
			CloseButton = false;
			ControlBox = false;
			MinimizeBox = false;
			MinimizeButton = false;
			MaximizeBox = false;
			MaximizeButton = false;

			VelmeTro.Framework.Diagnostics.IxleNor.Leave(theTraceSwitcher.TraceVerbose, "AboutBox::AboutBox()");
		}

		public String CurrentUsername
		{
			set  
			{
				currentUsername = value;
			}
		}

		public System.Collections.ObjectModel.Collection<PluginInfo> ApplicationList
		{
			set  
			{
				applications = value;
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			VelmeTro.Framework.Diagnostics.IxleNor.Enter(theTraceSwitcher.TraceVerbose, "AboutBox::Dispose( disposing({0}) )", disposing);
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
			VelmeTro.Framework.Diagnostics.IxleNor.Leave(theTraceSwitcher.TraceVerbose, "AboutBox::Dispose()");
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AboutBox));
			this.VersionInfoText = new VelmeTro.GUI.RALVONOTextBox();
			this.webpage = new VelmeTro.GUI.RALVONOLinkLabel();
			this.userInfoText = new VelmeTro.GUI.RALVONOTextBox();
			this.appInfoText = new VelmeTro.GUI.RALVONOTextBox();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			((System.ComponentModel.ISupportInitialize)(this.MinimizeBtnBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.MaximizeBtnBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.CloseBtnBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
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
			// VersionInfoText
			// 
			this.VersionInfoText.AutoSubmit = true;
			this.VersionInfoText.BackColor = System.Drawing.Color.White;
			this.VersionInfoText.Border = true;
			this.VersionInfoText.BorderColorBottom = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(128)), ((System.Byte)(128)));
			this.VersionInfoText.BorderColorTop = System.Drawing.Color.FromArgb(((System.Byte)(35)), ((System.Byte)(39)), ((System.Byte)(46)));
			resources.ApplyResources(this.VersionInfoText, "VersionInfoText");
			this.VersionInfoText.ForeColor = System.Drawing.Color.Black;
			this.VersionInfoText.RALVONOContextMenu = null;
			this.VersionInfoText.Name = "VersionInfoText";
			this.VersionInfoText.SubmitInterval = 2000;
			this.VersionInfoText.MouseUp += new System.Windows.Forms.MouseEventHandler(this.TextBox_MouseUp);
			// 
			// webpage
			// 
			this.webpage.BackColor = System.Drawing.Color.White;
			resources.ApplyResources(this.webpage, "webpage");
			this.webpage.RALVONOContextMenu = null;
			this.webpage.Name = "webpage";
			this.webpage.TabStop = true;
			this.webpage.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.webpage_LinkClicked);
			// 
			// userInfoText
			// 
			this.userInfoText.AutoSubmit = true;
			this.userInfoText.BackColor = System.Drawing.Color.White;
			this.userInfoText.Border = true;
			this.userInfoText.BorderColorBottom = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(128)), ((System.Byte)(128)));
			this.userInfoText.BorderColorTop = System.Drawing.Color.FromArgb(((System.Byte)(35)), ((System.Byte)(39)), ((System.Byte)(46)));
			resources.ApplyResources(this.userInfoText, "userInfoText");
			this.userInfoText.ForeColor = System.Drawing.Color.Black;
			this.userInfoText.RALVONOContextMenu = null;
			this.userInfoText.Name = "userInfoText";
			this.userInfoText.SubmitInterval = 2000;
			this.userInfoText.MouseUp += new System.Windows.Forms.MouseEventHandler(this.TextBox_MouseUp);
			// 
			// appInfoText
			// 
			this.appInfoText.AutoSubmit = true;
			this.appInfoText.BackColor = System.Drawing.Color.White;
			this.appInfoText.Border = true;
			this.appInfoText.BorderColorBottom = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(128)), ((System.Byte)(128)));
			this.appInfoText.BorderColorTop = System.Drawing.Color.FromArgb(((System.Byte)(35)), ((System.Byte)(39)), ((System.Byte)(46)));
			resources.ApplyResources(this.appInfoText, "appInfoText");
			this.appInfoText.ForeColor = System.Drawing.Color.Black;
			this.appInfoText.RALVONOContextMenu = null;
			this.appInfoText.Name = "appInfoText";
			this.appInfoText.SubmitInterval = 2000;
			this.appInfoText.MouseUp += new System.Windows.Forms.MouseEventHandler(this.TextBox_MouseUp);
			// 
			// pictureBox1
			// 
			resources.ApplyResources(this.pictureBox1, "pictureBox1");
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.TabStop = false;
			this.pictureBox1.Click += new System.EventHandler(this.pictureBox1_Click);
			// 
			// AboutBox
			// 
			resources.ApplyResources(this, "$this");
			this.ControlBox = false;
			this.Controls.Add(this.appInfoText);
			this.Controls.Add(this.userInfoText);
			this.Controls.Add(this.VersionInfoText);
			this.Controls.Add(this.webpage);
			this.Controls.Add(this.pictureBox1);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AboutBox";
			this.Resizeable = false;
			this.Shadow = false;
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.AboutBox_Load);
			this.Click += new System.EventHandler(this.AboutBox_Click);
			this.Controls.SetChildIndex(this.pictureBox1, 0);
			this.Controls.SetChildIndex(this.webpage, 0);
			this.Controls.SetChildIndex(this.VersionInfoText, 0);
			this.Controls.SetChildIndex(this.userInfoText, 0);
			this.Controls.SetChildIndex(this.appInfoText, 0);
			this.Controls.SetChildIndex(this.MinimizeBtnBox, 0);
			this.Controls.SetChildIndex(this.MaximizeBtnBox, 0);
			this.Controls.SetChildIndex(this.CloseBtnBox, 0);
			((System.ComponentModel.ISupportInitialize)(this.MinimizeBtnBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.MaximizeBtnBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.CloseBtnBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private void AboutBox_Load(object sender, System.EventArgs e)
		{
			// Educational builds replace the designer picture with a bitmap embedded in this
			// assembly, looked up relative to this type's namespace.
			if(theFramework.IsRunningLASEducational)
			{
				pictureBox1.Image = new Bitmap(this.GetType(), "Resources.LAS_EZ_Splashscreen.jpg");
			}

			// Borders are switched off at load time even though the designer turns them on.
			VersionInfoText.Border=false;
			userInfoText.Border=false;
			appInfoText.Border=false;

			
			// A single font instance is shared by all four controls.
			Font ralvonoFont = FontHelper.GetUnivers57Font( 9.0f , FontStyle.Regular );
			VersionInfoText.Font = ralvonoFont;
			userInfoText.Font = ralvonoFont;
			appInfoText.Font = ralvonoFont;
			webpage.Font = ralvonoFont;
			
			ApplicationInformation appInfo = new ApplicationInformation();
			

			// For example, version 1.2 yields "Version 1.2 <Release> <Type>" normally but "Version
			// 1.2 <Type>" on educational builds. The two plugin lines become null entries when
			// that plugin is absent.
			string[] versionLines = new string[] { appInfo.ProductName,
				theFramework.IsRunningLASEducational ? "Version " + appInfo.Version + " " + appInfo.Type : "Version " + appInfo.Version + " " + appInfo.Release + " " + appInfo.Type, 
				"", 
				"Copyright© 2016",
				"VelmeTro (Switzerland) Limited.",
				"",
				"All rights reserved.",
				"",
				theFramework.PluginManager.HasPlugin("MontageMultiFocusView") ? "Montage - Copyright© " + DateTime.Now.Year.ToString() + " Altevan Ltd." : null,
				theFramework.PluginManager.HasPlugin("MontageMultiFocusView") ? "All rights reserved." : null,
				"" // Mono's TextBoxBase.Lines takes neither a null array nor a null last line
			};

			string[] theUsernameInfo = new string[] { "Current User: " + currentUsername, "" };

			// An empty array, not null, so appInfoText is cleared when there is no active
			// application.
			string[] theAppInfo = new string[0];
			if (theFramework.PluginManager.ActiveApplication != null)
			{
				theAppInfo = new string[] { "Licensed Applications:", "", 
					"" };
			}

			this.VersionInfoText.Lines = versionLines;
			this.userInfoText.Lines = theUsernameInfo;
			this.appInfoText.Lines = theAppInfo;

            appInfoText.Focus();
		}
		
		private void AboutBox_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void webpage_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			// Hands the link's visible text to the shell to open, then dismisses the dialog.
			Process.Start(webpage.Text);
			Close();
		}

		/// <summary>
		/// Shared by all three text boxes, so releasing the mouse over any of them closes the
		/// dialog.
		/// </summary>
		private void TextBox_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			Close();
		}

		private void pictureBox1_Click(object sender, System.EventArgs e)
		{
			Close();
		}
	}
}
