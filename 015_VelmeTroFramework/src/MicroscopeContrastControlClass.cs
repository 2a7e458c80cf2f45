using System;
using System.Collections;
using System.Windows.Forms;
using VelmeTro.HardwareModel;
using VelmeTro.Framework.Diagnostics;


namespace VelmeTro.Framework
{
	/// <summary>
	/// Summary description for MicroscopeContrastControlClass.
	/// </summary>
	public class MicroscopeContrastControlClass
    {
		#region Member
		protected System.Diagnostics.TraceSwitch theTraceSwitcher;

		/// <summary>
		/// Reference count of StartAutoUpdate calls; StopAutoUpdate only stops polling when it
		/// drops to one or below, so every start needs a matching stop.
		/// </summary>
		protected int			_iAutoUpdateCounter = 0;		
		protected bool			_bHasEventInterface = false;
		protected bool			_bSubscribed = false;
		protected bool			_bEnableNotification = true;

		/// <summary>
		/// Must not be null: the constructor calls GetObject on it without a check.
		/// </summary>
		protected Interface						_theContrastInterface	= null;
		protected Interface						_theEventInterface		= null;
		protected MicroscopeContrastingMethods	_theMCM					= null;
		protected ComponentPropertyIndexer		_theProperties			= null;
		private Timer							_timer				= new Timer();	
		protected int							_ManualUpdateInterval = 1000;
		protected EventSource					_theEventSource		= null;
		protected EventSource.ValueChangedEventHandler			_theEventHandler;
		
		/// <summary>
		/// -1 marks "no method read yet"; it is also what GetMethodIDFromName returns for an
		/// unknown name.
		/// </summary>
		protected int			_iCurrentMethod		= -1;
		/// <summary>
		/// Last method ID reported by the polling path; starting at -1 makes the first poll always
		/// fire OnCurrentValueChanged.
		/// </summary>
		protected int			_iPreviousMethod	= -1;
		protected string		_sCurrentMethodName = "";

		// Method index list 
		protected ContrastMethodIndexer _theContrastMethodIndexer= new ContrastMethodIndexer();

		/// <summary>
		/// These three lists are parallel: index i in the ID, name and group lists describes the
		/// same method, so they must only be filled together.
		/// </summary>
		protected System.Collections.ArrayList _alAllMethodsID		= new System.Collections.ArrayList();
		protected System.Collections.ArrayList _alAllMethods		= new System.Collections.ArrayList();
		protected System.Collections.ArrayList _alAllMethodsGroup	= new System.Collections.ArrayList();
		protected System.Collections.ArrayList _alSupportedMethods	= new System.Collections.ArrayList();


		//------------------------------------------------------------
		// Call back
		//
		public event CurrentValueChanged OnCurrentValueChanged; 


		#region Constructor Destructor
		// Constructor
		public MicroscopeContrastControlClass(Interface ifContrast, Interface ifEvents, ComponentPropertyIndexer theProperties)
		{
			// Verbosity of the trace output from this class is controlled by the switch named
			// here.
			this.theTraceSwitcher	= new System.Diagnostics.TraceSwitch("MicroscopeContrastControlClass", "The Alrinor 'MicroscopeContrastControlClass' Tracer");

			this._theContrastInterface	= ifContrast;
			this._theEventInterface		= ifEvents;

			// A non-null event interface selects hardware events; otherwise StartAutoUpdate falls
			// back to timer polling.
			if(ifEvents != null)
				this._bHasEventInterface	= true;

		    // Get the method control hook
		    _theMCM = (MicroscopeContrastingMethods)this._theContrastInterface.GetObject();

			// build up the hw event handler
			_theEventHandler = new EventSource.ValueChangedEventHandler (this.InternalOnValueChangedEvent);

			// keep a handle to the property indexer
			this._theProperties				= theProperties;
						
			// Create all methods list
			CreateAllMethodsList();

			// Get usual informations
			ReadInitialSettings();

		}

		#endregion

