using System;
using System.Reflection;
using System.Resources;
using System.Collections;
using System.Windows.Forms;

namespace VelmeTro.Framework
{
	/// <summary>
	/// Manages the registered sequences and their tab pages on the workflow items.
	/// </summary>
	public sealed class SequenceManager : ISequenceManager
	{
		private IGUIManager guiManager;
		private ISequenceProvider currentProvider;
		private SequenceProviderCollection providers;
		private ResourceManager resourceManager;
		private Hashtable tabPageCollection;

		/// <summary>
		/// The resource set is looked up in this assembly by full name; the tab-page text
		/// "Sequence" comes from it.
		/// </summary>
		public SequenceManager(IGUIManager guiMgr)
		{
			guiManager = guiMgr;
			providers = new SequenceProviderCollection();
			resourceManager = new ResourceManager("VelmeTro.Framework.Resources.GUIManagerResourceStrings", Assembly.GetExecutingAssembly());
		}

		/// <summary>
		/// Order matters: tabs are removed while currentProvider still knows its topics, then the
		/// shared tab pages and the provider list are dropped.
		/// </summary>
		public void Close()
		{
			if (currentProvider != null)
			{
				RemoveAllTabsFromGui(currentProvider);
			}
			currentProvider = null;

			if( tabPageCollection != null )
			{
				tabPageCollection.Clear();
			}
			providers.Clear();
		}

        /// <summary>
        /// Returns the currently active sequence
        /// </summary>
		public ISequenceProvider CurrentProvider
		{
			get{ return currentProvider; }
		}


        /// <summary>
        /// Registers a sequence provider with the GUI Manager. 
        /// This method must be called before any other methods can recognise your sequence
        /// </summary>
        /// <param name="provider">The sequence to be registered</param>
		void ISequenceManager.Register(ISequenceProvider provider)
		{
            // The first registration also registers the null provider ahead of it, so the "no
            // mode" entry is always at index 0 of the providers and of the mode buttons.
            if (providers.Count == 0)
            {
                internalRegister(new NullSequenceProvider(resourceManager));                
            }
			internalRegister(provider);            
		}
		
        /// <summary>
        /// Attempts to set the specified sequence mode and initialise the gui components
        /// </summary>
        /// <param name="provider">The sequence to initialise the GUI to</param>
		void ISequenceManager.SetMode(ISequenceProvider provider)
		{
			// Selecting the active mode again is a no-op, so its panels are not torn down and
			// rebuilt.
			if (provider == currentProvider)
			{
				return;
			}
			DeactivateTabIfRequired();
            RemoveAllControlsFromAllWorkflowTopics();

			if (currentProvider != null)
			{
				RemoveAllTabsFromGui(currentProvider);
			}
			AddAllTabsToGui(provider);

            guiManager.WorkflowBarText = provider.DisplayName;
			currentProvider = provider;
			currentProvider.InitialiseSequence(this);

			// If the current workflow step has a sequence tab, its new text is pushed as the
			// active tab name so the GUI reflects the new mode.
			SequenceTabPage sTabPage = GetWorkflowTab(guiManager.ActiveWorkflowItem);
			if (sTabPage != null)
			{
				guiManager.ActiveTabPageName = sTabPage.Text;
			}    
        }

 
        /// <summary>
        /// Adds a collapsible panel to the Controls collection of with the corresponding workflow item tab
        /// </summary>
        /// <param name="topic">The WorkflowTopic the panel will be added to</param>
        /// <param name="panel">The controlpanel to manage within the sequence tab</param>
        void ISequenceManager.AddPanel(WorkflowTopic topic, GUI.RALVONOControlPanel panel)
        {
            SequenceTabPage tabPage = GetWorkflowTab(topic);
            tabPage.AddCollapsiblePanel(panel);
        }


        /// <summary>
        /// Removes the given collapsible panel from the tab page
        /// </summary>
        /// <param name="topic">The WorkflowTopic the panel was added to</param>
        /// <param name="panel">The controlpanel to manage within the sequence tab</param>
        void ISequenceManager.RemovePanel(WorkflowTopic topic, GUI.RALVONOControlPanel panel)
        {
            SequenceTabPage tabPage = GetWorkflowTab(topic);
            tabPage.RemoveCollapsiblePanel(panel);
        }
		
