namespace VelmeTro.GUI
{
	/// <summary>
	/// Describes the visible / invisible state of 
	/// </summary>
	public enum ControlPanelState
	{
		/// <summary>
		/// Container if Collapsed.
		/// </summary>
		Collapsed,
		/// <summary>
		/// Container is Expanded.
		/// </summary>
		Expanded
	}
}
