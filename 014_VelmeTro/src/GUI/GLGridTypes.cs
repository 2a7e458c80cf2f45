namespace VelmeTro.GUI
{
	/// <summary>
	/// Used for data type information for column with type CheckBox
	/// </summary>
	public enum GLGridTypes
	{
		/// <summary>
		/// The column should be handled in the standard way.
		/// The user must examine the entries and handle the array index.
		/// </summary>
		gridNormal,
		/// <summary>
		/// First the column will be examined if the array index is in the 
		/// column range, then the checkbox value would be true.
		/// </summary>
		gridOnExists
	}
}
