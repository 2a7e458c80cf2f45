/*
 * Hosts the image viewer inside the plugin framework and connects it to the camera, the thumbnail
 * gallery and the image preferences. Initialise creates the calibration, gallery, preferences and
 * camera plugins and builds the viewer control around the gallery's control. Activate hands that
 * control to the GUI manager and wires the handlers; Deactivate and Destroy remove them, and
 * Destroy also releases the plugins. Each time the viewer enters the Still state, the toolbar and
 * the right-click menu are built or refreshed, and their enabled states follow whether a still is
 * shown, whether a movie is selected and whether a printer is installed. A capture request checks
 * the camera, folder access and free space, then either starts or stops movie recording or grabs a
 * frame, saves it under a name from the preferences and runs the configured after-capture action.
 * The default folder is loaded into the gallery at most once, guarded by the DefaultImagesLoaded
 * flag.
 */
#region
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using VelmeTro.Framework.Diagnostics;
using VelmeTro.Framework.Resources;
using VelmeTro.Framework.Utilities;
using VelmeTro.GUI;
using VelmeTro.SubControls;
using Leadtools;
#endregion

namespace VelmeTro.Framework
{
    /// <summary>
    /// Defines the ImageViewerView plugin class.
    /// This provides common image viewer functionality for alrinor viewer control.
    /// </summary>
    public class ImageViewerView : BaseView
    {
        /// <summary>
        /// Multiplier per pixel for eight-bit saving in IsEnoughSpaceAvailable; it matches the 24
        /// bits per pixel chosen for colour images at that depth (24 / 8 = 3).
        /// </summary>
        private const int EightBitPixelSize = 3;
        /// <summary>
        /// Multiplier per pixel for sixteen-bit saving; it matches the 48 bits per pixel chosen for
        /// colour images at that depth (48 / 8 = 6).
        /// </summary>
        private const int SixteenBitPixelSize = 6;
        /// <summary>
        /// Free space, in whole megabytes, required before a capture is allowed while a movie is
        /// active; compared against the rounded megabyte figure in IsEnoughSpaceAvailable.
        /// </summary>
        private const int MinimumMovieSize = 60;

        #region Fields
        /// <summary>
        /// Looks up localised menu texts, tool tips and messages by key; built once in the
        /// constructor from the resource set embedded in this assembly.
        /// </summary>
        private readonly ResourceManager theResourceManager;
        /// <summary>
        /// Its TraceError level decides whether the printer lookup failure in IsPrinterAvailable is
        /// written to the trace.
        /// </summary>
        private readonly TraceSwitch theTraceSwitcher;
        /// <summary>
        /// A single ToolTip shared by every toolbar button created in AddToolbarItems.
        /// </summary>
        private readonly ToolTip toolTip;
        /// <summary>
        /// Created on the first AddViewerContextMenu call, bound to viewerContextMenu and reused
        /// afterwards; it adds its send-to entries each time the menu is rebuilt.
        /// </summary>
        private FileManagementContextMenuDecorator _fileManagementContextMenuDecorator;
        /// <summary>
        /// Set once the default folder has been read into the gallery.
        /// LoadImagesFromDefaultDirectory checks it so the folder is read at most once, and the
        /// Still-state handler checks it before showing the active thumbnail.
        /// </summary>
        private bool defaultImagesLoaded;
        /// <summary>
        /// Supplies the folder, name, format, colour depth, auto-save and after-capture settings.
        /// It is created in Initialise, and capture, the space check and default-folder loading
        /// read it directly, so Initialise must run before any of them.
        /// </summary>
        private ImagePreferences imagePrefs;
        private ToolBarBtn panWindowBtn;
        /// <summary>
        /// Toggled by Ctrl+R in MainForm_KeyDown; it starts false, so the first press turns the
        /// refresh-rate display on.
        /// </summary>
        private bool refreshRateShown;
        /// <summary>
        /// Created in Initialise and passed into the viewer control's constructor; Destroy releases
        /// it after the viewer control has been disposed.
        /// </summary>
        private ICalibrationModel theCalibrationModel;
        /// <summary>
        /// Supplies the live stream, still grabs, capture resolution and camera-change
        /// notifications. It can be null if the created plugin does not implement ILiveCamera, and
        /// the code outside its own change handler checks for that before each use.
        /// </summary>
        private ILiveCamera _camera;
        /// <summary>
        /// Gallery plugin whose control is shared with the viewer control; it is null before
        /// Initialise and after Destroy.
        /// </summary>
        private ImageGallery theImageGallery;
        /// <summary>
        /// Built in Initialise around the gallery control. Most handlers use it without a check, so
        /// they rely on running only between Initialise and Destroy.
        /// </summary>
        private LASImageViewerControl theViewerControl;
        /// <summary>
        /// Built on the first entry into the Still state and rebuilt on each later entry. While it
        /// is null, UpdateViewerToolbarAndContextMenuState returns at once, because the commands
        /// and buttons it updates do not exist yet.
        /// </summary>
        private RALVONOContextMenu viewerContextMenu;
        /// <summary>
        /// Toolbar buttons created by AddToolbarItems. Each button's Click runs the same handler as
        /// its matching menu command, so enabling logic sets both together.
        /// </summary>
        private ToolBarBtn viewerCopyBtn;
        private ToolBarBtn viewerOpenBtn;
        private ToolBarBtn viewerPasteBtn;
        private ToolBarBtn viewerPrintBtn;
        private ToolBarBtn viewerSaveBtn;
        private ToolBarBtn viewerZoomFitBtn;
        private ToolBarBtn viewerZoomInBtn;
        private ToolBarBtn viewerZoomOrigBtn;
        private ToolBarBtn viewerZoomOutBtn;
        /// <summary>
        /// Menu commands replaced by new objects on every AddViewerContextMenu call, so enabled and
        /// checked states set on the previous objects do not carry over to the rebuilt menu.
        /// </summary>
        private MenuCommand viewerCopyMenuItem;
        private MenuCommand viewerOpenMenuItem;
        private MenuCommand viewerPasteMenuItem;
        private MenuCommand viewerPrintMenuItem;
        private MenuCommand viewerSaveAsMenuItem;
        private MenuCommand viewerSaveMenuItem;
        private MenuCommand viewerShowPanWindowMenuItem;
        private MenuCommand viewerZoomFitMenuItem;
        private MenuCommand viewerZoomInMenuItem;
        /// <summary>
        /// Parent entry with no Click handler; the four zoom commands are its children, and
        /// disabling it disables the whole submenu.
        /// </summary>
        private MenuCommand viewerZoomMenuItem;
        private MenuCommand viewerZoomOrigMenuItem;
        private MenuCommand viewerZoomOutMenuItem;
        #endregion
        
