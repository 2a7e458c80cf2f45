using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using VelmeTro.SubControls;
using VelmeTro.Collections;
using VelmeTro.Win32;

namespace VelmeTro.GUI
{
	/// <summary>
	/// Context menu component showing a collection of menu commands.
	/// </summary>
	[
	ToolboxBitmap( typeof( RALVONOContextMenu ), "RALVONOContextMenu.bmp" ),
	ToolboxItem( true )
	]
	public class RALVONOContextMenu : System.ComponentModel.Component
	{
		#region Private variables

        protected bool              _allowLayeredShadow;
        protected MenuCommandCollection 
                                    m_MenuCommands;             // Collection of MenuCommand objects.
		protected PopupMenu			m_PopupMenu;                // The actual context menu
        private   bool isVisible;
		#endregion

		/// <summary>No context menu (026 WavelengthColourPickerCtrl sets it on its labels).</summary>
		public static readonly RALVONOContextMenu NONE = null;

		#region Constructor

		public RALVONOContextMenu()
		{
	      	m_MenuCommands				= new MenuCommandCollection(  );
            _allowLayeredShadow         = true;
        }

        #endregion

        #region PopupMenu

        [
		Browsable( true ),
		Description("Occurs before the context menu is displayed.")
        ]
        public event System.EventHandler Popup;
        #endregion

        #region Public methods

        /// <summary>
        /// Display a context menu with the default settings
        /// </summary>
        /// <param name="control">The control the position refers to.</param>
        /// <param name="pos">Position of the top left corner in client coordinates of the control</param>
		public void Show(Control control, Point pos)
		{
			// TrackPopup is given screen coordinates, so the client position is converted through
			// the control first; the control must not be null.
			Point pointScreen = control.PointToScreen( pos );

            // Popup handlers run before the menu object is created, so changes they make to
            // MenuCommands appear in this showing.
            SendPopupEvent();

			// Each Show creates a new PopupMenu, and Hide reaches only the one created most
			// recently.
			m_PopupMenu = new PopupMenu(  );

            m_PopupMenu.AllowLayeredShadow  = AllowLayeredShadow;
			// nDummy only receives the value TrackPopup returns by reference; it is not read
			// afterwards.
			int	nDummy = 0;
            // The opener (or its child) still holds the mouse capture of the click that opened
            // the menu; taking and releasing it here lets the menu receive the next click.
            control.Capture = true;
            control.Capture = false;
            // Visible reads true from here until TrackPopup returns.
            isVisible = true;
			m_PopupMenu.TrackPopup(pointScreen, new Point( 0, 0 ), m_MenuCommands, 0, false, null, true, ref nDummy);
            isVisible = false;
		}
        /// <summary>
        /// Display a context menu and allow to set the "AllowLayeredShadow" attribute
        /// </summary>
        /// <param name="control">The control the position refers to.</param>
        /// <param name="pos">Position of the top left corner in client coordinates of the control</param>
        /// <param name="bAllowLayeredShadow">If TRUE, layered shadow is allowed, but only if operating system supports it</param>
        public void Show(Control control, Point pos, bool bAllowLayeredShadow)
		{
			Point pointScreen = control.PointToScreen( pos );

            SendPopupEvent();

			m_PopupMenu = new PopupMenu(  );

            // This overload uses bAllowLayeredShadow for this showing only and leaves the
            // AllowLayeredShadow property unchanged.
            m_PopupMenu.AllowLayeredShadow  = bAllowLayeredShadow;
			int	nDummy = 0;
            isVisible = true;
			m_PopupMenu.TrackPopup(pointScreen, new Point( 0, 0 ), m_MenuCommands, 0, false, null, true, ref nDummy);
            isVisible = false;
		}

        public void Hide()
        {
            // Before the first Show there is no menu, so Hide does nothing.
            if (m_PopupMenu != null)
            {
                m_PopupMenu.Dismiss() ;
            }
        }

        #region Private methods

        private void SendPopupEvent()
        {
            // Popup is raised only when at least one handler is attached.
            if (Popup != null)
            {
                EventArgs e = new EventArgs();
                Popup(this, e);
            }
        }
        #endregion
        #endregion

        /// <summary>
        /// Gets a value representing the menu items collection.
        /// </summary>
        [
        Category("Behaviour"),
        Description("Gets a value indicating the collection of MenuCommands objects associated with the menu."),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content)
        ]
        public MenuCommandCollection MenuCommands
        {
            get { return m_MenuCommands; }
        }

        /// <summary>
        /// Gets a value representing the window handle for the menu.
        /// </summary>
        [
        Browsable( false ),
        Description("Gets a value representing the window handle for the menu.")
        ]
        public System.IntPtr Handle
        {
            get
            {
                // The handle comes from WindowsAPI.GetSafeHwnd, not from the menu created by Show.
                return WindowsAPI.GetSafeHwnd();
            }
        }

        /// <summary>
        /// DefaultValue(true) matches the value set in the constructor, so the designer writes this
        /// property out only when it is false.
        /// </summary>
        [
        Category("Behaviour"),
		DefaultValue(true)
        ]
        public bool AllowLayeredShadow
        {
            get
            {
                return _allowLayeredShadow;
            }
            set
            {
                _allowLayeredShadow = value;
            }
        }

        /// <summary>
        /// Setting Visible changes only the flag and neither shows nor hides the menu.
        /// </summary>
        public bool Visible
        {
            get
            {
                return isVisible;
            }
            set
            {
                isVisible = value;
            }
        }
    }
}
