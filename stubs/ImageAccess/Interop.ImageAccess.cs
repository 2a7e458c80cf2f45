// Stand-in for the COM server of Imagic ImageAccess (the "IM" image archive), as 013's ImageAccess wrapper
// calls it. The archive program does not exist here: creating its application object fails as a COM
// server that is not registered would, and the caller's catch reports it.
using System;
using System.Runtime.InteropServices;

namespace Interop.ImageAccess
{
    public class ApplicationClass
    {
        public ApplicationClass()
        {
            throw new COMException("ImageAccess is not installed.", unchecked((int)0x80040154));
        }

        public object ActiveArchive { get { return null; } }
        public int Visible { get; set; }
        public int WindowState { get; set; }
        public void Activate() { }
        public void SetControllingWindowEx(int parentWindow, string message) { }
        public void GetLastArchiveName(int registry, int reserved, ref string archiveName) { }
        public object OpenArchive(string archiveName) { return null; }
    }

    public class Archive
    {
        public string PathName { get { return null; } }
        public object ActiveArchiveView { get { return null; } }
        public void Close() { }
    }

    public class ArchiveView
    {
        public short FolderCount() { return 0; }
        public object FormView(short folder) { return null; }
        public void SetActiveViewType(short viewType) { }
    }

    public class FormView
    {
        public int AddNewImage(string fileName) { return 0; }
        public void EditDataSheet() { }
        public void SetCalibration(double x, double y) { }
        public void SetCurrentID(int id) { }
        public void SaveDataSheet() { }
    }
}
