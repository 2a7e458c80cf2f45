namespace VelmeTro.Framework.MicControl
{
	/// <summary>
	/// Interface for async shutter control.
	/// </summary>
	public interface IAsyncShutter
	{
		/// <summary>
		/// Execute shutter state set asynchronously.
		/// </summary>
		/// <param name="state">Target shutter state.</param>
		void SetShutterStateAsync(Shutter.ShutterState state);
	}
}
