namespace VelmeTro.GUI
{
	/// <summary>
	/// appearance vertical or horizonal
	/// </summary>
	public enum EnumAppearance
	{
		/// <summary>
		/// Describes the element as horizontal
		/// </summary>
		Horizontal, 
		/// <summary>
		/// Describes the element as vertical
		/// </summary>
		Vertical
	}
}
