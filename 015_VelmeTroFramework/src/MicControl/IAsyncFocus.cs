namespace VelmeTro.Framework.MicControl
{
	/// <summary>
	/// Interface for async focusing.
	/// </summary>
	public interface IAsyncFocus
	{
		/// <summary>
		/// Execute focus move to specified position asynchronously.
		/// </summary>
		/// <param name="position">Target position</param>
		/// <param name="receiveAsyncResultEvents">true, if normal AsyncEvents should be raised additionally to the OnMicroscopeAsyncResult event</param>
		/// <returns>stored data for this action.</returns>
		MicroscopeAsyncResult MoveToAsync(double position, bool receiveAsyncResultEvents);

		/// <summary>
		/// Execute focus stop of MoveToAsync asynchronously.
		/// </summary>
		void StopMoveToAsync();
	}
}
