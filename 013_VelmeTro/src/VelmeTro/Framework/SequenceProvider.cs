/*
 * Implements a sequence provider as a set of plain properties plus three events. The manager's
 * TabPageActivated, TabPageDeactivated and InitialiseSequence calls each pass through a protected
 * virtual On method, which raises the matching event only when it has subscribers. Subclasses can
 * override those On methods, or ShowHelp, instead of subscribing. NullSequenceProvider fills the
 * properties from a resource manager and embedded images. SequenceManager registers it ahead of
 * the first real provider.
 */
using System;
using System.Resources;
using System.Drawing;
using System.Windows.Forms;


namespace VelmeTro.Framework
{
	public class SequenceProvider : ISequenceProvider
	{
		/// <summary>
		/// Signature shared by the activation and deactivation events; handlers receive the topic
		/// whose tab changed and the manager, through which panels can be added or removed.
		/// </summary>
		public delegate void SequenceTabEventHandler( WorkflowTopic topic, ISequenceManager seqMgr);
		private string m_displayName;
		private string m_description;
        private string m_tooltip;
        private string m_tabText;
		private Image m_largeIcon;
        private System.Drawing.Image m_smallIcon;
		private WorkflowTopic[] m_topics;
        private EventHandler m_alrinorActionButtonClick;

        #region ISequenceProvider Members

        public string DisplayName
		{
			get{ return m_displayName; }
			set{ m_displayName = value; }
		}

		public string Description
		{
			get{ return m_description; }
			set{ m_description = value; }
		}

		public Image LargeIcon
		{
			get{ return m_largeIcon; }
			set{ m_largeIcon = value; }
		}

		public WorkflowTopic[] RequiredWorkflowTopics
		{
			get
			{
				// When no topics were set, an empty array is returned instead of null, so
				// SequenceManager's foreach loops over the topics do nothing for such a provider.
				if (m_topics == null)
				{
					return new WorkflowTopic[0];
				}
				return m_topics;
			}
			set{ m_topics = value; }
		}

        public string Tooltip
        {
            get { return m_tooltip; }
            set { m_tooltip = value; }
        }

        public string TabText
        {
            get { return m_tabText; }
            set { m_tabText = value; }
        }

        public System.Drawing.Image SmallIcon
        {
            get { return m_smallIcon; }
            set { m_smallIcon = value; }
        }

        public System.EventHandler AlrinorActionButtonClick
        {
            get { return m_alrinorActionButtonClick; }
            set { m_alrinorActionButtonClick = value; }
        }

        public void TabPageDeactivated(WorkflowTopic topic, ISequenceManager seqMgr)
		{
			OnSequenceTabDeactivated(topic, seqMgr);
		}

		public void TabPageActivated(WorkflowTopic topic, ISequenceManager seqMgr)
		{
			OnSequenceTabActivated(topic, seqMgr);
		}

		public void InitialiseSequence(ISequenceManager manager)
		{
			OnInitialise(manager);
		}

        public virtual void ShowHelp(WorkflowTopic topic, HelpEventArgs hlpEvent)
        {
            // The base provider marks the help request as not handled; override this to show
            // topic-specific help.
            hlpEvent.Handled = false;
        }
        #endregion



	    /// <summary>
        /// Called when the Sequence Tab has been activated
        /// </summary>
        public event SequenceTabEventHandler SequenceTabActivated;

       
        /// <summary>
        /// Called when the sequence tab has been Deactivated
        /// </summary>
        public event SequenceTabEventHandler SequenceTabDeactivated;

 
        /// <summary>
        /// Called when the sequence is first created and needs to setup all the Gui components
        /// </summary>
        public event EventHandler Initialise;


        protected virtual void OnSequenceTabActivated(WorkflowTopic topic, ISequenceManager seqMgr)
		{
			if (SequenceTabActivated != null)
			{
				SequenceTabActivated(topic, seqMgr);
			}
		}

		protected virtual void OnSequenceTabDeactivated(WorkflowTopic topic, ISequenceManager seqMgr)
		{
			if (SequenceTabDeactivated != null)
			{
				SequenceTabDeactivated(topic, seqMgr);
			}
		}

		protected virtual void OnInitialise(ISequenceManager manager)
		{
			if (Initialise != null)
			{
				// The manager is passed as the sender, so Initialise handlers must cast sender to
				// ISequenceManager to reach it.
				Initialise(manager, EventArgs.Empty);
			}
		}
    } // end of class SequenceProvider


    public class NullSequenceProvider : SequenceProvider
    {
        public NullSequenceProvider(ResourceManager resources)
        {
            this.DisplayName = resources.GetString("Sequence.DisplayName");
            this.Description = resources.GetString("Sequence.Description");
            this.Tooltip = resources.GetString("Sequence.Tooltip");
            this.TabText = "";
            // The image lookup is given the runtime type from GetType(), so a subclass passes its
            // own type to the loader rather than NullSequenceProvider's.
            this.LargeIcon = General.ResourceObjects.LoadImageFromResource(GetType(), "Resources.148_none_active.png");
            this.SmallIcon = General.ResourceObjects.LoadImageFromResource(GetType(), "Resources.148_none_s.png");
        }
    } // end of class NullSequenceProvider
} // end of namespace VelmeTro.Framework
