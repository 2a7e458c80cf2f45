using System;
using System.Diagnostics;
using System.Windows.Forms;
using VelmeTro.HardwareModel;
using VelmeTro.Framework.Diagnostics;


namespace VelmeTro.Framework
{
	/// <summary>
	/// This class implements base functionality that is common to all micsocope components.
	/// The microscope base class is based on this class.
	/// </summary>
	public class MicComponentBaseClass
	{
		// Objects
		/// <summary>The reference to the microscope object is set to theMicroscope</summary>
		public MicroscopeBaseClass		theMicroscope		= null;
		/// <summary>Internal units collection</summary>
		protected MicComponentIndexer	_theMiccompCollection	= new MicComponentIndexer();
		/// <summary>Internal property collection</summary>
		protected ComponentPropertyIndexer	_thePropertyCollection	= new ComponentPropertyIndexer();
		/// <summary>Internal item collection</summary>
		protected MicItemIndexer			_theItemsCollection		= new MicItemIndexer();
		protected MicItemIndexer			_theSecondItemsCollection= new MicItemIndexer();
		/// <summary>Internal DefinedControlValues collection</summary>
		protected MicDefControlValueIndexer	_theDefinedControlValuesIndexer = new MicDefControlValueIndexer();

		/// <summary>The auto update counter</summary>
		protected int		_iAutoUpdateCounter	= 0;
		/// <summary>The clock used to implement auto update for components that don't support events</summary>
		private Timer		_timer				= null;
		/// <summary>Wait interval for the clock</summary>
		protected int		_ManualWaitInterval	= 2000;
		/// <summary>Time interval between two clock occurences</summary>
		protected int		_ManualUpdateInterval	= 1000;

		// Simple variables
		/// <summary>The exposed type ID is set to _iExposedTypeID</summary>
		protected int		_iExposedTypeID		= -1;
		/// <summary>The internal name is set to _sName</summary>
		protected string	_sName				= "";
		protected int		_theCurrentControlValue	= -1;

		// Switches and traces
		protected TraceSwitch	theTraceSwitcher;

		// Bool variables
		// Logic switches
		/// <summary>True == motorized device</summary>
		protected bool		_IsMotorized		= false;
		/// <summary>True == coded device</summary>
		protected bool		_IsCoded			= false;
		/// <summary>True == manual device</summary>
		protected bool		_IsManual			= false;

		// Interface switches
		/// <summary>True = component supports control operations</summary>
		protected bool		_bHasControlInterface			= false;
		/// <summary>True = component supports special control operations</summary>
		protected bool		_bHasSpecialControlInterface	= false;
		/// <summary>True = component supports memory control operations</summary>
		protected bool		_bHasMemoryControlInterface		= false;
		/// <summary>True = component supports properties</summary>
		protected bool		_bHasPropertyInterface			= false;
		/// <summary>True = component supports event notification</summary>
		protected bool		_bHasEventInterface				= false;
		/// <summary>True = component has defined control values</summary>
		protected bool		_bHasDefinedControlValues		= false;
		/// <summary>True = component support limit values</summary>
		protected bool		_bHasLimitControlValue			= false;
		/// <summary>True = component supports methods look ahead functions</summary>
		protected bool		_bHasMethodLookAheadControlInterface = false;
		/// <summary>True = event notification is enabled</summary>
		protected bool		_bSubscribed					= false;
		/// <summary>The exposed interface of this object</summary>
		protected VelmeTro.HardwareModel.Unit _theMicComponentUnit = null;
		/// <summary>Implemented interfaces</summary>
		protected VelmeTro.HardwareModel.Interfaces _theMicComponentInterfaces = null;
		/// <summary>Implemented property interface</summary>
		protected VelmeTro.HardwareModel.Interface _thePropertyInterface = null;
		/// <summary>Implemented event interface</summary>
		protected VelmeTro.HardwareModel.Interface _theEventInterface = null;
		/// <summary>Implemented delta control interface</summary>
		protected VelmeTro.HardwareModel.Interface _theDeltaControlInterface = null;
		/// <summary>Implemented directed async control interface</summary>
		protected VelmeTro.HardwareModel.Interface _theDirectedAsyncControlInterface = null;
		/// <summary>Implemented async control interface</summary>
		protected VelmeTro.HardwareModel.Interface _theAsyncControlInterface = null;
		/// <summary>Implemented halt control interface</summary>
		protected VelmeTro.HardwareModel.Interface _theHaltControlInterface = null;
		/// <summary>Implemented methods look ahead control interface</summary>
		protected VelmeTro.HardwareModel.Interface _theMethodsLookAheadControlInterface = null;
		/// <summary>Implemented velocity control interface</summary>
		protected VelmeTro.HardwareModel.Interface _theVelocityControlInterface = null;
		/// <summary>Implemented alternating units control interface</summary>
		protected VelmeTro.HardwareModel.Interface _theAlternatingUnitsControlInterface = null;
		/// <summary>Implemented auto calibration interface</summary>
		protected VelmeTro.HardwareModel.Interface _theAutoCalibrationInterface = null;
		/// <summary>Implemented properties</summary>
		protected VelmeTro.HardwareModel.Properties _theProperties = null;
		/// <summary>Implemented control object</summary>
		protected MicControlBaseClass _theControl = null;
		/// <summary>Implemented control object for special controls</summary>
		protected MicControlBaseClass _theSpecialControl = null;
		/// <summary>Implemented memory control object</summary>
		protected MicMemoryClass		_theMemoryControl = null;
		/// <summary>Implemented xy control object</summary>
		protected MicXYAxisControlBaseClass _theXYControl = null;
		/// <summary>Implemented alternating units control object</summary>
		protected MicILAxisAlternatingControlBaseClass		_theAlternatingUnitsControl = null;
		/// <summary>Implemented methodss look ahead control object</summary>
		protected MicMethodsLookAheadControlClass	_theMethodLookAheadControl = null;
		/// <summary>Implemented event source</summary>
		protected VelmeTro.HardwareModel.EventSource _theEventSource = null;
		/// <summary>Defined control values object</summary>
		protected VelmeTro.HardwareModel.DefinedControlValues _theDefinedControlValues = null;
		/// <summary>Limit control values object</summary>
		protected VelmeTro.HardwareModel.LimitControlValue _theLimitControlValue = null;
		/// <summary>Event handler object</summary>
		protected VelmeTro.HardwareModel.EventSource.ValueChangedEventHandler	_theEventHandler = null;
		/// <summary>True = component supports async control operations</summary>
		protected bool	_bSupportsAsyncControl			= false;
		/// <summary>True = component supports auto calibration</summary>
		protected bool	_bSupportsAutoCalibration		= false;
		/// <summary>True = component supports advanced event notification</summary>
		protected bool	_bHasAdvancedEventInterface		= false;
		/// <summary>The exposed advanced event interface of this object</summary>
		protected VelmeTro.HardwareModel.Interface _theAdvancedEventInterface = null;
		/// <summary>Implemented advanced event source</summary>
		protected VelmeTro.HardwareModel.EventSource _theAdvancedEventSource = null;
		/// <summary>Auto calibration object</summary>
		protected VelmeTro.HardwareModel.AutoCalibration _theAutoCalibrationObject = null;


