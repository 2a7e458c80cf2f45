/*
 * Lets the user choose, create and delete shading reference files for a camera through one combo
 * box. It keeps the camera, the combo list and a per-camera user preference in step. SetCamera and
 * SetFramework come before SetupShadingCorrection, which rebuilds the list from the reference
 * folder, resolves the stored or camera-reported file and saves it back. Combo commits and the
 * Delete key on the main form lead to the create, apply or delete paths. These paths then update
 * _lastshadingRefIndex, which restores the selection on cancel, and add or remove the Delete entry
 * to match the selection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using VelmeTro.ImageDisplay;
using VelmeTro.GUI;
using VelmeTro.Framework.Resources;
using System.IO;
using System.Security.AccessControl;
using VelmeTro.ExceptionHandling;
using VelmeTro.Framework.Diagnostics;

namespace VelmeTro.Framework
{
    /// <summary>
    /// Summary description for ShadingCorrectionCtrl.
    /// </summary>
    public class ShadingCorrectionCtrl : UserControl
    {
        #region Fields

        /// <summary>
        /// Passed as the last argument to both the user-preference read and the user-preference
        /// write in this control.
        /// </summary>
        private const string ShadingCorrectionFileName = "ShadingCorrectionFileName";
        private System.ComponentModel.Container components;
        private RALVONOLabel _labelShading;
        private RALVONOCheckBox _applyShadingToLiveCheckBox;
        private RALVONOComboBox _shadingReferenceComboBox;

        private CameraHWModel _camera;
        private IFrameworkServices _framework;
        /// <summary>
        /// Index of the last committed combo selection. It is restored when creation is cancelled
        /// or declined. When the Delete entry is picked, it names the reference to delete.
        /// </summary>
        private int _lastshadingRefIndex = 0;

        /// <summary>
        /// Bottom edge of the combo box, set only when the camera supports shading correction; it
        /// stays 0 until then.
        /// </summary>
        private int _recommendedHeight;

        #endregion // Fields

        #region Construction
        public ShadingCorrectionCtrl()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }
        #endregion // Construction

        #region Public Methods

        /// <summary>
        /// Connects the shading correction control with the CameraHWModel.
        /// </summary>
        /// <param name="camera">The camera HW model.</param>
        public void SetCamera(CameraHWModel camera)
        {
            _camera = camera;
        }

        /// <summary>
        /// Connects the shading correction control with the framework services.
        /// </summary>
        /// <param name="framework">The framework.</param>
        public void SetFramework(IFrameworkServices framework)
        {
            // Detaching from the old main form first leaves one KeyDown handler per control.
            // Passing null, as Dispose does, only detaches.
            if (_framework != null)
            {
                this._framework.GUIManager.GetMainForm().KeyDown -= new System.Windows.Forms.KeyEventHandler(MainForm_KeyDown);
            }
            
            _framework = framework;
            
            if (_framework != null)
            {
                this._framework.GUIManager.GetMainForm().KeyDown += new System.Windows.Forms.KeyEventHandler(MainForm_KeyDown);
            }
        }

        /// <summary>
        /// Setups the shading correction UI element.
        /// </summary>
        public void SetupShadingCorrection()
        {
            SetupShadingCorrection(false);
        }

        public void SetupShadingCorrection(bool loadShadingFromCamera)
        {
            PopulateShadingReferenceList();

            // Without shading support only the list and the layout are refreshed: the combo is not
            // enabled and no file is resolved or saved.
            if (_camera != null && _camera.IsShadingCorrectionSupported)
            {
                _shadingReferenceComboBox.Enabled = true;
                _recommendedHeight = _shadingReferenceComboBox.Bottom;

                // LiveShading on/off
                bool checkedState = _camera.LiveShadingCorrectionEnabled;
                // Writing only on a difference keeps the CheckedChanged handler, which pushes the
                // value to the camera, from running needlessly.
                if (_applyShadingToLiveCheckBox.Checked != checkedState)
                    _applyShadingToLiveCheckBox.Checked = checkedState;

                // load saved path or get from camera
                string path = loadShadingFromCamera ? _camera.ShadingCorrectionFile : this.GetShadingCorrectionPath();

                // With loadShadingFromCamera true the camera's current file is used, otherwise the
                // stored preference. A null path, a parenthesised pseudo-name or a file that no
                // longer exists selects None.
                if (path == null ||
                    (path.StartsWith("(") && path.EndsWith(")")) || // not a real path such as (calibration)
                    !File.Exists(path))
                {
                    _shadingReferenceComboBox.SelectedIndex = 0; // None
                }
                else
                {
                    string currentName = Path.GetFileNameWithoutExtension(path).ToLower();
                    int nStart = -1;
                    int nItems = _shadingReferenceComboBox.Items.Count;
                    // File entries follow the fixed entries, so the search starts at index 3 when
                    // the Delete entry is present and at index 2 otherwise. For example, [None,
                    // Create, Delete, A, B] gives nStart 3 and compares only A and B, both sides
                    // lower-cased.
                    if (_shadingReferenceComboBox.Items.Contains(AcquireViewStrings.DeleteCurrent))
                    {
                        if (nItems > 3)
                            nStart = 3;
                    }
                    else
                    {
                        if (nItems > 2)
                            nStart = 2;
                    }

                    // If no entry matches, index stays 0 and None is shown.
                    int index = 0;
                    if (nStart > -1)
                    {
                        for (int i = nStart; i < nItems; i++)
                        {
                            if (currentName == _shadingReferenceComboBox.Items[i].ToString().ToLower())
                            {
                                index = i;
                                break;
                            }
                        }
                    }

                    _shadingReferenceComboBox.SelectedIndex = index;
                    // The camera receives the path whenever its base name is not the None text,
                    // even when no list entry matched it.
                    if (currentName != AcquireViewStrings.none.ToLower())
                    {
                        _camera.ShadingCorrectionFile = path;
                    }
                }

                _lastshadingRefIndex = _shadingReferenceComboBox.SelectedIndex;
                
                UpdateDeleteShadingOption();
                // The resolved path is written back to the per-camera preference, including a path
                // rejected above; a null path is stored as the None text.
                SaveShadingCorrectionSelection(path);
            }

            SetLiveShadingVisibleAndEnabledState();
        }

        public int RecommendedHeight
        {
            get { return _recommendedHeight; }
        }

        /// <summary>
        /// Null until SetFramework supplies framework services, so preference reads and writes are
        /// skipped before that.
        /// </summary>
        private IUserManager UserManager
        {
            get
            {
                if (_framework == null)
                    return null;

                return _framework.UserManager;
            }
        }

        /// <summary>
        /// Preference key unique to one camera: for example, type T and serial 123 give
        /// "ShadingT123".
        /// </summary>
        private string SelectedShadingCorrectionName
        {
            get
            {
                // Unique shading select option for camera
                return string.Format("{0}{1}{2}", "Shading", _camera.ActiveCameraType, _camera.CameraSerialNumber);
            }
        }

        #endregion // Public Methods

        #region Protected Methods

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }

                // Clearing the framework detaches the KeyDown handler, so the main form stops
                // calling into this disposed control.
                SetCamera(null);
                SetFramework(null);
            }

            base.Dispose(disposing);
        }

        #endregion // Protected Methods

        #region Shading Create/Delete

        // This method should be in MainForm.cs but we do not have any access. It handles the Delete key-down
        // for the shading-reference combo box.
        private void MainForm_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        { 
            base.OnKeyDown(e);
            // The handler receives every key pressed on the main form, so it acts only for Delete
            // while the combo has focus.
            if (_shadingReferenceComboBox.ContainsFocus == false)
                return;
            if (e.KeyData != Keys.Delete )
                return;

            int index = this._shadingReferenceComboBox.SelectedIndex;
            int nCreateShadingPos = _shadingReferenceComboBox.Items.IndexOf(AcquireViewStrings.CreateShading); 

            // IndexOf returns -1 for an absent entry, so only entries after None, Create and
            // Delete can be deleted this way.
            if (index <= 0 || index <= nCreateShadingPos || index <= _shadingReferenceComboBox.Items.IndexOf(AcquireViewStrings.DeleteCurrent))       // None or Delete or Create... item seleceted
                return;

            if (DeleteShadingCorrection( _shadingReferenceComboBox.Items[index] as string))
            {
                // After a confirmed delete the selection falls back to None, the restore point
                // becomes 0 and the Delete entry is removed again.
                _shadingReferenceComboBox.CancelDropDown();
                _shadingReferenceComboBox.SelectedIndex = 0;
                _lastshadingRefIndex = 0;

                SetLiveShadingVisibleAndEnabledState();
                UpdateDeleteShadingOption();
            }

            _shadingReferenceComboBox.Refresh();
        }

		/// <summary>
		/// Get the shading reference file extension.
		/// </summary>
		/// <returns>The file extension.</returns>
		private string GetShadingReferenceFileExtension()
		{
			// Reference files are named "<name>.<CameraName> Srf", so the list holds only files
			// carrying this camera's name in their extension.
			return _camera.CameraName + " Srf";
		}

		/// <summary>
		/// Get the shading reference file location.
		/// </summary>
		/// <returns>Returns the shading reference folder path.</returns>
		private string GetShadingReferenceFolder()
		{
            return _camera.DefaultShadingReferenceFileLocation;
		}

		/// <summary>
		/// Get the shading reference file path.
		/// </summary>
		/// <param name="srName">Shading Reference Name.</param>
		/// <returns>The file path.</returns>
		private string GetShadingReferenceFilePath(string srName)
		{
			// For example, folder F, name ref1 and camera name Cam give F\ref1.Cam Srf.
			return Path.Combine(GetShadingReferenceFolder(), srName + "." + GetShadingReferenceFileExtension());
		}

        private void PopulateShadingReferenceList()
        {
            // None is always entry 0. With no camera the list stops there. Without creation
            // support no Create entry is added, so files then start at index 1.
            _shadingReferenceComboBox.Items.Clear();
            _shadingReferenceComboBox.Items.Add(AcquireViewStrings.none);

            if (!_camera.HasCamera)
                return;

			if (_camera.IsShadingCorrectionCreationSupported)
				_shadingReferenceComboBox.Items.Add(AcquireViewStrings.CreateShading);

			string ext = GetShadingReferenceFileExtension();
			DirectoryInfo directory = new DirectoryInfo(GetShadingReferenceFolder());
			if (!directory.Exists)
				return;

			// Entries hold base names only; GetShadingReferenceFilePath rebuilds the full path
			// from such a name.
			foreach (FileInfo file in directory.GetFiles("*." + ext))
			{
				_shadingReferenceComboBox.Items.Add(Path.GetFileNameWithoutExtension(file.Name));
			}
        }

		private void ShowWarning(string message, string title)
		{
			RALVONOMessageBox.Show(_framework.GUIManager.GetMainForm(),
				message, title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}

		/// <summary>
		/// Executes the shading reference with the specified name.
		/// </summary>
		/// <param name="srName">Shading Reference Name to be executed.</param>
		/// <exception cref="Exception">Shading reference file not found.</exception>
		private void ApplyShadingCorrection(string srName)
		{
			if (!_camera.HasCamera)
				return;

			// A missing file throws, and both callers catch it and show a warning.
			string path = GetShadingReferenceFilePath(srName);

			if (!File.Exists(path))
				throw new Exception(string.Format(AcquireViewStrings.ShadingFileNotFoundMsg, path));

			// If live correction is on, it is switched off while the camera's file changes and
			// switched on again afterward. If it is off, the file is simply set. The new path also
			// becomes the stored preference.
			bool live = _applyShadingToLiveCheckBox.Checked;

            if (live)
			    _camera.LiveShadingCorrectionEnabled = false;

			_camera.ShadingCorrectionFile = path;
			SaveShadingCorrectionSelection(path);

			if (live)
				_camera.LiveShadingCorrectionEnabled = true;
		}

        private void SaveShadingCorrectionSelection(string path)
        {
            if (UserManager != null)
            {
                UserManager.SaveUserPreference(SelectedShadingCorrectionName,
                    path != null ? path : AcquireViewStrings.none, ShadingCorrectionFileName);
            }
        }

        private string GetShadingCorrectionPath()
        {
            string path = null;
            if (UserManager != null)
            {
                // Unique shading select option for camera
                path = UserManager.GetUserPreference(SelectedShadingCorrectionName, string.Empty, ShadingCorrectionFileName) as string;
            }

            // Falls back to the camera's current file when there is no user manager or the stored
            // value is not a string.
            return path != null ? path : _camera.ShadingCorrectionFile;
        }

		/// <summary>
		/// Prepares and creates a new shading correction reference.
		/// </summary>
		private void CreateNewShadingCorrection()
		{
			CreateShadingReferenceDlg dlg = new CreateShadingReferenceDlg();
            dlg.TopMost = true;
			// The combo currently shows the Create entry, so cancelling the dialog restores the
			// previous selection.
			if (dlg.ShowDialog(_framework.GUIManager.GetMainForm()) == DialogResult.OK)
			{
				_framework.GUIManager.GetMainForm().Refresh();
				bool overwrite = dlg.overwriteCheckBox.Checked;
				string shadingName = dlg.shadingReferenceNameTextBox.Text;
				string shadingPath = GetShadingReferenceFilePath(shadingName);

				//check if file already exists and overwrite is unchecked
				if (!overwrite && File.Exists(shadingPath))
				{
					// An existing file is replaced only when overwrite is checked or the user
					// answers Yes, which then forces overwrite to true.
					if (RALVONOMessageBox.Show(AcquireViewStrings.ShadingFileExistsMsg,
						AcquireViewStrings.ShadingFileExistsCaption,
						MessageBoxButtons.YesNo) != DialogResult.Yes)
					{
						_shadingReferenceComboBox.SelectedIndex = _lastshadingRefIndex;
						return;
					}
					overwrite = true;
				}

				Cursor.Current = Cursors.WaitCursor;
				try
				{
					// A missing folder is created with full control for the World SID, inherited
					// by subfolders and files.
					if (!Directory.Exists(GetShadingReferenceFolder()))
					{
						DirectorySecurity securityRules =
							new DirectorySecurity();

						securityRules.AddAccessRule(new FileSystemAccessRule(
							new System.Security.Principal.SecurityIdentifier(
								System.Security.Principal.WellKnownSidType.WorldSid, null),
							FileSystemRights.FullControl,
							InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit,
							PropagationFlags.None, AccessControlType.Allow));

						Directory.CreateDirectory(GetShadingReferenceFolder(), securityRules);
					}

					_camera.CreateShadingReference(shadingPath, overwrite);
					// A new name is appended to the list; re-creating an existing name reuses its
					// entry.
					int index = _shadingReferenceComboBox.Items.IndexOf(shadingName);
					if (index == -1)
					{
						_shadingReferenceComboBox.Items.Add(shadingName);
						index = _shadingReferenceComboBox.Items.Count - 1;
					}

					_shadingReferenceComboBox.SelectedIndex = index;

					ApplyShadingCorrection(shadingName);
                    _lastshadingRefIndex = _shadingReferenceComboBox.SelectedIndex;
				}
				catch (Exception ex)
				{
					// On any failure the control is rebuilt from the stored preference, so the
					// combo does not stay on the Create entry.
					ShowWarning(String.Format(AcquireViewStrings.CreateShadingCorrectionFailedMsg, shadingName,
						ex.Message), AcquireViewStrings.CreateShadingCorrectionFailedTitle);
                    SetupShadingCorrection();
				}
				finally
				{
					Cursor.Current = Cursors.Default;
				}
			}
			else
			{
				_shadingReferenceComboBox.SelectedIndex = _lastshadingRefIndex;
			}
		}

		private void shadingReferenceComboBox_SelectionChangeCommitted(object sender, EventArgs e)
		{
            bool bError = false;

            string sSelectedItem = _shadingReferenceComboBox.SelectedItem as string;
            if (sSelectedItem == AcquireViewStrings.none)
            {
                _camera.ResetShadingCorrection();
                _lastshadingRefIndex = 0;
                SaveShadingCorrectionSelection(sSelectedItem);
            }
            else if (sSelectedItem == AcquireViewStrings.CreateShading)
            {
                CreateNewShadingCorrection();
            }
            else if (sSelectedItem == AcquireViewStrings.DeleteCurrent)
            {
                // _lastshadingRefIndex still points at the reference chosen before Delete was
                // picked, so that reference is the one deleted; if the user refuses, the selection
                // returns to it.
                _shadingReferenceComboBox.SelectedIndex = DeleteShadingCorrection(_shadingReferenceComboBox.Items[_lastshadingRefIndex] as string) ? 0 : _lastshadingRefIndex;
            }
            else
            {
                try
                {
                    ApplyShadingCorrection(sSelectedItem);
                }
                catch (Exception exc)
                {
                    bError = true;
                    ShowWarning(String.Format(AcquireViewStrings.LoadShadingCorrectionFailedMsg, sSelectedItem,
                        exc.Message), AcquireViewStrings.LoadShadingCorrectionFailedTitle);
                }

            }

            // A failed load rebuilds the whole control from the saved preference instead of
            // keeping the failed selection.
            if (bError)
            {
                SetupShadingCorrection();
            }
            else
            {
                // Otherwise the current selection becomes the restore point, and the Delete entry
                // is added or removed to match it.
                _lastshadingRefIndex = _shadingReferenceComboBox.SelectedIndex;

                SetLiveShadingVisibleAndEnabledState();
                UpdateDeleteShadingOption();
            }
		}

        private void UpdateDeleteShadingOption()
        {
            // The Delete entry is inserted at index 2, after None and Create, so it is managed
            // only when creation is supported.
            if (!_camera.IsShadingCorrectionCreationSupported)
                return;

            bool bDeleteExists = _shadingReferenceComboBox.Items.Contains(AcquireViewStrings.DeleteCurrent);
            int currentIndex = _shadingReferenceComboBox.SelectedIndex;

            if ((currentIndex > 0) && !bDeleteExists)
            {
                // Entries from index 2 on shift down by one, so the stored index follows them. For
                // example, [None, Create, A] with A at index 2 becomes [None, Create, Delete, A]
                // and the index becomes 3.
                _shadingReferenceComboBox.Items.Insert(2, AcquireViewStrings.DeleteCurrent);
                _lastshadingRefIndex++;
            }
            else if(currentIndex == 0)      // None selected
            {
                if (bDeleteExists)
                {
                    _shadingReferenceComboBox.Items.Remove(AcquireViewStrings.DeleteCurrent);
                }
            }
        }

        /// <summary>
        /// Deletes the shading correction. Asks for confirmation if the user 
        /// wants to delete the selected shading correction.
        /// </summary>
        /// <param name="srName">Name of the currently shading correction</param>
        /// <returns>If the shading correction has been successfully deleted.</returns>
        private bool DeleteShadingCorrection(string srName)
        {
            // Returns false only when the user declines. After Yes, the camera's correction is
            // reset before the file is removed.
            DialogResult confResult = RALVONOMessageBox.Show(_framework.GUIManager.GetMainForm(),
                                    string.Format(AcquireViewStrings.ConfirmDeleteShading, srName),
                                    Application.ProductName,
                                    MessageBoxButtons.YesNo, MessageBoxIcon.Question);

            if (confResult == DialogResult.Yes)
            {
                _camera.ResetShadingCorrection();
                string path = GetShadingReferenceFilePath(srName);

                if (File.Exists(path))
                {
                    try
                    {
                        File.Delete(path);
                        // After removal the per-camera preference is set to the None text.
                        SaveShadingCorrectionSelection(AcquireViewStrings.none);
                    }
                    catch (Exception exc)
                    {
                        ShowWarning(AcquireViewStrings.DeleteShadingCorrectionFailedMsg + " [" + srName + "]." + Environment.NewLine + exc.Message, AcquireViewStrings.DeleteShadingCorrectionFailedTitle);
                        IxleNor.Trace(true, "Delete shading reference failed [" + path + "].");
                        IxleNor.DumpException(true, exc);

                        return true;
                    }
                }

                // The entry is removed from the list even when the file was already gone.
                _shadingReferenceComboBox.Items.Remove(srName);
                return true;
            }

            return false;
        }

        private void applyShadingToLiveCheckBox_CheckedChanged(object sender, System.EventArgs e)
        {
            if (_camera != null && _camera.HasCamera)
            {
                // The check state is forwarded to the camera only when a camera is present.
                _camera.LiveShadingCorrectionEnabled = _applyShadingToLiveCheckBox.Checked;
            }
        }

        #endregion // Shading Create/Delete

        private void SetLiveShadingVisibleAndEnabledState()
        {
            // The live checkbox is hidden here every time, and the control's height is trimmed to
            // end at the combo box.
            _applyShadingToLiveCheckBox.Visible = false;
            this.Height = _shadingReferenceComboBox.Bottom;
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ShadingCorrectionCtrl));
            this._labelShading = new VelmeTro.GUI.RALVONOLabel();
            this._applyShadingToLiveCheckBox = new VelmeTro.GUI.RALVONOCheckBox();
            this._shadingReferenceComboBox = new VelmeTro.GUI.RALVONOComboBox();
            this.SuspendLayout();
            // 
            // _labelShading
            // 
            resources.ApplyResources(this._labelShading, "_labelShading");
            this._labelShading.RALVONOContextMenu = null;
            this._labelShading.Name = "_labelShading";
            // 
            // _applyShadingToLiveCheckBox
            // 
            resources.ApplyResources(this._applyShadingToLiveCheckBox, "_applyShadingToLiveCheckBox");
            this._applyShadingToLiveCheckBox.BackColor = System.Drawing.SystemColors.Control;
            this._applyShadingToLiveCheckBox.ForeColor = System.Drawing.Color.Black;
            this._applyShadingToLiveCheckBox.RALVONOContextMenu = null;
            this._applyShadingToLiveCheckBox.Name = "_applyShadingToLiveCheckBox";
            this._applyShadingToLiveCheckBox.UseVisualStyleBackColor = false;
            this._applyShadingToLiveCheckBox.CheckedChanged += new System.EventHandler(this.applyShadingToLiveCheckBox_CheckedChanged);
            // 
            // _shadingReferenceComboBox
            // 
            resources.ApplyResources(this._shadingReferenceComboBox, "_shadingReferenceComboBox");
            this._shadingReferenceComboBox.BackColor = System.Drawing.SystemColors.Control;
            this._shadingReferenceComboBox.Cursor = System.Windows.Forms.Cursors.Default;
            this._shadingReferenceComboBox.DataSource = null;
            this._shadingReferenceComboBox.ForeColor = System.Drawing.Color.White;
            this._shadingReferenceComboBox.ItemHeight = 13;
            this._shadingReferenceComboBox.Items.AddRange(new object[] {
            "None",
            "Create a Shading Reference..."});
            this._shadingReferenceComboBox.RALVONOContextMenu = null;
            this._shadingReferenceComboBox.MaxDropDownItem = 8;
            this._shadingReferenceComboBox.Name = "_shadingReferenceComboBox";
            this._shadingReferenceComboBox.ReadOnly = true;
            this._shadingReferenceComboBox.SelectedIndex = -1;
            this._shadingReferenceComboBox.SelectedIndexWithoutEvent = -1;
            this._shadingReferenceComboBox.SelectedItem = null;
            this._shadingReferenceComboBox.SelectionChangeCommitted += new System.EventHandler(this.shadingReferenceComboBox_SelectionChangeCommitted);
            // 
            // ShadingCorrectionCtrl
            // 
            this.Controls.Add(this._shadingReferenceComboBox);
            this.Controls.Add(this._labelShading);
            this.Controls.Add(this._applyShadingToLiveCheckBox);
            this.Name = "ShadingCorrectionCtrl";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);

        }
        #endregion // Component Designer generated code
    }
}
