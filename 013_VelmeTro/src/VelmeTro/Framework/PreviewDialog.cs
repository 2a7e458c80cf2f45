/*
 * Shows a section of an image in a small topmost window that stays out of the taskbar and keeps
 * its placement between uses. OnLoad restores location and size from ConfigurationLibrary, and
 * each time the form becomes invisible the current location and size are saved under the same
 * client and configuration names. A close request is cancelled and turned into hiding, so the one
 * instance can be shown again. The picture box and the form are exposed so a presenter can hook
 * their events, and FormLoaded tells it when loading has finished.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Timers;
using VelmeTro.GUI;
using VelmeTro.Framework.ConfigurationData;

namespace VelmeTro.Framework
{
    /// <summary>
    /// PreviewDialog holds a PictureBox in order to display a section of an image in an application.
    /// </summary>
    public sealed class PreviewDialog : RALVONOForm, IPreviewDialog, IPreviewView
    {
        #region Event Declarations

        public event EventHandler MagnifyClicked;
        public event EventHandler ShrinkClicked;
        
        #endregion

        #region Member Variables Declaration
        
        /// <summary>
        /// Load and Save both use this pair of keys, so changing either one loses the placement
        /// saved earlier.
        /// </summary>
        private const string ConfigClientName = "PreviewLibrary";
        private const string ConfigurationName = "DialogData";

        private RALVONOPictureBox previewWindow;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Set only after base.OnLoad returns; the presenter ignores Resize events until then.
        /// </summary>
        private bool _formLoaded = false;
        private ConfigurationLibrary configLib;
         #endregion

        #region Constructors

        public PreviewDialog()
        {
            InitializeComponent();
            configLib = new ConfigurationLibrary();
        }
        #endregion Constructors

        #region Properties

        public string Title
        {
            get { return Text; }
            set { Text = value; }
        }

        public System.Drawing.Image PreviewImage
        {
            get { return previewWindow.Image; }
            set { previewWindow.Image = value; }
        }
        public RALVONOPictureBox PreviewWindow
        {
            get { return previewWindow; }
        }

        public System.Windows.Forms.Form Form 
        {
            get { return this; }
        }

        public bool FormLoaded
        {
            get { return _formLoaded; }
        }

        #endregion

        #region Methods

        #region Protected Methods

        protected override void OnLoad(EventArgs e)
        {
            // Placement is restored before base.OnLoad raises Load and before _formLoaded is set,
            // so the Resize caused by applying the saved size is not taken as a user resize.
            LoadConfigData();
            base.OnLoad(e);
            _formLoaded = true;
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            // Runs on every hide, including the one PreviewDialog_Closing causes, so the placement
            // at the moment of hiding is what gets stored.
            if (!Visible)
            {
                SaveConfigData();
            }
            base.OnVisibleChanged(e);
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region private Methods

        /// <summary>
        /// Create the Graphical Interface
        /// </summary>            
        private void InitializeComponent()
        {
            this.previewWindow = new VelmeTro.GUI.RALVONOPictureBox();
            this.SuspendLayout();
            // 
            // MinimizeBtnBox
            // 
            this.MinimizeBtnBox.Location = new System.Drawing.Point(185, 5);
            this.MinimizeBtnBox.Name = "MinimizeBtnBox";
            // 
            // MaximizeBtnBox
            // 
            this.MaximizeBtnBox.Location = new System.Drawing.Point(202, 5);
            this.MaximizeBtnBox.Name = "MaximizeBtnBox";
            // 
            // CloseBtnBox
            // 
            this.CloseBtnBox.Location = new System.Drawing.Point(219, 5);
            this.CloseBtnBox.Name = "CloseBtnBox";
            // 
            // previewWindow
            // 
            this.previewWindow.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
								| System.Windows.Forms.AnchorStyles.Left) 
								| System.Windows.Forms.AnchorStyles.Right;
            this.previewWindow.BackColor = System.Drawing.Color.Black;
            this.previewWindow.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.previewWindow.RALVONOContextMenu = null;
            this.previewWindow.Location = new System.Drawing.Point(17, 36);
            this.previewWindow.Name = "previewWindow";
            this.previewWindow.Size = new System.Drawing.Size(205, 187);
            this.previewWindow.TabIndex = 7;
            this.previewWindow.TabStop = false;
            // 
            // PreviewDialog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(240, 240);
            this.CloseButton = false;
            this.Controls.Add(this.previewWindow);
            this.MaximizeBox = false;
            this.MaximizeButton = false;
            this.MinimizeBox = false;
            this.MinimizeButton = false;
            this.Name = "PreviewDialog";
            this.ShadowMargin = 0;
            this.ShowInTaskbar = false;
            this.Text = "Preview";
            this.TopMost = true;
            this.Closing += new System.ComponentModel.CancelEventHandler(PreviewDialog_Closing);			
            this.Controls.SetChildIndex(this.previewWindow, 0);
            this.Controls.SetChildIndex(this.MinimizeBtnBox, 0);
            this.Controls.SetChildIndex(this.MaximizeBtnBox, 0);
            this.Controls.SetChildIndex(this.CloseBtnBox, 0);
            this.ResumeLayout(false);
        }

        #endregion private Methods

        #region Handel inside Windows events
        /// <summary>
        /// catch the closing event.
        /// hid the window and cancel the closing event
        /// to avoid closing and destroy data
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PreviewDialog_Closing(object sender, CancelEventArgs e)
        {
            // Setting Visible to false raises OnVisibleChanged, which saves the placement.
            e.Cancel = true;
            Visible = false;
        }
        #endregion
        /// <summary>
        /// Load the configuration data about size an location
        /// </summary>
        private void LoadConfigData()
        {
            PreviewLibraryData cpd = configLib.Load(ConfigClientName, ConfigurationName, false, typeof(PreviewLibraryData)) 
                                                                as PreviewLibraryData;
            // With no data returned, the designer location and 240 by 240 client size stay.
            if (cpd != null)
            {
                this.Location = cpd.DialogLocation;
                // A saved size of 0 by 0 is skipped so the window is not shrunk to nothing; the
                // location is applied regardless.
                if (cpd.DialogSize.IsEmpty == false)
                {
                    this.Size = cpd.DialogSize;
                }
            }
        }
        /// <summary>
        /// save the config data about size and location
        /// </summary>
        private void SaveConfigData()
        {
            PreviewLibraryData cpd = new PreviewLibraryData();
            cpd.DialogLocation = Location;
            cpd.DialogSize = Size;
            configLib.Save(ConfigClientName, ConfigurationName, false, cpd as IConfigurationData);
        }
        #endregion
        #region IView_New Members

        /// <summary>
        /// Forwards to the form's own Visible, so hiding through the interface also saves the
        /// placement.
        /// </summary>
        bool IPreviewView.Visible
        {
            get
            {
                return base.Visible;
            }
            set
            {
                base.Visible = value;
            }
        }
        #endregion
    }
}