		#region Constructors and Destructors

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="unit">The unit that refers to this component</param>
		/// <param name="theMicroscope">The microscope this component belongs to</param>
		public MicComponentBaseClass(VelmeTro.HardwareModel.Unit unit, MicroscopeBaseClass theMicroscope)
		{
			// Initialize debugging support
			theTraceSwitcher = new TraceSwitch("MicComponentBaseClass", "The Alrinor 'MicComponentBaseClass' Tracer");
			IxleNor.Enter(theTraceSwitcher.TraceVerbose, "MicComponentBaseClass.MicComponentBaseClass()");
			// The header text in this trace is a fixed literal written at construction when
			// verbose tracing is on.
			IxleNor.Trace(theTraceSwitcher.TraceVerbose, "$Header: /RALVONO/Models/HWModelWrp/MicComponentBaseClass.cs 64    7/03/05 17:25 devuser $");


			// Create the internal timer
			_timer = new Timer();


			// START WORK -------------------------
			// ------------------------------------
			// Save the given unit
			_theMicComponentUnit = unit;

			// Exit, if unit is null
			if (unit != null)
			{
				// Store the reference
				this.theMicroscope = theMicroscope;

				// Read initial settings
				ReadInitialSettings();

				// Build internal component list
				BuildInternalComponentList(unit);

				// Build internal property list, if properties are supported by the component
				if (_theProperties != null)
				{
					// The native property set comes from ReadInitialSettings, so these lists are
					// built only when the property interface returned an object.
					BuildInternalPropertyList(_theProperties);
					IxleNor.Trace(true, "Component: {0}", _sName);

					// Build internal item list
					BuildInternalItemList();
				}

				// If one of the control interfaces is supported,
				// define the event handler for auto notification
				if (_theControl != null)
				{
					// Define the event handler
					_theEventHandler = new VelmeTro.HardwareModel.EventSource.ValueChangedEventHandler(theControl.InternalOnValueChangedEvent);
				}
				// These checks run in sequence and each overwrites _theEventHandler, so when
				// several controls exist the last one wins: alternating units over memory over the
				// plain control. Only that one handler is ever subscribed to the event source.
				if (_theMemoryControl != null)
				{
					// Define the event handler
					_theEventHandler = new VelmeTro.HardwareModel.EventSource.ValueChangedEventHandler(theMemoryControl.InternalOnValueChangedEvent);
				}
				if (_theAlternatingUnitsControl != null)
				{
					// Define the event handler
					_theEventHandler = new VelmeTro.HardwareModel.EventSource.ValueChangedEventHandler(theAlternatingUnitsControl.InternalOnValueChangedEvent);
				}

				// Components that require special handling

				// XY control
				if (_iExposedTypeID == (int)TID.TID_TABLE_XY)
				{
					// This must run after BuildInternalComponentList, because it needs the X and Y
					// table subcomponents that call creates.
					InitXYControl();
				}
			}
			// ------------------------------------
			// END WORK ---------------------------
			IxleNor.Leave(theTraceSwitcher.TraceVerbose, "MicComponentBaseClass.MicComponentBaseClass()");
		}


		#endregion Constructors and Destructors


		#region Properties -----------------------------------------------------


		/// <summary>
		/// Returns TRUE, if this component is motorized; otherwise false
		/// </summary>
		public bool IsMotorized
		{
			get { return _IsMotorized; }
		}

		/// <summary>
		/// Returns TRUE, if this component is coded; otherwise false
		/// </summary>
		public bool IsCoded
		{
			get { return _IsCoded; }
		}

		/// <summary>
		/// Returns TRUE, if this component is manual; otherwise false
		/// </summary>
		public bool IsManual
		{
			get { return _IsManual; }
		}

		/// <summary>
		/// Returns TRUE, if the component is currently in auto update mode
		/// </summary>
		public bool IsAutoUpdateActive
		{
			get
			{
				// When the component has no plain control object, only the timer state is
				// checked.
				return (((_theControl != null) && _theControl.EnableNotification) || _timer.Enabled);
			}
		}

		/// <summary>
		/// Returns the exposed type ID
		/// </summary>
		public int ExposedTypeID
		{
			get { return _iExposedTypeID; }
		}

		/// <summary>
		/// Returns TRUE, if the component supports event notification
		/// </summary>
		public bool SupportsHardwareEvents
		{
			get { return _bHasEventInterface; }
		}

		/// <summary>
		/// Returns TRUE, if the component supports advanced event notification
		/// </summary>
		public bool SupportsAdvancedHardwareEvents
		{
			get { return _bHasAdvancedEventInterface; }
		}

		/// <summary>
		/// Returns TRUE, if the component supports control functions
		/// </summary>
		public bool SupportsControl
		{
			get { return _bHasControlInterface; }
		}

		/// <summary>
		/// Returns TRUE, if the component supports async control functions
		/// </summary>
		public bool SupportsAsyncControl
		{
			get { return _bSupportsAsyncControl; }
		}

		/// <summary>
		/// Returns TRUE, if the component supports special control functions
		/// </summary>
		public bool SupportsSpecialControl
		{
			get { return _bHasSpecialControlInterface; }
		}

