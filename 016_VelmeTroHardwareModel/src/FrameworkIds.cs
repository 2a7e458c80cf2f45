namespace VelmeTro.HardwareModel
{
	/// <summary>
	/// Interface ids under the names the framework's microscope model (part 015) uses; the values are those of IID.
	/// </summary>
	public enum IntType
	{
		CONTROL = IID.IID_BASIC_CONTROL_VALUE,
		PROPERTY = IID.IID_PROPERTIES,
		EVENT = IID.IID_EVENT_SOURCE,
		CONTRAST = IID.IID_MICROSCOPE_CONTRASTING_METHODS,
		SHEAR = IID.IID_MICROSCOPE_SHEARING,
		ILSHEAR = IID.IID_MICROSCOPE_IL_SHEARING
	}

	/// <summary>
	/// Stand property ids under the names the framework's microscope model (part 015) uses; the values are those
	/// of MICPROPID: the firmware list, the stand's name, and for the tube the port state and its info.
	/// </summary>
	public enum PID
	{
		PROP_STAND_FIRMWAREVERSION = MICPROPID.PROP_FIRMWARE,
		PROP_STAND_VERSIONTYPE = MICPROPID.PROP_STAND_NAME,
		PROP_TUBE_CUR_ZOOMINFO = MICPROPID.PROP_PORTS_STATE_INFO,
		PROP_TUBE_CUR_NATIVE = MICPROPID.PROP_PORTS_STATE,
		// HardwareHelper (the old API's names): an objective's or port's magnification, numerical aperture and
		// type, and the unit types of a coded or motorised nosepiece
		PID_Magnification = MICPROPID.PROP_MAGNIFICATION,
		PID_PortMagnification = MICPROPID.PROP_MAGNIFICATION,
		PID_NumericAperture = MICPROPID.PROP_APERTURE,
		PID_ObjectiveClass = MICPROPID.PROP_OBJECTIVE_TYPE,
		TID_ATLUNIT_NOSEPIECE_CODED = TID.MICROSCOPE_CODED_UNIT,
		TID_ATLUNIT_NOSEPIECE_MOTORIZED = TID.MICROSCOPE_MOTORIZED_UNIT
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

	/// <summary>Metrics converter ids of the zoom/tube controls under the framework's names ("MY": µ, so microns).</summary>
	public static class ControlBase
	{
		public enum METRICCONVERTERTID
		{
			CONVERTERZOOM_MY = EMetricsId.METRICS_MICRONS
		}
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
}
