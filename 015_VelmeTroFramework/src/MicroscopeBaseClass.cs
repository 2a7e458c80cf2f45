/*
 * Wraps a hardware-model microscope unit and tracks its total magnification. The constructor
 * caches the unit's type flags and interfaces, wraps each child unit as a component keyed by type
 * id, and wraps the stand properties. It then builds the optional control, contrast and shearing
 * objects, finds the nosepiece, mag changer, tube and zoom components, and reads model type and
 * firmware strings from the properties, each step using what earlier ones stored. Total
 * magnification is objective × mag changer × tube port factor, or a zoom reading in thousandths.
 * Value changes on those controls reach handlers that refresh cached factors and raise per-port,
 * eyepiece and camera events.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

#region HardwareModel

using VelmeTro.HardwareModel;
using VelmeTro.Framework.Diagnostics;


#endregion

using static VelmeTro.Framework.HWModelWrp;

namespace VelmeTro.Framework
{
        public class   MicroscopeBaseClass
	{
		#region public delegates
		/// <summary>
		/// Signature of the eyepiece and camera total-magnification events; the value is the
		/// magnification as a plain factor.
		/// </summary>
		public delegate void	TotalMagChanged(	object	sender,
													double	dCurrentTotalMag	);
		/// <summary>
		/// Signature of the per-port event; iPort is 1-based, and the handlers below treat port 1
		/// as the eyepiece and port 2 as the camera.
		/// </summary>
		public delegate void	TotalMagOnPortChanged(	object	sender,
														int		iPort,
														double	dCurrentTotalMag	);
		/// <summary>
		/// Gate for StopAutoUpdate, which returns without doing anything unless this is true; the
		/// finalizer sets it just before calling StopAutoUpdate.
		/// </summary>
		public bool	_bDestroyModel;
		#region DMFSC specific
		public delegate void	DMFSCControlModChanged(	object				sender,
														EDMFSCControlMode	theDMFSCControlMode	);
		#endregion	// DMFSC specific
		public event TotalMagChanged                OnTotalMagCameraportChanged;
		public event TotalMagChanged                OnTotalMagEyepieceChanged;
		/// <summary>
		/// Raised once per tube port with a 1-based port number, alongside the eyepiece event for
		/// port 1 and the camera event for port 2.
		/// </summary>
		public event TotalMagOnPortChanged          OnTotalMagOnPortChanged	;
		#region DMFSC specific
		/// <summary>
		/// Raised only from SetDMFSCControlMode, which passes on the caller's sender unchanged.
		/// </summary>
		public event DMFSCControlModChanged			OnDMFSCControlModChanged;
		#endregion	// DMFSC specific
		#endregion

		// microscope specific data //

		#region protected data
		private bool							_bAutoUpdateStarted;
		/// <summary>
		/// Set by ReadFirmwareVersion when a master entry's name contains MAN1; the 16-bit flag is
		/// set for the other master names. Neither flag is ever cleared, so several master entries
		/// can leave both true.
		/// </summary>
		protected bool							_bIs8BitFirmwareMaster;
		protected bool							_bIs16BitFirmwareMaster;
		/// <summary>
		/// TraceVerbose on this switch controls the enter, leave and trace output of the
		/// constructors, the build steps and the handlers.
		/// </summary>
		protected	TraceSwitch					theTraceSwitcher	= new	TraceSwitch(	"MicroscopeBaseClass",
																						"The Alrinor " +
																						"'MicroscopeBaseClass' Tracer"
																					);
		protected	bool						_IsMotorized;
		protected	bool						_IsCoded;	//the old IsEncoded (no change in HWM but in GUI)

		protected	bool						_bHasPropertyInterface;

		protected	bool						_bHasControlInterface;
		protected	bool						_bHasContrastControlInterface;
		protected	bool						_bHasEventInterface;
		protected	bool						_bHasShearingComponent;
		protected	bool						_bHasILShearingComponent;

		protected	Unit						_theMicroscopeUnit;			/*!< the microscope unit*/
		protected	Interfaces					_theMiccroscopeInterfaces;	/*!< the microscope standlevel interface list*/
		protected	Interface					_theEventInterface;			/*!< the microscope standlevel event interface*/
		protected	Interface					_thePropertyInterface;		/*!< the microscope standlevel property interface*/
		protected	Properties					_theProperties;				/*!< the properties unit of the microscope*/

		protected	MicControlBaseClass			_theControl;				/*!< the standlevel control class*/

		protected	MicroscopeContrastControlClass		_theContrastControl;	/*!< the standlevel contrast control class*/

		protected	MicComponentBaseClass		_theNosepieceComponent;		/*!< the nosepiece (object) component*/
		protected	MicComponentBaseClass		_theMagChangerComponent;	/*!< the mag_changer component*/
		protected	MicComponentBaseClass		_theTubeComponent;			/*!< the tubelens_55 (ports) component*/
		private		MicComponentBaseClass		_theZoomComponent;			/*!< the zoom component*/

		protected	MicAutofocusClass			_theMicAutofocusComponent;	/*!< the autofocus component, if available*/
		protected	MicShearingClass			_theMicShearingComponent;	/*!< the shearing component, if available*/
		protected	MicILShearingClass			_theMicILShearingComponent;	/*!< the IL shearing component, if available*/



		/// <summary>
		/// Keyed by each child unit's exposed type id; filled by BuildMainComponentList and
		/// searched by type id in BuildTotalMagComponents and ReadMicroscopeType.
		/// </summary>
		protected	MicComponentIndexer			_theMiccompCollection = new MicComponentIndexer();/*!< List of microscopecomponents -> all standlevel units*/
		/// <summary>
		/// Keyed by property id; index 0 is read as the stand's root property by
		/// ReadFirmwareVersion and ReadMicroscopeType.
		/// </summary>
		protected	ComponentPropertyIndexer	_thePropertyCollection = new ComponentPropertyIndexer();/*!< List of microscopecomponent properties*/

		/// <summary>
		/// These keep "?" when no firmware entry with a matching name is found.
		/// </summary>
		protected	string						_sFirmwareMaster		= "?";		/*!< installed Firmware version of SYSTEM master SYN.X.XX*/
		protected   string						_sFirmwareXYZ			= "?";		/*!< installed Firmware version of MAN2 Master SYN.X.XX*/
		protected   string						_sFirmwareCondensor		= "?";		/*!< installed Firmware version of motorized condensor SYN.X.XX*/

		protected	int							_ManualUpdateInterval	= 1000;		/*!<, the cycle-time between updates of active controls>*/

		/// <summary>
		/// Set by BuildInternalPropertyList from the version-type property; the value "DMFSC" makes
		/// BuildTotalMagComponents look for the nosepiece under the objective component.
		/// </summary>
		protected	string						_theMicroscopeName		= "";		/*!<, the microscope type>*/
		protected	string						_sTypeModel				= "?";		/*!<, the type of microscope: U=upright, I=Inverted, G=generic single whb, sWhB, W=Water immersio mic>*/
		/// <summary>
		/// "-1" also marks a type string that matched none of the automation numbers tested in
		/// ReadMicroscopeType.
		/// </summary>
		protected	string						_sTypeAutomation		= "-1";		/*!<, determines the Routine Lab automation: 1000, 2000, 2500>*/
		protected	string						_sTypeApplication		= "?";		/*!<, determines the application of the microscope: M=Material, B=Biology>*/

		/// <summary>
		/// Cached factors, each 1.0 until the matching component is found; the nosepiece and
		/// mag-changer handlers refresh the first two, and CalcTotalMagPort multiplies them.
		/// </summary>
		protected	double						_dObjectiveMag			= 1.0;		/*!<, the magnification of the currentlyselected objective>*/
		protected	double						_dMagChangerMag			= 1.0;		/*!<, the magnification of the currently selected mag changer>*/
		protected	double						_dTubeCameraMag			= 1.0;		/*!<, the magnification of the microscope's camera port>*/
		protected	double						_dTubeEyepieceMag		= 1.0;		/*!<, the magnification of the microscope's eyepieces>*/

		#endregion
		#region private methods
		#endregion
		#region constructor/destructor
		/// <summary>
		/// Interfaces come first because the property and stand-object steps read them; components
		/// and properties come before BuildTotalMagComponents, ReadMicroscopeType and
		/// ReadFirmwareVersion, which search them.
		/// </summary>
		public MicroscopeBaseClass(	Unit		unit	)
		{
			IxleNor.Enter( theTraceSwitcher.TraceVerbose,
							"MicroscopeBaseClass.MicroscopeBaseClass()");
			IxleNor.Trace(	theTraceSwitcher.TraceVerbose,
							"$Header: /RALVONO/Models/HWModelWrp/MicroscopeBaseClass.cs 83    7/03/05 14:49 Doe-j $");



			// The unit must be stored first since ReadInitialSettings reads its type and
			// interfaces through this field.
			_theMicroscopeUnit	= unit ;
			ReadInitialSettings();
			BuildMainComponentList( unit );
			BuildInternalPropertyList();
			BuildStandSubObjects();
			BuildTotalMagComponents();
			ReadMicroscopeType();
			ReadFirmwareVersion();
			IxleNor.Leave(	theTraceSwitcher.TraceVerbose,
							"MicroscopeBaseClass.MicroscopeBaseClass()");
		}
		/// <summary>
		/// Same build sequence as the other constructor, except that each child unit found is
		/// announced through the callback, using a localized name when the resource manager has
		/// one.
		/// </summary>
		public MicroscopeBaseClass(	Unit						unit,
									InitComponent				_OnInitComponentEvent,
									ResourceManager				theResourceManager )
		{
			IxleNor.Enter( theTraceSwitcher.TraceVerbose,
							"MicroscopeBaseClass.MicroscopeBaseClass()");
			IxleNor.Trace(	theTraceSwitcher.TraceVerbose,
							"$Header: /RALVONO/Models/HWModelWrp/MicroscopeBaseClass.cs 83    7/03/05 14:49 Doe-j $");



			_theMicroscopeUnit	= unit ;
			ReadInitialSettings();
			BuildMainComponentList( unit, _OnInitComponentEvent,theResourceManager );
			BuildInternalPropertyList();
			BuildStandSubObjects();
			BuildTotalMagComponents();
			ReadMicroscopeType();
			ReadFirmwareVersion();
			IxleNor.Leave(	theTraceSwitcher.TraceVerbose,
							"MicroscopeBaseClass.MicroscopeBaseClass()");
		}
		/// <summary>
		/// Sets the destroy flag so StopAutoUpdate passes its guard, then stops updates and
		/// detaches handlers; hardware-model exceptions are traced and not rethrown.
		/// </summary>
		~MicroscopeBaseClass()
		{
			try
			{
				_bDestroyModel=true;
				StopAutoUpdate();
			}
			catch(VelmeTro.HardwareModel.Exception exc)
			{
				IxleNor.Trace(	true,
								"Exception Message: {0};\n Source: {1};\n StackTrace: {2}",
								exc.GetErrorText(),
								exc.Source,
								exc.StackTrace				);
			}
		}
		#endregion
		#region public methods
		#region get-methods
		public string				TypeModel
		{
			get { return _sTypeModel; }	/*!<, the the type of microscope: U=upright, I=Inverted, G=generic, W=Waer immersion system>*/
		}
		public string				TypeAutomation
		{
			get { return _sTypeAutomation; }	/*!<, the automation Version: 1000, 2000, 2500>*/
		}
		public string				TypeApplication
		{
			get { return _sTypeApplication; }	/*!<, the application of the microscope: M=Material, B=Biology>*/
		}
		public bool					IsMotorized
		{
			get { return _IsMotorized; }
		}
		public bool					IsCoded
		{
			get {  return _IsCoded; }
		}
		public bool					HasControl
		{
			get { return _bHasControlInterface; }
		}
		public bool					HasContrastControl
		{
			get { return _bHasContrastControlInterface; }
		}
		/// <summary>
		/// True whenever GetAutofocusComponent has stored an autofocus object, even one whose
		/// Initialize call returned false.
		/// </summary>
		public bool					HasAutofocus
		{
			get	{
					if (_theMicAutofocusComponent != null)
					{
					return true;
					}
				return false;
				}
		}
		public bool					HasShearing
		{
			get { return _bHasShearingComponent; }
		}
		public bool					HasILShearing
		{
			get { return _bHasILShearingComponent; }
		}
		public bool					SupportsProperties
		{
			get { return _bHasPropertyInterface; }
		}
		public bool					SupportsHardwareEvents
		{
			get { return _bHasEventInterface; }
		}
		/// <summary>
		/// Uses the cached factors through CalcTotalMagPort, not the live control values that
		/// GetTotalMagOnPort reads; port 2 is the camera port.
		/// </summary>
		public double				dTMCameraport
		{
			get {  return CalcTotalMagPort(2); }
		}
		/// <summary>
		/// Same as dTMCameraport for port 1, the eyepiece.
		/// </summary>
		public double				dTMEyepiece
		{
			get{ return CalcTotalMagPort(1); }
		}
		public string				FirmwareVersionMaster
		{
			get { return _sFirmwareMaster; }
		}
		public bool					Is8BitFirmwareMaster
		{
			get { return _bIs8BitFirmwareMaster; }
		}
		public bool					Is16BitFirmwareMaster
		{
			get { return _bIs16BitFirmwareMaster; }
		}
		public string				FirmwareVersionXYZ
		{
			get { return _sFirmwareXYZ; }	/*!<, the XYZ Firmware Version>*/
		}
        public string FirmwareVersionCondensor
        {
            get { return _sFirmwareCondensor; }	/*!<, the condensor Firmware Version>*/
        }
        public MicControlBaseClass  theControl
		{
			get  { return _theControl; }
		}
		public MicroscopeContrastControlClass  theContrastControl
		{
			get  { return _theContrastControl; }
		}
		public MicComponentIndexer  theMainComponents
		{
			get { return _theMiccompCollection; }
		}
		public ComponentPropertyIndexer  theProperties
		{
			get { return _thePropertyCollection; }
		}
		public string				MicroscopeName
		{
			get { return _theMicroscopeName; }
		}
		public Unit						theUnit
		{
			get { return _theMicroscopeUnit; }
		}

		public MicAutofocusClass	theAutofocus
		{
			get	{ return _theMicAutofocusComponent; }
		}

		public MicShearingClass		theShearingComponent
		{
			get { return _theMicShearingComponent; }
		}

		public MicILShearingClass	theILShearingComponent
		{
			get { return _theMicILShearingComponent; }
		}
		#endregion

		#region time-based values alias stand-level manual update
		/// <summary>
		/// Manual refresh reaches only the contrast control; the main components are not updated
		/// here.
		/// </summary>
		public void			Update()
		{
			if (_theContrastControl		!= null)
			{
				_theContrastControl.Update();
			}
		}

		/// <summary>
		/// Unlike StopAutoUpdate, this runs without the destroy flag and also clears each update;
		/// it leaves the value-changed handlers attached and the started flag unchanged. A
		/// hardware-model exception ends the loop, so the components after it are not stopped.
		/// </summary>
		public void			KillAutoUpdate()
		{
			int	iIndex					= 0;
			int iDummyCounter=0;
			try
			{
				if(theContrastControl!=null)
				{
					theContrastControl.DirectStopAutoUpdate();
					theContrastControl.ClearAutoUpdate();
				}

				// The count is read once, so the loop covers the components present at this
				// moment.
				iDummyCounter = theMainComponents.Count;

				for (iIndex=0; iIndex<iDummyCounter;iIndex++ )
				{
					theMainComponents[iIndex].DirectStopAutoUpdate();
					theMainComponents[iIndex].ClearAutoUpdate();
				}
			}
			catch(VelmeTro.HardwareModel.Exception exc)
			{
				IxleNor.Trace(	true,
								"Exception Message: {0};\n Source: {1};\n StackTrace: {2}",
								exc.GetErrorText(),
								exc.Source,
								exc.StackTrace				);
			}
		}

		/// <summary>
		/// Does nothing unless _bDestroyModel is true. Otherwise it stops automatic updates on the
		/// contrast control and every main component, then detaches the handlers that
		/// StartAutoUpdate attaches to the nosepiece, mag changer and zoom controls.
		/// </summary>
		public void			StopAutoUpdate()
		{
			int	iIndex			= 0;
			int iDummyCounter	= 0;
			if(!_bDestroyModel)
			{
				return;
			}
			try
			{
				if(theContrastControl!=null)
				{
					theContrastControl.DirectStopAutoUpdate();
				}

				iDummyCounter = theMainComponents.Count ;

				for (iIndex=0; iIndex<iDummyCounter;iIndex++ )
				{
					theMainComponents[iIndex].DirectStopAutoUpdate();
				}

				if (_theNosepieceComponent != null)
				{
					_theNosepieceComponent.theControl.OnCurrentValueChanged -= new MicControlBaseClass.CurrentValueChanged(OnNosepieceValueChanged);
				}
				if (_theMagChangerComponent != null)
				{
					_theMagChangerComponent.theControl.OnCurrentValueChanged -= new MicControlBaseClass.CurrentValueChanged(OnMagChangerValueChanged);
				}
				if (_theZoomComponent != null)
				{
					_theZoomComponent.theControl.OnCurrentValueChanged				-= new MicControlBaseClass.CurrentValueChanged(OnMotorZoomValueChanged);

					// Both coupler handlers are detached whether or not the motor-zoom handler was
					// the one attached; a missing sub-unit is simply skipped.
					MicComponentBaseClass comp		= _theZoomComponent.theSubComponents.GetByTID((TID)Unit.VIS);
					if (comp != null)
					{
						comp.theControl.OnCurrentValueChanged	-= new MicControlBaseClass.CurrentValueChanged(VisualZoom_OnCurrentValueChanged);
					}

					comp = _theZoomComponent.theSubComponents.GetByTID((TID)Unit.VID);
					if (comp != null)
					{
						comp.theControl.OnCurrentValueChanged	-= new MicControlBaseClass.CurrentValueChanged(VideoZoom_OnCurrentValueChanged);
					}
				}
				_bAutoUpdateStarted = false;
			}
			catch(VelmeTro.HardwareModel.Exception exc)
			{
				IxleNor.Trace(	true,
								"Exception Message: {0};\n Source: {1};\n StackTrace: {2}",
								exc.GetErrorText(),
								exc.Source,
								exc.StackTrace				);
				// The started flag is cleared even when stopping fails, so a later StartAutoUpdate
				// attaches handlers again.
				_bAutoUpdateStarted = false;
			}
		}

		/// <summary>
		/// Acts once until StopAutoUpdate clears the flag: it attaches the magnification handlers
		/// and starts each component's automatic update unless that already runs.
		/// </summary>
		public void			StartAutoUpdate()
		{
			if (!_bAutoUpdateStarted)
			{
				_bAutoUpdateStarted = true;

				if (_theNosepieceComponent != null)
				{
					_theNosepieceComponent.theControl.OnCurrentValueChanged += new MicControlBaseClass.CurrentValueChanged(OnNosepieceValueChanged);
					if (!_theNosepieceComponent.IsAutoUpdateActive)
					{
						_theNosepieceComponent.StartAutoUpdate();
					}
				}
				if (_theMagChangerComponent != null)
				{
					_theMagChangerComponent.theControl.OnCurrentValueChanged += new MicControlBaseClass.CurrentValueChanged(OnMagChangerValueChanged);
					if (!_theMagChangerComponent.IsAutoUpdateActive)
					{
						_theMagChangerComponent.StartAutoUpdate();
					}
				}

				if (_theZoomComponent != null)
				{
					MicComponentBaseClass	imageManCouplerVis		= _theZoomComponent.theSubComponents.GetByTID((TID)Unit.VIS);
					MicComponentBaseClass	imageManCouplerCam		= _theZoomComponent.theSubComponents.GetByTID((TID)Unit.VID);
					// Same choice as BuildTotalMagComponents: unless both VIS and VID sub-units
					// exist the zoom is treated as a motor zoom with one handler; otherwise each
					// coupler gets its own handler for its port.
					if (imageManCouplerVis == null || imageManCouplerCam == null)
					{
						_theZoomComponent.theControl.OnCurrentValueChanged += new MicControlBaseClass.CurrentValueChanged(OnMotorZoomValueChanged);
						if (!_theZoomComponent.IsAutoUpdateActive)
						{
							_theZoomComponent.StartAutoUpdate();
						}
					}
					else
					{
						imageManCouplerVis.theControl.OnCurrentValueChanged += new MicControlBaseClass.CurrentValueChanged(VisualZoom_OnCurrentValueChanged);
						if (!imageManCouplerVis.IsAutoUpdateActive)
						{
							imageManCouplerVis.StartAutoUpdate();
						}

						imageManCouplerCam.theControl.OnCurrentValueChanged += new MicControlBaseClass.CurrentValueChanged(VideoZoom_OnCurrentValueChanged);
						if (!imageManCouplerCam.IsAutoUpdateActive)
						{
							imageManCouplerCam.StartAutoUpdate();
						}
					}
				}
			}
		}
		#endregion

		#region get-methods mag calculation
		/// <summary>
		/// determines the total magnification on the given port
		/// </summary>
		/// <param name="iPort">Port 1: Eyepiece, 2: Camera</param>
		/// <returns>the total magnification</returns>
		public double	GetTotalMagOnPort(	int		iPort)
		{
			double	dObjMag			= 1.0;
			double	dMagChanger		= 1.0;
			double	dTubeMag		= 1.0;
			double	dTotalMag		= 1.0;
			int		iDummy			= 0;
			try
			{
				// Reads the live control values instead of the cached factors. A control value of
				// zero or less keeps that factor at 1.0. Example: objective 10, changer 1.5 and a
				// tube port of 0.5 give 7.5.
				if (_theNosepieceComponent != null)
				{
					iDummy	= _theNosepieceComponent.theControl.CurrentValue;
					if (iDummy > 0)
					{
						dObjMag	= GetObjectiveMag(iDummy);
					}
				}
				if (_theMagChangerComponent != null)
				{
					iDummy	= _theMagChangerComponent.theControl.CurrentValue;
					if (iDummy > 0)
					{
						dMagChanger	= GetMagChangerMag(iDummy);
					}
				}
			}
			catch(VelmeTro.HardwareModel.Exception exc)
			{
				IxleNor.Trace(	true,
								"Exception Message: {0}; Source: {1}; StackTrace: {2}",
								exc.GetErrorText(),
								exc.Source,
								exc.StackTrace								);
				// A hardware-model exception while reading the controls yields 0.0 rather than a
				// partial product.
				return 0.0;
			}

			// GetTubePortMag returns 1.0 for a port above the tube's item count or when there is
			// no tube.
			dTubeMag = GetTubePortMag(iPort);
			
			dTotalMag = dObjMag * dMagChanger * dTubeMag;
			return dTotalMag;
		}
		/// <summary>
		/// determines the total magnification on the given port for an objective
		/// </summary>
		/// <param name="sObjMag">the object, which must be valid</param>
		/// <param name="iPort">Port 1: Eyepiece, 2: Video</param>
		/// <returns>the total magnification</returns>
		public double   CalcTotalMagOnPortForObjective(	string		sObjMag,
														int			iPort)
		{
			double dObjMag		= 1.0;
			double dMagChanger	= 1.0;
			double dTubeMag		= 1.0;
			double dTotalMag	= 1.0;
			int iDummy			= 0;
			try
			{
				try
				{
				// Parsing with en-US rules keeps the decimal point meaning the same on any system
				// culture; a string that fails to parse is traced and the objective factor stays
				// 1.0. Example: "20" with a changer of 1.25 and a tube factor of 1.0 gives 25.
				System.Globalization.NumberFormatInfo invar = new CultureInfo("en-US", false).NumberFormat;
				dObjMag				= Convert.ToDouble(sObjMag, invar);
				}
				catch (System.Exception exc)
				{
                    IxleNor.Trace(true, "Exception Message: {0}; Source: {1}; StackTrace: {2}", exc.Message, exc.Source, exc.StackTrace);
				}
				if (_theMagChangerComponent != null)
				{
					iDummy	= _theMagChangerComponent.theControl.CurrentValue;
					if (iDummy> 0)
					{
						dMagChanger	= GetMagChangerMag(iDummy);
					}
				}
			}
			catch(VelmeTro.HardwareModel.Exception exc)
			{
				IxleNor.Trace(	true,
								"Exception Message: {0}; Source: {1}; StackTrace: {2}",
								exc.GetErrorText(),
								exc.Source,
								exc.StackTrace								);
				return 0.0;
			}
			dTubeMag = GetTubePortMag(iPort);
			dTotalMag = dObjMag * dMagChanger * dTubeMag;
			return dTotalMag;
		}
		/// <summary>
		/// as name implies calls the video eventhandler externally to give a new TM value
		/// </summary>
		public void		SendOldTotalMagEventManually()
		{
			double	dTotalMag	= 1.0;
			// The camera is port 2, so a tube with fewer than two ports raises nothing; the value
			// comes from live control readings, not the cache.
			if (_theTubeComponent.theItems.Count >= 2)
			{
				dTotalMag	= GetTotalMagOnPort(2);

				if (OnTotalMagCameraportChanged	!= null)
				{
					OnTotalMagCameraportChanged(this, dTotalMag);
				}
			}
		}

		/// <summary>
		/// construct the autofocusModel in an initialized manner or with referencing to
		/// a pre-initialized MicAutofocusClass object
		/// </summary>
		/// <param name="theAF">the autofocus unit, if known, null otherwise</param>
		/// <param name="theImageSource">the image source for the autofocus contrast determination</param>
		public MicAutofocusClass		GetAutofocusComponent(	Unit		theAF,
																Unit		theImageSource	)
		{
			// The autofocus and image-source arguments are used only when no object exists yet; an
			// existing one is returned when initialized or after a successful retry of Initialize.
			if (_theMicAutofocusComponent != null)
			{
				if (_theMicAutofocusComponent.IsInitialized)
				{
					return	_theMicAutofocusComponent;
				}
				else
				{
					if (_theMicAutofocusComponent.Initialize())
					{
						return	_theMicAutofocusComponent;
					}
					else
					{
						return null;
					}
				}
			}
			else
			{
				// The new object stays stored even when Initialize fails, so a later call retries
				// Initialize on it instead of building another.
				_theMicAutofocusComponent = new MicAutofocusClass(this, theAF, theImageSource );
				if (_theMicAutofocusComponent != null)
				{
					if	(_theMicAutofocusComponent.Initialize())
					{
						return	_theMicAutofocusComponent;
					}
					else
					{
						return null;
					}
				}
				else
				{
					return	null;
				}

			}
		}

		#region DMFSC specific

		/// <summary>
		/// triggers the OnDMFSCControlModChanged event from the MicFSCProcAndMeasPropsClass
		/// because the controlmod is retrieved via FSC GUI property there is no 
		/// other way to propagate this to all forensic specific components
		/// </summary>
		/// <param name="sender">sender object</param>
		/// <param name="theMode">DMFSC control mode constant</param>
		public void		SetDMFSCControlMode(	object				sender,
												EDMFSCControlMode	theMode	)
		{
			if (OnDMFSCControlModChanged != null)
			{
				OnDMFSCControlModChanged(sender, theMode);
			}
		}
		#endregion // DMFSC specific
		#endregion

		#endregion
		#region protected methods
		#region initialisation
		/// <summary>
		/// Reads the stand firmware list from the first root property. Each array entry is a pair
		/// of name and version; entries with fewer than two items are skipped, and a later match
		/// overwrites an earlier one.
		/// </summary>
		protected void	ReadFirmwareVersion()
		{
			int					iIndex				= 0;
			int					iCount				= 0;
			if (theProperties != null)
			{
				MicPropertyBaseClass	prop		= theProperties[0];
				if (prop != null)
				{
					MicPropertyBaseClass retFirmW	= prop.theProperties.GetByPID((int)PID.PROP_STAND_FIRMWAREVERSION);
					if (retFirmW != null)
					{
						if (retFirmW.Type == PROPTYPEID.PROP_TYPE_ARRAY)
						{
							iCount 						= retFirmW.ValueArrayList.Count;
							for (iIndex=0; iIndex<iCount; iIndex++)
							{
								ComponentPropertyIndexer fwPairList	= (ComponentPropertyIndexer)retFirmW.ValueArrayList[iIndex];
								if (fwPairList.Count >= 2)
								{
									string	sDummy				= fwPairList[0].ValueString;
									// Master names are checked first, so an entry whose name also
									// contains XYZ counts as master. Example: a name with MAN1
									// sets the master version and the 8-bit flag; one with SYS
									// sets it and the 16-bit flag.
									if (    (sDummy.IndexOf("SYS") > -1)
										 || (sDummy.IndexOf("MAN1") > -1)
										 || (sDummy.IndexOf("DMI") > -1)	// DMI WAS FIXED AS IT IS THE OLD FW BRANCH
										 || (sDummy.IndexOf("DM3") > -1)
										)
									{
										_sFirmwareMaster = fwPairList[1].ValueString;
										if(sDummy.IndexOf("MAN1") > -1)	//INTELPROC FW distinguished, because of some features only supported by old systems
										{
											_bIs8BitFirmwareMaster=true;
										}
										else
										{
											_bIs16BitFirmwareMaster=true;
										}
									}
									else if (    (sDummy.IndexOf("XYZ") > -1)
												|| (sDummy.IndexOf("MAN2") > -1)	//INTELPROC support
											)
									{
										_sFirmwareXYZ = fwPairList[1].ValueString;
									}
									else if (   (sDummy.IndexOf("KON") > -1)
                                                || (sDummy.IndexOf("CON") > -1)
											)
									{
										_sFirmwareCondensor = fwPairList[1].ValueString;
									}
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Derives model, automation and application from the version-type string. Example:
		/// "DMI4000B" loses its first three characters to "4000B", giving model I, automation 4000
		/// and application B, since the remainder has no M.
		/// </summary>
		protected void	ReadMicroscopeType()
		{
			string		sModelType	= "";
			bool		bDM			= false;
			if (theProperties != null)
			{
				MicPropertyBaseClass	prop			= theProperties[0];
				if (prop != null)
				{
					MicPropertyBaseClass	retType		= prop.theProperties.GetByPID((int)PID.PROP_STAND_VERSIONTYPE);
					if (retType != null)
					{
						string	sDummy					= retType.ValueString;

						if (sDummy.IndexOf("generic") > -1)
						{
							sModelType	= "generic";
							_sTypeModel = "G";
						}
                        else if (sDummy.IndexOf("DMI") > -1)       /*!<, support inverted 2 digit model naming conventions */
                        {
                            // DMI is tested before DM because every DMI string also contains DM;
                            // Remove strips the leading characters whatever position the match was
                            // found at.
                            sModelType	= sDummy.Remove(0, 3);
                            _sTypeModel = "I";
                            if (sModelType.IndexOf("M") != -1)      /*!<, support M as part of model naming conventioon to differ between materials and biology*/
                            {
                                _sTypeApplication = "M";
                            }
                            else
                            {
                                _sTypeApplication = "B";
                            }
                        }
						else if (sDummy.IndexOf("DM") > -1)
						{
							// Example: "DM2500" becomes "2500", model U, and then automation 2500.
							bDM			= true;
							sModelType	= sDummy.Remove(0, 2);
							_sTypeModel = "U";
						}
						else
						{
							sModelType	= sDummy;
							_sTypeModel = "U";
						}

						// The first matching number wins, tested in this order; FSC and the three
						// Janus spellings all map to FSC.
						if ( sModelType.IndexOf("1000") > -1 )
						{
							_sTypeAutomation = "1000";
						}
						else if ( sModelType.IndexOf("2000") > -1 )
						{
							_sTypeAutomation = "2000";
						}
						else if ( sModelType.IndexOf("2500") > -1 )
						{
							_sTypeAutomation = "2500";
						}
						else if ( sModelType.IndexOf("3000") > -1 )
						{
							_sTypeAutomation = "3000";
						}
						else if ( sModelType.IndexOf("4000") > -1 )
						{
							_sTypeAutomation = "4000";
						}
						else if ( sModelType.IndexOf("4500") > -1 )
						{
							_sTypeAutomation = "4500";
						}
						else if ( sModelType.IndexOf("5000") > -1 )
						{
							_sTypeAutomation = "5000";
						}
						else if ( sModelType.IndexOf("5500") > -1 )
						{
							_sTypeAutomation = "5500";
						}
						else if ( sModelType.IndexOf("6000") > -1 )
						{
							_sTypeAutomation = "6000";
						}
						else if ( sModelType.IndexOf("FSC") > -1 )
						{
							_sTypeAutomation = "FSC";
						}
						else if ( sModelType.IndexOf("Janus") > -1 )
						{
							_sTypeAutomation = "FSC";
						}
						else if ( sModelType.IndexOf("janus") > -1 )
						{
							_sTypeAutomation = "FSC";
						}
						else if ( sModelType.IndexOf("JANUS") > -1 )
						{
							_sTypeAutomation = "FSC";
						}
						else
						{
							_sTypeAutomation = "-1";
						}

						// DM stands other than automation 3000 get application B, switched to M
						// when the PAT sub-unit under the MAG component has a maximum position of
						// 4. DM stands at 3000 keep the initial application value.
						if (bDM && (_sTypeAutomation != "3000"))
						{
							_sTypeApplication = "B";

							MicComponentBaseClass	magComponents	= theMainComponents.GetByTID((TID)Unit.MAG);	// TX_BUG named DIA_MAG !!!
							if (magComponents != null)
							{
								MicComponentBaseClass patComponents = magComponents.theSubComponents.GetByTID((TID)Unit.PAT);
								if (patComponents != null)
								{
									if(patComponents.theControl != null)
									{
										int	iMaxPAt	= patComponents.theControl.MaxValue;
										if    ( iMaxPAt == 4 )	// DM600 only so far
										{
											_sTypeApplication = "M";
										}
										else
										{
											_sTypeApplication = "B";
										}
									}
								}
							}
						}
						else
						{
							// Forensic is set only outside the DM path, e.g. for a type string
							// containing Janus.
							if (_sTypeAutomation == "FSC")		/*!<, support the Janus forensic stand in its application aspect*/
							{
								_sTypeApplication = "Forensic";
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Must run before the other build steps, which read the cached interface list stored here.
		/// </summary>
		protected void	ReadInitialSettings()
		{
			IxleNor.Enter( theTraceSwitcher.TraceVerbose,
							"MicroscopeBaseClass.ReadInitialSettings()");
			UnitType type = _theMicroscopeUnit.GetUnitType();
			if (type.IsA((int)TID.CODED))
			{
				_IsCoded	= true;
			}
			if (type.IsA((int)TID.MOTORIZED))
			{
				_IsMotorized = true;
			}

			_theMiccroscopeInterfaces	 = _theMicroscopeUnit.GetInterfaces();
			IxleNor.Leave(	theTraceSwitcher.TraceVerbose,
							"MicroscopeBaseClass.ReadInitialSettings()");

		}

		/// <summary>
		/// Wraps each child unit of the root as a component keyed by its exposed type id. A
		/// hardware-model exception is traced and ends the loop, so the list keeps only the
		/// components added before it.
		/// </summary>
		protected void	BuildMainComponentList(	Unit		theRootUnit)
		{
			IxleNor.Enter( theTraceSwitcher.TraceVerbose,
							"MicroscopeBaseClass.BuildInternalComponentList()");
			MicComponentBaseClass	mainComponent	= null;
			int						iNumber			= -1;
			int						iIndex			= -1;
			try
			{
				for (iIndex=0;iIndex<theRootUnit.GetUnits().NumUnits();iIndex++)
				{
					Unit		childUnit		= theRootUnit.GetUnits().GetUnit(iIndex);
					UnitType	childUnitType	= childUnit.GetUnitType();
					iNumber						= childUnitType.ExposedTypeId();

					((TID)iNumber).ToString();
					mainComponent				= new MicComponentBaseClass(childUnit, this);
					if (mainComponent != null)
					{
						_theMiccompCollection.Add(iNumber, mainComponent);
					}
				}
			}
			catch(VelmeTro.HardwareModel.Exception exc)
			{
				IxleNor.Trace(	true,
								"Exception Message: {0};\n Source: {1};\n StackTrace: {2}",
								exc.GetErrorText(),
								exc.Source,
								exc.StackTrace				);
			}
			IxleNor.Leave(	theTraceSwitcher.TraceVerbose,
							"MicroscopeBaseClass.BuildInternalComponentList()");
		}

		/// <summary>
		/// Same as the other overload, plus one announcement per component: the TID name of the
		/// type id is looked up in the resource manager, and the enum name itself is sent when
		/// there is no manager or the lookup gives null or empty.
		/// </summary>
		protected void	BuildMainComponentList(	Unit						theRootUnit,
												InitComponent				_OnInitComponentEvent,
												ResourceManager				theResourceManager	)
		{
			IxleNor.Enter( theTraceSwitcher.TraceVerbose,
							"MicroscopeBaseClass.BuildInternalComponentList()");
			MicComponentBaseClass	mainComponent		= null;
			int						iNumber				= -1;
			int						iIndex				= -1;
			
			string					sAnnounceType		= "";
			try
			{
				for (iIndex=0;iIndex<theRootUnit.GetUnits().NumUnits();iIndex++)
				{
					Unit		childUnit		= theRootUnit.GetUnits().GetUnit(iIndex);
					UnitType	childUnitType	= childUnit.GetUnitType();
					iNumber						= childUnitType.ExposedTypeId();
					string			sLogType	= ((TID)iNumber).ToString();

					mainComponent				= new MicComponentBaseClass(childUnit, this);
					if (mainComponent != null)
					{
						_theMiccompCollection.Add(iNumber, mainComponent);
					}


					if (theResourceManager != null)
					{
						// sAnnounceType keeps its value between iterations; with a null manager it
						// stays empty, so the enum name is announced each time.
						sAnnounceType = theResourceManager.GetString(sLogType);
					}

					if (_OnInitComponentEvent != null)
					{
						if (!string.IsNullOrEmpty(sAnnounceType))
						{
							_OnInitComponentEvent(sAnnounceType);
						}
						else
						{
							_OnInitComponentEvent(sLogType);
						}
					}
				}
			}
			catch(VelmeTro.HardwareModel.Exception exc)
			{
				IxleNor.Trace(	true,
								"Exception Message: {0};\n Source: {1};\n StackTrace: {2}",
								exc.GetErrorText(),
								exc.Source,
								exc.StackTrace				);
			}
			IxleNor.Leave(	theTraceSwitcher.TraceVerbose,
							"MicroscopeBaseClass.BuildInternalComponentList()");
		}

		/// <summary>
		/// Each stand-level interface is optional and sets its flag only when found; the event
		/// interface is found before the contrast interface because the contrast control receives
		/// it.
		/// </summary>
		protected void	BuildStandSubObjects()
		{
			if (_theMiccroscopeInterfaces != null)
			{
				if (_theMiccroscopeInterfaces != null)
				{
					if(_theMiccroscopeInterfaces.HasInterface(IntType.CONTROL))
					{
						Interface	intf		= _theMiccroscopeInterfaces.FindInterface(IntType.CONTROL);
						if (intf != null)
						{
							// The stand control is built with only its interface and the label
							// "Microscope".
							_theControl						= new MicControlBaseClass(	intf,
																						null,
																						null,
																						null,
																						null,
																						null,
																						"Microscope"		);
							_bHasControlInterface			= true;
						}
						else
						{
							_bHasControlInterface			= false;
						}
					}

					if(_theMiccroscopeInterfaces.HasInterface(IntType.EVENT))
					{
						Interface	intf		= _theMiccroscopeInterfaces.FindInterface(IntType.EVENT);
						if (intf != null)
						{
							_theEventInterface				= intf;
							_bHasEventInterface				= true;
						}
					}

					if (_theMiccroscopeInterfaces.HasInterface(IntType.CONTRAST))
					{
						Interface	intf		= _theMiccroscopeInterfaces.FindInterface(IntType.CONTRAST);
						if (intf != null)
						{
							// Receives the event interface found above, null when the stand has
							// none, and the wrapped property collection.
							_theContrastControl				= new MicroscopeContrastControlClass(	intf,
																									_theEventInterface,
																									theProperties);
							_bHasContrastControlInterface	= true;
						}
						else
						{
							_bHasContrastControlInterface	= false;
						}
					}

					//shearing component
					if(_theMiccroscopeInterfaces.HasInterface(IntType.SHEAR))
					{
						Interface	intf		= _theMiccroscopeInterfaces.FindInterface(IntType.SHEAR);
						if (intf != null)
						{
							_theMicShearingComponent		= new MicShearingClass(	intf,
																					theProperties);
							if (_theMicShearingComponent != null)
							{
							_bHasShearingComponent = true;
							}
							else
							{
							_bHasShearingComponent			= false;
							}
						}
						else
						{
							_bHasShearingComponent			= false;
						}
					}


					//IL shearing support
					if(_theMiccroscopeInterfaces.HasInterface(IntType.ILSHEAR))
					{
						Interface	intf		= _theMiccroscopeInterfaces.FindInterface(IntType.ILSHEAR);
						if (intf != null)
						{
							_theMicILShearingComponent		= new MicILShearingClass(	intf,
																						theProperties);
							if (_theMicILShearingComponent != null)
							{
								_bHasILShearingComponent = true;
							}
							else
							{
								_bHasILShearingComponent			= false;
							}
						}
						else
						{
							_bHasILShearingComponent			= false;
						}
					}

				}

			}
		}

		/// <summary>
		/// Wraps the raw stand properties, then takes the microscope name from the version-type
		/// sub-property; it needs the interface list cached by ReadInitialSettings.
		/// </summary>
		protected void	BuildInternalPropertyList()
		{
			if(_theMiccroscopeInterfaces.HasInterface(IntType.PROPERTY))
			{
				_thePropertyInterface			= _theMiccroscopeInterfaces.FindInterface(IntType.PROPERTY);
				if (_thePropertyInterface != null)
				{
					_bHasPropertyInterface		= true;
				}
				else
				{
					_bHasPropertyInterface		= false;
				}
			}
			else
			{
				_bHasPropertyInterface			= false;
			}

			if (SupportsProperties)
			{
				// Without a property interface _theProperties stays null and the wrapped
				// collection stays empty.
				_theProperties					= (Properties)_thePropertyInterface.GetObject();
			}

			if (_theProperties!=null)
			{
				int							iMaxProps = _theProperties.NumProperties();
				for (int iIndex=0; iIndex<iMaxProps; iIndex++)
				{
					Property				xProperty = _theProperties.GetProperty(iIndex);
					if (xProperty != null)
					{
						MicPropertyBaseClass	retProp	= new MicPropertyBaseClass(xProperty);
						if (retProp != null)
						{
							_thePropertyCollection.Add(xProperty.GetId(), retProp);
						}
					}
				}

				// Each root property's sub-properties are searched for the version type; the first
				// match in a root sets the name, and a later root overrides an earlier one.
				iMaxProps							= theProperties.Count;
				for(int iIndex=0; iIndex<iMaxProps;iIndex++)
				{
					MicPropertyBaseClass		myPropRoot	= theProperties[iIndex];
					ComponentPropertyIndexer	subProps	= myPropRoot.theProperties;

					for(int ind=0;ind<subProps.Count;ind++)
					{
						if ((int)PID.PROP_STAND_VERSIONTYPE == subProps[ind].ID)
						{
							_theMicroscopeName			= subProps[ind].ValueString;

							string sResult=subProps[ind].ValueString.ToUpper();
							// The comparison uses the upper-cased value, so Janus in any letter
							// case becomes DMFSC.
							if(sResult=="JANUS")
							{
								_theMicroscopeName="DMFSC";
							}
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Must follow BuildMainComponentList and BuildInternalPropertyList, since it searches the
		/// component list and tests the microscope name. It caches the starting factors and
		/// attaches the handlers that keep them current.
		/// </summary>
		protected	void	BuildTotalMagComponents()
		{
			int						iValue					= 0;
			if (theMainComponents != null)
			{
				if (_theMicroscopeName.ToUpper() == "DMFSC")
				{
					// On a DMFSC stand the nosepiece sits among the OBJECTIVE component's
					// sub-units instead of in the main list.
					MicComponentBaseClass	comp = theMainComponents.GetByTID((TID)Unit.OBJECTIVE);
					if (comp != null)
					{
						_theNosepieceComponent	= comp.theSubComponents.FindByTID((TID)Unit.NOSEPIECE);
					}
				}
				else
				{
					_theNosepieceComponent		= theMainComponents.GetByTID((TID)Unit.NOSEPIECE);
				}

				if (_theNosepieceComponent != null)
				{
					// The field is assigned before GetObjectiveMag is called because that method
					// reads the nosepiece's items through it.
					iValue						= _theNosepieceComponent.theControl.CurrentValue;
					_dObjectiveMag				= GetObjectiveMag(iValue);

					_theNosepieceComponent.theControl.OnCurrentValueChanged += new MicControlBaseClass.CurrentValueChanged(OnNosepieceValueChanged);

				}

				_theMagChangerComponent			= theMainComponents.GetByTID((TID)Unit.MAGCHANGER);
				if (_theMagChangerComponent != null)
				{
					iValue								= _theMagChangerComponent.theControl.CurrentValue;
					_dMagChangerMag						= GetMagChangerMag(iValue);
					_theMagChangerComponent.theControl.OnCurrentValueChanged += new MicControlBaseClass.CurrentValueChanged(OnMagChangerValueChanged);
				}

				// The AP1 component holds the ports; its item 0 is port 1 (eyepiece) and item 1 is
				// port 2 (camera).
				_theTubeComponent					= theMainComponents.GetByTID((TID)Unit.AP1);
				if (_theTubeComponent != null)
				{
					//the cam
					_dTubeCameraMag					= GetTubePortMag(2);

					//the ep
					_dTubeEyepieceMag				= GetTubePortMag(1);
				}

				// zoom support
				_theZoomComponent					= theMainComponents.GetByTID((TID)Unit.ZOOM);
				if (_theZoomComponent != null)
				{
					MicComponentBaseClass	imageManCouplerVis		= _theZoomComponent.theSubComponents.GetByTID((TID)Unit.VIS);
					MicComponentBaseClass	imageManCouplerCam		= _theZoomComponent.theSubComponents.GetByTID((TID)Unit.VID);
					// Without both coupler sub-units the zoom and tube controls get the zoom
					// metrics converter, which OnMotorZoomValueChanged uses to turn native zoom
					// positions into magnifications.
					if (imageManCouplerVis == null || imageManCouplerCam == null)
					{
						_theZoomComponent.theControl.SetMetricsConverter((int)ControlBase.METRICCONVERTERTID.CONVERTERZOOM_MY);
						_theTubeComponent.theControl.SetMetricsConverter((int)ControlBase.METRICCONVERTERTID.CONVERTERZOOM_MY);
						
						_theZoomComponent.theControl.OnCurrentValueChanged += new MicControlBaseClass.CurrentValueChanged(OnMotorZoomValueChanged);
					}
					else
					{
						imageManCouplerVis.theControl.OnCurrentValueChanged += new MicControlBaseClass.CurrentValueChanged(VisualZoom_OnCurrentValueChanged);
						imageManCouplerCam.theControl.OnCurrentValueChanged += new MicControlBaseClass.CurrentValueChanged(VideoZoom_OnCurrentValueChanged);
					}
				}
			}
		}

		#region get const lists explicit variants
		/// <summary>
		/// Maps a 1-based nosepiece position to its objective's magnification. Example: position 3
		/// reads item 2; a magnification of "40" gives 40.0, while "", "0" or "-" give 1.0.
		/// Positions of zero or less, and any exception, also give 1.0.
		/// </summary>
		protected double	GetObjectiveMag(			int		iNewControlValue)
		{
			int			iIndex		= 0;
			double		dMagReturn	= 1.0;
			try
			{
				if (iNewControlValue > 0)
				{
					iIndex = iNewControlValue - 1;	/* new rev maintains unit since VC 1.2, was (-1)*/

					if (_theNosepieceComponent.theItems != null)
					{
						MicObjectiveClass	objComp	= (MicObjectiveClass)_theNosepieceComponent.theItems[iIndex];

						if (objComp != null)
						{
							NumberFormatInfo objCultureInfo = new CultureInfo("en-US", false).NumberFormat;
							if ( (objComp.Magnification != "") && (objComp.Magnification != "0")&& (objComp.Magnification != "-"))
							{
								dMagReturn				= Convert.ToDouble(objComp.Magnification, objCultureInfo);
							}
							else
							{
								dMagReturn				= 1.0;
							}
						}
					}
				}
			}
			catch(System.Exception exc)
			{
                IxleNor.Trace(true, "Message: {0}; Source: {1}; StackTrace: {2}", exc.Message, exc.Source, exc.StackTrace);
			}
			return dMagReturn;
		}

		/// <summary>
		/// The argument is not read; the factor comes from the first sub-property of the
		/// component's first property after a refresh, parsed with en-US rules. A component without
		/// properties, or any exception, gives 1.0.
		/// </summary>
		protected double	GetMagChangerMag(			int		iNewControlValue)
		{
			MicPropertyBaseClass		crProp	= null;
			MicPropertyBaseClass		ssProp	= null;
			double						dMag	= 1.0;

			try
			{
				if (_theMagChangerComponent != null && _theMagChangerComponent.SupportsProperties)	/*!< checked for support for all components*/
				{

					crProp					= _theMagChangerComponent.theProperties[0];		// 0 because the first index will be retrieved by definition
					ssProp					= crProp.theProperties[0];						// 0 because we need the struct which is the first index itself
					ssProp.Update();

					NumberFormatInfo objCultureInfo = new CultureInfo("en-US", false).NumberFormat;
					dMag					= Convert.ToDouble(ssProp.ValueString, objCultureInfo);   /* the CultureInfo is required for x-pGB systems*/
				}
			}
			catch(System.Exception exc)
			{
                IxleNor.Trace(true, "Message: {0}; Source: {1}; StackTrace: {2}", exc.Message, exc.Source, exc.StackTrace);
			}
			return	dMag;
		}
		/// <summary>
		/// Ports are 1-based: port n reads tube item n-1 and returns its magnification. A port
		/// above the item count or a missing tube gives 1.0.
		/// </summary>
		protected double	GetTubePortMag(	int		iPort)
		{
			double dReturn = 1.0;
			try
			{
				if (_theTubeComponent != null)
				{
					if (iPort <= _theTubeComponent.theItems.Count)
					{
						MicPortsClass port = (MicPortsClass)_theTubeComponent.theItems[iPort-1];
						if (port != null)
						{
							dReturn = port.Magnification;
						}
					}
				}
			}
			catch(VelmeTro.HardwareModel.Exception exc)
			{
				IxleNor.Trace(	true,
								"Exception Message: {0}; Source: {1}; StackTrace: {2}",
								exc.GetErrorText(),
								exc.Source,
								exc.StackTrace								);
			}
			return dReturn;
		}


		/// <summary>
		/// Without a zoom the result is the cached objective and changer factors times the port's
		/// tube factor; e.g. 20 × 1.0 × 0.5 gives 10. The port factor is stored in _dTubeCameraMag
		/// whatever port is asked for.
		/// </summary>
		protected double	CalcTotalMagPort(	int		iPort)
		{

			//check if the new components are existing
			if (_theZoomComponent == null)
			{
				double		dTotalMag	= 0.0;

				//get the tube mag of the port
				_dTubeCameraMag		= GetTubePortMag(iPort);

				//calculate normally
				dTotalMag					= _dObjectiveMag * _dMagChangerMag * _dTubeCameraMag;

				//return
				return dTotalMag;

			}
			else
			{
				// With a zoom present the total is taken straight from the port's sub-unit
				// current value in thousandths, e.g. 12500 gives 12.5; port 1 reads the visual
				// sub-unit and other ports the video one, and a zoom without that sub-unit makes
				// this line throw.
				decimal dReturn = (decimal)_theZoomComponent.theSubComponents.GetByTID((iPort == 1) ? (TID)Unit.VIS : (TID)Unit.VID).theControl.CurrentValue/1000.0m;
				return (double)dReturn;
			}
		}
		#endregion

		#endregion

		#region Update routines

		#region "free" events calculation totalmags
		/// <summary>
		/// Runs on each nosepiece position change, but only when a tube exists and the value is not
		/// below zero. It refreshes the cached objective factor, then recomputes every tube port,
		/// raising the per-port event and the eyepiece or camera event for ports 1 and 2.
		/// </summary>
		public void		OnNosepieceValueChanged(		object		sender,
														int			iNewControlValue		)
		{
			int			iMaxPorts		= -1;
			int			iIndex			= -1;
			double		dTotalMag		= 0.0;

			IxleNor.Enter( theTraceSwitcher.TraceVerbose,
							"MicroscopeBaseClass.OnNosepieceValueChanged()");

			if (_theTubeComponent != null && iNewControlValue > -1)
			{
				_dObjectiveMag			= GetObjectiveMag(iNewControlValue);

				if (_theTubeComponent != null)
				{
					iMaxPorts			= _theTubeComponent.theItems.Count;
					for (iIndex=0;iIndex<iMaxPorts;iIndex++)
					{
						// Ports are 1-based, so loop index 0 is port 1.
						dTotalMag		= CalcTotalMagPort(iIndex+1);
						if (OnTotalMagOnPortChanged != null)
						{
							OnTotalMagOnPortChanged(this, iIndex+1, dTotalMag);
						}
						if (iIndex == 0)
						{
							if (OnTotalMagEyepieceChanged != null)
							{
								OnTotalMagEyepieceChanged(this, dTotalMag);	// port 1 is the eyepiece
							}
						}
						if (iIndex == 1)
						{
							if (OnTotalMagCameraportChanged != null)
							{
								OnTotalMagCameraportChanged(this, dTotalMag);	// port 2 is the camera
							}
						}
					}
				}
			}

			IxleNor.Leave(	theTraceSwitcher.TraceVerbose,
							"MicroscopeBaseClass.OnNosepieceValueChanged()");
		}

		/// <summary>
		/// Works like the nosepiece handler for the mag changer, except that the cached factor is
		/// refreshed even without a tube; only the events need one.
		/// </summary>
		public void		OnMagChangerValueChanged(	object		sender,
													int			iNewControlValue		)
		{

			int			iMaxPorts		= -1;
			int			iIndex			= -1;
			double		dTotalMag		= 0.0;

			IxleNor.Enter( theTraceSwitcher.TraceVerbose,
							"MicroscopeBaseClass.OnMagChangerValueChanged()");

			if (iNewControlValue > -1)
			{
				_dMagChangerMag			= GetMagChangerMag(iNewControlValue);
				if (_theTubeComponent != null)
				{
					iMaxPorts			= _theTubeComponent.theItems.Count;
					for (iIndex=0;iIndex<iMaxPorts;iIndex++)
					{
						dTotalMag	= CalcTotalMagPort(iIndex+1);
						if (OnTotalMagOnPortChanged != null)
						{
							OnTotalMagOnPortChanged(this, iIndex+1, dTotalMag);
						}
						if (iIndex == 0)
						{
							if (OnTotalMagEyepieceChanged != null)
							{
								OnTotalMagEyepieceChanged(this, dTotalMag);	// port 1 is the eyepiece
							}
						}
						if (iIndex == 1)
						{
							if (OnTotalMagCameraportChanged != null)
							{
								OnTotalMagCameraportChanged(this, dTotalMag);	// port 2 is the camera
							}
						}
					}
				}
			}

			IxleNor.Leave(	theTraceSwitcher.TraceVerbose,
							"MicroscopeBaseClass.OnMagChangerValueChanged()");
		}

		public void		OnTubeValueChanged(			object		sender,
													int			iNewControlValue		)
		{
		}

		#endregion

		#region Zoom calculation
		/// <summary>
		/// The coupler value is the magnification in thousandths; e.g. 6300 gives 6.3, reported as
		/// port 2 and as the camera event.
		/// </summary>
		private void	VideoZoom_OnCurrentValueChanged(		object		sender,
																int			iNewControlValue		)
		{
			double				dTotalMag	= 0.0;

			dTotalMag = (double)iNewControlValue / 1000.0;
			if (OnTotalMagOnPortChanged != null)
			{
				OnTotalMagOnPortChanged(this, 2, dTotalMag);			// event const camera at (dynamic?) camera

			}
			if (OnTotalMagCameraportChanged != null)
			{
				//camera event for backward compatibility
				OnTotalMagCameraportChanged(this, dTotalMag);
			}
		}

		/// <summary>
		/// Same scaling as the video coupler, reported as port 1 and as the eyepiece event.
		/// </summary>
		private void	VisualZoom_OnCurrentValueChanged(		object		sender,
																int			iNewControlValue		)
		{
			double				dTotalMag	= 0.0;

			dTotalMag = (double)iNewControlValue / 1000.0;

			if (OnTotalMagOnPortChanged != null)
			{
				OnTotalMagOnPortChanged(this, 1, dTotalMag);			// event const eyepiece at (dynamic?) eyepiece
			}
			if (OnTotalMagEyepieceChanged != null)
			{
				//eyepiece event for backward compatibility
				OnTotalMagEyepieceChanged(this, dTotalMag);
			}
		}

		/// <summary>
		/// supports the motorized zoom, which uses a METRICSCONVERTER_ZOOM conversion;
		/// the port calculation takes both current port mag and the current zoom mag
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="iNewControlValue"></param>
		private void		OnMotorZoomValueChanged(	object		sender,
														int			iNewControlValue		)
		{
			IxleNor.Enter( theTraceSwitcher.TraceVerbose,
							"MicroscopeBaseClass.OnMotorZoomValueChanged()");

			if (_theTubeComponent != null)
			{
				try
				{
					//the tube port property
					Unit			tubeUnit		= _theTubeComponent.theUnit;
					// The native zoom position is reached through the tube unit's properties: the
					// zoom-info property holds named sub-properties, one of them the native
					// position as a string.
					Properties		tubeUnitProps	= tubeUnit.GetInterfaces().FindInterface(IntType.PROPERTY).GetObject() as Properties;		//dynamic
					PropertyValueProperties	namedPair		= tubeUnitProps.FindProperty((int)PID.PROP_TUBE_CUR_ZOOMINFO).GetValue() as PropertyValueProperties;
					PropertyValueString		zoomNativePos	= namedPair.GetProperties().FindProperty((int)PID.PROP_TUBE_CUR_NATIVE).GetValue() as PropertyValueString;


					// The tube's current position is saved so it can be selected again once every
					// position has been read.
					int iCurrentPort = _theTubeComponent.theControl.CurrentValue;
					for (int	dx=_theTubeComponent.theControl.MinValue;
								dx<=_theTubeComponent.theControl.MaxValue;
								 dx=				dx+1)
					{
						// Each tube position is selected in turn so the native zoom reading
						// applies to that port; the user's port is selected again after the loop.
						_theTubeComponent.theControl.CurrentValue = dx;

						int iNativeZoom		= Convert.ToInt32(zoomNativePos.GetValue());
						double	dTotalMag	= _theTubeComponent.theControl.GetMetricsFromNative(iNativeZoom);
						// A converted value of 0.0 ends the walk; the positions after it raise no
						// events, and the saved position is still restored after the loop.
						if (dTotalMag == 0.0) { break; }
						if (OnTotalMagOnPortChanged != null)
						{
							// The tube position number is used as the port number, so position 1
							// also raises the eyepiece event and position 2 the camera event.
							OnTotalMagOnPortChanged(this, dx, dTotalMag);
						}

						if (dx == 1)
						{
						if (OnTotalMagEyepieceChanged != null)
							{
							OnTotalMagEyepieceChanged(this, dTotalMag);	// port 1 is the eyepiece
							}
						}
						if (dx == 2)
						{
							if (OnTotalMagCameraportChanged != null)
							{
								OnTotalMagCameraportChanged(this, dTotalMag);	// port 2 is the camera
							}
						}
					}
					_theTubeComponent.theControl.CurrentValue = iCurrentPort;
				}
				catch(VelmeTro.HardwareModel.Exception exc)
				{
					IxleNor.Trace(	theTraceSwitcher.TraceVerbose,
									"MicroscopeBaseClass.OnMotorZoomValueChanged() JD Exception : " + exc.GetErrorText());
				}
			}
			IxleNor.Leave(	theTraceSwitcher.TraceVerbose,
							"MicroscopeBaseClass.OnMotorZoomValueChanged()");

		}
		#endregion

		#endregion
		#endregion
	}
}
