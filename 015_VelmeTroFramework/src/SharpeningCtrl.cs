/*
 * Shows a camera's sharpening options in a combo box and pushes the user's choice and a
 * live-sharpening checkbox state to the camera. SetCamera comes first: it subscribes to camera
 * events that rebuild the UI through SetupSharpening, and camera switches are marshalled to the UI
 * thread. The combo's contents depend on the camera's supported method. The checkbox is shown when
 * live sharpening is supported and sharpening is not off, and its visibility sets
 * RecommendedHeight.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using VelmeTro.GUI;
using VelmeTro.Framework.Resources;

namespace VelmeTro.Framework
{
    public class SharpeningCtrl : System.Windows.Forms.UserControl
    {
        private RALVONOLabel labelSharpening;
        private RALVONOCheckBox applySharpenToLiveCheckBox;
        private RALVONOComboBox sharpenTypesComboBox;

        private CameraHWModel camera;
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Set only by the checkbox's VisibleChanged handler, so it stays 0 until that visibility
        /// first changes.
        /// </summary>
        private int recommendedHeight;

        public SharpeningCtrl()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }
        /// <summary>
        /// Connects the sharpening control to the camera 
        /// </summary>
        /// <param name="cameraModel">The current camera.</param>
        public void SetCamera(CameraHWModel cameraModel)
        {
            this.camera = cameraModel;
            // Closing the settings UI, loading a configuration and configuring the camera all
            // rebuild the UI; a camera switch goes through a thread check first.
            this.camera.SettingsUIClosed += new EventHandler(camera_SettingsChanged);
            this.camera.ConfigurationLoaded += new EventHandler(camera_SettingsChanged);
            this.camera.ActiveCameraChanged += new EventHandler(camera_ActiveCameraChanged);
            this.camera.CameraConfigured += new EventHandler(camera_SettingsChanged);
        }

        /// <summary>
        /// Populates the UI and sets the live sharpen flag.
        /// </summary>
        public void SetupSharpening()
        {
            // Visibility is set first, so the VisibleChanged handler can update RecommendedHeight.
            applySharpenToLiveCheckBox.Visible = this.camera.IsLiveSharpeningSupported;
            if (applySharpenToLiveCheckBox.Visible)
            {
                applySharpenToLiveCheckBox.Checked = this.camera.LiveSharpeningEnabled;
            }

            // Off is always entry 0, so index 0 means sharpening off in every mode.
            sharpenTypesComboBox.Items.Clear();
            sharpenTypesComboBox.Items.Add(AcquireViewStrings.sharpenOff);
            sharpenTypesComboBox.Enabled = true;
            applySharpenToLiveCheckBox.Enabled = true;
            switch (this.camera.SupportedSharpeningMethod)
            {
                // With no supported method only Off is listed, and both controls are disabled.
                case SharpeningMethodSupported.None:
                    sharpenTypesComboBox.Enabled = false;
                    applySharpenToLiveCheckBox.Enabled = false;
                    break;
                // In OnOff mode index 1 is On and mirrors SharpeningEnabled.
                case SharpeningMethodSupported.OnOff:
                    sharpenTypesComboBox.Items.Add(AcquireViewStrings.sharpenOn);
                    if (camera.SharpeningEnabled)
                    {
                        sharpenTypesComboBox.SelectedIndex = 1;
                    }
                    else
                    {
                        sharpenTypesComboBox.SelectedIndex = 0;
                    }
                    break;
                // In Levels mode indices 0 to 4 (Off, Low, Medium, Hard, Robust) equal
                // SharpeningLevel; for example, level 2 selects Medium.
                case SharpeningMethodSupported.Levels:
                    sharpenTypesComboBox.Items.Add(AcquireViewStrings.sharpenLow);
                    sharpenTypesComboBox.Items.Add(AcquireViewStrings.sharpenMedium);
                    sharpenTypesComboBox.Items.Add(AcquireViewStrings.sharpenHard);
                    sharpenTypesComboBox.Items.Add(AcquireViewStrings.sharpenRobust);
                    sharpenTypesComboBox.SelectedIndex = camera.SharpeningLevel;
                    break;
            }
            // With sharpening off, the live option is hidden.
            if (sharpenTypesComboBox.SelectedIndex == 0)
                applySharpenToLiveCheckBox.Visible = false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SharpeningCtrl));
            this.labelSharpening = new VelmeTro.GUI.RALVONOLabel();
            this.applySharpenToLiveCheckBox = new VelmeTro.GUI.RALVONOCheckBox();
            this.sharpenTypesComboBox = new VelmeTro.GUI.RALVONOComboBox();
            this.SuspendLayout();
            // 
            // labelSharpening
            // 
            resources.ApplyResources(this.labelSharpening, "labelSharpening");
            this.labelSharpening.RALVONOContextMenu = null;
            this.labelSharpening.Name = "labelSharpening";
            // 
            // applySharpenToLiveCheckBox
            // 
            resources.ApplyResources(this.applySharpenToLiveCheckBox, "applySharpenToLiveCheckBox");
            this.applySharpenToLiveCheckBox.BackColor = System.Drawing.SystemColors.Control;
            this.applySharpenToLiveCheckBox.ForeColor = System.Drawing.Color.Black;
            this.applySharpenToLiveCheckBox.RALVONOContextMenu = null;
            this.applySharpenToLiveCheckBox.Name = "applySharpenToLiveCheckBox";
            this.applySharpenToLiveCheckBox.UseVisualStyleBackColor = false;
            this.applySharpenToLiveCheckBox.VisibleChanged += new System.EventHandler(this.applySharpenToLiveCheckBox_VisibleChanged);
            this.applySharpenToLiveCheckBox.CheckedChanged += new System.EventHandler(this.applySharpenToLiveCheckBox_CheckedChanged);
            // 
            // sharpenTypesComboBox
            // 
            resources.ApplyResources(this.sharpenTypesComboBox, "sharpenTypesComboBox");
            this.sharpenTypesComboBox.BackColor = System.Drawing.SystemColors.Control;
            this.sharpenTypesComboBox.Cursor = System.Windows.Forms.Cursors.Default;
            this.sharpenTypesComboBox.DataSource = null;
            this.sharpenTypesComboBox.ForeColor = System.Drawing.Color.White;
            this.sharpenTypesComboBox.ItemHeight = 13;
            this.sharpenTypesComboBox.Items.AddRange(new object[] {
            "Off",
            "Low",
            "Medium",
            "Hard",
            "Robust"});
            this.sharpenTypesComboBox.RALVONOContextMenu = null;
            this.sharpenTypesComboBox.MaxDropDownItem = 8;
            this.sharpenTypesComboBox.Name = "sharpenTypesComboBox";
            this.sharpenTypesComboBox.ReadOnly = true;
            this.sharpenTypesComboBox.SelectedIndex = -1;
            this.sharpenTypesComboBox.SelectedIndexWithoutEvent = -1;
            this.sharpenTypesComboBox.SelectedItem = null;
            this.sharpenTypesComboBox.SelectionChangeCommitted += new System.EventHandler(this.sharpenTypesComboBox_SelectedIndexChanged);
            // 
            // SharpeningCtrl
            // 
            this.Controls.Add(this.sharpenTypesComboBox);
            this.Controls.Add(this.labelSharpening);
            this.Controls.Add(this.applySharpenToLiveCheckBox);
            this.Name = "SharpeningCtrl";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);

        }
        #endregion


        /// <summary>
        /// In OnOff mode this follows the camera's sharpening flag, so turning sharpening on
        /// allows the checkbox to be shown.
        /// </summary>
        private bool SharpeningOnLiveCanBeEnabled
        {
            // True only with a camera that supports live sharpening and has sharpening on: the
            // enabled flag in OnOff mode, or a level above 0 in Levels mode. Any other method, or
            // no camera, gives false.
            get
            {
                bool bSharpeningOn = false;
                if (this.camera != null)
                {
                    if (this.camera.IsLiveSharpeningSupported)
                    {
                        switch (this.camera.SupportedSharpeningMethod)
                        {
                            case SharpeningMethodSupported.OnOff:
                                bSharpeningOn = this.camera.SharpeningEnabled;
                                break;
                            case SharpeningMethodSupported.Levels:
                                bSharpeningOn = (this.camera.SharpeningLevel > 0);
                                break;
                        }
                    }
                }
                return bSharpeningOn;
            }
        }

        public int RecommendedHeight
        {
            get { return recommendedHeight; }
        }

        /// <summary>
        /// Wired to SelectionChangeCommitted in InitializeComponent. It writes the chosen index to
        /// the camera as an on/off flag or as the level itself.
        /// </summary>
        private void sharpenTypesComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if ((this.camera != null) && (this.camera.HasCamera == true))
            {
                switch (this.camera.SupportedSharpeningMethod)
                {
                    case SharpeningMethodSupported.OnOff:
                        this.camera.SharpeningEnabled = (sharpenTypesComboBox.SelectedIndex == 1);
                        break;
                    case SharpeningMethodSupported.Levels:
                        this.camera.SharpeningLevel = sharpenTypesComboBox.SelectedIndex;
                        break;
                }
                // The checkbox follows the new camera state, and unchecking a disabled checkbox
                // turns live sharpening off through CheckedChanged. For example, picking Hard (3)
                // in Levels mode sets level 3, so the checkbox is enabled and shown.
                applySharpenToLiveCheckBox.Enabled = SharpeningOnLiveCanBeEnabled;
                applySharpenToLiveCheckBox.Visible = applySharpenToLiveCheckBox.Enabled;
                if (!applySharpenToLiveCheckBox.Enabled)
                    applySharpenToLiveCheckBox.Checked = false;
            }
        }

        private void applySharpenToLiveCheckBox_CheckedChanged(object sender, System.EventArgs e)
        {
            if ((this.camera != null) && (this.camera.HasCamera == true))
            {
                this.camera.LiveSharpeningEnabled = applySharpenToLiveCheckBox.Checked;
            }
        }

        private void camera_SettingsChanged(object sender, EventArgs e)
        {
            SetupSharpening();
        }

        private void applySharpenToLiveCheckBox_VisibleChanged(object sender, System.EventArgs e)
        {
            if (applySharpenToLiveCheckBox.Visible)
            {
                // RecommendedHeight ends at the checkbox when it is shown, otherwise at the combo.
                // Raising OnSizeChanged lets the hosting layout react to the new height.
                recommendedHeight = applySharpenToLiveCheckBox.Bottom;
            }
            else
            {
                recommendedHeight = sharpenTypesComboBox.Bottom;
            }
            OnSizeChanged(EventArgs.Empty);
        }

        void camera_ActiveCameraChanged(object sender, EventArgs e)
        {
            // This event can arrive off the UI thread, so the rebuild is invoked on the control's
            // own thread.
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(SetupSharpening));
            }
            else
            {
                SetupSharpening();
            }
        }
    }
}
