using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace VelmeTro.GUI
{
	/// <summary>
	/// A status bar that shows a RALVONOContextMenu on right click in place of the standard
	/// ContextMenu.
	/// </summary>
	public class RALVONOStatusBar : StatusBar 
	{
        private RALVONOContextMenu m_ContextMenu;

		public RALVONOStatusBar()
		{
		}
     
        /// <summary>
        /// Gets or sets the RALVONOContextMenu associated with the control.
        /// </summary>
        [Category("Behavior"),
        Description("Gets or sets the RALVONOContextMenu associated with the control."),
        DefaultValue(""),
        Browsable(false)]
        public RALVONOContextMenu RALVONOContextMenu
        {
            get
            {
                return m_ContextMenu;
            }
            set
            {
                m_ContextMenu = value;
            }
        }
        /// <summary>
        /// WinForms ContextMenus won't work, thats why this property is disabled.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]      // dont display the property in IDE
        public new System.Windows.Forms.ContextMenu ContextMenu
        {
            // Always null, so the standard WinForms context menu is never used here.
            get { return null; }
        }

        /// <summary>
        /// Opens the menu at the mouse position relative to the bar after the base handling has
        /// run; it does nothing when no menu is assigned.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            // context menu
            if (e.Button == MouseButtons.Right)
            {
                // show context menu
                if (m_ContextMenu != null)
                {
                    m_ContextMenu.Show(this, new Point(e.X, e.Y));
                }
            }
        }
	}
}
