using VelmeTro.HardwareModel;

namespace VelmeTro.Framework.MicControl
{
    /// <summary>
    /// A component of the IL axis of which only one is active at a time (IFW, FIM, ExMan); the
    /// ILAxis keys them by their TID and marks the active one.
    /// </summary>
    public abstract class AlternatingComponent
    {
        private readonly MicComponentBaseClass component;
        private readonly TID id;
        private bool activeState;

        public event ValueChangedHandler ValueChanged;

        protected AlternatingComponent(MicComponentBaseClass component, TID id)
        {
            this.component = component;
            this.id = id;
            if (component != null && component.theControl != null)
            {
                component.theControl.OnCurrentValueChanged += new MicControlBaseClass.CurrentValueChanged(theControl_OnCurrentValueChanged);
            }
        }

        /// <summary>
        /// The filter wheel mode this component stands for.
        /// </summary>
        public abstract IFWMode Mode { get; }

        public TID ID
        {
            get { return id; }
        }

        public MicComponentBaseClass Component
        {
            get { return component; }
        }

        public bool IsAvailable
        {
            get { return component != null; }
        }

        /// <summary>
        /// True while this component is the one selected by the axis' alternating control.
        /// </summary>
        public bool ActiveState
        {
            get { return activeState; }
            set { activeState = value; }
        }

        public int CurrentValue
        {
            get { return component.theControl.CurrentValue; }
            set { component.theControl.CurrentValue = value; }
        }

        protected virtual void OnValueChanged(int newValue)
        {
            if (ValueChanged != null)
            {
                ValueChanged(this, new ValueChangedEventArgs(newValue));
            }
        }

        private void theControl_OnCurrentValueChanged(object sender, int newValue)
        {
            OnValueChanged(newValue);
        }
    }
}
