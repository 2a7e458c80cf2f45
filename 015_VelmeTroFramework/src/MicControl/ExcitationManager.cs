using VelmeTro.HardwareModel;

namespace VelmeTro.Framework.MicControl
{
    /// <summary>
    /// EX-Manager represents a specialized alternating component hardware.
    /// </summary>
    public class ExcitationManager : AlternatingComponent
    {
        /// <summary>
        /// Behaves like any alternating component and differs only in its reported mode.
        /// </summary>
        public ExcitationManager(MicComponentBaseClass exMan, TID tid)
            : base(exMan, tid)
        {
        }

        /// <summary>
        /// returns ExMan
        /// </summary>
        public override IFWMode Mode
        {
            get
            {
                return IFWMode.ExMan;
            }
        }

    }
}
