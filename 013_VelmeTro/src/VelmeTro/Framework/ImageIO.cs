using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using Leadtools;
using Leadtools.Codecs;
using VelmeTro.Framework.NTFS;

namespace VelmeTro.Framework
{
    /// <summary>
    /// A plugin that keeps files beside an image (e.g. its annotations); they are copied with the image.
    /// </summary>
    public interface IImageMetadataFileHandler
    {
        string GetMetadataFilePath(string imageFilePath);
    }

    /// <summary>
    /// Loading, saving and describing image files, the thumbnails of the gallery, and the file dialogs around them.
    /// </summary>
    public class ImageIO
    {
        public enum SupportedImageFormat { Unknown, TIF, JPG, BMP, PNG, GIF }

        /// <summary>The extensions of the image files the gallery lists and the viewer opens.</summary>
        public static readonly string[] SupportedImageFormats = { ".tif", ".tiff", ".jpg", ".jpeg", ".bmp", ".png", ".gif" };

        /// <summary>The plugins keeping files beside the images.</summary>
        public static readonly List<IImageMetadataFileHandler> MetadataFileHandlers = new List<IImageMetadataFileHandler>();

        private const int ThumbnailSize = 160;
        private const string ImageFilter = "Image files|*.tif;*.tiff;*.jpg;*.jpeg;*.bmp;*.png;*.gif|TIFF (*.tif)|*.tif;*.tiff|JPEG (*.jpg)|*.jpg;*.jpeg|Bitmap (*.bmp)|*.bmp|PNG (*.png)|*.png";

        /// <summary>When true a failed load or save throws; otherwise it is reported by the result and ErrorMessage.</summary>
        public bool ThrowOnError { get; set; }

        /// <summary>The message of the last failed load or save.</summary>
        public string ErrorMessage { get; private set; }

        public ImageIO()
        {
            ThrowOnError = true;
        }

        public IRasterImage Load(string fileName)
        {
            return Load(fileName, true);
        }

        /// <summary>
        /// Loads an image, or the first frame of a movie; null when it fails (and showMessage tells the user).
        /// </summary>
        public IRasterImage Load(string fileName, bool showMessage)
        {
            ErrorMessage = null;
            try
            {
                if (MovieIO.IsMovieFile(fileName))
                {
                    using (Image frame = MovieIO.GetPreviewImage(fileName))
                    {
                        return frame != null ? new RasterImage(frame) : null;
                    }
                }
                using (RasterCodecs codecs = new RasterCodecs())
                {
                    return codecs.Load(fileName);
                }
            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message;
                if (showMessage)
                {
                    MessageBox.Show(fileName + "\n" + ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                return null;
            }
        }

        public IRasterImage Load(Stream source)
        {
            using (RasterCodecs codecs = new RasterCodecs())
            {
                return codecs.Load(source);
            }
        }

        public void Save(IRasterImage image, Stream destination, SupportedImageFormat format, int bitsPerPixel)
        {
            using (RasterCodecs codecs = new RasterCodecs())
            {
                codecs.Save(image, destination, ToRasterFormat(format), bitsPerPixel);
            }
        }

        public bool Save(IRasterImage image, string fileName, SupportedImageFormat format, int bitsPerPixel)
        {
            ErrorMessage = null;
            try
            {
                using (RasterCodecs codecs = new RasterCodecs())
                {
                    codecs.Save(image, fileName, ToRasterFormat(format), bitsPerPixel);
                }
                return true;
            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message;
                if (ThrowOnError)
                {
                    throw;
                }
                return false;
            }
        }

        /// <summary>
        /// The size and depth of an image file; null when it cannot be read.
        /// </summary>
        public CodecsImageInfo SafeGetImageInformation(string fileName)
        {
            try
            {
                using (RasterCodecs codecs = new RasterCodecs())
                {
                    return codecs.GetInformation(fileName, false);
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// A description of an image file for tooltips: name, pixel size, depth and file size.
        /// </summary>
        public string GetImageInfo(string fileName)
        {
            FileInfo file = new FileInfo(fileName);
            string text = file.Name;
            CodecsImageInfo info = SafeGetImageInformation(fileName);
            if (info != null)
            {
                text += string.Format("\r\n{0} x {1}, {2} bpp", info.Width, info.Height, info.BitsPerPixel);
            }
            if (file.Exists)
            {
                text += string.Format("\r\n{0} kB", (file.Length + 512) / 1024);
            }
            return text;
        }

        public SupportedImageFormat GetSupportedFormat(string extension)
        {
            switch (extension.ToLowerInvariant())
            {
                case ".tif":
                case ".tiff": return SupportedImageFormat.TIF;
                case ".jpg":
                case ".jpeg": return SupportedImageFormat.JPG;
                case ".bmp": return SupportedImageFormat.BMP;
                case ".png": return SupportedImageFormat.PNG;
                case ".gif": return SupportedImageFormat.GIF;
                default: return SupportedImageFormat.Unknown;
            }
        }

        /// <summary>
        /// Asks where to save an image, starting from the file given; false when the user cancels.
        /// </summary>
        public bool GetSaveAsPath(ref FileInfo fileInfo)
        {
            string path = GetSaveAsPath(fileInfo.FullName);
            if (path == null)
            {
                return false;
            }
            fileInfo = new FileInfo(path);
            return true;
        }

        /// <summary>
        /// Asks where to save an image; null when the user cancels.
        /// </summary>
        public static string GetSaveAsPath(string originalFileName)
        {
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                dialog.Filter = ImageFilter;
                dialog.FilterIndex = 2;
                if (!string.IsNullOrEmpty(originalFileName))
                {
                    dialog.InitialDirectory = Path.GetDirectoryName(originalFileName);
                    dialog.FileName = Path.GetFileName(originalFileName);
                }
                return dialog.ShowDialog() == DialogResult.OK ? dialog.FileName : null;
            }
        }

        /// <summary>
        /// Asks for a folder; null when the user cancels.
        /// </summary>
        public static string GetFolderLocation(string startFolder)
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                dialog.SelectedPath = startFolder;
                return dialog.ShowDialog() == DialogResult.OK ? dialog.SelectedPath : null;
            }
        }

        /// <summary>
        /// Asks for the image files to import; none when the user cancels.
        /// </summary>
        public string[] GetFilesToImport(string defaultLocation)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Filter = ImageFilter + "|Movies (*.avi)|*.avi";
                dialog.Multiselect = true;
                dialog.InitialDirectory = defaultLocation;
                return dialog.ShowDialog() == DialogResult.OK ? dialog.FileNames : new string[0];
            }
        }

