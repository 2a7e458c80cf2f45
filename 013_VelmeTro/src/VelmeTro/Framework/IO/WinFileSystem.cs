/*
 * Maps each IFileSystem call directly onto System.IO for local paths. The folder and file listings
 * return full paths of immediate children only.
 */
using System.IO;

namespace VelmeTro.Framework.IO
{
    /// <summary>
    /// Implements IFileSystem to provide access to a windows file system.
    /// </summary>
    public class WinFileSystem : IFileSystem
    {
        public bool FolderExists(string path)
        {
            return Directory.Exists(path);
        }
        public void CreateFolder(string path)
        {
            Directory.CreateDirectory(path);
        }
        public string[] GetFolders(string path)
        {
            return Directory.GetDirectories(path);
        }
        public bool FileExists(string path)
        {
            return File.Exists(path);
        }
        public string[] GetFiles(string path)
        {
            return Directory.GetFiles(path);
        }
        /// <summary>
        /// OpenOrCreate keeps existing content instead of truncating it, so writers must trim the
        /// stream themselves. Other handles may read the file while it is open.
        /// </summary>
        public Stream OpenStream(string path)
        {
            return new FileStream(path, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.Read);
        }

        public void DeleteFile(string path)
        {
            File.Delete(path);
        }

        public void DeleteFolder(string path)
        {
            // delete anything in the folder as well
            Directory.Delete(path, true);
        }
    }
}
