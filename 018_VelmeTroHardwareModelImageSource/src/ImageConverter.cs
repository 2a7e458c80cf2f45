using VelmeTro.Imaging;

namespace VelmeTro.HardwareModel.ImageSource
{
	/// <summary>
	/// Provides functions for conversion of an IImage to .Net Bitmap.
	/// </summary>
	public partial class ImageConverter
	{
		#region Construction/Destruction
		#endregion

		#region Implementation
		#endregion
	}
}
