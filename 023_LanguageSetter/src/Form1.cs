/*
 * A language picker dialog that reads the "Culture" entry from the appSettings of
 * Framework.exe.config beside the executable and checks the matching radio button. On OK it writes
 * the chosen code back into that file and into HardwareSetup.exe.config under Libraries\HWModel,
 * then exits. Main sets both paths and probes write access before the form is built. The shared
 * language field is seeded by Form1_Load, overwritten by each radio button's CheckedChanged
 * handler and read by SaveNewLanguage, so Main must run before the form's handlers.
 */
using System;
using System.Windows.Forms;
using System.Resources;
using System.IO;
using System.Xml;
using System.Drawing;
using VelmeTro.GUI;

namespace LanguageSetter
{
	/// <summary>
	/// Zusammenfassung für Form1.
	/// </summary>
	public class Form1 : RALVONOForm 
	{
		private System.Windows.Forms.GroupBox groupBox1;
		private RALVONORadioButton english;
		private RALVONORadioButton french;
		private RALVONORadioButton german;
		private RALVONORadioButton spanish;
		private RALVONORadioButton italian;
		private RALVONORadioButton chinese;
		private RALVONORadioButton japanese;

		private RALVONOButton cancel;
		private RALVONOButton Ok;
		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		
		/// <summary>
		/// Culture code the dialog will save; holds "en" until the config file or a radio button
		/// changes it.
		/// </summary>
		private string language;
		/// <summary>
		/// Static paths, filled in by Main; they stay null and empty if the form is created any
		/// other way.
		/// </summary>
		private static string configFile = null;
		private static String csHardwareSetupConfigFile = "";

