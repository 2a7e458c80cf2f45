using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using VelmeTro.General;
using VelmeTro.GUI;
using VelmeTro.SubControls;

namespace VelmeTro.Framework
{
    /// <summary>
    /// Main window of the application.
    /// </summary>
    public class mainForm : System.Windows.Forms.Form
	{
		#region Private and protected Declarations

        /// <summary>
        /// Tab font size in points for panels with more than four tabs.
        /// </summary>
        private const float TabPageReducedEmSize = 7.5f;

		private bool applicationStarting;

        /// <summary>
        /// Saves the length of the Workflow-Buttons 
        /// (needed for calculation of the stauspositionen of image viewer panel)
        /// </summary>
        private int workFlowItemsSize;
		/// <summary>
		/// Saves the position of the upper left corner of Image Viewer, or,
		/// of the left end of the straight, half way horizontal middle line
		/// of the Workflow Bar.
		/// </summary>
		internal int borderStartPos;
		private RALVONOStatusBar statusBar;
		internal System.Windows.Forms.ToolStripMenuItem fileMenuItem;
		internal System.Windows.Forms.ToolStripMenuItem exitMenuItem;
		internal System.Windows.Forms.ToolStripMenuItem exitApplicationMenuItem;
		private LasMenuStrip ralvonoMainMenu;
		private RALVONOWorkflowBar ralvonoWorkflowBar;
		private readonly System.ComponentModel.Container components;
		private RALVONOPanel ralvonoPanelLeftMargin;
		private RALVONOPanel panelControls;
		internal RALVONOPanel panelImageViewer;
		internal RALVONOCollapsibleSplitter ralvonoCollapsibleSplitterControls;

		private RALVONOPanel panel1;
		internal RALVONOStateInfoControl ralvonoButtonMainControl;
		internal RALVONOPanel panelTabControl;
		private RALVONOPictureBox pictureBox1;
		private RALVONOPanel ralvonoPanel1;
		internal RALVONOPanel backPanel;
		private System.Windows.Forms.ToolStripSeparator menuCommandDivider;
		private Control imageViewerControl = null;
		private RALVONOPanel tabTopSpacer;
	    private bool suppressEventsForApplicationExit;

		private readonly WorkflowSteps workflowTopicTranslator;
		private readonly Hashtable workflowItemToPanelMap;
		private readonly Hashtable workflowItemToButtonMap;
		internal System.Windows.Forms.ToolStripMenuItem capture;

		private ImageViewerState previousState;
		private RALVONOFloatingPanelCollection floatingPanelCollection;
		private WorkflowTopic mSelectedWorkflowItem = WorkflowTopic.Acquire;
		#endregion

		#region Properties
        /// <summary>
        /// Gets suppress event for application exit.
        /// </summary>
        public bool SuppressEventForApplicationExit 
        {
            get 
            {
                return this.suppressEventsForApplicationExit;
            } 
            set 
            {
                this.suppressEventsForApplicationExit = value;
            }
        }

        /// <summary>
        /// Gets Main Menu from main form.
        /// </summary>
		public LasMenuStrip MainMenu 
        {
            get 
            {
                return this.ralvonoMainMenu;
            }
        }

        /// <summary>
        /// Gets the MainStatusBar.
        /// </summary>
		public StatusBar TheStatusBar 
        {
            get 
            { 
                return this.statusBar; 
            }
        }

        /// <summary>
        /// Gets or sets the Main Workflow Bar Text
        /// </summary>
		public string MainWorkflowBarText
		{
			get
			{
				return ralvonoWorkflowBar.WorkflowBarText;
			}
			set
			{
				ralvonoWorkflowBar.WorkflowBarText = value;
			}
		}

        /// <summary>
        /// Gets or sets the Workflowbar enabled.
        /// </summary>
		public bool WorkflowBarEnabled
		{
			get
			{
				return ralvonoWorkflowBar.Enabled;
			}
			set
			{
				ralvonoWorkflowBar.Enabled = value;
			}
		}

        /// <summary>
        /// Gets or sets image viewer control.
        /// </summary>
		public Control ImageViewer 
		{
			get { return imageViewerControl; }
			set 
			{ 
				imageViewerControl = value;
			    this.ShowImageViewerControl();
			}
		}
 
        /// <summary>
        /// Gets or sets the ActiveWorkflowItem.
        /// </summary>
        public WorkflowTopic ActiveWorkflowItem 
        {
            get 
            { 
                return mSelectedWorkflowItem;
            }
            set
            {
                // ActivateWorkflowItem updates mSelectedWorkflowItem when the bar holds the topic,
                // so after it this comparison is false and the panel is not switched here. It is
                // true only for a topic with no bar item.
                ActivateWorkflowItem(value);
                if (mSelectedWorkflowItem != value)
                {
                    ShowWorkflowPanel(mSelectedWorkflowItem, value);
                }
            }
        }

        /// <summary>
        /// Gets the available workflow items.
        /// </summary>
        public ArrayList AvailableWorkflowItems 
        {
            get
            {
                ArrayList result = new ArrayList();
                foreach (DictionaryEntry item in this.workflowItemToButtonMap)
                {
                    WorkflowTopic workflowTopic = (WorkflowTopic)item.Key;
                    result.Add(this.workflowTopicTranslator.GetWorkflowText(workflowTopic));
                }
                return result;
            }
        }

        /// <summary>
        /// Gets or sets the Title of the active TabPage
        /// </summary>
		public string ActiveTabPageName
		{
			get 
			{
			    string result = null;
			    MainControlPanel panel = this.ActiveControlPanel;
			    if (panel != null)
			    {
			        result = panel.ActiveTabPageName;
			    }
			    return result;
			}
			set 
			{
			    MainControlPanel panel = this.ActiveControlPanel;
			    if (panel != null)
			    {
			        panel.ActiveTabPageName = value;
			    }
			}
		}

		/// <summary>
		/// Gets the Active TabPage.   
		/// </summary>
		public RALVONOTabPageImaging ActiveTabPage 
		{
			get 
			{
				RALVONOTabPageImaging result = null;
			    MainControlPanel panel = this.ActiveControlPanel;
			    if (panel != null)
			    {
				    result = panel.TabControl.ActivePage;
			    }
				return result;
			}
		}


        /// <summary>
        /// Sets a value indicating whether Image capture is Enabled or not.
        /// </summary>
        /// <param name="enabled">
        /// The enabled.
        /// </param>
		public void SetImageCaptureEnabled(bool enabled)
		{
		    this.ralvonoButtonMainControl.Enabled = enabled;
		    this.capture.Enabled = enabled;
		}

        /// <summary>
        /// Enables the inactive tab pages.
        /// </summary>
        /// <param name="enabled">
        /// Whether the inactive tab pages are enabled.
        /// </param>
		public void EnableInactiveTabPages(bool enabled)
		{
			EnableInactiveTabPages(enabled, this.ActiveControlPanel.TabControl);
		}

        /// <summary>
        /// Enables the inactive tab pages of the given tab control.
        /// </summary>
        /// <param name="enabled">
        /// Whether the inactive tab pages are enabled.
        /// </param>
        /// <param name="tabControlImaging">
        /// The tab Control Imaging.
        /// </param>
        public void EnableInactiveTabPages(bool enabled, RALVONOTabControlImaging tabControlImaging)
        {
            tabControlImaging.AllowDisabledTabsChange = enabled;
            foreach (RALVONOTabPageImaging tabPage in tabControlImaging.TabPages)
            {
                if (tabPage != this.ActiveControlPanel.TabControl.ActivePage)
                {
                    tabPage.Enabled = enabled;
                }
            }
        }

        /// <summary>
        /// Refresh tab page layout for the current Topic for specified pages title.
        /// </summary>
        ///
        /// <param name="topic">
        /// The topic.
        /// </param>
        /// <param name="title">
        /// The title.
        /// </param>
		public void RefreshTabPageLayout(WorkflowTopic topic, string title)
		{
		    MainControlPanel panel = this.FindMatchingControlPanel(topic);
			if (panel != null)
			{
				RALVONOTabControlImaging tabControl = panel.TabControl;
				RALVONOTabPageImaging page = panel.FindPage(title);
				if (tabControl.Contains(page))
				{
					page.RefreshPositioning();
				}
			}
		}

