using System;
using VelmeTro.Imaging;
using VelmeTro.HardwareModel.ImageSource.InteropServices;
using VelmeTro.Logging;
using VelmeTro.HardwareModel.InteropServices;

namespace VelmeTro.HardwareModel.ImageSource
{
	/// <summary>
	/// Implementation of the IImage interface. Controls the C++ Image object.
	/// </summary>
	partial class ImageWrapper : IImage
	{
		#region Construction/destruction

		#endregion

		#region C++/CLI specific code
		/// <summary>
		/// Native image pointer; only DisposableImageWrapper releases it.
		/// </summary>
		private unsafe ahm.Image*    m_pnogcImage;
		#endregion

		#region Implementation
		/// <summary>
		/// The managed header wrapper for this image.
		/// </summary>
		private ImageInfo      m_pImageInfo;
		#endregion
	}

	#region .Net wrapper - specific for .Net wrapper implementation.

	/// <summary>
	/// Extension of ImageWrapper, which implements IDisposable by calling RemoveRef on the AHM::Image interface.
	/// </summary>
	partial class DisposableImageWrapper : ImageWrapper, IDisposable
	{
        #region Construction/Destruction
        /// <summary>
        /// Initializes a new instance of the <see cref="DisposableImageWrapper"/> class.
        /// </summary>
        /// <param name="pnogcImage">Pointer to image.</param>
        internal unsafe DisposableImageWrapper(ahm.Image* pnogcImage)
            : base(pnogcImage)
        {
        }
        #endregion

		#region Implement IDisposable

        /// <summary>
        /// Disposes this instance.
        /// </summary>
        public override void Dispose()
        {
            // Releases the native reference before suppressing finalization, so the finalizer
            // cannot release it a second time.
            base.Dispose(true);
            System.GC.SuppressFinalize(this);            
        }


		#endregion

		#region Implement IDisposable
        protected void Destroy() 
        {
		   // Suppressing first keeps the unmanaged-only release from running twice.
		   System.GC.SuppressFinalize(this);            
           Dispose(false);
        }
		#endregion
	}
	#endregion
}
