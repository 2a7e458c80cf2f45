/*
 * Turns a shell special folder into a file-system path. It asks the shell for the folder's item ID
 * list, then converts that list to a path, so the two calls must run in that order. A null result
 * means the shell returned no ID list or could not convert it. Only when a call throws does the
 * method fall back to a path derived from My Pictures.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Security.Permissions;

namespace VelmeTro.Framework
{
    public class GetSpecialFolderLocation
    {
        /// <summary>
        /// These values are cast to int and passed unchanged to SHGetSpecialFolderLocation, so they
        /// must not be renumbered.
        /// </summary>
        public enum FolderID
        {
            Desktop = 0x00,    // <desktop>                                                
            Printers = 0x04,    // Logical "Printers and Faxes" folder                      
            MyDocuments = 0x05,    // My Documents folder                                      
            Favourites = 0x06,    // Logical "Favorites" folder                               
            Recent = 0x08,    // Logical "Recent Documents" folder                        
            StartMenu = 0x0B,    // Logical "Programs" folder                                
            MyComputer = 0x11,    // Logical folder for "My Computer," physical desktop folder
            MyPictures = 0x27,    // Image repository, common for all users instead of MyDocuments
        }

        [DllImport("Shell32.dll",
        EntryPoint = "SHGetSpecialFolderLocation")]
        private static extern int SHGetSpecialFolderLocation(IntPtr hwndOwner, int folder, out IntPtr ppidl);


        [DllImport("Shell32.dll", EntryPoint = "SHGetPathFromIDList")]
        private static extern int SHGetPathFromIDList(IntPtr pidl, System.Text.StringBuilder Path);

        [DllImport("User32.dll")]
        private static extern IntPtr GetActiveWindow();

        /// <summary>
        /// Constructor for GetSpecialFolderLocation
        /// </summary>
        public GetSpecialFolderLocation()
        {

        }

        public static string SpecialFolderLocation(FolderID folderID)
        {
            string specialFolderLocation = null;
            try
            {
                IntPtr hwnd = GetActiveWindow();
                IntPtr ppIdl = IntPtr.Zero;
                // The returned HRESULT is ignored; success is judged only by whether a non-zero ID
                // list came back.
                SHGetSpecialFolderLocation(hwnd, (int)folderID, out ppIdl);
                if (ppIdl != IntPtr.Zero)
                {
                    System.Text.StringBuilder sb = new StringBuilder(1000);
                    int hr = SHGetPathFromIDList(ppIdl, sb);
                    // SHGetPathFromIDList returns non-zero on success; on zero the method returns
                    // null.
                    if (hr != 0)
                    {
                        specialFolderLocation = sb.ToString();
                    }
                }
            }
            catch
            {
                string myPictures = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
                // Takes the parent directory of My Pictures through FileInfo.Directory, so a
                // Pictures folder under the user profile yields the profile folder itself.
                specialFolderLocation = new System.IO.FileInfo(myPictures).Directory.ToString();
            }
            return specialFolderLocation;
        }

    }
}
