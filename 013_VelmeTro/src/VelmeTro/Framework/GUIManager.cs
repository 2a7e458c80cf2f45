/*
 * Builds and runs the framework's main window. Initialise creates mainForm and hooks its workflow,
 * tab-page, key and Closing events to handlers here. It then builds the File, Options and Help
 * menus, subscribes to the plugin events and shows the form. Most public members pass calls
 * straight to mainForm, so plugins use this class to add tab pages, collapsible panels and
 * sequence modes. Plugin changes come in through OnPluginsChanged and OnActiveApplicationChanged,
 * which rebuild the applications dropdown, retitle the window, restore the last sequence and raise
 * ApplicationStarted; OnExitApplication and OnExitFramework tear plugins down with the form events
 * unhooked. The image viewer can be moved onto a separate tool window and back, with _fullScreen,
 * _viewerForm and _allowClosing tracking that state, and theForm, _menu and _framework are only
 * assigned inside Initialise, so it has to run first.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Reflection;
using System.Windows.Forms;
using System.Collections;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using VelmeTro.GUI;
using VelmeTro.SubControls;

namespace VelmeTro.Framework
{
    /// <summary>
    /// GUI Manager class. Implements IFrameworkManager.
    /// </summary>
    public class GUIManager : IFrameworkManager, IGUIManager, ISequenceGUI
    {
        /// <summary>
        /// Remembers whether the image viewer's gallery was showing before the viewer moved onto
        /// the full-screen form, so SecondMonitorSupport can put the gallery back in the same state
        /// when the viewer returns.
        /// </summary>
        private bool _galleryWasShown;
        /// <summary>
        /// Define a public event.
        /// The event "WorkflowItemsChanged" is defined throught event delegate.
        /// </summary>
        public event EventHandler WorkFlowItemsChanged;

        /// <summary>
        /// to determine if the app has finished starting
        /// set by function ApplicationMenuClicked
        /// </summary>
        internal bool ApplicationStarting
        {
            // The flag lives on theForm, so reading or writing it before Initialise has created
            // the form dereferences a null reference.
            get { return theForm.ApplicationStarting; }
            set { theForm.ApplicationStarting = value; }
        }

        /// <summary>
        /// Event that is fired after loading the appplication menu
        /// or live viewer
        /// </summary>
        public event EventHandler ApplicationStarted;

        /// <summary>
        /// Event that is fired after disposing the appplication menu
        /// or live viewer
        /// </summary>
        public event EventHandler ApplicationStopped;

        /// <summary>
        /// Event which fires when the ActiveWorkflowItem changes
        /// </summary>
        public event EventHandler ActiveWorkflowItemChanged;

        /// <summary>
        /// Event which fires when the ActiveWorkflowItem will change
        /// </summary>
        public event CancelEventHandler ActiveWorkflowItemChanging;

        /// <summary>
        /// Event which fires when the ActiveTabpage changes
        /// </summary>
        public event EventHandler ActiveTabPageChanged;

        /// <summary>
        /// Maps each ISequenceProvider to the SequenceMode built for it in AddSequenceMode.
        /// OnActiveApplicationChanged searches its values to restore the last sequence and clears
        /// it when the application goes away. Keys are the provider objects, so adding the same
        /// provider twice throws from HybridDictionary.Add.
        /// </summary>
        private readonly HybridDictionary _sequenceModes;

        /// <summary>
        /// Private resource manager object
        /// </summary>
        private readonly ResourceManager _resourceManager;

        /// <summary>
        /// Only the resource manager and the sequence-mode map are created here; the form, menus
        /// and managers are created in Initialise.
        /// </summary>
        public GUIManager()
        {
            // Every localised string in this class comes through this manager;
            // ResourceManager.GetString returns null for a key the embedded resource does not
            // contain.
            _resourceManager = new ResourceManager("VelmeTro.Framework.Resources.GUIManagerResourceStrings", Assembly.GetExecutingAssembly());
            _sequenceModes = new HybridDictionary();
        }

        /// <summary>
        /// Main initialisation for GUI Manager
        /// Populates the framework form
        /// </summary>
        public bool Initialise(SplashScreen theSplash, IFrameworkServices framework)
        {
            // Order matters: SetupMainForm creates theForm, SetupFileMenu then reads
            // theForm.MainMenu into _menu, and _menu must exist before the Options item is
            // inserted and before OnPluginsChanged fills the applications list.
            _framework = framework;
            _sequence = new SequenceManager(this);
            _tabPageManager = new TabPageManager();
            // The splash's sub-progress bar is borrowed: its maximum is saved, set to 5 for the
            // five UpdateSubProgress calls below, and put back before the form is shown.
            int progressMaximum = theSplash.SubProgress.Maximum;
            theSplash.ResetSubProgress();
            theSplash.SubProgress.Maximum = 5;
            theSplash.InfoLabel.Text = _resourceManager.GetString("UISetup");
            SetupMainForm();

            theSplash.UpdateSubProgress();

            SetupFileMenu();

            _optionsMenuItem = new ToolStripMenuItem(_resourceManager.GetString("Options"));
            _optionsMenuItem.DropDownOpening += OnUpdateOptions;
            // Inserted at index 2 of the menu strip, so Options sits after the first two items
            // already on mainForm's menu; SetupHelpMenu later appends Help at the end.
            _menu.Items.Insert(2, _optionsMenuItem);

            theSplash.UpdateSubProgress();
            // handle the plugin events
            _framework.PluginsChanged += OnPluginsChanged;
            _framework.ActiveApplicationChanged += OnActiveApplicationChanged;
            // Called once directly so the applications dropdown is filled at start-up, before any
            // PluginsChanged event arrives.
            OnPluginsChanged(this, new EventArgs());
            theSplash.UpdateSubProgress();
            if (!_framework.UseSimpleMainMenuBar)
            {
                IUserManager userManager = _framework.UserManager;
                var userAccessRights = userManager.AccessRights;
            }
            theSplash.UpdateSubProgress();
            SetupHelpMenu();
            theSplash.UpdateSubProgress();
            theSplash.SubProgress.Maximum = progressMaximum;

            // The form is shown only after all menus and plugin handlers exist; the method returns
            // true whenever it gets this far.
            DisplayFramework();

            return true;
        }

        /// <summary>
        /// Implementation of IGUIManager
        /// </summary>
        public ISequenceManager SequenceManager
        {
            get { return _sequence; }
        }

        /// <summary>
        /// ITabPage implementation of interface IGUIManager
        /// </summary>
        public ITabPageManager TabPageManager
        {
            get { return _tabPageManager; }
        }

        /// <summary>
        /// Returns the status bar for external usage
        /// </summary>
        public StatusBar TheStatusBar
        {
            get { return theForm.TheStatusBar; }
        }

        public Form GetMainForm()
        {
            return theForm;
        }

        /// <summary>
        /// Returns the ArrayList of the Workflow Items
        /// </summary>
        public ArrayList AvailableWorkflowItems { get { return theForm.AvailableWorkflowItems; } }

        public WorkflowTopic WorkflowTextToTopic(string workflow)
        {
            // A new WorkflowSteps is built on each call from the shared resource manager, so both
            // conversions follow the strings that manager yields.
            return new WorkflowSteps(_resourceManager).GetWorkflowTopic(workflow);
        }

        public string WorkflowTopicToText(WorkflowTopic topic)
        {
            return new WorkflowSteps(_resourceManager).GetWorkflowText(topic);
        }

        public void EnableInactiveTabPages(bool enabled)
        {
            theForm.EnableInactiveTabPages(enabled);
        }

        public void AddCollapsiblePanel(WorkflowTopic workflowTitle, String pageTitle, RALVONOControlPanel collapsiblePanel, Int32 position)
        {
            // These panel and tab-page members pass their arguments unchanged to mainForm, which
            // holds the workflow topics and their pages.
            theForm.AddCollapsiblePanel(workflowTitle, pageTitle, collapsiblePanel, position);
        }

        public void AddCollapsiblePanel(WorkflowTopic workflowTitle, string pageTitle, RALVONOControlPanel panel, int position, EventHandler onPageActivated)
        {
            theForm.AddCollapsiblePanel(workflowTitle, pageTitle, panel, position, onPageActivated);
        }

        public void RemoveCollapsiblePanel(WorkflowTopic workflowTitle, string pageTitle, RALVONOControlPanel panel, EventHandler onPageActivated)
        {
            theForm.RemoveCollapsiblePanel(workflowTitle, pageTitle, panel, onPageActivated);
        }

        public void RemoveCollapsiblePanel(WorkflowTopic workflowTitle, String pageTitle, RALVONOControlPanel collapsiblePanel)
        {
            theForm.RemoveCollapsiblePanel(workflowTitle, pageTitle, collapsiblePanel);
        }

        public void AddTabPage(WorkflowTopic workflowTitle, RALVONOTabPageImaging tabPage)
        {
            theForm.AddTabPage(workflowTitle, tabPage);
        }

        public void InsertTabPage(WorkflowTopic workflowTitle, RALVONOTabPageImaging tabPage, string previousPage)
        {
            theForm.InsertTabPage(workflowTitle, tabPage, previousPage);
        }

        public void ExtendControlPanel(WorkflowTopic workflowTitle, RALVONOTabPageImaging page)
        {
            theForm.ExtendControlPanel(workflowTitle, page);
        }

        public string ActiveTabPageName
        {
            get
            {
                return theForm.ActiveTabPageName;
            }
            set
            {
                theForm.ActiveTabPageName = value;
            }
        }

        public RALVONOTabPageImaging ActiveTabPage
        {
            get
            {
                return theForm.ActiveTabPage;
            }
        }

        public void RemoveTabPage(WorkflowTopic workflowTitle, String pageTitle)
        {
            theForm.RemoveTabPage(workflowTitle, pageTitle);
        }

        public void RemoveTabPage(WorkflowTopic workflowTitle, RALVONOTabPageImaging tabPage)
        {
            theForm.RemoveTabPage(workflowTitle, tabPage);
        }

        public void RefreshTabPageLayout(WorkflowTopic workflowTitle, string pageTitle)
        {
            theForm.RefreshTabPageLayout(workflowTitle, pageTitle);
        }

        /// <summary>
        /// Replace Image Viewer
        /// </summary>
        public void ReplaceImageViewer(Control replacementControl)
        {
            // Two paths: a control that implements IImageViewer becomes the form's ImageViewer
            // itself and counts as visible, while any other control is placed over the viewer area
            // through mainForm.ReplaceImageViewer, leaving the viewer hidden until ShowImageViewer
            // is called.
            if (replacementControl is IImageViewer) // Allow IImageViewer useage
            {
                this.theForm.ImageViewer = replacementControl;
                this._isImageViewerVisible = true;
                return;
            }

            // A live viewer is paused before it is covered by the replacement control; a viewer in
            // any other state is left as it is.
            if (this.ImageViewer != null && this.ImageViewer.State == VelmeTro.Framework.ImageViewerState.Live)
                this.ImageViewer.State = VelmeTro.Framework.ImageViewerState.Paused;

            this.theForm.ReplaceImageViewer(replacementControl);
            this._isImageViewerVisible = false;
        }

        /// <summary>
        /// Shows a custom control in the Image Viewer area
        /// </summary>
        public void ShowImageViewer()
        {
            // _isImageViewerVisible stops repeated calls from asking the form to show the viewer
            // again once it is already up.
            if (!this._isImageViewerVisible)
            {
                this.theForm.ShowImageViewerControl();
                this._isImageViewerVisible = true;
            }
        }

        public IImageViewer ImageViewer
        {
            // The as-cast yields null when the current viewer control does not implement
            // IImageViewer, which is why ReplaceImageViewer checks for null before reading State.
            get { return this.theForm.ImageViewer as IImageViewer; }
        }

        /// <summary>
        /// This returns the LasMenuStrip, which allows to directly add menu items from 
        /// external apps or AddIns.
        /// </summary>
        public ToolStripItemCollection MenuItems
        {
            get { return _menu.Items; }
        }

        public LasMenuStrip MainMenu
        {
            get
            {
                return _menu;
            }
        }

        /// <summary>
        /// File menu command
        /// </summary>
        public ToolStripMenuItem FileMenuCommand
        {
            get { return this.theForm.fileMenuItem; }
        }

        public ToolStripMenuItem OptionsMenu
        {
            get
            {
                return _optionsMenuItem;
            }
        }

        /// <summary>
        /// Help menu command
        /// </summary>
        public ToolStripMenuItem HelpMenuCommand
        {
            get
            {
                return _helpMenu;
            }
        }

        /// <summary>
        /// The text in the Workflow Bar
        /// </summary>
        public string WorkflowBarText
        {
            get
            {
                return this.theForm.MainWorkflowBarText;
            }
            set
            {
                this.theForm.MainWorkflowBarText = value;
            }
        }

        /// <summary>
        /// The Workflowbar Enabled state.
        /// </summary>
        public bool WorkflowBarEnabled
        {
            get
            {
                return this.theForm.WorkflowBarEnabled;
            }
            set
            {
                this.theForm.WorkflowBarEnabled = value;
            }
        }

        public WorkflowTopic ActiveWorkflowItem
        {
            get
            {
                return theForm.ActiveWorkflowItem;

            }
            set
            {
                theForm.ActiveWorkflowItem = value;
            }
        }

        public void SetImageCaptureEnabled(bool enabled)
        {
            theForm.SetImageCaptureEnabled(enabled);
        }

        /// <summary>
        /// Name and visibility of the Alrinor action button
        /// </summary>
        public string AlrinorActionButtonName {get {return this.theForm.MainButtonName; } set {theForm.MainButtonName = value; }}
        /// <summary>
        /// Reads and writes the form's button control directly, the same control
        /// ShowAlrinorActionButton and OnExitApplication change.
        /// </summary>
        public bool AlrinorActionButtonVisible { get { return theForm.ralvonoButtonMainControl.Visible; } set { theForm.ralvonoButtonMainControl.Visible = value; } }

        public int ImageViewerBorderStartPosition
        {
            get { return theForm.borderStartPos; }
        }

        /// <summary>
        /// Enabled state of the full screen menu item
        /// </summary>
        public bool FullScreenModeEnabled
        {
            // _fullScreen exists only between SetupFullScreenMenu, run from
            // ApplicationMenuClicked, and OnApplicationStopped, which sets it to null, so this
            // property is only usable while an application is running.
            get { return _fullScreen.Enabled; }
            set { _fullScreen.Enabled = value; }
        }

        #region ISequenceGUI Members

        void ISequenceGUI.AddSequenceMode(ISequenceProvider provider)
        {
            // Each provider gets one SequenceMode wrapper, stored so RemoveSequenceMode can hand
            // the same instance back to the form.
            SequenceMode mode = new SequenceMode(provider);
            _sequenceModes.Add(provider, mode);

            theForm.AddSequenceMode(mode);
        }

        void ISequenceGUI.RemoveSequenceMode(ISequenceProvider provider)
        {
            // For a provider that was never added, the HybridDictionary indexer returns null and
            // null is what reaches the form.
            theForm.RemoveSequenceMode(_sequenceModes[provider] as SequenceMode);
        }

        #endregion

        public void ShowAlrinorActionButton()
        {
            theForm.ralvonoButtonMainControl.Visible = true;
        }
        public void ApplicationMenuClicked(object sender, EventArgs e)
        {
            theForm.SuspendLayout();
            theForm.SuppressEventForApplicationExit = true;

            // The full-screen item is created again on each start because OnApplicationStopped
            // removes and disposes it when the application ends.
            SetupFullScreenMenu();
            _framework.AppMenuItemClicked(sender, e); 

            theForm.SuppressEventForApplicationExit = false;
            
            // If a plugin became active, the back panel fills the client area between menu strip
            // and status bar, e.g. client height 800, menu 24, status bar 22 gives a panel 754
            // high. If none became active, the dropdown is reset and re-enabled so the user can
            // choose again.
            if(_framework.PluginManager.ActiveApplication != null)
            {
                theForm.backPanel.Size = new System.Drawing.Size(theForm.ClientSize.Width, theForm.ClientSize.Height - theForm.MainMenu.Height - theForm.TheStatusBar.Height);
                theForm.backPanel.Visible = true;
                // The action button is shown only when a tab page is active and something is
                // subscribed to its action.
                AlrinorActionButtonVisible = ActiveTabPage != null && ActiveTabPage.IsAlrinorActionButtonSubscribedTo();
            }
            else 
            {
                _menu.ResetApplicationDropdown();
                SetStateOfApplicationsMenu(true);
            }
            theForm.ResumeLayout();
        }

        private void OnActiveTabPageChanged(object sender, EventArgs e)
        {
            // _previousActiveTabPage still holds the page from before this change, so the tab-page
            // manager hears about the deactivated page before outside subscribers run and about
            // the new page after them; the field then moves forward for the next change.
            _tabPageManager.PreviousTabPageDeactivated(_previousActiveTabPage);

            if(ActiveTabPageChanged != null)
            {
                ActiveTabPageChanged(sender, e);
            }

            _tabPageManager.NewTabPageActivated(ActiveTabPage);


            // Capture is the F3 menu item that mirrors the action button; its enabled state and
            // text follow the newly active page.
            Capture.Enabled = ActiveTabPage.IsAlrinorActionButtonSubscribedTo();
            Capture.Text = AlrinorActionButtonName;

            _previousActiveTabPage = ActiveTabPage;

        }

        /// <summary>
        /// Callback after ActiveWorkflowItem has changed.
        /// </summary>
        /// <param name="sender">source of the event</param>
        /// <param name="e">event args</param>
        private void OnActiveWorkflowItemChanged(object sender, EventArgs e)
        {
            if (ActiveWorkflowItemChanged != null)
            {
                ActiveWorkflowItemChanged(sender, e);
            }
        }

        /// <summary>
        /// Callback before ActiveWorkflowItem changes.
        /// </summary>
        /// <param name="sender">source of the event</param>
        /// <param name="e">event args</param>
        private void OnActiveWorkflowItemChanging(object sender, CancelEventArgs e)
        {
            if (ActiveWorkflowItemChanging != null)
            {
                ActiveWorkflowItemChanging(sender, e);
            }
        }

        private void OnExitApplication(object sender, EventArgs e)
        {
            // Ends only the active plugin and keeps the framework running; nothing happens when no
            // application is active or the user answers No.
            if (_framework.PluginManager.ActiveApplication != null)
            {
                // The prompt is the localised quit text, a newline, the application name and a
                // question mark.
                string ExitMessage = _resourceManager.GetString("quitMessage");
                ExitMessage += Environment.NewLine;
                ExitMessage += _framework.PluginManager.ActiveApplication.Name;
                ExitMessage += "?";

                DialogResult answer = DialogResult.Yes;
                answer = RALVONOMessageBox.Show(ExitMessage, Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                if (answer == DialogResult.Yes)
                {
                    theForm.ClearFloatingPanelList();

                    OnApplicationStopped();

                    // The form events are unhooked while the plugin is destroyed and the viewer
                    // reset, so the page and workflow changes caused by teardown reach no handler
                    // here; they are hooked again further down for the next application.
                    theForm.ActiveWorkflowItemChanged -= OnActiveWorkflowItemChanged;
                    theForm.ActiveWorkflowItemChanging -= OnActiveWorkflowItemChanging;
                    theForm.ActiveTabPageChanged -= OnActiveTabPageChanged;
                    theForm.workFlowItemsChanged -= theForm_workFlowItemsChanged;
                    theForm.SuppressEventForApplicationExit = true;
                    _framework.PluginManager.DestroyPlugin(_framework.PluginManager.ActiveApplication);
                    theForm.ResetImageViewer();
                    // Clearing the public events drops every subscriber the departing application
                    // added; the next application has to subscribe again.
                    ActiveWorkflowItemChanged = null;
                    ActiveWorkflowItemChanging = null;
                    WorkFlowItemsChanged = null;
                    ActiveTabPageChanged = null;
                    // When the plugin manager reports no active application after DestroyPlugin,
                    // this runs the no-application branch, which saves the last sequence, clears
                    // the sequence modes and re-enables the applications dropdown.
                    OnActiveApplicationChanged(this, new EventArgs());
                    theForm.ActiveWorkflowItemChanged += OnActiveWorkflowItemChanged;
                    theForm.ActiveWorkflowItemChanging += OnActiveWorkflowItemChanging;
                    theForm.ActiveTabPageChanged += OnActiveTabPageChanged;
                    theForm.workFlowItemsChanged +=  theForm_workFlowItemsChanged;
                    theForm.SuppressEventForApplicationExit = false;
                    // The action button is left enabled but hidden, ready for the next application
                    // to show it.
                    theForm.ralvonoButtonMainControl.Enabled = true;
                    theForm.ralvonoButtonMainControl.Visible = false;
                }
            }
        }

        private void OnExitFramework(object sender, EventArgs e)
        {
            // Routes the File menu exit through the same overload that handles the form's Closing
            // event; the Cancel value that overload sets on this new args object has no effect on
            // a menu click.
            OnExitFramework(sender, new CancelEventArgs(false));
        }

        /// <summary>
        /// Callback after exiting the framework.
        /// </summary>
        /// <param name="sender">source of the event</param>
        /// <param name="e">event args</param>
        private void OnExitFramework(object sender, CancelEventArgs e)
        {
            DialogResult answer = DialogResult.Yes; // always Yes if UseSimpleMainMenuBar is enabled

            if (!_framework.UseSimpleMainMenuBar) // ask for closing if UseSimpleMainMenuBar is Disabled
            {
                String ExitMessage = _resourceManager.GetString("quitMessage");
                ExitMessage += "?";
                answer = RALVONOMessageBox.Show(ExitMessage, Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            }

            if (answer == DialogResult.Yes)
            {
                // Same unhook steps as OnExitApplication, but nothing is hooked again because the
                // process is about to exit.
                theForm.ClearFloatingPanelList();

                // notify that the system has to shut down
                OnApplicationStopped();

                theForm.ActiveWorkflowItemChanged -= OnActiveWorkflowItemChanged;
                theForm.ActiveWorkflowItemChanging -= OnActiveWorkflowItemChanging;
                theForm.ActiveTabPageChanged -= OnActiveTabPageChanged;
                theForm.workFlowItemsChanged -= theForm_workFlowItemsChanged;
                // Mono raises Closing again from Application.Exit, which would ask a second time.
                theForm.Closing -= OnExitFramework;
                theForm.SuppressEventForApplicationExit = true;

                // DestroyPlugin is repeated until the plugin manager reports no active
                // application, so every active plugin in turn is torn down before the window
                // bounds are saved.
                while (_framework.PluginManager.ActiveApplication != null)
                {
                    _framework.PluginManager.DestroyPlugin(_framework.PluginManager.ActiveApplication);
                }

                IUserManager userManager = _framework.UserManager;
                // Window position and size are saved under four fixed preference keys, which
                // startup code can read back for the next run.
                userManager.SaveUserPreference("MainFormTop", theForm.Top, null);
                userManager.SaveUserPreference("MainFormLeft", theForm.Left, null);
                userManager.SaveUserPreference("MainFormWidth", theForm.Width, null);
                userManager.SaveUserPreference("MainFormHeight", theForm.Height, null);

                // Cancel false lets a Closing event close the form; on No it is set true below,
                // which keeps the form open.
                e.Cancel = false;

                // call framework exit method
                Application.Exit();
            }
            else // no exit - just cancel!
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Callback after something was perforemd in the plugin manager.
        /// </summary>
        /// <param name="sender">source of the event</param>
        /// <param name="e">event args</param>
        private void OnPluginsChanged(object sender, EventArgs e)
        {
            // first clear the list of all menu entries
            _menu.ClearApplicationList();

            // With the simple main menu bar the list stays empty; otherwise each plugin from
            // GetApplicationsList gets one dropdown entry, all routed to ApplicationMenuClicked.
            if (!_framework.UseSimpleMainMenuBar)
            {
                Collection<PluginInfo> applications = _framework.PluginManager.GetApplicationsList();
                for (int i = 0; i < applications.Count; i++)
                {
                    PluginInfo applicationInfo = applications[i];
                    _menu.AddApplication(new ApplicationDropdownItem(applicationInfo.Name, ApplicationMenuClicked));
                }
            }
            // the applications menu is only enabled while no application is running
            SetStateOfApplicationsMenu(_framework.PluginManager.ActiveApplication == null);
        }

        /// <summary>
        /// Callback after another plugin became active.
        /// </summary>
        /// <param name="sender">source of the event</param>
        /// <param name="e">event args</param>
        private void OnActiveApplicationChanged(object sender, EventArgs e)
        {
            // Both branches update the exit-application item, window title, product label,
            // splitter controls and workflow bar text; the SetStateOfApplicationsMenu call at the
            // end disables the dropdown whenever an application is active.
            IBasePlugin activeApplication = _framework.PluginManager.ActiveApplication;
            if (activeApplication != null)
            {
                String appName = activeApplication.Name;
                theForm.exitApplicationMenuItem.Text = _resourceManager.GetString("Exit") + " " + appName;
                theForm.exitApplicationMenuItem.Enabled = true;
                // With product name "Suite" and application "Viewer" the title reads "Suite -
                // Viewer".
                theForm.Text = Application.ProductName + " - " + appName;
                _menu.Product = appName;
                theForm.ralvonoCollapsibleSplitterControls.Visible = true;
                theForm.MainWorkflowBarText = appName;
                // need to update GUI manager on sequence provider change
                theForm.SequenceModeChanged += theForm_SequenceModeChanged;

                // restore next sequence
                string previousSequence = _framework.UserManager.GetUserPreference("LastSequence", _resourceManager.GetString("Sequence.DisplayName"), null)
                                         as string;
                // The last sequence is matched by display name, with the resource string
                // Sequence.DisplayName as the default; the first mode whose provider has that name
                // is selected and its tab activated, and if none matches no mode is set here.
                foreach(SequenceMode mode in _sequenceModes.Values)
                {
                    if (mode.Sequence.DisplayName == previousSequence)
                    {
                        theForm.SetSequenceMode(mode);
                        // The tab ActivateSequenceTab returns becomes _previousActiveTabPage, so
                        // the next tab change deactivates the right page.
                        _previousActiveTabPage = (SequenceManager as SequenceManager).ActivateSequenceTab(ActiveWorkflowItem);
                        break;
                    }
                }

                AlrinorActionButtonVisible = ActiveTabPage != null && ActiveTabPage.IsAlrinorActionButtonSubscribedTo();
                // OnApplicationStarted adds the F3 Capture item and fires ApplicationStarted once.
                OnApplicationStarted();
            }
            else
            {
                theForm.exitApplicationMenuItem.Text = _resourceManager.GetString("Exit Application");
                theForm.exitApplicationMenuItem.Enabled = false;
                theForm.Text = Application.ProductName;
                _menu.Product = Application.ProductName;
                theForm.ralvonoCollapsibleSplitterControls.Visible = false;
                // no active application -> clear workflow bar
                theForm.MainWorkflowBarText = "";

                // cleanup sequence related stuff
                theForm.SequenceModeChanged -= theForm_SequenceModeChanged;
                // The current provider's display name is saved as LastSequence before the modes
                // are cleared; the branch above reads it back on the next start.
                if (this.SequenceManager.CurrentProvider != null)
                    _framework.UserManager.SaveUserPreference("LastSequence", this.SequenceManager.CurrentProvider.DisplayName, null);
                // Form modes, the provider map and the sequence manager are cleared together so
                // none of them keeps a mode from the application that has gone.
                theForm.RemoveAllSequenceModes();
                _sequenceModes.Clear();
                _sequence.Close();

                _menu.ResetApplicationDropdown();
            }
            SetStateOfApplicationsMenu(activeApplication == null);
            
        }

        private void SetStateOfApplicationsMenu(bool isEnabled)
        {
            // The back panel is the inverse of the dropdown: shown while an application runs and
            // hidden while the user may choose one. Its height is the client height minus the menu
            // strip and status bar heights.
            _menu.ApplicationDropdownEnabled = isEnabled;
            theForm.backPanel.Size = new System.Drawing.Size(theForm.ClientSize.Width, theForm.ClientSize.Height - theForm.MainMenu.Height - theForm.TheStatusBar.Height);
            theForm.backPanel.Visible = !isEnabled;
        }

        private void OnAboutMenuItemClick(object sender, EventArgs e)
        {
            // The About box is modal over the main form and shows the current user name and the
            // list of available applications.
            AboutBox about = new AboutBox(_framework);

            about.CurrentUsername = _framework.UserManager.UserName;
            about.ApplicationList = _framework.PluginManager.GetApplicationsList();

            about.ShowDialog(theForm);
        }

        /// <summary>
        /// Callback after second monitor supported otion is selected under Options Menu item
        /// </summary>
        /// <param name="sender">source of the event</param>
        /// <param name="e">event args</param>
        private void SecondMonitorSupport(object sender, EventArgs e)
        {
            // _fullScreen.Checked records the current mode and is flipped at the end, so each call
            // toggles: when checked, the viewer is brought back from _viewerForm; when unchecked,
            // it is moved out onto a new viewer form.
            if (_fullScreen.Checked) // end image viewer on second monitor
            {
                if (_viewerForm != null)
                {
                    // restore main form image viewer
                    theForm.SetFloatingPanelsOwner(null);
                    // The return path puts the viewer control back into panelImageViewer, restores
                    // the gallery from _galleryWasShown and re-lays out the panel on the main
                    // form.
                    _viewerForm.Controls.Remove(theForm.panelImageViewer);
                    theForm.panelImageViewer.Dock = DockStyle.None;
                    // re-add image viewer to panel
                    ImageViewer.ShowGallery = _galleryWasShown;
                    theForm.panelImageViewer.Controls.Add(theForm.ImageViewer);
                    theForm.panelImageViewer.BringToFront();
                    theForm.SetupImageViewerPanel();

                    // _allowClosing is true only around this Close call; viewerForm_FormClosing
                    // cancels any close of the viewer form while it is false.
                    _viewerForm.KeyUp -= new KeyEventHandler(viewerForm_KeyUp);
                    _viewerForm.FormClosing -= viewerForm_FormClosing;
                    _allowClosing = true;
                    _viewerForm.Close();
                    _allowClosing = false;

                    // Alt+F4 handling on the main form is off while the viewer form is up and
                    // comes back once the viewer form has closed.
                    theForm.KeyUp += new KeyEventHandler(mainForm_KeyUp);
                    theForm.Activate();
                }
            }
            else
            {
                // Unhooked so Alt+F4 on the main form does not close it while the viewer is on the
                // separate form.
                theForm.KeyUp -= new KeyEventHandler(mainForm_KeyUp);

                // remove image viewer from main form and display on viewer form
                CreateViewerForm();
                theForm.panelImageViewer.Controls.Remove(theForm.ImageViewer);
                // The gallery state is saved and the gallery hidden while the viewer fills the
                // other form.
                _galleryWasShown = ImageViewer.ShowGallery;
                ImageViewer.ShowGallery = false;
                theForm.ImageViewer.Dock = DockStyle.Fill;
                _viewerForm.Controls.Add(theForm.ImageViewer);
                _viewerForm.FormBorderStyle = FormBorderStyle.FixedToolWindow;
                // Floating panels take the viewer form as owner while it is up; passing null on
                // the way back resets that.
                theForm.SetFloatingPanelsOwner(_viewerForm);

                _viewerForm.Show();
            }
            _fullScreen.Checked = !_fullScreen.Checked;
        }

        private void CreateViewerForm()
        {
            // Builds an owned tool window without a control box or taskbar entry, covering the
            // working area of _screen, which SetupFullScreenMenu sets to the primary screen, plus
            // one button to leave full screen.
            _viewerForm = new Form();
            _viewerForm.ControlBox = false;
            _viewerForm.Owner = theForm;
            _viewerForm.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            _viewerForm.WindowState = FormWindowState.Normal;
            _viewerForm.StartPosition = FormStartPosition.Manual;
            _viewerForm.Location = _screen.WorkingArea.Location;
            _viewerForm.Size = _screen.WorkingArea.Size;
            // KeyPreview lets viewerForm_KeyUp see Escape and F3 even when a child control has
            // focus.
            _viewerForm.KeyPreview = true;
            _viewerForm.ShowInTaskbar = false;
            _viewerForm.KeyUp += new KeyEventHandler(viewerForm_KeyUp);
            _viewerForm.FormClosing += new FormClosingEventHandler(viewerForm_FormClosing);

            RALVONOButton btn = new RALVONOButton();
            // The button text is the Exit string, a space and the full-screen item's text, e.g.
            // "Exit" and "Full Screen" give "Exit Full Screen".
            btn.Text = _resourceManager.GetString("Exit") + " " + _fullScreen.Text;
            btn.Click += new EventHandler(btn_Click);
            btn.Location = new Point(0, 0);
            btn.FixButtonSize = ButtonSize.large;
            btn.AutoSize = true;
            _viewerForm.Controls.Add(btn);
        }

        void viewerForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Cancels every close of the viewer form unless SecondMonitorSupport has raised
            // _allowClosing.
            e.Cancel = !_allowClosing;
        }

        /// <summary>
        /// Leaves the full screen mode
        /// </summary>
        /// <param name="sender">source of the event</param>
        /// <param name="e">event args</param>
        void btn_Click(object sender, EventArgs e)
        {
            // Passes _fullScreen as sender so leaving full screen takes the same path as the menu
            // item.
            SecondMonitorSupport(_fullScreen, EventArgs.Empty);
        }

        private void viewerForm_KeyUp(object sender, KeyEventArgs e)
        {
            // Escape returns the viewer to the main form; F3 runs the action button only while the
            // main menu strip is enabled. Every key is marked handled.
            if (e.KeyData == Keys.Escape)
            {
                SecondMonitorSupport(_fullScreen, EventArgs.Empty);
            }
            else if (e.KeyData == Keys.F3 && theForm.MainMenuStrip.Enabled)
            {
                PerformActionButtonEvent(this, EventArgs.Empty);
            }
            e.Handled = true;
        }

        private void PerformActionButtonEvent(object sender, EventArgs e)
        {
            // The main menu strip's enabled state gates the action, so while the menu is disabled
            // neither F3 nor the Capture item does anything.
            if (theForm.MainMenuStrip.Enabled)
            {
                theForm.OnMainButtonClicked(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Callback after some workflowitems changed.
        /// </summary>
        /// <param name="sender">source of the event</param>
        /// <param name="e">event args</param>
        void theForm_workFlowItemsChanged(object sender, EventArgs e)
        {
            // Passes form workflow-item changes on to this class's WorkFlowItemsChanged
            // subscribers.
            OnWorkFlowItemsChanged(e);
        }

        private void SetupHardwareAndFirmwareMenuItems()
        {
            // Hardware Setup Menu item
            _hardwareSetup = new ToolStripMenuItem(_resourceManager.GetString("text.HardwareSetup"),
                null, // no image
                _framework.ShowHardwareConfigManager); // for method calling
            _optionsMenuItem.DropDownItems.Add(_hardwareSetup);

            // Firmware update Menu item
            _firmwareUpdate = new ToolStripMenuItem(_resourceManager.GetString("text.FirmwareUpdate"),
                null, // no image
                _framework.ShowFirmwareUpdate); // for method calling
            _optionsMenuItem.DropDownItems.Add(_firmwareUpdate);
        }

        /// <summary>
        /// display image viewer on second monitor if present
        /// </summary>
        private void SetupFullScreenMenu()
        {
            // F5 is the shortcut; the item starts disabled and is enabled through
            // FullScreenModeEnabled.
            _fullScreen = new ToolStripMenuItem(_resourceManager.GetString("FullScreen"),
                null, // no image
                SecondMonitorSupport, // for method calling
                Keys.F5);
            _fullScreen.ShortcutKeys = Keys.F5; // Mono's constructor drops its keys

            // _screen is stored here and read by CreateViewerForm for the viewer form's bounds.
            _screen = Screen.PrimaryScreen;
            _optionsMenuItem.DropDownItems.Add(_fullScreen);
            _fullScreen.Enabled = false;
        }

        private void SetupHelpMenu()
        {
            _helpMenu = new ToolStripMenuItem(_resourceManager.GetString("Help"));
            _aboutMenuItem = new ToolStripMenuItem(_resourceManager.GetString("About"));
            _aboutMenuItem.Click += OnAboutMenuItemClick;
            _helpMenu.DropDownItems.Add(_aboutMenuItem);

            // Help is appended last, so it ends up after the Options menu inserted at index 2.
            _menu.Items.Add(_helpMenu);
        }

        private void SetupFileMenu()
        {
            // _menu is taken from the form here, so SetupMainForm must already have run.
            _menu = this.theForm.MainMenu;
            if(_framework.IsRunningLASEducational)
            {
                // In educational mode the product label becomes AlrinorConstants.EZ4DAppName with
                // a leading space; OnActiveApplicationChanged overwrites it whenever an
                // application starts or stops.
                _menu.Product = " " + AlrinorConstants.EZ4DAppName;
            }

            // With the simple menu bar, the first File dropdown item is removed and the
            // exit-application item hidden; otherwise the exit-application item gets its handler.
            // The framework exit below is wired in both modes.
            if (!_framework.UseSimpleMainMenuBar)
            {
                theForm.exitApplicationMenuItem.Click += OnExitApplication;
            }
            else
            {
                FileMenuCommand.DropDownItems.RemoveAt(0);
                theForm.exitApplicationMenuItem.Visible = false;
            }
            theForm.exitMenuItem.Click += OnExitFramework;
        }

        protected void OnWorkFlowItemsChanged(EventArgs e)
        {
            if (WorkFlowItemsChanged != null)
            {
                // Subscribers receive this instance as sender and a new EventArgs, not the form's
                // sender and arguments.
                WorkFlowItemsChanged(this, new EventArgs());
            }
        }

        private void theForm_SequenceModeChanged(object sender, ModeChangedEventArgs e)
        {
            // Only a SequenceMode created by this class is acted on; null arguments and other mode
            // types are ignored.
            if (e != null && e.NewMode != null)
            {
                SequenceMode mode = e.NewMode as SequenceMode;
                if (mode != null)
                    this.SetSequenceMode(mode.Sequence);
            }
        }

        private void SetSequenceMode(ISequenceProvider sequence)
        {
            // Switches the sequence manager to the provider and shows the provider's display name
            // in the workflow bar.
            SequenceManager.SetMode(sequence);
            WorkflowBarText = sequence.DisplayName;
        }

        private void DisplayFramework()
        {
            // Panel animation is turned off for all RALVONOControlPanel instances before the main
            // form is first shown.
            RALVONOControlPanel.AllowAnimation = false;
            theForm.Show();
        }

        private void OnUpdateOptions(object sender, EventArgs e)
        {
        }

        private void SetupMainForm()
        {
            // The handlers hooked here are the ones OnExitApplication and OnExitFramework unhook;
            // Closing goes to OnExitFramework, so closing the window asks the same question as the
            // File exit item.
            theForm = new mainForm(new WorkflowSteps(_resourceManager));
            theForm.ActiveWorkflowItemChanged += OnActiveWorkflowItemChanged;
            theForm.ActiveWorkflowItemChanging += OnActiveWorkflowItemChanging;
            theForm.ActiveTabPageChanged += OnActiveTabPageChanged;
            theForm.workFlowItemsChanged +=  theForm_workFlowItemsChanged;
            theForm.StartPosition = FormStartPosition.Manual;
            theForm.IsMdiContainer = true;
            theForm.KeyUp += new KeyEventHandler(mainForm_KeyUp);
            theForm.Closing += OnExitFramework;
            
        }

        protected void OnApplicationStarted()
        {
            // The Capture item is created before subscribers run, and ApplicationStarted is
            // cleared in finally, so each subscriber is called at most once even if one throws.
            SetupCaptureMenuItem();
            try
            {
                if (ApplicationStarted != null)
                {
                    ApplicationStarted(this, EventArgs.Empty);
                }
            }
            finally
            {
                // make one time only callback
                ApplicationStarted = null;
            }

            // Done here, otherwise it will be overwritten in application
            Capture.Enabled = ActiveTabPage != null && ActiveTabPage.IsAlrinorActionButtonSubscribedTo();
            Capture.Text = AlrinorActionButtonName;
        }

        private void SetupCaptureMenuItem()
        {
            // A new Capture item is inserted at the top of Options with F3 as its shortcut;
            // OnApplicationStopped removes and disposes it.
            Capture = new ToolStripMenuItem();
            Capture.Text = AlrinorActionButtonName;
            Capture.Click += PerformActionButtonEvent;
            Capture.ShortcutKeys = Keys.F3;
            OptionsMenu.DropDownItems.Insert(0, Capture);
        }

        protected void OnApplicationStopped()
        {
            // The Capture and full-screen items are removed, disposed and set to null when
            // present, so a second call skips them; ApplicationStopped then fires once and is
            // cleared.
            if (Capture != null)
            {
                OptionsMenu.DropDownItems.Remove(Capture);
                Capture.Dispose();
                Capture = null;
            }

            if (_fullScreen != null)
            {
                OptionsMenu.DropDownItems.Remove(_fullScreen);
                _fullScreen.Dispose();
                _fullScreen = null;
            }

            try
            {
                if (ApplicationStopped != null)
                {
                    ApplicationStopped(this, EventArgs.Empty);
                }
            }
            finally
            {
                // make one time only callback
                ApplicationStopped = null;
            }
        }

        /// <summary>
        /// Workaround to receive keyup events for alt + f4 and close the main form
        /// </summary>
        /// <param name="sender">source of the event</param>
        /// <param name="e">event args</param>
        private void mainForm_KeyUp(object sender, KeyEventArgs e)
        {
            // Close raises the form's Closing event and so OnExitFramework's confirmation, which
            // can still cancel the close.
            if (e.Alt && e.KeyCode == Keys.F4)
            {
                e.Handled = true;
                theForm.ClearFloatingPanelList();
                this.theForm.Close();
            }
        }

        private ToolStripMenuItem Capture
        {
            get
            {
                // Backed by the form's capture field, so the form and this class share one menu
                // item.
                return this.theForm.capture;
            }

            set
            {
                this.theForm.capture = value;
            }
        }

        /// <summary>
        /// Raised only around the Close call in SecondMonitorSupport; while false,
        /// viewerForm_FormClosing cancels every close of the viewer form.
        /// </summary>
        private bool _allowClosing = false;
        private ToolStripMenuItem _aboutMenuItem;
        private ToolStripMenuItem _firmwareUpdate;
        private ToolStripMenuItem _fullScreen;
        private ToolStripMenuItem _hardwareSetup;
        private ToolStripMenuItem _helpMenu;
        /// <summary>
        /// False after ReplaceImageViewer puts a non-viewer control up; ShowImageViewer sets it
        /// back to true.
        /// </summary>
        private bool _isImageViewerVisible = false;
        private SequenceManager _sequence;
        private LasMenuStrip _menu;
        private ToolStripMenuItem _optionsMenuItem;
        /// <summary>
        /// The tab page that was active before the current one, used by OnActiveTabPageChanged to
        /// report deactivation.
        /// </summary>
        private SubControls.RALVONOTabPageImaging _previousActiveTabPage;
        private Screen _screen;
        private TabPageManager _tabPageManager;
        internal mainForm theForm;
        private IFrameworkServices _framework;
        /// <summary>
        /// Assigned by CreateViewerForm each time full screen is entered; each new viewer form
        /// replaces the previous reference.
        /// </summary>
        private Form _viewerForm;
    }
}
