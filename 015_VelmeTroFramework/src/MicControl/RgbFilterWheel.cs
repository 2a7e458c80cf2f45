using VelmeTro.HardwareModel;
using hwmod = VelmeTro.HardwareModel;

namespace VelmeTro.Framework.MicControl
{
    /// <summary>
	/// This is high level control for a rgb filterwheel.
	/// </summary>
    public class RgbFilterWheel : AlternatingComponent
	{
        #region Constructor

        public RgbFilterWheel(MicComponentBaseClass internalFilterWheel, hwmod.TID tid) 
            : base(internalFilterWheel, tid)
        {
        }

        #endregion Constructor

        #region Properties

        /// <summary>
        /// Gets/Sets the currently selected colour channel
        /// </summary>
        public IFWColour SelectedChannel
        {
            get
            {
                // Without an available component or control the channel reads as None and writes
                // are ignored.
                if (IsAvailable && this.Component.theControl != null)
                {
                    return IFWHelper.ValueToColour(this.CurrentValue);
                }
                return IFWColour.None;
            }
            set
            {
                if (IsAvailable && this.Component.theControl != null)
                {
                    // The colour is mapped to the raw wheel value before it is written.
                    CurrentValue = IFWHelper.ColourToValue(value);
                }
            }
        }

        override public IFWMode Mode
        {
            get { return IFWMode.IFW; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Overridden. Required for an easy conversion between old and new types.
        /// </summary>
        /// <param name="newValue">The value to be converted.</param>
        protected override void OnValueChanged(int newValue)
        {
            // Listeners receive the raw wheel value converted to an IFWColour and cast back to
            // int, not the device value itself.
            base.OnValueChanged((int)IFWHelper.ValueToColour(newValue));
        }

        #endregion
    }
}
