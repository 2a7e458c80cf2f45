using System;

using VelmeTro.HardwareModel;
using hwmod = VelmeTro.HardwareModel;

namespace VelmeTro.Framework
{
	/// <summary>
	/// Controls an x and a y axis together.
	/// </summary>
	public class MicXYAxisControlBaseClass
	{
		#region delegates

		public delegate void CurrentValueChanged(System.Object sender, int iNewControlValue);
		public delegate void CurrentValueChangedExt(System.Object sender, int iid, int iNewControlValue);
		/// <summary>
		/// Raised once per finished x/y pair with the final state of each axis; it is invoked
		/// asynchronously, so handlers run off the caller's thread.
		/// </summary>
		public delegate void XYAsyncMovementResult(System.Object sender, int iXAsyncResultValue, int iYAsyncResultValue);

		#endregion


		#region Member Variables

		/// <summary>
		/// Backing fields for the events below; add and remove are synchronized on the instance, so
		/// they are only changed under that lock.
		/// </summary>
		private CurrentValueChanged OnCurrentValueChangedDelegate = null;
		private CurrentValueChangedExt OnCurrentValueChangedExtDelegate = null;
		private XYAsyncMovementResult OnXYAsyncMovementResultDelegate = null;

		/// <summary>
		/// Defaults to false, so no value-change notification is forwarded until EnableNotification
		/// is set.
		/// </summary>
		protected bool	_bEnableNotification;
		protected bool	_bSupportsDeltaControl;
		protected bool	_bSupportsDirectAsyncControl;
		protected bool	_bSupportsAsyncControl;
		protected bool _bSupportsHaltControl;
		protected System.Diagnostics.TraceSwitch theTraceSwitcher;

		//Kontrollbase
		protected hwmod.Interface _theControlInterface;
		protected hwmod.Interface _theDeltaControlInterface;
		protected hwmod.Interface _theDirectedAsyncControlInterface;
		protected hwmod.Interface _theAsyncControlInterface;
		protected hwmod.Interface _theHaltControlInterface;
		//Kontrollwert_direkt base
		protected hwmod.BasicControlValue _theBCV;
		//Kontrollbase direkt_async
		protected hwmod.BasicControlValueAsync _theBCVA;
		//Kontrollwert delta
		protected hwmod.DeltaControlValue _theDCV;
		//Kontrollbase delta direkt_async
		protected hwmod.DirectedControlValueAsync _theDCVA;
		//Stop Control
		protected hwmod.HaltControlValue _theHCV;

		// internal variables
		protected int	_theCurrentControlValue;
		/// <summary>
		/// Compared against the unit's exposed type name in InternalOnValueChangedEvent; only
		/// events from a unit whose type id renders to this name are forwarded.
		/// </summary>
		protected string _sName = "?";

		//Metr_ID (Objektiv, Z-MessbereichID)
		protected hwmod.MetricsConverters _theMetricsConverters;
		protected hwmod.MetricsConverter _theActiveMetricsConverter;
		protected hwmod.AsyncResult _theAsyncResult;

		// hierin speichere ich verschiedene Bewegungen
		protected MicXYAxisAsyncResult[] _theXYAsyncResultList = new MicXYAxisAsyncResult[3];

		// Achsen werden über Konstruktorparameter festgelegt
		protected MicComponentBaseClass _theXAxis;
		protected MicComponentBaseClass _theYAxis;

		#endregion //Member Variables

		#region Constructor