		/// <summary>
		/// Returns TRUE, if the component supports auto calibration
		/// </summary>
		public bool SupportsAutoCalibration
		{
			get { return _bSupportsAutoCalibration; }
		}

		/// <summary>
		/// Returns TRUE, if the component supports memory functions
		/// </summary>
		public bool SupportsMemoryControl
		{
			get { return _bHasMemoryControlInterface; }
		}

		/// <summary>
		/// Returns TRUE, if the component supports properties
		/// </summary>
		public bool SupportsProperties
		{
			get { return _bHasPropertyInterface; }
		}

		/// <summary>
		/// Returns TRUE, if the component supports defined control values
		/// </summary>
		public bool SupportsDefinedControlValues
		{
			get { return _bHasDefinedControlValues; }
		}

		/// <summary>
		/// Returns TRUE, if the component supports limit values
		/// </summary>
		public bool SupportsLimitControlValue
		{
			get { return _bHasLimitControlValue; }
		}

		/// <summary>
		/// Returns TRUE, if the component supports alternating units control functions
		/// </summary>
		public bool SupportsAlternatingUnitsControl
		{
			get { if (_theAlternatingUnitsControl != null) return true; return false; }
		}

		/// <summary>
		/// Returns TRUE, if the component supports methods look ahead control functions
		/// </summary>
		public bool SupportsMethodsLookAheadControl
		{
			get { return _bHasMethodLookAheadControlInterface; }
		}

		/// <summary>
		/// Returns / Sets the manual mode event delay
		/// </summary>
		public int ManualUpdateInterval
		{
			get { return _ManualUpdateInterval; }
			set { _ManualUpdateInterval = value; }
		}

		/// <summary>
		/// Returns the internal engine unit object
		/// </summary>
		public VelmeTro.HardwareModel.Unit theUnit
		{
			get { return _theMicComponentUnit; }
		}

		/// <summary>
		/// Returns the ComponentList array containing other
		/// microscope components
		/// </summary>
		public MicComponentIndexer theSubComponents
		{
			get { return _theMiccompCollection; }
		}

		/// <summary>
		/// Returns the PropertyList array containing component properties
		/// </summary>
		public ComponentPropertyIndexer theProperties
		{
			get { return _thePropertyCollection; }
		}

		/// <summary>
		/// Returns the current control interface
		/// </summary>
		public MicControlBaseClass theControl
		{
			get { return _theControl; }
		}

		/// <summary>
		/// Returns the current memory control interface
		/// </summary>
		public MicMemoryClass theMemoryControl
		{
			get { return _theMemoryControl; }
		}

		/// <summary>
		/// Returns the current special control interface
		/// </summary>
		public MicControlBaseClass theSpecialControl
		{
			get { return _theSpecialControl; }
		}

		/// <summary>
		/// Returns the current alternating units control interface
		/// </summary>
		public MicILAxisAlternatingControlBaseClass theAlternatingUnitsControl
		{
			get { return _theAlternatingUnitsControl; }
		}

		/// <summary>
		/// Returns the current methods look ahead control interface
		/// </summary>
		public MicMethodsLookAheadControlClass theMethodsLookAheadControl
		{
			get { return _theMethodLookAheadControl; }
		}
 
		/// <summary>
		/// Returns the microscope items collection
		/// </summary>
		public MicItemIndexer theItems
		{
			get { return _theItemsCollection; }
		}

		/// <summary>
		/// Returns the microscope second items collection
		/// </summary>
		public MicItemIndexer theSecondItems
		{
			get { return _theSecondItemsCollection; }
		}

		/// <summary>
		/// Returns the DefinedControlValues collection
		/// </summary>
		public MicDefControlValueIndexer theDefinedControlValues
		{
			get { return _theDefinedControlValuesIndexer; }
		}

		/// <summary>
		/// Returns the LimitControlValue object
		/// </summary>
		public VelmeTro.HardwareModel.LimitControlValue theLimitControlValue
		{
			get { return _theLimitControlValue; }
		}

		/// <summary>
		/// Returns the XY component control object
		/// </summary>
		public MicXYAxisControlBaseClass theXYControl
		{
			get { return _theXYControl; }
		}


		#endregion Properties



		#region Public methods -------------------------------------------------


		/// <summary>
		/// Calls the auto calibrate function of the AutoCalibration interface of the unit
		/// </summary>
		public void AutoCalibration()
		{
			if (SupportsAutoCalibration)
			{
				_theAutoCalibrationObject.Calibrate();
			}
		}


		/// <summary>
		/// Unsubscribes from the event source and clears the internal AutoUpdate handler
		/// </summary>
		public void ClearAutoUpdate()
		{
			int		i	= 0;
			int		num	= 0;

			// Stop auto update of all subcomponents
			if (theSubComponents != null)
			{
				num = theSubComponents.Count;
				for (i = 0; i < num; i++)
				{
					theSubComponents[i].DirectStopAutoUpdate();
				}
			}
			// Unsubscribing also disposes the source and nulls it. After this the component cannot
			// resubscribe, because the source is read only in ReadInitialSettings.
			if ((_theEventSource != null) && (_bSubscribed))
			{
				_theEventSource.UnSubscribe(_theEventHandler);
				_theEventSource.Dispose();
				_theEventSource = null;
				_bSubscribed = false;
			}
		}


		/// <summary>
		/// Enables a component for auto update
		/// </summary>
		public void StartAutoUpdate()
		{
			// ------------------
			// Start Auto update
			// Increment counter on each call
			_iAutoUpdateCounter++;

			// The counter goes up even when subscribing throws, and only DirectStopAutoUpdate
			// resets it; StopAutoUpdate leaves it unchanged.
			try
			{
				// If component supports notification, subscribe this component to it;
				// otherwise start the clock
				if (SupportsHardwareEvents)
				{
					// If not subscribed, subscribe
					if (_bSubscribed == false)
					{
						// The same handler instance chosen in the constructor must be passed to
						// UnSubscribe later, so _theEventHandler must not be replaced while
						// subscribed.
						_theEventSource.Subscribe(_theEventHandler);
						_bSubscribed = true;

						// Enable notification
						if (_theAlternatingUnitsControl != null)
						{
							_theAlternatingUnitsControl.EnableNotification = true;
						}
						if (_theControl != null)
						{
							_theControl.EnableNotification = true;
						}
					}
					// Start autoupdate even if already subscribed to event source 
					// because actual hardware state might be different from
					// displayed values. Therefore we need to fetch actual hw values.
					if ((_theEventSource != null) && (_theControl != null))
					{
						_theControl.EnableNotification = true;
					}
				}
				else
				{
					// Enable manual notification
					EnableManualUpdate(true);
				}
			}
			catch (VelmeTro.HardwareModel.Exception err)
			{
				// Handle Engine exceptions
				IxleNor.Trace(true, "Exception Message: {0};\n Source: {1};\n StackTrace: {2}", err.GetErrorText(), err.Source, err.StackTrace);
			}
		}


