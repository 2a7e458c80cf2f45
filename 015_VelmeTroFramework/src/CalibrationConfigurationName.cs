using System;
using System.Drawing;
using System.Windows.Forms;
using VelmeTro.GUI;

namespace VelmeTro.Framework
{
    /// <summary>
    /// Asks for the name of a new stored calibration; OK is enabled only for a name that is not
    /// empty and not yet used in the collection.
    /// </summary>
    internal class CalibrationConfigurationName : RALVONOForm
    {
        private readonly StoredCalibrationCollection collection;
        private RALVONOLabel nameLabel;
        private RALVONOTextBox nameTextBox;
        private RALVONOButton okBtn;
        private RALVONOButton cancelBtn;

        public CalibrationConfigurationName(StoredCalibrationCollection collection)
        {
            this.collection = collection;
            nameLabel = new RALVONOLabel();
            nameTextBox = new RALVONOTextBox();
            okBtn = new RALVONOButton();
            cancelBtn = new RALVONOButton();
            SuspendLayout();
            nameLabel.Location = new Point(12, 36);
            nameLabel.Size = new Size(296, 18);
            nameLabel.Text = "Calibration name:";
            nameTextBox.Location = new Point(12, 56);
            nameTextBox.Size = new Size(296, 22);
            nameTextBox.BackColor = Color.White;
            nameTextBox.ForeColor = Color.Black;
            nameTextBox.TextChanged += new EventHandler(nameTextBox_TextChanged);
            okBtn.Location = new Point(148, 92);
            okBtn.Size = new Size(76, 26);
            okBtn.Text = "OK";
            okBtn.DialogResult = DialogResult.OK;
            cancelBtn.Location = new Point(232, 92);
            cancelBtn.Size = new Size(76, 26);
            cancelBtn.Text = "Cancel";
            cancelBtn.DialogResult = DialogResult.Cancel;
            ClientSize = new Size(320, 130);
            Text = "New calibration";
            ControlBox = false;
            MaximizeBox = false;
            MinimizeBox = false;
            Resizeable = false;
            StartPosition = FormStartPosition.CenterParent;
            Controls.Add(nameLabel);
            Controls.Add(nameTextBox);
            Controls.Add(okBtn);
            Controls.Add(cancelBtn);
            AcceptButton = okBtn;
            CancelButton = cancelBtn;
            ResumeLayout(false);
            nameTextBox_TextChanged(this, EventArgs.Empty);
        }

        public string ConfigurationName
        {
            get { return nameTextBox.Text; }
            set { nameTextBox.Text = value; }
        }

        private void nameTextBox_TextChanged(object sender, EventArgs e)
        {
            string name = nameTextBox.Text;
            okBtn.Enabled = name.Trim().Length > 0 && !collection.Contains(name);
        }
    }
}