		#region Supporting Func

		public int ManualUpdateInterval 
		{
			get{return this._ManualUpdateInterval;}
			set{this._ManualUpdateInterval=value;}
		}

		// Method relevant stuff
		public int CurrentMethodID      
		{
			// Every read queries the hardware, so it can change _sCurrentMethodName as a side
			// effect.
			get
			{
				// Get the current method
				this.GetMethod();
				
				return this._iCurrentMethod;
			}
			// The field is stored before SetMethodByID sends it; if the hardware throws, the field
			// keeps the requested ID anyway.
			set
			{
				// Set the current ID
				this._iCurrentMethod = value;

				// Set the contrasting method
				this.SetMethodByID();
			}
		}

		public string		CurrentMethod
		{
			get
			{
				// Get the current method
				this.GetMethod();
				
				return this._sCurrentMethodName;
			}
			// An unknown name resolves to ID -1, and -1 is still sent to the hardware.
			set
			{
				// Set the current ID
				this._sCurrentMethodName = value;
				
				// Set the contrasting method
				this.SetMethodByName();
			}
		}	

		// Returns the supported methods
		public ContrastMethodIndexer theMethods
		{
			get	{return this._theContrastMethodIndexer;}
		}

		public System.Collections.ArrayList SupportedMethods
		{
			get	{return this._alSupportedMethods;}
		}

		// Supports hardware event
		public bool SupportsHardwareEvents
		{
			get{return this._bHasEventInterface;}
		}

		public System.Collections.ArrayList AllMethods
		{
			get {return this._alAllMethods; }
		}

		
		#endregion

		#endregion

		#region Func

        // Clear autup update
        public void ClearAutoUpdate()
        {
            // Only the hardware-event path is torn down here; a running polling timer is left
            // alone.
            if (this._bSubscribed && this._theEventSource != null)
            {
                // Unsubscribe
                this._theEventSource.UnSubscribe(this._theEventHandler);
                _theEventSource.Dispose();
                _theEventSource = null;
                this._bSubscribed = false;
            }
        }

		public void StartAutoUpdate()
		{
			
            // add counter
            this._iAutoUpdateCounter++;

            try
			{
				// Check for hardware events
				if(this.SupportsHardwareEvents == true)
				{
					// Subscribe the hardware events
					if(this._bSubscribed == false)
					{
						// _theEventSource is set only in ReadInitialSettings; if the event
						// interface returned null, this line throws NullReferenceException, which
						// the catch below does not handle.
						this._theEventSource.Subscribe(this._theEventHandler);
						this._bSubscribed = true;
						this._bEnableNotification = true;
					}
						
					// Start the dispatcher		
					if(this._theEventSource != null)
						this._bEnableNotification = true;
				}
				else
					// start the polling method
					this.EnableManualUpdate(true);
			}
            catch (VelmeTro.HardwareModel.Exception exception)
			{
				IxleNor.Trace(true,"Exception Message: {0};\n Source: {1};\n StackTrace: {2}",
					exception.GetErrorText(),
					exception.Source,
					exception.StackTrace);
			}
        }

		/// <summary>
		/// With the counter at 3, two calls only decrement it; the third resets it to 0 and stops
		/// polling.
		/// </summary>
		public void StopAutoUpdate()
		{
            // don't stop if the counter is still set
            if (this._iAutoUpdateCounter <= 1)
            {
                try
                {
                    this._iAutoUpdateCounter = 0;

                    // Check for hardware events
                    if (this.SupportsHardwareEvents == true)
                        if (this._bSubscribed == true)
                            // keep notification enabled
                            this._bEnableNotification = true;

                    // Stop the polling method
                    if (this.SupportsHardwareEvents == false)
                        this.EnableManualUpdate(false);
                }
                catch (VelmeTro.HardwareModel.Exception exception)
                {
                    IxleNor.Trace(true, "Exception Message: {0};\n Source: {1};\n StackTrace: {2}",
                        exception.GetErrorText(),
                        exception.Source,
                        exception.StackTrace);
                }
            }
            else
                this._iAutoUpdateCounter--;
		}

