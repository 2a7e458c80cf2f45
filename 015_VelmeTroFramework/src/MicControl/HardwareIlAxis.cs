using System;
using System.Collections.Specialized;

using VelmeTro.HardwareModel;

using VelmeTro.Framework.Component;

using VelmeTro.Framework.MicControl.Discovery;

namespace VelmeTro.Framework.MicControl
{
    /// <summary>
    /// This class represents an abstraction of the ILAxis and all its components including the
    /// Filter wheel, the IFW, the FIM, the ExMan and the FilterTurret.
    /// </summary>
	public class ILAxis
	{
		private RgbFilterWheel m_ifw;					/** Reference to FilterWheel */
        private FluoIntensityManager m_fim;                  /** Reference to FIM object */
        private ExcitationManager m_exMan;                   /** Reference to ExMan object */
        private FilterTurret m_filterTurret;

        /// <summary>
        /// The underlying ILAxis
        /// </summary>
        private MicComponentBaseClass m_ilAxis;        
        /// <summary>
        /// The current value of this control is a TID that keys into m_altComponents and picks the
        /// active component.
        /// </summary>
        private MicILAxisAlternatingControlBaseClass m_altControl;//Needed for getting current mode
        /// <summary>
        /// Holds only the IFW, FIM and ExMan wrappers found on the axis; it stays null if none
        /// exist.
        /// </summary>
        private HybridDictionary m_altComponents;   //Keyed on component id 
        /// <summary>
        /// Event impl
        /// </summary>
        public event ValueChangedHandler ComponentChanged;

        private ILAxis()
        { /* no default constructor */}

        /// <summary>
        /// Construct a new ILAxis with a specified microscope root
        /// </summary>
        /// <param name="root"></param>
		public ILAxis( MicroscopeBaseClass root )
		{
			Initialise(root);
		}

        private void Initialise(MicroscopeBaseClass root)
        {
            if (root != null)
            {
                // A microscope without an illumination axis leaves every field null, and all the
                // Has... properties then report false.
                m_ilAxis = root.theMainComponents.GetByTID((int)TID.TILLUM);
                if (m_ilAxis != null)
                {
                    if (m_ilAxis.SupportsAlternatingUnitsControl)
                    {
                        m_altControl = m_ilAxis.theAlternatingUnitsControl;
                        // Subscribing here keeps ActiveState in step with changes made outside
                        // this class.
                        m_altControl.OnCurrentValueChanged += 
                            new MicILAxisAlternatingControlBaseClass.CurrentValueChanged(altControl_OnCurrentValueChanged);
                    }
                    MicComponentBaseClass subComponent = m_ilAxis.theSubComponents.GetByTID((int)TID.TIFW);
                    if (subComponent != null)
                    {
                        m_ifw = new RgbFilterWheel(subComponent, TID.TIFW);
                        AddComponent(m_ifw);
                    }
                    subComponent = m_ilAxis.theSubComponents.GetByTID((int)TID.TILLUM_FIM);
                    if (subComponent != null)
                    {
                        m_fim = new FluoIntensityManager(subComponent, TID.TILLUM_FIM);
                        AddComponent(m_fim);
                    }
                    subComponent = m_ilAxis.theSubComponents.GetByTID((int)TID.TILLUM_EXMAN);
                    if (subComponent != null)
                    {
                        m_exMan = new ExcitationManager(subComponent, TID.TILLUM_EXMAN);
                        AddComponent(m_exMan);
                    }
                    // Must run after all alternating components are added, so exactly the one
                    // matching the control's current value is marked active.
                    SyncAlternatingControl();

                    subComponent = m_ilAxis.theSubComponents.GetByTID((int)TID.TMCTURRET);
                    if (subComponent != null)
                    {
                        // The turret comes from the shared discovery lookup rather than the
                        // sub-component found, and only its presence gates it.
                        m_filterTurret = DiscoveryFilterTurret.GetObject(root);
                    }
                }
            }
            else
            {
                // A null root is rejected; a root without an illumination axis is accepted.
                throw new ArgumentNullException("root", "must have a valid root");
            }
        }

        /// <summary>
        /// Clean up any resources being used in GUI context
        /// </summary>
        public void Destroy()
        {
            // Only the filter turret is destroyed here; the alternating wrappers are not.
            if(m_filterTurret != null)
            {
                m_filterTurret.Destroy();
            }
        }

        /// <summary>
        /// Does the ILAxis have an internal filter wheel?
        /// </summary>
        public bool HasInternalFilterWheel
        {
            get
            {
                return m_ifw != null;
            }
        }

        /// <summary>
        /// Access to the internal filter wheel
        /// </summary>
        public RgbFilterWheel InternalFilterWheel
        {
            get
            {
                return m_ifw;
            }
        }

