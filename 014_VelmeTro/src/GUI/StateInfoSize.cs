using VelmeTro.Collections;



namespace VelmeTro.GUI
{
	/// <summary>
	/// Defines the possible Sizes for each status icon of a status control
	/// </summary>
	public enum StateInfoSize
	{
		/// <summary>
		/// Standard window size 27*18 pixels
		/// </summary>
		Standard = 0,
		/// <summary>
		/// Standard window size 24*18 pixels
		/// </summary>
		Large = 1,
		Big = Large
	}
}
