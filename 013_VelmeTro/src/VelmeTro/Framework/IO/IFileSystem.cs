using System.IO;

namespace VelmeTro.Framework.IO
{
    /// <summary>
    /// Interface for access to a file system
    /// </summary>
    public interface IFileSystem
    {
        /// <summary>
        /// Creates a folder.
        /// </summary>
        void CreateFolder(string path);

        /// <summary>
        /// Checks whether a file exists.
        /// </summary>
        bool FileExists(string path);

        /// <summary>
        /// Checks whether a folder exists.
        /// </summary>
        bool FolderExists(string path);

        /// <summary>
        /// Gets the files of a folder.
        /// </summary>
        string[] GetFiles(string path);

        /// <summary>
        /// Gets the sub folders of a folder.
        /// </summary>
        string[] GetFolders(string path);

        /// <summary>
        /// Opens a stream on a file.
        /// </summary>
        Stream OpenStream(string path);

        /// <summary>
        /// Deletes a file.
        /// </summary>
        void DeleteFile(string path);

        /// <summary>
        /// Deletes a folder.
        /// </summary>
        void DeleteFolder(string fullPath);
    }
}
