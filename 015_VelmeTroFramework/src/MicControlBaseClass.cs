using System;
using System.Diagnostics;
using System.Collections;
using System.Threading;
using System.Windows.Forms;
using VelmeTro.Framework.Diagnostics;
using VelmeTro.HardwareModel;

namespace VelmeTro.Framework
{
	/// <summary>
	/// Component that wraps one motorised part through up to six hardware model interfaces. Each
	/// optional capability is switched on only when its interface is given and returns a non-null
	/// object.
	/// </summary>
	public class MicControlBaseClass : System.ComponentModel.Component
	{
		/// <summary>
		/// Starts false, so InternalOnValueChangedEvent forwards nothing until a client sets
		/// EnableNotification.
		/// </summary>
		protected bool _bEnableNotification = false;

		protected bool _bSupportsDeltaControl = false;
		protected bool _bSupportsDirectAsyncControl = false;
		protected bool _bSupportsAsyncControl = false;
		protected bool _bSupportsHaltControl = false;
		protected bool _bSupportsVelocityControl = false;
		protected bool _bSupportsAutoCalibration = false;

		protected TraceSwitch theTraceSwitcher;

		protected VelmeTro.HardwareModel.Interface _theControlInterface = null;
		protected VelmeTro.HardwareModel.Interface _theDeltaControlInterface = null;
		protected VelmeTro.HardwareModel.Interface _theDirectedAsyncControlInterface = null;
		protected VelmeTro.HardwareModel.Interface _theAsyncControlInterface = null;
		protected VelmeTro.HardwareModel.Interface _theHaltControlInterface = null;
		protected VelmeTro.HardwareModel.Interface _theVelocityControlInterface = null;

		protected VelmeTro.HardwareModel.BasicControlValue _theBCV = null;
		protected VelmeTro.HardwareModel.BasicControlValueAsync _theBCVA = null;
		protected VelmeTro.HardwareModel.DeltaControlValue _theDCV = null;
		protected VelmeTro.HardwareModel.DirectedControlValueAsync _theDCVA = null;
		protected VelmeTro.HardwareModel.HaltControlValue _theHCV = null;
		protected VelmeTro.HardwareModel.BasicControlValue _theVCV = null;
		/// <summary>
		/// Cached native position. It is updated from id 256 events and from the timer poll, and
		/// the poll only fires a change event when the read value differs from it.
		/// </summary>
		protected int _theCurrentControlValue = 0;
		protected VelmeTro.HardwareModel.MetricsConverters _theMetricsConverters = null;
		protected VelmeTro.HardwareModel.MetricsConverter _theActiveMetricsConverter = null;
		protected VelmeTro.HardwareModel.AsyncResult _theAsyncResult = null;

		protected string _sName = "?";
		/// <summary>
		/// Holds AsyncResult objects started by ManagedMoveAsyncTo until ManualControlValueUpdate
		/// sees they are no longer active.
		/// </summary>
		protected ArrayList _theAsyncResultList = new ArrayList();

		/// <summary>
		/// Add Event
		/// </summary>
		private static readonly object IDValueChanged = new object(); 
		/// <summary>
		/// Keys into the component's Events list. The handlers are stored there, not in delegate
		/// fields, so an event with no subscriber costs no field.
		/// </summary>
		private static readonly object IDValueChangedExt = new object(); 
		private static readonly object IDAsyncMoveResult = new object(); 
		public event CurrentValueChanged	OnCurrentValueChanged {

				add {
					Events.AddHandler(IDValueChanged, value);
				}
				remove {
					Events.RemoveHandler(IDValueChanged, value);
				}
		}
		public event CurrentValueChangedExt OnCurrentValueChangedExt {

			add {
				Events.AddHandler(IDValueChangedExt,value);
			}
			remove {
				Events.RemoveHandler(IDValueChangedExt,value);
			}
		}
		public event AsyncMovementResult OnAsyncMovementResult {

			add {
				Events.AddHandler(IDAsyncMoveResult, value);
			}
			remove {
				Events.RemoveHandler(IDAsyncMoveResult, value);
			}
		}

