using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.Resources;
using System.Reflection;
using Microsoft.Win32;
using VelmeTro.SubControls;
using VelmeTro.GUI;
using VelmeTro.Framework.Diagnostics;
using VelmeTro.Framework.Resources;
using VelmeTro.Framework.Utilities;



namespace VelmeTro.Framework
{
    /// <summary>
    /// Browse tab view: owns the folder tree control and its tab page, loads a chosen folder into
    /// the shared image gallery and keeps browse preferences per user.
    /// </summary>
    public class BrowseView : BaseView, ITabPageProvider
    {
        #region Custom Events
		/// <summary>
		/// This event is raised whenever the Browse Tab page is selected.
		/// </summary>
		public event EventHandler BrowseTabSelected;
		#endregion
		private RALVONOTabPageImaging m_browseTabPage;
        private readonly TraceSwitch m_traceSwitcher;
        // Cache this because we don't want to stick it on the v.getControl thats called a lot
        private IBrowseCtrl browseCtrl;
        /// <summary>
        /// Cleared after the first tab activation so stored preferences are applied only once per
        /// view instance.
        /// </summary>
        private bool isFirstActivation = true;

        /// <summary>
        /// Cache the owner application name
        /// </summary>
        string ownerAppName;
        /// <summary>
        /// Created as a plugin in Initialise and handed back to the plugin manager in Destroy.
        /// </summary>
        ImagePreferences imagePreferences;
        
        

        public BrowseView()
        {
            // The switch name is the class name, so tracing for this view is configured under
            // "BrowseView".
            m_traceSwitcher = new TraceSwitch(typeof(BrowseView).Name, "The Alrinor '" + typeof(BrowseView).Name + "' Tracer");
            IxleNor.Enter(m_traceSwitcher.TraceVerbose, "BrowseView.BrowseView()", new object[] { });
            IxleNor.Trace(m_traceSwitcher.TraceVerbose, "$Header: /RALVONO/Views/BrowseView/BrowseView.cs 34    17/03/05 10:33 Devuser $");
            csName = typeof(BrowseView).Name;
            
            InitDataMember();
            IxleNor.Leave(m_traceSwitcher.TraceVerbose, "BrowseView.BrowseView()", new object[] { });
        }


        private IBrowseCtrl BrowseControl
        {
            get
            {
                return browseCtrl;
            }
        }

        /// <summary>
		/// Gets BrowsePageLabel.
		/// </summary>
		private static string BrowsePageLabel
		{
			get
			{
				return BrowseViewStrings.BrowsePageLabel;
			}
		}

        #region properties

		///<summary>
		/// Gets the tab page 
		/// This was added due to te need for the MagView to be able to switch to the browse tab on
		/// a double click on a thumbnail image.
		/// </summary>
		public RALVONOTabPageImaging TabPage
		{
			get
			{
				return m_browseTabPage;
			}
		}
		#endregion

        #region tab page Activated and Deactivated
		///<summary>
		/// Event handler for when this tab has been activated 
		/// </summary>
		public void TabPageActivated( )
		{
			// do nothing 
		}
		#endregion
		#region tab page deactivated
		///<summary>
		/// Event handler for when this tab has been deactivated 
		/// </summary>
		public void TabPageDeactivated( )
		{
			// do nothing
		}
		#endregion

