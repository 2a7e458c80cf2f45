namespace VelmeTro.GUI
{
	/// <summary>
	/// Defines the options of expanding behaviour from a ControlPanel
	/// </summary>
	public enum ControlPanelStyle
	{
		/// <summary>
		/// Controlpanel show up Expander
		/// </summary>
		Collapsible,
		/// <summary>
		/// ControlPanel without Expander
		/// </summary>
		NonCollapsible
	}
}
