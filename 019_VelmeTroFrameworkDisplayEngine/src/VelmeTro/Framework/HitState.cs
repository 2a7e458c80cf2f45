namespace VelmeTro.Framework
{
  public enum HitState : int
	{
		/// <summary>
		/// None and Selected are negative so that the handle values start at zero.
		/// </summary>
		None          = -2,
		Selected      = -1,
		Position      = 0,
		SizeE         = 1,
		SizeW         = 2,
		SizeN         = 3,
		SizeS         = 4,
		SizeNW        = 5,
		SizeNE        = 6,
		SizeSW        = 7,
		SizeSE        = 8,
		SizeAll       = 9,
	}
}
