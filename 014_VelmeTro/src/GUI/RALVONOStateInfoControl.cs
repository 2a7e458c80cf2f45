using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using VelmeTro.GUI;
using VelmeTro.Drawing;
using VelmeTro.General;


namespace VelmeTro.GUI
{
	[ToolboxBitmap(typeof(VelmeTro.GUI.RALVONOStateInfoControl),"RALVONOStateInfoControl.bmp")]
	[ToolboxItem(true)]
	public class RALVONOStateInfoControl : CheckBox
	{

		#region Private members
		private int m_nWidth = 130;
		private int m_nSmallHeight = 20;
		private int m_nLargeHeight = 30;
		private StateInfoSize m_StateInfoSize;
		private bool m_bMouseButtonDown;
		private bool m_bMouseOver;
		private System.ComponentModel.Container components;
        private System.Drawing.Size  m_nButtonSize;
        private int                  m_nButtonRadius;

        private RALVONOContextMenu m_ContextMenu;
		#endregion

		#region init
		public RALVONOStateInfoControl()
		{
            this.ResizeRedraw = true;
            this.SetStyle( ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true );
            this.SetStyle( ControlStyles.SupportsTransparentBackColor, true);
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			this.BackColor = Color.Black;
			this.ForeColor = Color.White;

			// Must run after InitializeComponent so the Resize handler is attached and
			// m_nButtonSize is known; until this line m_nButtonSize is zero and the height would
			// snap to 5.
			FixSize = StateInfoSize.Standard;

			m_bMouseButtonDown = false;
			m_bMouseOver = false;
            // Redundant with the size set by FixSize above, but keeps the constructor's final size
            // tied to m_nButtonSize plus the 5 pixel margin that OnPaint subtracts.
            this.Size   = new System.Drawing.Size( m_nButtonSize.Width + 5, m_nButtonSize.Height + 5 );
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.Resize += new System.EventHandler(RALVONOStateInfoControl_Resize);
            this.Enter += new EventHandler(RALVONOStateInfoControl_Enter);
            this.Leave += new EventHandler(RALVONOStateInfoControl_Leave);

		}
		#endregion


		#endregion