        /// <summary>
        /// Sets Size and position of Form.
        /// </summary>
		private void SetSizeAndPositionOfForm()
		{
			Rectangle oRectangle = Screen.PrimaryScreen.WorkingArea;
			this.Size = oRectangle.Size;
			this.Location = oRectangle.Location;
		}

        /// <summary>
        /// Gets ActiveControlPanel.
        /// </summary>
		private MainControlPanel ActiveControlPanel
		{
			get { return workflowItemToPanelMap[mSelectedWorkflowItem] as MainControlPanel; }
		}

        /// <summary>
        /// Activates workflow item by name.
        /// </summary>
        /// <param name="workflowTitle">
        /// The workflow title.
        /// </param>
		private void ActivateWorkflowItem(WorkflowTopic workflowTitle)
		{
			foreach (WorkflowItem workflowItem in this.ralvonoWorkflowBar.WorkflowItems)
			{
				// Items are matched by translated text. A topic with no item leaves the bar and
				// mSelectedWorkflowItem unchanged.
				if (workflowTopicTranslator.GetWorkflowTopic(workflowItem.Text) == workflowTitle)
				{
					// The bar is set only when its value changes, so selecting the current item
					// does not raise WorkflowChanged again.
					if (ralvonoWorkflowBar.ActiveItem != workflowItem.Index)
					{
						ralvonoWorkflowBar.ActiveItem = workflowItem.Index;
					}
					this.mSelectedWorkflowItem = workflowTitle;
					break;
				}
			}
		}

        /// <summary>
        /// Adds the control panel.
        /// </summary>
        /// <param name="workflowTitle">
        /// The workflow title.
        /// </param>
        /// <returns>
        /// The new panel, or null if one already exists for the title.
        /// </returns>
		private MainControlPanel AddControlPanel(WorkflowTopic workflowTitle)
		{
			MainControlPanel newPanel = null;
			// A topic has at most one panel. A second call returns null and keeps the existing
			// panel.
			if (!workflowItemToPanelMap.ContainsKey(workflowTitle))
			{
				newPanel = new MainControlPanel();
			    // Every panel reports its tab changes through panel_ActiveTabPageChanged, which
			    // acts only for the active step.
			    newPanel.TabControl.SelectedIndexChanged += this.panel_ActiveTabPageChanged;
				newPanel.Name = "panelWorkflow" + workflowTitle;
				newPanel.Dock = DockStyle.Fill;
				workflowItemToPanelMap[workflowTitle] = newPanel;
			}
			return newPanel;
		}

        /// <summary>
        /// Shows the workflow panel for specific title.
        /// </summary>
        /// <param name="previousWorkflowTitle">
        /// The previous workflow title.
        /// </param>
        /// <param name="workflowTitle">
        /// The workflow title.
        /// </param>
		private void ShowWorkflowPanel(WorkflowTopic previousWorkflowTitle, WorkflowTopic workflowTitle)
		{
			if (workflowItemToPanelMap.ContainsKey(workflowTitle))
			{
				this.SuspendLayout();

                // The previous panel is taken out of the tab area. If it was extended, its pages
                // had replaced the image viewer, so the viewer is put back.
                if (workflowItemToPanelMap[previousWorkflowTitle] is MainControlPanel previousPanel)
                {
					// HINT: copied from VMs, Tab to which we return from an extended Tab
					//       should have the region setting again.
				    this.panelTabControl.Controls.Remove(previousPanel);
                    if (previousPanel.Extended)
                    {
                        ShowImageViewerControl();
                    }
                }
                else
                {
                    // With no previous panel the viewer is shown so the area is never left with
                    // stale content.
                    ShowImageViewerControl();
                }

                if (workflowItemToPanelMap[workflowTitle] is MainControlPanel newPanel &&
                    newPanel != null)
				{
					this.panelTabControl.Controls.Add(newPanel);
					// An extended panel takes over the viewer area and the splitter is hidden, so
					// the control column cannot be collapsed over it.
					if (newPanel.Extended)
					{
						ralvonoCollapsibleSplitterControls.Visible = false;
						ReplaceImageViewer(newPanel.ExtendedPages);
					}
					else
					{
						ralvonoCollapsibleSplitterControls.Visible = true;
					}
				}
				this.mSelectedWorkflowItem = workflowTitle;
				this.ResumeLayout(false);
			}
		}

        /// <summary>
        /// internal event for main window.
        /// </summary>
        internal event System.EventHandler workFlowItemsChanged;

        /// <summary>
        /// Adds the workflow item.
        /// </summary>
        /// <param name="workflowTitle">
        /// The workflow title.
        /// </param>
		private void AddWorkflowItem(WorkflowTopic workflowTitle)
		{
			if (!workflowItemToButtonMap.ContainsKey(workflowTitle))
			{
				WorkflowItem newWorkflowItem = new WorkflowItem();
				newWorkflowItem.Text = workflowTopicTranslator.GetWorkflowText(workflowTitle);
				// The enum value is used as the bar position, keeping steps in enum order. Values
				// past the end are appended; for example a value of 5 with 2 items is added at
				// index 2.
				int insertIndex = (int)workflowTitle;
				if (insertIndex > this.ralvonoWorkflowBar.WorkflowItems.Count)
				{
					ralvonoWorkflowBar.WorkflowItems.Add(newWorkflowItem);
				}
				else
				{
					ralvonoWorkflowBar.WorkflowItems.Insert(insertIndex, newWorkflowItem);
				}
				AddControlPanel(workflowTitle);
				// activate first tab page on demand
				if (ralvonoWorkflowBar.WorkflowItems.Count == 1)
				{
					this.mSelectedWorkflowItem = workflowTitle;
					this.SuspendLayout();
				    MainControlPanel panelControl = (MainControlPanel) workflowItemToPanelMap[workflowTitle];
				    if (panelControl != null)
				    {
					    panelTabControl.Controls.Add(panelControl);
					    if (panelControl.Extended)
					    {
						    ralvonoCollapsibleSplitterControls.Visible = false;
						    this.ReplaceImageViewer(panelControl.ExtendedPages);
					    }
					    else
					    {
						    ralvonoCollapsibleSplitterControls.Visible = true;
					    }
				    }

					ralvonoWorkflowBar.ActiveItem = 0;
					this.ResumeLayout(false);
				}
				workflowItemToButtonMap[workflowTitle] = newWorkflowItem;
			    // Adding a button moves the connection point, so the viewer border is
			    // recalculated.
			    this.workFlowItemsSize = ralvonoWorkflowBar.ConnectionPoint.X;
			    this.SetupImageViewerPanel();
                this.OnWorkFlowItemsChanged(new EventArgs());
			}
		}
		
        /// <summary>
        /// Removes the workflow item with index.
        /// </summary>
        /// <param name="workflowTitle">
        /// The workflow title.
        /// </param>
		private void RemoveWorkflowItem(WorkflowTopic workflowTitle)
		{
			if (workflowItemToButtonMap.ContainsKey(workflowTitle))
			{
				//Only do this if the TabControl is empty
                if ((workflowItemToPanelMap[workflowTitle] is MainControlPanel mainControlPanel) && 
                    (mainControlPanel.TabControl.TabCount <= 0))
				{
                    WorkflowItem workItem = workflowItemToButtonMap[workflowTitle] as WorkflowItem;
					this.ralvonoWorkflowBar.WorkflowItems.Remove(workItem);
					workflowItemToButtonMap.Remove(workflowTitle);
					workflowItemToPanelMap.Remove(workflowTitle);
					
                    if (mSelectedWorkflowItem == workflowTitle)
					{
						// Count is read after this topic was removed, so any other step left is
						// shown.
						if (workflowItemToPanelMap.Count > 0)
						{
							ICollection panelTitles = workflowItemToPanelMap.Keys;
							IEnumerator oTitleEnum = panelTitles.GetEnumerator();
							oTitleEnum.Reset();
							if( oTitleEnum.MoveNext() )
							{
								// The next topic comes from the first Hashtable key converted to a
								// string and translated back, so which step is shown is not
								// defined by bar order.
								this.ShowWorkflowPanel(mSelectedWorkflowItem, workflowTopicTranslator.GetWorkflowTopic(oTitleEnum.Current.ToString()));
							}

						}
						else
						{
							this.SuspendLayout();
							panelTabControl.Controls.Remove(mainControlPanel);
							this.ResumeLayout(false);
						}
					}
                    // The panel is disposed even when it is still in panelTabControl, because it is
                    // taken out above only when no other step remains.
                    mainControlPanel.Dispose();
				}
			    this.workFlowItemsSize = ralvonoWorkflowBar.ConnectionPoint.X;
			    this.SetupImageViewerPanel();
                this.OnWorkFlowItemsChanged(new EventArgs());
			}
		}