		public MicControlBaseClass(VelmeTro.HardwareModel.Interface ctrlInterface, 
			VelmeTro.HardwareModel.Interface deltactrlInterface,
			VelmeTro.HardwareModel.Interface dirasyncctrlInterface,
			VelmeTro.HardwareModel.Interface asyncctrlInterface,
			VelmeTro.HardwareModel.Interface haltctrlInterface,
			VelmeTro.HardwareModel.Interface velocityctrlInterface,
			string name)
		{
			// The trace switch is created before any Enter or Trace call, because those calls read
			// its TraceVerbose level.
			theTraceSwitcher = new TraceSwitch("MicControlBaseClass",
				"The Alrinor 'MicControlBaseClass' Tracer");
			
			_sName = name;

			IxleNor.Enter(theTraceSwitcher.TraceVerbose, "MicControlBaseClass.MicControlBaseClass()");
			IxleNor.Trace(theTraceSwitcher.TraceVerbose, "$Header: /RALVONO/Models/HWModelWrp/MicControlBaseClass.cs 39    24/02/05 14:59 jdoe $");	

			// Remember values
			_theControlInterface = ctrlInterface;
			_theDeltaControlInterface = deltactrlInterface;
			_theDirectedAsyncControlInterface = dirasyncctrlInterface;
			_theAsyncControlInterface = asyncctrlInterface;
			_theHaltControlInterface = haltctrlInterface;
			_theVelocityControlInterface = velocityctrlInterface;

			// Create an instance of the HMW 'DeltaControlValue' interface
			if (_theDeltaControlInterface!=null)
			{
				// GetObject may return null. In that case the matching Supports flag stays false
				// and every method that depends on it does nothing.
				_theDCV = (DeltaControlValue)_theDeltaControlInterface.GetObject();
				if (_theDCV!=null)
				{
					_bSupportsDeltaControl = true;
				}
			}

			if (_theVelocityControlInterface!=null)
			{
				_theVCV = (BasicControlValue)_theVelocityControlInterface.GetObject();
				if (_theVCV!=null)
				{
					_bSupportsVelocityControl = true;
				}
			}

			// Create an instance of the HMW 'DirectedControlValueAsync' interface
			if (_theDirectedAsyncControlInterface!=null)
			{
				_theDCVA = (DirectedControlValueAsync)_theDirectedAsyncControlInterface.GetObject();
				if (_theDCVA!=null)
				{
					_bSupportsDirectAsyncControl = true;
				}
			}

			// Create an instance of the HMW 'BasicControlValueAsync' interface
			if (_theAsyncControlInterface!=null)
			{
				_theBCVA = (BasicControlValueAsync)_theAsyncControlInterface.GetObject();
				if (_theBCVA!=null)
				{
					_bSupportsAsyncControl = true;
				}
			}

			// Create an instance of the HMW 'HaltControlValue' interface
			if (_theHaltControlInterface!=null)
			{
				_theHCV = (HaltControlValue)_theHaltControlInterface.GetObject();
				if (_theHCV!=null)
				{
					_bSupportsHaltControl = true;
				}
			}

			// Read initial settings
			ReadInitialSettings();

			IxleNor.Leave(theTraceSwitcher.TraceVerbose, "MicControlBaseClass.MicControlBaseClass()");
		}

        #region Event Handle Functions

