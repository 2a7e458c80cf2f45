namespace VelmeTro.GUI
{
	/// <summary>
	/// status of the list
	/// </summary>
	public enum ListStates
	{
		/// <summary>
		/// normal state
		/// </summary>
		stateNone, 
		/// <summary>
		/// Values follow stateNone=0 implicitly, so stateColumnResizing is 3.
		/// </summary>
		stateSelecting,
		stateColumnSelect, 
		stateColumnResizing,
	}
}
