/*
 * A designer component whose properties all read and write a wrapped RALVONOFileSaveDialogForm.
 * Each form it creates is given CallCreatePreviewImage as its preview callback. That callback uses
 * the caller's delegate if one was supplied; otherwise it loads the image at the form's PathName.
 * ShowDialog shows the current form modally, creating a fresh one first if the old one was
 * disposed.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using em = System.Drawing.Imaging;

namespace VelmeTro.GUI
{
	/// <summary>
	/// Component wrapper that forwards its settings to a RALVONOFileSaveDialogForm and supplies
	/// preview images for it.
	/// </summary>
	[ 
		ToolboxBitmap(typeof(RALVONOFileSaveDialog), "RALVONOFileSaveDialog.bmp"),
		ToolboxItem(true)
	]

	public class RALVONOFileSaveDialog : System.ComponentModel.Component
	{
		#region Events and delegates declaration
		/// <summary>
		/// The argument depends on the caller: CallCreatePreviewImage casts its argument to the
		/// form, while a user delegate receives this component.
		/// </summary>
		public delegate Image DelegateCreateImage( object AObject );
		#endregion

		#region Variable declaration
		/// <summary>
		/// Every property forwards to whichever form instance is currently held here.
		/// </summary>
		protected RALVONOFileSaveDialogForm m_TheFileDialog;
		private DelegateCreateImage m_DelegateCreateImage;
		#endregion

		#region Constructor declaration
		/// <summary>
		/// Previews come from CallCreateImage, which can read PathName through this component's
		/// forwarding property.
		/// </summary>
		public RALVONOFileSaveDialog( DelegateCreateImage CallCreateImage )
		{
			m_DelegateCreateImage = CallCreateImage;
			m_TheFileDialog = new RALVONOFileSaveDialogForm( new DelegateCreateImage( CallCreatePreviewImage ) );
		}

		/// <summary>
		/// With no delegate, previews are loaded from the file at the form's PathName.
		/// </summary>
		public RALVONOFileSaveDialog()
		{
			m_TheFileDialog = new RALVONOFileSaveDialogForm( new DelegateCreateImage( CallCreatePreviewImage ) );
		}
		#endregion

		#region Method declaration

		// ShowDialog
		public DialogResult ShowDialog()
		{
			// The configured form is reused, so values set through the properties before
			// this call are carried into it; a new form is created only if it was disposed.
			if( m_TheFileDialog == null || m_TheFileDialog.IsDisposed )
				m_TheFileDialog = new RALVONOFileSaveDialogForm( new DelegateCreateImage( CallCreatePreviewImage ) );
			m_TheFileDialog.BringToFront();
			m_TheFileDialog.ShowDialog();	
			// The result is read from the form after the modal dialog closes.
			return m_TheFileDialog.DialogResult;
		}

		// CallCreatePreviewImage
		private Image CallCreatePreviewImage( object Object )
		{
			if( m_DelegateCreateImage == null )
			{
				// In this branch the argument must be the form itself, or the cast throws.
				RALVONOFileSaveDialogForm TheDialog = (RALVONOFileSaveDialogForm)Object;
				return CreateImage( TheDialog.PathName );
			}
			else 
			{
				return m_DelegateCreateImage( this );
			}
		}

		// CreateImage
		private Image CreateImage( string pathName )
		{
			Image NewImage = null;
			try
			{
				// Image.FromFile throws for missing or unreadable files; the catch turns that into
				// a null preview.
				NewImage = Image.FromFile( pathName );
				return NewImage;
			}
			catch( Exception e )
			{
				string ErrorSource = e.Source;
				return null;
			}
		}
		#endregion

		#region Property declaration
		[ 
		Browsable( false ),
		Category("Misc")
		]
		public string PathName
		{
			get{ return m_TheFileDialog.PathName; }
			set{ m_TheFileDialog.PathName = value; }
		}

		[ 
		Browsable( true ),
		Category("Misc")
		]
		public string FileName
		{
			get{ return m_TheFileDialog.FileName; }
			set{ m_TheFileDialog.FileName = value; }
		}

		[ 
		Browsable( true ),
		Category( "Misc" )
		]
		public string DefaultExt
		{
			get{ return m_TheFileDialog.DefaultExt; }
			set{ m_TheFileDialog.DefaultExt = value; }
		}

		[ 
		Browsable( false ),
		Category( "Misc" )
		]
		public ArrayList FileNames
		{
			// Read-only; returns the list the form exposes, and likewise for PathNames.
			get{ return m_TheFileDialog.FileNames; }
		}

		[ 
		Browsable( false ),
		Category("Misc")
		]
		public ArrayList PathNames
		{
			get{ return m_TheFileDialog.PathNames; }
		}

		[ 
		Browsable( true ),
		Category("Misc")
		]
		public string Filter
		{
			get{ return m_TheFileDialog.Filter; }
			set
			{ 
				// The form's Filter is assigned only when the new value differs.
				if( value != m_TheFileDialog.Filter ) 
				{
					m_TheFileDialog.Filter = value; 
				}
			}
		}

		[ 
		Browsable( true ),
		Category("Misc")
		]
		public string InitialDirectory
		{
			get{ return m_TheFileDialog.InitialDirectory; }
			set{ m_TheFileDialog.InitialDirectory = value; }
		}

		[ 
		Browsable( true ),
		Category("Misc")
		]
		public bool Multiselect
		{
			get{ return m_TheFileDialog.Multiselect; }
			set{ m_TheFileDialog.Multiselect = value; }
		}

		[ 
		Browsable( true ),
		Category("Misc")
		]
		public bool CheckFileExists
		{
			get{ return m_TheFileDialog.CheckFileExists; }
			set{ m_TheFileDialog.CheckFileExists = value; }
		}

		[ 
		Browsable( true ),
		Category( "Misc" )
		]
		public bool CheckPathExists
		{
			get{ return m_TheFileDialog.CheckPathExists; }
			set{ m_TheFileDialog.CheckPathExists = value; }
		}

		[ 
		Browsable( true ),
		Category("Misc")
		]
		public bool AddExtension
		{
			get{ return m_TheFileDialog.AddExtension; }
			set{ m_TheFileDialog.AddExtension = value; }
		}
		#endregion
	}
}
