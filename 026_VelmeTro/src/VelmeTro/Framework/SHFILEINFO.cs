/*
 * Mirrors the shell structure field by field, in order, for marshalling. Its two strings are
 * inline buffers of 260 and 80 characters.
 */
using System;
using System.Runtime.InteropServices;

namespace VelmeTro.Framework
{
    /// <summary>
    /// The shell's SHFILEINFO, filled by Win32.SHGetFileInfo.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct SHFILEINFO
    {
        public IntPtr hIcon;
        public int iIcon;
        public uint dwAttributes;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
        public string szDisplayName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
        public string szTypeName;
    }
}