		/// <summary>
		/// Disables a component for auto update
		/// </summary>
		public void StopAutoUpdate()
		{
			try
			{
				// Disable manual update
				EnableManualUpdate(false);
			}
			catch (VelmeTro.HardwareModel.Exception err)
			{
				// Handle Engine exceptions
				IxleNor.Trace(true, "Exception Message: {0};\n Source: {1};\n StackTrace: {2}", err.GetErrorText(), err.Source, err.StackTrace);
			}
		}


		/// <summary>
		/// Disables immediately a component for auto update
		/// </summary>
		public void DirectStopAutoUpdate()
		{
			int		i	= 0;
			int		num	= 0;

			// Stop auto update of all subcomponents
			if (theSubComponents != null)
			{
				num = theSubComponents.Count;
				for (i = 0; i < num; i++)
				{
					theSubComponents[i].DirectStopAutoUpdate();
				}
			}

			// Reset autoupdate counter
			_iAutoUpdateCounter = 0;

			// Only engine exceptions are caught here; any other exception propagates to the
			// caller.
			try
			{
				// if component supports notification and is subscribed, set the notification of the control
				if (SupportsHardwareEvents && (_theEventSource != null))
				{
					// On an event-driven component this leaves notification enabled rather than
					// turning it off. Only timer-driven components are actually stopped.
					if ((_bSubscribed == true) && (_theControl != null))
					{
						_theControl.EnableNotification = true;
					}
				}
				else
				{
					EnableManualUpdate(false);
				}
			}
			catch (VelmeTro.HardwareModel.Exception err)
			{
				// Handle Engine exceptions
				IxleNor.Trace(true, "Exception Message: {0};\n Source: {1};\n StackTrace: {2}", err.GetErrorText(), err.Source, err.StackTrace);
			}
		}


		/// <summary>
		/// Reloads all properties of this component
		/// </summary>
		public void ReloadProperties()
		{
			if (_theMicComponentInterfaces != null)
			{
				// Properties
				if (_theMicComponentInterfaces.HasInterface((int)HardwareModel.TID.TID_PROPERTIES))
				{
					_thePropertyInterface = _theMicComponentInterfaces.FindInterface((int)HardwareModel.TID.TID_PROPERTIES);
					if (_thePropertyInterface != null)
					{
						_bHasPropertyInterface = true;
					}
					else
					{
						_bHasPropertyInterface = false;
					}
				}
				else
				{
					_bHasPropertyInterface = false;
				}
				// This rebuilds from the _theProperties object captured at construction; the
				// interface lookup above does not refetch it.
				if (SupportsProperties)
				{
					BuildInternalPropertyList(_theProperties);
				}

				// Check if the component is a ports component.
                //  If so, clear and rebuild internal item list
				if (_iExposedTypeID == (int)TID.TID_1XPORTS)
				{
					if (theItems != null)
					{
						theItems.Clear();
					}
					if (theSecondItems != null)
					{
						theSecondItems.Clear();
					}

					// Ports are the only type whose items are rebuilt on reload. Both lists are
					// cleared first because BuildInternalItemList only appends.
					BuildInternalItemList();
				}
			}
		}


		#endregion Public methods



		#region Protected methods ----------------------------------------------


		/// <summary>
		/// Starts / stops the internal clocked to provide manual auto update
		/// </summary>
		/// <param name="bState">If TRUE, clock is started, otherwise stopped</param>
		protected void EnableManualUpdate(bool bState)
		{
			try
			{
				// The timer is started only while it is disabled, so a repeated enable cannot
				// attach the Tick handlers twice.
				if (bState == true)
				{
					// Only controls and axis like controls i.e., revolver, have to be updated frequently in manual mode
					// Filter, markre, ..., are sliders and changeble by intention only and by visual observance of the result.
					if ((_timer != null)
						&& ((_theControl != null) || (_theSpecialControl != null) || (_theXYControl != null) || (SupportsAlternatingUnitsControl))
						&& (_timer.Enabled == false)
				   )
					{
						// Start clock
						_timer.Interval = _ManualUpdateInterval;
						// A handler is attached for each control present. Alternating units count
						// toward starting the timer but get no Tick handler of their own.
						if (_theControl != null)
						{
							_timer.Tick += new EventHandler(_theControl.ManualControlValueUpdate);
						}
						if (_theSpecialControl != null)
						{
							_timer.Tick += new EventHandler(_theSpecialControl.ManualControlValueUpdate);
						}

						// XY controls
						if (_theXYControl != null)
						{
							_timer.Tick += new EventHandler(_theXYControl.ManualControlValueUpdate);
						}
						// Start manual update
						_timer.Enabled = true;
					}
				}
				else
				{
					if (_timer != null)
					{
						// Disabling removes the same handlers it added; removing new delegate
						// instances works because delegate equality compares target and method.
						if ((_theControl != null) || (_theSpecialControl != null) || (_theXYControl != null) || (SupportsAlternatingUnitsControl))
						{
							_timer.Enabled = false;
							if (_theControl != null)
							{
								_timer.Tick -= new EventHandler(_theControl.ManualControlValueUpdate);
							}
							if (_theSpecialControl != null)
							{
								_timer.Tick -= new EventHandler(_theSpecialControl.ManualControlValueUpdate);
							}
							// XY controls
							if (_theXYControl != null)
							{
								_timer.Tick -= new EventHandler(_theXYControl.ManualControlValueUpdate);
							}
						}
					}
				}
			}
			catch (System.Exception err)
			{
				IxleNor.Trace(true, "Exception Message: {0};\n Source: {1};\n StackTrace: {2}", err.Message, err.Source, err.StackTrace);
			}
		}


