/*
 * Hosts a step-by-step wizard. A flow bar along the bottom lists the steps, a panel above it shows
 * the current page, and a built-in overview page always takes step 1 and lists the entries of the
 * other pages. Pages are registered through AddPage, stored by step title and renumbered to follow
 * the overview. When the flow bar raises StepChanging, the control forwards it to its own
 * StepChanging subscribers, including the shown page's ConfirmStepChange, and then lets the
 * current page exit. StepChanged then swaps the named page into the panel and enables that page's
 * next step. Closing follows the same path: the current page may cancel before WizardClosing is
 * raised.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Collections;
using System.Windows.Forms;

namespace VelmeTro.ApplicationWizard
{
	public class RALVONOWizardControl : VelmeTro.GUI.RALVONOControlPanel, IOverviewPageData
	{
		public RALVONOWizardControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Handlers are attached before the overview is shown, so any step events the bar
			// raises while showing step 1 are already routed through this control.
			m_stepIndicatorBar.WizardClosing += new CancelEventHandler(m_stepIndicatorBar_WizardClosing);
            m_stepIndicatorBar.StepChanged += new EventHandler(m_stepIndicator_StepChanged);
            m_stepIndicatorBar.StepChanging += new CancelEventHandler(m_stepIndicatorBar_StepChanging);
            m_stepIndicatorBar.StepAdded += new EventHandler(m_stepIndicatorBar_StepAdded);

			//Put all the pages in it's place
			//The dynamic parts need to be calculated when the overviewpage is created

			//Calculate the dynamic size of the stepsPanel area 
			//where the pages are put
			m_stepPanel.Location = new Point(1, m_CaptionHeight+1);
			// The step panel fills the space between the caption and the flow bar, leaving a 20
			// pixel gap. With the designer layout the bar sits at Y 656, so the panel gets 636
			// pixels of height.
			int stepPanelHeight = m_stepIndicatorBar.Location.Y - 20;
			m_stepPanel.Size = new Size(this.ClientSize.Width - 2, stepPanelHeight );

			// The title label is sized to one line of its own font, 10 pixels narrower than the
			// control.
			m_wizardTitle.Size = new Size(this.ClientRectangle.Width - 10, (int)m_wizardTitle.Font.GetHeight());
			
			// The overview must get its step title and number before ShowOverViewPage passes them
			// to the flow bar.
			CreateOverviewPage();
			ShowOverViewPage();
		}
		
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only pages registered through AddPage are in m_pages; the overview page is not
			// disposed here.
			foreach (BasePage page in m_pages.Values)
			{
				page.Dispose();
			}

			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);

            // m_OverviewPage is created by its field initializer, so it already exists when
            // InitializeComponent sets Size and this override runs.
            this.m_OverviewPage.CalculatePositions();
        }

		public void EnableAllSteps(bool bEnable)
		{
			m_stepIndicatorBar.EnableAllSteps(bEnable);
		}

        #region ----- Wizard properties -----

        public string Title
        {
            get { return m_wizardTitle.Text; }
            set { m_wizardTitle.Text = value; }
        }

        /// <summary>
        /// The caller numbers its pages from 1. Each number is shifted by one so that 1 becomes 2,
        /// leaving step 1 to the overview. The shifted number and the step title must both be
        /// unique among added pages, or an ArgumentException is thrown.
        /// </summary>
        public void AddPage(BasePage newPage)
        {
            // increment step number by one because the first step is Overview
            newPage.StepNumber++;

            // validate the page
            foreach (BasePage b in m_pages.Values)
            {
                if (b.StepNumber == newPage.StepNumber)
                {
                    throw new ArgumentException("Page number is already in the collection");
                }
            }

            if (m_pages.ContainsKey(newPage.StepTitle) == true)
            {
                throw new ArgumentException("Page title is already in the collection");
            }

            //Add Steps		
            AddFlowbarItem(newPage.StepTitle, newPage.StepNumber);	            

            // The step title is the key used later by ShowPage and by the closing and changing
            // handlers to find the page.
            m_pages.Add(newPage.StepTitle, newPage);
			m_OverviewPage.CalculatePositions();
			// The page's ContentsEntry is what the overview displays for this step; positions are
			// recalculated first to account for the new entry.
			m_OverviewPage.Controls.Add(newPage.ContentsEntry);
            newPage.Owner = this;//The wizard must be told
        }

        private void ShowOverViewPage()
        {
            //Add Steps		
            AddFlowbarItem(m_OverviewPage.StepTitle, m_OverviewPage.StepNumber);

            m_stepPanel.Controls.Add(m_OverviewPage);

            // This uses the index overload, unlike ShowStep(string), so it does not enable a next
            // step here.
            m_stepIndicatorBar.ShowStep(1);   //Overview always has step 1
        }

        private void ShowPage(string name)
        {
            BasePage contents;
            // "Overview" matches the StepTitle given to the overview in CreateOverviewPage. Any
            // other name must be a registered step title, or ArgumentOutOfRangeException is
            // thrown.
            if (name == "Overview")
            {
                contents = m_OverviewPage;
            }
            else
            {
                if (!m_pages.ContainsKey(name))
                {
                    throw new ArgumentOutOfRangeException("name", "Wizard page not in the collection");
                }
                contents = (BasePage)m_pages[name];
            }

            // Before the panel is cleared, every page currently in it is unsubscribed from
            // StepChanging, so a page that leaves the panel stops being asked to confirm changes.
            foreach (Control shownControl in m_stepPanel.Controls)
            {
                BasePage shownPage = shownControl as BasePage;
                if (shownPage != null)
                {
                    this.StepChanging -= new System.ComponentModel.CancelEventHandler(shownPage.ConfirmStepChange);
                }
            }
            m_stepPanel.Controls.Clear();
            m_stepPanel.Controls.Add(contents);

            // The page's ConfirmStepChange handler is subscribed each time the page is shown and
            // is removed when the page leaves the step panel, so only the shown page votes on
            // StepChanging.
            this.StepChanging -= new System.ComponentModel.CancelEventHandler(contents.ConfirmStepChange);
            this.StepChanging += new System.ComponentModel.CancelEventHandler(contents.ConfirmStepChange);

            // Enabling the page's NextStep item lets the user advance from this page on the flow
            // bar.
            EnableStep(contents.NextStep);

            // OnShowStep runs only after the page is in the panel and subscribed.
            contents.OnShowStep();
        }
        #endregion

        #region ---- OverviewPage accessors ----

        public string OverViewPageTitle
        {
            get
            {
                return m_OverviewPage.Title;
            }
            set
            {
                m_OverviewPage.Title = value;
            }
        }

        public string OverViewPageDescription
        {
            get
            {
                return m_OverviewPage.Description;
            }
            set
            {
                m_OverviewPage.Description = value;
            }
        }

        public Size OverViewPageSize
        {
            get
            {
                return m_OverviewPage.Size;
            }
            set
            {
                m_OverviewPage.Size = value;
                // Positions depend on the overview's size, so they are recomputed whenever it is
                // set.
                m_OverviewPage.CalculatePositions();
            }
        }
        #endregion

        [System.ComponentModel.Description("Event fired if step is added.")]
        [System.ComponentModel.Bindable(true)]
        [System.ComponentModel.Category("Step Events")]
        public event EventHandler StepAdded;

        /// <summary>
        /// Subscribers include the shown page's ConfirmStepChange. If any of them sets Cancel, the
        /// current page's OnExitStep is skipped.
        /// </summary>
        [System.ComponentModel.Description("Event fired if selected page is changing.")]
        [System.ComponentModel.Bindable(true)]
        [System.ComponentModel.Category("Step Events")]
        public event CancelEventHandler StepChanging;

        [System.ComponentModel.Description("Event fired if selected page has changed")]
        [System.ComponentModel.Bindable(true)]
        [System.ComponentModel.Category("Step Events")]
        public event EventHandler StepChanged;

        /// <summary>
        /// Declared with new, so it hides the base panel's member of the same name. It is raised
        /// only when neither the current page nor anything earlier has cancelled.
        /// </summary>
        [System.ComponentModel.Description("Event fired before Close is selected.")]
        [System.ComponentModel.Bindable(true)]
        [System.ComponentModel.Category("Wizard Events")]
        public new event CancelEventHandler WizardClosing;

        #region --- Designer Code ---

        /// <summary>
        /// Keyed by StepTitle, with an initial capacity of 10. It never contains the overview page.
        /// </summary>
        protected System.Collections.Hashtable m_pages = new Hashtable(10);
        protected RALVONOWizardFlowBar m_stepIndicatorBar;
        protected VelmeTro.GUI.RALVONOLabel m_wizardTitle;
        protected VelmeTro.GUI.RALVONOPanel m_stepPanel;
        protected OverviewPage m_OverviewPage = new OverviewPage();

		/// <summary>
		/// The constructor reads the flow bar's Y position, which is set here, and then overrides
		/// the step panel's location and size.
		/// </summary>
		private void InitializeComponent()
		{
            this.m_stepIndicatorBar = new VelmeTro.ApplicationWizard.RALVONOWizardFlowBar();
            this.m_wizardTitle = new VelmeTro.GUI.RALVONOLabel();
            this.m_stepPanel = new VelmeTro.GUI.RALVONOPanel();
            this.SuspendLayout();
            // 
            // CloseBtnBox
            // 
            this.CloseBtnBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.CloseBtnBox.Cursor = System.Windows.Forms.Cursors.Hand;
            this.CloseBtnBox.Location = new System.Drawing.Point(17, 17);
            this.CloseBtnBox.Name = "CloseBtnBox";
            this.CloseBtnBox.Size = new System.Drawing.Size(12, 12);
            this.CloseBtnBox.TabIndex = 0;
            this.CloseBtnBox.TabStop = false;
            this.CloseBtnBox.Visible = false;
            // 
            // m_stepIndicatorBar
            // 
            this.m_stepIndicatorBar.ActiveItem = -1;
            this.m_stepIndicatorBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.m_stepIndicatorBar.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
            this.m_stepIndicatorBar.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.m_stepIndicatorBar.RALVONOContextMenu = null;
            this.m_stepIndicatorBar.Location = new System.Drawing.Point(1, 656);
            this.m_stepIndicatorBar.Name = "m_stepIndicatorBar";
            this.m_stepIndicatorBar.Size = new System.Drawing.Size(814, 48);
            this.m_stepIndicatorBar.TabIndex = 0;
            // 
            // m_wizardTitle
            // 
            this.m_wizardTitle.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.m_wizardTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.m_wizardTitle.RALVONOContextMenu = null;
            this.m_wizardTitle.Location = new System.Drawing.Point(5, 5);
            this.m_wizardTitle.Name = "m_wizardTitle";
            this.m_wizardTitle.Size = new System.Drawing.Size(500, 10);
            this.m_wizardTitle.TabIndex = 1;
            this.m_wizardTitle.Text = "Wizard Title";
            this.m_wizardTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // m_stepPanel
            // 
            this.m_stepPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_stepPanel.ControlAlignment = VelmeTro.Drawing.EnumControlAlignment.None;
            this.m_stepPanel.RALVONOContextMenu = null;
            this.m_stepPanel.Location = new System.Drawing.Point(10, 5);
            this.m_stepPanel.Name = "m_stepPanel";
            this.m_stepPanel.Size = new System.Drawing.Size(790, 600);
            this.m_stepPanel.TabIndex = 3;
            this.m_stepPanel.XYOffset = new System.Drawing.Point(0, 0);
            // 
            // RALVONOWizardControl
            // 
            this.Controls.Add(this.m_stepPanel);
            this.Controls.Add(this.m_wizardTitle);
            this.Controls.Add(this.m_stepIndicatorBar);
            this.ExtendedHeight = 712;
            this.Size = new System.Drawing.Size(816, 712);
            this.ResumeLayout(false);

		}
        #endregion

        #region --- Helpers ---

        protected void CreateOverviewPage()
        {
            this.m_OverviewPage.Parent = this;

            m_OverviewPage.Title = "Wizard Overview";
            m_OverviewPage.StepTitle = "Overview";
            m_OverviewPage.Description = "Shows the sequence of steps that will be performed";
            m_OverviewPage.OverviewTitle = "Overview";
            m_OverviewPage.Location = new Point(0, 0);
            m_OverviewPage.Size = this.ClientSize;
            m_OverviewPage.Dock = System.Windows.Forms.DockStyle.Fill;
            // The fixed step 1 is what AddPage's +1 shift and the Items index offset of 2 rely on.
            m_OverviewPage.StepNumber = 1;
        }

        /// <summary>
        /// New items start disabled and inactive. EnableStep, called from FirstStep, ShowPage and
        /// ShowStep, is what later makes them selectable.
        /// </summary>
        protected void AddFlowbarItem(string stepName, int stepNumber)
        {
            IFlowItem newItem = new WizardFlowItem();
            newItem.Active = false;
            newItem.Active = false;
            newItem.Attention = false;
            newItem.Disabled = true;
            newItem.Text = stepName;
            newItem.Index = stepNumber;
            m_stepIndicatorBar.AddItem(newItem);
        }
        #endregion

        #region ---- Event Handling ----
        protected void m_stepIndicatorBar_WizardClosing(object sender, CancelEventArgs e)
        {
            // Expects the flow bar to pass a CancelStepChangeMessageArgs, since CurrentStepName is
            // read without a null check. A Hashtable lookup of an unknown key such as "Overview"
            // yields null, so closing from the overview skips the page checks.
            CancelStepChangeMessageArgs args = e as CancelStepChangeMessageArgs;
            BasePage currentPage = (BasePage)m_pages[args.CurrentStepName];

            if (currentPage != null)
            {
                // The page may set Cancel here. OnClosing runs only if it did not.
                currentPage.ConfirmStepClosing(sender, e);

                if (e.Cancel == false)
                {
                    currentPage.OnClosing();
                }
            }

            if ((e.Cancel == false) && (WizardClosing != null))
            {
                WizardClosing(sender, e);
            }
        }


        /// <summary>
        /// The area available to pages, which is the step panel's size rather than the whole
        /// control.
        /// </summary>
        public System.Drawing.Size DisplaySize
        {
            get
            {
                return m_stepPanel.Size;
            }
        }

        
        
        
        public StepOverviewItem[] Items
		{
			get 
			{
				StepOverviewItem[] items = null;
				// Returns null when no pages have been added. A page whose shifted StepNumber is 2
				// lands in slot 0, so the array follows step order regardless of Hashtable order.
				if (m_pages.Count > 0)
				{
                    items = new StepOverviewItem[m_pages.Count];
					foreach (BasePage page in m_pages.Values)
					{
						items[page.StepNumber - 2] = page.ContentsEntry;
					}
				}
				return items;
			}
		}

        protected void m_stepIndicatorBar_StepChanging(object sender, CancelEventArgs e)
        {
            //Step change is valid, so check for others
            e.Cancel = false;

            //This event goes from wizard to all pages
            if (StepChanging != null)
            {
                StepChanging(sender, e);
            }

            /**
             * The rest is only done if no validation has failed
             * In this case its no use to cancel a change 
             * because the wizard does not know about changes that have already performed
             */
            if (e.Cancel != true)
            {
                CancelStepChangeMessageArgs args = e as CancelStepChangeMessageArgs;
                // The lookup returns null for the overview, which is not in m_pages, so leaving
                // the overview calls no OnExitStep.
                BasePage currentPage = (BasePage)m_pages[args.CurrentStepName];

                if (currentPage != null)
                {
                    currentPage.OnExitStep();
                }
            }
        }

        protected void m_stepIndicator_StepChanged(object sender, EventArgs e)
        {
            if (StepChanged != null)
            {
                // External subscribers hear about the change before the new page is shown.
                StepChanged (sender, e );
            }

            StepChangeMessageArgs args = e as StepChangeMessageArgs;
            if (args != null)
            {
                // StepName must be "Overview" or a registered step title, otherwise ShowPage
                // throws.
                ShowPage(args.StepName);
            }
        }
		
		
        #endregion 

        /// <summary>
        /// stepName must be the overview's step title or a title passed through AddPage. The next
        /// step is enabled before the bar moves, so it is already selectable once the change
        /// completes.
        /// </summary>
        public void ShowStep(string stepName)
        {
            string nextStep = string.Empty;
            if (stepName == m_OverviewPage.StepTitle)
            {
                nextStep = m_OverviewPage.NextStep;
            }
            else
            {
                nextStep = ((BasePage)m_pages[stepName]).NextStep;
            }

            if (nextStep.Length > 0)
            {
                //nach dem Wechsel würde die nächste Seite aktiviert.
                EnableStep(nextStep);
            }

            m_stepIndicatorBar.ShowStep(stepName);
            m_stepIndicatorBar.Refresh();
        }

        /// <summary>
        /// Moves the bar by index only. Unlike the string overload, it neither enables a next step
        /// nor refreshes the bar.
        /// </summary>
        public void ShowStep(int stepIndex)
        {
            m_stepIndicatorBar.ShowStep(stepIndex);
        }
        
        
        #region "StepIndicatorBar public steps"

        private void m_stepIndicatorBar_StepAdded(object sender, EventArgs e)
        {
            if (this.StepAdded != null)
            {
                this.StepAdded(sender, e);
            }
        }
        public void EnableStep(string stepName)
		{
			m_stepIndicatorBar.EnableStep(stepName);
		}

		public void EnableStep(string stepName, bool bEnable)
		{
			m_stepIndicatorBar.EnableStep(stepName, bEnable);
		}

		public void SetWidthOfArrows(int nWidth)
		{
			m_stepIndicatorBar.WidthOfArrows = nWidth;
		}

        #endregion

        #region "helping functions"

        /// <summary>
        /// The overview's NextStep decides which step can be reached first, so setting it also
        /// enables that step on the flow bar.
        /// </summary>
        public string FirstStep 
        {
            set
            {
                m_OverviewPage.NextStep = value;
                EnableStep(value);
            }

            get
            {
                return m_OverviewPage.NextStep;
            }
        }

        /// <summary>
        /// Gets a page of the wizard (ie step) by page name.  If the page doesn't
        /// exist, null is returned.
        /// </summary>
        /// <param name="pageTitle">The title of the page to get</param>
        /// <returns>The found page, otherwise null</returns>
        public BasePage GetNamedPage(string pageTitle)
        {
            BasePage p = null;

            // The overview is matched by its Title ("Wizard Overview" by default), while other
            // pages are matched by StepTitle.
            if (pageTitle == m_OverviewPage.Title)
            {
                p = m_OverviewPage;
            }
            else
            {
                foreach (BasePage page in m_pages.Values)
                {
                    if (page.StepTitle == pageTitle)
                    {
                        p = page;
                        break;
                    }
                }
            }
            return p;
        }
        #endregion

    }

    /// <remarks>
    /// 
    /// * NextStepIndex und CurrentStepIndex sind von Entwicklern *
    /// * nicht! zu verwenden und müssen auch nicht gesetzt werden *
    /// * 
    /// * das Setzen muss im FlowBar implementiert werden         *
    /// * 
    /// </remarks>
    public class CancelStepChangeMessageArgs:System.ComponentModel.CancelEventArgs
    {
        public int NextStepIndex;
        public object NextStepId;
        public string NextStepName;

        public int CurrentStepIndex;
        public object CurrentStepId;
        /// <summary>
        /// The wizard's handlers use this name as the m_pages key, so for a registered page it must
        /// equal that page's StepTitle.
        /// </summary>
        public string CurrentStepName;
    }

    public class StepChangeMessageArgs:System.EventArgs
    {
        public int StepIndex;
        public object ID;
        /// <summary>
        /// Passed straight to ShowPage to pick the page that goes into the step panel.
        /// </summary>
        public string StepName;
    }
}
