using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace VelmeTro.GUI
{
	/// <summary>
    /// A Picture with a contextmenu.
	/// </summary>
	public class RALVONOPictureBox : PictureBox
    {
        /// <summary>
        /// Null until the RALVONOContextMenu property is set; while null, a right-click shows nothing.
        /// </summary>
        private RALVONOContextMenu m_ContextMenu;

        /// <summary>
        /// Initializes a new instance of <see cref="RALVONOPictureBox"/>.
        /// </summary>
        public RALVONOPictureBox() : base()
        {
        }

        #region Overrides
        
        /// <summary>
        /// Raises the <see cref="Control.MouseUp"/> event.
        /// </summary>
        /// <param name="e">A <see cref="MouseEventArgs"/> that contains the event data.</param>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            // Pass event on to base class.
            base.OnMouseUp(e);

            // Check for right button mouse click.
            if (e.Button == MouseButtons.Right && m_ContextMenu != null)
            {
                // Bring up the RALVONOContextMenu.
                m_ContextMenu.Show(this, new Point(e.X, e.Y));
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the RALVONOContextMenu associated with the control.
        /// </summary>
        [DefaultValue("")]
        [Browsable(false)]
        [Category("Behavior")]
        [Description("Gets or sets the RALVONOContextMenu associated with the control.")]
        public RALVONOContextMenu RALVONOContextMenu
        {
            get
            {
                return this.m_ContextMenu;
            }
            // Only stores the reference; the menu is not shown here but on the next right mouse
            // button release.
            set
            {
                this.m_ContextMenu = value;
            }
        }

        /// <summary>
        /// Always returns null.  Use <see cref="RALVONOPictureBox.RALVONOContextMenu"/> instead.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new ContextMenu ContextMenu
        {
            // Always null and read-only, so the standard ContextMenu is never reachable through
            // this type; only RALVONOContextMenu opens on right-click.
            get
            {
                return null;
            }
        }
        
        #endregion

    } // End of public class RALVONOPictureBox.
} // End of namespace VelmeTro.GUI.
