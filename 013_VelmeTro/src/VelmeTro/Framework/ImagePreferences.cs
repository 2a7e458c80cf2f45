/*
 * Holds the image preferences: the default save folder and its list of recent folders, the image
 * name prefix and leading zeros, the save format and colour depth, what happens after capture, and
 * the third-party and movie executables. Values go between user preferences and an
 * ImagePreferencesControl tab hosted by a PreferencesView plugin. The control's widgets are the
 * live store, and most getters read them directly. LoadSavedInfo fills the control from stored
 * preferences, and the OK handler writes them back. Initialise must run before any getter, because
 * it creates the control that they all use.
 */
namespace VelmeTro.Framework
{
	#region Using directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.IO;
using System.Globalization;
using System.Resources;
using System.Reflection;
using System.Diagnostics;

using VelmeTro.GUI;
using VelmeTro.Framework;
using VelmeTro.Framework.Diagnostics;
using VelmeTro.Framework.Utilities;

	#endregion

	/// <summary>
	/// ImagePreferences encapsulates image preference information for the application framework.
	/// </summary>
	public class ImagePreferences : BaseModel
	{
		#region Internal Constants
		/// <summary>
		/// Caps the stored recent-folder keys, which are read back as ImageViewerMRUFolder0 to
		/// ImageViewerMRUFolder4. It is also the threshold for trimming the combo list.
		/// </summary>
		private const int MaxMRUItems = 5;

		/// <summary>
		/// Key names for user preferences. Every one of them is saved and read under the SetupView
		/// section key.
		/// </summary>
		private const string DefaultImageNameBase = "DefaultImageName";
		private const string LeadingZeros = "LeadingZeros";
		private const string SaveFormatIndex = "SaveFormat";
		private const string SaveColourDepthIndex = "SaveColourDepth";
		private const string DoNothing = "DoNothing";
		private const string OpenInBrowse = "OpenInBrowse";
		private const string OpenUsing = "OpenUsing";
		private const string ThirdPartyExe = "ThirdPartyExe";
		private const string OpenInTopic = "OpenInTopic";
		private const string AutoSave = "AutoSave";
		private const string SetupView = "SetupView";
		private const string PlayMovieExePreferenceName = "PlayMovieExe";
		private const string EZ4DCalibrationUnitsName = "EZ4DUnits";
		#endregion

        #region enums
        /// <summary>
        /// Outcome read back by SelectedActionAfterCapture from the control's radio buttons.
        /// </summary>
        public enum AfterCaptureImageOptions
        {
            DoNothing = 0,
            OpenInWorkflowTopic = 1,
            OpenUsingThirdPartyApp = 2
        }

        /// <summary>
        /// Mirrors the colour-depth combo, where index 0 is Auto and index 2 is SixteenBit, as read
        /// by DefaultColourDepth.
        /// </summary>
        public enum DefaultColourDepthForSaving
        {
            Auto = 0,
            EightBit = 1,
            SixteenBit = 2
        }
        #endregion

        #region Internal Data Members
		/// <summary>
		/// Pairs each full folder path with the shortened text shown in the combo. Lookups match
		/// the display text and take the first entry found, so the combo items are only strings and
		/// this list maps them back to real paths.
		/// </summary>
		private List<TrimFolder> _mruFolders = new List<TrimFolder>();
        /// <summary>
        /// Last selected combo index, used to put the selection back when a browse is cancelled or
        /// rejected.
        /// </summary>
        private int _currentMRUItem;
		/// <summary>
		/// When false, MRUListComboBox_SelectedIndexChanged ignores selection changes, so that
		/// changes the code makes itself are not treated as user picks.
		/// </summary>
		private bool _doEvents = true;

        private PreferencesView _prefView;
		private ImagePreferencesControl _imagePreferencesControl;
		/// <summary>
		/// Baseline folder for change detection. CurrentDefaultFolderLocationChanged is raised only
		/// when the folder differs from this value, which is then updated.
		/// </summary>
		private string _originalDefaultFolder;
		/// <summary>
		/// Full executable path plus its text shortened to fit openExeTxtBox.
		/// </summary>
		private TrimFolder _thirdPartyExe;
		private readonly TraceSwitch _traceSwitcher;
		private ResourceManager _resourceManager;
		#endregion

		#region Constructor
		public ImagePreferences()
		{
			// InitDataMember runs here, so _resourceManager exists before Initialise fills the
			// units combo and before the dialogs read their strings.
			_traceSwitcher = new TraceSwitch("ImagePreferences", "The Alrinor 'ImagePreferences' Tracer");
			IxleNor.Enter(_traceSwitcher.TraceVerbose,
				"ImagePreferences.ImagePreferences()");
			IxleNor.Trace(_traceSwitcher.TraceVerbose,
				"$Header: /RALVONO/Models/ImagePreferences/ImagePreferences.cs 14    17/03/05 10:28 jsmith $");

			csName = "ImagePreferences";
			InitDataMember();

			IxleNor.Leave(_traceSwitcher.TraceVerbose,
				"ImagePreferences.ImagePreferences()");
		}
		#endregion

		#region Public Members
		/// <summary>
		/// Loads the stored options on first use if no executable has been restored yet. It returns
		/// an empty string if _thirdPartyExe is still null after that.
		/// </summary>
		public string ThirdPartyExeToOpen
		{
			get
			{
				if (_thirdPartyExe == null)
				{
					RestoreUserOptions();
				}

				return (_thirdPartyExe != null) ? _thirdPartyExe.FullFolder : string.Empty;
			}
		}

