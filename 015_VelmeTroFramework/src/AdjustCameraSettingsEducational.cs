/*
 * Builds and drives an educational camera-adjustment panel. The toolbar's exposure-mode buttons
 * (manual, auto brightness and two lighting presets) and its white balance buttons are created
 * only when the camera reports support for them. Their checked states are kept mutually exclusive.
 * SetupFromCamera calls SetPanelEnableState, which tears the toolbar down, sets slider enablement
 * and, when enabled, rebuilds the toolbar through CreateToolBar and reads button states and
 * tracker targets back from the camera. Lighting presets write fixed gamma, brightness and
 * saturation indices into the slider trackers and lock those sliders. A one-shot ROI white balance
 * mode takes over mouse input on the live viewer, maps a small square around a click into percent
 * of the displayed image, and runs the camera's ROI white balance there.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Drawing;
using VelmeTro.GUI;
using VelmeTro.Framework.Diagnostics;
using VelmeTro.Framework.Resources;
using VelmeTro.Framework.DisplayEngine;
using VelmeTro.Framework.LiveImageViewer;

namespace VelmeTro.Framework
{
    /// <summary>
    /// Summary description for AdjustCameraSettingsEducational.
    /// </summary>
    public class AdjustCameraSettingsEducational : AdjustCameraSettings, IManualCalibrationRequired
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components;
        /// <summary>
        /// Its Checked state is the PerformManualCalibration value seen through
        /// IManualCalibrationRequired, and RestrictCalibration switches its Enabled state.
        /// </summary>
        private RALVONOCheckBox calibrateImageCheckBox;
        /// <summary>
        /// The exposure-mode buttons are created by CreateToolBar and set to null by
        /// DestroyToolBar, so code that reads them between those calls must allow for null.
        /// </summary>
        private VelmeTro.SubControls.ToolBarBtn defIncidentLightBtn;
        private VelmeTro.SubControls.ToolBarBtn defTransmittedLightBtn;
        private VelmeTro.SubControls.ToolBarBtn manualControlBtn;
        /// <summary>
        /// Restores the camera's default configuration when clicked; ArrangeControls keeps it on
        /// the same row as the calibration check box.
        /// </summary>
        private RALVONOButton resetSlidersBtn;
        /// <summary>
        /// Gamma and saturation presets are tracker indices written directly by SetTargetIndex,
        /// while brightness presets are percentages of the exposure range maximum.
        /// DEFAULT_INCIDENT_SATURATION_LEVEL (100) is also the divisor in SetBrightnessLevel, so
        /// changing it rescales every brightness preset.
        /// </summary>
        private const int DEFAULT_TRANSMITTED_SATURATION_LEVEL = 140;
        private const int DEFAULT_INCIDENT_SATURATION_LEVEL = 100;
        private const int DEFAULT_INCIDENT_GAMMA_LEVEL = 5;
        private const int DEFAULT_RESET_GAMMA_LEVEL = 4;
        private const int DEFAULT_TRANSMITTED_GAMMA_LEVEL = 2;
        private const int DEFAULT_INCIDENT_BRIGHTNESS_PERCENT = 60;
        private const int DEFAULT_RESET_BRIGHTNESS_PERCENT = 75;
        private const int DEFAULT_TRANSMITTED_BRIGHTNESS_PERCENT = 70;
        private const bool DEFAULT_AUTO_BRIGHTNESS_SETTING = true;
        private const bool DEFAULT_SHARPENING_ENABLE_SETTING = false;

        public AdjustCameraSettingsEducational()
            : base()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
            // Set after InitializeComponent so that the designer's resource application does not
            // overwrite it.
            gamma.UpdateInterval = 1000d;
        }

        /// <summary>
        /// Implemented explicitly, so this property is reachable only through an
        /// IManualCalibrationRequired reference.
        /// </summary>
        bool IManualCalibrationRequired.PerformManualCalibration
        {
            get
            {
                return calibrateImageCheckBox.Checked;
            }
            set
            {
                calibrateImageCheckBox.Checked = value;
            }
        }

        /// <summary>
        /// Passing false also unchecks the box, so calibration cannot stay requested while the
        /// control is disabled. Passing true only re-enables it and leaves the checked state as it
        /// was.
        /// </summary>
        void IManualCalibrationRequired.RestrictCalibration(bool value)
        {
            if (!value)
            {
                calibrateImageCheckBox.Checked = false;
            }
            calibrateImageCheckBox.Enabled = value;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // The null check guards against a container that was never created.
            if( disposing && (components != null) )
                components.Dispose();
            base.Dispose( disposing );
        }

        #region panel related

        /// <summary>
        /// Stacks the controls below gamma in 5-pixel gaps, skipping saturation when the camera
        /// lacks it, and puts the check box and reset button on one row. The panel height is then
        /// derived from the reset button. Example: with gamma.Bottom 100 and saturation 30 high,
        /// saturation.Top is 105, the check box top is 140, and a reset button bottom of 163 gives
        /// an ExtendedHeight of 173.
        /// </summary>
        protected override void ArrangeControls()
        {
            if (Camera.IsSaturationSupported)
            {
                saturation.Top = gamma.Bottom + 5;
                calibrateImageCheckBox.Top = saturation.Bottom + 5;
                resetSlidersBtn.Top = calibrateImageCheckBox.Top;
            }
            else
            {
                calibrateImageCheckBox.Top = gamma.Bottom + 5;
                resetSlidersBtn.Top = calibrateImageCheckBox.Top;
            }

            exposurePanel.ExtendedHeight = resetSlidersBtn.Bottom + 5+ 5;
            // A collapsed panel keeps its current height; only ExtendedHeight is stored so the
            // next expansion uses it.
            if (exposurePanel.PanelState == ControlPanelState.Extended)
            {
                exposurePanel.Height = exposurePanel.ExtendedHeight;
                // Only a docked panel takes part in the tab page layout, so a floating panel needs
                // no refresh.
                if (framework != null && !exposurePanel.FloatingState)
                {
                    framework.GUIManager.RefreshTabPageLayout(topic, tabPage);
                }
            }
        }

        /// <summary>
        /// Always builds a new toolbar with 2 rows and up to 4 columns, placed 5 pixels above the
        /// bottom of automatedControlsPanel. Buttons are added in this order: manual, auto
        /// brightness, incident preset, transmitted preset, then one white balance pair. Without a
        /// safe camera, an empty toolbar is still added and centred.
        /// </summary>
        protected override void CreateToolBar(bool hidden)
        {
            adjustCameraToolbar = new RALVONOToolBar();
            adjustCameraToolbar.Top = automatedControlsPanel.Bottom - adjustCameraToolbar.Height - 5;
            adjustCameraToolbar.Left = 5;
            adjustCameraToolbar.MaxColumnCount = 4;
            adjustCameraToolbar.Buttons.Clear();
            adjustCameraToolbar.Columns = 0;
            adjustCameraToolbar.Rows = 2;
            if (hidden)
            {
                adjustCameraToolbar.Visible = false;
            }
            Assembly assembly = Assembly.GetExecutingAssembly();
            // One ToolTip instance serves every button on this toolbar.
            ToolTip tooltip = new ToolTip();

            //Manual Control
            if (HasSafeCamera)
            {

                manualControlBtn = new VelmeTro.SubControls.ToolBarBtn();
                // Without a connected camera the field is still set, but the button gets no Click
                // handler and is not placed on the toolbar.
                if (manualControlBtn != null && Camera.HasCamera)
                {
                    manualControlBtn.Style = VelmeTro.SubControls.ToolBarBtnStyle.PushButton;
                    manualControlBtn.Click += new System.EventHandler(this.manualControlBtn_Click);

                    Stream myStream = assembly.GetManifestResourceStream(
                                        "VelmeTro.Framework.Resources.Manual Control.png");
                    Image img = Image.FromStream(myStream, true);
                    manualControlBtn.Image = img;
                    tooltip.SetToolTip(manualControlBtn, AcquireViewStrings.Manual);

                    AddToolbarButton(manualControlBtn);
                }

                // The camera type only selects the icon and tooltip wording: EZ4-family cameras
                // show incident/transmitted labels and others show bright field/dark field. The
                // click handlers and presets are the same in both cases.
                CameraType cameraType = Camera.ActiveCameraType;

                //Auto Brightness
                if ((Camera.IsAutoBrightnessSupported))
                {
                    autoExpBtn = new VelmeTro.SubControls.ToolBarBtn();
                    if (autoExpBtn != null)
                    {
                        autoExpBtn.Style = VelmeTro.SubControls.ToolBarBtnStyle.PushButton;
                        autoExpBtn.Click += new System.EventHandler(autoExpBtn_Click);

                        Stream myStream = assembly.GetManifestResourceStream("VelmeTro.Framework.Resources.Auto expose V1.png");
                        Image img = Image.FromStream(myStream, true);
                        autoExpBtn.Image = img;
                        tooltip.SetToolTip(autoExpBtn, AcquireViewStrings.AutoExp);

                        AddToolbarButton(autoExpBtn);
                    }
                }


                //Default Incident Light
                defIncidentLightBtn = new VelmeTro.SubControls.ToolBarBtn();
                // Both preset buttons depend on auto brightness support because
                // SetupForLightMethod switches AutoBrightnessEnabled on.
                if ((defIncidentLightBtn != null) && (Camera.IsAutoBrightnessSupported))
                {
                    defIncidentLightBtn.Style = VelmeTro.SubControls.ToolBarBtnStyle.PushButton;
                    defIncidentLightBtn.Click += new System.EventHandler(defIncidentLightBtn_Click);
                    Stream myStream;
                    if (cameraType.IsEz4Family())
                    {
                        myStream = assembly.GetManifestResourceStream(
                            "VelmeTro.Framework.Resources.Default Incident Light.png");
                        tooltip.SetToolTip(defIncidentLightBtn, AcquireViewStrings.DefIncidentLight);
                    }
                    else
                    {
                        myStream = assembly.GetManifestResourceStream(
                            "VelmeTro.Framework.Resources.Default Bright Field Light.png");
                        tooltip.SetToolTip(defIncidentLightBtn, AcquireViewStrings.DefBrightFieldLight);
                    }
                    Image img = Image.FromStream(myStream, true);
                    defIncidentLightBtn.Image = img;

                    AddToolbarButton(defIncidentLightBtn);
                }

                //Default Transmitted Light

                defTransmittedLightBtn = new VelmeTro.SubControls.ToolBarBtn();
                if ((defTransmittedLightBtn != null) && (Camera.IsAutoBrightnessSupported))
                {
                    defTransmittedLightBtn.Style = VelmeTro.SubControls.ToolBarBtnStyle.PushButton;
                    defTransmittedLightBtn.Click += new System.EventHandler(defTransmittedLightBtn_Click);
                    Stream myStream;
                    if (cameraType.IsEz4Family())
                    {
                        myStream = assembly.GetManifestResourceStream(
                            "VelmeTro.Framework.Resources.Default Transmitted Light.png");
                        tooltip.SetToolTip(defTransmittedLightBtn, AcquireViewStrings.DefTransmittedLight);
                    }
                    else
                    {
                        myStream = assembly.GetManifestResourceStream(
                            "VelmeTro.Framework.Resources.Default Dark Field Light.png");
                        tooltip.SetToolTip(defTransmittedLightBtn, AcquireViewStrings.DefDarkFieldLight);
                    }
                    Image img = Image.FromStream(myStream, true);
                    defTransmittedLightBtn.Image = img;

                    AddToolbarButton(defTransmittedLightBtn);
                }


                // Captured before DestroyWhiteBalanceToolbarButtons, which switches ROI mode off
                // and releases the viewer. The saved flag is used below to re-enter ROI mode, so
                // rebuilding the toolbar does not cancel a pending ROI pick.
                var oneShotRoiWasActive = _oneShotRoiWhiteBalanceEnabled;

                // get rid of old buttons first
                DestroyWhiteBalanceToolbarButtons();

                var hasContinuousWhiteBalance = Camera.IsContinuousWhiteBalanceSupported;
                var hasAutoWhiteBalance = Camera.ISAutoWhiteBalanceSupported;
                if (hasContinuousWhiteBalance || hasAutoWhiteBalance)
                {

                    // When both kinds of white balance are supported, the one-shot pair wins
                    // unless the camera type equals EZ4Family, in which case the continuous/LED
                    // pair is built if available.
                    if (hasAutoWhiteBalance && (Camera.ActiveCameraType != CameraType.EZ4Family))
                    {
                        oneShotWhiteBalanceButton = new VelmeTro.SubControls.ToolBarBtn();
                        oneShotWhiteBalanceButton.Style = VelmeTro.SubControls.ToolBarBtnStyle.PushButton;
                        oneShotWhiteBalanceButton.Click += oneShotWhiteBalanceButton_Click;
                        var myStream = assembly.GetManifestResourceStream(
                            "VelmeTro.Framework.Resources.023_White Balance.png");
                        var img = Image.FromStream(myStream, true);
                        oneShotWhiteBalanceButton.Image = img;
                        tooltip.SetToolTip(oneShotWhiteBalanceButton,
                            AcquireViewStrings.OneShotWhiteBalanceTooltip);

                        // one shot ROI white balance control

                        oneShotRoiWhiteBalanceButton = new VelmeTro.SubControls.ToolBarBtn();
                        oneShotRoiWhiteBalanceButton.Style = VelmeTro.SubControls.ToolBarBtnStyle.PushButton;
                        oneShotRoiWhiteBalanceButton.Click += oneShotRoiWhiteBalanceButton_Click;
                        myStream = assembly.GetManifestResourceStream(
                            "VelmeTro.Framework.Resources.113_point.png");
                        img = Image.FromStream(myStream, true);
                        oneShotRoiWhiteBalanceButton.Image = img;
                        tooltip.SetToolTip(oneShotRoiWhiteBalanceButton,
                            AcquireViewStrings.OneShotRoiWhiteBalanceTooltip);

                        AddToolbarButton(oneShotWhiteBalanceButton);
                        AddToolbarButton(oneShotRoiWhiteBalanceButton);

                        // if ROI button was active restore previous state
                        if (oneShotRoiWasActive)
                        {
                            oneShotRoiWhiteBalanceButton.CheckState = true;
                            // Going through the property, rather than the field, re-requests
                            // viewer interaction control and re-hooks the mouse handlers.
                            OneShotRoiWhiteBalanceEnabled = true;
                        }
                    }

                    else if (hasContinuousWhiteBalance)
                    {
                        continuousWhiteBalanceButton = new VelmeTro.SubControls.ToolBarBtn();
                        continuousWhiteBalanceButton.Style = VelmeTro.SubControls.ToolBarBtnStyle.PushButton;
                        continuousWhiteBalanceButton.Click += continuousWhiteBalanceButton_Click;
                        Stream myStream = assembly.GetManifestResourceStream(
                            "VelmeTro.Framework.Resources.023_White Balance.png");
                        Image img = Image.FromStream(myStream, true);
                        continuousWhiteBalanceButton.Image = img;
                        tooltip.SetToolTip(continuousWhiteBalanceButton,
                            AcquireViewStrings.ContinuousWhiteBalanceTooltip);

                        ledOptimisedWhiteBalanceButton = new VelmeTro.SubControls.ToolBarBtn();
                        ledOptimisedWhiteBalanceButton.Style = VelmeTro.SubControls.ToolBarBtnStyle.PushButton;
                        ledOptimisedWhiteBalanceButton.Click += ledOptimisedWhiteBalanceButton_Click;
                        // The LED button carries a text label instead of an image.
                        ledOptimisedWhiteBalanceButton.Text = "LED";
                        tooltip.SetToolTip(ledOptimisedWhiteBalanceButton,
                            AcquireViewStrings.LEDOptimisedWhileBalanceTooltip);

                        AddToolbarButton(continuousWhiteBalanceButton);
                        AddToolbarButton(ledOptimisedWhiteBalanceButton);

                        // Sets the new pair's checked states from the camera's current continuous
                        // white balance setting.
                        UpdateWhiteBalanceControlsFromCamera();
                    }
                }

            }
            // Layout is suspended while the toolbar is added and centred, and listeners are
            // notified before layout resumes.
            automatedControlsPanel.SuspendLayout();
            this.automatedControlsPanel.Controls.Add(adjustCameraToolbar);
            CentreToolbar();
            OnCameraToolbarCreated();
            automatedControlsPanel.ResumeLayout();
        }

        /// <summary>
        /// When the button ends up checked, the manual and preset buttons are cleared. When it ends
        /// up unchecked, it is re-checked unless manual is checked, so one of the two brightness
        /// modes stays selected. The camera's auto brightness then follows the button, and
        /// saturation is re-enabled after a preset may have locked it.
        /// </summary>
        protected override void autoExpBtn_Click(object sender, System.EventArgs e)
        {
            if (Camera != null)
            {
                if (Camera.HasCamera)
                {
                    if (autoExpBtn != null)
                    {
                        if (autoExpBtn.CheckState)
                        {
                            // The preset buttons are cleared only inside this null check on the
                            // manual button.
                            if (manualControlBtn != null)
                            {
                                if (manualControlBtn.CheckState)
                                {
                                    manualControlBtn.CheckState = false;
                                }
                                if (defTransmittedLightBtn.CheckState)
                                {
                                    defTransmittedLightBtn.CheckState = false;
                                }
                                if (defIncidentLightBtn.CheckState)
                                {
                                    defIncidentLightBtn.CheckState = false;
                                }
                            }

                        }
                        else
                        {
                            autoExpBtn.CheckState = !manualControlBtn.CheckState;
                        }
                        Camera.AutoBrightnessEnabled = autoExpBtn.CheckState;
                        saturation.Enabled = true;
                    }
                }
            }
        }

        /// <summary>
        /// Unhooks the exposure-mode handlers, then clears, removes and disposes the toolbar and
        /// nulls those button fields. The fields are nulled only when a toolbar exists. The white
        /// balance buttons are released separately by DestroyWhiteBalanceToolbarButtons.
        /// </summary>
        protected override void DestroyToolBar()
        {
            if (adjustCameraToolbar != null)
            {
                adjustCameraToolbar.Visible = false;
            }
            if (autoExpBtn != null)
            {
                // Removing a newly built delegate works because delegates compare equal when their
                // target and method match.
                autoExpBtn.Click -= new System.EventHandler(autoExpBtn_Click);
            }
            if (defTransmittedLightBtn != null)
            {
                defTransmittedLightBtn.Click -= new System.EventHandler(defTransmittedLightBtn_Click);
            }
            if (defIncidentLightBtn != null)
            {
                defIncidentLightBtn.Click -= new System.EventHandler(defIncidentLightBtn_Click);
            }
            if (manualControlBtn != null)
            {
                manualControlBtn.Click -= new System.EventHandler(manualControlBtn_Click);
            }
            if (adjustCameraToolbar != null)
            {
                adjustCameraToolbar.Buttons.Clear();
                autoExpBtn = null;
                defTransmittedLightBtn = null;
                defIncidentLightBtn = null;
                manualControlBtn = null;
                automatedControlsPanel.Controls.Remove(adjustCameraToolbar);
                adjustCameraToolbar.Dispose();
                adjustCameraToolbar = null;
            }
        }


        /// <summary>
        /// Always destroys the toolbar first, so when disabled the panel is left with no toolbar.
        /// When enabled, the rebuilt buttons are set from the camera state.
        /// </summary>
        public override void SetPanelEnableState(bool enabled)
        {
            DestroyToolBar();
            UpdateWhiteBalanceControlsFromCamera();

            exposure.Enabled = enabled;
            saturation.Enabled = enabled;
            // Gamma is enabled only when EnableGammaTracker also allows it.
            gamma.Enabled = enabled && (EnableGammaTracker);
            gain.Enabled = enabled;
            resetSlidersBtn.Enabled = enabled;
            calibrateImageCheckBox.Enabled = enabled;

            if (manualControlBtn != null)
            {
                manualControlBtn.Enabled = enabled;
            }

            if (defIncidentLightBtn != null)
            {
                defIncidentLightBtn.CheckState = false;
            }

            if (defTransmittedLightBtn != null)
            {
                defTransmittedLightBtn.CheckState = false;
            }

            // Saturation setup runs before the toolbar is rebuilt and before tracker targets are
            // reassigned.
            SetupSaturation(enabled);

            if (enabled)
            {
                CreateToolBar(false);

                // Auto brightness is read back from the camera: the auto button is checked when it
                // is on and the manual button when it is off. The presets stay unchecked because
                // nothing records which preset was last applied.
                bool autoBrightnessEnabled = Camera.AutoBrightnessEnabled;
                if (autoExpBtn != null)
                {
                    autoExpBtn.CheckState = autoBrightnessEnabled;
                }

                manualControlBtn.CheckState = !autoBrightnessEnabled;
                // Targets are reassigned only when they differ. An unchanged gamma target is
                // resynced instead so the slider shows the camera's current value.
                if (gain.Target != Camera.GainTracker)
                {
                    gain.Target = Camera.GainTracker;
                }
                if (gamma.Target != Camera.GammaTracker)
                {
                    gamma.Target = Camera.GammaTracker;
                }
                else
                {
                    gamma.SyncToTarget();
                }

                // Runs after the tracker targets are set, so the exposure slider syncs against the
                // current camera.
                SetupExposureOrBrightness(autoBrightnessEnabled);
                SetToolboxTitle();
            }

        }


        protected override void SetupFromCamera()
        {
            // The panel is enabled exactly when a safe camera is present.
            bool enabled = HasSafeCamera;
            SetPanelEnableState(enabled);
        }


        /// <summary>
        /// After the base setup, the exposure slider is resynced and both exposure and gamma are
        /// forced back on, undoing the lock a lighting preset applies.
        /// </summary>
        protected override void SetupExposureOrBrightness(bool autoBrightnessEnabled)
        {
            base.SetupExposureOrBrightness(autoBrightnessEnabled);
            exposure.SyncToTarget();
            exposure.Enabled = true;
            gamma.Enabled = true;
        }
        #endregion

        #region manual & defautl control methods

        /// <summary>
        /// Checking manual clears the presets and the auto button, turns camera auto brightness
        /// off, and unlocks gamma and saturation.
        /// </summary>
        private void manualControlBtn_Click(object sender, System.EventArgs e)
        {
            if (Camera != null)
            {
                if (Camera.HasCamera)
                {
                    if (manualControlBtn.CheckState)
                    {
                        defTransmittedLightBtn.CheckState = false;
                        defIncidentLightBtn.CheckState = false;
                        if (autoExpBtn != null)
                        {
                            autoExpBtn.CheckState = false;
                        }
                        Camera.AutoBrightnessEnabled = false;
                        gamma.Enabled = true;
                        saturation.Enabled = true;
                    }
                    else
                    {
                        // Clicking a checked manual button does not uncheck it unless auto
                        // brightness is present and checked, so the panel never ends up with
                        // neither mode selected.
                        manualControlBtn.CheckState = autoExpBtn == null || !autoExpBtn.CheckState;
                    }
                }
            }
        }

        /// <summary>
        /// Behaves like a radio button: selecting it clears the other modes and applies the
        /// incident preset (gamma 5, brightness 60%, saturation 100). Clicking it again while it is
        /// checked leaves it checked.
        /// </summary>
        private void defIncidentLightBtn_Click(object sender, System.EventArgs e)
        {
            if (Camera != null)
            {
                if (Camera.HasCamera)
                {
                    if (defIncidentLightBtn.CheckState)
                    {
                        manualControlBtn.CheckState = false;
                        defTransmittedLightBtn.CheckState = false;
                        autoExpBtn.CheckState = false;
                        SetupForLightMethod(DEFAULT_INCIDENT_GAMMA_LEVEL, DEFAULT_INCIDENT_BRIGHTNESS_PERCENT, DEFAULT_INCIDENT_SATURATION_LEVEL);
                    }
                    else
                    {
                        defIncidentLightBtn.CheckState = true;
                    }
                }
            }
        }

        /// <summary>
        /// Switches camera auto brightness on, then writes brightness, saturation and gamma through
        /// their trackers in that order, disabling each slider. SetupExposureOrBrightness and the
        /// manual button re-enable them.
        /// </summary>
        private void SetupForLightMethod(int defaultGammaLevel, int defaultBrightness, int saturationLevel)
        {
            Camera.AutoBrightnessEnabled = true;
            SetBrightnessLevel(defaultBrightness);
            exposure.Enabled = false;
            SetSaturationLevel(saturationLevel);
            saturation.Enabled = false;
            SetGammaLevel(defaultGammaLevel);
            gamma.Enabled = false;
        }
        private void SetBrightnessLevel(int defaultBrightness)
        {
            // The percentage is scaled to the exposure range maximum. Example: a maximum of 200 at
            // 60 percent gives index 120.
            int index = Convert.ToInt32(exposure.Target.Range.Max * defaultBrightness / DEFAULT_INCIDENT_SATURATION_LEVEL);
            SetTargetIndex(index, exposure);
        }


        /// <summary>
        /// Tracking stops while the target index is written and the slider is resynced, and resumes
        /// only after the sync.
        /// </summary>
        private void SetTargetIndex(int index, RALVONOIndexTracker tracker)
        {
            tracker.StopTracking();
            tracker.Target.Index = index;
            tracker.SyncToTarget();
            tracker.StartTracking();
        }


        private void SetSaturationLevel(int saturationLevel)
        {
            // The level is used as a raw index; the transmitted preset writes index 140.
            SetTargetIndex(saturationLevel, saturation);
        }

        private void SetGammaLevel(int defaultGammaLevel)
        {
            SetTargetIndex(defaultGammaLevel, gamma);
        }


        /// <summary>
        /// Mirrors the incident preset but applies gamma 2, brightness 70% and saturation 140.
        /// </summary>
        private void defTransmittedLightBtn_Click(object sender, System.EventArgs e)
        {
            if (Camera != null)
            {
                if (Camera.HasCamera)
                {
                    if (defTransmittedLightBtn.CheckState)
                    {
                        manualControlBtn.CheckState = false;
                        defIncidentLightBtn.CheckState = false;
                        autoExpBtn.CheckState = false;
                        SetupForLightMethod(DEFAULT_TRANSMITTED_GAMMA_LEVEL, DEFAULT_TRANSMITTED_BRIGHTNESS_PERCENT, DEFAULT_TRANSMITTED_SATURATION_LEVEL);
                    }
                    else
                    {
                        defTransmittedLightBtn.CheckState = true;
                    }

                }
            }
        }

        private void resetSlidersBtn_Click(object sender, System.EventArgs e)
        {
            // The wait cursor is shown only for the duration of the synchronous restore call.
            Cursor.Current = Cursors.WaitCursor;
            Camera.RestoreDefaultConfiguration();
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Has a LeftClick been done on the reset button
        /// </summary>
        public event EventHandler ResetButtonClicked;

        /// <summary>
        /// Raises the ResetButtonClicked event
        /// </summary>
        protected virtual void OnResetButtonClicked(EventArgs e)
        {
            // The null check covers the case where the event has no subscribers.
            if (ResetButtonClicked != null)
            {
                ResetButtonClicked(this, e);
            }
        }

        /// <summary>
        /// Adds the reset button and calibration check box to exposurePanel and applies localized
        /// resources. The fixed ExtendedHeight of 220 set here is later recomputed by
        /// ArrangeControls.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AdjustCameraSettingsEducational));
            this.resetSlidersBtn = new VelmeTro.GUI.RALVONOButton();
            this.calibrateImageCheckBox = new VelmeTro.GUI.RALVONOCheckBox();
            this.exposurePanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // automatedControlsPanel
            // 
            this.automatedControlsPanel.ExtendedHeight = 98;
            this.automatedControlsPanel.Floating = true;
            resources.ApplyResources(this.automatedControlsPanel, "automatedControlsPanel");
            // 
            // exposure
            // 
            resources.ApplyResources(this.exposure, "exposure");
            // 
            // exposurePanel
            // 
            this.exposurePanel.Controls.Add(this.resetSlidersBtn);
            this.exposurePanel.Controls.Add(this.calibrateImageCheckBox);
            this.exposurePanel.ExtendedHeight = 220;
            resources.ApplyResources(this.exposurePanel, "exposurePanel");
            this.exposurePanel.Controls.SetChildIndex(this.exposure, 0);
            this.exposurePanel.Controls.SetChildIndex(this.saturation, 0);
            this.exposurePanel.Controls.SetChildIndex(this.gamma, 0);
            this.exposurePanel.Controls.SetChildIndex(this.gain, 0);
            this.exposurePanel.Controls.SetChildIndex(this.calibrateImageCheckBox, 0);
            this.exposurePanel.Controls.SetChildIndex(this.resetSlidersBtn, 0);
            // 
            // gain
            // 
            resources.ApplyResources(this.gain, "gain");
            // 
            // gamma
            // 
            resources.ApplyResources(this.gamma, "gamma");
            // 
            // saturation
            // 
            resources.ApplyResources(this.saturation, "saturation");
            // 
            // resetSlidersBtn
            // 
            resources.ApplyResources(this.resetSlidersBtn, "resetSlidersBtn");
            this.resetSlidersBtn.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
            this.resetSlidersBtn.CornerType = VelmeTro.GUI.RoundedCorner.Top_None_Bottom_None;
            this.resetSlidersBtn.FixAlignment = true;
            this.resetSlidersBtn.FixButtonSize = VelmeTro.GUI.ButtonSize.Standard;
            this.resetSlidersBtn.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.resetSlidersBtn.RALVONOContextMenu = null;
            this.resetSlidersBtn.Name = "resetSlidersBtn";
            this.resetSlidersBtn.SecondTextLine = "";
            this.resetSlidersBtn.UseVisualStyleBackColor = false;
            this.resetSlidersBtn.Valid = false;
            this.resetSlidersBtn.Click += new System.EventHandler(this.resetSlidersBtn_Click);
            // 
            // calibrateImageCheckBox
            // 
            this.calibrateImageCheckBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
            resources.ApplyResources(this.calibrateImageCheckBox, "calibrateImageCheckBox");
            this.calibrateImageCheckBox.ForeColor = System.Drawing.Color.Black;
            this.calibrateImageCheckBox.RALVONOContextMenu = null;
            this.calibrateImageCheckBox.Name = "calibrateImageCheckBox";
            this.calibrateImageCheckBox.UseVisualStyleBackColor = false;
            // 
            // AdjustCameraSettingsEducational
            // 
            this.Name = "AdjustCameraSettingsEducational";
            resources.ApplyResources(this, "$this");
            this.exposurePanel.ResumeLayout(false);
            this.exposurePanel.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        #region One Shot White Balance

        /// <summary>
        /// Which white balance pair exists depends on the camera: either the one-shot and ROI
        /// buttons, or the continuous and LED buttons.
        /// </summary>
        private VelmeTro.SubControls.ToolBarBtn oneShotWhiteBalanceButton;
        private VelmeTro.SubControls.ToolBarBtn oneShotRoiWhiteBalanceButton;
        private VelmeTro.SubControls.ToolBarBtn continuousWhiteBalanceButton;
        private VelmeTro.SubControls.ToolBarBtn ledOptimisedWhiteBalanceButton;
        /// <summary>
        /// Holds the tab that was active when ROI mode started; the viewer mouse handlers act only
        /// while that tab is active.
        /// </summary>
        private VelmeTro.SubControls.RALVONOTabPageImaging _ownerTab;
        /// <summary>
        /// Held only while ROI mode is on, and released when it turns off.
        /// </summary>
        private ViewerInteractionSettingsAccessor _viewerInteractionControl;

        /// <summary>
        /// Measured in viewer pixels. Integer halving gives 10, so the ROI spans the mouse position
        /// plus or minus 10, which is 20 pixels wide.
        /// </summary>
        private static readonly Size WhiteBalanceRoiSize = new Size(21, 21);

        private System.Windows.Forms.Cursor oneShotRoiWhiteBalanceCursor;
        /// <summary>
        /// The cursor is loaded from the assembly on first use and cached. If the resource is
        /// missing, Arrow is returned and loading is retried on the next call because the field
        /// stays null.
        /// </summary>
        private System.Windows.Forms.Cursor OneShotRoiWhiteBalanceCursor
        {
            get
            {
                if (oneShotRoiWhiteBalanceCursor == null)
                {
                    var assembly = Assembly.GetExecutingAssembly();
                    using (var cursorStream = assembly.GetManifestResourceStream(
                        "VelmeTro.Framework.Resources.WhiteBalanceRoiCursor.cur"))
                    {
                        if (cursorStream != null)
                        {
                            oneShotRoiWhiteBalanceCursor = new Cursor(cursorStream);
                        }
                    }
                }
                return oneShotRoiWhiteBalanceCursor ?? Cursors.Arrow;
            }
        }

        private bool _oneShotRoiWhiteBalanceEnabled;

        /// <summary>
        /// The setter acts only on a change of value. Turning the mode on requests viewer
        /// interaction control with the value 9999. On success it remembers the tab, hooks the
        /// mouse events and turns overlay interaction off; on failure it throws
        /// InvalidOperationException and leaves the flag unchanged. Turning it off unhooks the
        /// events, resets the cursor and releases control.
        /// </summary>
        private bool OneShotRoiWhiteBalanceEnabled
        {
            get
            {
                return _oneShotRoiWhiteBalanceEnabled;
            }
            set
            {
                if (_oneShotRoiWhiteBalanceEnabled != value)
                {
                    var liveImageViewer = GetLiveViewer();
                    if (value)
                    {
                        var control = liveImageViewer.InteractionCoordinator.RequestInteractionControl(9999);
                        if (control != null)
                        {
                            _ownerTab = framework.GUIManager.ActiveTabPage;
                            liveImageViewer.MouseClick += LiveViewer_MouseClick;
                            liveImageViewer.MouseMove += LiveViewer_MouseMove;
                            liveImageViewer.MouseLeave += LiveViewer_MouseLeave;
                            control.IsOverlayInteractionEnabled = false;
                            _viewerInteractionControl = control;
                        }
                        else
                        {
                            throw new InvalidOperationException("Unable to access live viewer interaction control.");
                        }
                    }
                    else
                    {
                        _ownerTab = null;
                        liveImageViewer.MouseClick -= LiveViewer_MouseClick;
                        liveImageViewer.MouseLeave -= LiveViewer_MouseLeave;
                        liveImageViewer.MouseMove -= LiveViewer_MouseMove;
                        liveImageViewer.Cursor = Cursors.Default;
                        _viewerInteractionControl.ReleaseInteractionControl();
                        _viewerInteractionControl = null;
                    }
                    _oneShotRoiWhiteBalanceEnabled = value;
                }
            }
        }

        /// <summary>
        /// ROI mode is switched off before its button is dropped so the viewer hooks and
        /// interaction control are released. The buttons are not removed from any toolbar here
        /// because CreateToolBar adds them to a new one.
        /// </summary>
        private void DestroyWhiteBalanceToolbarButtons()
        {
            if (oneShotWhiteBalanceButton != null)
            {
                oneShotWhiteBalanceButton.Click -= oneShotWhiteBalanceButton_Click;
                oneShotWhiteBalanceButton = null;

            }
            if (oneShotRoiWhiteBalanceButton != null)
            {
                OneShotRoiWhiteBalanceEnabled = false;
                oneShotRoiWhiteBalanceButton.Click -= oneShotRoiWhiteBalanceButton_Click;
                oneShotRoiWhiteBalanceButton = null;

            }

            if (continuousWhiteBalanceButton != null)
            {
                continuousWhiteBalanceButton.Click -= continuousWhiteBalanceButton_Click;
                continuousWhiteBalanceButton = null;
            }

            if (ledOptimisedWhiteBalanceButton != null)
            {
                ledOptimisedWhiteBalanceButton.Click -= ledOptimisedWhiteBalanceButton_Click;
                ledOptimisedWhiteBalanceButton = null;
            }
        }

        /// <summary>
        /// The finally block resets both buttons and leaves ROI mode even when the white balance
        /// call throws.
        /// </summary>
        private void oneShotWhiteBalanceButton_Click(object sender, System.EventArgs e)
        {
            try
            {
                ExecuteOneShotWhiteBalance();
            }
            finally
            {
                oneShotWhiteBalanceButton.CheckState = false;
                OneShotRoiWhiteBalanceEnabled = false;
                oneShotRoiWhiteBalanceButton.CheckState = false;
            }
        }

        private void oneShotRoiWhiteBalanceButton_Click(object sender, EventArgs e)
        {
            // Toggles ROI mode; the property setter does the hooking or releasing.
            OneShotRoiWhiteBalanceEnabled = !OneShotRoiWhiteBalanceEnabled;
        }

        private void LiveViewer_MouseMove(object sender, MouseEventArgs e)
        {
            // The handlers stay hooked across tab switches, so events are ignored while another
            // tab is showing.
            if (framework.GUIManager.ActiveTabPage == _ownerTab)
            {
                var viewer = (Control)sender;
                var roiInPercent = CalcWhiteBalanceRoi(e.Location);
                // The ROI cursor is shown only where the whole square lies inside the displayed
                // image.
                viewer.Cursor = IsValidWhiteBalanceRoi(roiInPercent) ?
                    OneShotRoiWhiteBalanceCursor : Cursors.Default;
            }
        }

        private void LiveViewer_MouseLeave(object sender, EventArgs e)
        {
            if (framework.GUIManager.ActiveTabPage == _ownerTab)
            {
                var viewer = (Control)sender;
                viewer.Cursor = Cursors.Default;
            }
        }

        private void LiveViewer_MouseClick(object sender, MouseEventArgs e)
        {
            if (framework.GUIManager.ActiveTabPage == _ownerTab)
            {
                // left click only
                if (e.Button == MouseButtons.Left)
                {
                    var roiInPercent = CalcWhiteBalanceRoi(e.Location);
                    ExecuteOneShotRoiWhiteBalance(roiInPercent);
                    OneShotRoiWhiteBalanceEnabled = false;
                    oneShotRoiWhiteBalanceButton.CheckState = false;
                }
            }
        }

        private LiveImageViewer.LiveImageViewer GetLiveViewer()
        {
            // The as-cast yields null when the viewer is not a LiveImageViewer.
            return framework.GUIManager.ImageViewer.DxViewer as LiveImageViewer.LiveImageViewer;
        }

        /// <summary>
        /// Maps a square around the mouse into percent of the displayed image, accounting for the
        /// bands left where the aspect ratios differ. Example: viewer 800×600, image 1600×900,
        /// mouse (400,300) gives scaleX 2 and scaleY 1.5, an image area of Y 75 and height 450, and
        /// a ROI of about (48.75, 47.78) to (51.25, 52.22). Zero sizes return Empty.
        /// </summary>
        private RectangleF CalcWhiteBalanceRoi(Point mousePt)
        {
            var roi = RectangleF.Empty;

            var liveImageViewer = GetLiveViewer();
            var viewerSize = liveImageViewer.Size;
            var liveImageSize = liveImageViewer.LiveImageSettings.ImageSize;

            if ((viewerSize.Width > 0 && viewerSize.Height > 0) &&
                (liveImageSize.Width > 0 && liveImageSize.Height > 0))
            {
                // calc ROI around the mouse point in viewer space
                var left = mousePt.X - (WhiteBalanceRoiSize.Width / 2);
                var top = mousePt.Y - (WhiteBalanceRoiSize.Height / 2);
                var right = mousePt.X + (WhiteBalanceRoiSize.Width / 2);
                var bottom = mousePt.Y + (WhiteBalanceRoiSize.Height / 2);

                // calc scale factors between image and viewer in both directions
                var scaleX = (double)liveImageSize.Width / viewerSize.Width;
                var scaleY = (double)liveImageSize.Height / viewerSize.Height;

                // calculate the area of the viewer in which the image is displayed
                var displayedImageRect = new Rectangle(0, 0, viewerSize.Width, viewerSize.Height);
                // A larger X scale means the image fills the width and leaves bands above and
                // below; otherwise it fills the height and leaves bands at the sides.
                if (scaleX > scaleY)
                {
                    // unused bands above and below the image
                    var unusedHeight = viewerSize.Height - (int)(liveImageSize.Height / scaleX);
                    displayedImageRect.Y = unusedHeight / 2;
                    displayedImageRect.Height -= unusedHeight;
                }
                else
                {
                    // unused bands left and right of the image
                    var unusedWidth = viewerSize.Width - (int)(liveImageSize.Width / scaleY);
                    displayedImageRect.X += unusedWidth / 2;
                    displayedImageRect.Width -= unusedWidth;
                }

                // translate and scale the ROI points from viewer to percentage of image
                var matrix = new Matrix();
                // Matrix operations prepend by default, so the translate applies to each point
                // before the scale, moving viewer coordinates to the image area's origin before
                // converting to percent.
                matrix.Scale(100f / displayedImageRect.Width, 100f / displayedImageRect.Height);
                matrix.Translate(-displayedImageRect.Left, -displayedImageRect.Top);
                var pts = new[]
                {
                    new PointF(left, top),
                    new PointF(right, bottom)
                };
                matrix.TransformPoints(pts);

                // create centred ROI relative to image in percentage terms
                roi = new RectangleF(pts[0].X, pts[0].Y, pts[1].X - pts[0].X, pts[1].Y - pts[0].Y);
            }

            return roi;
        }

        private bool IsValidWhiteBalanceRoi(RectangleF roiInPercent)
        {
            // A ROI that extends even partly beyond 0 to 100 on either axis, or has no size (such
            // as Empty), is rejected.
            return ((roiInPercent.Width > 0 && roiInPercent.Height > 0) &&
                    (roiInPercent.Left >= 0 && roiInPercent.Top >= 0) &&
                    (roiInPercent.Right <= 100 && roiInPercent.Bottom <= 100));
        }

        /// <summary>
        /// Runs only with a safe camera. An invalid ROI is only traced; a failed camera call shows
        /// an error box. The previous cursor is restored after the call.
        /// </summary>
        private void ExecuteOneShotRoiWhiteBalance(RectangleF roiInPercent)
        {
            if (HasSafeCamera)
            {
                IxleNor.Trace(HardwareCore.TraceSwitch.TraceInfo,
                    "Executing white balance, ROI(%): " + roiInPercent.ToString());

                if (IsValidWhiteBalanceRoi(roiInPercent))
                {
                    var cur = Cursor.Current;
                    Cursor.Current = Cursors.WaitCursor;
                    var success = Camera.AutoWhiteBalanceROI(roiInPercent.Left, roiInPercent.Top,
                        roiInPercent.Right, roiInPercent.Bottom);
                    if (!success)
                    {
                        RALVONOMessageBox.Show(AcquireViewStrings.whiteBalanceError,
                            AcquireViewStrings.whiteBalanceErrorTitle);
                    }
                    Cursor.Current = cur;
                }
                else
                {
                    IxleNor.Trace(HardwareCore.TraceSwitch.TraceInfo,
                        "ROI is outside the image - white balance not executed.");
                }
            }
        }

        /// <summary>
        /// When the continuous button exists, this toggles continuous white balance just like that
        /// button. Otherwise it unchecks itself and resets white balance to the default.
        /// </summary>
        private void ledOptimisedWhiteBalanceButton_Click(object sender, System.EventArgs e)
        {
            if (continuousWhiteBalanceButton != null)
            {
                ToggleContinuousWhiteBalance();
                return;
            }

            ledOptimisedWhiteBalanceButton.CheckState = false;
            ResetWhiteBalanceToDefault();
        }

        private void continuousWhiteBalanceButton_Click(object sender, EventArgs e)
        {
            ToggleContinuousWhiteBalance();
        }

        private void ToggleContinuousWhiteBalance()
        {
            if (HasSafeCamera)
            {
                // The toggle reads the camera's own state instead of the button's, then mirrors
                // the result back to both buttons.
                Camera.ContinuousWhiteBalanceEnabled = !Camera.ContinuousWhiteBalanceEnabled;

                UpdateWhiteBalanceControlsFromCamera();
            }
        }

        /// <summary>
        /// The two buttons always show opposite states: LED checked means continuous white balance
        /// is off.
        /// </summary>
        private void UpdateWhiteBalanceControlsFromCamera()
        {
            if (HasSafeCamera)
            {
                if (ledOptimisedWhiteBalanceButton != null && continuousWhiteBalanceButton != null)
                {
                    var continuousChecked = Camera.ContinuousWhiteBalanceEnabled;
                    ledOptimisedWhiteBalanceButton.CheckState = !continuousChecked;
                    continuousWhiteBalanceButton.CheckState = continuousChecked;
                }
            }
        }

        #endregion

        #region Shading Correction

        /// <summary>
        /// When the continuous/LED pair exists, the reset only turns continuous white balance off,
        /// which shows as the LED state. Otherwise the camera's one-shot white balance reset is
        /// used when supported.
        /// </summary>
        private void ResetWhiteBalanceToDefault()
        {
            if (HasSafeCamera)
            {
                if (Camera.IsContinuousWhiteBalanceSupported &&
                    ledOptimisedWhiteBalanceButton != null && continuousWhiteBalanceButton != null)
                {
                    Camera.ContinuousWhiteBalanceEnabled = false;
                    UpdateWhiteBalanceControlsFromCamera();
                    return;
                }
                if (Camera.ISAutoWhiteBalanceSupported)
                {
                    Camera.ResetWhiteBalance();
                }
            }
        }


        /// <summary>
        /// Does nothing unless a safe camera reports shading correction support.
        /// </summary>
        private void ResetShadingCorrectionToDefault()
        {
            if (HasSafeCamera)
            {
                if (Camera.IsShadingCorrectionSupported)
                {
                    Camera.ResetShadingCorrection();
                }
            }
        }

        #endregion
    }
}