        /// <summary>
        /// One SequenceTabPage exists per topic and is shared by every provider that needs that
        /// topic; a later provider asking for an already-known topic reuses the page.
        /// </summary>
        private void internalRegister(ISequenceProvider provider)
        {
            providers.Add(provider);

            if (tabPageCollection == null)
            {
                tabPageCollection = new Hashtable();
            }
            AddSequenceModeButton(provider);
            foreach (WorkflowTopic topic in provider.RequiredWorkflowTopics)
            {
                if (!tabPageCollection.ContainsKey(topic))
                {
                    SequenceTabPage tPage = new SequenceTabPage(this, topic);
                    tPage.RALVONOHelpRequested += new HelpEventHandler(ShowHelp);
                    tPage.Text = resourceManager.GetString("Sequence");
                    // Registering with the TabPageManager lets tab activation reach
                    // ActivateSequenceTab; a second registration of the same page would throw
                    // there, which the ContainsKey check prevents.
                    guiManager.TabPageManager.Register(tPage);
                    tabPageCollection.Add(topic, tPage);
                }
            }
        }
        
        #region Get Tabpage methods
        /// <summary>
        /// Returns null for a topic that no registered provider requires.
        /// </summary>
        private SequenceTabPage GetWorkflowTab(WorkflowTopic topic)
        {
            return tabPageCollection[topic] as SequenceTabPage;
        }
        #endregion
        
        #region 
        
		/// <summary>
		/// The GUI manager must also implement ISequenceGUI; otherwise gui is null and registration
		/// throws.
		/// </summary>
		private void AddSequenceModeButton(ISequenceProvider provider)
		{
			ISequenceGUI gui = guiManager as ISequenceGUI;
			gui.AddSequenceMode(provider);
		}
        #endregion

        #region Utility Methods
        #region Activate/Deactivate

        /// <summary>
        /// Finds the associated SequenceProvider with the workflow and calls TabPageActivated.  
        /// It also attaches the associated buttonclick event with the SequenceTabPages AlrinorActionButtonClicked event.
        /// <seealso cref="SequenceTabPage"/>
        /// </summary>
        /// <param name="workflow">The workflow being displayed</param>
        /// <returns>The Tabpage to the sequence that exists for that workflow topic</returns>
        internal SubControls.RALVONOTabPageImaging ActivateSequenceTab(WorkflowTopic workflow)
        {
            SequenceTabPage result = null;
            if (currentProvider != null && ProviderContainsWorkflowTopic(workflow))
            {
                currentProvider.TabPageActivated(workflow, this);
                result = tabPageCollection[workflow] as SequenceTabPage;
                if (result != null && currentProvider.AlrinorActionButtonClick != null)
                {
                    // Handler is attached on each activation and removed in DeactivateSequenceTab,
                    // so activations and deactivations must pair up or the handler fires more than
                    // once.
                    result.AlrinorActionButtonClicked += currentProvider.AlrinorActionButtonClick;
                }                
            }
            return result;
        }

