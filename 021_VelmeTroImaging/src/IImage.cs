using System;

namespace VelmeTro.Imaging
{
    /// <summary>
    ///    Acts as a container that provides generic image processing functionality
    ///    (for example, locking and unlocking of image data).
    /// </summary>
    public interface IImage
    {
        /// <summary>
        ///    Retrieves a managed adapter interface that provides meta-data about the image.
        /// </summary>
        /// <returns>
        ///    If successful, returns an adapter interface for obtaining information about the image.<br />
        ///    If unsuccessful, returns <see langword="null" />.
        /// </returns>
        IImageInfo GetImageInfo();

        /// <summary>
        ///    Obtains a pointer to the image data within the parent IImage object,
        ///    ensuring exclusive access for the calling thread.
        /// </summary>
        /// <returns>A pointer to a platform dependent data structure.</returns>
        IntPtr LockPixelData();

        /// <summary>
        ///    Releases a lock previously obtained by <see cref="LockPixelData" />, ensuring that
        ///    any threads blocked by the initial lock operation are able to proceed.
        /// </summary>
        void UnlockPixelData();
    }
}
