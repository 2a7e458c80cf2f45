using System;

using VelmeTro.HardwareModel;
using hwmod = VelmeTro.HardwareModel;


namespace VelmeTro.Framework.MicControl
{
	/// <summary>
	/// Event data for a change of the objective position.
	/// </summary>
	public class ObjectivesChangedEventArgs: EventArgs
	{
		private int position;

		internal ObjectivesChangedEventArgs (int pos) 
		{
			// The position is passed through unchanged from the caller.
			position = pos;
		}

		#region "Properties"

		public int Position 
		{
			get {return position;}
		}

		#endregion
	}
}
