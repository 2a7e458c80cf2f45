/*
 * Wraps the native microscope memory object, which stores and recalls settings at numbered
 * positions. The constructor resolves the control object from the given interface and caches its
 * minimum and maximum position; Recall, Clear, IsSet and SaveCurrent then forward to it.
 * Hardware-model exceptions are traced and swallowed, so callers see a no-op, or false from IsSet,
 * instead of an error. Value changes reach subscribers only when the owner calls
 * InternalOnValueChangedEvent with the native event data.
 */
using VelmeTro.Framework.Diagnostics;
using VelmeTro.HardwareModel;

namespace VelmeTro.Framework
{
	/// <summary>
	/// Stellvertreter-Klasse zu dem MEMORY-Objekt des nativen Comps.
	/// </summary>
	public class MicMemoryClass
	{
		#region Delegates

		public delegate void		CurrentValueChanged( object sender, int iNewControlValue);

		#endregion

		#region Data members

		/// <summary>
		/// Backing delegate for OnCurrentValueChanged; it is null while nobody is subscribed.
		/// </summary>
		private CurrentValueChanged	dc;						// speichert kundenspezifische Eventmethode
		
		/// <summary>
		/// Both limits stay 0 when the interface is null or reading the limits throws.
		/// </summary>
		protected int								_iMin			= 0;
		protected int								_iMax			= 0;	

		protected System.Diagnostics.TraceSwitch	theTraceSwitcher;

		protected Interface							_theMemoryInterface;
		protected MicroscopeMemory					_theMemoryControlObject;

		protected string							_sName			= "?";

		#endregion

		#region Construction

		public MicMemoryClass( VelmeTro.HardwareModel.Interface ctrlInterface, string name)
		{
			theTraceSwitcher = new System.Diagnostics.TraceSwitch("MicMemoryClass", "The Alrinor 'MicMemoryClass' Tracer") ;
			_sName = name;

			IxleNor.Enter( theTraceSwitcher.TraceVerbose, "MicMemoryClass.MicMemoryClass()");
			IxleNor.Trace( theTraceSwitcher.TraceVerbose, "$Header: /RALVONO/Models/HWModelWrp/MicMemoryClass.cs 5     6/05/04 13:17 dev-user $");

			_theMemoryInterface = ctrlInterface;
			ReadInitialSettings();

			IxleNor.Leave( theTraceSwitcher.TraceVerbose, "MicMemoryClass.MicMemoryClass()");
		}

		#endregion

		#region Events

		/// <summary>
		/// Eventhandler, auf den kundenspeziefische Methoden hören können.
		/// </summary>
		public event CurrentValueChanged OnCurrentValueChanged
		{ 
			add    
			{ 
				lock (this) 
				{ 
					dc = (CurrentValueChanged)System.Delegate.Combine(dc, value); 
				} 
			}
			remove 
			{ 
				lock (this) 
				{ 
					dc = (CurrentValueChanged)System.Delegate.Remove(dc, value); 
				} 
			}
		}

		/// <summary>
		/// Forwards only events whose id equals iCurrentValueChanged, and only when someone is
		/// subscribed. Subscribers receive the native unit as sender, not this wrapper.
		/// </summary>
		public void InternalOnValueChangedEvent(VelmeTro.HardwareModel.Unit senderUnit, int iid, int nControlValue)
		{
			const int				iCurrentValueChanged	= 4099;
			string					sThread		= System.Threading.Thread.CurrentThread.GetHashCode().ToString();
			
			IxleNor.Enter( theTraceSwitcher.TraceVerbose, "-> MicMemoryClass.InternalOnValueChangedEvent() --> Unit: {0} / ControlValue: {1} / Thread: {2}", _sName, nControlValue.ToString(), sThread);

			if ( dc != null)
			{
				if ( iid == iCurrentValueChanged)
				{
					dc( senderUnit, nControlValue);
				}
			}

			IxleNor.Leave( theTraceSwitcher.TraceVerbose, "<- MicMemoryClass.InternalOnValueChangedEvent()");
		}

		#endregion

		#region Properties

		public int MaxValue
		{
			get
			{
				return _iMax;
			}
		}

		public int MinValue
		{
			get
			{
				return _iMin;
			}
		}
		#endregion

		#region Operations

		protected void ReadInitialSettings()
		{
			if ( _theMemoryInterface != null)
			{
				try
				{
					// If this cast or call throws a hardware-model exception,
					// _theMemoryControlObject may stay null, and every later operation then does
					// nothing.
					_theMemoryControlObject = (MicroscopeMemory) _theMemoryInterface.GetObject();

					_iMin = _theMemoryControlObject.MinMemory();
					_iMax = _theMemoryControlObject.MaxMemory();
				}
				catch ( VelmeTro.HardwareModel.Exception lsex)
				{
					IxleNor.Trace( true, "Exception Message: {0};\n Source: {1};\n StackTrace: {2}", lsex.GetErrorText(), lsex.Source, lsex.StackTrace);
				}
			}
		}

		public void ManualControlValueUpdate( object sender, System.EventArgs ea)
		{
		}

		/// <summary>
		/// Positions must be greater than zero. Zero or negative values are ignored without any
		/// trace, as in Clear, IsSet and SaveCurrent.
		/// </summary>
		public void Recall( int iPos)
		{
			try
			{
				if ( _theMemoryControlObject != null)
				{
					if ( iPos > 0)
					{
						_theMemoryControlObject.RecallMemory( iPos);
					}
				}
			}
			catch ( VelmeTro.HardwareModel.Exception lsex)
			{
				IxleNor.Trace( true, "Exception Message: {0};\n Source: {1};\n StackTrace: {2}", lsex.GetErrorText(), lsex.Source, lsex.StackTrace);
			}
		}

		public void Clear( int iPos)
		{
			try
			{
				if ( _theMemoryControlObject != null)
				{
					if ( iPos > 0)
					{
						_theMemoryControlObject.ClearMemory( iPos);
					}
				}
			}
			catch ( VelmeTro.HardwareModel.Exception lsex)
			{
				IxleNor.Trace( true, "Exception Message: {0};\n Source: {1};\n StackTrace: {2}", lsex.GetErrorText(), lsex.Source, lsex.StackTrace);
			}
		}

		/// <summary>
		/// Returns false when the position is not positive, the control object is missing or the
		/// native call fails, so false does not prove that the slot is empty.
		/// </summary>
		public bool IsSet( int iPos)
		{
			bool						bResult		= false;

			try
			{
				if ( _theMemoryControlObject != null)
				{
					if ( iPos > 0)
					{
						bResult = _theMemoryControlObject.IsMemorySet( iPos);
					}
				}
			}
			catch ( VelmeTro.HardwareModel.Exception lsex)
			{
				IxleNor.Trace( true, "Exception Message: {0};\n Source: {1};\n StackTrace: {2}", lsex.GetErrorText(), lsex.Source, lsex.StackTrace);
			}
			return bResult;
		}

		public void SaveCurrent( int iPos)
		{
			try
			{
				if ( _theMemoryControlObject != null)
				{
					if ( iPos > 0)
					{
						_theMemoryControlObject.SaveCurrentToMemory( iPos);
					}
				}
			}
			catch ( VelmeTro.HardwareModel.Exception lsex)
			{
				IxleNor.Trace( true, "Exception Message: {0};\n Source: {1};\n StackTrace: {2}", lsex.GetErrorText(), lsex.Source, lsex.StackTrace);
			}
		}

		#endregion
	}
}
