// Stand-in for the ids of the older hardware model API that HardwareHelper was written against (interface,
// metrics converter and property ids of its headers), each set to the id of the same meaning in this API;
// PID_SpeedMode has none here, so no unit answers to it.
namespace VelmeTro.HardwareModel
{
	public static class IV
	{
		public const int IV_Control = (int)IID.IID_BASIC_CONTROL_VALUE, IV_BasicState = (int)IID.IID_BASIC_CONTROL_STATE,
			IV_Properties = (int)IID.IID_PROPERTIES, IV_Velocity = (int)IID.IID_BASIC_CONTROL_VALUE_VELOCITY,
			IV_LimitControl = (int)IID.IID_LIMIT_CONTROL_VALUE, IV_HaltControl = (int)IID.IID_HALT_CONTROL_VALUE,
			IV_DirectedAsyncControl = (int)IID.IID_DIRECTED_CONTROL_VALUE_ASYNC;
	}

	public static class MCID
	{
		public const int MCID_LengthMikrometer = (int)EMetricsId.METRICS_MICRONS, MCID_NoA_Magnification = (int)EMetricsId.METRICS_DIMENSIONLESS;
	}

	public static class PIV { public const int PID_SpeedMode = -1; }
	public static class PIV_NOSEPIECE { public const int PID_Array_Objectives = (int)MICPROPID.PROP_OBJECTIVES; }
	public static class PIV_OBJECTIVE { public const int PID_Double_Magnification = (int)MICPROPID.PROP_MAGNIFICATION; }
	public static class PIV_TURRET { public const int PID_Array_FilterCube = (int)MICPROPID.PROP_ILTURRET_CUBES; }
	public static class PIV_FILTERCUBE { public const int PID_String_FilterCubeDetails = (int)MICPROPID.PROP_ILTURRET_CUBE; }
}
