/*
 * Thin wrapper around the native contrasting-methods lookahead object. The constructor resolves
 * that object from the given interface, and the two operations set or read a control value for
 * each method id.
 */
using VelmeTro.Framework.Diagnostics;
using VelmeTro.HardwareModel;

namespace VelmeTro.Framework
{
	/// <summary>
	/// Repräsentiert nur ein einzelnes Interface. 
	/// </summary>
	public class MicMethodsLookAheadControlClass
	{
		#region Data members

		protected VelmeTro.HardwareModel.MicroscopeContrastingMethodsLookahead	_theLookAheadControl;

		protected VelmeTro.HardwareModel.Interface								_theLookAheadControlInterface;

		#endregion

		#region Construction

		public MicMethodsLookAheadControlClass( VelmeTro.HardwareModel.Interface lif)
		{
			_theLookAheadControlInterface = lif;
			ReadInitialSettings();
		}

		#endregion

		#region Operations

		public void SetLookAheadMethod( int iMethodID, int iControlValue)
		{
			if ( _theLookAheadControl != null)
			{
				_theLookAheadControl.SetLookaheadControlValue( iMethodID, iControlValue);
			}
		}

		/// <summary>
		/// Returns -1 when no lookahead object was obtained.
		/// </summary>
		public int GetLookAheadMethod( int iMethodID)
		{
			if ( _theLookAheadControl != null)
			{
				return _theLookAheadControl.GetLookaheadControlValue( iMethodID);
			}
			return -1;
		}

		#endregion

		#region Internal Methods
		protected void ReadInitialSettings()
		{
			// GetObject is called directly on the stored interface, so the constructor needs a
			// non-null interface.
			_theLookAheadControl = (MicroscopeContrastingMethodsLookahead) _theLookAheadControlInterface.GetObject();
		}
		#endregion		
	}
}