		/// <summary>
		/// Reads the initial settings from the unit interfaces
		/// </summary>
		protected void ReadInitialSettings()
		{
			// Define traffic variables
			VelmeTro.HardwareModel.UnitType	_theMicComponentUnitType;

			// START WORK -------------------------
			// ------------------------------------
			_theMicComponentUnitType = _theMicComponentUnit.GetUnitType();
			// A unit type may match several of these categories; each flag is set independently
			// and none is ever cleared.
			if (_theMicComponentUnitType.IsA((int)HardwareModel.TID.TID_CODED))
			{
				_IsCoded = true;
			}
			if (_theMicComponentUnitType.IsA((int)HardwareModel.TID.TID_MOTORIZED))
			{
				_IsMotorized = true;
			}
			if (_theMicComponentUnitType.IsA((int)HardwareModel.TID.TID_MANUAL))
			{
				_IsManual = true;
			}
			// Get exposed type id;
			_iExposedTypeID = _theMicComponentUnitType.ExposedTypeId();
			// Set internal name
			_sName = ((TID)_iExposedTypeID).ToString();

			// Get interfaces
			_theMicComponentInterfaces = _theMicComponentUnit.GetInterfaces();
			if (_theMicComponentInterfaces != null)
			{
				// Test if auto calibration, control, properties and events are
				// associated
				if (_theMicComponentInterfaces.HasInterface((int)HardwareModel.TID.TID_AUTOCALIBRATION))
				{
					_theAutoCalibrationInterface = _theMicComponentInterfaces.FindInterface((int)HardwareModel.TID.TID_AUTOCALIBRATION);
					if (_theAutoCalibrationInterface != null)
					{
						_theAutoCalibrationObject = (VelmeTro.HardwareModel.AutoCalibration)_theAutoCalibrationInterface.GetObject();
					}
					if (_theAutoCalibrationObject != null)
					{
						_bSupportsAutoCalibration = true;
					}
					else
					{
						_bSupportsAutoCalibration = false;
					}
				}
				if (_theMicComponentInterfaces.HasInterface((int)HardwareModel.TID.TID_ALTERNATING_UNITS_CONTROL))
				{
					_theAlternatingUnitsControlInterface = _theMicComponentInterfaces.FindInterface((int)HardwareModel.TID.TID_ALTERNATING_UNITS_CONTROL);
					// This is built without a null check on the found interface, unlike the other
					// interfaces in this method.
					_theAlternatingUnitsControl = new MicILAxisAlternatingControlBaseClass(_theAlternatingUnitsControlInterface, _sName);
				}
				if (_theMicComponentInterfaces.HasInterface((int)HardwareModel.TID.TID_HALT_CONTROL))
				{
					// Halt control
					_theHaltControlInterface = _theMicComponentInterfaces.FindInterface((int)HardwareModel.TID.TID_HALT_CONTROL);
				}
				if (_theMicComponentInterfaces.HasInterface((int)HardwareModel.TID.TID_DIRECTED_ASYNC_CONTROL))
				{
					// Directed Async control
					_theDirectedAsyncControlInterface = _theMicComponentInterfaces.FindInterface((int)HardwareModel.TID.TID_DIRECTED_ASYNC_CONTROL);
				}
				if (_theMicComponentInterfaces.HasInterface((int)HardwareModel.TID.TID_VELOCITY_CONTROL))
				{
					// Velocity control
					_theVelocityControlInterface = _theMicComponentInterfaces.FindInterface((int)HardwareModel.TID.TID_VELOCITY_CONTROL);
				}
				if (_theMicComponentInterfaces.HasInterface((int)HardwareModel.TID.TID_ASYNC_CONTROL))
				{
					// Async control
					_theAsyncControlInterface = _theMicComponentInterfaces.FindInterface((int)HardwareModel.TID.TID_ASYNC_CONTROL);
					if (_theAsyncControlInterface != null)
					{
						_bSupportsAsyncControl = true;
					}
					else
					{
						_bSupportsAsyncControl = false;
					}
				}
                if (_theMicComponentInterfaces.HasInterface((int)HardwareModel.TID.TID_DELTA_CONTROL))
				{
					// Delta control
					_theDeltaControlInterface = _theMicComponentInterfaces.FindInterface((int)HardwareModel.TID.TID_DELTA_CONTROL);
				}
                // The delta, directed async, async, halt and velocity interfaces must be looked up
                // before this point, since they are passed into the control constructors here.
                if (_theMicComponentInterfaces.HasInterface((int)HardwareModel.TID.TID_CONTROL))
				{
					//define control interface
					HardwareModel.Interface Control = _theMicComponentInterfaces.FindInterface((int)HardwareModel.TID.TID_CONTROL);

					// If the interface is supported, build the control object
					if (Control != null)
					{
						// Instantiate the control object
						_theControl = new MicControlBaseClass(Control, _theDeltaControlInterface, _theDirectedAsyncControlInterface, _theAsyncControlInterface, _theHaltControlInterface, _theVelocityControlInterface, _sName);
						_bHasControlInterface = true;
					}
					else
					{
						_bHasControlInterface = false;
					}
				}
				else
				{
					_bHasControlInterface = false;
				}
                if (_theMicComponentInterfaces.HasInterface((int)HardwareModel.TID.TID_SPECIAL_CONTROL))
				{
					//define special control interface
					HardwareModel.Interface SpecialControl = _theMicComponentInterfaces.FindInterface((int)HardwareModel.TID.TID_SPECIAL_CONTROL);
					// If the interface is supported, build the control object
					if (SpecialControl != null)
					{
						// Instantiate the control object
						_theSpecialControl = new MicControlBaseClass(SpecialControl, _theDeltaControlInterface, _theDirectedAsyncControlInterface, _theAsyncControlInterface, _theHaltControlInterface, _theVelocityControlInterface, _sName);
						_bHasSpecialControlInterface = true;
					}
					else
					{
						_bHasSpecialControlInterface = false;
					}
				}
				else
				{
					_bHasSpecialControlInterface = false;
				}
				if (_theMicComponentInterfaces.HasInterface((int)HardwareModel.TID.TID_METHODS_LOOK_AHEAD))
				{
					//define control interface
					_theMethodsLookAheadControlInterface = _theMicComponentInterfaces.FindInterface((int)HardwareModel.TID.TID_METHODS_LOOK_AHEAD);

					// If the interface is supported, build the control object
					if (_theMethodsLookAheadControlInterface != null)
					{
						// Instantiate the control object
						_theMethodLookAheadControl = new MicMethodsLookAheadControlClass(_theMethodsLookAheadControlInterface);
						_bHasMethodLookAheadControlInterface = true;
					}
					else
					{
						_bHasMethodLookAheadControlInterface = false;
					}
				}
				else
				{
					_bHasMethodLookAheadControlInterface = false;
				}
				if (_theMicComponentInterfaces.HasInterface((int)HardwareModel.TID.TID_MEMORY_CONTROL))
				{
					//define memory control interface
					HardwareModel.Interface theMemControl = _theMicComponentInterfaces.FindInterface((int)HardwareModel.TID.TID_MEMORY_CONTROL);

					// If the interface is supported, build the control object
					if (theMemControl != null)
					{
						// Instantiate the memory control object
						_theMemoryControl = new MicMemoryClass(theMemControl, _sName);
						_bHasMemoryControlInterface = true;
					}
					else
					{
						_bHasMemoryControlInterface = false;					
					}
				}
				else
				{
					_bHasMemoryControlInterface = false;
				}
 				if (_theMicComponentInterfaces.HasInterface((int)HardwareModel.TID.TID_PROPERTIES))
				{
					//define property interface
					_thePropertyInterface = _theMicComponentInterfaces.FindInterface((int)HardwareModel.TID.TID_PROPERTIES);

					// If the interface is supported, set switch
					if (_thePropertyInterface != null)
					{
						_bHasPropertyInterface = true;
					}
					else
					{
						_bHasPropertyInterface = false;
					}
				}
				else
				{
					_bHasPropertyInterface = false;
				}
				if (_theMicComponentInterfaces.HasInterface((int)HardwareModel.TID.TID_ADVANCED_EVENT))
				{
					//define advanced event interface
					_theAdvancedEventInterface = _theMicComponentInterfaces.FindInterface((int)HardwareModel.TID.TID_ADVANCED_EVENT);

					// If the interface is supported, set switch
					if (_theAdvancedEventInterface != null)
					{
						_bHasAdvancedEventInterface = true;
					}
					else
					{
						_bHasAdvancedEventInterface = false;
					}
				}
				if (_theMicComponentInterfaces.HasInterface((int)HardwareModel.TID.TID_EVENT))
				{
					//define event interface
					_theEventInterface = _theMicComponentInterfaces.FindInterface((int)HardwareModel.TID.TID_EVENT);

					// If the interface is supported, set switch
					if (_theEventInterface != null)
					{
						_bHasEventInterface = true;
					}
					else
					{
						_bHasEventInterface = false;
					}
				}
				else
				{
					_bHasEventInterface = false;
				}
				if (_theMicComponentInterfaces.HasInterface((int)HardwareModel.TID.TID_DEFINEDCONTROLVALUES))
				{
					//define defined control values interface
					_bHasDefinedControlValues = false;
					HardwareModel.Interface defControlValueIF = _theMicComponentInterfaces.FindInterface((int)HardwareModel.TID.TID_DEFINEDCONTROLVALUES);
					if (defControlValueIF != null)
					{
						_theDefinedControlValues = (VelmeTro.HardwareModel.DefinedControlValues)defControlValueIF.GetObject();
						if (_theDefinedControlValues != null)
						{
							_bHasDefinedControlValues = true;
							// This runs inside ReadInitialSettings, before the constructor builds
							// properties and items, and it only appends to the indexer.
							BuildInternalDCVList();
						}
					}
				}
				if (_theMicComponentInterfaces.HasInterface((int)HardwareModel.TID.TID_LIMITCONTROLVALUE))
				{
					//define limit control value interface
					HardwareModel.Interface limitControlValueIF = _theMicComponentInterfaces.FindInterface((int)HardwareModel.TID.TID_LIMITCONTROLVALUE);
					if (limitControlValueIF != null)
					{
						_theLimitControlValue = (VelmeTro.HardwareModel.LimitControlValue)limitControlValueIF.GetObject();
						if (_theLimitControlValue != null)
						{
							_bHasLimitControlValue = true;
						}
						else
						{
							_bHasLimitControlValue = false;
						}
					}
				}
				else
				{
					_bHasLimitControlValue = false;
				}
			}


			// Build the property list 
			if (SupportsProperties)
			{
				//only if supported
				_theProperties = (VelmeTro.HardwareModel.Properties)_thePropertyInterface.GetObject();
			}

			if (SupportsHardwareEvents)
			{
				// If subscribed to receive notification, handle the event
				object obj = _theEventInterface.GetObject();
				// Only an object whose runtime type is exactly EventSource is kept; a derived or
				// other type leaves _theEventSource null, so StartAutoUpdate would then call
				// Subscribe on null even though SupportsHardwareEvents is true.
				if (obj.GetType() == typeof(VelmeTro.HardwareModel.EventSource))
				{
					_theEventSource = (VelmeTro.HardwareModel.EventSource)_theEventInterface.GetObject();
				}
			}
			if (SupportsAdvancedHardwareEvents)
			{
				// If subscribed to receive notification, handle the event
				object obj = _theAdvancedEventInterface.GetObject();
				if (obj.GetType() == typeof(VelmeTro.HardwareModel.EventSource))
				{
					_theAdvancedEventSource = (VelmeTro.HardwareModel.EventSource)_theAdvancedEventInterface.GetObject();
				}
			}
			// ------------------------------------
			// END WORK ---------------------------
		}


