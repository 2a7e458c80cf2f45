using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;

namespace VelmeTro.Framework
{
    /// <summary>
    /// The movie files of the gallery (AVI): which files are movies, their duration and a preview frame,
    /// read from the file's RIFF structure.
    /// </summary>
    public static class MovieIO
    {
        public static readonly string[] SupportedMovieFormats = { ".avi" };

        public static bool IsMovieFile(string fileName)
        {
            return Array.IndexOf(SupportedMovieFormats, Path.GetExtension(fileName).ToLowerInvariant()) >= 0;
        }

        /// <summary>
        /// A movie file that exists and holds an AVI header.
        /// </summary>
        public static bool IsPlayableMovieFile(string fileName)
        {
            return IsMovieFile(fileName) && File.Exists(fileName) && FindChunk(File.ReadAllBytes(fileName), "avih") >= 0;
        }

        /// <summary>
        /// Duration from the main AVI header: frames times microseconds per frame.
        /// </summary>
        public static TimeSpan GetDuration(string fileName)
        {
            byte[] data = File.ReadAllBytes(fileName);
            int header = FindChunk(data, "avih");
            if (header < 0)
            {
                return TimeSpan.Zero;
            }
            long microSecondsPerFrame = BitConverter.ToUInt32(data, header);
            long frames = BitConverter.ToUInt32(data, header + 16);
            return TimeSpan.FromTicks(microSecondsPerFrame * frames * 10);
        }

        /// <summary>
        /// Time per frame from the main AVI header of a movie's data.
        /// </summary>
        public static TimeSpan GetFrameTime(byte[] data)
        {
            int header = FindChunk(data, "avih");
            return header < 0 ? TimeSpan.Zero : TimeSpan.FromTicks(BitConverter.ToUInt32(data, header) * 10L);
        }

        /// <summary>
        /// The first frame of an uncompressed movie (24 or 32 bit); null for other movies.
        /// </summary>
        public static Image GetPreviewImage(string fileName)
        {
            return GetFrame(File.ReadAllBytes(fileName), 0);
        }

        /// <summary>
        /// A frame of an uncompressed movie's data (24 or 32 bit); null for other movies and past the last frame.
        /// </summary>
        public static Image GetFrame(byte[] data, int index)
        {
            int format = FindChunk(data, "strf");
            int frame = FindChunk(data, "00db");
            for (int i = 0; i < index && frame >= 0; i++)
            {
                int size = BitConverter.ToInt32(data, frame - 4);
                frame = FindChunk(data, "00db", frame + size + (size & 1), data.Length);
            }
            if (format < 0 || frame < 0)
            {
                return null;
            }
            int width = BitConverter.ToInt32(data, format + 4);
            int height = BitConverter.ToInt32(data, format + 8);
            int bitCount = BitConverter.ToInt16(data, format + 14);
            int compression = BitConverter.ToInt32(data, format + 16);
            if (compression != 0 || (bitCount != 24 && bitCount != 32))
            {
                return null;
            }
            int stride = (width * bitCount / 8 + 3) & ~3;
            Bitmap image = new Bitmap(width, Math.Abs(height), bitCount == 24 ? PixelFormat.Format24bppRgb : PixelFormat.Format32bppRgb);
            BitmapData bits = image.LockBits(new Rectangle(0, 0, width, image.Height), ImageLockMode.WriteOnly, image.PixelFormat);
            for (int row = 0; row < image.Height; row++)
            {
                // DIB rows run bottom-up when the height is positive.
                int source = frame + stride * (height > 0 ? image.Height - 1 - row : row);
                System.Runtime.InteropServices.Marshal.Copy(data, source, new IntPtr(bits.Scan0.ToInt64() + (long)row * bits.Stride), width * bitCount / 8);
            }
            image.UnlockBits(bits);
            return image;
        }

        /// <summary>
        /// Offset of the data of the first chunk with this id, walking into RIFF and LIST chunks; -1 if none.
        /// </summary>
        private static int FindChunk(byte[] data, string id)
        {
            return FindChunk(data, id, 12, data.Length);
        }

        private static int FindChunk(byte[] data, string id, int start, int end)
        {
            if (data.Length < 12 || Encoding.ASCII.GetString(data, 0, 4) != "RIFF")
            {
                return -1;
            }
            for (int pos = start; pos + 8 <= end; )
            {
                string chunk = Encoding.ASCII.GetString(data, pos, 4);
                int size = BitConverter.ToInt32(data, pos + 4);
                if (chunk == id)
                {
                    return pos + 8;
                }
                if (chunk == "LIST" || chunk == "RIFF")
                {
                    int inner = FindChunk(data, id, pos + 12, Math.Min(end, pos + 8 + size));
                    if (inner >= 0)
                    {
                        return inner;
                    }
                }
                pos += 8 + size + (size & 1);
            }
            return -1;
        }
    }
}