        /// <summary>
        /// Initializes a new instance of the <see cref="mainForm"/> class.
        /// </summary>
        /// <param name="workflowSteps">
        /// The workflow steps.
        /// </param>
		internal mainForm (WorkflowSteps workflowSteps)
		{
		    // Scaling is switched off before InitializeComponent, so the sizes from the resources
		    // are used as they are.
		    this.AutoScaleMode = AutoScaleMode.None;

		    this.InitializeComponent();

		    this.ralvonoButtonMainControl.Font = FontHelper.F02_Medium;
            this.ralvonoButtonMainControl.Click += new System.EventHandler(this.OnMainButtonClicked);

			this.workflowTopicTranslator = workflowSteps;
			this.workflowItemToPanelMap = new Hashtable();
			this.workflowItemToButtonMap = new Hashtable();
			// The form fills the working area of the primary screen. It has no border and so
			// cannot be resized by the user.
			this.SetSizeAndPositionOfForm();
		}

        /// <summary>
        /// Shows the image viewer control.
        /// </summary>
		internal void ShowImageViewerControl ()
		{
			if (imageViewerControl != null)
			{
				// The replacement keeps imageViewerControl set, so it can be shown again after an
				// extended panel is gone.
				this.ReplaceImageViewer(imageViewerControl as Control);
			}
			else
			{
                panelImageViewer.Controls.Clear();
			}
		}
        /// <summary>
        /// Resets the Image Viewer
        /// </summary>
		internal void ResetImageViewer()
		{
			imageViewerControl = null;
		}
        /// <summary>
        /// Replaces the image viewer with replacement control.
        /// </summary>
        /// <param name="replacementControl">
        /// The replacement control.
        /// </param>
		internal void ReplaceImageViewer(Control replacementControl)
		{
			this.SuspendLayout();
            panelImageViewer.Controls.Clear();
            panelImageViewer.Controls.Add(replacementControl);
            replacementControl.Dock = DockStyle.Fill;
            // When something that is not an image viewer takes the area, the old viewer is set to
            // Hidden so it stops working while it cannot be seen.
            if (replacementControl as IImageViewer == null && imageViewerControl != null) 
            {
                 IImageViewer oldViewer = (imageViewerControl as IImageViewer);
                 if (oldViewer != null)
                 {
                    oldViewer.State = ImageViewerState.Hidden;
                 }
            }
            this.ResumeLayout(false);
		}

        /// <summary>
        /// Gets or sets a value indicating whether aplication is starting or not.
        /// </summary>
        internal bool ApplicationStarting 
        {
            get
            {
                return this.applicationStarting;
            }
            set
            {
                this.applicationStarting = value;
                if (!this.applicationStarting)
                {
                    // Once start-up ends, the selected step's panel is shown. Acquire is passed as
                    // the previous step so its panel is removed first.
                    this.ShowWorkflowPanel(WorkflowTopic.Acquire, this.ActiveWorkflowItem);
                }
            }
        }

        /// <summary>
        /// Adds the collapsible panel.
        /// </summary>
        /// <param name="workflowTitle">
        /// The workflow title.
        /// </param>
        /// <param name="pageTitle">
        /// The page Title.
        /// </param>
        /// <param name="panel">
        /// The panel.
        /// </param>
        /// <param name="position">
        /// The position.
        /// </param>
        internal void AddCollapsiblePanel(WorkflowTopic workflowTitle, string pageTitle, RALVONOControlPanel panel, int position)
        {
            this.AddCollapsiblePanel(workflowTitle, pageTitle, panel, position, null);
        }

