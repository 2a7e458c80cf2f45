namespace VelmeTro.GUI
{
	/// <summary>
	/// Specifies the regions of a GridListView
	/// </summary>
	public enum GLListRegion
	{
		/// <summary>
		/// header area
		/// </summary>
		header,
		/// <summary>
		/// client area
		/// </summary>
		client,
		/// <summary>
		/// non client area
		/// </summary>
		nonclient
	}
}
