namespace VelmeTro.GUI
{
	/// <summary>
	/// Enumeration of Splitter states
	/// </summary>
	public enum SplitterState
	{
		/// <summary>
		/// Splitter is collapsed
		/// </summary>
		Collapsed	=	0,
		/// <summary>
		/// Splitter is extending
		/// </summary>
		Expanding	=	1,
		/// <summary>
		/// Splitter is fully extended
		/// </summary>
		Expanded	=	2,
		/// <summary>
		/// Splitter is collapsing /compressing
		/// </summary>
		Collapsing	=	3,
		/// <summary>
		/// Splitter neither collapses nor expands
		/// </summary>
		Disabled	=	4
	}
}
