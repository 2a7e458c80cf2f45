/*
 * Wraps a native ahm.ImageChannelInfo pointer behind IImageChannelInfo; once SetDisposed clears
 * that pointer, CheckDisposed throws ObjectDisposedException.
 */
using System;
using VelmeTro.Imaging;
using VelmeTro.Numerics;

namespace VelmeTro.HardwareModel.ImageSource
{
	/// <summary>
	/// Implementation of IImageChannelInfo interface. 
	/// </summary>
	internal partial class ImageChannelInfo : VelmeTro.Imaging.IImageChannelInfo
	{
		private unsafe ahm.ImageChannelInfo* m_pnogcImageChannelInfo;

		internal unsafe ImageChannelInfo(ahm.ImageChannelInfo* pnogcImageChannelInfo)
		{
			m_pnogcImageChannelInfo = pnogcImageChannelInfo;
		}

		/// <summary>
		/// Only nulls the pointer; nothing here releases the native object.
		/// </summary>
		internal unsafe void SetDisposed()
		{
			m_pnogcImageChannelInfo = (ahm.ImageChannelInfo*)0;
		}

		private unsafe void CheckDisposed()
		{
			if (m_pnogcImageChannelInfo == null)
			{
				throw new ObjectDisposedException(this.ToString());
			}
		}
	}
}
