namespace VelmeTro.SubControls
{
	/// <summary>
	/// The event delegate for change events.
	/// </summary>
	public delegate void ChangedEventHandler(object source, ChangedEventArgs e);
}
