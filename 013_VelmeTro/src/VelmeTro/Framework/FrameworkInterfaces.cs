/*
 * Declares the contracts the imaging framework's parts talk through; there are only signatures,
 * delegates and one enum here. IFrameworkServices is the hub: it hands out the plugin, GUI, user,
 * data and hardware-configuration managers. IGUIManager in turn exposes the image viewer, the
 * sequence manager and the tab-page manager. Plugins share IBasePlugin and specialise as
 * applications, modules, views or hardware models. Printing and header/footer editing split into a
 * model that holds settings and a view that raises events.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;

namespace VelmeTro.Framework
{
    /// <summary>
    /// Has plain EventArgs, which carry no data, so a handler of
    /// ICalibrationModel.CalibrationChanged must read CurrentCalibration itself to see the new
    /// value.
    /// </summary>
    public delegate void CalibrationChangedEventHandler(object sender, EventArgs e);

    /// <summary>
    /// In is 0, so an unassigned or default Direction field reads as In.
    /// </summary>
    public enum Direction { In = 0, Out = 1 };

    public delegate void DirectoryBrowserEventHandler(object sender, DirectoryBrowserEventArgs e);

    /// <summary>
    /// Raised by IImagePrinterView.EditFooter with plain EventArgs, so which footer to edit comes
    /// from the receiver's own state.
    /// </summary>
    public delegate void EditFooterEventHandler(object sender, EventArgs e);

    public delegate void EditHeaderEventHandler(object sender, EventArgs e);

    /// <summary>
    /// FooterEnabled and HeaderEnabled share PrintCheckboxChangedEventArgs, so one handler method
    /// can be attached to both events.
    /// </summary>
    public delegate void FooterEnabledEventHandler(object sender, PrintCheckboxChangedEventArgs e);

    public delegate void GrabbedImageSavedEventHandler(object sender, GrabbedImageSavedEventArgs e);

    public delegate void HeaderEnabledEventHandler(object sender, PrintCheckboxChangedEventArgs e);

    /// <summary>
    /// Archive of LasGroup objects reached from RootGroup, by path through GetGroup, or by group
    /// type through FindGroups. Save and Delete each accept either a group or a single ILasImage.
    /// </summary>
    public interface IArchive
    {
        void Open();
        void Close();
        string Name { get; }
        LasGroup GetGroup(string path);
        LasGroup CurrentGroup { get; set; }
        LasGroup RootGroup { get; }
        LasGroupCollection Groups { get; }
        /// <summary>
        /// Returns a ReadOnlyCollection, so callers cannot add or remove groups through the result;
        /// the second overload additionally takes a LasGroup.
        /// </summary>
        ReadOnlyCollection<LasGroup> FindGroups(string groupType);
        ReadOnlyCollection<LasGroup> FindGroups(LasGroup group, string groupType);
        void Save(LasGroup group);
        void Save(ILasImage image);
        void Delete(ILasImage image);
        void Delete(LasGroup group);
        float FreeSpace();
    }

    /// <summary>
    /// Log takes either a whole ICommand or a free-text line.
    /// </summary>
    public interface IAuditor
    {
        void Log(ICommand command);
        void Log(string s);
    }

    /// <summary>
    /// Application-level plugin that adds a running flag, an icon and a product version on top of
    /// IBasePlugin's internal version.
    /// </summary>
    public interface IBaseApplication : IBasePlugin
    {
        bool IsRunning { get; set; }
        Icon GetIcon();
        string GetIconName();
        string GetProductVersionNumber();
        /// <summary>
        /// The parts come back through ref shorts, so the caller must pass definitely assigned
        /// variables. The third part is a service pack, unlike the revision in
        /// GetInternalVersionNumber.
        /// </summary>
        void GetProductVersionNumber(ref short sMajor, ref short sMinor, ref short sServicePack);
        /// <summary>
        /// The array is passed by ref so the implementation can replace it, so the caller's
        /// variable may afterwards point at a different array of another length.
        /// </summary>
        void GetAllAdditionalPlugIns(ref IBaseModule[] lst);
    }

    /// <summary>
    /// Combines IBaseModel with the plugin contract and adds a lock; isLocked is a method, not a
    /// property.
    /// </summary>
    public interface IBaseHardwareModel : IBaseModel, IBasePlugin
    {
        void Lock();
        void Unlock();
        bool isLocked();
    }

    /// <summary>
    /// Unlike IBaseView.GetControl, a module returns an array, so one module can contribute several
    /// controls.
    /// </summary>
    public interface IBaseModule : IBasePlugin
    {
        Control[] GetControl();
        void Activate();
        void Deactivate();
        string GetProductVersionNumber();
        void GetProductVersionNumber(ref short sMajor, ref short sMinor, ref short sServicePack);
    }

    /// <summary>
    /// Common base of every plugin kind declared here: applications, modules, views and hardware
    /// models all extend it.
    /// </summary>
    public interface IBasePlugin
    {
        void Destroy();
        bool IsSameInstance(IBasePlugin obj);
        createMode AllowedInstances { get; set; }
        string Name { get; }
        void SelfTest();
        string GetInternalVersionNumber();
        void GetInternalVersionNumber(ref short sMajor, ref short sMinor, ref short sRevision);
        /// <summary>
        /// Read-only through this interface; IPluginManager.CreatePlugin is where an
        /// OwnerApplication is supplied.
        /// </summary>
        OwnerApplication OwnerApp { get; }
    }

    public interface IBaseView : IBasePlugin
    {
        Control GetControl();
        void Activate();
        void Deactivate();
    }

    /// <summary>
    /// Browser for folders and files that exposes two RALVONOControlPanel instances for hosting,
    /// reports folder selection and double-clicks as events, and can expand to a given folder.
    /// </summary>
    public interface IBrowseCtrl
    {
        string CurrentDirectoryFolder { get; set; }
        string CurrentImageFile { get; set; }
        string SelectedFolder { get; }
        VelmeTro.GUI.RALVONOControlPanel FileInfoPanel { get; }
        VelmeTro.GUI.RALVONOControlPanel DirectoryPanel { get; }
        void ExpandTofolder(string folder);
        bool IncludeSubDirectories { get; set; }
        event DirectoryBrowserEventHandler SelectedFolderChanged;
        event DirectoryBrowserEventHandler FolderDoubleClicked;
        void UpdateDisplayedFileInfo();
        /// <summary>
        /// Framework can only be set, so an implementation has to keep its own reference to the
        /// services it is given.
        /// </summary>
        IFrameworkServices Framework { set; }
        void Initialise();
        void SetChangeCaptureLocationEnabled(bool enabled);
    }

    /// <summary>
    /// Holds two calibrations: CurrentCalibration, which is settable and can be recomputed with
    /// CalculateCurrentCalibration, and a read-only LiveCalibration that has its own change event.
    /// </summary>
    public interface ICalibrationModel
    {
        event CalibrationChangedEventHandler CalibrationChanged;
        event LiveCalibrationChangedEventHandler LiveCalibrationChanged;
        double CurrentTotalMagnification { get; set; }
        Calibration CalculateCurrentCalibration();
        Calibration CurrentCalibration { get; set; }
        Calibration LiveCalibration { get; }
        UnitStrings DefaultUnits { get; set; }
        /// <summary>
        /// Has the same signature as IImageViewer.SetMagnificationSettings, taking the movie-active
        /// flag alongside the magnification.
        /// </summary>
        void SetMagnificationSettings(MagnificationSetting magnification, bool isMovieActive);
        string GetUnitsAbbreviation(string fullUnitsName);
    }

    /// <summary>
    /// Execute returns a bool, as does ICommandManager.Execute for the command it receives.
    /// </summary>
    public interface ICommand
    {
        bool Execute();
    }

    public interface ICommandManager
    {
        bool Execute(ICommand command);
        /// <summary>
        /// Registers an IAuditor, whose Log has an overload that takes an ICommand.
        /// </summary>
        void AddAudit(IAuditor auditor);
    }

    public interface IFrameworkManager
    {
        bool Initialise(SplashScreen splashScreen, IFrameworkServices framework);
    }

    /// <summary>
    /// Service hub whose manager properties are all read-only.
    /// </summary>
    public interface IFrameworkServices
    {
        IPluginManager PluginManager { get; }
        IGUIManager GUIManager { get; }
        IUserManager UserManager { get; }
        IDataManager DataManager { get; }
        IHardwareConfigManager HardwareConfigManager { get; }
        string CommonAppDataPath { get; }
        string UserAppDataPath { get; }
        bool UseSimpleMainMenuBar { get; }
        bool IsRunningLASEducational { get; }
        event EventHandler PluginsChanged;
        event EventHandler ActiveApplicationChanged;
        /// <summary>
        /// These four methods have the (object, EventArgs) shape of EventHandler, so each can be
        /// attached directly to a menu item's Click event.
        /// </summary>
        void AppMenuItemClicked(object sender, EventArgs e);
        void ShowPluginListClicked(object sender, EventArgs e);
        void ShowHardwareConfigManager(object sender, EventArgs e);
        void ShowFirmwareUpdate(object sender, EventArgs e);
        /// <summary>
        /// OnActiveApplicationChanged and OnPluginsChanged are public, so any holder of the
        /// services can call them.
        /// </summary>
        void OnActiveApplicationChanged(EventArgs e);
        void OnPluginsChanged(EventArgs e);
    }

    /// <summary>
    /// Main-window contract in which tab pages and collapsible panels are addressed by a
    /// WorkflowTopic plus a page title.
    /// </summary>
    public interface IGUIManager
    {
        ToolStripMenuItem FileMenuCommand { get; }
        ToolStripMenuItem OptionsMenu { get; }
        ToolStripMenuItem HelpMenuCommand { get; }
        StatusBar TheStatusBar { get; }
        string WorkflowBarText { get; set; }
        bool WorkflowBarEnabled { get; set; }
        WorkflowTopic ActiveWorkflowItem { get; set; }
        /// <summary>
        /// ArrayList is untyped, so each workflow item read from it has to be cast.
        /// </summary>
        ArrayList AvailableWorkflowItems { get; }
        int ImageViewerBorderStartPosition { get; }
        VelmeTro.SubControls.RALVONOTabPageImaging ActiveTabPage { get; }
        string ActiveTabPageName { get; set; }
        IImageViewer ImageViewer { get; }
        ToolStripItemCollection MenuItems { get; }
        LasMenuStrip MainMenu { get; }
        /// <summary>
        /// Name and visibility of the action button; IAlrinorActionButtonUser below declares
        /// ShowActionButton, ActionButtonText and OnActionButtonClicked.
        /// </summary>
        string AlrinorActionButtonName { get; set; }
        bool AlrinorActionButtonVisible { get; set; }
        ISequenceManager SequenceManager { get; }
        ITabPageManager TabPageManager { get; }
        bool FullScreenModeEnabled { get; set; }
        Form GetMainForm();
        WorkflowTopic WorkflowTextToTopic(string workflow);
        string WorkflowTopicToText(WorkflowTopic topic);
        event EventHandler ActiveWorkflowItemChanged;
        /// <summary>
        /// Uses CancelEventHandler, whose CancelEventArgs carry a Cancel flag that a handler can
        /// set.
        /// </summary>
        event CancelEventHandler ActiveWorkflowItemChanging;
        event EventHandler WorkFlowItemsChanged;
        event EventHandler ActiveTabPageChanged;
        void AddTabPage(WorkflowTopic workflowTitle, VelmeTro.SubControls.RALVONOTabPageImaging tabPage);
        /// <summary>
        /// previousPage names an existing page by its title string, not by a tab-page instance.
        /// </summary>
        void InsertTabPage(WorkflowTopic workflowTitle, VelmeTro.SubControls.RALVONOTabPageImaging tabPage, string previousPage);
        void ExtendControlPanel(WorkflowTopic workflowTitle, VelmeTro.SubControls.RALVONOTabPageImaging page);
        void RemoveTabPage(WorkflowTopic workflowTitle, string pageTitle);
        void RemoveTabPage(WorkflowTopic workflowTitle, VelmeTro.SubControls.RALVONOTabPageImaging tabPage);
        void EnableInactiveTabPages(bool enabled);
        void RefreshTabPageLayout(WorkflowTopic workflowTitle, string pageTitle);
        void AddCollapsiblePanel(WorkflowTopic workflowTitle, string pageTitle, VelmeTro.GUI.RALVONOControlPanel panel, int position);
        /// <summary>
        /// This overload takes an extra EventHandler tied to the page, and RemoveCollapsiblePanel
        /// has a matching overload that also takes one.
        /// </summary>
        void AddCollapsiblePanel(WorkflowTopic workflowTitle, string pageTitle, VelmeTro.GUI.RALVONOControlPanel panel, int position, EventHandler onPageActivated);
        void RemoveCollapsiblePanel(WorkflowTopic workflowTitle, string pageTitle, VelmeTro.GUI.RALVONOControlPanel panel);
        void RemoveCollapsiblePanel(WorkflowTopic workflowTitle, string pageTitle, VelmeTro.GUI.RALVONOControlPanel panel, EventHandler onPageActivated);
        void ReplaceImageViewer(Control replacementControl);
        void ShowImageViewer();
        event EventHandler ApplicationStarted;
        event EventHandler ApplicationStopped;
        void SetImageCaptureEnabled(bool enabled);
    }

    /// <summary>
    /// Has three overloads: one with no argument, one taking a named configuration, and one taking
    /// a user name with an application name.
    /// </summary>
    public interface IHardwareConfigManager
    {
        void SetConfiguration();
        void SetConfiguration(string strNamedConfiguration);
        void SetConfiguration(string strUsername, string strApplicationname);
        string GetRALVONORoot();
        string GetAHMConfigMicroscope();
        string GetAHMConfigImageSource();
    }

    /// <summary>
    /// Holds the left, right and centre text definitions plus the font and colour; FontDescription
    /// is read-only.
    /// </summary>
    public interface IHeaderFooterModel
    {
        Font Font { get; set; }
        Color Color { get; set; }
        string LeftTextDefinition { get; set; }
        string RightTextDefinition { get; set; }
        string CentreTextDefinition { get; set; }
        string FontDescription { get; }
    }

    /// <summary>
    /// Closing uses FormClosingEventHandler, so its args carry a Cancel flag. ShowFontDescription
    /// takes the kind of string that IHeaderFooterModel.FontDescription returns.
    /// </summary>
    public interface IHeaderFooterView
    {
        event SelectFontEventHandler SelectFont;
        event FormClosingEventHandler Closing;
        void ShowFontDescription(string description);
        void SetPredefinedFields(VelmeTro.Framework.ViewPrinter.Field[] fieldNames);
        string LeftJustifiedText { get; set; }
        string RightJustifiedText { get; set; }
        string CentreJustifiedText { get; set; }
    }

    /// <summary>
    /// Extends IDisposable, so the owner of a printer model is responsible for disposing it.
    /// </summary>
    public interface IImagePrinterModel : IDisposable
    {
        string PrinterName { get; set; }
        PrintDocument Document { get; set; }
        void StoreSettings();
        void LoadSettings();
        bool PrintHeader { get; set; }
        bool PrintFooter { get; set; }
    }

    /// <summary>
    /// Takes the header and footer definitions and the enable flags through write-only setters, so
    /// the view cannot be queried for them.
    /// </summary>
    public interface IImagePrinterView
    {
        void SetPrinterName(string printer);
        void CloseDialog();
        bool SetupEnabled { get; set; }
        bool PrintingEnabled { get; set; }
        bool PreviewEnabled { get; set; }
        string FooterDefinition { set; }
        string HeaderDefinition { set; }
        bool EnableHeaderPrinting { set; }
        bool EnableFooterPrinting { set; }
        event PrintImageEventHandler PrintingDocument;
        event PrintCancelEventHandler PrintOptionsCancelled;
        event PrinterSelectionEventHandler PrinterSelection;
        event PageSetupEventHandler PageSetupChanging;
        event PrintPreviewEventHandler PreviewPrinting;
        event EditFooterEventHandler EditFooter;
        event EditHeaderEventHandler EditHeader;
        event HeaderEnabledEventHandler HeaderEnabled;
        event FooterEnabledEventHandler FooterEnabled;
    }

    /// <summary>
    /// Many events come in before/after pairs: SavingImage and ImageSaved, GrabbingImage and
    /// GrabbedImage, SavingGrabbedImage and GrabbedImageSaved, LoadingStillImage and
    /// LoadedStillImage, CopyingImageToClipboard and CopiedImageToClipboard.
    /// </summary>
    public interface IImageViewer
    {
        ImageViewerState State { get; set; }
        bool ShowGallery { get; set; }
        bool OverlaysDisabled { get; set; }
        IImageGallery ImageGallery { get; }
        string DisplayText { set; }
        string StateDescription { get; set; }
        void CaptureImage();
        void SaveCurrentImage();
        bool SaveCurrentImageAs();
        string DisplayedImageFilename { get; }
        /// <summary>
        /// There are three ShowImage overloads: a file with an error-message option, a file with a
        /// canChangeState flag, or an in-memory RasterImage with its associated file name.
        /// </summary>
        void ShowImage(string fileName, UserErrorMessageOption option);
        void ShowImage(string fileName, bool canChangeState);
        void ShowImage(Leadtools.RasterImage image, string associatedFileName);
        bool IsStillImageDisplayed { get; }
        Leadtools.RasterImage GetCurrentStillImage();
        Size GetCurrentStillImageSize();
        event ImageSavedEventHandler ImageSaved;
        event SavingImageEventHandler SavingImage;
        /// <summary>
        /// Is a CancelEventHandler, so its args carry a Cancel flag that a handler can set.
        /// </summary>
        event CancelEventHandler GrabbingImage;
        event ImageGrabbedEventHandler GrabbedImage;
        event GrabbedImageSavedEventHandler GrabbedImageSaved;
        event SavingImageEventHandler SavingGrabbedImage;
        event ImageViewerStateChangedEventHandler ImageViewerStateChanged;
        event EventHandler LoadingStillImage;
        event EventHandler LoadedStillImage;
        event EventHandler CopyingImageToClipboard;
        event EventHandler CopiedImageToClipboard;
        WorkflowTopic AfterCapture { get; set; }
        void ManualMagnification(double mag, int units);
        bool MouseEventsEnabled { get; set; }
        event EventHandler MouseEventsEnabledChanged;
        void DisplayToolbar(bool display);
        ScaleMode ScaleMode { get; set; }
        IPreview Preview { get; }
        bool DisplayImageOnThumbnailChange { get; set; }
        bool DisplayAnnotation { get; set; }
        event EventHandler DisplayAnnotationChanged;
        void SetLiveImageStretchMode(VelmeTro.Imaging.StretchImageMode mode);
        /// <summary>
        /// Two display surfaces are exposed: a DisplayEngine.ImageOverlayViewer and a Leadtools
        /// raster view control.
        /// </summary>
        VelmeTro.Framework.DisplayEngine.ImageOverlayViewer DxViewer { get; }
        AxLTRASTERVIEWLib.AxLEADRasterView LeadViewer { get; }
        bool IsShowRefreshRate { get; }
        void SetMagnificationSettings(MagnificationSetting magnification, bool isMovieActive);
        event EventHandler StateChanged;
    }

    /// <summary>
    /// Maps an int Index within a Range to a double through ValueFromIndex; IndexChanged uses
    /// IndexTrackerChangedEventHandler.
    /// </summary>
    public interface IIndexTracker
    {
        Range Range { get; }
        int Index { get; set; }
        double ValueFromIndex(int index);
        void SetToDefault();
        event IndexTrackerChangedEventHandler IndexChanged;
    }

    /// <summary>
    /// Load and Save work with object, so a caller casts the loaded value; ILasObjectIOFinder below
    /// pairs implementations with string keys.
    /// </summary>
    public interface ILasObjectIO
    {
        object Load(Stream source);
        void Save(object data, Stream destination);
    }

    public interface ILasObjectIOFinder
    {
        ILasObjectIO GetIO(string key);
        void RegisterIO(string key, ILasObjectIO lasIO);
    }

    /// <summary>
    /// OriginalImage is an IRasterImage, while Processed is a concrete RasterImage; IsDirty and
    /// IsCropping are read-only.
    /// </summary>
    public interface ILasProcessingCtrl
    {
        Leadtools.IRasterImage OriginalImage { get; set; }
        bool IsDirty { get; }
        bool IsCropping { get; }
        void ResetCrop();
        Leadtools.RasterImage Processed { get; }
        VelmeTro.SubControls.RALVONOTabPageImaging TabPage { get; }
        string CurrentImageFilename { get; set; }
        event EventHandler Apply;
    }

    public interface IAlrinorActionButtonUser
    {
        bool ShowActionButton { get; }
        void OnActionButtonClicked();
        string ActionButtonText { get; }
    }

    /// <summary>
    /// Capture and live resolutions are separate pairs of ints.
    /// </summary>
    public interface ILiveCamera
    {
        bool HasCamera { get; }
        VelmeTro.Imaging.IImageStream LiveImageStream { get; }
        int CaptureXResolution { get; }
        int CaptureYResolution { get; }
        int LiveXResolution { get; }
        int LiveYResolution { get; }
        event EventHandler ActiveCameraChanged;
        Leadtools.RasterImage GrabImage();
    }

    /// <summary>
    /// Extends IDisposable. Its row events use EventHandler&lt;RowEventArgs&gt;, the unit event
    /// uses UnitEventArgs, and HideDistanceLine carries no data.
    /// </summary>
    public interface IMagnificationPreferencesView : IDisposable
    {
        List<MagnificationSetting> Magnifications { get; set; }
        TabPage MagnificationTabPage { get; }
        void SetCalibrationPanelVisible(bool visible);
        int SelectedRow { get; }
        event EventHandler<RowEventArgs> SelectedMagnificationChanged;
        event EventHandler<UnitEventArgs> SelectedUnitChanged;
        event EventHandler<RowEventArgs> LengthValueChanged;
        void RefreshMagnificationGrid();
        event EventHandler<RowEventArgs> MagnificationTextChanged;
        event EventHandler<RowEventArgs> ShowDistanceLine;
        event EventHandler HideDistanceLine;
    }

    /// <summary>
    /// StopRecording returns a string. IsRecordingMovie is read-only while IsMovieActive is
    /// settable, and the same flag is passed to SetMagnificationSettings elsewhere.
    /// </summary>
    public interface IMovieRecordingHandler
    {
        void StartRecording(string movieName);
        string StopRecording();
        bool IsRecordingMovie { get; }
        bool IsMovieActive { get; set; }
    }

    /// <summary>
    /// Creates plugins by name for an OwnerApplication, optionally with a PluginParamBase, and
    /// gives three lists as Collection&lt;PluginInfo&gt;; ActivePlugin and ActiveApplication are
    /// separate properties.
    /// </summary>
    public interface IPluginManager
    {
        IBasePlugin CreatePlugin(string pluginName, OwnerApplication ownerApp);
        IBasePlugin CreatePlugin(string pluginName, OwnerApplication ownerApp, PluginParamBase plgParam);
        void DestroyPlugin(IBasePlugin plugin);
        Collection<PluginInfo> GetApplicationsList();
        Collection<PluginInfo> GetModulesList();
        Collection<PluginInfo> GetPluginList();
        bool HasPlugin(string name);
        bool IsRunning(string pluginName);
        IBasePlugin ActivePlugin { get; set; }
        IBasePlugin ActiveApplication { get; set; }
        /// <summary>
        /// Selects the application by OwnerApplication, while the ActiveApplication setter takes an
        /// IBasePlugin.
        /// </summary>
        void SetActiveApplication(OwnerApplication ownerApp);
    }

    /// <summary>
    /// The source image and its size are set through separate properties; PreviewRegionChanged goes
    /// with the Rectangle in PreviewRegion.
    /// </summary>
    public interface IPreview
    {
        bool ShowPreview { get; set; }
        Image SourceImage { get; set; }
        Size SourceImageSize { get; set; }
        Image PreviewImage { get; set; }
        Rectangle PreviewRegion { get; set; }
        event EventHandler PreviewRegionChanged;
    }

    /// <summary>
    /// Shares MagnifyClicked, ShrinkClicked, Title and PreviewImage with IPreviewView, and adds the
    /// Form, its picture box and a FormLoaded flag.
    /// </summary>
    public interface IPreviewDialog
    {
        event EventHandler MagnifyClicked;
        event EventHandler ShrinkClicked;
        string Title { get; set; }
        Image PreviewImage { get; set; }
        VelmeTro.GUI.RALVONOPictureBox PreviewWindow { get; }
        Form Form { get; }
        bool FormLoaded { get; }
    }

    /// <summary>
    /// Has the same magnify, shrink, title and image members as IPreviewDialog, with a Visible flag
    /// instead of access to the Form.
    /// </summary>
    public interface IPreviewView
    {
        event EventHandler MagnifyClicked;
        event EventHandler ShrinkClicked;
        string Title { get; set; }
        Image PreviewImage { get; set; }
        bool Visible { get; set; }
    }
}
