using System;

namespace VelmeTro.Framework.MicControl
{
	/// <summary>
	/// Filter wheel mode
	/// </summary>
	public enum IFWMode
	{
		/// <summary>
		/// No filter wheel present
		/// </summary>
		None,

		/// <summary>
		/// Filter wheel for CCD
		/// </summary>
		FIM,

		/// <summary>
		/// Filter wheel in nosepiece
		/// </summary>
		IFW,

		/// <summary>
		/// Filter wheel for external mirror
		/// </summary>
		ExMan
	}

	/// <summary>
	/// Filter wheel colours
	/// </summary>
	[Flags]
	public enum IFWColour
	{
		/// <summary>
		/// Flags enum: colours combine bitwise, so Blue | Red is 5 and None (0) means no colour
		/// set.
		/// </summary>
		None = 0,
		Blue = 1,
		Green = 2,
		Red = 4
	}
}