        /// <summary>
        /// This methods allows a direct switch off.
        /// You need this method when you want to force a StopAutoUpdate when
        /// using multiple components on one page which share the same hardware element.
        /// </summary>
        public void DirectStopAutoUpdate()
        {
            // Ignores the reference count, so all other users of the same hardware element lose
            // updates as well.
            this._iAutoUpdateCounter = 0;

            try
            {
                // Check for hardware events
                if (this.SupportsHardwareEvents == true && _theEventSource != null)
                {
                    if (this._bSubscribed == true)
                        // keep notification enabled
                        this._bEnableNotification = true;
                }
                else
                    // Stop the polling method
                    this.EnableManualUpdate(false);
            }
            catch (VelmeTro.HardwareModel.Exception exception)
            {
                IxleNor.Trace(true, "Exception Message: {0};\n Source: {1};\n StackTrace: {2}",
                           exception.GetErrorText(),
                           exception.Source,
                           exception.StackTrace);
            }
        }

		/// <summary>
		/// Rebuilds only the supported list; the all-methods lists from construction are kept, so
		/// group lookups still work.
		/// </summary>
		public void Update()
		{
			if (this.theMethods!= null)
				this.theMethods.Clear();

			if(this._alSupportedMethods != null)
				this._alSupportedMethods.Clear();

			// Update all properties
			if(this._theProperties != null)
				this._theProperties.Update();

			// Read supported conrast methods
			this.ReadSupportedContrastMethods();
		}

		#region Access to methods

		// Returns the method ID by its name
		public int GetMethodIDByName(string sName)
		{
			// Get the ID from method
			return GetMethodIDFromName(sName);
		}

		// Return the method name depending on the ID
		public string GetMethodNameFromID(int iID)
		{
			// Setup defaults
			string sRet = "?";
			// "?" is returned for an unknown ID or when the method list is empty.
			int iPos = -1;

			// Do we have the methods list?
			if(this._alAllMethods.Count > 0)
			{
				// Get the ID pos from the list
				iPos = this._alAllMethodsID.IndexOf(iID);

				// Get the method name
				if(iPos > -1)
					sRet = (string)_alAllMethods[iPos];
			}

			return sRet;
		}

		// Return the method group depending on the ID
		public string GetMethodGroupFromID(int iID)
		{
			// Setup defaults
			string sRet = "?";
			int iPos = -1;

			// Do we have the methods list?
			if(this._alAllMethods.Count > 0)
			{
				// Get the ID pos from the list
				iPos = this._alAllMethodsID.IndexOf(iID);

				// Get the method name
				if(iPos > -1)
					sRet = (string)_alAllMethodsGroup[iPos];
			}

			return sRet;
		}

		#endregion

		#region CallbackHooks

		// Needed for "manual" or default value setting
		public void ManualControlValueUpdate(object obj, System.EventArgs e)
		{
			// Defaults
			int iID = -1;

			try 
			{
				// Polling callback: it fires OnCurrentValueChanged only when the hardware ID
				// differs from the last one reported.
				IxleNor.Enter(theTraceSwitcher.TraceVerbose, "MicroscopeContrastControlClass.ManualControlValueUpdate()");

				if(this._theMCM != null)
				{
					// Get the status
					iID = this.CurrentMethodID;

					// Check if we changed the value
					if(iID != _iPreviousMethod)
					{
						// Set current method
						_sCurrentMethodName = GetMethodNameFromID(this._iCurrentMethod);
					
						// Fire event
						if(this.OnCurrentValueChanged != null)
							this.OnCurrentValueChanged(this, iID);

						// Set current value to old val
						_iPreviousMethod = iID;
					}
				}

				IxleNor.Leave(theTraceSwitcher.TraceVerbose, "MicroscopeContrastControlClass.ManualControlValueUpdate()");
			}
            catch (VelmeTro.HardwareModel.Exception exception)
			{
				IxleNor.Trace(true,"Message: {0}; Source: {1}; StackTrace: {2}",
					exception.GetErrorText(),
					exception.Source,
					exception.StackTrace);
			}
		}

