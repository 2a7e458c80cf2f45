// Stand-in for the LEADTOOLS .NET codecs (Leadtools.Codecs.dll): load, save and file information
// through the System.Drawing codecs (BMP, PNG, JPEG, GIF, TIFF).
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace Leadtools
{
    public enum RasterImageFormat { Bmp, Png, Jpeg, Gif, Tif }
}

namespace Leadtools.Codecs
{
    public class CodecsImageInfo
    {
        public int Width { get; internal set; }
        public int Height { get; internal set; }
        public int BitsPerPixel { get; internal set; }
        public RasterByteOrder Order { get; internal set; }
    }

    public class RasterCodecs : IDisposable
    {
        public RasterImage Load(string fileName)
        {
            using (Stream stream = File.OpenRead(fileName))
            {
                return Load(stream);
            }
        }

        public RasterImage Load(Stream stream)
        {
            using (Image image = Image.FromStream(stream))
            {
                return new RasterImage(image);
            }
        }

        /// <summary>
        /// totalPages is ignored and the whole file is decoded; the toolkit reads only the file's
        /// header for this.
        /// </summary>
        public CodecsImageInfo GetInformation(string fileName, bool totalPages)
        {
            using (RasterImage image = Load(fileName))
            {
                return new CodecsImageInfo { Width = image.Width, Height = image.Height, BitsPerPixel = image.BitsPerPixel, Order = image.Order };
            }
        }

        /// <summary>Saves at 24 bits per pixel; GDI+ writes no 16-bit or grey-scale TIFF.</summary>
        public void Save(IRasterImage image, string fileName, RasterImageFormat format, int bitsPerPixel)
        {
            using (Stream stream = File.Create(fileName))
            {
                Save(image, stream, format, bitsPerPixel);
            }
        }

        /// <summary>
        /// bitsPerPixel is ignored and GDI+ chooses the depth, where the toolkit saves at the depth
        /// asked for.
        /// </summary>
        public void Save(IRasterImage image, Stream stream, RasterImageFormat format, int bitsPerPixel)
        {
            ((RasterImage)image).Bitmap.Save(stream, ToGdi(format));
        }

        static ImageFormat ToGdi(RasterImageFormat format)
        {
            switch (format)
            {
                case RasterImageFormat.Bmp: return ImageFormat.Bmp;
                case RasterImageFormat.Png: return ImageFormat.Png;
                case RasterImageFormat.Jpeg: return ImageFormat.Jpeg;
                case RasterImageFormat.Gif: return ImageFormat.Gif;
                default: return ImageFormat.Tiff;
            }
        }

        public void Dispose() { }
    }
}
