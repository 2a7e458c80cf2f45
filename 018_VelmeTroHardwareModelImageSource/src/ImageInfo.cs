using System;
using VelmeTro.Imaging;
using VelmeTro.Numerics;
using VelmeTro.Logging;

namespace VelmeTro.HardwareModel.ImageSource
{
	/// <summary>
	/// Implementation of IImageInfo interface. Provides access to the image header information.
	/// </summary>
	internal partial class ImageInfo : VelmeTro.Imaging.IImageInfo
	{
		/// <summary>
		/// Native header pointer; null means disposed, which CheckDisposed turns into
		/// ObjectDisposedException.
		/// </summary>
		private unsafe ahm.ImageInfo* m_pnogcImageInfo;
		/// <summary>
		/// Managed wrappers for the channels of this header; each holds a pointer into the same
		/// native object.
		/// </summary>
		private ImageChannelInfo[] m_arrChannelInfo;

		private unsafe void CheckDisposed()
		{
			if (m_pnogcImageInfo == null)
			{
				throw new ObjectDisposedException(this.ToString());
			}
		}
	}
}