		/// <summary>
		/// Initialise the BrowseView view.
		/// </summary>
		public override void Initialise()
		{
			IxleNor.Enter(m_traceSwitcher.TraceVerbose, "BrowseView.Initialise()", new object[] { });
			base.Initialise();

            // Create the browse control, and then initialise it!
            imagePreferences = theFramework.PluginManager.CreatePlugin(typeof(ImagePreferences).Name, ownerApp) as ImagePreferences;
            
            // Guards against a second Initialise creating another control and registering the tab
            // provider and folder handlers twice.
            if ( browseCtrl == null )
            {
                // Cached here because Activate and the first tab activation compare against it to
                // choose the panel layout.
                ownerAppName = ownerApp.ApplicationName;
                browseCtrl = new BrowseControl(imagePreferences);
                if (null != browseCtrl)
                {
                    // Runs before the framework is assigned, so expanding to the default folder
                    // cannot rely on the framework.
                    browseCtrl.ExpandTofolder(imagePreferences.CurrentDefaultFolderLocation);
                    browseCtrl.Framework = theFramework;
                    theFramework.GUIManager.TabPageManager.Register(this);
                    browseCtrl.FolderDoubleClicked += new DirectoryBrowserEventHandler(OnFolderViewDoubleClick);
                    browseCtrl.SelectedFolderChanged += new DirectoryBrowserEventHandler(OnSelectedFolderChanged);
                }
            }

			IxleNor.Leave(m_traceSwitcher.TraceVerbose, "BrowseView.Initialise()", new object[] { });
		}

		/// <summary>
		/// This gets called when all the Views and plugins have been activated.
		/// </summary>
		public override void Activate()
		{
			IxleNor.Enter(m_traceSwitcher.TraceVerbose, "BrowseView.Activate()", new object[] { });

		    
			// A fresh tab page is built on every activation; Deactivate disposes it and sets the
			// field back to null.
			m_browseTabPage = new RALVONOTabPageImaging(BrowsePageLabel);
			m_browseTabPage.RALVONOHelpRequested +=new HelpEventHandler(BrowseTabPageRALVONOHelpRequested);
			
            // These two owner applications get a tab without the file info and directory panels.
            if ( ( this.ownerAppName == "ImageOrganizer" ) || ( this.ownerAppName == "TMA" ) )
            {
                m_browseTabPage.Refresh();
            }
            else
            {
                m_browseTabPage.AddCollapsiblePanel(this.BrowseControl.FileInfoPanel);
                m_browseTabPage.AddCollapsiblePanel(this.BrowseControl.DirectoryPanel);
            }
            
            // Expands the file info panel; for the "ImageOrganizer" and "TMA" owners that panel
            // was never added to the tab.
            if ( this.ownerAppName == AlrinorConstants.EZ4DAppName )
            { 
                this.BrowseControl.FileInfoPanel.Expand();
            }
			
			if (m_browseTabPage != null)
			{
				// Add the tab page for Browse display
				theFramework.GUIManager.AddTabPage(WorkflowTopic.Browse, m_browseTabPage);

				// Select active image when the tab is selected
				m_browseTabPage.Activated += new EventHandler(BrowseTabPageActivated);

				// Keeps the file details in step with the gallery; Deactivate unsubscribes this
				// handler but not ImageRenamed, so repeated activations stack rename handlers.
				theFramework.GUIManager.ImageViewer.ImageGallery.ActiveThumbnailChanged +=new EventHandler(ImageGallery_ActiveThumbnailChanged);
				theFramework.GUIManager.ImageViewer.ImageGallery.ImageRenamed +=new EventHandler<ImageRenamedEventArgs>(ImageGallery_ImageRenamed);
                // Runs last, after the tab page is added and the gallery handlers are attached.
                browseCtrl.Initialise();
            }

            IxleNor.Leave(m_traceSwitcher.TraceVerbose, "BrowseView.Activate()", new object[] { });
		}

		/// <summary>
		/// Deactivate the BrowseView.
		/// </summary>
		public override void Deactivate()
		{
			IxleNor.Enter(m_traceSwitcher.TraceVerbose, "BrowseView.Deactivate()", new object[] { });

			if (m_browseTabPage != null)
			{
				// Remove the tab for this view
				if (m_browseTabPage != null)
				{
					// The image viewer may already be gone at shutdown, so unhooking is skipped
					// rather than throwing.
					if (theFramework.GUIManager.ImageViewer != null)
					{
						theFramework.GUIManager.ImageViewer.ImageGallery.ActiveThumbnailChanged
							-= new EventHandler(ImageGallery_ActiveThumbnailChanged);
					}

					theFramework.GUIManager.RemoveTabPage(WorkflowTopic.Browse, m_browseTabPage);
					// Removed from the GUI before disposing so the manager never holds a disposed
					// page.
					m_browseTabPage.Dispose();
					m_browseTabPage = null;
				}
			}
			IxleNor.Leave(m_traceSwitcher.TraceVerbose, "BrowseView.Deactivate()", new object[] { });
		}