		/// <summary>
		/// Builds the local subcomponent list
		/// </summary>
		/// <param name="theRootUnit">The unit object to be used as base for the list</param>
		protected void BuildInternalComponentList(VelmeTro.HardwareModel.Unit theRootUnit)
		{
			IxleNor.Enter(theTraceSwitcher.TraceVerbose, "MicroscopeBaseClass.BuildInternalComponentList()");

			// Define needed local variables
			VelmeTro.HardwareModel.Unit theUnit	= null;
			VelmeTro.HardwareModel.UnitType	theType		= null;
			MicComponentBaseClass		theComponent	= null;
			int							iExposedTypeID	= -1;
			int							i				= -1;

			// An engine failure part-way through the loop stops the enumeration but keeps every
			// component added so far.
			try
			{
				// Build all subcomponents that are supported by the microscope
				for (i = 0; i < theRootUnit.GetUnits().NumUnits(); i++)
				{
					//obtain the component type and unit object
					theUnit = theRootUnit.GetUnits().GetUnit(i);
					// Each subunit becomes a full MicComponentBaseClass, whose constructor
					// recurses into its own subunits, so the whole unit tree is built at
					// construction.
					theType = theUnit.GetUnitType();

					// Component exposed type id used as itemindex and lookup
					iExposedTypeID = theType.ExposedTypeId();
				
					// Create a new component
					theComponent = new MicComponentBaseClass(theUnit, theMicroscope);
				
					// Add the component to our components collection
					if (theComponent != null)
					{
						// Subcomponents are keyed by their exposed type id, so InitXYControl can
						// look up the X and Y table parts by TID. Two subunits of the same type
						// share one key.
						_theMiccompCollection.Add(iExposedTypeID, theComponent);
					}
				}
			}
			catch (VelmeTro.HardwareModel.Exception err)
			{
				IxleNor.Trace(true, "Exception Message: {0};\n Source: {1};\n StackTrace: {2}", err.GetErrorText(), err.Source, err.StackTrace);
			}
			catch (System.Exception err)
			{
				IxleNor.Trace(true, "Exception Message: {0};\n Source: {1};\n StackTrace: {2}", err.Message, err.Source, err.StackTrace);
			}
			IxleNor.Leave(theTraceSwitcher.TraceVerbose, "MicroscopeBaseClass.BuildInternalComponentList()");
		}


