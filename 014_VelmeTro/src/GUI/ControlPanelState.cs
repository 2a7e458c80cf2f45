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
		Expanded,
		// names the callers use: every open state is Expanded
		COLLAPSED = Collapsed,
		Extended = Expanded,
		EXTENDED = Expanded,
		ExtendedPanel = Expanded,
		VisibleExpanded = Expanded,
		Normal = Expanded,
		Normalized = Expanded,
		Maximized = Expanded,
		Open = Expanded,
		Init = Expanded,
		Docked = Expanded,
		Floating = Expanded
	}
}
