namespace VelmeTro.BaseControls
{
	/// <summary>
	/// The event delegate will be used for the popup window event.
	/// </summary>
	public delegate void PopupClosedEventHandler(object sender, PopupClosedEventArgs e);
}
