namespace VelmeTro.BaseControls
{
	/// <summary>
	/// The event delegate will be used for cancel popup window event.
	/// </summary>
	public delegate void PopupCancelEventHandler(object sender, PopupCancelEventArgs e);
}
