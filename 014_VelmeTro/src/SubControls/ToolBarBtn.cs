/*
 * An owner-drawn toolbar button built on the WinForms Button, held at a fixed size. The mouse
 * handlers keep pressed, hover and checked flags. OnPaint passes these to DrawToggleButton or
 * DrawPushButton to pick a face color, and that color is reused for a disabled image; the text is
 * drawn last. The size comes from BtnSize through SetSizeSettings, and OnResize snaps any other
 * size back to the stored width and height. SetButtonBorder clips the window to a border shape.
 * Toggle buttons with PermanentClick raise Click every 100 ms while held, and EnsureClick makes
 * OnMouseUp raise Click when the base release did not.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Drawing.Design;
using System.Drawing;
using VelmeTro.General;
using VelmeTro.Drawing;
using VelmeTro.GUI;


namespace VelmeTro.SubControls
{
	// Derive from Button class, and add a couple personalized items.
	[DesignTimeVisible( false )]
	[ToolboxItem( false )]
	public class ToolBarBtn : System.Windows.Forms.Button
	{
		/// <summary>
		/// Field initializers run before this body, so m_nWidth and m_nHeight are already 34 by 31,
		/// the Regular values, when the size is set below.
		/// </summary>
		public ToolBarBtn()
		{
			//
			// dynamic painting settings
			//
			ResizeRedraw = true;
			// UserPaint hands all drawing to OnPaint, and the double-buffer flags paint off-screen
			// in one pass without a separate background erase.
			SetStyle(ControlStyles.DoubleBuffer | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true);
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			//
			BackColor	= RALVONOColor.Black;
			ForeColor	= RALVONOColor.White;
			
			// This color only reaches the face once UserColor is set true; until then the draw
			// routines use the palette color.
			ButtonColor	= RALVONOColor.Black;
						
			m_bMouseButtonDown  = false;
			m_bMouseOver		= false;
			
			m_bChecked		= false;

			// This assignment goes through OnResize, which compares against the same fields, so it
			// is kept.
			Size = new Size(m_nWidth, m_nHeight);
			
			Font = FontHelper.GetUnivers57Font(8.0F, FontStyle.Regular);

			// The timer starts stopped and runs only between a left press and release, on a toggle
			// button with PermanentClick.
			m_Timer = new Timer();
			m_Timer.Tick += new EventHandler(this.m_Timer_Tick);
			m_Timer.Interval = 100;
		}

		//----------//
		// INTERNAL //
		//----------//		

		private void m_Timer_Tick(object sender, EventArgs e)
		{
			// Each tick goes through the OnClick override, so repeated clicks also set
			// hackFireClick.
			OnClick(new EventArgs());
		}

		protected override void OnPaint( PaintEventArgs e )
		{
			RALVONOColor colors = new RALVONOColor(Enabled);
			Graphics g = e.Graphics;

			Color cBtnFace;
			// Every style other than ToggleButton, TriStateButton included, is drawn as a push
			// button; both routines return the face color they used.
			if (Style == ToolBarBtnStyle.ToggleButton)
			{
				cBtnFace = DrawToggleButton(g);
			}
			else
			{
				cBtnFace = DrawPushButton(g);
			}

			if (Image != null)
			{
				Rectangle rDest = GetImageRectangle( ClientRectangle);
				if (Enabled)
				{
					g.DrawImage( Image, rDest );
				}
				else
				{
					// Inside this branch Enabled is false, so the test reduces to DisabledImage
					// being set: a supplied disabled image always wins, and the desaturated
					// fallbacks below run only without one.
					if (DisabledImage != null &&
						(!Enabled || !Parent.Enabled))
					{
						g.DrawImage( DisabledImage, rDest );
					}
					else if ((DisabledImage == null) && (!Enabled && Parent.Enabled))
					{
						// Draw desaturated image with button face color
						Draw.DisabledImage(g, Image, new Point(rDest.X, rDest.Y), cBtnFace);
					}
					else if ((DisabledImage == null) && (!Parent.Enabled))
					{
						// Draw desaturated image with button face color
						ControlPaint.DrawImageDisabled(g, Image, rDest.X, rDest.Y, cBtnFace);
					}
				}
			}

			// Both an image and text are drawn when both are present, with the text painted over
			// the image.
			if (Text != null && Text.Length > 0)
			{
				// Text handling had to be overloaded because ImageAlign is private

				// Determine actual text color
				Color clrText = colors.GetColor(ForeColor);

				FontHelper.ApplyTextHints(g);
				using(Font font = FontHelper.F02_Medium)
				{
					// The position comes from GetTextPoint, which centers or aligns the measured
					// text inside a 5-pixel margin.
					g.DrawString(Text, font, new SolidBrush(clrText), GetTextPoint( ClientRectangle ) );
				}
			}
		}

		protected override void OnMouseDown( MouseEventArgs e )
		{
			// Other buttons neither reach base.OnMouseDown nor show the pressed look.
			if (e.Button == MouseButtons.Left)
			{
				base.OnMouseDown (e);
				m_bMouseButtonDown = true;
				// Invalidate plus Update repaints the pressed face at once, before any repeat
				// timer starts.
				Invalidate();
				Update();
				if (m_bPermanentClick && Style == ToolBarBtnStyle.ToggleButton)
				{
					m_Timer.Start();
				}
			}
		}

		protected override void OnMouseUp( MouseEventArgs e )
		{
			// A release outside the button clears the pressed look and ends without toggling
			// CheckState or showing the context menu. A running repeat timer is stopped on a left
			// release on this path.
			if (!ClientRectangle.Contains(new Point(e.X, e.Y)))
			{
				m_bMouseButtonDown = false;
				if (e.Button == MouseButtons.Left)
					m_Timer.Stop();
				Invalidate();
				Update();
				base.OnMouseUp (e);
				return;
			}

			// With a menu, a right release returns here, so neither base.OnMouseUp nor the
			// EnsureClick fallback runs; without a menu it falls through to them.
			if (e.Button == MouseButtons.Right)
			{
				if (m_ContextMenu != null)
				{
					m_ContextMenu.Show(this, new Point(e.X, e.Y));
					return;
				}
			}
			else if (e.Button == MouseButtons.Left)
			{
				m_bMouseButtonDown = false;

				if (m_bPermanentClick && Style == ToolBarBtnStyle.ToggleButton)
				{
					m_Timer.Stop();
				}

				// On each left release inside the button, a PushButton flips CheckState, a
				// TriStateButton latches it true, and a ToggleButton leaves it as is.
				if (Style == ToolBarBtnStyle.PushButton)
					m_bChecked = !m_bChecked;

				if (Style == ToolBarBtnStyle.TriStateButton)
					m_bChecked = true;

				Invalidate();
			}
			// The flag is cleared just before the base call so that only a Click raised during
			// base.OnMouseUp counts.
			hackFireClick = false;
			base.OnMouseUp( e );
			// Example: with EnsureClick true, if base.OnMouseUp raised no Click, hackFireClick is
			// still false and Click is raised here once; if it did raise one, nothing more
			// happens.
			if (EnsureClick && !hackFireClick)
				OnClick(EventArgs.Empty);
				

		}

		/// <summary>
		/// Only code in the same assembly can set this; it switches on the Click fallback in
		/// OnMouseUp.
		/// </summary>
		internal bool EnsureClick
		{
			get
			{
				return hackEnsureClick;
			}
			set
			{
				hackEnsureClick = value;
			}
		}

		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);
			// The flag is set on every path that raises Click: the base release, timer ticks and
			// the fallback call.
			hackFireClick = true;
		}

		protected override void OnMouseMove( MouseEventArgs e )
		{
			base.OnMouseMove (e);
			//Redraw on enter of control
			if (!m_bMouseOver)
			{
				// Only the first move after entering repaints; later moves find the flag already
				// set.
				m_bMouseOver = true;
				Invalidate();
			}
		}

		protected override void OnMouseLeave( EventArgs e )
		{
			base.OnMouseLeave (e);
			
			//Redraw on leave of control
			if (m_bMouseOver)
			{
				m_bMouseOver = false;
				Invalidate();
			}
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);
			Size size = this.Size;
			// Any size other than the stored one is reverted. The assignment re-enters OnResize
			// once, where the sizes now match, so the recursion stops.
			if ((size.Width != m_nWidth) || (Size.Height != m_nHeight))
			{
				this.Size = new Size(m_nWidth, m_nHeight);
			}
		}

		#region Properties

        /// <summary>
        /// These members hide the base ones only for code that sees a ToolBarBtn. Through a Control
        /// or Button reference, the base property is used.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public new int TabIndex
        {
            // The getter returns 1000 and there is no setter, so through this type the index
            // cannot be changed.
            get { return 1000; }
        }


		[DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
		public new bool TabStop
		{
			get { return false; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
        public new ContextMenu ContextMenu
		{
			// This always returns null, so right-click menus come only from RALVONOContextMenu,
			// which OnMouseUp shows itself.
			get { return null; }
		}
		/// <summary>
		/// Setting this does not repaint; the change shows at the next paint.
		/// </summary>
		[Browsable(false)]
		public bool UserColor
		{
			set { m_bUserColor = value; }
			get { return m_bUserColor; }
		}

		[Browsable(false)]
		public Color	ButtonColor
		{
			// Update after Invalidate repaints at once rather than on the next idle paint.
			set
			{
				m_cBtnFace = value;
				Invalidate();
				Update();
			}
			get
			{
				return m_cBtnFace;
			}
		}

		// PROPERTY: Style
		[Category("Behavior")]
		[Description("The style of the toolbar button.")]
		[Browsable(true)]
        public ToolBarBtnStyle Style
        {
            // Changing the style does not repaint, and it takes effect on the next paint and the
            // next mouse release.
            get { return m_Style; }
            set { m_Style = value; }
        }

		// PROPERTY: CheckState
		[Category("Behavior")]
		[Description("The current state of the button.")]
		[Browsable(true)]
        public bool CheckState
        {
            get { return m_bChecked; }
            // The value is read only by DrawPushButton, so it changes the look of push and
            // tri-state buttons but not of toggle buttons.
            set 
            {
				m_bChecked = value;
				Invalidate();
            }
        }

		// PROPERTY: BtnSize
		[Category("Behavior")]
		[Description("The current size of the button.")]
		[Browsable(true)]
        public ToolBarBtnSize BtnSize
        {
            get { return m_Size; }
			set { 
				// Setting the current value again is skipped, so the size is only recomputed on a
				// real change.
				if (m_Size != value)
				{
					m_Size = value;

					SetSizeSettings();
				}
			}
		}
		// PROPERTY: DisabledImage
		[Category("Behavior")]
		[Description("The disabled image.")]
		[Browsable(true)]
		public Image DisabledImage
		{
			get { return m_DisabledImage; }
			set 
			{ 
				m_DisabledImage = value; 
				Invalidate();
				Update();
			}
		}

		// PROPERTY: PermanentClick
		public bool PermanentClick
		{
			// This only has an effect on ToggleButton style, where it starts the repeat timer on a
			// left press.
			get { return m_bPermanentClick; }
			set { m_bPermanentClick = value; }
		}

		// PROPERTY: m_Index
		public int Index
		{
			// -1 until set; the button itself never reads it.
			get { return m_Index; }
			set { m_Index = value; }
		}

		// PROPERTY: m_sDataString
		public string DataString
		{
			set { m_sDataString = value; }
			get { return m_sDataString; }
		}

		[Category("Behavior"),
		DefaultValue(""),
		Browsable(false),
		Description("Gets or sets the RALVONOContextMenu associated with the control.")]
		public RALVONOContextMenu RALVONOContextMenu
		{
			// OnMouseUp shows this menu at the cursor on a right release inside the button.
			get { return m_ContextMenu; }
			set { m_ContextMenu = value; }
		}


		#endregion

		// 
		// Get size of ToolBarBtn
		//
		public static Size GetSize(ToolBarBtnSize eToolBarBtnSize)
		{
			// A throwaway button is created only to run SetSizeSettings for the requested size,
			// then disposed.
			ToolBarBtn btn = new ToolBarBtn();
			btn.BtnSize = eToolBarBtnSize;
			// The explicit call is needed because the BtnSize setter does nothing when the value
			// equals the current m_Size.
			Size sz = btn.SetSizeSettings();
			btn.Dispose();
			return sz;
		}


		#region Private Member Variables

			/// <summary>
			/// Until SetButtonBorder is called, no Region is set and the button is a plain
			/// rectangle.
			/// </summary>
			private ToolBarBtnBorder m_Border;
			private ToolBarBtnStyle m_Style;
			private ToolBarBtnSize m_Size;

			private bool				m_bMouseButtonDown;
			private bool				m_bMouseOver;
			private bool				m_bChecked;
			private string				m_sDataString;

			/// <summary>
			/// Radius and size start at the Regular values, and SetSizeSettings rewrites all three
			/// together.
			/// </summary>
			private int					m_nButtonRadius = 15;
			private int					m_nWidth = 34;
			private int					m_nHeight = 31;
			private int					m_Index = -1;

			// Custom button face colors
			private Color				m_cBtnFace;
			private Image				m_DisabledImage;
			private bool				m_bUserColor;

			private RALVONOContextMenu		m_ContextMenu;
			private Timer				m_Timer;
			private bool				m_bPermanentClick;

		#endregion

		#region Private Methods

			//
			// Set the control's border style, redraw control
			//
			public void SetButtonBorder(ToolBarBtnBorder style)
			{
				// The region is built from the current ClientRectangle and radius, and resizing
				// does not rebuild it, so this call should come after BtnSize is set.
				m_Border = style;
				SetNewRegion();
				Invalidate();
			}

			//
			// Get the control's current border setting
			//
			public ToolBarBtnBorder GetBorder()
			{
				return m_Border;
			}

			//
			// Draw toggle type button
			//
			private Color DrawToggleButton(Graphics g)
			{
				// The palette here depends on Parent.Enabled, not on this button's own Enabled.
				RALVONOColor colors = new RALVONOColor(Parent.Enabled);

				Rectangle rect = ClientRectangle;
				Color cBtnFace;
				if (UserColor)
					cBtnFace = m_cBtnFace;
				else
					cBtnFace = colors.GetBlackBlue();
				Color cBtnShadow = colors.GetWhite();

				// Hover and pressed both give RedBrown here, whatever CheckState is.
				if (m_bMouseOver)
					cBtnFace = RALVONOColor.RedBrown;
				if (m_bMouseButtonDown)
					cBtnFace = RALVONOColor.RedBrown;
						
				g.SmoothingMode = SmoothingMode.Default;
				Brush bkBrush = new SolidBrush(cBtnFace);

				// Pressed: the whole rectangle is filled white first, so the white shows outside
				// the shape and as its outline once DrawSelection draws it in the face color.
				if (m_bMouseButtonDown)
				{
					g.FillRectangle(new SolidBrush(RALVONOColor.White), rect);
					DrawSelection(g, cBtnFace);
				}
				else
				{
					g.FillRectangle(bkBrush, rect);
				}
	
				bkBrush.Dispose();
				return cBtnFace;

			}

			//
			// Draw push type button
			//
			private Color DrawPushButton(Graphics g)
			{
				RALVONOColor colors = new RALVONOColor(Parent.Enabled);

				Rectangle rect = ClientRectangle;
				Color cBtnFace;
				if (UserColor)
					cBtnFace = m_cBtnFace;
				else
					cBtnFace = colors.GetBlackBlue();
				Color cBtnShadow = colors.GetWhite();

				// Example: checked and hovered gives Vermillion; checked and idle gives CoralRed;
				// unchecked and hovered gives RedBrown.
				if (CheckState)
					cBtnFace = colors.GetCoralRed();

				if (m_bMouseOver)
				{
					cBtnFace = RALVONOColor.RedBrown;
					if (CheckState)
						cBtnFace = RALVONOColor.Vermillion;
				}
				if (m_bMouseButtonDown)
				{
					cBtnFace = RALVONOColor.RedBrown;
					if (CheckState)
						cBtnFace = RALVONOColor.Vermillion;
				}
				g.SmoothingMode = SmoothingMode.Default;
				Brush bkBrush = new SolidBrush(cBtnFace);

				if (m_bMouseButtonDown)
				{
					g.FillRectangle(new SolidBrush(RALVONOColor.White), rect);
					DrawSelection(g, cBtnFace);
				}
				else
				{
					g.FillRectangle(bkBrush, rect);
				}
				
				bkBrush.Dispose();

				return cBtnFace;
			}

			// If the control has image, get its rectangle
			private Rectangle GetImageRectangle(Rectangle rClient)
			{
				// Example: a 34 by 31 client shrinks to (5,5,24,21); a 16 by 16 image gives x = 5
				// + 8/2 = 9 and y = 5 + 5/2 = 7, using integer division.
				rClient.Inflate(-5, -5);
				Rectangle rReturn = new Rectangle(0,0,0,0);				

				int x = rClient.X + (rClient.Width - Image.Width) / 2;
				int y = rClient.Y + (rClient.Height - Image.Height) / 2;
				
				rReturn = new Rectangle(x, y, Image.Width, Image.Height);
						
				return rReturn;
			}

			//
			// If the control has text, get its position
			//
			private PointF GetTextPoint(Rectangle rClient)
			{
				rClient.Inflate(-5, -5);
				PointF ptReturn = new PointF(0,0);
				// A temporary Graphics from the window handle is used only for measuring and is
				// disposed at once.
				Graphics g = Graphics.FromHwnd(Handle);
				// ToSize truncates the measured size to whole pixels before it is used for
				// centering.
				SizeF size = g.MeasureString(Text, Font).ToSize();
				g.Dispose();
				float x = rClient.X + (rClient.Width - size.Width)/2.0F;
				float y = rClient.Y + (rClient.Height - size.Height)/2.0F;

				// Example, MiddleCenter on a 34 by 31 button with 20 by 12 text: x = 5 + (24 -
				// 20)/2 = 7 and y = 5 + (21 - 12)/2 = 9.5.
				switch (TextAlign)
				{
					case ContentAlignment.BottomCenter:
						ptReturn = new PointF(x, rClient.Bottom - size.Height);
						break;
					case ContentAlignment.BottomLeft:
						ptReturn = new PointF(rClient.X, rClient.Bottom - size.Height);
						break;
					case ContentAlignment.BottomRight:
						ptReturn = new PointF(rClient.Right - size.Width, rClient.Bottom - size.Height);
						break;
					case ContentAlignment.MiddleCenter:
						ptReturn = new PointF(x, y);
						break;
					case ContentAlignment.MiddleLeft:
						ptReturn = new PointF(rClient.X, y);
						break;
					case ContentAlignment.MiddleRight:
						ptReturn = new PointF(rClient.Right - size.Width, y);
						break;
					case ContentAlignment.TopCenter:
						ptReturn = new PointF(x, rClient.Y);
						break;
					case ContentAlignment.TopLeft:
						ptReturn = new PointF(rClient.X, rClient.Y);
						break;
					case ContentAlignment.TopRight:
						ptReturn = new PointF(rClient.Right - size.Width, rClient.Y);
						break;
				}
				return ptReturn;
			}

			private void SetNewRegion()
			{ 
				// The corner size is the radius minus one, for example 14 by 14 at the Regular
				// radius of 15.
				Size size = new Size( m_nButtonRadius - 1, m_nButtonRadius - 1);
					
				// A border value that no case matches leaves the existing Region as it is.
				switch(m_Border)
				{
					case ToolBarBtnBorder.Rectangle:
						Region = Regions.RegionOfRectangle(ClientRectangle);
						break;
					case ToolBarBtnBorder.Round:
						Region = Regions.RegionOfRoundedRect(ClientRectangle, size);
						break;
					case ToolBarBtnBorder.TopRound:
						Region = Regions.RegionOfSpecialRoundedRect(ClientRectangle, size, RoundedCorner.Top);
						break;
					case ToolBarBtnBorder.BottomRound:
						Region = Regions.RegionOfSpecialRoundedRect(ClientRectangle, size, RoundedCorner.Bottom);
						break;
					case ToolBarBtnBorder.LeftRound:
						Region = Regions.RegionOfSpecialRoundedRect(ClientRectangle, size, RoundedCorner.Left);
						break;
					case ToolBarBtnBorder.RightRound:
						Region = Regions.RegionOfSpecialRoundedRect(ClientRectangle, size, RoundedCorner.Right);
						break;
					case ToolBarBtnBorder.TopLeftRound:
						Region = Regions.RegionOfSpecialRoundedRect(ClientRectangle, size, RoundedCorner.TopLeft);
						break;
					case ToolBarBtnBorder.TopRightRound:
						Region = Regions.RegionOfSpecialRoundedRect(ClientRectangle, size, RoundedCorner.TopRight);
						break;
					case ToolBarBtnBorder.BottomLeftRound:
						Region = Regions.RegionOfSpecialRoundedRect(ClientRectangle, size, RoundedCorner.BottomLeft);
						break;
					case ToolBarBtnBorder.BottomRightRound:
						Rectangle rect = ClientRectangle;
						rect.Inflate(-1,-1);
						Region = Regions.RegionOfSpecialRoundedRect(ClientRectangle, size, RoundedCorner.BottomRight);
						break;
				}
			}

			//
			// Indicate that the control is selected
			//
			private void DrawSelection(Graphics g, Color cBtnFace)
			{
				// Called only while the button is pressed. It fills and outlines the shape for the
				// current border, using the same corner size as SetNewRegion.
				Size size = new Size( m_nButtonRadius - 1, m_nButtonRadius - 1);

				switch(m_Border)
				{
					case ToolBarBtnBorder.Rectangle:
						// Width-1 and Height-1 keep the outline's right and bottom edges inside
						// the client area.
						Rectangle rClient = new Rectangle(0, 0, Width-1, Height-1);
						Brush brush = new SolidBrush(cBtnFace);
						g.FillRectangle(brush, rClient);
						g.DrawRectangle(new Pen(RALVONOColor.White), rClient);
						break;
					case ToolBarBtnBorder.Round:
						Rectangle rRound = new Rectangle(0, 0, Width-1, Height-1);
						// Anti-aliasing is on only for the rounded outline and is set back to
						// Default afterwards.
						g.SmoothingMode = SmoothingMode.AntiAlias;
						Draw.OutlinedRoundedRectangle(g, cBtnFace, RALVONOColor.White, rRound, size, true);
						g.SmoothingMode = SmoothingMode.Default;
						break;
					case ToolBarBtnBorder.TopRound:
						Rectangle rTopRound = new Rectangle(0, 0, Width-1, Height-1);
						g.SmoothingMode = SmoothingMode.AntiAlias;
						Draw.OutlinedSpecialRoundedRect(g, cBtnFace, RALVONOColor.White, rTopRound, size, RoundedCorner.Top, true);
						g.SmoothingMode = SmoothingMode.Default;
						break;
					case ToolBarBtnBorder.BottomRound:
						Rectangle rBottomRound = new Rectangle(0, 0, Width-1, Height-1);
						g.SmoothingMode = SmoothingMode.AntiAlias;
						Draw.OutlinedSpecialRoundedRect(g, cBtnFace, RALVONOColor.White, rBottomRound, size, RoundedCorner.Bottom, true);
						g.SmoothingMode = SmoothingMode.Default;
						break;
					case ToolBarBtnBorder.LeftRound:
						Rectangle rLeftRound = new Rectangle(0, 0, Width-1, Height-1);
						g.SmoothingMode = SmoothingMode.AntiAlias;
						Draw.OutlinedSpecialRoundedRect(g, cBtnFace, RALVONOColor.White, rLeftRound, size, RoundedCorner.Left, true);
						g.SmoothingMode = SmoothingMode.Default;
						break;
					case ToolBarBtnBorder.RightRound:
						Rectangle rRightRound = new Rectangle(0, 0, Width-1, Height-1);
						g.SmoothingMode = SmoothingMode.AntiAlias;
						Draw.OutlinedSpecialRoundedRect(g, cBtnFace, RALVONOColor.White, rRightRound, size, RoundedCorner.Right, true);
						g.SmoothingMode = SmoothingMode.Default;
						break;
					case ToolBarBtnBorder.TopLeftRound:
						Rectangle rTopLeftRound = new Rectangle(0, 0, Width-1, Height-1);
						g.SmoothingMode = SmoothingMode.AntiAlias;
						Draw.OutlinedSpecialRoundedRect(g, cBtnFace, RALVONOColor.White, rTopLeftRound, size, RoundedCorner.TopLeft, true);
						g.SmoothingMode = SmoothingMode.Default;
						break;
					case ToolBarBtnBorder.TopRightRound:
						Rectangle rTopRightRound = new Rectangle(0, 0, Width-1, Height-1);
						g.SmoothingMode = SmoothingMode.AntiAlias;
						Draw.OutlinedSpecialRoundedRect(g, cBtnFace, RALVONOColor.White, rTopRightRound, size, RoundedCorner.TopRight, true);
						g.SmoothingMode = SmoothingMode.Default;
						break;
					case ToolBarBtnBorder.BottomLeftRound:
						Rectangle rBottomLeftRound = new Rectangle(0, 0, Width-1, Height-1);
						g.SmoothingMode = SmoothingMode.AntiAlias;
						Draw.OutlinedSpecialRoundedRect(g, cBtnFace, RALVONOColor.White, rBottomLeftRound, size, RoundedCorner.BottomLeft, true);
						g.SmoothingMode = SmoothingMode.Default;
						break;
					case ToolBarBtnBorder.BottomRightRound:
						Rectangle rBottomRightRound = new Rectangle(0, 0, Width-1, Height-1);
						g.SmoothingMode = SmoothingMode.AntiAlias;
						Draw.OutlinedSpecialRoundedRect(g, cBtnFace, RALVONOColor.White, rBottomRightRound, size, RoundedCorner.BottomRight, true);
						g.SmoothingMode = SmoothingMode.Default;
						break;
				}
			}
	
			// size settings.
			private Size SetSizeSettings()
			{
				// The fields must change before Size is assigned, because OnResize snaps back to
				// them. A size value that no case matches keeps the previous dimensions.
				switch (m_Size)
				{
					case ToolBarBtnSize.Small:
						m_nWidth = 18;
						m_nHeight = 16;

						// buttonRadius
						m_nButtonRadius = 5;
						break;

					case ToolBarBtnSize.Regular:
						m_nWidth = 34;
						m_nHeight = 31;

						// buttonRadius
						m_nButtonRadius = 15;
						break;

					case ToolBarBtnSize.Middle:
						m_nWidth = 25;
						m_nHeight = 24;

						// buttonRadius
						m_nButtonRadius = 12;
						break;

					case ToolBarBtnSize.Mini:
						m_nWidth = 14;
						m_nHeight = 12;

						// buttonRadius
						m_nButtonRadius = 4;
						break;
				}

				// new button size
				this.Size = new Size(m_nWidth, m_nHeight);
				return this.Size;
			}

			#endregion

		/// <summary>
		/// Set by OnClick and cleared in OnMouseUp; it records whether base.OnMouseUp raised Click.
		/// </summary>
		bool hackFireClick;
		/// <summary>
		/// Storage behind EnsureClick.
		/// </summary>
		bool hackEnsureClick;		
	}
}
