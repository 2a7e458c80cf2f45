using VelmeTro.Imaging;
using VelmeTro.Numerics;
using VelmeTro.DataStorage;
using VelmeTro.Logging;

namespace VelmeTro.HardwareModel.ImageSource
{
	/// <summary>
	/// Represents an active ImageStream from an ImageSource. Each image provided on this stream 
	/// will have identical IImageInfo.
	/// </summary>
	public partial class ImageStream : VelmeTro.Imaging.IImageStream, IAhmImageStream
	{
		/// <summary>
		/// Base native stream pointer; derived streams also keep the same object under their own
		/// type.
		/// </summary>
		private unsafe ahm.ImageStream*	m_pnogcImageStream;
		private ImageControl	        m_pImageControl;

		/// <summary>
		/// Stream properties are null until SetStreamProperties is called.
		/// </summary>
		private unsafe ahm.Properties*         m_pnogcStreamProperties;
		private Properties     m_pStreamProperties;

		internal unsafe ImageStream(ahm.ImageStream* pnogcImageStream)
		{
			m_pnogcImageStream = pnogcImageStream;
			m_pImageControl = null;
		
			// Both property fields start at null, so code that reads them must allow for no
			// properties having been set.
			m_pnogcStreamProperties = null;
			m_pStreamProperties = null;
		}

		internal unsafe void SetStreamProperties(ahm.Properties* pnogcStreamProperties)
		{
			// Only the native pointer is stored here; the managed Properties wrapper is left as it
			// was.
			m_pnogcStreamProperties = pnogcStreamProperties;
		}
	}

	/// <summary>
	/// Represents an active BasicImageStream from an ImageSource. Each image provided on this stream 
	/// will have identical IImageInfo.
	/// </summary>
	/// <seealso cref="VelmeTro.Imaging.IImageInfo"/>
	public partial class BasicImageStream : ImageStream
	{
		/// <summary>
		/// The same native object as the base pointer, kept with its derived type.
		/// </summary>
		private unsafe ahm.BasicImageStream* m_pnogcBasicImageStream;

		/// <summary>
		/// The cast relies on ahm.BasicImageStream deriving from ahm.ImageStream.
		/// </summary>
		internal unsafe BasicImageStream(ahm.BasicImageStream* pnogcBasicImageStream) : base((ahm.ImageStream*)pnogcBasicImageStream)
		{
			m_pnogcBasicImageStream = pnogcBasicImageStream;
		}
	}
}
