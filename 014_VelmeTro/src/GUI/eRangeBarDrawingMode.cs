namespace VelmeTro.GUI
{
	/// <summary>
	/// Drawing modes of the range bar
	/// </summary>
	public enum eRangeBarDrawingMode  
	{
		/// <summary>
		/// Smooth is 0, so an unset drawing mode means Smooth.
		/// </summary>
		Smooth,
		Discrete
	}
}
