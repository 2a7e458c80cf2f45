namespace VelmeTro.Framework.MicControl
{
	/// <summary>
	/// Interface for async stage control.
	/// </summary>
	public interface IAsyncStage
	{
		/// <summary>
		/// Execute stage move in x direction.
		/// </summary>
		/// <param name="positionX">Target x position.</param>
		/// <param name="receiveAsyncResultEvents">true, if normal AsyncEvents should be raised additionally to the OnMicroscopeAsyncResult event</param>
		/// <returns>stored data for this action.</returns>
		MicroscopeAsyncResult MoveToXAsync(double positionX, bool receiveAsyncResultEvents);

		/// <summary>
		/// Execute stage move in y direction.
		/// </summary>
		/// <param name="positionY">Target y position.</param>
		/// <param name="receiveAsyncResultEvents">true, if normal AsyncEvents should be raised additionally to the OnMicroscopeAsyncResult event</param>
		/// <returns>stored data for this action.</returns>
		MicroscopeAsyncResult MoveToYAsync(double positionY, bool receiveAsyncResultEvents);

		/// <summary>
		/// Execute stage stop in x direction.
		/// </summary>
		void StopMoveToXAsync();

		/// <summary>
		/// Execute stage stop in y direction.
		/// </summary>
		void StopMoveToYAsync();

		/// <summary>
		/// Execute stage stop in x and y direction. 
		/// </summary>
		void StopAllAsync();
	}
}