		public string CurrentDefaultFolderLocation
		{
			set
			{
				// Values that Disk.CanUseDirectory rejects are ignored without any notice.
				if (Framework.Utilities.Disk.CanUseDirectory(value))
				{
					try
					{
						char directorySeparator = Path.DirectorySeparatorChar;
						string directorySeparators = directorySeparator.ToString();
					
						// Only the display text loses the trailing separator. The full path stored
						// in TrimFolder keeps value unchanged, so "C:\Images\" displays like
						// "C:\Images" but still maps back to "C:\Images\".
						string stringToTrim = value;
						// If the path was terminated with the directory seperator
						// character, remove it when appending the to the MRU list.
						// This eliminates the appearance of duplciate paths being
						// displayed to the users.
						if(value.EndsWith(directorySeparators))
						{
							stringToTrim = value.Substring(0, value.LastIndexOf(directorySeparators));
						}
						
						// Must trim the new folder and add it to the top of the list
						TrimFolder trimFolder = new TrimFolder(value, TrimFolder.TrimFolderText(stringToTrim, _imagePreferencesControl.MRUListComboBox));
						_mruFolders.Add(trimFolder);

						// Stops the selection handler from reacting while the combo is rearranged
						// below.
						_doEvents = false;
						// If the last folder did not exist, that is if an index was not selected, 
						// then we must repopulate the MRU list.
						if (_imagePreferencesControl.MRUListComboBox.SelectedIndex < 0)
						{
							PopulateFolderMRUList();
						}

						if (_imagePreferencesControl.MRUListComboBox.Items.Contains(trimFolder.TrimmedFolder))
						{
							// Inserting at 0 shifts the old entry from index n to n + 1, which is
							// why n + 1 is removed. For example, an entry at 3 is inserted at 0,
							// moves to 4, and index 4 is removed.
							_currentMRUItem = _imagePreferencesControl.MRUListComboBox.Items.IndexOf(trimFolder.TrimmedFolder);

							// Move the newly selected folder to the top of the list if it is not already there
							if (_currentMRUItem != 0)
							{
								// Add it to the top
								_imagePreferencesControl.MRUListComboBox.Items.Insert(0, trimFolder.TrimmedFolder);

								// Remove previous location
								_imagePreferencesControl.MRUListComboBox.Items.RemoveAt(_currentMRUItem + 1);

								_currentMRUItem = 0;
								_imagePreferencesControl.MRUListComboBox.SelectedIndex = 0;

								// Save the new MRU list
								SaveMRUList();
							}
						}
						else
						{
							// If the list of files is at the max, remove the last one (not including the browse option)
							if (_imagePreferencesControl.MRUListComboBox.Items.Count > MaxMRUItems)
							{
								// Removes the entry just before the last one, so the final entry
								// stays in place. With 6 items, index 4 goes before the new folder
								// is inserted at the top, which brings the count back to 6.
								_imagePreferencesControl.MRUListComboBox.Items.RemoveAt(_imagePreferencesControl.MRUListComboBox.Items.Count - 2);
							}

							// Insert the new file at the top of the list
							_imagePreferencesControl.MRUListComboBox.Items.Insert(0, trimFolder.TrimmedFolder);

							// Write the MRU list out to the user preferences
							SaveMRUList();

							_imagePreferencesControl.MRUListComboBox.SelectedIndex = 0;

							_doEvents = true;
						}

                        // Raises the change event only for a real folder change, compared
                        // case-insensitively and ignoring trailing slashes.
                        if (FolderPathsAreSame(_originalDefaultFolder, value) == false)
                        {
                            _originalDefaultFolder = value;
                            OnCurrentDefaultFolderLocationChanged();
                        }
					}
					catch (Exception e)
					{
						// Any failure while updating the list is traced and swallowed, so the
						// setter never throws to its caller.
						IxleNor.Trace(true, "Setting CurrentDefaultFolderLocation " +
							"\nMessage: {0}, \nSource: {1}, \nStack Trace: {2}",
							e.Message, e.Source, e.StackTrace);
					}
				}
			}
			get
			{
				try
				{
					// Get the current folder
					if (_imagePreferencesControl.MRUListComboBox.SelectedIndex < 0)
					{
						PopulateFolderMRUList();
					}

					return GetFolderFromImagePrefsCtrl();
				}
				catch
				{
					// Falls back to the user's My Pictures folder on any failure, including an
					// empty combo where indexing at -1 throws.
					return Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
				}
			}
		}


		/// <summary>
		/// Returns one full path per combo item, in display order, by matching each item's text
		/// against _mruFolders. An item with no matching entry leaves null in its slot.
		/// </summary>
		public string[] DefaultFolderMRUList
		{
			get
			{
				int size = _imagePreferencesControl.MRUListComboBox.Items.Count;
				string[] mruList = new string[size];

				for (int i = 0; i < size; i++)
				{
					foreach (TrimFolder tmpFolder in _mruFolders)
					{
						if (tmpFolder.TrimmedFolder == (string)_imagePreferencesControl.MRUListComboBox.Items[i])
						{
							mruList[i] = tmpFolder.FullFolder;
							break;
						}
					}
				}

				return mruList;
			}
		}


		/// <summary>
		/// Default name used when grabbing images from camera.
		/// The extension category list will add a trailing underscore.
		/// </summary>
		public string DefaultImageName
		{
			get
			{
				// An empty text box is replaced with "image", and the control is updated too, so
				// later reads agree.
				string name = _imagePreferencesControl.defaultNameTextBox.Text;
				if( name.Length== 0)
				{
					name = "image";
					_imagePreferencesControl.defaultNameTextBox.Text = name;
				}
				return name;
			}
			set
			{
				// Does nothing before Initialise has created the control, and does nothing for an
				// empty value.
				if( _imagePreferencesControl != null )
				{
					if( value.Length != 0 )
					{
						// Remove any ending digits.
						Regex regEx = new Regex("[0-9]+$");
						// Trailing digits are stripped so the stored prefix never carries an image
						// number. For example, "scan012" is stored as "scan". A value made only of
						// digits becomes an empty prefix, which the getter then turns into
						// "image".
						string imageName = regEx.Replace(value, "");
						_imagePreferencesControl.defaultNameTextBox.Text = imageName;
						theFramework.UserManager.SaveUserPreference(DefaultImageNameBase, imageName, SetupView);
					}
				}
			}
		}

		/// <summary>
		/// Gets the number of leading zeros.
		/// </summary>
		public int NumberOfLeadingZeros {
			get {
				// The numeric control holds a decimal, which is cast to int here.
				// GetNextFullDefaultImageName uses this count when padding.
				return (int)_imagePreferencesControl.defaultNameLeadZeros.Value;
			}
		}

