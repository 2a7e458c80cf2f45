using HardwareSim;
using System.Runtime.CompilerServices;

namespace VelmeTro.HardwareModel
{
	/// <summary>
	/// Unit type ids under the names the framework's microscope model (part 015) looks components up
	/// by; the values are those of TID. OBJECTIVE, AP1, MAG and PAT are units of other stands (DMFSC
	/// objective unit, tube, DM magnification and its PAT sub-unit); the simulated stand has none.
	/// </summary>
	public partial class Unit
	{
		public const int NOSEPIECE = (int)TID.MICROSCOPE_NOSEPIECE;
		public const int OBJECTIVE = (int)TID.MICROSCOPE_LENS;
		public const int MAGCHANGER = (int)TID.MICROSCOPE_MAGNIFICATION_CHANGER;
		public const int AP1 = (int)TID.MICROSCOPE_PORTS;
		public const int ZOOM = (int)TID.MICROSCOPE_MOTORZOOM;
		public const int VIS = (int)TID.MICROSCOPE_VISUAL_ZOOM;
		public const int VID = (int)TID.MICROSCOPE_VIDEO_ZOOM;
		public const int MAG = (int)TID.MICROSCOPE_CONDENSER;
		public const int PAT = (int)TID.MICROSCOPE_CONDENSER_TURRET;

		static readonly ConditionalWeakTable<SimUnit, object> uniqueIds = new ConditionalWeakTable<SimUnit, object>();
		static int lastUniqueId;

		/// <summary>
		/// A number that tells this unit apart from every other unit of the session.
		/// </summary>
		public int UniqueId
		{
			get
			{
				lock (uniqueIds)
				{
					return (int)uniqueIds.GetValue(Sim, s => ++lastUniqueId);
				}
			}
		}
	}

	/// <summary>
	/// Stand and tube property ids under the framework's names; the values are those of MICPROPID
	/// where it has them (stand name, firmware block). The tube's current zoom information is not
	/// among MICPROPID's ids (the simulated stand has no tube), so it takes the two ids after the
	/// tube block.
	/// </summary>
	public enum PID
	{
		PROP_STAND_VERSIONTYPE = MICPROPID.PROP_STAND_NAME,
		PROP_STAND_FIRMWAREVERSION = MICPROPID.PROP_FIRMWARE,
		PROP_TUBE_CUR_ZOOMINFO = MICPROPID.PROP_VISUAL_TUBE + 1,
		PROP_TUBE_CUR_NATIVE = MICPROPID.PROP_VISUAL_TUBE + 2
	}

	/// <summary>
	/// Metrics converter ids of the controls under the framework's names; the zoom factor is a
	/// dimensionless converter (EMetricsId).
	/// </summary>
	public static class ControlBase
	{
		public enum METRICCONVERTERTID
		{
			CONVERTERZOOM_MY = EMetricsId.METRICS_DIMENSIONLESS
		}
	}

	public partial class LimitControlValue
	{
		public int MinControlValue() { return Sim.LowLimit; }
		public int MaxControlValue() { return Sim.HighLimit; }
	}
}