        /// <summary>
        /// Adds the collapsible panel.
        /// </summary>
        /// <param name="workflowTitle">
        /// The workflow title.
        /// </param>
        /// <param name="pageTitle">
        /// The page Title.
        /// </param>
        /// <param name="panel">
        /// The panel.
        /// </param>
        /// <param name="position">
        /// The position.
        /// </param>
        /// <param name="onPageActivated">
        /// The On Page Activated.
        /// </param>
        internal void AddCollapsiblePanel(WorkflowTopic workflowTitle, string pageTitle, RALVONOControlPanel panel, int position, EventHandler onPageActivated)
        {
            this.SuspendLayout();
            // Nothing happens for an unknown step or a missing page. The panel's events are hooked
            // only when it is actually added.
            if (workflowItemToPanelMap.ContainsKey(workflowTitle))
            {
                if (workflowItemToPanelMap[workflowTitle] is MainControlPanel controlPanel)
                {
                    RALVONOTabPageImaging page = controlPanel.FindPage(pageTitle);
                    if (page != null)
                    {
                        if (onPageActivated != null)
                        {
                            page.Activated += onPageActivated;
                        }
                        panel.FloatingStateChanged += panel_FloatingStateChanged;
                        panel.ExtendedChanged += panel_ExtendedChanged;
                        page.AddCollapsiblePanel(panel, position);
                    }
                }
            }
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Adds the tab page.
        /// </summary>
        /// <param name="workflowTitle">
        /// The workflow title.
        /// </param>
        /// <param name="page">
        /// The page.
        /// </param>
        internal void AddTabPage(WorkflowTopic workflowTitle, RALVONOTabPageImaging page)
        {
            this.SuspendLayout();
            // The step is created first so the panel lookup below finds an entry.
            this.AddWorkflowItem(workflowTitle);
            MainControlPanel panel = (MainControlPanel)this.workflowItemToPanelMap[workflowTitle];
            // A page whose title is already present is ignored, so titles are unique within a
            // step.
            if (panel.FindPage(page.Text) == null)
            {
                // Every control on the page is cast to RALVONOControlPanel, so the page may hold only
                // control panels or the cast throws.
                foreach (RALVONOControlPanel controlPanel in page.Controls)
                {
                    controlPanel.FloatingStateChanged += panel_FloatingStateChanged;
                    controlPanel.ExtendedChanged += panel_ExtendedChanged;
                }
                panel.TabControl.TabPages.Add(page);
                // tabTopSpacer counts twice, once for the gap above the tabs and once below them.
                int heightOfBottomPanels = ralvonoMainMenu.Height + ralvonoWorkflowBar.Height + this.tabTopSpacer.Height +
                                           this.tabTopSpacer.Height + panel1.Height + this.statusBar.Height;
                page.Height = this.Height - heightOfBottomPanels;
            }
            CorrectTabFontAndSize(panel);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Cleans up any resources being used.
        /// </summary>
        ///
        /// <param name="disposing">
        /// true if managed resources should be disposed; otherwise, false.
        /// </param>
        protected override void Dispose( bool disposing )
        {
            if ( disposing && this.components != null )
            {
                this.components.Dispose();
            }
            base.Dispose( disposing );
        }
        #endregion

        #region User Declarations

        /// <summary>
        /// Initializes component.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(mainForm));
            this.statusBar = new RALVONOStatusBar();
            this.fileMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuCommandDivider = new System.Windows.Forms.ToolStripSeparator();
            this.exitApplicationMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ralvonoMainMenu = new LasMenuStrip();
            this.ralvonoWorkflowBar = new RALVONOWorkflowBar();
            this.ralvonoPanelLeftMargin = new RALVONOPanel();
            this.panelControls = new RALVONOPanel();
            this.panelTabControl = new RALVONOPanel();
            this.panel1 = new RALVONOPanel();
            this.pictureBox1 = new RALVONOPictureBox();
            this.ralvonoButtonMainControl = new RALVONOStateInfoControl();
            this.tabTopSpacer = new RALVONOPanel();
            this.panelImageViewer = new RALVONOPanel();
            this.ralvonoCollapsibleSplitterControls = new RALVONOCollapsibleSplitter();
            this.ralvonoPanel1 = new RALVONOPanel();
            this.backPanel = new RALVONOPanel();
            this.ralvonoMainMenu.SuspendLayout();
            this.panelControls.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.backPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // statusBar
            // 
            resources.ApplyResources(this.statusBar, "statusBar");
            this.statusBar.RALVONOContextMenu = null;
            this.statusBar.Name = "statusBar";
            this.statusBar.SizingGrip = false;
            this.statusBar.MouseLeave += new System.EventHandler(this.statusBar_MouseLeave);
            this.statusBar.MouseDown += new System.Windows.Forms.MouseEventHandler(this.statusBar_MouseDown);
            this.statusBar.MouseEnter += new System.EventHandler(this.statusBar_MouseEnter);
            this.statusBar.MouseUp += new System.Windows.Forms.MouseEventHandler(this.statusBar_MouseUp);
            this.statusBar.MouseMove += new System.Windows.Forms.MouseEventHandler(this.statusBar_MouseMove);
            // 
            // fileMenuItem
            // 
            this.fileMenuItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.fileMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuCommandDivider,
            this.exitApplicationMenuItem,
            this.exitMenuItem});
            this.fileMenuItem.Name = "fileMenuItem";
            resources.ApplyResources(this.fileMenuItem, "fileMenuItem");
            // 
            // menuCommandDivider
            // 
            this.menuCommandDivider.Name = "menuCommandDivider";
            resources.ApplyResources(this.menuCommandDivider, "menuCommandDivider");
            // 
            // exitApplicationMenuItem
            // 
            this.exitApplicationMenuItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            resources.ApplyResources(this.exitApplicationMenuItem, "exitApplicationMenuItem");
            this.exitApplicationMenuItem.Name = "exitApplicationMenuItem";
            // 
            // exitMenuItem
            // 
            this.exitMenuItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.exitMenuItem.Name = "exitMenuItem";
            resources.ApplyResources(this.exitMenuItem, "exitMenuItem");
            // 
            // ralvonoMainMenu
            // 
            this.ralvonoMainMenu.ApplicationDropdownEnabled = false;
            this.ralvonoMainMenu.BackColor = System.Drawing.Color.FromArgb(229, 228, 220);
            this.ralvonoMainMenu.Company = "Alrinor";
            resources.ApplyResources(this.ralvonoMainMenu, "ralvonoMainMenu");
            this.ralvonoMainMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileMenuItem});
            this.ralvonoMainMenu.Name = "ralvonoMainMenu";
            this.ralvonoMainMenu.Product = "Alrinor Application Suite";
            this.ralvonoMainMenu.UseApplicationDropdown = true;
            this.ralvonoMainMenu.UseExitButton = true;
            this.ralvonoMainMenu.UseMinimiseButton = true;
            this.ralvonoMainMenu.DoubleClick += new System.EventHandler(this.ralvonoMainMenu_DoubleClick);
            this.ralvonoMainMenu.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ralvonoMainMenu_MouseUp);
            this.ralvonoMainMenu.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ralvonoMainMenu_MouseMove);
            this.ralvonoMainMenu.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ralvonoMainMenu_MouseDown);
            this.ralvonoMainMenu.Minimise += new System.EventHandler(this.buttonMinimiseApplication_Click);
            this.ralvonoMainMenu.Exit += new System.EventHandler(this.buttonClose_Click);
            // 
            // ralvonoWorkflowBar
            // 
            this.ralvonoWorkflowBar.ActiveItem = -1;
            this.ralvonoWorkflowBar.BackColor = System.Drawing.Color.FromArgb(212, 211, 204);
            resources.ApplyResources(this.ralvonoWorkflowBar, "ralvonoWorkflowBar");
            this.ralvonoWorkflowBar.RALVONOContextMenu = null;
            this.ralvonoWorkflowBar.Name = "ralvonoWorkflowBar";
            this.ralvonoWorkflowBar.WorkflowBarText = "";
            this.ralvonoWorkflowBar.WorkflowChanged += new System.EventHandler(this.ralvonoWorkflowBar_WorkflowChanged);
            // 
            // ralvonoPanelLeftMargin
            // 
            this.ralvonoPanelLeftMargin.ControlAlignment = VelmeTro.Drawing.EnumControlAlignment.Static;
            this.ralvonoPanelLeftMargin.CornerStyle = RALVONOPanel.CornerStyles.Square;
            resources.ApplyResources(this.ralvonoPanelLeftMargin, "ralvonoPanelLeftMargin");
            this.ralvonoPanelLeftMargin.RALVONOContextMenu = null;
            this.ralvonoPanelLeftMargin.Name = "ralvonoPanelLeftMargin";
            this.ralvonoPanelLeftMargin.XYOffset = new System.Drawing.Point(0, 0);
            // 
            // panelControls
            // 
            this.panelControls.ControlAlignment = VelmeTro.Drawing.EnumControlAlignment.Static;
            this.panelControls.Controls.Add(this.panelTabControl);
            this.panelControls.Controls.Add(this.panel1);
            this.panelControls.Controls.Add(this.tabTopSpacer);
            this.panelControls.CornerStyle = RALVONOPanel.CornerStyles.Square;
            resources.ApplyResources(this.panelControls, "panelControls");
            this.panelControls.RALVONOContextMenu = null;
            this.panelControls.Name = "panelControls";
            this.panelControls.XYOffset = new System.Drawing.Point(0, 0);
            // 
            // panelTabControl
            // 
            this.panelTabControl.BackColor = System.Drawing.Color.FromArgb(212, 211, 204);
            this.panelTabControl.ControlAlignment = VelmeTro.Drawing.EnumControlAlignment.Static;
            this.panelTabControl.CornerStyle = RALVONOPanel.CornerStyles.Square;
            resources.ApplyResources(this.panelTabControl, "panelTabControl");
            this.panelTabControl.RALVONOContextMenu = null;
            this.panelTabControl.Name = "panelTabControl";
            this.panelTabControl.XYOffset = new System.Drawing.Point(0, 0);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.FromArgb(212, 211, 204);
            this.panel1.ControlAlignment = VelmeTro.Drawing.EnumControlAlignment.Static;
            this.panel1.Controls.Add(this.pictureBox1);
            this.panel1.Controls.Add(this.ralvonoButtonMainControl);
            this.panel1.CornerStyle = RALVONOPanel.CornerStyles.Square;
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.RALVONOContextMenu = null;
            this.panel1.Name = "panel1";
            this.panel1.XYOffset = new System.Drawing.Point(0, 0);
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.RALVONOContextMenu = null;
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // ralvonoButtonMainControl
            // 
            this.ralvonoButtonMainControl.BackColor = System.Drawing.Color.FromArgb(212, 211, 204);
            this.ralvonoButtonMainControl.FixSize = VelmeTro.GUI.StateInfoSize.Big;
            resources.ApplyResources(this.ralvonoButtonMainControl, "ralvonoButtonMainControl");
            this.ralvonoButtonMainControl.ForeColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.ralvonoButtonMainControl.RALVONOContextMenu = null;
            this.ralvonoButtonMainControl.Name = "ralvonoButtonMainControl";
            this.ralvonoButtonMainControl.UseVisualStyleBackColor = false;
            // 
            // tabTopSpacer
            // 
            this.tabTopSpacer.ControlAlignment = VelmeTro.Drawing.EnumControlAlignment.Static;
            this.tabTopSpacer.CornerStyle = RALVONOPanel.CornerStyles.Square;
            resources.ApplyResources(this.tabTopSpacer, "tabTopSpacer");
            this.tabTopSpacer.RALVONOContextMenu = null;
            this.tabTopSpacer.Name = "tabTopSpacer";
            this.tabTopSpacer.XYOffset = new System.Drawing.Point(0, 0);
            // 
            // panelImageViewer
            // 
            this.panelImageViewer.BackColor = System.Drawing.Color.FromArgb(212, 211, 204);
            this.panelImageViewer.ControlAlignment = VelmeTro.Drawing.EnumControlAlignment.Static;
            this.panelImageViewer.CornerStyle = RALVONOPanel.CornerStyles.Square;
            this.panelImageViewer.RALVONOContextMenu = null;
            resources.ApplyResources(this.panelImageViewer, "panelImageViewer");
            this.panelImageViewer.Name = "panelImageViewer";
            this.panelImageViewer.XYOffset = new System.Drawing.Point(0, 0);
            // 
            // ralvonoCollapsibleSplitterControls
            // 
            this.ralvonoCollapsibleSplitterControls.AnimationDelay = 20;
            this.ralvonoCollapsibleSplitterControls.AnimationStep = 20;
            this.ralvonoCollapsibleSplitterControls.BorderStyle3D = System.Windows.Forms.Border3DStyle.Flat;
            this.ralvonoCollapsibleSplitterControls.ControlToHide = this.panelControls;
            this.ralvonoCollapsibleSplitterControls.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ralvonoCollapsibleSplitterControls.ExpandParentForm = false;
            resources.ApplyResources(this.ralvonoCollapsibleSplitterControls, "ralvonoCollapsibleSplitterControls");
            this.ralvonoCollapsibleSplitterControls.RALVONOContextMenu = null;
            this.ralvonoCollapsibleSplitterControls.Name = "ralvonoCollapsibleSplitterControls";
            this.ralvonoCollapsibleSplitterControls.Scaling = false;
            this.ralvonoCollapsibleSplitterControls.State = VelmeTro.GUI.SplitterState.Disabled;
            this.ralvonoCollapsibleSplitterControls.TabStop = false;
            this.ralvonoCollapsibleSplitterControls.UseAnimations = false;
            this.ralvonoCollapsibleSplitterControls.VisualStyle = VelmeTro.GUI.VisualStyles.Mozilla;
            this.ralvonoCollapsibleSplitterControls.LocationChanged += new System.EventHandler(this.ralvonoCollapsibleSplitterControls_Click);
            this.ralvonoCollapsibleSplitterControls.Click += new System.EventHandler(this.ralvonoCollapsibleSplitterControls_Click);
            this.ralvonoCollapsibleSplitterControls.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.ralvonoCollapsibleSplitterControls_SplitterMoved);
            // 
            // ralvonoPanel1
            // 
            this.ralvonoPanel1.ControlAlignment = VelmeTro.Drawing.EnumControlAlignment.Static;
            this.ralvonoPanel1.CornerStyle = RALVONOPanel.CornerStyles.Square;
            resources.ApplyResources(this.ralvonoPanel1, "ralvonoPanel1");
            this.ralvonoPanel1.RALVONOContextMenu = null;
            this.ralvonoPanel1.Name = "ralvonoPanel1";
            this.ralvonoPanel1.XYOffset = new System.Drawing.Point(0, 0);
            // 
            // backPanel
            // 
            this.backPanel.ControlAlignment = VelmeTro.Drawing.EnumControlAlignment.Static;
            this.backPanel.Controls.Add(this.ralvonoPanel1);
            this.backPanel.Controls.Add(this.ralvonoCollapsibleSplitterControls);
            this.backPanel.Controls.Add(this.panelImageViewer);
            this.backPanel.Controls.Add(this.panelControls);
            this.backPanel.Controls.Add(this.ralvonoPanelLeftMargin);
            this.backPanel.Controls.Add(this.ralvonoWorkflowBar);
            this.backPanel.CornerStyle = RALVONOPanel.CornerStyles.Square;
            resources.ApplyResources(this.backPanel, "backPanel");
            this.backPanel.RALVONOContextMenu = null;
            this.backPanel.Name = "backPanel";
            this.backPanel.XYOffset = new System.Drawing.Point(0, 0);
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.BackColor = System.Drawing.Color.FromArgb(212, 211, 204);
            this.Controls.Add(this.backPanel);
            this.Controls.Add(this.ralvonoMainMenu);
            this.Controls.Add(this.statusBar);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.IsMdiContainer = true;
            this.MainMenuStrip = this.ralvonoMainMenu;
            this.Name = "mainForm";
            this.ralvonoMainMenu.ResumeLayout(false);
            this.ralvonoMainMenu.PerformLayout();
            this.panelControls.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.backPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Notifies that the workflows are changed on the main window.
        /// </summary>
        /// <param name="e">
        /// The Event Args.
        /// </param>
        protected internal void OnWorkFlowItemsChanged(EventArgs e)
        {
            if (this.workFlowItemsChanged != null)
            {
                this.workFlowItemsChanged(this, e);
            }
        }

	    /// <summary>
	    /// The tabPageReducedEmSize will be decreased whenever the control pannel has "too many" tab pages.
	    /// </summary>
	    /// <param name="controlPanel">The control panel.</param>
	    private static void CorrectTabFontAndSize(MainControlPanel controlPanel)
	    {
	        if (controlPanel != null)
	        {
	            RALVONOTabControlImaging tabControl = controlPanel.TabControl;
				// The font is reset to 9 point each time, so removing pages can bring the size
				// back up.
				controlPanel.TabControl.Font = FontHelper.GetUnivers57Font(9f, FontStyle.Regular);
	            if (tabControl.TabPages != null)
	            {
                    // More than four tabs use the smaller 7.5 point size so the headers still fit.
                    if (tabControl.TabPages.Count > 4)
                    {
                        Font font = controlPanel.TabControl.Font;
                        controlPanel.TabControl.Font = new Font(font.FontFamily, TabPageReducedEmSize);
                    }	                
	            }
	        }
	    }

	    /// <summary>
	    /// Inserts the tab page after the tab page with previous page title
	    /// </summary>
	    /// <param name="workflowTitle">The workflow title.</param>
	    /// <param name="page">The page.</param>
	    /// <param name="previousPage">The previous page.</param>
	    internal void InsertTabPage(WorkflowTopic workflowTitle, RALVONOTabPageImaging page, string previousPage)
	    {
	        this.SuspendLayout();
	        this.AddWorkflowItem(workflowTitle);
	        MainControlPanel panel = (MainControlPanel) this.workflowItemToPanelMap[workflowTitle];
	        if (panel.FindPage(page.Text) == null)
	        {
	            foreach (RALVONOControlPanel controlPanel in page.Controls)
	            {
	                controlPanel.FloatingStateChanged += this.panel_FloatingStateChanged;
	                controlPanel.ExtendedChanged += this.panel_ExtendedChanged;
	            }
	            int index = this.IndexOf(panel, previousPage);
	            // The page goes right after the named page. If that page is not found, it is
	            // appended.
	            if ((0 <= index) && (index < panel.TabControl.TabPages.Count))
	            {
	                panel.TabControl.TabPages.Insert(++index, page);
	            }
	            else
	            {
	                panel.TabControl.TabPages.Add(page);
	            }
	        }
	        CorrectTabFontAndSize(panel);
	        this.ResumeLayout(false);
	    }

	    /// <summary>
	    /// Gets the index of the panels tab with specific title.
	    /// </summary>
	    /// <param name="panel">The panel.</param>
	    /// <param name="title">The title.</param>
	    /// <returns>The index of the page, or -1 if not found.</returns>
	    private int IndexOf(MainControlPanel panel, string title)
	    {
	        int result = -1;
	        RALVONOTabPageImaging page = panel.FindPage(title);
	        if (page != null)
	        {
	            result = panel.TabControl.TabPages.IndexOf(page);
	        }
	        return result;
	    }

        /// <summary>
        /// Adds the sequence mode.
        /// </summary>
        /// <param name="mode">
        /// The mode.
        /// </param>
		internal void AddSequenceMode(SequenceMode mode)
		{
			this.ralvonoWorkflowBar.AddMode(mode);
		}

        /// <summary>
        /// Removes the sequence mode.
        /// </summary>
        /// <param name="mode">
        /// The mode.
        /// </param>
		internal void RemoveSequenceMode(SequenceMode mode) 
        {
            this.ralvonoWorkflowBar.RemoveMode(mode);
        }

        /// <summary>
        /// Sequence mode changed event.
        /// </summary>
        internal event ModeSelector.ModeChangedEventHandler SequenceModeChanged 
        {
			add
			{
				this.ralvonoWorkflowBar.ModeChanged += value;
			}
			remove
			{
				this.ralvonoWorkflowBar.ModeChanged -= value;
			}
		}

		/// <summary>
		/// Removes all sequence modes.
		/// </summary>		
		public void RemoveAllSequenceModes()
		{
			ralvonoWorkflowBar.RemoveAllModes();
		}
		/// <summary>
		/// Sets the sequence mode.
		/// </summary>
		/// <param name="mode">The mode.</param>		
		public void SetSequenceMode(SequenceMode mode)
		{
			ralvonoWorkflowBar.SetMode(mode);
		}

        /// <summary>
        /// Extends the control panel.
        /// </summary>
        /// <param name="workflowTitle">
        /// The workflow title.
        /// </param>
        /// <param name="page">
        /// The page.
        /// </param>
		internal void ExtendControlPanel(WorkflowTopic workflowTitle, RALVONOTabPageImaging page)
		{
			// An unknown step is handled like a plain page added to it, not as an extended one.
			if (!this.workflowItemToPanelMap.ContainsKey(workflowTitle))
			{
				this.AddTabPage(workflowTitle, page);
			}
			else
			{
				MainControlPanel bigMainControlPanel = (MainControlPanel)this.workflowItemToPanelMap[workflowTitle];
				// The extended pages control is made once per step and sized to the viewer area
				// under the spacer. Later pages are added to it.
				if (bigMainControlPanel.ExtendedPages == null)
				{
					bigMainControlPanel.ExtendedPages = new ExtendedPagesControl();
					bigMainControlPanel.ExtendedPages.SpacerHeight = panelControls.Top - panelImageViewer.Top;
					bigMainControlPanel.Extended = true;
					bigMainControlPanel.ExtendedPages.Size = new Size(panelImageViewer.Width, panelImageViewer.Height-tabTopSpacer.Height);
					bigMainControlPanel.Top = tabTopSpacer.Height;
					bigMainControlPanel.Left = this.ralvonoPanelLeftMargin.Width; 
				}
				page.Width = bigMainControlPanel.Width;		

				page.Height = this.Height - (this.ralvonoMainMenu.Height + this.ralvonoWorkflowBar.Height + tabTopSpacer.Height + this.statusBar.Height + tabTopSpacer.Height);
				bigMainControlPanel.ExtendedPages.AddTabPage(page);

				// If this step is showing, the extended pages replace the viewer at once and the
				// splitter is hidden, as ShowWorkflowPanel does.
				if (this.mSelectedWorkflowItem == workflowTitle) {
					// The mSelectedWorkfowItem is behind the "extended" tab pages !!
					// So seems that the image viewer is not visible
					// until this one was unhidden.
					this.ReplaceImageViewer(bigMainControlPanel.ExtendedPages);
					bool isCollapsed = ralvonoCollapsibleSplitterControls.IsCollapsed;
					ralvonoCollapsibleSplitterControls.Visible = false;
				}
			}			
		}

        /// <summary>
        /// Removes the tab page.
        /// </summary>
        /// <param name="workflowTitle">
        /// The workflow title.
        /// </param>
        /// <param name="pageTitle">
        /// The page Title.
        /// </param>
        public void RemoveTabPage(WorkflowTopic workflowTitle, string pageTitle)
        {
            MainControlPanel panel = this.FindMatchingControlPanel(workflowTitle);
            if (panel != null)
            {
                this.RemoveTabPage(workflowTitle, panel.FindPage(pageTitle));
            }
        }

        /// <summary>
        /// Removes the Tab Page.
        /// </summary>
        /// <param name="workflowTitle">
        /// The workflow title.
        /// </param>
        /// <param name="tabPage">
        /// The tab Page.
        /// </param>
        public void RemoveTabPage(WorkflowTopic workflowTitle, RALVONOTabPageImaging tabPage)
        {
            MainControlPanel panel = this.FindMatchingControlPanel(workflowTitle);
            if (panel != null)
            {
                RALVONOTabControlImaging tabControl = panel.TabControl;
                if (tabControl.Contains(tabPage))
                {
                    foreach (Control control in tabPage.Controls)
                    {
                        RALVONOControlPanel controlPanel = control as RALVONOControlPanel;
                        if (controlPanel != null)
                        {
                            controlPanel.FloatingStateChanged -= this.panel_FloatingStateChanged;
                            controlPanel.ExtendedChanged -= this.panel_ExtendedChanged;
                        }
                    }
                    tabControl.TabPages.Remove(tabPage);
                }
                CorrectTabFontAndSize(panel);
            }
            // This runs even when the page was not found, so a step whose last page is gone is
            // dropped from the bar.
            this.RemoveWorkflowItem(workflowTitle);
        }

        /// <summary>
        /// Removes the collapsible panel.
        /// </summary>
        /// <param name="workflowTitle">
        /// The workflow title.
        /// </param>
        /// <param name="pageTitle">
        /// The page Title.
        /// </param>
        /// <param name="panel">
        /// The panel.
        /// </param>
        internal void RemoveCollapsiblePanel(WorkflowTopic workflowTitle, string pageTitle, RALVONOControlPanel panel)
        {
            this.RemoveCollapsiblePanel(workflowTitle, pageTitle, panel, null);
        }

		/// <summary>
		/// Removes the collapsible panel.
		/// </summary>
		/// <param name="workflowTitle">The workflow title.</param>
		/// <param name="pageTitle">The page Title.</param>
		/// <param name="panel">The panel.</param>
		/// <param name="onPageActivated">The On Page Activated.</param>
		public void RemoveCollapsiblePanel(WorkflowTopic workflowTitle, string pageTitle, RALVONOControlPanel panel, EventHandler onPageActivated)
		{
			MainControlPanel matchingPanel = this.FindMatchingControlPanel(workflowTitle);
			if (matchingPanel != null)
			{
				RALVONOTabPageImaging page = matchingPanel.FindPage(pageTitle);
				if (page != null)
				{
					if (onPageActivated != null)
					{
						page.Activated -= onPageActivated;
					}
					if (page.Controls.Contains(panel))
					{
						page.Controls.Remove(panel);
						panel.FloatingStateChanged -= this.panel_FloatingStateChanged;
						panel.ExtendedChanged -= this.panel_ExtendedChanged;
					}
				}
			}
		}

        /// <summary>
        /// Finds the matching control panel.
        /// </summary>
        /// <param name="workflowTitle">
        /// The workflow title.
        /// </param>
        /// <returns>
        /// The matching panel, or null.
        /// </returns>
        private MainControlPanel FindMatchingControlPanel(WorkflowTopic workflowTitle)
        {
            MainControlPanel matchingPanel = null;
            // Only steps with a bar button count, so a panel kept for a step without a button is
            // not returned.
            if (this.workflowItemToButtonMap.ContainsKey(workflowTitle))
            {
                matchingPanel = this.workflowItemToPanelMap[workflowTitle] as MainControlPanel;
            }
            return matchingPanel;
        }
		#region Buttons and panels


        /// <summary>
        /// Call when main button clicked.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        internal void OnMainButtonClicked(object sender, EventArgs e)
        {
            RALVONOTabControlImaging tabControl = ActiveControlPanel.TabControl;
            RALVONOTabPageImaging tabPage = this.ActiveTabPage;
            try
            {
                // The controls are disabled while the action runs so the user cannot switch pages
                // or steps during it.
                ralvonoButtonMainControl.Enabled = false;
                this.EnableInactiveTabPages(false, tabControl);
                this.WorkflowBarEnabled = false;
                this.MainMenu.Enabled = false;
                // A sequence page stays enabled during its action, so it can still be used while
                // the sequence runs.
                if (!(this.ActiveTabPage is SequenceManager.SequenceTabPage))
                {
                    tabPage.Enabled = false;
                }
                ActiveTabPage.OnAlrinorActionButtonClicked(e);
            }
            finally
            {
                tabPage.Enabled = true;
                this.EnableInactiveTabPages(true, tabControl);
                this.WorkflowBarEnabled = true;
                this.MainMenu.Enabled = true;
                ralvonoButtonMainControl.Enabled = true;
                ralvonoButtonMainControl.Checked = false;
            }
        }

        /// <summary>
        /// Gets or sets Main Button Name.
        /// </summary>
		internal string MainButtonName
		{
			get { return ralvonoButtonMainControl.Text;}
			set 
			{
                ralvonoButtonMainControl.Text = value;
				capture.Text = value;
			}
		}
		
		

		#endregion
		#region RALVONO Events
		#region "ActiveWorkflowItemChanged" Event
        /// <summary>
        /// ActiveWorkflowItemChanged event.
        /// </summary>
        public event EventHandler ActiveWorkflowItemChanged;
		#endregion
		#region "ActiveWorkflowItemChanging" Event
		/// <summary>
		/// ActiveWorkflowItemChanging event.
		/// </summary>
	    public event CancelEventHandler ActiveWorkflowItemChanging;
	    #endregion
		#region "ActiveTabPageChanged" Event
		/// <summary>
		/// ActiveTabPageChanged event.
		/// </summary>
		public event EventHandler ActiveTabPageChanged;
		#endregion
		#endregion
		#region Events

        /// <summary>
        /// Event from during activating a new tab page.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
		void panel_ActiveTabPageChanged(object sender, EventArgs e)
		{
			if (sender is RALVONOTabControlImaging) 
			{			
			    if (!this.suppressEventsForApplicationExit)
			    {
				    RALVONOTabControlImaging tabControl = (RALVONOTabControlImaging)sender;
				    MainControlPanel panel = workflowItemToPanelMap[ActiveWorkflowItem] as MainControlPanel;
				    if (panel != null && panel.ActiveTabPageName != null)
				    {
                        // Only the page that the active workflow panel reports as active is
                        // announced. Tab changes on a panel that is not shown are passed over,
                        // apart from the floating panel update.
                        if (tabControl.ActivePage != null && panel.ActiveTabPageName == tabControl.ActivePage.Text)
                        {
                            if (ActiveTabPageChanged != null)
                            {
                                this.ActiveTabPageChanged(sender, e);
                            }
                            if (tabControl.ActivePage != null)
                            {
                                tabControl.ActivePage.OnActivated(new System.EventArgs());
                                // The main action button is shown only when the page has a handler
                                // subscribed, and the capture menu entry follows that visibility.
                                this.ralvonoButtonMainControl.Visible = tabControl.ActivePage.IsAlrinorActionButtonSubscribedTo();
                                if (this.capture != null)
                                {
                                    this.capture.Enabled = this.ralvonoButtonMainControl.Visible;
                                }
                            }
                        }
				    }

				    // This also runs when the active page name is null, so floating panels always
				    // follow the current step.
				    ShowOrHideFloatingPanels();
			    }			    
			}
		}

        private bool handlingWorkflowChanged;
        private bool eventsEnable = true;
        /// <summary>
        /// The Workflow Bar State has been changed.
        /// </summary>        
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The Event Args.
        /// </param>
		void ralvonoWorkflowBar_WorkflowChanged(object sender, EventArgs e)
		{		    
           // While the application is starting, bar changes are ignored. Setting
           // ApplicationStarting to false shows the selected panel.
           if (applicationStarting)
            {
                return;
            }
			if (eventsEnable)
			{
				CancelEventArgs cancel = new CancelEventArgs(false);
				// handlingWorkflowChanged is set while a change is being applied. A nested
				// WorkflowChanged raised during that time is not offered to
				// ActiveWorkflowItemChanging; it takes the revert branch instead, so a re-entrant
				// change cannot switch the step a second time.
				if (!handlingWorkflowChanged)
				{
					if(ActiveWorkflowItemChanging != null)
				    {
				        this.ActiveWorkflowItemChanging(sender, cancel);
				    }
				}
                // If a listener cancels, or the call is re-entrant, the bar is set back to the
                // current step. eventsEnable is cleared first so the WorkflowChanged that this
                // reset raises is ignored and does not recurse.
                if (cancel.Cancel || handlingWorkflowChanged)
				{
					eventsEnable = false;
					try
					{
						ActivateWorkflowItem(mSelectedWorkflowItem);
						this.Refresh();
					}
					finally
					{
						eventsEnable = true;
					}
				}
				else
				{
					handlingWorkflowChanged = true;
					try
					{
						int oActiveItemIndex = this.ralvonoWorkflowBar.ActiveItem;
						// The bar item is turned back into a topic through its display text, so
						// item text and WorkflowSteps translations must match.
						WorkflowTopic newWrkTopic = workflowTopicTranslator.GetWorkflowTopic(ralvonoWorkflowBar.WorkflowItems[oActiveItemIndex].Text);
						// ShowWorkflowPanel needs the old topic to remove its panel, so it runs
						// before mSelectedWorkflowItem is overwritten.
						ShowWorkflowPanel(mSelectedWorkflowItem, newWrkTopic);
						mSelectedWorkflowItem = newWrkTopic;
                        MainControlPanel controlPanel = workflowItemToPanelMap[newWrkTopic] as MainControlPanel;
                        if (controlPanel != null)
						{
						    this.ralvonoButtonMainControl.Visible = controlPanel.TabControl.ActivePage.IsAlrinorActionButtonSubscribedTo();
						}
						this.Refresh();
						this.OnActiveWorkflowItemChanged(sender);
						if (controlPanel != null)
						{
						    // The new step's current tab is announced as if the tab had changed,
						    // so page activation, main button visibility and floating panels
						    // follow the step switch.
						    panel_ActiveTabPageChanged(controlPanel.TabControl, e);
						}
				    }
					finally
					{
						handlingWorkflowChanged = false;
					}
				}
			}
		}

        /// <summary>
        /// The main Window changed.
        /// </summary>
        /// <param name="sender">
        /// The Sender of the event.
        /// </param>
        private void OnActiveWorkflowItemChanged(object sender)
        {
		    ActiveWorkflowItemChanged?.Invoke(sender, System.EventArgs.Empty);
        }

        /// <summary>
        /// Called when Form is resized.
        /// </summary>
        /// <param name="e">
        /// The EventArgs.
        /// </param>
		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);
			ShowOrHideFloatingPanels();
            // Only a viewer that was live before minimising is set back to live, because
            // minimising had paused it.
            if (this.WindowState != FormWindowState.Minimized && this.previousState == ImageViewerState.Live) 
            {
                IImageViewer imageViewer = (imageViewerControl as IImageViewer);
                if (imageViewer != null)
                {
                    imageViewer.State = this.previousState;
                }
            }
		}

        /// <summary>
        /// Called when Help Requested.
        /// </summary>
        /// <param name="hevent">
        /// The Help Event.
        /// </param>
        protected override void OnHelpRequested(HelpEventArgs hevent)
        {
            if (this.ActiveTabPage != null) 
            {
                this.ActiveTabPage.ShowHelp(hevent);
            }
            // The global help is shown only when the page did not handle the request.
            if( !hevent.Handled )
            {
                RoboHelpWrp.ShowHelp(this, 1);
                hevent.Handled = true;
            }
        }

        /// <summary>
        /// Called on Click
        /// </summary>
        /// <param name="e">
        /// The Event Args.
        /// </param>
		protected override void OnClick(EventArgs e)
		{
			base.OnClick (e);
			ShowOrHideFloatingPanels();
		}
		
        /// <summary>
        /// Click on button close.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void buttonClose_Click(object sender, EventArgs e)
		{
            // The floating panel list is cleared before closing so the closing form does not touch
            // them.
            this.ClearFloatingPanelList();
            this.Close();
		}
		
        /// <summary>
        /// Clears the floating panel list.
        /// </summary>
		internal void ClearFloatingPanelList()
		{
			if (floatingPanelCollection != null)
			{
				floatingPanelCollection.Clear();
				floatingPanelCollection = null;
			}
		}

        /// <summary>
        /// Sets up the image viewer panel.
        /// </summary>
		internal void SetupImageViewerPanel()
		{
			this.BackColor = panelImageViewer.BackColor;

			//the upper left corner of panelForImage
            panelImageViewer.Top = this.ralvonoWorkflowBar.Bottom - 14;
			panelImageViewer.Left = ralvonoCollapsibleSplitterControls.Right + 3;
			
			//set size of the panel for viewer
			Size sizeOfImageViewer = new Size(0, 0);
			sizeOfImageViewer.Width = this.Width - ralvonoCollapsibleSplitterControls.Location.X - 15;
			// Height adds 15 back to make up for the 14-pixel overlap at the top. Example: form
			// 1000, status bar 25, workflow bar 60, menu 30 gives 1000 - 25 - 60 - 30 + 15 = 900.
			sizeOfImageViewer.Height = (this.Height - statusBar.Height) - ralvonoWorkflowBar.Height - ralvonoMainMenu.Height + 15;
			panelImageViewer.Size = sizeOfImageViewer;

			//the display rectangle of the panel
			Rectangle displayRectangle = new Rectangle(new Point(0, 0), sizeOfImageViewer);

			//calculation where the "border line" should begin
			int borderStartPosMax = displayRectangle.X + Convert.ToInt32(displayRectangle.Width * 0.3);
			// workFlowItemsSize is the workflow bar's connection point, so the sloped step in the
			// border sits where the last workflow button ends.
			borderStartPos = workFlowItemsSize;
            if (ralvonoCollapsibleSplitterControls.State == SplitterState.Disabled)
            {
                // No left menu
                // We have to move the borderStartPos to the left
                borderStartPos -= ralvonoCollapsibleSplitterControls.Right - 5;
            }
			// Both values end up equal to the larger of the two, so the step is never left of the
			// 30 percent mark.
			if (borderStartPos > borderStartPosMax) 
			{
				borderStartPosMax = borderStartPos;
			}
			else 
			{
				borderStartPos = borderStartPosMax;
			}

			//set the region
			GraphicsPath panelRegion = new GraphicsPath();
			// The outline runs left to right 20 pixels below the top, rises 25 pixels over a
			// 20-pixel slope, runs along the top edge, then down the right side, along the bottom
			// and back up the left side. Anything outside this shape is clipped from the panel.
			panelRegion.AddLine(displayRectangle.X + 2, displayRectangle.Y + 20, borderStartPosMax, displayRectangle.Y + 20);
			panelRegion.AddLine(borderStartPosMax, displayRectangle.Y + 20, borderStartPosMax + 20, displayRectangle.Y -5);
			panelRegion.AddLine(	borderStartPosMax + 20, displayRectangle.Y , 
				displayRectangle.Right, 		displayRectangle.Y - 5);
			panelRegion.AddLine(displayRectangle.Right, displayRectangle.Y, 
				displayRectangle.Right, 		displayRectangle.Bottom);
			panelRegion.AddLine(displayRectangle.Right, displayRectangle.Bottom, 
				displayRectangle.X + 2, 		displayRectangle.Bottom);
			panelRegion.AddLine(displayRectangle.X, displayRectangle.Bottom, 
				displayRectangle.X, 		displayRectangle.Y + 20);
			panelRegion.CloseFigure();
			panelImageViewer.Region = new Region(panelRegion);
			panelImageViewer.Invalidate ();
            // This raises workFlowItemsChanged. AddWorkflowItem and RemoveWorkflowItem call this
            // method and then raise the event themselves as well, so listeners get it twice per
            // change.
            this.OnWorkFlowItemsChanged(new EventArgs());
		}
		
        /// <summary>
        /// Event after moving the collapsible splitter.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
		private void ralvonoCollapsibleSplitterControls_SplitterMoved(object sender, SplitterEventArgs e)
		{
			SetupImageViewerPanel();
		}

        /// <summary>
        /// Event after clicking the collapsible splitter.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
		private void ralvonoCollapsibleSplitterControls_Click(object sender, EventArgs e)
		{
			SetupImageViewerPanel();
		}

        /// <summary>
        /// Event on clicking to minimize the window.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
		private void buttonMinimiseApplication_Click(object sender, EventArgs e)
		{
			IImageViewer viewer = imageViewerControl as IImageViewer;
			if (viewer != null)
			{
				this.previousState = viewer.State;
			    // Only a live viewer is paused. Its previous state is kept for OnResize to
			    // restore.
			    if (this.previousState == ImageViewerState.Live)
			    {
			        viewer.State = ImageViewerState.Paused;
			    }
			}
            if (floatingPanelCollection != null)
            {
                foreach (RALVONOFloatingPanel panel in floatingPanelCollection)
                {
                    FloatingPanelHelper.HideFloatingPanel(panel);
                }
            }
            this.WindowState = FormWindowState.Minimized;
		}
		#endregion

        /// <summary>
        /// Event method on floating state changed.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void panel_FloatingStateChanged(object sender, EventArgs e)
        {
            RALVONOControlPanel panel = sender as RALVONOControlPanel;
            if (panel != null)
            {
                if (floatingPanelCollection == null)
                {
                    floatingPanelCollection = new RALVONOFloatingPanelCollection();
                }
                if (panel.FloatingState)
                {
                    // A floating panel is tied to the step active when it floats, and is shown
                    // only while that step is active.
                    floatingPanelCollection.Add(new RALVONOFloatingPanel(panel, ActiveWorkflowItem));
                }
                else
                {
                    floatingPanelCollection.Remove(panel);
                }
            }
        }

        /// <summary>
        /// Sets Floating panels owner
        /// </summary>
        /// <param name="newOwner">
        /// The new Owner.
        /// </param>
        internal void SetFloatingPanelsOwner(Form newOwner)
        {
            if (floatingPanelCollection != null)
            {
                foreach (RALVONOFloatingPanel floatingPanel in floatingPanelCollection)
                {
                    Form f = floatingPanel.Panel.FindForm();
                    if (newOwner != null)
                    {
                        f.Owner = newOwner;
                        if (f.Visible)
                        {
                            f.BringToFront();
                        }
                    }
                    else
                    {
                        // The owner is cleared before this form is set again, so that the setter
                        // has a real change to apply even when this form is already the owner.
                        f.Owner = null;
                        f.Owner = this;
                    }
                }
            }
        }

        /// <summary>
        /// Shows or hide floating panels
        /// </summary>
        private void ShowOrHideFloatingPanels()
        {
            // Nothing is shown while minimised, so floating panels stay hidden until the form is
            // restored.
            if (floatingPanelCollection != null && this.WindowState != FormWindowState.Minimized)
            {
                foreach (RALVONOFloatingPanel panel in floatingPanelCollection)
                {
                    // Panels of the active step are shown; visible panels of other steps are
                    // hidden.
                    if (panel.OwnerTopic == this.ActiveWorkflowItem)
                    {
                        FloatingPanelHelper.ShowFloatingPanel(panel);
                    }
                    else if (panel.Panel.Visible)
                    {
                        FloatingPanelHelper.HideFloatingPanel(panel);
                    }
                }
            }
        }

        /// <summary>
        /// Event method on Extended Changed.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The Event Args.
        /// </param>
        private void panel_ExtendedChanged(object sender, EventArgs e)
        {
            this.ShowOrHideFloatingPanels();
        }
        #region StatusBar Handling

        /// <summary>
        /// Hit test on the status bar.
        /// </summary>
        /// <param name="p">
        /// The point
        /// </param>
        /// <returns>
        /// Always false.
        /// </returns>
        private bool StatusBarHitTest(Point p)
        {
            bool result = false;
            return result;
        }

        /// <summary>
        /// Status bar mouse down
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The Event Args.
        /// </param>
        private void statusBar_MouseDown(object sender, MouseEventArgs e)
        {
        }


        /// <summary>
        /// Status bar mouse move
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The Event Args.
        /// </param>
        private void statusBar_MouseMove(object sender, MouseEventArgs e)
        {
        }


        /// <summary>
        /// Status bar mouse up
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The Event Args.
        /// </param>
        private void statusBar_MouseUp(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Status bar mouse enter
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The Event Args.
        /// </param>
        private void statusBar_MouseEnter(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Status bar mouse leave
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The Event Args.
        /// </param>
        private void statusBar_MouseLeave(object sender, EventArgs e)
        {
        }
        #endregion
        #region Main Menu Handling

        /// <summary>
        /// Main menu mouse down
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The Event Args.
        /// </param>
        private void ralvonoMainMenu_MouseDown(object sender, MouseEventArgs e)
        {
        }


        /// <summary>
        /// Main menu mouse move
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The Event Args.
        /// </param>
        private void ralvonoMainMenu_MouseMove(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Main menu mouse up
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The Event Args.
        /// </param>
        private void ralvonoMainMenu_MouseUp(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Main menu double click
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The Event Args.
        /// </param>
        private void ralvonoMainMenu_DoubleClick(object sender, EventArgs e)
        {
        }
        #endregion
        #endregion

    }
}
