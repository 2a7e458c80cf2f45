/*
 * Shows camera setup options (camera choice, saved configurations, live and capture formats,
 * greyscale or colour, bit depth, binning) and keeps them in step with an ICameraHwModel and the
 * user's stored preferences. Setup must be called before anything else: it stores the framework
 * and camera, hands the control to a CameraSetupPresenter and fills every control through
 * UpdateFromCamera(true). User edits run from the combo and checkbox handlers into camera
 * properties and SaveUserPreference calls. Camera events run back through UpdateFromCamera or
 * smaller refresh methods. WireEvents and UnwireEvents, guarded by _eventsWired, bracket each
 * programmatic change so that setting a selection in code is not handled as user input.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using VelmeTro.Framework.Camera;
using VelmeTro.Framework.Diagnostics;
using VelmeTro.Framework.Resources;
using VelmeTro.GUI;
using VelmeTro.SubControls;

namespace VelmeTro.Framework
{
	/// <summary>
	/// Summary description for CameraSetupCtrl.
	/// </summary>
	public class CameraSetupCtrl : UserControl, ICameraSetupCtrl
	{
        #region Private fields
		/// <summary>
		/// User preference key for the live format
		/// </summary>
		private const string LiveFormat = "LiveFormat";

		/// <summary>
		/// User preference key for the captured format
		/// </summary>
		private const string CapturedFormat = "CapturedFormat";

		/// <summary>
		/// User preference key for the image type
		/// </summary>
		private const string ImageType = "ImageType";

		/// <summary>
		/// User preference key for showing all format options
		/// </summary>
		private const string ShowAll = "ShowAll";

		/// <summary>
		/// User preference key for the colour depth
		/// </summary>
		private const string ColourDepthIndex = "ColourDepth";

		/// <summary>
		/// Null until Setup runs; most handlers check for null and return early.
		/// </summary>
		private ICameraHwModel _camera;
		/// <summary>
		/// Capture format entries in the same order as CapturedFormatComboBox items, so a combo
		/// index maps straight to an ImageFormatInfo and its ID.
		/// </summary>
		private List<ImageFormatInfo> _captureImageFormats;
		/// <summary>
		/// Filled by UpdateAvailableCameraList in the same order as CameraComboBox items, so the
		/// selected index finds the device name.
		/// </summary>
		private List<CameraHWModel.ConnectedCameraDevice> _connectedCameras;
		/// <summary>
		/// True while every handler in WireEvents is attached; it stops handlers being attached or
		/// detached twice.
		/// </summary>
		private bool _eventsWired;
		private IFrameworkServices _framework;
		/// <summary>
		/// Live format entries, matched index for index with LiveFormatComboBox items.
		/// </summary>
		private List<ImageFormatInfo> _liveImageFormats;
		/// <summary>
		/// Re-entrancy guard: set while a configuration selection is handled or the camera's
		/// settings UI has closed, and while set SetupCameraDependentControls does not rebuild the
		/// configuration list.
		/// </summary>
		private bool _updateFromCamera;
		private IContainer components;
		protected RALVONOComboBox CapturedFormatComboBox;
		protected RALVONOComboBox LiveFormatComboBox;
		protected RALVONOComboBox CameraComboBox;
		protected RALVONOButton CameraConfigureBtn;
		protected RALVONOLabel CaptureFormatLbl;
		protected RALVONOLabel CapturedColourDepthLbl;
		protected RALVONOComboBox ColourDepthComboBox;
		protected RALVONOLabel ConfigurationLbl;
		protected RALVONOComboBox Configurations;
		protected RALVONOCheckBox HighSensitivityBinningCheckBox;
		protected RALVONOContextMenu ImageFormatContextMenu;
		protected RALVONOComboBox ImageTypeComboBox;
		protected RALVONOLabel ImageTypeLbl;
		protected RALVONOControlPanel InputOptionsPanel;
		protected RALVONOLabel LiveFormatLbl;
		protected RALVONOLabel SelectCameraLbl;
		protected MenuCommand ShowAllModesMenuItem;
		/// <summary>
		/// Ticks once a second while camera elements are enabled and refreshes the capture format
		/// list.
		/// </summary>
		private Timer liveFormatWatcher;
		protected ToolTip ToolTip1;
		/// <summary>
		/// Index of the configuration entry selected before the current pick, used to restore the
		/// selection after a cancel or to find the entry to delete.
		/// </summary>
		private int _lastSelectedConfigIndex = -1;
        #endregion

        #region Private methods

		/// <summary>
		/// Gets or sets the currently selected configuration combobox item index
		/// </summary>
		private int SelectedConfigIndex
		{
			// Setting this also records the value in _lastSelectedConfigIndex, so code that needs
			// to restore a selection later should use this property and not Configurations
			// directly.
			get { return Configurations.SelectedIndex; }
			set
			{
				Configurations.SelectedIndex = value;
				_lastSelectedConfigIndex = value;
			}
		}

		/// <summary>
		/// Gets the number of user configurations in the combobox, s.t.
		/// Last used, Save Current and Delete Current are ignored.
		/// </summary>
		private int UserConfigCount
		{
			// Example: items [last used, Save Current, Delete Current, Restore Default, A, B] give
			// 6 - 4 = 2, and user configurations then start at index 6 - 2 = 4.
			get
			{
				int nonConfigItemCount=2; // 1 For "Last Used" option + 1 for Save current
				if (Configurations.Items.Contains(AcquireViewStrings.RestoreDefault))
				{
					nonConfigItemCount++;
				}
				if (Configurations.Items.Contains(AcquireViewStrings.DeleteCurrent))
				{
					nonConfigItemCount++;
				}
				return Configurations.Items.Count - nonConfigItemCount;
			}
		}
        #endregion

        #region Public methods and constructor

		public CameraSetupCtrl()
		{
			InitializeComponent();
			_captureImageFormats = new List<ImageFormatInfo>();
			_liveImageFormats = new List<ImageFormatInfo>();
			// The designer sets the panel to Expanded; the control always starts collapsed.
			InputOptionsPanel.PanelState = ControlPanelState.Collapsed;
		}

		/// <summary>
		/// Initializes the control. Required to be called before using the control.
		/// </summary>
		/// <param name="framework">An implementation of IFrameworkServices</param>
		/// <param name="camera">Hardware to control</param>
		public void Setup(IFrameworkServices framework, ICameraHwModel camera)
		{
			if (framework == null)
			{
                throw new ArgumentNullException("framework");
			}
			if (camera == null)
			{
                throw new ArgumentNullException("camera");
			}

			_framework = framework;
			// KeyPreview lets the main form see the Delete key before the focused combo, so
			// MainForm_KeyDown can delete the selected configuration.
			_framework.GUIManager.GetMainForm().KeyPreview = true;
			_camera = camera;
			// The presenter gets this control through ICameraSetupCtrl.
			new CameraSetupPresenter(framework, camera, (ICameraSetupCtrl)this);
			// True makes the first fill read stored user preferences and push them to the camera.
			UpdateFromCamera(true);
		}

		/// <summary>
		/// Returns control panel so clients can add it to their form
		/// </summary>
		public RALVONOControlPanel Panel
		{
			get { return InputOptionsPanel; }
		}

		public virtual void SetPanelEnabled(bool enabled)
		{
            // Enables or disables the whole control with all its children.
            this.Enabled = enabled;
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
		/// Context menu launcher for the format combo-boxes
		/// </summary>
		/// <param name="sender">The combo-box</param>
		/// <param name="e">Mouse event arguments</param>
		private void FormatComboBox_MouseDown(object sender, MouseEventArgs e)
		{
			// Only a right-click opens the menu holding Show All Modes; other buttons leave the
			// combo's own behaviour alone.
			if (e.Button == MouseButtons.Right)
			{
				// popup our right-click menu
				var comboBox = sender as Control;
				if (comboBox != null)
				{
					// Cursor.Position is in screen coordinates; the menu wants a point relative to
					// the combo.
					Point relativeLoc = comboBox.PointToClient(Cursor.Position);
					ImageFormatContextMenu.Show(comboBox, relativeLoc);
				}
			}
		}

		/// <summary>
		/// Handlers are detached while live view is stopped, the camera's configure step runs and
		/// live view restarts, so camera events raised during that sequence do not reach this
		/// control.
		/// </summary>
		private void cameraConfigureBtn_Click(object sender, EventArgs e)
		{
			if (_camera == null)
			{
				return;
			}

			UnwireEvents();

			_camera.StopLive();
			_camera.Configure();
			_camera.StartLive();

			WireEvents();
		}

		private void cameraComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Assumes the combo items and _connectedCameras are in the same order, as
			// UpdateAvailableCameraList builds them.
			int index = CameraComboBox.SelectedIndex;
			RaiseSelectedCameraChanged(index, _connectedCameras[index].Name);
		}

		private void RaiseSelectedCameraChanged(int selectedIndex, string name)
		{
			// Copying the delegate first means a subscriber removed between the null check and the
			// call cannot cause a null invocation.
			EventHandler<SelectedCameraChangedArgs> handler = SelectedCameraChanged;
			if (handler != null)
			{
				handler(this, new SelectedCameraChangedArgs(selectedIndex, name));
			}
		}
		public event EventHandler<SelectedCameraChangedArgs> SelectedCameraChanged;


        /// <summary>
        /// Sets wait cursor mode.
        /// </summary>
        /// <param name="wait"></param>
        public void SetWaitCursor(bool wait)
        {
            // Cursor.Current changes the cursor only until the next message loop turn resets it.
            Cursor.Current = wait ? Cursors.WaitCursor : Cursors.Default;
        }

		#endregion

		#region Private event handlers

		private void LiveFormatComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			int index = LiveFormatComboBox.SelectedIndex;
			// An index at or past the list end means the combo and _liveImageFormats are out of
			// step; nothing is sent to the camera.
			if (index >= _liveImageFormats.Count || _camera == null)
			{
				return;
			}

			UnwireEvents();

			// The camera and the stored preference take the format ID, not the combo index.
			int selectedFormat = _liveImageFormats[index].ID;
			_camera.LiveFormat = selectedFormat;
			_framework.UserManager.SaveUserPreference(LiveFormat, selectedFormat, Name);

			WireEvents();
		}

		private void CapturedFormatComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			int index = CapturedFormatComboBox.SelectedIndex;
			if (index >= _captureImageFormats.Count ||
				_camera == null)
			{
				return;
			}

			UnwireEvents();	

			// Changing the capture format can change the bit depth and image type choices, so both
			// lists are rebuilt while handlers are detached.
			int selectedFormat = _captureImageFormats[index].ID;
			_camera.CapturedFormat = selectedFormat;
			_framework.UserManager.SaveUserPreference(CapturedFormat, selectedFormat, Name);

			RefreshColourDepthOptions();
			RefreshImageTypeOptions();

			WireEvents();
		}

		private void colourDepthComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Only acts when the camera reports bit depth support.
			if (_camera == null ||
				!_camera.HasCamera ||
				!_camera.IsPixelBitDepthSupported)
			{
				return;
			}
			// The bit depth is set by index while live view is stopped, then live view restarts.
			_camera.StopLive();
			_camera.PixelBitDepthByIndex = ColourDepthComboBox.SelectedIndex;
			_framework.UserManager.SaveUserPreference(ColourDepthIndex, ColourDepthComboBox.SelectedIndex, Name);
			_camera.StartLive();
		}

		private void highSensitivityBinningCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			if (_camera != null &&
				_camera.HasCamera &&
				_camera.IsSensitivityBinningSupported)
			{
				_camera.SensitivityBinning = HighSensitivityBinningCheckBox.Checked;
			}
		}

		private void imageTypeComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			// With one or no entries there is nothing to choose, so the camera is left unchanged.
			if (_camera == null ||
				!_camera.HasCamera ||
				ImageTypeComboBox.Items.Count <= 1)
			{
				return;
			}
			// Index 0 is Greyscale and 1 is Colour here, because more than one item means both
			// were added in that order.
			_camera.ColourPixels = ImageTypeComboBox.SelectedIndex > 0;
			_framework.UserManager.SaveUserPreference(ImageType, _camera.ColourPixels, Name);
		}

		private void RefreshImageTypeOptions()
		{
			// Items are cleared first, so with no camera the combo is left empty.
			ImageTypeComboBox.Items.Clear();
			if (_camera == null ||
				!_camera.HasCamera)
			{
				return;
			}

			int imageTypes = 0;
			if (_camera.IsMonoSupported)
			{
				ImageTypeComboBox.Items.Add("Greyscale");
				imageTypes++;
			}
			if (_camera.IsColourSupported)
			{
				ImageTypeComboBox.Items.Add("Colour");
				imageTypes++;
			}

			// Example: a camera supporting only colour gets one item, "Colour", at index 0; a
			// camera supporting both selects index 1 when ColourPixels is true.
			switch (imageTypes)
			{
				case 1: ImageTypeComboBox.SelectedIndex = 0; break;
				case 2: ImageTypeComboBox.SelectedIndex = _camera.ColourPixels ? 1 : 0; break;
				default:
					// imageTypes == 0 
					break;
			}
		}

		private void showAllModesMenuItem_Click(object sender, EventArgs e)
		{
			if (_camera == null || !_camera.HasCamera)
			{
				return;
			}
			// Toggles the tick, applies it to the camera, stores it, then rebuilds both format
			// lists because the set of offered formats depends on it.
			ShowAllModesMenuItem.Checked = !ShowAllModesMenuItem.Checked;
			_camera.ShowAllFormatOptions = ShowAllModesMenuItem.Checked;
			_framework.UserManager.SaveUserPreference(ShowAll, ShowAllModesMenuItem.Checked, Name);
			PopulateImageFormatOptionsList();
		}

		private void configurations_SelectionChangeCommitted(object sender, EventArgs e)
		{
			if (_updateFromCamera)
			{
				return;
			}
			// Setting the guard here keeps the selection changes below from re-entering this
			// handler or rebuilding the list.
			_updateFromCamera = true;
			var selectedConfig = Configurations.SelectedItem as string;
			if (selectedConfig == AcquireViewStrings.SaveCurrent)
			{
				var configDlg = new SaveConfig();
				// The dialog is owned by the main form so it stays in front of it.
				DialogResult dr = configDlg.ShowDialog(_framework.GUIManager.GetMainForm());
				if (dr == DialogResult.OK)
				{
						string configName = configDlg.configName.Text;
						bool success = _camera.SaveConfiguration(configName);
						if (success)
						{
							int selIndex = -1;
							// check if item has been selected or saved before
							int indexOfUserConfiguration = Configurations.Items.Count - UserConfigCount;
							for (int i = indexOfUserConfiguration; i < Configurations.Items.Count; i++) // Ignore "Last Used" and "Save Current"
							{
								// Names match ignoring case, and when several match the last one
								// is kept.
								if (string.Compare(Configurations.Items[i] as string, configName, /*ignoreCase*/true) == 0)
								{
									selIndex = i;
								}
							}

							if (selIndex < 0) // if config is new, then add/select it
							{
								// A name that is not in the list yet is appended and selected.
								Configurations.Items.Add(configDlg.configName.Text);
								selIndex = Configurations.Items.Count - 1;
							}
							SelectedConfigIndex = selIndex;
						}
				}
				else
				{
					// On cancel the selection returns to the entry chosen before Save Current was
					// picked.
					SelectedConfigIndex = _lastSelectedConfigIndex;
				}
			}
			else if (selectedConfig == AcquireViewStrings.RestoreDefault)
			{
				_camera.RestoreDefaultConfiguration();
				// Index 0 is the first entry, shown as the last used configuration.
				SelectedConfigIndex = 0;
			}
			else if (selectedConfig == AcquireViewStrings.DeleteCurrent)
			{
				// Deletes the entry selected before Delete Current was picked; on success the
				// first entry is selected, otherwise the previous selection comes back.
				SelectedConfigIndex = DeleteConfiguration(Configurations.Items[_lastSelectedConfigIndex] as string) ? 0 : _lastSelectedConfigIndex;
			}
			else if (_camera.CurrentUserConfigFiles.Contains(selectedConfig)) // Load/use requested config
			{
				// hold onto capture ROI
				bool roiEnabled = _camera.CaptureROIEnabled;
				// The capture region of interest and its enabled flag are read before the
				// configuration load and written back afterwards, so loading a configuration does
				// not change them.
				System.Drawing.RectangleF roi = _camera.CaptureROI;

				try
				{
					// changing active config file updates everything else...so no need to
					// update user preference for config selection.
					_camera.ActiveConfigFile = selectedConfig;
				}
				catch (System.Exception)
				{
					// due to how these config names are used internally, we may not be able to access the
					// file based on the identifier.
					RALVONOMessageBox.Show(_framework.GUIManager.GetMainForm(),
						string.Format(AcquireViewStrings.LoadConfigurationFailedMsg, selectedConfig),
						AcquireViewStrings.LoadConfigurationFailedTitle,
						MessageBoxButtons.OK,
						MessageBoxIcon.Warning);
				}

				// re-populate options (colour/mono, etc)
				RefreshImageTypeOptions();

				// bit-depth
				int appliedBitDepth = _camera.PixelBitDepthByIndex;
				// The applied index is shown only when it fits the current bit depth list;
				// otherwise the previous selection stays.
				if (appliedBitDepth < ColourDepthComboBox.Items.Count && appliedBitDepth >= 0)
				{
					ColourDepthComboBox.SelectedIndex = appliedBitDepth;
				}

				// (live) format
				if (_camera.LiveFormatControlSupported)
				{
					int format = _camera.LiveFormat;
					// FindIndex gives -1 when no listed format has that ID.
					int index = _liveImageFormats.FindIndex(formatInfo => formatInfo.ID == format);
					LiveFormatComboBox.SelectedIndex = index;
				}

				// (capture) format
				if (_camera.CapturedFormatControlSupported)
				{
					int format = _camera.CapturedFormat;
					int index = _captureImageFormats.FindIndex(formatInfo => formatInfo.ID == format);
					CapturedFormatComboBox.SelectedIndex = index;
				}

				// Restored after the format changes, which could otherwise leave a different
				// region.
				_camera.CaptureROI = roi;
				_camera.CaptureROIEnabled = roiEnabled;

				// The loaded entry becomes the one restored after a later cancel or deletion.
				_lastSelectedConfigIndex = SelectedConfigIndex;
			}

			int indexOfSaveCurrent = Configurations.Items.IndexOf(AcquireViewStrings.SaveCurrent);
			// Index 0 means no last-used entry was added before Save Current, and the Delete
			// Current entry is not updated.
			if (indexOfSaveCurrent > 0)
			{
				UpdateDeleteConfigurationOption();
			}

			// Cleared on every path, so later user picks are handled again.
			_updateFromCamera = false;
		}

		private void UpdateDeleteConfigurationOption()
		{
			// Delete Current is removed when the first entry is selected and inserted when a later
			// entry is.
			bool deleteOptionExists = Configurations.Items.Contains(AcquireViewStrings.DeleteCurrent);

			if ((SelectedConfigIndex == 0) && deleteOptionExists)
			{
				Configurations.Items.Remove(AcquireViewStrings.DeleteCurrent);
			}
			else if ((SelectedConfigIndex > 0) && !deleteOptionExists)
			{
				// Inserting just after Save Current shifts later entries down by one, so the
				// selection is found again by its text. Example: [X, Save Current, A] with A at 2
				// becomes [X, Save Current, Delete Current, A], and A is reselected at 3.
				Configurations.Items.Insert(Configurations.Items.IndexOf(AcquireViewStrings.SaveCurrent) + 1, AcquireViewStrings.DeleteCurrent);
				SelectedConfigIndex = Configurations.Items.IndexOf(Configurations.Text);
			}
		}

		private bool DeleteConfiguration(string configName)
		{
			// Nothing is deleted unless the user answers Yes; the camera's file is deleted first,
			// then the combo entry.
			var result = RALVONOMessageBox.Show(_framework.GUIManager.GetMainForm(), string.Format(AcquireViewStrings.ConfirmDeleteConfiguration, configName), Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
			if (result == DialogResult.Yes)
			{
				_camera.DeleteConfiguration(configName);
				Configurations.Items.Remove(configName);
				return true;
			}
			return false;
		}

		private void cameraControl_ActiveCameraChanged(object sender, EventArgs e)
		{
			// Events may arrive from a non-UI thread - invoke for thread safety.
			if (SynchronizeObject.InvokeRequired)
			{
				SynchronizeObject.Invoke(new MethodInvoker(UpdateFromCamera), null);
			}
			else
			{
				UpdateFromCamera();
			}
		}

		private void cameraControl_CameraConfigured(object sender, EventArgs e)
		{
			UpdateFromCamera();
		}

		private void cameraControl_CaptureFormatChanged(object sender, EventArgs e)
		{
			// A negative format is treated as 0 before the lookup, the same way as when the list
			// is filled.
			int currentFormat = _camera.CapturedFormat;
			if (currentFormat < 0)
			{
				currentFormat = 0;
			}
			int index = _captureImageFormats.FindIndex(formatInfo => formatInfo.ID == currentFormat);
			CapturedFormatComboBox.SelectedIndex = index;
		}

		private void cameraControl_ConfigurationLoaded(object sender, EventArgs e)
		{
			UpdateFromCamera();
		}

		private void cameraControl_SettingsUIClosed(object sender, EventArgs e)
		{
			// With the guard set, the update refreshes formats and options but keeps the current
			// configuration list and selection.
			_updateFromCamera = true;
			UpdateFromCamera();
			_updateFromCamera = false;
		}

		private void MainForm_KeyDown(object sender, KeyEventArgs e)
		{
			if (Configurations.ContainsFocus)
			{
				// code to delete user configuration (BUT NOT from built-in matrix list)
				if (e.KeyData == Keys.Delete)
				{
					string configName = Configurations.SelectedItem as string;
					// do not delete built-in configs
					if (configName == "Last Used" ||
						configName == Resources.AcquireViewStrings.SaveCurrent ||
						configName == Resources.AcquireViewStrings.DeleteCurrent ||
						configName == Resources.AcquireViewStrings.RestoreDefault)
					{
						return;
					}

					// only delete while the panel is expanded
					if (InputOptionsPanel.PanelState != ControlPanelState.Expanded)
					{
						return;
					}

					// After a deletion the drop-down is closed, the first entry selected and
					// Delete Current updated to match.
					if (DeleteConfiguration(configName))
					{
						Configurations.CancelDropDown();
						SelectedConfigIndex = 0;
						UpdateDeleteConfigurationOption();
					}

					// Refresh the combo box item list.
					Configurations.Refresh();
				}
			}
		}

		private void formatWatcher_Tick(object sender, EventArgs e)
		{
			if (!InputOptionsPanel.Visible)
			{
				return;
			}
			// Handlers are detached so rebuilding the lists is not treated as user input.
			bool wasWired = _eventsWired;
			UnwireEvents();
			PopulateCaptureImageFormatOptionsList();
			if (wasWired)
			{
				WireEvents();
			}
		}


		#endregion

		#region Private methods

		/// <summary>
		/// Refreshes from the camera without reading stored preferences; camera event handlers use
		/// this form.
		/// </summary>
		private void UpdateFromCamera()
		{
			UpdateFromCamera(false);
		}

		/// <summary>
		/// Update combo boxes.
		/// </summary>
		/// <param name="getUserPrefs"></param>
		private void UpdateFromCamera(bool getUserPrefs)
		{
			// Before Setup there is no camera and no handlers to attach, so nothing happens.
			if (_camera == null)
			{
				return;
			}
			UnwireEvents();

			SetupCameraDependentControls(getUserPrefs);

			WireEvents();
		}

		private void SetupCameraDependentControls(bool getUserPrefs)
		{
			try
			{
				// Layout is suspended while many controls change at once.
				this.SuspendLayout();

				if (_camera != null && _camera.HasCamera)
				{
					EnableAllCameraElements();

					UpdateAvailableCameraList(
						_camera.ConnectedCamerasWithDisplayName,
						_camera.ActiveCamera);

					// The list is rebuilt in order: the first config file, Save Current, Delete
					// Current when allowed, Restore Default when supported, then the remaining
					// config files.
					if (!_updateFromCamera)
					{
						// User configuration options
						List<string> configFiles = _camera.CurrentUserConfigFiles;
						Configurations.Items.Clear();

						// First item is unselectable, but shows last used configuration
						if (configFiles.Count > 0)
						{
							Configurations.Items.Add(configFiles[0]);
						}

						// next item is our "Save current" option.
						Configurations.Items.Add(AcquireViewStrings.SaveCurrent);

						int selIndex = 0;
						string activeConfig = _camera.ActiveConfigFile;
						// The active configuration is selected only when it matches an entry
						// already in the list; otherwise the first entry stays selected.
						if (!String.IsNullOrEmpty(activeConfig) && Configurations.Items.Contains(activeConfig))
						{
							selIndex = Configurations.Items.IndexOf(_camera.ActiveConfigFile);
						}
						SelectedConfigIndex = selIndex;

						int insertIndex = 2; // we need to move Delete Current above Restore Default
						if (SelectedConfigIndex > 1) // don't show "delete current" for null-profile
						{
							Configurations.Items.Insert(insertIndex, AcquireViewStrings.DeleteCurrent);
						}

						// Add the saved configs.
						insertIndex = Configurations.Items.Count;
						// "Restore Default"
						if (_camera.IsRestoreDefaultConfigurationSupported)
						{
							Configurations.Items.Insert(insertIndex, AcquireViewStrings.RestoreDefault);
						}

						configFiles.ForEach(delegate(string name)
						{
							// Names already present, such as the first config file, are not added
							// twice.
							if (!Configurations.Items.Contains(name))
							{
								Configurations.Items.Add(name);
							}
						});
					}

					// Update formats
					bool showAllOptions = _camera.ShowAllFormatOptions;
					if (getUserPrefs)
					{
						// The stored preference overrides the camera value only on the first fill
						// from Setup; the camera's value is the default when none is stored.
						showAllOptions = (bool)_framework.UserManager.GetUserPreference(ShowAll, showAllOptions, Name);
					}
					ShowAllModesMenuItem.Checked = showAllOptions;
					PopulateImageFormatOptionsList();

					// colour/mono
					bool colourPixels = _camera.ColourPixels;
					if (getUserPrefs)
					{
						colourPixels = (bool)_framework.UserManager.GetUserPreference(ImageType, colourPixels, Name);
						// The stored image type is pushed to the camera before the combo is
						// rebuilt, so the combo shows the stored choice.
						_camera.ColourPixels = colourPixels;
					}
					RefreshImageTypeOptions();

					// high sensitivity binning
					HighSensitivityBinningCheckBox.Enabled = _camera.IsSensitivityBinningSupported;
					HighSensitivityBinningCheckBox.Checked = _camera.SensitivityBinning;

					// bit depth
					RefreshColourDepthOptions();

					// Set selected bit depth
					if (_camera.IsPixelBitDepthSupported)
					{
						int index = _camera.PixelBitDepthByIndex;
						if (getUserPrefs)
						{
							// Example: a stored index of 5 with three bit depth options becomes 2,
							// and a negative stored index becomes 0, before it is sent to the
							// camera.
							index = (int)_framework.UserManager.GetUserPreference(ColourDepthIndex, index, Name);
							// A stored index past the available options falls back to the last one.
							if (index >= ColourDepthComboBox.Items.Count)
							{
								index = ColourDepthComboBox.Items.Count - 1;
							}
							if (index < 0)
							{
								index = 0;
							}
							_camera.PixelBitDepthByIndex = index;
						}
						ColourDepthComboBox.SelectedIndex = index;
					}
				}
				else
				{
					DisableAllCameraElements();
				}
				this.ResumeLayout();
			}
			catch (Exception ex)
			{
				// The error is traced and the exception rethrown to the caller.
				IxleNor.Trace(true, "Error occurred in CameraSetupCtrl.SetupCameraDependentControls.");
				IxleNor.DumpException(true, ex);
				throw;
			}
		}

		public void UpdateAvailableCameraList(
			List<CameraHWModel.ConnectedCameraDevice> connectedCameras,
			int activeCamera)
		{
			// Replaces the list that cameraComboBox_SelectedIndexChanged reads names from.
			_connectedCameras = connectedCameras;

			CameraComboBox.Items.Clear();
			for (int i=0; i < _connectedCameras.Count; ++i)
			{
				CameraHWModel.ConnectedCameraDevice cameraDevice = _connectedCameras[i];
				CameraComboBox.Items.Add(cameraDevice.DisplayName);
			}
			// activeCamera is used directly as the combo index.
			CameraComboBox.SelectedIndex = activeCamera;
		}

		public ISynchronizeInvoke SynchronizeObject
		{
			// Marshalling goes through the main form; this needs _framework, so it works only
			// after Setup.
			get { return _framework.GUIManager.GetMainForm(); }
		}

		private void DisableAllCameraElements()
		{
			// The configure button stays enabled; the other controls and the timer are turned off
			// only when no camera is present.
			CameraConfigureBtn.Enabled = true;
			if (_camera != null && _camera.HasCamera)
			{
				return;
			}

			this.liveFormatWatcher.Enabled = false; 
			Configurations.Enabled = false;
			CameraComboBox.Enabled = false;
			CapturedFormatComboBox.Enabled = false;
			ColourDepthComboBox.Enabled = false;
			HighSensitivityBinningCheckBox.Enabled = false;
			ImageTypeComboBox.Enabled = false;
			LiveFormatComboBox.Enabled = false;
			ShowAllModesMenuItem.Enabled = false;
		}

		private void EnableAllCameraElements()
		{
			if (_camera == null ||
				!_camera.HasCamera)
			{
				return;
			}
			// The format watcher runs only while a camera is present.
			this.liveFormatWatcher.Enabled = true; 

			Configurations.Enabled = true;
			CameraComboBox.Enabled = true;
			CameraConfigureBtn.Enabled = true;
			// Both format combos follow the camera's support flags rather than being always
			// enabled.
			CapturedFormatComboBox.Enabled = _camera.CapturedFormatControlSupported;
			ColourDepthComboBox.Enabled = true;
			HighSensitivityBinningCheckBox.Enabled = true;
			ImageTypeComboBox.Enabled = true;
			LiveFormatComboBox.Enabled = _camera.LiveFormatControlSupported;

			ShowAllModesMenuItem.Enabled = true;
		}

		private void PopulateLiveImageFormatOptionsList()
		{
			if (_camera.LiveFormatControlSupported)
			{
				LiveFormatComboBox.Items.Clear();
				// The list comes from the camera each time, so the ShowAllFormatOptions setting is
				// reflected.
				_liveImageFormats = _camera.LiveFormatOptions;
				foreach (ImageFormatInfo formatDetails in _liveImageFormats)
				{
					LiveFormatComboBox.Items.Add(formatDetails.Description);
				}
				int currentFormat = _camera.LiveFormat;
				if (currentFormat < 0)
				{
					currentFormat = 0;
				}
				// The selection is found by format ID; -1 when the current format is not listed.
				LiveFormatComboBox.SelectedIndex = _liveImageFormats.FindIndex(formatInfo => formatInfo.ID == currentFormat);
			}
			else
			{
				LiveFormatComboBox.Enabled = false;
			}
		}

		private void PopulateCaptureImageFormatOptionsList()
		{
			if (_camera.CapturedFormatControlSupported)
			{
				CapturedFormatComboBox.Items.Clear();
				_captureImageFormats = _camera.CapturedFormatOptions;
				foreach (ImageFormatInfo formatDetails in _captureImageFormats)
				{
					CapturedFormatComboBox.Items.Add(formatDetails.Description);
				}
				int currentFormat = _camera.CapturedFormat;
				if (currentFormat < 0)
				{
					currentFormat = 0;
				}
				CapturedFormatComboBox.SelectedIndex = _captureImageFormats.FindIndex(formatInfo => formatInfo.ID == currentFormat);

				// Bit depth options depend on the capture format, so they are rebuilt after every
				// capture list fill.
				RefreshColourDepthOptions();
			}
			else
			{
				CapturedFormatComboBox.Enabled = false;
			}
		}

		private void PopulateImageFormatOptionsList()
		{
			if (_camera == null ||
				!_camera.HasCamera)
			{
				return;
			}
			PopulateLiveImageFormatOptionsList();
			PopulateCaptureImageFormatOptionsList();
		}

		private void RefreshColourDepthOptions()
		{
			// The previous selection is kept when it still fits the new list.
			int prevBitDepth = ColourDepthComboBox.SelectedIndex;
			int formatId = _camera.CapturedFormat;
			// The current capture format is written back to the camera before the option count is
			// read.
			_camera.CapturedFormat = formatId;

			int bitDepthOptions = _camera.PixelBitDepthOptions;
			ColourDepthComboBox.Items.Clear();
			for (int i = 0; i < bitDepthOptions; i++)
			{
				// Example: PixelBitDepthFromIndex returning 12 gives the label "12 bit/channel".
				string label = _camera.PixelBitDepthFromIndex(i).ToString(System.Globalization.NumberFormatInfo.CurrentInfo);
				label = label + " bit/channel";

				ColourDepthComboBox.Items.Insert(i, label);
			}
			if (prevBitDepth < ColourDepthComboBox.Items.Count &&
				prevBitDepth >= 0)
			{
				ColourDepthComboBox.SelectedIndex = prevBitDepth;
			}
			else
			{
				// Out-of-range or missing previous selection falls back to the last entry; with no
				// options the index becomes -1.
				ColourDepthComboBox.SelectedIndex = ColourDepthComboBox.Items.Count - 1;
			}
		}

		private void WireEvents()
		{
			// The guard keeps handlers from being attached twice, which would make them run twice
			// per event.
			if (_eventsWired)
			{
				return;
			}
			HighSensitivityBinningCheckBox.CheckedChanged += highSensitivityBinningCheckBox_CheckedChanged;
			Configurations.SelectionChangeCommitted += configurations_SelectionChangeCommitted;
			ColourDepthComboBox.SelectedIndexChanged += colourDepthComboBox_SelectedIndexChanged;
			LiveFormatComboBox.SelectedIndexChanged += LiveFormatComboBox_SelectedIndexChanged;
			CameraComboBox.SelectedIndexChanged += cameraComboBox_SelectedIndexChanged;
			ImageTypeComboBox.SelectedIndexChanged += imageTypeComboBox_SelectedIndexChanged;
			// LiveFormatComboBox's MouseDown is attached once in InitializeComponent; the capture
			// combo's is attached and detached here.
			CapturedFormatComboBox.MouseDown += FormatComboBox_MouseDown;
			CapturedFormatComboBox.SelectedIndexChanged += CapturedFormatComboBox_SelectedIndexChanged;

			_camera.ActiveCameraChanged += cameraControl_ActiveCameraChanged;
			_camera.SettingsUIClosed += cameraControl_SettingsUIClosed;
			_camera.CaptureFormatChanged += cameraControl_CaptureFormatChanged;
			_camera.ConfigurationLoaded += cameraControl_ConfigurationLoaded;
			_camera.CameraConfigured += cameraControl_CameraConfigured;
			_camera.PixelBitDepthChanged += camera_PixelBitDepthChanged;
			_camera.ColourPixelsChanged += camera_ColourPixelsChanged;

			_framework.GUIManager.GetMainForm().KeyDown += MainForm_KeyDown;
			// Only reached when the flag was false, so this always sets it to true.
			_eventsWired = !_eventsWired;
		}

		private void camera_ColourPixelsChanged(object sender, EventArgs e)
		{
			// disable event call-back to update-from-camera
			UnwireEvents();

			// Handlers are detached so that selecting the index here does not call
			// imageTypeComboBox_SelectedIndexChanged and write the value back to the camera.
			RefreshImageTypeOptions(); // sets appropriate index from camera

			// restore event wiring call-back
			WireEvents();
		}

		private void camera_PixelBitDepthChanged(object sender, EventArgs e)
		{
			// disable event call-back to update-from-camera
			UnwireEvents();

			// An index outside the current list selects the last entry.
			int bitDepth = _camera.PixelBitDepthByIndex;
			if (bitDepth >= 0 && bitDepth < ColourDepthComboBox.Items.Count)
			{
				ColourDepthComboBox.SelectedIndex = bitDepth;
			}
			else
			{
				ColourDepthComboBox.SelectedIndex = ColourDepthComboBox.Items.Count - 1;
			}

			// restore event wiring call-back
			WireEvents();
		}

		private void UnwireEvents()
		{
			// Mirrors WireEvents: every handler attached there is detached here, and only when
			// attached.
			if (!_eventsWired)
			{
				return;
			}
			HighSensitivityBinningCheckBox.CheckedChanged -= highSensitivityBinningCheckBox_CheckedChanged;
			Configurations.SelectionChangeCommitted -=configurations_SelectionChangeCommitted;
			ColourDepthComboBox.SelectedIndexChanged -= colourDepthComboBox_SelectedIndexChanged;
			LiveFormatComboBox.SelectedIndexChanged -= LiveFormatComboBox_SelectedIndexChanged;
			CameraComboBox.SelectedIndexChanged -= cameraComboBox_SelectedIndexChanged;
			ImageTypeComboBox.SelectedIndexChanged -= imageTypeComboBox_SelectedIndexChanged;
			CapturedFormatComboBox.MouseDown -= FormatComboBox_MouseDown;
			CapturedFormatComboBox.SelectedIndexChanged -= CapturedFormatComboBox_SelectedIndexChanged;

			_camera.ActiveCameraChanged -= cameraControl_ActiveCameraChanged;
			_camera.SettingsUIClosed -= cameraControl_SettingsUIClosed;
			_camera.CaptureFormatChanged -= cameraControl_CaptureFormatChanged;
			_camera.ConfigurationLoaded -= cameraControl_ConfigurationLoaded;
			_camera.CameraConfigured -= cameraControl_CameraConfigured;
			_camera.PixelBitDepthChanged -= camera_PixelBitDepthChanged;
			_camera.ColourPixelsChanged -= camera_ColourPixelsChanged;
			_framework.GUIManager.GetMainForm().KeyDown -= MainForm_KeyDown;
			// Only reached when the flag was true, so this always sets it to false.
			_eventsWired = !_eventsWired;
		}
		#endregion

		#region Component Designer generated code

		/// <summary>
		/// Builds the child controls inside InputOptionsPanel; the timer interval of 1000 ms gives
		/// one format refresh per second once it is enabled.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(CameraSetupCtrl));
			this.InputOptionsPanel = new RALVONOControlPanel();
			this.Configurations = new RALVONOComboBox();
			this.ConfigurationLbl = new RALVONOLabel();
			this.HighSensitivityBinningCheckBox = new RALVONOCheckBox();
			this.ColourDepthComboBox = new RALVONOComboBox();
			this.LiveFormatComboBox = new RALVONOComboBox();
			this.CameraComboBox = new RALVONOComboBox();
			this.ImageTypeComboBox = new RALVONOComboBox();
			this.CapturedFormatComboBox = new RALVONOComboBox();
			this.ImageTypeLbl = new RALVONOLabel();
			this.CameraConfigureBtn = new RALVONOButton();
			this.SelectCameraLbl = new RALVONOLabel();
			this.CaptureFormatLbl = new RALVONOLabel();
			this.LiveFormatLbl = new RALVONOLabel();
			this.CapturedColourDepthLbl = new RALVONOLabel();
			this.ImageFormatContextMenu = new RALVONOContextMenu();
			this.ShowAllModesMenuItem = new MenuCommand();
			this.ToolTip1 = new ToolTip(this.components);
			this.liveFormatWatcher = new Timer(this.components);
			this.InputOptionsPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// InputOptionsPanel
			// 
			resources.ApplyResources(this.InputOptionsPanel, "InputOptionsPanel");
			this.InputOptionsPanel.Animation = true;
			this.InputOptionsPanel.BackColor = Color.FromArgb(212, 211, 204);
			this.InputOptionsPanel.CaptionAsLink = false;
			this.InputOptionsPanel.CaptionLine = true;
			this.InputOptionsPanel.Controls.Add(this.Configurations);
			this.InputOptionsPanel.Controls.Add(this.ConfigurationLbl);
			this.InputOptionsPanel.Controls.Add(this.HighSensitivityBinningCheckBox);
			this.InputOptionsPanel.Controls.Add(this.ColourDepthComboBox);
			this.InputOptionsPanel.Controls.Add(this.LiveFormatComboBox);
			this.InputOptionsPanel.Controls.Add(this.CameraComboBox);
			this.InputOptionsPanel.Controls.Add(this.ImageTypeComboBox);
			this.InputOptionsPanel.Controls.Add(this.CapturedFormatComboBox);
			this.InputOptionsPanel.Controls.Add(this.ImageTypeLbl);
			this.InputOptionsPanel.Controls.Add(this.CameraConfigureBtn);
			this.InputOptionsPanel.Controls.Add(this.SelectCameraLbl);
			this.InputOptionsPanel.Controls.Add(this.CaptureFormatLbl);
			this.InputOptionsPanel.Controls.Add(this.LiveFormatLbl);
			this.InputOptionsPanel.Controls.Add(this.CapturedColourDepthLbl);
			this.InputOptionsPanel.CornerType = RoundedCorner.All;
			this.InputOptionsPanel.ExtendedHeight = 360;
			this.InputOptionsPanel.Floating = true;
			this.InputOptionsPanel.FloatingState = false;
			this.InputOptionsPanel.HelpIcon = false;
			this.InputOptionsPanel.RALVONOContextMenu = null;
			this.InputOptionsPanel.MdiParent = null;
			this.InputOptionsPanel.Name = "InputOptionsPanel";
			this.InputOptionsPanel.Opacity = 0D;
			this.InputOptionsPanel.Owner = null;
			this.InputOptionsPanel.PanelState = ControlPanelState.Expanded;
			this.InputOptionsPanel.PanelStyle = ControlPanelStyle.Standard;
			this.InputOptionsPanel.ShowInTaskbar = false;
			this.InputOptionsPanel.Steps = 3;
			this.InputOptionsPanel.TopMost = true;
			this.InputOptionsPanel.UseBackColor = false;
			// 
			// Configurations
			// 
			resources.ApplyResources(this.Configurations, "Configurations");
			this.Configurations.BackColor = Color.FromArgb(212, 211, 204);
			this.Configurations.Cursor = Cursors.Default;
			this.Configurations.DataSource = null;
			this.Configurations.ForeColor = Color.White;
			this.Configurations.ItemHeight = 13;
			this.Configurations.RALVONOContextMenu = null;
			this.Configurations.MaxDropDownItem = 10;
			this.Configurations.Name = "Configurations";
			this.Configurations.ReadOnly = true;
			this.Configurations.SelectedIndex = -1;
			this.Configurations.SelectedIndexWithoutEvent = -1;
			this.Configurations.SelectedItem = null;
			// 
			// ConfigurationLbl
			// 
			resources.ApplyResources(this.ConfigurationLbl, "ConfigurationLbl");
			this.ConfigurationLbl.RALVONOContextMenu = null;
			this.ConfigurationLbl.Name = "ConfigurationLbl";
			// 
			// HighSensitivityBinningCheckBox
			// 
			this.HighSensitivityBinningCheckBox.BackColor = Color.FromArgb(212, 211, 204);
			resources.ApplyResources(this.HighSensitivityBinningCheckBox, "HighSensitivityBinningCheckBox");
			this.HighSensitivityBinningCheckBox.ForeColor = Color.Black;
			this.HighSensitivityBinningCheckBox.RALVONOContextMenu = null;
			this.HighSensitivityBinningCheckBox.Name = "HighSensitivityBinningCheckBox";
			this.HighSensitivityBinningCheckBox.UseVisualStyleBackColor = false;
			// 
			// ColourDepthComboBox
			// 
			resources.ApplyResources(this.ColourDepthComboBox, "ColourDepthComboBox");
			this.ColourDepthComboBox.BackColor = Color.FromArgb(212, 211, 204);
			this.ColourDepthComboBox.Cursor = Cursors.Default;
			this.ColourDepthComboBox.DataSource = null;
			this.ColourDepthComboBox.ForeColor = Color.White;
			this.ColourDepthComboBox.ItemHeight = 13;
			this.ColourDepthComboBox.RALVONOContextMenu = null;
			this.ColourDepthComboBox.MaxDropDownItem = 10;
			this.ColourDepthComboBox.Name = "ColourDepthComboBox";
			this.ColourDepthComboBox.ReadOnly = true;
			this.ColourDepthComboBox.SelectedIndex = -1;
			this.ColourDepthComboBox.SelectedIndexWithoutEvent = -1;
			this.ColourDepthComboBox.SelectedItem = null;
			// 
			// LiveFormatComboBox
			// 
			resources.ApplyResources(this.LiveFormatComboBox, "LiveFormatComboBox");
			this.LiveFormatComboBox.BackColor = Color.FromArgb(212, 211, 204);
			this.LiveFormatComboBox.Cursor = Cursors.Default;
			this.LiveFormatComboBox.DataSource = null;
			this.LiveFormatComboBox.ForeColor = Color.White;
			this.LiveFormatComboBox.ItemHeight = 13;
			this.LiveFormatComboBox.RALVONOContextMenu = null;
			this.LiveFormatComboBox.MaxDropDownItem = 10;
			this.LiveFormatComboBox.Name = "LiveFormatComboBox";
			this.LiveFormatComboBox.ReadOnly = true;
			this.LiveFormatComboBox.SelectedIndex = -1;
			this.LiveFormatComboBox.SelectedIndexWithoutEvent = -1;
			this.LiveFormatComboBox.SelectedItem = null;
			this.LiveFormatComboBox.MouseDown += new MouseEventHandler(this.FormatComboBox_MouseDown);
			// 
			// CameraComboBox
			// 
			resources.ApplyResources(this.CameraComboBox, "CameraComboBox");
			this.CameraComboBox.BackColor = Color.FromArgb(212, 211, 204);
			this.CameraComboBox.Cursor = Cursors.Default;
			this.CameraComboBox.DataSource = null;
			this.CameraComboBox.ForeColor = Color.White;
			this.CameraComboBox.ItemHeight = 13;
			this.CameraComboBox.RALVONOContextMenu = null;
			this.CameraComboBox.MaxDropDownItem = 10;
			this.CameraComboBox.Name = "CameraComboBox";
			this.CameraComboBox.ReadOnly = true;
			this.CameraComboBox.SelectedIndex = -1;
			this.CameraComboBox.SelectedIndexWithoutEvent = -1;
			this.CameraComboBox.SelectedItem = null;
			// 
			// ImageTypeComboBox
			// 
			resources.ApplyResources(this.ImageTypeComboBox, "ImageTypeComboBox");
			this.ImageTypeComboBox.BackColor = Color.FromArgb(212, 211, 204);
			this.ImageTypeComboBox.Cursor = Cursors.Default;
			this.ImageTypeComboBox.DataSource = null;
			this.ImageTypeComboBox.ForeColor = Color.White;
			this.ImageTypeComboBox.ItemHeight = 13;
			this.ImageTypeComboBox.Items.AddRange(new object[] {
				"Greyscale",
				"Colour"});
			this.ImageTypeComboBox.RALVONOContextMenu = null;
			this.ImageTypeComboBox.MaxDropDownItem = 10;
			this.ImageTypeComboBox.Name = "ImageTypeComboBox";
			this.ImageTypeComboBox.ReadOnly = true;
			this.ImageTypeComboBox.SelectedIndex = -1;
			this.ImageTypeComboBox.SelectedIndexWithoutEvent = -1;
			this.ImageTypeComboBox.SelectedItem = null;
			// 
			// CapturedFormatComboBox
			// 
			resources.ApplyResources(this.CapturedFormatComboBox, "CapturedFormatComboBox");
			this.CapturedFormatComboBox.BackColor = Color.FromArgb(212, 211, 204);
			this.CapturedFormatComboBox.Cursor = Cursors.Default;
			this.CapturedFormatComboBox.DataSource = null;
			this.CapturedFormatComboBox.ForeColor = Color.White;
			this.CapturedFormatComboBox.ItemHeight = 13;
			this.CapturedFormatComboBox.RALVONOContextMenu = null;
			this.CapturedFormatComboBox.MaxDropDownItem = 10;
			this.CapturedFormatComboBox.Name = "CapturedFormatComboBox";
			this.CapturedFormatComboBox.ReadOnly = true;
			this.CapturedFormatComboBox.SelectedIndex = -1;
			this.CapturedFormatComboBox.SelectedIndexWithoutEvent = -1;
			this.CapturedFormatComboBox.SelectedItem = null;
			// 
			// ImageTypeLbl
			// 
			resources.ApplyResources(this.ImageTypeLbl, "ImageTypeLbl");
			this.ImageTypeLbl.BackColor = Color.FromArgb(212, 211, 204);
			this.ImageTypeLbl.RALVONOContextMenu = null;
			this.ImageTypeLbl.Name = "ImageTypeLbl";
			// 
			// CameraConfigureBtn
			// 
			this.CameraConfigureBtn.BackColor = Color.FromArgb(212, 211, 204);
			this.CameraConfigureBtn.CornerType = RoundedCorner.All;
			this.CameraConfigureBtn.FixAlignment = true;
			this.CameraConfigureBtn.FixButtonSize = ButtonSize.Small;
			resources.ApplyResources(this.CameraConfigureBtn, "CameraConfigureBtn");
			this.CameraConfigureBtn.ForeColor = Color.FromArgb(255, 255, 255);
			this.CameraConfigureBtn.RALVONOContextMenu = null;
			this.CameraConfigureBtn.Name = "CameraConfigureBtn";
			this.CameraConfigureBtn.SecondTextLine = "";
			this.CameraConfigureBtn.UseVisualStyleBackColor = false;
			this.CameraConfigureBtn.Valid = false;
			this.CameraConfigureBtn.Click += new EventHandler(this.cameraConfigureBtn_Click);
			// 
			// SelectCameraLbl
			// 
			resources.ApplyResources(this.SelectCameraLbl, "SelectCameraLbl");
			this.SelectCameraLbl.BackColor = Color.FromArgb(212, 211, 204);
			this.SelectCameraLbl.RALVONOContextMenu = null;
			this.SelectCameraLbl.Name = "SelectCameraLbl";
			// 
			// CaptureFormatLbl
			// 
			resources.ApplyResources(this.CaptureFormatLbl, "CaptureFormatLbl");
			this.CaptureFormatLbl.BackColor = Color.FromArgb(212, 211, 204);
			this.CaptureFormatLbl.RALVONOContextMenu = null;
			this.CaptureFormatLbl.Name = "CaptureFormatLbl";
			// 
			// LiveFormatLbl
			// 
			resources.ApplyResources(this.LiveFormatLbl, "LiveFormatLbl");
			this.LiveFormatLbl.BackColor = Color.FromArgb(212, 211, 204);
			this.LiveFormatLbl.RALVONOContextMenu = null;
			this.LiveFormatLbl.Name = "LiveFormatLbl";
			// 
			// CapturedColourDepthLbl
			// 
			resources.ApplyResources(this.CapturedColourDepthLbl, "CapturedColourDepthLbl");
			this.CapturedColourDepthLbl.BackColor = Color.FromArgb(212, 211, 204);
			this.CapturedColourDepthLbl.RALVONOContextMenu = null;
			this.CapturedColourDepthLbl.Name = "CapturedColourDepthLbl";
			// 
			// ImageFormatContextMenu
			// 
			this.ImageFormatContextMenu.MenuCommands.AddRange(new MenuCommand[] {
				this.ShowAllModesMenuItem});
			this.ImageFormatContextMenu.Visible = false;
			// 
			// ShowAllModesMenuItem
			// 
			resources.ApplyResources(this.ShowAllModesMenuItem, "ShowAllModesMenuItem");
			this.ShowAllModesMenuItem.Click += new EventHandler(this.showAllModesMenuItem_Click);
			// 
			// liveFormatWatcher
			// 
			this.liveFormatWatcher.Interval = 1000;
			this.liveFormatWatcher.Tick += new EventHandler(this.formatWatcher_Tick);
			// 
			// CameraSetupCtrl
			// 
			this.Controls.Add(this.InputOptionsPanel);
			this.Name = "CameraSetupCtrl";
			resources.ApplyResources(this, "$this");
			this.InputOptionsPanel.ResumeLayout(false);
			this.InputOptionsPanel.PerformLayout();
			this.ResumeLayout(false);
		}

		#endregion
	}
}
