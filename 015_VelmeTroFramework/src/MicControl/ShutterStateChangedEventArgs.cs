using System;

using VelmeTro.HardwareModel;
using hwmod = VelmeTro.HardwareModel;

namespace VelmeTro.Framework.MicControl
{
	/// <summary>
	/// Event data for a change of the shutter state.
	/// </summary>
	public class ShutterStateChangedEventArgs : EventArgs
	{
		/// <summary>
		/// Defaults to Closed, but the only constructor always overwrites it.
		/// </summary>
		private Shutter.ShutterState shutterState = Shutter.ShutterState.Closed;

		internal ShutterStateChangedEventArgs (Shutter.ShutterState state) 
		{
			shutterState = state;
		}

		#region "Properties"

		public Shutter.ShutterState State 
		{
			get {return shutterState; }
		}

		#endregion
	}
}
