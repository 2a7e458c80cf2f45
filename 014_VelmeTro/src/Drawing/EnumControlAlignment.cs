namespace VelmeTro.Drawing
{
	/// <summary>
	/// Summary description for EnumControlAlignment.
	/// </summary>
	public enum EnumControlAlignment
	{
		/// <summary>
		/// Implicit values run from Top=0 to None=5; inserting a member shifts later ones.
		/// </summary>
		Top,

		Left,

		Bottom,

		Right,

		Center,

		None,

		Static = None,

		TopLeft = Top,

		CenterCenter = Center
	}
}
