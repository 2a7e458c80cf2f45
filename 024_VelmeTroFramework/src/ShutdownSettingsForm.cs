/*
 * A dialog that chooses what happens to the camera's brightness, exposure and gain when it shuts
 * down: restore the factory settings, keep the values captured when the dialog opened, or tune
 * brightness live. The constructor records the camera's auto-brightness flag, brightness level,
 * exposure index and gain. RestoreInitialSettings later writes these values back. Checking the
 * adjust option turns on the tracker and auto brightness, and unchecking it puts the recorded flag
 * back. The OK click stops tracking and then applies the chosen action to the camera.
 */
using VelmeTro.GUI;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace VelmeTro.Framework
{
    public class ShutdownSettingsForm : RALVONOForm
    {
        /// <summary>
        /// Camera passed to the constructor; every handler reads or writes it directly.
        /// </summary>
        private CameraHWModel theCamera = default(CameraHWModel);
        /// <summary>
        /// Auto-brightness flag as it was when the dialog opened; it is restored when the adjust
        /// option is unchecked and by RestoreInitialSettings.
        /// </summary>
        private bool autoBrightnessEnabled;
        private int initialBrightnessLevel;
        /// <summary>
        /// The exposure and gain indices captured here are written back only if auto brightness was
        /// off when the dialog opened.
        /// </summary>
        private int initialExposureIndex;
        private int initialGain;

        private IContainer components;
        private RALVONORadioButton currentSettingsRadioButton;
        private RALVONORadioButton factorySettingsRadioButton;
        private RALVONORadioButton adjustSettingsRadioButton;
        private RALVONOButton okButton;
        private CameraExposureTracker brightnessTracker;

        public ShutdownSettingsForm(CameraHWModel camera)
        {
            InitializeComponent();
            this.theCamera = camera;
            this.autoBrightnessEnabled = theCamera.AutoBrightnessEnabled;
            this.initialBrightnessLevel = theCamera.BrightnessLevel;
            this.initialExposureIndex = theCamera.ExposureByIndex;
            this.initialGain = theCamera.GainByIndex;

            // The formatter set here replaces the ExposureScaleConvertor assigned in
            // InitializeComponent, and the target is bound only now because the designer leaves it
            // null.
            brightnessTracker.Text = CameraExposureTracker.BrightnessLabel;
            brightnessTracker.Formatter = new BrightnessScaleConverter();
            brightnessTracker.Target = theCamera.BrightnessTracker;
            string autoVal = brightnessTracker.FormatValueText(theCamera.BrightnessTracker.Index);
            // The label text loaded from resources is used as a format string, filled with the
            // formatted current brightness and the camera's saturation.
            currentSettingsRadioButton.Text = string.Format(currentSettingsRadioButton.Text, autoVal, theCamera.Saturation);
        }

        public enum ShutdownAction : int
        {
            RestoreFactorySettings,
            KeepCurrentSettings,
            UseCustomSettings
        }
        /// <summary>
        /// The getter checks the factory option, then the current option, and reports
        /// UseCustomSettings for anything else, including when nothing is checked; the setter
        /// ignores values outside the three members.
        /// </summary>
        public ShutdownAction SelectedAction
        {
            get
            {
                if (factorySettingsRadioButton.Checked) return ShutdownAction.RestoreFactorySettings;
                if (currentSettingsRadioButton.Checked) return ShutdownAction.KeepCurrentSettings;
                return ShutdownAction.UseCustomSettings;
            }
            set
            {
                switch (value)
                {
                    case ShutdownAction.RestoreFactorySettings:
                        factorySettingsRadioButton.Checked = true;
                        break;
                    case ShutdownAction.KeepCurrentSettings:
                        currentSettingsRadioButton.Checked = true;
                        break;
                    case ShutdownAction.UseCustomSettings:
                        adjustSettingsRadioButton.Checked = true;
                        break;
                }
            }
        }

        /// <summary>
        /// This handler also fires when another option is picked and the adjust option becomes
        /// unchecked, so leaving adjust mode restores the recorded auto-brightness flag and stops
        /// tracking.
        /// </summary>
        private void adjustSettingsRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            brightnessTracker.Enabled = adjustSettingsRadioButton.Checked;
            if (brightnessTracker.Enabled)
            {
                theCamera.AutoBrightnessEnabled = true;
                brightnessTracker.StartTracking();
            }
            else
            {
                theCamera.AutoBrightnessEnabled = autoBrightnessEnabled;
                brightnessTracker.StopTracking();
            }
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            // Tracking stops before any setting is written, whichever option is chosen.
            brightnessTracker.StopTracking();
            if (factorySettingsRadioButton.Checked)
            {
                Cursor.Current = Cursors.WaitCursor;

                if (theCamera.IsRestoreDefaultConfigurationSupported)
                {
                    theCamera.RestoreDefaultConfiguration();
                }
                else
                {
                    // This fallback is used when the camera cannot restore its own defaults and
                    // sets brightness to 65% of the tracker range maximum; for example, a Max of
                    // 255 gives 165.75, which Convert.ToInt32 rounds to 166.
                    int targetBrt = Convert.ToInt32(brightnessTracker.Target.Range.Max * 0.65);
                    theCamera.AutoBrightnessEnabled = true;
                    theCamera.BrightnessLevel = targetBrt;
                    theCamera.SetDefaultSaturation();
                }
                Cursor.Current = Cursors.Default;
            }
            else
            {
                // The adjust option keeps the live-tuned brightness and resets only saturation;
                // the keep-current option restores the recorded values, including the brightness
                // level.
                if (adjustSettingsRadioButton.Checked)
                {
                    theCamera.SetDefaultSaturation();
                }
                else
                {
                    RestoreInitialSettings(true);
                }
            }
        }

        /// <summary>
        /// restoreBrightness matters only when auto brightness was on at construction; otherwise
        /// the exposure and gain indices are restored and the brightness level is left alone.
        /// </summary>
        void RestoreInitialSettings(bool restoreBrightness)
        {
            theCamera.AutoBrightnessEnabled = autoBrightnessEnabled;
            if (autoBrightnessEnabled)
            {
                if (restoreBrightness)
                {
                    theCamera.BrightnessLevel = initialBrightnessLevel;
                }
            }
            else
            {
                theCamera.ExposureByIndex = initialExposureIndex;
                theCamera.GainByIndex = initialGain;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The factory option starts checked, and okButton is also the CancelButton, so pressing
        /// Escape runs the same click handler and applies the selected action.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ShutdownSettingsForm));
            ExposureScaleConvertor exposureScaleConvertor = new ExposureScaleConvertor();
            this.currentSettingsRadioButton = new RALVONORadioButton();
            this.factorySettingsRadioButton = new RALVONORadioButton();
            this.adjustSettingsRadioButton = new RALVONORadioButton();
            this.okButton = new RALVONOButton();
            this.brightnessTracker = new CameraExposureTracker();
            ((ISupportInitialize)this.MinimizeBtnBox).BeginInit();
            ((ISupportInitialize)this.MaximizeBtnBox).BeginInit();
            ((ISupportInitialize)this.CloseBtnBox).BeginInit();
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
            // currentSettingsRadioButton
            // 
            resources.ApplyResources(this.currentSettingsRadioButton, "currentSettingsRadioButton");
            this.currentSettingsRadioButton.BackColor = Color.FromArgb(212, 211, 204);
            this.currentSettingsRadioButton.ForeColor = Color.Black;
            this.currentSettingsRadioButton.RALVONOContextMenu = null;
            this.currentSettingsRadioButton.Name = "currentSettingsRadioButton";
            this.currentSettingsRadioButton.UseVisualStyleBackColor = false;
            // 
            // factorySettingsRadioButton
            // 
            resources.ApplyResources(this.factorySettingsRadioButton, "factorySettingsRadioButton");
            this.factorySettingsRadioButton.BackColor = Color.FromArgb(212, 211, 204);
            this.factorySettingsRadioButton.Checked = true;
            this.factorySettingsRadioButton.ForeColor = Color.Black;
            this.factorySettingsRadioButton.RALVONOContextMenu = null;
            this.factorySettingsRadioButton.Name = "factorySettingsRadioButton";
            this.factorySettingsRadioButton.TabStop = true;
            this.factorySettingsRadioButton.UseVisualStyleBackColor = false;
            // 
            // adjustSettingsRadioButton
            // 
            resources.ApplyResources(this.adjustSettingsRadioButton, "adjustSettingsRadioButton");
            this.adjustSettingsRadioButton.BackColor = Color.FromArgb(212, 211, 204);
            this.adjustSettingsRadioButton.ForeColor = Color.Black;
            this.adjustSettingsRadioButton.RALVONOContextMenu = null;
            this.adjustSettingsRadioButton.Name = "adjustSettingsRadioButton";
            this.adjustSettingsRadioButton.UseVisualStyleBackColor = false;
            this.adjustSettingsRadioButton.CheckedChanged += new EventHandler(this.adjustSettingsRadioButton_CheckedChanged);
            // 
            // okButton
            // 
            this.okButton.BackColor = Color.FromArgb(212, 211, 204);
            this.okButton.CornerType = RoundedCorner.BottomRight;
            this.okButton.DialogResult = DialogResult.OK;
            this.okButton.FixAlignment = true;
            this.okButton.FixButtonSize = ButtonSize.Medium;
            resources.ApplyResources(this.okButton, "okButton");
            this.okButton.ForeColor = Color.FromArgb(255, 255, 255);
            this.okButton.RALVONOContextMenu = null;
            this.okButton.Name = "okButton";
            this.okButton.SecondTextLine = "";
            this.okButton.UseVisualStyleBackColor = false;
            this.okButton.Valid = false;
            this.okButton.Click += new EventHandler(this.okButton_Click);
            // 
            // brightnessTracker
            // 
            resources.ApplyResources(this.brightnessTracker, "brightnessTracker");
            this.brightnessTracker.Formatter = exposureScaleConvertor;
            this.brightnessTracker.Name = "brightnessTracker";
            this.brightnessTracker.Target = null;
            this.brightnessTracker.UpdateInterval = 200d;
            // 
            // ShutdownSettingsForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.okButton;
            this.ControlBox = false;
            this.Controls.Add(this.brightnessTracker);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.adjustSettingsRadioButton);
            this.Controls.Add(this.factorySettingsRadioButton);
            this.Controls.Add(this.currentSettingsRadioButton);
            this.FontCaption = new Font("Microsoft Sans Serif", 14.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ShutdownSettingsForm";
            this.Resizeable = false;
            this.Shadow = false;
            this.ShowInTaskbar = false;
            this.Controls.SetChildIndex(this.MinimizeBtnBox, 0);
            this.Controls.SetChildIndex(this.MaximizeBtnBox, 0);
            this.Controls.SetChildIndex(this.CloseBtnBox, 0);
            this.Controls.SetChildIndex(this.currentSettingsRadioButton, 0);
            this.Controls.SetChildIndex(this.factorySettingsRadioButton, 0);
            this.Controls.SetChildIndex(this.adjustSettingsRadioButton, 0);
            this.Controls.SetChildIndex(this.okButton, 0);
            this.Controls.SetChildIndex(this.brightnessTracker, 0);
            ((ISupportInitialize)this.MinimizeBtnBox).EndInit();
            ((ISupportInitialize)this.MaximizeBtnBox).EndInit();
            ((ISupportInitialize)this.CloseBtnBox).EndInit();
            this.ResumeLayout(false);
        }
    }
}
