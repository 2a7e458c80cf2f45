using System;
using VelmeTro.Imaging;

namespace VelmeTro.HardwareModel.ImageSource.InteropServices
{
	/// <summary>
	/// Provides helper functions for wrapping native AHM objects.
	/// </summary>
	public partial class InteropHelper
	{
		/// <summary>
		/// Wraps a native AHM image into an IImage.
		/// </summary>
		/// <param name="ahmImage">Pointer to the native AHM image.</param>
		/// <param name="isDisposable">True if the returned wrapper should be disposable.</param>
		/// <returns>the wrapped image</returns>
		/// <exception cref="ArgumentNullException">Will be thrown if ahmImage is a null pointer.</exception>
		public static unsafe VelmeTro.Imaging.IImage WrapAhmImage(IntPtr ahmImage, bool isDisposable)
		{
			// IntPtr.Zero becomes a null pointer and is rejected just below.
			ahm.Image* pnogcImage = (ahm.Image*)ahmImage.ToPointer();
			if (pnogcImage == null)
			{
				throw new ArgumentNullException("ahmImage");
			}

			ImageWrapper pImage;
			// Only the disposable wrapper releases the native image; the plain wrapper leaves its
			// lifetime to the caller.
			if (isDisposable)
				pImage = new DisposableImageWrapper(pnogcImage);
			else
				pImage = new ImageWrapper(pnogcImage);

			return pImage;
		}
	}
}
