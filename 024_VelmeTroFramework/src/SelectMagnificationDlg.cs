/*
 * A modal picker. The caller assigns AvailableMagnifications, may preselect an entry with
 * SelectedIndex, shows the dialog and then reads SelectedMagnification. OK, Enter and a
 * double-click in the list all give DialogResult.OK, and none of them checks that an item is
 * selected.
 */
using System.Collections.Generic;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;

namespace VelmeTro.Framework
{
	/// <summary>
	/// Asked before a grab when calibration is manual: the user picks the magnification the image
	/// is taken with from the configured list.
	/// </summary>
	public class SelectMagnificationDlg : Form
	{
		private readonly ResourceManager _resourceManager = new ResourceManager("VelmeTro.Framework.EZ4DStrings", Assembly.GetExecutingAssembly());
		private readonly ListBox _magnificationList = new ListBox();
		private List<MagnificationSetting> _magnifications;

		public SelectMagnificationDlg()
		{
			Label label = new Label();
			label.Text = _resourceManager.GetString("SelectMagnificationLabel");
			label.Location = new System.Drawing.Point(8, 8);
			label.Size = new System.Drawing.Size(264, 20);

			// Each MagnificationSetting is shown by the value of its Name property.
			_magnificationList.DisplayMember = "Name";
			_magnificationList.Location = new System.Drawing.Point(8, 32);
			_magnificationList.Size = new System.Drawing.Size(264, 160);
			// Setting DialogResult on a modal form closes it. A double-click anywhere in the list
			// box does this, whether or not an item is selected.
			_magnificationList.DoubleClick += delegate { DialogResult = DialogResult.OK; };

			Button okButton = new Button();
			okButton.Text = _resourceManager.GetString("OK");
			okButton.DialogResult = DialogResult.OK;
			okButton.Location = new System.Drawing.Point(116, 204);
			Button cancelButton = new Button();
			cancelButton.Text = _resourceManager.GetString("Cancel");
			cancelButton.DialogResult = DialogResult.Cancel;
			cancelButton.Location = new System.Drawing.Point(197, 204);

			Text = _resourceManager.GetString("SelectMagnificationTitle");
			ClientSize = new System.Drawing.Size(280, 236);
			StartPosition = FormStartPosition.CenterParent;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MinimizeBox = false;
			MaximizeBox = false;
			ShowInTaskbar = false;
			AcceptButton = okButton;
			CancelButton = cancelButton;
			Controls.AddRange(new Control[] { label, _magnificationList, okButton, cancelButton });
		}

		public List<MagnificationSetting> AvailableMagnifications
		{
			get { return _magnifications; }
			set
			{
				// The list is kept as given, and its items are copied into the list box only here,
				// so later changes to the list do not show. A null value is stored first and then
				// makes ToArray throw.
				_magnifications = value;
				_magnificationList.Items.Clear();
				_magnificationList.Items.AddRange(value.ToArray());
			}
		}

		/// <summary>
		/// Set this only after AvailableMagnifications. A value of -1 clears the selection, and an
		/// index outside the items throws ArgumentOutOfRangeException.
		/// </summary>
		public int SelectedIndex
		{
			get { return _magnificationList.SelectedIndex; }
			set { _magnificationList.SelectedIndex = value; }
		}

		public MagnificationSetting SelectedMagnification
		{
			// Null when nothing is selected.
			get { return _magnificationList.SelectedItem as MagnificationSetting; }
		}
	}
}
