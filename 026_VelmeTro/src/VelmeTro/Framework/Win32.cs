/*
 * Declares the shell32 SHGetFileInfo import, which fills a SHFILEINFO passed by reference, and the
 * flags for requesting a file's icon at large or small size.
 */
using System;
using System.Runtime.InteropServices;

namespace VelmeTro.Framework
{
    class Win32
    {
        public const uint SHGFI_ICON             = 0x000000100; // get icon
        /// <summary>
        /// Large icon is 0, so SHGFI_ICON alone already requests the large icon.
        /// </summary>
        public const uint SHGFI_LARGEICON        = 0x000000000; // get large icon
        public const uint SHGFI_SMALLICON        = 0x000000001; // get small icon

        [DllImport("shell32.dll")]
        public static extern IntPtr SHGetFileInfo(
            string pszPath,
            uint dwFileAttributes,
            ref SHFILEINFO psfi,
            uint cbSizeFileInfo,
            uint uFlags);
    }
}
