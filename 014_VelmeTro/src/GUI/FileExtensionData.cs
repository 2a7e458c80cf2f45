namespace VelmeTro.GUI
{
	/// <summary>
	/// This class is for holding extensions along with info / descriptions about them
	/// </summary>
	public class FileExtensionData
	{
		public string Extension;
		public string Description;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="description">A description of the extension</param>
		/// <param name="extension">File extension to add</param>
		public FileExtensionData(string description,string extension)
		{
			// The constructor takes description first and extension second, the reverse of the
			// field order.
			Extension=extension;
			Description=description;
		}
	}
}
