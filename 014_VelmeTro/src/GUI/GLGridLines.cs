namespace VelmeTro.GUI
{
	/// <summary>
	/// Specifies the direction of the gridlines in the body area
	/// </summary>
	public enum GLGridLines
	{
		/// <summary>
		/// Horizontal and vertical gridlines will be drawn
		/// </summary>
		gridBoth,
		/// <summary>
		/// Only vertical gridlines will be drawn
		/// </summary>
		gridVertical,
		/// <summary>
		/// Only horizontal gridlines will be drawn
		/// </summary>
		gridHorizontal
	}
}
