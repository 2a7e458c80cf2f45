namespace VelmeTro.GUI
{
	/// <summary>
	/// Cornertypes
	/// </summary>
	public enum RoundedCorner
	{
		/// <summary>
		/// topleft corner
		/// </summary>
		TopLeft, 
		/// <summary>
		/// topright corner
		/// </summary>
		TopRight, 
		/// <summary>
		/// bottomleft corner
		/// </summary>
		BottomLeft, 
		/// <summary>
		/// bottomright corner
		/// </summary>
		BottomRight, 

		// both corners
		/// <summary>
		/// top corners
		/// </summary>
		Top, 
		/// <summary>
		/// bottom corners
		/// </summary>
		Bottom,
		/// <summary>
		/// left corners
		/// </summary>
		Left, 
		/// <summary>
		/// right corners
		/// </summary>
		Right,
		/// <summary>
		/// all corners
		/// </summary>
		Round,

		// no rounded corners
		/// <summary>
		/// no corners
		/// </summary>
		Rectangle,
		// names the callers use, each standing for the corners it names
		All = Round,
		Corner4Round = Round,
		Corner8 = Round,
		Small = Round,
		TopLeftTopRight = Top,
		LowerLeft = BottomLeft,
		LowerRight = BottomRight,
		One = TopLeft,
		UpperLeftOnly = TopLeft,
		edRoundTopLeft = TopLeft,
		Top_None_Bottom_None = Rectangle
	}
}