		//used to forward valuechanged events to the client that is using this object
		public void InternalOnValueChangedEvent(Unit senderUnit, int iid, int nControlValue) 
		{
			//check that the unit that has raised the event is the one this class is handling
			string senderUnitType;
			// Events from other units reach this handler too. The sender's type id, as a string,
			// must equal _sName, otherwise the event is dropped. A null unit, a null type or
			// TidNone gives "Unknown unit", which never matches a normal name.
			UnitType u = null;
			TID tid = TID.TidNone;

			//Get the type of unit that sourced the event and check it's the same one we were configured for
			//Only expecting to receive valuechange events when this unit's control value has changed,
			//but the event mechanism is not very efficient so weed out the events for other unit types
			senderUnitType = "Unknown unit";

			if (senderUnit!=null)
			{
				u = senderUnit.GetUnitType();
				if (u!=null)
				{
					tid = (TID)u.ExposedTypeId();
					if(tid!=TID.TidNone)
					{
						senderUnitType = tid.ToString();
					}
				}
			}

			if (senderUnitType==_sName)
			{				

				// When the notification is disable the GUI will not react on the message

				if (_bEnableNotification==true)
				{		
					switch(iid)
					{
						// Only these three ids are forwarded. Any other id is ignored.
						case 256:
						case 272:
						case 4096:
						{
							Thread.CurrentThread.GetHashCode().ToString();

                            // cache the current value for use by other components
							if (iid== 256)
                                _theCurrentControlValue = nControlValue;						

							// fire only the event if it is subscribed - service request
							CurrentValueChanged handler 
								= (CurrentValueChanged) Events[IDValueChanged];

							// checks whether IDValueChanged is called from somewhere
							// exception arises if it's a straight call
							if (null != handler) 
								handler(senderUnit,
									    nControlValue);

							// The extended event gets the same call plus the id, so a subscriber
							// can tell the three kinds apart.
							CurrentValueChangedExt handlerExt 
								= (CurrentValueChangedExt) Events[IDValueChangedExt];

							// checks whether IDValueChangedExt is called from somewhere
							// exception arises if it's a straight call
							if (null != handlerExt) 
								handlerExt(senderUnit,
									iid,
									nControlValue);

							break;
						}

						default:
							break;

					} // switch()
					
				} // if (_bEnableNotification==true)

			} // if (senderUnitType==_sName)

		}  // InternalOnValueChangedEvent()

        public bool EnableNotification
        {
            get { return _bEnableNotification; }
            set { _bEnableNotification = value; }
        }

        public bool SupportDeltaControl
        {
            get { return _bSupportsDeltaControl; }
        }

		public bool SupportDirectedAsyncControl
		{
			get { return _bSupportsDirectAsyncControl; }
		}

		public bool SupportAsyncControl
		{
			get { return _bSupportsAsyncControl; }
		}

		public bool SupportHaltControl
		{
			get { return _bSupportsHaltControl; }
		}

		public bool SupportVelocityControl
		{
			get { return _bSupportsVelocityControl; }
		}

        public bool SupportAutoCalibration
        {
            get { return _bSupportsAutoCalibration; }
        }

		public int MaxValue
		{
			get 
            {
                // Get the max. native position of this control
					if (_theBCV!=null)
					{
						return _theBCV.MaxControlValue();
					}
				// -1 means no basic control object is present. It is not a real limit.
				return -1;

			}
		}

		public int MinValue
		{
			get 
            {
                // Get the min. native position of this control
                if (_theBCV!=null)
				{
					return _theBCV.MinControlValue();
				}
				return -1;

			}
		}

		public int CurrentValue
		{
			get
            {
                // Get the actual native position
                int val;
                
                try
				{
					// With no control object, or when the hardware throws, the getter returns 0. A
					// caller cannot tell this apart from a real position of 0.
					if (_theBCV!=null)
					{                       
                        Thread.CurrentThread.GetHashCode().ToString();
                        val = _theBCV.GetControlValue();
					}
					else
					{
						val = 0;
					}

				}
				catch (VelmeTro.HardwareModel.Exception e)
				{
					IxleNor.Trace(true, "Unit: {0}; Message: {1}; Source: {2}; StackTrace: {3}", _sName, e.GetErrorText(), e.Source, e.StackTrace);
                    val = 0;
				}
                return val;
			}
			// A hardware error while setting is only traced. The caller gets no signal that the
			// move failed.
			set
            {
                try                
                {                        
                    Thread.CurrentThread.GetHashCode().ToString();

                    if (_theBCV!=null)
					{
						// Adjust the current native value
						_theBCV.SetControlValue(value);
					}
				}
				catch (VelmeTro.HardwareModel.Exception e)
				{
					IxleNor.Trace(true, "Unit: {0}; Message: {1}; Source: {2}; StackTrace: {3}", _sName, e.GetErrorText(), e.Source, e.StackTrace);
				}

			}
		}

