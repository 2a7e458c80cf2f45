using System;

using VelmeTro.HardwareModel;

namespace VelmeTro.Framework.MicControl
{	
	/// <summary>
	/// Provides information about a microscope movement that can be used to query the status of the operation or wait for its completion.
	/// This is a wrapper class around the hardwaremodel class AsyncResult.
	/// </summary>
	public class MicroscopeAsyncResult
	{
		/// <summary>
		/// Handlers run on the thread that calls OnMovementFinished.
		/// </summary>
		public event EventHandler MovementFinished;
		
		internal void OnMovementFinished()
		{
			// Raised only from inside this assembly.
			if(MovementFinished != null) MovementFinished(this, new EventArgs());
		}
		
		/// <summary>
		/// Specifies the status of the mircoscope movement.
		/// These values are equal to the corresponding hardwaremodel values.
		/// </summary>
		public enum State
		{
			Error		= -1,
			Completed	= 1,
			InProgress	= 0,
			Overridden	= 3,
			Stopped		= 2
		}
	
		private AsyncResult _asyncResult;
	
		internal MicroscopeAsyncResult(AsyncResult hwAsyncResult)
		{
			_asyncResult = hwAsyncResult;
		}
		
		/// <summary>
		/// A value indicating the current status of the microscope movement.
		/// </summary>
		public State CurrentState
		{
			get
			{
				// Without a hardware result the movement is reported as Error rather than
				// throwing.
				if(_asyncResult == null) return State.Error;
				return (MicroscopeAsyncResult.State)_asyncResult.GetState();
			}
		}
		
	}
}
