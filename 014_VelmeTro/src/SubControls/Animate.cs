namespace VelmeTro.SubControls
{
	/// <summary>
	/// Animation mode falgs
	/// </summary>
	public enum Animate
	{
		/// <summary>
		/// No is 0, so an unset animation mode means No.
		/// </summary>
		No,
		Yes,
		System
	}
}