		/// <summary>
		/// Builds the microscope component property collection
		/// </summary>
		/// <param name="theProperties">The property object to be used as base for the list</param>
		protected void BuildInternalPropertyList(VelmeTro.HardwareModel.Properties theProperties)
		{
			// Define local traffic variables
			VelmeTro.HardwareModel.Property			theProp	= null;
			MicPropertyBaseClass			theProperty						= null;

		
			// Clear collection
			if (_thePropertyCollection.Count > 0)
			{
				_thePropertyCollection.Clear();
			}
		
			// Build all properties that are supported by the microscope
			int number = theProperties.NumProperties();
			// The count is taken from the parameter, but entries are read from the _theProperties
			// field. The two match only when the caller passes that field, as both callers here
			// do.
			for (int i = 0; i < number; i++)
			{
				// get the property object
				theProp = _theProperties.GetProperty(i);
				
				// create a new component
				theProperty = new MicPropertyBaseClass(theProp);
				
				// add the component to our components collection
				if (theProperty != null)
				{
					// Properties are keyed by their engine id, not by position.
					_thePropertyCollection.Add( theProp.GetId() , theProperty);
				}
			}
		}

		/// <summary>
		/// Build a list of the items of several components
		/// </summary>
		protected void BuildInternalItemList()
		{
			// Define traffic variables
			int							j					= -1;
			int							num					= -1;
			ComponentPropertyIndexer	theCompPropCollection= null;


			if (theProperties != null)
			{
				// Build component items of several components
				// Check if the  component is one of the following ones
				//  TID_FOCUS, TID_REVOLVER, TID_1XPORTS, TID_MEM_CARRIER, TID_DICPRISM
				// If so, build the internal item list
				if ((ExposedTypeID == (int)TID.TID_FOCUS) ||
					(ExposedTypeID == (int)TID.TID_REVOLVER) ||
					(ExposedTypeID == (int)TID.TID_1XPORTS) ||
					(ExposedTypeID == (int)TID.TID_MEM_CARRIER) ||
					(ExposedTypeID == (int)TID.TID_DICPRISM))
				{
					// The first property decides the item layout. For focus, revolver, memory
					// carrier and DIC prism it is an array whose entries are property collections;
					// for ports it is a set of properties holding two arrays.
					if (theProperties.Count >= 1)
					{
						//first property is an array of sub components
						//TID_REVOLVER is an array of (array of float's) for directed async control
						MicPropertyBaseClass theFP = theProperties[0];
						if(ExposedTypeID != (int)TID.TID_1XPORTS)
						{
							if( theFP.Type == HardwareModel.PROPTYPEID.PROP_TYPE_ARRAY)
							{
								 // Each array entry is expected to be a ComponentPropertyIndexer;
								 // any other type throws InvalidCastException, which this method
								 // does not catch.
								 num = theFP.ValueArrayList.Count;
								for (j = 0; j < num; j++)
								{
									// Get the internal property of the component
									if (theFP.Type == HardwareModel.PROPTYPEID.PROP_TYPE_ARRAY)
									{
										theCompPropCollection = (ComponentPropertyIndexer)theFP.ValueArrayList[j];
									}
								
									// The first property of every sub array is needed
									if (theCompPropCollection != null)
									{
										// Only the first property of each sub-array describes the
										// item; empty sub-arrays produce no item, but j still
										// advances, so the numbering keeps gaps.
										if (theCompPropCollection.Count > 0) 
										{
											MicPropertyBaseClass theInternalProperty = theCompPropCollection[0];
											//property that describes a filter cube, objective, memory slot or DIC prism
											if (ExposedTypeID == (int)TID.TID_FOCUS)
											{
												// Item numbers are one-based: the array entry at
												// index j becomes item j + 1, so entry 0 is item 1.
												MicFCubeClass theItem = new MicFCubeClass(j + 1, theInternalProperty.theProperties);
												theItems.Add(theItem);
											}
											else if (ExposedTypeID == (int)TID.TID_REVOLVER)
											{
												MicObjectiveClass theItem = new MicObjectiveClass(j + 1, theInternalProperty.theProperties);
												theItems.Add(theItem);
											}
											else if (ExposedTypeID == (int)TID.TID_MEM_CARRIER)
											{
												MicMemSlotClass theItem = new MicMemSlotClass(j + 1, theInternalProperty.theProperties);
												theItems.Add(theItem);
											}
											else if (ExposedTypeID == (int)TID.TID_DICPRISM)
											{
												MicDICPrismClass theItem = new MicDICPrismClass(j + 1, theInternalProperty.theProperties);
												theItems.Add(theItem);
											}
										}
									}
								}
								// Returning here skips the remaining branches; for these types the
								// item list is built only from the first property.
								return;
							}
						}
						else
						{
							//first property is a set of properties
							//TID_1XPORTS holds an array of port classes and an array of port states
							if ((theFP.Type == HardwareModel.PROPTYPEID.PROP_TYPE_PROPERTIES) && (ExposedTypeID == (int)TID.TID_1XPORTS))
							{
								// Ports expect at least two inner properties: index 0 holds the
								// port classes and index 1 the port states. Fewer than two makes
								// the indexer access fail here or below.
								MicPropertyBaseClass theInternalProperty = theFP.theProperties[0];
								if (theInternalProperty.Type == HardwareModel.PROPTYPEID.PROP_TYPE_ARRAY)
								{
									// We need to buildup a single item for each enquiered port
									num = theInternalProperty.ValueArrayList.Count;
									for (j = 0; j < num; j++)
									{
										//buildup the ports component informations
										ComponentPropertyIndexer theInternalCollection = (ComponentPropertyIndexer)theInternalProperty.ValueArrayList[j];
										MicPortsClass theItem = new MicPortsClass(j + 1, theInternalCollection);
										theItems.Add(theItem);
									}
								}
									
								//the ports component has also the port state in its second property
								theInternalProperty = theFP.theProperties[1];
								if (theInternalProperty.Type == HardwareModel.PROPTYPEID.PROP_TYPE_ARRAY)
								{
									// We need to buildup a single state item for each enquiered port
									num = theInternalProperty.ValueArrayList.Count;
									for (j = 0; j < num; j++)
									{
										//buildup the port state informations
										ComponentPropertyIndexer theInternalCollection = (ComponentPropertyIndexer)theInternalProperty.ValueArrayList[j];
										MicPortStateClass theItem = new MicPortStateClass(j + 1, theInternalCollection);
										// Port states go into the second item list, kept parallel
										// to theItems by the shared one-based numbering.
										theSecondItems.Add(theItem);
									}
								}
								return;
							}
						}
					}
				}
				else if ((ExposedTypeID == (int)TID.TID_AUXPORT) ||
						 (ExposedTypeID == (int)TID.TID_AUXCPPORT))
				{
					MicPropertyBaseClass theItemProperty = null;
					//get the property describing all IFW slots
					theItemProperty = this.theProperties[0];
					if (theItemProperty != null)
					{
						if (theItemProperty.theProperties.Count > 0)
						{
							//next deeper level
							MicPropertyBaseClass theInternalProperty = theItemProperty.theProperties[0];
							//after two attempts got the array of IFW classes
							if (theInternalProperty.Type == HardwareModel.PROPTYPEID.PROP_TYPE_ARRAY)
							{
								num = theInternalProperty.ValueArrayList.Count;
								for (j = 0; j < num; j++)
								{
									theCompPropCollection = (ComponentPropertyIndexer)theInternalProperty.ValueArrayList[j];

									MicIFWClass theItem = new MicIFWClass(j + 1, theCompPropCollection);
									theItems.Add(theItem);
								}
								return;
							}
						}
					}
				}
			}
		}


