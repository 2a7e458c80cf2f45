// Stand-in for the Windows shell parts of the ShellDll library (ShellAPI, ShellItem, ShellHelper, FileIcon)
// that 013's FileManagement uses for "Send To": a PIDL is a handle on a path, the Send To folder holds no
// entries, and a drop copies the files into the target folder.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace ShellDll
{
    public static class ShellAPI
    {
        [Flags]
        public enum SHCONTF { FOLDERS = 0x20, NONFOLDERS = 0x40 }
        [Flags]
        public enum SFGAO { }
        public enum SHGNO { }
        [Flags]
        public enum STGM { }
        [Flags]
        public enum MK { }
        public enum GCS { }
        [Flags]
        public enum CMF { }
        public enum QITIPF { }
        public enum ADVF { }
        public enum STGMOVE { }
        public enum STGC { }
        public enum STATFLAG { }
        public struct POINT { public int x, y; }
        public struct FORMATETC { }
        public struct STGMEDIUM { }
        public struct FILETIME { }
        public struct STATSTG { }
        public struct CMINVOKECOMMANDINFOEX { }
        public struct SHDRAGIMAGE { }

        /// <summary>Paths here are long already: the path itself, as far as the buffer holds it.</summary>
        public static int GetLongPathName(string shortPath, StringBuilder longPath, int length)
        {
            // Unlike the Win32 call, which expands short names and returns the size needed when
            // the buffer is too small, this copies the path, cut to length - 1 characters, and
            // returns that count.
            longPath.Length = 0;
            longPath.Append(shortPath.Length < length ? shortPath : shortPath.Substring(0, length - 1));
            return longPath.Length;
        }
    }

    /// <summary>An item id list: here a handle on the item's path.</summary>
    public class PIDL
    {
        /// <summary>
        /// Ptr holds a GCHandle on the path string, not an item id list in native memory, so only
        /// PathOf can read it and no shell function can.
        /// </summary>
        public PIDL(string path)
        {
            Ptr = GCHandle.ToIntPtr(GCHandle.Alloc(path));
        }

        public IntPtr Ptr { get; private set; }

        internal static string PathOf(IntPtr pidl)
        {
            return (string)GCHandle.FromIntPtr(pidl).Target;
        }
    }

    public class ShellItem : IComparable
    {
        public ShellItem(IntPtr pidl, IntPtr shellFolderPtr)
        {
            PIDLRel = pidl;
            path = PIDL.PathOf(pidl);
        }

        public ShellItem(ShellItem parent, IntPtr childPidl)
        {
            PIDLRel = childPidl;
            path = Path.Combine(parent.path, PIDL.PathOf(childPidl));
        }

        public IntPtr PIDLRel { get; private set; }

        /// <summary>The name shown: the folder's own name, or the path of a drive.</summary>
        public string Text
        {
            get
            {
                string name = Path.GetFileName(path.TrimEnd(Path.DirectorySeparatorChar));
                return name.Length > 0 ? name : path;
            }
        }

        /// <summary>
        /// The generic application icon for every item, not the item's own shell icon.
        /// </summary>
        public Icon SmallIcon
        {
            get { return SystemIcons.Application; }
        }

        public int Count
        {
            get { return 0; }
        }

        public ShellItem this[int index]
        {
            get { return null; }
        }

        public int CompareTo(object obj)
        {
            return string.Compare(Text, ((ShellItem)obj).Text, StringComparison.CurrentCultureIgnoreCase);
        }

        internal readonly string path;
    }

    public static class ShellHelper
    {
        public static IntPtr DesktopShellFolderPtr
        {
            get { return IntPtr.Zero; }
        }

        public static IntPtr SendToShellFolderPtr
        {
            get { return IntPtr.Zero; }
        }

        /// <summary>The Send To folder: empty here.</summary>
        public static IShellFolder SendToFolder
        {
            get { return new EmptyFolder(); }
        }

        public static PIDL PIDLFromPath(string path)
        {
            return Directory.Exists(path) || File.Exists(path) ? new PIDL(path) : null;
        }

        /// <summary>
        /// parentFolder is left untouched, unlike the library, which returns the parent's folder
        /// interface; the child pidl holds only the file name, so ShellItem(parent, child) joins it
        /// back onto the parent's path.
        /// </summary>
        public static void GetParentShellFolderPtr(PIDL pidl, ref IntPtr parentFolder, ref IntPtr childPidl)
        {
            childPidl = new PIDL(Path.GetFileName(PIDL.PathOf(pidl.Ptr))).Ptr;
        }

        /// <summary>Takes the files to drop; the handle given back is none, so nothing needs releasing.</summary>
        public static IntPtr GetIDataObject(ShellItem[] items)
        {
            dropFiles = items;
            return IntPtr.Zero;
        }

        public static void GetIDropTarget(ShellItem target, out IntPtr dropTargetPtr, out IDropTarget dropTarget)
        {
            dropTarget = null;
            dropTargetPtr = IntPtr.Zero;
            dropFolder = target.path;
        }

        /// <summary>Copies the files taken into the target folder.</summary>
        public static bool DoDrop(IntPtr dropTargetPtr, IntPtr dataObjectPtr)
        {
            // Both pointer arguments are ignored: the files and the folder come from the static
            // fields that GetIDataObject and GetIDropTarget set, so those two must run first. Each
            // file is copied with overwrite, instead of being handed to the target's own drop
            // handler.
            foreach (ShellItem item in dropFiles)
            {
                File.Copy(item.path, Path.Combine(dropFolder, Path.GetFileName(item.path)), true);
            }
            return true;
        }

        private static ShellItem[] dropFiles;
        private static string dropFolder;

        private class EmptyFolder : IShellFolder
        {
            const int S_FALSE = 1, E_NOTIMPL = unchecked((int)0x80004001);
            public int EnumObjects(IntPtr hwnd, ShellAPI.SHCONTF grfFlags, out IntPtr enumIDList) { enumIDList = IntPtr.Zero; return S_FALSE; }
            public int ParseDisplayName(IntPtr hwnd, IntPtr pbc, string pszDisplayName, ref uint pchEaten, out IntPtr ppidl, ref ShellAPI.SFGAO pdwAttributes) { ppidl = IntPtr.Zero; return E_NOTIMPL; }
            public int BindToObject(IntPtr pidl, IntPtr pbc, ref Guid riid, out IntPtr ppv) { ppv = IntPtr.Zero; return E_NOTIMPL; }
            public int BindToStorage(IntPtr pidl, IntPtr pbc, ref Guid riid, out IntPtr ppv) { ppv = IntPtr.Zero; return E_NOTIMPL; }
            public int CompareIDs(IntPtr lParam, IntPtr pidl1, IntPtr pidl2) { return E_NOTIMPL; }
            public int CreateViewObject(IntPtr hwndOwner, Guid riid, out IntPtr ppv) { ppv = IntPtr.Zero; return E_NOTIMPL; }
            public int GetAttributesOf(uint cidl, IntPtr[] apidl, ref ShellAPI.SFGAO rgfInOut) { return E_NOTIMPL; }
            public int GetUIObjectOf(IntPtr hwndOwner, uint cidl, IntPtr[] apidl, ref Guid riid, IntPtr rgfReserved, out IntPtr ppv) { ppv = IntPtr.Zero; return E_NOTIMPL; }
            public int GetDisplayNameOf(IntPtr pidl, ShellAPI.SHGNO uFlags, IntPtr lpName) { return E_NOTIMPL; }
            public int SetNameOf(IntPtr hwnd, IntPtr pidl, string pszName, ShellAPI.SHGNO uFlags, out IntPtr ppidlOut) { ppidlOut = IntPtr.Zero; return E_NOTIMPL; }
        }
    }

    /// <summary>The icon of a file: the icon associated with it.</summary>
    public class FileIcon
    {
        [Flags]
        public enum SHGetFileInfoConstants { SHGFI_ICON = 0x100, SHGFI_ATTRIBUTES = 0x800, SHGFI_SMALLICON = 0x1 }

        /// <summary>
        /// The flags are ignored, so SHGFI_SMALLICON still gives the large associated icon, and a
        /// missing file gives null.
        /// </summary>
        public FileIcon(string fileName, SHGetFileInfoConstants flags)
        {
            ShellIcon = FindAssocIcon(fileName);
        }

        public Icon ShellIcon { get; private set; }

        public static Icon ExtractIconFromFile(string fileName)
        {
            return FindAssocIcon(fileName);
        }

        public static Icon FindAssocIcon(string fileName)
        {
            return File.Exists(fileName) ? Icon.ExtractAssociatedIcon(fileName) : null;
        }
    }
}
