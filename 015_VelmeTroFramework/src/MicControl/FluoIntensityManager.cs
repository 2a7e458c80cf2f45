using VelmeTro.HardwareModel;

using VelmeTro.Framework.MicControl;


namespace VelmeTro.Framework.MicControl
{
    // <summary>
    // FluoIntensityManager represents a specialized alternating component hardware.
    // </summary>

    public class FluoIntensityManager : AlternatingComponent
    {
	    /// <summary>
	    /// Behaves like any alternating component and differs only in its reported mode.
	    /// </summary>
	    public FluoIntensityManager(MicComponentBaseClass fim, TID tid)
		   :base(fim,tid)
	    {
	    }

	    // returns FIM
        public override IFWMode Mode
	    {
		    get
		    {
			    return IFWMode.FIM;
            }
	    }

    } // END CLASS DEFINITION FluoIntensityManager

} // END NAMESPACE VelmeTro.Framework.MicControl