		public int DeltaValue
		{
			set
            {
                // Set the native position offset
				SetOffset(value);
			}
		}

		/// <summary>
		/// Both directions go through CurrentValue, so its 0 fallback and its error handling also
		/// apply to the metric value.
		/// </summary>
		public double CurrentMetricsValue
		{
			get
            {
                // Get the current position with 'GetMetricsFromNative'
				// uses the 'CurrentValue' to update the GUI

				return GetMetricsFromNative(CurrentValue);
			}
			set
            {
                // Get the native value for the specified value in Metrics
				// uses the 'CurrentValue' to move the control

				int iNativePos = GetNativeFromMetrics(value);

				// Without an active converter GetNativeFromMetrics gives -1, and that value is
				// not sent to the hardware as a position.
				if (iNativePos != -1)
					CurrentValue = iNativePos;
			}
		}

		public int Velocity
		{
			get 
            {
                if (_theVCV != null)
                {
                    return _theVCV.GetControlValue();
                }
                else
                {
                    return -1;
                }
			}
            set
                    {
                if (_theVCV != null)
                {
                    _theVCV.SetControlValue(value);
                }
            }
        }

		public MetricsConverter theActiveMetricsConverter
		{
			get{ return _theActiveMetricsConverter;}
		}

        #endregion

		protected void	ReadInitialSettings()
		{
			// Create an instance of the generic HMW control interface
			if (_theControlInterface!=null)
			{
				try
				{
					_theBCV = (BasicControlValue)_theControlInterface.GetObject();
					if (_theBCV!=null)
					{					
						// Create an instance of the 'Metrics-Converter' interface
						_theMetricsConverters = _theBCV.GetMetricsConverters();
                    }
				}				
				catch (VelmeTro.HardwareModel.Exception e)
				{
					IxleNor.Trace(true, "Exception Message: {0};\n Source: {1};\n StackTrace: {2}", e.GetErrorText(), e.Source, e.StackTrace);
				}				
			}
		}

		public double GetMetricsFromNative(int iNativeValue)
		{
			// Get the metrics value from native via the actual Metrics-Converter
			try
			{

				if (_theActiveMetricsConverter!=null)
				{
					return _theActiveMetricsConverter.GetMetricsValue(iNativeValue);
				}
				else
				{
					// Without a converter the native value is returned unchanged. For example,
					// 1200 gives 1200.0. Only a converter exception yields -1.
					return (double)(iNativeValue);
				}

			}
			catch (VelmeTro.HardwareModel.Exception e)
			{
				IxleNor.Trace(true, "Exception Message: {0};\n Source: {1};\n StackTrace: {2}", 
					e.GetErrorText(), e.Source, e.StackTrace);

				return (double)(-1);
			}
		}

		public int GetNativeFromMetrics(double dMetricsValue)
		{
			// Get the native value from metrics via the actual Metrics-Converter
			try
			{

				if (_theActiveMetricsConverter!=null)
				{
					return _theActiveMetricsConverter.GetControlValue(dMetricsValue);
				}
				else
				{
					// This direction has no identity fallback. Until SetMetricsConverter succeeds
					// it always returns -1.
					return (int)(-1);
				}

			}
			catch (VelmeTro.HardwareModel.Exception e)
			{
				IxleNor.Trace(true, "Exception Message: {0};\n Source: {1};\n StackTrace: {2}", 
					e.GetErrorText(), e.Source, e.StackTrace);

				return (int)(-1);
			}
		}


