using VelmeTro.Imaging;

namespace VelmeTro.HardwareModel.ImageSource
{
	/// <summary>
	/// Represents an active DirectShowImageStream from an ImageSource. Each image provided on this stream 
	/// will have identical IImageInfo.
	/// </summary>
	public partial class DirectShowImageStream : ImageStream
	{
		/// <summary>
		/// The same native object as the base pointer, kept with its DirectShow type.
		/// </summary>
		private unsafe ahm.DirectShowImageStream* m_pnogcDSImageStream;

		/// <summary>
		/// The cast relies on ahm.DirectShowImageStream deriving from ahm.ImageStream.
		/// </summary>
		internal unsafe DirectShowImageStream(ahm.DirectShowImageStream* pnogcDSImageStream) : base((ahm.ImageStream*)pnogcDSImageStream)
		{
			m_pnogcDSImageStream = pnogcDSImageStream;
		}
	}

	/// <summary>
	/// Represents an active LiveImageDirectShow from an ImageSource.
	/// </summary>
	/// <seealso cref="VelmeTro.HardwareModel.ImageSource.LiveImageStream"/>
	public partial class LiveImageDirectShow : DirectShowImageStream
	{
		/// <summary>
		/// The same native object again, with its most derived type.
		/// </summary>
		private unsafe ahm.LiveImageDirectShow* m_pnogcLiveImageDS;

		/// <summary>
		/// The cast relies on the native derivation chain LiveImageDirectShow,
		/// DirectShowImageStream, ImageStream.
		/// </summary>
		internal unsafe LiveImageDirectShow(ahm.LiveImageDirectShow* pnogcLiveImageDS) : base((ahm.DirectShowImageStream*)pnogcLiveImageDS)
		{
			m_pnogcLiveImageDS = pnogcLiveImageDS;
		}
	}
}
