using System;

namespace VelmeTro.Framework
{
    /// <summary>
    /// Event arguments for image renamed event.
    /// </summary>
    public class ImageRenamedEventArgs : EventArgs
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="thumb">Reference to the renamed thumbnail.</param>
        public ImageRenamedEventArgs(IImageThumbnail thumb)
        {
            // Not null-checked, so handlers may receive a null Thumbnail if the caller passes one.
            Thumbnail = thumb;
        }

        /// <summary>
        /// Reference to the renamed thumbnail.
        /// </summary>
        public IImageThumbnail Thumbnail { get; private set; }
    }
}