		public Form1()
		{
			//
			// Erforderlich für die Windows Form-Designerunterstützung
			//
			InitializeComponent();
		}

		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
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

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Form1));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.japanese = new VelmeTro.GUI.RALVONORadioButton();
            this.chinese = new VelmeTro.GUI.RALVONORadioButton();
            this.italian = new VelmeTro.GUI.RALVONORadioButton();
            this.spanish = new VelmeTro.GUI.RALVONORadioButton();
            this.german = new VelmeTro.GUI.RALVONORadioButton();
            this.french = new VelmeTro.GUI.RALVONORadioButton();
            this.english = new VelmeTro.GUI.RALVONORadioButton();
            this.cancel = new VelmeTro.GUI.RALVONOButton();
            this.Ok = new VelmeTro.GUI.RALVONOButton();
            this.groupBox1.SuspendLayout();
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
            // groupBox1
            // 
            this.groupBox1.AccessibleDescription = resources.GetString("groupBox1.AccessibleDescription");
            this.groupBox1.AccessibleName = resources.GetString("groupBox1.AccessibleName");
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("groupBox1.Anchor")));
            this.groupBox1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("groupBox1.BackgroundImage")));
            this.groupBox1.Controls.Add(this.japanese);
            this.groupBox1.Controls.Add(this.chinese);
            this.groupBox1.Controls.Add(this.italian);
            this.groupBox1.Controls.Add(this.spanish);
            this.groupBox1.Controls.Add(this.german);
            this.groupBox1.Controls.Add(this.french);
            this.groupBox1.Controls.Add(this.english);
            this.groupBox1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("groupBox1.Dock")));
            this.groupBox1.Enabled = ((bool)(resources.GetObject("groupBox1.Enabled")));
            this.groupBox1.Font = ((System.Drawing.Font)(resources.GetObject("groupBox1.Font")));
            this.groupBox1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("groupBox1.ImeMode")));
            this.groupBox1.Location = ((System.Drawing.Point)(resources.GetObject("groupBox1.Location")));
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("groupBox1.RightToLeft")));
            this.groupBox1.Size = ((System.Drawing.Size)(resources.GetObject("groupBox1.Size")));
            this.groupBox1.TabIndex = ((int)(resources.GetObject("groupBox1.TabIndex")));
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = resources.GetString("groupBox1.Text");
            this.groupBox1.Visible = ((bool)(resources.GetObject("groupBox1.Visible")));
            // 
            // japanese
            // 
            this.japanese.AccessibleDescription = resources.GetString("japanese.AccessibleDescription");
            this.japanese.AccessibleName = resources.GetString("japanese.AccessibleName");
            this.japanese.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("japanese.Anchor")));
            this.japanese.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
            this.japanese.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("japanese.Dock")));
            this.japanese.Enabled = ((bool)(resources.GetObject("japanese.Enabled")));
            this.japanese.Font = ((System.Drawing.Font)(resources.GetObject("japanese.Font")));
            this.japanese.ForeColor = System.Drawing.Color.Black;
            this.japanese.Image = ((System.Drawing.Image)(resources.GetObject("japanese.Image")));
            this.japanese.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("japanese.ImageAlign")));
            this.japanese.ImageIndex = ((int)(resources.GetObject("japanese.ImageIndex")));
            this.japanese.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("japanese.ImeMode")));
            this.japanese.RALVONOContextMenu = null;
            this.japanese.Location = ((System.Drawing.Point)(resources.GetObject("japanese.Location")));
            this.japanese.Name = "japanese";
            this.japanese.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("japanese.RightToLeft")));
            this.japanese.Size = ((System.Drawing.Size)(resources.GetObject("japanese.Size")));
            this.japanese.TabIndex = ((int)(resources.GetObject("japanese.TabIndex")));
            this.japanese.Text = resources.GetString("japanese.Text");
            this.japanese.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("japanese.TextAlign")));
            this.japanese.Visible = ((bool)(resources.GetObject("japanese.Visible")));
            this.japanese.CheckedChanged += new System.EventHandler(this.japanese_CheckedChanged);
            // 
            // chinese
            // 
            this.chinese.AccessibleDescription = resources.GetString("chinese.AccessibleDescription");
            this.chinese.AccessibleName = resources.GetString("chinese.AccessibleName");
            this.chinese.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("chinese.Anchor")));
            this.chinese.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
            this.chinese.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("chinese.Dock")));
            this.chinese.Enabled = ((bool)(resources.GetObject("chinese.Enabled")));
            this.chinese.Font = ((System.Drawing.Font)(resources.GetObject("chinese.Font")));
            this.chinese.ForeColor = System.Drawing.Color.Black;
            this.chinese.Image = ((System.Drawing.Image)(resources.GetObject("chinese.Image")));
            this.chinese.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chinese.ImageAlign")));
            this.chinese.ImageIndex = ((int)(resources.GetObject("chinese.ImageIndex")));
            this.chinese.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("chinese.ImeMode")));
            this.chinese.RALVONOContextMenu = null;
            this.chinese.Location = ((System.Drawing.Point)(resources.GetObject("chinese.Location")));
            this.chinese.Name = "chinese";
            this.chinese.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("chinese.RightToLeft")));
            this.chinese.Size = ((System.Drawing.Size)(resources.GetObject("chinese.Size")));
            this.chinese.TabIndex = ((int)(resources.GetObject("chinese.TabIndex")));
            this.chinese.Text = resources.GetString("chinese.Text");
            this.chinese.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chinese.TextAlign")));
            this.chinese.Visible = ((bool)(resources.GetObject("chinese.Visible")));
            this.chinese.CheckedChanged += new System.EventHandler(this.chinese_CheckedChanged);
            // 
            // italian
            // 
            this.italian.AccessibleDescription = resources.GetString("italian.AccessibleDescription");
            this.italian.AccessibleName = resources.GetString("italian.AccessibleName");
            this.italian.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("italian.Anchor")));
            this.italian.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
            this.italian.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("italian.Dock")));
            this.italian.Enabled = ((bool)(resources.GetObject("italian.Enabled")));
            this.italian.Font = ((System.Drawing.Font)(resources.GetObject("italian.Font")));
            this.italian.ForeColor = System.Drawing.Color.Black;
            this.italian.Image = ((System.Drawing.Image)(resources.GetObject("italian.Image")));
            this.italian.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("italian.ImageAlign")));
            this.italian.ImageIndex = ((int)(resources.GetObject("italian.ImageIndex")));
            this.italian.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("italian.ImeMode")));
            this.italian.RALVONOContextMenu = null;
            this.italian.Location = ((System.Drawing.Point)(resources.GetObject("italian.Location")));
            this.italian.Name = "italian";
            this.italian.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("italian.RightToLeft")));
            this.italian.Size = ((System.Drawing.Size)(resources.GetObject("italian.Size")));
            this.italian.TabIndex = ((int)(resources.GetObject("italian.TabIndex")));
            this.italian.Text = resources.GetString("italian.Text");
            this.italian.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("italian.TextAlign")));
            this.italian.Visible = ((bool)(resources.GetObject("italian.Visible")));
            this.italian.CheckedChanged += new System.EventHandler(this.italian_CheckedChanged);
            // 
            // spanish
            // 
            this.spanish.AccessibleDescription = resources.GetString("spanish.AccessibleDescription");
            this.spanish.AccessibleName = resources.GetString("spanish.AccessibleName");
            this.spanish.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("spanish.Anchor")));
            this.spanish.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
            this.spanish.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("spanish.Dock")));
            this.spanish.Enabled = ((bool)(resources.GetObject("spanish.Enabled")));
            this.spanish.Font = ((System.Drawing.Font)(resources.GetObject("spanish.Font")));
            this.spanish.ForeColor = System.Drawing.Color.Black;
            this.spanish.Image = ((System.Drawing.Image)(resources.GetObject("spanish.Image")));
            this.spanish.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("spanish.ImageAlign")));
            this.spanish.ImageIndex = ((int)(resources.GetObject("spanish.ImageIndex")));
            this.spanish.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("spanish.ImeMode")));
            this.spanish.RALVONOContextMenu = null;
            this.spanish.Location = ((System.Drawing.Point)(resources.GetObject("spanish.Location")));
            this.spanish.Name = "spanish";
            this.spanish.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("spanish.RightToLeft")));
            this.spanish.Size = ((System.Drawing.Size)(resources.GetObject("spanish.Size")));
            this.spanish.TabIndex = ((int)(resources.GetObject("spanish.TabIndex")));
            this.spanish.Text = resources.GetString("spanish.Text");
            this.spanish.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("spanish.TextAlign")));
            this.spanish.Visible = ((bool)(resources.GetObject("spanish.Visible")));
            this.spanish.CheckedChanged += new System.EventHandler(this.spanish_CheckedChanged);
            // 
            // german
            // 
            this.german.AccessibleDescription = resources.GetString("german.AccessibleDescription");
            this.german.AccessibleName = resources.GetString("german.AccessibleName");
            this.german.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("german.Anchor")));
            this.german.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
            this.german.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("german.Dock")));
            this.german.Enabled = ((bool)(resources.GetObject("german.Enabled")));
            this.german.Font = ((System.Drawing.Font)(resources.GetObject("german.Font")));
            this.german.ForeColor = System.Drawing.Color.Black;
            this.german.Image = ((System.Drawing.Image)(resources.GetObject("german.Image")));
            this.german.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("german.ImageAlign")));
            this.german.ImageIndex = ((int)(resources.GetObject("german.ImageIndex")));
            this.german.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("german.ImeMode")));
            this.german.RALVONOContextMenu = null;
            this.german.Location = ((System.Drawing.Point)(resources.GetObject("german.Location")));
            this.german.Name = "german";
            this.german.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("german.RightToLeft")));
            this.german.Size = ((System.Drawing.Size)(resources.GetObject("german.Size")));
            this.german.TabIndex = ((int)(resources.GetObject("german.TabIndex")));
            this.german.Text = resources.GetString("german.Text");
            this.german.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("german.TextAlign")));
            this.german.Visible = ((bool)(resources.GetObject("german.Visible")));
            this.german.CheckedChanged += new System.EventHandler(this.german_CheckedChanged);
            // 
            // french
            // 
            this.french.AccessibleDescription = resources.GetString("french.AccessibleDescription");
            this.french.AccessibleName = resources.GetString("french.AccessibleName");
            this.french.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("french.Anchor")));
            this.french.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
            this.french.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("french.Dock")));
            this.french.Enabled = ((bool)(resources.GetObject("french.Enabled")));
            this.french.Font = ((System.Drawing.Font)(resources.GetObject("french.Font")));
            this.french.ForeColor = System.Drawing.Color.Black;
            this.french.Image = ((System.Drawing.Image)(resources.GetObject("french.Image")));
            this.french.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("french.ImageAlign")));
            this.french.ImageIndex = ((int)(resources.GetObject("french.ImageIndex")));
            this.french.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("french.ImeMode")));
            this.french.RALVONOContextMenu = null;
            this.french.Location = ((System.Drawing.Point)(resources.GetObject("french.Location")));
            this.french.Name = "french";
            this.french.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("french.RightToLeft")));
            this.french.Size = ((System.Drawing.Size)(resources.GetObject("french.Size")));
            this.french.TabIndex = ((int)(resources.GetObject("french.TabIndex")));
            this.french.Text = resources.GetString("french.Text");
            this.french.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("french.TextAlign")));
            this.french.Visible = ((bool)(resources.GetObject("french.Visible")));
            this.french.CheckedChanged += new System.EventHandler(this.french_CheckedChanged);
            // 
            // english
            // 
            this.english.AccessibleDescription = resources.GetString("english.AccessibleDescription");
            this.english.AccessibleName = resources.GetString("english.AccessibleName");
            this.english.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("english.Anchor")));
            this.english.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
            this.english.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("english.Dock")));
            this.english.Enabled = ((bool)(resources.GetObject("english.Enabled")));
            this.english.Font = ((System.Drawing.Font)(resources.GetObject("english.Font")));
            this.english.ForeColor = System.Drawing.Color.Black;
            this.english.Image = ((System.Drawing.Image)(resources.GetObject("english.Image")));
            this.english.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("english.ImageAlign")));
            this.english.ImageIndex = ((int)(resources.GetObject("english.ImageIndex")));
            this.english.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("english.ImeMode")));
            this.english.RALVONOContextMenu = null;
            this.english.Location = ((System.Drawing.Point)(resources.GetObject("english.Location")));
            this.english.Name = "english";
            this.english.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("english.RightToLeft")));
            this.english.Size = ((System.Drawing.Size)(resources.GetObject("english.Size")));
            this.english.TabIndex = ((int)(resources.GetObject("english.TabIndex")));
            this.english.Text = resources.GetString("english.Text");
            this.english.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("english.TextAlign")));
            this.english.Visible = ((bool)(resources.GetObject("english.Visible")));
            this.english.CheckedChanged += new System.EventHandler(this.english_CheckedChanged);
            // 
            // cancel
            // 
            this.cancel.AccessibleDescription = resources.GetString("cancel.AccessibleDescription");
            this.cancel.AccessibleName = resources.GetString("cancel.AccessibleName");
            this.cancel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("cancel.Anchor")));
            this.cancel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
            this.cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("cancel.Dock")));
            this.cancel.Enabled = ((bool)(resources.GetObject("cancel.Enabled")));
            this.cancel.FixAlignment = true;
            this.cancel.FixButtonSize = VelmeTro.GUI.ButtonSize.Normal;
            this.cancel.Font = ((System.Drawing.Font)(resources.GetObject("cancel.Font")));
            this.cancel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.cancel.Image = ((System.Drawing.Image)(resources.GetObject("cancel.Image")));
            this.cancel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("cancel.ImageAlign")));
            this.cancel.ImageIndex = ((int)(resources.GetObject("cancel.ImageIndex")));
            this.cancel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("cancel.ImeMode")));
            this.cancel.RALVONOContextMenu = null;
            this.cancel.Location = ((System.Drawing.Point)(resources.GetObject("cancel.Location")));
            this.cancel.Name = "cancel";
            this.cancel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("cancel.RightToLeft")));
            this.cancel.SecondTextLine = "";
            this.cancel.Size = ((System.Drawing.Size)(resources.GetObject("cancel.Size")));
            this.cancel.TabIndex = ((int)(resources.GetObject("cancel.TabIndex")));
            this.cancel.Text = resources.GetString("cancel.Text");
            this.cancel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("cancel.TextAlign")));
            this.cancel.Valid = false;
            this.cancel.Visible = ((bool)(resources.GetObject("cancel.Visible")));
            this.cancel.Click += new System.EventHandler(this.cancel_Click);
            // 
            // Ok
            // 
            this.Ok.AccessibleDescription = resources.GetString("Ok.AccessibleDescription");
            this.Ok.AccessibleName = resources.GetString("Ok.AccessibleName");
            this.Ok.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("Ok.Anchor")));
            this.Ok.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
            this.Ok.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("Ok.Dock")));
            this.Ok.Enabled = ((bool)(resources.GetObject("Ok.Enabled")));
            this.Ok.FixAlignment = true;
            this.Ok.FixButtonSize = VelmeTro.GUI.ButtonSize.Normal;
            this.Ok.Font = ((System.Drawing.Font)(resources.GetObject("Ok.Font")));
            this.Ok.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.Ok.Image = ((System.Drawing.Image)(resources.GetObject("Ok.Image")));
            this.Ok.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("Ok.ImageAlign")));
            this.Ok.ImageIndex = ((int)(resources.GetObject("Ok.ImageIndex")));
            this.Ok.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("Ok.ImeMode")));
            this.Ok.RALVONOContextMenu = null;
            this.Ok.Location = ((System.Drawing.Point)(resources.GetObject("Ok.Location")));
            this.Ok.Name = "Ok";
            this.Ok.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("Ok.RightToLeft")));
            this.Ok.SecondTextLine = "";
            this.Ok.Size = ((System.Drawing.Size)(resources.GetObject("Ok.Size")));
            this.Ok.TabIndex = ((int)(resources.GetObject("Ok.TabIndex")));
            this.Ok.Text = resources.GetString("Ok.Text");
            this.Ok.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("Ok.TextAlign")));
            this.Ok.Valid = false;
            this.Ok.Visible = ((bool)(resources.GetObject("Ok.Visible")));
            this.Ok.Click += new System.EventHandler(this.Ok_Click);
            // 
            // Form1
            // 
            this.AcceptButton = this.Ok;
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.CancelButton = this.cancel;
            this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
            this.CloseButton = false;
            this.ControlBox = false;
            this.Controls.Add(this.Ok);
            this.Controls.Add(this.cancel);
            this.Controls.Add(this.groupBox1);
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
            this.Name = "Form1";
            this.Resizeable = false;
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
            this.Text = resources.GetString("$this.Text");
            this.Load += new System.EventHandler(this.Form1_Load);
            this.Controls.SetChildIndex(this.groupBox1, 0);
            this.Controls.SetChildIndex(this.cancel, 0);
            this.Controls.SetChildIndex(this.Ok, 0);
            this.Controls.SetChildIndex(this.MinimizeBtnBox, 0);
            this.Controls.SetChildIndex(this.MaximizeBtnBox, 0);
            this.Controls.SetChildIndex(this.CloseBtnBox, 0);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Der Haupteinstiegspunkt für die Anwendung.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			configFile = Application.StartupPath + "\\" + "Framework.exe.config";
			
			csHardwareSetupConfigFile = Application.StartupPath + "\\" + "Libraries" + "\\" + "HWModel" + "\\" + "HardwareSetup.exe.config";
			
			try
			{
				// test if user has the necessary write permission to config file
				if (File.Exists(configFile))
				{
					// Opening for write and closing at once only tests permission; a denied open
					// throws UnauthorizedAccessException and the error box is shown instead of the
					// form. A missing file skips the test and the form still opens.
					using (File.OpenWrite(configFile))
					{
					}
				}

				Application.Run(new Form1());
			}
			catch( System.UnauthorizedAccessException )
			{
				String message = "You do not have the correct permissions to\n"
					+ "change the language for Alrinor Application Suite";

				RALVONOMessageBox.Show( message, "Alrinor Application Suite", MessageBoxButtons.OK,
					MessageBoxIcon.Error );
			}

		}

		private void Form1_Load(object sender, System.EventArgs e)
		{
			
			// Default used when the file is missing or holds no Culture entry.
			language = "en";

			if ( File.Exists(configFile) )
			{
				XmlDocument doc;

				doc = new XmlDocument();
				// With no resolver, loading does not fetch external resources such as DTDs.
				doc.XmlResolver = null;
				doc.Load(configFile);

				XmlNodeList rootNodes = doc.GetElementsByTagName("appSettings"); 

				if ( rootNodes.Count > 0)
				{
					foreach(XmlNode node in rootNodes)
					{
						XmlNodeList appSetNodes = node.ChildNodes;

						foreach (XmlNode appSetNode in appSetNodes)
						{
							// There is no break, so when several Culture entries exist the last
							// one read wins.
							if ( (appSetNode.LocalName == "add") && 
								(appSetNode.Attributes.GetNamedItem("key").Value == "Culture") )
							{
								language = appSetNode.Attributes.GetNamedItem("value").Value;
							}
						}
					}
				}

			}
		
			// A code outside these cases, such as "pt", checks no button; language keeps that
			// value and OK writes it back unchanged. Setting Checked here also fires the button's
			// handler, which stores the same code again.
			switch( language ) 
			{
				case "en":
					this.english.Checked = true;
					break;

				case "fr":
					this.french.Checked = true;
					break;

				case "de":
					this.german.Checked = true;
					break;
					
				case "es":
					this.spanish.Checked = true;
					break;
				
				case "it":
					this.italian.Checked = true;
					break;

				case "ja":
					this.japanese.Checked = true;
					break;
					
				case "zh-cn":
					this.chinese.Checked = true;
					break;
					
					
			}
		}

		private void cancel_Click(object sender, System.EventArgs e)
		{
			Application.Exit();
		}

		private void Ok_Click(object sender, System.EventArgs e)
		{
			// Each file is written only if it exists; a missing hardware setup file is skipped
			// silently.
			SaveNewLanguage(configFile);
			SaveNewLanguage(csHardwareSetupConfigFile);

			Application.Exit();
		}

		private void SaveNewLanguage(string file)
		{
			if ( File.Exists(file) )
			{
				XmlDocument doc;

				doc = new XmlDocument();
				doc.XmlResolver = null;
				doc.Load(file);

				XmlNodeList rootNodes = doc.GetElementsByTagName("appSettings");
				
				if (rootNodes.Count > 0)
				{
					// Once set, found stops any append in later appSettings elements, though their
					// first Culture entry is still updated.
					bool found = false;
					
					foreach (XmlNode node in rootNodes)
					{
						XmlNodeList appSetNodes = node.ChildNodes;
						
						foreach (XmlNode appSetNode in appSetNodes)
						{
							if ((appSetNode.LocalName == "add") && 
								(appSetNode.Attributes.GetNamedItem("key").Value == "Culture"))
							{
								appSetNode.Attributes.GetNamedItem("value").Value = language;
								found = true;
								break;
							}
						}
						
						// An appSettings element with no Culture entry gets a new add element, and
						// the outer loop stops there.
						if (!found)
						{
							XmlElement el = doc.CreateElement("add");
							XmlAttribute key = doc.CreateAttribute("key");
							XmlAttribute value = doc.CreateAttribute("value");
							
							key.Value = "Culture";
							value.Value = language;
							
							el.SetAttributeNode(key);
							el.SetAttributeNode(value);
							
							node.AppendChild(el);
							
							break;
						}
					}
				}
				
				// Saved even when no appSettings element exists, in which case the content is
				// written back without a Culture entry.
				doc.Save(file);
			}
		}

		/// <summary>
		/// The handlers do not test Checked, so language holds the code of whichever button raised
		/// the event last.
		/// </summary>
		private void english_CheckedChanged(object sender, System.EventArgs e)
		{
			language = "en";
		}

		private void french_CheckedChanged(object sender, System.EventArgs e)
		{
			language = "fr";
		}

		private void german_CheckedChanged(object sender, System.EventArgs e)
		{
			language = "de";
		}

		private void spanish_CheckedChanged(object sender, System.EventArgs e)
		{
			language = "es";
		}

		private void italian_CheckedChanged(object sender, System.EventArgs e)
		{
			language = "it";
		}

		private void chinese_CheckedChanged(object sender, System.EventArgs e)
		{
			language = "zh-cn";	// Chinese (simplified)
		}

		private void japanese_CheckedChanged(object sender, System.EventArgs e)
		{
			language = "ja";
		}
	}
}
