/*
 * Provides the educational variant of the camera setup control. InitializeComponent moves and
 * resizes the inherited controls, hides the configure button and the colour depth, image type and
 * binning options, and shrinks the input options panel to 225 pixels high. SetPanelEnabled turns
 * the control and its four remaining inputs on or off together.
 */
using VelmeTro.GUI;
using System.ComponentModel;

namespace VelmeTro.Framework
{
    /// <summary>
    /// Summary description for CameraSetupCtrlEducational.
    /// </summary>
    public class CameraSetupCtrlEducational : CameraSetupCtrl
    {
        #region Constructors

        private IContainer components;

        public CameraSetupCtrlEducational()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }

        #endregion Constructors

        #region Overides

        /// <summary>
        /// Set the whole panel enabled depends on the hardware connection state
        /// </summary>
        /// <param name="enabled">hardware connection state</param>
        public override void SetPanelEnabled(bool enabled)
        {
            // The control's own flag and each visible input are set directly; the hidden controls
            // are left as they are.
            Enabled = enabled;
            this.CameraComboBox.Enabled = enabled;
            this.Configurations.Enabled = enabled;
            this.CapturedFormatComboBox.Enabled = enabled;
            this.LiveFormatComboBox.Enabled = enabled;
        }

        #endregion Overrides

        #region Disposal

        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit dispose, before the base class
            // does its own cleanup.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        #endregion Disposal

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            InputOptionsPanel.SuspendLayout();
            this.SuspendLayout();

            // 
            // CapturedFormatComboBox
            // 
            this.CapturedFormatComboBox.Location = new System.Drawing.Point(21, 134);
            this.CapturedFormatComboBox.Size = new System.Drawing.Size(219, 23);
            this.CapturedFormatComboBox.Text = "2048 x 1536";
            // 
            // LiveFormatComboBox
            // 
            this.LiveFormatComboBox.Location = new System.Drawing.Point(21, 177);
            this.LiveFormatComboBox.Size = new System.Drawing.Size(219, 23);
            this.LiveFormatComboBox.Text = "2048 x 1536";
            // 
            // CameraComboBox
            // 
            this.CameraComboBox.Location = new System.Drawing.Point(21, 48);
            this.CameraComboBox.Size = new System.Drawing.Size(219, 23);
            // 
            // CameraConfigureBtn
            // 
            this.CameraConfigureBtn.Location = new System.Drawing.Point(96, 421);
            this.CameraConfigureBtn.Visible = false;
            // 
            // CaptureFormatLbl
            // 
            this.CaptureFormatLbl.Location = new System.Drawing.Point(5, 118);
            // 
            // CapturedColourDepthLbl
            // 
            this.CapturedColourDepthLbl.Location = new System.Drawing.Point(8, 325);
            this.CapturedColourDepthLbl.Visible = false;
            // 
            // ColourDepthComboBox
            // 
            this.ColourDepthComboBox.Location = new System.Drawing.Point(97, 328);
            this.ColourDepthComboBox.Visible = false;
            // 
            // ConfigurationLbl
            // 
            this.ConfigurationLbl.Location = new System.Drawing.Point(3, 74);
            // 
            // Configurations
            // 
            this.Configurations.Location = new System.Drawing.Point(21, 90);
            this.Configurations.Size = new System.Drawing.Size(219, 23);
            // 
            // HighSensitivityBinningCheckBox
            // 
            this.HighSensitivityBinningCheckBox.Location = new System.Drawing.Point(9, 451);
            this.HighSensitivityBinningCheckBox.Visible = false;
            // 
            // ImageTypeComboBox
            // 
            this.ImageTypeComboBox.Location = new System.Drawing.Point(97, 298);
            this.ImageTypeComboBox.Visible = false;
            // 
            // ImageTypeLbl
            // 
            this.ImageTypeLbl.Location = new System.Drawing.Point(8, 299);
            this.ImageTypeLbl.Visible = false;
            // 
            // InputOptionsPanel
            // 
            this.InputOptionsPanel.ExtendedHeight = 225;
            this.InputOptionsPanel.PanelState = VelmeTro.GUI.ControlPanelState.Open;
            this.InputOptionsPanel.Size = new System.Drawing.Size(250, 225);
            this.InputOptionsPanel.Controls.SetChildIndex(this.CapturedColourDepthLbl, 0);
            this.InputOptionsPanel.Controls.SetChildIndex(this.LiveFormatLbl, 0);
            this.InputOptionsPanel.Controls.SetChildIndex(this.SelectCameraLbl, 0);
            this.InputOptionsPanel.Controls.SetChildIndex(this.CaptureFormatLbl, 0);
            this.InputOptionsPanel.Controls.SetChildIndex(this.CameraConfigureBtn, 0);
            this.InputOptionsPanel.Controls.SetChildIndex(this.ImageTypeLbl, 0);
            this.InputOptionsPanel.Controls.SetChildIndex(this.CapturedFormatComboBox, 0);
            this.InputOptionsPanel.Controls.SetChildIndex(this.ImageTypeComboBox, 0);
            this.InputOptionsPanel.Controls.SetChildIndex(this.CameraComboBox, 0);
            this.InputOptionsPanel.Controls.SetChildIndex(this.LiveFormatComboBox, 0);
            this.InputOptionsPanel.Controls.SetChildIndex(this.ColourDepthComboBox, 0);
            this.InputOptionsPanel.Controls.SetChildIndex(this.ConfigurationLbl, 0);
            this.InputOptionsPanel.Controls.SetChildIndex(this.Configurations, 0);
            this.InputOptionsPanel.Controls.SetChildIndex(this.HighSensitivityBinningCheckBox, 0);
            // 
            // LiveFormatLbl
            // 
            this.LiveFormatLbl.Location = new System.Drawing.Point(5, 161);
            // 
            // SelectCameraLbl
            // 
            this.SelectCameraLbl.Location = new System.Drawing.Point(5, 32);
            // 
            // CameraSetupCtrlEducational
            // 
            this.Name = "CameraSetupCtrlEducational";
            this.InputOptionsPanel.ResumeLayout(false);
            this.InputOptionsPanel.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion Component Designer generated code
    }

}
