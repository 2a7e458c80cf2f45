namespace VelmeTro.Delegates
{
	/// <summary>
	/// The event delegate when the selection has been changed.
	/// </summary>
	public delegate void ComboSelectionChangedEventHandler(object sender, ComboSelChangedEventArgs e);
}
