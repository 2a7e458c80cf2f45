namespace VelmeTro.HardwareModel
{
	/// <summary>
	/// Basic type ids and type ids for microscope wrapper extensions
	/// </summary>
	/// <group name="typeid">Type ids</group>
	public enum TID
	{
		/// <summary>
		/// These ids sit below every range declared in this enum, from __BASIC_START (256) upward,
		/// so they fall inside none of them.
		/// </summary>
		FOLDER									= 16,
		/// <summary>
		/// The values 16..19 run consecutively. A new member in this group would take 20, which is
		/// still below __BASIC_START.
		/// </summary>
		SHARED									= 17,
		REMOTE									= 18,
		/// <summary>
		/// The last of the low ids. Keep new low ids below 256, or they collide with CALIBRATABLE
		/// and the basic range.
		/// </summary>
		DYNAMIC_UNITS							= 19,

		#region Basic type ids (256..258)
		/// <summary>
		/// First type id in range for basic type ids
		/// </summary>
		__BASIC_START							= 256,
		/// <summary>
		/// Type id to check if wrapper uses data from a calibration file
		/// </summary>
		CALIBRATABLE							= 256,
		/// <summary>
		/// Type id to check if wrapper settings can be changed in the tool files
		/// </summary>
		CONFIGURABLE							= 257,
		/// <summary>
		/// Type id to check if wrapper is an emulation of a hardware unit
		/// </summary>
		EMULATED								= 258,
		/// <summary>
		/// Last type id in range for basic type ids
		/// </summary>
		__BASIC_MAX								= 259,
		#endregion

		#region MICROSCOPE type ids (4096..4332)
		/// <summary>
		/// First type id in range for microscope extension type ids
		/// </summary>
		__MICROSCOPE_START						= 4096,
		/// <summary>
		/// Type id to access microscope object
		/// </summary>
		MICROSCOPE								= 4096,
		#endregion

		/// <summary>
		/// At 12800 this id lies outside the autofocus range 12544..12546 declared below, so a test
		/// against the __AUTOFOCUS_START.._MAX bounds does not match it. Every member has an
		/// explicit value, so where it sits in the source has no effect on its number.
		/// </summary>
		HWTSURROGATE							= 12800,

		/// <summary>
		/// Accessing platform autofocus hardware components
		/// </summary>
		__AUTOFOCUS_START						= 12544,
		/// <summary>
		/// AUTOFOCUS shares 12544 with __AUTOFOCUS_START. C# allows duplicate enum values, so
		/// Enum.GetName or ToString on 12544 may return either name. Compare by value rather than
		/// by name.
		/// </summary>
		AUTOFOCUS								= 12544,
		/// <summary>
		/// This is the last autofocus id. __AUTOFOCUS_MAX is 12546, one past it, so the upper bound
		/// is exclusive. A new autofocus id would take 12546 and push the max to 12547.
		/// </summary>
		CMS_AUTOFOCUS							= 12545,
		/// <summary>
		/// Last type id in range for autofocus extension type ids
		/// </summary>
		__AUTOFOCUS_MAX							= 12546,
		#region MICROSCOPE unit type ids (4097..4332)
		/// <summary>
		/// The unit ids start at 4097, right after MICROSCOPE (4096), which shares its value with
		/// __MICROSCOPE_START. MICROSCOPE therefore falls inside the range while still being
		/// separate from every unit id.
		/// </summary>
		MICROSCOPE_UNIT							= 4097,
		MICROSCOPE_MOTORIZED_UNIT				= 4098,
		MICROSCOPE_CODED_UNIT					= 4099,
		MICROSCOPE_NOSEPIECE					= 4100,
		MICROSCOPE_ZDRIVE						= 4101,
		MICROSCOPE_TL_AXIS						= 4102,
		MICROSCOPE_IL_AXIS						= 4103,
		MICROSCOPE_IL_TURRET					= 4104,
		MICROSCOPE_APERTURE_DIAPHRAGM			= 4105,
		MICROSCOPE_FIELD_DIAPHRAGM				= 4106,
		MICROSCOPE_CONDENSER					= 4107,
		MICROSCOPE_CONDENSER_TURRET				= 4108,
		MICROSCOPE_SWITCHABLE_CONDENSER_TOP		= 4109,
		MICROSCOPE_FUNCTION_KEYS				= 4110,
		MICROSCOPE_POLARIZER					= 4111,
		MICROSCOPE_STAGE						= 4112,
		MICROSCOPE_LENS							= 4113,
		MICROSCOPE_TL_ADAPTING_LENS				= 4114,
		MICROSCOPE_SHUTTER						= 4115,
		MICROSCOPE_DIC_TURRET					= 4116,
		MICROSCOPE_SCREEN						= 4117,
		MICROSCOPE_TOUCHSCREEN					= 4118,
		MICROSCOPE_LAMP							= 4119,
		MICROSCOPE_TL_IL_LAMP_SWITCH			= 4120,
		MICROSCOPE_MAGNIFICATION_CHANGER		= 4121,
		MICROSCOPE_X_UNIT						= 4122,
		MICROSCOPE_Y_UNIT						= 4123,
		MICROSCOPE_Z_UNIT						= 4124,
		MICROSCOPE_COMPARISON_BRIDGE			= 4125,
		MICROSCOPE_LEFT_STAND					= 4126,
		MICROSCOPE_RIGHT_STAND					= 4127,
		MICROSCOPE_OBSERVATION_DIAPHRAGM		= 4128,
		MICROSCOPE_COLOUR_COMPENSATION			= 4129,
		MICROSCOPE_TURRET						= 4130,
		MICROSCOPE_INCIDENT_LIGHT_UNIT			= 4131,
		MICROSCOPE_TRANSMITTED_LIGHT_UNIT		= 4132,
		MICROSCOPE_TL_SHUTTER					= 4133,
		MICROSCOPE_IL_SHUTTER					= 4134,
		/// <summary>
		/// This is numbered inside the microscope unit range despite the different prefix. A range
		/// test on the value treats it the same as the MICROSCOPE_ units.
		/// </summary>
		STEREO_MICROSCOPE						= 4135,
		MICROSCOPE_DIAPHRAGM					= 4136,
		MICROSCOPE_IRIS_DIAPHRAGM				= 4137,
		MICROSCOPE_MOTORZOOM					= 4138,
		MICROSCOPE_FLUORESCENCE_UNIT			= 4139,
		MICROSCOPE_TL_APERTURE_DIAPHRAGM		= 4140,
		MICROSCOPE_TL_FIELD_DIAPHRAGM			= 4141,
		MICROSCOPE_IL_APERTURE_DIAPHRAGM		= 4142,
		MICROSCOPE_IL_FIELD_DIAPHRAGM			= 4143,
		MICROSCOPE_IL_ATTENUATOR				= 4144,
		MICROSCOPE_PORTS						= 4145,
		MICROSCOPE_TL_POLARIZER					= 4146,
		MICROSCOPE_MANUAL_UNIT					= 4147,
		MICROSCOPE_MANUAL_DIC_SLIDER			= 4148,
		MICROSCOPE_SLIDER						= 4149,
		MICROSCOPE_EXTERNAL_UNIT				= 4150,
		MICROSCOPE_CONTROLLER_BOARD				= 4151,
		MICROSCOPE_STAGE_LR_SYNC				= 4152,
		MICROSCOPE_ZDRIVE_LR_SYNC				= 4153,
		MICROSCOPE_COAXIAL_LIGHT_UNIT			= 4154,
		MICROSCOPE_OBLIQUE_LIGHT_UNIT			= 4155,
		MICROSCOPE_MEMORY_FUNCTION_UNIT			= 4156,
		MICROSCOPE_VIRTUAL_UNIT					= 4157,
		MICROSCOPE_ZDRIVE_FINE					= 4158,
		/// <summary>
		/// This member is also numbered inside the microscope unit range, even though its name
		/// lacks the prefix.
		/// </summary>
		MACROSCOPE								= 4159,
		MICROSCOPE_SIDEPORTS					= 4160,
		MICROSCOPE_BOTTOMPORT					= 4161,
		MICROSCOPE_SCREEN_CONTRAST				= 4162,
		MICROSCOPE_SCREEN_ILLUMINATION			= 4163,
		MICROSCOPE_IL_EXCITATION_MANAGER		= 4164,
		MICROSCOPE_IL_FAST_FILTERS				= 4165,
		MICROSCOPE_TL_FILTER					= 4166,
		MICROSCOPE_TL_FILTER1					= 4167,
		MICROSCOPE_TL_FILTER2					= 4168,
		MICROSCOPE_TL_MIRROR					= 4169,
		MICROSCOPE_IL_MIRROR					= 4170,
		MICROSCOPE_MIRROR						= 4171,
		MICROSCOPE_TIRF_UNIT					= 4172,
		MICROSCOPE_TIRF_POSITIONER				= 4173,
		MICROSCOPE_TIRF_COLLIMATOR				= 4174,
		MICROSCOPE_TIRF_LASER					= 4175,
		MICROSCOPE_LASER						= 4176,
		MICROSCOPE_TIRF_SAFETY_ATTENUATOR		= 4177,
		MICROSCOPE_TIRF_SHUTTER					= 4178,
		MICROSCOPE_TL_ATTENUATOR				= 4179,
		MICROSCOPE_TL_ISOCOL					= 4180,
		MICROSCOPE_LIGHT_UNIT					= 4181,
		MICROSCOPE_FUNCTION_WHEELS				= 4182,
		MICROSCOPE_HAND_CONTROL					= 4183,
		MICROSCOPE_STAGE_WELL_HANDLING			= 4184,
		MICROSCOPE_DUOPORT						= 4185,
		MICROSCOPE_VISUAL_ZOOM					= 4186,
		MICROSCOPE_VIDEO_ZOOM					= 4187,
		MICROSCOPE_IL_FAST_FILTER_WHEELS		= 4188,
		MICROSCOPE_IL_FAST_FILTER_WHEEL			= 4189,
		/// <summary>
		/// The longer names break the column alignment. The values still run on consecutively from
		/// 4189 to 4192.
		/// </summary>
		MICROSCOPE_IL_FAST_FILTER_WHEEL_ATTENUATOR	= 4190,
		MICROSCOPE_IL_FAST_FILTER_WHEEL_EXCITER	= 4191,
		MICROSCOPE_IL_FAST_FILTER_WHEEL_EMITTER	= 4192,
		MICROSCOPE_FOOT_CONTROL					= 4193,
		MICROSCOPE_CLS_SHUTTER					= 4194,
		MICROSCOPE_CONOSCOPY_UNIT				= 4195,
		MICROSCOPE_PORT_MAGNIFICATION_CHANGER	= 4196,
		MICROSCOPE_TL_CCIC_FILTER				= 4197,
		MICROSCOPE_UNIVERSAL_MANUAL_CONTROL		= 4198,
		MICROSCOPE_JOYSTICK						= 4199,
		MICROSCOPE_SMARTMOVE					= 4200,
		MICROSCOPE_SEQUENCER					= 4201,
		MICROSCOPE_SEQUENCING					= 4202,
		MICROSCOPE_SDCONFOCAL_UNIT				= 4203,
		MICROSCOPE_SDCONFOCAL_EXCITATION_WHEEL	= 4204,
		MICROSCOPE_SDCONFOCAL_EMISSION_WHEEL	= 4205,
		MICROSCOPE_SDCONFOCAL_DICHROIC_WHEEL	= 4206,
		MICROSCOPE_SDCONFOCAL_DISK_SLIDER		= 4207,
		MICROSCOPE_SDCONFOCAL_SHUTTER			= 4208,
		MICROSCOPE_SDCONFOCAL_PRISM_SLIDER		= 4209,
		MICROSCOPE_SDCONFOCAL_FRAP_IRIS			= 4210,
		MICROSCOPE_SDCONFOCAL_VAR_INTENSITY_IRIS	= 4211,
		MICROSCOPE_SDCONFOCAL_ILTURRET			= 4212,
		MICROSCOPE_COLD_LIGHT_SOURCE			= 4213,
		MICROSCOPE_CLS_LAMP						= 4214,
		MICROSCOPE_IL_LAMP						= 4215,
		MICROSCOPE_TL_LAMP						= 4216,
		MICROSCOPE_OL_LAMP						= 4217,
		MICROSCOPE_CL_LAMP						= 4218,
		MICROSCOPE_CL_SHUTTER					= 4219,
		MICROSCOPE_OL_SHUTTER					= 4220,
		MICROSCOPE_ARCLIGHT_UNIT				= 4221,
		MICROSCOPE_ARCLIGHT_INTENSITY			= 4222,
		MICROSCOPE_ARCLIGHT_SHUTTER				= 4223,
		MICROSCOPE_ARCLIGHT_SCENE				= 4224,
		MICROSCOPE_RINGLIGHT_UNIT				= 4225,
		MICROSCOPE_RINGLIGHT_INTENSITY			= 4226,
		MICROSCOPE_RINGLIGHT_SHUTTER			= 4227,
		MICROSCOPE_RINGLIGHT_SCENE				= 4228,
		MICROSCOPE_SDCONFOCAL_SPINNING_DISK		= 4229,
		MICROSCOPE_SEQUENCER_TIMESTAMPS			= 4230,
		MICROSCOPE_CAMERA_INTERFACE				= 4231,
		MICROSCOPE_FILES						= 4232,
		MICROSCOPE_IL_LEDS						= 4233,
		MICROSCOPE_IL_LED						= 4234,
		MICROSCOPE_LEDCXI_UNIT					= 4235,
		MICROSCOPE_LEDCXI_INTENSITY				= 4236,
		MICROSCOPE_LEDCXI_SHUTTER				= 4237,
		MICROSCOPE_LEDCXI_SCENE					= 4238,
		MICROSCOPE_LEDNVI_UNIT					= 4239,
		MICROSCOPE_LEDNVI_INTENSITY				= 4240,
		MICROSCOPE_LEDNVI_SHUTTER				= 4241,
		MICROSCOPE_LEDNVI_SCENE					= 4242,
		MICROSCOPE_SMARTTOUCH					= 4243,
		MICROSCOPE_ZOOM_DISPLAY					= 4244,
		MICROSCOPE_DATA_CONVERSION_INTERFACE	= 4245,
		MICROSCOPE_IL_LEDS_SLIDER				= 4246,
		MICROSCOPE_EXACT_ZFOCUS					= 4247,
		MICROSCOPE_EXACT_ZFOCUS_MIRROR			= 4248,
		MICROSCOPE_LED_UNIT						= 4249,
		MICROSCOPE_LED_INTENSITY				= 4250,
		MICROSCOPE_LED_SHUTTER					= 4251,
		MICROSCOPE_LED_SCENE					= 4252,
		MICROSCOPE_EXACT_ZFOCUS_STATE_LED		= 4253,
		/// <summary>
		/// This value stays in sequence with its neighbours even though the name lacks the
		/// MICROSCOPE_ prefix. It still counts as part of the 4097..4331 unit range.
		/// </summary>
		INVERTED_MICROSCOPE						= 4254,
		MICROSCOPE_ROTARY_HEAD					= 4255,
		MICROSCOPE_LEDHDI_UNIT					= 4256,
		MICROSCOPE_LEDHDI_INTENSITY				= 4257,
		MICROSCOPE_LEDHDI_SHUTTER				= 4258,
		MICROSCOPE_LEDHDI_SCENE					= 4259,
		MICROSCOPE_DVMLED1_UNIT					= 4260,
		MICROSCOPE_DVMLED1_INTENSITY			= 4261,
		MICROSCOPE_DVMLED1_SHUTTER				= 4262,
		MICROSCOPE_DVMLED2_UNIT					= 4263,
		MICROSCOPE_DVMLED2_INTENSITY			= 4264,
		MICROSCOPE_DVMLED2_SHUTTER				= 4265,
		MICROSCOPE_SEQUENCER_REALTIME_TIMESTAMPS	= 4266,
		MICROSCOPE_IL_STRUCTURED_ILLUMINATION	= 4267,
		/// <summary>
		/// The value continues the sequence directly after 4267.
		/// </summary>
		MICROSCOPE_IL_STRUCTURED_ILLUMINATION_APERTURE_DIAPHRAGM	= 4268,
		/// <summary>
		/// Reserved entries hold their numbers so that later ids keep their values. Renaming one is
		/// safe, but deleting one and renumbering what follows changes every following value.
		/// </summary>
		MICROSCOPE_RESERVED3					= 4269,
		MICROSCOPE_WATERPUMP					= 4270,
		MICROSCOPE_IL_UV_SHUTTER				= 4271,
		/// <summary>
		/// These consecutive reserved slots keep 4272..4277 occupied. A new unit should use the
		/// next value after the highest real id, not one of these slots.
		/// </summary>
		MICROSCOPE_RESERVED4					= 4272,
		MICROSCOPE_RESERVED5					= 4273,
		MICROSCOPE_RESERVED6					= 4274,
		MICROSCOPE_RESERVED7					= 4275,
		MICROSCOPE_RESERVED8					= 4276,
		MICROSCOPE_RESERVED9					= 4277,
		MICROSCOPE_TL_CONTRASTING_TUNING		= 4278,
		MICROSCOPE_TL_TILT						= 4279,
		MICROSCOPE_TL_INTENSITY					= 4280,
		MICROSCOPE_NOSEPIECE_MOTCORR			= 4281,
		/// <summary>
		/// There is no space before the equals sign here, but the value continues the sequence at
		/// 4282.
		/// </summary>
		MICROSCOPE_CONTRASTING_METHODS_AUTOMATED= 4282,
		MICROSCOPE_VIDEO_DEPTH_OF_FIELD_UNIT	= 4283,
		MICROSCOPE_VIDEO_RESOLUTION_UNIT		= 4284,
		MICROSCOPE_VIDEO_FIELD_OF_VIEW_WIDTH_UNIT	= 4285,
		MICROSCOPE_VIDEO_FIELD_OF_VIEW_HEIGHT_UNIT	= 4286,
		MICROSCOPE_VISUAL_DEPTH_OF_FIELD_UNIT	= 4287,
		MICROSCOPE_VISUAL_RESOLUTION_UNIT		= 4288,
		MICROSCOPE_VISUAL_FIELD_OF_VIEW_UNIT	= 4289,
		MICROSCOPE_LEDSLI_UNIT					= 4290,
		MICROSCOPE_LEDSLI_INTENSITY				= 4291,
		MICROSCOPE_LEDSLI_SHUTTER				= 4292,
		MICROSCOPE_LEDSLI_SCENE					= 4293,
		MICROSCOPE_ACTIVE_UNIT					= 4294,
		MICROSCOPE_NUMERICAL_APERTURE_UNIT		= 4295,
		/// <summary>
		/// This reserved slot keeps 4296 taken between two assigned unit ids.
		/// </summary>
		MICROSCOPE_RESERVED10					= 4296,
		MICROSCOPE_HAND_CONTROL_Z				= 4297,
		MICROSCOPE_BACKLIGHT_INTENSITY			= 4298,
		MICROSCOPE_BACKLIGHT_SHUTTER			= 4299,
		MICROSCOPE_POSITIONS_MEMORY				= 4300,
		MICROSCOPE_DVM							= 4301,
		MICROSCOPE_DMS							= 4302,
		MICROSCOPE_GENERIC						= 4303,
		MICROSCOPE_CLIMATE_CONTROL				= 4304,
		MICROSCOPE_CLIMATE_UNIT					= 4305,
		MICROSCOPE_ZDRIVE_CLOSED_LOOP			= 4306,
		MICROSCOPE_LASER_DUAL_SHUTTER			= 4307,
		MICROSCOPE_STAGE_ROTATION_UNIT			= 4308,
		MICROSCOPE_COLUMN_TILT_UNIT				= 4309,
		MICROSCOPE_SIMULTANEOUS_IMAGING_SYSTEM	= 4310,
		MICROSCOPE_FUNCTION_KEYS_LEDS			= 4311,
		MICROSCOPE_LEDBLI_UNIT					= 4312,
		MICROSCOPE_LEDBLI_INTENSITY				= 4313,
		MICROSCOPE_LEDBLI_SHUTTER				= 4314,
		MICROSCOPE_LEDDI_UNIT					= 4315,
		MICROSCOPE_LEDDI_INTENSITY				= 4316,
		MICROSCOPE_LEDDI_SHUTTER				= 4317,
		/// <summary>
		/// This is another member without the prefix. It still lies inside the microscope unit
		/// range.
		/// </summary>
		COMPOUND_MATERIAL_MICROSCOPE			= 4318,
		MICROSCOPE_SPIM_OBJECTIVE_HOLDER		= 4319,
		MICROSCOPE_SPIM_FILTER_TURRET			= 4320,
		MICROSCOPE_SPIM_OBJECTIVE_TURRET		= 4321,
		MICROSCOPE_T_HOUSE						= 4322,
		MICROSCOPE_TESTABLE_KEYS				= 4323,
		MICROSCOPE_ACQUIMATOR					= 4324,
		MICROSCOPE_DVM_AUTOFOCUS				= 4325,
		MICROSCOPE_FRAP							= 4326,
		MICROSCOPE_FRAP_DIAPHRAGM				= 4327,
		MICROSCOPE_FRAP_LASER					= 4328,
		MICROSCOPE_IL_UV_LAMP					= 4329,
		MICROSCOPE_RFID_UNIT					= 4330,
		/// <summary>
		/// This is the highest unit id. __MICROSCOPE_MAX is 4332, one past it, which matches
		/// __BASIC_MAX (259) lying one past EMULATED (258). A new unit gets 4332, and the max must
		/// then be raised to 4333, or the new id falls outside the range.
		/// </summary>
		MICROSCOPE_SEQUENCER_ADVANCED			= 4331,
		/// <summary>
		/// Last type id in range for microscope extension type ids
		/// The type id for the whole microscope "interface" is MICROSCOPE
		/// </summary>
		__MICROSCOPE_MAX						= 4332
		#endregion
	}
}