		/// <summary>
		/// Does nothing unless delta control was found in the constructor, so offsets on a unit
		/// without it are dropped silently.
		/// </summary>
		protected void	SetOffset(int iOffsetValue)
		{
			// Set native position offset
			if (SupportDeltaControl==true)
			{
				try
				{
					_theDCV.SetControlValueDelta(iOffsetValue);
				}				
				catch (VelmeTro.HardwareModel.Exception e)
				{
					IxleNor.Trace(true, "Unit: {0}; Message: {1}; Source: {2}; StackTrace: {3}", _sName, e.GetErrorText(), e.Source, e.StackTrace);
				}
			}
		}

		/// <summary>
		/// A failed lookup sets the active converter to null. After that, conversions fall back to
		/// the identity (native to metric) and to -1 (metric to native).
		/// </summary>
		public bool	SetMetricsConverter(int iMetricsID)
		{
			// Set a Metrics-Converter via meteric id

			// Ret.	true	- found and set
			//		false	- not found

			bool	bSet = false;

			if (_theMetricsConverters!=null)
			{
				_theActiveMetricsConverter = _theMetricsConverters.FindMetricsConverter(iMetricsID);
				if (_theActiveMetricsConverter!=null)
				{
					bSet = true;
				}
			}
			return bSet;
		}

		// Methods for motorized Control
		// The methodes should move the zoom optic to the postions
		// 'Min' or 'Max' 
		public void MoveAsyncToMin()
		{
			try
			{
				if (_bSupportsDirectAsyncControl==true)
				{
					_theDCVA.StartTowardsMin();
				}
			}
			catch (VelmeTro.HardwareModel.Exception e)
			{
				IxleNor.Trace(true, "Message: {0}; Source: {1}; StackTrace: {2}", 
					e.GetErrorText(), e.Source, e.StackTrace);
			}
		}

		public void MoveAsyncToMax()
		{
			try
			{
				if (_bSupportsDirectAsyncControl==true)
				{
					_theDCVA.StartTowardsMax();
				}
			}
			catch (VelmeTro.HardwareModel.Exception e)
			{
				IxleNor.Trace(true, "Message: {0}; Source: {1}; StackTrace: {2}", 
					e.GetErrorText(), e.Source, e.StackTrace);
			}
		}

		/// <summary>
		/// Unlike MoveAsyncTo, the result is kept in the list. Completion is then reported through
		/// OnAsyncMovementResult by the timer handler, not to the caller.
		/// </summary>
		public void ManagedMoveAsyncTo(int iPosition)
		{
			try
			{
				if (_bSupportsAsyncControl==true)
				{
					AsyncResult	asyncResult = _theBCVA.SetControlValueAsync(iPosition);
					_theAsyncResultList.Add(asyncResult);
				}
			}
			catch (VelmeTro.HardwareModel.Exception e)
			{
				IxleNor.Trace(true, "Message: {0}; Source: {1}; StackTrace: {2}", 
					e.GetErrorText(), e.Source, e.StackTrace);
			}
		}

		/// <summary>
		/// The caller owns the returned result. It is not tracked or disposed here. Null means
		/// async control is unsupported or the start failed.
		/// </summary>
		public AsyncResult MoveAsyncTo(int iPosition)
		{
			try
			{
				if (_bSupportsAsyncControl==true)
				{
					return _theBCVA.SetControlValueAsync(iPosition);
				}
				else
				{
					return null;
				}
			}
			catch (VelmeTro.HardwareModel.Exception e)
			{
				IxleNor.Trace(true, "Message: {0}; Source: {1}; StackTrace: {2}", 
					e.GetErrorText(), e.Source, e.StackTrace);
				return null;
			}
		}

		public void Stop()
		{
			try
			{
				if (_bSupportsHaltControl==true)
				{
					_theHCV.Halt();					
				}
			}
			catch (VelmeTro.HardwareModel.Exception e)
			{
				IxleNor.Trace(true, "Message: {0}; Source: {1}; StackTrace: {2}", 
					e.GetErrorText(), e.Source, e.StackTrace);
			}
		}

