namespace VelmeTro.Delegates
{
	/// <summary>
	/// The event delegate when the selection is changed.
	/// </summary>
	public delegate void TreeComboSelectionChangedEventHandler(object sender, TreeComboSelChangedEventArgs e);
}
