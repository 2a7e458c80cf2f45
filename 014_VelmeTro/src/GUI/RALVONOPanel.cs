using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Windows.Forms;
using VelmeTro.Drawing;
namespace VelmeTro.GUI
{
	/// <summary>
	/// Basic Panel which offers a rounded and a square design
	/// </summary>
	[ToolboxBitmap(typeof(RALVONOPanel), "RALVONOPanel.bmp")]
	[ToolboxItem(true)]
	public class RALVONOPanel : RALVONOBufferedPanel
	{
		// =========================================================
		/// <summary>
		/// type of the corners
		/// </summary>
		public enum CornerStyles
		{
			Square,
			Rounded,
			RectangularCorners = Square
		}
		// =========================================================

		/// <summary>
		/// contextmenu of the panel
		/// </summary>
		private RALVONOContextMenu m_ContextMenu;

		/// <summary>
		/// type of the corners
		/// </summary>
		protected CornerStyles m_CornerStyle;

		#region Constructor and destructor
		/// <summary>
		/// Constructor
		/// </summary>
		public RALVONOPanel()
		{
		}

		/// <summary>
		/// overloaded dispose
		/// </summary>
		/// <param name="disposing">if true manual disposing, else garbage collector</param>
		protected override void Dispose(bool disposing)
		{
			base.Dispose( disposing );
		}
		#endregion

		#region Overrides
		/// <summary>
		/// handles mouse up event
		/// </summary>
		/// <param name="e">Event Args</param>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp (e);
			// The panel's own menu is shown only when the right button is released, and only if
			// one has been set.
			if ((e.Button==MouseButtons.Right) && (m_ContextMenu != null))
			{
				m_ContextMenu.Show(this,new Point(e.X, e.Y));
			}
		}

		/// <summary>
		/// handles paint event to draw the different corner styles
		/// </summary>
		/// <param name="e">Paint Event Args</param>
		protected override void OnPaint (PaintEventArgs e)
		{
			if (m_CornerStyle == CornerStyles.Rounded)
			{
				Graphics g = e.Graphics;
				// Parent must be non-null whenever rounded corners are painted. The whole client
				// area is first filled with the parent's color, so the corners outside the rounded
				// shape look like the parent.
				using (Brush brsh = new SolidBrush(Parent.BackColor))
				{
					g.FillRectangle (brsh, ClientRectangle);
					// 25 by 25 is the corner size passed to the rounded fill.
					Draw.FillRoundedRectangle(g, BackColor, ClientRectangle, new Size(25, 25), true);
				}
			}
			// The Paint handlers draw last, over the corner fill.
			base.OnPaint (e);
		}
		#endregion

		#region Properties
		/// <summary>
		/// Style of corners
		/// </summary>
		[
		Browsable(true),
		DefaultValue("Square"),
		Category("Appearance"),
		Description("Determines type of corner used by the panel.")
		]
		public CornerStyles CornerStyle
		{
			get
			{
				return m_CornerStyle;
			}
			set
			{
				m_CornerStyle = value;
			}
		}


		/// <summary>
		/// Gets or sets the RALVONOContextMenu associated with the control.
		/// </summary>
		[
		Browsable(false),
		DefaultValue(""),
		Category("Behavior"),
		Description("Gets or sets the RALVONOContextMenu associated with the control.")
		]
		public RALVONOContextMenu RALVONOContextMenu
		{
			// The panel keeps only a reference to this menu; Dispose does not release it.
			set {m_ContextMenu = value;}
			get {return m_ContextMenu;}
		}

		/// <summary>
		/// disables the standard .net contextmenu
		/// </summary>
		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		EditorBrowsable(EditorBrowsableState.Never)
		]
		public new ContextMenu ContextMenu
		{
			// Always returns null and has no setter, so the standard menu cannot be attached
			// through this property and does not compete with the panel's own menu.
			get {return null;}
		}

		#endregion


	}
}