		private DateTime  m_ts = DateTime.MinValue;

		// Need to be done manually in older versions, event for that
		public void ManualControlValueUpdate(object sender, EventArgs ea)
		{
			AsyncResult asyncResult = null;
			int state = -1;
			int controlValue = -1;
			int iMaxIdx = -1;			
			int iIdx = -1;

			System.Windows.Forms.Timer myTimer = (System.Windows.Forms.Timer)sender;

			// Avoid condition where timer return EVENT before thread can be completed
			// Waits for timer event of size dTimerInterval before further events processed
			if (m_ts == DateTime.MinValue)
				this.m_ts = DateTime.Now;
			else
			{

				double ms = DateTime.Now.Subtract(m_ts).TotalMilliseconds;
				if(ms < myTimer.Interval)
				{
					// ignore event 
					return;
				}
			}

					

			try
			{
				int iThreadID = Thread.CurrentThread.GetHashCode();
				String strThreadID = iThreadID.ToString();
                IxleNor.Enter(theTraceSwitcher.TraceVerbose, 
							"MicControlBaseClass.ManualControlValueUpdate() --> Unit: {0}  /  ThreadID: {1}",
							 _sName, strThreadID);

				if (_bSupportsAsyncControl==true)
				{
					iMaxIdx = _theAsyncResultList.Count;
					for(iIdx=0; iIdx<iMaxIdx; iIdx++)
					{
						asyncResult = (AsyncResult)_theAsyncResultList[iIdx];
						if(asyncResult!=null)
						{
							state = asyncResult.GetState();
							// Any state other than active counts as finished. The result is
							// disposed, its slot is set to null, and subscribers get the final
							// state.
							if(state!=(int)AsyncResultConstants.eActive)
							{
								asyncResult.Dispose();
								_theAsyncResultList[iIdx]=null;

								AsyncMovementResult handler 
									= (AsyncMovementResult) Events[IDAsyncMoveResult];
								if (null != handler) 
								handler(this, state);								
							}
						}
					}
					// Null slots are removed in a second pass, from the end backwards, so removing
					// an entry does not shift the indexes still to be checked.
					iIdx=iMaxIdx;
					while(iIdx>0)
					{
						if(_theAsyncResultList[iIdx-1]==null)
						{
							_theAsyncResultList.RemoveAt(iIdx-1);
						}
						iIdx--;
					}
				}


				if (_theBCV!=null)
				{
					// Repeatly receive control value events
					// The events are fired only when something 
					// can be read from RCL_MC. This does not seem 
					// to be the case with all kind of event (?)
					
					controlValue = _theBCV.GetControlValue();
					// A change event is fired only when the polled value differs from the cache.
					// It reports this object as sender, whereas the hardware path reports the
					// unit.
					if (_theCurrentControlValue != controlValue)
					{
						_theCurrentControlValue = controlValue;
						
						// fire only the event if it is subscribed - service request
						CurrentValueChanged handler 
							= (CurrentValueChanged) Events[IDValueChanged];
						
						// checks whether IDValueChanged is called from somewhere
						// exception arises if it's a straight call
						if (null != handler) 
							handler(this,
								controlValue);
					}												
				}

				IxleNor.Leave(theTraceSwitcher.TraceVerbose, "MicControlBaseClass.ManualControlValueUpdate() <-- Unit: {0}\n", _sName);
			}
			catch (VelmeTro.HardwareModel.Exception)
			{
				// In case of error the error reporting is done in the GetControlValue() method
				// or SetControlValue() method
			}
			finally
			{
                // Runs in finally, so the throttle also measures from ticks that failed.
                this.m_ts = DateTime.Now;
			}
			
		}

        public delegate void CurrentValueChanged(object sender, int iNewControlValue);

        public delegate void CurrentValueChangedExt(object sender, int iid, int iNewControlValue);

        public delegate void AsyncMovementResult(object sender, int iAsyncResultValue);


	}

}
