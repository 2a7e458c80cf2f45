namespace VelmeTro.GUI
{
	/// <summary>
	/// Summary description for Screens.
	/// </summary>
	public enum Screens
	{
		/// <summary>
		/// OneScreen is 0, so an unset field means OneScreen.
		/// </summary>
		OneScreen,
		TwoScreens
	}
}
