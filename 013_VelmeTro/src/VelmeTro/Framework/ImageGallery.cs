using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Security;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using VelmeTro.Framework.Diagnostics;
using Microsoft.Win32;

namespace VelmeTro.Framework
{
    /// <summary>
    /// file: ImageGallery.cs
    /// 
    /// this file has the chore of implementing the ImageGallery plugin.
    /// 
    /// This plugin resides in the right side of the main Frame and shows itself as a visual control, actually
    /// any type of Plugin, having an underlying control, that is a TabPage with a set of Flowlayoutpanel control
    ///
    /// the ImageGallery is a really a plugin derived from the BaseView
    /// 
    /// Here you can find the ImageGallery, build by an interation of ImageThumbnails
    /// Also you can find the Observer involved in the ImageGallery functionality (not shown right away but it's there. see ImageGalleryControl::ImageGalleryControl)
    /// Also you can find thumbnail multiselectioning 
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "Module")]
    [SuppressMessage("Microsoft.Design", "CA1035:ICollectionImplementationsHaveStronglyTypedMembers")]
    public class ImageGallery : BaseView
    {
        //The CLASS-VARIABLES
        private ImageGalleryControl imageGalleryControl;
        private ImagePreferences theImagePreferences = null;
        private GalleryPreferencesControl theGalleryPreferences = null;
        private PreferencesView thePreferencesView = null;
        private string m_defaultIMArchive = null;

        // class'data variable. it is a variable used to continuosly in outputing traces inside this class
        private TraceSwitch theTraceSwitcher = new TraceSwitch("ImageGallery", "The Alrinor 'ImageGallery' Tracer");
        
        //The CLASS-PROPERTY
        public ImageGalleryControl GalleryControl
        {
            get
            {
                return imageGalleryControl;
            }
        }

        /// <summary>
        /// The ActiveThumbnail tells wich is the "current" Displayed ImageThumbnail, current having nothing to do with the selected status of the ImageThumbnail.
        /// being current means the image inside the ImageThumbnail is the one being considered the "main" image and is the one shown in the main image view.
        /// </summary>
        public IImageThumbnail ActiveThumbnail
        {
            get
            {
                // Every member below forwards to imageGalleryControl, so all of them throw a
                // NullReferenceException if called before Initialise.
                return imageGalleryControl.ActiveThumbnail;
            }
            set
            {
                imageGalleryControl.ActiveThumbnail = value;
            }
        }

        /// <summary>
        /// used during deserialization. the ImageThumbails are managed based on the ImagieFilePath for their image, 
        /// sets the ImageFile path of the ActiveThumbnail to pass in the parameter.
        /// </summary>
        public string ActiveThumbnailImageName
        {
            set
            {
                // Thumbnails are matched by their image file path, so the value must be a path as
                // stored in the thumbnails.
                imageGalleryControl.ActiveThumbnailImageName = value;
            }
        }

        public ArrayList SelectedThumbnails
        {
            get
            {
                return imageGalleryControl.SelectedThumbnails;
            }
        }

        /// <summary>
        /// a collection of All the ImageThumbnails hold by this plugin.
        /// </summary>
        public ArrayList AllThumbnails
        {
            get
            {
                return imageGalleryControl.AllThumbnails;
            }
        }

        /// <summary>
        /// allows to check/uncheck all ImageThumbnails contained inside the collection 
        /// </summary>
        public bool AllThumbnailsSelected
        {
            set
            {
                // true selects every thumbnail and false clears the selection. It does not change
                // the active thumbnail.
                imageGalleryControl.AllThumbnailsSelected = value;
            }
        }
       
        //CLASS-METHOD's . infact this class is derived its given the method :
        // *) Destroy : to delete/free all resources and allocatione used by this plugin
        // *) Initialize : used at plugin startup time to initialize the whole class

        //provides an enumerator class to iterate over ImageThumbnails contained in the image Collection
        public IEnumerator GetEnumerator()
        {
            return imageGalleryControl.GetEnumerator();
        }

        /// <summary>
        /// adds a new image to the list of ImageThumbnails contained in the plugin.
        /// the new ImageThumbnail is created to hold the filename.
        /// </summary>
        /// <param name="filename"> specifies the path and the filename (it must be .ICS type) representing the image
        /// that will be loaded and shown in the Gallery</param>
        public void Add(string filename)
        {
            imageGalleryControl.Add(filename);
        }


        public void Add(List<string> filenames)
        {
            imageGalleryControl.AddFilesFromList(filenames);
        }


        /// <summary>
        /// removes a thumbnail from the thumbnails of the gallery.
        /// </summary>
        /// <param name="thumbnail"> thumbnail of the masterContainer to remove from the gallery. </param>
        public void Remove(IImageThumbnail thumbnail)
        {
            imageGalleryControl.Remove(thumbnail);
        }

        /// <summary>
        /// removes a list of thumbnails from the thumbnails of the gallery.
        /// </summary>
        /// <param name="thumbnails"> thumbnails of the masterContainer to remove from the gallery. </param>
        public void Remove(ArrayList thumbnails)
        {
            imageGalleryControl.Remove(thumbnails);
        }
        /// <summary>
        /// removes selected thumbnails from the thumbnails of the gallery.
        /// MultiSelectionedThumbnails are those to be removed
        /// </summary>
        public ArrayList RemoveSelectedThumbnails()
        {
            return imageGalleryControl.RemoveSelectedThumbnails();
        }

        /// <summary>
        /// removes all thumbnails from the thumbnails of the gallery.
        /// </summary>
        public ArrayList RemoveAllThumbnails()
        {
            return imageGalleryControl.RemoveAllThumbnails();
        }

        /// <summary>
        /// removes a thumbnail from the gallery by asking the user what to do with the image file.
        /// </summary>
        /// <param name="thumbnail"> thumbnail of the image to remove from the gallery.</param>
        /// <param name="askForUserConfirmation"> flag if the user shall be asked for confirmation.</param>
        public void Remove(IImageThumbnail thumbnail, bool askForUserConfirmation)
        {
            imageGalleryControl.Remove(thumbnail, askForUserConfirmation);
        }

        /// <summary>
        /// removes a list of thumbnails from the gallery by asking the user what to do with the image files.
        /// </summary>
        /// <param name="thumbnails"> thumbnails of the images to remove from the gallery.</param>
        /// <param name="askForUserConfirmation"> flag if the user shall be asked for confirmation.</param>
        public void Remove(ArrayList thumbnails, bool askForUserConfirmation)
        {
            imageGalleryControl.Remove(thumbnails, askForUserConfirmation);
        }

        /// <summary>
        /// Remove the selected thumbnails from the gallery by asking the user what to do with the image files.
        /// </summary>
        /// <param name="askForUserConfirmation"> flag if the user shall be asked for confirmation.</param>
        public ArrayList RemoveSelectedThumbnails(bool askForUserConfirmation)
        {
            return imageGalleryControl.RemoveSelectedThumbnails(askForUserConfirmation);
        }

        /// <summary>
        /// removes all thumbnails from the gallery by asking the user what to do with the image files.
        /// </summary>
        /// <param name="askForUserConfirmation"> flag if the user shall be asked for confirmation.</param>
        public ArrayList RemoveAllThumbnails(bool askForUserConfirmation)
        {
            return imageGalleryControl.RemoveAllThumbnails(askForUserConfirmation);
        }

        /// <summary>
        /// removes a thumbnail from the gallery.
        /// </summary>
        /// <param name="thumbnail"> thumbnail of the image to remove from the gallery.</param>
        /// <param name="askForUserConfirmation"> flag if the user shall be asked for confirmation.</param>
        /// <param name="alsoDeleteImageFile"> flag if the image file to delete, too (without asking for the user, if askForUserConfirmation is false).</param>
        public void Remove(IImageThumbnail thumbnail, bool askForUserConfirmation, bool alsoDeleteImageFile)
        {
            imageGalleryControl.Remove(thumbnail, askForUserConfirmation, alsoDeleteImageFile);
        }

        /// <summary>
        /// removes a list of thumbnails from the gallery.
        /// </summary>
        /// <param name="thumbnails"> thumbnails of the images to remove from the gallery.</param>
        /// <param name="askForUserConfirmation"> flag if the user shall be asked for confirmation.</param>
        /// <param name="alsoDeleteImageFile"> flag if the image file to delete, too (without asking for the user, if askForUserConfirmation is false).</param>
        public void Remove(ArrayList thumbnails, bool askForUserConfirmation, bool alsoDeleteImageFile)
        {
            imageGalleryControl.Remove(thumbnails, askForUserConfirmation, alsoDeleteImageFile);
        }

        /// <summary>
        /// removes the selected thumbnails from the gallery.
        /// </summary>
        /// <param name="askForUserConfirmation"> flag if the user shall be asked for confirmation.</param>
        /// <param name="alsoDeleteImageFile"> flag if the image file to delete, too (without asking for the user, if askForUserConfirmation is false).</param>
        public ArrayList RemoveSelectedThumbnails(bool askForUserConfirmation, bool alsoDeleteImageFile)
        {
            return imageGalleryControl.RemoveSelectedThumbnails(askForUserConfirmation, alsoDeleteImageFile);
        }

        /// <summary>
        /// removes all thumbnails from the gallery.
        /// </summary>
        /// <param name="askForUserConfirmation"> flag if the user shall be asked for confirmation.</param>
        /// <param name="alsoDeleteImageFile"> flag if the image file to delete, too (without asking for the user, if askForUserConfirmation is false).</param>
        public ArrayList RemoveAllThumbnails(bool askForUserConfirmation, bool alsoDeleteImageFile)
        {
            return imageGalleryControl.RemoveAllThumbnails(askForUserConfirmation, alsoDeleteImageFile);
        }

        /// <summary>
        /// This pairs with RestoreSelectedStatesOfAllThumbnails, which puts the saved selection
        /// states back.
        /// </summary>
        public void SaveSelectedStatesOfAllThumbnails()
        {
            imageGalleryControl.SaveSelectedStatesOfAllThumbnails();
        }

        /// <summary>
        /// saveSelection is passed straight through to the control.
        /// </summary>
        public ArrayList SelectedThumbnails2(bool saveSelection)
        {
            return imageGalleryControl.SelectedThumbnails2(saveSelection);
        }

        public void RestoreSelectedStatesOfAllThumbnails()
        {
            imageGalleryControl.RestoreSelectedStatesOfAllThumbnails();
        }
        
        /// <summary>
        /// The constructor of the class builds the required logic structures,
        /// but memebers are not supposed to be ready on. For this reason another function is provided
        /// to initialize the object-members.
        /// </summary>
        public ImageGallery()
        {
            IxleNor.Enter(theTraceSwitcher.TraceVerbose, "ImageGallery::ImageGallery()");

            // csName is set before InitDataMember, in the constructor, so both are in place before
            // Initialise runs.
            csName = "ImageGallery";

            InitDataMember();

            IxleNor.Leave(theTraceSwitcher.TraceVerbose, "ImageGallery::ImageGallery()");
        }

        /// <summary>
        /// The Destroy method is used to release all not needed resources.
        /// </summary>
        public override void Destroy()
        {
            IxleNor.Enter(theTraceSwitcher.TraceVerbose, "ImageGallery::Destroy()");

            base.Destroy ();

            // Settings are saved after base.Destroy but before the plug-ins and the gallery
            // control are torn down, while theGalleryPreferences still holds the archive path to
            // write.
            SaveUserSettings();

            if(theImagePreferences != null)
            {
                // Both preference plug-ins came from the PluginManager in Initialise, so they go
                // back to it here. The fields are then set to null so a second Destroy skips them.
                theFramework.PluginManager.DestroyPlugin(theImagePreferences);
                theImagePreferences = null;
            }

            if(thePreferencesView != null)
            {
                // Unhook before destroying the view, so the destroyed PreferencesView no longer
                // holds a reference back to this gallery and cannot call its handler.
                thePreferencesView.PreferencesAboutToBeShown -= new EventHandler(thePreferencesView_PreferencesAboutToBeShown);
                theFramework.PluginManager.DestroyPlugin(thePreferencesView);
                thePreferencesView = null;
            }

            // The control is destroyed last, after everything that was subscribed to or created
            // alongside it.
            imageGalleryControl.Destroy();

            IxleNor.Leave(theTraceSwitcher.TraceVerbose, "ImageGallery::Destroy()");
        }

        /// <summary>
        /// The Initialize method is used to prepare the GalleryView for its use
        /// </summary>
        public override void Initialise()
        {
            IxleNor.Enter(theTraceSwitcher.TraceVerbose, "ImageGallery::Initialise()");

            base.Initialise();

            // This guard makes Initialise run its setup only once. A repeated call does nothing
            // beyond base.Initialise, so it adds no second set of event handlers and creates no
            // second pair of plug-ins.
            if (imageGalleryControl == null)
            {
                imageGalleryControl = new ImageGalleryControl(theFramework);

                if(theGalleryPreferences == null)
                {
                    theGalleryPreferences = new GalleryPreferencesControl();
                }

                // The "as" casts yield null when the created plug-in is not of the expected type.
                theImagePreferences = theFramework.PluginManager.CreatePlugin("ImagePreferences", ownerApp) as ImagePreferences;

                thePreferencesView = theFramework.PluginManager.CreatePlugin("PreferencesView", ownerApp) as PreferencesView;

                // The handler is only attached when the view exists, which matches the null check
                // in Destroy.
                if(thePreferencesView != null)
                {
                    thePreferencesView.PreferencesAboutToBeShown += new EventHandler(thePreferencesView_PreferencesAboutToBeShown);
                    thePreferencesView.AddTabPage(theGalleryPreferences.PreferencePage, delegate { SaveUserSettings(); });
                }
                
                imageGalleryControl.OpenImageInThirdPartyApp += new EventHandler(GalleryControl_OpenImageInThirdParty);
                imageGalleryControl.ImportImages += new EventHandler(imageGalleryControl_ImportImages);
                imageGalleryControl.SendImagesToIM += new EventHandler(imageGalleryControl_SendImagesToIM);

                // Thumbnails start at the small size.
                imageGalleryControl.SizeType = GUI.ThumbnailSize.SIZE_SMALL;

                // This must run before the preference is read on the next line, because
                // m_defaultIMArchive is the fallback value passed to GetUserPreference.
                SetupDefaultIMLocation();

                // The preference is stored under the key "IMArchive", scoped by this plug-in's
                // Name. SaveUserSettings and the PreferencesAboutToBeShown handler use the same
                // key and scope.
                string defaultIMArchive = (string)theFramework.UserManager.GetUserPreference("IMArchive", m_defaultIMArchive, Name);
                theGalleryPreferences.PreferredIMArchive = defaultIMArchive;

                // For that application name, the "send to IM" menu item is hidden. Every other
                // application keeps it.
                if (ownerApp.ApplicationName == AlrinorConstants.EZ4DAppName)
                {
                    // the context menu "Send image to Alrinor IM" shall only be visible in SYSDEV.
                    imageGalleryControl.ShowMenuItemSendToIM(false);
                }
            }

            IxleNor.Leave(theTraceSwitcher.TraceVerbose, "ImageGallery::Initialise()");
        }

        /// <summary>
        /// Setup m_defaultIMArchive, which is used when the preferences about the IMArchive are shown.
        /// To find the "LastOpened" archive in IM, look into the registry key "SOFTWARE\\Imagic\\ImageAccess\\Archive"
        /// for the value "LastOpened". If this value is found, this one is used because it is the LastOpened in IM.
        /// Else, a hard coded archive location is used as default. This is useful, if IM has never been started before on this system.
        /// </summary>
        private void SetupDefaultIMLocation()
        {
            // The default is worked out only once per instance. Later calls keep the first result.
            if (m_defaultIMArchive == null)
            {
                try
                {
                    // OpenSubKey returns null when the key is missing, which the next check
                    // handles. The key is read from HKEY_LOCAL_MACHINE, so the value is the same
                    // for every user.
                    RegistryKey lmKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Imagic\\ImageAccess\\Archive");

                    if (lmKey != null)
                    {
                        // The "as" cast gives null both when the value is absent and when it is
                        // stored as a type other than a string. In either case the value is
                        // skipped.
                        string lastOpenedArchive = lmKey.GetValue("LastOpened") as string;

                        if (lastOpenedArchive != null)
                        {
                            m_defaultIMArchive = lastOpenedArchive;
                        }
                    }
                }
                catch (SecurityException)
                {
                    // Ignore this exception, because we could not read the registry key which is on the machine for certain,
                    // but that's not a reason to fail here. Because we use a fall back solution next, we continue here normaly.
                    // That means, the m_defaultIMArchive field will be still null and within the if-clause below, the fall back is used!
                }

                // This fallback applies whenever the registry gave no string. Afterwards
                // m_defaultIMArchive is never null.
                if (m_defaultIMArchive == null)
                {
                	m_defaultIMArchive = "C:\\Documents and Settings\\All Users\\Documents\\Alrinor\\IM\\Archives\\Demo_General.iaa";
                }
            }
        }

        /// <summary>
        /// The Deactivate method is used to limit the resources used.
        /// </summary>
        public override void Deactivate()
        {            
            IxleNor.Enter(theTraceSwitcher.TraceVerbose, "ImageGallery::Deactivate()");

            // The control is null until Initialise has run.
            if (imageGalleryControl != null)
            {
                // Deactivate only hides the control. Thumbnails and state stay in place until
                // Destroy.
                imageGalleryControl.Hide();
            }

            IxleNor.Leave(theTraceSwitcher.TraceVerbose, "ImageGallery::Deactivate()");
        }

        /// <summary>
        /// The Activate method is used to enforce GalleryControl Show
        /// </summary>
        public override void Activate()
        {
            IxleNor.Enter(theTraceSwitcher.TraceVerbose, "ImageGallery::Activate()");

            // The control is null until Initialise has run, in which case there is nothing to
            // show.
            if (imageGalleryControl != null)
            {
                imageGalleryControl.Show();
            }

            IxleNor.Leave(theTraceSwitcher.TraceVerbose, "ImageGallery::Activate()");
        }

        /// <summary>
        /// The GetControl method returns the GalleryControl
        /// </summary>
        public override Control GetControl()
        {
            // This returns null before Initialise.
            return imageGalleryControl;
        }

        private void GalleryControl_OpenImageInThirdParty(object sender, EventArgs e)
        {
            // The executable path comes from the ImagePreferences plug-in.
            string exeFile = theImagePreferences.ThirdPartyExeToOpen;

            // File.Exists returns false for a null, empty or missing path, so in those cases the
            // request does nothing and shows no message.
            if (File.Exists(exeFile))
	        {
                // the event ImageGalleryControl_OpenImageInThirdParty() notifies the imageGalleryControl that it has to open the selected
                // image in a third party application. This event is called from a combo-box, where the user could select the application.
                ImageIO imageIO = new ImageIO();
                // The image that opens is the active thumbnail, not the selection.
                imageIO.OpenActiveImageInThirdPartyApplication(this.ActiveThumbnail.ImageFilename, exeFile);
	        }
        }

        public void SaveUserSettings()
        {
            // this stores the image gallery's preferences to file, e.g. path to the IMArchive if set.
            theFramework.UserManager.SaveUserPreference("IMArchive", theGalleryPreferences.PreferredIMArchive, this.Name);
        }

        #region protected methods
        protected void InitDataMember()
        {
            // Multiple marks this view as one that may be created more than once.
            allowedInstances = createMode.Multiple;
        }
        #endregion protected methods

        #region private events

        private void imageGalleryControl_ImportImages(object sender, EventArgs e)
        {
            string defaultLocation = theImagePreferences.CurrentDefaultFolderLocation;

            ImageIO imageIO = new ImageIO();
            // The import dialog starts in the default folder from ImagePreferences. Its result is
            // copied into a List because AddFilesFromList takes a List<string>.
            List<string> filenamesToImport = new List<string>(imageIO.GetFilesToImport(defaultLocation));

            // The files are added through the same path as the public Add(List<string>).
            imageGalleryControl.AddFilesFromList(filenamesToImport);
        }

        /// <summary>
        /// Handles the click event raised from the Gallery view. With this event the user has selected ONE
        /// image to send to IM.
        /// </summary>
        /// <param name="sender">The object which want to send the SendToIMEvent, normally the ImageGalleryControl.</param>
        /// <param name="e">The event argument which is empty.</param>
        private void imageGalleryControl_SendImagesToIM(object sender, EventArgs e)
        {
            // The control works out which images are selected. The event carries no data.
            imageGalleryControl.SendSelectedImagesToIM();
        }

        private void thePreferencesView_PreferencesAboutToBeShown(object sender, EventArgs e)
        {
            string archiveLocation = (string)theFramework.UserManager.GetUserPreference("IMArchive", m_defaultIMArchive, Name);
            // A stored empty string counts as "not set" and is replaced by the default archive
            // location.
            if (archiveLocation.Length == 0) // test if archiveLocation is empty or not
            {
                archiveLocation = m_defaultIMArchive;
            }
            // The preferences control is refreshed each time the preferences are about to be
            // shown, so it reflects the stored value rather than any earlier unsaved edit.
            theGalleryPreferences.PreferredIMArchive = archiveLocation;
        }
        #endregion private events
    }
}
