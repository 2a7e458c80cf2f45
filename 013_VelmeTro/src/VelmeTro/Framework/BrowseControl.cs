/*
 * Builds a two-panel browser: a folder tree with home and back buttons, and an info area that
 * shows details of the image named by CurrentImageFile. Setting CurrentImageFile only marks the
 * display stale. UpdateDisplayedFileInfo then reads the file's stored time, date, description and
 * notes, its calibration, and its size and bit depth, but only while the info panel is extended.
 * It runs again when that panel changes state or a calibration is saved for the same file. Edits
 * to description and notes are written back through OnTextChanged, which is muted while the code
 * fills those boxes itself. A folder double-click, the home button and the back button all raise
 * FolderDoubleClicked; double-clicks push the previous folder onto a stack that feeds the back
 * button, and the last folder is stored as a user preference.
 */
#region Using Directives

using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Resources;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Runtime.CompilerServices;
using Leadtools;
using Leadtools.Codecs;
using Leadtools.ImageProcessing;
using VelmeTro.SubControls;
using System.Collections;
using VelmeTro.GUI;
using System.Globalization;
#endregion

namespace VelmeTro.Framework
{
    /// <summary>
    /// This class displays the Browser input panel.
    /// </summary>
    public class BrowseControl : UserControl, IBrowseCtrl
    {
        #region Private Members
        /// <summary>
        /// Contains previous focus folders used in 'Go Back' operation.
        /// </summary>
        private readonly Stack _previousFolders = new Stack();
        /// <summary>
        /// Preferences object passed to the constructor. The home buttons read and write its
        /// CurrentDefaultFolderLocation, and Initialise seeds lastFolder from it.
        /// </summary>
        internal ImagePreferences imagePrefs;
        /// <summary>
        /// Height both panels get on every state change; it replaces the designer values of 238 and
        /// 556.
        /// </summary>
        private const int PanelExtendedHeight = 600;
        /// <summary>
        /// Path of the image whose details are shown. When null, UpdateDisplayedFileInfo clears the
        /// info boxes and SaveChangedInfo writes nothing.
        /// </summary>
        private string currentImageFile;

        private RALVONOLabel label2;
        private RALVONOLabel label4;
        private RALVONOLabel ralvonoLabel2;

        private RALVONOControlPanelContainer ralvonoControlPanelContainer1;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Supplies the localised tool tip texts and the bpp, Greyscale, Colour and Times words. It
        /// is set once in the constructor and never replaced.
        /// </summary>
        private readonly ResourceManager _resourceManager;

        internal RALVONOTextBox _magnification;
        private RALVONOLabel magLabel;

        private RALVONOTextBox imageDescritionTextBox;

        internal RALVONOControlPanel fileInfoPanel;
        internal RALVONOTextBox imageNameTextBox;
        internal RALVONOTextBox acquiredTimeTextBox;
        internal RALVONOTextBox bitDepthTextBox;
        internal RALVONOTextBox imageSizeTextBox;
        internal RALVONOTextBox calibrationTextBox;
        private RALVONOControlPanel directoryPanel;
        /// <summary>
        /// Set while UpdateDisplayedFileInfo loads description and notes into their boxes, so
        /// OnTextChanged does not save those loaded values back as if the user had typed them.
        /// </summary>
        private bool _ignoreTextChanged;
        /// <summary>
        /// Set when the file changes or its calibration is saved, and cleared after a full read.
        /// Repeated UpdateDisplayedFileInfo calls therefore do not reread an unchanged file.
        /// </summary>
        private bool _needsRefresh;
        private ToolTip toolTip1;
        private FolderViewControl folderViewControl;
        private RALVONOTextBox imageNotesTextBox;
        private RALVONOToolBar ralvonoToolBar1;
        private ToolBarBtn setHomeButton;
        private ToolBarBtn goToHomeButton;
        private ToolBarBtn goBackButton;
        /// <summary>
        /// Given through the Framework setter. Initialise does nothing while this is null, and the
        /// folder handlers use its UserManager to store LastFolder.
        /// </summary>
        private IFrameworkServices theFramework;
        /// <summary>
        /// Folder most recently opened. Each double-click pushes it onto _previousFolders before
        /// replacing it, and the back button restores it from there.
        /// </summary>
        private string lastFolder;
        private RALVONOLabel ralvonoLabelFileSize;
        internal RALVONOTextBox ralvonoTextBoxImSizeCal;
        internal RALVONOTextBox ralvonoTextBoxFileSize;
        private RALVONOLabel ralvonoLabelImSizeCal;
        private RALVONOLabel ralvonoLabel9;
        private RALVONOLabel ralvonoLabel8;
        private RALVONOLabel ralvonoLabel6;
        private RALVONOLabel ralvonoLabel5;
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor.
        /// </summary>
        public BrowseControl(ImagePreferences preferences)
          
        {
            // Must run first, because every control used below is created inside
            // InitializeComponent.
            InitializeComponent();

            imagePrefs = preferences;
            // Base name of the embedded string table used for tool tips and the depth and size
            // wording.
            _resourceManager = new ResourceManager("VelmeTro.Framework.Resources.BrowseViewStrings", Assembly.GetExecutingAssembly());
            // Both panels start collapsed, overriding the designer's Extended state. Because
            // CanUpdateFileInfo needs the info panel extended, no file is read until the user
            // opens that panel.
            directoryPanel.PanelState = ControlPanelState.Collapsed;
            fileInfoPanel.PanelState = ControlPanelState.Collapsed;

            // Only the read-only detail boxes are cleared here. The TextChanged hooks are attached
            // afterwards.
            ResetDisplay();

            // Only the two editable boxes, description and notes, lead to SaveChangedInfo.
            imageDescritionTextBox.TextChanged += OnTextChanged;
            imageNotesTextBox.TextChanged += OnTextChanged;
            // The state-change handlers are attached after the panels were collapsed above.
            fileInfoPanel.ExtendedChanged += fileInfoPanel_ExtendedChanged;
            directoryPanel.ExtendedChanged += directoryPanel_ExtendedChanged;

            // Each hover handler shows a resource string as the tool tip for its own box.
            imageNameTextBox.MouseHover += imageNameTextBox_MouseHover;
            acquiredTimeTextBox.MouseHover += acquiredTimeTextBox_MouseHover;
            bitDepthTextBox.MouseHover += bitDepthTextBox_MouseHover;
            imageSizeTextBox.MouseHover += imageSizeTextBox_MouseHover;
            calibrationTextBox.MouseHover += calibrationTextBox_MouseHover;

            imageDescritionTextBox.MouseHover += imageDescritionTextBox_MouseHover;
            imageNotesTextBox.MouseHover += imageNotesTextBox_MouseHover;
            ralvonoTextBoxImSizeCal.MouseHover += ralvonoTextBoxImSizeCal_MouseHover;
            ralvonoTextBoxFileSize.MouseHover += ralvonoTextBoxFileSize_MouseHover;

            // Tree events are passed on as this control's FolderDoubleClicked and
            // SelectedFolderChanged.
            folderViewControl.DoubleClick += folderViewControl_DoubleClick;
            folderViewControl.SelectedfolderChanged += folderViewControl_SelectedfolderChanged;

            setHomeButton.Click += setHomeButton_Click;
            goToHomeButton.Click += goToHomeButton_Click;
            // The back button runs goToLastButton_Click, which pops the folder history.
            goBackButton.Click += goToLastButton_Click;

            // This is a static event. The matching removal in Dispose stops the event from keeping
            // this control alive after disposal.
            CalibrationIO.CalibrationSaved += CalibrationIO_CalibrationSaved;
        }