        /// <summary>
        /// Does the ILAxis have a FIM
        /// </summary>
        public bool HasFim
        {
            get
            {
                return m_fim != null;
            }
        }

        /// <summary>
        /// Access to the underlying FluoIntensityManager on the ILAxis. Typically has three states:
        /// DIA, DIC and FLUO
        /// </summary>
        public FluoIntensityManager Fim
        {
            get
            {
                return m_fim;
            }
        }

        /// <summary>
        /// Does the ILAxis have an Excitation manager
        /// </summary>
        public bool HasExMan
        {
            get
            {
                return m_exMan != null;
            }
        }

        /// <summary>
        /// Access to the ExcitationManager on the ILAxis
        /// </summary>
        public ExcitationManager ExMan
        {
            get
            {
                return m_exMan;
            }
        }
        
        /// <summary>
        /// Get/Set the current mode of the internal filter wheels
        /// </summary>
        public IFWMode ExtendedFilterMode
        {
            get 
            {
                // Reports None when there is no alternating control or the current TID is not one
                // of the registered components.
                return this.CurrentComponent != null ? CurrentComponent.Mode : IFWMode.None;
            }

            set
            {
                // With no current component the assignment is silently ignored rather than
                // rejected.
                if (this.CurrentComponent != null)
                {
                    // The first component whose Mode matches wins, so duplicate modes resolve in
                    // dictionary enumeration order.
                    AlternatingComponent oAlt = FindComponent(value);
                    if (oAlt == null)
                    {
                        throw new ArgumentOutOfRangeException("ExtendedFilterMode", "Not supported by current hardware.");
                    }
                    // Only sets the hardware value; ActiveState and ComponentChanged follow
                    // through the control's change callback.
                    CurrentComponentId = oAlt.ID;
                }            
            }
        }

        /// <summary>
        /// Access to the currently selected filter wheel
        /// </summary>
        public AlternatingComponent CurrentComponent
        {
            get
            {
                return GetComponent(CurrentComponentId);
            }
        }

        /// <summary>
        /// Does the ILAxis have a filter turret?
        /// </summary>
        public bool HasFilterTurret
        {
            get
            {
                return FilterTurret != null;
            }
        }

        /// <summary>
        /// Access to the underlying filter turret
        /// </summary>
        public FilterTurret FilterTurret
        {
            get
            {
                return m_filterTurret;
            }
        }

        /// <summary>
        /// Sync altControl with the current component
        /// </summary>
        private void SyncAlternatingControl()
        {
            SyncAlternatingControl(CurrentComponentId);
        }

        /// <summary>
        /// Sync the alternating control to the specified component id. Set the ActiveState on all the
        /// so we only have one active at any given time.
        /// </summary>
        /// <param name="componentId"></param>
        private void SyncAlternatingControl(TID componentId)
        {
            if(m_altComponents != null)
            {
                foreach (TID id in m_altComponents.Keys)
                {
                    // Throws if a key maps to a non-AlternatingComponent, but AddComponent only
                    // stores those.
                    GetComponent(id).ActiveState = (id == componentId);
                }
            }
        }

        private TID CurrentComponentId
        {
            get
            {
                // With no alternating control, the invalid TID makes CurrentComponent null.
                return m_altControl != null ? (TID)m_altControl.CurrentValue : TID.TinvalidTypeID;
            }
            set
            {
                if (m_altControl != null)
                {
                    m_altControl.CurrentValue = (int)value;
                }
            }
        }

        private AlternatingComponent GetComponent(TID id)
        {
            return m_altComponents == null ? null : m_altComponents[id] as AlternatingComponent;
        }

        private void AddComponent(AlternatingComponent component)
        {
            if(m_altComponents == null)
            {
                m_altComponents = new HybridDictionary();
            }
            m_altComponents[component.ID] = component;
        }

        /// <summary>
        /// Find what TID this mode corresponds to. IFW, FIM or ExMan TID
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        private AlternatingComponent FindComponent(IFWMode mode)
        {
            if (m_altComponents != null)
            {
                foreach (TID id in m_altComponents.Keys)
                {
                    if (GetComponent(id).Mode == mode)
                    {
                        return GetComponent(id);
                    }
                }
            }

            return null;
        }
        /// <summary>
        /// Receives the raw control value as an int and treats it as a TID. The event fires only
        /// when that TID belongs to a registered component.
        /// </summary>
        private void altControl_OnCurrentValueChanged(object sender, int iNewControlValue)
        {
            SyncAlternatingControl((TID)iNewControlValue);
            if (this.CurrentComponent != null)
            {
                // Subscribers receive the IFWMode as an int, not the TID.
                OnComponentChanged((int)this.CurrentComponent.Mode);
            }
        }
        private void OnComponentChanged(int newValue)
        {
            if (ComponentChanged != null)
            {
                ComponentChanged(this, new ValueChangedEventArgs(newValue));
            }
        }
	}
}
