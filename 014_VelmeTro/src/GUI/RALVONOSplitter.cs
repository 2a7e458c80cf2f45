using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Design;

using VelmeTro.General;
using VelmeTro.Drawing;


namespace VelmeTro.GUI
{
	/// <summary>
	/// Summary description for RALVONOSplitter.
	/// </summary>
	public class RALVONOSplitter : Splitter
	{
		/**********************************************************************
		 * class variables
		 **********************************************************************/
		// the context menu
		private RALVONOContextMenu  m_ContextMenu;

		/***********************************************************************
		 * Constructor.
		 **********************************************************************/
		public RALVONOSplitter()
		{
        }

		//=====================================================================	
		#region OnMouse Events
		/***********************************************************************
		 * handles mouse events.
		 **********************************************************************/
		protected override void OnMouseUp(MouseEventArgs e)
		{
			// The base handler runs first so the splitter finishes its own drag handling before
			// any menu opens.
			base.OnMouseUp (e);		
			if( e.Button == MouseButtons.Right )
			{
				if ( m_ContextMenu != null )
				{
					// Shown at the click point in splitter coordinates, and only if a menu has
					// been assigned.
					m_ContextMenu.Show( this, new Point( e.X, e.Y ));
				}
			}
		}
		#endregion
		//=====================================================================	
		#region Found in RALVONO Grid Select Cell
        /// <summary>
		/// Gets or sets the associated context menu.
		/// </summary>
		/// <value>
		/// The context menu associated with the form.
		/// </value>
		/// <returns>
		/// The ContextMenu for the form. The default is null.
		/// </returns>
		[Category ("Behavior"),
		DefaultValue(""),
		Browsable( false ),
		Description("Gets or sets the RALVONOContextMenu associated with the control.")]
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
		#endregion
		//=====================================================================	
		#region Designer Funktionen
		[ Browsable( false ),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), EditorBrowsable( EditorBrowsableState.Never )]
		public new System.Windows.Forms.ContextMenu ContextMenu
		{
			get
			{
				// Hides the inherited menu so that only the custom menu from OnMouseUp appears.
				return null;
			}
		}
		#endregion
		//=====================================================================	

	}
}
