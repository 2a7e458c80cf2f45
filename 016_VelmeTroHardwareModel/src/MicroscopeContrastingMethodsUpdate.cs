/*
 * Holds a native MicroscopeContrastingMethodsUpdate pointer, null when built without one. Also
 * defines shared enumerations for measurement units, limit switches, initialization states,
 * microscope value ids, error codes and error classes.
 */
namespace VelmeTro.HardwareModel
{
	using global::System;
	using global::System.Collections;
	using global::System.Runtime.CompilerServices;
	using global::System.Runtime.InteropServices;
	using ahm;

	public partial class MicroscopeContrastingMethodsUpdate
	{
		public unsafe MicroscopeContrastingMethodsUpdate(ahm.MicroscopeContrastingMethodsUpdate* pnogcMicroscopeContrastingMethodsUpdate)
		{ m_pnogcMicroscopeContrastingMethodsUpdate = pnogcMicroscopeContrastingMethodsUpdate; }

		public unsafe MicroscopeContrastingMethodsUpdate()
		{ m_pnogcMicroscopeContrastingMethodsUpdate = null; }

		private unsafe ahm.MicroscopeContrastingMethodsUpdate* m_pnogcMicroscopeContrastingMethodsUpdate;
	}


	public enum EMetricsId
	{
		/// <summary>
		/// One above the highest unit id, 11, so it can serve as an exclusive bound.
		/// </summary>
		METRIX_MAX = 12,
		METRICS_MICRONS_PER_SECOND_SQUARED = 11,
		METRICS_DEGREES_CELCIUS = 10,
		METRICS_DEGREES = 9,
		METRICS_LINEPAIR_PER_MILLIMETERS = 8,
		METRICS_DEGREES_KELVIN = 7,
		METRICS_MICRONS_PER_SECOND = 6,
		METRICS_MACH = 5,
		METRICS_LIGHTYEARS = 4,
		METRICS_DIMENSIONLESS = 3,
		METRICS_VOLTAGE = 2,
		METRICS_MICRONS = 1,
		METRICS_NONE = 0,
	}

	public enum ELimitSwitchId
	{
		LIMIT_SWITCH_MAX = 4097,
		LIMIT_SWITCH_MIN = 4096,
	}

	public enum EInitState
	{
		/// <summary>
		/// Both states other than none and initialized are negative, so a check for a value below
		/// zero catches either one.
		/// </summary>
		INIT_STATE_DISCONNECTED = -2,
		INIT_STATE_INUSE = -1,
		INIT_STATE_INIT = 1,
		INIT_STATE_NONE = 0,
	}

	public enum EMicrocopeDefinedValueIds
	{
		/// <summary>
		/// The bounds 4096 and 4100 bracket the three real ids 4097 to 4099, so a valid id lies
		/// strictly between them.
		/// </summary>
		__MICROSCOPE_DEFINED_VALUE_MAX = 4100,
		MICROSCOPE_ZDRIVE_UPPER_THRESHOLD = 4099,
		MICROSCOPE_ZDRIVE_LOWER_THRESHOLD = 4098,
		MICROSCOPE_ZDRIVE_FOCUS = 4097,
		__MICROSCOPE_DEFINED_VALUE_START = 4096,
	}

	public enum EErrorCode
	{
		// "in motion" of the old hardware API (HardwareHelper); the simulated device never reports it
		ERR_IN_MOTION = ERROR_CODE_MAX + 1,
		/// <summary>
		/// ERR_IN_MOTION above is defined as this value plus one, giving 11; changing this value
		/// moves that code as well.
		/// </summary>
		ERROR_CODE_MAX = 10,
		ERROR_CODE_LOADING_DRIVER_FAILED = 9,
		ERROR_CODE_MANUAL_INTERACTION_NEEDED = 8,
		ERROR_CODE_ACCESS_INVALID = 7,
		ERROR_CODE_UNSUPPORTED = 6,
		ERROR_CODE_UNIT_NOT_DETECTED = 5,
		ERROR_CODE_TIMEOUT = 4,
		ERROR_CODE_HARDWARE_FAILURE = 3,
		ERROR_CODE_PARAMETER_INVALID = 2,
		ERROR_CODE_IID_INVALID = 1,
		ERROR_CODE_UNIT_NOT_INITIALIZED = 0,
		ERROR_CODE_UNDEF = -1,
	}

	public enum EErrorClass
	{
		/// <summary>
		/// ERROR_CLASS_UNDEF (-1) and this bound (5) lie outside the real classes 0 to 4.
		/// </summary>
		ERROR_CLASS_MAX = 5,
		ERROR_CLASS_SNAPSHOTS_ERROR = 4,
		ERROR_CLASS_INTERNAL_ERROR = 3,
		ERROR_CLASS_HARDWARE_ERROR = 2,
		ERROR_CLASS_COMMUNICATION_ERROR = 1,
		ERROR_CLASS_GENERAL_ERROR = 0,
		ERROR_CLASS_UNDEF = -1,
	}
}