		#region Event handling
        /// <summary>
        /// Height is locked to the chosen size plus 5 (25 for Standard, 35 for Large); only the
        /// width may change. Setting Size here raises Resize again, and the check stops the loop.
        /// </summary>
        private void RALVONOStateInfoControl_Resize(object sender, System.EventArgs e)
        {
            //each time the control gets resized, it still must be set back to the used height
            if (this.Size.Height != (m_nButtonSize.Height + 5))
                this.Size = new System.Drawing.Size(this.Width, m_nButtonSize.Height + 5);  
        }
        private void RALVONOStateInfoControl_Enter(object sender, EventArgs e)
        {
            this.Invalidate();
        }
        private void RALVONOStateInfoControl_Leave(object sender, EventArgs e)
        {
            this.Invalidate();
        }
        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            // The control copies the parent's back color rather than being transparent, so the
            // rounded corners blend in. The same copy happens when the parent changes, its color
            // changes, or the handle is created.
            if (this.Parent != null)
                this.BackColor = this.Parent.BackColor;
        }
        protected override void OnParentBackColorChanged(EventArgs e)
        {
            base.OnParentBackColorChanged(e);
            if (this.Parent != null)
                this.BackColor = this.Parent.BackColor;
        }
		protected override void OnPaint(PaintEventArgs e)
		{
			RALVONOColor oRALVONO = new RALVONOColor(this.Enabled);
			Graphics g = e.Graphics;

			//create a brush to paint the background and another one for the rounded shape
			Rectangle oBounds = new Rectangle( this.ClientRectangle.X+2, this.ClientRectangle.Y+2, this.ClientRectangle.Width-5, this.ClientRectangle.Height-5 );
			Brush oBackBrush = new SolidBrush(this.BackColor);
            g.FillRectangle( oBackBrush, this.ClientRectangle );
            g.SmoothingMode = SmoothingMode.AntiAlias;
            // The shadow and the focus fill are alternatives; the coral fill is inflated by 2 so
            // it shows as a ring around the shape drawn next.
            if (this.Focused == false)
            {
                // draw a shadow around the shape when not focused
                GraphicsPath oBackgroundRoundedPath = Draw.OutlinedRoundedRectangle(g, this.BackColor, this.BackColor, oBounds, new Size(m_nButtonRadius, m_nButtonRadius));
                Shadow oShadow = new Shadow(oBackgroundRoundedPath, Shadow.ShadowStyle.BottomRight);
                oShadow.Enabled = this.Enabled;
                oShadow.Render(g);
                oShadow.Dispose();
            }
            else
            {
                // draw red background when receiving focus
                Rectangle oExpandedBounds = oBounds;
                oExpandedBounds.Inflate(2, 2);
                Draw.FillRoundedRectangle(g, RALVONOColor.CoralRed,
                    oExpandedBounds, new Size(m_nButtonRadius + 2, m_nButtonRadius + 2));
            }

			//define the colors
			Color penColor = oRALVONO.GetBlackBlue();
			Color blackColor = oRALVONO.GetWhite();
			Color textColor = oRALVONO.GetColor(this.ForeColor);
			Color clrCheckMark = oRALVONO.GetBlack();
			Color clrChecked = oRALVONO.GetRed();
            Color clrNotChecked = oRALVONO.GetDustyGray();
			float fRelWidth =  1.0f;
			if( m_bMouseOver == true )
			{
				penColor = RALVONOColor.RedBrown;
			}
			// The pressed state overrides hover and doubles the border width.
			if( m_bMouseButtonDown == true )
			{
				penColor = RALVONOColor.RedBrown;
				fRelWidth =  2.0f;
			}
			//draw rounded shape with border
            g.SmoothingMode = SmoothingMode.AntiAlias;
			Draw.OutlinedRoundedRectangle(g, penColor, blackColor, fRelWidth, oBounds, new Size( m_nButtonRadius, m_nButtonRadius ) );

			//draw a vertical line left of the check mark, 70% of the height
            g.DrawLine(new Pen(blackColor), oBounds.Right - m_nButtonRadius, oBounds.Bottom, oBounds.Right - m_nButtonRadius, oBounds.Bottom - System.Convert.ToInt32(oBounds.Height * 0.7));

			//draw the text
			Brush oTextBr = new SolidBrush( textColor );
			// The text box stops before the lamp area: the radius plus 5 pixels are reserved on
			// the right, and the label is right-aligned against that edge.
			RectangleF oTxtRect = new RectangleF( oBounds.X, oBounds.Y, oBounds.Width - (m_nButtonRadius+5), oBounds.Height );
            StringFormat oStrFormat = new StringFormat();
			oStrFormat.LineAlignment = StringAlignment.Center;
			oStrFormat.Alignment = StringAlignment.Far;
            FontHelper.ApplyTextHints(g);
			using (Font oItemFont = FontHelper.F02_Medium) g.DrawString( this.Text, oItemFont, oTextBr, oTxtRect, oStrFormat );

			//draw the check mark (a filled black circle with the check state color (red or gray))
			int nCircleRadius = m_nButtonRadius/2;
			int nCircleY = oBounds.Y + (oBounds.Height - nCircleRadius)/2;
            int nCircleX = oBounds.Right - m_nButtonRadius + (m_nButtonRadius/4);

            Brush oBlackBr = new SolidBrush(clrCheckMark);
            g.FillEllipse(oBlackBr, nCircleX, nCircleY, nCircleRadius, nCircleRadius);
			
            Color clrfill = clrNotChecked;
            if (this.CheckState == CheckState.Checked)
            {
                clrfill = clrChecked;  
            }
            Brush oBrFill = new SolidBrush(clrfill);
            // The colored fill is inset by 1 pixel on each side, leaving a 1 pixel dark ring from
            // the ellipse drawn first.
            g.FillEllipse(oBrFill, nCircleX+1, nCircleY+1, nCircleRadius-2, nCircleRadius-2);
		}
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown (e);
			if( e.Button == MouseButtons.Left )
			{
				// Update forces an immediate repaint so the pressed border shows before the click
				// is processed.
				m_bMouseButtonDown = true;
				this.Invalidate();
				this.Update();
			}
		}
		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp (e);
			// context menu
			if( e.Button == MouseButtons.Right )
			{
				// show context menu
				if( m_ContextMenu != null )
				{
					// Only the RALVONOContextMenu is shown; the inherited ContextMenu always
					// reads null.
					m_ContextMenu.Show( this, new Point(e.X,e.Y) );
				}
			}
			if( e.Button == MouseButtons.Left )
			{
				m_bMouseButtonDown = false;
				this.Invalidate();
				this.Update();
			}
		}
		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove( e );
			// The flag check avoids invalidating on every mouse move; OnMouseLeave clears it.
			if( m_bMouseOver == false )
			{
				m_bMouseOver = true;
				this.Invalidate();
			}
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave (e);
			if( m_bMouseOver == true )
			{
				m_bMouseOver = false;
				this.Invalidate();
			}
		}

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            if (this.Parent!=null)
                this.BackColor = this.Parent.BackColor;
        }


		private void SetStyleSettings()
		{
			// The radius equals the shape height, so the rounded ends are full semicircles and all
			// lamp geometry scales from this value. Values other than these two leave the previous
			// size and font unchanged.
			switch( m_StateInfoSize )
			{
				case StateInfoSize.Standard:
                    m_nButtonSize            = new Size( m_nWidth, m_nSmallHeight );
                    m_nButtonRadius          = m_nSmallHeight;
                    Font = VelmeTro.General.FontHelper.GetUnivers57Font(8, FontStyle.Regular);
                    break;
				case StateInfoSize.Large:
                    m_nButtonSize            = new Size( m_nWidth, m_nLargeHeight );
                    m_nButtonRadius          = m_nLargeHeight;
                    Font = VelmeTro.General.FontHelper.GetUnivers57Font(9, FontStyle.Bold);
					break;
			}
            // Setting Size here raises Resize, whose height lock now uses the new m_nButtonSize.
            this.Size   = new System.Drawing.Size( m_nButtonSize.Width + 5, m_nButtonSize.Height + 5 );
		}
		#endregion

		#region Public properties
        /// <summary>
        /// This button cannot be a ToggleButton, this property is just disabled.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new Appearance Appearance
        {
            get 
            {
                return Appearance.Button;
	        }
        }
        /// <summary>
        /// Background image not supported.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]      // dont display the property in IDE
        public new Image BackgroundImage
        {
            // Always null; painting never draws a background image.
            get{ return null;}
        }
        /// <summary>
        /// Display in the center.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]      // dont display the property in IDE
        public new ContentAlignment CheckAlign
        {
            get 
            {
                return ContentAlignment.MiddleCenter;
	        }
        }
        /// <summary>
        /// No flat style for this button.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new FlatStyle FlatStyle
        {
            get 
            {
                return FlatStyle.Standard;
	        }
        }
		/// <summary>
		/// Sets the control size and style for all states info controls
		/// </summary>
        [Category("Behavior"),
        Description("Set the size and style of the state info control."),
        Browsable(true)]
		public StateInfoSize FixSize
		{
			// Setting this rebuilds size, radius and font, so it changes the control's height and
			// font.
			get{ return m_StateInfoSize; }
			set	
			{ 
				m_StateInfoSize = value;
				SetStyleSettings();
				this.Invalidate();
			}
		}
        /// <summary>
        /// WinForms ContextMenus won't work, thats why this property is disabled.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]      // dont display the property in IDE
        public new System.Windows.Forms.ContextMenu ContextMenu
        {
            get { return null; }
        }
        /// <summary>
        /// Gets or sets the RALVONOContextMenu associated with the control.
        /// </summary>
        [Browsable(false)]
        [DefaultValue("")]
        [Category("Behavior")]
        [Description("Gets or sets the RALVONOContextMenu associated with the control.")]
        public RALVONOContextMenu RALVONOContextMenu
        {
            // May be null, in which case a right click shows nothing.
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

	}
}
