/*
 * A dialog that, shortly after it opens, asks a web service for the latest firmware version of a
 * stand and compares it with the local package version. When the versions differ, the user can
 * download the package on a worker thread into the folder and file set by SetDownloadDestination.
 * Callers construct it with the stand and local version, set the destination before the download
 * starts, and read _bNewVersion after it closes to learn whether a file was written.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;

using VelmeTro.GUI;
using Utils.WebDownload;



namespace VelmeTro.Framework
{
    public class InternetDownloadForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Defers the server query until the form is up: Load enables the timer, and the first tick
        /// after 1.5 s disables it and runs CheckForUpdate once.
        /// </summary>
        System.Windows.Forms.Timer _timer = new System.Windows.Forms.Timer();

        /// <summary>
        /// Becomes true only after a downloaded file has been written successfully.
        /// </summary>
        public  bool						_bNewVersion;

        private string                      _sStandName = "?";
        private string                      _sLocalPackageVersion = "?";

        private string                      _sFirmwarePath = "?";
        private string                      _sFirmwareFilename = "?";

        private System.Windows.Forms.Label label1;
        public System.Windows.Forms.Label labelStatus;
        public System.Windows.Forms.Button buttonStartDownload;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ProgressBar progressBar;
        private System.Windows.Forms.Label totalBytesTextBox;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        public InternetDownloadForm(string sStandName, string sLocalPackageVersion)
        {
            InitializeComponent();

            _sStandName = sStandName;
            _sLocalPackageVersion = sLocalPackageVersion;

            _timer.Interval = 1500;
            _timer.Tick += new EventHandler(_timer_Tick);
        }

        /// <summary>
        /// Clean up any resources being used.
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

        /// <summary>
        /// Must be called before the download button is used; otherwise both the download URL and
        /// the target path are built from "?".
        /// </summary>
        public void SetDownloadDestination(string sPath, string sFilename)
        {
            _sFirmwareFilename = sFilename;
            _sFirmwarePath = sPath;
        }

        /// <summary>
        /// Any difference from the local version counts as newer; for example, local "2.1" and
        /// server "2.0" still enable the download. An empty or "?" answer disables it. A connection
        /// error shows a message and hides the form instead of closing it.
        /// </summary>
        public void CheckForUpdate()
        {
            string			sBuff;

			Cursor = Cursors.WaitCursor;

            de.alrinor.lmsupdate.Service1									firmware;
            System.Net.CredentialCache									credentialsCache;
            System.Net.NetworkCredential								networkCredentials;


            firmware = new de.alrinor.lmsupdate.Service1();

            credentialsCache = new System.Net.CredentialCache();
            networkCredentials = new System.Net.NetworkCredential("<username>", "<password>");
            credentialsCache.Add(new Uri(firmware.Url), "Basic", networkCredentials);
            firmware.Credentials = networkCredentials;


            if (firmware!=null)
            {
                try
                {
                    // Abfrage von Alrinor-Server !!!
                    sBuff = firmware.GetMainVersion(_sStandName);

                    // Both the empty and the "?" reply fall into the "no update" branch.
                    if(sBuff != "" && sBuff != "?")
                    {
                        if(sBuff != _sLocalPackageVersion)
                        {
                            labelStatus.ForeColor = Color.Green;
                            labelStatus.Text = "Newer Firmware-Package available:  Version " + sBuff;
                            buttonStartDownload.Enabled = true;
                        }
                        else
                        {
                            labelStatus.ForeColor = Color.Red;
                            labelStatus.Text = "No newer Firmware-Update available !\n(The latest package is already installed on your PC)";
                            buttonStartDownload.Enabled = false;
                        }
                    }	
                    else
                    {
                        labelStatus.ForeColor = Color.Red;
                        labelStatus.Text = "No newer Firmware-Update available !\n(The latest package is already installed on your PC)";
                        buttonStartDownload.Enabled = false;
                    }
                }
                catch(Exception ex)
                {
                    string sMsg;
                    
                    sMsg = "Could not connect to the Alrinor Support-Server due to the following reasons:\n\n" + ex.Message;
					Cursor = Cursors.Arrow;
                    RALVONOMessageBox.Show(sMsg, "Connection Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
					this.Hide();
                }
            }
			Cursor = Cursors.Arrow;
        }


		



		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.label1 = new System.Windows.Forms.Label();
            this.labelStatus = new System.Windows.Forms.Label();
            this.buttonStartDownload = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.totalBytesTextBox = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(11, 11);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(78, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "Status:";
            // 
            // labelStatus
            // 
            this.labelStatus.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelStatus.Location = new System.Drawing.Point(15, 30);
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.Size = new System.Drawing.Size(357, 42);
            this.labelStatus.TabIndex = 1;
            this.labelStatus.Text = "Connect to the Alrinor Update-Server...";
            this.labelStatus.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // buttonStartDownload
            // 
            this.buttonStartDownload.Enabled = false;
            this.buttonStartDownload.Location = new System.Drawing.Point(274, 79);
            this.buttonStartDownload.Name = "buttonStartDownload";
            this.buttonStartDownload.Size = new System.Drawing.Size(96, 23);
            this.buttonStartDownload.TabIndex = 2;
            this.buttonStartDownload.Text = "Start download";
            this.buttonStartDownload.Click += new System.EventHandler(this.buttonStartDownload_Click);
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(12, 137);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(66, 30);
            this.label4.TabIndex = 11;
            this.label4.Text = "Download -Status:";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.label4.Visible = false;
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(90, 143);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(282, 18);
            this.progressBar.TabIndex = 10;
            this.progressBar.Visible = false;
            // 
            // totalBytesTextBox
            // 
            this.totalBytesTextBox.Location = new System.Drawing.Point(150, 120);
            this.totalBytesTextBox.Name = "totalBytesTextBox";
            this.totalBytesTextBox.Size = new System.Drawing.Size(216, 18);
            this.totalBytesTextBox.TabIndex = 9;
            this.totalBytesTextBox.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // InternetDownloadForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(384, 177);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.totalBytesTextBox);
            this.Controls.Add(this.buttonStartDownload);
            this.Controls.Add(this.labelStatus);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "InternetDownloadForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Firmware package download";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.InternetDownloadForm_Closing);
            this.Load += new System.EventHandler(this.InternetDownloadForm_Load);
            this.ResumeLayout(false);
        }
		#endregion

        /// <summary>
        /// The download runs on a separate thread; the file name set by SetDownloadDestination is
        /// appended to a fixed base address.
        /// </summary>
        private void buttonStartDownload_Click(object sender, EventArgs e)
        {
            label4.Visible = true;
            progressBar.Visible = true;

                        // Create a thread object...
            DownloadThread downloadThread = new DownloadThread();
            downloadThread.DownloadUrl = "http://firmware-update.example/FirmwareCheckService/FirmwareBinaries/" + _sFirmwareFilename;
            downloadThread.CompleteCallback += new DownloadCompleteHandler(DownloadCompleteCallback);
            downloadThread.ProgressCallback += new DownloadProgressHandler(DownloadProgressCallback);
            // Create the thread that will run Download...
            System.Threading.Thread thread = new System.Threading.Thread(new System.Threading.ThreadStart(downloadThread.Download));
            thread.Start();
        }

        /// <summary>
        /// The division is integer division before the conversion to double, so kilobyte figures
        /// are truncated; 1536 bytes shows as 1. A total of -1 means the size is unknown, and the
        /// progress bar is hidden.
        /// </summary>
        private void DownloadProgressCallback(int bytesSoFar, int totalBytes)
        {
            string sBuff1 = "";
            string sBuff2 = "";

            double iBytesSoFar = bytesSoFar/1024;
            double iTotalBytes = totalBytes/1024;

            sBuff1 = iBytesSoFar.ToString("#,##0");

            if (totalBytes != -1)
            {
                this.progressBar.Minimum = 0;
                this.progressBar.Maximum = totalBytes;
                this.progressBar.Value = bytesSoFar;

                sBuff2 = iTotalBytes.ToString("#,##0");

                this.totalBytesTextBox.Text = sBuff1 + " of " + sBuff2 + " KByte";
            }
            else
            {   // in this case the total count of bytes, that are available for download, is unknown !
                this.progressBar.Visible = false;
                this.totalBytesTextBox.Text = "Total File Size Not Known.";
            }

        }

        private void _timer_Tick(object obj, EventArgs ea)
        {
            _timer.Enabled = false;
            CheckForUpdate();
        }
        private void InternetDownloadForm_Load(object sender, EventArgs e)
        {
            _timer.Enabled = true;
        }

        private void InternetDownloadForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            Close();
        }


        /// <summary>
        /// Null data only shows an error text. Otherwise, a progress bar hidden because of an
        /// unknown size is shown full at 1 of 1, and the bytes are written with FileMode.Create,
        /// which replaces any existing file, before the flag is set and the form closes.
        /// </summary>
        private void DownloadCompleteCallback(byte[] dataDownloaded)
        {
            if (dataDownloaded != null)
            {
                if(!progressBar.Visible)
                {
                    progressBar.Visible = true;
                    progressBar.Minimum = 0;
                    progressBar.Value=progressBar.Maximum=1;
                    progressBar.Refresh();
                }
                // Schreibe heruntergeladene Firmware in das spezielle Alrinor-Verzeichnis auf der Festplatte
                string                                              strDestination;
                System.IO.BinaryWriter                              bw;
                System.IO.FileStream								fileStream;
                // The destination is <path>\<filename> from SetDownloadDestination.
                fileStream=new System.IO.FileStream(strDestination = _sFirmwarePath + "\\" + _sFirmwareFilename, System.IO.FileMode.Create);
                bw=new System.IO.BinaryWriter(fileStream);
                bw.Write(dataDownloaded);
                fileStream.Close();

                RALVONOMessageBox.Show("Download succesfully completed !", "Info");
                _bNewVersion = true;
                this.Close();
            }
            else
                totalBytesTextBox.Text = "!! Error !!!";
        }
    }
}