		public ImagePreferences.DefaultColourDepthForSaving DefaultColourDepth
		{
			get
			{
				// Falls back to EightBit when the combo has one item or fewer, or when any index
				// other than 0 or 2 is selected.
				ImagePreferences.DefaultColourDepthForSaving colourDepth =
					DefaultColourDepthForSaving.EightBit;
				if( _imagePreferencesControl.saveColourDepthComboBox.Items.Count > 1 )
				{
					if (_imagePreferencesControl.saveColourDepthComboBox.SelectedIndex == 0)
					{
						colourDepth = DefaultColourDepthForSaving.Auto;
					} 
					else if (_imagePreferencesControl.saveColourDepthComboBox.SelectedIndex == 2)
					{
						colourDepth = DefaultColourDepthForSaving.SixteenBit;
					}
				}
				return colourDepth;
			}
		}

		public string DefaultSaveFormat
		{
			get
			{
				string saveExtension = null;
				// Any index other than 0, 1 or 2, including -1, returns null.
				switch ( _imagePreferencesControl.defaultSaveFormat.SelectedIndex)
				{
				    case 0:
					    saveExtension = ".tif";
					    break;
				    case 1:
					    saveExtension = ".jpg";
					    break;
				    case 2:
					    saveExtension = ".bmp";
					    break;
				}
				return saveExtension;
			}
			set
			{
				if (_imagePreferencesControl != null)
				{
					// An unrecognised extension leaves the selection as it was. Whatever index is
					// current is still saved.
					switch (value)
					{
					    case ".tif":
						    _imagePreferencesControl.defaultSaveFormat.SelectedIndex = 0;
						    break;
					    case ".jpg":
						    _imagePreferencesControl.defaultSaveFormat.SelectedIndex = 1;
						    break;
					    case ".bmp":
						    _imagePreferencesControl.defaultSaveFormat.SelectedIndex = 2;
						    break;
					}
					theFramework.UserManager.SaveUserPreference(SaveFormatIndex,
						_imagePreferencesControl.defaultSaveFormat.SelectedIndex, SetupView);
				}
			}
		}
		#endregion

		#region Form Controls

		public bool AutoSaveEnabled
		{
			get { return _imagePreferencesControl.autoSaveCheckBox.Checked; }
			set { _imagePreferencesControl.autoSaveCheckBox.Checked = value; }
		}

		public UnitStrings EZ4DCalibrationUnits
		{
			get
			{
				// The combo index is cast straight to UnitStrings, so the order of items added in
				// Initialise must match the enum's numeric values.
				return (UnitStrings) _imagePreferencesControl.ez4dCalibrationUnitsCombo.SelectedIndex;
			}
			set
			{
				_imagePreferencesControl.ez4dCalibrationUnitsCombo.SelectedIndex = (int) value;
			}
		}

		/// <summary>
		/// Notifies of a change in the default folder.
		/// </summary>
		public event EventHandler CurrentDefaultFolderLocationChanged;
 		/// <summary>
 		/// Called from the CurrentDefaultFolderLocation setter and from the OK handler, each time
 		/// only after FolderPathsAreSame reports a difference.
 		/// </summary>
 		private void OnCurrentDefaultFolderLocationChanged()
 		{
 			if( CurrentDefaultFolderLocationChanged != null )
 				CurrentDefaultFolderLocationChanged( this, EventArgs.Empty );
        }

        /// <summary>
        /// Compares the two paths case-insensitively in the invariant culture, after trimming
        /// whitespace and any trailing '\' or '/'. For example, " C:\Pics\ " equals "c:\pics". A
        /// null argument would throw on Trim.
        /// </summary>
        private bool FolderPathsAreSame(string path1, string path2)
        {
            path1 = path1.Trim();
            path2 = path2.Trim();

            char[] trimChars = { '\\', '/' };
            path1 = path1.TrimEnd(trimChars);
            path2 = path2.TrimEnd(trimChars);

            return string.Compare(path1, path2, true, CultureInfo.InvariantCulture) == 0;
        }

        private string GetFolderFromImagePrefsCtrl()
        {
            string folder = null;

            // Throws when nothing is selected, because SelectedIndex is then -1. Callers either
            // fill the combo first or catch the exception.
            string folderPath = (string)_imagePreferencesControl.MRUListComboBox.Items[_imagePreferencesControl.MRUListComboBox.SelectedIndex];

            foreach (TrimFolder tmpFolder in _mruFolders)
            {
                // Returns the first full path whose display text matches the selection, or null if
                // none matches.
                if (tmpFolder.TrimmedFolder == folderPath)
                {
                    folder = tmpFolder.FullFolder;
                    break;
                }
            }

            return folder;
        }

        public string PlayMovieExePath
        {
            get
            {
                return _imagePreferencesControl.PlayMovieExePath;
            }
        }

        /// <summary>
        /// Stores the chosen file in the control only when the dialog returns OK. It is persisted
        /// later by SaveCurrentValues under PlayMovieExePreferenceName.
        /// </summary>
        void HandleBrowseMovieExeButtonClick(object sender, EventArgs e)
        {
            using (OpenFileDialog fileDialog = new OpenFileDialog())
            {
                fileDialog.Filter = _resourceManager.GetString("BrowseExeFilter");
                fileDialog.Title = _resourceManager.GetString("BrowseMovieExeTitle");

                if (fileDialog.ShowDialog() == DialogResult.OK)
                {
                    _imagePreferencesControl.PlayMovieExePath = fileDialog.FileName;
                }
            }
        }

		public ImagePreferences.AfterCaptureImageOptions SelectedActionAfterCapture
		{
			get  
			{
				// OpenInWorkflowTopic is the result when neither the do-nothing button nor the
				// open-using button is checked.
				ImagePreferences.AfterCaptureImageOptions newSelection = AfterCaptureImageOptions.OpenInWorkflowTopic;
				
				if (_imagePreferencesControl.doNothinRadioBtn.Checked)
					newSelection = AfterCaptureImageOptions.DoNothing;
				else if (_imagePreferencesControl.openImageUsingRadioBtn.Checked)
					newSelection = AfterCaptureImageOptions.OpenUsingThirdPartyApp;
				
				return newSelection;
			}
		}
		#endregion

