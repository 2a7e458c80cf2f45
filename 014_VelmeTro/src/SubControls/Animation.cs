/*
 * Animation flag values: System and Blend are single bits, while every slide value shares the
 * 0x00040000 bit and differs only in its low bits.
 */
namespace VelmeTro.SubControls
{
	/// <summary>
	/// Animation flags
	/// </summary>
	public enum Animation
	{
		System				= 0x00100000,
		Blend				= 0x00080000,
		
		SlideCenter			= 0x00040010,
		SlideHorVerPositive	= 0x00040005,
		SlideHorVerNegative	= 0x0004000A,
		SlideHorPosVerNegative	= 0x00040009,
		SlideHorNegVerPositive	= 0x00040006
	}
}
