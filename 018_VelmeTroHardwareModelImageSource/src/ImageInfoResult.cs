using System;
using VelmeTro.Imaging;
using VelmeTro.Numerics;
using VelmeTro.HardwareModel.InteropServices;

namespace VelmeTro.HardwareModel.ImageSource
{
	/// <summary>
	/// Extended ImageInfo, for the case when the image header information
	/// is taken from an ImageReader, which can grab only single rows from
	/// the image data.
	/// </summary>
	internal partial class ImageInfoResult : ImageInfo, IDisposable 
	{
		/// <summary>
		/// The same native object seen as its derived type; the base keeps it as an ImageInfo
		/// pointer.
		/// </summary>
		private unsafe ahm.ImageInfoResult* m_pnogcImageInfoResult;

		/// <summary>
		/// The base cast only holds while ahm.ImageInfoResult derives from ahm.ImageInfo in the
		/// native layer.
		/// </summary>
		internal unsafe ImageInfoResult(ahm.ImageInfoResult* pnogcImageInfoResult) : base((ahm.ImageInfo*)pnogcImageInfoResult)
		{
			m_pnogcImageInfoResult = pnogcImageInfoResult;
		}

		#region Disposal - implement IDisposable.
		public virtual void Dispose() 
		{
			// Dispose(true) runs without SuppressFinalize here, so a finalizer can still run
			// afterwards.
			Dispose(true);
		}

		protected void Destroy()
		{
			// Finalization is suppressed before cleanup so the managed release runs exactly once.
			System.GC.SuppressFinalize(this);
			Dispose(false);
		}
		#endregion
	}
}
