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
		/// <param name="TranceString">
		/// debug message
		/// </param>
		void Trace(string TranceString);
	}
}
