using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Windows.Forms;
using VelmeTro.General;
using VelmeTro.Drawing;

namespace VelmeTro.GUI
{
	/// <summary>
	/// Summary description for RALVONOCheckBox.
	/// </summary>
	[ToolboxBitmap(typeof(RALVONOCheckBox), "RALVONOCheckBox.bmp"), ToolboxItem(true)]
	public class RALVONOCheckBox : System.Windows.Forms.CheckBox
	{
		#region Properties
		/// <summary>
		/// Gets or sets a value indicating the appearance of the CheckBox.
		/// </summary>
		/// <value>One of the Appearance values. The default is Normal.</value>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new Appearance Appearance
		{
			// Always Normal; the control draws only the box style, and there is no setter.
			get
			{
				return Appearance.Normal;
			}
		}
		/// <summary>
		/// Background image
		/// </summary>
		/// <value>The background image of the control.</value>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), EditorBrowsable(EditorBrowsableState.Never)]
		public new Image BackgroundImage
		{
			get
			{
				// Always null; the background is painted from BackColor in OnPaint.
				return null;
			}
		}
		/// <summary>
		/// Gets or sets the flat style appearance of the control.
		/// </summary>
		/// <value>One of the FlatStyle values.</value>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new FlatStyle FlatStyle
		{
			get
			{
				return FlatStyle.Standard;
			}
		}
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new ContextMenu ContextMenu
		{
			// Hidden and always null; right-click shows RALVONOContextMenu from OnMouseUp
			// instead.
			get
			{
				return null;
			}
		}
		/// <summary>
		/// Gets or sets the RALVONOContextMenu associated with the control.
		/// </summary>
		/// <value>Requires the most currently used instance of an RALVONOContextMenu.</value>
		[Browsable(false), DefaultValue(""), Description("Gets or sets the RALVONOContextMenu associated with the control."), Category("Behavior")]
		public RALVONOContextMenu RALVONOContextMenu
		{
			// May be null; then right-click falls through to normal mouse-up handling.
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

		#region Fields
		/// <summary>
		/// Corner radius of the box in pixels; the focus halo uses this plus 2.
		/// </summary>
		private int m_nRadius = 5;
		/// <summary>
		/// Box width and height in pixels; the height also fixes the control height at m_nHeight +
		/// 5.
		/// </summary>
		private int m_nWidth = 18;
		private int m_nHeight = 16;
		private bool m_bMouseButtonDown;
		private bool m_bMouseOver;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components;
		protected System.Windows.Forms.ImageList	m_ImageList;
		private RALVONOContextMenu						m_ContextMenu;

		#endregion

		#region Constructor and destructor
		/// <summary>
		/// Initializes a new instance of the <see cref="RALVONOCheckBox"/> class.
		/// </summary>
		public RALVONOCheckBox()
		{
			ResizeRedraw = true;
			// Double buffering with user paint avoids flicker when hover and press states trigger
			// repaints.
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			InitializeComponent();

			BackColor = Color.Transparent;
			ForeColor = Color.Black;
			Font = FontHelper.GetUnivers57Font(8, FontStyle.Regular);

			m_bMouseButtonDown = false;
			m_bMouseOver = false;

			// Sets the fixed height of 21 px before any layout; the Resize handler keeps it there
			// afterwards.
			Size = new Size(Size.Width, m_nHeight + 5);

			m_ImageList = new ImageList();
			m_ImageList.Images.Add(ResourceObjects.Instance.Check_Over, RALVONOColor.CoralRed);
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}
		private void InitializeComponent()
		{
			Resize += new EventHandler(RALVONOCheckBox_Resize);
			Enter += new EventHandler(this.RALVONOCheckBox_Enter);
			Leave += new EventHandler(this.RALVONOCheckBox_Leave);
		}
		/// <summary>
		/// Called when the control gets resized.
		/// </summary>
		private void RALVONOCheckBox_Resize(object sender, EventArgs e)
		{
			// The control height is pinned to m_nHeight + 5 (16 + 5 = 21 px); any other height set
			// by the designer or a layout is put back here, and the check only reassigns when it
			// differs so the Resize this raises ends the loop.
			if (Size.Height != m_nHeight + 5)
				Size = new Size(Size.Width, m_nHeight + 5);
		}
		/// <summary>
		/// Redraw RALVONOCheckbox properly when it got focus.
		/// </summary>
		private void RALVONOCheckBox_Enter(object sender, EventArgs e)
		{
			// Focus changes the box between the shadow and the halo, so a repaint is needed.
			Invalidate();
		}
		/// <summary>
		/// Redraw RALVONOCheckbox properly when it lost focus.
		/// </summary>
		private void RALVONOCheckBox_Leave(object sender, EventArgs e)
		{
			Invalidate();
		}
		#endregion

		#region Methods (4)

		/// <summary>
		/// Raises the <see cref="Control.ParentChanged" /> event.
		/// </summary>
		/// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
		protected override void OnParentChanged(EventArgs e)
		{
			base.OnParentChanged(e);
			// The back colour follows the parent so the area around the rounded box matches the
			// surface behind it.
			if (Parent != null)
				this.BackColor = Parent.BackColor;
		}
		/// <summary>
		/// Raises the <see cref="Control.ParentBackColorChanged" /> event.
		/// </summary>
		/// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
		protected override void OnParentBackColorChanged(EventArgs e)
		{
			base.OnParentBackColorChanged(e);
			if (Parent != null)
				this.BackColor = Parent.BackColor;
		}

		// Summary: Raises the Paint event.
		//
		// Parameters:
		//   pe:
		//     A System.Windows.Forms.PaintEventArgs that contains the event data.
		protected override void OnPaint(PaintEventArgs e)
		{
			RALVONOColor oRALVONOColor = new RALVONOColor(Enabled);
			Graphics g = e.Graphics;

			Rectangle rBox = new Rectangle(ClientRectangle.X + 2, ClientRectangle.Y + 2, m_nWidth, m_nHeight);
			Rectangle rCalcBox = GetBoxAlignmentRectangle(rBox, ClientRectangle);

			// Clears the whole client area first since the control paints all of itself
			// (AllPaintingInWmPaint).
			Brush bBackground = new SolidBrush(BackColor);
			g.FillRectangle(bBackground, ClientRectangle);
			g.SmoothingMode = SmoothingMode.AntiAlias;

			/* Draw Rectangle background */
			if (!Focused)
			{
				// When unfocused the box gets a bottom-right shadow; when focused a CoralRed halo
				// 2 px larger on each side takes its place.
				GraphicsPath gp = Draw.OutlinedRoundedRectangle(g, BackColor, BackColor, rCalcBox, new Size(m_nRadius, m_nRadius));
				Shadow shadow = new Shadow(gp, Shadow.ShadowStyle.BottomRight);
				shadow.Enabled = Enabled;
				shadow.Render(g);
				shadow.Dispose();
			}
			else
			{
				Rectangle r = rCalcBox;
				r.Inflate(2, 2);
				// Radius grows by 2 with the rectangle so the halo's corners follow the box's
				// corners.
				Draw.FillRoundedRectangle(g, RALVONOColor.CoralRed, r, new Size(m_nRadius + 2, m_nRadius + 2));
			}

			/* Set color of border */
			Color cBorder = oRALVONOColor.GetBlackBlue();

			/* Selected state */
			if (CheckState == CheckState.Checked)
				cBorder = oRALVONOColor.GetCoralRed();

			/* Background color */
			Color cBackground = oRALVONOColor.GetWhite();

			/* Foreground color */
			Color cForeground = oRALVONOColor.GetColor(ForeColor);

			float nBorderWidth = 1;

			// Hover and press override the check-state border colour; press also doubles the
			// border width.
			if (m_bMouseOver)
			{
				cBorder = RALVONOColor.RedBrown;
				if (CheckState == CheckState.Checked)
					cBorder = RALVONOColor.Vermillion;
			}

			if (m_bMouseButtonDown)
			{
				cBorder = RALVONOColor.RedBrown;
				if (CheckState == CheckState.Checked)
					cBorder = RALVONOColor.Vermillion;
				nBorderWidth = 2;
			}

			/* Draw Rectangle border */
			Draw.OutlinedRoundedRectangle(g, cBorder, cBackground, nBorderWidth, rCalcBox, new Size(m_nRadius, m_nRadius));

			/* Draw check image */
			if (CheckState == CheckState.Checked)
			{
				// Disabled controls draw the check mark greyed, tinted by the border colour.
				if (Enabled)
					g.DrawImage(ResourceObjects.Instance.Check_Over, rCalcBox.X + 3, rCalcBox.Y + 3);
				else
					ControlPaint.DrawImageDisabled(g, ResourceObjects.Instance.Check_Over, rCalcBox.X + 3, rCalcBox.Y + 3, cBorder);
			}

			/* Draw text */
			Brush bForeground = new SolidBrush(cForeground);
			// The text area starts m_nWidth + 10 (28 px) right of the client origin, leaving room
			// for the box placed at the left.
			Rectangle rStringLayoutInflated = new Rectangle(ClientRectangle.X + m_nWidth + 10, ClientRectangle.Y, ClientRectangle.Width - (m_nWidth + 10), ClientRectangle.Height);

			FontHelper.ApplyTextHints(g);
			using (Font f = FontHelper.F02_Medium)
				g.DrawString(Text, f, bForeground, GetTextAlignmentPoint(Text, rStringLayoutInflated, f));
		}

		/// <summary>
		/// Raises the <see cref="Control.MouseDown" /> event.
		/// </summary>
		/// <param name="e">An <see cref="T:System.Windows.Forms.MouseEventArgs"/> that contains the event data.</param>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);

			if (e.Button == MouseButtons.Left)
			{
				m_bMouseButtonDown = true;
				Invalidate();
				// Update paints at once so the pressed border shows before the check state
				// toggles.
				Update();
			}
		}
		/// <summary>
		/// Raises the <see cref="Control.MouseUp" /> event.
		/// </summary>
		/// <param name="e">An <see cref="T:System.Windows.Forms.MouseEventArgs"/> that contains the event data.</param>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			// A right-click with a custom menu only shows the menu and skips base handling, so no
			// MouseUp event is raised for it.
			if (e.Button == MouseButtons.Right && m_ContextMenu != null)
			{
				m_ContextMenu.Show(this, new Point(e.X, e.Y));
				return;
			}

