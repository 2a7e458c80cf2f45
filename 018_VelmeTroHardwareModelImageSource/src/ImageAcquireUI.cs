using VelmeTro.Imaging;

namespace VelmeTro.HardwareModel.ImageSource
{
	/// <summary>
	/// Provides access to an image acquisition control dialog.
	/// </summary>
	public partial class ImageAcquireUI : PropertiesUI
	{
		/// <summary>
		/// The native dialog is passed to the base as its PropertiesUI type; no derived pointer is
		/// kept here.
		/// </summary>
		internal unsafe ImageAcquireUI(ahm.ImageAcquireUI* pnogcImageAcquireUI) : base((ahm.PropertiesUI*)pnogcImageAcquireUI)
		{
		}

		/// <summary>
		/// C# event handler for image acquired event
		/// </summary>
		public delegate void ImageAcquiredHandler(VelmeTro.Imaging.IImage pImage);
	}
}
