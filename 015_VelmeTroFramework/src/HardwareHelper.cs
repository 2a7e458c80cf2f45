/*
 * Wraps a microscope's hardware model behind one object that the rest of the application queries
 * and commands. InitialiseHardware creates the HWModelWrp plugin and finds the microscope unit. It
 * then records the wanted unit type ids, builds a TreeNode tree and an id-to-unit map from the
 * unit hierarchy, and fetches interface objects and components for focus, zoom, lamps, diaphragms,
 * shutters, filter turret, nosepiece, mag changer, stage and port. Stereo and compound microscopes
 * take different paths and set different has-flags, which later calls check before touching
 * hardware. Changes reach callers through the public events, fed by component callbacks or by
 * System.Timers.Timer polls against cached values.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Windows.Forms;
using VelmeTro.Utilities;
using VelmeTro.HardwareModel;
using VelmeTro.Framework.Diagnostics;
using Exception = System.Exception;

namespace VelmeTro.Framework
{
	/// <summary>
	/// Class to initialise the hardware for the SDSControl
	/// </summary>
	public class HardwareHelper : BaseHardwareModel
	{
		/// <summary>
		/// Result of InitialiseHardware. HardwareInitialisedFine means a microscope was found.
		/// ContinueWithoutHardware means the user cancelled the retry dialog.
		/// CancelAndExitApplication is the default when the wrapper plugin is null or an exception
		/// escapes.
		/// </summary>
		public enum HardwareState
		{
			HardwareInitialisedFine =0,
			ContinueWithoutHardware,
			CancelAndExitApplication,
		};

		/// <summary>
		/// Set through InitialiseMicroscopeType. eCompoundMicroscope makes MoveFilter take the
		/// contrast-method path and lets the light poll timer be enabled; the other two values skip
		/// both.
		/// </summary>
		public enum MicroscopeType
		{
			eNoMicroscope = 0,
			eStereoMicroscope = 1,
			eCompoundMicroscope = 2
		}

		/// <summary>
		/// Derived by InitialiseMicroscopeApp from the microscope's TypeApplication string: "B"
		/// gives eBiological, "M" gives eMaterials and anything else eUnknown.
		/// </summary>
		public enum MicroscopeApplication
		{
			eUnknown = 0,
			eBiological = 1,
			eMaterials = 2
		}

		/// <summary>
		/// The first two values double as light axis numbers, because OnLightAxisValueChanged casts
		/// axis 0 or 1 straight to this enum; eTransmittedLight must stay 0 and eIncidentLight 1.
		/// The contrast groups "TL", "IL" and "C" map to the first three values.
		/// </summary>
		public enum ContrastMethodType
		{
			eTransmittedLight = 0,
			eIncidentLight = 1,
			eCombinationMethod = 2,
			eUnknownMethod = 3
		}

		/// <summary>
		/// Chooses the raw step used by CalculateNewZoomLocation: 100, 800 or 1500 control units.
		/// </summary>
		public enum ZoomStepSize
		{
			SmallStep = 0,
			MediumStep = 1,
			LargeStep = 2
		}

		/// <summary>
		/// Signatures of the public change events; sender is always this helper and the second
		/// argument is the new value.
		/// </summary>
		public delegate void DoubleChangedEventHandler(object sender, double newValue);
		public delegate void IntChangedEventHandler(object sender, int newValue);
		public delegate void StringChangedEventHandler(object sender, string newValue);

		#region member variables

        /// <summary>
        /// Stays eNoMicroscope until InitialiseMicroscope identifies a unit; polling and filter
        /// movement branch on it.
        /// </summary>
        private MicroscopeType availableMicroscopeType = MicroscopeType.eNoMicroscope;
		private MicroscopeApplication m_nMicroscopeApp = MicroscopeApplication.eUnknown;
		/// <summary>
		/// Presence flags filled during InitialiseMicroscope and exposed through the Has...
		/// properties. Most Initialise... methods return the existing flag at once when it is
		/// already true, so a repeated initialisation keeps the handles obtained the first time.
		/// </summary>
		private bool hasZDrive = false;
		private bool hasMotorZoom = false;
		private bool hasDiaphragm = false;
		private bool hasTurret = false;
		private bool hasShutter = false;
		private bool hasILShutter = false;
		private bool hasTLShutter = false;
		private bool hasNosePiece = false;
		private bool hasPort = false;
		private bool hasLamp = false;
		private bool hasStage = false;
		private bool hasILFieldDiaphragm = false;
		private bool hasILApDiaphragm = false;
		private bool hasTLFieldDiaphragm = false;
		private bool hasTLApDiaphragm = false;
		private bool hasFieldDiaphragm = false;
		private bool hasApDiaphragm = false;
		private bool hasMagChanger = false;
		private bool hasFLIM = false;		

        /// <summary>
        /// Its TraceVerbose level is passed as the first argument of the IxleNor calls throughout
        /// the class.
        /// </summary>
        protected System.Diagnostics.TraceSwitch theTraceSwitcher;

		/// <summary>
		/// Milliseconds. Used as ManualUpdateInterval for the z drive and mag changer components
		/// and as the period of the z drive threshold timer.
		/// </summary>
		private const int POLLING_INTERVAL = 1300;		
		/// <summary>
		/// Unit names passed to HWModelWrp.GetUnit. GetMicroscopeType tries one when the other is
		/// not found, and InitialiseMicroscope treats only STEREO_MICROSCOPE_NAME as a stereo
		/// microscope.
		/// </summary>
		public const string DISCOVERY_MICROSCOPE_NAME = "detect-a-discovery";
		public const string STEREO_MICROSCOPE_NAME = "skywalker";

		/// <summary>
		/// Group and method names compared against the microscope's contrast method list.
		/// ReadContrastMethods uses the method names to record ids; FindContrastMethodTypeFromID
		/// and FindContrastMethodIDFromType use the group names.
		/// </summary>
		public const string CONTRAST_GROUP_TRANSMITTED = "TL";
		public const string CONTRAST_GROUP_INCIDENT = "IL";
		public const string CONTRAST_METHOD_BRIGHTFIELD_TRANSMITTED = "TL-BF";
		public const string CONTRAST_METHOD_DIC_TRANSMITTED = "TL-DIC";
		public const string CONTRAST_METHOD_PH_TRANSMITTED = "TL-PH";
		public const string CONTRAST_METHOD_POL_TRANSMITTED = "TL-POL";
		public const string CONTRAST_METHOD_FLUORO = "FLUO";
		public const string CONTRAST_GROUP_COMBINATION = "C";

		public const string EMPTY_FILTER_CUBE = "EMPTY";

		private const int TEMPORARY_VALUE_FOR_DIAPHRAGM = 4136;
		/// <summary>
		/// Interval in milliseconds given to tmrLight in InitialiseLightComponents.
		/// </summary>
		private const double PollingPeriod = 4000.0;
		private const int DelayBetweenVariousPollTypes = 1000;
		/// <summary>
		/// Same letters that InitialiseMicroscopeApp and AdjustAxisDependentAutoUpdates compare
		/// TypeApplication against as literals.
		/// </summary>
		private const string BIOLOGICAL_TYPE = "B";
		private const string MATERIALS_TYPE = "M";
		private const int TEMPORARY_ID_FOR_DIAPHRAGM = 4136;

		/// <summary>
		/// Parameter carrier built by GetParameterObject. The PluginParamBase constructor unpacks
		/// it only when the argument's runtime type is exactly this class.
		/// </summary>
		protected class HardwareHelperParameter : PluginParamBase
		{
			protected int  theDemoNumber;
			protected string  theDemoString; 
			public HardwareHelperParameter( int iDemoNumber, string csDemoText)
			{
				theDemoNumber = iDemoNumber;
				theDemoString = csDemoText;
			}
			public int DemoNumber { get { return theDemoNumber; } }
			public string DemoString { get { return theDemoString; } }
		}

		// The Hardware Map will hold the relation between the unit and hardware number
		private Hashtable theHardwareMap = null;
		// The Hardware tree will hold the hardware configuration. This will be needed by the model to build a
		// tree structure of the model.
		private TreeNode theHardwareTree = null;
		// Holds the highest level hardwareunit object ( the microscope)
		private HWModelWrp theHardwareWrapper = null;
		// The Hardware Unit Map will hold the user selection for mapping of hardware units
		private Hashtable theHardwareUnitMap = null;

		/// <summary>
		/// Simplified model of the microscope from GetSimplifiedMicroscopeModel. Its
		/// theMainComponents and theContrastControl feed the compound light, z drive, stage, mag
		/// changer and contrast code, and Destroy hands it back to the wrapper.
		/// </summary>
		private MicroscopeBaseClass theMicroscopeObject = null;
		/// <summary>
		/// The mag changer component, kept in a field so Destroy can stop its auto update.
		/// </summary>
		private MicComponentBaseClass micComp = null;
		/// <summary>
		/// Top hardware unit. GetMicroscopeType and InitialiseMicroscope both overwrite it,
		/// BuildHardwareTree walks from it, and Destroy disposes it through the wrapper.
		/// </summary>
		private VelmeTro.HardwareModel.Unit theMicroscopeUnit = null;

		/// <summary>
		/// Unit name chosen by GetMicroscopeType, which may be the fallback name rather than the
		/// one requested.
		/// </summary>
		private string m_sMicroscope = "";

		#region Contrast Method members

		/// <summary>
		/// Method id of TL-BF, -1 until ReadContrastMethods finds it. MoveFilterCompound switches
		/// to it for cubes that list no contrast method.
		/// </summary>
		private int m_nTLBFContrastMethod = -1;
		/// <summary>
		/// m_nContrastMethod, m_sContrastMethod and m_sContrastGroup are parallel arrays of length
		/// m_nNumContrastMethods, filled by ReadContrastMethods; index ii in each describes the
		/// same method. They stay null on stereo microscopes, which never call ReadContrastMethods.
		/// </summary>
		private int[] m_nContrastMethod;
		private string[] m_sContrastMethod;
		private string[] m_sContrastGroup;
		/// <summary>
		/// Id last read from the contrast control in InitialiseContrastMethod or reported to
		/// OnContrastMethodChanged.
		/// </summary>
		private int m_nContrastMethodID = -1;
		/// <summary>
		/// Most recent transmitted (or, at start-up, combination) method id.
		/// FindContrastMethodIDFromType prefers it for eTransmittedLight, so switching back to TL
		/// restores the earlier TL method rather than the first one in the list.
		/// </summary>
		private int m_nLastTLContrastMethod = -1;
		private int m_nNumContrastMethods = 0;
		private ContrastMethodType m_nContrastMethodType = ContrastMethodType.eUnknownMethod;

		private int m_nTLDICContrastMethod = -1;
		private int m_nTLPOLContrastMethod = -1;
		private int m_nTLPHContrastMethod = -1;
		private int m_nFluoroContrastMethod = 0x0a;

		#endregion

		#region Filter Cube Members

		/// <summary>
		/// Method requested by the last MoveFilter call; empty lets MoveFilterCompound take the
		/// cube's first available method.
		/// </summary>
		private string m_sContrastMethodForFilter = "";

		#endregion

		#region light members

		/// <summary>
		/// Set while PollLightValues runs, so an Elapsed event that arrives during a poll returns
		/// without reading hardware.
		/// </summary>
		private bool m_bPollingLight = false;
		/// <summary>
		/// 0 for TL, 1 for IL. UpdateLightValues can store the raw special control value for
		/// combination methods, and PollLightValues polls 2 like 0. While it is -1 the poll reads
		/// nothing and the shutter helpers use the IL shutter.
		/// </summary>
		private int m_nActiveLightAxis = -1;
		/// <summary>
		/// Last shutter readings per axis; PollLightValues compares against them to decide whether
		/// ShutterValueChanged fires.
		/// </summary>
		private int m_nILShutterValue = -1;
		private int m_nTLShutterValue = -1;
		/// <summary>
		/// Light poll timer; InitialiseLightComponents sets its interval and handler and
		/// StartPollingInstrumentForChanges enables it.
		/// </summary>
		private System.Timers.Timer tmrLight;

		#endregion

		
		#region Focus members

		/// <summary>
		/// Raw control ranges, -1 until read. The clamps in SetFocusVelocity and
		/// CalculateNewZoomLocation skip a bound that is still -1, and FocusMax, FocusMin, ZoomMax
		/// and ZoomMin refresh the position limits whenever they are read.
		/// </summary>
		private int maximumZoomPosition = -1;
		private int minimumZoomPosition = -1;

		private int maximumZoomSpeed = -1;
		private int minimumZoomSpeed = -1;

		private int maximumFocusPosition = -1;
		private int minimumFocusPosition = -1;

		private int maximumFocusSpeed = -1;
		private int minimumFocusSpeed = -1;

		private System.Timers.Timer focusPollTimer;
		/// <summary>
		/// Raw positions from the latest GetFocusInternal and GetUnscaledZoomPosition; the poll
		/// handlers compare a fresh read against them.
		/// </summary>
		private int lastCollectedRawFocusPosition;
		private System.Timers.Timer zoomPollTimer;
		private int lastCollectedRawZoomPosition;

		#endregion


		#region Mag Changer members

		/// <summary>
		/// 1-based mag changer position, the same convention GetMagChanger and CurrentMagChanger
		/// index with.
		/// </summary>
		private int m_nCurrentMagChanger = -1;

		#endregion

		#region Fine focus members

		/// <summary>
		/// Cached display string for the z drive position, filled lazily by ZDrivePosition and
		/// refreshed by OnZDriveValueChanged.
		/// </summary>
		private string m_sZDrivePos = "";
		/// <summary>
		/// Values of the Z-FOCUS and Z-LOWER defined control values, -1 when unset. The upper one
		/// is the zero point for GetRelativePosition, and each gates its direction in
		/// MoveZDriveStart.
		/// </summary>
		private int m_nUpperThreshold = -1;
		private int m_nLowerThreshold = -1;
		/// <summary>
		/// Raw delta steps written by IncreaseCurrentZDriveValue and DecreaseCurrentValue.
		/// </summary>
		private int m_nFineSteps = 470;
		private int m_nCoarseSteps = 10000;
		private string m_sSpeedMode = "";

		/// <summary>
		/// Compound-path focus component; most z drive methods use it without a null check, so they
		/// assume InitialiseZDrive found it.
		/// </summary>
		private MicComponentBaseClass theZDriveComponent;
		private System.Timers.Timer tmrZDrivePollTimer;
		private int m_nCurrentZValue;
		/// <summary>
		/// First sub-property of the drive's PID_SpeedMode property. While null, SpeedMode only
		/// returns the cached string and ignores writes.
		/// </summary>
		private MicPropertyBaseClass mpcSpeedMode;

		#endregion

		#region stage members

		/// <summary>
		/// Stage limits, -1 until InitialiseStage reads limit control values from the X and Y
		/// components.
		/// </summary>
		private int m_nRangeXStart = -1;
		private int m_nRangeXEnd = -1;
		private int m_nRangeYStart = -1;
		private int m_nRangeYEnd = -1;

		private MicComponentBaseClass theStage;
		private MicComponentBaseClass theX;
		private MicComponentBaseClass theY;

		#endregion

		/// <summary>
		/// Properties object of the microscope unit, filled by InitialiseMicroscopeProperties.
		/// TotalMagnification and GetMagnificationInternal read magnification from it, and
		/// TotalMagnification retries the fetch when it is null.
		/// </summary>
		private VelmeTro.HardwareModel.Properties microscopeProperties = null;
		private VelmeTro.HardwareModel.Interfaces microscopeInterfaces = null;
		private VelmeTro.HardwareModel.Interface microscopeInterface = null;

		#region Shutter members

		/// <summary>
		/// Unit-level shutter handles used on the stereo path; compound microscopes use
		/// theILShutter and theTLShutter components instead.
		/// </summary>
		private VelmeTro.HardwareModel.Unit shutter = null;
		private VelmeTro.HardwareModel.Interfaces shutterInterfaces = null;
		private VelmeTro.HardwareModel.Interface shutterInterface = null;
		private VelmeTro.HardwareModel.BasicControlValue shutterBCV = null;

		#endregion

		#region Filter Members

		/// <summary>
		/// Turret handles from InitialiseFilter. filterCubeArray holds one PropertyValueProperties
		/// per position, read by GetFilterDetails.
		/// </summary>
		private VelmeTro.HardwareModel.Unit filter = null;
		private VelmeTro.HardwareModel.Interfaces filterInterfaces = null;
		private VelmeTro.HardwareModel.Interface filterInterface = null;
		private VelmeTro.HardwareModel.BasicControlValue filterBCV = null;
		private VelmeTro.HardwareModel.BasicControlState filterBCS = null;

		private VelmeTro.HardwareModel.Properties filterProperties = null;
		private VelmeTro.HardwareModel.Property filterProperty = null;
		private VelmeTro.HardwareModel.PropertyValueArray filterCubeArray = null;

		/// <summary>
		/// Updated only by GetFilterMax and GetFilterMin. Until both run they are 0, so
		/// MoveFilterInternal and MoveFilterCompound accept position 0 only.
		/// </summary>
		private int filterMax = 0;
		private int filterMin = 0;

		#endregion

		#region Iris Diaphragm Members

		/// <summary>
		/// Stereo iris diaphragm handles; InitialiseDiaphragm reads the range once and
		/// SetDiaphragmOpening checks against it.
		/// </summary>
		private VelmeTro.HardwareModel.Unit irisDiaphragm = null;
		private VelmeTro.HardwareModel.Interfaces irisDiaphragmInterfaces = null;
		private VelmeTro.HardwareModel.Interface irisDiaphragmInterface = null;
		private VelmeTro.HardwareModel.BasicControlValue irisDiaphragmBCV = null;
		private VelmeTro.HardwareModel.BasicControlState irisDiaphragmBCS = null;

		private int irisDiaphragmMax = 0;
		private int irisDiaphragmMin = 0;


		#endregion

		#region Motor Zoom Members
		/// <summary>
		/// Each handle is a separate interface object of the zoom unit: velocity, position, state,
		/// halt and directed movement. Any of them can stay null when the unit lacks that
		/// interface, and each user checks its own handle.
		/// </summary>
		private VelmeTro.HardwareModel.Unit motorZoom = null;
		private VelmeTro.HardwareModel.Interfaces motorZoomInterfaces = null;
		private VelmeTro.HardwareModel.Interface motorZoomInterface = null;
		private VelmeTro.HardwareModel.DirectedControlValueAsync motorZoomDCVA = null;
		private VelmeTro.HardwareModel.BasicControlValue motorZoomVelocityBCV = null;
		private VelmeTro.HardwareModel.BasicControlValue motorZoomBCV = null;
		private VelmeTro.HardwareModel.BasicControlState motorZoomBCS = null;
		private VelmeTro.HardwareModel.HaltControlValue motorZoomHCV = null;
		bool isZoomInitialised = false;
		#endregion

        #region Motor Focus Members

        /// <summary>
        /// Same set for the stereo focus unit, plus motorFocusLCV, whose converter
        /// ScaleFocusInternal uses.
        /// </summary>
        private VelmeTro.HardwareModel.Unit motorFocus = null;
        private VelmeTro.HardwareModel.Interfaces motorFocusInterfaces = null;
        private VelmeTro.HardwareModel.Interface motorFocusInterface = null;
        private VelmeTro.HardwareModel.DirectedControlValueAsync motorFocusDCVA = null;
        private VelmeTro.HardwareModel.BasicControlValue motorFocusVelocityBCV = null;
        private VelmeTro.HardwareModel.BasicControlValue motorFocusBCV = null;
        private VelmeTro.HardwareModel.BasicControlState motorFocusBCS = null;
        private VelmeTro.HardwareModel.HaltControlValue motorFocusHCV = null;
        private VelmeTro.HardwareModel.LimitControlValue motorFocusLCV = null;
        bool isFocusInitialised = false;
        #endregion


		#region Nose Piece Members

		/// <summary>
		/// Nosepiece unit handles. nosePiecePropValueArray holds one entry per objective, indexed
		/// by the raw control value.
		/// </summary>
		private VelmeTro.HardwareModel.Unit nosePiece = null;
		private VelmeTro.HardwareModel.Interfaces nosePieceInterfaces = null;
		private VelmeTro.HardwareModel.Interface nosePieceInterface = null;
		private VelmeTro.HardwareModel.Properties nosePieceProperties = null;
		private VelmeTro.HardwareModel.Property nosePieceProperty = null;

		private VelmeTro.HardwareModel.BasicControlValue nosePieceBCV = null;
		private VelmeTro.HardwareModel.PropertyValueArray nosePiecePropValueArray = null;

		private VelmeTro.HardwareModel.PropertyValueProperties objectivePropertyValueProperties = null;
		private VelmeTro.HardwareModel.Properties objectiveProperties = null;
		private VelmeTro.HardwareModel.Property objectiveProperty = null;

		/// <summary>
		/// Last objective index written or read, and the last non-negative magnification computed
		/// by ObjectiveMagnification.
		/// </summary>
		private int m_nLastObjective = -1;
		private double m_dLastMagnification;
		#endregion

		/// <summary>
		/// Set from the nosepiece unit type in InitialiseNosePiece; both checks run, so both flags
		/// can be true.
		/// </summary>
		private bool m_bNosePieceCoded = false;
		private bool m_bNosePieceMotorised = false;

		#region Magnification Changer Members

		/// <summary>
		/// m_sMagChangerValues holds display names at index position minus one;
		/// m_nNumMagChangeValues equals the control's MaxValue.
		/// </summary>
		private int m_nNumMagChangeValues = 0;
		private string[] m_sMagChangerValues = null;
		private MicControlBaseClass m_oMagChangerControl = null;
		/// <summary>
		/// -1 until the TotalMagnification setter first runs CalculateMagnificationFactor; after
		/// that the factor is never recomputed.
		/// </summary>
		private double magnificationFactor = -1.0;

		#endregion

		#region Port member

		/// <summary>
		/// Port unit handles; PortMagnification reads from portProperties.
		/// </summary>
		private VelmeTro.HardwareModel.Unit portUnit = null;
		private VelmeTro.HardwareModel.Interfaces portInterfaces = null;
		private VelmeTro.HardwareModel.Properties portProperties = null;

		#endregion

		#region Diaphragm members

		/// <summary>
		/// Every range starts with min 101 above max -1, so the inclusive checks in the
		/// Set...Opening methods reject every value until InitialiseLightComponents reads the real
		/// limits.
		/// </summary>
		private int m_nFieldDiaphragmMax = -1;
		private int m_nFieldDiaphragmMin = 101;
		private int m_nFieldDiaphragmCurrent = -1;
		private int m_nILFieldDiaphragmMax = -1;
		private int m_nILFieldDiaphragmMin = 101;
		private int m_nILFieldDiaphragmCurrent = -1;
		private int m_nTLFieldDiaphragmMax = -1;
		private int m_nTLFieldDiaphragmMin = 101;
		private int m_nTLFieldDiaphragmCurrent = -1;
		private int m_nILApertureDiaphragmMax = -1;
		private int m_nILApertureDiaphragmMin = 101;
		private int m_nILApertureDiaphragmCurrent = -1;
		private int m_nTLApertureDiaphragmMax = -1;
		private int m_nTLApertureDiaphragmMin = 101;
		private int m_nTLApertureDiaphragmCurrent = -1;
		private int m_nApertureDiaphragmMax = -1;
		private int m_nApertureDiaphragmMin = 101;
		private int m_nApertureDiaphragmCurrent = -1;

		#endregion

		#region Lamp member

		/// <summary>
		/// Unit-level lamp handles set only by InitialiseLamp; SetLampOpening and GetLampOpening
		/// work through the theLamp component instead.
		/// </summary>
		private VelmeTro.HardwareModel.Unit dmLamp = null;
		private VelmeTro.HardwareModel.Interfaces dmLampInterfaces = null;
		private VelmeTro.HardwareModel.Interface dmLampInterface = null;
		private VelmeTro.HardwareModel.BasicControlValue dmLampBCV = null;
		private VelmeTro.HardwareModel.BasicControlState dmLampBCS = null;

		/// <summary>
		/// Lamp and attenuator ranges default to 0..101 until a control or BCV supplies real
		/// limits.
		/// </summary>
		private int m_nLampMax = 101;
		private int m_nLampMin = 0;
		private int m_nLampCurrent = -1;
		private int m_nFluoIntMax = 101;
		private int m_nFluoIntMin = 0;
		private int m_nFluoIntCurrent = -1;

		/// <summary>
		/// Light path components found by InitialiseLightComponents, null when absent.
		/// StartAutoUpdateLightComponent and StopAutoUpdate pick a handler by comparing a component
		/// against these references.
		/// </summary>
		protected MicComponentBaseClass theLamp = null;
		protected MicComponentBaseClass theTLILLampSwitch = null;
		protected MicComponentBaseClass theTLFieldDiaphragm = null;
		protected MicComponentBaseClass theTLApertureDiaphragm = null;
		protected MicComponentBaseClass theFieldDiaphragm = null;
		protected MicComponentBaseClass theApertureDiaphragm = null;
		protected MicComponentBaseClass theTLShutter = null;
		protected MicComponentBaseClass theILFieldDiaphragm = null;
		protected MicComponentBaseClass theILApertureDiaphragm = null;
		protected MicComponentBaseClass theILAttenuator = null;
		protected MicComponentBaseClass theILShutter = null;

		#endregion

		/// <summary>
		/// True until the first AddHardwareUnit; while true MapHardware adds every unit in the
		/// tree.
		/// </summary>
		private bool mapAllUnits = true;

		#endregion

		#region Events

		/// <summary>
		/// Raised from component value callbacks or from System.Timers.Timer Elapsed handlers; with
		/// no SynchronizingObject set, the timer ones arrive on thread pool threads.
		/// </summary>
		public event DoubleChangedEventHandler FocusChanged;
		public event DoubleChangedEventHandler ZoomChanged;
		public event IntChangedEventHandler MagChangerValueChanged;
		public event IntChangedEventHandler ContrastMethodValueChanged;
		public event StringChangedEventHandler ZDrivePosChanged;
		public event IntChangedEventHandler FieldDiaphragmValueChanged;
		public event IntChangedEventHandler ApDiaphragmValueChanged;
		public event IntChangedEventHandler LampValueChanged;
		public event IntChangedEventHandler FluoIntValueChanged;
		public event IntChangedEventHandler ShutterValueChanged;

		/// <summary>
		/// Created once in InitialiseLightComponents and reused for both += and -=, so the start
		/// and stop helpers attach and detach the same delegates. Before that call they are null
		/// and adding them subscribes nothing.
		/// </summary>
		protected MicControlBaseClass.CurrentValueChanged theLampEventHandler = null;
		protected MicControlBaseClass.CurrentValueChanged theFieldEventHandler = null;
		protected MicControlBaseClass.CurrentValueChanged theApertureEventHandler = null;
		protected MicControlBaseClass.CurrentValueChanged theAttenuatorEventHandler = null;
		protected MicControlBaseClass.CurrentValueChanged theShutterEventHandler = null;
		protected MicControlBaseClass.CurrentValueChanged theContrastMethodEventHandler = null;

		#endregion

		// Constructors for the class
		public HardwareHelper()
		{
			// InitDataMember creates the hardware maps and tree, which AddHardwareUnit,
			// MapHardware and BuildHardwareTree write into.
			theTraceSwitcher = new System.Diagnostics.TraceSwitch("HardwareHelper", "The Alrinor 'HardwareHelper' Tracer");
			IxleNor.Enter(theTraceSwitcher.TraceVerbose, "HardwareHelper::HardwareHelper()");
            IxleNor.Trace(theTraceSwitcher.TraceVerbose, ("$Header: /RALVONO/Models/HardwareHelper/HardwareHelper.cs 60    28/05/04 10:46 Devuser $"));
            csName = "HardwareHelper";
			InitDataMember();			

			// The timers exist from construction so the poll start and stop methods can touch
			// them; intervals and handlers are set later.
			focusPollTimer = new System.Timers.Timer();
			zoomPollTimer = new System.Timers.Timer();
			tmrLight = new System.Timers.Timer();
            

            IxleNor.Leave(theTraceSwitcher.TraceVerbose, "HardwareHelper::HardwareHelper()");
		}

		/// <summary>
		/// Runs InitDataMember like the parameterless constructor. A HardwareHelperParameter is
		/// recognised only by exact type, so an instance of a subclass is not unpacked.
		/// </summary>
		public HardwareHelper( PluginParamBase plgParameter)
		{
			theTraceSwitcher = new System.Diagnostics.TraceSwitch("HardwareHelper", "The Alrinor 'HardwareHelper' Tracer");
			IxleNor.Enter(theTraceSwitcher.TraceVerbose, "HardwareHelper::HardwareHelper( aryAdditionalParameter({1}))", plgParameter);
            IxleNor.Trace(theTraceSwitcher.TraceVerbose, ("$Header: /RALVONO/Models/HardwareHelper/HardwareHelper.cs 60    28/05/04 10:46 Devuser $"));
            csName = "HardwareHelper";
			InitDataMember();
			if(plgParameter.GetType()==typeof(HardwareHelperParameter))
			{
				HardwareHelperParameter hwhelperParam = ((HardwareHelperParameter)plgParameter);
				int iDemoNumber =  hwhelperParam.DemoNumber;
				string csDemoText = hwhelperParam.DemoString;
			}
			IxleNor.Leave(theTraceSwitcher.TraceVerbose, "HardwareHelper::HardwareHelper(...)");
		}


		/// <summary>
		/// Factory for the parameter object accepted by the second constructor.
		/// </summary>
		public static PluginParamBase GetParameterObject(int iDemoNumber, string csDemoText)
		{
			return new HardwareHelperParameter(iDemoNumber, csDemoText);
		}


		/// <summary>
		/// Destroy the Hardware Helper
		/// </summary>
		public override void Destroy()
		{
			IxleNor.Enter(theTraceSwitcher.TraceVerbose, "HardwareHelper::Destroy()");
			base.Destroy();

			// Teardown order: the model object and unit go back to the wrapper first, the
			// auto-updating components stop next, and the wrapper plugin is destroyed last, since
			// the Dispose calls go through it. Only hardware-model exceptions are caught here.
			try
			{
				// Does the hardware wrapper exist
				if (theHardwareWrapper != null)
				{
					// Dispose off the microscope object
					if (theMicroscopeObject != null)
					{
						theHardwareWrapper.DisposeSimplifiedMicroscopeModel(theMicroscopeObject);
						theMicroscopeObject = null;
					}

					// Dispose off the hardware unit
					if (theMicroscopeUnit != null)
					{
						theHardwareWrapper.DisposeUnit(theMicroscopeUnit);
						theMicroscopeUnit = null;
					}

					// Release the autoupduted members, which get their values from CDCs
					if (theTLILLampSwitch != null)
					{
						theTLILLampSwitch.StopAutoUpdate();
					}
					if (theZDriveComponent != null)
					{
						theZDriveComponent.StopAutoUpdate();
					}
					if (micComp != null)
					{
						micComp.StopAutoUpdate();
					}

					// Finally delete the Hardware System
					theFramework.PluginManager.DestroyPlugin(theHardwareWrapper);
					theHardwareWrapper = null;
				}
			}
			catch (VelmeTro.HardwareModel.Exception alrinorEx)
			{
                IxleNor.Trace(true, "Message: {0};\n  Source: {1};\n  StackTrace: {2}",
					alrinorEx.GetErrorText(), alrinorEx.Source, alrinorEx.StackTrace);
			}

			IxleNor.Leave(theTraceSwitcher.TraceVerbose, "HardwareHelper::Destroy()");
		}


		/// <summary>Public function, for SelfTest, just echo message</summary>
		public override void SelfTest()
		{
			IxleNor.Enter(theTraceSwitcher.TraceVerbose, "HardwareHelper::SelfTest()");
			IxleNor.Leave(theTraceSwitcher.TraceVerbose, "HardwareHelper::SelfTest()");
		}


		/// <summary>Public function, for Initialise, just echo message</summary>
		public override void Initialise()
		{
			IxleNor.Enter(theTraceSwitcher.TraceVerbose, "HardwareHelper::Initialise()");
			base.Initialise();
			IxleNor.Leave(theTraceSwitcher.TraceVerbose, "HardwareHelper::Initialise()");
		}


		/// <summary>
		/// Creates the wrapper plugin, tries detection twice without asking, then loops on a
		/// Retry/Cancel box until detection succeeds or the user cancels. Cancel gives
		/// ContinueWithoutHardware and success at any point gives HardwareInitialisedFine. A null
		/// wrapper or any exception leaves the default CancelAndExitApplication.
		/// </summary>
		public HardwareHelper.HardwareState InitialiseHardware(string microscope)
		{				
			HardwareState retVal = HardwareState.CancelAndExitApplication;

			try
			{
				theHardwareWrapper = (HWModelWrp)theFramework.PluginManager.CreatePlugin("HWModelWrp", ownerApp);
				if (theHardwareWrapper != null)
				{
                    
					bool bHardware = false;
					bHardware = InitialiseMicroscope(microscope);

					// A second silent attempt before any dialog is shown.
					if (!bHardware)
					{
                        bHardware = InitialiseMicroscope(microscope);
					}

					if (!bHardware )
					{
						DialogResult dlgErgebnis = DialogResult.Retry;
						// Each Retry reruns InitialiseMicroscope; the loop ends on success or on
						// any other button.
						while (!bHardware && (dlgErgebnis == DialogResult.Retry))
						{
							dlgErgebnis = MessageBox.Show(
								"Unable to Detect Microscope!\nPlease Check the microscope is turned on and all cables connected.",
								"Alrinor Digital Microscopy : Microscope Detection ",
								MessageBoxButtons.RetryCancel,
								MessageBoxIcon.Question);

							if (dlgErgebnis == DialogResult.Abort)
							{
								retVal = HardwareState.CancelAndExitApplication;
							}
							
							else if ((dlgErgebnis == DialogResult.Ignore) || (dlgErgebnis == DialogResult.Cancel))
							{
								retVal = HardwareState.ContinueWithoutHardware;
							}

							else if (dlgErgebnis == DialogResult.Retry)
							{
								bHardware = InitialiseMicroscope(microscope);
							}													
						}
					}
					if (bHardware)
					{
						retVal = HardwareState.HardwareInitialisedFine;
					}
				}
			}
			catch (Exception e)
			{
				IxleNor.Trace(true, "An error occured Initialising the hardware Unit\n source: {0} \nMessage: {1} \nStackTrace: {2}", e.Source, e.Message, e.StackTrace);
			}

			return retVal;
		}


        /// <summary>
        /// Needs microscopeInterfaces, so it only does anything after InitialiseMicroscope fetched
        /// them. Waits 500 ms, looks up interface 0x0104 and returns true only when its object is a
        /// non-null Properties; a failure inside is passed to IxleNor.Trace and gives false.
        /// </summary>
        private bool InitialiseMicroscopeProperties()
        {
            bool blnRetVal = false;

            if (microscopeInterfaces != null)
            {
                System.Threading.Thread.Sleep(500);
                // Find the microscopeInterface, which is used to find out, what kind of microscope we have
                microscopeInterface = microscopeInterfaces.FindInterface(0x0104);
                if (microscopeInterface != null)
                {
                    try
                    {
                        microscopeProperties = (VelmeTro.HardwareModel.Properties)microscopeInterface.GetObject();
                        if (microscopeProperties != null)
                        {
                            blnRetVal = true;
                        }
                    }
                    catch (Exception e)
                    {
                        IxleNor.Trace(true, "An error occured Initialising the hardware Unit\n source: {0} \nMessage: {1} \nStackTrace: {2}", e.Source, e.Message, e.StackTrace);
                        blnRetVal = false;
                    }
                }
            }
            return blnRetVal;
        }

        /// <summary>
        /// Checks if a microscope exists
        /// </summary>
        /// <returns>true of false for success</returns>
        private bool InitialiseMicroscope( string microscope)
        {
            IxleNor.Enter(this.theTraceSwitcher.TraceVerbose, "HardwareHelper::InitialiseMicroscope()");
            bool blnRetVal = false;

            try
            {
                // GetMicroscopeType may swap the requested name for the other known unit, and the
                // unit is fetched again with whichever name it returns.
                string tryMicroscope = GetMicroscopeType(microscope);
                IxleNor.Enter(theTraceSwitcher.TraceVerbose, "HardwareHelper::InitialiseMicroscope - MicroscopeType = {0}", tryMicroscope);


                theMicroscopeUnit = theHardwareWrapper.GetUnit(tryMicroscope);
                if (theMicroscopeUnit != null)
                {
                    theMicroscopeObject = theHardwareWrapper.GetSimplifiedMicroscopeModel(theMicroscopeUnit);
                    // Only the exact STEREO_MICROSCOPE_NAME counts as stereo; the discovery
                    // fallback and any other name go down the compound path.
                    bool isStereo = (tryMicroscope == HardwareHelper.STEREO_MICROSCOPE_NAME);
                    if( isStereo)
                    {
                        IxleNor.Trace(theTraceSwitcher.TraceVerbose, "HardwareHelper::InitialiseMicroscope - Initialise StereoMicroscope");
                        InitialiseMicroscopeType( HardwareHelper.MicroscopeType.eStereoMicroscope);
                    }
                    else
                    {
                        IxleNor.Trace(theTraceSwitcher.TraceVerbose, "HardwareHelper::InitialiseMicroscope - Initialise CompoundMicroscope");
                        InitialiseMicroscopeType(HardwareHelper.MicroscopeType.eCompoundMicroscope);
                    }
                    //add  the map for the hardware tree
                    AddHardwareUnit( TID.TID_Z_FOCUS);
                    // Registering ids turns mapAllUnits off, so BuildHardwareTree below maps only
                    // these types. They must be added before the tree is built, because
                    // GetHardwareUnit in the Initialise... calls further down reads the map it
                    // fills.
                    AddHardwareUnit( TID.TID_RE_FLUOCUBE_TURRET);
                    AddHardwareUnit( TID.TID_IL_SHUTTER);
                    AddHardwareUnit( TID.TID_OBJECTIVE);
                    if (!isStereo)
                    {
                        AddHardwareUnit( TID.TID_DM_LAMP);
                        AddHardwareUnit( TID.TID_STAGE);
                        AddHardwareUnit( TID.TID_MAG_CHANGER_ZMT);
                        AddHardwareUnit( TID.TID_FIELD_ILLUMINATION);
                        AddHardwareUnit( TID.TID_IL_APERTURE_ILLUMINATION);
                        AddHardwareUnit( TID.TID_TL_APERTURE_ILLUMINATION);
                        AddHardwareUnit( TID.TID_ILLUMINATION);
                        AddHardwareUnit( TID.TID_LIGHTPATH);
                        AddHardwareUnit( TID.TID_IL_FIELD_ILLUMINATION);
                        AddHardwareUnit( TID.TID_TL_FIELD_ILLUMINATION);

                        // Fills the contrast arrays later used by MoveFilterCompound and
                        // GetAvailableContrastMethodsForFilterCube.
                        ReadContrastMethods();
                    }
                    else
                    {
                        AddHardwareUnit( TID.TID_PHSI_ZOOM);
                        AddHardwareUnit( TID.TID_IRIS_DIAPHRAGM);
                        AddHardwareUnit( TID.TID_PHSI_FOCUS);
                    }

                    BuildHardwareTree(theMicroscopeUnit);

                    IxleNor.Trace(theTraceSwitcher.TraceVerbose, "HardwareHelper::InitialiseMicroscope - HardwareTree built");
                    // get the microscope interface and set the values of the class
                    microscopeInterfaces = theMicroscopeUnit.GetInterfaces();
                    if (microscopeInterfaces != null)
                    {
                        // Its result is not checked; without properties TotalMagnification retries
                        // later.
                        InitialiseMicroscopeProperties();

                        if (!isStereo)
                        {
                            // Order matters: the contrast type comes first,
                            // InitialiseLightComponents sets theTLILLampSwitch and the handler
                            // delegates, and only then can InitialiseLightAxis subscribe and
                            // UpdateLightValues read the switch.
                            this.InitialiseContrastMethod();
                            
                            InitialiseLightComponents();
                            InitialiseLightAxis();
                            UpdateLightValues();
                            hasMagChanger = InitialiseMagChanger();
                            hasZDrive = InitialiseZDrive();

                            InitialiseMicroscopeApp();

                            // InitialiseStage reports true only when a Y component exists.
                            hasStage = InitialiseStage();	// Set the X and Y range by reading from the XY components

                            IxleNor.Trace(theTraceSwitcher.TraceVerbose, "HardwareHelper::InitialiseMicroscope - Initialising units for non stereoMicroscope");

                        }
                        else
                        {
                            // The stereo path gets unit interfaces through the hardware map rather
                            // than components of the simplified model.
                            hasDiaphragm = InitialiseDiaphragm();
                            hasZDrive = InitialiseFocus();
                            hasMotorZoom = InitialiseMotorZoom();
                            hasShutter = InitialiseShutter();

                            IxleNor.Trace(theTraceSwitcher.TraceVerbose,"HardwareHelper::InitialiseMicroscope - Initialising units for StereoMicroscope");
                        }

                        // Turret, nosepiece and port are looked up on both kinds of microscope; a
                        // false result only clears the flag and does not fail detection.
                        hasTurret = InitialiseFilter();
                        hasNosePiece = InitialiseNosePiece();
                        hasPort = InitialisePortUnit();

                        blnRetVal = true;
                    }
                    else
                    {
                        // No interface list: the type is reset and false returned, which lets
                        // InitialiseHardware try again. A missing unit also returns false but
                        // leaves the type as it was.
                        this.InitialiseMicroscopeType( MicroscopeType.eNoMicroscope);
                        // There is no point in retrying a compodn microscope when we have a skywalker and vice versa
                        blnRetVal = false;
                    }
                }
            }
            catch (Exception e)
            {
                IxleNor.Trace(true, "An error occured Initialising the hardware Unit\n source: {0} \nMessage: {1} \nStackTrace: {2}", e.Source, e.Message, e.StackTrace);
                blnRetVal = false;
            }
            IxleNor.Leave(theTraceSwitcher.TraceVerbose, "HardwareHelper::InitialiseMicroscope()");
            return blnRetVal;
        }

        /// <summary>
        /// Copies name, id and group of every contrast method into the parallel arrays and records
        /// the ids of the named TL methods and of FLUO. A null or empty list leaves the arrays as
        /// they were; an exception is passed to IxleNor.Trace and the ids found so far remain.
        /// </summary>
        private void ReadContrastMethods()
        {
            try
            {
                MicMethodBaseClass theMethod = null;
                ContrastMethodIndexer methods = theMicroscopeObject.theContrastControl.theMethods;

                if (methods != null && methods.Count > 0)
                {
                    m_sContrastMethod = new string[methods.Count];
                    m_nContrastMethod = new int[methods.Count];
                    m_sContrastGroup = new string[methods.Count];

                    m_nNumContrastMethods = methods.Count;

                    for (int ii = 0; ii < methods.Count; ii++)
                    {
                        theMethod = methods[ii];
                        m_sContrastMethod[ii] = theMethod.Name;
                        m_nContrastMethod[ii] = theMethod.MethodID;
                        m_sContrastGroup[ii] = theMethod.GroupName;

                        if (theMethod.GroupName == HardwareHelper.CONTRAST_GROUP_TRANSMITTED)
                        {
                            // Record all contrast method ids
                            if (theMethod.Name == HardwareHelper.CONTRAST_METHOD_BRIGHTFIELD_TRANSMITTED)
                            {
                                m_nTLBFContrastMethod = theMethod.MethodID;
                            }
                            if (theMethod.Name == HardwareHelper.CONTRAST_METHOD_DIC_TRANSMITTED)
                            {
                                m_nTLDICContrastMethod = theMethod.MethodID;
                            }
                            if (theMethod.Name == HardwareHelper.CONTRAST_METHOD_PH_TRANSMITTED)
                            {
                                m_nTLPHContrastMethod = theMethod.MethodID;
                            }
                            if (theMethod.Name == HardwareHelper.CONTRAST_METHOD_POL_TRANSMITTED)
                            {
                                m_nTLPOLContrastMethod = theMethod.MethodID;
                            }

                        }
                        else if (theMethod.GroupName == HardwareHelper.CONTRAST_GROUP_INCIDENT)
                        {
                            if (theMethod.Name == HardwareHelper.CONTRAST_METHOD_FLUORO)
                            {
                                m_nFluoroContrastMethod = theMethod.MethodID;
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                string errMessage = e.Message;
                IxleNor.Trace(true, "An error occured reading the contrast methods \n source: {0} \nMessage: {1} \nStackTrace: {2}", e.Source, e.Message, e.StackTrace);
            }
        }

		/// <summary>
		/// Probes the wrapper for sTry and, if absent, for the other known name: a failed stereo
		/// request tries DISCOVERY_MICROSCOPE_NAME, any other failed request tries
		/// STEREO_MICROSCOPE_NAME. The name that answered is returned, or sTry when neither did.
		/// For example, asking for the stereo name with only the discovery unit present returns
		/// DISCOVERY_MICROSCOPE_NAME. theMicroscopeUnit is overwritten as a side effect.
		/// </summary>
		private string GetMicroscopeType( string sTry)
		{
			IxleNor.Enter(theTraceSwitcher.TraceVerbose, "HardwareHelper::GetMicroscopeType({0})", sTry);
			theMicroscopeUnit = theHardwareWrapper.GetUnit(sTry);
			if (theMicroscopeUnit == null)
			{
				if (sTry == HardwareHelper.STEREO_MICROSCOPE_NAME)
				{
					IxleNor.Trace(theTraceSwitcher.TraceVerbose, "Attempt to obtain Discovery");

					//Try again with the Discovery just to make sure
					theMicroscopeUnit = theHardwareWrapper.GetUnit(HardwareHelper.DISCOVERY_MICROSCOPE_NAME);
					if (theMicroscopeUnit == null)
					{
						IxleNor.Trace(theTraceSwitcher.TraceVerbose, "Is Skywalker");
						m_sMicroscope = sTry;
					}
					else
					{
						IxleNor.Trace(theTraceSwitcher.TraceVerbose, "Is Discovery");
						m_sMicroscope = HardwareHelper.DISCOVERY_MICROSCOPE_NAME;
					}
				}
				else
				{
					IxleNor.Trace(theTraceSwitcher.TraceVerbose, "Attempt to obtain StereoMicroscope");

					//Try again with the stereo microscope just to make sure
					theMicroscopeUnit = theHardwareWrapper.GetUnit(HardwareHelper.STEREO_MICROSCOPE_NAME);
					if (theMicroscopeUnit == null)
					{
						IxleNor.Trace(theTraceSwitcher.TraceVerbose, "Is Discovery");
						m_sMicroscope = sTry;
					}
					else
					{
						IxleNor.Trace(theTraceSwitcher.TraceVerbose, "Is Skywalker");
						m_sMicroscope = HardwareHelper.STEREO_MICROSCOPE_NAME;
					}
				}
			}
			else
			{
				m_sMicroscope = sTry;
			}
			IxleNor.Trace(theTraceSwitcher.TraceVerbose, "MicroscopeType = {0}", m_sMicroscope);
			IxleNor.Leave(theTraceSwitcher.TraceVerbose, "HardwareHelper::GetMicroscopeType()");
			return m_sMicroscope;
		}


		#region Light Path ctlrs

		/// <summary>
		/// Starts auto update on the TL/IL switch and routes its normal and special controls to the
		/// two axis handlers. Does nothing when InitialiseLightComponents found no switch under the
		/// TID_DM_LAMP component.
		/// </summary>
		private void InitialiseLightAxis()
		{				
			if (theTLILLampSwitch != null)
			{
				theTLILLampSwitch.StartAutoUpdate();

				if (theTLILLampSwitch.SupportsControl)
				{
					theTLILLampSwitch.theControl.OnCurrentValueChanged += new MicControlBaseClass.CurrentValueChanged(OnLightAxisValueChanged);
				}

				if (theTLILLampSwitch.SupportsSpecialControl)
				{
					theTLILLampSwitch.theSpecialControl.OnCurrentValueChanged += new MicControlBaseClass.CurrentValueChanged(OnLightAxisManualControlChanged);
				}

			}
		}


		/// <summary>
		/// event handler - it is not a button, so it has its own signature
		/// </summary>
		/// <param name="sender">if left null can be used as a common function for AutoUpdate and individual subscribers manual events</param>
		/// <param name="nNewLightAxis">0 is for TL, 1 is for IL</param>
		public void OnLightAxisValueChanged(object sender, int nNewLightAxis)
		{
			// Any positive value counts as IL and zero or negative as TL, so 2 becomes 1 and -1
			// becomes 0. The axis is stored, cast to ContrastMethodType, and sent as the event
			// value rather than a method id.
			int useAxis = 0;
			if (nNewLightAxis > 0)
			{
				useAxis = 1;
			}
			else
			{
				useAxis = 0;
			}

			m_nActiveLightAxis = useAxis;
			m_nContrastMethodType = (ContrastMethodType) useAxis;

			if (ContrastMethodValueChanged != null)
			{
				ContrastMethodValueChanged(this, useAxis);
			}
		}


        /// <summary>
        /// Same mapping as OnLightAxisValueChanged, used for the switch's special control.
        /// </summary>
        protected void OnLightAxisManualControlChanged(object sender, int nNewLightAxis)
        {
            int useAxis = 0;
            if (nNewLightAxis > 0)
            {
                useAxis = 1;
            }
            else
            {
                useAxis = 0;
            }

            // Forwards only when the current method name resolves to a method object; otherwise
            // the change is dropped.
            string currentMethodName = theMicroscopeObject.theContrastControl.CurrentMethod;
            MicMethodBaseClass theCurrentMethod = theMicroscopeObject.theContrastControl.theMethods.GetByName(currentMethodName);

            if (theCurrentMethod != null)
            {
                OnLightAxisValueChanged(null, useAxis);
            }
        }


        /// <summary>
        /// Detaches and stops every light component through StopAutoUpdate; components never found
        /// are skipped.
        /// </summary>
        protected void DeactivateAllAutoUpdates()
        {
            if (theILFieldDiaphragm != null) StopAutoUpdate(theILFieldDiaphragm);
            if (theILApertureDiaphragm != null) StopAutoUpdate(theILApertureDiaphragm);
            if (theILAttenuator != null) StopAutoUpdate(theILAttenuator);
            if (theILShutter != null) StopAutoUpdate(theILShutter);
            if (theTLFieldDiaphragm != null) StopAutoUpdate(theTLFieldDiaphragm);
            if (theTLApertureDiaphragm != null) StopAutoUpdate(theTLApertureDiaphragm);
            if (theTLShutter != null) StopAutoUpdate(theTLShutter);
            if (theLamp != null) StopAutoUpdate(theLamp);
        }


        /// <summary>
        /// Chooses the handler by reference identity: lamp, field diaphragms, aperture diaphragms,
        /// attenuator or shutters. The handler is attached and then auto update started; any other
        /// component is ignored. Pair each call with StopAutoUpdate, since every call adds the
        /// handler again.
        /// </summary>
        protected void StartAutoUpdateLightComponent(MicComponentBaseClass mcc)
        {
            if (mcc == theLamp)
            {
                theLamp.theControl.OnCurrentValueChanged += theLampEventHandler;
                mcc.StartAutoUpdate();
            }

            else if ((mcc==theILFieldDiaphragm) || (mcc == theTLFieldDiaphragm))
            {
                mcc.theControl.OnCurrentValueChanged += theFieldEventHandler;
                mcc.StartAutoUpdate();
            }

            else if ((mcc==theILApertureDiaphragm) || (mcc == theTLApertureDiaphragm))
            {
                mcc.theControl.OnCurrentValueChanged += theApertureEventHandler;
                mcc.StartAutoUpdate();
            }
            else if (mcc == theILAttenuator)
            {
                mcc.theControl.OnCurrentValueChanged += theAttenuatorEventHandler;
                mcc.StartAutoUpdate();
            }
            else if ((mcc==theILShutter) || (mcc==theTLShutter))
            {
                mcc.theControl.OnCurrentValueChanged += theShutterEventHandler;
                mcc.StartAutoUpdate();
            }

        }


        /// <summary>
        /// Mirror of StartAutoUpdateLightComponent: detaches the same delegate and stops auto
        /// update. Hardware-model exceptions are passed to IxleNor.Trace and not rethrown.
        /// </summary>
        protected void StopAutoUpdate(MicComponentBaseClass mcc)
        {
            try
            {
                if (mcc==theLamp)
                {
                    theLamp.theControl.OnCurrentValueChanged -= theLampEventHandler;
                    mcc.StopAutoUpdate();
                }
                else if ((mcc==theILFieldDiaphragm) || (mcc == theTLFieldDiaphragm))
                {
                    mcc.theControl.OnCurrentValueChanged -= theFieldEventHandler;
                    mcc.StopAutoUpdate();
                }

                else if ((mcc == theILApertureDiaphragm) || (mcc == theTLApertureDiaphragm))
                {
                    mcc.theControl.OnCurrentValueChanged -= theApertureEventHandler;
                    mcc.StopAutoUpdate();
                }
                else if (mcc == theILAttenuator)
                {
                    mcc.theControl.OnCurrentValueChanged -= theAttenuatorEventHandler;
                    mcc.StopAutoUpdate();
                }

                else if ((mcc==theILShutter) || (mcc==theTLShutter))
                {
                    mcc.theControl.OnCurrentValueChanged -= theShutterEventHandler;
                    mcc.StopAutoUpdate();
                }
            }
            catch (VelmeTro.HardwareModel.Exception e1)
            {
                IxleNor.Trace(true, "Exception Message: {0}; Source: {1}; StackTrace: {2}",
                    e1.Message, e1.Source, e1.StackTrace);
            }
        }
        #endregion
		#region point initialisations and event handlers

		/// <summary>
		/// Forwards without caching; m_nLampCurrent is updated only by PollLightValues, so a later
		/// poll can raise the same value again.
		/// </summary>
		protected void OnLampValueChanged(object sender, int nNewControlValue)
		{

			if (LampValueChanged != null)
			{
				LampValueChanged( this, nNewControlValue);
			}
		}

		/// <summary>
		/// Forwarded for both IL and TL field diaphragms; the event does not say which axis sent
		/// it.
		/// </summary>
		protected void OnFieldValueChanged(object sender, int nNewValue)
		{
			if (this.FieldDiaphragmValueChanged != null)
			{
				FieldDiaphragmValueChanged(this, nNewValue);
			}
		}

		protected void OnApertureValueChanged(object sender, int nNewValue)
		{
			if (this.ApDiaphragmValueChanged != null)
			{
				ApDiaphragmValueChanged(this, nNewValue);
			}
		}

		/// <summary>
		/// Unlike the lamp handler this caches the value, so PollLightValues does not report the
		/// same attenuator change twice.
		/// </summary>
		protected void OnAttenuatorValueChanged(object sender, int nNewValue)
		{
			m_nFluoIntCurrent = nNewValue;
			if (this.FluoIntValueChanged != null)
			{
				FluoIntValueChanged(this, nNewValue);
			}
		}


		/// <summary>
		/// Only axis 1 files the value as the IL shutter; axis 0, 2 or -1 updates the TL one, which
		/// matches what PollLightValues compares for those axes.
		/// </summary>
		public void OnShutterValueChanged(object sender, int nNewValue)
		{
			if (m_nActiveLightAxis == 1 )
			{
				m_nILShutterValue = nNewValue;
			}
			else
			{
				m_nTLShutterValue = nNewValue;
			}
			
			if (ShutterValueChanged != null)
			{
				ShutterValueChanged(this, nNewValue);
			}
		}


		/// <summary>
		/// Returns 0 without a switch, without a special control, or when the read throws;
		/// otherwise a positive reading of theControl gives 1.
		/// </summary>
		protected int GetLightAxisValue()
		{			
			int val = 0;
			int lightAxis = 0;

			if ((theTLILLampSwitch != null) && theTLILLampSwitch.SupportsSpecialControl)
			{
				try
				{
					val = theTLILLampSwitch.theControl.CurrentValue;

					if (val > 0)
					{
						lightAxis = 1;
					}
					else
					{
						lightAxis = 0;
					}
				}
				catch (VelmeTro.HardwareModel.Exception e1)
				{
                    IxleNor.Trace(true, "Exception Message: {0}; Source: {1}; StackTrace: {2}",
						e1.Message, e1.Source, e1.StackTrace);
				}
			}
			return lightAxis;
		}

		/// <summary>
		/// Writes the axis to the switch's special control, then records it and raises
		/// ContrastMethodValueChanged through OnLightAxisValueChanged. Without a switch or special
		/// control nothing happens; a hardware exception leaves m_nActiveLightAxis unchanged.
		/// </summary>
		protected void SetLightAxisValue(int iLightAxis)
		{
		
			if ((theTLILLampSwitch != null) && theTLILLampSwitch.SupportsSpecialControl)
			{
				try
				{
					theTLILLampSwitch.theSpecialControl.CurrentValue = iLightAxis;
					m_nActiveLightAxis = iLightAxis;
					OnLightAxisValueChanged( this, iLightAxis);

					return ;
				}
				catch (VelmeTro.HardwareModel.Exception e1)
				{
                    IxleNor.Trace(true, "Exception Message: {0}; Source: {1}; StackTrace: {2}",
						e1.Message, e1.Source, e1.StackTrace);
					return ;
				}
			}
		}

		#endregion

		#region light init methods

		/// <summary>
		/// Looks up the lamp with its TL/IL switch, the TL lamp's shutter and diaphragms, and the
		/// IL lamp's shutter, diaphragms and attenuator, copying each control's min, max and
		/// current value and setting its has-flag. It then builds the handler delegates and hooks
		/// PollLightValues to tmrLight without starting it; StartPollingInstrumentForChanges
		/// enables the timer.
		/// </summary>
		public bool InitialiseLightComponents()
		{
			bool blnRetVal = false;

			MicComponentBaseClass theIL = null;

			theLamp = theMicroscopeObject.theMainComponents.GetByTID((int)TID.TID_DM_LAMP);
			if (theLamp != null)
			{
				if (theLamp.theSubComponents != null)
				{
					theTLILLampSwitch = theLamp.theSubComponents.GetByTID((int)TID.TID_DM_SWITCH);
				}

				{
					// The lamp range is read whether or not a switch was found.
					m_nLampMin = theLamp.theControl.MinValue;
					m_nLampMax = theLamp.theControl.MaxValue;
					m_nLampCurrent = theLamp.theControl.CurrentValue;
					hasLamp = true;
				}
			}

			MicComponentBaseClass theTL = theMicroscopeObject.theMainComponents.GetByTID((int)TID.TID_TL_LAMP);
			if (theTL != null)
			{
				theTLShutter = theTL.theSubComponents.GetByTID((int)TID.TID_LIGHTPATH_TL_SHUTTER);
				if (theTLShutter != null)
				{
					hasTLShutter = true;
				}

				// Both a general field diaphragm and a TL-specific one are looked up; the
				// diaphragm Set and Get methods use the general one whenever it exists.
				theFieldDiaphragm = theTL.theSubComponents.GetByTID((int)TID.TID_FIELD_ILLUMINATION);
				if (theFieldDiaphragm != null)
				{
					m_nFieldDiaphragmMin = theFieldDiaphragm.theControl.MinValue;
					m_nFieldDiaphragmMax = theFieldDiaphragm.theControl.MaxValue;
					m_nFieldDiaphragmCurrent = theFieldDiaphragm.theControl.CurrentValue;
					hasFieldDiaphragm = true;
				}

				theApertureDiaphragm = theTL.theSubComponents.GetByTID((int)TID.MICROSCOPE_APERTURE_DIAPHRAGM);
				if (theApertureDiaphragm != null)
				{
					m_nApertureDiaphragmMin = theApertureDiaphragm.theControl.MinValue;
					m_nApertureDiaphragmMax = theApertureDiaphragm.theControl.MaxValue;
					m_nApertureDiaphragmCurrent = theApertureDiaphragm.theControl.CurrentValue;
					hasApDiaphragm = true;
				}

				theTLFieldDiaphragm = theTL.theSubComponents.GetByTID((int)TID.TID_TL_FIELD_ILLUMINATION);
				if (theTLFieldDiaphragm != null)
				{
					m_nTLFieldDiaphragmMin = theTLFieldDiaphragm.theControl.MinValue;
					m_nTLFieldDiaphragmMax = theTLFieldDiaphragm.theControl.MaxValue;
					m_nTLFieldDiaphragmCurrent = theTLFieldDiaphragm.theControl.CurrentValue;
					hasTLFieldDiaphragm = true;
				}

				theTLApertureDiaphragm = theTL.theSubComponents.GetByTID((int)TID.TID_TL_APERTURE_ILLUMINATION);
				if (theTLApertureDiaphragm != null)
				{
					m_nTLApertureDiaphragmMin = theTLApertureDiaphragm.theControl.MinValue;
					m_nTLApertureDiaphragmMax = theTLApertureDiaphragm.theControl.MaxValue;
					m_nTLApertureDiaphragmCurrent = theTLApertureDiaphragm.theControl.CurrentValue;
					hasTLApDiaphragm = true;
				}
			}

			theIL = theMicroscopeObject.theMainComponents.GetByTID((int)TID.TID_IL_LAMP);
			if (theIL != null)
			{
				theILShutter = theIL.theSubComponents.GetByTID((int)TID.TID_IL_SHUTTER);
				if (theILShutter != null)
				{
					hasILShutter = true;
				}

				theILFieldDiaphragm = theIL.theSubComponents.GetByTID((int)TID.TID_IL_FIELD_ILLUMINATION);
				if (theILFieldDiaphragm != null)
				{
					m_nILFieldDiaphragmMin = theILFieldDiaphragm.theControl.MinValue;
					m_nILFieldDiaphragmMax = theILFieldDiaphragm.theControl.MaxValue;
					m_nILFieldDiaphragmCurrent = theILFieldDiaphragm.theControl.CurrentValue;
					hasILFieldDiaphragm = true;
				}

				theILApertureDiaphragm = theIL.theSubComponents.GetByTID((int)TID.TID_IL_APERTURE_ILLUMINATION);
				if (theILApertureDiaphragm != null)
				{
					m_nILApertureDiaphragmMin = theILApertureDiaphragm.theControl.MinValue;
					m_nILApertureDiaphragmMax = theILApertureDiaphragm.theControl.MaxValue;
					m_nILApertureDiaphragmCurrent = theILApertureDiaphragm.theControl.CurrentValue;
					hasILApDiaphragm = true;
				}

				// The attenuator sets hasFLIM and the fluorescence intensity range.
				theILAttenuator = theIL.theSubComponents.GetByTID((int)TID.TID_IL_ND_SWITCH);
				if (theILAttenuator != null)
				{
					m_nFluoIntMin = theILAttenuator.theControl.MinValue;
					m_nFluoIntMax = theILAttenuator.theControl.MaxValue;
					m_nFluoIntCurrent = theILAttenuator.theControl.CurrentValue;
					hasFLIM = true;
				}
			}

			// Initialising the EventHandlers
			theLampEventHandler = new MicControlBaseClass.CurrentValueChanged( OnLampValueChanged);
			// These must exist before AdjustAxisDependentAutoUpdates or
			// StartAutoUpdateLightComponent run.
			theFieldEventHandler = new MicControlBaseClass.CurrentValueChanged( OnFieldValueChanged);
			theApertureEventHandler = new MicControlBaseClass.CurrentValueChanged( OnApertureValueChanged);
			theAttenuatorEventHandler = new MicControlBaseClass.CurrentValueChanged( OnAttenuatorValueChanged);
			theShutterEventHandler = new MicControlBaseClass.CurrentValueChanged( OnShutterValueChanged);

			// A 4000 ms interval; the timer stays disabled here.
			tmrLight.Interval = PollingPeriod;
			tmrLight.Elapsed += new System.Timers.ElapsedEventHandler(PollLightValues);

			return blnRetVal;
		}

		/// <summary>
		/// Sets m_nActiveLightAxis from hardware. For a method in group "C" the raw special control
		/// value is taken as it is, so the axis can be 2, which PollLightValues polls like TL.
		/// Other groups, an unknown method or a missing special control go through
		/// GetLightAxisValue and give 0 or 1.
		/// </summary>
		public void UpdateLightValues()
		{
			int val = 0;

			string currentMethodName = theMicroscopeObject.theContrastControl.CurrentMethod;
			MicMethodBaseClass theCurrentMethod = theMicroscopeObject.theContrastControl.theMethods.GetByName(currentMethodName);
			
			if (theCurrentMethod != null)
			{
				if (theCurrentMethod.GroupName != "C")
				{
					val = this.GetLightAxisValue();
				}
				else
				{
					if (this.theTLILLampSwitch.theSpecialControl != null)
					{
						val = this.theTLILLampSwitch.theSpecialControl.CurrentValue;
					}
					else
					{
						val = this.GetLightAxisValue();
					}
				}
			}
			else
			{
				val = this.GetLightAxisValue();
			}
			m_nActiveLightAxis = val;
		}

		/// <summary>
		/// Timer handler that reads each axis-relevant control, compares it with the cached value
		/// and raises the matching event only on a change. Axis 0 or 2 polls lamp, TL shutter and
		/// TL field and aperture diaphragms; axis 1 polls attenuator, IL shutter and IL field
		/// diaphragm; any other axis reads nothing.
		/// </summary>
		public void PollLightValues(object sender, System.Timers.ElapsedEventArgs e)
		{
			if (!m_bPollingLight)
			{
				// This should prevent the timer function being re-entered while processing
				m_bPollingLight = true;

				int val = -1;
				switch(m_nActiveLightAxis)
				{
				case 0:	//TL or Combination light path selected
				case 2:

					// TL Lamp
					val = this.theLamp.theControl.CurrentValue;
					if (m_nLampCurrent != val)
					{
						m_nLampCurrent = val;
						if (LampValueChanged != null)
						{
							LampValueChanged(this, val);
						}
					}

					// TL Shutter
					val = theTLShutter.theControl.CurrentValue;
					if (m_nTLShutterValue != val)
					{
						m_nTLShutterValue = val;
						if (ShutterValueChanged != null)
						{
							ShutterValueChanged(this, val);
						}
					}

					// Field Diaphragm
					val = theTLFieldDiaphragm.theControl.CurrentValue;
					if (m_nTLFieldDiaphragmCurrent != val)
					{
						m_nTLFieldDiaphragmCurrent = val;
						if (FieldDiaphragmValueChanged != null)
						{
							FieldDiaphragmValueChanged(this, val);
						}
					}

					// Aperture Diaphragm
					val = theTLApertureDiaphragm.theControl.CurrentValue;
					if (m_nTLApertureDiaphragmCurrent != val)
					{
						m_nTLApertureDiaphragmCurrent = val;
						if (ApDiaphragmValueChanged != null)
						{
							ApDiaphragmValueChanged(this, val);
						}
					}
				break;

				case 1:	// IL Selected

					// Fluo Int
					val = theILAttenuator.theControl.CurrentValue;
					if (m_nFluoIntCurrent != val)
					{
						m_nFluoIntCurrent = val;
						if (FluoIntValueChanged != null)
						{
							FluoIntValueChanged(this, val);
						}
					}

					// IL Shutter
					val = theILShutter.theControl.CurrentValue;
					if (m_nILShutterValue != val)
					{
						m_nILShutterValue = val;
						if (ShutterValueChanged != null)
						{
							ShutterValueChanged(this, val);
						}
					}

					// Field Diaphragm
					val = theILFieldDiaphragm.theControl.CurrentValue;
					if (m_nILFieldDiaphragmCurrent != val)
					{
						m_nILFieldDiaphragmCurrent = val;
						if (FieldDiaphragmValueChanged != null)
						{
							FieldDiaphragmValueChanged(this, val);
						}
					}
				break;
				}

				// Polling complete - release the lock
				m_bPollingLight = false;
			}
		}

		#endregion

		#region StereoMicroscope

		
		/// <summary>
		/// Only records the type; callers pass stereo, compound or none after probing the unit.
		/// </summary>
		public void InitialiseMicroscopeType( MicroscopeType type)
		{			
			availableMicroscopeType = type;			
		}


		/// <summary>
		/// Called on the compound path only, so stereo microscopes keep eUnknown.
		/// </summary>
		public void InitialiseMicroscopeApp()
		{
			m_nMicroscopeApp = MicroscopeApplication.eUnknown;
			if (theMicroscopeObject.TypeApplication == "B")
			{
				m_nMicroscopeApp = MicroscopeApplication.eBiological;
			}
			else if (theMicroscopeObject.TypeApplication == "M")
			{
				m_nMicroscopeApp = MicroscopeApplication.eMaterials;
			}
		}

		#region Accessors
		
		public MicroscopeType AvailableMicroscopeType
		{
			get { return availableMicroscopeType; }
		}

		public MicroscopeApplication MicroscopeApplicationType
		{
			get { return m_nMicroscopeApp; }
		}

		#endregion

		#region Presence Checks
		/// <summary>
		/// Checks if Motor Focus exists
		/// </summary>
		/// <returns>true of false for success</returns>
		public bool HasMotorFocus
		{
			// Reports hasZDrive, which the compound path sets from InitialiseZDrive and the stereo
			// path from InitialiseFocus, so true refers to different handles on the two kinds of
			// microscope.
			get { return hasZDrive; }
		}

		/// <summary>
		/// Checks if Motor Zoom exists
		/// </summary>
		/// <returns>true of false for success</returns>
		public bool HasMotorZoom
		{
			get { return hasMotorZoom; }
		}

		/// <summary>
		/// Checks if Diaphragm exists
		/// </summary>
		/// <returns>true of false for success</returns>
		public bool HasDiaphragm
		{
			get { return hasDiaphragm; }
		}

		/// <summary>
		/// Checks if Filters exists
		/// </summary>
		/// <returns>true of false for success</returns>
		public bool HasFilters
		{
			// Reports hasTurret from InitialiseFilter.
			get { return hasTurret; }
		}

		/// <summary>
		/// Checks if Shutter exists
		/// </summary>
		/// <returns>true of false for success</returns>
		public bool HasShutter
		{
			// True only for the stereo unit shutter; compound microscopes report through
			// HasILShutter and HasTLShutter.
			get { return hasShutter; }
		}

		/// <summary>
		/// Checks if IL Shutter exists
		/// </summary>
		/// <returns>true of false for success</returns>
		public bool HasILShutter
		{
			get { return hasILShutter; }
		}

		/// <summary>
		/// Checks if TL Shutter exists
		/// </summary>
		/// <returns>true of false for success</returns>
		public bool HasTLShutter
		{
			get { return hasTLShutter; }
		}


		/// <summary>
		/// Checks if Nose Piece exists
		/// </summary>
		/// <returns>true of false for success</returns>
		public bool HasNosePiece
		{
			get { return hasNosePiece; }
		}


		/// <summary>
		/// Checks if Port Unit exists
		/// </summary>
		/// <returns>true or false</returns>
		public bool HasPort
		{
			get { return hasPort; }
		}

		/// <summary>
		/// Checks if the Dm Lamp Exists
		/// </summary>
		/// <returns>true or false</returns>
		public bool HasLamp
		{
			get { return hasLamp; }
		}


		/// <summary>
		///  Check if there is a Magnification Changer
		/// </summary>
		/// <returns>true or false for success</returns>
		public bool HasMagChanger
		{
			get { return hasMagChanger; }
		}


		/// <summary>
		/// Checks if Stage exists
		/// </summary>
		/// <returns>true of false for success</returns>
		public bool HasStageControl
		{
			get { return hasStage; }
		}


		/// <summary>
		/// Checks if FLIM exists
		/// </summary>
		/// <returns>true of false for success</returns>
		public bool HasFLIM
		{
			get { return hasFLIM; }
		}


		/// <summary>
		/// Checks if Field Diaphragm exists.
		/// This is used for SkyWalkers and Compound Microscopes
		/// </summary>
		/// <returns>true of false for success</returns>
		public bool HasFieldDiaphragm
		{
			get { return hasFieldDiaphragm; }
		}


		/// <summary>
		/// Checks if IL Field Diaphragm exists
		/// </summary>
		/// <returns>true of false for success</returns>
		public bool HasILFieldDiaphragm
		{
			get { return hasILFieldDiaphragm; }
		}

		/// <summary>
		/// Checks if TL Field Diaphragm exists
		/// </summary>
		/// <returns>true of false for success</returns>
		public bool HasTLFieldDiaphragm
		{
			get { return hasTLFieldDiaphragm; }
		}

		/// <summary>
		/// Checks if TL Aperture Diaphragm exists
		/// </summary>
		/// <returns>true of false for success</returns>
		public bool HasTLApertureDiaphragm
		{
			get { return hasTLApDiaphragm; }
		}

		/// <summary>
		/// Checks if IL Aperture Diaphragm exists
		/// </summary>
		/// <returns>true of false for success</returns>
		public bool HasILApertureDiaphragm
		{
			get { return hasILApDiaphragm; }
		}

		/// <summary>
		/// Checks if Aperture Diaphragm exists.
		/// This is used for SkyWalkers and Compound Microscopes
		/// </summary>
		/// <returns>true of false for success</returns>
		public bool HasApertureDiaphragm
		{
			get { return hasApDiaphragm; }
		}

		/// <summary>
		/// Both fluorescence intensity limits return the attenuator range read into m_nFluoIntMin
		/// and m_nFluoIntMax.
		/// </summary>
		public int MaxFluoIntensity
		{
			get { return m_nFluoIntMax; }
		}

		public int MinFluoIntensity
		{
			get { return m_nFluoIntMin; }
		}

		/// <summary>
		/// Lamp range as last read; 0..101 until the lamp control or InitialiseLamp supplies real
		/// limits.
		/// </summary>
		public int MaxLamp
		{
			get { return m_nLampMax; }
		}

		public int MinLamp
		{
			get { return m_nLampMin; }
		}

		#endregion
		#endregion

		#region member initialisation methods

		/// <summary>
		/// Initialise the data member
		/// </summary>
		/// <exception cref="System.Exception">exception probably just reflectiong other errors in the App</exception>
		protected void InitDataMember()
		{			
			// Fresh maps and an empty tree, with mapAllUnits reset to true so MapHardware maps
			// every unit until AddHardwareUnit is called. Exceptions are passed to IxleNor.Trace
			// and rethrown.
			IxleNor.Enter(theTraceSwitcher.TraceVerbose, "HardwareHelper::InitDataMember()");
			allowedInstances = createMode.Single;
			try
			{
				mapAllUnits = true;
				// Initialise some of the private data members
				theHardwareMap = new Hashtable();
				theHardwareTree = new TreeNode();
				theHardwareUnitMap = new Hashtable();
			}
			catch (Exception theException) 
			{
                IxleNor.Trace(true, "Message: {0};\n  Source: {1};\n  StackTrace: {2}",
					theException.Message, theException.Source, theException.StackTrace);
				throw theException;
			}
			IxleNor.Leave(theTraceSwitcher.TraceVerbose, "HardwareHelper::InitDataMember()");
		}

		/// <summary>
		/// True only when the lock was free and Lock then took it; an already held lock gives false
		/// without waiting.
		/// </summary>
		private bool TryLock()
		{
			if(!isLocked())
			{
				Lock();
				// return if we got the lock with the above Lock() call
				return isLocked();
			}

			return false;
		}
		#endregion

		// Hardware Wrapper Methods

		/// <summary>
		/// The Hardware Wrapper has to know which unit related to
		/// which model and the hardware map as well as the Hardware Tree
		/// 
		/// </summary>
		public bool MapAllUnits
		{
			// Setting it back to true after AddHardwareUnit makes the next tree build map every
			// unit again.
			get { return mapAllUnits; }
			set { mapAllUnits = value; }
		}

		/// <summary>
		/// Build a Tree containing all the physical hardware
		/// </summary>
		/// <param name="theHardwareUnit">the unit which is to be build on the tree</param>
		/// <returns>returns the hardwaretree build</returns>
		public TreeNode BuildHardwareTree( VelmeTro.HardwareModel.Unit theHardwareUnit)
		{
			// Clears the old tree before rebuilding. The hardware map is not cleared, so units
			// mapped by an earlier build stay.
			theHardwareTree.Nodes.Clear();
			BuildTree( theHardwareUnit, theHardwareTree);

			return theHardwareTree;
		}

		/// <summary>
		/// Get the hardware Unit from the hardware map <see cref="MapHardware"/>
		/// </summary>
		/// <param name="id">the ID of the hardware object</param>
		/// <returns>the hardware unit is returned</returns>
		public VelmeTro.HardwareModel.Unit GetHardwareUnit( TID id)
		{
			// Null when the type id was never mapped, either because it was not requested through
			// AddHardwareUnit or because no unit of that type exists.
			int theTID = (int) id;
			return (VelmeTro.HardwareModel.Unit)theHardwareMap[theTID];
		}

		/// <summary>
		/// Add a hardware unit to the Hardware Map
		///  This only gets called if not all units are needed
		/// </summary>
		/// <param name="id">the id to add the the map</param>
		public void AddHardwareUnit( TID id)
		{
			// Switches the helper to selective mapping on the first call; a repeated id is
			// ignored, and the id is stored as both key and value.
			mapAllUnits = false;
			if (!theHardwareUnitMap.ContainsKey( (int) id))
			{
				theHardwareUnitMap.Add( (int) id, (int) id);
			}
		}

		/// <summary>
		/// Build a Tree containing all the physical hardware
		/// </summary>
		/// <param name="theHardwareUnit">the unit which is to be build on the tree</param>
		/// <param name="node">the node to which the hardware units would be added</param>
		private void BuildTree(VelmeTro.HardwareModel.Unit theHardwareUnit, TreeNode node)
		{
			// Depth-first walk: the unit is mapped, its node gets the unit name and the unit
			// itself as Tag, and each child gets a placeholder node that the recursive call
			// relabels. SelectedImageIndex is ImageIndex plus 3, so 3 here.
			UnitType theUnitType = theHardwareUnit.GetUnitType();
			MapHardware( theHardwareUnit);			

			node.Text = theHardwareUnit.GetName();
			node.Tag = theHardwareUnit;
			node.ImageIndex = 0; // Set the hardware Icon here
			node.SelectedImageIndex = node.ImageIndex + 3;

			for (int i = 0; i < theHardwareUnit.GetUnits().NumUnits(); i++)
			{
				// Recursive call for all the units to be added to the tree hierarchy
				VelmeTro.HardwareModel.Unit childUnit = theHardwareUnit.GetUnits().GetUnit(i);
				// Placeholder text, replaced by the child unit's name in the recursive call.
				TreeNode childNode = node.Nodes.Add("!;");
				BuildTree( childUnit, childNode);
			}
		}


		/// <summary>
		/// Map Hardware to the rest of the world
		/// </summary>
		/// <param name="node">The Hardware Unit for which the hardware map needs to be built</param>
		private void MapHardware(VelmeTro.HardwareModel.Unit node)
		{
			IxleNor.Enter(theTraceSwitcher.TraceVerbose, "MultiFocusModel::MapHardware(node {0})", node);

			// Keys by the unit type's ExposedTypeId. In map-all mode every unit is added, and
			// Hashtable.Add throws ArgumentException for a second unit with the same id. In
			// selective mode only requested ids are added, and only the first unit reached for
			// each in depth-first order.
			int tempVar = node.GetUnitType().ExposedTypeId();
			string name = node.GetName();

			if (mapAllUnits)
			{
				theHardwareMap.Add(tempVar, node);
				IxleNor.Trace(true, "Adding item to hardware map: {0}[{1}]", name, tempVar.ToString());
			}
			else if (theHardwareUnitMap.ContainsKey( tempVar) && !theHardwareMap.ContainsKey( tempVar))
			{
				theHardwareMap.Add(tempVar, node);
				IxleNor.Trace(true, "Adding item to hardware map: {0}[{1}]", name, tempVar.ToString());
			}
			
			IxleNor.Leave(theTraceSwitcher.TraceVerbose, "MultiFocusModel::MapHardware");
		}
		
		#region Polling

		/// <summary>
		/// Enables tmrLight for compound microscopes only; focus and zoom polls have their own
		/// Start methods.
		/// </summary>
		public void StartPollingInstrumentForChanges()
		{
			// Only need to poll for the light path but not for the skywalker
			if (availableMicroscopeType == MicroscopeType.eCompoundMicroscope)
			{
				tmrLight.Enabled = true;
				tmrLight.Elapsed += new System.Timers.ElapsedEventHandler(this.PollLightValues);
			}
		}


		/// <summary>
		/// Stops the focus and zoom polls for every microscope type and the light timer for
		/// compound ones.
		/// </summary>
		public void StopPollingInstrumentForChanges()
		{
			// Only need to poll for the light path but not for the skywalker
			StopFocusPoll();
			StopZoomPoll();
			if (availableMicroscopeType == MicroscopeType.eCompoundMicroscope)
			{
				tmrLight.Enabled = false;
				tmrLight.Elapsed -= new System.Timers.ElapsedEventHandler(this.PollLightValues);
			}
		}



		/// <summary>
		/// Start continuous O/P of the focus position. Stop the O/P
		/// with StopFocusPoll.
		/// </summary>
		/// <param name="interval">new interval between events</param>
		/// <returns>true or false for success</returns>
		public bool StartFocusPoll(double interval) 
		{
			bool retVal = false;

			// Needs a motor focus; otherwise returns false and leaves the timer stopped.
			if (this.HasMotorFocus)
			{
				// fire touch events for focus changed as often as possible.
				focusPollTimer.Interval = interval;
				focusPollTimer.Start();
				focusPollTimer.Elapsed += new System.Timers.ElapsedEventHandler(this.OnFocusPoll);
				retVal = true;
				
			}
			return retVal;
				
		}

		/// <summary>
		/// Stop continuous O/P of the focus position.
		/// </summary>
		public void StopFocusPoll() 
		{
			focusPollTimer.Stop();
			focusPollTimer.Elapsed -= new System.Timers.ElapsedEventHandler(this.OnFocusPoll);
		}



		/// <summary>
		/// GetFocusInternal overwrites lastCollectedRawFocusPosition, so the value captured first
		/// is the previous reading and FocusChanged fires once per change, carrying the value
		/// converted by ScaleFocusInternal.
		/// </summary>
		private void OnFocusPoll( object sender, System.Timers.ElapsedEventArgs e)
		{
			int currentRawFocusPos = this.lastCollectedRawFocusPosition;
			int newRawFocusPos = GetFocusInternal();

			if (currentRawFocusPos != newRawFocusPos)
			{
				if (FocusChanged != null)
				{
					FocusChanged( this, ScaleFocusInternal( newRawFocusPos));
				}
			}
		}

        /// <summary>
        /// Retrieves the focus motor object so that we can perform focus operations.
        /// </summary>
        /// <returns>true if focus is supported, false otherwise.</returns>
        public bool InitialiseFocus()
        {
            bool blnRetVal = false;

            // Skipped when hasZDrive is already true. Each interface lookup that succeeds
            // overwrites blnRetVal, while an absent interface leaves the earlier value. For
            // example, with velocity and control present but no state, directed, halt or limit
            // interfaces, the result is true.
            if (!this.hasZDrive)
            {
                try
                {
                    this.motorFocus = this.GetHardwareUnit(TID.TID_Z_FOCUS);
                    if (this.motorFocus != null)
                    {
                        this.motorFocusInterfaces = this.motorFocus.GetInterfaces();
                        if (this.motorFocusInterfaces != null)
                        {
                            this.motorFocusInterface = this.motorFocusInterfaces.FindInterface(IV.IV_Velocity);
                            if (this.motorFocusInterface != null)
                            {
                                this.motorFocusVelocityBCV = (BasicControlValue)this.motorFocusInterface.GetObject();
                                if (this.motorFocusVelocityBCV != null)
                                {
                                    this.maximumFocusSpeed = this.motorFocusVelocityBCV.MaxControlValue();
                                    this.minimumFocusSpeed = this.motorFocusVelocityBCV.MinControlValue();
                                    blnRetVal = true;
                                }
                                else
                                {
                                    //Set some default values
                                    this.maximumFocusSpeed = 10;
                                    // A null velocity object still counts as success, with the
                                    // speed range assumed to be 1 to 10.
                                    this.minimumFocusSpeed = 1;
                                    blnRetVal = true;
                                }
                            }
                            
                            this.motorFocusInterface = this.motorFocusInterfaces.FindInterface(IV.IV_Control);
                            if (this.motorFocusInterface != null)
                            {
                                this.motorFocusBCV = (BasicControlValue)this.motorFocusInterface.GetObject();
                                if (this.motorFocusBCV != null)
                                {
                                    this.maximumFocusPosition = this.motorFocusBCV.MaxControlValue();
                                    this.minimumFocusPosition = this.motorFocusBCV.MinControlValue();

                                    IxleNor.Trace(this.theTraceSwitcher.TraceVerbose, "MaxFocusPos = {0}, MinFocusPos = {1}", this.maximumFocusPosition.ToString(), this.minimumFocusPosition.ToString());
                                    blnRetVal = true;
                                }
                                else
                                {
                                    blnRetVal = false;
                                }
                            }

                            this.motorFocusInterface = this.motorFocusInterfaces.FindInterface(IV.IV_BasicState);
                            if (this.motorFocusInterface != null)
                            {
                                this.motorFocusBCS = (BasicControlState)this.motorFocusInterface.GetObject();
                                if (this.motorFocusBCS != null)
                                {
                                    blnRetVal = true;
                                }
                                else
                                {
                                    blnRetVal = false;
                                }
                            }

                            this.motorFocusInterface = this.motorFocusInterfaces.FindInterface(IV.IV_DirectedAsyncControl);
                            if (this.motorFocusInterface != null)
                            {
                                this.motorFocusDCVA = (DirectedControlValueAsync)this.motorFocusInterface.GetObject();
                                if (this.motorFocusDCVA != null)
                                {
                                    blnRetVal = true;
                                }
                                else
                                {
                                    blnRetVal = false;
                                }
                            }

                            this.motorFocusInterface = this.motorFocusInterfaces.FindInterface(IV.IV_HaltControl);
                            if (this.motorFocusInterface != null)
                            {
                                this.motorFocusHCV = (HaltControlValue)this.motorFocusInterface.GetObject();
                                if (this.motorFocusHCV != null)
                                {
                                    blnRetVal = true;
                                }
                                else
                                {
                                    blnRetVal = false;
                                }
                            }

                            this.motorFocusInterface = this.motorFocusInterfaces.FindInterface(IV.IV_LimitControl);
                            if (this.motorFocusInterface != null)
                            {
                                this.motorFocusLCV = (LimitControlValue)this.motorFocusInterface.GetObject();
                                if (this.motorFocusLCV != null)
                                {
                                    blnRetVal = true;
                                }
                                else
                                {
                                    blnRetVal = false;
                                }
                            }
                        }
                    }
                }
                catch (VelmeTro.HardwareModel.Exception hardwareEx)
                {
                    hardwareEx.GetErrorText();
                    blnRetVal = false;
                }
            }
            else
            {
                blnRetVal = this.hasZDrive;
            }
            this.isFocusInitialised = blnRetVal;

            return blnRetVal;
        }

		/// <summary>
		/// False without a state object or when the read throws.
		/// </summary>
		public bool IsFocusMoving()
		{
			bool retVal = false;

			try
			{
				if (motorFocusBCS != null)
				{
					retVal = motorFocusBCS.IsChanging();
				}
			}
			catch (VelmeTro.HardwareModel.Exception hardwareEx)
			{
				hardwareEx.GetErrorText();
				retVal = false;
			}

			return retVal;
		}

		/// <summary>
		/// False when no halt object was obtained or the halt throws.
		/// </summary>
		public bool StopFocusMovement()
		{
			bool retVal = false;;
			try
			{
				if (motorFocusHCV != null )
				{
					motorFocusHCV.Halt();
					retVal = true;
				}
			}
			catch (VelmeTro.HardwareModel.Exception alrinorEx)
			{
				alrinorEx.GetErrorText();
				retVal = false;
			}

			return retVal;
		}

		/// <summary>
		/// Sets the speed, clamped, and starts a move towards the maximum or minimum limit, which
		/// goes on until StopFocusMovement halts it.
		/// </summary>
		public bool MoveFocusContinuous(ContinuousMovementDirection direction, int speed)
		{
			bool retVal = false;

			try
			{

				// Needs the directed async interface. The speed is set first through
				// SetFocusVelocity, whose result is ignored; a direction outside the two enum
				// values starts no move but still returns true.
				if (motorFocusDCVA != null )
				{
					//set the speed control value
					SetFocusVelocity(speed);

					//decide where to move based on desired direction
					if (direction == ContinuousMovementDirection.MoveUp)
					{
						motorFocusDCVA.StartTowardsMax();
					}
					else if (direction == ContinuousMovementDirection.MoveDown)
					{
						motorFocusDCVA.StartTowardsMin();
					}
					retVal = true;
				}
			}
			catch (VelmeTro.HardwareModel.Exception alrinorEx)
			{
				alrinorEx.GetErrorText();
				retVal = false;
			}

			return retVal;
		}

		/// <summary>
		/// Returns 0 without a velocity object or on a hardware exception, so 0 does not
		/// distinguish failure from a real zero speed.
		/// </summary>
		public int GetFocusVelocity()
		{
			int retVal = 0;

			try
			{
				if (motorFocusVelocityBCV != null )
				{
					retVal =  motorFocusVelocityBCV.GetControlValue();
				}
			}
			catch (VelmeTro.HardwareModel.Exception alrinorEx)
			{
				alrinorEx.GetErrorText();
				retVal = 0;
			}

			return retVal;
		}

		/// <summary>
		/// Clamps into the known range before writing, treating a bound of -1 as unknown. With min
		/// 1 and max 10, 15 becomes 10 and 0 becomes 1.
		/// </summary>
		public bool SetFocusVelocity(int velocity)
		{
			bool retVal = false;

			try
			{
				if (motorFocusVelocityBCV != null )
				{
					//make sure that the speed is within acceptable range
					if ( minimumFocusSpeed != -1 && velocity < minimumFocusSpeed )
					{
						velocity = minimumFocusSpeed;
					}
					else if (maximumFocusSpeed != -1 && velocity > maximumFocusSpeed )
					{
						velocity = maximumFocusSpeed;
					}

					motorFocusVelocityBCV.SetControlValue(velocity);
					retVal = true;
				}
			}
			catch (VelmeTro.HardwareModel.Exception alrinorEx)
			{
				alrinorEx.GetErrorText();
				retVal = false;
			}
			return retVal;
		}

		/// <summary>
		/// Relative move of 100 raw steps (fine) or 1500 (coarse) from a fresh read.
		/// MoveFocusInternal refuses targets at or beyond the limits instead of clamping: with max
		/// 20000 and current 19950, a fine step up asks for 20050 and returns false.
		/// </summary>
		public bool MoveFocusUp(bool fineFocus)
		{
			int iFocusDelta = 0;

			if (fineFocus)
			{
				iFocusDelta = 100;
			}
			else
			{
				iFocusDelta = 1500;
			}

			int currentFocusPosition = GetFocusInternal();

			return MoveFocusInternal( currentFocusPosition + iFocusDelta);
		}

		/// <summary>
		/// Same deltas subtracted; a target at or below the minimum is refused.
		/// </summary>
		public bool MoveFocusDown(bool fineFocus)
		{
			int iFocusDelta = 0;

			if (fineFocus)
			{
				iFocusDelta = 100;
			}
			else
			{
				iFocusDelta = 1500;
			}

			int currentFocusPosition = GetFocusInternal();

			return MoveFocusInternal( currentFocusPosition - iFocusDelta);
		}

		/// <summary>
		/// Absolute raw move under the same exclusive bounds as the step moves.
		/// </summary>
		public bool MoveFocus(int val)
		{
			return MoveFocusInternal( val);
		}


		/// <summary>
		/// Move focus to a new absolute focus position.
		/// </summary>
		/// <param name="newScaledPosition">scaled focus value - some units eg mm, 
		/// the focus module converts between this and raw (step) focus.</param>
		/// <returns>true for success</returns>
		public bool MoveFocus(double newScaledPosition)
		{
			IxleNor.Enter(theTraceSwitcher.TraceVerbose, "HardwareHelper::MoveFocus({0})", newScaledPosition);
			bool retVal = false;
			int newPositionRaw = 0;

			try
			{
				// Converts through the MCID_LengthMikrometer converter of the control object and
				// then clamps rather than refusing: a target that converts to 25000 steps with max
				// 20000 moves to 20000. Without that converter nothing is sent and false is
				// returned.
				if (this.motorFocusBCV != null)
				{
					VelmeTro.HardwareModel.MetricsConverter mc = this.motorFocusBCV.GetMetricsConverters().FindMetricsConverter((int)MCID.MCID_LengthMikrometer);
					if (mc != null)
					{
						// Get new position in steps by converting from scaled value
						newPositionRaw = mc.GetControlValue(newScaledPosition);
						
						// check that we are within the limits
						if (newPositionRaw < minimumFocusPosition)
						{
							IxleNor.Trace(this.theTraceSwitcher.TraceVerbose,"New focus position, {0} smaller than minimum, {1}, moving to minimum", newPositionRaw, minimumFocusPosition);
							newPositionRaw = minimumFocusPosition;
						}
						else if (newPositionRaw > maximumFocusPosition)
						{
							IxleNor.Trace(this.theTraceSwitcher.TraceVerbose,"New focus position, {0} greater than maximum, {1} moving to maximum",newPositionRaw, maximumFocusPosition);
							newPositionRaw = maximumFocusPosition;
						}
						// set focus position to new position
						this.motorFocusBCV.SetControlValue(newPositionRaw);
						retVal = true;
					}
				}
			}
			catch (Exception e)
			{
				IxleNor.Trace(true, "Error setting new scaled focus position.\nMessage: {0}\nSource: {1}\nStack Trace: {2}", e.Message, e.Source, e.StackTrace);
			}
			IxleNor.Leave(theTraceSwitcher.TraceVerbose, "HardwareHelper::MoveFocus({0})", newPositionRaw);
			return retVal;
		}

		/// <summary>
		/// Scaled maximum focus value.
		/// eg. if converter is wavelength then this value is returned in mm.
		/// </summary>
		public double FocusMax
		{
			// Refreshes maximumFocusPosition from the control before converting it, so reading
			// this property also updates the limit that MoveFocus clamps to.
			get
			{
				double retVal = 0;

				try
				{
					if (this.motorFocusBCV != null)
					{
						VelmeTro.HardwareModel.MetricsConverter mc = this.motorFocusBCV.GetMetricsConverters().FindMetricsConverter((int)MCID.MCID_LengthMikrometer);
						if (mc != null)
						{
							maximumFocusPosition = this.motorFocusBCV.MaxControlValue();
							retVal = mc.GetMetricsValue(maximumFocusPosition);
						}
					}
				}
				catch (Exception e)
				{
					IxleNor.Trace(true, "Error getting max focus position.\nMessage: {0}\nSource: {1}\nStack Trace: {2}", e.Message, e.Source, e.StackTrace);
				}

				return retVal;
			}
		}

		/// <summary>
		/// Scaled minimum focus value.
		/// eg. if converter is mm then this value is returned in mm.
		/// Use this value rather than doing 100.0 / x as this
		/// allows the converter to handle the wavelength/mm boundary.
		/// </summary>
		public double FocusMin
		{
			// Refreshes minimumFocusPosition in the same way as FocusMax does the maximum.
			get
			{
				double retVal = 0;

				try
				{
					if (this.motorFocusBCV != null)
					{
						VelmeTro.HardwareModel.MetricsConverter mc = this.motorFocusBCV.GetMetricsConverters().FindMetricsConverter((int)MCID.MCID_LengthMikrometer);
						if (mc != null)
						{
							minimumFocusPosition = this.motorFocusBCV.MinControlValue();
							retVal = mc.GetMetricsValue(minimumFocusPosition);
						}
					}
				}
				catch (Exception e)
				{
					IxleNor.Trace(true, "Error getting min focus position.\nMessage: {0}\nSource: {1}\nStack Trace: {2}", e.Message, e.Source, e.StackTrace);
				}

				return retVal;
			}
		}

		/// <summary>
		/// Scaled minimum focus step size.
		/// eg. if converter is mm then this value is returned in mm.
		/// This allows the converter to handle the wavelength/mm boundary.
		/// </summary>
		public double FocusMinStepSize
		{
			// Converts a fixed 10 raw steps; 0 when there is no converter.
			get
			{
				double retVal = 0;

				try
				{
					if (this.motorFocusBCV != null)
					{
						VelmeTro.HardwareModel.MetricsConverter mc = this.motorFocusBCV.GetMetricsConverters().FindMetricsConverter((int)MCID.MCID_LengthMikrometer);
						if (mc != null)
						{
							retVal = mc.GetMetricsValue(10);
						}
					}
				}
				catch (Exception e)
				{
					IxleNor.Trace(true, "Error get focus min step size.\nMessage: {0}\nSource: {1}\nStack Trace: {2}", e.Message, e.Source, e.StackTrace);
				}

				return retVal;
			}
		}

		/// <summary>
		/// Both bounds are exclusive, so the exact min and max positions are never sent through
		/// this path.
		/// </summary>
		private bool MoveFocusInternal(int val)
		{
			bool retVal = false;

			try
			{
				if (motorFocusBCV != null && val > this.minimumFocusPosition && val < this.maximumFocusPosition)
				{
					motorFocusBCV.SetControlValue(val);
					retVal = true;
				}
			}
			catch (VelmeTro.HardwareModel.Exception alrinorEx)
			{
				alrinorEx.GetErrorText();
				retVal = false;
			}

			return retVal;
		}

		/// <summary>
		/// Returns the scaled Z-Position
		/// </summary>
		/// <returns>A scaled z-value (units, e.g. mm, µm) that the model
		/// interprets correctly.</returns>
		public double GetScaledFocus()
		{
			int currentFocusPosition = GetFocusInternal();
			return ScaleFocusInternal( currentFocusPosition);
		}

		/// <summary>
		/// Returns the unscaled Z-Position (stepper motor steps)
		/// </summary>
		/// <returns>Unscaled(non-metric) Z-Position</returns>
		public int GetUnscaledFocus()
		{
			int currentFocusPosition = GetFocusInternal();
			return currentFocusPosition;
		}

		/// <summary>
		/// Uses the limit-control object's converter, not the one on motorFocusBCV that MoveFocus
		/// uses; 0 without a limit-control object or on a hardware exception.
		/// </summary>
		private double ScaleFocusInternal( int unscaledFocusValue)
		{
			double retVal = 0;

			try
			{
				if (motorFocusLCV != null)
				{
					MetricsConverter Converter = motorFocusLCV.GetMetricsConverters().FindMetricsConverter((int)MCID.MCID_LengthMikrometer);
					retVal = Converter.GetMetricsValue(unscaledFocusValue);
				}
			}
			catch (VelmeTro.HardwareModel.Exception alrinorEx)
			{
				alrinorEx.GetErrorText();
				retVal = 0;
			}

			return retVal;
		}

		/// <summary>
		/// Side effect: the reading, or 0 on failure, becomes lastCollectedRawFocusPosition.
		/// </summary>
		private int GetFocusInternal()
		{
			int retVal = 0;

			try
			{
				if (motorFocusBCV != null)
				{
					retVal = motorFocusBCV.GetControlValue();
				}
			}
			catch (VelmeTro.HardwareModel.Exception alrinorEx)
			{
				alrinorEx.GetErrorText();
				retVal = 0;
			}

			lastCollectedRawFocusPosition = retVal;
			return retVal;
		}

        /// <summary>
        /// Retrieves the Z-drive component so that we can perform focus operations.
        /// </summary>
        /// <returns>true if focus is supported, false otherwise.</returns>
        public bool InitialiseZDrive()
        {
            bool blnRetVal = false;

            // Compound-path focus, taken from the simplified model's TID_Z_FOCUS component rather
            // than from the hardware map.
            if (theMicroscopeObject != null)
            {
                theZDriveComponent = theMicroscopeObject.theMainComponents.GetByTID((int)TID.TID_Z_FOCUS);
            }
            if (theZDriveComponent != null)
            {
                // Auto update, the value handler and the threshold timer are set up only for coded
                // or motorised drives; the timer receives its handler but is not started here.
                if (theZDriveComponent.IsCoded || theZDriveComponent.IsMotorized)
                {
                    theZDriveComponent.ManualUpdateInterval = HardwareHelper.POLLING_INTERVAL;
                    theZDriveComponent.StartAutoUpdate();

                    if (theZDriveComponent.theControl != null)
                    {
                        theZDriveComponent.theControl.OnCurrentValueChanged += new MicControlBaseClass.CurrentValueChanged(this.OnZDriveValueChanged);
                    }

                    this.tmrZDrivePollTimer = new System.Timers.Timer(HardwareHelper.POLLING_INTERVAL);
                    this.tmrZDrivePollTimer.Elapsed += new System.Timers.ElapsedEventHandler(this.OnZDriveTimer);
                }
                // Makes the MCID_LengthMikrometer converter active; the position formatting below
                // uses theActiveMetricsConverter whenever it is non-null.
                theZDriveComponent.theControl.SetMetricsConverter((int)MCID.MCID_LengthMikrometer);

                // Get speed mode for this microscope
                if (this.theZDriveComponent.SupportsProperties)
                {
                    MicPropertyBaseClass mpod = theZDriveComponent.theProperties.GetByPID(PIV.PID_SpeedMode);
                    // Only a properties-typed speed mode with at least one sub-property supplies
                    // mpcSpeedMode.
                    if (mpod.Type == PROPTYPEID.PROP_TYPE_PROPERTIES)
                    {
                        if (mpod.theProperties.Count > 0)
                        {
                            mpcSpeedMode = mpod.theProperties[0];
                            m_sSpeedMode = ReadFocusSpeedMode();
                        }
                    }
                }
                // Get z thresholds
                ReadZThresholds();

                blnRetVal = true;
            }
            return blnRetVal;
        }


		/// <summary>
		/// Caches the raw value and its display string before raising ZDrivePosChanged with the
		/// string.
		/// </summary>
		private void OnZDriveValueChanged(object sender, int nValue)
		{
			string tmp = GetZDrivePosAsString(nValue);
			if (tmp.Length > 0)
			{
				this.m_nCurrentZValue = nValue;
				this.m_sZDrivePos = tmp;

				if (this.ZDrivePosChanged != null)
				{
					ZDrivePosChanged(this, m_sZDrivePos);
				}
			}
		}




		/// <summary>
		/// Measures from the upper threshold when set, converts with the active converter if any,
		/// and formats values below 1000 in magnitude as whole µm, otherwise as mm with two
		/// decimals. For example 523.4 gives "523 µm" and -1500 gives "-1.50 mm".
		/// </summary>
		private string GetZDrivePosAsString(int nValue)
		{
			int abspos = -1;		
			abspos = GetRelativePosition( nValue);
			double relPos;
			if(theZDriveComponent.theControl.theActiveMetricsConverter != null)
				relPos = theZDriveComponent.theControl.theActiveMetricsConverter.GetMetricsValue(abspos);
			else
				relPos = abspos;
			string tmpString;
			if (relPos > -1000 && relPos < 1000)
			{
				tmpString = relPos.ToString("f0") + " µm";
			}
			else
			{
				tmpString = ((relPos/ 1000.0)).ToString("f2") + " mm";
			}			
			return tmpString;
		}


		#region Accessors

		public string ZDrivePosition 
		{
			get 
			{ 
				// Reads the hardware only while the cache is empty; afterwards the string is
				// refreshed by OnZDriveValueChanged.
				if (m_sZDrivePos.Length == 0)
				{
					int val = theZDriveComponent.theControl.CurrentValue;
					string tmp = GetZDrivePosAsString( val);

					if (tmp.Length > 0)
					{
						m_sZDrivePos = tmp;
					}
				}
				return m_sZDrivePos; 
			}
		}

		/// <summary>
		/// Reads the drive on every access and returns the number that GetZDrivePosAsString would
		/// format.
		/// </summary>
		public double ZDrivePos
		{
			get
			{
				double dpos = 0.0;
				int tmp = theZDriveComponent.theControl.CurrentValue;
				int tmp2 = GetRelativePosition( tmp);
				if(theZDriveComponent.theControl.theActiveMetricsConverter != null)
					dpos = theZDriveComponent.theControl.theActiveMetricsConverter.GetMetricsValue(tmp2);
				else
					dpos = tmp2;
				return dpos;
			}
		}

		/// <summary>
		/// The upper threshold acts as zero: with threshold 10000, absolute 12000 gives 2000 and
		/// 9500 gives -500. With no threshold (-1) the absolute value is returned.
		/// </summary>
		private int GetRelativePosition(int nAbsPosition)
		{
			if (m_nUpperThreshold > -1)
			{
				return (nAbsPosition - m_nUpperThreshold);
			}
			else
			{
				return nAbsPosition;
			}
		}

		#endregion


		#region Thresholds

		/// <summary>
		/// Overwrites a threshold only when its defined value exists, so a missing entry keeps the
		/// previous number. Called at initialisation and from the z drive timer.
		/// </summary>
		public void ReadZThresholds()
		{
			// Upper Threshold
			MicDefinedControlValueClass thresh = null;
			MicDefinedControlValueClass lthresh = null;

			if (theZDriveComponent.SupportsDefinedControlValues)
			{
				thresh = theZDriveComponent.theDefinedControlValues["Z-FOCUS"];
				if (thresh != null)
				{
					m_nUpperThreshold = thresh.Value;
				}

				lthresh = theZDriveComponent.theDefinedControlValues["Z-LOWER"];
				if (lthresh != null)
				{
					m_nLowerThreshold = lthresh.Value;
				}
			}
		}


		/// <summary>
		/// Takes the drive's current position. With an upper threshold set, Z-LOWER is written only
		/// when the position is below it: upper 10000 with position 12000 leaves Z-LOWER unchanged.
		/// The field is then reread from the defined value and true returned.
		/// </summary>
		public bool SetZLowerThreshold(int nZPos)
		{
			bool bResult = false;
			try
			{
				if (theZDriveComponent != null)
				{
					int iUThresh = -1;
					int iZVal = -1;
					MicDefinedControlValueClass thresh = null;
					iZVal = theZDriveComponent.theControl.CurrentValue;
					thresh = theZDriveComponent.theDefinedControlValues["Z-FOCUS"];

					iUThresh = thresh.Value;
					thresh = theZDriveComponent.theDefinedControlValues["Z-LOWER"];
					if (iUThresh > -1)
					{		
						if (iZVal < iUThresh)
						{
							thresh.Value = iZVal;
						}
					}
					else
					{		
						thresh.Value = iZVal;
					}
					m_nLowerThreshold = thresh.Value;
					bResult = true;
				}
			}
			catch (Exception exc)
			{
				string sMessage = exc.Message;
                IxleNor.Trace(true, "An error occurred setting the z drive lower threshold\n source: {0} \nMessage: {1} \nStackTrace: {2}", exc.Source, sMessage, exc.StackTrace);
			}
			return bResult;
		}


		/// <summary>
		/// Mirror of SetZLowerThreshold: with a lower threshold set, Z-FOCUS is written only when
		/// the position is above it, and the field is reread from Z-FOCUS.
		/// </summary>
		public bool SetZUpperThreshold(int nZPos)
		{
			bool bResult = false;

			try
			{
				if (theZDriveComponent != null)
				{
					int iLThresh = -1;
					int iZVal = -1;
					MicDefinedControlValueClass thresh = null;
					iZVal = theZDriveComponent.theControl.CurrentValue;
					thresh = theZDriveComponent.theDefinedControlValues["Z-LOWER"];

					iLThresh = thresh.Value;
					thresh = theZDriveComponent.theDefinedControlValues["Z-FOCUS"];
					if (iLThresh > -1)
					{		
						if (iZVal > iLThresh)
						{
							thresh.Value = iZVal;
						}
					}
					else
					{		
						thresh.Value = iZVal;
					}
					m_nUpperThreshold = thresh.Value;
					bResult = true;
				}
			}
			catch (Exception exc)
			{
				string sMessage = exc.Message;
                IxleNor.Trace(true, "An error occurred setting the z drive upper threshold\n source: {0} \nMessage: {1} \nStackTrace: {2}", exc.Source, sMessage, exc.StackTrace);
			}
			return bResult;
		}


		#endregion


		/// <summary>
		/// Signed delta, nSteps up or -nSteps down. Zero steps returns false without touching the
		/// drive.
		/// </summary>
		public bool MoveZDrive( bool bUp, int nSteps)
		{
			bool bResult = false;
			int iVal = 0;
			if (bUp)
			{
				iVal = nSteps;
			}
			else
			{
				iVal = -nSteps;
			}

			if (iVal != 0)
			{
                try
                {
                    if (theZDriveComponent.theControl.SupportDeltaControl)
                    {
                        theZDriveComponent.theControl.DeltaValue = iVal;
                    }
                    bResult = true;
                }

                catch (Exception exc)
                {
                    string sMessage = exc.Message;
                    IxleNor.Trace(true, "An error occurred setting the z drive position\n source: {0} \nMessage: {1} \nStackTrace: {2}", exc.Source, sMessage, exc.StackTrace);
                    bResult = false;
                }
            }

			return bResult;
		}

		/// <summary>
		/// Move the Z-Drive to a absolute position
		/// </summary>
		/// <returns>Whether the move succeeded</returns>
		public bool MoveZDriveToPosition( int nPosition)
		{
			// Absolute raw write with no range check; exceptions are passed to IxleNor.Trace and
			// give false.
			bool bResult = false;

			try
			{
				theZDriveComponent.theControl.CurrentValue = nPosition;
				bResult = true;
			}

			catch (Exception exc)
			{
				string sMessage = exc.Message;
				IxleNor.Trace(true, "An error occurred setting the z drive position\n source: {0} \nMessage: {1} \nStackTrace: {2}", exc.Source, sMessage, exc.StackTrace);
			}

			return bResult;
		}


		/// <summary>
		/// Get the position of the z-drive
		/// </summary>
		/// <returns>Current Position of the z-drive, -1 on error</returns>
		public int GetZDrivePosition()
		{
			// -1 when the read throws.
			int retVal = -1;;
			try
			{
				retVal = theZDriveComponent.theControl.CurrentValue;
			}
			catch (Exception exc)
			{
				IxleNor.Trace(true, "An error occured getting the z drive position\n source: {0} \nMessage: {1} \nStackTrace: {2}", exc.Source, exc.Message, exc.StackTrace);
			}

			return retVal;
		}


		/// <summary>
		/// Starts an asynchronous move to the control's max or min, but only once the threshold for
		/// that direction is set; otherwise false and no movement.
		/// </summary>
		public bool MoveZDriveStart( bool bUp)
		{
			bool bResult = false;
			try
			{
				if (theZDriveComponent.theControl.SupportDirectedAsyncControl)
				{
					if (bUp)
					{
						if (m_nUpperThreshold > -1)
						{
							theZDriveComponent.theControl.MoveAsyncToMax();
							bResult = true;
						}
					}
					else
					{
						if (m_nLowerThreshold > -1)
						{
							theZDriveComponent.theControl.MoveAsyncToMin();
							bResult = true;
						}
					}
				}
			}
			catch (VelmeTro.HardwareModel.Exception alrinorEx)
			{
				alrinorEx.GetErrorText();
				bResult = false;
			}
			return bResult;
		}


		/// <summary>
		/// After Stop, when delta control is supported, +1 and then -1 are written as deltas, a net
		/// change of zero steps.
		/// </summary>
		public bool MoveZDriveStop()
		{
			bool bResult = false;
			try
			{
				if (theZDriveComponent.theControl.SupportHaltControl)
				{
					theZDriveComponent.theControl.Stop();
					if (theZDriveComponent.theControl.SupportDeltaControl)
					{
						theZDriveComponent.theControl.DeltaValue = 1;
						theZDriveComponent.theControl.DeltaValue = -1;
					}
					bResult = true;
				}
			}
			catch (VelmeTro.HardwareModel.Exception alrinorEx)
			{
				alrinorEx.GetErrorText();
				bResult = false;
			}
			return bResult;
		}

		#region Speed Mode

		/// <summary>
		/// Refreshes the property from hardware before reading it; with no property the cached
		/// string is returned.
		/// </summary>
		protected string ReadFocusSpeedMode()
		{
			if (mpcSpeedMode != null)
			{
				mpcSpeedMode.Update();
				m_sSpeedMode = mpcSpeedMode.ValueString;			
			}
			return m_sSpeedMode;
		}
			

		/// <summary>
		/// 470 raw steps fine or 10000 coarse; nothing is sent when delta control is unsupported.
		/// </summary>
		public void IncreaseCurrentZDriveValue(bool bFine)
		{
			int iDelta = 0;
			if (bFine)
			{
				iDelta = m_nFineSteps;
			}
			else
			{
				iDelta = m_nCoarseSteps;
			}

			if (theZDriveComponent.theControl.SupportDeltaControl)
			{
				theZDriveComponent.theControl.DeltaValue = iDelta;
			}
		}

		/// <summary>
		/// Negative of the same fine or coarse step.
		/// </summary>
		protected void DecreaseCurrentValue(bool bFine)
		{
			int iDelta = 0;
			if (bFine)
			{
				iDelta = -m_nFineSteps;
			}
			else
			{
				iDelta = -m_nCoarseSteps;
			}

			if (theZDriveComponent.theControl.SupportDeltaControl)
			{
				theZDriveComponent.theControl.DeltaValue = iDelta;
			}
		}

		protected void SetStepWidthFine(int iStepwidth)
		{
		}

		/// <summary>
		/// The getter rereads the hardware when the property exists; the setter accepts only "FINE"
		/// or "COARSE" and ignores any other string.
		/// </summary>
		public string SpeedMode
		{
			get
			{
				if (mpcSpeedMode != null)
				{
					m_sSpeedMode = ReadFocusSpeedMode();
				}
				return m_sSpeedMode;
			}
			set
			{
				if (mpcSpeedMode != null)
				{
					if ((value == "FINE") || (value == "COARSE"))
					{
						mpcSpeedMode.ValueString = value;
					}
				}
			}
		}
		#endregion

		/// <summary>
		/// Handle an elapsed event by re-reading the Z-drive thresholds.
		/// </summary>
		/// <param name="obj">Object required by the Timer.Elapsed event handler</param>
		/// <param name="e">ElapsedEventArgs required by the Timer.Elapsed event handler</param>
		private void OnZDriveTimer(object obj, System.Timers.ElapsedEventArgs e)
		{
			#region handle other thresholds
			if (this.theZDriveComponent.SupportsControl)
			{
				ReadZThresholds();
			}
			#endregion
		}


		/// <summary>
		/// Exposes the z drive component itself, null before InitialiseZDrive finds it.
		/// </summary>
		public MicComponentBaseClass ZDriveControl
		{
			get
			{
				if(theZDriveComponent != null)
					return theZDriveComponent;
				else
					return null;
			}
		}

		#endregion

		/// <summary>
		/// MoveUp is 1 and MoveDown 2. Continuous moves start nothing for any other value, while
		/// CalculateNewZoomLocation subtracts for anything that is not MoveUp.
		/// </summary>
		public enum ContinuousMovementDirection
		{
			MoveUp = 1,
			MoveDown
		}

		#region Stage Mehods
		/// <summary>
		/// Components from InitialiseStage, null when the microscope has none.
		/// </summary>
		public MicComponentBaseClass StageControl{ get{return theStage;} }
		public MicComponentBaseClass XControl{ get{return theX;} }
		public MicComponentBaseClass YControl{ get{return theY;} }


        /// <summary>
        /// Initialises the stage control modules for the microscopeS
        /// </summary>
        /// <returns>true of false</returns>
        public bool InitialiseStage()
        {
            // Reads X and Y limits when they support limit control values and selects the
            // MCID_LengthMikrometer converter on both; the result is true only when a Y component
            // exists.
            bool blnRetVal = false;

            if (theMicroscopeObject != null)
            {
                theStage = theMicroscopeObject.theMainComponents[TID.TID_STAGE];
                theX = theMicroscopeObject.theMainComponents.GetByTID((int)TID.TID_X);
                theY = theMicroscopeObject.theMainComponents.GetByTID((int)TID.TID_Y);

            }
            if (theX != null)
            {
                if (theX.SupportsLimitControlValue)
                {
                    this.m_nRangeXStart = theX.theLimitControlValue.MinControlValue();
                    this.m_nRangeXEnd = theX.theLimitControlValue.MaxControlValue();
                }
                theX.theControl.SetMetricsConverter((int)MCID.MCID_LengthMikrometer);
            }
            if (theY != null)
            {
                if (theY.SupportsLimitControlValue)
                {
                    this.m_nRangeYStart = theY.theLimitControlValue.MinControlValue();
                    this.m_nRangeYEnd = theY.theLimitControlValue.MaxControlValue();
                }
                theY.theControl.SetMetricsConverter((int)MCID.MCID_LengthMikrometer);
                blnRetVal = true;
            }
            return blnRetVal;
        }

		private void OnStageValueChanged(object sender, int nValue)
		{
		}
		#endregion

		#region Zoom Methods

		/// <summary>
		/// Start continuous O/P of the discrete zoom position.
		/// Stop the O/P with StopZoomPoll.
		/// </summary>
		/// <param name="interval">new interval between events</param>
		/// <returns>true or false for success</returns>
		public bool StartZoomPoll(double interval) 
		{
			bool retVal = false;

			// Needs a motor zoom; otherwise returns false and leaves the timer stopped.
			if (this.HasMotorZoom)
			{
				// fire touch events for zoom changed as often as possible.
				zoomPollTimer.Interval = interval;
				zoomPollTimer.Start();
				zoomPollTimer.Elapsed += new System.Timers.ElapsedEventHandler(this.OnZoomPoll);
				retVal = true;
				
			}
			return retVal;
				
		}

		/// <summary>
		/// Stop continuous O/P of the discrete zoom position.
		/// </summary>
		public void StopZoomPoll() 
		{
			zoomPollTimer.Stop();
			zoomPollTimer.Elapsed -= new System.Timers.ElapsedEventHandler(this.OnZoomPoll);
		}



		/// <summary>
		/// Same change detection as OnFocusPoll: GetUnscaledZoomPosition overwrites the cached
		/// position, so ZoomChanged fires once per change with the scaled value.
		/// </summary>
		private void OnZoomPoll( object sender, System.Timers.ElapsedEventArgs e)
		{
			int currentRawZoomPos = this.lastCollectedRawZoomPosition;
			int newRawZoomPos = GetUnscaledZoomPosition();

			if (currentRawZoomPos != newRawZoomPos)
			{
				if (ZoomChanged != null)
				{
					ZoomChanged( this, GetScaledZoomInternal( newRawZoomPos));
				}
			}
		}


		/// <summary>
		/// Skipped when hasMotorZoom is already true. Unlike InitialiseFocus, an absent interface
		/// sets false, so the result ends up equal to whether the last lookup, the directed async
		/// interface, was found. A hardware exception also gives false.
		/// </summary>
		public bool InitialiseMotorZoom()
		{
			IxleNor.Enter(theTraceSwitcher.TraceVerbose, "HardwareHelper.InitialiseMotorZoom");
			bool retVal = false;

			if (!this.hasMotorZoom)
			{
				try
				{
					motorZoom = GetHardwareUnit( TID.TID_PHSI_ZOOM);

					if ( motorZoom != null )
					{
						motorZoomInterfaces = motorZoom.GetInterfaces();
						if(motorZoomInterfaces != null)
						{
							//get the interface for speed control
							motorZoomInterface = motorZoomInterfaces.FindInterface(IV.IV_Velocity);
							if(motorZoomInterface != null)
							{
								motorZoomVelocityBCV = (BasicControlValue)motorZoomInterface.GetObject();
								maximumZoomSpeed = motorZoomVelocityBCV.MaxControlValue();
								minimumZoomSpeed = motorZoomVelocityBCV.MinControlValue();
								
								retVal = true;
							}
							else
							{
								retVal = false;
							}

							//get the interface to determine the movement boundaries
							motorZoomInterface = motorZoomInterfaces.FindInterface(IV.IV_Control);
							if(motorZoomInterface != null)
							{
								motorZoomBCV = (BasicControlValue)motorZoomInterface.GetObject();

								if (motorZoomBCV != null)
								{
									IxleNor.Trace(theTraceSwitcher.TraceVerbose, "HardwareHelper.InitialiseMotorZoom - read in max and min values");
									//set the max and min values
									maximumZoomPosition = motorZoomBCV.MaxControlValue();
									minimumZoomPosition = motorZoomBCV.MinControlValue();
									IxleNor.Trace(theTraceSwitcher.TraceVerbose, "HardwareHelper.InitialiseMotorZoom - max = {0}, min = {1}", maximumZoomPosition, minimumZoomPosition);
									retVal = true;
								}
							}
							else
							{
								retVal = false;
							}
							//get the interface to determine if the zoom motor is moving
							motorZoomInterface = motorZoomInterfaces.FindInterface(IV.IV_BasicState);
							if(motorZoomInterface != null)
							{
								motorZoomBCS = (BasicControlState)motorZoomInterface.GetObject();
								retVal = true;
							}
							else
							{
								retVal = false;
							}
							//get the interface for the HaltControl
							motorZoomInterface = motorZoomInterfaces.FindInterface(IV.IV_HaltControl);
							if(motorZoomInterface != null)
							{
								motorZoomHCV = (HaltControlValue)motorZoomInterface.GetObject();
								retVal = true;
							}
							else
							{
								retVal = false;
							}
							//get the DirectedAsync control
							motorZoomInterface = motorZoomInterfaces.FindInterface(IV.IV_DirectedAsyncControl);
							if(motorZoomInterface != null)
							{
								motorZoomDCVA = (DirectedControlValueAsync)motorZoomInterface.GetObject();
								retVal = true;
							}
							else
							{
								retVal = false;
							}
						}
					}
				}
				catch (VelmeTro.HardwareModel.Exception alrinorEx)
				{
					alrinorEx.GetErrorText();
					retVal = false;
				}
			}
			else
			{
				retVal = this.hasMotorZoom;
			}
			isZoomInitialised = retVal;
			IxleNor.Leave(theTraceSwitcher.TraceVerbose, "HardwareHelper.InitialiseMotorZoom");
			return isZoomInitialised;
		}




		public bool IsZoomMoving()
		{
			bool retVal = false;
			return retVal;
		}

		/// <summary>
		/// False without a halt object or when the halt throws.
		/// </summary>
		public bool StopZoomMovement()
		{
			bool retVal = false;;
			try
			{
				if (motorZoomHCV != null )
				{
					motorZoomHCV.Halt();
					retVal = true;
				}
			}
			catch (VelmeTro.HardwareModel.Exception alrinorEx)
			{
				alrinorEx.GetErrorText();
				retVal = false;
			}

			return retVal;
		}


		/// <summary>
		/// The speed is written only when both bounds are known and it lies within them; an
		/// out-of-range speed is not clamped but skipped, and the move still starts at the previous
		/// speed.
		/// </summary>
		public bool MoveZoomContinuous(ContinuousMovementDirection direction, int speed)
		{
			bool retVal = false;

			try
			{

				if (motorZoomVelocityBCV != null && this.maximumZoomSpeed != -1 && speed <= this.maximumZoomSpeed && this.minimumZoomSpeed != -1  && speed >= this.minimumZoomSpeed)
				{
					motorZoomVelocityBCV.SetControlValue(speed);
				}

				if (motorZoomDCVA != null)
				{
					//decide where to move based on desired direction
					if (direction == ContinuousMovementDirection.MoveUp)
					{
						motorZoomDCVA.StartTowardsMax();
					}
					else if (direction == ContinuousMovementDirection.MoveDown)
					{
						motorZoomDCVA.StartTowardsMin();
					}
					retVal = true;
				}
			}
			catch (VelmeTro.HardwareModel.Exception alrinorEx)
			{
				alrinorEx.GetErrorText();
				retVal = false;
			}

			return retVal;

		}

		/// <summary>
		/// Stepped move through CalculateNewZoomLocation, clamped to the known range.
		/// </summary>
		public bool MoveZoomDown(ZoomStepSize stepSize)
		{
			return MoveZoomInternal(ContinuousMovementDirection.MoveDown, stepSize);
		}

		public bool MoveZoomUp(ZoomStepSize stepSize)
		{
			return MoveZoomInternal(ContinuousMovementDirection.MoveUp, stepSize);
		}


		/// <summary>
		/// Move zoom to a new absolute zoom position.
		/// </summary>
		/// <param name="newScaledPosition">scaled zoom value,
		/// the zoom module converts between this and raw (step) zoom.</param>
		/// <returns>true for success</returns>
		public bool MoveZoom(double newScaledPosition)
		{
			IxleNor.Enter(theTraceSwitcher.TraceVerbose, "HardwareHelper::Move Zoom({0})", newScaledPosition);
			bool retVal = false;
			int newPositionRaw = 0;

			try
			{
				// Same conversion and clamping as MoveFocus(double), but with the
				// MCID_NoA_Magnification converter and the zoom limits.
				if (this.motorZoomBCV != null)
				{
					VelmeTro.HardwareModel.MetricsConverter mc = this.motorZoomBCV.GetMetricsConverters().FindMetricsConverter((int)MCID.MCID_NoA_Magnification);
					if (mc != null)
					{
						// Get new position in steps by converting from scaled value
						newPositionRaw = mc.GetControlValue(newScaledPosition);
						
						// check that we are within the limits
						if (newPositionRaw < minimumZoomPosition)
						{
							IxleNor.Trace(this.theTraceSwitcher.TraceVerbose,"Zoom value smaller than minimum, moving to minimum position");
							newPositionRaw = minimumZoomPosition;
						}
						else if (newPositionRaw > maximumZoomPosition)
						{
							IxleNor.Trace(this.theTraceSwitcher.TraceVerbose,"Zoom value larger than maximum, moving to maximum position");
							newPositionRaw = maximumZoomPosition;
						}
						// set zoom position to new position
						this.motorZoomBCV.SetControlValue(newPositionRaw);
						retVal = true;
					}
				}
			}
			catch (Exception e)
			{
				IxleNor.Trace(true, "Error setting new scaled focus position.\nMessage: {0}\nSource: {1}\nStack Trace: {2}", e.Message, e.Source, e.StackTrace);
			}
			IxleNor.Leave(theTraceSwitcher.TraceVerbose, "HardwareHelper::Move Zoom({0})", newPositionRaw);
			return retVal;
		}

		/// <summary>
		/// Scaled maximum zoom value.
		/// eg. if converter is NoA_Mag then this value is returned in a multiplier - eg 50, 100.
		/// </summary>
		public double ZoomMax
		{
			// Refreshes maximumZoomPosition before converting, so reading it also moves the clamp
			// used by MoveZoom.
			get
			{
				double retVal = 0;

				try
				{
					if (this.motorZoomBCV != null)
					{
						VelmeTro.HardwareModel.MetricsConverter mc = this.motorZoomBCV.GetMetricsConverters().FindMetricsConverter((int)MCID.MCID_NoA_Magnification);
						if (mc != null)
						{
							maximumZoomPosition = this.motorZoomBCV.MaxControlValue();
							retVal = mc.GetMetricsValue(maximumZoomPosition);
						}
					}
				}
				catch (Exception e)
				{
					IxleNor.Trace(true, "Error setting new scaled focus position.\nMessage: {0}\nSource: {1}\nStack Trace: {2}", e.Message, e.Source, e.StackTrace);
				}

				return retVal;
			}
		}

		/// <summary>
		/// Scaled minimum zoom value.
		/// eg. if converter is NoA_Mag then this value is returned in a multiplier - eg 50, 100.
		/// </summary>
		public double ZoomMin
		{
			// Refreshes minimumZoomPosition before converting.
			get
			{
				double retVal = 0;

				try
				{
					if (this.motorZoomBCV != null)
					{
						VelmeTro.HardwareModel.MetricsConverter mc = this.motorZoomBCV.GetMetricsConverters().FindMetricsConverter((int)MCID.MCID_NoA_Magnification);
						if (mc != null)
						{
							minimumZoomPosition = this.motorZoomBCV.MinControlValue();
							retVal = mc.GetMetricsValue(minimumZoomPosition);
						}
					}
				}
				catch (Exception e)
				{
					IxleNor.Trace(true, "Error setting new scaled focus position.\nMessage: {0}\nSource: {1}\nStack Trace: {2}", e.Message, e.Source, e.StackTrace);
				}

				return retVal;
			}
		}

		/// <summary>
		/// Scaled minimum zoom step size.
		/// eg. if converter is NoA_Mag then this value is returned in a multiplier - eg 0.5, 1, 1.05.
		/// </summary>
		public double ZoomMinStepSize
		{
			// Converts a fixed 10 raw units; 0 without a converter.
			get
			{
				double retVal = 0;

				try
				{
					if (this.motorZoomBCV != null)
					{
						VelmeTro.HardwareModel.MetricsConverter mc = this.motorZoomBCV.GetMetricsConverters().FindMetricsConverter((int)MCID.MCID_NoA_Magnification);
						if (mc != null)
						{
							retVal = mc.GetMetricsValue(10);
						}
					}
				}
				catch (Exception e)
				{
					IxleNor.Trace(true, "Error setting new scaled focus position.\nMessage: {0}\nSource: {1}\nStack Trace: {2}", e.Message, e.Source, e.StackTrace);
				}

				return retVal;
			}
		}

	/// <summary>
	/// Absolute write of the position computed from the current reading; true once written.
	/// </summary>
	private bool MoveZoomInternal(ContinuousMovementDirection direction, ZoomStepSize stepSize)
	{
			bool retVal = false;
		int newPosition = 0;

			try
			{
			//Specify the step size to make the move be it small, medium, or large
				if(motorZoomBCV != null)
				{
				//figure out what the new position is going to be
				newPosition = CalculateNewZoomLocation(motorZoomBCV, stepSize, direction);

				//set the position using the control value
				motorZoomBCV.SetControlValue(newPosition);

					retVal = true;
				}

			}
			catch (VelmeTro.HardwareModel.Exception alrinorEx)
			{
				alrinorEx.GetErrorText();
				retVal = false;
			}
			return retVal;
	}

	/// <summary>
	/// Step sizes are 100, (1500 + 100) / 2 = 800 and 1500 raw units; the initial 5 survives only
	/// for a value outside the enum. The result is clamped to known limits: current 4000, a large
	/// step up and max 5000 give 5500, clamped to 5000.
	/// </summary>
	private int CalculateNewZoomLocation(VelmeTro.HardwareModel.BasicControlValue controlValue, ZoomStepSize stepSize, ContinuousMovementDirection direction )
	{
		//calculate where we want to move (based on the step size past in as a parameter)
		int currentZoomPosition = controlValue.GetControlValue();
		int newZoomPosition = currentZoomPosition; 
		int LARGESTEP = 1500;
		int SMALLSTEP = 100;
		int MEDIUMSTEP = (LARGESTEP + SMALLSTEP) / 2;
		int zoomUnitChange = 5;

		if (stepSize == ZoomStepSize.SmallStep)
		{
			zoomUnitChange = SMALLSTEP;
			IxleNor.Trace(true, "Moving Zoom SmallStep: {0}", zoomUnitChange);
		}

		else if (stepSize == ZoomStepSize.MediumStep)
		{
			zoomUnitChange = MEDIUMSTEP;
			IxleNor.Trace(true, "Moving Zoom MediumStep: {0}", zoomUnitChange);
		}

		else if (stepSize == ZoomStepSize.LargeStep)
		{
			zoomUnitChange = LARGESTEP;
			IxleNor.Trace(true, "Moving Zoom LargeStep: {0}", zoomUnitChange);
		}

		//decide where to move based on desired direction
		if ( direction == ContinuousMovementDirection.MoveUp)
		{
			newZoomPosition = currentZoomPosition + zoomUnitChange;
		}
		else
		{
			newZoomPosition = currentZoomPosition - zoomUnitChange;
		}

		//make sure that the move is within acceptable range
		if ( this.maximumZoomPosition != -1 && newZoomPosition > this.maximumZoomPosition )
		{
			newZoomPosition = this.maximumZoomPosition;
		}
		else if (this.minimumZoomPosition != -1 && newZoomPosition < this.minimumZoomPosition )
		{
			newZoomPosition = this.minimumZoomPosition;
		}
		IxleNor.Trace(true, "New Zoom position calculated = {0}", newZoomPosition);

		return newZoomPosition;
	}


		/// <summary>
		/// Returns the unscaled zoom position
		/// </summary>
		/// <returns> unscaled (integer) zoom position</returns>
		public int GetUnscaledZoomPosition()
		{
			int retVal = 0;

			// On a hardware exception the base lock is released with Unlock and 0 returned; the
			// cached position becomes 0 as well, so the next OnZoomPoll sees a change.
			try
			{
				if (motorZoomBCV != null)
				{
					retVal = motorZoomBCV.GetControlValue();
					IxleNor.Trace(true, "zoomPosition returned from BCV = {0}", retVal);
				}
			}
			catch (VelmeTro.HardwareModel.Exception alrinorEx)
			{
				string temporyError = alrinorEx.Message;
				this.Unlock();
				retVal = 0;

				IxleNor.Trace(true, "Exception occurred in HardwareHelper:GetUnscaledZoomPosition.. {0}", temporyError);
			}

			lastCollectedRawZoomPosition = retVal;
			IxleNor.Trace(true, "bRetVal from GetUnscaledZoomPosition = {0}", retVal);
			return retVal;
		}

		/// <summary>
		///	Returns the scaled zoom position
		/// </summary>
		/// <returns> Scaled discrete zoom position</returns>
		public double GetScaledZoomPosition()
		{
			// Reads raw and converts with GetScaledZoomInternal, updating the cached position on
			// the way.
			int currentZoomPosition = GetUnscaledZoomPosition();
			IxleNor.Trace(true, "HardwareHelper:Unscaled zoom value = {0}", currentZoomPosition);
			double scaledPosition = GetScaledZoomInternal(currentZoomPosition);
			IxleNor.Trace(true, "HardwareHelper:ScaledZoomPosition = {0}", scaledPosition);
			return scaledPosition;
		}



		/// <summary>
		/// Reads PID_Magnification from the microscope properties, scales it with the zoom
		/// conversion and appends "x", giving for example "2.5x". Any exception, including missing
		/// properties, leaves "?".
		/// </summary>
		public string GetMagnificationInternal()
		{
			string retVal = "?";
			try
			{
				VelmeTro.HardwareModel.Property magProp = microscopeProperties.FindProperty((int)PID.PID_Magnification);
				VelmeTro.HardwareModel.PropertyValueInt pvInt = (VelmeTro.HardwareModel.PropertyValueInt)magProp.GetValue();
				// dividing the total mag by 100 gives us just the zoom setting, this in not nice and will give spurious results when used with a NoA changer fitted.
				retVal = this.GetScaledZoomInternal(pvInt.GetValue()).ToString() + "x";
			}
			catch(Exception)
			{
			}
			return retVal;
		}

		/// <summary>
		/// Uses the converter when present and otherwise raw / 100.0, so 250 gives 2.5. Without a
		/// zoom control object it returns 0, so TotalMagnification then reads 0 and
		/// GetMagnificationInternal "0x".
		/// </summary>
		private double GetScaledZoomInternal(int unscaledZoom)
		{
			double retVal = 0;

			try
			{
				if (motorZoomBCV != null)
				{
					VelmeTro.HardwareModel.MetricsConverter mc = motorZoomBCV.GetMetricsConverters().FindMetricsConverter((int)MCID.MCID_NoA_Magnification);
					if (mc != null)
					{
						retVal = mc.GetMetricsValue(unscaledZoom);
					}
					else
					{
						retVal = (unscaledZoom / 100.0);
					}
				}
			}
			catch (VelmeTro.HardwareModel.Exception alrinorEx)
			{
				string temp = alrinorEx.Message;
				retVal = 0;
			}

			return retVal;
		}

		#endregion

		#region Diaphragm Methods

		/// <summary>
		/// Raw value checked inclusively against the range read at initialisation; outside it
		/// nothing is sent and false returned.
		/// </summary>
		public bool SetDiaphragmOpening( int val)
		{
			bool bResult = false;
			try 
			{
				
				if (irisDiaphragmBCV != null)
				{
					if (val >= irisDiaphragmMin && val <= irisDiaphragmMax)
					{
						irisDiaphragmBCV.SetControlValue(val);
						bResult = true;
					}
					else
					{
						bResult = false;
					}
				}
			}
			catch (VelmeTro.HardwareModel.Exception alrinorEx)
			{
				alrinorEx.GetErrorText();
				bResult = false;
			}
			return bResult;
		}
		
		/// <summary>
		/// Without an iris it returns 100. With one, the raw value goes through the
		/// MCID_NoA_Magnification converter if present and is rounded by Convert.ToInt32, otherwise
		/// integer-divided by 10, so 857 becomes 85.
		/// </summary>
		public int GetDiaphragmOpening()
		{
			int retVal = 0;
			
			try 
			{
				if (this.hasDiaphragm)
				{
					if (irisDiaphragmBCV != null)
					{
						retVal = irisDiaphragmBCV.GetControlValue();
						VelmeTro.HardwareModel.MetricsConverter mc = irisDiaphragmBCV.GetMetricsConverters().FindMetricsConverter((int)MCID.MCID_NoA_Magnification);
						if(mc != null)
							retVal = Convert.ToInt32( mc.GetMetricsValue(retVal));
						else
							retVal /=10;

					}
				}
				else
				{
					retVal = 100;
				}
			}
			catch (VelmeTro.HardwareModel.Exception alrinorEx)
			{
				string temp = alrinorEx.Message;
				retVal = 0;
			}
			return retVal;
		}

		/// <summary>
		/// False without a state object or when the read throws.
		/// </summary>
		public bool IsDiaphragmMoving()
		{
			bool bResult = false;

			try
			{
				if (irisDiaphragmBCS != null)
				{
					bResult = irisDiaphragmBCS.IsChanging();
				}
			}
			catch (VelmeTro.HardwareModel.Exception alrinorEx)
			{
				string temp = alrinorEx.Message;
				bResult = false;
			}

			return bResult;
		}

		/// <summary>
		/// True when either the control object or the state object is obtained; with only the state
		/// object the range stays 0..0.
		/// </summary>
		private bool InitialiseDiaphragm()
		{
			bool bResult = false;

			if (!hasDiaphragm )
			{
				try
				{
					irisDiaphragm = GetHardwareUnit(TID.TID_IRIS_DIAPHRAGM);
					if ( irisDiaphragm != null)
					{
						irisDiaphragmInterfaces = irisDiaphragm.GetInterfaces();
						if( irisDiaphragmInterfaces != null )
						{
							irisDiaphragmInterface = irisDiaphragmInterfaces.FindInterface(IV.IV_Control);
							if (irisDiaphragmInterface != null)
							{
								irisDiaphragmBCV = (BasicControlValue)irisDiaphragmInterface.GetObject();

								if (irisDiaphragmBCV != null)
								{
									irisDiaphragmMax = irisDiaphragmBCV.MaxControlValue();
									irisDiaphragmMin = irisDiaphragmBCV.MinControlValue();

									bResult = true;
								}
							}

							irisDiaphragmInterface = irisDiaphragmInterfaces.FindInterface(IV.IV_BasicState);
							if (irisDiaphragmInterface != null)
							{
								irisDiaphragmBCS = (BasicControlState)irisDiaphragmInterface.GetObject();

								if ( irisDiaphragmBCS != null)
								{
									bResult = true;
								}
							}
						}
					}
				}
				catch (VelmeTro.HardwareModel.Exception alrinorEx)
				{
					string temp = alrinorEx.Message;
					bResult = false;
				}
			}
			else
			{
				bResult = this.hasDiaphragm;
			}

			return bResult;
		}
		#endregion

		#region Lamp Methods
		/// <summary>
		/// InitialiseMicroscope does not call it. On compound microscopes InitialiseLightComponents
		/// already sets hasLamp, so this returns that flag at once.
		/// </summary>
		public bool InitialiseLamp()
		{
			bool bResult = false;

			if (!hasLamp )
			{
				try
				{
					dmLamp = GetHardwareUnit(TID.TID_DM_LAMP);
					if ( dmLamp != null)
					{
						dmLampInterfaces = dmLamp.GetInterfaces();
						if( dmLampInterfaces != null )
						{
							dmLampInterface = dmLampInterfaces.FindInterface(IV.IV_Control);
							if (dmLampInterface != null)
							{
								dmLampBCV = (BasicControlValue)dmLampInterface.GetObject();

								if (dmLampBCV != null)
								{
									m_nLampMax = dmLampBCV.MaxControlValue();
									m_nLampMin = dmLampBCV.MinControlValue();

									bResult = true;
								}
							}

							dmLampInterface = dmLampInterfaces.FindInterface(IV.IV_BasicState);
							if (dmLampInterface != null)
							{
								dmLampBCS = (BasicControlState)dmLampInterface.GetObject();

								if ( dmLampBCS != null)
								{
									bResult = true;
								}
							}
						}
					}
				}
				catch (VelmeTro.HardwareModel.Exception alrinorEx)
				{
					string temp = alrinorEx.Message;
					bResult = false;
				}
			}
			else
			{
				bResult = this.hasLamp;
			}

			return bResult;
		}

		/// <summary>
		/// Inclusive check against the lamp range, then a write to the lamp component rather than
		/// to dmLampBCV.
		/// </summary>
		public bool SetLampOpening( int nVal)
		{
			bool bResult = false;

			try 
			{
				
				if ( theLamp != null)
				{
					if (nVal >= m_nLampMin && nVal <= m_nLampMax)
					{
						theLamp.theControl.CurrentValue = nVal;
						bResult = true;
					}
					else
					{
						bResult = false;
					}
				}
			}
			catch (VelmeTro.HardwareModel.Exception alrinorEx)
			{
				alrinorEx.GetErrorText();
				bResult = false;
			}
			return bResult;
		}
		
		/// <summary>
		/// Fills the range and returns the current lamp value; without a lamp it returns -1 and
		/// leaves the references unchanged.
		/// </summary>
		public int GetLampOpening(ref int nMin, ref int nMax)
		{
			int iResult = -1;
			
			try 
			{
				if (hasLamp)
				{
					nMin = m_nLampMin;
					nMax = m_nLampMax;

					iResult = theLamp.theControl.CurrentValue;
				}
			}
			catch (VelmeTro.HardwareModel.Exception alrinorEx)
			{
				string temp = alrinorEx.Message;
			}
			return iResult;
		}


		/// <summary>
		/// The reference order is max then min. A positive reading is lowered by one before being
		/// returned and cached, so a control value of 3 is reported as 2 while 0 stays 0. Without
		/// an attenuator it returns -1 and leaves the references unchanged.
		/// </summary>
		public int GetFluoIntOpening(ref int nMax, ref int nMin)
		{
			int iResult = -1;

			try 
			{
				if (hasFLIM)
				{
					iResult = theILAttenuator.theControl.CurrentValue;
					if (iResult >0)
					{
						iResult--;	
						m_nFluoIntCurrent = iResult;
					}
					nMax = m_nFluoIntMax;
					nMin = m_nFluoIntMin;
				}
			}
			catch (VelmeTro.HardwareModel.Exception alrinorEx)
			{
				string temp = alrinorEx.Message;
				iResult = -1;
			}
			return iResult;
		}
		

		/// <summary>
		/// Inclusive check against the attenuator range before writing the value unchanged.
		/// </summary>
		public bool SetFluoIntensityValue( int nVal)
		{
			bool bResult = false;

			try 
			{
				if (theILAttenuator != null)
				{
					if (nVal >= m_nFluoIntMin && nVal <= m_nFluoIntMax)
					{
						theILAttenuator.theControl.CurrentValue = nVal;
						bResult = true;
					}
					else
					{
						bResult = false;
					}
				}
			}
			catch (VelmeTro.HardwareModel.Exception alrinorEx)
			{
				alrinorEx.GetErrorText();
				bResult = false;
			}
			return bResult;
		}

		/// <summary>
		/// Uses dmLampBCS, which only InitialiseLamp sets.
		/// </summary>
		public bool IsLampMoving()
		{
			bool bResult = false;

			try
			{
				if (dmLampBCS != null)
				{
					bResult = dmLampBCS.IsChanging();
				}
			}
			catch (VelmeTro.HardwareModel.Exception alrinorEx)
			{
				string temp = alrinorEx.Message;
				bResult = false;
			}

			return bResult;
		}


		/// <summary>
		/// Function disables and enables autoupdates depending on the light axis
		/// </summary>
		/// <param name="iLightAxis">light axis of either TL or IL</param>
		public void AdjustAxisDependentAutoUpdates(int iLightAxis)
		{
			// Axis 0 detaches all IL components and attaches the lamp and the TL diaphragms and
			// shutter.
			if (iLightAxis == 0)
			{
				if (theILFieldDiaphragm != null)
				{
					StopAutoUpdate( theILFieldDiaphragm);
				}
				if (theILApertureDiaphragm != null)
				{
					StopAutoUpdate( theILApertureDiaphragm);
				}
				if (theILAttenuator != null)
				{
					StopAutoUpdate( theILAttenuator);
				}
				if (theILShutter != null)
				{
					StopAutoUpdate( theILShutter);
				}
				if (theLamp != null)
				{
					StartAutoUpdateLightComponent( theLamp);
				}
				if (theTLFieldDiaphragm != null)
				{
					StartAutoUpdateLightComponent( theTLFieldDiaphragm);
				}
				if (theTLApertureDiaphragm != null)
				{
					StartAutoUpdateLightComponent( theTLApertureDiaphragm);
				}
				if (theTLShutter != null)
				{
					StartAutoUpdateLightComponent( theTLShutter);
				}
			}
			else if (iLightAxis == 1)
			{
				// Axis 1 detaches the TL components and the lamp first, then reattaches according
				// to the application type.
				if (theTLFieldDiaphragm != null)
				{
					StopAutoUpdate( theTLFieldDiaphragm);
				}
				if (theTLApertureDiaphragm != null)
				{
					StopAutoUpdate( theTLApertureDiaphragm);
				}
				if (theTLShutter != null)
				{
					StopAutoUpdate( theTLShutter);
				}
				if (theLamp != null)
				{
					StopAutoUpdate( theLamp);
				}

				// For application "B" the attenuator is preferred and the IL aperture diaphragm is
				// used only when there is no attenuator; any other application reattaches the lamp
				// and the IL aperture diaphragm. The IL field diaphragm and shutter follow in both
				// cases; other axis values change nothing.
				if (this.theMicroscopeObject.TypeApplication == "B")
				{
					if (theILAttenuator != null) 
					{
						StartAutoUpdateLightComponent( theILAttenuator);
					}
					else if (theILApertureDiaphragm != null)
					{
						StartAutoUpdateLightComponent( theILApertureDiaphragm);
					}
						
				}
				else
				{
					if (theLamp != null)
					{
						StartAutoUpdateLightComponent( theLamp);
					}
					if (theILApertureDiaphragm != null)
					{
						StartAutoUpdateLightComponent( theILApertureDiaphragm);
					}
				}
				if (theILFieldDiaphragm != null)
				{
					StartAutoUpdateLightComponent( theILFieldDiaphragm);
				}
				if (theILShutter != null)
				{
					StartAutoUpdateLightComponent( theILShutter);
				}

			}
		}


		/// <summary>
		/// The general field diaphragm is used whenever it exists, whatever the contrast type. Only
		/// without it does the IL or TL diaphragm apply, chosen by TypeContrastMethod, so a
		/// combination or unknown type then returns false.
		/// </summary>
		public bool SetFieldDiaphragmOpening( int nVal)
		{
			bool bResult = false;
			try 
			{
	
				 if (hasFieldDiaphragm)
				{
					if (nVal >= m_nFieldDiaphragmMin && nVal <= m_nFieldDiaphragmMax)
					{
						theFieldDiaphragm.theControl.CurrentValue = nVal;
						bResult = true;
					}
				}
				else if (hasILFieldDiaphragm && this.TypeContrastMethod == HardwareHelper.ContrastMethodType.eIncidentLight)
				{
					if (nVal >= m_nILFieldDiaphragmMin && nVal <= m_nILFieldDiaphragmMax)
					{
						theILFieldDiaphragm.theControl.CurrentValue = nVal;
						bResult = true;
					}
				}
				else if (hasTLFieldDiaphragm && this.TypeContrastMethod == HardwareHelper.ContrastMethodType.eTransmittedLight)
				{
					 if (nVal >= m_nTLFieldDiaphragmMin && nVal <= m_nTLFieldDiaphragmMax)
					{
						theTLFieldDiaphragm.theControl.CurrentValue = nVal;
						bResult = true;
					}
				}
			}

			catch (VelmeTro.HardwareModel.Exception alrinorEx)
			{
				alrinorEx.GetErrorText();
				bResult = false;
			}
			catch (Exception exc)
			{
				string temp = exc.Message;
				bResult = false;
			}
			return bResult;
		}
		
		/// <summary>
		/// Max comes before min in the arguments. The diaphragm is chosen as in
		/// SetFieldDiaphragmOpening; when none applies or the reading is -1, 100 is returned,
		/// exceptions give 0, and the result is cached in m_nFieldDiaphragmCurrent.
		/// </summary>
		public int GetFieldDiaphragmOpening( ref int nMax, ref int nMin)			
		{
			int iResult = -1;
			try 
			{
				if (hasFieldDiaphragm)
				{
					nMin = m_nFieldDiaphragmMin;
					nMax = m_nFieldDiaphragmMax;
					iResult = theFieldDiaphragm.theControl.CurrentValue;
				}
				else if (hasILFieldDiaphragm && this.TypeContrastMethod == HardwareHelper.ContrastMethodType.eIncidentLight)
				{
					iResult = theILFieldDiaphragm.theControl.CurrentValue;
					nMin = m_nILFieldDiaphragmMin;
					nMax = m_nILFieldDiaphragmMax;
				}
				else if (hasTLFieldDiaphragm && this.TypeContrastMethod == HardwareHelper.ContrastMethodType.eTransmittedLight)
				{
					iResult = theTLFieldDiaphragm.theControl.CurrentValue;
					nMin = m_nTLFieldDiaphragmMin;
					nMax = m_nTLFieldDiaphragmMax;
				}

				if (iResult == -1)
				{
					iResult = 100;
				}
				this.m_nFieldDiaphragmCurrent = iResult;
			}

			catch (VelmeTro.HardwareModel.Exception alrinorEx)
			{
				string temp = alrinorEx.Message;
				iResult = 0;
			}

			catch (Exception exc)
			{
				string temp = exc.Message;
				iResult = 0;
			}
			return iResult;
		}


		/// <summary>
		/// Aperture version of SetFieldDiaphragmOpening, with the same order of preference.
		/// </summary>
		public bool SetApDiaphragmOpening( int nVal)
		{
			bool bResult = false;
			try 
			{
	

				 if (hasApDiaphragm)
				{
					if (nVal >= m_nApertureDiaphragmMin && nVal <= m_nApertureDiaphragmMax)
					{
						theApertureDiaphragm.theControl.CurrentValue = nVal;
						bResult = true;
					}
				}
				else if (hasILApDiaphragm && this.TypeContrastMethod == HardwareHelper.ContrastMethodType.eIncidentLight)
				{
					if (nVal >= m_nILApertureDiaphragmMin && nVal <= m_nILApertureDiaphragmMax)
					{
						theILApertureDiaphragm.theControl.CurrentValue = nVal;
						bResult = true;
					}
				}
				else if (hasTLApDiaphragm && this.TypeContrastMethod == HardwareHelper.ContrastMethodType.eTransmittedLight)
				{
					 if (nVal >= m_nTLApertureDiaphragmMin && nVal <= m_nTLApertureDiaphragmMax)
					{
						theTLApertureDiaphragm.theControl.CurrentValue = nVal;
						bResult = true;
					}
				}
			}

			catch (VelmeTro.HardwareModel.Exception alrinorEx)
			{
				alrinorEx.GetErrorText();
				bResult = false;
			}
			catch (Exception exc)
			{
				string temp = exc.Message;
				bResult = false;
			}
			return bResult;
		}
		
		/// <summary>
		/// Aperture version of GetFieldDiaphragmOpening: max before min, 100 when nothing applies,
		/// 0 on an exception.
		/// </summary>
		public int GetApertureDiaphragmOpening( ref int nMax, ref int nMin)			
		{
			int iResult = -1;
			try 
			{
				if (hasApDiaphragm)
				{
					nMin = m_nApertureDiaphragmMin;
					nMax = m_nApertureDiaphragmMax;
					iResult = theApertureDiaphragm.theControl.CurrentValue;
				}
				else if (hasILApDiaphragm && this.TypeContrastMethod == HardwareHelper.ContrastMethodType.eIncidentLight)
				{
					iResult = theILApertureDiaphragm.theControl.CurrentValue;
					nMin = m_nILApertureDiaphragmMin;
					nMax = m_nILApertureDiaphragmMax;
				}
				else if (hasTLApDiaphragm && this.TypeContrastMethod == HardwareHelper.ContrastMethodType.eTransmittedLight)
				{
					iResult = theTLApertureDiaphragm.theControl.CurrentValue;
					nMin = m_nTLApertureDiaphragmMin;
					nMax = m_nTLApertureDiaphragmMax;
				}

				if (iResult == -1)
				{
					iResult = 100;
				}
				this.m_nApertureDiaphragmCurrent = iResult;

			}

			catch (Exception exc)
			{
				string temp = exc.Message;
				iResult = 0;
			}
			return iResult;
		}


		#endregion

		#region Contrast method members

		/// <summary>
		/// Reads the current method id and derives its type; a TL or combination id becomes the
		/// remembered TL method. Does nothing without contrast control.
		/// </summary>
		private void InitialiseContrastMethod()
		{
			if (theMicroscopeObject.HasContrastControl && theMicroscopeObject.theContrastControl != null)
			{
				this.m_nContrastMethodID = theMicroscopeObject.theContrastControl.CurrentMethodID;
				this.FindContrastMethodTypeFromID( this.m_nContrastMethodID);
				if ((this.m_nContrastMethodType == HardwareHelper.ContrastMethodType.eTransmittedLight) || (this.m_nContrastMethodType == HardwareHelper.ContrastMethodType.eCombinationMethod))
				{
					m_nLastTLContrastMethod = this.m_nContrastMethodID;
				}
				m_nContrastMethodType = this.TypeContrastMethod;
			}
		}

		#endregion

		#region Filter Methods
		/// <summary>
		/// Skipped when hasTurret is already true. Each lookup overwrites retVal, so the last one
		/// decides: true when the PID_Array_FilterCube property is found. Exceptions are passed to
		/// IxleNor.Trace.
		/// </summary>
		private bool InitialiseFilter()
		{
			bool retVal = false;

			try
			{
				if (!hasTurret)
				{
					filter = GetHardwareUnit(TID.TID_RE_FLUOCUBE_TURRET);
					if (filter != null)
					{
						filterInterfaces = filter.GetInterfaces();
						if (filterInterfaces != null)
						{
							filterInterface = filterInterfaces.FindInterface(IV.IV_Control);
							if (filterInterface != null)
							{
								filterBCV = (BasicControlValue)filterInterface.GetObject();
								retVal = true;
							}
							else
							{
								retVal = false;
							}

							filterInterface = filterInterfaces.FindInterface(IV.IV_BasicState);
							if (filterInterface != null)
							{
								filterBCS = (BasicControlState)filterInterface.GetObject();
								retVal = true;
							}
							else
							{
								retVal = false;
							}

							filterProperties = (VelmeTro.HardwareModel.Properties)filterInterfaces.FindInterface(IV.IV_Properties).GetObject();
							filterProperty = filterProperties.FindProperty(PIV_TURRET.PID_Array_FilterCube);
							if (filterProperty != null)
							{
								filterCubeArray = (PropertyValueArray)filterProperty.GetValue();
								retVal = true;
							}
							else
							{
								retVal = false;
							}					
						}
					}
				}
				else
				{
					retVal = hasTurret;
				}
			}
			catch (Exception e)
			{
				IxleNor.Trace(true, "An error occured Initialising the hardware Unit\n source: {0} \nMessage: {1} \nStackTrace: {2}", e.Source, e.Message, e.StackTrace);
			}

			return retVal;
		}

		/// <summary>
		/// Also stores filterMax, which the turret moves check against; call it and GetFilterMin
		/// before moving.
		/// </summary>
		public int GetFilterMax()
		{
			int retVal = 0;

			try
			{				
				if (filterBCV != null)
				{
					retVal = filterBCV.MaxControlValue();
					filterMax = retVal;
				}
			}
			catch (VelmeTro.HardwareModel.Exception alrinorEx)
			{				
				string temp = alrinorEx.Message;
				retVal = 0;
			}

			return retVal;
		}

		/// <summary>
		/// Also stores filterMin for the turret moves.
		/// </summary>
		public int GetFilterMin()
		{
			int retVal = 0;

			try
			{				
				if (filterBCV != null)
				{
					retVal = filterBCV.MinControlValue();
					filterMin = retVal;
				}
			}
			catch (VelmeTro.HardwareModel.Exception alrinorEx)
			{
				string temp = alrinorEx.Message;
				retVal = 0;
			}

			return retVal;
		}

		/// <summary>
		/// Get filter cube object
		/// </summary>
		/// <param name="pos">the position for the required filter cube</param>
		/// <returns>a object containing the details for the filter cube</returns>
		public FilterProperties GetFilterDetails(int pos)
		{
			FilterProperties retVal = null;

			try
			{
				// pos indexes filterCubeArray directly. The cube's PID_String_FilterCubeDetails
				// property is wrapped in FilterProperties, and the result is null when any step is
				// missing or a hardware exception occurs.
				if (filterCubeArray != null)
				{
					PropertyValueProperties pvFilter = (PropertyValueProperties)filterCubeArray.GetValue(pos);
					if (pvFilter != null)
					{
						VelmeTro.HardwareModel.Properties properties = pvFilter.GetProperties();
						if (properties != null)
						{
							VelmeTro.HardwareModel.Property maxProperty = properties.FindProperty( PIV_FILTERCUBE.PID_String_FilterCubeDetails);
							if (maxProperty != null)
							{						
								retVal = new FilterProperties(maxProperty);
							}
						}
					}
				}
			}
			catch (VelmeTro.HardwareModel.Exception alrinorEx)
			{
				string temp = alrinorEx.Message;
			}

			return retVal;
		}


        /// <summary>
        /// Move the fiter
        /// </summary>
        /// <param name="pos">the position to which to move the filter</param>
        /// <returns>true or false for success</returns>
        public bool MoveFilter(int pos)
        {
            // Clears any requested method so MoveFilterCompound lets the cube choose.
            this.m_sContrastMethodForFilter = "";
            if (this.availableMicroscopeType == HardwareHelper.MicroscopeType.eCompoundMicroscope)
            {
                return this.MoveFilterCompound(pos);
            }
            else
            {
                return this.MoveFilterInternal(pos);
            }
        }

        /// <summary>
        /// Move the fiter
        /// </summary>
        /// <param name="pos">the position to which to move the filter</param>
        /// <param name="sContrastMethod">the contrast method desire for the move</param>
        /// <returns>true or false for success</returns>
        public bool MoveFilter(int pos, string sContrastMethod)
        {
            bool bRetVal = false;
            // The requested method is honoured only if the cube lists it, and the field keeps it
            // until the next MoveFilter call.
            this.m_sContrastMethodForFilter = sContrastMethod;
            if (this.availableMicroscopeType == HardwareHelper.MicroscopeType.eCompoundMicroscope)
            {
                bRetVal = this.MoveFilterCompound(pos);
            }
            else
            {
                bRetVal = this.MoveFilterInternal(pos);
            }
            return bRetVal;
        }

        /// <summary>
        /// Stereo path: an inclusive range check and a direct write. ERR_IN_MOTION from the
        /// hardware counts as success.
        /// </summary>
        private bool MoveFilterInternal(int val)
        {
            bool bRetVal = false;

            try
            {
                if (!bRetVal && (filterBCV != null))
                {
                    if ((val >= filterMin) && (val <= filterMax))
                    {
                        filterBCV.SetControlValue(val);
                        bRetVal = true;
                    }
                    else
                    {
                        bRetVal = false;
                    }
                }
            }
            catch (VelmeTro.HardwareModel.Exception alrinorEx)
            {
                if (alrinorEx.GetErrorClass() == Convert.ToInt32(EErrorCode.ERR_IN_MOTION))
                {
                    // This error condition may always occur so ignore it.
                    bRetVal = true;
                }
                else
                {
                    alrinorEx.GetErrorText();
                    IxleNor.Trace(true, "An error occurred moving the filter\n source: {0} \nMessage: {1} \nStackTrace: {2}", alrinorEx.Source, alrinorEx.Message, alrinorEx.StackTrace);
                    bRetVal = false;
                }
            }

            return bRetVal;
        }

        /// <summary>
        /// Brings the contrast method in line with the target cube, then sets the light axis from
        /// the resulting method type. Each method change is followed by a 1000 ms sleep on the
        /// calling thread. The turret is then written only when in range and not already at nVal; a
        /// failed position read leaves readPos at -1, which never equals a valid position, so the
        /// write still goes out.
        /// </summary>
        private bool MoveFilterCompound(int nVal)
        {
            bool bRetVal = false;

            int startIterationTime = System.Environment.TickCount;
            int endIterationTime = 0;
            bool bContrastMethodFound = false;
            try
            {
                FilterProperties fp = this.GetFilterDetails(nVal);
                if (fp != null)
                {
                    // A cube that lists no method forces TL-BF and the TL type.
                    if (fp.FirstContrastMethod() == "")
                    {
                        if (theMicroscopeObject.theContrastControl.CurrentMethodID != m_nTLBFContrastMethod)
                        {
                            theMicroscopeObject.theContrastControl.CurrentMethodID = m_nTLBFContrastMethod;
                            this.m_nContrastMethodType = HardwareHelper.ContrastMethodType.eTransmittedLight;
                            System.Threading.Thread.Sleep(1000);
                        }
                    }
                    else
                    {
                        string sContrastMethod = "";
                        //this logic will enable the requirement to select the optical path of the filter cube based on the contrast method made elsewhere.
                        //but for fluo the new magcube SOP will be implemented in a forced mode. this is in connection with a proposal for tagging filter cubes
                        //with a flag to enable this behaviour when in reflected and ex/em mode on instruments with a combined light path akin to the DMRX
                        if (m_sContrastMethodForFilter.Length > 0 && fp.Methods.IndexOf(m_sContrastMethodForFilter) > -1)
                        {
                            sContrastMethod = m_sContrastMethodForFilter;
                        }
                        // Fallback is the first method the cube lists that also appears in the
                        // microscope's list.
                        if (sContrastMethod.Length == 0)
                        {
                            sContrastMethod = fp.FirstAvailableContrastMethod(m_nNumContrastMethods, m_sContrastMethod);
                        }
                        // Maps the chosen name to its id through the parallel arrays; the hardware
                        // is switched only when the id differs.
                        for (int ii = 0; ii < m_nNumContrastMethods; ii++)
                        {
                            if (sContrastMethod == m_sContrastMethod[ii])
                            {
                                bContrastMethodFound = true;
                                if (theMicroscopeObject.theContrastControl.CurrentMethodID != m_nContrastMethod[ii])
                                {
                                    theMicroscopeObject.theContrastControl.CurrentMethodID = m_nContrastMethod[ii];
                                    this.FindContrastMethodTypeFromID(m_nContrastMethod[ii]);
                                    System.Threading.Thread.Sleep(1000);
                                }
                                break;
                            }
                        }

                        // With no matching method the light axis keeps its previous value.
                        if (!bContrastMethodFound)
                        {
                            IxleNor.Trace(true, "Cannot find an available contrast method in list for filter cube: " + fp.FilterName);
                        }
                        else if (this.m_nContrastMethodType == HardwareHelper.ContrastMethodType.eIncidentLight)
                        {
                            m_nActiveLightAxis = 1;
                        }
                        else
                        {
                            //Have to assume TL in this case otherwise we may not switch any light
                            m_nActiveLightAxis = 0;
                        }

                    }

                }
                if (!bRetVal && (filterBCV != null))
                {
                    if ((nVal >= filterMin) && (nVal <= filterMax))
                    {
                        int readPos = -1;

                        try
                        {
                            readPos = filterBCV.GetControlValue();
                        }
                        catch (VelmeTro.HardwareModel.Exception alrinorEx)
                        {
                            //If the filter isn't working don't demand it if the position isn't going to change
                            alrinorEx.GetErrorText();
                        }

                        if (readPos != nVal)
                        {
                            filterBCV.SetControlValue(nVal);
                            endIterationTime = System.Environment.TickCount;
                            endIterationTime -= startIterationTime;
                            bRetVal = true;
                        }
                    }
                    else
                    {
                        bRetVal = false;
                    }
                }

            }
            catch (VelmeTro.HardwareModel.Exception alrinorEx)
            {
                if (alrinorEx.GetErrorClass() == Convert.ToInt32(EErrorCode.ERR_IN_MOTION))
                {
                    // This error condition may always occur so ignore it.
                    bRetVal = true;
                }
                else
                {
                    string errText = alrinorEx.GetErrorText();
                    IxleNor.Trace(true, "An error occurred moving the filter\n source: {0} \nMessage: {1} \nStackTrace: {2}", alrinorEx.Source, alrinorEx.Message, alrinorEx.StackTrace);
                    IxleNor.Trace(true, "Text = " + errText);
                    endIterationTime = System.Environment.TickCount;
                    endIterationTime -= startIterationTime;
                    bRetVal = false;
                }
            }

            return bRetVal;
        }

        /// <summary>
        /// Get the available contrast methods for a specified filter
        /// </summary>
        /// <param name="nCube">filter we are asking about</param>
        /// <param name="sMethods">array returning the available contrast methods</param>
        /// <returns>the number of available contrast methods</returns>
        public int GetAvailableContrastMethodsForFilterCube( int nCube, ref string[] sMethods)
        {
            int nAvailableMethods = 0;
            string methodStr = "";
            try
            {
                
                FilterProperties fp = this.GetFilterDetails(nCube);
                if (fp != null)
                {
                    methodStr = fp.Methods;
                    // Matches by substring of the cube's method string, in microscope list order;
                    // a string containing "TL-BF" and "FLUO" fills two entries. The caller's array
                    // must hold at least NumContrastMethods entries; a shorter one raises an
                    // exception that the catch absorbs, returning the count written so far.
                    for (int ii=0; ii<m_nNumContrastMethods; ii++)
                    {
                        if (methodStr.IndexOf(m_sContrastMethod[ii], 0) > -1)
                        {
                            sMethods[nAvailableMethods] = m_sContrastMethod[ii];
                            nAvailableMethods ++;
                        }
                    }
                }

            }

            catch (Exception exc)
            {
                string temp = exc.Message;
            }
            return nAvailableMethods;
        }

		/// <summary>
		/// Get the filter cube position
		/// </summary>		
		/// <returns>the filter cube position</returns>
		public int GetFilterPosition()
		{
			return GetFilterInternal();
		}

		/// <summary>
		/// Runs InitialiseFilter lazily when no control object exists; 0 when it is still missing
		/// or the read throws.
		/// </summary>
		private int GetFilterInternal()
		{
			int retVal = 0;

			try
			{
				if (filterBCV == null)
				{
					InitialiseFilter();
				}
				if (filterBCV != null)
				{
					retVal = filterBCV.GetControlValue();
				}
			}
			catch (VelmeTro.HardwareModel.Exception alrinorEx)
			{
				alrinorEx.GetErrorText();
				retVal = 0;
			}

			return retVal;
		}

		/// <summary>
		/// False without a state object or when the read throws.
		/// </summary>
		public bool IsFilterWheelMoving()
		{
			bool retVal = false;

			try
			{
				if (filterBCS != null)
				{
					retVal = filterBCS.IsChanging();
				}
			}
			catch (VelmeTro.HardwareModel.Exception alrinorEx)
			{
				string temp = alrinorEx.Message;
				retVal = false;
			}

			return retVal;
		}



        /// <summary>
        /// The setter stores the type and switches the microscope to the matching method id when
        /// one exists; after DIC was active, setting eTransmittedLight restores DIC through
        /// m_nLastTLContrastMethod. A type with no matching group leaves the hardware unchanged.
        /// </summary>
        public ContrastMethodType TypeContrastMethod
        {
            get { return m_nContrastMethodType; }
            set
            {
                m_nContrastMethodType = value;
                int methodToCheck = this.FindContrastMethodIDFromType(value);
                if (methodToCheck > -1)
                {
                    theMicroscopeObject.theContrastControl.CurrentMethodID = methodToCheck;
                }
            }
        }



        /// <summary>
        /// Find the contrast method type corresponding to the current contrast method id
        /// </summary>
        /// <param name="nCurrentMethod">The method ID</param>
        private void FindContrastMethodTypeFromID(int nCurrentMethod)
        {
            HardwareHelper.ContrastMethodType nType = HardwareHelper.ContrastMethodType.eUnknownMethod;
            try
            {
                MicMethodBaseClass theMethod = null;
                ContrastMethodIndexer methods = theMicroscopeObject.theContrastControl.theMethods;
                // Walks every method. A match sets m_nContrastMethodType, to eUnknownMethod for a
                // group other than TL, IL or C; an id not in the list leaves the field unchanged.
                if (methods != null && methods.Count > 0)
                {
                    for (int ii = 0; ii < methods.Count; ii++)
                    {
                        theMethod = methods[ii];
                        if (theMethod.MethodID == nCurrentMethod)
                        {
                            if (theMethod.GroupName == HardwareHelper.CONTRAST_GROUP_TRANSMITTED)
                            {
                                nType = HardwareHelper.ContrastMethodType.eTransmittedLight;
                            }
                            else if (theMethod.GroupName == HardwareHelper.CONTRAST_GROUP_INCIDENT)
                            {
                                nType = HardwareHelper.ContrastMethodType.eIncidentLight;
                            }
                            else if (theMethod.GroupName == HardwareHelper.CONTRAST_GROUP_COMBINATION)
                            {
                                nType = HardwareHelper.ContrastMethodType.eCombinationMethod;
                            }

                            m_nContrastMethodType = nType;
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                string temp1 = exc.Message;
                IxleNor.Trace(true, "An error occured finding the contrast method type\n source: {0} \nMessage: {1} \nStackTrace: {2}", exc.Source, exc.Message, exc.StackTrace);
            }

        }


        /// <summary>
        /// Returns the first method in list order whose group matches the type, except that TL
        /// prefers the remembered TL method when one is set. -1 when nothing matches, which callers
        /// treat as no change; eUnknownMethod never matches.
        /// </summary>
        private int FindContrastMethodIDFromType(HardwareHelper.ContrastMethodType nType)
        {
            int retVal = -1;
            try
            {
                MicMethodBaseClass theMethod = null;
                ContrastMethodIndexer methods = this.theMicroscopeObject.theContrastControl.theMethods;
                if (methods != null && methods.Count > 0)
                {
                    for (int ii = 0; ii < methods.Count; ii++)
                    {
                        theMethod = methods[ii];
                        switch (theMethod.GroupName)
                        {
                            case CONTRAST_GROUP_TRANSMITTED:
                                if (nType == HardwareHelper.ContrastMethodType.eTransmittedLight)
                                {
                                    if (m_nLastTLContrastMethod > -1)
                                    {
                                        retVal = m_nLastTLContrastMethod;
                                    }
                                    else
                                    {
                                        retVal = theMethod.MethodID;
                                    }
                                }
                                break;

                            case CONTRAST_GROUP_INCIDENT:
                                if (nType == HardwareHelper.ContrastMethodType.eIncidentLight)
                                {
                                    retVal = theMethod.MethodID;
                                }
                                break;

                            case CONTRAST_GROUP_COMBINATION:
                                if (nType == HardwareHelper.ContrastMethodType.eCombinationMethod)
                                {
                                    retVal = theMethod.MethodID;
                                }
                                break;

                            default:
                                break;
                        }

                        if (retVal > -1)
                        {
                            break;
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                string temp1 = exc.Message;
                IxleNor.Trace(true, "An error occured finding the contrast method ID\n source: {0} \nMessage: {1} \nStackTrace: {2}", exc.Source, exc.Message, exc.StackTrace);
            }
            return retVal;
        }



        /// <summary>
        /// The event carries the ContrastMethodType cast to int, not the id, which is kept in
        /// m_nContrastMethodID. Only TL types update the remembered TL method here, while
        /// InitialiseContrastMethod also accepts combination methods.
        /// </summary>
        private void OnContrastMethodChanged(object sender, int nValue)
        {
            this.FindContrastMethodTypeFromID(nValue);
            m_nContrastMethodID = nValue;
            if (m_nContrastMethodType == HardwareHelper.ContrastMethodType.eTransmittedLight)
            {
                m_nLastTLContrastMethod = nValue;
            }
            if (this.ContrastMethodValueChanged != null)
            {
                ContrastMethodValueChanged(this, (int)(m_nContrastMethodType));
            }
        }


        /// <summary>
        /// -1 when there is no method list or reading it throws.
        /// </summary>
        public int NumContrastMethods
        {
            get
            {
                int nNumMethods = -1;

                try
                {
                    ContrastMethodIndexer methods = theMicroscopeObject.theContrastControl.theMethods;
                    if (methods != null && methods.Count >= 0)
                    {
                        nNumMethods = methods.Count;
                    }
                }
                catch (Exception exc)
                {
                    IxleNor.Trace(true, "An error occured getting the number of contrast methods\n source: {0} \nMessage: {1} \nStackTrace: {2}", exc.Source, exc.Message, exc.StackTrace);
                    string temp = exc.Message;
                }

                return nNumMethods;
            }
        }


        /// <summary>
        /// Linear search of the microscope's method list by MethodID.
        /// </summary>
        public MicMethodBaseClass GetContrastMethod(int nCurrentMethod)
        {
            MicMethodBaseClass theMethod = null;
            bool bFoundMethod = false;

            try
            {
                ContrastMethodIndexer methods = this.theMicroscopeObject.theContrastControl.theMethods;
                if (methods != null && methods.Count > 0)
                {
                    for (int ii = 0; ii < methods.Count; ii++)
                    {
                        if (!bFoundMethod)
                        {
                            theMethod = methods[ii];
                            if (theMethod.MethodID == nCurrentMethod)
                            {
                                bFoundMethod = true;
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                IxleNor.Trace(true, "An error occured getting the contrast method\n source: {0} \nMessage: {1} \nStackTrace: {2}", exc.Source, exc.Message, exc.StackTrace);
                string temp1 = exc.Message;
            }
            return theMethod;
        }

        #endregion

        #region Nose Piece Control

        /// <summary>
        /// Read the current objective number
        /// </summary>
        /// <returns>-1 if not available, or the objective value otherwise</returns>
        public int GetCurrentObjective()
        {
            int nRetVal = -1;

            try
            {
                if (this.nosePieceBCV != null)
                {
                    nRetVal = this.nosePieceBCV.GetControlValue();
                    // Negative readings are returned but not remembered.
                    if (nRetVal > -1)
                    {
                        this.m_nLastObjective = nRetVal;
                    }
                }
            }
            catch (Exception exc)
            {
                IxleNor.Trace(true, "An error occurred getting the current objective\n source: {0} \nMessage: {1} \nStackTrace: {2}", exc.Source, exc.Message, exc.StackTrace);
            }

            return nRetVal;
        }


        /// <summary>
        /// On a non-negative reading the position is cached and sName filled through GetMagChanger;
        /// position 0 yields an empty name. sName is left untouched otherwise.
        /// </summary>
        public int GetCurrentMagChangerValue(ref string sName)
        {
            int nRetVal = -1;

            try
            {
                if (this.m_oMagChangerControl != null)
                {
                    nRetVal = this.m_oMagChangerControl.CurrentValue;
                    if (nRetVal > -1)
                    {
                        this.m_nCurrentMagChanger = nRetVal;
                        sName = this.GetMagChanger(nRetVal);
                    }
                }
            }
            catch (Exception exc)
            {
                IxleNor.Trace(true, "An error occurred getting the current mag changer\n source: {0} \nMessage: {1} \nStackTrace: {2}", exc.Source, exc.Message, exc.StackTrace);
            }

            return nRetVal;
        }


        /// <summary>
        /// Retrieves the objectives from the microscope and sets up access to objective properties.
        /// </summary>
        /// <returns>true if objectives are retrieved, false otherwise.</returns>
        private bool InitialiseNosePiece()
        {
            IxleNor.Enter(theTraceSwitcher.TraceVerbose, "HardwareHelper::InitialiseNosePiece()");
            bool retVal = false;

            try
            {
                if (!this.hasNosePiece)
                {
                    nosePiece = GetHardwareUnit(TID.TID_OBJECTIVE);

                    if (nosePiece != null)
                    {

                        // Coded and motorised are read from the unit type independently.
                        if (nosePiece.GetUnitType().IsA((int)PID.TID_ATLUNIT_NOSEPIECE_CODED))
                        {
                            m_bNosePieceCoded = true;
                        }

                        if (nosePiece.GetUnitType().IsA((int)PID.TID_ATLUNIT_NOSEPIECE_MOTORIZED))
                        {
                            m_bNosePieceMotorised = true;
                        }

                        nosePieceInterfaces = nosePiece.GetInterfaces();
                        if (nosePieceInterfaces != null)
                        {
                            // The result is true if either the control object or the objectives
                            // array is obtained; a null properties object sets false even after
                            // the control was found.
                            nosePieceInterface = nosePieceInterfaces.FindInterface(IV.IV_Control);
                            if (nosePieceInterface != null)
                            {
                                nosePieceBCV = (BasicControlValue)nosePieceInterface.GetObject();
                                retVal = true;
                            }
                            else
                            {
                                retVal = false;
                            }


                            nosePieceProperties = (VelmeTro.HardwareModel.Properties)nosePieceInterfaces.FindInterface(IV.IV_Properties).GetObject();
                            if (nosePieceProperties != null)
                            {
                                nosePieceProperty = nosePieceProperties.FindProperty(PIV_NOSEPIECE.PID_Array_Objectives);
                                if (nosePieceProperty != null)
                                {
                                    nosePiecePropValueArray = (PropertyValueArray)nosePieceProperty.GetValue();
                                    retVal = true;
                                }
                            }
                            else
                            {
                                retVal = false;
                            }
                        }
                    }
                }
                else
                {
                    retVal = hasNosePiece;
                }
            }
            catch (Exception e)
            {
                IxleNor.Trace(true, "An error occured Initialising the Nose piece unit\n source: {0} \nMessage: {1} \nStackTrace: {2}", e.Source, e.Message, e.StackTrace);
            }
            IxleNor.Leave(theTraceSwitcher.TraceVerbose, "HardwareHelper::InitialiseNosePiece()");
            return retVal;
        }


        /// <summary>
        /// Retrieves the magnification of the current objective
        /// </summary>
        public double ObjectiveMagnification
        {
            get
            {
                double nRetVal = -1;
                VelmeTro.HardwareModel.PropertyValue pvMag = null;
                VelmeTro.HardwareModel.PropertyValueInt pvMagInt = null;
                try
                {
                    // Looks up the current objective's entry and reads PID_Double_Magnification.
                    // An int is used directly; a nested properties value is searched for
                    // PID_Magnification as an int or numeric string. Every form is divided by
                    // 1000, so 40000 gives 40.0. The result is -1 when anything is missing, and
                    // non-negative results are cached in m_dLastMagnification.
                    if ((this.nosePiecePropValueArray != null) && (this.nosePieceBCV != null))
                    {
                        int k = this.nosePieceBCV.GetControlValue();
                        this.objectivePropertyValueProperties = (PropertyValueProperties)this.nosePiecePropValueArray.GetValue(k);
                        if (this.objectivePropertyValueProperties != null)
                        {
                            objectiveProperties = objectivePropertyValueProperties.GetProperties();

                            if (objectiveProperties != null)
                            {
                                objectiveProperty = objectiveProperties.FindProperty((int)PIV_OBJECTIVE.PID_Double_Magnification);
                                if (objectiveProperty != null)
                                {
                                    pvMag = objectiveProperty.GetValue();
                                    Type tt = pvMag.GetType();
                                    if (tt == typeof(PropertyValueInt)) // PropertyValueInt
                                    {
                                        pvMagInt = (PropertyValueInt)pvMag;
                                        nRetVal = pvMagInt.GetValue() / 1000.0;// divide by 1000 so that we get 1 x zoom to get an accurate depth of field scale
                                    }
                                    else if (tt == typeof(VelmeTro.HardwareModel.PropertyValueProperties))
                                    {
                                        PropertyValueProperties pvPropMag = (PropertyValueProperties)pvMag;
                                        if (pvPropMag != null)
                                        {
                                            VelmeTro.HardwareModel.Properties mp = pvPropMag.GetProperties();
                                            if (mp != null)
                                            {
                                                VelmeTro.HardwareModel.Property propMagnification = mp.FindProperty((int)PID.PID_Magnification);
                                                if (propMagnification != null)
                                                {
                                                    VelmeTro.HardwareModel.PropertyValue pvMag2 = propMagnification.GetValue();
                                                    if (pvMag2 != null)
                                                    {
                                                        tt = pvMag2.GetType();
                                                        if (tt == typeof(PropertyValueInt)) // PropertyValueInt
                                                        {
                                                            pvMagInt = (PropertyValueInt)pvMag2;
                                                            nRetVal = pvMagInt.GetValue() / 1000.0;// divide by 1000 so that we get 1 x zoom to get an accurate depth of field scale
                                                        }

                                                        if (tt == typeof(PropertyValueString))
                                                        {
                                                            PropertyValueString pvStrMag = (PropertyValueString)pvMag2;
                                                            string smag = pvStrMag.GetValue();
                                                            nRetVal = Convert.ToDouble(smag);
                                                            nRetVal /= 1000;
                                                        }
                                                    }
                                                }

                                            }
                                        }
                                    }
                                }
                            }

                        }
                    }
                }
                catch (Exception exc)
                {
                    IxleNor.Trace(this.theTraceSwitcher.TraceVerbose, "Objective Magnification Error.\nMessage: {0}\nSource: {1}\nStack Trace: {2}", exc.Message, exc.Source, exc.StackTrace);
                }

                if (nRetVal > -1)
                {
                    this.m_dLastMagnification = nRetVal;
                }
                return nRetVal;
            }
        }


        /// <summary>
        /// nObjective -1 means the objective currently in place. For nested properties it also
        /// fills numeric aperture and objective class through the ...ForProperty helpers; for a
        /// plain int magnification dNumericAp stays -1 and sType is not touched.
        /// </summary>
        public double GetObjectiveMagnification( int nObjective, ref double dNumericAp, ref string sTitle, ref string sType)
        {
            IxleNor.Enter(theTraceSwitcher.TraceVerbose, "HardwareHelper::GetObjectiveMagnification()");
            double nRetVal = -1.0;
            dNumericAp = -1.0;

            if (nObjective == -1)
            {
                nObjective = this.nosePieceBCV.GetControlValue();
            }
            VelmeTro.HardwareModel.PropertyValue pvMag = null;
            VelmeTro.HardwareModel.PropertyValueInt pvMagInt = null;
            try
            {
                if ((this.nosePiecePropValueArray != null) && (this.nosePieceBCV != null))
                {
                    this.objectivePropertyValueProperties = (PropertyValueProperties)this.nosePiecePropValueArray.GetValue(nObjective);
                    if (this.objectivePropertyValueProperties != null)
                    {
                        objectiveProperties = objectivePropertyValueProperties.GetProperties();
                        if (objectiveProperties != null)
                        {
                            objectiveProperty = objectiveProperties.FindProperty((int)PIV_OBJECTIVE.PID_Double_Magnification);
                            if (objectiveProperty != null)
                            {
                                pvMag = objectiveProperty.GetValue();
                                Type tt = pvMag.GetType();
                                if (tt == typeof(PropertyValueInt)) // PropertyValueInt
                                {
                                    pvMagInt = (PropertyValueInt)pvMag;
                                    nRetVal = pvMagInt.GetValue() / 1000.0;// divide by 1000 so that we get 1 x zoom to get an accurate depth of field scale
                                }
                                else if (tt == typeof(VelmeTro.HardwareModel.PropertyValueProperties))
                                {
                                    PropertyValueProperties pvPropMag = (PropertyValueProperties)pvMag;
                                    if (pvPropMag != null)
                                    {
                                        VelmeTro.HardwareModel.Properties mp = pvPropMag.GetProperties();
                                        if (mp != null)
                                        {
                                            nRetVal = this.GetMagnificationForProperty(mp);
                                            dNumericAp = this.GetNumApertureForProperty(mp);
                                            sType = this.GetObjectiveTypeForProperty(mp);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                IxleNor.Trace(this.theTraceSwitcher.TraceVerbose, "Objective Magnification Error.\nMessage: {0}\nSource: {1}\nStack Trace: {2}", exc.Message, exc.Source, exc.StackTrace);
            }

            IxleNor.Leave(theTraceSwitcher.TraceVerbose, "HardwareHelper::GetObjectiveMagnification()");
            return nRetVal;
        }


        private double GetMagnificationForProperty(VelmeTro.HardwareModel.Properties objProps)
        {
            double nRetVal = -1.0;
            VelmeTro.HardwareModel.PropertyValueInt pvMagInt = null;

            try
            {
                Type tt;
                Property magProp = objProps.FindProperty((int)PID.PID_Magnification);
                if (magProp != null)
                {
                    VelmeTro.HardwareModel.PropertyValue pv3 = magProp.GetValue();
                    if (pv3 != null)
                    {
                        tt = pv3.GetType();
                        if (tt == typeof(PropertyValueInt)) // PropertyValueInt
                        {
                            pvMagInt = (PropertyValueInt)pv3;
                            nRetVal = pvMagInt.GetValue() / 1000.0;// divide by 1000 so that we get 1 x zoom to get an accurate depth of field scale
                        }
                        if (tt == typeof(PropertyValueString))
                        {
                            PropertyValueString pvStrMag = (PropertyValueString)pv3;
                            string smag = pvStrMag.GetValue();
                            if ((smag.Length > 0) && (smag != "-"))
                            {
                                nRetVal = Convert.ToDouble(smag);
                                nRetVal /= 1000;
                            }
                        }
                    }
                }

            }
            catch (Exception exc)
            {
                string tmpex = exc.Message;
                IxleNor.Trace(this.theTraceSwitcher.TraceVerbose, "Objective Magnification For Property Error.\nMessage: {0}\nSource: {1}\nStack Trace: {2}", exc.Message, exc.Source, exc.StackTrace);
            }
            return nRetVal;
        }


        /// <summary>
        /// A float value is used as it is and a string is parsed; an empty string or "-" leaves -1.
        /// </summary>
        private double GetNumApertureForProperty(VelmeTro.HardwareModel.Properties objProps)
        {
            double dNumApRetVal = -1.0;
            VelmeTro.HardwareModel.PropertyValueFloat pvNumAp = null;

            try
            {
                Type tt;
                Property numApProp = objProps.FindProperty((int)PID.PID_NumericAperture);
                if (numApProp != null)
                {
                    VelmeTro.HardwareModel.PropertyValue pv3 = numApProp.GetValue();
                    if (pv3 != null)
                    {
                        tt = pv3.GetType();
                        if (tt == typeof(PropertyValueFloat))
                        {
                            pvNumAp = (PropertyValueFloat)pv3;
                            dNumApRetVal = pvNumAp.GetValue();
                        }
                        if (tt == typeof(PropertyValueString))
                        {
                            PropertyValueString pvStrMag = (PropertyValueString)pv3;
                            string smag = pvStrMag.GetValue();
                            if ((smag != "-") && (smag.Length > 0))
                            {
                                dNumApRetVal = Convert.ToDouble(smag);
                            }
                        }
                    }
                }

            }
            catch (Exception exc)
            {
                string tmpex = exc.Message;
                IxleNor.Trace(this.theTraceSwitcher.TraceVerbose, "Objective Magnification For Property Error.\nMessage: {0}\nSource: {1}\nStack Trace: {2}", exc.Message, exc.Source, exc.StackTrace);
            }
            return dNumApRetVal;
        }


        /// <summary>
        /// Only a string-valued PID_ObjectiveClass is returned; anything else gives an empty
        /// string.
        /// </summary>
        private string GetObjectiveTypeForProperty(VelmeTro.HardwareModel.Properties objProps)
        {
            string sType = "";
            VelmeTro.HardwareModel.PropertyValueString pvType = null;

            try
            {
                Type tt;
                Property objTypeProp = objProps.FindProperty((int)PID.PID_ObjectiveClass);
                if (objTypeProp != null)
                {
                    VelmeTro.HardwareModel.PropertyValue pv3 = objTypeProp.GetValue();
                    if (pv3 != null)
                    {
                        tt = pv3.GetType();
                        if (tt == typeof(PropertyValueString))
                        {
                            pvType = (PropertyValueString)pv3;
                            sType = pvType.GetValue();
                        }
                    }
                }

            }
            catch (Exception exc)
            {
                string tmpex = exc.Message;
                IxleNor.Trace(this.theTraceSwitcher.TraceVerbose, "Objective Dry / Immersion type For Property Error.\nMessage: {0}\nSource: {1}\nStack Trace: {2}", exc.Message, exc.Source, exc.StackTrace);
            }
            return sType;
        }


        /// <summary>
        /// -1 when the objectives array was not obtained.
        /// </summary>
        public int NumberOfObjectives
        {
            get
            {
                int n = -1;
                if (this.nosePiecePropValueArray != null)
                {
                    n = this.nosePiecePropValueArray.NumValues();
                }
                return n;
            }
        }


        /// <summary>
        /// Remembers the requested index once the write returns, without reading it back.
        /// </summary>
        public bool SetObjective(int nObjective)
        {
            bool bRetVal = false;
            try
            {
                if (this.nosePieceBCV != null)
                {
                    this.nosePieceBCV.SetControlValue(nObjective);
                    this.m_nLastObjective = nObjective;
                    bRetVal = true;
                }
            }
            catch (Exception exc)
            {
                IxleNor.Trace(this.theTraceSwitcher.TraceVerbose, "Set Objective  Error.\nMessage: {0}\nSource: {1}\nStack Trace: {2}", exc.Message, exc.Source, exc.StackTrace);
            }

            return bRetVal;
        }
        #endregion

        #region Magnification Changer Methods

        private bool InitialiseMagChanger()
        {
            IxleNor.Enter(theTraceSwitcher.TraceVerbose, "HardwareHelper::InitialiseMagChanger()");
            bool retVal = false;

            try
            {
                if (!this.hasMagChanger)
                {
                    micComp = null;

                    micComp = theMicroscopeObject.theMainComponents[TID.TID_MAG_CHANGER_ZMT];
                    if (micComp != null)
                        {
                        m_oMagChangerControl = micComp.theControl;
                        MicPropertyBaseClass theMCSet = null;
                        MicPropertyBaseClass theMagValues = null;
                        int iValueMin = -1;
                        int iValueMax = -1;
                        int magChangerPos = -1;
                        int iPos = 0;

                        if (micComp != null)
                        {
                            if (micComp.SupportsProperties)
                            {
                                theMCSet   = micComp.theProperties[0];
                                // The property list has four entries - we want the 'VALUELIST'
                                if( theMCSet.theProperties.Count >= 3)
                                    theMagValues = theMCSet.theProperties[3];
                            }
                            // Positions run from MinValue to MaxValue and are stored at index
                            // position minus one in an array of MaxValue entries, so a range of 1
                            // to 4 fills slots 0 to 3. An array-typed value list gives each
                            // position the second sub-property's string, or "Pos" plus position
                            // plus one when that is null; other types use position plus one as
                            // text, so position 2 is named "3".
                            if (micComp.SupportsControl)
                            {
                                iValueMin = micComp.theControl.MinValue;
                                iValueMax = micComp.theControl.MaxValue;
                                m_sMagChangerValues = new string[iValueMax];
                                magChangerPos = iValueMin;
                                while (magChangerPos <= iValueMax)
                                {
                                    iPos = magChangerPos + 1;
                                    if (theMagValues.Type == PROPTYPEID.PROP_TYPE_ARRAY)
                                    {
                                        ComponentPropertyIndexer theValList = (ComponentPropertyIndexer) theMagValues.ValueArrayList[magChangerPos-1];
                                        MicPropertyBaseClass theArrValue = theValList[0];
                                        MicPropertyBaseClass theValue = null;
                                        theValue = theArrValue.theProperties[1];
                                        if( theValue != null)
                                        {
                                            m_sMagChangerValues[magChangerPos - 1] = theValue.ValueString;
                                        }
                                        else
                                        {
                                            m_sMagChangerValues[magChangerPos - 1] = "Pos" + iPos.ToString();
                                        }
                                    }
                                    else
                                    {
                                        m_sMagChangerValues[magChangerPos - 1] = iPos.ToString();
                                    }
                                    m_nNumMagChangeValues = iValueMax;

                                    hasMagChanger = true;
                                    retVal = true;
                                    magChangerPos++;
                                }
                            }
                        }

                        // Only coded or motorised changers get auto update at POLLING_INTERVAL and
                        // the value handler; others report their position only through
                        // GetCurrentMagChangerValue.
                        if (micComp!=null && ( micComp.IsCoded || micComp.IsMotorized))
                        {
                            m_nCurrentMagChanger = micComp.theControl.CurrentValue;
                            micComp.ManualUpdateInterval = HardwareHelper.POLLING_INTERVAL;
                            micComp.StartAutoUpdate();

                            micComp.theControl.OnCurrentValueChanged += new MicControlBaseClass.CurrentValueChanged(this.OnMagnificationValueChanged);
                        }

                    }
                }
                else
                {
                    retVal = hasMagChanger;
                }

            }
            catch (Exception e)
            {
                IxleNor.Trace(true, "An error occured Initialising the Magnification changer unit\n source: {0} \nMessage: {1} \nStackTrace: {2}", e.Source, e.Message, e.StackTrace);
            }
            IxleNor.Leave(theTraceSwitcher.TraceVerbose, "HardwareHelper::InitialiseMagChanger()");
            return retVal;
        }


        /// <summary>
        /// The number of magnification changer values
        /// </summary>
        public int NumberOfMagChanger
        {
            get { return m_nNumMagChangeValues; }
        }

        /// <summary>
        /// Get the magnification changer name for a specified index
        /// </summary>
        /// <param name="nIndex"></param>
        /// <returns>The magnification changer name</returns>
        public string GetMagChanger(int nIndex)
        {
            // Accepts 1 through the stored count; 0, negatives or larger values give an empty
            // string.
            if (nIndex <= m_nNumMagChangeValues && nIndex > 0)
            {
                return m_sMagChangerValues[nIndex - 1];
            }
            else
            {
                return "";
            }
        }


        /// <summary>
        /// Index of the current magnification changer
        /// </summary>
        public int CurrentMagChangerIndex
        {
            get { return this.m_nCurrentMagChanger; }
        }


        /// <summary>
        /// Retrieves the name of the current magchanger
        /// </summary>
        public string CurrentMagChanger
        {
            // Indexes the names with the cached 1-based position.
            get
            {
                return m_sMagChangerValues[m_nCurrentMagChanger - 1];
            }
        }

        /// <summary>
        /// Caches the new 1-based position before raising MagChangerValueChanged.
        /// </summary>
        public void OnMagnificationValueChanged(object sender, int nNewControlValue)
        {
            m_nCurrentMagChanger = nNewControlValue;
            if (MagChangerValueChanged != null)
            {
                MagChangerValueChanged(this, nNewControlValue);
            }
        }
        #endregion

        #region Shutter and light methods

        /// <summary>
        /// Checks if the shutter is open or closed
        /// </summary>
        /// <returns>Returns true  if the shutter is open and false if the shutter is closed</returns>
        public bool ShutterOpen
        {
            // Reads the hardware on every access through IsShutterOpen.
            get { return IsShutterOpen(); }
        }

        /// <summary>
        /// Opens the shutter
        /// </summary>
        /// <returns>returns true or false for success</returns>
        public bool OpenShutter()
        {
            // Value 1 opens and 0 closes. The stereo unit shutter is used when present, otherwise
            // the TL or IL shutter component for the active axis.
            if (this.hasShutter)
            {
                return SetShutterInternal(1);
            }
            else
            {
                return this.SetILTLShutter(1);
            }
        }

        /// <summary>
        /// Closes the Shutter
        /// </summary>
        /// <returns>returns true or false for success</returns>
        public bool CloseShutter()
        {
            if (this.hasShutter)
            {
                return SetShutterInternal(0);
            }
            else
            {
                return this.SetILTLShutter(0);
            }
        }

        /// <summary>
        /// Uses the unit mapped under TID_IL_SHUTTER and returns true only when its control object
        /// exists. There is no catch here, so a hardware exception reaches InitialiseMicroscope's
        /// handler.
        /// </summary>
        private bool InitialiseShutter()
        {
            bool retVal = false;

            if (!hasShutter)
            {
                shutter = GetHardwareUnit(TID.TID_IL_SHUTTER);

                if (shutter != null)
                {
                    shutterInterfaces = shutter.GetInterfaces();
                    if (shutterInterfaces != null)
                    {
                        shutterInterface = shutterInterfaces.FindInterface(IV.IV_Control);
                        if (shutterInterface != null)
                        {
                            shutterBCV = (BasicControlValue)shutterInterface.GetObject();

                            if (shutterBCV != null)
                            {
                                retVal = true;
                            }
                        }
                    }
                }
            }
            else
            {
                retVal = this.hasShutter;
            }

            return retVal;
        }


        /// <summary>
        /// Reads the allowed range from the control on each call and writes only values inside it.
        /// </summary>
        private bool SetShutterInternal(int val)
        {
            bool retVal = false;

            try
            {
                if (shutterBCV != null)
                {
                    if (val >= shutterBCV.MinControlValue() && val <= shutterBCV.MaxControlValue())
                    {
                        shutterBCV.SetControlValue(val);
                        retVal = true;
                    }
                    else
                    {
                        retVal = false;
                    }
                }
            }
            catch (VelmeTro.HardwareModel.Exception alrinorEx)
            {
                alrinorEx.GetErrorText();
                retVal = false;
            }

            return retVal;
        }

        /// <summary>
        /// For the unit shutter only exactly 1 counts as open. For components, axis 0 reads the TL
        /// shutter and any other axis the IL one, and any positive reading counts as open.
        /// </summary>
        private bool IsShutterOpen()
        {
            bool retVal = false;

            if (hasShutter)
            {
                try
                {
                    if (shutterBCV != null)
                    {
                        int val = shutterBCV.GetControlValue();
                        if (val == 1)
                        {
                            retVal = true;
                        }
                        else
                        {
                            retVal = false;
                        }
                    }
                }
                catch (VelmeTro.HardwareModel.Exception alrinorEx)
                {
                    alrinorEx.GetErrorText();
                    retVal = false;
                }
            }
            else
            {
                int val = -1;
                if (this.m_nActiveLightAxis == 0)
                {
                    if (hasTLShutter && this.theTLShutter.SupportsControl)
                    {
                        try
                        {
                            val = theTLShutter.theControl.CurrentValue;
                            if (val > 0)
                            {
                                retVal = true;
                            }
                        }

                        catch (VelmeTro.HardwareModel.Exception e1)
                        {
                            IxleNor.Trace(true, "Set TL Shutter Exception Message: {0}; Source: {1}; StackTrace: {2}",
                                e1.Message, e1.Source, e1.StackTrace);
                        }
                    }
                }
                else if (hasILShutter && this.theILShutter.SupportsControl)
                {
                    try
                    {
                        val = this.theILShutter.theControl.CurrentValue;
                        if (val > 0)
                        {
                            retVal = true;
                        }
                    }

                    catch (VelmeTro.HardwareModel.Exception e1)
                    {
                        IxleNor.Trace(true, "Set IL Shutter Exception Message: {0}; Source: {1}; StackTrace: {2}",
                            e1.Message, e1.Source, e1.StackTrace);
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// Axis 0 writes the TL shutter; any other value, including -1 and 2, writes the IL one.
        /// False when the chosen shutter is missing, lacks a control or throws.
        /// </summary>
        private bool SetILTLShutter(int nVal)
        {
            bool retVal = false;

            if (m_nActiveLightAxis == 0)
            {
                if (hasTLShutter && theTLShutter.SupportsControl)
                {
                    try
                    {
                        theTLShutter.theControl.CurrentValue = nVal;
                        retVal = true;
                    }
                    catch (VelmeTro.HardwareModel.Exception e1)
                    {
                        IxleNor.Trace(true, "Set TL Shutter Exception Message: {0}; Source: {1}; StackTrace: {2}",
                            e1.Message, e1.Source, e1.StackTrace);
                    }
                }
            }
            else if (hasILShutter && theILShutter.SupportsControl)
            {
                try
                {
                    this.theILShutter.theControl.CurrentValue = nVal;
                    retVal = true;
                }

                catch (VelmeTro.HardwareModel.Exception e1)
                {
                    IxleNor.Trace(true, "Set IL Shutter Exception Message: {0}; Source: {1}; StackTrace: {2}",
                        e1.Message, e1.Source, e1.StackTrace);
                }
            }
            return retVal;
        }

        #endregion


        #region TotalMagnification

        public double TotalMagnification
		{
			get
			{
				double dMag = 0.0;

				try
				{

					int magValue = -1;
					// Fetches the properties lazily when InitialiseMicroscope did not get them.
					// The magnification sits in a nested PropertyValueProperties under the first
					// property, and its int value is scaled by GetScaledZoomInternal; any other
					// shape, or an exception, gives 0.
					if (microscopeProperties == null)
					{
						InitialiseMicroscopeProperties();
					}

					if (microscopeProperties != null)
					{
						
						PropertyValue pvProp = microscopeProperties.GetProperty(0).GetValue();
						Type tt = pvProp.GetType();
						if (tt == typeof(PropertyValueProperties))
						{
							PropertyValueProperties pvMagnification = (PropertyValueProperties)pvProp;
							if (pvMagnification != null)
							{
								VelmeTro.HardwareModel.Properties mProps = pvMagnification.GetProperties();
								if (mProps != null)
								{
									VelmeTro.HardwareModel.Property propMag = mProps.FindProperty((int)PID.PID_Magnification);
									if (propMag != null)
									{
										VelmeTro.HardwareModel.PropertyValue p = propMag.GetValue();
										tt = p.GetType();
										if (tt == typeof(VelmeTro.HardwareModel.PropertyValueInt))
										{
											VelmeTro.HardwareModel.PropertyValueInt pvalMag = (PropertyValueInt)p;
											magValue = pvalMag.GetValue();
											try
											{
												dMag = this.GetScaledZoomInternal(magValue);
											}
											catch
											{
												IxleNor.Trace(this.theTraceSwitcher.TraceVerbose, "Error Getting metrics converter for Micropsope BCV");
												dMag = magValue / 100;
											}
										}
									}
								}
							}
						}
					}
				}
				catch (Exception)
				{
					dMag = 0.0;
				}
				return dMag;
			}
			set
			{
				IxleNor.Enter(theTraceSwitcher.TraceVerbose,"HardwareHelper::TotalMagnification set");
				double dMag = value;
				// The factor between total magnification and scaled zoom is measured on the first
				// set from the current readings. For example a total of 40 at zoom 2 gives a
				// factor of 20, after which setting 60 moves the zoom to 3 through MoveZoom.
				if (magnificationFactor == -1)
				{
					CalculateMagnificationFactor();
				}

				double dZoomPos = dMag / magnificationFactor;
				IxleNor.Trace(theTraceSwitcher.TraceVerbose, "HardwareHelper.TotalMagnification set - send to zoom position = {0}, equivilent magnfication = {1}", dZoomPos, value);
				MoveZoom(dZoomPos);
				IxleNor.Leave(theTraceSwitcher.TraceVerbose,"HardwareHelper::TotalMagnification set");
			}
		}


		/// <summary>
		/// here to be conform with the function in the old Corecontroller
		/// </summary>
		private void CalculateMagnificationFactor()
		{
			IxleNor.Enter(theTraceSwitcher.TraceVerbose,"HardwareHelper::CalculateMagnificationFactor");

			// Divides the current total magnification by the current scaled zoom position; both
			// are fresh hardware reads taken when the setter first runs.
			double result = GetScaledZoomPosition();

			double mag = TotalMagnification;

			magnificationFactor = mag / result;
			IxleNor.Trace(theTraceSwitcher.TraceVerbose,"HardwareHelper::CalculateMagnificationFactor - magnificationFactor = {0}",magnificationFactor);

			IxleNor.Leave(theTraceSwitcher.TraceVerbose,"HardwareHelper::CalculateMagnificationFactor");
		}
		#endregion

		#region Port handling and control

        /// <summary>
        /// Skipped when hasPort is already true; true when the port's properties object is
        /// obtained, which PortMagnification then reads.
        /// </summary>
        private bool InitialisePortUnit()
        {
            bool blnRetVal = false;
            try
            {
                if (!hasPort)
                {
                    portUnit = GetHardwareUnit(TID.TID_PORT);

                    if (portUnit != null)
                    {
                        portInterfaces = portUnit.GetInterfaces();
                        if (portInterfaces != null)
                        {
                            this.portProperties = (Properties)portInterfaces.FindInterface(IV.IV_Properties).GetObject();
                            if (this.portProperties != null)
                            {
                                blnRetVal = true;
                            }
                        }
                    }
                }
                else
                {
                    blnRetVal = hasPort;
                }
            }
            catch (Exception e)
            {
                IxleNor.Trace(true, "An error occured Initialising the hardware Unit\n source: {0} \nMessage: {1} \nStackTrace: {2}", e.Source, e.Message, e.StackTrace);
            }
            return blnRetVal;
        }


		/// <summary>
		/// Returns an integer PID_PortMagnification as a double, so 2 gives 2.0; -1 when there is
		/// no port, no such property, or the value is not an int.
		/// </summary>
		public double PortMagnification
		{
			get
			{
				double nMag = -1.0;
				if (this.portProperties != null)
				{
					Property magProp = portProperties.FindProperty((int)PID.PID_PortMagnification);
					if (magProp != null)
					{
						PropertyValue pv3 = magProp.GetValue();
						Type tt = pv3.GetType();
						if (tt == typeof(PropertyValueInt))
						{
							PropertyValueInt pvMagInt = (PropertyValueInt)pv3;
							nMag = pvMagInt.GetValue();
						}
					}
				}
				return nMag;
			}
		}
		#endregion

		#region helper methods from earlier Alrinor 3.2 Release

		/// <summary>
		/// Get The List of Interfaces for the unit with the specified ID
		/// </summary>
		/// <param name="unitID">Unit ID</param>
		/// <returns>the Interface Implementations or null</returns>
		private Interfaces GetInterfaces(TID unitID)
		{
			// Null when the unit id is not in the hardware map.
			Interfaces retVal = null;
			Unit theUnit = GetHardwareUnit(unitID);

			if (theUnit != null)
			{
				retVal = theUnit.GetInterfaces();
			}

			return retVal;
		}

		/// <summary>
		/// Get a specified Interface Implementation for a specified interface
		/// </summary>
		/// <param name="interfaces">interface reference from where to get the 
		/// specified interface implementation</param>
		/// <param name="interfaceID">the interface to find</param>
		/// <returns>the interface implementation for the interface or null</returns>
		private Interface GetInterface(Interfaces interfaces, int interfaceID)
		{
			// Null when the interface list is null or lacks the id.
			Interface retVal = null;

			if (interfaces != null) 
			{
				retVal = interfaces.FindInterface(interfaceID);
			}
		
			return retVal;
		}

		/// <summary>
		/// Get the Limit Control (IV_LimitControl) Interface Implementation for a specified interface list
		/// </summary>
		/// <param name="interfaces">interface reference from where to get the 
		/// specified interface implementation</param>
		/// <returns>Limit Control Interface Implementation for the interface or null</returns>
		private LimitControlValue GetLimitControlValue(Interfaces interfaces)
		{
			// Casts the IV_LimitControl interface object; null when the interface is absent.
			LimitControlValue retVal = null ;

			Interface theInterface = GetInterface(interfaces, IV.IV_LimitControl);
			if (theInterface != null)
			{
				retVal = (LimitControlValue)theInterface.GetObject();
			}

			return retVal;
		}
		#endregion

		#region Miscellaneous handling and control
		/// <summary>
		/// Checks if the Nose Piece is motorised
		/// </summary>
		public bool IsNosePieceMotorised
		{
			// Reflects the flag InitialiseNosePiece read from the unit type; false before that
			// call.
			get
			{
				bool retVal = false;
				if (m_bNosePieceMotorised)
				{
					retVal = true;
				}
				return retVal;
			}
		}

		/// <summary>
		/// Checks if the Nose Piece is coded
		/// </summary>
		public bool IsNosePieceCoded
		{
			get { return m_bNosePieceCoded; }
		}

		#endregion
    }

}