			base.OnMouseUp(e);
			// Only the left button clears the pressed state, matching OnMouseDown, which sets it
			// only for the left button.
			if (e.Button == MouseButtons.Left)
			{
				m_bMouseButtonDown = false;
				Invalidate();
				Update();
			}
		}
		/// <summary>
		/// Raises the <see cref="Control.MouseMove" /> event.
		/// </summary>
		/// <param name="e">An <see cref="T:System.Windows.Forms.MouseEventArgs"/> that contains the event data.</param>
		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);

			// Invalidate only on the first move after entering, not on every mouse move.
			if (!m_bMouseOver)
			{
				m_bMouseOver = true;
				Invalidate();
			}
		}
		/// <summary>
		/// Raises the <see cref="Control.MouseLeave" /> event.
		/// </summary>
		/// <param name="e">An <see cref="T:System.EventArgs"/> that contains the event data.</param>
		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);

			if (m_bMouseOver)
			{
				m_bMouseOver = false;
				Invalidate();
			}
		}
		/// <summary>
		/// Raises the <see cref="Control.HandleCreated"/> event.
		/// </summary>
		/// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);

			// Overide backgroundcolor (default is buttonface)
			if (Parent != null)
				BackColor = Parent.BackColor;
		}
		private PointF GetTextAlignmentPoint(string s, Rectangle rClient, Font f)
		{
			rClient.Inflate(-2, -2);
			PointF p = new PointF(0, 0);

			// Measures with a Graphics from the window handle, so this needs the handle to exist.
			Graphics g = Graphics.FromHwnd(this.Handle);
			SizeF size = g.MeasureString(s, f);
			g.Dispose();
			// The centre values are taken from rClient before the CheckAlign switch may replace
			// it, so centred text stays centred in the original area even when the box is on the
			// right.
			float center_width	= (float)rClient.X + ((float)rClient.Width - size.Width) / 2;
			float center_height = (float)rClient.Y + ((float)rClient.Height - size.Height) / 2;

			// Calculate the client area according the active position of the CheckBox (its not its origin position!)
			switch (CheckAlign)
			{
				case ContentAlignment.BottomRight:
				case ContentAlignment.MiddleRight:
				case ContentAlignment.TopRight:
					if (TextAlign == ContentAlignment.BottomLeft ||
						TextAlign == ContentAlignment.MiddleLeft ||
						TextAlign == ContentAlignment.TopLeft)
					{
						// With the box on the right and text aligned left, the text area starts at
						// the left edge and is only as wide as the measured text.
						rClient			= new Rectangle(this.ClientRectangle.X + 2, this.ClientRectangle.Y, (int)size.Width, this.ClientRectangle.Height);
					}
					if (TextAlign == ContentAlignment.BottomRight ||
						TextAlign == ContentAlignment.MiddleRight ||
						TextAlign == ContentAlignment.TopRight)
					{
						// With the box on the right and text aligned right, the text area ends
						// m_nWidth + 10 (28 px) before the right edge so the text sits just left
						// of the box; for text 50 px wide on a 200 px control it starts at 200 -
						// 78 = 122.
						rClient = new Rectangle(this.ClientRectangle.Right - (m_nWidth + 10 + (int)size.Width), this.ClientRectangle.Y, (int)size.Width + 2, this.ClientRectangle.Height);
					}
					break;
			}


			switch (TextAlign)
			{
				case ContentAlignment.BottomCenter:
					p = new PointF(center_width, rClient.Bottom - size.Height);
					break;
				case ContentAlignment.BottomLeft:
					p = new PointF(rClient.X, rClient.Bottom - size.Height);
					break;
				case ContentAlignment.BottomRight:
					p = new PointF(rClient.Right - size.Width, rClient.Bottom - size.Height);
					break;
				case ContentAlignment.MiddleCenter:
					p = new PointF(center_width, center_height);
					break;
				case ContentAlignment.MiddleLeft:
					p = new PointF(rClient.X, center_height);
					break;
				case ContentAlignment.MiddleRight:
					p = new PointF(rClient.Right - size.Width, center_height);
					break;
				case ContentAlignment.TopCenter:
					p = new PointF(center_width, rClient.Y);
					break;
				case ContentAlignment.TopLeft:
					p = new PointF(rClient.X, rClient.Y);
					break;
				case ContentAlignment.TopRight:
					p = new PointF(rClient.Right - size.Width, rClient.Y);
					break;
			}
			return p;
		}
		private Rectangle GetBoxAlignmentRectangle(Rectangle rBox, Rectangle rClient)
		{
			rClient.Inflate(-2, -2);
			PointF p = new PointF(0, 0);

			// Integer division; for a 21 px high control inset to 17 px and a 16 px box, the box
			// top is 2 + (17 - 16) / 2 = 2.
			int center_width	= rClient.X + (rClient.Width - rBox.Width) / 2;
			int center_height	= rClient.Y + (rClient.Height - rBox.Height) / 2;

			switch (CheckAlign)
			{
				case ContentAlignment.BottomCenter:
					p = new PointF(center_width, rClient.Bottom - rBox.Height);
					break;
				case ContentAlignment.BottomLeft:
					p = new PointF(rClient.X, rClient.Bottom - rBox.Height);
					break;
				case ContentAlignment.BottomRight:
					// Right-aligned boxes are pulled in 3 px more than the 2 px inset, so the box
					// plus its shadow fits inside the control.
					p = new PointF(rClient.Right - rBox.Width - 3, rClient.Bottom - rBox.Height);
					break;
				case ContentAlignment.MiddleCenter:
					p = new PointF(center_width, center_height);
					break;
				case ContentAlignment.MiddleLeft:
					p = new PointF(rClient.X, center_height);
					break;
				case ContentAlignment.MiddleRight:
					p = new PointF(rClient.Right - rBox.Width - 3, center_height);
					break;
				case ContentAlignment.TopCenter:
					p = new PointF(center_width, rClient.Y);
					break;
				case ContentAlignment.TopLeft:
					p = new PointF(rClient.X, rClient.Y);
					break;
				case ContentAlignment.TopRight:
					p = new PointF(rClient.Right - rBox.Width - 3, rClient.Y);
					break;
			}
			// Convert.ToInt32 rounds to the nearest integer, so half-pixel centre positions round
			// rather than truncate.
			return new Rectangle(Convert.ToInt32(p.X), Convert.ToInt32(p.Y), rBox.Width, rBox.Height);
		}

		#endregion
	}
}