        #region Ctor
        /// <summary>
        /// Constructor for the ImageViewerView class.
        /// </summary>
        public ImageViewerView()
        {
            // The trace switcher to display debug messages in the console
            theTraceSwitcher = new TraceSwitch("ImageViewerView", "The Alrinor 'ImageViewerView' Tracer");
            // The resource manager to manage strings in the resource file
            theResourceManager = new ResourceManager("VelmeTro.Framework.Resources.ImageViewerViewStrings", System.Reflection.Assembly.GetExecutingAssembly());
            // The name of this view
            csName = "ImageViewerView";
            // The status bar tool tip
            toolTip = new ToolTip();
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets the ActiveImageGallery which is associated with the view
        /// </summary>
        public ImageGallery ActiveImageGallery
        {
            // Null until Initialise has run and again after Destroy.
            get { return theImageGallery; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [default images loaded].
        /// </summary>
        /// <value><c>true</c> if [default images loaded]; otherwise, <c>false</c>.</value>
        public bool DefaultImagesLoaded
        {
            get { return defaultImagesLoaded; }
            // Setting this to true stops LoadImagesFromDefaultDirectory from reading the default
            // folder. Setting it to false lets the next Still entry or application start read the
            // folder again.
            set { defaultImagesLoaded = value; }
        }

        /// <summary>
        /// True when the system reports at least one installed printer. It is queried each time it
        /// is read, so a printer added while the program runs is seen the next time the menu or its
        /// state is refreshed.
        /// </summary>
        private bool IsPrinterAvailable
        {
            get
            {
                bool printerFound = false;
                // Reading the installed printer list can raise Win32Exception. That case is traced
                // and treated as no printer, so the print command is simply disabled and no error
                // reaches the user.
                try
                {
                    PrinterSettings.StringCollection installedPrinters = PrinterSettings.InstalledPrinters;
                    if (installedPrinters.Count >= 1)
                    {
                        printerFound = true;
                    }
                }
                catch (Win32Exception e)
                {
                    IxleNor.Trace(theTraceSwitcher.TraceError, "No Printers installed.  Message: {0}", e.Message);
                }
                return printerFound;
            }
        }

        /// <summary>
        /// Gets or sets the movie recording handler.
        /// </summary>
        /// <value>The movie recording handler.</value>
        public IMovieRecordingHandler MovieRecordingHandler { get; set; }


        #endregion

        #region Implementation of the IView interface
        /// <summary>
        /// Informs the plugin that is is being destroyed.
        /// </summary>
        public override void Destroy()
        {
            // Base teardown runs first. Handlers are removed while the plugin references are still
            // set, because UnSubscribeToEvents only detaches from objects that are not null.
            base.Destroy();
            UnSubscribeToEvents();
            // The preferences plugin is released through the same plugin manager that created it
            // in Initialise.
            if (imagePrefs != null)
                theFramework.PluginManager.DestroyPlugin(imagePrefs);
            if (theImageGallery != null)
            {
                theFramework.PluginManager.DestroyPlugin(theImageGallery);
                theImageGallery = null;
            }
            if (theViewerControl != null)
            {
                // The refresh-rate display is turned off, the capture handler removed and the live
                // stream detached before disposal, so the disposed control no longer points at the
                // camera's stream.
                theViewerControl.ShowRefreshRate(false);
                theViewerControl.OnCaptureImage -= theViewerControl_OnCaptureImage;
                theViewerControl.ImageStream = null;
                theViewerControl.Dispose();
                theViewerControl = null;
            }
            if (theCalibrationModel != null)
            {
                // The interface references are cast back to IBasePlugin, which is the type
                // DestroyPlugin accepts.
                theFramework.PluginManager.DestroyPlugin(theCalibrationModel as IBasePlugin);
                theCalibrationModel = null;
            }
            if (_camera != null)
            {
                theFramework.PluginManager.DestroyPlugin(_camera as IBasePlugin);
                _camera = null;
            }
        }

        /// <summary>
        /// Informs the plugin it should initialise itself.
        /// </summary>
        public override void Initialise()
        {
            base.Initialise();
            // Order matters here. The calibration model and the gallery must exist before the
            // viewer control, because the control is constructed from both.
            theCalibrationModel = theFramework.PluginManager.CreatePlugin("CalibrationModel", ownerApp) as ICalibrationModel;
            theImageGallery = theFramework.PluginManager.CreatePlugin("ImageGallery", ownerApp) as ImageGallery;
            // Assumes the gallery plugin's control is an ImageGalleryControl. Its settings are
            // loaded after the viewer is built so that the stored gallery height can be copied
            // into the viewer.
            ImageGalleryControl imageGalleryControl = theImageGallery.GetControl() as ImageGalleryControl;
            theViewerControl = new LASImageViewerControl(imageGalleryControl, theCalibrationModel, theFramework);
            imageGalleryControl.LoadSettings();
            // A stored height of zero or less counts as unset, and the viewer keeps its own
            // default height.
            if (imageGalleryControl.GalleryHeight > 0)
            {
                theViewerControl.GalleryHeight = imageGalleryControl.GalleryHeight;
            }
            imagePrefs = theFramework.PluginManager.CreatePlugin("ImagePreferences", ownerApp) as ImagePreferences;
            // The camera is created last, just before SubscribeToEvents, which hooks its change
            // event only when the plugin is not null.
            _camera = theFramework.PluginManager.CreatePlugin("CameraHWModel", ownerApp) as ILiveCamera;
            SubscribeToEvents();
        }

        /// <summary>
        /// Informs the view that it is about to be deactivated.
        /// </summary>
        public override void Deactivate()
        {
            // The gallery height is copied back from the viewer and saved, mirroring the load in
            // Initialise, so a gallery the user resized keeps its height the next time.
            ImageGalleryControl imageGalleryControl = theImageGallery.GetControl() as ImageGalleryControl;
            imageGalleryControl.GalleryHeight = theViewerControl.GalleryHeight;
            imageGalleryControl.SaveSettings();
            if (theViewerControl != null)
            {
                // Hides the viewer and removes the capture and state handlers that Activate
                // attached; the remaining handlers are removed by UnSubscribeToEvents below.
                theViewerControl.Visible = false;
                theViewerControl.OnCaptureImage -= theViewerControl_OnCaptureImage;
                theViewerControl.ImageViewerStateChanged -= theViewerControl_StateChanged;
            }
            UnSubscribeToEvents();
        }

        /// <summary>
        /// Informs the plugin it should now present it's GUI to the user.
        /// </summary>
        public override void Activate()
        {
            // The public entry point always shows overlays; only the private overload can turn
            // them off.
            Activate(false);
        }

        /// <summary>
        /// Shows the viewer with overlays on or off, connects it to the camera's live stream, wires
        /// the handlers and gives the control to the GUI manager. Before Initialise or after
        /// Destroy the control is null and the method does nothing.
        /// </summary>
        private void Activate(bool overlaysDisabled)
        {           
            if (theViewerControl == null)
                return;
            theViewerControl.OverlaysDisabled = overlaysDisabled;
            // The live stream is connected only when the camera plugin exists; otherwise the
            // viewer keeps whatever stream it had.
            if (_camera != null)
                theViewerControl.ImageStream = _camera.LiveImageStream;
            theViewerControl.Visible = true;
            if (theViewerControl != null)
            {
                // Deactivate removes the capture and state-change handlers again, so repeated
                // activate and deactivate cycles never attach them twice.
                theViewerControl.OnCaptureImage += theViewerControl_OnCaptureImage;
                theViewerControl.ImageViewerStateChanged += theViewerControl_StateChanged;
            }
            // Removing handlers before adding them keeps a single subscription of each. In C#,
            // removing a handler that is not attached is a no-op, so an Activate after Initialise,
            // which has already subscribed, still ends with exactly one copy.
            UnSubscribeToEvents();
            SubscribeToEvents();
            // Hands the viewer control to the GUI manager each time the view is activated.
            theFramework.GUIManager.ReplaceImageViewer(theViewerControl);
            // Added on each Activate. The handler removes itself when it first runs, so the
            // default folder is loaded once the application has started.
            theFramework.GUIManager.ApplicationStarted += GUIManager_ApplicationStarted;
        }

        /// <summary>
        /// Removes itself before loading the default folder, so each subscription runs only once.
        /// </summary>
        void GUIManager_ApplicationStarted(object sender, EventArgs e)
        {
            theFramework.GUIManager.ApplicationStarted -= GUIManager_ApplicationStarted;
            LoadImagesFromDefaultDirectory();
        }

        /// <summary>
        /// Keeps the viewer's border start position in step with the GUI manager each time the
        /// workflow items change.
        /// </summary>
        void GUIManager_WorkFlowItemsChanged(object sender, EventArgs e)
        {
            if (theViewerControl != null)
            {
                theViewerControl.ImageViewerBorderStartPosition = theFramework.GUIManager.ImageViewerBorderStartPosition;
            }
        }

        /// <summary>
        /// Acts only when the active workflow topic becomes Browse. It forces the GUI's image
        /// viewer into the Still state and reloads the active thumbnail's file, with user error
        /// messages hidden.
        /// </summary>
        void GUIManager_ActiveWorkflowItemChanged(object sender, EventArgs e)
        {
            WorkflowTopic activeWorkflowTopic = theFramework.GUIManager.ActiveWorkflowItem;

            if (activeWorkflowTopic != WorkflowTopic.Browse)
                return;

            // Show the image viewer which will be hidden if Alrinor.CommonButton was pressed
            theFramework.GUIManager.ShowImageViewer();
            theFramework.GUIManager.ImageViewer.State = ImageViewerState.Still;
            IImageThumbnail activeThumbnail = theFramework.GUIManager.ImageViewer.ImageGallery.ActiveThumbnail;
            // With no active thumbnail, the viewer keeps whatever still image it already shows.
            if (activeThumbnail != null)
                theFramework.GUIManager.ImageViewer.ShowImage(activeThumbnail.ImageFilename, UserErrorMessageOption.Hide);
            
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Attaches the gallery, viewer, GUI manager, main form and camera handlers. Each plugin
        /// object is checked for null, but the GUI manager and main form are used directly.
        /// </summary>
        private void SubscribeToEvents()
        {
            if (theImageGallery != null)
            {
                theImageGallery.GalleryControl.ActiveThumbnailChanged += theImageGallery_ActiveThumbnailChanged;
            }
            if (theViewerControl != null)
            {
                theViewerControl.MouseUp += theViewerControl_MouseUp;
                theViewerControl.LoadedStillImage += theViewerControl_LoadedStillImage;
            }
            theFramework.GUIManager.WorkFlowItemsChanged += GUIManager_WorkFlowItemsChanged;
            // KeyPreview makes the main form receive key presses before the focused child control,
            // which the Ctrl+R toggle in MainForm_KeyDown depends on.
            theFramework.GUIManager.GetMainForm().KeyPreview = true; 
            theFramework.GUIManager.GetMainForm().KeyDown += MainForm_KeyDown;
            theFramework.GUIManager.ActiveWorkflowItemChanged += GUIManager_ActiveWorkflowItemChanged;

            if (_camera != null)
            {
                _camera.ActiveCameraChanged += CameraActiveCameraChanged;
            }

        }

        /// <summary>
        /// Mirrors SubscribeToEvents handler for handler, and also switches KeyPreview off, so the
        /// Ctrl+R toggle stops once the view is deactivated or destroyed.
        /// </summary>
        private void UnSubscribeToEvents()
        {
            if (_camera != null)
            {
                _camera.ActiveCameraChanged -= CameraActiveCameraChanged;
            }
            if (theImageGallery != null)
            {
                theImageGallery.GalleryControl.ActiveThumbnailChanged -= theImageGallery_ActiveThumbnailChanged;
            }
            if (theViewerControl != null)
            {
                theViewerControl.MouseUp -= theViewerControl_MouseUp;
                theViewerControl.LoadedStillImage -= theViewerControl_LoadedStillImage;
            }
            theFramework.GUIManager.WorkFlowItemsChanged -= GUIManager_WorkFlowItemsChanged;
            theFramework.GUIManager.GetMainForm().KeyPreview = false; 
            theFramework.GUIManager.GetMainForm().KeyDown -= MainForm_KeyDown;
            theFramework.GUIManager.ActiveWorkflowItemChanged -= GUIManager_ActiveWorkflowItemChanged;

        }

        /// <summary>
        /// Rebuilds the right-click menu from scratch. The menu and its file-management decorator
        /// are created once, the command list is cleared, and new Open, Save, Save As, Print, Copy,
        /// Paste, send-to, Zoom submenu and Pan commands are added in that order.
        /// </summary>
        private void AddViewerContextMenu()
        {
            if (viewerContextMenu == null)
            {
                viewerContextMenu = new RALVONOContextMenu();
            }

            if (_fileManagementContextMenuDecorator == null)
            {
                _fileManagementContextMenuDecorator =
                    new FileManagementContextMenuDecorator(theFramework, viewerContextMenu);
            }
            if (viewerContextMenu == null)
                return;
            // Clearing first stops repeated Still entries from stacking duplicate commands in the
            // menu.
            viewerContextMenu.MenuCommands.Clear();

            viewerOpenMenuItem = new MenuCommand();
            viewerOpenMenuItem.Text = theResourceManager.GetString("Open");
            viewerOpenMenuItem.Click += viewerOpenMenuItem_Click;
            viewerContextMenu.MenuCommands.Add(viewerOpenMenuItem);

            viewerSaveMenuItem = new MenuCommand();
            viewerSaveMenuItem.Text = theResourceManager.GetString("Save");
            viewerSaveMenuItem.Click += viewerSaveMenuItem_Click;
            viewerContextMenu.MenuCommands.Add(viewerSaveMenuItem);

            viewerSaveAsMenuItem = new MenuCommand();
            viewerSaveAsMenuItem.Text = theResourceManager.GetString("SaveAs");
            viewerSaveAsMenuItem.Click += viewerSaveAsMenuItem_Click;
            viewerContextMenu.MenuCommands.Add(viewerSaveAsMenuItem);

            viewerPrintMenuItem = new MenuCommand();
            viewerPrintMenuItem.Text = theResourceManager.GetString("Print");
            viewerPrintMenuItem.Click += viewerPrintMenuItem_Click;
            viewerContextMenu.MenuCommands.Add(viewerPrintMenuItem);
            // Print starts enabled and is disabled when no printer is installed;
            // UpdateViewerToolbarAndContextMenuState later also ties it to a still being
            // displayed.
            viewerPrintMenuItem.Enabled = true;
            if (!IsPrinterAvailable)
            {
                viewerPrintMenuItem.Enabled = false;
            }

            viewerCopyMenuItem = new MenuCommand();
            viewerCopyMenuItem.Text = theResourceManager.GetString("Copy");
            viewerCopyMenuItem.Click += viewerCopyMenuItem_Click;
            viewerContextMenu.MenuCommands.Add(viewerCopyMenuItem);

            viewerPasteMenuItem = new MenuCommand();
            viewerPasteMenuItem.Text = theResourceManager.GetString("Paste");
            viewerPasteMenuItem.Click += viewerPasteMenuItem_Click;
            viewerContextMenu.MenuCommands.Add(viewerPasteMenuItem);

            // Add the File Management and "Send to" menu function.
            _fileManagementContextMenuDecorator.AddSendToContextMenuItem();

            // The zoom parent only groups the four zoom commands below, which are added to its own
            // MenuCommands rather than to the menu.
            viewerZoomMenuItem = new MenuCommand();
            viewerZoomMenuItem.Text = theResourceManager.GetString("Zoom");
            viewerContextMenu.MenuCommands.Add(viewerZoomMenuItem);

            viewerZoomInMenuItem = new MenuCommand();
            viewerZoomInMenuItem.Text = theResourceManager.GetString("ZoomIn");
            viewerZoomInMenuItem.Click += viewerZoomInMenuItem_Click;
            viewerZoomMenuItem.MenuCommands.Add(viewerZoomInMenuItem);

            viewerZoomOutMenuItem = new MenuCommand();
            viewerZoomOutMenuItem.Text = theResourceManager.GetString("ZoomOut");
            viewerZoomOutMenuItem.Click += viewerZoomOutMenuItem_Click;
            viewerZoomMenuItem.MenuCommands.Add(viewerZoomOutMenuItem);

            viewerZoomFitMenuItem = new MenuCommand();
            viewerZoomFitMenuItem.Text = theResourceManager.GetString("ZoomFit");
            // Fit to window is marked as the current mode each time the menu is rebuilt, whatever
            // zoom was in use before.
            viewerZoomFitMenuItem.Checked = true;
            viewerZoomFitMenuItem.Click += viewerZoomFitMenuItem_Click;
            viewerZoomMenuItem.MenuCommands.Add(viewerZoomFitMenuItem);

            viewerZoomOrigMenuItem = new MenuCommand();
            viewerZoomOrigMenuItem.Text = theResourceManager.GetString("ZoomOrig");
            viewerZoomOrigMenuItem.Click += viewerZoomOrigMenuItem_Click;
            viewerZoomMenuItem.MenuCommands.Add(viewerZoomOrigMenuItem);


            // add show/hide pan window
            viewerShowPanWindowMenuItem = new MenuCommand();
            // Its Checked flag is toggled by the click handler and resynced from the viewer in
            // UpdateViewerToolbarAndContextMenuState.
            viewerShowPanWindowMenuItem.Text = theResourceManager.GetString("Pan");
            viewerShowPanWindowMenuItem.Click += viewerShowPanWindowMenuItem_Click;
            viewerContextMenu.MenuCommands.Add(viewerShowPanWindowMenuItem);
        }

        /// <summary>
        /// Clears the viewer's toolbar and adds ten buttons in this order: open, save, print, copy,
        /// paste, pan window, zoom in, zoom out, fit and original size. Each icon is read from an
        /// embedded resource, and each button is wired to its menu command's handler. Does nothing
        /// when the viewer control is null.
        /// </summary>
        private void AddToolbarItems()
        {
            if (theViewerControl == null)
                return;

            Assembly assembly = Assembly.GetExecutingAssembly();
            // Existing buttons are cleared first so that a second call does not duplicate them;
            // the state handler calls this only while viewerOpenBtn is null.
            theViewerControl.ClearToolbarButtons();

            // OPEN
            viewerOpenBtn = new ToolBarBtn();
            // Manifest resource names are built from the namespace, folder and file name. An
            // unknown name gives a null stream, so renaming an icon file means changing this
            // string too.
            Stream thumbnailStream = assembly.GetManifestResourceStream("VelmeTro.Framework.Resources.Load image.png"); //load our graphic from the file we loaded
            // The second argument asks the image loader to use colour management data embedded in
            // the file; the other buttons use the overload without it.
            Image thumbnailImage = Image.FromStream(thumbnailStream, true); //create an image from the stream
            viewerOpenBtn.Image = thumbnailImage;
            toolTip.SetToolTip(viewerOpenBtn, theResourceManager.GetString("openImageToolTip"));
            // The button reuses the menu command's click handler, so both paths run the same
            // logic.
            viewerOpenBtn.Click += viewerOpenMenuItem_Click;
            theViewerControl.AddToolBarButton(viewerOpenBtn);

            // SAVE
            viewerSaveBtn = new ToolBarBtn();
            thumbnailStream = assembly.GetManifestResourceStream("VelmeTro.Framework.Resources.Save image.png"); //load our graphic from the file we loaded
            thumbnailImage = Image.FromStream(thumbnailStream); //create an image from the stream
            viewerSaveBtn.Image = thumbnailImage;
            toolTip.SetToolTip(viewerSaveBtn, theResourceManager.GetString("saveImageToolTip"));
            viewerSaveBtn.Click += viewerSaveMenuItem_Click;
            theViewerControl.AddToolBarButton(viewerSaveBtn);

            // PRINT
            viewerPrintBtn = new ToolBarBtn();
            thumbnailStream = assembly.GetManifestResourceStream("VelmeTro.Framework.Resources.Print image.png"); //load our graphic from the file we loaded
            thumbnailImage = Image.FromStream(thumbnailStream); //create an image from the stream
            viewerPrintBtn.Image = thumbnailImage;
            toolTip.SetToolTip(viewerPrintBtn, theResourceManager.GetString("printImageToolTip"));
            viewerPrintBtn.Click += viewerPrintMenuItem_Click;
            theViewerControl.AddToolBarButton(viewerPrintBtn);


            // COPY
            viewerCopyBtn = new ToolBarBtn();
            thumbnailStream = assembly.GetManifestResourceStream("VelmeTro.Framework.Resources.Copy T1.png"); //load our graphic from the file we loaded
            thumbnailImage = Image.FromStream(thumbnailStream); //create an image from the stream
            viewerCopyBtn.Image = thumbnailImage;
            toolTip.SetToolTip(viewerCopyBtn, theResourceManager.GetString("copyImageToolTip")); //set the tool tip
            viewerCopyBtn.Click += viewerCopyMenuItem_Click;
            theViewerControl.AddToolBarButton(viewerCopyBtn);

            // PASTE
            viewerPasteBtn = new ToolBarBtn();
            thumbnailStream = assembly.GetManifestResourceStream("VelmeTro.Framework.Resources.Paste T1.png"); //load our graphic from the file we loaded
            thumbnailImage = Image.FromStream(thumbnailStream); //create an image from the stream
            viewerPasteBtn.Image = thumbnailImage;
            toolTip.SetToolTip(viewerPasteBtn, theResourceManager.GetString("pasteImageToolTip")); //set the tool tip
            viewerPasteBtn.Click += viewerPasteMenuItem_Click;
            theViewerControl.AddToolBarButton(viewerPasteBtn);


            // SHOW/HIDE PAN WINDOW
            panWindowBtn = new ToolBarBtn();
            thumbnailStream = assembly.GetManifestResourceStream("VelmeTro.Framework.Resources.PanWindow5.png"); //load our graphic from the file we loaded
            thumbnailImage = Image.FromStream(thumbnailStream); //create an image from the stream
            panWindowBtn.Image = thumbnailImage;
            toolTip.SetToolTip(panWindowBtn, theResourceManager.GetString("panWindowToolTip"));
            // The pan button runs the menu command's handler, so the menu command's Checked flag
            // holds the pan window's on/off state for both.
            panWindowBtn.Click += viewerShowPanWindowMenuItem_Click;
            theViewerControl.AddToolBarButton(panWindowBtn);


            // ZOOM IN
            viewerZoomInBtn = new ToolBarBtn();
            thumbnailStream = assembly.GetManifestResourceStream("VelmeTro.Framework.Resources.Zoom +.png"); //load our graphic from the file we loaded
            thumbnailImage = Image.FromStream(thumbnailStream); //create an image from the stream
            viewerZoomInBtn.Image = thumbnailImage;
            toolTip.SetToolTip(viewerZoomInBtn, theResourceManager.GetString("zoomInImageToolTip"));
            viewerZoomInBtn.Click += viewerZoomInMenuItem_Click;
            theViewerControl.AddToolBarButton(viewerZoomInBtn);

            // ZOOM OUT
            viewerZoomOutBtn = new ToolBarBtn();
            thumbnailStream = assembly.GetManifestResourceStream("VelmeTro.Framework.Resources.Zoom -.png"); //load our graphic from the file we loaded
            thumbnailImage = Image.FromStream(thumbnailStream); //create an image from the stream
            viewerZoomOutBtn.Image = thumbnailImage;
            toolTip.SetToolTip(viewerZoomOutBtn, theResourceManager.GetString("zoomOutImageToolTip"));
            viewerZoomOutBtn.Click += viewerZoomOutMenuItem_Click;
            theViewerControl.AddToolBarButton(viewerZoomOutBtn);

            // ZOOM FIT
            viewerZoomFitBtn = new ToolBarBtn();
            thumbnailStream = assembly.GetManifestResourceStream("VelmeTro.Framework.Resources.Fit to window.png"); //load our graphic from the file we loaded
            thumbnailImage = Image.FromStream(thumbnailStream); //create an image from the stream
            viewerZoomFitBtn.Image = thumbnailImage;
            toolTip.SetToolTip(viewerZoomFitBtn, theResourceManager.GetString("zoomFitImageToolTip"));
            viewerZoomFitBtn.Click += viewerZoomFitMenuItem_Click;
            theViewerControl.AddToolBarButton(viewerZoomFitBtn);

            // ZOOM ORIGINAL SIZE
            viewerZoomOrigBtn = new ToolBarBtn();
            thumbnailStream = assembly.GetManifestResourceStream("VelmeTro.Framework.Resources.Fullsize.png"); //load our graphic from the file we loaded
            thumbnailImage = Image.FromStream(thumbnailStream); //create an image from the stream
            viewerZoomOrigBtn.Image = thumbnailImage;
            toolTip.SetToolTip(viewerZoomOrigBtn, theResourceManager.GetString("zoomOrigImageToolTip"));
            viewerZoomOrigBtn.Click += viewerZoomOrigMenuItem_Click;
            theViewerControl.AddToolBarButton(viewerZoomOrigBtn);
        }

        /// <summary>
        /// When the gallery's active thumbnail changes, shows that file if the viewer is set to
        /// follow thumbnail changes, then enables Save only for non-movie files. The flag passed to
        /// ShowImage is false only while the Acquire workflow is active.
        /// </summary>
        private void theImageGallery_ActiveThumbnailChanged(object sender, EventArgs e)
        {
            if (theImageGallery == null)
                return;
            IImageThumbnail activeThumbnail = theImageGallery.ActiveThumbnail;
            if (activeThumbnail == null)
                return;

            if (theViewerControl != null && theViewerControl.DisplayImageOnThumbnailChange)
            {
                theViewerControl.ShowImage(activeThumbnail.ImageFilename, (theFramework.GUIManager.ActiveWorkflowItem != WorkflowTopic.Acquire));
            }

            // Only Save depends on whether a movie is selected here; Save As, Copy and the other
            // commands keep their current state.
            bool isMovieFile = MovieIO.IsMovieFile(activeThumbnail.ImageFilename);

            // These null checks cover changes that arrive before the menu and toolbar have been
            // built by the first Still entry.
            if (viewerSaveMenuItem != null)
                viewerSaveMenuItem.Enabled = !isMovieFile;

            if (viewerSaveBtn != null)
                viewerSaveBtn.Enabled = !isMovieFile;
        }

        /// <summary>
        /// True only when a gallery exists, it has an active thumbnail, and MovieIO recognises that
        /// file as a movie.
        /// </summary>
        private bool IsMovieSelected()
        {
            return (theImageGallery != null
                    && theImageGallery.ActiveThumbnail != null
                    && MovieIO.IsMovieFile(theImageGallery.ActiveThumbnail.ImageFilename));
        }

        /// <summary>
        /// In Browse with a movie selected, a left click toggles playback and a right click goes to
        /// the usual menu logic. In every other case the helper decides, and it ignores anything
        /// but a right click.
        /// </summary>
        private void theViewerControl_MouseUp(object sender, MouseEventArgs e)
        {
            if (theFramework.GUIManager.ActiveWorkflowItem == WorkflowTopic.Browse && IsMovieSelected())
            {
                if (e.Button == MouseButtons.Right)
                    theViewerControl_MouseUp_Helper(sender, e);
                else // left button causes play/pause; no menu
                    theViewerControl._moviePlayerControl_TogglePlayStateRequested(sender, e);
            }
            else
            {
                theViewerControl_MouseUp_Helper(sender, e);
            }
        }

        /// <summary>
        /// Shows the context menu at the click point only for a right click while the viewer is in
        /// the Still state and the menu has been built; live or paused viewing gets no menu.
        /// </summary>
        private void theViewerControl_MouseUp_Helper(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right || theViewerControl.State != ImageViewerState.Still)
                return;
            if (viewerContextMenu != null)
            {
                viewerContextMenu.Show((Control) sender, e.Location);
            }
        }

        /// <summary>
        /// Handler delegate to retrieve an image during a grab action.
        /// </summary>
        /// <returns>Image retrieved from the camera.</returns>
        public delegate IRasterImage ImageGrabHandler();

        // Handler used when retrieving an images from another source from the camera
        private ImageGrabHandler _customGrabHandler;

        /// <summary>
        /// Sets a new ImageGrabHandler which is used to aquire images.
        /// </summary>
        /// <param name="handler">Reference to an ImageGrabHandler callback used to aquired images.</param>
        public void SetCustomGrabHandler(ImageGrabHandler handler)
        {
            // The handler applies from the next capture on, and passing null goes back to grabbing
            // from the camera. Either way the grab is attempted only when the camera plugin is not
            // null.
            _customGrabHandler = handler;
        }

        /// <summary>
        /// Implements the "Grab image", "Start movie" and "Stop movie" actions. Returns false if there is no current movie and 
        /// we should grab a still image instead.
        /// </summary>
        /// <returns>True if this action has been performed.</returns>
        public bool GrabbingMovieAction()
        {
            // Acts only when a recording handler is set and a movie is active. On stop, the
            // finished file is loaded, reported as a grabbed image and post-processed like a
            // still. On start, a new .avi name is requested and recording begins. Returning false
            // sends the caller on to grab a still.
            if (MovieRecordingHandler != null && MovieRecordingHandler.IsMovieActive)
            {
                if (MovieRecordingHandler.IsRecordingMovie)
                {
                    string movieFilename = MovieRecordingHandler.StopRecording();
                    // The loaded image is disposed when this block ends, so listeners of
                    // OnGrabbedImage and the post-processing steps can use it only during the
                    // call.
                    using (RasterImage ri = new ImageIO().Load(movieFilename, false) as RasterImage)
                    {
                        theViewerControl.OnGrabbedImage(new ImageGrabbedEventArgs(ri));
                        PostProcessCapturedImage(movieFilename, ri);
                    }
                }
                else
                {
                    // An empty name means the preferences could not supply one; returning false
                    // lets the caller fall through to the still path.
                    string filename = GetNextFullDefaultImageName(".avi");
                    if (String.IsNullOrEmpty(filename))
                    {
                        return false;
                    }
                    MovieRecordingHandler.StartRecording(filename);                    
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Gets the next full default image name.
        /// </summary>
        /// <returns>string</returns>
        private string GetNextFullDefaultImageName()
        {
            // Passes no file format, leaving the choice to
            // ImagePreferences.GetNextFullDefaultImageName.
            return GetNextFullDefaultImageName(null);
        }

        /// <summary>
        /// Gets the next full default image name using the specified fileFormat.
        /// </summary>
        /// <param name="fileFormat">The file format.</param>
        /// <returns>string</returns>
        private string GetNextFullDefaultImageName(string fileFormat)
        {
            // An empty string signals failure, and the callers in this view check it with
            // IsNullOrEmpty before continuing.
            string nextFileName = String.Empty;
            try
            {
                nextFileName = imagePrefs.GetNextFullDefaultImageName(fileFormat);
            }
            catch (OperationCanceledException)
            {
                // A cancellation from the preferences returns the viewer to live view and yields
                // an empty name, with no message shown.
                theViewerControl.State = ImageViewerState.Live;
                return nextFileName;
            }
            catch (Exception)
            {
                // Assumes that no space is left on storage device
                RALVONOMessageBox.Show(theFramework.GUIManager.GetMainForm(), ImageViewerViewStrings.NoSpaceMessage, ImagePreferencesStrings.UnableToSaveImageTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Any other failure is reported as a lack of space and also returns the viewer to
                // live view.
                theViewerControl.State = ImageViewerState.Live;
                return nextFileName;
            }
            return nextFileName;
        }

        /// <summary>
        /// Handles a capture request in stages. It checks that a camera is present, the default
        /// folder is usable and there is enough space. Unless a recording is running, it reserves a
        /// name and fires GrabbingImage so listeners can cancel. It then tries the movie start or
        /// stop, and if that did not apply it grabs, saves and post-processes a still.
        /// </summary>
        private void theViewerControl_OnCaptureImage(object sender, EventArgs e)
        {
            Form mainForm = theFramework.GUIManager.GetMainForm();
            // A null camera plugin passes this check; the grab below is then skipped, and the
            // cantGrab message is shown.
            if (_camera != null && !_camera.HasCamera)
            {
                RALVONOMessageBox.Show(mainForm, theResourceManager.GetString("nocamera"), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            if (!Disk.CanUseDirectory(imagePrefs.CurrentDefaultFolderLocation))
            {
                RALVONOMessageBox.Show(mainForm, ImagePreferencesStrings.FolderPermissonError, ImagePreferencesStrings.UnableToSaveImageTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // Needs imagePrefs to hold a folder whose drive can be queried; the rules for enough
            // space are in IsEnoughSpaceAvailable.
            bool isGoodToGo = IsEnoughSpaceAvailable();
            if (!isGoodToGo)
            {
                // Assumes that no space is left on storage device
                RALVONOMessageBox.Show(mainForm, ImageViewerViewStrings.NoSpaceMessage, ImagePreferencesStrings.UnableToSaveImageTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // Cancel starts false. GrabbingImage listeners can set it, and below it is reused to
            // record that GrabbingMovieAction handled the request.
            CancelEventArgs cancelEventArgs = new CancelEventArgs();
            string path;
            // While a movie is recording, the click means stop, so no name is fetched and
            // listeners are not asked; otherwise an empty name here ends the capture before
            // listeners are notified.
            if (MovieRecordingHandler == null || !MovieRecordingHandler.IsMovieActive || !MovieRecordingHandler.IsRecordingMovie)
            {
                // path is assigned again after the grab, once the preferences have been reloaded;
                // here only an empty result matters.
                path = GetNextFullDefaultImageName();
                if (String.IsNullOrEmpty(path))
                {
                    return;
                }
                theViewerControl.FireGrabbingImage(cancelEventArgs);
            }
            if (!cancelEventArgs.Cancel) // Either no event handler made the decision to cancel, or the fired event indicated that the grab should go ahead
            {
                // True means the movie start or stop ran, so the still grab below is skipped.
                cancelEventArgs.Cancel = GrabbingMovieAction();
            }
            if (cancelEventArgs.Cancel) // Either a fired event requested cancellation or we handled stopping a movie, so no more work to do here.
            {
                return;
            }

            StopWatch watch = new StopWatch();

            IRasterImage ri = null;
            // The viewer is paused while the frame is grabbed and saved. The Save As cancel and
            // the save-exception paths set it back to Live, and after a successful save
            // PostProcessCapturedImage chooses the next state.
            theViewerControl.State = ImageViewerState.Paused;
            if (_camera != null)
            {
                watch.Start();
                // When a custom grab handler is set, it replaces the camera's own grab.
                ri = (_customGrabHandler != null) ? _customGrabHandler() : _camera.GrabImage();
            }
            if (ri != null)
            {
                theViewerControl.OnGrabbedImage(new ImageGrabbedEventArgs(ri));
                ImageIO imageIO = new ImageIO();

                if (imagePrefs != null)
                {
                    // Reloads the preferences before the save name, format and colour depth are
                    // read from them.
                    imagePrefs.LoadSavedInfo();
                    path = GetNextFullDefaultImageName();
                    if (String.IsNullOrEmpty(path))
                    {
                        return;
                    }
                    // The extension of the generated name selects the save format through
                    // ImageIO.GetSupportedFormat.
                    FileInfo fileInfo = new FileInfo(path); 
                    ImageIO.SupportedImageFormat imageFormat = imageIO.GetSupportedFormat(fileInfo.Extension);
                    // The grabbed image's own depth is the default; only the auto-save branch
                    // below may replace it.
                    int bitsPerPixel = ri.BitsPerPixel;

                    // Without auto-save, the user picks the destination, and the chosen folder,
                    // base name and extension become the new defaults. For example, choosing
                    // part1.jpg in a folder Scans stores Scans as the folder, part1 as the name (9
                    // − 4 = 5 characters kept) and .jpg as the format.
                    if (!imagePrefs.AutoSaveEnabled)
                    {
                        bool success = imageIO.GetSaveAsPath(ref fileInfo);
                        if (!success)
                        {
                            //If user has clicked cancel, the image will not be saved.
                            theViewerControl.State = ImageViewerState.Live;
                            return;
                        }
                        imageFormat = imageIO.GetSupportedFormat(fileInfo.Extension);
                        path = fileInfo.FullName;
                        imagePrefs.CurrentDefaultFolderLocation = fileInfo.DirectoryName;
                        imagePrefs.DefaultImageName = fileInfo.Name.Substring(0, fileInfo.Name.Length - fileInfo.Extension.Length);
                        imagePrefs.DefaultSaveFormat = fileInfo.Extension;
                    }
                    else
                    {
                        // Auto-save turns the chosen depth per channel into bits per pixel:
                        // greyscale images get 8 or 16, colour images get 24 or 48, and any other
                        // setting keeps the grabbed depth.
                        switch (imagePrefs.DefaultColourDepth)
                        {
                            case ImagePreferences.DefaultColourDepthForSaving.EightBit:
                                bitsPerPixel = (ri.GrayScaleMode != RasterGrayScaleMode.None) ? 8 : 24;
                                break;
                            case ImagePreferences.DefaultColourDepthForSaving.SixteenBit:
                                bitsPerPixel = (ri.GrayScaleMode != RasterGrayScaleMode.None) ? 16 : 48;
                                break;
                        }

                    }

                    // Listeners are told the final path and image before the save happens.
                    theViewerControl.FireSavingGrabbedImage(path, ri);
                    bool result;
                    try
                    {
                        // Any exception from the save is reported as a folder permission problem,
                        // and the viewer returns to live view.
                        result = imageIO.Save(ri, path, imageFormat, bitsPerPixel);
                    }
                    catch (Exception)
                    {
                        // Assumes that no access to storage device
                        RALVONOMessageBox.Show(mainForm, ImagePreferencesStrings.FolderPermissonError, ImagePreferencesStrings.UnableToSaveImageTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        theViewerControl.State = ImageViewerState.Live;
                        return;
                    }

                    // A false result without an exception skips post-processing, so the file is
                    // neither added to the gallery nor passed to the after-capture action.
                    if (result)
                    {
                        PostProcessCapturedImage(path, ri);
                    }
                }
            }
            else
            {
                RALVONOMessageBox.Show(theResourceManager.GetString("cantGrab"), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);

            }
            watch.Stop();
        }

        /// <summary>
        /// A drive that is not ready counts as having room. While a movie is active, at least
        /// MinimumMovieSize whole megabytes must be free. Otherwise the free bytes must cover an
        /// uncompressed still of width × height × bytes per pixel, for example 2048 × 1536 × 3 =
        /// 9,437,184 bytes at eight bits. With no camera plugin, the still check passes.
        /// </summary>
        private bool IsEnoughSpaceAvailable()
        {
            DirectoryInfo directory = new DirectoryInfo(imagePrefs.CurrentDefaultFolderLocation);
            DriveInfo driveInfo = new DriveInfo(directory.Root.Name);

            if (!driveInfo.IsReady)
            {
                return true;
            }

            // 1024² = 1,048,576 bytes per megabyte. The free space is rounded to the nearest whole
            // megabyte, so 59.6 MB counts as 60 and passes the movie check.
            double mFactor = Math.Pow(1024, 2);
            double megabytesAvailable = Math.Round(driveInfo.AvailableFreeSpace / mFactor);
            if (MovieRecordingHandler != null && MovieRecordingHandler.IsMovieActive)
            {
                return (megabytesAvailable >= MinimumMovieSize);
            }
            else
            {
                if (_camera == null)
                {
                    return true;
                }
                int factor = (imagePrefs.DefaultColourDepth == ImagePreferences.DefaultColourDepthForSaving.SixteenBit) ? SixteenBitPixelSize : EightBitPixelSize;
                int potentialStillSize = _camera.CaptureXResolution * _camera.CaptureYResolution * factor;

                return (driveInfo.AvailableFreeSpace >= potentialStillSize);
            }
        }

        /// <summary>
        /// This gets called after a still image is snapped, or a movie completes.
        /// Given a filename, which may or may not refer to an existing file depending on
        /// whether auto-save is in effect, and a alrinor image holding the first frame of the image
        /// or movie, this examines the auto-save setting and performs automatic actions for viewing the image.
        /// </summary>
        /// <param name="filename">The filename, which may or may not refer to an existing file depending on
        /// whether auto-save is in effect</param>
        /// <param name="image">A alrinor image holding the first frame of the image or movie</param>
        public void PostProcessCapturedImage(string filename, IRasterImage image)
        {
            // Announces the file as saved and adds it to the gallery, but only if the file exists.
            // Then the after-capture preference decides what happens: return to live view, switch
            // to the viewer's AfterCapture workflow topic, or open the file in the configured
            // external program and return to live view.
            ImageIO imageIO = new ImageIO();
            if (File.Exists(filename))
            {
                theViewerControl.OnGrabbedImageSaved(new GrabbedImageSavedEventArgs(filename, image));
                if (theImageGallery != null)
                {
                    theImageGallery.Add(filename);
                }
            }
            // The OpenInWorkflowTopic case does not set the viewer state itself;
            // GUIManager_ActiveWorkflowItemChanged sets Still if the new topic is Browse. Values
            // not listed leave the state unchanged.
            switch (imagePrefs.SelectedActionAfterCapture)
            {
                case ImagePreferences.AfterCaptureImageOptions.DoNothing:
                    theViewerControl.State = ImageViewerState.Live;
                    break;
                case ImagePreferences.AfterCaptureImageOptions.OpenInWorkflowTopic:
                    theFramework.GUIManager.ActiveWorkflowItem = theViewerControl.AfterCapture;
                    break;
                case ImagePreferences.AfterCaptureImageOptions.OpenUsingThirdPartyApp:
                    // An empty program path produces an error message instead of a launch attempt;
                    // in both cases the viewer goes back to Live.
                    if (!String.IsNullOrEmpty(imagePrefs.ThirdPartyExeToOpen))
                    {
                        imageIO.OpenActiveImageInThirdPartyApplication(filename, imagePrefs.ThirdPartyExeToOpen);
                    }
                    else
                    {
                        RALVONOMessageBox.Show(theResourceManager.GetString("NoThirdPartyAppSelected"), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    theViewerControl.State = ImageViewerState.Live;
                    break;
            }
        }


        /// <summary>
        /// Entering Still shows the active thumbnail once the default folder has been loaded, loads
        /// that folder if that has not happened yet, builds the toolbar once and the context menu
        /// on each entry, and then refreshes the enabled states. Any other state clears the status
        /// text.
        /// </summary>
        private void theViewerControl_StateChanged(object sender, ImageViewerStateChangedEventArgs e)
        {
            if (theViewerControl == null)
                return;
            if (e.State == ImageViewerState.Still)
            {
                // Try to display the currently selected filename. If user has just selected a new image in thumbnail window and then clicked
                // Stop, the thumbnail window will be active. If Stop was clicked with the viewer window active, the active filename will be
                // the one that is displayed.
                if (defaultImagesLoaded && theImageGallery.ActiveThumbnail != null)
                    theViewerControl.ShowImage(theImageGallery.ActiveThumbnail.ImageFilename, UserErrorMessageOption.Show);
                // Runs after the display attempt, so on the first Still entry this handler does
                // not show the active thumbnail.
                LoadImagesFromDefaultDirectory();

                // Add the custom menu and toolbar items
                if (viewerOpenBtn == null) // Only add them once
                {
                    // viewerOpenBtn serves as the marker that the toolbar has already been built.
                    AddToolbarItems();
                }
                // The menu is rebuilt on every Still entry, which also resets its zoom check marks
                // to Fit.
                AddViewerContextMenu();
                UpdateViewerToolbarAndContextMenuState();
            }
            else 
            {
                theViewerControl.DisplayText = String.Empty;
            }
        }

        private void viewerSaveMenuItem_Click(object sender, EventArgs e)
        {
            // Same handler for the Save menu command and toolbar button; both are disabled for
            // movie selections.
            theViewerControl.SaveCurrentImage();
        }

        private void viewerSaveAsMenuItem_Click(object sender, EventArgs e)
        {
            theViewerControl.SaveCurrentImageAs();
        }

        /// <summary>
        /// The toolbar button's Enabled flag gates both the menu command and the button. It is
        /// cleared during printing, and Application.DoEvents lets the UI process pending messages;
        /// a click handled while it is cleared returns at once.
        /// </summary>
        private void viewerPrintMenuItem_Click(object sender, EventArgs e)
        {
            if(!viewerPrintBtn.Enabled)
                return;
            viewerPrintBtn.Enabled = false;
            Application.DoEvents();
            theViewerControl.PrintCurrentImage();
            viewerPrintBtn.Enabled = true;
        }

        /// <summary>
        /// Clipboard failures are written to the trace with the exception and are not shown to the
        /// user.
        /// </summary>
        private void viewerCopyMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                theViewerControl.CopyStillImageToClipboard();
            }
            catch (Exception exception)
            {
                IxleNor.Trace(true, "ERROR(ImageViewerView): Error copying image to clipboard.");
                IxleNor.DumpException(true, exception);
            }
        }

        /// <summary>
        /// Clearing the gallery's active thumbnail afterwards detaches the pasted picture from any
        /// gallery file.
        /// </summary>
        private void viewerPasteMenuItem_Click(object sender, EventArgs e)
        {
            theViewerControl.PasteFromClipboard();
            theFramework.GUIManager.ImageViewer.ImageGallery.ActiveThumbnail = null;
        }

        /// <summary>
        /// Offers TIFF, JPEG and bitmap files, one at a time, then shows the chosen file and adds
        /// it to the gallery. A cancelled dialog, a file that no longer exists, or a null viewer
        /// control ends the handler with no change.
        /// </summary>
        private void viewerOpenMenuItem_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFile = new OpenFileDialog();
            openFile.Filter = "All Images (*.tif, *.jpg, *.bmp)|*.tif;*.jpg;*.bmp|" +
                              "Tif Images (*.tif)|*.tif|" +
                              "Jpeg Images (*.jpg)|*.jpg|" +
                              "Bitmap Images (*.bmp)|*.bmp";
            openFile.Multiselect = false;
            DialogResult result = openFile.ShowDialog();

            if (result != DialogResult.OK)
                return;
            if (!File.Exists(openFile.FileName))
                return;
            if (theViewerControl == null)
                return;
            theViewerControl.ShowImage(openFile.FileName, UserErrorMessageOption.Show);
            string path = openFile.FileName;
            theFramework.GUIManager.ImageViewer.ImageGallery.Add(path);

        }

        /// <summary>
        /// Acts only while the zoom-in command is enabled. It moves the check mark to zoom in,
        /// zooms one step, shows the new percentage, and disables zoom in once ClickToZoom reports
        /// the limit. Zoom out is re-enabled afterwards in every case.
        /// </summary>
        private void viewerZoomInMenuItem_Click(object sender, EventArgs e)
        {
            if (viewerZoomInMenuItem.Enabled)
            {
                viewerZoomInMenuItem.Checked = true;
                viewerZoomOutMenuItem.Checked = false;
                viewerZoomOrigMenuItem.Checked = false;
                viewerZoomFitMenuItem.Checked = false;

                // We will return false if the magnification drops below 10% or above 1000%
                bool canZoomMore = theViewerControl.ClickToZoom(Direction.In);

                // After zooming in, get the factor and display it on the status bar
                int factor = theViewerControl.Zoom;
                // For example, a zoom of 150 gives the localised prefix followed by 150%.
                theViewerControl.DisplayText = theResourceManager.GetString("ZoomFactorDisplayText") + factor + "%";

                // Disable the zoomIn button.
                if (!canZoomMore)
                {
                    viewerZoomInMenuItem.Enabled = false;
                    viewerZoomInBtn.Enabled = false;
                }
                else
                {
                    viewerZoomInMenuItem.Enabled = true;
                    viewerZoomInBtn.Enabled = true;

                }


            }

            // Enable the zoomOut button
            viewerZoomOutMenuItem.Enabled = true;
            viewerZoomOutBtn.Enabled = true;
        }

        /// <summary>
        /// Mirrors the zoom-in handler. It steps out while the zoom-out command is enabled,
        /// disables zoom out at the limit, and then re-enables zoom in.
        /// </summary>
        private void viewerZoomOutMenuItem_Click(object sender, EventArgs e)
        {
            if (viewerZoomOutMenuItem.Enabled)
            {
                viewerZoomOutMenuItem.Checked = true;
                viewerZoomInMenuItem.Checked = false;
                viewerZoomOrigMenuItem.Checked = false;
                viewerZoomFitMenuItem.Checked = false;

                // We will return false if the magnification drops below 10% or above 1000%
                bool canZoomMore = theViewerControl.ClickToZoom(Direction.Out);

                // After zooming out, get the factor and display it on the status bar
                int factor = theViewerControl.Zoom;
                theViewerControl.DisplayText = theResourceManager.GetString("ZoomFactorDisplayText") + factor + "%";

                // Disable the zoomOut button.
                if (!canZoomMore)
                {
                    viewerZoomOutMenuItem.Enabled = false;
                    viewerZoomOutBtn.Enabled = false;
                }
                else
                {
                    viewerZoomOutMenuItem.Enabled = true;
                    viewerZoomOutBtn.Enabled = true;
                }

            }

            // Enable the zoomIn button
            viewerZoomInMenuItem.Enabled = true;
            viewerZoomInBtn.Enabled = true;
        }

        /// <summary>
        /// Switching to a scale mode resets both step limits, so zoom in and zoom out are enabled
        /// again on both the menu and the toolbar.
        /// </summary>
        private void viewerZoomFitMenuItem_Click(object sender, EventArgs e)
        {
            theViewerControl.ScaleMode = ScaleMode.FitToWindow;
            theViewerControl.DisplayText = theResourceManager.GetString("FitToWindowDisplayText");
            viewerZoomFitMenuItem.Checked = true;
            viewerZoomInMenuItem.Checked = false;
            viewerZoomOutMenuItem.Checked = false;
            viewerZoomOrigMenuItem.Checked = false;
            // Re-enable In/Out buttons
            viewerZoomInMenuItem.Enabled = true;
            viewerZoomInBtn.Enabled = true;
            viewerZoomOutMenuItem.Enabled = true;
            viewerZoomOutBtn.Enabled = true;

        }

        /// <summary>
        /// Same as fit to window, but with original-size scaling, its own status text and its own
        /// check mark.
        /// </summary>
        private void viewerZoomOrigMenuItem_Click(object sender, EventArgs e)
        {
            theViewerControl.ScaleMode = ScaleMode.OriginalSize;
            theViewerControl.DisplayText = theResourceManager.GetString("OriginalSizeDisplayText");
            viewerZoomOrigMenuItem.Checked = true;
            viewerZoomInMenuItem.Checked = false;
            viewerZoomOutMenuItem.Checked = false;
            viewerZoomFitMenuItem.Checked = false;

            // Re-enable In/Out buttons
            viewerZoomInMenuItem.Enabled = true;
            viewerZoomInBtn.Enabled = true;
            viewerZoomOutMenuItem.Enabled = true;
            viewerZoomOutBtn.Enabled = true;
        }

        /// <summary>
        /// The menu command's Checked flag holds the on/off state of the pan window for both the
        /// menu and the toolbar button that shares this handler.
        /// </summary>
        private void viewerShowPanWindowMenuItem_Click(object sender, EventArgs e)
        {
            viewerShowPanWindowMenuItem.Checked = !viewerShowPanWindowMenuItem.Checked;
            theViewerControl.ShowPanWindow(viewerShowPanWindowMenuItem.Checked);
        }

        /// <summary>
        /// Each time a still image finishes loading, the menu and toolbar states are recalculated.
        /// </summary>
        private void theViewerControl_LoadedStillImage(object sender, EventArgs e)
        {
            UpdateViewerToolbarAndContextMenuState();
        }

        /// <summary>
        /// Does nothing until the context menu exists. Items that need a displayed still follow
        /// IsStillImageDisplayed. Print also needs a printer, Save also needs a non-movie
        /// selection, and the zoom-in and zoom-out buttons also keep any limit already recorded on
        /// their menu commands.
        /// </summary>
        private void UpdateViewerToolbarAndContextMenuState()
        {
            if (viewerContextMenu == null)
                return;
            bool isStillImageDisplayed = theViewerControl.IsStillImageDisplayed;
            viewerPrintMenuItem.Enabled = isStillImageDisplayed && IsPrinterAvailable;
            viewerPrintBtn.Enabled = viewerPrintMenuItem.Enabled;

            bool enabledAndNotMovie = isStillImageDisplayed && !IsMovieSelected();
            viewerSaveMenuItem.Enabled = enabledAndNotMovie;
            viewerSaveBtn.Enabled = enabledAndNotMovie;

            viewerSaveAsMenuItem.Enabled = isStillImageDisplayed;
            viewerCopyMenuItem.Enabled = isStillImageDisplayed;
            viewerCopyBtn.Enabled = isStillImageDisplayed;
            viewerShowPanWindowMenuItem.Enabled = isStillImageDisplayed;
            // The pan check mark is read back from the viewer rather than kept here, so it stays
            // correct after the menu is rebuilt.
            viewerShowPanWindowMenuItem.Checked = theViewerControl.IsPanWindowVisible;
            panWindowBtn.Enabled = isStillImageDisplayed;

            viewerZoomMenuItem.Enabled = isStillImageDisplayed;
            viewerZoomFitBtn.Enabled = isStillImageDisplayed;
            viewerZoomOrigBtn.Enabled = isStillImageDisplayed;
            viewerZoomInBtn.Enabled = isStillImageDisplayed && viewerZoomInMenuItem.Enabled;
            viewerZoomOutBtn.Enabled = isStillImageDisplayed && viewerZoomOutMenuItem.Enabled;
        }

        /// <summary>
        /// Ctrl+R turns the viewer's refresh-rate display on or off; the key reaches the form
        /// through the KeyPreview setting made in SubscribeToEvents.
        /// </summary>
        void MainForm_KeyDown(object sender, KeyEventArgs e)
        {
            if (!e.Control || e.KeyCode != Keys.R)
                return;
            refreshRateShown = !refreshRateShown;
            theViewerControl.ShowRefreshRate(refreshRateShown); 
        }

        /// <summary>
        /// Does nothing when no camera is present. If the event arrives off the viewer's thread,
        /// the handler runs itself again on that thread through Invoke and then points the viewer
        /// at the new camera's live stream.
        /// </summary>
        void CameraActiveCameraChanged(object sender, EventArgs e)
        {
            if (!_camera.HasCamera)
            {
                // Nothing we can do about it anyways
                return;
            }
            if (theViewerControl.InvokeRequired)
            {
                theViewerControl.Invoke((MethodInvoker)(() => CameraActiveCameraChanged(sender, e)));
                return;
            }
            theViewerControl.ImageStream = _camera.LiveImageStream;
        }

        /// <summary>
        /// Loads the preferences' current default folder into the GUI's gallery once. While no
        /// workflow topic is active it returns without setting the flag, so a later call tries
        /// again.
        /// </summary>
        private void LoadImagesFromDefaultDirectory()
        {
            if (defaultImagesLoaded)
                return;
            if (theFramework.GUIManager.ActiveWorkflowItem == WorkflowTopic.None)
                return;
            IImageGallery eventManager = theFramework.GUIManager.ImageViewer.ImageGallery;
            string defaultLocation = imagePrefs.CurrentDefaultFolderLocation;
            eventManager.AddImagesFromFolder(defaultLocation, false);
            defaultImagesLoaded = true;
        }
        #endregion
    }
}