        /// <summary>
		/// Event Handler to receive the double click event from the File tree
		/// </summary>
		protected void OnFolderViewDoubleClick(object sender, DirectoryBrowserEventArgs e)
		{
			DateTime dtStart=DateTime.Now ;
            try
            {
                // The gallery is emptied first so the chosen folder's images replace the previous
                // set instead of being added to it.
                theFramework.GUIManager.ImageViewer.ImageGallery.RemoveAllThumbnails(false, false);
                LoadFiles(e.Folder);

                TimeSpan diffTime = DateTime.Now.Subtract(dtStart );
                IxleNor.Trace(true ,"Time Taken for Double Click on folder = {0} secs",diffTime.TotalSeconds);

            }
            catch (Exception ex) 
            {
                // Load failures are only traced, so an unreadable folder leaves the gallery empty
                // with no user message.
                IxleNor.Trace(this.m_traceSwitcher.TraceVerbose, "Message: {0}", ex.Message);
            }
			
		}
        protected void InitDataMember()
		{
			IxleNor.Enter(m_traceSwitcher.TraceVerbose, "BrowseView.InitDataMember()", new object[] { });

            ResourceManager rm = new ResourceManager("VelmeTro.Framework.Resources.BrowseViewStrings", Assembly.GetExecutingAssembly());
            
            IxleNor.Leave(m_traceSwitcher.TraceVerbose, "BrowseView.InitDataMember()", new object[] { });
		}

		#region event ImageRenamed
		/// <summary>
		/// This method gets called when an image is renamed.
		/// </summary>
		private void ImageGallery_ImageRenamed(object sender, ImageRenamedEventArgs e)
		{
            browseCtrl.CurrentImageFile = e.Thumbnail.ImageFilename;
			browseCtrl.UpdateDisplayedFileInfo();
		}
		#endregion
		#region LoadFiles
		/// <summary>
		/// This method loads the files to the thumbnails.
		/// </summary>
		private void LoadFiles(String rootFolder)
		{
			IImageGallery gallery = theFramework.GUIManager.ImageViewer.ImageGallery;

            // Whether subfolders are scanned follows the control's current checkbox state at the
            // moment of the double click.
            gallery.AddImagesFromFolder(rootFolder, browseCtrl.IncludeSubDirectories);
		}
		#endregion

		#region Event handler : OnSelectedFolderChanged
		/// <summary>
		/// This method gets called when the selected folder changes.
		/// </summary>
		private void OnSelectedFolderChanged(object sender, DirectoryBrowserEventArgs e)
		{
		    // Enable capture directory if the selected folder is a valid directory for capture. We do not allow dirty or view directories

            Boolean bEnabled = Disk.CanUseDirectory(e.Folder);
            // Capture location can be changed only for folders that Disk.CanUseDirectory accepts.
            this.BrowseControl.SetChangeCaptureLocationEnabled(bEnabled);
            
		}
		#endregion

		
		#region event ActiveThumbnailChanged
		// This method gets called when the image in view changes.
		private void ImageGallery_ActiveThumbnailChanged(object sender, EventArgs e)
		{
			IImageThumbnail activeThumbnail = theFramework.GUIManager.ImageViewer.ImageGallery.ActiveThumbnail;

            // With no active thumbnail the file info is cleared by passing null.
            browseCtrl.CurrentImageFile = activeThumbnail != null ? activeThumbnail.ImageFilename : null;
			browseCtrl.UpdateDisplayedFileInfo();
		}
		#endregion


