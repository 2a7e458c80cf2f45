using System;
using System.Drawing;
using System.IO;
using VelmeTro.GUI;

namespace VelmeTro.Framework
{
    /// <summary>
    /// A thumbnail of the image gallery. It shows the gallery's placeholder image until it is first drawn,
    /// then asks its gallery to load the real thumbnail in the background.
    /// </summary>
    public class ImageThumbnailControl : RALVONOThumbnail, IImageThumbnail
    {
        /// <summary>The gallery that loads the thumbnail.</summary>
        public ImageGalleryControl HostGallery { get; set; }

        /// <summary>The generation of the gallery's file search that made this thumbnail.</summary>
        public int SyncKey { get; set; }

        /// <summary>Set to have the cached thumbnail made again from the file.</summary>
        public bool Recreate { get; set; }

        /// <summary>True while the placeholder image is shown.</summary>
        public bool HasDefaultImage
        {
            get { return imageKey == 0; }
        }

        /// <summary>Changes whenever a thumbnail image is taken, so scaled copies of the image are made again.</summary>
        public int ImageKey
        {
            get { return imageKey; }
        }

        /// <summary>When the file was last written.</summary>
        public DateTime LastWriteTime
        {
            get { return File.GetLastWriteTime(ImageFilename); }
        }

        /// <summary>
        /// Asks the gallery, once, to load the real thumbnail while the placeholder is shown.
        /// </summary>
        public void LoadRealThumbnailAsRequired()
        {
            if (HasDefaultImage && !requested && HostGallery != null)
            {
                requested = true;
                HostGallery.QueueThumbnailForProcessing(this);
            }
        }

        /// <summary>
        /// Asks for the real thumbnail before it is drawn, as the legacy Thumbnail's DrawItem did.
        /// </summary>
        protected override void OnDrawing()
        {
            LoadRealThumbnailAsRequired();
        }

        /// <summary>
        /// Takes the thumbnail loaded in the background.
        /// </summary>
        public void ImageLoaded(Image thumbnail)
        {
            Image = thumbnail;
            imageKey++;
        }

        private int imageKey;
        private bool requested;
    }
}
