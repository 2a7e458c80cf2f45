using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Alrinor.HCM;

namespace VelmeTro.Framework
{
    /// <summary>
    /// Shows the firmware package found for the connected microscope and runs its update steps
    /// (the pre, main and post programs of the package's driver file; a serial download for skywalker stands).
    /// </summary>
    public class FirmwareDownloadForm : Form
    {
        public bool UpdateAvailable;
        public string strRALVONORoot = "";
        public string strCommonAppDataPath = "";
        public string strLGMWorkingPath = "";
        public string strFirmwareWorkingPath = "";
        public string strFirmwareProgram = "";
        public string strAHMConfigFile = "";
        public string strActualMicroscope = "";
        public string strUnitName = "";
        public string strStandName = "";
        public string strDriverXMLFile = "";
        public string strLocalPackageName = "";
        public string strLocalPackageVersion = "";
        public string strCOMPort = "";
        public CDeviceUpdateInfo dui;

        public FirmwareDownloadForm()
        {
            Text = "Firmware Update";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = false;
            MinimizeBox = false;
            ClientSize = new System.Drawing.Size(420, 170);
            statusLabel.SetBounds(12, 12, 396, 100);
            updateButton.SetBounds(232, 128, 85, 28);
            updateButton.Text = "Update";
            updateButton.Click += OnUpdateClick;
            closeButton.SetBounds(323, 128, 85, 28);
            closeButton.Text = "Close";
            closeButton.DialogResult = DialogResult.Cancel;
            CancelButton = closeButton;
            Controls.AddRange(new Control[] { statusLabel, updateButton, closeButton });
        }

        public void SetFramework(IFrameworkServices framework)
        {
            this.framework = framework;
        }

        /// <summary>
        /// Shows the microscope and the local firmware package; the update is offered when the package has a main program.
        /// </summary>
        public void SetStartStatus()
        {
            statusLabel.Text = "Microscope: " + strActualMicroscope + " (" + strUnitName + ")\n" +
                               "Firmware package: " + strLocalPackageName + "\nVersion: " + strLocalPackageVersion;
            updateButton.Enabled = UpdateAvailable;
        }

        /// <summary>
        /// Shows the stand and the firmware file for a download over the serial port.
        /// </summary>
        public void SetSkywalkerStartStatus(string firmwareFile)
        {
            skywalkerFile = firmwareFile;
            UpdateAvailable = File.Exists(firmwareFile);
            statusLabel.Text = "Stand: " + strStandName + " on " + strCOMPort + "\nFirmware file: " + firmwareFile;
            updateButton.Enabled = UpdateAvailable;
        }

        private void OnUpdateClick(object sender, EventArgs e)
        {
            updateButton.Enabled = false;
            Cursor = Cursors.WaitCursor;
            try
            {
                if (skywalkerFile != null)
                {
                    RunStep(strLGMWorkingPath, strFirmwareProgram, "\"" + skywalkerFile + "\" " + strCOMPort);
                }
                else
                {
                    if (dui.HasPreExec()) RunStep(dui.m_sPreExecWorkPath, dui.m_sPreExecProgram, dui.m_sPreExecArgument);
                    if (dui.HasMainExec()) RunStep(dui.m_sMainExecWorkPath, dui.m_sMainExecProgram, dui.m_sMainExecArgument);
                    if (dui.HasPostExec()) RunStep(dui.m_sPostExecWorkPath, dui.m_sPostExecProgram, dui.m_sPostExecArgument);
                }
                statusLabel.Text += "\n\nThe firmware has been updated.";
            }
            catch (Exception ex)
            {
                statusLabel.Text += "\n\nThe firmware update failed: " + ex.Message;
            }
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Runs one step of the update in the firmware working folder (or the step's own folder) and waits for it.
        /// </summary>
        private void RunStep(string workPath, string program, string argument)
        {
            string folder = workPath.Length > 0 ? workPath : strFirmwareWorkingPath;
            ProcessStartInfo info = new ProcessStartInfo(Path.Combine(folder, program), argument);
            info.WorkingDirectory = folder;
            using (Process step = Process.Start(info))
            {
                step.WaitForExit();
            }
        }

        private IFrameworkServices framework;
        private string skywalkerFile;
        private readonly Label statusLabel = new Label();
        private readonly Button updateButton = new Button();
        private readonly Button closeButton = new Button();
    }
}
