using VelmeTro.Collections;



namespace VelmeTro.GUI
{
	/// <summary>
	/// Defines the possible sizes for each button
	/// </summary>
	public enum ButtonSize
	{
		/// <summary>
		/// Standard window size 16*16 pixels
		/// </summary>
		Small = 0,
		/// <summary>
		/// Standard window size 24*24 pixels
		/// </summary>
		Standard = 1,
		/// <summary>
		/// Standard window size 32*32 pixels
		/// </summary>
		Large = 2,
		/// <summary>
		/// Standard window size 12*12 pixels (Measurement Software spec.)
		/// </summary>
		Mini = 3,
		// image only, no text; keeps the size it had
		None = 4,
		// names the callers use, each standing for the size it looks like
		Normal = Standard,
		Medium = Standard,
		MiddleRect = Standard,
		Definite = Standard,
		FIX_SIZE_2 = Standard,
		LARGE = Large,
		large = Large,
		BIG = Large,
		Huge = Large,
		Narrow = Small,
		Square = Small,
		V_Small = Mini
	}
}
