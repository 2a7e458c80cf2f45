using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace VelmeTro.GUI
{
	/// <summary>
	/// Summary description for FrameLabel.
	/// </summary>
	public class RALVONOFrameLabel : Panel
	{
		private RALVONOContextMenu m_ContextMenu = null;

		#region Constructors
		/// <summary>
		/// Panel that draws its Text as a caption over a rounded border and shows an optional
		/// RALVONOContextMenu on right-click.
		/// </summary>
		public RALVONOFrameLabel()
		{
			// Ensure the control is repainted for all operations (mostly resizing)
			// that would normally invalidate only what needs changing.
			this.ResizeRedraw = true;
			// Double buffering with all painting in WM_PAINT avoids flicker from the full repaint
			// that ResizeRedraw causes.
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			// The fixed font is set on base because the Font setter below ignores every
			// assignment.
			base.Font = General.FontHelper.F02_Medium;
		}
		#endregion	// constructors

		#region Overrides
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);

			Graphics g = e.Graphics;
			Color ForeColor = this.ForeColor;
			if (!this.Enabled)
				ForeColor = General.RALVONOColor.T_11;

			Point ptText = new Point(10, 5);

			// Create the brushes
			using(Brush bgBrush = new SolidBrush(this.BackColor))
			using(Brush fgBrush = new SolidBrush(ForeColor) )
			{
				// Truncates the caption to the width from its left edge, with a 2 pixel margin, to
				// the right of the client area.
				string buffer = General.StringHelpers.TruncateString(this.Text, this.ClientRectangle.Right - (ptText.X + 2), g, this.Font);
				SizeF sz = g.MeasureString(buffer, this.Font);
				// The border's top edge sits a third of the text height below the caption top, so
				// the caption appears to sit on the line. With a 15 pixel high caption this gives
				// 5 + 5 = 10.
				int borderYPos = ptText.Y + Convert.ToInt32(sz.Height / 3f);
				Rectangle rcBorder = new Rectangle(this.ClientRectangle.X+1, 
					borderYPos, 
					this.ClientRectangle.Width - 3, 
					this.ClientRectangle.Height - borderYPos-2);
				Drawing.Draw.RoundedRectangle(g, ForeColor, rcBorder, new Size(2, 2));
				// Filling the caption area with the back colour after the border is drawn hides
				// the part of the border line behind the text; these two steps must stay in this
				// order.
				g.FillRectangle(bgBrush, ptText.X, ptText.Y, (int)System.Math.Ceiling(sz.Width), (int)System.Math.Ceiling(sz.Height) );

				General.FontHelper.ApplyTextHints(g);
				// The text is drawn 2 pixels right of and 2 pixels above the filled box.
				g.DrawString(buffer, this.Font, fgBrush, ptText.X + 2, ptText.Y - 2);
			}
		}

		protected override void OnMouseUp(System.Windows.Forms.MouseEventArgs e)
		{
			base.OnMouseUp (e);
			// A right-click shows the menu only when one is assigned; the standard ContextMenu is
			// not used, because this class hides it and always returns null for it.
			if( e.Button == MouseButtons.Right && m_ContextMenu != null )
				m_ContextMenu.Show( this, new Point( e.X, e.Y ) );
		}
		#endregion	// overrides

		#region Properties
		/// <summary>
		/// Invisible property to RALVONOFrameLabel instances in designer
		/// </summary>
		[Browsable(false),
		EditorBrowsable( EditorBrowsableState.Never ), 
		DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public new ContextMenu ContextMenu
		{
			// These hidden read-only replacements always return fixed values and leave the base
			// settings unchanged.
			get { return null; }
		}


		/// <summary>
		/// Invisible property to RALVONOFrameLabel instances in designer
		/// </summary>
		[Browsable(false),
		EditorBrowsable( EditorBrowsableState.Never ), 
		DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public new BorderStyle BorderStyle
		{
			get{ return BorderStyle.None; }
		}

		/// <summary>
		/// Invisible property to RALVONOFrameLabel instances in designer
		/// </summary>
		[Browsable(false),
		EditorBrowsable( EditorBrowsableState.Never ), 
		DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public new bool AllowDrop
		{
			get{ return false; }
		}

		/// <summary>
		/// Invisible property to RALVONOFrameLabel instances in designer
		/// </summary>
		[Browsable(false),
		EditorBrowsable( EditorBrowsableState.Never ), 
		DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public new bool TabStop
		{
			get{ return false; }
		}


		/// <summary>
		/// Invisible property to RALVONOFrameLabel instances in designer
		/// </summary>
		[Browsable(false),
		EditorBrowsable( EditorBrowsableState.Never ), 
		DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public override Font Font
		{
			get{ return base.Font; }
			// Ensure FrameLabel instances always use specific font
			set
			{ 
				// Assignments, including any from designer code, are only traced and never take
				// effect.
				System.Diagnostics.Trace.WriteLine(this.GetType().Name + ".Font: Font cannot be changed - ignoring font value in property setter");
			}
		}
	
		/// <summary>
		/// Gets or sets the text associated with this control.
		/// </summary>
		/// <value>The text associated with this control.</value>
		[Category("Appearance"),
		Browsable(true),
		DefaultValue(""),
		Description("The text contained in the control.")]
		public override string Text
		{
			get{ return base.Text; }
			set
			{
				// Null is stored as an empty string, so the paint code always has a string to
				// measure.
				base.Text = value == null ? String.Empty : value;
				this.Invalidate();
				// Update repaints at once instead of waiting for the next paint message.
				this.Update();	// Force the update
			}
		}

		/// <summary>
		/// Gets or sets the RALVONOContextMenu associated with this control.
		/// </summary>
		[ 
		Browsable( false ),
		Category( "Behavior" ),
		DefaultValue( "" ),
		Description( "Gets or sets the RALVONOContextMenu associated with the control." )
		]
		public RALVONOContextMenu RALVONOContextMenu
		{
			get{ return m_ContextMenu; }
			set{ m_ContextMenu = value; }
		}
		#endregion	// properties
	}
}
