namespace VelmeTro.GUI
{
	/// <summary>
	/// Describe the line styles of the gridlines
	/// </summary>
	public enum GLGridLineStyles
	{
		/// <summary>
		/// The line of the gridlines will not be drawn. 
		/// </summary>
		gridNone,
		/// <summary>
		/// The line of the gridlines will be drawn dashed. 
		/// </summary>
		gridDashed,
		/// <summary>
		/// The line of the gridlines will be drawn as solid line. 
		/// </summary>
		gridSolid
	}
}
