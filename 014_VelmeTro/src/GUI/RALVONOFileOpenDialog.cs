/*
 * Wraps a custom file-open form as a designer-droppable component. Every property reads or writes
 * the matching member of the wrapped form, so all dialog state lives in the form. The form is
 * given a preview callback that either forwards to a caller-supplied image factory or loads the
 * image straight from the selected path. ShowDialog runs the form modally and passes back its
 * result.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;

namespace VelmeTro.GUI
{
    [ToolboxItem(true),
    ToolboxBitmap(typeof(RALVONOFileOpenDialog),"RALVONOFileOpenDialog.bmp")]

    public class RALVONOFileOpenDialog : Component
    {
        /// <summary>
        /// The form is handed this class's own CallCreatePreviewImage, not the caller's delegate,
        /// so the fallback in that method still applies if CallCreateImage is null.
        /// </summary>
        public RALVONOFileOpenDialog(DelegateCreateImage CallCreateImage)
        {
            m_DelegateCreateImage = CallCreateImage;

            m_TheFileDialog = new RALVONOFileOpenDialogForm(new DelegateCreateImage(CallCreatePreviewImage));
        }

        /// <summary>
        /// Builds the form with no preview callback, so CreateImage and CallCreatePreviewImage are
        /// never wired in for this instance.
        /// </summary>
        public RALVONOFileOpenDialog()
        {
            if(m_TheFileDialog == null)
            {
                m_TheFileDialog = new RALVONOFileOpenDialogForm(null);
            }       
        }

        /// <summary>
        /// Raises the form, then blocks in the modal loop until it closes. The result is read from
        /// the form afterwards rather than taken from the ShowDialog return value.
        /// </summary>
        public System.Windows.Forms.DialogResult ShowDialog()
        {
            m_TheFileDialog.BringToFront();
            m_TheFileDialog.ShowDialog();

            return m_TheFileDialog.DialogResult;
        }

        /// <summary>
        /// With no caller delegate, it treats the argument as the form and loads that form's
        /// PathName from disk. With a delegate, the delegate receives this component, not the form,
        /// and reads whatever it needs through the public properties.
        /// </summary>
        private Image CallCreatePreviewImage(object Object)
        {
            if(m_DelegateCreateImage == null)
            {
                RALVONOFileOpenDialogForm TheFileDialog = Object as RALVONOFileOpenDialogForm;

                return CreateImage(TheFileDialog.PathName);
            }

            return m_DelegateCreateImage(this);
        }

        /// <summary>
        /// Any failure, such as a missing file or one that is not a readable image, yields null
        /// instead of an exception, so preview callers must handle a null image. Image.FromFile
        /// keeps the file open while the returned image is alive.
        /// </summary>
        private Image CreateImage(string pathName)
        {
            Image Image = null;

            try
            {
                Image = Image.FromFile(pathName);
            
                return Image;
            }
            catch (Exception Ex)
            {
                string Message = Ex.Source;

                return null;
            }
        }

        /// <summary>
        /// Hidden from the property grid, though it is still settable in code.
        /// </summary>
        [Browsable(false)]
        [Category("Misc"),]
        public string PathName
        {
            get
            {
                return m_TheFileDialog.PathName;
            }
            set
            {
                m_TheFileDialog.PathName = value;
            }
        }

        [Browsable(true)]
        [Category("Misc"),]
        public string FileName
        {
            get
            {
                return m_TheFileDialog.FileName;
            }
            set
            {
                m_TheFileDialog.FileName = value;
            }
        }

        [Browsable(true)]
        [Category("Misc"),]
        public string DefaultExt
        {
            get
            {
                return m_TheFileDialog.DefaultExt;
            }
            set
            {
                m_TheFileDialog.DefaultExt = value;
            }
        }

        /// <summary>
        /// FileNames and PathNames have getters only and return the form's lists as they are.
        /// </summary>
        [Browsable(false)]
        [Category("Misc"),]
        public ArrayList FileNames
        {
            get
            {
                return m_TheFileDialog.FileNames;
            }
        }

        [Browsable(false)]
        [Category("Misc"),]
        public ArrayList PathNames
        {
            get
            {
                return m_TheFileDialog.PathNames;
            }
        }

        [Browsable(true)]
        [Category("Misc"),]
        public string Filter
        {
            get
            {
                return m_TheFileDialog.Filter;
            }
            set
            {
                // Assigns only when the value differs, so setting the same filter again leaves the
                // form untouched.
                if (value != m_TheFileDialog.Filter)
                {
                    m_TheFileDialog.Filter = value;
                }
            }
        }

        [Browsable(true)]
        [Category("Misc"),]
        public string InitialDirectory
        {
            get
            {
                return m_TheFileDialog.InitialDirectory;
            }
            set
            {
                m_TheFileDialog.InitialDirectory = value;
            }
        }

        [Browsable(true)]
        [Category("Misc"),]
        public bool Multiselect
        {
            get
            {
                return m_TheFileDialog.Multiselect;
            }
            set
            {
                m_TheFileDialog.Multiselect = value;
            }
        }

        [Browsable(true)]
        [Category("Misc"),]
        public bool CheckFileExists
        {
            get
            {
                return m_TheFileDialog.CheckFileExists;
            }
            set
            {
                m_TheFileDialog.CheckFileExists = value;
            }
        }

        [Browsable(true)]
        [Category("Misc"),]
        public bool CheckPathExists
        {
            get
            {
                return m_TheFileDialog.CheckPathExists;
            }
            set
            {
                m_TheFileDialog.CheckPathExists = value;
            }
        }

        [Browsable(true)]
        [Category("Misc"),]
        public bool AddExtension
        {
            get
            {
                return m_TheFileDialog.AddExtension; 
            }
            set
            {
                m_TheFileDialog.AddExtension = value;
            }
        }

        /// <summary>
        /// Receives an object as its context and returns an image, or null for no preview.
        /// </summary>
        public delegate Image DelegateCreateImage(object AObject);

        private DelegateCreateImage m_DelegateCreateImage;

        /// <summary>
        /// Protected so that subclasses can reach the wrapped form directly.
        /// </summary>
        protected RALVONOFileOpenDialogForm m_TheFileDialog;
    }
}
