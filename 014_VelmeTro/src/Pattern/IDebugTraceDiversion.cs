namespace VelmeTro.Pattern
{
	/// <summary>
	/// Interface for the debugmessage interception
	/// </summary>
	public interface IDebugTraceDiversion
	{
		/// <summary>
		/// diverts the debugmessage
		/// </summary>
		/// <param name="TraceString">
		/// debug message
		/// </param>
		void Trace(string TraceString);
	}
}
