/*
 * A radio button that paints itself as a rounded, shadowed button whose size is fixed by a chosen
 * style (Small, Standard, Large, Mini). Setting Style runs SetStyleSettings, which picks the
 * button size, corner radius and font, and the Resize handler snaps any other size back to that
 * size plus a 5-pixel margin. Mouse, focus, Checked, Enabled and Valid state each trigger a
 * redraw, and OnPaint uses that state to choose outline colour, pen width, image and one or two
 * text lines. Text and image either sit in fixed places or follow TextAlign and ImageAlign when
 * FixAlignment is false. A right click opens an optional RALVONOContextMenu, which takes the place
 * of the hidden standard ContextMenu.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using VelmeTro.Drawing;
using VelmeTro.General;

namespace VelmeTro.GUI
{
	/// <summary>
	/// Represent a RALVONO Tristatebutton
	/// </summary>
	[ToolboxBitmap(typeof(RALVONOTriStateButton), "RALVONOTriStateButton.bmp")]
	[ToolboxItem(true)]
	public class RALVONOTriStateButton : RadioButton
	{
		// member variables
		// button size and style 
		private int			m_nWidth = 130;
		/// <summary>
		/// Sizes in pixels for each ButtonSize; SetStyleSettings turns them into m_nButtonSize and
		/// m_nButtonRadius, and Standard and Large share m_nWidth.
		/// </summary>
		private int			m_nSmallWidth = 30;
		private int			m_nSmallHeight = 30;
		private int			m_nStandardHeight = 20;
		private int			m_nLargeHeight = 30;
		private int			m_nMiniWidth = 18;
		private int			m_nMiniHeight = 16;
		/// <summary>
		/// Change this only through the Style property, so the size, radius and font stay in step
		/// with it.
		/// </summary>
		private ButtonSize	m_RALVONOButtonStyle;
		/// <summary>
		/// Size of the drawn button without the 5-pixel margin that the control adds around it for
		/// the shadow or focus ring.
		/// </summary>
		private System.Drawing.Size	m_nButtonSize;
		private int			m_nButtonRadius;
		// button states
		private bool		m_bMouseButtonDown;
		/// <summary>
		/// Set by OnMouseMove and cleared by OnMouseLeave, as m_bMouseButtonDown is by a left press
		/// and release; both only change the outline drawn in OnPaint.
		/// </summary>
		private bool		m_bMouseOver;
		private bool		m_bFixAlignment;
		/// <summary>
		/// When true and the control is enabled, the outline turns B15, unless Checked, hover or a
		/// press sets it again later in OnPaint.
		/// </summary>
		private bool		m_bValid;
		// button text
		private string		m_sSecondLineText;
		// member variable RALVONOButton context Menu
		private RALVONOContextMenu	m_ContextMenu;

		#region Constructor
		/// <summary>
		/// Initializes a new instance of the <see cref="RALVONOTriStateButton"/> class.
		/// </summary>
		public RALVONOTriStateButton() : base()
		{
			// ResizeRedraw together with user painting and double buffering sends every resize and
			// invalidate through OnPaint, and the base radio-button look is never drawn.
			this.ResizeRedraw = true;
			this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
			this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			// The handlers are attached before Style is set, so the Resize raised by
			// SetStyleSettings already checks against the new button size.
			InitializeComponent();
			// These colours are only defaults; OnParentChanged and OnHandleCreated replace
			// BackColor with the parent's.
			this.BackColor = RALVONOColor.Black;
			this.ForeColor = RALVONOColor.White;
			// Setting Style fills m_nButtonSize and m_nButtonRadius, which the Size line below
			// relies on; Standard gives 130x20, so the control becomes 135x25.
			this.Style = ButtonSize.Standard;
			m_bMouseButtonDown = false;
			m_bMouseOver = false;
			m_bFixAlignment = true;
			m_bValid = false;
			m_sSecondLineText = string.Empty;
			this.Size = new System.Drawing.Size(m_nButtonSize.Width + 5, m_nButtonSize.Height + 5);
		}
		#endregion

		#region InitializeComponent
		/// <summary>
		/// Initialize Eventhandlers
		/// </summary>
		private void InitializeComponent()
		{
			// Initialize eventhandlers
			this.Resize += new System.EventHandler(RALVONOTriStateButton_Resize);
			this.Enter += new EventHandler(RALVONOTriStateButton_Enter);
			this.Leave += new EventHandler(RALVONOTriStateButton_Leave);
		}
		#endregion
		#region RALVONOTriStateButton_Resize
		private void RALVONOTriStateButton_Resize(object sender, System.EventArgs e)
		{
			// Any resize from the designer, docking or anchoring is undone. Setting Size raises
			// Resize again, but the sizes then match and the handler stops.
			if (this.Size.Width != m_nButtonSize.Width + 5 || this.Size.Height != m_nButtonSize.Height + 5)
			{
				this.Size = new System.Drawing.Size(m_nButtonSize.Width + 5, m_nButtonSize.Height + 5);
			}
		}
		#endregion
		#region RALVONOTriStateButton_Enter
		/// <summary>
		/// Gaining or losing focus switches OnPaint between the drop shadow and the coral focus
		/// ring, so the control redraws on Enter and on Leave.
		/// </summary>
		private void RALVONOTriStateButton_Enter(object sender, System.EventArgs e)
		{
			this.Invalidate();
		}
		#endregion
		#region RALVONOTriStateButton_Leave
		private void RALVONOTriStateButton_Leave(object sender, System.EventArgs e)
		{
			this.Invalidate();
		}
		#endregion

		#region ParentChanged
		protected override void OnParentChanged(System.EventArgs e)
		{
			// base call
			base.OnParentChanged(e);
			// if we have a valid parent set the background color
			if (this.Parent != null)
			{
				// Taking the parent's colour lets the margin around the rounded button, which
				// OnPaint fills with BackColor, blend into the parent.
				this.BackColor = this.Parent.BackColor;
			}
		}
		#endregion
		#region OnParentBackColorChanged
		protected override void OnParentBackColorChanged(EventArgs e)
		{
			// base call
			base.OnParentBackColorChanged(e);
			// set the background color to the parents backcolor
			if (this.Parent != null)
			{
				// Keeps that match when the parent's colour changes later.
				this.BackColor = this.Parent.BackColor;
			}
		}
		#endregion

		#region OnPaint
		protected override void OnPaint(PaintEventArgs e)
		{
			// get a hold of the Graphics Object
			Graphics g = e.Graphics;
			// determine the button clientrectangle and shrink it by 2,2 on each edge for the shadow
			Rectangle rClient = this.ClientRectangle;
			// The button rectangle starts 2 px in and is 5 px smaller, leaving 2 px at top and
			// left and 3 px at right and bottom for the shadow or ring; for a 135x25 Standard
			// control it is (2,2,130,20).
			Rectangle rButton = new Rectangle(rClient.X + 2, this.ClientRectangle.Y + 2, this.ClientRectangle.Width - 5, this.ClientRectangle.Height - 5);
			// fill the clientrectangle of the button
			Brush brush = new SolidBrush(this.BackColor);
			g.FillRectangle(brush, this.ClientRectangle);
			brush.Dispose();
			// Draw Drop Shadow if Control is not the active one
			g.SmoothingMode = SmoothingMode.AntiAlias;
			if(!this.Focused)
			{
				// The outline is drawn in BackColor only to get the rounded path; Shadow then
				// draws a bottom-right shadow from that path, with its Enabled following the
				// control's.
				GraphicsPath roundedRect = Draw.OutlinedRoundedRectangle(g, this.BackColor, this.BackColor, rButton, new Size(m_nButtonRadius, m_nButtonRadius));
				Shadow shadow = new Shadow(roundedRect, Shadow.ShadowStyle.BottomRight);
				shadow.Enabled = this.Enabled;
				shadow.Render(g);
				shadow.Dispose();
				roundedRect.Dispose();
			}
			else
			{ 
				// button is focused, draw colored rect around
				Rectangle rShadow = rButton;
				// For the Standard example this gives (0,0,134,24), a ring 2 px wider than the
				// button on each side, and the radius grows by 2 to match.
				rShadow.Inflate(2, 2);
				Draw.FillRoundedRectangle(g, RALVONOColor.CoralRed, rShadow, new Size(m_nButtonRadius + 2, m_nButtonRadius + 2));
			}

			// Draw the rounded button
			Color penColor = RALVONOColor.B05;
			Color brColor = RALVONOColor.L_02;
			Color textColor = RALVONOColor.T_02;
			if(!this.Enabled)
			{
				penColor = RALVONOColor.B13;
				brColor = RALVONOColor.L_13;
				textColor = RALVONOColor.T_12;
			}
			float nPenWidth = 1;
			if(m_bValid && this.Enabled)
			{
				penColor = RALVONOColor.B15;
			}
			if(this.Checked)
			{
				penColor = RALVONOColor.B07;
			}
			if(m_bMouseOver)
			{
				penColor = RALVONOColor.B06;
				if(this.Checked)
				{
					penColor = RALVONOColor.B07;
				}
			}
			if(m_bMouseButtonDown)
			{
				penColor = RALVONOColor.B06;
				if(this.Checked)
				{
					penColor = RALVONOColor.B07;
				}
				nPenWidth = 2;
			}
			g.SmoothingMode = SmoothingMode.AntiAlias;
			// draw resulting button
			Draw.OutlinedRoundedRectangle(g, penColor, brColor, nPenWidth, rButton, new System.Drawing.Size(m_nButtonRadius, m_nButtonRadius));
	        
			// Draw image
			if(this.Image != null)
			{
				// The image keeps its own size; only its position comes from GetImageRectangle.
				Rectangle rImage = GetImageRectangle(rButton);
				if(this.Enabled)
				{
					g.DrawImage(this.Image, rImage);
				}
				else
				{
					// A disabled image is drawn greyed at the top-left corner of the image
					// rectangle.
					ControlPaint.DrawImageDisabled(g, this.Image, rImage.X, rImage.Y, penColor);
				}
			}

			// Draw Text
			if(m_RALVONOButtonStyle != ButtonSize.Small && 
				m_RALVONOButtonStyle != ButtonSize.Mini)
			{
				// set the textrendering
				FontHelper.ApplyTextHints(g);
				// determine the font
				Font font = FontHelper.F02_Medium;
				// Small and Mini buttons show no text; Large uses the large font, Standard and any
				// other style the medium one.
				if(m_RALVONOButtonStyle == ButtonSize.Large)
				{
					font = FontHelper.F03_Large;
				}
				float y;
				// Fixed alignment: one line is centred vertically and starts after the image, if
				// there is one (see GetTextPoint).
				if(FixAlignment)
				{
					// no second line: draw string in the middle
					if(m_sSecondLineText == string.Empty)
					{
						g.DrawString(this.Text,
							font, 
							new SolidBrush(textColor), 
							this.GetTextPoint(this.Text, rButton, font));
						// second line needs drawing
					}
					else
					{
			            System.Drawing.PointF p = this.GetTextPoint(this.Text, rButton, font);
			            SizeF sText = g.MeasureString(this.Text, font);
			            // Two lines: the height left over after two text lines is split in thirds,
			            // with one third above the first line and one below the second. Example:
			            // button (2,2,130,30), line height 12 gives spacer 6, first line at y
			            // 2+2+1=5, second at 32-2-12-1=17. Both lines share the X of the first
			            // line.
			            float nSpacer = rButton.Height - (2 * sText.Height);
			            y = rButton.Y + nSpacer/3 + 1;
			            System.Drawing.PointF pFirstLine = new System.Drawing.PointF(p.X, y);
			            y = rButton.Bottom - nSpacer/3 - sText.Height - 1;
			            System.Drawing.PointF pSecondLine = new System.Drawing.PointF(p.X, y);
			            g.DrawString(this.Text, font, new SolidBrush(textColor), pFirstLine);
			            g.DrawString(this.SecondTextLine, font, new SolidBrush(textColor), pSecondLine);
					}
				}
				else
				{
					// no second line: draw string in the middle
					if(m_sSecondLineText == string.Empty)
					{
						// Variable alignment with one line uses the whole button rectangle as the
						// layout box, maps TextAlign to horizontal and vertical StringAlignment,
						// and draws with the control's Font instead of the font chosen above.
						StringFormat stringFormat = new StringFormat();
						stringFormat.Alignment = StringHelpers.ConvertContentAlignmentToHorizontalStringAlignment(this.TextAlign);
						stringFormat.LineAlignment = StringHelpers.ConvertContentAlignmentToVerticalStringAlignment(this.TextAlign);
						g.DrawString(this.Text, this.Font, new SolidBrush(textColor), rButton, stringFormat);
						// second line needs drawing
					}
					else
					{
			            SizeF sText = g.MeasureString(this.Text, font);
			            float nSpacer = rButton.Height - (2 * sText.Height);
			            y = rButton.Y + nSpacer/3 +1;
			            // Each line gets its own X from TextAlign through GetTextAlignmentPoint,
			            // so lines of different widths are aligned separately; Y comes from the
			            // same thirds split as in the fixed case.
			            System.Drawing.PointF pFirstLine = new System.Drawing.PointF(GetTextAlignmentPoint(this.Text, rButton, font).X, y);
			            y = rButton.Bottom - nSpacer/3 - sText.Height - 1;
			            System.Drawing.PointF pSecondLine = new System.Drawing.PointF(GetTextAlignmentPoint(SecondTextLine,rButton, font).X, y);
			            g.DrawString(this.Text, font, new SolidBrush(textColor), pFirstLine);
			            g.DrawString(SecondTextLine, font, new SolidBrush(textColor), pSecondLine);
					}
				}
				font.Dispose();
			}
		}
		#endregion
		#region OnMouseDown
		protected override void OnMouseDown(MouseEventArgs e)
		{
			// base.Call
			base.OnMouseDown (e);
			// Left Mousebutton pressed?
			if(e.Button == MouseButtons.Left)
			{
				// set the member variable and redraw the button
				m_bMouseButtonDown = true;
				// Update paints at once instead of waiting for the queued paint message, so the
				// pressed outline shows as soon as the button goes down.
				this.Invalidate();
				this.Update();
			}
		}
		#endregion
		#region OnMouseUp
		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp (e);
			// right mousebutton: show contextmenu if available
			if(e.Button == MouseButtons.Right)
			{
				if(m_ContextMenu != null)
				{
					// The menu opens at the click point in control coordinates; without an
					// assigned RALVONOContextMenu a right click does nothing here.
					m_ContextMenu.Show(this, new System.Drawing.Point(e.X, e.Y));
				}
			}
			// left mousebutton: determine the new button state
			if(e.Button == MouseButtons.Left)
			{
				// set the member variable and redraw the button
				m_bMouseButtonDown = false;
				// Clears the pressed state and repaints at once, so the outline goes back to its
				// hover or normal look.
				this.Invalidate();
				this.Update();
			}
		}
		#endregion
		#region OnMouseMove
		protected override void OnMouseMove(MouseEventArgs e)
		{
			// base.Call
			base.OnMouseMove (e);
			// if the mouseover flag is not set: set it and redraw the button
			if(!m_bMouseOver)
			{
				// The flag is set only when it changes, so further mouse moves do not invalidate
				// the control again.
				m_bMouseOver = true;
				this.Invalidate();
			}
		}
		#endregion
		#region OnMouseLeave
		protected override void OnMouseLeave(EventArgs e)
		{
			// base.Call
			base.OnMouseLeave (e);
			// if the mouseover flag is set: clear it and redraw the button
			if(m_bMouseOver)
			{
				m_bMouseOver = false;
				this.Invalidate();
			}
		}
		#endregion

		#region OnHandleCreated
		protected override void OnHandleCreated(EventArgs e)
		{
			// base.Call
			base.OnHandleCreated(e);
			// if we have a valid parent set the background color
			if (this.Parent != null)
			{
				// Applies the parent's colour again once the window handle exists.
				this.BackColor = this.Parent.BackColor;
			}
		}
		#endregion
		#region GetImageRectangle
		/// <summary>
		/// Returns the image position inside the button rectangle at the image's own size, never
		/// scaled. The rectangle is first shrunk by 5 px on each side, and nXCalc and nYCalc centre
		/// the image in it; e.g. Standard (2,2,130,20) shrinks to (7,7,120,10), so a 16x16 image
		/// has nYCalc 7+(10-16)/2=4.
		/// </summary>
		private Rectangle GetImageRectangle(Rectangle rClient)
		{
			rClient.Inflate(-5, -5);
			Rectangle r = new Rectangle(0, 0, 0, 0);	
			int nXCalc = rClient.X + (rClient.Width - this.Image.Width)/2;
			int nYCalc = rClient.Y + (rClient.Height - this.Image.Height)/2;
			// Fixed alignment puts the image 5 px in from the shrunk left edge and centred
			// vertically, (12,4) in the example. Small centres it both ways. Mini first undoes the
			// shrink and places it 2 px right and 1 px down from the button corner.
			if(FixAlignment)
			{
				r = new Rectangle(rClient.X + 5, nYCalc, this.Image.Width, this.Image.Height);
				if(m_RALVONOButtonStyle == ButtonSize.Small)
				{
					r = new Rectangle(nXCalc, nYCalc, this.Image.Width, this.Image.Height);
				}
				if (m_RALVONOButtonStyle == ButtonSize.Mini)
				{
					rClient.Inflate(5, 5);
					r = new Rectangle(rClient.X + 2, rClient.Y + 1, this.Image.Width, this.Image.Height);
				}
			}
			else
			{
				// With variable alignment, ImageAlign picks one of nine positions at the edges or
				// centre of the shrunk rectangle.
				switch(this.ImageAlign)
				{
					case ContentAlignment.BottomCenter:
						r = new Rectangle(nXCalc, rClient.Bottom - this.Image.Height, this.Image.Width, this.Image.Height);
						break;
					case ContentAlignment.BottomLeft:
						r = new Rectangle(rClient.X, rClient.Bottom - this.Image.Height, this.Image.Width, this.Image.Height);
						break;
					case ContentAlignment.BottomRight:
						r = new Rectangle(rClient.Right - this.Image.Width, rClient.Bottom - this.Image.Height, this.Image.Width, this.Image.Height);
						break;
					case ContentAlignment.MiddleCenter:
						r = new Rectangle(nXCalc, nYCalc, this.Image.Width, this.Image.Height);
						break;
					case ContentAlignment.MiddleLeft:
						r = new Rectangle(rClient.X, nYCalc, this.Image.Width, this.Image.Height);
						break;
					case ContentAlignment.MiddleRight:
						r = new Rectangle(rClient.Right - this.Image.Width, nYCalc, this.Image.Width, this.Image.Height);
						break;
					case ContentAlignment.TopCenter:
						r = new Rectangle(nXCalc, rClient.Y, this.Image.Width, this.Image.Height);
						break;
					case ContentAlignment.TopLeft:
						r = new Rectangle(rClient.X, rClient.Y, this.Image.Width, this.Image.Height);
						break;
					case ContentAlignment.TopRight:
						r = new Rectangle(rClient.Right - this.Image.Width, rClient.Y, this.Image.Width, this.Image.Height);
						break;
				}
			}
			return r;
		}
		#endregion
		#region GetTextPoint
        /// <summary>
        /// Centres the measured text in the button rectangle shrunk by 5 px. With an image, X is
        /// instead the shrunk left edge + 5 + image width + 3, 3 px past where fixed alignment puts
        /// the image; e.g. for (7,7,120,10) and a 16 px image, x = 31. Reading Handle for the
        /// measuring Graphics creates the window handle if it does not exist yet.
        /// </summary>
        private System.Drawing.PointF GetTextPoint(string s, Rectangle rClient, Font f)
        {
			rClient.Inflate(-5, -5);
            System.Drawing.PointF p = new System.Drawing.PointF(0, 0);
            System.Drawing.Graphics g = System.Drawing.Graphics.FromHwnd(this.Handle);
            SizeF sText = g.MeasureString(s, f);
            g.Dispose();
            float x = rClient.X + (rClient.Width - sText.Width) / 2; 
            float y = rClient.Y + (rClient.Height - sText.Height) / 2; 

            if (this.Image != null)
            {
					x = rClient.X + 5 + this.Image.Width + 3;
            }
            p = new System.Drawing.PointF(x, y);
            return p;
        }
		#endregion
		#region GetTextAlignmentPoint
        /// <summary>
        /// Measures like GetTextPoint, but places the text according to TextAlign within the shrunk
        /// rectangle and ignores any image; OnPaint uses only the X of the result.
        /// </summary>
        private System.Drawing.PointF GetTextAlignmentPoint(string s, Rectangle rClient, Font f)
        {
			rClient.Inflate(-5, -5);
            System.Drawing.PointF p = new System.Drawing.PointF(0, 0);
            System.Drawing.Graphics g = System.Drawing.Graphics.FromHwnd(this.Handle);
            SizeF sText = g.MeasureString(s, f);
            g.Dispose();
            float x = rClient.X + (rClient.Width - sText.Width) / 2; 
            float y = rClient.Y + (rClient.Height - sText.Height) / 2; 

			switch(this.TextAlign)
			{
				case ContentAlignment.BottomCenter:
					p = new PointF(x, rClient.Bottom-sText.Height);
					break;
				case ContentAlignment.BottomLeft:
					p = new PointF(rClient.X, rClient.Bottom-sText.Height);
					break;
				case ContentAlignment.BottomRight:
					p = new PointF(rClient.Right-sText.Width, rClient.Bottom-sText.Height);
					break;
				case ContentAlignment.MiddleCenter:
					p = new PointF(x, y);
					break;
				case ContentAlignment.MiddleLeft:
					p = new PointF(rClient.X, y);
					break;
				case ContentAlignment.MiddleRight:
					p = new PointF(rClient.Right-sText.Width, y);
					break;
				case ContentAlignment.TopCenter:
					p = new PointF(x, rClient.Y);
					break;
				case ContentAlignment.TopLeft:
					p = new PointF(rClient.X, rClient.Y);
					break;
				case ContentAlignment.TopRight:
					p = new PointF(rClient.Right-sText.Width, rClient.Y);
					break;
			}
            return p;
        }
		#endregion
		#region SetStyleSettings
		private void SetStyleSettings()
		{
			// Sets the button size, corner radius and font for the style: Small 30x30 with radius
			// 15, Standard 130x20 with radius 20, Large 130x30 with radius 30, Mini 18x16 with
			// radius 5.
			switch (m_RALVONOButtonStyle)
			{
				case ButtonSize.Small:
					m_nButtonSize = new Size(m_nSmallWidth, m_nSmallHeight);
					m_nButtonRadius =  m_nSmallHeight / 2;
					this.Font = FontHelper.GetUnivers57Font(8.0f, FontStyle.Regular);
					break;
				case ButtonSize.Standard:
					m_nButtonSize = new Size(m_nWidth, m_nStandardHeight);
					m_nButtonRadius = m_nStandardHeight;
					this.Font = FontHelper.GetUnivers57Font(8.0f, FontStyle.Regular);
					break;
				case ButtonSize.Large:
					m_nButtonSize = new Size(m_nWidth, m_nLargeHeight);
					m_nButtonRadius = m_nLargeHeight;
					this.Font = FontHelper.GetUnivers57Font(10.0f, FontStyle.Regular);
					break;
				case ButtonSize.Mini:
					m_nButtonSize = new Size(m_nMiniWidth, m_nMiniHeight);
					m_nButtonRadius = 5;
					this.Font = FontHelper.GetUnivers57Font(8.0f, FontStyle.Regular);
					break;
			}
			// The control is 5 px larger than the button in both directions, which leaves room for
			// the 2 px offset and shadow in OnPaint; the Resize handler keeps this size.
			this.Size = new System.Drawing.Size(m_nButtonSize.Width + 5, m_nButtonSize.Height + 5);
		}
		#endregion

		#region Properties
		#region Appearance
		// don't show the flat/button appearance checkbox in the properties of the RALVONOTriStatebutton
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new Appearance Appearance 
		{
			// Hides the base Appearance with a read-only Button; code that uses the control
			// through a RadioButton reference still reaches the base property.
			get 
			{
				return Appearance.Button; 
			}
		}
		#endregion

		#region BackGroundImage
		// don't show the BackGroundImage property
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public new System.Drawing.Image BackgroundImage 
		{
			get 
			{
				// Hidden and always null here; OnPaint never draws a background image.
				return null; 
			}
		}		
		#endregion
		#region CheckAlign
		// don't show the CheckAlign property
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]			
		[EditorBrowsable(EditorBrowsableState.Never)]
		public new ContentAlignment CheckAlign
		{
			get 
			{
				// The check mark is never drawn, so its alignment is hidden and fixed.
				return ContentAlignment.MiddleCenter; 
			}
		}		
		#endregion
		#region FlatStyle
		// don't show the FlatStyle property
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new FlatStyle FlatStyle
		{
			get 
			{
				// OnPaint draws its own look, so FlatStyle is hidden and fixed.
				return FlatStyle.Standard; 
			}
		}
		#endregion
		#region ContextMenu
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public new System.Windows.Forms.ContextMenu ContextMenu
		{
			get 
			{
				// Hides the standard ContextMenu; right-click menus go through RALVONOContextMenu
				// instead.
				return null;
			}
		}
		#endregion
		#region Style
		[Description("Set the size and style of the Alrinor Button")]
		[Browsable(true)]
		[Category("Behavior")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public ButtonSize Style
		{
			get
			{
				return m_RALVONOButtonStyle;
			}
			set
			{
				// Applies size, radius and font at once through SetStyleSettings, so a new style
				// also resizes the control right away.
				m_RALVONOButtonStyle = value;
				// set the button properties
				SetStyleSettings();
				// invalidate and redraw the button
				this.Invalidate();
			}
		}
		#endregion
		#region FixAlignment
		[Description("Toggle between fix and variable alignment of text and images.")]
		[Browsable(true)]
		[Category("Behavior")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public bool FixAlignment
		{
			get
			{
				return m_bFixAlignment;
			}
			set
			{
				// FixAlignment switches both image and text placement, so the whole button
				// repaints immediately.
				m_bFixAlignment = value;
				// invalidate and redraw the button
				this.Invalidate();
				this.Update();
			}
		}
		#endregion
		#region Valid
		[Description("Mark button as a valid button.")]
		[Browsable(true)]
		[Category("Behavior")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public bool Valid
		{
			get
			{
				return m_bValid;
			}
			set
			{
				m_bValid = value;
				// invalidate and redraw the button
				this.Invalidate();
				this.Update();
			}
		}
		#endregion
		#region SecondTextLine
		[Description("Define a second line of text for the button.")]
		[Browsable(true)]
		[Category("Behavior")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public string SecondTextLine
		{
			get
			{
				return m_sSecondLineText;
			}
			set
			{
				// OnPaint uses the two-line layout for any value other than string.Empty.
				m_sSecondLineText = value;
				// invalidate and redraw the button
				this.Invalidate();
				this.Update();
			}
		}
		#endregion
		#region RALVONOContextMenu
		[Description("Gets or sets the RALVONOContextMenu associated with the control.")]
		[Browsable(false)]
		[Category("Behavior")]
		[DefaultValue("")]	
		public RALVONOContextMenu RALVONOContextMenu
		{
			get
			{
				return m_ContextMenu;
			}
			set
			{
				// Only stored here; OnMouseUp shows it when the right button is released over the
				// control.
				m_ContextMenu = value;
			}
		}
		#endregion
		#endregion
	}
}