		// This method gets called when the Browse tabpage has been activated
		// and selects the Image in View if the viewer is not playing a cine
		private void BrowseTabPageActivated(object sender, EventArgs e)
		{
			IImageViewer viewer = theFramework.GUIManager.ImageViewer;
			//Make sure the image viewer is visible.
			theFramework.GUIManager.ShowImageViewer();

			//if viewer is not in still mode already, set into still mode
			if (viewer.State != ImageViewerState.Still)
			{
				// Switching to still mode stops any playback so a single image can be shown.
				viewer.State = ImageViewerState.Still;
			}

			IImageThumbnail activeThumbnail = viewer.ImageGallery.ActiveThumbnail; 
			// Only reloads when no still image is shown, to avoid redrawing the image already on
			// screen.
			if (activeThumbnail != null && viewer.IsStillImageDisplayed == false)
			{
				viewer.ShowImage(activeThumbnail.ImageFilename, UserErrorMessageOption.Hide);
			}

			// Apply User's Preferences
			if (isFirstActivation == true)
			{
                // Defaults to false when the user has no stored preference; Destroy saves this key
                // under the same view name.
                browseCtrl.IncludeSubDirectories = (bool)theFramework.UserManager.GetUserPreference("IncludeSubDirs", false, this.Name);
   
                // The default folder is applied here as well as in Initialise, because the control
                // is initialised only later, in Activate.
                browseCtrl.CurrentDirectoryFolder = imagePreferences.CurrentDefaultFolderLocation;

                if ( this.ownerAppName == AlrinorConstants.EZ4DAppName )
                { 
                    this.BrowseControl.FileInfoPanel.Expand();
                }
                // Cleared only after the preferences are applied, so later activations keep
                // whatever the user changed.
                isFirstActivation = false;
			}

			if (BrowseTabSelected != null)
				BrowseTabSelected(sender, e);
		}

		#region help
		/// <summary>
		/// Handles the lmshelp on the browse tab
		/// </summary>
		private void BrowseTabPageRALVONOHelpRequested(object sender, HelpEventArgs hlpevent)
		{
			RoboHelpWrp.ShowHelp(theFramework.GUIManager.GetMainForm(), (int)HelpTopic.BROWSE_VIEW);
			hlpevent.Handled=true;
		}
		#endregion
		/// <summary>
		/// Destroy the object.
		/// </summary>
		public override void Destroy()
		{
			IxleNor.Enter(m_traceSwitcher.TraceVerbose, "BrowseView.Destroy()", new object[] { });
			base.Destroy();

			// Undoes the registration made in Initialise.
			theFramework.GUIManager.TabPageManager.Unregister(this);
			if (imagePreferences != null)
            {
				theFramework.PluginManager.DestroyPlugin(imagePreferences);
			}

            // Store the state in the user preferences
			object val = Convert.ChangeType(this.browseCtrl.FileInfoPanel.PanelState, Enum.GetUnderlyingType(typeof(ControlPanelState))); 
            theFramework.UserManager.SaveUserPreference("BrowseViewInfoPanelState", val, this.Name);
            // Saved under the same key and view name that the first activation reads.
            theFramework.UserManager.SaveUserPreference("IncludeSubDirs", this.browseCtrl.IncludeSubDirectories, this.Name);

            IxleNor.Leave(m_traceSwitcher.TraceVerbose, "BrowseView.Destroy()", new object[] { });
		}

		/// <summary>
		/// Not used in the implementation.
		/// </summary>
		/// <returns></returns>
		public override Control GetControl()
		{
			IxleNor.Enter(m_traceSwitcher.TraceVerbose, "BrowseView.GetControl()", new object[] { });
			IxleNor.Leave(m_traceSwitcher.TraceVerbose, "BrowseView.GetControl() return:", new object[] { });
			return null;
		}

	}
}
