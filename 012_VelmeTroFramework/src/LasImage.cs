using System;
using System.Drawing;
using System.Linq;
using Leadtools;
using VelmeTro.Framework;
using Leadtools.ImageProcessing;

namespace VelmeTro.Framework
{
    /// <summary>
    /// Provides a LasImage object which contains an unmodified image
    /// </summary>
    public class LasImage : ILasImage, IGalleryItem, IDisposable
    {
        #region Constructors

        /// <summary>
        /// constructor to create an empty LasImage
        /// </summary>
        public LasImage()
        {
            // This image owns its metadata. Keys that are not loaded yet are fetched through this
            // image's ItemUpdater.
            m_metadata = new LasMetadata(this);
        }

        /// <summary>
        /// Constructor for a LasImage object.  Creates an empty image within a group.
        /// </summary>
        /// <param name="name">name to be assigned to this LasImage</param>
        public LasImage(string name)            
            : this()
        {
            Name = name;
        }

        /// <summary>
        /// Constructor for a LasImage object. Creates an image from a GDI+ image.
        /// </summary>
        /// <param name="gdiImage">image to construct from</param>
        public LasImage(Image gdiImage)
            :this()
        {
            // Name stays null here, so it must be set before adding the image to a group, because
            // Add rejects unnamed images.
            m_rawImage = new RasterImage(gdiImage);
        }

        #endregion

        #region IDispose members

        /// <summary>
        /// Dispose the image.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Disposes the image if disposing parameter is <c>true</c>.
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            // Only the raster is released, and only when called through Dispose(). m_disposed is
            // set in both cases, so later checked calls throw.
            if (disposing && m_rawImage != null)
            {
                m_rawImage.Dispose();
            }

            m_disposed = true;
        }

        /// <summary>
        /// Throws an <see cref="System.ObjectDisposedException"/> if called after the object is disposed.
        /// </summary>
        /// <exception cref="ObjectDisposedException">Thrown if called after object is disposed.</exception>
        protected void CheckDisposed()
        {
            if (m_disposed)
            {
                throw new ObjectDisposedException("LasImage");
            }
        }

        #endregion
        #region Public methods

        /// <summary> 
        /// Gets or sets the Leadtools bitmap image of this LasImage object.
        /// </summary>
        public IRasterImage LeadtoolsImage
        {
            get
            {
                CheckDisposed();
                // Pixels are loaded through the updater on first access. If no updater is set,
                // null is returned until pixels are assigned.
                if (!HasImageData && ItemUpdater != null)
                {
                    ItemUpdater.UpdateImage(this);
                }
                return m_rawImage;
            }
            set
            {
                CheckDisposed();
                m_rawImage = value;
                // The value must be non-null, because RefreshThumbnail reads its size and format
                // to build the new thumbnail.
                RefreshThumbnail();
            }
        }

        /// <summary> 
        /// Gets or sets the updater object for this image.
        /// </summary>
        public IArchiveItemUpdater ItemUpdater
        {
            get
            {
                CheckDisposed();
                // The updater is inherited from the parent group once and then cached. Moving the
                // image to another group keeps the cached updater.
                if (m_archiveItemUpdater == null && Parent != null)
                {
                    m_archiveItemUpdater = Parent.ItemUpdater;
                }
                return m_archiveItemUpdater;
            }
            set
            {
                CheckDisposed();
                m_archiveItemUpdater = value;
            }
        }

        /// <summary>
        /// Gets or sets the name of this LasImage object.
        /// </summary>
        public string Name
        {
            get
            {
                return m_name;
            }
            set
            {
                m_name = value;
            }
        }

        /// <summary>
        /// Gets or sets the tooltip of this LasImage object.
        /// </summary>
        public string Tooltip
        {
            get
            {
                // Always returns null, and assigned values are discarded.
                return null;
            }
            set
            {
            }
        }

        /// <summary> 
        /// Gets or sets the calibration of this LasImage object.
        /// </summary>
        public Calibration Calibration
        {
            get
            {
                // A missing key, or a deleted entry (stored as LasDeletedObject), gives
                // Calibration.Empty.
                return Metadata[CommonKeys.Calibration] as Calibration? ?? Calibration.Empty;
            }
            set
            {
                Metadata[CommonKeys.Calibration] = value;
            }
        }

        /// <summary>
        /// Gets the size of this LasImage object, in pixels.
        /// </summary>
        public Size Size
        {
            get
            {
                Size size = Size.Empty;
                // HasImageData is checked first, so reading Size never triggers a load from the
                // archive. BitDepth does the same.
                if (HasImageData)
                {
                    size = new Size(LeadtoolsImage.Width, LeadtoolsImage.Height);
                }

                return size;
            }
        }

        /// <summary>
        /// Gets the bits per pixels of the image
        /// </summary>
        public int BitDepth
        {
            get
            {
                int bits = 0;
                if (HasImageData)
                {
                    bits = LeadtoolsImage.BitsPerPixel;
                }
                return bits;
            }
        }

        /// <summary>
        /// Gets the metadata dictionary, which can be used to add or to retrieve application specific data from the image.
        /// </summary>
        public LasMetadata Metadata
        {
            get
            {
                return m_metadata;
            }
        }

