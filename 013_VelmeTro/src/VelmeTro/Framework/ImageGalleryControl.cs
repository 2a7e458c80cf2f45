namespace VelmeTro.Framework
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Drawing;
    using System.IO;
    using System.Reflection;
    using System.Resources;
    using System.Runtime.InteropServices;
    using System.Text;
    using System.Windows.Forms;
    using VelmeTro.Collections;
    using VelmeTro.Framework.Diagnostics;
    using VelmeTro.Framework.Resources;
    using VelmeTro.GUI;
    using VelmeTro.Legacy.GUI;
    using VelmeTro.SubControls;
    using VelmeTro.Framework.Utilities;

    /// <summary>
    /// Represents a <strong>ImageGallery</strong> control.
    /// </summary>
    public class ImageGalleryControl : RALVONOGallery, IImageGallery, IVisibility
    {
        private const string GALLERY_SETTINGS_FILE = "GalleryThumbInfo.xml";
        private readonly ImageGalleryThread m_fileSearch;
        private readonly IFrameworkServices m_framework;
        private ImageAccess.Archive archive;
        private ImageAccess.ArchiveView archiveView;
        private ImageAccess.FormView formView;
        private ImageAccess.ApplicationClass imageAccessApplication;
        private bool m_ignoreContentsChanged;
        private IxleNor m_log;
        private IImageThumbnail previousActiveThumbnail;
        private ResourceManager theResourceManager;
        private Hashtable thumbnailSelectedStates;

        private MenuCommand galleryClearMenuItem;

        private RALVONOContextMenu galleryContextMenu;

        private MenuCommand galleryDeleteMenuItem;

        private MenuCommand galleryDeselectMenuItem;

        private MenuCommand galleryExportCopyToMenuItem;

        private MenuCommand galleryExportSendToMenuItem;

        private MenuCommand galleryImportMenuItem;

        private MenuCommand galleryOpenMenuItem;

        private MenuCommand galleryRefreshThumbMenuItem;

        private MenuCommand galleryRenameMenuItem;

        private MenuCommand gallerySelectAllMenuItem;
        private readonly ImageIO imageIO = new ImageIO();
        private bool showFileExtensions = true;
        private bool showTooltips = true;

        /// <summary>
        /// Initializes a new instance of the <see cref="ImageGalleryControl"/> class.
        /// </summary>
        public ImageGalleryControl()
        {
            InitializeComponent();
            VerticalScrollbar.EndScroll += Scrollbar_EndScroll;
            AutoSelectAddedItem = false;
            m_fileSearch = new ImageGalleryThread(this);
            InitDataMember();
            AddGalleryContextMenu();
            Text = "Gallery";
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ImageGalleryControl"/> class.
        /// </summary>
        /// <param name="framework">The framework.</param>
        public ImageGalleryControl(IFrameworkServices framework)
            : this()
        {
            m_framework = framework;
            CalibrationIO.CalibrationSaved += CalibrationIO_CalibrationSaved;
        }

        /// <summary>
        /// Event that occurs when the active thumbnail changes
        /// </summary>
        public event EventHandler ActiveThumbnailChanged;

        /// <summary>
        /// Event that occurs when the active thumbnail changes
        /// </summary>
        public event EventHandler ActiveThumbnailChanging;

        /// <summary>
        /// Event that occurs when the collection of selected thumbnails changes
        /// </summary>
        public event EventHandler SelectedThumbnailsChanged;

        /// <summary>
        /// Event that occurs when the collection of contents changes
        /// </summary>
        public event EventHandler ContentsChanged;

        /// <summary>
        /// Occurs when an image was renamed.
        /// </summary>
        public event EventHandler<ImageRenamedEventArgs> ImageRenamed;

        /// <summary>
        /// Fired when the image inside a thumbnail is changed (IImageGallery).
        /// </summary>
        public event EventHandler ThumbnailImageChanged;

        /// <summary>
        /// Gets or sets the height of the gallery.
        /// This will be added to the m_info.GalleryHeight which is saved to the XML file.
        /// </summary>
        public int GalleryHeight
        {
            get
            {
                return m_info.GalleryHeight;
            }

            set
            {
                m_info.GalleryHeight = value;
            }
        }

        /// <summary>
        /// Called when [calibration saved].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="CalibrationSavedEventArgs"/> instance containing the event data.</param>
        private void CalibrationIO_CalibrationSaved(object sender, CalibrationSavedEventArgs e)
        {
            var thumb = GetThumbnail(e.ImageFilename);

            if (thumb != null)
            {
                UpdateTooltip(thumb);
            }
        }

        /// <summary>
        /// Searches only the selected thumbnails, so a saved calibration refreshes the tooltip only
        /// when its image is currently selected. Names are compared ignoring case. Returns null
        /// when there is no match or the match is not an ImageThumbnailControl.
        /// </summary>
        private ImageThumbnailControl GetThumbnail(string filename)
        {
            foreach (IImageThumbnail thumb in SelectedThumbnails)
            {
                if (thumb.ImageFilename.Equals(filename, StringComparison.InvariantCultureIgnoreCase))
                {
                    return thumb as ImageThumbnailControl;
                }
            }

            return null;
        }

        // load the saved size of the gallery
        /// <summary>
        /// Loads the settings.
        /// </summary>
        public void LoadSettings()
        {
            try
            {
                // the thumbnail info object is stored within this worksheet path
                string thumbSettingsFile = GetThumbSettingFilePath();

                // A missing file leaves the current m_info and item size unchanged. IO, security
                // and XML deserialisation (InvalidOperationException) errors are ignored for the
                // same reason.
                if (File.Exists(thumbSettingsFile))
                {
                    var xmlObjIO = new XmlObjectIO(typeof(ThumbnailInfo));
                    ThumbnailInfo info = null;
                    using (var file = File.OpenRead(thumbSettingsFile))
                    {
                        info = xmlObjIO.Load(file) as ThumbnailInfo;
                    }

                    if (info != null)
                    {
                        m_info = info;
                        m_layout.ItemSize = info.ItemSize;
                    }
                }
            }
            catch (IOException)
            {
            }
            catch (System.Security.SecurityException)
            {
            }
            catch (InvalidOperationException)
            {
            }
        }

        /// <summary>
        /// Saves the settings.
        /// </summary>
        public void SaveSettings()
        {
            try
            {
                // the thumbnail info object is stored within this worksheet path
                string thumbSettingsFile = GetThumbSettingFilePath();
                var xmlObjIO = new XmlObjectIO(typeof(ThumbnailInfo));

                // File.Create truncates an existing file, so no bytes from the old file remain
                // after the new XML.
                using (var file = File.Create(thumbSettingsFile))
                {
                    // The current item size is copied into m_info just before the save, so the
                    // file always holds the layout size at the time of saving.
                    m_info.ItemSize = m_layout.ItemSize;
                    xmlObjIO.Save(m_info, file);
                }
            }
            catch (IOException)
            {
            }
            catch (System.Security.SecurityException)
            {
            }
        }

        /// <summary>
        /// Destroys the instance.
        /// </summary>
        public void Destroy()
        {
            // Unsubscribes from the static CalibrationSaved event. Without this, the static event
            // would keep the control alive and call into it after disposal. The thumbnails are
            // removed without a prompt and without deleting files, and then the search thread is
            // stopped.
            CalibrationIO.CalibrationSaved -= CalibrationIO_CalibrationSaved;
            RemoveAllThumbnails(false, false);
            m_fileSearch.KillAll();
        }

        /// <summary>
        /// Returns the file name component of the specified fullPath.
        /// </summary>
        /// <param name="fullPath">The path to get the last file component from.</param>
        /// <returns><B>A</B> string containing the last file component within the specified path.</returns>
        protected static string RemovePath(string fullPath)
        {
            string file;

            // find the position of the last backslash
            int pos = fullPath.LastIndexOf("\\");

            // extract the file component from the full path
            file = fullPath.Substring(pos + 1);
            return file;
        }

        /// <summary>
        /// Returns the path component from the specified fullPath.
        /// </summary>
        /// <param name="fullPath">The path to get the path component from.</param>
        /// <returns><B>A</B> string containing the path.</returns>
        protected static string GetPath(string fullPath)
        {
            string file, path;

            // find the position of the last backslash
            int pos = fullPath.LastIndexOf("\\");

            // extract the file component from the full path
            file = fullPath.Substring(pos + 1);

            // extract the path component from the full path (including the backslash)
            path = fullPath.Substring(0, fullPath.Length - file.Length - 1);
            return path;
        }

        /// <summary>
        /// Handles the RenameImage event.
        /// </summary>
        public void RenameImage()
        {
        }

        /// <summary>
        /// Deletes the image file.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        private void DeleteImageFile(string fileName)
        {
            var file = new FileInfo(fileName);

            if (file.Exists)
            {
                // The pattern is the full file name plus ".*", so "x.tif" matches companion files
                // such as "x.tif.spc". The image file itself is deleted separately only if the
                // pattern also matches it. Files that fail to delete are logged and skipped, so
                // the remaining matches are still attempted.
                var filePattern = file.Name + ".*";

                // Find all files with the same name as the given Image with extension added on
                // Delete each of these files
                // This should delete the image file and the spc file if it exists
                var files = file.Directory.GetFiles(filePattern);
                foreach (var thumbFile in files)
                {
                    Exception ex = null;
                    try
                    {
                        thumbFile.Delete();
                    }
                    catch (IOException exIO)
                    {
                        ex = exIO;
                    }
                    catch (System.Security.SecurityException exSecurity)
                    {
                        ex = exSecurity;
                    }
                    catch (System.UnauthorizedAccessException exUnauthorized)
                    {
                        ex = exUnauthorized;
                    }

                    if (ex != null)
                    {
                        this.Log("Error deleting file [{0}].\nMessage: {1}\nSource: {2}", thumbFile.FullName, ex.Message, ex.Source);
                    }
                }
            }
        }

        /// <summary>
        /// Exports the images.
        /// </summary>
        public void ExportImages()
        {
        }

        /// <summary>
        /// Save all of the selected states of all thumbnails...
        /// </summary>     
        public void SaveSelectedStatesOfAllThumbnails()
        {
            // The states are keyed by image file name. Hashtable.Add throws if two thumbnails
            // share the same file name.
            if (this.thumbnailSelectedStates == null)
            {
                this.thumbnailSelectedStates = new Hashtable();
            }
            else
            {
                this.thumbnailSelectedStates.Clear();
            }

            // Save...
            foreach (RALVONOThumbnail thumbnail in Thumbnails)
            {
                var imageThumbnailControl = thumbnail as ImageThumbnailControl;
                if (imageThumbnailControl != null)
                {
                    this.thumbnailSelectedStates.Add(imageThumbnailControl.ImageFilename, thumbnail.Selected);
                }
            }
        }

        /// <summary>
        /// Restore all of the selected states of all thumbnails...
        /// </summary>
        public void RestoreSelectedStatesOfAllThumbnails()
        {
            // Thumbnails whose file names were not saved are deselected. With no saved states at
            // all, everything is deselected.
            if (this.thumbnailSelectedStates != null)
            {
                // in the list, and apply the selected state...
                foreach (RALVONOThumbnail thumbnail in Thumbnails)
                {
                    ImageThumbnailControl imageThumbnailControl = thumbnail as ImageThumbnailControl;
                    if (imageThumbnailControl != null)
                    {
                        if (this.thumbnailSelectedStates.ContainsKey(imageThumbnailControl.ImageFilename))
                        {
                            thumbnail.Selected = (bool)this.thumbnailSelectedStates[imageThumbnailControl.ImageFilename];
                        }
                        else
                        {
                            thumbnail.Selected = false;
                        }
                    }
                }
            }
            else
            {
                foreach (RALVONOThumbnail thumbnail in Thumbnails)
                {
                    thumbnail.Selected = false;
                }
            }

            this.UpdateSelection();
        }

        /// <summary>
        /// Gets the first selected thumbnail.
        /// </summary>
        /// <returns>The first selected thumbnail.</returns>
        internal IImageThumbnail GetFirstSelectedThumbnail()
        {
            RALVONOThumbnail firstSelectedThumbnail = null;

            foreach (RALVONOThumbnail thumbnail in Thumbnails)
            {
                if (thumbnail.Selected)
                {
                    firstSelectedThumbnail = thumbnail;
                    break;
                }
            }

            return firstSelectedThumbnail as IImageThumbnail;
        }

        #region Initialization

        private void InitializeComponent()
        {
            this.SelectionMode = EnumGallerySelectionMode.MultiSelect;
            this.DragEnter += new DragEventHandler(ImageGalleryControl_DragEnter);
            this.SelectionChangedEventHandler += new EventHandler(ImageGalleryControl_SelectionChangedEventHandler);
            this.DragDrop += new DragEventHandler(ImageGalleryControl_DragDrop);
        }
        #endregion Initialization

        /// <summary>
        /// The explicit interface implementation forwards to the base SelectionMode property.
        /// </summary>
        EnumGallerySelectionMode IImageGallery.SelectionMode
        {
            get
            {
                return this.SelectionMode;
            }

            set
            {
                this.SelectionMode = value;
            }
        }

        /// <summary>
        /// Initializes the data members.
        /// </summary>
        protected void InitDataMember()
        {
            theResourceManager = new ResourceManager("VelmeTro.Framework.Resources.ImageGalleryStrings", Assembly.GetExecutingAssembly());
        }

        /// <summary>
        /// Suspend the sending of the Contents Changed event.
        /// </summary>
        private void SuspendContentsChanged()
        {
            m_ignoreContentsChanged = true;
        }

        /// <summary>
        /// Resume sending of the Contents Changed event.
        /// </summary>
        private void ResumeContentsChanged()
        {
            m_ignoreContentsChanged = false;
        }

        /// <summary>
        /// Displays the image delete dialog box.
        /// Asks the user to confirm an image delete action.
        /// </summary>
        /// <returns>Delete confirmation from the user.</returns>
        private DialogResult DisplayConfirmImageDelete()
        {
            var confirmMsg = theResourceManager.GetString("DeleteImageMsg");
            var confirmTitle = theResourceManager.GetString("DeleteImageCaption");
            var confirmBtn = MessageBoxButtons.YesNo;

            return RALVONOMessageBox.Show(
              confirmMsg, confirmTitle, confirmBtn, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
        }

        /// <summary>
        /// Displays the thumbnail remove confirmation dialog box.
        /// Asks the user to confirm a thumbnail remove action.
        /// </summary>
        /// <returns>Delete confirmation from the user.</returns>
        private DialogResult DisplayConfirmThumbnailRemove()
        {
            var confirmMsg = theResourceManager.GetString("RemoveImageMsg");
            var confirmTitle = theResourceManager.GetString("RemoveImageCaption");
            var confirmBtn = MessageBoxButtons.YesNo;

            return RALVONOMessageBox.Show(
              confirmMsg, confirmTitle, confirmBtn, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
        }

        /// <summary>
        /// Performs the user checking and file delete.
        /// </summary>
        /// <param name="thumbnail">The thumbnail.</param>
        /// <param name="askForUserConfirmation">if set to <c>true</c> [ask for user confirmation].</param>
        /// <param name="alsoDeleteImageFile">if set to <c>true</c> [also delete image file].</param>
        /// <returns><c>true</c> if the thumbnail has to be removed from gallery; otherwise <c>false</c></returns>
        private bool PerformUserCheckingAndFileDelete(IImageThumbnail thumbnail, bool askForUserConfirmation, bool alsoDeleteImageFile)
        {
            bool discardImage = PerformUserChecking(askForUserConfirmation, alsoDeleteImageFile);

            if (discardImage)
            {
                if (alsoDeleteImageFile)
                {
                    DeleteImageFile(thumbnail.ImageFilename);
                }
            }

            return discardImage;
        }

        /// <summary>
        /// Performs the user checking.
        /// </summary>
        /// <param name="askForUserConfirmation">if set to <c>true</c> [ask for user confirmation].</param>
        /// <param name="alsoDeleteImageFile">if set to <c>true</c> [also delete image file].</param>
        /// <returns><c>true</c> if the thumbnail has to be removed from gallery; otherwise <c>false</c></returns>
        private bool PerformUserChecking(bool askForUserConfirmation, bool alsoDeleteImageFile)
        {
            // Without a prompt this always returns true. With a prompt, only Yes proceeds. The
            // message shown depends on whether files will also be deleted.
            DialogResult confirm = DialogResult.Yes;
            bool doit = true;

            // Conditionally ask the user to confirm the delete action
            if (askForUserConfirmation)
            {
                if (askForUserConfirmation)
                {
                    if (alsoDeleteImageFile)
                    {
                        confirm = DisplayConfirmImageDelete();
                    }
                    else
                    {
                        confirm = DisplayConfirmThumbnailRemove();
                    }
                }
            }

            // Proceed if the user has confirmed the action
            doit = confirm == DialogResult.Yes;
            return doit;
        }

        /// <summary>
        /// Sets the thumbname and tool tip.
        /// </summary>
        /// <param name="filename">Path of the file.</param>
        /// <param name="imageThumb">The image thumb control.</param>
        internal void SetThumbnameAndToolTip(string filename, ImageThumbnailControl imageThumb)
        {
            imageThumb.ImageFilename = filename;
            // ShowFileExtensions controls the display name. For "C:\a\b.tif" the name is "b.tif"
            // or "b".
            imageThumb.ImageName = showFileExtensions ? Path.GetFileName(filename) : Path.GetFileNameWithoutExtension(filename);
            imageThumb.Name = imageThumb.ImageName;

            UpdateTooltip(imageThumb);
        }

        /// <summary>
        /// Updates the tooltip of the specified ImageThumbnailControl.
        /// </summary>
        /// <param name="imageThumb">The ImageThumbnailControl to update.</param>
        internal void UpdateTooltip(ImageThumbnailControl imageThumb)
        {
            imageThumb.TooltipText = GetThumbnailTooltip(imageThumb.ImageFilename);
        }

        private string GetThumbnailTooltip(string filename)
        {
            // Building the tooltip reads both image info and calibration from disk, so the cost
            // grows with the number of thumbnails refreshed.
            if (showTooltips)
            {
                var text = new StringBuilder();
                text.Append(imageIO.GetImageInfo(filename));

                Calibration calibration = CalibrationIO.LoadCalibration(filename);
                text.AppendFormat("\r\n{0}", calibration);

                return text.ToString();
            }

            return string.Empty;
        }

        internal void SendSelectedImagesToIM()
        {
            SendToIM();
        }

        /// <summary>
        /// Sends every selected thumbnail to the archive application as a new image entry with its
        /// calibration. Nothing is sent when the installed major version differs from
        /// DefaultIM.Version or cannot be read (-1). Any exception from the COM calls is logged and
        /// reported in one generic message box, so a failure partway leaves the images that were
        /// already added in the archive.
        /// </summary>
        private void SendToIM()
        {
            int imVersion = this.IMInstalledMajorVersion();

            if (-1 != imVersion)
            {
                if (DefaultIM.Version != imVersion)
                {
                    RALVONOMessageBox.Show("LAS is configured to use IM v{0} but you have a different version installed".FormatEx(DefaultIM.Version));
                    return;
                }

                string archiveName = "";

                try
                {
                    // A new COM application object is created on every send. It is stored in a
                    // field, so the previous instance is no longer referenced from here once this
                    // runs.
                    this.imageAccessApplication = new ImageAccess.ApplicationClass();

                    //IM starting...
                    this.imageAccessApplication.Activate();

                    //Prevent the splash screen being shown when no IM is open
                    this.imageAccessApplication.Visible = 0;

                    //Hook up IM to messages sent from LAS
                    this.imageAccessApplication.SetControllingWindowEx(
                        m_framework.GUIManager.GetMainForm().Handle.ToInt32(), 
                        RegisterCallbackMessage().ToString());

                    //Get the path of the archive last accessed by IM
                    this.imageAccessApplication.GetLastArchiveName(ref archiveName);

                    // Processing continues after this warning. An empty name then reaches
                    // OpenArchive or the name comparison below.
                    if (string.IsNullOrEmpty(archiveName))
                    {
                        RALVONOMessageBox.Show("Cannot open LAS images in Image Manager. To verify, in IM, go to: Edit -> Options -> IM macros and make sure that the 'OpenEntityID.mac' is present. And the 'Default archive to use when no archive passed from LAS' is defined. ", System.Windows.Forms.Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }

                    //Link to the currently open archive
                    var activeArchive = imageAccessApplication.ActiveArchive;
                    // ActiveArchive returns null when the COM object reports no open archive. In
                    // that case the named archive is opened without closing anything.
                    if (activeArchive == null)
                    {
                        // No archive open in IM -> Open the archive specified in Registry (or default if not defined). Or what is set by the GetLastArchiveName (which returns empty if property not defined in Registry!!)
                        this.archive = this.imageAccessApplication.OpenArchive(archiveName) as ImageAccess.Archive;
                    }
                    else if (string.Compare(archiveName, activeArchive.PathName, StringComparison.InvariantCultureIgnoreCase) != 0)
                    {
                        // archiveName returns the default LastOpen_archive which is different than the current archive (and that is not defined in the Registry settings)
                        // -> close existing an open the Default archive (notepad2 uses this for EM images)
                        // However, if the ActiveArchive is the same as the v, then we don't close the archive (notepad2 uses this for EM images)
                        activeArchive.Close();
                        this.archive = this.imageAccessApplication.OpenArchive(archiveName) as ImageAccess.Archive;
                    }
                    else
                    {
                        // Currently opened archive is the one defined in the registry ->strict equal with asterisk used 
                        this.archive = activeArchive as ImageAccess.Archive;
                    }

                    short folderCount;

                    //Extract a folder guaranteed to exist in a new archive i.e the last
                    //Open the default folder form view
                    //Connect to the currently open view of the archive
                    if (this.archive != null)
                    {
                        this.archiveView = this.archive.ActiveArchiveView as ImageAccess.ArchiveView;
                        if (this.archiveView != null)
                        {
                            // The last folder index is FolderCount() - 1. With 3 folders, index 2
                            // is used. A count of 0 gives -1, and the cast to short keeps -1.
                            folderCount = (short)(this.archiveView.FolderCount() - 1);

                            this.formView = this.archiveView.FormView(folderCount) as ImageAccess.FormView;
                        }
                    }
                    else
                    {
                        RALVONOMessageBox.Show("A problem occurred accessing the IM archive:\n{0}".FormatEx(archiveName));
                    }

                    //For each selected image add a new ID in IM and load the image into it
                    if (this.formView != null)
                    {
                        foreach (RALVONOThumbnail thumb in Thumbnails)
                        {
                            if (thumb.Selected)
                            {
                                var imageThumbnailControl = thumb as ImageThumbnailControl;
                                if (imageThumbnailControl != null)
                                {
                                    //Add a new ID in IM
                                    int imageIdx = this.formView.AddNewImage(imageThumbnailControl.ImageFilename);
                                    this.formView.EditDataSheet();

                                    //Load calibration into image in IM
                                    var calibration = CalibrationIO.LoadCalibration(imageThumbnailControl.ImageFilename);
                                    // The calibration is converted to micrometres before it is
                                    // passed on. The same value is passed for both axes of
                                    // SetCalibration.
                                    calibration = calibration.ConvertTo(UnitStrings.Microns);
                                    this.formView.SetCalibration(calibration.CalibrationValue, calibration.CalibrationValue);

                                    //Set the current ID in IM (imageIdx)
                                    this.formView.SetCurrentID(imageIdx);
                                    this.formView.SaveDataSheet();
                                }
                            }
                        }
                    }

                    //Refresh IM
                    this.archiveView.SetActiveViewType(5);
                    this.archiveView.SetActiveViewType(2);

                    //Bring the IM app to the fore
                    this.imageAccessApplication.Visible = 1;
                    // 2 is the value passed to the COM WindowState property to maximise the
                    // window.
                    this.imageAccessApplication.WindowState = 2; // Maximize the window
                }
                catch (Exception ex)
                {
                    this.Log(ex.ToString());
                    RALVONOMessageBox.Show("A problem occurred accessing the defined IM archive");
                }
            }
            else
            {
                this.Log("IM is not installed");
                RALVONOMessageBox.Show("IM is not installed");
            }
        }

        /// <summary>
        /// Determines the installed IM major version.
        /// </summary>
        /// <returns>-1 if failed to get; otherwise returns major version of IM</returns>
        private int IMInstalledMajorVersion()
        {
            int installedMajorVersion = -1;

            string installedVersion = string.Empty;

            // Get version of IM installed
            Microsoft.Win32.RegistryKey key = null;
            try
            {
                key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Imagic\ImageAccess\Setup");
            }
            catch (Exception ex)
            {
                this.Log(ex.ToString());
            }

            if ((null != key) && (null != key.GetValue("IM_InstallDirectory")))
            {
                installedVersion = key.GetValue("IM_InstallDirectory").ToString();
                // The executable name is appended directly with no separator, so the registry
                // value must end with a backslash. For example, "C:\IM\" becomes
                // "C:\IM\iaccess.exe".
                installedVersion += @"iaccess.exe";

                var versionInfo = FileVersionInfo.GetVersionInfo(installedVersion);

                installedMajorVersion = versionInfo.FileMajorPart;
            }

            return installedMajorVersion;
        }

        /// <summary>
        /// Registers a unique window message name so that the archive application can post messages
        /// back to the main form. Each call registers a new name.
        /// </summary>
        private uint RegisterCallbackMessage()
        {
            string message = Guid.NewGuid().ToString();
            return Native.RegisterWindowMessage(message);
        }

        private void Log(string format, params object[] args)
        {
            if (m_log == null)
            {
                m_log = new IxleNor("Gallery");
            }

            m_log.Trace(format, args);
        }

        /// <summary>
        /// Two thumbnails count as duplicates when both the display name and the tooltip text
        /// match.
        /// </summary>
        private bool ThumbnailAlreadyInGallery(RALVONOThumbnail thumb)
        {
            bool thumbnailFound = false;
            foreach (RALVONOThumbnail item in Thumbnails)
            {
                if (item.ImageName == thumb.ImageName && item.TooltipText == thumb.TooltipText)
                {
                    thumbnailFound = true;
                    break;
                }
            }

            return thumbnailFound;
        }

        internal void QueueThumbnailForProcessing(ImageThumbnailControl imageThumbnailControl)
        {
            m_fileSearch.QueueThumbnailForProcessing(imageThumbnailControl);
        }

        #region Properties

        #region IImageGallery Properties

        #region Collection Properties

        /// <summary>
        /// Gets or sets the currently active thumbnail
        /// </summary>
        public IImageThumbnail ActiveThumbnail
        {
            get
            {
                int id = SelectedIndex;
                IImageThumbnail activeThumb = null;

                // SelectedIndex is trusted only if it is in range and the thumbnail there is
                // marked IsActive. Otherwise there is no active thumbnail.
                if (id >= 0 && Thumbnails.Count > id)
                {
                    activeThumb = Thumbnails[id] as IImageThumbnail;
                    if (activeThumb as RALVONOThumbnail != null && !(activeThumb as RALVONOThumbnail).IsActive)
                    {
                        return null;
                    }
                }

                return activeThumb;
            }

            set
            {
                // Setting null clears IsActive on the previous thumbnail but does not reset
                // previousActiveThumbnail.
                if (value == null)
                {
                    if (previousActiveThumbnail != null)
                    {
                        this.OnActiveThumbnailChanging(this, new EventArgs());

                        RALVONOThumbnail oldActiveThumb = previousActiveThumbnail as RALVONOThumbnail;
                        if (oldActiveThumb != null)
                        {
                            oldActiveThumb.IsActive = false;
                        }

                        this.OnActiveThumbnailChanged(this, new EventArgs());
                    }
                }
                else
                {
                    int id = this.Thumbnails.IndexOf(value as RALVONOThumbnail);

                    if (id >= 0)
                    {
                        // The Changed event fires once when the value really changes and once more
                        // in every case. A real change raises it twice, and re-activating the same
                        // thumbnail raises it once. Values not in the gallery are ignored.
                        if (previousActiveThumbnail != value)
                        {
                            this.OnActiveThumbnailChanging(this, EventArgs.Empty);
                            previousActiveThumbnail = value;

                            this.UnselectAll();
                            this.MakeThumbnailSelected(Thumbnails[id]);
                            this.ScrollToActiveThumb();

                            this.OnActiveThumbnailChanged(this, new EventArgs());
                        }

                        // if the currently selected thumb is activated, just fire event
                        this.OnActiveThumbnailChanged(this, new EventArgs());
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the last selected thumb name
        /// </summary>
        /// <value>
        /// The active thumbnail image name.
        /// </value>
        public string ActiveThumbnailImageName
        {
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    return;
                }

                // Setting the name queues the file for asynchronous loading. Null or empty values
                // are ignored, and the property has no getter.
                this.Add(value);
            }
        }
        /// <summary>
        /// Gets the list of selected thumbnails
        /// </summary>
        public ArrayList SelectedThumbnails
        {
            get { return this.SelectedItems; }
        }

        /// <summary>
        /// Optionally save the selection list.
        /// </summary>
        /// <param name="saveSelection">
        /// The save Selection.
        /// </param>
        /// <returns>
        /// </returns>
        public ArrayList SelectedThumbnails2(bool saveSelection)
        {
            // When saveSelection is true, the saved states are replaced in the same pass.
            // Duplicate file names throw, as in SaveSelectedStatesOfAllThumbnails.
            ArrayList selectedThumbs = new ArrayList();

            if (saveSelection)
            {
                if (thumbnailSelectedStates == null)
                {
                    thumbnailSelectedStates = new Hashtable();
                }
                else
                {
                    thumbnailSelectedStates.Clear();
                }
            }

            foreach (RALVONOThumbnail thumbnail in Thumbnails)
            {
                if (thumbnail.Selected)
                {
                    selectedThumbs.Add(thumbnail);
                }

                // Optionally save...
                if (saveSelection)
                {
                    ImageThumbnailControl imageThumbnailControl = thumbnail as ImageThumbnailControl;
                    if (imageThumbnailControl != null)
                    {
                        thumbnailSelectedStates.Add(imageThumbnailControl.ImageFilename, thumbnail.Selected);
                    }
                }
            }

            return selectedThumbs;
        }

        /// <summary>
        /// Gets the list of all thumbnails.
        /// </summary>
        public ArrayList AllThumbnails
        {
            get
            {
                var thumbs = new ArrayList(Thumbnails);
                return thumbs;
            }
        }

        /// <summary>
        /// Sets a value indicating whether all thumbnails are selected.
        /// </summary>
        public bool AllThumbnailsSelected
        {
            set
            {
                SelectAllThumbnailControls(value);
            }
        }
        #endregion Collection Properties

        #region Get Interface Methods

        /// <summary>
        /// Gets an enumerator that can iterate through a collection.
        /// </summary>
        /// <returns>An IEnumerator interface that can iterate through a collection.</returns>
        public IEnumerator GetEnumerator()
        {
            // Returns a snapshot of the thumbnails, so the gallery can change while the result is
            // being enumerated. Non-image thumbnails are skipped.
            var collection = new ArrayList();
            foreach (RALVONOThumbnail thumbnail in Thumbnails)
            {
                var imageThumbnail = thumbnail as IImageThumbnail;
                if (imageThumbnail != null)
                {
                    collection.Add(imageThumbnail);
                }
            }

            return collection.GetEnumerator();
        }
        #endregion Get Interface Methods

        #region Add Methods

        /// <summary>
        /// Adds the specified image filename as a thumbnail into the gallery.
        /// The thumbnail will not be created synchronously.
        /// </summary>
        /// <param name="filename">The full path to the image filename.</param>
        public void Add(string filename)
        {
            m_fileSearch.AddFileToQueue(filename);
        }
        #endregion

        #region Remove Methods

        /// <summary>
        /// Removes a thumbnail from the gallery.
        /// </summary>
        /// <param name="thumbnail">IImageThumbnail.</param>
        public void Remove(IImageThumbnail thumbnail)
        {
            bool askForUserConfirmation = true;

            this.Remove(thumbnail, askForUserConfirmation);
        }

        /// <summary>
        /// Removes the specified thumbnails from the gallery.
        /// </summary>
        /// <param name="thumbnails">ArrayList of IImageThumbnail to be removed.</param>
        public void Remove(ArrayList thumbnails)
        {
            bool askForUserConfirmation = true;

            this.Remove(thumbnails, askForUserConfirmation);
        }

        /// <summary>
        /// Removes the selected thumbnails from the gallery.
        /// </summary>
        /// <returns>ArrayList of IImageThumbnail</returns>
        public ArrayList RemoveSelectedThumbnails()
        {
            bool askForUserConfirmation = true;

            return this.RemoveSelectedThumbnails(askForUserConfirmation);
        }

        /// <summary>
        ///  Removes all thumbnails from the gallery.
        /// </summary>
        /// <returns>ArrayList of IImageThumbnail</returns>
        public ArrayList RemoveAllThumbnails()
        {
            bool askForUserConfirmation = true;

            return this.RemoveAllThumbnails(askForUserConfirmation);
        }

        /// <summary>
        /// Removes a thumbnail from the gallery.
        /// </summary>
        /// <param name="thumbnail">IImageThumbnail.</param>
        /// <param name="askForUserConfirmation">
        /// If set to <c>true</c> asks for user confirmation.
        /// </param>
        public void Remove(IImageThumbnail thumbnail, bool askForUserConfirmation)
        {
            bool alsoDeleteImageFile = false;

            this.Remove(thumbnail, askForUserConfirmation, alsoDeleteImageFile);
        }

        /// <summary>
        /// Removes the specified thumbnails from the gallery.
        /// </summary>
        /// <param name="thumbnails">ArrayList of IImageThumbnail to be removed.</param>
        /// <param name="askForUserConfirmation">
        /// If set to <c>true</c> asks for user confirmation.
        /// </param>
        public void Remove(ArrayList thumbnails, bool askForUserConfirmation)
        {
            bool alsoDeleteImageFile = false;

            this.Remove(thumbnails, askForUserConfirmation, alsoDeleteImageFile);
        }

        /// <summary>
        /// Removes the selected thumbnails from the gallery.
        /// </summary>
        /// <param name="askForUserConfirmation">
        /// If set to <c>true</c> asks for user confirmation.
        /// </param>
        /// <returns>ArrayList of IImageThumbnail</returns>
        public ArrayList RemoveSelectedThumbnails(bool askForUserConfirmation)
        {
            bool alsoDeleteImageFile = false;

            return this.RemoveSelectedThumbnails(askForUserConfirmation, alsoDeleteImageFile);
        }

        /// <summary>
        /// Removes all thumbnails from the gallery.
        /// </summary>
        /// <param name="askForUserConfirmation">
        /// If set to <c>true</c> asks for user confirmation.
        /// </param>
        /// <returns>ArrayList of IImageThumbnail</returns>
        public ArrayList RemoveAllThumbnails(bool askForUserConfirmation)
        {
            bool alsoDeleteImageFile = false;

            return this.RemoveAllThumbnails(
              askForUserConfirmation,
              alsoDeleteImageFile);
        }

        /// <summary>
        /// Removes a thumbnail from the gallery.
        /// </summary>
        /// <param name="thumbnail">IImageThumbnail.</param>
        /// <param name="askForUserConfirmation">
        /// If set to <c>true</c> asks for user confirmation.
        /// </param>
        /// <param name="alsoDeleteImageFile">
        /// If set to <c>true</c> also deletes the image file.
        /// </param>
        public void Remove(
          IImageThumbnail thumbnail,
          bool askForUserConfirmation,
          bool alsoDeleteImageFile)
        {
            var removeList = new ArrayList();

            var imageThumbnailControl = thumbnail as RALVONOThumbnail;

            // If the thumbnail is part of this gallery
            // and if we are to remove it
            if (Thumbnails.Contains(imageThumbnailControl) && PerformUserCheckingAndFileDelete(
                thumbnail,
                askForUserConfirmation,
                alsoDeleteImageFile))
            {
                removeList.Add(thumbnail);
                Thumbnails.Remove(imageThumbnailControl);

                if (this.ContentsChanged != null)
                {
                    this.ContentsChanged(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Removes the specified thumbnails from the gallery.
        /// </summary>
        /// <param name="thumbnails">ArrayList of IImageThumbnail to be removed.</param>
        /// <param name="askForUserConfirmation">
        /// If set to <c>true</c> asks for user confirmation.
        /// </param>
        /// <param name="alsoDeleteImageFile">
        /// If set to <c>true</c> also deletes the image file.
        /// </param>
        public void Remove(
          ArrayList thumbnails,
          bool askForUserConfirmation,
          bool alsoDeleteImageFile)
        {
            var removeList = new ArrayList();

            SuspendLayout();

            // With confirmation enabled, the user is asked once for each thumbnail in the list.
            // ContentsChanged fires once, and only if something was removed.
            foreach (IImageThumbnail thumbnail in thumbnails)
            {
                // If the thumbnail is part of this gallery
                // and if we are to remove it
                if (Thumbnails.Contains(thumbnail as RALVONOThumbnail) && PerformUserCheckingAndFileDelete(
                    thumbnail,
                    askForUserConfirmation,
                    alsoDeleteImageFile))
                {
                    removeList.Add(thumbnail);
                }
            }

            if (removeList.Count > 0)
            {
                Thumbnails.RemoveRange(removeList);

                if (ContentsChanged != null)
                {
                    ContentsChanged(this, EventArgs.Empty);
                }
            }

            ResumeLayout();
        }

        /// <summary>
        /// Removes the selected thumbnails from the gallery.
        /// </summary>
        /// <param name="askForUserConfirmation">
        /// If set to <c>true</c> asks for user confirmation.
        /// </param>
        /// <param name="alsoDeleteImageFile">
        /// If set to <c>true</c> also deletes the image file.
        /// </param>
        /// <returns>ArrayList of IImageThumbnail</returns>
        public ArrayList RemoveSelectedThumbnails(
          bool askForUserConfirmation,
          bool alsoDeleteImageFile)
        {
            // A list of thumbnails to be removed as a group when done
            var removeList = new ArrayList();

            // The user is asked once for the whole selection. Each file is deleted before its
            // thumbnail is removed, and deletion errors are only logged.
            if (PerformUserChecking(askForUserConfirmation, alsoDeleteImageFile))
            {
                foreach (RALVONOThumbnail thumbnail in Thumbnails)
                {
                    if (thumbnail.Selected)
                    {
                        var imageThumbnailControl = thumbnail as IImageThumbnail;

                        if (imageThumbnailControl != null)
                        {
                            if (alsoDeleteImageFile)
                            {
                                DeleteImageFile(imageThumbnailControl.ImageFilename);
                            }

                            removeList.Add(imageThumbnailControl);
                        }
                    }
                }
            }

            if (removeList.Count > 0)
            {
                try
                {
                    // Remove the thumbnails from the gallery
                    SuspendLayout();
                    Thumbnails.RemoveRange(removeList);
                }
                finally
                {
                    ResumeLayout();

                    // Notify the Legacy Gallery thumbnails were removed
                    if (ContentsChanged != null)
                    {
                        ContentsChanged(this, EventArgs.Empty);
                    }
                }
            }

            return removeList;
        }

        /// <summary>
        /// Removes all thumbnails from the gallery.
        /// </summary>
        /// <param name="askForUserConfirmation">
        /// If set to <c>true</c> asks for user confirmation.
        /// </param>
        /// <param name="alsoDeleteImageFile">
        /// If set to <c>true</c> also deletes the image file.
        /// </param>
        /// <returns>ArrayList of IImageThumbnail</returns>
        public ArrayList RemoveAllThumbnails(
          bool askForUserConfirmation,
          bool alsoDeleteImageFile)
        {
            // The file search is stopped before the prompt, so it stays stopped even if the user
            // declines.
            m_fileSearch.StopFileSearch();

            // A list of thumbnails to be removed as a group when done
            var removeList = new ArrayList();

            if (PerformUserChecking(askForUserConfirmation, alsoDeleteImageFile))
            {
                foreach (RALVONOThumbnail thumbnail in Thumbnails)
                {
                    var imageThumbnailControl = thumbnail as IImageThumbnail;

                    if (imageThumbnailControl != null)
                    {
                        if (alsoDeleteImageFile)
                        {
                            DeleteImageFile(imageThumbnailControl.ImageFilename);
                        }

                        removeList.Add(imageThumbnailControl);
                    }
                }
            }

            // Remove the thumbnails from the gallery
            if (removeList.Count > 0)
            {
                // ClearAll removes every thumbnail, including non-image ones that were not added
                // to removeList.
                ClearAll();

                // Notify the Legacy Gallery thumbnails were removed
                if (ContentsChanged != null)
                {
                    ContentsChanged(this, EventArgs.Empty);
                }
            }

            return removeList;
        }

        #endregion Remove Methods 

        #endregion IImageGallery Properties

        #region General Interface methods 

        /// <summary>
        /// Adds a thumbnail control to the collection.
        /// </summary>
        /// <param name="thumbs">Collection of thumbnails control to add.</param>
        public void AddRange(ThumbnailCollection thumbs)
        {
            foreach (RALVONOThumbnail thumb  in thumbs)
            {
                Thumbnails.Add(thumb);
            }

            if (ContentsChanged != null)
            {
                ContentsChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// Populate the gallery with all of the valid file thumbnails from
        /// the root specified in the given folder.
        /// </summary>
        /// <param name="root">
        /// The root.
        /// </param>
        /// <param name="recursive">
        /// The recursive.
        /// </param>
        public void AddImagesFromFolder(string root, bool recursive)
        {
            m_fileSearch.AddImagesFromFolder(root, recursive);
        }

        /// <summary>
        /// Populate the gallery with all of the files in the list.
        /// </summary>
        /// <param name="filenames">
        /// The filenames.
        /// </param>
        public void AddFilesFromList(List<string> filenames)
        {
            m_fileSearch.AddFilesToQueue(filenames.ToArray());
        }

        /// <summary>
        /// Removes files from the gallery specified by the given list.
        /// </summary>
        /// <param name="files">
        /// The files.
        /// </param>
        public void RemoveFilesInList(IList<string> files)
        {
            // Every item in Thumbnails is cast to ImageThumbnailControl, so any other kind of
            // thumbnail throws here. The file names are matched exactly, including case.
            var list = new ArrayList(files.Count);

            foreach (ImageThumbnailControl thumb in Thumbnails)
            {
                if (files.Contains(thumb.ImageFilename))
                {
                    list.Add(thumb);
                }
            }

            Thumbnails.RemoveRange(list);
            this.Invalidate(true);
        }

        /// <summary>
        /// Refreshes thumbnail.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <returns>True if found the thumbnail in the gallery and was able to refresh it; otherwise False.</returns>
        public bool RefreshThumbnail(string fileName)
        {
            ImageThumbnailControl imageThumbnailControl = null;

            // The active thumbnail is checked first to avoid scanning the list. The comparison is
            // case-sensitive, unlike GetThumbnail. Recreate forces a rebuild on the search thread.
            if (ActiveThumbnail != null && ActiveThumbnail.ImageFilename == fileName)
            {
                imageThumbnailControl = ActiveThumbnail as ImageThumbnailControl;
            }

            if (imageThumbnailControl == null)
            {
                IImageThumbnail imageThumb = null;
                foreach (object thumb in Thumbnails)
                {
                    imageThumb = thumb as IImageThumbnail;

                    if (imageThumb != null && imageThumb.ImageFilename == fileName)
                    {
                        imageThumbnailControl = imageThumb as ImageThumbnailControl;
                        break;
                    }
                }
            }

            if (imageThumbnailControl != null)
            {
                imageThumbnailControl.Recreate = true;
                QueueThumbnailForProcessing(imageThumbnailControl);

                return true;
            }

            return false;
        }

        #region Show properties

        /// <summary>
        /// Gets or sets a value indicating whether to [show file extensions].
        /// </summary>
        /// <value>
        /// <c>true</c> if [show file extensions]; otherwise, <c>false</c>.
        /// </value>
        public bool ShowFileExtensions
        {
            get
            {
                return this.showFileExtensions;
            }

            set
            {
                if (value != this.showFileExtensions)
                {
                    this.showFileExtensions = value;

                    // Only display names are updated. Name, which SetThumbnameAndToolTip sets to
                    // the display name, keeps its old value.
                    foreach (ImageThumbnailControl thumb in Thumbnails)
                    {
                        thumb.ImageName = this.showFileExtensions ? Path.GetFileName(thumb.ImageFilename) : Path.GetFileNameWithoutExtension(thumb.ImageFilename);
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [show tooltips].
        /// </summary>
        /// <value>
        /// <c>true</c> if [show tooltips]; otherwise, <c>false</c>.
        /// </value>
        public bool ShowTooltips
        {
            get
            {
                return this.showTooltips;
            }

            set
            {
                if (value != this.showTooltips)
                {
                    this.showTooltips = value;
                    foreach (ImageThumbnailControl thumb in Thumbnails)
                    {
                        thumb.TooltipText = this.GetThumbnailTooltip(thumb.ImageFilename);
                    }
                }
            }
        }

        #endregion Show properties

        #endregion General Interface methods

        #endregion Properties

        /// <summary>
        /// Enables the menu item rename.
        /// </summary>
        /// <param name="bState">if set to <c>true</c> [state].</param>
        public void EnableMenuItemRename(bool bState)
        {
            this.galleryRenameMenuItem.Enabled = bState;
        }

        /// <summary>
        /// Enables the menu item clear.
        /// </summary>
        /// <param name="bState">if set to <c>true</c> [state].</param>
        public void EnableMenuItemClear(bool bState)
        {
            this.galleryClearMenuItem.Enabled = bState;
        }

        // METHODS ADDED SO THAT APP AWARENESS CAN BE ADDED IN THE FRAMEWORK AND RUN-TIME
        // DISABLING/HIDING OF MENU ITEMS CAN BE TURNED OFF BASED ON WHAT APP IS USING THE GALLERY.
        #region Methods added to manage menu items and caption

        /// <summary>
        /// Sets the Gallery Caption text.
        /// </summary>
        /// <param name="sCaptionText">The caption text.</param>
        public void SetGalleryCaptionText(string sCaptionText)
        {
            this.Text = sCaptionText;
            this.Refresh();
        }

        /// <summary>
        /// Shows the menu item send to IM.
        /// </summary>
        /// <param name="bState">if set to <c>true</c> [state].</param>
        public void ShowMenuItemSendToIM(bool bState)
        {
            this.galleryExportSendToMenuItem.Visible = bState;
            this.Refresh();
        }

        /// <summary>
        /// Called when on thumbnail get selected
        /// NOTE: This event will called even the thumbnail is selected in code
        /// </summary>
        public event EventHandler<ThumbnailSelectionEventArgs> OnThumbnailSelected;

        private void RaiseOnThumbnailSelected(int selectedThumbnailCount)
        {
            var handler = this.OnThumbnailSelected;
            if (handler != null)
            {
                handler(this, new ThumbnailSelectionEventArgs(selectedThumbnailCount));
            }
        }

        /// <summary>
        /// Selects (or deselects) all of the thumbnail controls.
        /// </summary>
        /// <param name="isSelected">
        /// The is Selected.
        /// </param>
        private void SelectAllThumbnailControls(bool isSelected)
        {
            foreach (RALVONOThumbnail thumbnail in Thumbnails)
            {
                MakeThumbnailSelected(thumbnail, isSelected);
            }

            RaiseOnThumbnailSelected(SelectedThumbnails.Count);
            Refresh();
        }

        /// <summary>
        /// Gets or sets a value indicating whether [refresh thumbnail menu item enabled].
        /// </summary>
        public bool RefreshThumbnailMenuItemEnabled
        {
            get
            {
                return this.galleryRefreshThumbMenuItem.Enabled;
            }

            set
            {
                this.galleryRefreshThumbMenuItem.Enabled = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [context menu enabled].
        /// </summary>
        public bool ContextMenuEnabled
        {
            get
            {
                return this.RALVONOContextMenu != null;
            }

            set
            {
                // The same menu instance is assigned to each thumbnail control, so enabling or
                // disabling it affects all of them at once.
                var contextMenu = value ? this.galleryContextMenu : null;

                if (contextMenu != this.RALVONOContextMenu)
                {
                    this.RALVONOContextMenu = contextMenu;

                    // Set the context menus of the thumbnail controls
                    foreach (ImageThumbnailControl thumbnailControl in this.Thumbnails)
                    {
                        thumbnailControl.RALVONOContextMenu = contextMenu;
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [select all menu item enabled].
        /// </summary>
        public bool SelectAllMenuItemEnabled
        {
            get
            {
                return this.gallerySelectAllMenuItem.Enabled;
            }

            set
            {
                this.gallerySelectAllMenuItem.Enabled = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [deselect all menu item enabled].
        /// </summary>
        public bool DeselectAllMenuItemEnabled
        {
            get
            {
                return this.galleryDeselectMenuItem.Enabled;
            }

            set
            {
                this.galleryDeselectMenuItem.Enabled = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [delete menu item enabled].
        /// </summary>
        public bool DeleteMenuItemEnabled
        {
            get
            {
                return this.galleryDeleteMenuItem.Enabled;
            }

            set
            {
                this.galleryDeleteMenuItem.Enabled = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [clear menu item enabled].
        /// </summary>
        public bool ClearMenuItemEnabled
        {
            get
            {
                return this.galleryClearMenuItem.Enabled;
            }

            set
            {
                this.galleryClearMenuItem.Enabled = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [OpenMenuItem enabled].
        /// </summary>
        public bool OpenMenuItemEnabled
        {
            get
            {
                return this.galleryOpenMenuItem.Enabled;
            }

            set
            {
                this.galleryOpenMenuItem.Enabled = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [CopyToMenuItem enabled].
        /// </summary>
        public bool CopyToMenuItemEnabled
        {
            get
            {
                return this.galleryExportCopyToMenuItem.Enabled;
            }

            set
            {
                this.galleryExportCopyToMenuItem.Enabled = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [ImportMenuItem enabled].
        /// </summary>
        public bool ImportMenuItemEnabled
        {
            get
            {
                return this.galleryImportMenuItem.Enabled;
            }

            set
            {
                this.galleryImportMenuItem.Enabled = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [send to IM menu item enabled].
        /// </summary>
        public bool SendToIMMenuItemEnabled
        {
            get
            {
                return this.galleryExportSendToMenuItem.Enabled;
            }

            set
            {
                this.galleryExportSendToMenuItem.Enabled = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [rename menu item enabled].
        /// </summary>
        public bool RenameMenuItemEnabled
        {
            get
            {
                return this.galleryRenameMenuItem.Enabled;
            }

            set
            {
                this.galleryRenameMenuItem.Enabled = value;
            }
        }

        /// <summary>
        /// Enable/disable all context menu items
        /// </summary>
        /// <param name="enable">Desired state for the menu items</param>
        public void EnableAllContextMenuItems(bool enable)
        {
            foreach (MenuCommand item in this.galleryContextMenu.MenuCommands)
            {
                item.Enabled = enable;
            }
        }

        #endregion Methods added to manage menu items and caption

        /// <summary>
        /// Occurs immediately before the shortcut menu is displayed.
        /// </summary>
        internal event EventHandler ContextMenuPopup;

        /// <summary>
        /// Called when [context menu popup].
        /// </summary>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        protected void OnContextMenuPopup(EventArgs e)
        {
            if (ContextMenuPopup != null)
            {
                ContextMenuPopup(this, e);
            }
        }

        /// <summary>
        /// Handles the Popup event of the galleryContextMenu control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void galleryContextMenu_Popup(object sender, EventArgs e)
        {
            OnContextMenuPopup(EventArgs.Empty);
        }

        /// <summary>
        /// Handles the Click event of the galleryDeleteMenuItem.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void galleryDeleteMenuItem_Click(object sender, EventArgs e)
        {
            this.RemoveSelectedThumbnails(true, true);
        }

        /// <summary>
        /// Handles the Click event of the gallerySelectAllMenuItem control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void gallerySelectAllMenuItem_Click(object sender, EventArgs e)
        {
            this.AllThumbnailsSelected = true;
        }

        /// <summary>
        /// Handles the Click event of the galleryDeselectMenuItem control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void galleryDeselectMenuItem_Click(object sender, EventArgs e)
        {
            this.AllThumbnailsSelected = false;
        }

        /// <summary>
        /// Handles the Click event of the galleryClearMenuItem control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void galleryClearMenuItem_Click(object sender, EventArgs e)
        {
            bool askForUserConfirmation = true;
            bool alsoDeleteImageFile = false;

            this.RemoveSelectedThumbnails(askForUserConfirmation, alsoDeleteImageFile);
        }

        /// <summary>
        /// Called when [open image in third party application].
        /// </summary>
        public event EventHandler OpenImageInThirdPartyApp;

        /// <summary>
        /// Handles the Click event of the galleryOpenMenuItem control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void galleryOpenMenuItem_Click(object sender, EventArgs e)
        {
            if (this.OpenImageInThirdPartyApp != null)
            {
                this.OpenImageInThirdPartyApp(this, new EventArgs());
            }
        }

        /// <summary>
        /// Handles the Click event of the galleryExportCopyToMenuItem control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void galleryExportCopyToMenuItem_Click(object sender, EventArgs e)
        {
            // A file is copied only when its target differs from its source, ignoring case. An
            // existing target is overwritten unless the user answers No.
            string exportFolder = ImageIO.GetFolderLocation(string.Empty);
            if (!string.IsNullOrEmpty(exportFolder))
            {
                exportFolder = Path.GetFullPath(exportFolder);
                foreach (ImageThumbnailControl selectedThumb in this.SelectedThumbnails)
                {
                    var newExportFile = Path.Combine(exportFolder, Path.GetFileName(selectedThumb.ImageFilename));
                    if (!string.Equals(newExportFile, selectedThumb.ImageFilename, StringComparison.InvariantCultureIgnoreCase))
                    {
                        if (!File.Exists(newExportFile) || RALVONOMessageBox.Show(string.Format(ImageGalleryStrings.CopyImagesTo_OverwriteExistingImageMessage, selectedThumb.ImageName, Environment.NewLine), ImageGalleryStrings.CopyImagesTo_Title, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) != DialogResult.No)
                        {
                            ImageIO.CopyImageFileAndRelatedFiles(selectedThumb.ImageFilename, newExportFile, true);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Called when [send images to IM].
        /// </summary>
        internal event EventHandler SendImagesToIM;

        /// <summary>
        /// Handles the Click event of the galleryExportSendToMenuItem control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void galleryExportSendToMenuItem_Click(object sender, EventArgs e)
        {
            if (this.SendImagesToIM != null)
            {
                this.SendImagesToIM(this, new EventArgs());
            }
        }

        /// <summary>
        /// Handles the Click event of the galleryRenameMenuItem control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void galleryRenameMenuItem_Click(object sender, EventArgs e)
        {
            var imageThumb = ActiveThumbnail as ImageThumbnailControl;
            if (imageThumb != null)
            {
                var form = new RenameThumbnailForm(imageThumb.ImageFilename);
                Form mainForm = null;
                if (this.m_framework != null)
                {
                    mainForm = this.m_framework.GUIManager.GetMainForm();
                }

                // On OK, the thumbnail is updated to the name returned by the dialog and
                // ImageRenamed is raised. This code does not rename the file on disk.
                if (form.ShowDialog(mainForm) == DialogResult.OK)
                {
                    SetThumbnameAndToolTip(form.Filename, imageThumb);
                    this.OnThumbnailRenamed(imageThumb);
                }
            }
        }

        private void OnThumbnailRenamed(ImageThumbnailControl thumb)
        {
            if (this.ImageRenamed != null)
            {
                this.ImageRenamed(this, new ImageRenamedEventArgs(thumb));
            }
        }

        /// <summary>
        /// Handles the Click event of the galleryRefreshThumbMenuItem control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void galleryRefreshThumbMenuItem_Click(object sender, EventArgs e)
        {
            foreach (IImageThumbnail thumb in this.SelectedThumbnails)
            {
                this.RefreshThumbnail(thumb.ImageFilename);
            }
        }

        /// <summary>
        /// Initializes the Context Menu for the Gallery
        /// </summary>
        private void AddGalleryContextMenu()
        {
            // Each menu item is rebuilt from the resource strings. Because these calls come from
            // the constructor, theResourceManager must already be created by InitDataMember.
            if (this.galleryContextMenu == null)
            {
                this.galleryContextMenu = new RALVONOContextMenu();
            }

            if (this.galleryContextMenu != null)
            {
                this.galleryContextMenu.MenuCommands.Clear();

                this.gallerySelectAllMenuItem = new MenuCommand();
                this.gallerySelectAllMenuItem.Text = this.theResourceManager.GetString("SelectAll");

                this.gallerySelectAllMenuItem.Click += new EventHandler(this.gallerySelectAllMenuItem_Click);
                this.galleryContextMenu.MenuCommands.Add(this.gallerySelectAllMenuItem);

                this.galleryDeselectMenuItem = new MenuCommand();
                this.galleryDeselectMenuItem.Text = this.theResourceManager.GetString("Deselect");

                this.galleryDeselectMenuItem.Click += new EventHandler(this.galleryDeselectMenuItem_Click);
                this.galleryContextMenu.MenuCommands.Add(this.galleryDeselectMenuItem);

                this.galleryDeleteMenuItem = new MenuCommand();
                this.galleryDeleteMenuItem.Text = this.theResourceManager.GetString("Delete");

                this.galleryDeleteMenuItem.Click += new EventHandler(this.galleryDeleteMenuItem_Click);
                this.galleryContextMenu.MenuCommands.Add(this.galleryDeleteMenuItem);

                this.galleryClearMenuItem = new MenuCommand();
                this.galleryClearMenuItem.Text = this.theResourceManager.GetString("Clear");

                this.galleryClearMenuItem.Click += new EventHandler(this.galleryClearMenuItem_Click);
                this.galleryContextMenu.MenuCommands.Add(this.galleryClearMenuItem);

                this.galleryOpenMenuItem = new MenuCommand();
                this.galleryOpenMenuItem.Text = this.theResourceManager.GetString("Open");

                this.galleryOpenMenuItem.Click += new EventHandler(this.galleryOpenMenuItem_Click);
                this.galleryContextMenu.MenuCommands.Add(this.galleryOpenMenuItem);

                this.galleryExportCopyToMenuItem = new MenuCommand();
                this.galleryExportCopyToMenuItem.Text = this.theResourceManager.GetString("CopyTo");

                this.galleryExportCopyToMenuItem.Click += new EventHandler(this.galleryExportCopyToMenuItem_Click);
                this.galleryContextMenu.MenuCommands.Add(this.galleryExportCopyToMenuItem);

                this.galleryImportMenuItem = new MenuCommand();
                this.galleryImportMenuItem.Text = this.theResourceManager.GetString("Import");

                this.galleryImportMenuItem.Click += new EventHandler(this.galleryImportMenuItem_Click);
                this.galleryContextMenu.MenuCommands.Add(this.galleryImportMenuItem);

                this.galleryExportSendToMenuItem = new MenuCommand();
                this.galleryExportSendToMenuItem.Text = this.theResourceManager.GetString("SendTo");

                this.galleryExportSendToMenuItem.Click += new EventHandler(this.galleryExportSendToMenuItem_Click);
                this.galleryContextMenu.MenuCommands.Add(this.galleryExportSendToMenuItem);

                this.galleryRenameMenuItem = new MenuCommand();
                this.galleryRenameMenuItem.Text = this.theResourceManager.GetString("Rename");

                this.galleryRenameMenuItem.Click += new EventHandler(this.galleryRenameMenuItem_Click);
                this.galleryContextMenu.MenuCommands.Add(this.galleryRenameMenuItem);

                this.galleryRefreshThumbMenuItem = new MenuCommand();
                this.galleryRefreshThumbMenuItem.Text = this.theResourceManager.GetString("RefreshThumbnail");

                this.galleryRefreshThumbMenuItem.Click += new EventHandler(galleryRefreshThumbMenuItem_Click);
                this.galleryContextMenu.MenuCommands.Add(this.galleryRefreshThumbMenuItem);

                this.galleryContextMenu.Popup += new EventHandler(this.galleryContextMenu_Popup);

                this.RALVONOContextMenu = this.galleryContextMenu;
            }
        }

        /// <summary>
        /// Gets the name of the gallery worksheet settings file.
        /// </summary>
        /// <returns>gallery settings file path.</returns>
        private string GetThumbSettingFilePath()
        {
            // Uses m_framework, so calling this on an instance built with the parameterless
            // constructor throws a NullReferenceException.
            var thumbSettingsFile = Path.Combine(this.m_framework.UserAppDataPath, GALLERY_SETTINGS_FILE);
            thumbSettingsFile = FileHelper.AddCultureToPath(thumbSettingsFile);

            return thumbSettingsFile;
        }

        /// <summary>
        /// Handles the Click event of the galleryImportMenuItem control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void galleryImportMenuItem_Click(object sender, EventArgs e)
        {
            if (this.ImportImages != null)
            {
                this.ImportImages(this, new EventArgs());
            }
        }

        /// <summary>
        /// Called when [import images].
        /// </summary>
        internal event EventHandler ImportImages;

        /// <summary>
        /// Handles the DragDrop event of the ImageGalleryControl control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="DragEventArgs"/> instance containing the event data.</param>
        private void ImageGalleryControl_DragDrop(object sender, DragEventArgs e)
        {
            // Drops are accepted only while Import is enabled. Each path is turned into a full
            // path and queued, and folders are not expanded here.
            if (this.ImportMenuItemEnabled)
            {
                var indexer = 0;
                long count = -1;

                Cursor.Current = Cursors.WaitCursor;
                try
                {
                    if (e.Data.GetDataPresent(DataFormats.FileDrop))
                    {
                        var filePaths = e.Data.GetData(DataFormats.FileDrop) as Array;
                        if (filePaths != null)
                        {
                            count = filePaths.Length;
                        }

                        Cursor.Current = Cursors.WaitCursor;

                        indexer = 0;

                        while (indexer < count)
                        {
                            var fullpath = new FileInfo((string)filePaths.GetValue(indexer));
                            this.Add(fullpath.FullName);
                            indexer++;
                        }
                    }
                }
                finally
                {
                    Cursor.Current = Cursors.Default;
                }
            }
        }

        /// <summary>
        /// Handles the DragEnter event of the ImageGalleryControl control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="DragEventArgs"/> instance containing the event data.</param>
        private void ImageGalleryControl_DragEnter(object sender, DragEventArgs e)
        {
            if (this.ImportMenuItemEnabled)
            {
                e.Effect = DragDropEffects.Copy;
            }
        }

        /// <summary>
        /// Scrollbar Endscrol event handling to make it repaint control
        /// so it isn't left mid way
        /// </summary>
        /// <param name="sender">Origin of event (ignored)</param>
        /// <param name="e">Event arguments (ignored)</param>
        private void Scrollbar_EndScroll(object sender, EventArgs e)
        {
            this.Invalidate();
        }

        /// <summary>
        /// Active thumbnail changed event handler
        /// </summary> 
        private void ImageGalleryControl_SelectionChangedEventHandler(object sender, EventArgs e)
        {
            IImageThumbnail activeThumbnail = ActiveThumbnail;

            // Raises Changing and Changed only when the active thumbnail differs from the last one
            // seen. The selected count is raised every time.
            if (previousActiveThumbnail != activeThumbnail)
            {
                this.OnActiveThumbnailChanging(this, e);
                previousActiveThumbnail = activeThumbnail;
                this.OnActiveThumbnailChanged(this, e);
            }

            RaiseOnThumbnailSelected(SelectedThumbnails.Count);
        }

        /// <summary>
        /// Raises the active thumbnail changed event.
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event data</param>
        private void OnActiveThumbnailChanged(object sender, EventArgs e)
        {
            if (this.ActiveThumbnailChanged != null)
            {
                this.ActiveThumbnailChanged(sender, e);
            }
        }

        /// <summary>
        /// Raises the active thumbnail changing event.
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event data</param>
        private void OnActiveThumbnailChanging(object sender, EventArgs e)
        {
            if (this.ActiveThumbnailChanging != null)
            {
                this.ActiveThumbnailChanging(sender, e);
            }
        }

        /// <summary>
        /// Raises the selected thumbnails changed event.
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event data</param>
        private void OnSelectedThumbnailsChanged(object sender, EventArgs e)
        {
            if (this.SelectedThumbnailsChanged != null)
            {
                this.SelectedThumbnailsChanged(sender, e);
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is scrolling.
        /// </summary>
        internal bool IsScrolling
        {
            get
            {
                return this.VerticalScrollbar.IsScrolling;
            }
        }

        /// <summary>
        /// Adds the thumbnails - are called from the search thread.
        /// </summary>
        /// <param name="thumbs">The thumbnails.</param>
        internal void AddThumbnails(ImageThumbnailControl[] thumbs)
        {
            this.SuspendLayout();
            m_fireEvents = false;
            m_ignoreContentsChanged = true;

            // Clear the selected thumbs when only one is loaded.
            // That's how you can autoselect the thumbnail of a selected image
            if (thumbs.Length == 1 && thumbs[0].Selected)
            {
                this.ClearSelectedItemList();
            }

            var addThumbnails = new List<ImageThumbnailControl>(thumbs);
            ImageThumbnailControl lastSelectedThumbnail = null;
            foreach (var newThumb in thumbs)
            {
                // A thumbnail already in the gallery is not added a second time. Only its Selected
                // state is copied onto the existing control, which depends on how IndexOf matches
                // thumbnails. The last selected thumbnail in the batch becomes the one that is
                // made selected and scrolled into view.
                var id = Thumbnails.IndexOf(newThumb);
                if (id >= 0)
                {
                    addThumbnails.Remove(newThumb);
                    lastSelectedThumbnail = Thumbnails[id] as ImageThumbnailControl;
                    lastSelectedThumbnail.Selected = newThumb.Selected;
                }
                else if (newThumb.Selected)
                {
                    lastSelectedThumbnail = newThumb;
                }
            }

            Thumbnails.AddRange(addThumbnails.ToArray());

            m_fireEvents = true;
            m_ignoreContentsChanged = false;

            if (lastSelectedThumbnail != null)
            {
                this.MakeThumbnailSelected(lastSelectedThumbnail);
                this.ScrollToActiveThumb();
            }

            this.OnContentsChanged();
            this.OnSelectionChanged();
            this.Invalidate(true);
            this.ResumeLayout();
        }

        /// <summary>
        /// Notifies of content changes
        /// </summary>
        private void OnContentsChanged()
        {
            if (!m_ignoreContentsChanged)
            {
                if (this.ContentsChanged != null)
                {
                    // are we running on the UI thread ?, if not then use async invoke to broadcast the notification
                    if (this.InvokeRequired)
                    {
                        this.BeginInvoke(this.ContentsChanged, this, EventArgs.Empty);
                    }
                    else
                    {
                        ContentsChanged(this, EventArgs.Empty);
                    }
                }
            }
        }

        void IVisibility.Show()
        {
            Show();
        }

        void IVisibility.Hide()
        {
            Hide();
        }

        bool IVisibility.Visible
        {
            get { return Visible; }
            set { Visible = value; }
        }

        event EventHandler IVisibility.VisibleChanged
        {
            add { VisibleChanged += value; }
            remove { VisibleChanged -= value; }
        }

        private static class Native
        {
            [DllImport("user32.dll", EntryPoint = "RegisterWindowMessage")]
            public static extern uint RegisterWindowMessage([MarshalAs(UnmanagedType.LPTStr)] string lpString);
        }
    }
}
