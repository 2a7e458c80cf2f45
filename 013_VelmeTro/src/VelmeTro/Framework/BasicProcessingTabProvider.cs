/*
 * Runs the image-processing tab. It picks the educational or standard processing control by
 * framework mode and feeds it the image from the image viewer's gallery, or the viewer's current
 * still image when no thumbnail is active. Gallery events are subscribed when the tab is activated
 * and unsubscribed when it is deactivated, so the tab follows thumbnail changes only while it is
 * shown. Pending edits are settled through an overwrite, discard or save-as-new dialog before the
 * thumbnail changes, when the tab is left and when the action button is clicked.
 */
using System;
using System.Windows.Forms;
using Leadtools;
using System.Resources;

namespace VelmeTro.Framework
{
    public class BasicProcessingTabProvider : ITabPageProvider
    {
        /// <summary>
        /// Loads localized texts such as the action button caption and the unsaved-changes prompt.
        /// </summary>
        ResourceManager rm;
        ILasProcessingCtrl processingCtrl;
        IFrameworkServices theFramework;
        /// <summary>
        /// Null when the image in the control came from a movie thumbnail or from the viewer's
        /// still image rather than from an image file.
        /// </summary>
        string currentImageFilename;
        public BasicProcessingTabProvider(IFrameworkServices framework)
        {
            this.theFramework = framework;
            if (theFramework.IsRunningLASEducational)
            {
                processingCtrl = new LASProcessingCtrlEducational(framework);
            }
            else
            {
                processingCtrl = new LASProcessingCtrl(framework);
            }
            this.processingCtrl.TabPage.RALVONOHelpRequested += this.TabPage_RALVONOHelpRequested;
            this.processingCtrl.Apply += this.TabPage_AlrinorActionButtonClicked;
            rm = new System.Resources.ResourceManager("VelmeTro.Framework.BasicProcessingViewStrings",
               System.Reflection.Assembly.GetExecutingAssembly());
        }

        private void TabPage_RALVONOHelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
        {
            hlpevent.Handled = RoboHelpWrp.ShowHelp(theFramework.GUIManager.GetMainForm(), RoboHelpWrp.AssistantContext.Processing);
        }

        public SubControls.RALVONOTabPageImaging TabPage
        {
            get
            {
                return this.processingCtrl.TabPage;
            }
        }

        /// <summary>
        /// Unsubscribes from the gallery before settling edits, so thumbnail events no longer reach
        /// this tab once it is hidden.
        /// </summary>
        public void TabPageDeactivated()
        {
            theFramework.GUIManager.ImageViewer.ImageGallery.ActiveThumbnailChanged -= ImageGallery_ActiveThumbnailChanged;
            theFramework.GUIManager.ImageViewer.ImageGallery.ActiveThumbnailChanging -= ImageGallery_ActiveThumbnailChanging;
            ApplyChangesIfRequired();
        }

        /// <summary>
        /// The first image is loaded before the gallery handlers are attached, so this initial load
        /// does not also run the change handlers.
        /// </summary>
        public void TabPageActivated()
        {
            theFramework.GUIManager.ImageViewer.State = ImageViewerState.Still;
            theFramework.GUIManager.ShowImageViewer();
            LoadCurrentGalleryImage();
            theFramework.GUIManager.ImageViewer.ImageGallery.ActiveThumbnailChanged += ImageGallery_ActiveThumbnailChanged;
            theFramework.GUIManager.ImageViewer.ImageGallery.ActiveThumbnailChanging += ImageGallery_ActiveThumbnailChanging;
            theFramework.GUIManager.AlrinorActionButtonName = rm.GetString("apply");
        }

        void ImageGallery_ActiveThumbnailChanged(object sender, EventArgs e)
        {
            LoadCurrentGalleryImage();
        }

        private void LoadCurrentGalleryImage()
        {
            ImageIO imageIO = new ImageIO();
            IImageThumbnail activeThumb = theFramework.GUIManager.ImageViewer.ImageGallery.ActiveThumbnail;
            // Movie files are not loaded: the filename and original image are cleared, so the
            // check below leaves the action button unwired.
            if (activeThumb != null && MovieIO.IsMovieFile(activeThumb.ImageFilename))
            {
                this.currentImageFilename = null;
                this.processingCtrl.OriginalImage = null;
            }
            else if (activeThumb != null)
            {
                this.currentImageFilename = activeThumb.ImageFilename;
                this.processingCtrl.OriginalImage = imageIO.Load(this.currentImageFilename);
            }
            else
            {
                // Without an active thumbnail, the viewer's current still image is used and no
                // filename is kept.
                using (RasterImage img = theFramework.GUIManager.ImageViewer.GetCurrentStillImage())
                {
                    this.processingCtrl.OriginalImage = img;
                }
                this.currentImageFilename = null;
            }

            // Removing before the conditional add stops repeated loads from stacking handlers, and
            // the button is wired only when an image is loaded.
            this.processingCtrl.TabPage.AlrinorActionButtonClicked -= this.TabPage_AlrinorActionButtonClicked;
            if (this.processingCtrl.OriginalImage != null)
            {
                this.processingCtrl.TabPage.AlrinorActionButtonClicked += this.TabPage_AlrinorActionButtonClicked;
            }

            this.processingCtrl.CurrentImageFilename = currentImageFilename;
        }

        void ImageGallery_ActiveThumbnailChanging(object sender, EventArgs e)
        {
            ApplyChangesIfRequired();
        }

        void ApplyChangesIfRequired()
        {
            // Pending edits take priority. A crop in progress with no edits is simply reset. Any
            // dialog result other than the three handled ones changes nothing.
            if (processingCtrl.IsDirty)
            {
                string msg = rm.GetString("saveDirty");
                SaveImageChangesMessageBox smb = new SaveImageChangesMessageBox();
                SaveChanges save = smb.ShowDialog(theFramework.GUIManager.GetMainForm(), msg);
                switch (save)
                {
                    case SaveChanges.Overwrite:
                        theFramework.GUIManager.ImageViewer.SaveCurrentImage();
                        break;
                    case SaveChanges.Discard:
                        // Shows the stored original image again under its filename, dropping the
                        // edited version.
                        theFramework.GUIManager.ImageViewer.ShowImage(this.processingCtrl.OriginalImage as RasterImage, currentImageFilename);
                        break;
                    case SaveChanges.SaveAsNew:
                        theFramework.GUIManager.ImageViewer.SaveCurrentImageAs();
                        break;
                }
            }
            else if (processingCtrl.IsCropping)
            {
                processingCtrl.ResetCrop();
            }
        }

        /// <summary>
        /// Edits are settled first, then the gallery image is reloaded so the control starts from
        /// whatever was saved or restored.
        /// </summary>
        void TabPage_AlrinorActionButtonClicked(object sender, EventArgs e)
        {
            ApplyChangesIfRequired();
            LoadCurrentGalleryImage();
        }
    }
}
