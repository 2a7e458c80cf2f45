namespace VelmeTro.HardwareModel
{
	/// <summary>
	/// Interface ids under the names the framework's microscope model (part 015) uses; the values are those of IID.
	/// </summary>
	public static class IntType
	{
		public const int CONTROL = (int)IID.IID_BASIC_CONTROL_VALUE;
		public const int PROPERTY = (int)IID.IID_PROPERTIES;
		public const int EVENT = (int)IID.IID_EVENT_SOURCE;
		public const int CONTRAST = (int)IID.IID_MICROSCOPE_CONTRASTING_METHODS;
		public const int SHEAR = (int)IID.IID_MICROSCOPE_SHEARING;
		public const int ILSHEAR = (int)IID.IID_MICROSCOPE_IL_SHEARING;
	}

	/// <summary>
	/// States of an asynchronous move under the framework's names; the values are those of AsyncResult.EState.
	/// </summary>
	public enum TIdxxState
	{
		TIdST_Laufend = AsyncResult.EState.INPROGRESS
	}

	/// <summary>The state of a running move under the framework's name; the value is that of AsyncResult.EState.</summary>
	public enum AsyncResultConstants
	{
		eActive = AsyncResult.EState.INPROGRESS
	}

	/// <summary>The state of a move as AsyncResult.GetState reports it, under the framework's name.</summary>
	public static class HardwareObjectState
	{
		public const int BUSY = (int)AsyncResult.EState.INPROGRESS;
	}

	/// <summary>Metrics converter ids under the framework's names; the values are those of EMetricsId.</summary>
	public static class MetricUnits
	{
		public const int MetricsConverter_um = (int)EMetricsId.METRICS_MICRONS;
	}

	/// <summary>Unit types of a stereo microscope under the framework's names; the values are those of TID.</summary>
	public enum KindOfActors
	{
		ZStage = TID.MICROSCOPE_ZDRIVE,
		ZFineStage = TID.MICROSCOPE_ZDRIVE_FINE,
		Zoom = TID.MICROSCOPE_MOTORZOOM,
		Magnification = TID.MICROSCOPE_MAGNIFICATION_CHANGER,
		Aperture = TID.MICROSCOPE_IRIS_DIAPHRAGM
	}

	public enum KindOfUnits
	{
		PortExt = TID.MICROSCOPE_PORT_MAGNIFICATION_CHANGER
	}

	namespace ControlModel
	{
		/// <summary>Control interface ids under the framework's names; the values are those of IID.</summary>
		public enum InterfaceID : uint
		{
			I_BCS = IID.IID_BASIC_CONTROL_STATE,
			I_HCV = IID.IID_HALT_CONTROL_VALUE,
			I_DCVA = IID.IID_DIRECTED_CONTROL_VALUE_ASYNC
		}
	}
}