        private bool ProviderContainsWorkflowTopic(WorkflowTopic workflow)
        {
            bool result = false;
            foreach (WorkflowTopic topic in currentProvider.RequiredWorkflowTopics)
            {
                if (topic == workflow)
                {
                    result = true;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Finds the associated SequenceProvider with the workflow and calls tabPageDeactivated.  
        /// It also detaches the associated buttonclick event with the SequenceTabPages AlrinorActionButtonClicked event
        /// <seealso cref="SequenceTabPage"/>
        /// </summary>
        /// <param name="workflow">The workflow being changed away from</param>
        internal void DeactivateSequenceTab(WorkflowTopic workflow)
        {
            if (currentProvider != null)
            {
                SequenceTabPage tabPage = tabPageCollection[workflow] as SequenceTabPage;
                if (tabPage != null && currentProvider.AlrinorActionButtonClick != null)
                {
                    tabPage.AlrinorActionButtonClicked -= currentProvider.AlrinorActionButtonClick;
                }
                currentProvider.TabPageDeactivated(workflow, this);
            }
        }
        #endregion
        #region Add/Remove Tabs


        /// <summary>
        /// Calls the corresponding method on the gui to add all the tab pages
        /// to the GUI on the relavent Workflow item 
        /// </summary>
        /// <param name="provider"></param>
        private void AddAllTabsToGui(ISequenceProvider provider)
        {
            // The shared page is retitled with this mode's TabText each time the mode is selected,
            // because another mode may have renamed it.
            foreach (WorkflowTopic topic in provider.RequiredWorkflowTopics)
            {
                GetWorkflowTab(topic).Text = provider.TabText;
                guiManager.AddTabPage(topic, GetWorkflowTab(topic));
            }
        }

        private void RemoveAllTabsFromGui(ISequenceProvider provider)
        {
            foreach (WorkflowTopic topic in provider.RequiredWorkflowTopics)
            {
                guiManager.RemoveTabPage(topic, (GetWorkflowTab(topic) as SubControls.RALVONOTabPageImaging));
            }
        }
        private void DeactivateTabIfRequired()
        {
            // Only notifies when the visible tab is the sequence tab of the current step, matching
            // an earlier activation.
            if (currentProvider != null && IsActiveTabASequenceTab)
            {
                DeactivateSequenceTab(guiManager.ActiveWorkflowItem);
            }
        }
        private bool IsActiveTabASequenceTab
        {
            get
            {
                return (guiManager.ActiveTabPage != null &&
                    guiManager.ActiveTabPage == GetWorkflowTab(guiManager.ActiveWorkflowItem));
            }
        }
        #endregion
        /// <summary>
        /// Panels are removed through RemoveCollapsiblePanel first so the page's own bookkeeping is
        /// updated, then any remaining controls are cleared.
        /// </summary>
        private void RemoveAllControlsFromAllWorkflowTopics()
        {
            foreach (WorkflowTopic topic in tabPageCollection.Keys)
            {
                GUI.RALVONOControlPanel[] panels = GetWorkflowTab(topic).GetAllPanels();
                for(int index = 0; index < panels.Length; ++index)
                {
                    GetWorkflowTab(topic).RemoveCollapsiblePanel(panels[index]);
                }
                GetWorkflowTab(topic).Controls.Clear();
            }
        }
        private void ShowHelp(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
        {
            if (currentProvider != null)
            {
                currentProvider.ShowHelp(guiManager.ActiveWorkflowItem, hlpevent);
            }
        }
        #endregion

        #region class SequenceTabPage
        /// <summary>
        /// Tab page for one topic; it reports activation changes back to its manager for that
        /// topic.
        /// </summary>
        internal class SequenceTabPage : SubControls.RALVONOTabPageImaging, ITabPageProvider
        {
            private SequenceManager m_manager;
            private WorkflowTopic m_workflow;

            public SequenceTabPage(SequenceManager manager, WorkflowTopic workflow)
            {
                m_workflow = workflow;
                m_manager = manager;
            }

            #region ITabPageProvider Members

            SubControls.RALVONOTabPageImaging ITabPageProvider.TabPage
            {
                get { return this; }
            }

            void ITabPageProvider.TabPageDeactivated()
            {
                // Deactivation is only forwarded while the page is still parented; a page already
                // removed from the GUI was deactivated during the mode switch.
                if (Parent != null)
                {
                    m_manager.DeactivateSequenceTab(m_workflow);
                }
            }

            void ITabPageProvider.TabPageActivated()
            {
                m_manager.ActivateSequenceTab(m_workflow);
            }

            /// <summary>
            /// Copies the panels so callers can remove them while iterating; controls that are not
            /// control panels are skipped.
            /// </summary>
            public GUI.RALVONOControlPanel[] GetAllPanels()
            {
                GUI.RALVONOControlPanel[] retarr;
                ArrayList pans = new ArrayList();
                foreach (Control c in Controls)
                {
                    GUI.RALVONOControlPanel p = c as GUI.RALVONOControlPanel;
                    if (p != null)
                    {
                        pans.Add(p);
                    }
                }
                retarr = new GUI.RALVONOControlPanel[pans.Count];
                pans.CopyTo(retarr);
                return retarr;
            }

            #endregion
        }
        #endregion
    }
    #region class SequenceProviderCollection
    public class SequenceProviderCollection : System.Collections.CollectionBase
    {
        public ISequenceProvider this[int index]
        {
            get { return (ISequenceProvider)this.List[index]; }
            set
            {
                this.List[index] = value;
            }
        }

        public int Add(ISequenceProvider value)
        {
            return (List.Add(value));
        }

        public int IndexOf(ISequenceProvider value)
        {
            return (List.IndexOf(value));
        }

        public void Insert(int index, ISequenceProvider value)
        {
            List.Insert(index, value);
        }

        public void Remove(ISequenceProvider value)
        {
            List.Remove(value);
        }

        public bool Contains(ISequenceProvider value)
        {
            return (List.Contains(value));
        }

        /// <summary>
        /// Rejects non-providers passed through the untyped IList interface of CollectionBase.
        /// </summary>
        protected override void OnValidate(Object value)
        {
            if (!(value is ISequenceProvider))
            {
                throw new System.ArgumentException("value must be of type ISequenceProvider.", "value");
            }
        }
    }
    #endregion
}