		#region Internal Methods Copied From ImageManager
		/// <summary>
		/// The folder is passed by ref, so the caller sees any replacement path chosen here. An
		/// existing folder passes through unchanged.
		/// </summary>
		private void ValidateFolderLocation(ref string folder)
		{
			// If the input folder does not exist on the disk.
			if ( !Directory.Exists(folder) )
			{
				// Ask the user what should be done.
				string Caption = Application.ProductName;string strMsg = _resourceManager.GetString("FolderDoesntExist");
				DialogResult decision;
				// When the drive is ready, the user is asked whether to create the folder. When it
				// is not ready, for example a drive with no media, the user is told and the
				// operation is cancelled with OperationCanceledException.
				if ( IsDriveReady(folder) )
				{
					strMsg += System.Environment.NewLine;
					strMsg += _resourceManager.GetString("CreateFolderQuestion");
					decision = RALVONOMessageBox.Show( theFramework.GUIManager.GetMainForm(), strMsg,
						Caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
				}
					// Drive is not ready. Sounds weird with an empty CD-ROM. Give out an error and skip!
				else
				{
					RALVONOMessageBox.Show( theFramework.GUIManager.GetMainForm(), strMsg,
						Caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
					throw (new OperationCanceledException("Folder selection canceled."));
				}

				bool folderSelected = false;
				// Answering No opens a folder browser. The chosen path gets a trailing backslash
				// and becomes the current default folder, which updates the recent list and may
				// raise the change event. Cancelling the browser throws
				// OperationCanceledException.
				if ( decision == DialogResult.No )
				{
					using (FolderBrowserDialog folderDialog = new FolderBrowserDialog())
					{
						folderDialog.ShowNewFolderButton = true;
						folderDialog.Description = _resourceManager.GetString("NewFolderDesc");

						DialogResult result = folderDialog.ShowDialog(theFramework.GUIManager.GetMainForm());
						if( result == DialogResult.OK )
						{
							folder = folderDialog.SelectedPath;
							if( !folder.EndsWith("\\") )
								folder += "\\";

							CurrentDefaultFolderLocation = folder;
							folderSelected = true;
						}
						else
						{
							throw (new OperationCanceledException("Folder selection canceled."));
						}
					}

				}

				// Create the directory if the user said so or picked another folder.
				if ( decision == DialogResult.Yes || folderSelected )
					Directory.CreateDirectory(folder);
			}
		}

		// Check whether this folder is ready for writing!
		private bool IsDriveReady(string folder)
		{
			// A null or empty path counts as not ready.
			if ( folder == null || folder.Length == 0 ) return false;
			DirectoryInfo inputFolderInfo = new DirectoryInfo(folder);
			// Get the drive DriveInfo.IsReady.
			DriveInfo drive = new DriveInfo(inputFolderInfo.Root.Name);
			return ( drive.IsReady );
		}

		private void ValidateImageNumber(ref int imageNumber, string folder, string saveFormat)
		{
			// Iterate through all the images to find the files matching the current 
			// default prefix.  Using the largest matching default index value, adjust
			// the value of the  suffix.  The resulting file name suffix value is the 
			// first not already used value.
			// Ex: Files: image001.tif, image003.tif, image004.tif, image007.tif
			// imageNumber should be set to 8.
			DirectoryInfo dirInfo = new DirectoryInfo(folder);

			// Only files that start with the current prefix and end with the save extension are
			// examined.
			FileInfo[] imageList = dirInfo.GetFiles(DefaultImageName + "*" + saveFormat);
			if( imageList.Length > 0)
			{
				foreach(FileInfo i in imageList)
				{
					// Get the file name without the extension and display
					string displayname = i.Name.Substring(DefaultImageName.Length);
					displayname = displayname.Substring( 0, displayname.Length - i.Extension.Length );

					// If the file number can be parsed out...
					double value;
					if( double.TryParse( displayname, NumberStyles.Integer,
						NumberFormatInfo.CurrentInfo, out value ) )
					{
						int displayValue = Convert.ToInt32(value);
						if( imageNumber <= displayValue )
							imageNumber = displayValue + 1;
					}
				}
			}
		}
		#endregion		// Internal Methods Copied From ImageManager

		#region MRU Methods
		/// <summary>
		/// Populate the ComboBox control displaying the Most Recently Used locations
		/// </summary>
		private void PopulateFolderMRUList()
		{
			// Handler suppression covers the clear and refill, which both change the selection.
			_doEvents = false;
			// Clear any existing items in the ComboBox
			_imagePreferencesControl.MRUListComboBox.Items.Clear();

			// Set preference key
			string prefKey = "ImageViewerMRUFolder";

			// Walk through stored preferences and identify MRU files
			for (int i = 0; i < MaxMRUItems; i++)
			{
				string folder = "";

				// Get current file name preference
				string tmpFileName = prefKey + i;
				// Reads keys ImageViewerMRUFolder0 to ImageViewerMRUFolder4 with an empty default,
				// so keys that are missing or empty are skipped.
				folder = (string)theFramework.UserManager.GetUserPreference(tmpFileName, folder, SetupView);

				if (folder.Length != 0)
				{
					// We have to make a copy because we need BOTH the names
					TrimFolder trimFolder = new TrimFolder(folder, TrimFolder.TrimFolderText(folder, _imagePreferencesControl.MRUListComboBox));
					_mruFolders.Add(trimFolder);
					// Add the new path name to the list
					_imagePreferencesControl.MRUListComboBox.Items.Add(trimFolder.TrimmedFolder);
				}
			}

			// Add in the default list
			if (_imagePreferencesControl.MRUListComboBox.Items.Count < MaxMRUItems)
			{
				string file = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
				string trimmedStr = TrimFolder.TrimFolderText(file, _imagePreferencesControl.MRUListComboBox);

				if (!_imagePreferencesControl.MRUListComboBox.Items.Contains(trimmedStr))
				{
					TrimFolder trimFolder = new TrimFolder(file,trimmedStr);
					_mruFolders.Add(trimFolder);
					_imagePreferencesControl.MRUListComboBox.Items.Add(trimmedStr);
				}
			}
			// Select the first item
			_imagePreferencesControl.MRUListComboBox.SelectedIndex = 0;

			_doEvents = true;
		}


		/// <summary>
		/// Moves a folder the user picks to the top, using the same insert-then-remove-at-n+1 shift
		/// as the folder setter. Setting SelectedIndex to 0 fires this handler again, and it then
		/// does nothing because the index is 0.
		/// </summary>
		private void MRUListComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Do not listen to our own events

			if (_doEvents)
			{
				_currentMRUItem = _imagePreferencesControl.MRUListComboBox.SelectedIndex;

				// Move the newly selected file to the top of the list if it is not already there
				if (_currentMRUItem != 0)
				{
					// Add it to the top
					_imagePreferencesControl.MRUListComboBox.Items.Insert(0, _imagePreferencesControl.MRUListComboBox.SelectedItem);

					// Remove previous location
					_imagePreferencesControl.MRUListComboBox.Items.RemoveAt(_currentMRUItem + 1);

					_currentMRUItem = 0;
					_imagePreferencesControl.MRUListComboBox.SelectedIndex = 0;
				}
			}
		}


		/// <summary>
		/// Saves each combo item's full path under ImageViewerMRUFolder{i}, in display order from
		/// the top. The last item is not written, because the loop stops at Count - 1.
		/// </summary>
		private void SaveMRUList()
		{
			for (int i = 0; i < _imagePreferencesControl.MRUListComboBox.Items.Count - 1; i++)
			{
				string folder = null;

				foreach (TrimFolder tmpFolder in _mruFolders)
				{
					if (tmpFolder.TrimmedFolder == (string)_imagePreferencesControl.MRUListComboBox.Items[i])
					{
						folder = tmpFolder.FullFolder;
						break;
					}
				}

				{
					// Create preference key
					string prefName = string.Format("ImageViewerMRUFolder{0}", i);
					theFramework.UserManager.SaveUserPreference(prefName, folder, SetupView);
				}
			}
		}


		private void MRUListComboBox_MouseHover(object sender, EventArgs e)
		{
			// Get complete file path for selected file
			string folder = "";
			// Shows the full path behind the shortened selected text as a tooltip. An empty
			// tooltip is shown if no entry matches.
			string userChoice = (string)_imagePreferencesControl.MRUListComboBox.Items[_imagePreferencesControl.MRUListComboBox.SelectedIndex];
			foreach (TrimFolder tmpFolder in _mruFolders)
			{
				if (tmpFolder.TrimmedFolder == userChoice)
				{
					folder = tmpFolder.FullFolder;
					break;
				}
			}
			// Display ToolTip
			_imagePreferencesControl.toolTip1.SetToolTip(_imagePreferencesControl.MRUListComboBox, folder);
		}


		/// <summary>
		/// The shortened text depends on the combo's width, so every item is shortened again from
		/// its full path. The matching _mruFolders entry is replaced at the same position, so later
		/// lookups match the new text.
		/// </summary>
		private void MRUListComboBox_SizeChanged(object sender, EventArgs e)
		{
			int numItems = _imagePreferencesControl.MRUListComboBox.Items.Count;
			for (int i = 0; i < numItems; i++)
			{
				foreach (TrimFolder tmpFolder in _mruFolders)
				{
					if (tmpFolder.TrimmedFolder == (string)_imagePreferencesControl.MRUListComboBox.Items[i])
					{
						int replaceLoc = _mruFolders.IndexOf(tmpFolder);
						TrimFolder trimFolder = new TrimFolder(tmpFolder.FullFolder,
							TrimFolder.TrimFolderText(tmpFolder.FullFolder,
							_imagePreferencesControl.MRUListComboBox));

						_mruFolders.RemoveAt(replaceLoc);
						_mruFolders.Insert(replaceLoc, trimFolder);

						_imagePreferencesControl.MRUListComboBox.Items[i] = trimFolder.TrimmedFolder;
						break;
					}
				}
			}
		}
		#endregion		// MRU Methods

		#region New Methods Not Uised For Naming in ImageManager
		public string GetNextFullDefaultImageName()
		{
			// Passing null selects DefaultSaveFormat as the extension.
			return GetNextFullDefaultImageName(null); // Get default extension
		}
				
		/// <summary>
		/// Builds folder + prefix + padded number + extension. The folder is checked or created
		/// first, and then the number is raised past any matching file already in the folder. A
		/// cancelled folder prompt throws OperationCanceledException out of this method.
		/// </summary>
		public string GetNextFullDefaultImageName(string fileFormat) // From ImageManager but doesn't actually grab image
		{	
			// Validate current save folder location.
			string folder = CurrentDefaultFolderLocation;

			// Add \ to end of folder if needed
			if (!folder.EndsWith("\\"))
				folder += "\\";

			ValidateFolderLocation(ref folder);

			if (fileFormat == null || fileFormat == string.Empty)
				fileFormat = this.DefaultSaveFormat; // utilize default extension because no extension supplied to this function call

			// Default image number is 1.
			int imageNumber = 1;

			// Validate the next default image number using other image names
			// in the folder if necessary to get a unique name.
			ValidateImageNumber(ref imageNumber, folder, fileFormat);
			
			// Apply leading zeros to the imageNumber, if necessary.
			string zeros = "";
			// Padding adds NumberOfLeadingZeros - digits + 1 zeros. With 2 leading zeros, 7 gives
			// "007" and 12 gives "012". With 2 leading zeros, 123 gets no padding.
			if (NumberOfLeadingZeros != 0)
			{
				int iDigits = imageNumber.ToString().Length;
				for (int c = 0; c <= NumberOfLeadingZeros - iDigits; c++)
					zeros = zeros + "0";
			}
			zeros = zeros + imageNumber.ToString();
			string file = folder + DefaultImageName + zeros + fileFormat;
			return (file);
		}
		#endregion New Methods Not Uised For Naming in ImageManager

		#region Event Handling
		/// <summary>
		/// Subscribes events.
		/// </summary>
		private void SubscribeToEvents()
		{
			if (_imagePreferencesControl != null)
			{
				_imagePreferencesControl.MRUListComboBox.SelectedIndexChanged += new EventHandler(MRUListComboBox_SelectedIndexChanged);
				_imagePreferencesControl.MRUListComboBox.MouseHover += new EventHandler(MRUListComboBox_MouseHover);
				_imagePreferencesControl.MRUListComboBox.SizeChanged += new EventHandler(MRUListComboBox_SizeChanged);
				// LoadSavedInfo always unsubscribes before calling this, so repeated loads do not
				// attach duplicate handlers.
				_imagePreferencesControl.folderBrowseButton.Click += new EventHandler(folderBrowseButton_Click);
			}
		}

		/// <summary>
		/// Unsubscribes events.
		/// </summary>
		private void UnsubscribeToEvents()
		{
			if (_imagePreferencesControl != null)
			{
				// Removing with a new delegate works because delegates compare equal by target and
				// method.
				_imagePreferencesControl.MRUListComboBox.SelectedIndexChanged -= new EventHandler(MRUListComboBox_SelectedIndexChanged);
				_imagePreferencesControl.MRUListComboBox.MouseHover -= new EventHandler(MRUListComboBox_MouseHover);
				_imagePreferencesControl.MRUListComboBox.SizeChanged -= new EventHandler(MRUListComboBox_SizeChanged);
				_imagePreferencesControl.folderBrowseButton.Click -= new EventHandler(folderBrowseButton_Click);
			}
		}

		/// <summary>
		/// Writes every control value to user preferences under SetupView. The recent-folder list
		/// is saved separately by SaveMRUList.
		/// </summary>
		private void SaveCurrentValues()
		{
			if (_imagePreferencesControl != null)
			{
				IUserManager userManager = theFramework.UserManager;
				userManager.SaveUserPreference(DefaultImageNameBase, _imagePreferencesControl.defaultNameTextBox.Text, SetupView);
				userManager.SaveUserPreference(DoNothing, _imagePreferencesControl.doNothinRadioBtn.Checked, SetupView);
				userManager.SaveUserPreference(LeadingZeros, (int)_imagePreferencesControl.defaultNameLeadZeros.Value, SetupView);
				userManager.SaveUserPreference(OpenInBrowse, _imagePreferencesControl.openImageInBrowseRadioBtn.Checked, SetupView);
				userManager.SaveUserPreference(OpenInTopic, _imagePreferencesControl.workflowItems.SelectedItem as string, SetupView);
				userManager.SaveUserPreference(OpenUsing, _imagePreferencesControl.openImageUsingRadioBtn.Checked, SetupView);
				userManager.SaveUserPreference(SaveColourDepthIndex, _imagePreferencesControl.saveColourDepthComboBox.SelectedIndex, SetupView);
				userManager.SaveUserPreference(SaveFormatIndex, _imagePreferencesControl.defaultSaveFormat.SelectedIndex, SetupView);
				userManager.SaveUserPreference(ThirdPartyExe, _thirdPartyExe.FullFolder, SetupView);
				userManager.SaveUserPreference(AutoSave, _imagePreferencesControl.autoSaveCheckBox.Checked, SetupView);
				userManager.SaveUserPreference(EZ4DCalibrationUnitsName, (int)this.EZ4DCalibrationUnits, SetupView);
				userManager.SaveUserPreference(PlayMovieExePreferenceName, this.PlayMovieExePath, SetupView);
			}
		}

		/// <summary>
		/// Loads each preference into the control, using a default for each key that is missing.
		/// Handler suppression is on while the values are applied.
		/// </summary>
		private void RestoreUserOptions()
		{
			IUserManager userManager = theFramework.UserManager;

			_doEvents = false;

			// Get the image name
			string userString = "image";
			userString = (string)userManager.GetUserPreference(DefaultImageNameBase, userString, SetupView);
			if (String.IsNullOrEmpty(userString) == true)
			{
				userString = "image";
			}

			_imagePreferencesControl.defaultNameTextBox.Text = userString;

			// Get the number of leading zeros
			int userInt = 0;
			// Leading zeros default to 2 when ownerApp's name equals EZ4DAppName, and to 0
			// otherwise.
			if (ownerApp.ApplicationName == AlrinorConstants.EZ4DAppName)
			{
				userInt = 2;
			}

			userInt = (int)userManager.GetUserPreference(LeadingZeros, userInt, SetupView);
			_imagePreferencesControl.defaultNameLeadZeros.Value = userInt;

			// Get the save format index
			userInt = (ownerApp.ApplicationName == AlrinorConstants.EZ4DAppName) ? 1 : 0;
			userInt = (int)userManager.GetUserPreference(SaveFormatIndex, userInt, SetupView);
			if (userInt < 0)
			{
				userInt = 0;
			}

			_imagePreferencesControl.defaultSaveFormat.SelectedIndex = userInt;

			// The colour-depth items must exist before the stored index is applied, so they are
			// filled first.
			_imagePreferencesControl.FillBitDepthOptions();
			userInt = 0;
			userInt = (int)userManager.GetUserPreference(SaveColourDepthIndex, userInt, SetupView);
			if (userInt < 0)
			{
				userInt = 0;
			}
			_imagePreferencesControl.saveColourDepthComboBox.SelectedIndex = userInt;

			//get the autosave option
			bool userBool = true;
			userBool = (bool)userManager.GetUserPreference(AutoSave, userBool, SetupView);
			_imagePreferencesControl.autoSaveCheckBox.Checked = userBool;

			userBool = false;
			userBool = (bool)userManager.GetUserPreference(DoNothing, userBool, SetupView);
			_imagePreferencesControl.doNothinRadioBtn.Checked = userBool;

			userBool = true;
			userBool = (bool)userManager.GetUserPreference(OpenInBrowse, userBool, SetupView);
			_imagePreferencesControl.openImageInBrowseRadioBtn.Checked = userBool;

			userBool = false;
			userBool = (bool)userManager.GetUserPreference(OpenUsing, userBool, SetupView);
			_imagePreferencesControl.openImageUsingRadioBtn.Checked = userBool;

			userString = "";
			userString = (string)userManager.GetUserPreference(ThirdPartyExe, userString, SetupView);
			// The stored path is shortened to fit openExeTxtBox, and the box shows the short form.
			_thirdPartyExe = new TrimFolder(userString, TrimFolder.TrimFolderText(userString,
				_imagePreferencesControl.openExeTxtBox));
			_imagePreferencesControl.openExeTxtBox.Text = _thirdPartyExe.TrimmedFolder;

			// Millimeters is set first so that its value acts as the default when no units
			// preference is stored.
			this.EZ4DCalibrationUnits = UnitStrings.Millimeters;
			this.EZ4DCalibrationUnits = (UnitStrings)userManager.GetUserPreference(EZ4DCalibrationUnitsName, (int) this.EZ4DCalibrationUnits, SetupView);

			// The current control value is the default, so a missing key leaves the path
			// unchanged.
			_imagePreferencesControl.PlayMovieExePath = userManager.GetUserPreference(PlayMovieExePreferenceName, this.PlayMovieExePath, SetupView) as string;

			_doEvents = true;
		}

		/// <summary>
		/// Runs from Initialise, before each showing of the preferences, and once the application
		/// has started. Handlers are detached while the combos are refilled, and the order is
		/// recent folders, then options, then the after-capture topic.
		/// </summary>
		public void LoadSavedInfo()
		{
			_doEvents = false;

			UnsubscribeToEvents();            
			
			PopulateFolderMRUList();
			RestoreUserOptions();
			RestoreOpenInTopic();
			
			SubscribeToEvents();
			
			_doEvents = true;
		}

		private void RestoreOpenInTopic()
		{
			ArrayList list = theFramework.GUIManager.AvailableWorkflowItems;

			// Setup and Acquire are removed, so they can never be chosen as the after-capture
			// topic.
			list.Remove(theFramework.GUIManager.WorkflowTopicToText(WorkflowTopic.Setup));
			list.Remove(theFramework.GUIManager.WorkflowTopicToText(WorkflowTopic.Acquire));

			PopulateWorkflowTopicDropDown(list);

			string defaultTopic = theFramework.GUIManager.WorkflowTopicToText(WorkflowTopic.Browse);
			string savedTopic = theFramework.UserManager.GetUserPreference(OpenInTopic, defaultTopic, SetupView) as string;
			
			//There are no match items available anymore so set the option to the default
			if (savedTopic != null && list.Contains(savedTopic) == false)
				savedTopic = defaultTopic;

			if (savedTopic != null)
			{
				int index = _imagePreferencesControl.workflowItems.Items.IndexOf(savedTopic);
				WorkflowTopic topic = theFramework.GUIManager.WorkflowTextToTopic(savedTopic);

				_imagePreferencesControl.workflowItems.SelectedIndex = index;

				// set the value in the image viewer now.  value will be saved in the
				// prefs control when it is closed.
				if (theFramework.GUIManager.ImageViewer != null)
					theFramework.GUIManager.ImageViewer.AfterCapture = topic;
			}
		}

		private void PopulateWorkflowTopicDropDown(System.Collections.ArrayList list)
		{
			_imagePreferencesControl.workflowItems.Items.Clear();

			foreach (object item in list)
			{
				// Each item is inserted at index 0, so the drop-down lists the items in reverse
				// order.
				_imagePreferencesControl.workflowItems.Items.Insert(0, item);
			}
		}
		#endregion

		#region BaseModel overrides
        public override void Initialise()
        {
            IxleNor.Enter(_traceSwitcher.TraceVerbose,
                "ImagePreferences.Initialise()");

            base.Initialise();

            _imagePreferencesControl = new ImagePreferencesControl();

            // Setup order matters. The control and its units combo must exist before LoadSavedInfo
            // runs below, and the tab must be added before the preferences view can show it.
            _imagePreferencesControl.findExeBtn.Click 
				+= new EventHandler(this.findExeBtn_Click);

            // This item order must match the numeric values of UnitStrings, because
            // EZ4DCalibrationUnits casts the index directly.
            _imagePreferencesControl.ez4dCalibrationUnitsCombo.Items.AddRange(new object[]
                {
                    _resourceManager.GetString("NanometersString"),
                    _resourceManager.GetString("MicronsString"),
                    _resourceManager.GetString("MillimetersString"),
                    _resourceManager.GetString("CentimetersString"),
                    _resourceManager.GetString("MetersString"),
                    _resourceManager.GetString("InchesString"),
                    _resourceManager.GetString("MilsString")
                });
            _imagePreferencesControl.ez4dCalibrationUnitsCombo.SelectedIndex = (int) UnitStrings.Millimeters;

            _imagePreferencesControl.BrowseMovieExeButtonClick += new EventHandler(HandleBrowseMovieExeButtonClick);
					
            _prefView = theFramework.PluginManager.CreatePlugin(
                "PreferencesView", ownerApp) as PreferencesView;

            if (_prefView != null)
            {            
                _prefView.PreferencesAboutToBeShown +=
                    new EventHandler(this.prefView_PreferencesAboutToBeShown);
                                                
				// The calibration panel is shown only when ownerApp's name equals EZ4DAppName, and
				// the movie application panel only otherwise.
				if (AlrinorConstants.EZ4DAppName != this.ownerApp.ApplicationName)
				{
					_imagePreferencesControl.ez4dCalibrationPanel.Hide();
				}
				else
				{
					_imagePreferencesControl.movieApplicationPanel.Hide();
				}
				
				_prefView.AddTabPage(_imagePreferencesControl.imageTabPage,
					new EventHandler(this.prefView_OKButtonClick));
            }

            // Loads the stored values now, so the control is filled before the baseline folder is
            // read on the next line.
            this.prefView_PreferencesAboutToBeShown(this, EventArgs.Empty);

			// The folder taken from the filled control becomes the baseline for later change
			// checks.
			_originalDefaultFolder = GetFolderFromImagePrefsCtrl();

			theFramework.GUIManager.ApplicationStarted += new EventHandler(GUIManager_ApplicationStarted);

            IxleNor.Leave(_traceSwitcher.TraceVerbose,
                "ImagePreferences.Initialise()");
        }
        
        public override void Destroy()
        {
            IxleNor.Enter(_traceSwitcher.TraceVerbose,
                "ImagePreferences.Destroy()");
                                        
            base.Destroy();

            // The tab and the plugin are removed only if the plugin was created in Initialise.
            if (_prefView != null && _imagePreferencesControl.imageTabPage != null)
            {
                _prefView.RemoveTabPage(_imagePreferencesControl.imageTabPage, new EventHandler(this.prefView_OKButtonClick));
                theFramework.PluginManager.DestroyPlugin(_prefView);
            }
            
            IxleNor.Leave(_traceSwitcher.TraceVerbose,
                "ImagePreferences.Destroy()");
        }

        protected void InitDataMember()
        {
            IxleNor.Enter(_traceSwitcher.TraceVerbose,
                "ImagePreferences.InitDataMember()");
            
            // Loads the dialog titles, filters and unit names used elsewhere in this class from
            // the ImagePreferencesStrings resources in this assembly.
            _resourceManager = new ResourceManager(
                "VelmeTro.Framework.Resources.ImagePreferencesStrings",
                Assembly.GetExecutingAssembly());

            IxleNor.Leave(_traceSwitcher.TraceVerbose,
                "ImagePreferences.InitDataMember()");
        }
		#endregion // BaseModel overrides

		#region Form Event Handlers
		private void findExeBtn_Click(object sender, EventArgs e)
		{
			using (OpenFileDialog fileDialog = new OpenFileDialog())
			{
				fileDialog.Filter = @"Applications *.exe | *.exe";
				fileDialog.Title = _resourceManager.GetString("openFileDialogTitle");
						
				DialogResult result = fileDialog.ShowDialog();
	
				if (result == DialogResult.OK)
				{
					// The full executable path is kept, and the text box shows a version shortened
					// to fit its width.
					_thirdPartyExe = new TrimFolder(fileDialog.FileName, TrimFolder.TrimFolderText(fileDialog.FileName, _imagePreferencesControl.openExeTxtBox));
					_imagePreferencesControl.openExeTxtBox.Text = _thirdPartyExe.TrimmedFolder;
				}
			}
		}

        /// <summary>
        /// Applies the selected after-capture topic to the image viewer, saves the recent list and
        /// the other values, and raises the folder-changed event if the selected folder differs
        /// from the baseline.
        /// </summary>
        void prefView_OKButtonClick(object sender, EventArgs e)
        {
            string selectedTopicText = _imagePreferencesControl.workflowItems.SelectedItem as string;
            WorkflowTopic selectedTopic = theFramework.GUIManager.WorkflowTextToTopic(selectedTopicText);
            theFramework.GUIManager.ImageViewer.AfterCapture = selectedTopic;

            SaveMRUList();
            SaveCurrentValues();

			string currentFolder = GetFolderFromImagePrefsCtrl();
            if (FolderPathsAreSame(_originalDefaultFolder, currentFolder) == false)
            {
                _originalDefaultFolder = currentFolder;
                OnCurrentDefaultFolderLocationChanged();
            }
        }

        void prefView_PreferencesAboutToBeShown(object sender, EventArgs e)
        {
            this.LoadSavedInfo();
        }

        private void folderBrowseButton_Click(object sender, EventArgs e)
        {
            // The button stays disabled while the dialog is open and is enabled again afterwards.
            _imagePreferencesControl.folderBrowseButton.Enabled = false;

            using (FolderBrowserDialog folderDialog = new FolderBrowserDialog())
            {
                folderDialog.Description = "Select Default Folder Location for Images...";
                folderDialog.ShowNewFolderButton = true;

                DialogResult result = folderDialog.ShowDialog();
                if (result == DialogResult.OK)
                {
                    string folder = folderDialog.SelectedPath;
                    if (VelmeTro.Framework.Utilities.Disk.CanUseDirectory(folder))
                    {
                        TrimFolder newFolder = new TrimFolder(folder, TrimFolder.TrimFolderText(folder, _imagePreferencesControl.MRUListComboBox));
                        _mruFolders.Add(newFolder);
                        _imagePreferencesControl.MRUListComboBox.Items.Insert(0, newFolder.TrimmedFolder);
                        // The combo is allowed one item more than MaxMRUItems. With 7 items after
                        // the insert, index 5 is removed, which leaves 6.
                        if (_imagePreferencesControl.MRUListComboBox.Items.Count > MaxMRUItems + 1)
                        {
                            _imagePreferencesControl.MRUListComboBox.Items.RemoveAt(MaxMRUItems);
                        }
                        _imagePreferencesControl.MRUListComboBox.SelectedIndex = 0;
                    }
                    else
                    {
                        // A directory that cannot be used is removed from the list wherever its
                        // displayed text equals the full path exactly. The loop steps i back after
                        // each removal so that no item is skipped.
                        for (int i = 0; i < _imagePreferencesControl.MRUListComboBox.Items.Count; i++)
                        {
                            if (_imagePreferencesControl.MRUListComboBox.Items[i].ToString().CompareTo(folder) == 0)
                            {
                                _imagePreferencesControl.MRUListComboBox.Items.RemoveAt(i);
                                i--;
                            }
                        }
                        // Restores the last known selection, whether the folder was rejected or
                        // the dialog was cancelled.
                        _imagePreferencesControl.MRUListComboBox.SelectedIndex = _currentMRUItem;
                    }
                }
                else
                {
                    _imagePreferencesControl.MRUListComboBox.SelectedIndex = _currentMRUItem;
                }
            }

            _imagePreferencesControl.folderBrowseButton.Enabled = true;
        }

		/// <summary>
		/// Reloads the preferences after startup, when the framework's other parts are up.
		/// </summary>
		void GUIManager_ApplicationStarted(object sender, EventArgs e)
		{
			// Reload the saved preferences once the application has started
			this.LoadSavedInfo();
		}
		#endregion
	}
}