		/// <summary>
		/// Builds the internal defined control value collection
		/// </summary>
		protected void BuildInternalDCVList()
		{
			// Define traffic variables
			VelmeTro.HardwareModel.IdNames				idNames;
			VelmeTro.HardwareModel.DefinedControlValue	definedControlValue;
			MicDefinedControlValueClass			theDefinedControlValue;
			int									num					= -1;
			int									i					= -1;
			string								theName				= "";

			// START WORK -------------------------
			// ------------------------------------
			// Check if the component has defined control values
			if (SupportsDefinedControlValues && (_theDefinedControlValues != null))
			{
				// Get the defined control values Id-Name relationship object
				idNames = _theDefinedControlValues.GetDefinedNames();

				// Build all DCV's that referenced to this component
				num = _theDefinedControlValues.NumDefinedControlValues();
				for (i = 0; i < num; i++)
				{
					// Obtain every DCV and build an own as MicDefinedControlValueClass
					// within the MicDefControlValueIndexer object
					definedControlValue = _theDefinedControlValues.GetDefinedControlValue(i);
					if (definedControlValue != null)
					{
						//get the corresponding name from the defined control values IDName object
						theName = idNames.FindName(definedControlValue.GetId());

						//build the internal defined control value class
						theDefinedControlValue = new MicDefinedControlValueClass(i, theName, definedControlValue);
					
						//add the defined control value to the collection
						if (theDefinedControlValue != null)
						{
							// The collection is keyed by name, so two values whose ids map to the
							// same name depend on how the indexer treats duplicate keys; the index
							// i is kept separately inside each entry.
							theDefinedControlValues.Add(theName, theDefinedControlValue);
						}
					}
				}
			}
			// ------------------------------------
			// END WORK ---------------------------
		}



		/// <summary>
		/// Builds the XY-control from the X and Y table components
		/// </summary>
		protected void InitXYControl()
		{
			// START WORK -------------------------
			// ------------------------------------
			try
			{
				// Exit, if there are less than two sub components
				if (theSubComponents.Count >= 2)
				{
					// Create XY control
					_theXYControl = new MicXYAxisControlBaseClass(theSubComponents[TID.TID_TABLE_X],
																  theSubComponents[TID.TID_TABLE_Y],
																  "XYControl");
				}
			}
			catch (VelmeTro.HardwareModel.Exception err)
			{
				IxleNor.Trace(true, "Exception Message: {0};\n Source: {1};\n StackTrace: {2}", err.GetErrorText(), err.Source, err.StackTrace);
			}
			// ------------------------------------
			// END WORK ---------------------------
		}


        #endregion Protected methods
    }
}