        /// <summary>
        /// Sets all displayed info to empty.
        /// </summary>
        private void ResetDisplay( )
        {
            this.imageNameTextBox.Text = String.Empty ;
            this.acquiredTimeTextBox.Text = String.Empty ;
            this.bitDepthTextBox.Text = String.Empty ;
            this.imageSizeTextBox.Text = String.Empty ;
            this.calibrationTextBox.Text = String.Empty ;

            this.ralvonoTextBoxFileSize.Text = String.Empty;
            this.ralvonoTextBoxImSizeCal.Text = String.Empty;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose( bool disposing )
        {
            // Managed cleanup happens only on an explicit Dispose, not during finalisation.
            if( disposing )
            {
                if( components != null )
                {
                    components.Dispose ();
                }
                // Detaches the static calibration handler attached in the constructor.
                CalibrationIO.CalibrationSaved -= CalibrationIO_CalibrationSaved;
            }

            base.Dispose( disposing );
        }
        #endregion

        /// <summary>
        /// Gets or sets the current directory folder.
        /// </summary>
        public string CurrentDirectoryFolder
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the current image file.
        /// </summary>
        public string CurrentImageFile 
        {
            get
            {
                return currentImageFile;
            }
            set
            {
                // Compared with ordinary, case-sensitive string equality, so a path that differs
                // only in case counts as a new file.
                if( value == currentImageFile )
                {
                    return;
                }

                currentImageFile = value;
                // Only marks the display stale. The caller must call UpdateDisplayedFileInfo for
                // the new file to appear.
                _needsRefresh = true;
            }
        }

        /// <summary>
        /// Gets the currently selected directory folder.
        /// </summary>
        public string SelectedFolder
        {
            get
            {
                // Read live from the tree each time; nothing is cached here.
                return folderViewControl.SelectedFolder;
            } 
        }

        /// <summary>
        /// Reference to the file info panel.
        /// </summary>
        public RALVONOControlPanel FileInfoPanel
        {
            get
            {
                return fileInfoPanel;
            }
        }

        /// <summary>
        /// Reference to the directory panel.
        /// </summary>
        public RALVONOControlPanel DirectoryPanel
        {
            get
            {
                return directoryPanel;
            }
        }

        /// <summary>
        /// Makes sure that the specified folder is visible in the tree.
        /// </summary>
        /// <param name="folder"></param>
        public void ExpandTofolder(string folder)
        {
            // Passes the path straight to the tree, which opens nodes down to it.
            folderViewControl.ExpandTofolder( folder );
        }

        /// <summary>
        /// Indicate whether or not the displayed directories should include sub-directories.
        /// </summary>
        public bool IncludeSubDirectories
        {
            get
            {
                // Stored in the tree control, not in this class.
                return folderViewControl.IncludeSubDirs;
            }
            set
            {
                folderViewControl.IncludeSubDirs = value;
            }
        }

        /// <summary>
        /// Occurs when a directory folder is selected.
        /// </summary>
        public event DirectoryBrowserEventHandler SelectedFolderChanged;
        /// <summary>
        /// Occurs when a directory folder is double clicked.
        /// </summary>
        public event DirectoryBrowserEventHandler FolderDoubleClicked;

        /// <summary>
        /// Updates the file properties display.
        /// </summary>
        public void UpdateDisplayedFileInfo( )
        {
            // The full read runs only when CanUpdateFileInfo holds. Otherwise a null file clears
            // every box, and a set file that is hidden, missing or already current leaves the
            // display as it was.
            if (CanUpdateFileInfo())
            {
                // Update info from properties on the file.
                string time, date, imageDesc, imageNotes;
                // Fills time, date, description and notes from the file's stored image info.
                ImageInfoFile.ReadImageInfo(this.currentImageFile, out time, out date, out imageDesc, out imageNotes);

                bool saveNeeded = false;
                var file = new FileInfo(currentImageFile);

                // Get file size in kB
                decimal fileSizeInBytes = file.Length;
                // The division is done in decimal, then Decimal.Round rounds halves to even. For
                // example, 1536 bytes is 1.5 kB and shows as 2, while 2560 bytes is 2.5 kB and
                // also shows as 2.
                decimal fileSizeInKiloBytes = fileSizeInBytes / 1024;
                long roundedFileSizeInKiloBytes = (long)Decimal.Round(fileSizeInKiloBytes);
                ralvonoTextBoxFileSize.Text = roundedFileSizeInKiloBytes.ToString(NumberFormatInfo.CurrentInfo);

                // A missing date or time is taken from the file's creation time and flagged for
                // saving. The value is then stored, so later reads return the same text.
                if (String.IsNullOrEmpty(date))
                {
                    date = file.CreationTime.ToShortDateString();
                    saveNeeded = true;
                }

                if (String.IsNullOrEmpty(time))
                {
                    time = file.CreationTime.ToShortTimeString();
                    saveNeeded = true;
                }

                // The leading two spaces match the padding used in the other detail boxes.
                acquiredTimeTextBox.Text = String.Format("  {0} {1}", date, time);
                // Raised around the two assignments below, because each one fires OnTextChanged.
                _ignoreTextChanged = true;
                imageDescritionTextBox.Text = imageDesc;
                imageNotesTextBox.Text = imageNotes;
                _ignoreTextChanged = false;
                imageNameTextBox.Text = "  " + file.Name;

                // Written only when a date or time was filled in above, so displaying an already
                // complete file does not rewrite it.
                if (saveNeeded)
                {
                    // Save whatever was still missing.
                    ImageInfoFile.SaveImageInfo(this.currentImageFile, time, date, imageDesc, imageNotes);
                }

                // Get calibration
                Calibration calibration = default(Calibration);
                string magnificationString = null;
                // Fills the calibration and the raw magnification text stored for this file.
                CalibrationIO.TryLoadCalibration(currentImageFile, out calibration, out magnificationString);
                calibrationTextBox.Text = calibration.ToString();

                // Calculate and assign magnification
                Double magnification;
                // The magnification is parsed with invariant culture and redisplayed in the
                // current culture. For example, "2.5" shows as "2,5" under a comma-decimal
                // culture. Text that does not parse, including null or empty, is shown unchanged.
                Boolean magnificationAssigned = Double.TryParse(magnificationString, NumberStyles.Number, CultureInfo.InvariantCulture, out magnification);
                _magnification.Text = magnificationAssigned ? magnification.ToString() : magnificationString;

                // Get image information
                imageSizeTextBox.Text = String.Empty;
                ralvonoTextBoxImSizeCal.Text = string.Empty;
                var bitDepth = new StringBuilder();
                string calibratedSizeText = string.Empty;
                string sizeText = string.Empty;
                // Movie files take their details from a preview frame. Other files take them from
                // codec image information.
                if (MovieIO.IsMovieFile(currentImageFile))
                {
                    // The using block disposes the preview frame once its depth and size have been
                    // read.
                    using (var image = MovieIO.GetPreviewImage(this.currentImageFile))
                    {
                        if (image != null)
                        {
                            var depth = ImageUtilities.GetBitsPerPixel(image.PixelFormat);
                            bitDepth.AppendFormat("  {0} {1} ", depth, _resourceManager.GetString("bpp"));
                            // A depth of 8 or 16 bits is always labelled greyscale. Other depths
                            // are greyscale only if IsGrayScale says so. For example, a 24-bit
                            // colour frame gives two spaces, 24, the bpp string, a space, then the
                            // Colour string.
                            if (depth == 8 || depth == 16 || ImageUtilities.IsGrayScale(image))
                            {
                                bitDepth.Append(_resourceManager.GetString("Greyscale"));
                            }
                            else
                            {
                                bitDepth.Append(_resourceManager.GetString("Colour"));
                            }

                            calibratedSizeText = GetCalibratedSizeText(calibration, image.Width, image.Height, _resourceManager.GetString("Times"));
                            sizeText = String.Format("  {0} x {1}", image.Width, image.Height);
                        }
                    }

                    _needsRefresh = false;
                }
                else
                {
                    // A new reader is created for each update.
                    var rasterCodecs = new ImageIO();
                    CodecsImageInfo info = rasterCodecs.SafeGetImageInformation(this.currentImageFile);
                    // When no information comes back, the depth and size boxes stay empty.
                    if (info != null)
                    {
                        var bitsPerPixel = info.BitsPerPixel;
                        bitDepth.AppendFormat("  {0} {1} ", bitsPerPixel, _resourceManager.GetString("bpp"));

                        var byteOrder = info.Order;
                        // Besides depths of 8 and 16 bits, a Gray byte order also marks the image
                        // as greyscale.
                        if (bitsPerPixel == 8 || bitsPerPixel == 16 || byteOrder == RasterByteOrder.Gray)
                        {
                            bitDepth.Append(_resourceManager.GetString("Greyscale"));
                        }
                        else
                        {
                            bitDepth.Append(_resourceManager.GetString("Colour"));            
                        }

                        calibratedSizeText = GetCalibratedSizeText(calibration, info.Width, info.Height, _resourceManager.GetString("Times"));
                        sizeText = String.Format("  {0} x {1}", info.Width, info.Height);                   
                    }
                }

                // All three boxes are written from the locals, so a failed read shows empty text
                // rather than the previous file's values.
                bitDepthTextBox.Text = bitDepth.ToString();
                ralvonoTextBoxImSizeCal.Text = calibratedSizeText;
                imageSizeTextBox.Text = sizeText;

                // Cleared so that later calls do nothing until the file changes or its calibration
                // is saved again.
                this._needsRefresh = false;
            }
            else if (this.currentImageFile == null)
            {
                // Clearing description and notes fires OnTextChanged without the ignore flag.
                // SaveChangedInfo still writes nothing, because the file is null.
                ralvonoTextBoxFileSize.Text = string.Empty;
                acquiredTimeTextBox.Text = String.Empty;
                imageDescritionTextBox.Text = String.Empty;
                imageNotesTextBox.Text = String.Empty;
                imageNameTextBox.Text = String.Empty;
                calibrationTextBox.Text = String.Empty;
                bitDepthTextBox.Text = String.Empty;
                ralvonoTextBoxImSizeCal.Text = String.Empty;
                imageSizeTextBox.Text = String.Empty;
            }
        }

        /// <summary>
        /// All four conditions must hold: a file is set, the info panel is extended, the display is
        /// stale, and the file exists on disk. The null test comes first and short-circuits the
        /// rest.
        /// </summary>
        private bool CanUpdateFileInfo()
        {
            return ((currentImageFile != null) &&
                    (fileInfoPanel.PanelState == ControlPanelState.Extended) &&
                    (_needsRefresh) &&
                     File.Exists(currentImageFile));
        }

        /// <summary>
        /// Multiplies the calibration value by the width and by the height. Each product gets its
        /// own fixed-point precision from Calibration.SignificantDigitsToDisplay. The two are
        /// joined by the times word and followed by the units. For example, a value of 0.5 with a
        /// 640 x 480 image gives 320 and 240, each printed with the number of decimals that method
        /// returns for it.
        /// </summary>
        public static String GetCalibratedSizeText(Calibration calibration, Int32 width, Int32 height, String times)
        {
            var texBuilder = new StringBuilder();
            // The precision depends on the size of the product, not on the raw calibration value.
            var significantDigitsToDisplay = Calibration.SignificantDigitsToDisplay(calibration.CalibrationValue * width);
            var formatSpec = "{0:f";
            formatSpec += significantDigitsToDisplay.ToString(NumberFormatInfo.CurrentInfo);
            formatSpec += "}";
            // Builds a format such as "{0:f2}" when the digit count is 2, and applies the current
            // culture's decimal separator.
            texBuilder.Append(string.Format(NumberFormatInfo.CurrentInfo, formatSpec, calibration.CalibrationValue * width));
            texBuilder.Append(" ");
            texBuilder.Append(times);
            texBuilder.Append(" ");
            // Recomputed for the height, so the two dimensions can show different numbers of
            // decimals.
            significantDigitsToDisplay = Calibration.SignificantDigitsToDisplay(calibration.CalibrationValue * height);
            formatSpec = "{0:f";
            formatSpec += significantDigitsToDisplay.ToString(NumberFormatInfo.CurrentInfo);
            formatSpec += "}";
            texBuilder.Append(string.Format(NumberFormatInfo.CurrentInfo, formatSpec, calibration.CalibrationValue * height));
            texBuilder.Append(" ");
            // Units come straight from the calibration, with no conversion.
            texBuilder.Append(calibration.Units);
            return texBuilder.ToString();
        }

        /// <summary>
        /// Sets the framework application.
        /// </summary>
        public IFrameworkServices Framework
        {
            set
            {
                // Must be set before Initialise, and before any folder action that saves
                // preferences.
                theFramework = value;
            }
        }

        /// <summary>
        /// Interface method.
        /// </summary>
        public void Initialise( )
        {
            // Without a framework, lastFolder keeps its previous value, which starts as null.
            if(theFramework == null)
                return ;

            // The default folder is the fallback passed to GetUserPreference on the next line,
            // whose result replaces it. A non-string result becomes null through the as cast.
            lastFolder = this.imagePrefs.CurrentDefaultFolderLocation;

            // Read the user's last folder
            this.lastFolder = theFramework.UserManager.GetUserPreference( "LastFolder", lastFolder, "BrowseView" ) as string;
        }

        /// <summary>
        /// Enables / disables the capture location button.
        /// </summary>
        /// <param name="enabled">True to enable; false to disable.</param>
        public void SetChangeCaptureLocationEnabled(bool enabled)
        {
            // Lets the host stop the current tree folder from being made the new default.
            setHomeButton.Enabled = enabled;
        }

        private void CalibrationIO_CalibrationSaved(object sender, CalibrationSavedEventArgs e)
        {
            // Only saves for the displayed file matter, and paths are compared case-insensitively.
            // If no file is shown, Equals gets null, returns false, and the handler exits.
            if (!e.ImageFilename.Equals(currentImageFile, StringComparison.InvariantCultureIgnoreCase))
                return;

            // Forcing the stale flag makes the update reread the calibration, although it still
            // needs the info panel extended.
            _needsRefresh = true;
            this.UpdateDisplayedFileInfo();
        }

        /// <summary>
        /// Handles all text changed on a text box.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnTextChanged(object sender, EventArgs e)
        {
            // While the flag is up, the change came from loading the file, not from the user.
            if (!_ignoreTextChanged)
            {
                SaveChangedInfo();
            }
        }

        /// <summary>
        /// Saves the current notes and description.
        /// </summary>
        private void SaveChangedInfo()
        {
            // Any exception from the update is caught and dropped, so a failed write never leaves
            // this text-changed handler.
            try
            {
                if (currentImageFile != null)
                {
                    // Passes null for time and date, and the current description and notes from
                    // the boxes.
                    ImageInfoFile.UpdateImageInfo(this.currentImageFile, null, null, imageDescritionTextBox.Text, imageNotesTextBox.Text);
                }
            }
            catch (Exception)
            {
            }
        }

        private void directoryPanel_ExtendedChanged(object sender, EventArgs e)
        {
            // Applied on every state change, overriding the designer height.
            this.directoryPanel.ExtendedHeight = PanelExtendedHeight;

            //Centre tool bar buttons
            this.ralvonoToolBar1.Left = ( this.directoryPanel.Width - this.ralvonoToolBar1.Width ) / 2;

            // The tree is initialised again on each state change of this panel.
            this.folderViewControl.InitialiseFolderTree( );
        }

        /// <summary>
        ///  Display tool tip;
        /// </summary>
        private void imageNameTextBox_MouseHover( object sender, EventArgs e )
        {
            // Every hover handler returns quietly if the tool tip component is missing.
            if( this.toolTip1 == null )
                return ;

            string tipText = this._resourceManager.GetString( "currentFilename" );

            // If the path is null or not valid, FileInfo throws and the tip shows only the heading
            // text.
            try
            {
                FileInfo file = new FileInfo( this.currentImageFile ) ;
                tipText += Environment.NewLine;
                tipText += file.FullName;
            }
            catch( Exception )
            {
            }

            // Replaces the tip text on each hover, so it follows the current file.
            this.toolTip1.SetToolTip( this.imageNameTextBox, tipText );
        }

        /// <summary>
        ///  Display tool tip;
        /// </summary>
        private void acquiredTimeTextBox_MouseHover( object sender, EventArgs e )
        {
            if( this.toolTip1 == null )
                return ;

            this.toolTip1.SetToolTip( this.acquiredTimeTextBox, this._resourceManager.GetString( "currentDateTime" ) );
        }

        /// <summary>
        ///  Display tool tip;
        /// </summary>
        private void bitDepthTextBox_MouseHover( object sender, EventArgs e )
        {
            if( this.toolTip1 == null )
                return ;

            this.toolTip1.SetToolTip( this.bitDepthTextBox, this._resourceManager.GetString( "currentBpp" ) );
        }

        /// <summary>
        ///  Display tool tip;
        /// </summary>
        private void imageSizeTextBox_MouseHover( object sender, EventArgs e )
        {
            if( this.toolTip1 == null )
                return ;

            this.toolTip1.SetToolTip( this.imageSizeTextBox, this._resourceManager.GetString( "currentImageSize" ) );
        }

        /// <summary>
        ///  Display tool tip;
        /// </summary>
        private void calibrationTextBox_MouseHover( object sender, EventArgs e )
        {
            if( this.toolTip1 == null )
                return ;

            this.toolTip1.SetToolTip( this.calibrationTextBox, this._resourceManager.GetString( "currentCalibration" ) );
        }

        /// <summary>
        ///  Display tool tip;
        /// </summary>
        private void imageDescritionTextBox_MouseHover( object sender, EventArgs e )
        {
            if( this.toolTip1 == null )
                return ;

            this.toolTip1.SetToolTip( this.imageDescritionTextBox, this._resourceManager.GetString( "ImageDescrption" ) );
        }

        /// <summary>
        /// Display tool tip;
        /// </summary>
        private void imageNotesTextBox_MouseHover( object sender, EventArgs e )
        {
            if( this.toolTip1 == null )
                return ;

            this.toolTip1.SetToolTip( this.imageNotesTextBox, this._resourceManager.GetString( "ImageNotes" ) );
        }

        /// <summary>
        /// Display tool tip;
        /// </summary>
        private void ralvonoTextBoxFileSize_MouseHover( object sender, EventArgs e )
        {
            if( this.toolTip1 == null )
                return ;

            this.toolTip1.SetToolTip( this.ralvonoTextBoxFileSize, this._resourceManager.GetString( "FileSize" ) );
        }

        /// <summary>
        /// Display tool tip;
        /// </summary>
        private void ralvonoTextBoxImSizeCal_MouseHover( object sender, EventArgs e )
        {
            if( this.toolTip1 == null )
                return ;

            this.toolTip1.SetToolTip( this.ralvonoTextBoxImSizeCal, this._resourceManager.GetString( "ImSizeCal" ) );
        }

        /// <summary>
        /// Fires the FolderDoubleClick event.
        /// </summary>
        private void folderViewControl_DoubleClick( object sender, FolderViewEventArgs e )
        {
            // With no subscribers, a double-click does nothing: no history push and no preference
            // save.
            if( this.FolderDoubleClicked == null )
                return ;

            // Set previous folder
            this._previousFolders.Push( this.lastFolder );
            // There is now at least one folder to return to.
            goBackButton.Enabled = true;

            //Set last folder in framework so user goes back to last folder if switching between other tabs.
            this.lastFolder = this.folderViewControl.SelectedFolder;

            // Saving the folder lets the browse view reopen it when Initialise reads the
            // preference back.
            theFramework.UserManager.SaveUserPreference( "LastFolder", this.lastFolder, "BrowseView" );

            // Carries the tree's selected folder, the same path just stored as lastFolder.
            this.FolderDoubleClicked( sender, new DirectoryBrowserEventArgs( this.folderViewControl.SelectedFolder ) );
        }

        /// <summary>
        /// Fires the SelectedFolderChanged event.
        /// </summary>
        private void folderViewControl_SelectedfolderChanged( object sender, EventArgs e )
        {
            // Selection changes are forwarded only when someone has subscribed.
            if( this.SelectedFolderChanged == null )
                return ;

            this.SelectedFolderChanged( sender, new DirectoryBrowserEventArgs( this.folderViewControl.SelectedFolder ) );
        }

        /// <summary>
        /// The file info panel's resize event handler.
        /// </summary>
        private void fileInfoPanel_Resize(object sender, EventArgs e)
        {
            //Expand text box
            this.imageNotesTextBox.Height = 
                this.fileInfoPanel.ExtendedHeight - this.imageNotesTextBox.Top - 10;
        }

        /// <summary>
        /// File info panel's state changed event handler.
        /// </summary>
        private void fileInfoPanel_ExtendedChanged(object sender, EventArgs e)
        {
            // The notes box is sized to end 10 pixels above the panel's bottom. For example, with
            // an ExtendedHeight of 600 and the box top at 400, its height becomes 190.
            this.fileInfoPanel.ExtendedHeight = PanelExtendedHeight;

            //Expand text box
            this.imageNotesTextBox.Height =
                this.fileInfoPanel.ExtendedHeight - this.imageNotesTextBox.Top - 10;

            // Update any displayed info.
            UpdateDisplayedFileInfo();
        }

        /// <summary>
        /// Set the Folders Default Location button click event handler.
        /// </summary>
        private void setHomeButton_Click(object sender, EventArgs e)
        {
            // Assign the new default folder location
            var defaultFolder = folderViewControl.SelectedFolder;
            // The default is left unchanged when the tree has no selection.
            if (defaultFolder != null)
                imagePrefs.CurrentDefaultFolderLocation = defaultFolder;
            
        }

        /// <summary>
        /// Goto Default Locations Folder button click event handler.
        /// </summary>
        private void goToHomeButton_Click(object sender, EventArgs e)
        {
            // The stored default folder may have been set by setHomeButton_Click.
            var defaultFolder = imagePrefs.CurrentDefaultFolderLocation;

            var di = new DirectoryInfo(defaultFolder);
            // If the default folder no longer exists, the button does nothing.
            if (!di.Exists)
                return;

            string currentFolder = folderViewControl.SelectedFolder;

            // The default path gets a trailing separator so it matches the tree's selected path in
            // the comparison below.
            if (!defaultFolder.EndsWith(Path.DirectorySeparatorChar.ToString()))
                defaultFolder = defaultFolder + Path.DirectorySeparatorChar;

            // Equal paths mean the tree is already at the default folder, so no event is raised.
            // The comparison is case-sensitive.
            if (currentFolder == defaultFolder)
                return;

            // The stored path is passed as it was saved, without the added separator.
            folderViewControl.ExpandTofolder(imagePrefs.CurrentDefaultFolderLocation);
            // Raised directly with the default path. Unlike a double-click, this does not touch
            // the folder history or the LastFolder preference.
            FolderDoubleClicked(this, new DirectoryBrowserEventArgs(imagePrefs.CurrentDefaultFolderLocation));
        }

        /// <summary>
        /// Goto previous Folder button click event handler.
        /// </summary>
        private void goToLastButton_Click(object sender, EventArgs e)
        {
            // An empty history makes the click do nothing.
            if (_previousFolders.Count <= 0) return;

            // Read the folder.
            var previousFolder = _previousFolders.Pop() as string;

            // Save it
            lastFolder = previousFolder;
            // The popped folder becomes the stored LastFolder, just as a double-click would make
            // it.
            theFramework.UserManager.SaveUserPreference("LastFolder", lastFolder, "BrowseView");

            // Move to it. Fire event.
            folderViewControl.ExpandTofolder(previousFolder);
            // Unlike a double-click, this adds nothing to the history, so repeated back clicks
            // walk down the stack.
            FolderDoubleClicked(this, new DirectoryBrowserEventArgs(previousFolder));

            // The button is disabled only once the last entry has been popped.
            if (_previousFolders.Count == 0)
                goBackButton.Enabled = false;
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BrowseControl));
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.setHomeButton = new VelmeTro.SubControls.ToolBarBtn();
            this.goToHomeButton = new VelmeTro.SubControls.ToolBarBtn();
            this.goBackButton = new VelmeTro.SubControls.ToolBarBtn();
            this.ralvonoControlPanelContainer1 = new VelmeTro.GUI.RALVONOControlPanelContainer();
            this.directoryPanel = new VelmeTro.GUI.RALVONOControlPanel();
            this.ralvonoToolBar1 = new VelmeTro.GUI.RALVONOToolBar();
            this.folderViewControl = new FolderViewControl();
            this.fileInfoPanel = new VelmeTro.GUI.RALVONOControlPanel();
            this.ralvonoTextBoxFileSize = new VelmeTro.GUI.RALVONOTextBox();
            this.ralvonoLabelFileSize = new VelmeTro.GUI.RALVONOLabel();
            this.ralvonoLabel6 = new VelmeTro.GUI.RALVONOLabel();
            this.ralvonoTextBoxImSizeCal = new VelmeTro.GUI.RALVONOTextBox();
            this.ralvonoLabelImSizeCal = new VelmeTro.GUI.RALVONOLabel();
            this.imageSizeTextBox = new VelmeTro.GUI.RALVONOTextBox();
            this.imageNotesTextBox = new VelmeTro.GUI.RALVONOTextBox();
            this.calibrationTextBox = new VelmeTro.GUI.RALVONOTextBox();
            this.bitDepthTextBox = new VelmeTro.GUI.RALVONOTextBox();
            this.acquiredTimeTextBox = new VelmeTro.GUI.RALVONOTextBox();
            this.imageNameTextBox = new VelmeTro.GUI.RALVONOTextBox();
            this.ralvonoLabel9 = new VelmeTro.GUI.RALVONOLabel();
            this.ralvonoLabel8 = new VelmeTro.GUI.RALVONOLabel();
            this.ralvonoLabel2 = new VelmeTro.GUI.RALVONOLabel();
            this.label4 = new VelmeTro.GUI.RALVONOLabel();
            this.imageDescritionTextBox = new VelmeTro.GUI.RALVONOTextBox();
            this.label2 = new VelmeTro.GUI.RALVONOLabel();
            this.ralvonoLabel5 = new VelmeTro.GUI.RALVONOLabel();
            this._magnification = new VelmeTro.GUI.RALVONOTextBox();
            this.magLabel = new VelmeTro.GUI.RALVONOLabel();
            this.ralvonoControlPanelContainer1.SuspendLayout();
            this.directoryPanel.SuspendLayout();
            this.ralvonoToolBar1.SuspendLayout();
            this.fileInfoPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // setHomeButton
            // 
            this.setHomeButton.BackColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.setHomeButton.BtnSize = VelmeTro.SubControls.ToolBarBtnSize.Small;
            this.setHomeButton.ButtonColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.setHomeButton.CheckState = false;
            this.setHomeButton.DataString = null;
            this.setHomeButton.DisabledImage = null;
            resources.ApplyResources(this.setHomeButton, "setHomeButton");
            this.setHomeButton.ForeColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.setHomeButton.Index = -1;
            this.setHomeButton.RALVONOContextMenu = null;
            this.setHomeButton.Name = "setHomeButton";
            this.setHomeButton.PermanentClick = false;
            this.setHomeButton.Style = VelmeTro.SubControls.ToolBarBtnStyle.Button;
            this.toolTip1.SetToolTip(this.setHomeButton, resources.GetString("setHomeButton.ToolTip"));
            this.setHomeButton.UserColor = false;
            this.setHomeButton.UseVisualStyleBackColor = false;
            // 
            // goToHomeButton
            // 
            this.goToHomeButton.BackColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.goToHomeButton.BtnSize = VelmeTro.SubControls.ToolBarBtnSize.Small;
            this.goToHomeButton.ButtonColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.goToHomeButton.CheckState = false;
            this.goToHomeButton.DataString = null;
            this.goToHomeButton.DisabledImage = null;
            resources.ApplyResources(this.goToHomeButton, "goToHomeButton");
            this.goToHomeButton.ForeColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.goToHomeButton.Index = -1;
            this.goToHomeButton.RALVONOContextMenu = null;
            this.goToHomeButton.Name = "goToHomeButton";
            this.goToHomeButton.PermanentClick = false;
            this.goToHomeButton.Style = VelmeTro.SubControls.ToolBarBtnStyle.Button;
            this.toolTip1.SetToolTip(this.goToHomeButton, resources.GetString("goToHomeButton.ToolTip"));
            this.goToHomeButton.UserColor = false;
            this.goToHomeButton.UseVisualStyleBackColor = false;
            // 
            // goBackButton
            // 
            this.goBackButton.BackColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.goBackButton.BtnSize = VelmeTro.SubControls.ToolBarBtnSize.Small;
            this.goBackButton.ButtonColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.goBackButton.CheckState = false;
            this.goBackButton.DataString = null;
            this.goBackButton.DisabledImage = null;
            resources.ApplyResources(this.goBackButton, "goBackButton");
            this.goBackButton.ForeColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.goBackButton.Index = -1;
            this.goBackButton.RALVONOContextMenu = null;
            this.goBackButton.Name = "goBackButton";
            this.goBackButton.PermanentClick = false;
            this.goBackButton.Style = VelmeTro.SubControls.ToolBarBtnStyle.Button;
            this.toolTip1.SetToolTip(this.goBackButton, resources.GetString("goBackButton.ToolTip"));
            this.goBackButton.UserColor = false;
            this.goBackButton.UseVisualStyleBackColor = false;
            // 
            // ralvonoControlPanelContainer1
            // 
            this.ralvonoControlPanelContainer1.AutomaticCollapsing = false;
            this.ralvonoControlPanelContainer1.BackColor = System.Drawing.Color.FromArgb(165, 166, 161);
            this.ralvonoControlPanelContainer1.Controls.Add(this.directoryPanel);
            this.ralvonoControlPanelContainer1.Controls.Add(this.fileInfoPanel);
            resources.ApplyResources(this.ralvonoControlPanelContainer1, "ralvonoControlPanelContainer1");
            this.ralvonoControlPanelContainer1.Name = "ralvonoControlPanelContainer1";
            // 
            // directoryPanel
            // 
            this.directoryPanel.Animation = true;
            this.directoryPanel.BackColor = System.Drawing.Color.FromArgb(212, 211, 204);
            this.directoryPanel.CaptionAsLink = false;
            this.directoryPanel.CaptionLine = true;
            this.directoryPanel.Controls.Add(this.ralvonoToolBar1);
            this.directoryPanel.Controls.Add(this.folderViewControl);
            this.directoryPanel.CornerType = VelmeTro.GUI.RoundedCorner.Top;
            this.directoryPanel.ExtendedHeight = 238;
            this.directoryPanel.Floating = false;
            this.directoryPanel.FloatingState = false;
            resources.ApplyResources(this.directoryPanel, "directoryPanel");
            this.directoryPanel.HelpIcon = false;
            this.directoryPanel.RALVONOContextMenu = null;
            this.directoryPanel.MdiParent = null;
            this.directoryPanel.Name = "directoryPanel";
            this.directoryPanel.Opacity = 0D;
            this.directoryPanel.Owner = null;
            this.directoryPanel.PanelState = VelmeTro.GUI.ControlPanelState.Extended;
            this.directoryPanel.PanelStyle = VelmeTro.GUI.ControlPanelStyle.Default;
            this.directoryPanel.ShowInTaskbar = false;
            this.directoryPanel.Steps = 3;
            this.directoryPanel.TopMost = false;
            this.directoryPanel.UseBackColor = false;
            // 
            // ralvonoToolBar1
            // 
            this.ralvonoToolBar1.BackColor = System.Drawing.Color.FromArgb(212, 211, 204);
            this.ralvonoToolBar1.Buttons.AddRange(new VelmeTro.SubControls.ToolBarBtn[] {
                this.setHomeButton,
                this.goToHomeButton,
                this.goBackButton});
            this.ralvonoToolBar1.ButtonSize = VelmeTro.SubControls.ToolBarBtnSize.Small;
            this.ralvonoToolBar1.Columns = 3;
            this.ralvonoToolBar1.Controls.Add(this.setHomeButton);
            this.ralvonoToolBar1.Controls.Add(this.goToHomeButton);
            this.ralvonoToolBar1.Controls.Add(this.goBackButton);
            this.ralvonoToolBar1.DarkShadow = false;
            this.ralvonoToolBar1.ForeColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.ralvonoToolBar1.RALVONOContextMenu = null;
            resources.ApplyResources(this.ralvonoToolBar1, "ralvonoToolBar1");
            this.ralvonoToolBar1.MaxColumnCount = 4;
            this.ralvonoToolBar1.Name = "ralvonoToolBar1";
            this.ralvonoToolBar1.Rows = 1;
            // 
            // folderViewControl
            // 
            resources.ApplyResources(this.folderViewControl, "folderViewControl");
            this.folderViewControl.BackColor = System.Drawing.SystemColors.Control;
            this.folderViewControl.Name = "folderViewControl";
            // 
            // fileInfoPanel
            // 
            this.fileInfoPanel.Animation = true;
            this.fileInfoPanel.BackColor = System.Drawing.Color.FromArgb(212, 211, 204);
            this.fileInfoPanel.CaptionAsLink = false;
            this.fileInfoPanel.CaptionLine = true;
            this.fileInfoPanel.Controls.Add(this._magnification);
            this.fileInfoPanel.Controls.Add(this.magLabel);
            this.fileInfoPanel.Controls.Add(this.ralvonoTextBoxFileSize);
            this.fileInfoPanel.Controls.Add(this.ralvonoLabelFileSize);
            this.fileInfoPanel.Controls.Add(this.ralvonoLabel6);
            this.fileInfoPanel.Controls.Add(this.ralvonoTextBoxImSizeCal);
            this.fileInfoPanel.Controls.Add(this.ralvonoLabelImSizeCal);
            this.fileInfoPanel.Controls.Add(this.imageSizeTextBox);
            this.fileInfoPanel.Controls.Add(this.imageNotesTextBox);
            this.fileInfoPanel.Controls.Add(this.calibrationTextBox);
            this.fileInfoPanel.Controls.Add(this.bitDepthTextBox);
            this.fileInfoPanel.Controls.Add(this.acquiredTimeTextBox);
            this.fileInfoPanel.Controls.Add(this.imageNameTextBox);
            this.fileInfoPanel.Controls.Add(this.ralvonoLabel9);
            this.fileInfoPanel.Controls.Add(this.ralvonoLabel8);
            this.fileInfoPanel.Controls.Add(this.ralvonoLabel2);
            this.fileInfoPanel.Controls.Add(this.label4);
            this.fileInfoPanel.Controls.Add(this.imageDescritionTextBox);
            this.fileInfoPanel.Controls.Add(this.label2);
            this.fileInfoPanel.Controls.Add(this.ralvonoLabel5);
            this.fileInfoPanel.CornerType = VelmeTro.GUI.RoundedCorner.Top;
            this.fileInfoPanel.ExtendedHeight = 556;
            this.fileInfoPanel.Floating = false;
            this.fileInfoPanel.FloatingState = false;
            resources.ApplyResources(this.fileInfoPanel, "fileInfoPanel");
            this.fileInfoPanel.HelpIcon = false;
            this.fileInfoPanel.RALVONOContextMenu = null;
            this.fileInfoPanel.MdiParent = null;
            this.fileInfoPanel.Name = "fileInfoPanel";
            this.fileInfoPanel.Opacity = 0D;
            this.fileInfoPanel.Owner = null;
            this.fileInfoPanel.PanelState = VelmeTro.GUI.ControlPanelState.Extended;
            this.fileInfoPanel.PanelStyle = VelmeTro.GUI.ControlPanelStyle.Default;
            this.fileInfoPanel.ShowInTaskbar = false;
            this.fileInfoPanel.Steps = 3;
            this.fileInfoPanel.TopMost = false;
            this.fileInfoPanel.UseBackColor = false;
            this.fileInfoPanel.Resize += new System.EventHandler(this.fileInfoPanel_Resize);
            // 
            // ralvonoTextBoxFileSize
            // 
            resources.ApplyResources(this.ralvonoTextBoxFileSize, "ralvonoTextBoxFileSize");
            this.ralvonoTextBoxFileSize.AutoSubmit = true;
            this.ralvonoTextBoxFileSize.BackColor = System.Drawing.Color.FromArgb(224, 223, 218);
            this.ralvonoTextBoxFileSize.Border = true;
            this.ralvonoTextBoxFileSize.BorderColorBottom = System.Drawing.Color.FromArgb(127, 128, 128);
            this.ralvonoTextBoxFileSize.BorderColorTop = System.Drawing.Color.FromArgb(35, 39, 46);
            this.ralvonoTextBoxFileSize.ForeColor = System.Drawing.Color.Black;
            this.ralvonoTextBoxFileSize.RALVONOContextMenu = null;
            this.ralvonoTextBoxFileSize.Name = "ralvonoTextBoxFileSize";
            this.ralvonoTextBoxFileSize.ReadOnly = true;
            this.ralvonoTextBoxFileSize.SubmitInterval = 2000;
            // 
            // ralvonoLabelFileSize
            // 
            resources.ApplyResources(this.ralvonoLabelFileSize, "ralvonoLabelFileSize");
            this.ralvonoLabelFileSize.RALVONOContextMenu = null;
            this.ralvonoLabelFileSize.Name = "ralvonoLabelFileSize";
            // 
            // ralvonoLabel6
            // 
            resources.ApplyResources(this.ralvonoLabel6, "ralvonoLabel6");
            this.ralvonoLabel6.RALVONOContextMenu = null;
            this.ralvonoLabel6.Name = "ralvonoLabel6";
            // 
            // ralvonoTextBoxImSizeCal
            // 
            resources.ApplyResources(this.ralvonoTextBoxImSizeCal, "ralvonoTextBoxImSizeCal");
            this.ralvonoTextBoxImSizeCal.AutoSubmit = true;
            this.ralvonoTextBoxImSizeCal.BackColor = System.Drawing.Color.FromArgb(224, 223, 218);
            this.ralvonoTextBoxImSizeCal.Border = true;
            this.ralvonoTextBoxImSizeCal.BorderColorBottom = System.Drawing.Color.FromArgb(127, 128, 128);
            this.ralvonoTextBoxImSizeCal.BorderColorTop = System.Drawing.Color.FromArgb(35, 39, 46);
            this.ralvonoTextBoxImSizeCal.ForeColor = System.Drawing.Color.Black;
            this.ralvonoTextBoxImSizeCal.RALVONOContextMenu = null;
            this.ralvonoTextBoxImSizeCal.Name = "ralvonoTextBoxImSizeCal";
            this.ralvonoTextBoxImSizeCal.ReadOnly = true;
            this.ralvonoTextBoxImSizeCal.SubmitInterval = 2000;
            // 
            // ralvonoLabelImSizeCal
            // 
            resources.ApplyResources(this.ralvonoLabelImSizeCal, "ralvonoLabelImSizeCal");
            this.ralvonoLabelImSizeCal.RALVONOContextMenu = null;
            this.ralvonoLabelImSizeCal.Name = "ralvonoLabelImSizeCal";
            // 
            // imageSizeTextBox
            // 
            resources.ApplyResources(this.imageSizeTextBox, "imageSizeTextBox");
            this.imageSizeTextBox.AutoSubmit = true;
            this.imageSizeTextBox.BackColor = System.Drawing.Color.FromArgb(224, 223, 218);
            this.imageSizeTextBox.Border = true;
            this.imageSizeTextBox.BorderColorBottom = System.Drawing.Color.FromArgb(127, 128, 128);
            this.imageSizeTextBox.BorderColorTop = System.Drawing.Color.FromArgb(35, 39, 46);
            this.imageSizeTextBox.ForeColor = System.Drawing.Color.Black;
            this.imageSizeTextBox.RALVONOContextMenu = null;
            this.imageSizeTextBox.Name = "imageSizeTextBox";
            this.imageSizeTextBox.ReadOnly = true;
            this.imageSizeTextBox.SubmitInterval = 2000;
            // 
            // imageNotesTextBox
            // 
            resources.ApplyResources(this.imageNotesTextBox, "imageNotesTextBox");
            this.imageNotesTextBox.AutoSubmit = true;
            this.imageNotesTextBox.BackColor = System.Drawing.Color.White;
            this.imageNotesTextBox.Border = true;
            this.imageNotesTextBox.BorderColorBottom = System.Drawing.Color.FromArgb(127, 128, 128);
            this.imageNotesTextBox.BorderColorTop = System.Drawing.Color.FromArgb(35, 39, 46);
            this.imageNotesTextBox.ForeColor = System.Drawing.Color.Black;
            this.imageNotesTextBox.RALVONOContextMenu = null;
            this.imageNotesTextBox.Name = "imageNotesTextBox";
            this.imageNotesTextBox.SubmitInterval = 2000;
            // 
            // calibrationTextBox
            // 
            resources.ApplyResources(this.calibrationTextBox, "calibrationTextBox");
            this.calibrationTextBox.AutoSubmit = true;
            this.calibrationTextBox.BackColor = System.Drawing.Color.FromArgb(224, 223, 218);
            this.calibrationTextBox.Border = true;
            this.calibrationTextBox.BorderColorBottom = System.Drawing.Color.FromArgb(127, 128, 128);
            this.calibrationTextBox.BorderColorTop = System.Drawing.Color.FromArgb(35, 39, 46);
            this.calibrationTextBox.ForeColor = System.Drawing.Color.Black;
            this.calibrationTextBox.RALVONOContextMenu = null;
            this.calibrationTextBox.Name = "calibrationTextBox";
            this.calibrationTextBox.ReadOnly = true;
            this.calibrationTextBox.SubmitInterval = 2000;
            // 
            // bitDepthTextBox
            // 
            resources.ApplyResources(this.bitDepthTextBox, "bitDepthTextBox");
            this.bitDepthTextBox.AutoSubmit = true;
            this.bitDepthTextBox.BackColor = System.Drawing.Color.FromArgb(224, 223, 218);
            this.bitDepthTextBox.Border = true;
            this.bitDepthTextBox.BorderColorBottom = System.Drawing.Color.FromArgb(127, 128, 128);
            this.bitDepthTextBox.BorderColorTop = System.Drawing.Color.FromArgb(35, 39, 46);
            this.bitDepthTextBox.ForeColor = System.Drawing.Color.Black;
            this.bitDepthTextBox.RALVONOContextMenu = null;
            this.bitDepthTextBox.Name = "bitDepthTextBox";
            this.bitDepthTextBox.ReadOnly = true;
            this.bitDepthTextBox.SubmitInterval = 2000;
            // 
            // acquiredTimeTextBox
            // 
            resources.ApplyResources(this.acquiredTimeTextBox, "acquiredTimeTextBox");
            this.acquiredTimeTextBox.AutoSubmit = true;
            this.acquiredTimeTextBox.BackColor = System.Drawing.Color.FromArgb(224, 223, 218);
            this.acquiredTimeTextBox.Border = true;
            this.acquiredTimeTextBox.BorderColorBottom = System.Drawing.Color.FromArgb(127, 128, 128);
            this.acquiredTimeTextBox.BorderColorTop = System.Drawing.Color.FromArgb(35, 39, 46);
            this.acquiredTimeTextBox.ForeColor = System.Drawing.Color.Black;
            this.acquiredTimeTextBox.RALVONOContextMenu = null;
            this.acquiredTimeTextBox.Name = "acquiredTimeTextBox";
            this.acquiredTimeTextBox.ReadOnly = true;
            this.acquiredTimeTextBox.SubmitInterval = 2000;
            // 
            // imageNameTextBox
            // 
            resources.ApplyResources(this.imageNameTextBox, "imageNameTextBox");
            this.imageNameTextBox.AutoSubmit = true;
            this.imageNameTextBox.BackColor = System.Drawing.Color.FromArgb(224, 223, 218);
            this.imageNameTextBox.Border = true;
            this.imageNameTextBox.BorderColorBottom = System.Drawing.Color.FromArgb(127, 128, 128);
            this.imageNameTextBox.BorderColorTop = System.Drawing.Color.FromArgb(35, 39, 46);
            this.imageNameTextBox.ForeColor = System.Drawing.Color.Black;
            this.imageNameTextBox.RALVONOContextMenu = null;
            this.imageNameTextBox.Name = "imageNameTextBox";
            this.imageNameTextBox.ReadOnly = true;
            this.imageNameTextBox.SubmitInterval = 2000;
            // 
            // ralvonoLabel9
            // 
            resources.ApplyResources(this.ralvonoLabel9, "ralvonoLabel9");
            this.ralvonoLabel9.RALVONOContextMenu = null;
            this.ralvonoLabel9.Name = "ralvonoLabel9";
            // 
            // ralvonoLabel8
            // 
            resources.ApplyResources(this.ralvonoLabel8, "ralvonoLabel8");
            this.ralvonoLabel8.RALVONOContextMenu = null;
            this.ralvonoLabel8.Name = "ralvonoLabel8";
            // 
            // ralvonoLabel2
            // 
            resources.ApplyResources(this.ralvonoLabel2, "ralvonoLabel2");
            this.ralvonoLabel2.RALVONOContextMenu = null;
            this.ralvonoLabel2.Name = "ralvonoLabel2";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.RALVONOContextMenu = null;
            this.label4.Name = "label4";
            // 
            // imageDescritionTextBox
            // 
            resources.ApplyResources(this.imageDescritionTextBox, "imageDescritionTextBox");
            this.imageDescritionTextBox.AutoSubmit = true;
            this.imageDescritionTextBox.BackColor = System.Drawing.Color.White;
            this.imageDescritionTextBox.Border = true;
            this.imageDescritionTextBox.BorderColorBottom = System.Drawing.Color.FromArgb(127, 128, 128);
            this.imageDescritionTextBox.BorderColorTop = System.Drawing.Color.FromArgb(35, 39, 46);
            this.imageDescritionTextBox.ForeColor = System.Drawing.Color.Black;
            this.imageDescritionTextBox.RALVONOContextMenu = null;
            this.imageDescritionTextBox.Name = "imageDescritionTextBox";
            this.imageDescritionTextBox.SubmitInterval = 2000;
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.RALVONOContextMenu = null;
            this.label2.Name = "label2";
            // 
            // ralvonoLabel5
            // 
            resources.ApplyResources(this.ralvonoLabel5, "ralvonoLabel5");
            this.ralvonoLabel5.RALVONOContextMenu = null;
            this.ralvonoLabel5.Name = "ralvonoLabel5";
            // 
            // _magnification
            // 
            resources.ApplyResources(this._magnification, "_magnification");
            this._magnification.AutoSubmit = true;
            this._magnification.BackColor = System.Drawing.Color.FromArgb(224, 223, 218);
            this._magnification.Border = true;
            this._magnification.BorderColorBottom = System.Drawing.Color.FromArgb(127, 128, 128);
            this._magnification.BorderColorTop = System.Drawing.Color.FromArgb(35, 39, 46);
            this._magnification.ForeColor = System.Drawing.Color.Black;
            this._magnification.RALVONOContextMenu = null;
            this._magnification.Name = "_magnification";
            this._magnification.ReadOnly = true;
            this._magnification.SubmitInterval = 2000;
            // 
            // magLabel
            // 
            resources.ApplyResources(this.magLabel, "magLabel");
            this.magLabel.RALVONOContextMenu = null;
            this.magLabel.Name = "magLabel";
            // 
            // BrowseControl
            // 
            this.Controls.Add(this.ralvonoControlPanelContainer1);
            this.Name = "BrowseControl";
            resources.ApplyResources(this, "$this");
            this.ralvonoControlPanelContainer1.ResumeLayout(false);
            this.directoryPanel.ResumeLayout(false);
            this.directoryPanel.PerformLayout();
            this.ralvonoToolBar1.ResumeLayout(false);
            this.fileInfoPanel.ResumeLayout(false);
            this.fileInfoPanel.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