        /// <summary> 
        /// Gets or sets the parent of LasImage. 
        /// </summary>
        public LasGroup Parent
        {
            get { return m_parent; }
            internal set { m_parent = value; }
        }

        /// <summary>
        /// Returns <c>true</c> if pixel data is available for this image.
        /// </summary>
        public bool HasImageData
        {
            get
            {
                return m_rawImage != null;
            }
        }

        /// <summary>
        /// Gets a thumbnail of the requested size.
        /// </summary>
        /// <param name="size">The size of the requested thumbnail in pixels.</param>
        /// <returns>The thumbnail image</returns>
        public Image GetThumbnail(Size size)
        {
            CheckDisposed();
            if (Thumbnail != null)
            {
                // When the size matches, the cached thumbnail is returned and the caller must not
                // dispose it. Otherwise a new Bitmap is returned, which the caller owns.
                if (Thumbnail.Width != size.Width || Thumbnail.Height != size.Height)
                {
                    return ScaleThumbnail(Thumbnail, size);
                }
            }
            return Thumbnail;
        }

        /// <summary>
        /// Rebuilds the thumbnail image.
        /// </summary>
        public void RefreshThumbnail()
        {
            // The thumbnail fits within 120x120 and keeps the aspect ratio, e.g. a 1000x500 image
            // gives 120x60. Reading LeadtoolsImage here can load pixels through the updater.
            IRasterImage source = LeadtoolsImage;
            Size thumbnailSize = ScaleSize(Size, DefaultThumbnailSize);

            // The intermediate raster is disposed; only the GDI+ copy is kept.
            using (IRasterImage thumb = GetLeadtoolsThumbnailImage(source, thumbnailSize))
            {
                Thumbnail = thumb.ConvertToGdiPlusImage();
            }
        }

        #endregion

        #region Private methods and properties

        /// <summary>
        /// Accessor for the image thumbnail.
        /// </summary>
        private Image Thumbnail 
        { 
            get 
            {
                // No thumbnail is returned without pixel data, even if one is stored in metadata.
                if (!HasImageData)
                {
                    return null;
                }

                // lazily initialized thumbnail
                if (m_thumbnail == null)
                {
                    // ContainsKey can load a stored thumbnail through the updater before this
                    // falls back to generating one.
                    if (!Metadata.ContainsKey(CommonKeys.Thumbnail))
                    {
                        // no stored thumbnail, generate one.
                        RefreshThumbnail();
                    }

                    // get thumbnail from metadata
                    m_thumbnail = Metadata[CommonKeys.Thumbnail] as Image;
                }
                return m_thumbnail; 
            }
            set
            {
                // The previous thumbnail is disposed here, so images that GetThumbnail returned
                // unscaled become unusable after a refresh.
                if (m_thumbnail != null)
                {
                    m_thumbnail.Dispose();
                }
                m_thumbnail = value;
                // The thumbnail is also written to metadata, so the lazy getter finds it there.
                Metadata[CommonKeys.Thumbnail] = value;
            }
        }

        private Image ScaleThumbnail(Image original, Size requestedSize)
        {
            // Fits the original inside the requested size and keeps its aspect ratio.
            Size newSize = ScaleSize(original.Size, requestedSize);

            Image thumb = new Bitmap(newSize.Width, newSize.Height);

            using (Graphics graph = Graphics.FromImage(thumb))
            {
                graph.DrawImage(original, new Rectangle(0, 0, thumb.Width, thumb.Height), new Rectangle(0, 0, original.Width, original.Height), GraphicsUnit.Pixel);
            }

            return thumb;   
        }

        private static Size ScaleSize(Size original, Size boundingBox)
        {
            // determine smaller axis
            double origH = original.Height;
            double origW = original.Width;
            double BoxH = boundingBox.Height;
            double BoxW = boundingBox.Width;
            // Images relatively wider than the box take the box width, and relatively taller ones
            // take the box height. The other side is derived from the aspect ratio and truncated, e.g. 300x600
            // in 120x120 gives 60x120.
            if (origH * BoxW > origW * BoxH)
            {
                BoxW = BoxH * (origW / origH);
            }
            else
            {
                BoxH = BoxW * (origH / origW);
            }

            return new Size((int)BoxW, (int)BoxH);
        }

        private IRasterImage GetLeadtoolsThumbnailImage(IRasterImage original, Size size)
        {
            ResizeCommand resize = new ResizeCommand();
            resize.Flags = 0;
            // The destination copies the source's bit depth, order, view perspective and palette,
            // so only the dimensions change.
            resize.DestinationImage = new RasterImage(RasterMemoryFlags.Conventional, size.Width,
                    size.Height, original.BitsPerPixel, original.Order, original.ViewPerspective,
                    original.Palette, null);

            resize.Run(original);

            // The caller owns the returned raster and must dispose it.
            return resize.DestinationImage;
        }

        #endregion

        #region private member variables

        private IRasterImage m_rawImage;

        private LasMetadata m_metadata;

        private LasGroup m_parent;

        private string m_name;

        private IArchiveItemUpdater m_archiveItemUpdater;

        private bool m_disposed;

        private Image m_thumbnail;
        /// <summary>
        /// Bounding box used for generated thumbnails.
        /// </summary>
        private readonly Size DefaultThumbnailSize = new Size(120, 120);

        #endregion
    }
}
