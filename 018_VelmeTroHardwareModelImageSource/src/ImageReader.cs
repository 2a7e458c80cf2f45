using VelmeTro.Imaging;

namespace VelmeTro.HardwareModel.ImageSource
{
	/// <summary>
	/// Implementation of IImageReader interface.
	/// Provides row-image buffer access from an ImageWrapper.
	/// </summary>
	internal partial class ImageReader : IImageReader 
	{
		/// <summary>
		/// Native row reader pointer, not owned by this wrapper.
		/// </summary>
		private unsafe ahm.ImageReader* m_pnogcImageReader;
		private ImageInfo m_pImageInfo;

		internal unsafe ImageReader(ahm.ImageReader* pnogcImageReader) 
		{
			m_pnogcImageReader = pnogcImageReader;
			// The header wrapper stays null until it is first requested.
			m_pImageInfo = null;
		}
	}
}
