namespace VelmeTro.GUI
{
	/// <summary>
	/// Specifies the type of the grid header
	/// </summary>
	public enum EnumHeaderType
	{
		/// <summary>
		/// Specifies that the columns of the body area 
		/// will be headers
		/// </summary>
		xHeader,
		/// <summary>
		/// Specifies  that the rows of the body area 
		/// will be headers
		/// </summary>
		yHeader,
		/// <summary>
		/// Specifies  that the rows and columns of the body area 
		/// will be headers
		/// </summary>
		None
	}
}
