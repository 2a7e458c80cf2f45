/*
 * Holds one archive that group and image saves and group lookups are passed to, plus a table of IO
 * objects keyed by string.
 */
using System;
using System.Collections.Generic;

namespace VelmeTro.Framework
{
    /// <summary>
    /// This handles the Data IO.
    /// Provides methods to save to and lookup groups in the archive.
    /// </summary>
    public class DataIO : ILasObjectIOFinder
    {
        private Dictionary<String, ILasObjectIO> m_ioList = new Dictionary<String, ILasObjectIO>();
        private IArchive m_archive;

        public IArchive Archive
        {
            get { return m_archive; }
        }

        public void AddArchive(IArchive archive)
        {
            // Only one archive is kept, so a later call replaces the earlier one.
            m_archive = archive;
        }

        public void Save(LasGroup group)
        {
            Archive.Save (group);
        }

        public void Save(ILasImage image)
        {
            Archive.Save(image);
        }

        public LasGroup GetGroup(String path)
        {
            return Archive.GetGroup(path);
        }

        public void RegisterIO(String key, ILasObjectIO lasIO)
        {
            // Indexer assignment means registering an existing key replaces its IO rather than
            // throwing.
            m_ioList[key] = lasIO;
        }

        public ILasObjectIO GetIO(String key)
        {
            // A key that was never registered makes the dictionary indexer throw
            // KeyNotFoundException.
            return m_ioList[key];
        }
    }
}
