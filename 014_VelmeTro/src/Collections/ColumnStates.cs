namespace VelmeTro.Collections
{
	/// <summary>
	/// The column state flags
	/// </summary>
	public enum ColumnStates
	{
		/// <summary>
		/// column is in normal state
		/// </summary>
		csNone			=	0,
		/// <summary>
		/// column is clicked
		/// </summary>
		csPressed		=	1,
		/// <summary>
		/// mouse is on this column
		/// </summary>
		csHot			=	2,
		/// <summary>
		/// this column was selected
		/// </summary>
		csSelected		=	3
	}
}
