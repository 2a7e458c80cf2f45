namespace VelmeTro.HardwareModel
{
	/// <summary>
	/// Components ( usually motorized ) for microscopes.
	/// </summary>
	public enum MICPROPID {
		/// <summary>
		/// Ids are grouped by component: the high byte picks the group and the low bits pick an
		/// item, e.g. 0x0100 stand, 0x0101 stand article code.
		/// </summary>
		PROP_STAND							= 0x0100,
		PROP_STAND_ARTICLE_CODE				= 0x0101,
		PROP_STAND_ORDER_NUMBER				= 0x0102,
		PROP_STAND_SERIAL_NUMBER			= 0x0103,
		PROP_STAND_ASSEMBLY_QUARTER			= 0x0104,
		PROP_STAND_CONSTRUCTION_STATE		= 0x0105,
		PROP_STAND_DATE				        = 0x0106,
		PROP_STAND_NAME				        = 0x0107,
		PROP_STAND_METHODS			        = 0x0108,
		PROP_STAND_ACT_METHOD				= 0x0109,
		PROP_STAND_METHOD_PAR			    = 0x010A,
		PROP_STAND_INFO_DATA				= 0x010B,
		PROP_STAND_PROTECTED				= 0x010C,
		PROP_STAND_ALLOW_OPERATING_CONTROLS	= 0x010D,

		/// <summary>
		/// Firmware group, 0x02xx.
		/// </summary>
		PROP_FIRMWARE						= 0x0200,
		PROP_FIRMWARE_MODULE_NAME			= 0x0201, // Name of firmware module, e.g. "2301:04", "2301:05"
		PROP_FIRMWARE_MODULE_VERSION		= 0x0202, // Firmware module version, e.g. "V1.00", "V1.03", "V1.06"

		/// <summary>
		/// Adapting lens group, 0x09xx.
		/// </summary>
		PROP_ADAPTING_LENS					= 0x0900, // Adapting lens
		/// <summary>
		/// Magnification factor runs from 0 to 2550.
		/// </summary>
		PROP_ADAPTING_LENS_FIXPOS1			= 0x0901, // Adapting lens fixpos 1 with mag factor from 0 - 2550
		PROP_ADAPTING_LENS_FIXPOS2			= 0x0902, // Adapting lens fixpos 2 with mag factor from 0 - 2550
		/// <summary>
		/// The bypass state is given as a string.
		/// </summary>
		PROP_ADAPTING_LENS_BYPASS			= 0x0903, // Adapting lens bypass is open as string

		/// <summary>
		/// Nosepiece group 0x10xx; the objective properties below belong to it.
		/// </summary>
		PROP_NOSEPIECE						= 0x1000,
		PROP_OBJECTIVES						= 0x1001,
		PROP_OBJECTIVE						= 0x1002,
		PROP_MAGNIFICATION					= 0x1003,
		PROP_ARTICLE_NO						= 0x1004,
		PROP_APERTURE						= 0x1005,
		PROP_METHODS						= 0x1006,
		PROP_OBJECTIVE_TYPE					= 0x1007,
		PROP_CONDENSER_TURRET_POSITION		= 0x1008,
		PROP_DIC_TURRET_POSITION			= 0x1009,
		PROP_FIELD_DIA_TL					= 0x100A,
		PROP_APERTURE_DIA_TL				= 0x100B,
		PROP_FIELD_DIA_IL					= 0x100C,
		PROP_APERTURE_DIA_IL				= 0x100D,
		/// <summary>
		/// Kept so the value stays reserved; the hardware list marks it obsolete.
		/// </summary>
		PROP_LAMP_INTENSITY					= 0x100E,	// obsolete
		PROP_STEPWIDTH						= 0x100F,
		PROP_ADJUST							= 0x1010,
		PROP_PARFOCALITY					= 0x1011,
		PROP_NOSEPIECE_MODE_DRY_IMM			= 0x1012,
		PROP_NOSEPIECE_MODE_AUTO_LOWERZ	= 0x1013,
		PROP_STEP_MODE						= 0x1014,
		PROP_OBJECTIVE_TYPE_COMBI_FLAG		= 0x1015, // flag if currently an combi objective is installed. In case of true you can use both methods: transmitted and reflected LowerZ
		PROP_OBJECTIVE_SPECIALTIES			= 0x1016,
		PROP_OBJECTIVE_FORCE_AUTO_LOWERZ	= 0x1017,

		/// <summary>
		/// Incident light turret group 0x11xx, for fluorescence cubes.
		/// </summary>
		PROP_ILTURRET						= 0x1100,
		PROP_ILTURRET_CUBES					= 0x1101,
		PROP_ILTURRET_CUBE					= 0x1102,
		PROP_ILTURRET_CUBE_NAME				= 0x1103,
		PROP_ILTURRET_CUBE_DAZZLEPROTECTION	= 0x1104,
		PROP_ILTURRET_DAZZLEPROTECTION_MODE	= 0x1105,
		PROP_ILTURRET_CUBE_METHODS			= 0x1106,
		PROP_ILTURRET_SHUTTER_MODE			= 0x1107, // obsolete
		PROP_ILTURRET_CUBE_SPECIALTIES		= 0x1108, // DIC & Fluo
		/// <summary>
		/// Value is a bit mask, not an index.
		/// </summary>
		PROP_ILTURRET_CUBE_FILTERSET		= 0x1109, // bit-mask

		/// <summary>
		/// Wavelength entries start at 0x1110, leaving 0x110A to 0x110F unused.
		/// </summary>
		PROP_ILTURRET_CUBE_EXCITER_WAVELENGTH_MIN			= 0x1110, // Beleuchtungsspektrum-Start (Anregung)
		PROP_ILTURRET_CUBE_EXCITER_WAVELENGTH_MAX			= 0x1111, // Beleuchtungsspektrum-Ende  (Anregung)
		PROP_ILTURRET_CUBE_BEAMSPLITTER_WAVELENGTH			= 0x1112, // Grenze Teiler-Spektum      (Anregung)
		PROP_ILTURRET_CUBE_EMITTER_WAVELENGTH_MIN			= 0x1113, // Beobachtungsspektrum-Start (Messlicht)
		PROP_ILTURRET_CUBE_EMITTER_WAVELENGTH_MAX			= 0x1114, // Beobachtungsspektrum-Ende  (Messlicht)
		PROP_ILTURRET_CUBE_EMITTER_BANDS					= 0x1115, // Beobachtungbänder          (Messlich)
		PROP_ILTURRET_CUBE_EXCITER_WAVELENGTH_BANDS			= 0x1116, // Belechtungsbänder          (Anregung)
		PROP_ILTURRET_CUBE_BEAMSPLITTER_WAVELENGTHES		= 0x1117, // Teilerbänder               (Anregung)
		PROP_ILTURRET_CUBE_EMITTER_WAVELENGTH_BANDS			= 0x1118, // Beobachtungsbänder         (Messlich)

		/// <summary>
		/// Comparison bridge group begins at 0x1140.
		/// </summary>
		PROP_COMPARISON_BRIDGE						= 0x1140,
		PROP_COMPARISON_DIA_LEFT					= 0x1141,
		PROP_COMPARISON_DIA_RIGHT					= 0x1142,
		PROP_COMPARISON_BRIDGE_MASTER				= 0x1143,
		PROP_COMPARISON_SYNC						= 0x1144,
		PROP_COMPARISON_SYNC_FAST_MODE				= 0x1145,


		// Changer
		PROP_MAGCHANGER						= 0x1180,
		PROP_MAGCHANGER_PRISMS				= 0x1181,
		PROP_MAGCHANGER_PRISM				= 0x1182,
		PROP_MAGCHANGER_PRISM_NAME			= 0x1183,
		PROP_MAGCHANGER_PRISM_MAG			= 0x1184,
		PROP_MAGCHANGER_SETUP				= 0x1185,
		PROP_MAGCHANGER_LEFT_RIGHT_EQUAL	= 0x1186, // dragonfly left and right zero

		// condenser
		PROP_CONDENSER						= 0x1240,	// top condenser
		PROP_CONDENSER_NAME					= 0x1241, // name
		PROP_CONDENSER_TOP_AUTO_MAGNIFICATION= 0x1242, // without or with magnification detection
		/// <summary>
		/// Value 1 or 0 selects the prism changer mode.
		/// </summary>
		PROP_CONDENSER_TOP_MODE				= 0x1243, // mode of prism changer in top condenser, 1 .... merlin, 0 ...... akkord

		//IFW nosepiece changer
		PROP_IFW							= 0x1260,
		PROP_IFW_FILTERS					= 0x1261, // List of fluorcube depending magnetic filters
		PROP_IFW_FILTER						= 0x1262,  // item in list of mag filters
		PROP_IFW_FILTER_NAME				= 0x1263,  // filter name

		// PROP_TL_FILTER changer
		PROP_TL_FILTER						= 0x12A0,
		PROP_TL_FILTER_NAME					= 0x12A1,

		// PROP_IL_FAST_FILTER_WHEEL filter wheel
		PROP_IL_FAST_FILTER_WHEEL							= 0x12B0,
		PROP_IL_FAST_FILTER_WHEEL_FILTERSET_NAME			= 0x12B1,
		PROP_IL_FAST_FILTER_WHEEL_FILTERS_SETUP				= 0x12B2,
		/// <summary>
		/// The wheel's list of filters; each entry has a name, a type and a type index.
		/// </summary>
		PROP_IL_FAST_FILTER_WHEEL_FILTERS					= 0x12B3,  // filters of wheel
		PROP_IL_FAST_FILTER_WHEEL_FILTER_NAME				= 0x12B4,  // filter name
		PROP_IL_FAST_FILTER_WHEEL_FILTER_TYPE				= 0x12B5,  // filter type
		PROP_IL_FAST_FILTER_WHEEL_FILTER_TYPE_INDEX			= 0x12B6,  // index for filter type

		// condenser turret
		PROP_CONDENSERTURRET				= 0x1200,  // Condensor Turret avail current set
		PROP_CONDENSERTURRET_PRISMS			= 0x1201,  // Condensor Turret avail prisms
		PROP_CONDENSERTURRET_PRISM			= 0x1202,  // Condensor Turret prism available
		PROP_CONDENSERTURRET_PRISM_NAME		= 0x1203,  // Condensor Turret prism name

		// dic turret
		PROP_DICTURRET						= 0x1300, // Dic Turret avail current set
		PROP_DICTURRET_PRISMS				= 0x1301, // Dic Turret avail prisms
		PROP_DICTURRET_PRISM				= 0x1302, // Dic Turret prism available
		PROP_DICTURRET_PRISM_NAME			= 0x1303, // Dic Turret prism name

		// footswitches
		PROP_FKEYS_GROUP					= 0x1400,
		PROP_FKEYS							= 0x1401,
		PROP_FKEY_NAME						= 0x1402,
		PROP_FKEY_FUNCTION					= 0x1403,
		PROP_FKEY_CONTROLLED_DEVICE			= 0x1404,

		PROP_FOOTSWITCHES					= 0x1405,
		PROP_FOOTSWITCH						= 0x1406,
		PROP_FOOTSWITCH_LEFT_PEDAL			= 0x1407,
		PROP_FOOTSWITCH_RIGHT_PEDAL			= 0x1408,
		PROP_FOOTSWITCH_PEDAL_DEVICE			= 0x1409,
		PROP_FOOTSWITCH_PEDAL_FUNCTION			= 0x140A,

		// function wheels
		PROP_FWHEELS						= 0x1420,
		PROP_FWHEEL							= 0x1421,
		PROP_FWHEEL_CONTROLLED_DEVICE		= 0x1422,
		PROP_FWHEEL_FUNCTION				= 0x1423,
		PROP_FWHEEL_FINE_RESOLUTION			= 0x1424,
		PROP_FWHEEL_COARSE_RESOLUTION		= 0x1425,
		PROP_FWHEEL_SELECTED_RESOLUTION		= 0x1426,
		PROP_FWHEEL_DIRECTION				= 0x1427,
		PROP_FWHEEL_UPPER_LIMIT				= 0x1428,
		PROP_FWHEEL_LOWER_LIMIT				= 0x1429,

		// Widefield ports
		PROP_PORTS						= 0x1500,
		PROP_ERGOTUBE					= 0x1501,
		PROP_COAX						= 0x1502,
		PROP_PORTS_PORT					= 0x1503,
		PROP_PORTS_PORT_NAME			= 0x1504,
		PROP_PORTS_STATES				= 0x1505,
		PROP_PORTS_STATE				= 0x1506,
		PROP_PORTS_STATE_INFO			= 0x1507,
		PROP_PORTS_PORTS				= 0x1508,
		PROP_PORTS_NUM_PORTS			= 0x1509,
		PROP_PORTS_NUM_STATES			= 0x150A,
		PROP_PORTS_PORT_CAMERA_INFO		= 0x150B,
		PROP_YTUBE						= 0x150C,
		PROP_ULTRALOWTUBE				= 0x150D,

		PROP_SIDEPORTS					= 0x1540,
		PROP_SIDEPORTS_PRISMS			= 0x1541,
		PROP_SIDEPORTS_PRISM			= 0x1542,
		PROP_SIDEPORTS_PRISM_NAME		= 0x1543,
		PROP_SIDEPORTS_NUM_PRISMS		= 0x1544,

		PROP_BOTTOMPORT					= 0x1560,

		// Z drive
		PROP_ZDRIVE							= 0x1600,
		PROP_ZDRIVE_THRESHOLD_LIMIT_MODE	= 0x1601,

		// stage
		PROP_STAGE					= 0x1640,
		PROP_STAGE_ORIENTATION		= 0x1641,
		PROP_STAGE_START_POSITION	= 0x1642,



		// method memory
		PROP_MEM						= 0x1440,
		PROP_MEM_MEMORY					= 0x1441,
		PROP_MEM_OBJECTIVE_NO			= 0x1442,
		PROP_MEM_METHOD					= 0x1443,
		PROP_MEM_CUBE_NO				= 0x1444,
		PROP_MEM_XML_DESCRIPTION		= 0x1445,


		PROP_TL_IL_LAMP_SWITCH						= 0x1460,
		PROP_TL_IL_LAMP_SWITCH_BEHAVIOUR			= 0x1461,

		/// <summary>
		/// Laser 0x1660 and TIRF 0x1680 are separate groups.
		/// </summary>
		PROP_LASER							= 0x1660,
		PROP_LASER_WAVELENGTH				= 0x1661,

		PROP_TIRF							= 0x1680,
		PROP_TIRF_SCANNER_CHANNEL_CENTER_POS	= 0x1681,
		PROP_TIRF_IMM_COVERSLIP_REFRACTION_INDEX = 0x1682,
		PROP_TIRF_CULTURE_MEDIUM_REFRACTION_INDEX = 0x1683,
		PROP_TIRF_PENETRATION_DEPTHS			 = 0x1684,
		PROP_TIRF_COLLIMATOR_SYNCHRONIZED_MODE   = 0x1685,
		PROP_TIRF_LASER_WAVELENGTH               = 0x1686,
		PROP_TIRF_INCIDENT_ANGLE                 = 0x1687,
		PROP_TIRF_LASER_CENTER                   = 0x1688,
		PROP_TIRF_SMARTMOVE_MODE                 = 0x1689,
	}

	/// <summary>
	/// Property types for the microscope.
	/// </summary>
	public enum PROPTYPEID 
	{
		/// <summary>
		/// The type tag says how to read a property value; PROP_TYPE_PROPERTIES holds nested
		/// properties and PROP_TYPE_ARRAY holds a list.
		/// </summary>
		PROP_TYPE_UNKNOWN	= 0,
		PROP_TYPE_STRING	= 1,
		PROP_TYPE_INT		= 2,
		PROP_TYPE_FLOAT		= 3,
		PROP_TYPE_BOOL		= 4,
		PROP_TYPE_PROPERTIES= 5,
		PROP_TYPE_ARRAY = 6
	}
}
