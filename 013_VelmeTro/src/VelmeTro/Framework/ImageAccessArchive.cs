namespace VelmeTro.Framework
{
    /// <summary>
    /// The archive, archive view and form view wrappers of ImageAccess (the IM image archive), over its COM objects.
    /// </summary>
    public partial class ImageAccess
    {
        /// <summary>Where IM keeps the name of the archive it used last: the registry of the current user.</summary>
        private enum ImageAccessRegistry { CurrentUser = 0 }

        /// <summary>
        /// ImageAccessRegistry has only the one member, CurrentUser.
        /// </summary>
        private const ImageAccessRegistry imageAccessRegistry = ImageAccessRegistry.CurrentUser;

        /// <summary>
        /// Every member goes straight to m_defaultArchive, so it throws NullReferenceException
        /// until that field is set.
        /// </summary>
        public class Archive
        {
            internal Interop.ImageAccess.Archive m_defaultArchive;

            public string PathName
            {
                get { return m_defaultArchive.PathName; }
            }

            public object ActiveArchiveView
            {
                get
                {
                    // Null when IM has no active view or when it is not an ArchiveView.
                    var view = m_defaultArchive.ActiveArchiveView as Interop.ImageAccess.ArchiveView;
                    // Each read makes a new wrapper, so two reads give two distinct objects over
                    // the same COM view.
                    return view == null ? null : new ArchiveView() { m_defaultArchiveView = view };
                }
            }

            public void Close()
            {
                m_defaultArchive.Close();
            }
        }

        public class ArchiveView
        {
            internal Interop.ImageAccess.ArchiveView m_defaultArchiveView;

            public short FolderCount()
            {
                return m_defaultArchiveView.FolderCount();
            }

            /// <summary>
            /// Null when IM gives no form view for the folder or gives something else. Otherwise a
            /// new wrapper is made on each call.
            /// </summary>
            public object FormView(short folder)
            {
                var form = m_defaultArchiveView.FormView(folder) as Interop.ImageAccess.FormView;
                return form == null ? null : new FormView() { m_defaultFormView = form };
            }

            public void SetActiveViewType(short viewType)
            {
                m_defaultArchiveView.SetActiveViewType(viewType);
            }
        }

        /// <summary>
        /// Pass-through wrapper. Any COM error reaches the caller unchanged.
        /// </summary>
        public class FormView
        {
            internal Interop.ImageAccess.FormView m_defaultFormView;

            public int AddNewImage(string fileName)
            {
                return m_defaultFormView.AddNewImage(fileName);
            }

            public void EditDataSheet()
            {
                m_defaultFormView.EditDataSheet();
            }

            public void SetCalibration(double x, double y)
            {
                m_defaultFormView.SetCalibration(x, y);
            }

            public void SetCurrentID(int id)
            {
                m_defaultFormView.SetCurrentID(id);
            }

            public void SaveDataSheet()
            {
                m_defaultFormView.SaveDataSheet();
            }
        }
    }
}
