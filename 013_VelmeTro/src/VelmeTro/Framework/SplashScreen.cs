/*
 * A borderless, taskbar-less form that paints an embedded bitmap stretched over its whole window,
 * with two progress bars, an info label and a version text box whose layout comes from the form's
 * resources. Every constructor runs Setup, which builds the controls, loads the image and starts
 * both bars at 1. Callers then drive it through SetLabel, UpdateMainProgress, UpdateSubProgress
 * and ResetSubProgress, and the first three repaint at once. A debug-only helper can turn the
 * window layered and mostly see-through.
 */
namespace VelmeTro.Framework
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Resources;
    using System.Runtime.InteropServices;
    using System.Diagnostics;
    using GUI = VelmeTro.GUI;

	/// <summary>
	/// Splashscreen for Quimet
	/// </summary>
    public class SplashScreen : Form
    {
        #region Win32 helpers for debug making it a transparent wnd

        /// <summary>
        /// Together with SetWindowLong, reads and writes the extended window style for
        /// debug_MakeSplashTranslucent.
        /// </summary>
        [DllImport("User32", CharSet=CharSet.Auto)]
        static extern int GetWindowLong(IntPtr hWnd, int Index);

        [DllImport("User32", CharSet = CharSet.Auto)]
        static extern int SetWindowLong(IntPtr hWnd, int Index, int Value);

        [DllImport("User32", CharSet = CharSet.Auto)]
        static extern int SetLayeredWindowAttributes(IntPtr hWnd, int clrKey, byte bAlpha, int dwFlags);

        /// <summary>
        /// Win32 values for the imports above; GWL_EXSTYLE selects the extended style slot.
        /// </summary>
        private const int LWA_ALPHA      = 0x00000002;
        private const int GWL_EXSTYLE    = (-20);
        private const int WS_EX_LAYERED  = 0x00080000;
        private const int WS_EX_TRANSPARENT = 0x00000020;
        #endregion

        #region Construction and destruction

        /// <summary>
        /// Default Ctor; it shows Quimet's splash screen.
        /// </summary>
        public SplashScreen()
        {
            // The name is an embedded resource name, not a disk path.
            Setup(DefaultSplashScreenGraphic);
        }

        /// <summary>
        /// Common Ctor; it takes the parent form and splash file to show.
        /// </summary>
        public SplashScreen(Form parent, string sSplashimage)
        {
            Setup(sSplashimage);
            
            // Assign this splash screen to be owned by its parent.
            //
            this.Owner = parent; 
        }

        /// <summary>
        /// Common Ctor; it takes the parent form.
        /// </summary>
        public SplashScreen(Form parent)
            : this(parent, DefaultSplashScreenGraphic)
        {
        }

        /// <summary>
        /// InitDataMembers must run after InitializeComponent, because it sets the progress bars
        /// that InitializeComponent creates.
        /// </summary>
        private void Setup(String imageFilename)
        {
            // Use the scaling factors as they 
            // were typed in resource designer.
            //
            this.AutoScaleMode = AutoScaleMode.None;

            InitializeComponent();
            
            ResourceManager resources = new ResourceManager(typeof(SplashScreen));
            InitDataMembers(imageFilename);
        }
        #endregion

        #region Methods

        /// <summary>
        /// Displays text information. 
        /// </summary>
        public void SetLabel(string text)
        {
            InfoLabel.Text = text;
            // Refresh paints synchronously, so the text appears even while the caller's startup
            // work keeps the message loop from running.
            Refresh();
        }

        /// <summary>
        /// Performs step inks to show application's progress.
        /// </summary>
        public void UpdateMainProgress()
        {
            // MainProgress has Maximum 3 and Step 1 and starts at 1, so two calls move it to 2 and
            // then 3.
            MainProgress.PerformStep();
            Refresh();
        }

        /// <summary>
        /// Performs step inks to show application's progress.
        /// </summary>
        public void UpdateSubProgress()
        {
            // SubProgress has Maximum 100 and Step 1 unless a caller changes Step through the
            // public field.
            SubProgress.PerformStep();
            Refresh();
        }

        /// <summary>
        /// Resets the progress indicator of the sub progress bar to zero.
        /// </summary>
        public void ResetSubProgress()
        {
            // Unlike the update methods, this does not call Refresh, so the empty bar shows at the
            // next paint.
            SubProgress.Value = 0;
        }
        #endregion

        #region Methods

        /// <summary>
        /// Cleans up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Child components are released only on explicit disposal; the finalizer path just
            // reaches the base.
            if( disposing )
            {
                if( components != null )
                    components.Dispose();
            }
            base.Dispose( disposing );
        }
        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SplashScreen));
            this.SubProgress = new VelmeTro.GUI.RALVONOProgressBar();
            this.MainProgress = new VelmeTro.GUI.RALVONOProgressBar();
            this.InfoLabel = new VelmeTro.GUI.RALVONOLabel();
            this.VersionInfoTextBox = new VelmeTro.GUI.RALVONOTextBox();
            this.SuspendLayout();
            // 
            // SubProgress
            // 
            this.SubProgress.AccessibleDescription = resources.GetString("SubProgress.AccessibleDescription");
            this.SubProgress.AccessibleName = resources.GetString("SubProgress.AccessibleName");
            this.SubProgress.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("SubProgress.Anchor")));
            this.SubProgress.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("SubProgress.BackgroundImage")));
            this.SubProgress.CancelButton = false;
            this.SubProgress.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("SubProgress.Dock")));
            this.SubProgress.Enabled = ((bool)(resources.GetObject("SubProgress.Enabled")));
            this.SubProgress.Font = ((System.Drawing.Font)(resources.GetObject("SubProgress.Font")));
            this.SubProgress.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("SubProgress.ImeMode")));
            this.SubProgress.RALVONOContextMenu = null;
            this.SubProgress.Location = ((System.Drawing.Point)(resources.GetObject("SubProgress.Location")));
            this.SubProgress.Maximum = 100;
            this.SubProgress.Minimum = 0;
            this.SubProgress.Name = "SubProgress";
            this.SubProgress.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("SubProgress.RightToLeft")));
            this.SubProgress.Size = ((System.Drawing.Size)(resources.GetObject("SubProgress.Size")));
            this.SubProgress.Step = 1;
            this.SubProgress.TabIndex = ((int)(resources.GetObject("SubProgress.TabIndex")));
            this.SubProgress.Text = resources.GetString("SubProgress.Text");
            this.SubProgress.Visible = ((bool)(resources.GetObject("SubProgress.Visible")));
            // 
            // MainProgress
            // 
            this.MainProgress.AccessibleDescription = resources.GetString("MainProgress.AccessibleDescription");
            this.MainProgress.AccessibleName = resources.GetString("MainProgress.AccessibleName");
            this.MainProgress.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("MainProgress.Anchor")));
            this.MainProgress.BackColor = System.Drawing.Color.White;
            this.MainProgress.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("MainProgress.BackgroundImage")));
            this.MainProgress.CancelButton = false;
            this.MainProgress.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("MainProgress.Dock")));
            this.MainProgress.Enabled = ((bool)(resources.GetObject("MainProgress.Enabled")));
            this.MainProgress.Font = ((System.Drawing.Font)(resources.GetObject("MainProgress.Font")));
            this.MainProgress.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("MainProgress.ImeMode")));
            this.MainProgress.RALVONOContextMenu = null;
            this.MainProgress.Location = ((System.Drawing.Point)(resources.GetObject("MainProgress.Location")));
            this.MainProgress.Maximum = 3;
            this.MainProgress.Minimum = 0;
            this.MainProgress.Name = "MainProgress";
            this.MainProgress.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("MainProgress.RightToLeft")));
            this.MainProgress.Size = ((System.Drawing.Size)(resources.GetObject("MainProgress.Size")));
            this.MainProgress.Step = 1;
            this.MainProgress.TabIndex = ((int)(resources.GetObject("MainProgress.TabIndex")));
            this.MainProgress.Text = resources.GetString("MainProgress.Text");
            this.MainProgress.Visible = ((bool)(resources.GetObject("MainProgress.Visible")));
            // 
            // InfoLabel
            // 
            this.InfoLabel.AccessibleDescription = resources.GetString("InfoLabel.AccessibleDescription");
            this.InfoLabel.AccessibleName = resources.GetString("InfoLabel.AccessibleName");
            this.InfoLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("InfoLabel.Anchor")));
            this.InfoLabel.AutoSize = ((bool)(resources.GetObject("InfoLabel.AutoSize")));
            this.InfoLabel.BackColor = System.Drawing.Color.Transparent;
            this.InfoLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("InfoLabel.Dock")));
            this.InfoLabel.Enabled = ((bool)(resources.GetObject("InfoLabel.Enabled")));
            this.InfoLabel.Font = ((System.Drawing.Font)(resources.GetObject("InfoLabel.Font")));
            this.InfoLabel.Image = ((System.Drawing.Image)(resources.GetObject("InfoLabel.Image")));
            this.InfoLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("InfoLabel.ImageAlign")));
            this.InfoLabel.ImageIndex = ((int)(resources.GetObject("InfoLabel.ImageIndex")));
            this.InfoLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("InfoLabel.ImeMode")));
            this.InfoLabel.RALVONOContextMenu = null;
            this.InfoLabel.Location = ((System.Drawing.Point)(resources.GetObject("InfoLabel.Location")));
            this.InfoLabel.Name = "InfoLabel";
            this.InfoLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("InfoLabel.RightToLeft")));
            this.InfoLabel.Size = ((System.Drawing.Size)(resources.GetObject("InfoLabel.Size")));
            this.InfoLabel.TabIndex = ((int)(resources.GetObject("InfoLabel.TabIndex")));
            this.InfoLabel.Text = resources.GetString("InfoLabel.Text");
            this.InfoLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("InfoLabel.TextAlign")));
            this.InfoLabel.Visible = ((bool)(resources.GetObject("InfoLabel.Visible")));
            // 
            // VersionInfoTextBox
            // 
            this.VersionInfoTextBox.AccessibleDescription = resources.GetString("VersionInfoTextBox.AccessibleDescription");
            this.VersionInfoTextBox.AccessibleName = resources.GetString("VersionInfoTextBox.AccessibleName");
            this.VersionInfoTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("VersionInfoTextBox.Anchor")));
            this.VersionInfoTextBox.AutoSize = ((bool)(resources.GetObject("VersionInfoTextBox.AutoSize")));
            this.VersionInfoTextBox.AutoSubmit = true;
            this.VersionInfoTextBox.BackColor = System.Drawing.Color.White;
            this.VersionInfoTextBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("VersionInfoTextBox.BackgroundImage")));
            this.VersionInfoTextBox.Border = false;
            this.VersionInfoTextBox.BorderColorBottom = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(128)), ((System.Byte)(128)));
            this.VersionInfoTextBox.BorderColorTop = System.Drawing.Color.FromArgb(((System.Byte)(35)), ((System.Byte)(39)), ((System.Byte)(46)));
            this.VersionInfoTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.VersionInfoTextBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("VersionInfoTextBox.Dock")));
            this.VersionInfoTextBox.Enabled = ((bool)(resources.GetObject("VersionInfoTextBox.Enabled")));
            this.VersionInfoTextBox.Font = ((System.Drawing.Font)(resources.GetObject("VersionInfoTextBox.Font")));
            this.VersionInfoTextBox.ForeColor = System.Drawing.Color.Black;
            this.VersionInfoTextBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("VersionInfoTextBox.ImeMode")));
            this.VersionInfoTextBox.RALVONOContextMenu = null;
            this.VersionInfoTextBox.Location = ((System.Drawing.Point)(resources.GetObject("VersionInfoTextBox.Location")));
            this.VersionInfoTextBox.MaxLength = ((int)(resources.GetObject("VersionInfoTextBox.MaxLength")));
            this.VersionInfoTextBox.Multiline = ((bool)(resources.GetObject("VersionInfoTextBox.Multiline")));
            this.VersionInfoTextBox.Name = "VersionInfoTextBox";
            this.VersionInfoTextBox.PasswordChar = ((char)(resources.GetObject("VersionInfoTextBox.PasswordChar")));
            this.VersionInfoTextBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("VersionInfoTextBox.RightToLeft")));
            this.VersionInfoTextBox.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("VersionInfoTextBox.ScrollBars")));
            this.VersionInfoTextBox.Size = ((System.Drawing.Size)(resources.GetObject("VersionInfoTextBox.Size")));
            this.VersionInfoTextBox.SubmitInterval = 2000;
            this.VersionInfoTextBox.TabIndex = ((int)(resources.GetObject("VersionInfoTextBox.TabIndex")));
            this.VersionInfoTextBox.Text = resources.GetString("VersionInfoTextBox.Text");
            this.VersionInfoTextBox.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("VersionInfoTextBox.TextAlign")));
            this.VersionInfoTextBox.Visible = ((bool)(resources.GetObject("VersionInfoTextBox.Visible")));
            this.VersionInfoTextBox.WordWrap = ((bool)(resources.GetObject("VersionInfoTextBox.WordWrap")));
            // 
            // SplashScreen
            // 
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackColor = System.Drawing.Color.White;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
            this.ControlBox = false;
            this.Controls.Add(this.VersionInfoTextBox);
            this.Controls.Add(this.InfoLabel);
            this.Controls.Add(this.MainProgress);
            this.Controls.Add(this.SubProgress);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.MaximizeBox = false;
            this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
            this.MinimizeBox = false;
            this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
            this.Name = "SplashScreen";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.ShowInTaskbar = false;
            this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
            this.Text = resources.GetString("$this.Text");
            this.ResumeLayout(false);

        }
        #endregion

        private void InitDataMembers(string splashScreenFile)
        {
            // Bitmap(Type, string) loads a manifest resource scoped to this type's namespace and
            // throws if the name is not found.
            image = new Bitmap(this.GetType(), splashScreenFile);

            SubProgress.Visible = true;
            // Both bars start one step in rather than empty.
            SubProgress.Value = 1;

            MainProgress.Visible = true;
            MainProgress.Value = 1;

            // The double buffer avoids blinking when updating the progress bar's labels
            SetStyle( ControlStyles.UserPaint | 
                ControlStyles.AllPaintingInWmPaint | 
                ControlStyles.DoubleBuffer, true);
            // UpdateStyles applies the double-buffering flags set just above.
            UpdateStyles();
        }

        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            base.OnPaint (e);

            // When the paint message has arrived, the image is drawn.
            //
            Graphics g = e.Graphics;
            // Drawn after the base paint, scaled to the full form size; with no border, that is
            // the client area.
            g.DrawImage(image, 0, 0, this.Width, this.Height);
        }
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad (e);
        }

        #region Debug helpers
        /// <summary>
        /// Calls to this method are removed from builds without the DEBUG symbol.
        /// </summary>
        [Conditional("DEBUG")]
        private void debug_MakeSplashTranslucent()
        {
            // Set the WS_EX_LAYERED and WS_EX_TRANSPARENT bits.
            int nStyleTemp = GetWindowLong(this.Handle, GWL_EXSTYLE);
            // OR-ing keeps the existing extended style bits and adds the layered and click-through
            // flags.
            SetWindowLong(this.Handle, GWL_EXSTYLE, nStyleTemp | WS_EX_LAYERED | WS_EX_TRANSPARENT);
            
            // Alpha 60 of 255 gives roughly a quarter opacity; the colour key 0 is ignored because
            // only LWA_ALPHA is passed.
            SetLayeredWindowAttributes(this.Handle, 0, 60, LWA_ALPHA);
        }
        #endregion

        /// <summary>
        /// Public fields so callers can change bar settings such as Step directly.
        /// </summary>
        public GUI.RALVONOProgressBar SubProgress;
        public GUI.RALVONOProgressBar MainProgress;
        public GUI.RALVONOLabel InfoLabel;
        public GUI.RALVONOTextBox VersionInfoTextBox;

        private System.ComponentModel.IContainer components;

        private Image image;

        /// <summary>
        /// The embedded resource name of the default splash screen image.
        /// </summary>
        const string DefaultSplashScreenGraphic = "Resources.01-Splashscreen.jpg";
        /// <summary>
        /// Alternate embedded image name that a caller can pass to the two-argument constructor.
        /// </summary>
        public    const string LasEducationalSplashScreenGraphic = "Resources.LAS_EZ_Splashscreen.jpg";
    }
}