		#endregion

		#region Internal functions

		/// <summary>
		/// Each true call adds another Tick handler, so repeated enables without a disable make
		/// ManualControlValueUpdate run several times per tick.
		/// </summary>
		protected void EnableManualUpdate(bool bState)
		{
			if(bState == true)
			{
				// Start the timer
				this._timer.Interval = this._ManualUpdateInterval;
				this._timer.Enabled = bState;

				// set the callback hook
				if(this._timer != null)
					this._timer.Tick +=new EventHandler(ManualControlValueUpdate);
			}
			else
			{
				this._timer.Enabled = bState;

				// set the callback hook
				if(this._timer != null)
					this._timer.Tick -=new EventHandler(ManualControlValueUpdate);
			}
		}

		/// <summary>
		/// Group from the ID range: 100-199 TL, 200-299 IL, 300-399 C, 400 and above RESERVED. IDs
		/// below 100 get the group "?", which keeps the group list in step with the ID and name
		/// lists.
		/// </summary>
		protected void CreateAllMethodsList()
		{
			string	csMethodsList = "";
			int iItems = 0;
			int iLoop = 0;

			// Build up list of methods
			if(this._theMCM != null)
			{
				// all methods 
				VelmeTro.HardwareModel.IdList  MethodIDList		= _theMCM.GetAllMethods();
				VelmeTro.HardwareModel.IdNames MethodNames			= _theMCM.GetMethodNames();

				// Get the number of methods
				iItems = MethodIDList.NumIds();

				for(iLoop = 0;iLoop < iItems;iLoop++)
				{
					// Get the ID
					int	iID = MethodIDList.GetId(iLoop);

					// Add id
					this._alAllMethodsID.Add(iID);

					// Get the method name and add it to the list
					string sName = MethodNames.FindName(iID);

					// Add names
					this._alAllMethods.Add(sName);
	
					// Get the group adn add it to the list
					if(iID >= 100 && iID < 200)
						this._alAllMethodsGroup.Add("TL");
					else
						if(iID >= 200 && iID < 300)
						this._alAllMethodsGroup.Add("IL");
					else
						if(iID >= 300 && iID < 400)
						this._alAllMethodsGroup.Add("C");
					else
						if(iID >= 400)
						this._alAllMethodsGroup.Add("RESERVED");
					else
						this._alAllMethodsGroup.Add("?");

					// add informations to the debug string
					csMethodsList = csMethodsList + this._alAllMethodsID[iLoop].ToString() + " / " + this._alAllMethods[iLoop].ToString() + " / " + this._alAllMethodsGroup[iLoop].ToString() + "\n";
				}
			}
		}


		/// <summary>
		/// Must run after CreateAllMethodsList, because the group lookup in
		/// ReadSupportedContrastMethods reads the all-methods lists.
		/// </summary>
		protected void ReadInitialSettings()
		{
			// Get the current method
			if(this._theMCM != null)
				this.GetMethod();
			
			// Update all supported methods
			this.ReadSupportedContrastMethods();

			// setup for hardware event support
			if(this.SupportsHardwareEvents == true)
				this._theEventSource	= (EventSource)_theEventInterface.GetObject();
		}

