/*
 * Loads a thumbnail as a System.Drawing Image and saves one as BMP, trimming the stream after
 * writing. Save writes nothing when the data is not an Image.
 */
using System.IO;
using System.Drawing.Imaging;
using System.Drawing;

namespace VelmeTro.Framework
{
    /// <summary>
    /// Provides serialization and deserialization for a thumbnail image.
    /// </summary>
    public class LasThumbnailIO : ILasObjectIO
    {
        public object Load(Stream source)
        {
            Image image = Image.FromStream(source);
            return image;
        }
        public void Save(object data, Stream destination)
        {
            Image sourceImage = data as Image;
            if (sourceImage != null)
            {
                sourceImage.Save(destination, ImageFormat.Bmp);
                destination.SetLength(destination.Position);
            }
        }
    }
}
