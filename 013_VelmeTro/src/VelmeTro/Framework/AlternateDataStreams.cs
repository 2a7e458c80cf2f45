using System;
using System.IO;

namespace VelmeTro.Framework.NTFS
{
    /// <summary>
    /// The named data streams of a file ("file:name"), where the gallery caches thumbnails. Only NTFS
    /// (Windows) holds such streams; elsewhere a file has none and nothing is cached.
    /// </summary>
    public class AlternateDataStreams
    {
        public AlternateDataStreams(string fileName)
        {
            this.fileName = fileName;
        }

        public string FileName
        {
            get { return fileName; }
        }

        /// <summary>
        /// Opens a stream for reading; null when the file has no stream of that name.
        /// </summary>
        public Stream OpenRead(string streamName)
        {
            return Supported && File.Exists(StreamPath(streamName)) ? File.OpenRead(StreamPath(streamName)) : null;
        }

        /// <summary>
        /// Creates or replaces a stream; null where the file system holds no streams.
        /// </summary>
        public Stream Create(string streamName)
        {
            return Supported ? File.Create(StreamPath(streamName)) : null;
        }

        public void Remove(string streamName)
        {
            if (Supported && File.Exists(StreamPath(streamName)))
            {
                File.Delete(StreamPath(streamName));
            }
        }

        private string StreamPath(string streamName)
        {
            return fileName + ":" + streamName;
        }

        private static bool Supported
        {
            get { return Environment.OSVersion.Platform == PlatformID.Win32NT; }
        }

        private readonly string fileName;
    }
}
