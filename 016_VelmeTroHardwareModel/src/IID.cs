/*
 * Assigns numeric interface identifiers, grouped into hexadecimal bands for basic controls,
 * microscope features, autofocus and tests. Each band has a double-underscore START marker equal
 * to its lowest member and a MAX marker above its highest member. Members are not listed in
 * numeric order, so a member's band follows from its value and not from its position.
 */
using ahm;

namespace VelmeTro.HardwareModel
{
    public enum IID
    {
        /// <summary>
        /// The MAX marker lies above the band's top member, 0x9003 against 0x9001. So value &gt;=
        /// START and value &lt; MAX covers every member of the band.
        /// </summary>
        __TEST_IID_MAX = 0x9003,
        IID_TEST_CONFIGURE = 0x9001,
        IID_TEST_HARDWARE_FAILURE = 0x9000,
        /// <summary>
        /// This shares 0x9000 with IID_TEST_HARDWARE_FAILURE. C# allows duplicate enum values, and
        /// converting 0x9000 to a name may return either one.
        /// </summary>
        __TEST_IID_START = 0x9000,
        __IID_AUTOFOCUS_MAX = 0x3110,
        IID_DCAUTOFOCUS_INIT = 0x3101,
        IID_AUTOFOCUS = 0x3100,
        __IID_AUTOFOCUS_START = 0x3100,
        __MICROSCOPE_IID_MAX = 0x1021,
        IID_MICROSCOPE_FILES_OBJECTIVE = 0x1015,
        IID_MICROSCOPE_CONTRASTING_METHODS_UPDATE = 0x101e,
        IID_MICROSCOPE_IL_TURRET_RFID_SETUP = 0x101d,
        IID_MICROSCOPE_DVM_AUTOFOCUS = 0x101c,
        IID_MICROSCOPE_ZOOM_CALIBRATION = 0x1016,
        /// <summary>
        /// Although it sits among the microscope entries, 0x116 falls inside the basic band
        /// 0x100–0x121, as does 0x115.
        /// </summary>
        IID_LOGGING = 0x116,
        IID_LIMIT_SWITCHES = 0x115,
        IID_MICROSCOPE_SEQUENCER_CONTROL = 0x1013,
        /// <summary>
        /// The values 0x11 and 0x12 lie below every band start.
        /// </summary>
        IID_SESSION = 0x11,
        IID_ALL_SESSIONS = 0x12,
        IID_MICROSCOPE_SEQUENCER_TIMESTAMPS = 0x1012,
        IID_MICROSCOPE_SCENE_SEQUENCE = 0x1011,
        IID_MICROSCOPE_REFLECTION = 0x100d,
        IID_MICROSCOPE_IL_FAST_FILTER_WHEEL_CALIBRATION = 0x100c,
        IID_MICROSCOPE_TIRF_APERTURE = 0x100a,
        IID_MICROSCOPE_TIRF_AZIMUTH = 0x1009,
        IID_MICROSCOPE_TIRF_CALIBRATION = 0x1008,
        IID_MICROSCOPE_IL_SHEARING = 0x1007,
        IID_MICROSCOPE_SHEARING = 0x1006,
        IID_MICROSCOPE_CONTRASTING_METHODS_LOOKAHEAD = 0x1004,
        IID_MICROSCOPE_MEMORY = 0x1003,
        IID_MICROSCOPE_CONTRASTING_METHODS = 0x1000,
        __MICROSCOPE_IID_START = 0x1000,
        __IID_BASIC_MAX = 0x121,
        IID_DELTA_CONTROL_VALUE_SPECIAL = 0x11d,
        IID_BASIC_CONTROL_VALUE_ACCELERATION = 0x11c,
        IID_DELTA_CONTROL_VALUE_ASYNC = 0x11b,
        IID_PROPERTY_ID_NAMES = 0x11a,
        IID_BASIC_CONTROL_VALUE_HYSTERESIS_CORRECTED = 0x119,
        IID_DIRECTED_CONTROL_VALUE_ASYNC_VELOCITY = 0x114,
        IID_ALTERNATING_CONTROL_INITS = 0x113,
        IID_PROPERTIES_UI = 0x112,
        IID_BASIC_CONTROL_VALUE_SPECIAL = 0x111,
        IID_DEFINED_CONTROL_VALUES = 0x110,
        IID_ADVANCED_EVENT_SOURCE = 0x10f,
        /// <summary>
        /// 270 is 0x10E, which fills the gap between 0x10D and 0x10F.
        /// </summary>
        IID_FACTORY_SETTINGS = 270,
        IID_BASIC_CONTROL_VALUE_ASYNC = 0x10d,
        IID_DIRECTED_CONTROL_VALUE_ASYNC = 0x10c,
        IID_HALT_CONTROL_VALUE = 0x10b,
        IID_BASIC_CONTROL_STATE = 0x10a,
        IID_LIMIT_CONTROL_VALUE = 0x109,
        IID_BASIC_CONTROL_VALUE_VELOCITY = 0x108,
        IID_DELTA_CONTROL_VALUE = 0x107,
        IID_EVENT_SOURCE = 0x106,
        IID_SNAPSHOTS = 0x105,
        IID_PROPERTIES = 260,
        IID_BASIC_CONFIGURATION = 0x103,
        IID_AUTO_CALIBRATION = 0x102,
        IID_BASIC_CALIBRATION = 0x101,
        IID_BASIC_CONTROL_VALUE = 0x100,
        __IID_BASIC_START = 0x100,
        IID_ORIGINAL_DRIVER_INFO = 0x16,
        IID_DYNAMIC_UNITS = 0x15,
        IID_INIT_STATE = 20,
        IID_DRIVER_INFO = 0x10,
        /// <summary>
        /// 0x3200 lies above the autofocus MAX of 0x3110, outside every bracketed band.
        /// </summary>
        IID_HWTSURROGATE = 0x3200,
        IID_MICROSCOPE_EXACT_ZFOCUS = 0x1017
    }
}
