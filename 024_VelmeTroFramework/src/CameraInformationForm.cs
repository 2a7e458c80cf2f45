/*
 * A fixed-size dialog that lists the camera name, serial number and version information, one per
 * line, in a read-only text box. Each of the three property setters stores its value and then
 * rebuilds the whole text. They can therefore be set in any order, before or after the form is
 * shown. A value not yet set appears as an empty string after its label.
 */
using System;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;

namespace VelmeTro.Framework
{
	/// <summary>
	/// Help → Camera Info: shows the name, serial number and version information of the camera.
	/// </summary>
	public class CameraInformationForm : Form
	{
		/// <summary>
		/// Labels and the title come from the EZ4DStrings resources. A key missing there yields
		/// null, which concatenates as empty text, so only the space and the value remain.
		/// </summary>
		private readonly ResourceManager _resourceManager = new ResourceManager("VelmeTro.Framework.EZ4DStrings", Assembly.GetExecutingAssembly());
		private readonly TextBox _infoTextBox = new TextBox();
		private string _cameraName = string.Empty;
		private string _serialNumber = string.Empty;
		private string _versionInformation = string.Empty;

		public CameraInformationForm()
		{
			Button okButton = new Button();
			okButton.Text = _resourceManager.GetString("OK");
			okButton.DialogResult = DialogResult.OK;
			okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			okButton.Location = new System.Drawing.Point(304, 168);

			_infoTextBox.Multiline = true;
			_infoTextBox.ReadOnly = true;
			_infoTextBox.ScrollBars = ScrollBars.Vertical;
			_infoTextBox.Location = new System.Drawing.Point(8, 8);
			_infoTextBox.Size = new System.Drawing.Size(374, 150);
			_infoTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;

			Text = _resourceManager.GetString("CameraInformationTitle");
			ClientSize = new System.Drawing.Size(390, 200);
			StartPosition = FormStartPosition.CenterParent;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MinimizeBox = false;
			MaximizeBox = false;
			ShowInTaskbar = false;
			// The OK button is both the accept and the cancel button, so Enter and Escape alike
			// close the dialog with DialogResult.OK.
			AcceptButton = okButton;
			CancelButton = okButton;
			Controls.Add(_infoTextBox);
			Controls.Add(okButton);
		}

		public string CameraName
		{
			get { return _cameraName; }
			set { _cameraName = value; ShowInformation(); }
		}

		public string SerialNumber
		{
			get { return _serialNumber; }
			set { _serialNumber = value; ShowInformation(); }
		}

		public string CameraVersionInformation
		{
			get { return _versionInformation; }
			set { _versionInformation = value; ShowInformation(); }
		}

		private void ShowInformation()
		{
			// The three lines always appear in this order, each joined with the platform newline,
			// and the whole text is replaced rather than appended to.
			_infoTextBox.Text = string.Join(Environment.NewLine, new string[]
				{
					_resourceManager.GetString("CameraNameLabel") + " " + _cameraName,
					_resourceManager.GetString("SerialNumberLabel") + " " + _serialNumber,
					_resourceManager.GetString("VersionInformationLabel") + " " + _versionInformation
				});
		}
	}
}