		/// <summary>
		/// Assumes _theMCM is non-null, unlike the other accessors.
		/// </summary>
		protected void ReadSupportedContrastMethods()
		{
			int		iId;
			int		iNumMethods;
			int		iLoop;
			string  sGroup = "";
			string  sMethodName = "";

			IdList  theMethodList	= this._theMCM.GetSupportedMethods();
			IdNames theMethodNames	= this._theMCM.GetMethodNames();

			// setup the available contrasting method list for the components controlled access
			iNumMethods				= theMethodList.NumIds();
				
			// For all methods build up a list
			for (iLoop = 0; iLoop < iNumMethods; iLoop++)
			{
				// Get the ID
				iId = theMethodList.GetId(iLoop);

				// Get the method name and add it to the list
				sMethodName = theMethodNames.FindName(iId);

				// Get the group
				sGroup = GetMethodGroupFromID(iId);

				// Create class instance
				MicMethodBaseClass microMethodBaseClass = new  MicMethodBaseClass(sMethodName,sGroup ,iId);

				// Check if instance is available and add it to the index
				if(microMethodBaseClass != null)
				{
					// Keyed by name, so two supported methods with the same name collide in the
					// indexer.
					theMethods.Add(sMethodName, microMethodBaseClass);

					// Add supported methods
					this._alSupportedMethods.Add(iId);
				}
			}
		}
		
		// Needs to have the method id ready
		protected void SetMethodByID()
		{
			try
			{
				// find method
				if(this._theMCM != null)
				{
					// Set method
					_theMCM.SetContrastingMethod(this._iCurrentMethod);

					// Update method name
					_sCurrentMethodName = GetMethodNameFromID(this._iCurrentMethod);
				}
			}
            catch (VelmeTro.HardwareModel.Exception exception)
			{
				IxleNor.Trace(true,"Exception Message: {0};\n Source: {1};\n StackTrace: {2}",
					exception.GetErrorText(),
					exception.Source,
					exception.StackTrace);
			}
		}

		// Needs to have the method name ready
		protected void SetMethodByName()
		{
			try
			{
				// find method
				if(this._theMCM != null)
				{
					// Get ID by name
					this._iCurrentMethod = GetMethodIDFromName(_sCurrentMethodName);

					// Set method
					_theMCM.SetContrastingMethod(this._iCurrentMethod);
				}
			}
            catch (VelmeTro.HardwareModel.Exception exception)
			{
				IxleNor.Trace(true,"Exception Message: {0};\n Source: {1};\n StackTrace: {2}",
					exception.GetErrorText(),
					exception.Source,
					exception.StackTrace);
			}
		}

		// gets current method and sets its ID
		protected void GetMethod()
		{
			try
			{
				// find method
				if(this._theMCM != null)
				{
					// Get method
					this._iCurrentMethod = _theMCM.GetContrastingMethod();

					// Get the current method name
					this._sCurrentMethodName = GetMethodNameFromID(this._iCurrentMethod);
				}
			}
            catch (VelmeTro.HardwareModel.Exception exception)
			{
				IxleNor.Trace(true,"Exception Message: {0};\n Source: {1};\n StackTrace: {2}",
					exception.GetErrorText(),
					exception.Source,
					exception.StackTrace);
			}
		}

		// Get the method ID from the method name
		protected int GetMethodIDFromName(string sName)
		{
			// -1 is returned when the name is not in the list or the list is empty.
			int iRet = -1;
			int iPos = -1;

			if(this._alAllMethods.Count > 0)
			{
				// Get the name pos on the list
				iPos = this._alAllMethods.IndexOf(sName);

				// Get the id from the list
				if(iPos > -1)
					iRet = (int)this._alAllMethodsID[iPos];
			}

			return iRet;
		}

		#endregion

		#region delegate compatible method callbacks

		// Callbacks	------------------------------------------------------------------
		public delegate void CurrentValueChanged(object sender, int iNewControlValue);

	
		//--------------------------------------------------------------
		// OnValueChangedEvent
		protected void InternalOnValueChangedEvent(Unit senderUnit, int iid, int nControlValue)
		{
			// Only value-change ID 0x1000 is forwarded. Note the sender passed on is the hardware
			// unit, not this object.
			if(this.OnCurrentValueChanged != null && this._bEnableNotification == true && iid == 0x1000)
			{
				// set new current value
				this.OnCurrentValueChanged(senderUnit, nControlValue);
			}

		}
		#endregion

		#endregion

	}
}
