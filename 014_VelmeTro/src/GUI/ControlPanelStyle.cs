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
		NonCollapsible,
		// names the callers use: the panels of the tab pages collapse, the group boxes of the
		// preference pages and fixed sections do not
		Alrinor = Collapsible,
		Default = Collapsible,
		Normal = Collapsible,
		Standard = Collapsible,
		Simple = Collapsible,
		Full = Collapsible,
		Windows = Collapsible,
		Windows2003 = Collapsible,
		Classic = Collapsible,
		Classical = Collapsible,
		Modern = Collapsible,
		LIGHT = Collapsible,
		RALVONOControlStyle = Collapsible,
		ExtendedPanel = Collapsible,
		PopupType = Collapsible,
		GroupBox = NonCollapsible,
		Office2007 = NonCollapsible,
		StandardGIS = NonCollapsible,
		Section = NonCollapsible,
		Fixed = NonCollapsible,
		PageType = NonCollapsible
	}
}