        public void OpenActiveImageInThirdPartyApplication(string fileName, string exeFile)
        {
            Process.Start(exeFile, "\"" + fileName + "\"");
        }

        /// <summary>
        /// Copies the files kept beside an image (its information file and the plugins' files) to go with a copy of it.
        /// </summary>
        public static void CopyImageMetadataFiles(string sourceImage, string destinationImage)
        {
            CopyIfExists(ImageInfoFile.GetInfoFileName(sourceImage), ImageInfoFile.GetInfoFileName(destinationImage));
            foreach (IImageMetadataFileHandler handler in MetadataFileHandlers)
            {
                CopyIfExists(handler.GetMetadataFilePath(sourceImage), handler.GetMetadataFilePath(destinationImage));
            }
        }

        public static void CopyImageFileAndRelatedFiles(string sourceImage, string destinationImage, bool overwrite)
        {
            File.Copy(sourceImage, destinationImage, overwrite);
            CopyImageMetadataFiles(sourceImage, destinationImage);
        }

        private static void CopyIfExists(string source, string destination)
        {
            if (File.Exists(source))
            {
                File.Copy(source, destination, true);
            }
        }

        /// <summary>
        /// The thumbnail cached in a stream of the image file; null when there is none.
        /// </summary>
        public Image GetImageFromAds(AlternateDataStreams ads, string streamName)
        {
            using (Stream stream = ads.OpenRead(streamName))
            {
                return stream != null ? new Bitmap(Image.FromStream(stream)) : null;
            }
        }

        /// <summary>
        /// Makes the thumbnail of the image file (from the image given, or loaded from the file) and caches it in a stream.
        /// </summary>
        public Image CreateThumbAndSaveToAds(AlternateDataStreams ads, string streamName, Image image)
        {
            Image thumb;
            if (image != null)
            {
                thumb = GetThumbnail(image, ThumbnailSize, ThumbnailSize);
            }
            else
            {
                using (IRasterImage raster = Load(ads.FileName, false))
                {
                    if (raster == null)
                    {
                        return null;
                    }
                    using (Image full = ((RasterImage)raster).ConvertToGdiPlusImage())
                    {
                        thumb = GetThumbnail(full, ThumbnailSize, ThumbnailSize);
                    }
                }
            }
            using (Stream stream = ads.Create(streamName))
            {
                if (stream != null)
                {
                    thumb.Save(stream, ImageFormat.Jpeg);
                }
            }
            return thumb;
        }

        /// <summary>
        /// The image scaled to fit the box, keeping its aspect ratio.
        /// </summary>
        public Image GetThumbnail(Image image, int width, int height)
        {
            double scale = Math.Min((double)width / image.Width, (double)height / image.Height);
            Bitmap thumb = new Bitmap(Math.Max(1, (int)(image.Width * scale)), Math.Max(1, (int)(image.Height * scale)));
            using (Graphics g = Graphics.FromImage(thumb))
            {
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                g.DrawImage(image, 0, 0, thumb.Width, thumb.Height);
            }
            return thumb;
        }

        private static RasterImageFormat ToRasterFormat(SupportedImageFormat format)
        {
            switch (format)
            {
                case SupportedImageFormat.JPG: return RasterImageFormat.Jpeg;
                case SupportedImageFormat.BMP: return RasterImageFormat.Bmp;
                case SupportedImageFormat.PNG: return RasterImageFormat.Png;
                case SupportedImageFormat.GIF: return RasterImageFormat.Gif;
                default: return RasterImageFormat.Tif;
            }
        }
    }
}