		///<summary>
		///	Konstruktor
		///</summary>
		public MicXYAxisControlBaseClass(MicComponentBaseClass axisX, MicComponentBaseClass axisY, string name)
		{
			theTraceSwitcher = new System.Diagnostics.TraceSwitch("MicXYAxisControlBaseClass", "The Alrinor 'MicXYAxisControlBaseClass' Tracer");

			_sName = name;

			Diagnostics.IxleNor.Enter(theTraceSwitcher.TraceVerbose, "MicXYAxisControlBaseClass.MicXYAxisControlBaseClass()");
			Diagnostics.IxleNor.Trace(theTraceSwitcher.TraceVerbose, "$Header: /RALVONO/Models/HWModelWrp/MicXYAxisControlBaseClass.cs 5     7/01/05 10:51 Sample-u $");

			// Achsen festlegen
			_theXAxis = axisX;
			_theYAxis = axisY;

			// read initial control capabilities
			ReadInitialSettings();

			Diagnostics.IxleNor.Leave(theTraceSwitcher.TraceVerbose, "MicXYAxisControlBaseClass.MicXYAxisControlBaseClass()");
		}//public MicXYAxisControlBaseClass()

		#endregion //Constructor

		#region interface events

		///<summary> 
		///	Inform about changes of the control value
		///</summary>
		public event CurrentValueChanged OnCurrentValueChanged 
		{
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] 
			add  { OnCurrentValueChangedDelegate += value; }
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] 
			remove  { OnCurrentValueChangedDelegate -= value; }
		}

		public event CurrentValueChangedExt OnCurrentValueChangedExt 
		{
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] 
			add  { OnCurrentValueChangedExtDelegate += value; }
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] 
			remove  { OnCurrentValueChangedExtDelegate -= value; }
		}

		///<summary> 
		///	Inform about movement result of the control value
		///</summary>
		public event XYAsyncMovementResult OnXYAsyncMovementResult 
		{
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] 
			add  { OnXYAsyncMovementResultDelegate += value; }
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] 
			remove  { OnXYAsyncMovementResultDelegate -= value; }
		}

		/// <summary>
		/// Internal event method which is called from owning Unit.
		/// </summary>
		/// <param name="senderUnit"></param>
		/// <param name="nControlValue"></param>
		public void InternalOnValueChangedEvent(hwmod.Unit senderUnit, int iid, int nControlValue)
		{
			// The filter is by type name, not by instance, so two units of the same type would
			// both pass it.
			string unitName = ((hwmod.TID)(senderUnit.GetUnitType().ExposedTypeId())).ToString();
			if (unitName == this._sName && _bEnableNotification)
			{
				switch(iid) 
				{
					// Only these three ids are forwarded, and only TIDL_Kontrollwert also updates
					// the cached current value; all other ids are ignored.
					case (int)TID.TIDL_Kontrollwert:
					case (int)TID.TIDL_Kontrollzentrum:
					case (int)TID.TIDL_Kontrollwert_Auswahl:
						System.Threading.Thread.CurrentThread.GetHashCode();
						if(iid == (int)TID.TIDL_Kontrollwert) 
						{
							_theCurrentControlValue = nControlValue;
						}
						// Both the plain and the extended handlers get the same value; the
						// extended one also receives the id so it can tell the three cases apart.
						if (OnCurrentValueChangedDelegate != null)
							OnCurrentValueChangedDelegate(senderUnit, nControlValue);
						if (OnCurrentValueChangedExtDelegate != null)
							OnCurrentValueChangedExtDelegate(senderUnit, iid, nControlValue);
						break;
				}
			}
		}

		#endregion interface events

		#region public control properties

		///<summary> 
		///	Control notification
		///</summary>
		public bool EnableNotification
		{
			get
			{
				return _bEnableNotification;
			}
			set
			{
				_bEnableNotification = value;
			}
		}

		///<summary> 
		///	Showing if delta control is supported
		///</summary>
		public bool SupportDeltaControl
		{
			get
			{
				return _bSupportsDeltaControl;
			}
		}

		///<summary> 
		///	Showing of direct controlled Controll are supported
		///</summary>
		public bool SupportDirectedAsyncControl
		{
			get
			{
				return _bSupportsDirectAsyncControl;
			}
		}

		///<summary> 
		///	Showing if async controll is supported
		///</summary>
		public bool SupportAsyncControl
		{
			get
			{
				return _bSupportsAsyncControl;
			}
		}

		///<summary> 
		///	Showing if halt control is supported
		///</summary>
		public bool SupportHaltControl
		{
			get
			{
				return _bSupportsHaltControl;
			}
		}

		#endregion public control properties

		#region public axis properties

		///<summary> 
		///	Axis max nativ position
		///</summary>
		public int MaxValue
		{
			get
			{
				// MaxValue and MinValue return -1 when no basic control value is bound, which
				// callers cannot tell apart from a real limit of -1.
				if (_theBCV != null)
				{
					return _theBCV.MaxControlValue();
				}
				return -1;
			}
		}

		///<summary> 
		///   Axis min nativ position
		///</summary>
		public int MinValue
		{
			get
			{
				if (_theBCV != null)
				{
					return _theBCV.MinControlValue();
				}
				return -1;
			}
		}

		///<summary> 
		///	Actual nativ position
		///</summary>
		public int CurrentValue
		{
			get
			{
				// NOTE: set to zero again, because GetControlValue() throws exception if object does not implement unit.
				int iControlValue = 0;
				try 
				{
					// With no basic control value, or when the read throws a hardware exception,
					// the getter returns 0 after logging.
					if (_theBCV != null)
					{
						System.Threading.Thread.CurrentThread.GetHashCode();
						iControlValue = _theBCV.GetControlValue();
						return iControlValue;
					}
				}
				catch (hwmod.Exception exc) 
				{
					Diagnostics.IxleNor.Trace(true, "Unit: {0}; Message: {1}; Source: {2}; StackTrace: {3}", new object[] {_sName, exc.GetErrorText(), exc.Source, exc.StackTrace});
                }
				return iControlValue;
			}
			// The setter silently does nothing without a basic control value; hardware exceptions
			// are logged, not rethrown.
			set 
			{
				try 
				{
					System.Threading.Thread.CurrentThread.GetHashCode();
					if (_theBCV != null)
					{
						_theBCV.SetControlValue(value);
					}
				}
				catch (hwmod.Exception exc) 
				{
					Diagnostics.IxleNor.Trace(true, "Unit: {0}; Message: {1}; Source: {2}; StackTrace: {3}", new object[] {_sName, exc.GetErrorText(), exc.Source, exc.StackTrace});
				}
			}
		}

		///<summary> 
		///	Set the delta value on the device
		///</summary>
		public int DeltaValue
		{
			// Delegates to SetOffset, which does nothing unless delta control is supported.
			set { SetOffset(value); }
		}

		///<summary> 
		///	Actual physical position
		///</summary>
		public double CurrentMetricsValue
		{
			get 
			{
				// Falls back to the raw native value when no metrics converter is active, so the
				// result is then not in millimetres.
				return GetMetricsFromNative(this.CurrentValue);
			}
			set 
			{
				// Without an active converter the native value is 0, so the setter would drive the
				// axis to position 0.
				int iNative = GetNativeFromMetrics(value);
				this.CurrentValue = iNative;
			}
		}

		public hwmod.MetricsConverter theActiveMetricsConverter
		{
			get 
			{
				return _theActiveMetricsConverter;
			}
		}

		#endregion public axis properties

		#region protected methods

		///<summary> 
		///	Read control capabilities from the device
		///</summary>
		protected void ReadInitialSettings()
		{
			// asynchrone control?
			if (_theXAxis != null)
			{
				// Async support is taken from the x axis alone; the y axis is consulted only when
				// there is no x axis.
				_bSupportsAsyncControl = _theXAxis.SupportsAsyncControl;
			}
			else 
			{
				if (_theYAxis != null)
				{
					_bSupportsAsyncControl = _theYAxis.SupportsAsyncControl;
				}
			}
		}

		/// <summary>
		/// Get physical position out of control value
		/// </summary>
		/// <param name="iNativeValue"></param>
		/// <returns>The actual axis position in metrics values [mm]</returns>
		protected double GetMetricsFromNative(int iNativeValue)
		{
			try 
			{
				// Without a converter the native value is passed through unchanged, e.g. 1200
				// becomes 1200.0; a hardware exception yields 0.
				if (this._theActiveMetricsConverter != null)
				{
					return this._theActiveMetricsConverter.GetMetricsValue(iNativeValue);
				}
				return (double)iNativeValue;
			}
			catch (hwmod.Exception exc) 
			{
				Diagnostics.IxleNor.Trace(true, "Exception Message: {0};\n Source: {1};\n StackTrace: {2}", new object[] {exc.GetErrorText(), exc.Source, exc.StackTrace});
			}
			return 0;
		}

		/// <summary>
		/// Calculate native value from the metric value of the axis
		/// </summary>
		/// <param name="dMetricsValue"></param>
		/// <returns>The native value of the axis metrics converter</returns>
		protected int GetNativeFromMetrics(double dMetricsValue)
		{
			try 
			{
				// Unlike the metrics direction, a missing converter gives 0 here, not the input.
				if (this._theActiveMetricsConverter != null)
				{
					return this._theActiveMetricsConverter.GetControlValue(dMetricsValue);
				}
				return  0;
			}
			catch (hwmod.Exception exc) 
			{
				Diagnostics.IxleNor.Trace(true, "Exception Message: {0};\n Source: {1};\n StackTrace: {2}", new object[] {exc.GetErrorText(), exc.Source, exc.StackTrace});
			}			
			return 0;
		}


		///<summary> 
		///	Set the delta value on the device
		///</summary>
		///<param name="iOffsetValue" type="Int32">
		///	<para>
		///	The new delta value
		///	</para>
		///</param>
		protected void SetOffset(int iOffsetValue)
		{
			if (SupportDeltaControl)
			{
				try 
				{
					_theDCV.SetControlValueDelta(iOffsetValue);
				}
				catch (hwmod.Exception exc) 
				{
					Diagnostics.IxleNor.Trace(true, "Unit: {0}; Message: {1}; Source: {2}; StackTrace: {3}", new object[] {_sName, exc.GetErrorText(), exc.Source, exc.StackTrace});
				}
			}
		}

		///<summary> 
		///	Check the watchlist of running async xy movements
		///</summary>
		protected void CheckXYAsyncResultList()
		{
			// Walks every watchlist slot; a movement is reported and released only once neither
			// axis is still running.
			int iXResult = -1;
			int iYResult = -1;
			int i = 0;
			int count = 0;
			MicXYAxisAsyncResult oAsyncResult = null;

			count = _theXYAsyncResultList.GetLength(0);

			for (i = 0; i < count; i++)
			{
				oAsyncResult = _theXYAsyncResultList[i];
				if (oAsyncResult != null)
				{
					iXResult = oAsyncResult.theXAsyncResult.GetState();
					iYResult = oAsyncResult.theYAsyncResult.GetState();

					// Both states must have left TIdST_Laufend; if either axis is still running
					// the slot stays occupied until a later check.
					if (iXResult != (int)TIdxxState.TIdST_Laufend 
						&& iYResult != (int)TIdxxState.TIdST_Laufend)
					{
						XYAsyncMovementResult handlers = OnXYAsyncMovementResultDelegate;
						if (handlers != null)
							foreach (XYAsyncMovementResult handler in handlers.GetInvocationList())
								handler.BeginInvoke(this, iXResult, iYResult, null, null);

						// The slot is disposed and cleared after the report, so each finished
						// movement is reported exactly once.
						oAsyncResult.Dispose();
						_theXYAsyncResultList[i] = null;
					}
				}
			}
		}

		///<summary> 
		///	Get an empty slot in the watchlist, where to present running async xy movements
		///</summary>
		///<return value="Int32">
		///	The index of the free Watchlist slot (invalid if -1)
		///</return>>
		protected int GetFreeWatchXYAsyncResultIndex()
		{
			// Returns the first empty slot, or -1 when all three are in use.
			int iFreeIndex = -1;
			int i = 0;
			int count = 0;
			count = _theXYAsyncResultList.GetLength(0);

			for (i = 0; i < count; i++)
			{
				if (_theXYAsyncResultList[i] == null)
				{
					iFreeIndex = i;
					// Setting i to count ends the loop after the first free slot is found.
					i = count;		// terminate loop
				}
			}
			
			return iFreeIndex;
		}

		///<summary> 
		///	Prepare to watch an async xy movement
		///</summary>
		///<param name="idx" type="Int32">
		///	<para>
		///	The index of the free Watchlist slot to use
		///	</para>
		///</param>
		///<param name="asxyResult" type="MicXYAxisAsyncResult">
		///	<para>
		///	The async xy movement result to be watched
		///	</para>
		///</param>
		protected void WatchXYAsyncResult(int idx, MicXYAxisAsyncResult asxyResult)
		{
			// Overwrites whatever is at idx; callers must pass an index obtained from
			// GetFreeWatchXYAsyncResultIndex.
			_theXYAsyncResultList[idx] = asxyResult;
		}

		#endregion protected methods

		#region public methods

		// x/y control methods
		///<summary> 
		///	Move the x and y axis of controll
		///</summary>
		///<param name="iXPosition" type="Int32">
		///	<para>
		///	The new x nativ position
		///	</para>
		///</param>
		///<param name="iYPosition" type="Int32">
		///	<para>
		///	The new y nativ position
		///	</para>
		///</param>
		public void ManagedMoveAsyncTo(int iXPosition, int iYPosition)
		{
			try 
			{
				// Both axes must support async control; otherwise nothing is moved and nothing is
				// watched.
				if (_theXAxis.theControl.SupportAsyncControl 
					&& _theYAxis.theControl.SupportAsyncControl)
				{
					int idx = GetFreeWatchXYAsyncResultIndex();

					// With all three slots busy the request is dropped without moving either axis
					// or reporting an error.
					if (idx > -1)
					{
						// X is started before Y; if the Y start throws, X is already moving and
						// its result is never watched.
						AsyncResult arX = _theXAxis.theControl.MoveAsyncTo(iXPosition);
						AsyncResult arY = _theYAxis.theControl.MoveAsyncTo(iYPosition);
						MicXYAxisAsyncResult asyncResult = new MicXYAxisAsyncResult(arX, arY);
						WatchXYAsyncResult(idx, asyncResult);
					}
				}
			}
			catch (hwmod.Exception exc) 
			{
				Diagnostics.IxleNor.Trace(true, "Message: {0}; Source: {1}; StackTrace: {2}", new object[] {exc.GetErrorText(), exc.Source, exc.StackTrace});
			}
		}
		///<summary> 
		///	Move the x and y axis of controll
		///</summary>
		///<param name="iXPosition" type="Int32">
		///	<para>
		///	The new x nativ position
		///	</para>
		///</param>
		///<param name="iYPosition" type="Int32">
		///	<para>
		///	The new y nativ position
		///	</para>
		///</param>
		public MicXYAxisAsyncResult MoveAsyncTo(int iXPosition, int iYPosition)
		{
			try 
			{
				// Returns null when either axis lacks async control or a start fails; the caller
				// owns and must dispose the returned result.
				if (_theXAxis.theControl.SupportAsyncControl
					&& _theYAxis.theControl.SupportAsyncControl)
				{
					AsyncResult arX = _theXAxis.theControl.MoveAsyncTo(iXPosition);
					AsyncResult arY = _theYAxis.theControl.MoveAsyncTo(iYPosition);
					MicXYAxisAsyncResult asyncResult = new MicXYAxisAsyncResult(arX, arY);
					return asyncResult;
				}
				return null;
			}
			catch (hwmod.Exception exc) 
			{
				Diagnostics.IxleNor.Trace(true, "Message: {0}; Source: {1}; StackTrace: {2}", new object[] {exc.GetErrorText(), exc.Source, exc.StackTrace});
				return null;
			}
		}
		///<summary> 
		///	Move the two axis of controll and blocks
		///</summary>
		///<param name="iXPosition" type="Int32">
		///	<para>
		///	The new x nativ position
		///	</para>
		///</param>
		///<param name="iYPosition" type="Int32">
		///	<para>
		///	The new y nativ position
		///	</para>
		///</param>
		public void MoveTo(int iXPosition, int iYPosition)
		{
			try {
				// Negative targets on either axis make the call a no-op, so -1 can serve as a
				// "don't move" marker.
				if (iXPosition > -1 && iYPosition > -1)
				{
					if (_theXAxis.theControl.SupportAsyncControl
						&& _theYAxis.theControl.SupportAsyncControl)
					{
						AsyncResult arX = _theXAxis.theControl.MoveAsyncTo(iXPosition);
						AsyncResult arY = _theYAxis.theControl.MoveAsyncTo(iYPosition);

						// Blocks the calling thread, polling every 250 ms until neither axis
						// reports TIdST_Laufend; there is no timeout.
						while (arX.GetState() == (int)TIdxxState.TIdST_Laufend 
							|| arY.GetState() == (int)TIdxxState.TIdST_Laufend)
						{
							System.Threading.Thread.Sleep(250);
						}
						// Speicher freigeben
						arX.Dispose();
						arY.Dispose();
					}
					else
					{	// Fallback to normal sync method
						// In the synchronous fallback X is set fully before Y, so the axes move
						// one after the other.
						_theXAxis.theControl.CurrentValue = iXPosition;
						_theYAxis.theControl.CurrentValue = iYPosition;
					}
				}
			}
			catch (hwmod.Exception exc) 
			{
				Diagnostics.IxleNor.Trace(true, "Message: {0}; Source: {1}; StackTrace: {2}", new object[] {exc.GetErrorText(), exc.Source, exc.StackTrace});
			}
		}

		///<summary> 
		///	Get actual native positions of the control axis
		///</summary>
		///<param name="iCurrentXPos" type="Int32">
		///	<para>
		///	The actual x native position
		///	</para>
		///</param>
		///<param name="iCurrentYPos" type="Int32">
		///	<para>
		///	The actual y native position
		///	</para>
		///</param>
		public void GetPos(ref int iCurrentXPos, ref int iCurrentYPos)
		{
			iCurrentXPos = _theXAxis.theControl.CurrentValue;
			iCurrentYPos = _theYAxis.theControl.CurrentValue;
		}

		// physical position methods
		///<summary> 
		///	Move the x and y axis of controll
		///</summary>
		///<param name="dblXPosition" type="Double">
		///	<para>
		///	The new x physical position
		///	</para>
		///</param>
		///<param name="dblYPosition" type="Double">
		///	<para>
		///	The new y physical position
		///	</para>
		///</param>
		public void ManagedMoveAsyncTo(double dblXPosition, double dblYPosition)
		{
			// NOT IMPLEMENTED...
		}
		///<summary> 
		///	Move the x and y axis of controll
		///</summary>
		///<param name="dblXPosition" type="Double">
		///	<para>
		///	The new x physical position
		///	</para>
		///</param>
		///<param name="dblYPosition" type="Double">
		///	<para>
		///	The new y physical position
		///	</para>
		///</param>
		public MicXYAxisAsyncResult MoveAsyncTo(double dblXPosition, double dblYPosition)
		{
			// NOT IMPLEMENTED...
			return null;
		}
		///<summary> 
		///	Move the two axis of controll
		///</summary>
		///<param name="dblXPosition" type="Double">
		///	<para>
		///	The new x physical position
		///	</para>
		///</param>
		///<param name="dblYPosition" type="Double">
		///	<para>
		///	The new y physical position
		///	</para>
		///</param>
		public void MoveTo(double dblXPosition, double dblYPosition)
		{
			int iNewXValue = -1;
			int iNewYValue = -1;

			try 
			{
				// A failed conversion yields -1 from this path only if the axis control returns
				// it; a result of 0 from a missing converter still moves to position 0.
				iNewXValue = _theXAxis.theControl.GetNativeFromMetrics(dblXPosition);
				iNewYValue = _theYAxis.theControl.GetNativeFromMetrics(dblYPosition);

				if (iNewXValue > -1 && iNewYValue > -1)
				{
					if (_theXAxis.theControl.SupportAsyncControl 
						&& _theYAxis.theControl.SupportAsyncControl)
					{
						AsyncResult arX = _theXAxis.theControl.MoveAsyncTo(iNewXValue);
						AsyncResult arY = _theYAxis.theControl.MoveAsyncTo(iNewYValue);

						while (arX.GetState() == (int)TIdxxState.TIdST_Laufend 
							|| arY.GetState() == (int)TIdxxState.TIdST_Laufend)
						{
							System.Threading.Thread.Sleep(250);
						}
						// Speicher freigeben
						arX.Dispose();
						arY.Dispose();
					}
					else
					{	// Fallback to normal sync method
						_theXAxis.theControl.CurrentValue = iNewXValue;
						_theYAxis.theControl.CurrentValue = iNewYValue;
					}
				}
			}
			catch (hwmod.Exception exc) 
			{
				Diagnostics.IxleNor.Trace(true, "Message: {0}; Source: {1}; StackTrace: {2}", new object[] {exc.GetErrorText(), exc.Source, exc.StackTrace});
			}
		}
		///<summary> 
		///	Get actual physical positions of the two axis
		///</summary>
		///<param name="dblCurrentXPos" type="Double">
		///	<para>
		///	The actual x physical position
		///	</para>
		///</param>
		///<param name="dblCurrentYPos" type="Double">
		///	<para>
		///	The actual y physical position
		///	</para>
		///</param>
		public void GetPos(ref double dblCurrentXPos, ref double dblCurrentYPos)
		{
			dblCurrentXPos = _theXAxis.theControl.CurrentMetricsValue;
			dblCurrentYPos = _theYAxis.theControl.CurrentMetricsValue;
		}

		// Metrics methods
		///<summary> 
		///	Calculate the physical position out of native value (ActiveMetricsConvertor of control interface)
		///</summary>
		///<param name="iNativeValue" type="Int32">
		///	<para>
		///	The nativ value of the x axis
		///	</para>
		///</param>
		///<return value="double">
		///	The physical position of the x axis
		///</return>
		public double GetXMetricsFromNative(int iNativeValue)
		{
			try 
			{
				if (_theXAxis.theControl.theActiveMetricsConverter != null)
				{
					return _theXAxis.theControl.theActiveMetricsConverter.GetMetricsValue(iNativeValue);
				}
				// -1.0 signals a missing converter or a conversion error, which overlaps with a
				// real position of -1.0.
				return -1.0;
			}
			catch (hwmod.Exception exc) 
			{
				Diagnostics.IxleNor.Trace(true, "Exception Message: {0};\n Source: {1};\n StackTrace: {2}", new object[] {exc.GetErrorText(), exc.Source, exc.StackTrace});
			}
			return -1.0;
		}

		///<summary> 
		///	Calculate the physical position out of native value (ActiveMetricsConvertor of control interface)
		///</summary>
		///<param name="iNativeValue" type="Int32">
		///	<para>
		///	The nativ value of the y axis
		///	</para>
		///</param>
		///<return value="double">
		///	The physical position of the y axis
		///</return>
		public double GetYMetricsFromNative(int iNativeValue)
		{
			try 
			{
				if (_theYAxis.theControl.theActiveMetricsConverter != null)
				{
					return _theYAxis.theControl.theActiveMetricsConverter.GetMetricsValue(iNativeValue);
				}
				return -1.0;
			}
			catch (hwmod.Exception exc) 
			{
				Diagnostics.IxleNor.Trace(true, "Exception Message: {0};\n Source: {1};\n StackTrace: {2}", new object[] {exc.GetErrorText(), exc.Source, exc.StackTrace});
			}
			return -1.0;
		}

		///<summary> 
		///	Calculate the native value out of physical position (ActiveMetricsConvertor of control interface)
		///</summary>
		///<param name="dMetricsValue" type="double">
		///	<para>
		///	The physical position value of the x axis
		///	</para>
		///</param>
		///<return value="Int32">
		///	The native value of the x axis
		///</return>
		public int GetXNativeFromMetrics(double dMetricsValue)
		{
			try 
			{
				if (_theXAxis.theControl.theActiveMetricsConverter != null)
				{
					return _theXAxis.theControl.theActiveMetricsConverter.GetControlValue(dMetricsValue);
				}
				// -1 signals a missing converter or a failed conversion; MoveTo treats any
				// negative value as no move.
				return -1;
			}
			catch (hwmod.Exception exc) 
			{
				Diagnostics.IxleNor.Trace(true, "Exception Message: {0};\n Source: {1};\n StackTrace: {2}", new object[] {exc.GetErrorText(), exc.Source, exc.StackTrace});
			}
			return -1;
		}

		///<summary> 
		///	Calculate the native value out of physical position (ActiveMetricsConvertor of control interface)
		///</summary>
		///<param name="dMetricsValue" type="double">
		///	<para>
		///	The physical position value of the y axis
		///	</para>
		///</param>
		///<return value="Int32">
		///	The native value of the y axis
		///</return>
		public int GetYNativeFromMetrics(double dMetricsValue)
		{
			try 
			{
				if (_theYAxis.theControl.theActiveMetricsConverter != null)
				{
					return _theYAxis.theControl.theActiveMetricsConverter.GetControlValue(dMetricsValue);
				}
				return -1;
			}
			catch (hwmod.Exception exc) 
			{
				Diagnostics.IxleNor.Trace(true, "Exception Message: {0};\n Source: {1};\n StackTrace: {2}", new object[] {exc.GetErrorText(), exc.Source, exc.StackTrace});
			}
			return -1;
		}

		///<summary> 
		///	Set the active metrics converter on both axis (x/y)
		///</summary>
		///<param name="iMetricsID" type="Int32">
		///	<para>
		///   The id of the metric to use
		///	</para>
		///</param>
		///<return value="bool">
		///	True if both axis were successfull
		///</return>
		public bool SetMetricsConverter(int iMetricsID)
		{
			// Y is switched only if X succeeded; when Y fails, X keeps the new converter and the
			// axes disagree.
			if (_theXAxis.theControl.SetMetricsConverter(iMetricsID) 
				&& _theYAxis.theControl.SetMetricsConverter(iMetricsID) )
			{
				return true;
			}
			return false;
		}

		#endregion public methods

		#region global methods

		///<summary> 
		///	stopping
		///</summary>
		public void Stop()
		{
			try 
			{
				// If stopping X throws, Y is never told to stop.
				_theXAxis.theControl.Stop();
				_theYAxis.theControl.Stop();
			}
			catch (hwmod.Exception exc) 
			{
				Diagnostics.IxleNor.Trace(true, "Message: {0}; Source: {1}; StackTrace: {2}", new object[] {exc.GetErrorText(), exc.Source, exc.StackTrace});
			}
		}

		#endregion

		#region Event Methods

		///<summary> 
		///	Supervise async movement of both register axis
		///</summary>
		public void ManualControlValueUpdate(System.Object sender, System.EventArgs ea)
		{
			// Meant to be called periodically; finished async movements are only reported from
			// here.
			CheckXYAsyncResultList();
		}

		#endregion Event Methods
	}//public class MicXYAxisControlBaseClass
}//namespace VelmeTro.Framework
