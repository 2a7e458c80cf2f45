using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using VelmeTro.General;
using VelmeTro.Win32;
using VelmeTro.Drawing;
using VelmeTro.BaseControls;


namespace VelmeTro.GUI
{
	#region Documentation
	/// <summary>
	/// A checked list box drawn inside a rounded, shadowed frame with optional scroll buttons.
	/// </summary>
	#endregion
	[ToolboxBitmap(typeof(RALVONOCheckedListBox), "RALVONOCheckedListBox.bmp"),
        ToolboxItem(true)]
    public class RALVONOCheckedListBox : Control
	{
		#region Class Variable
		// Properties
        protected bool m_bScrollButtons = false;
		protected bool m_bMouseOverUp = false;
		protected bool m_bMouseOverDown = false;
		protected bool m_bScrollUpEnabled = false;
		protected bool m_bScrollDownEnabled = false;
		protected int m_bVisibleItems = 5;
        
		// Colection
		protected BaseCheckedListBox m_ListBox;
		protected ListBox.ObjectCollection m_Items;

		// Graphics
		protected Region m_rScrollUp = new Region();
		protected Region m_rScrollDown = new Region();
		protected Region m_rOriginalRegion = new Region();

		// Others
		protected Timer timer;
		protected int m_nRadius = 18;
		protected bool bDoubleClick = false;
		private RALVONOContextMenu m_ContextMenu;
		private System.ComponentModel.IContainer components;

		private const int WM_VSCROLL = 0x115;
	    #endregion

		#region Constructor, Destructor, InitializeComponent
		/// <summary>
		/// Create an instance of a brand new checked list box. 
		/// </summary>
		public RALVONOCheckedListBox()
		{
			//
			// Set resize redraw
			//
			ResizeRedraw = true;
			SetStyle( ControlStyles.UserPaint |
				ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true );
			SetStyle( ControlStyles.SupportsTransparentBackColor, true );
			
			// Init Control
			InitializeComponent();
			
            // Create the ListBox
			m_ListBox = new BaseCheckedListBox();
			m_ListBox.Parent = this;
			m_ListBox.Font = Font;
			m_ListBox.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top | AnchorStyles.Bottom;
			m_ListBox.Show();
			m_ListBox.Visible = true;
			m_ListBox.KeyDown += new KeyEventHandler(m_ListBox_KeyDown);
			m_ListBox.KeyPress += new KeyPressEventHandler(m_ListBox_KeyPress);
			m_ListBox.DataSourceChanged += new EventHandler(m_ListBox_DataSourceChanged);
			m_ListBox.KeyUp += new KeyEventHandler(m_ListBox_KeyUp);
			m_ListBox.SelectedValueChanged +=new EventHandler(m_ListBox_SelectedValueChanged);
			m_ListBox.DisplayMemberChanged +=new EventHandler(m_ListBox_DisplayMemberChanged);
			m_ListBox.SelectedIndexChanged +=new EventHandler(m_ListBox_SelectedIndexChanged);
			m_ListBox.ItemCheck +=new ItemCheckEventHandler(m_ListBox_ItemCheck);
			m_ListBox.ValueMemberChanged +=new EventHandler(m_ListBox_ValueMemberChanged);
			m_ListBox.MouseMove += new MouseEventHandler(m_ListBox_MouseMove);
			m_ListBox.MouseUp +=new MouseEventHandler(m_ListBox_MouseUp);
			m_ListBox.MouseDown +=new MouseEventHandler(m_ListBox_MouseDown);
			m_ListBox.DrawCheckedListBoxItem +=new DrawItemEventHandler(m_ListBox_DrawItem);
			m_ListBox.DoubleClick +=new EventHandler(m_ListBox_DoubleClick);
		}

        protected override void Dispose(bool disposing)
        {
			if (disposing)
			{
				if (components != null)
				{
					// Release the properties object
					components.Dispose();
				}
			}

			// Call parent Dispose
			base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
			this.components = new System.ComponentModel.Container();
			this.timer = new System.Windows.Forms.Timer(this.components);
			// 
			// timer
			// 
			this.timer.Interval = 1000;
			this.timer.Tick += new EventHandler(this.timer_Tick);
			//
			// RALVONOCheckedListBox
			//
			this.EnabledChanged += new EventHandler(this.RALVONOCheckedListBox_EnabledChanged);
			this.FontChanged += new EventHandler(this.RALVONOCheckedListBox_FontChanged);
        }
		#endregion

		#region Events

		#region ListBox Event Handlers
		#region SelectedValueChanged
		[
		Category("Property Changed"),
		Description("Event fired when the value of SelectedValue property is changed on ListControl.")
		]
		public event System.EventHandler SelectedValueChanged;
		private void m_ListBox_SelectedValueChanged(object sender, System.EventArgs e)
		{
			if (SelectedValueChanged != null) 
			{
				SelectedValueChanged(sender, e);
			}

		}
		#endregion

		#region SelectedIndexChanged
		[
		Category("Behavior"),
		Description("Occurs whenever the SelectedIndex property for this control changes.")
		]
		public event System.EventHandler SelectedIndexChanged;
		private void m_ListBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (SelectedIndexChanged != null)
			{
				SelectedIndexChanged(sender, e);
			}

		}
		#endregion

		#region ItemCheck
		[
		Category("Behavior"),
		Description("Indicates that an item is about to have its checked state changed. NOTE: The value is not updated...")
		]
		public event System.EventHandler ItemCheck;
		private void m_ListBox_ItemCheck(object sender, System.Windows.Forms.ItemCheckEventArgs e)
		{
			if (ItemCheck != null)
			{
				ItemCheck(sender, e);
			}
		}
		#endregion

		#region ValueMemberChanged
		[
		Category("Property Changed"),
		Description("Event fired when the value of ValueMember property is changed on ListControl.")
		]
		public event System.EventHandler ValueMemberChanged;
		private void m_ListBox_ValueMemberChanged(object sender, System.EventArgs e)
		{
			if (ValueMemberChanged != null)
			{
				ValueMemberChanged(sender, e);
			}
		}
		#endregion

		#region DataSourceChanged
		[
		Category("Property Changed"),
		Description("Event fired when the value of DataSource property is changed on ListControl.")
		]
		public event System.EventHandler DataSourceChanged;
		private void m_ListBox_DataSourceChanged(object sender, System.EventArgs e)
		{
			if (DataSourceChanged != null)
			{
				DataSourceChanged(sender, e);
			}
		}
		#endregion

		#region DisplayMemberChanged
		[
		Category("Property Changed"),
		Description("Event fired when the value of DisplayMember property is changed on ListControl.")
		]
		public event System.EventHandler DisplayMemberChanged;
		private void m_ListBox_DisplayMemberChanged(object sender, System.EventArgs e)
		{
			if (DisplayMemberChanged != null)
			{
				DisplayMemberChanged(sender, e);
			}
		}
		#endregion

		#region Key Event Handlers
		private void m_ListBox_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			OnKeyDown(e);
			// Keyboard navigation can change TopIndex, so the scroll button states are
			// recalculated after each key event.
			CheckScrollEnableState();
		}
		private void m_ListBox_KeyPress(object sender, KeyPressEventArgs e)
		{
			OnKeyPress(e);
			CheckScrollEnableState();
		}
		private void m_ListBox_KeyUp(object sender, KeyEventArgs e)
		{
			OnKeyUp(e);
			CheckScrollEnableState();
		}
		#endregion

		#region Mouse Event Handlers
        public event MouseEventHandler InternalMouseMove;
        private void m_ListBox_MouseMove(object sender, MouseEventArgs e)
        {
            // Moving over the embedded list means the pointer is off both scroll buttons, so the
            // hover flags are cleared and the hand cursor goes away.
            this.Cursor = Cursors.Default;
            this.m_bMouseOverDown = false;
            this.m_bMouseOverUp = false;
            // We Throw an event now
			if (InternalMouseMove != null) 
			{
				InternalMouseMove(this, e);
			}
			// Mouse events from the list are forwarded as this control's own, so the scroll-button
			// hover and cursor logic in OnMouseMove also runs.
			OnMouseMove(e);
		}

        public event MouseEventHandler InternalMouseUp;
		private void m_ListBox_MouseUp(object sender, MouseEventArgs e)
		{
			// A double click is followed by a mouse up; the flag set in m_ListBox_DoubleClick
			// stops that mouse up from also raising Click, and is reset here for the next click.
			if (!bDoubleClick)
			{
				//
				// If double click has not been set, call MouseUp event.
				//
				OnClick(new System.EventArgs());
			}
			bDoubleClick = false;

			// We Throw an event now
			if (InternalMouseUp != null) 
			{
				InternalMouseUp(this, e);
			}
			OnMouseUp(e);
		}

        public event MouseEventHandler InternalMouseDown;
		private void m_ListBox_MouseDown(object sender, MouseEventArgs e)
		{
			// We Throw an event now
			if (InternalMouseDown != null) 
			{
				InternalMouseDown(this, e);
			}
			OnMouseDown(new MouseEventArgs(e.Button, e.Clicks, e.X + m_ListBox.Left, e.Y + m_ListBox.Top, e.Delta));
		}

		private void m_ListBox_DoubleClick(object sender, EventArgs e)
		{
			bDoubleClick = true;
			// If a double click has been detected, override mouseup event.
			OnDoubleClick(e);
		}
		#endregion Mouse Events

		#region Events RALVONOContextMenu, MouseDown, MouseUp
		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			SetAutoSize();
			if (m_bScrollButtons)
			{
				// Rectangle whole surface
				Rectangle rEntire = new Rectangle(ClientRectangle.X, ClientRectangle.Y, 
					ClientRectangle.Width-2, ClientRectangle.Height-2);
				
				// Place ListBox
				m_ListBox.Location = new Point(rEntire.X+1, rEntire.Y + ItemHeight);
                // With scroll buttons the list sits between two button strips of one ItemHeight
                // each, so it shows VisibleItems-2 rows; with VisibleItems 5 and ItemHeight 16 it
                // is 3*16+1 = 49 pixels tall, starting 16 pixels down.
                m_ListBox.Size = new Size(rEntire.Width - 2, (VisibleItems - 2) * ItemHeight + 1);
				
                CheckScrollEnableState();
			}
			else
			{
				// Rectangle whole surface
				Rectangle rEntire = new Rectangle(ClientRectangle.X, ClientRectangle.Y, 
					ClientRectangle.Width-2, ClientRectangle.Height-2);

				// Place ListBox
				m_ListBox.Location = new Point(rEntire.X, rEntire.Y);
				m_ListBox.Size = new Size(rEntire.Width, rEntire.Height);
				// Without scroll buttons the list is clipped to a rounded rectangle one pixel
				// inside the frame, with a radius 2 smaller, so its corners stay within the
				// outline drawn in OnPaint.
				rEntire.Inflate(-1,-1);
				m_ListBox.Region = Regions.RegionOfRoundedRect(rEntire, new Size(m_nRadius-2, m_nRadius-2) );
			}
			m_ListBox.Invalidate();
			Invalidate();
		}
		protected override void OnPaint(PaintEventArgs e)
		{
			// Color scheme
			RALVONOColor bColors = new RALVONOColor(Enabled);

            // Smooth everything we draw from now on
			Graphics g = e.Graphics;

			// The size of the client area
			Rectangle r = ClientRectangle;

			// Create rectangle shadow layer
			Rectangle rs = new Rectangle(r.X, ClientRectangle.Y, 
				ClientRectangle.Width-3, ClientRectangle.Height-3);
			// The frame is 3 pixels smaller than the client area to leave room for the
			// bottom-right shadow.
			GraphicsPath gpToolbar = Regions.PathOfRoundedRect(rs, new Size(m_nRadius, m_nRadius) );
			
			// Render the style of shadow
			Shadow sShadow = new Shadow(gpToolbar, Shadow.ShadowStyle.BottomRight);
			sShadow.Enabled = Enabled;
			sShadow.Render(g);
			sShadow.Dispose();
			
			// Create rounded rectangle layer
			g.SmoothingMode = SmoothingMode.AntiAlias;
			Draw.OutlinedRoundedRectangle(g, bColors.GetGrayWhite() ,bColors.GetBlackBlue() , rs, 
				new Size(m_nRadius, m_nRadius));

			// Draw Scroll buttons
			if (m_bScrollButtons)
			{
                DrawScrollButtons(g, rs);
			}
			else
			{
                // Without scroll buttons the hit regions are emptied so stale button areas from an
                // earlier layout cannot start scrolling.
                this.m_rScrollUp = new Region(new Rectangle(0, 0, 0, 0));
                this.m_rScrollDown = new Region(new Rectangle(0, 0, 0, 0));
			}
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if (m_bScrollButtons)
			{
				if (e.Button == MouseButtons.Left)
				{
					// The button regions are rebuilt on each paint by DrawScrollButtons, so hit
					// tests use the geometry of the most recent paint.
					if (m_rScrollUp.IsVisible ( e.X, e.Y ) && m_bScrollUpEnabled)
					{
						// Scroll it will the down button is clicked
						Scroll ( 0 ) ;
					
						// Scroll with button down
						timer.Interval = 500;
						// The first repeat waits 500 ms; timer_Tick then drops the interval to 100
						// ms, giving a pause followed by fast repeat while the button is held.
						timer.Enabled = true;
					}
					if (m_rScrollDown.IsVisible ( e.X, e.Y ) && m_bScrollDownEnabled)
					{
						// Scroll it will the down button is clicked
						Scroll ( 1 ) ;
					
						// Scroll with button down
						timer.Interval = 500;
						timer.Enabled = true;
					}
				}
			}
		}
		
		protected override void OnMouseUp(MouseEventArgs e)
		{
			// Show Context Menu on Right Click
			if (e.Button == MouseButtons.Right && m_ContextMenu != null)
			{
				m_ContextMenu.Show(this, new Point(e.X, e.Y));
			}
			else
			{
				// On mouse up, stop scroll with button held down
				base.OnMouseUp(e);
				if (m_bScrollButtons)
				{
                    // Releasing any non-right button stops the repeat timer started in
                    // OnMouseDown.
                    this.timer.Enabled = false;
				}
			}
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			if ( m_bScrollButtons )
			{
                if (m_rScrollUp.IsVisible(e.X, e.Y) && m_bScrollUpEnabled)
                {
                    this.Cursor = Cursors.Hand;
                    this.m_bMouseOverUp = true;
                    this.m_bMouseOverDown = false;
                    return;
                }
				if (m_rScrollDown.IsVisible ( e.X, e.Y ) && m_bScrollDownEnabled)
				{
                    this.Cursor = Cursors.Hand;
                    this.m_bMouseOverDown = true;
                    this.m_bMouseOverUp = false;
                    return;
				}
                this.Cursor = Cursors.Default;
                this.m_bMouseOverDown = false;
                this.m_bMouseOverUp = false;
			}
		}

		protected override void OnCreateControl()
		{
			base.OnCreateControl ();
            // This captures the list's region once the control is created, after any OnResize that
            // has already run.
            this.m_rOriginalRegion = this.m_ListBox.Region;
		}

        private void RALVONOCheckedListBox_FontChanged(object sender, EventArgs e)
        {
            // Update ListBox Font
            m_ListBox.Font = Font;
            SetAutoSize();
            Invalidate();
        }
        private void RALVONOCheckedListBox_EnabledChanged(object sender, EventArgs e)
        {
            // Update ListBox Enabled
            m_ListBox.Enabled = Enabled;
            // Color scheme
            RALVONOColor bColors = new RALVONOColor(Enabled);
            // Update ListBox Coloring
            m_ListBox.BackColor = bColors.GetGrayWhite();
            // Enabled changes swap the list colours for the matching RALVONOColor scheme,
            // including the selection colours used in DrawListBoxItem.
            m_ListBox.ForeColor = bColors.GetBlack();
            m_ListBox.SelectionColor = bColors.GetCoralRed();
            m_ListBox.SelectionTextColor = bColors.GetWhite();
        }

		private void timer_Tick(object sender, EventArgs e)
		{
			// Repeat scrolling only continues while the pointer stays over an enabled button;
			// leaving the button clears the hover flags, so ticks do nothing until the mouse is
			// released.
			if (m_bMouseOverUp && m_bScrollUpEnabled)
			{
				Scroll ( 0 );
			}
			if (m_bMouseOverDown && m_bScrollDownEnabled)
			{
				Scroll ( 1 );
			}
			// Renew timer
			timer.Interval = 100;
		}

		private void m_ListBox_DrawItem(object sender, DrawItemEventArgs e)
		{
			// Do not draw item is m_ListBox has stup buttons activate
			if ( !m_bScrollButtons )
			{
				// Rectangle whole surface
				Rectangle rItem = new Rectangle(ClientRectangle.X+1, e.Bounds.Y+1, 
					ClientRectangle.Width-4, e.Bounds.Height);
				// get state
				bool selected = (e.State & DrawItemState.Selected) > 0;
				bool editSel = (e.State & DrawItemState.ComboBoxEdit) > 0;
				// create graphics
				Graphics g = Graphics.FromHwnd( this.Handle );
				// Draw item
				DrawListBoxItem(g, rItem, e.Index, selected, editSel);
				// Dispose
				g.Dispose();
			}
		}

		#endregion Events RALVONOContextMenu, MouseDown, MouseUp

		#endregion
		#endregion
		#region Methods
		
		public int IndexFromPoint(int x, int y)
		{
			return m_ListBox.IndexFromPoint ( x, y );
		}
		public int FindString(string s, int startIndex) 
		{
			return m_ListBox.FindString ( s, startIndex );
		}
		public int FindString(string s) 
		{
			return m_ListBox.FindString ( s );
		}
		public int FindStringExact(string s, int startIndex) 
		{
			return m_ListBox.FindStringExact ( s, startIndex );
		}
		public int FindStringExact(string s) 
		{
			return m_ListBox.FindStringExact ( s );
		}
        public bool GetSelected(int index)
        {
            return this.m_ListBox.GetSelected(index);
        }
        public bool GetItemChecked(int index)
        {
            return this.m_ListBox.GetItemChecked(index);
        }
        public CheckState GetItemCheckState(int index)
        {
            return this.m_ListBox.GetItemCheckState(index);
        }
        public Rectangle GetItemRectangle(int index)
        {
            return this.m_ListBox.GetItemRectangle(index);
        }
        public string GetItemText(object item)
        {
            return this.m_ListBox.GetItemText(item);
        }

        public void ClearSelected()
        {
            this.m_ListBox.ClearSelected();
        }
        public void SetItemChecked(int index, bool value)
        {
            this.m_ListBox.SetItemChecked(index, value);
        }
        public void SetItemCheckState(int index, CheckState value)
        {
            this.m_ListBox.SetItemCheckState(index, value);
        }
        public void SetSelected(int index, bool value)
        {
            this.m_ListBox.SetSelected(index, value);
        }

		/// <summary>
		/// This passes the message straight to Control's WndProc and bypasses any WndProc override.
		/// </summary>
		public void PostMessage(Message m) 
		{
			base.WndProc(ref m);
		}

	    protected virtual void DrawScrollButtons(Graphics g, Rectangle r)
		{
			// Color scheme
			RALVONOColor bColors = new RALVONOColor(Enabled);

			// Up ScrollButton
			Rectangle rs1 = new Rectangle(r.X, r.Y, r.Right, ItemHeight);
			m_rScrollUp = new Region( Regions.PathOfSpecialRoundedRect(rs1, new Size(m_nRadius, m_nRadius),
				RoundedCorner.Top) );
 
			// Down ScrollButton
			Rectangle rs2 = new Rectangle(r.X, r.Bottom-ItemHeight, r.Right, ItemHeight);
			m_rScrollDown = new Region( Regions.PathOfSpecialRoundedRect(rs2, new Size(m_nRadius, m_nRadius),
				RoundedCorner.Bottom) );

			Graphics gUp = g;
			// x holds the vertical and y the horizontal coordinate here: the up arrow is centred
			// in the top strip, with its apex at x and a base 5 pixels lower and 8 pixels wide.
			int x = r.Y+(ItemHeight-4)/2;
			int y = r.X+(r.Width-7)/2;
			System.Drawing.Drawing2D.GraphicsPath dPath = new System.Drawing.Drawing2D.GraphicsPath();
			dPath.AddLine(y, x, y+4, x+5);
			dPath.AddLine(y+4, x+5, y-4, x+5);
			dPath.AddLine(y-4, x+5, y, x);
			dPath.CloseFigure();
			gUp.SmoothingMode = SmoothingMode.Default;
			Color c = m_ListBox.ForeColor;
			if (!m_bScrollUpEnabled) 
			{
				// A disabled direction draws its arrow in T_11 instead of the list's fore colour.
				c = RALVONOColor.T_11;
			}
			gUp.FillPath(new SolidBrush(c), dPath );
			gUp.DrawLine(new Pen(bColors.GetAgateGray()), r.X+1, r.Y+ItemHeight, r.Right-1, r.Y+ItemHeight);

			Graphics gDown = g;
			// The down arrow sits in the bottom strip with its apex pointing down, so the apex is
			// at x and the base is 4 pixels above it.
			x = r.Bottom-(ItemHeight-4)/2;
			dPath = new System.Drawing.Drawing2D.GraphicsPath();
			dPath.AddLine(y, x, y+4, x-4);
			dPath.AddLine(y+4, x-4, y-3, x-4);
			dPath.AddLine(y-3, x-4, y, x);
			dPath.CloseFigure();
			gDown.SmoothingMode = SmoothingMode.Default;
			c = m_ListBox.ForeColor;
			if (!m_bScrollDownEnabled) 
			{
				c = RALVONOColor.T_11;
			}
			gDown.FillPath(new SolidBrush(c), dPath );
			gDown.DrawLine(new Pen(bColors.GetAgateGray()), r.X+1, r.Bottom-ItemHeight, r.Right-1, r.Bottom-ItemHeight);

		}

		/// <summary>
		/// nCmd is the low word of the WM_VSCROLL wParam: 0 scrolls one line up and 1 scrolls one
		/// line down. The button states are refreshed afterwards so an edge button greys out at
		/// once.
		/// </summary>
		protected void Scroll(int nCmd) 
		{
			// Send the vertical scroll message to the embedded list box.
			WindowsAPI.SendMessage ( m_ListBox.Handle, WM_VSCROLL, Tools.MAKEWPARAM( nCmd, 0 ), 0 ) ;
			//Update states
			CheckScrollEnableState();
		}

		protected void SetAutoSize() 
		{
			int offset;
			// If Size specified are Zero, ignore...
			if (Size.Height == 0) return;

			// Default Change
			offset = Size.Height;

			// Height rule with ItemHeight 16 and VisibleItems 5: 3 items give 3*16+2 = 50; 8 items
			// give 5*16+3 = 83 and turn scroll buttons on; 0 items give 5*16+2 = 82. The three
			// branches never overlap, so exactly one sets the height.
			if ( Items.Count > 0 && Items.Count <= VisibleItems )
			{
				// Offset used to readjust bottom border on ListBox
				offset = Items.Count*ItemHeight+2;
				m_bScrollButtons = false;
			}
			if ( Items.Count > VisibleItems ) 
			{
				// Offset used to readjust bottom border on ListBox
				offset = VisibleItems*ItemHeight+3;
				m_bScrollButtons = true;
			}
			if ( Items.Count == 0 )
			{
				// Offset used to readjust bottom border on ListBox
				offset = VisibleItems*ItemHeight+2;
				m_bScrollButtons = false;
			}
			// Set New Height
			if ( offset != Size.Height) 
			{
				// Setting Size raises OnResize, which calls this method again; the second pass
				// finds offset equal to Size.Height and stops, so the height check is what ends
				// the recursion.
				Size = new Size(Width, offset); 
			}
		}

	
		protected virtual void DrawListBoxItem(Graphics g , Rectangle bounds , int Index , 
			bool selected , bool editSel)
		{
			// Color scheme
			RALVONOColor bColors = new RALVONOColor(Enabled);

			if ( Index != -1 ) 
			{
				// Create IntialBox
				Rectangle rs = new Rectangle(ClientRectangle.X, ClientRectangle.Y, 
					ClientRectangle.Width-3, ClientRectangle.Height-3);
				// we only can highlight an item everytime, so highlight the first item
				Rectangle rTop = new Rectangle(rs.X, rs.Y, rs.Right, ItemHeight);
				// we only can highlight an item everytime, so highlight the first item
				Rectangle rBottom = new Rectangle(rs.X, rs.Bottom-ItemHeight, rs.Right, ItemHeight);

				if ( selected && !editSel )
				{
					//
					// The first and last item do not take all the round corners, we need to modify it..
					//
					if (Index == 0)
					{
						Draw.OutlinedSpecialRoundedRect(g , m_ListBox.SelectionColor , bColors.GetBlackBlue(), 
							rTop, new Size(m_nRadius, m_nRadius), RoundedCorner.Top);
					}
					// The last item is checked separately from the first, so with a single item
					// both the top and bottom rounded shapes are drawn.
					if (Index == Items.Count-1)
					{
						Draw.OutlinedSpecialRoundedRect(g , m_ListBox.SelectionColor , bColors.GetBlackBlue(), 
							rBottom, new Size(m_nRadius, m_nRadius), RoundedCorner.Bottom);
					}
				}
				else
				{
					//
					// The first and last item do not take all the round corners, we need to modify it..
					//

					// Default with selection color
					if (Index == 0)
					{
						Draw.OutlinedSpecialRoundedRect(g , m_ListBox.BackColor , bColors.GetBlackBlue(), 
							rTop, new Size(m_nRadius, m_nRadius), RoundedCorner.Top);
					}
					if (Index == Items.Count-1)
					{
						Draw.OutlinedSpecialRoundedRect(g , m_ListBox.BackColor , bColors.GetBlackBlue(), 
							rBottom, new Size(m_nRadius, m_nRadius), RoundedCorner.Bottom);
					}
				}
			}
		}

		protected void CheckScrollEnableState() 
		{
			int index = m_ListBox.TopIndex;

			// Check Scroll Up enabled or disabled state
			if ( index == 0 )
			{
				m_bScrollUpEnabled = false;
			}
			else
			{
				m_bScrollUpEnabled = true;
			}

			// Check Scroll Down enabled or disabled state
			if ( index == m_ListBox.Items.Count - (VisibleItems-2) )
			{
				m_bScrollDownEnabled = false;
			}
			else
			{
				m_bScrollDownEnabled = true;
			}
			Invalidate();
			// Update repaints synchronously, so the arrow colours change right away even while the
			// repeat timer keeps firing.
			Update();
		}

		#endregion
		#region Properties

		
		#region Hidden Properties
		/// <summary>
		/// Hide ContextMenu Property so end user will not use it.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never ),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		Browsable(false)]
		new public ContextMenu ContextMenu
		{
			// The standard ContextMenu always reads null; right-click menus go through the
			// RALVONOContextMenu property instead.
			get { return null; }
		}

		/// <summary>
		/// We control the background color manually and keep the ListBox up to date
		/// </summary>
		[ Browsable ( false ), 
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		new public Color BackColor
		{
			get { return base.BackColor; }
			set 
			{
				base.BackColor = value;
				// The BackColor setter can run from the base Control constructor before m_ListBox
				// exists, so the null check is needed; ForeColor has no such guard.
				if (m_ListBox != null)
				{
					m_ListBox.BackColor = value;
				}
			}
		}

		/// <summary>
		/// We need to keep the Child Control up to date
		/// </summary>
		[Browsable ( false ) ]
		public override Color ForeColor
		{
			get { return base.ForeColor;  }
			set 
			{
				base.ForeColor = value;
				m_ListBox.ForeColor = value;
			}
		}

		#endregion

        #region Pipe in from ListBox
		/// <summary>
		/// Pipe it In from Encapsulated Control ListBox.
		/// </summary>
		[ Category ( "Data" ), 
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		Editor( "System.Windows.Forms.Design.StringCollectionEditor, System.Design",
		"System.Drawing.Design.UITypeEditor, System.Drawing" ) ]
		public ListBox.ObjectCollection Items 
		{
			get 
			{
				return m_ListBox.Items; 
			}
        }

		/// <summary>
		/// Pipe it In from Encapsulated Control ListBox.
		/// </summary>
		[ Category ( "Behavior" )
		]
		public int ColumnWidth
		{
			get { return m_ListBox.ColumnWidth; }
			set 
			{
				m_ListBox.ColumnWidth = value;
			}
		}

		/// <summary>
		/// Pipe it In from Encapsulated Control ListBox.
		/// </summary>
		[ Category ( "Behavior" )
		]
		public bool MultiColumn
		{
			get { return m_ListBox.MultiColumn; }
			set 
			{
				m_ListBox.MultiColumn = value;
			}
		}

		/// <summary>
		/// Pipe it In from Encapsulated Control ListBox.
		/// </summary>
		[ Category ( "Behavior" )
		]
		public int ItemHeight
		{
			get { return m_ListBox.ItemHeight; }
			set 
			{
				m_ListBox.ItemHeight = value;
				// Changing ItemHeight changes every height computed in SetAutoSize, so the control
				// is resized and repainted at once.
				SetAutoSize();
				Invalidate();
				Update();
				m_ListBox.Refresh();
			}
		}

		/// <summary>
		/// Pipe it In from Encapsulated Control ListBox.
		/// </summary>
		[ Category ( "Behavior" ), 
		] 
		public SelectionMode SelectionMode
		{
			get { return m_ListBox.SelectionMode; }
			set 
			{
				m_ListBox.SelectionMode = value;
			}
		}

		/// <summary>
		/// Pipe it In from Encapsulated Control ListBox.
		/// </summary>
		[ Category ( "Behavior" ), 
		] 
		public bool Sorted
		{
			get { return m_ListBox.Sorted; }
			set 
			{
				m_ListBox.Sorted = value;
			}
		}

		/// <summary>
		/// Pipe it In from Encapsulated Control ListBox.
		/// </summary>
		[ Category ( "Data" ), 
		DefaultValue(null), 
		RefreshProperties(RefreshProperties.Repaint),  
		TypeConverter("System.Windows.Forms.Design.DataSourceConverter, System.Design"),
		Browsable ( true ),
		] 
		public object DataSource
		{
			get { return m_ListBox.DataSource; }
			set 
			{
				m_ListBox.DataSource = value;
			}
		}

		/// <summary>
		/// Pipe it In from Encapsulated Control ListBox.
		/// </summary>
		[ Category ( "Data" ), 
		DefaultValue(""), 
		Browsable ( true ) 
		] 
		public string DisplayMember
		{
			get { return m_ListBox.DisplayMember; }
			set 
			{
				m_ListBox.DisplayMember = value;
			}
		}

		/// <summary>
		/// Pipe it In from Encapsulated Control ListBox.
		/// </summary>
		[ Category ( "Data" ),
		Browsable ( true ) ] 
		public string ValueMember
		{
			get { return m_ListBox.ValueMember; }
			set 
			{
				m_ListBox.ValueMember = value;
			}
		}

		/// <summary>
		/// Pipe it In from Encapsulated Control ListBox.
		/// </summary>
		[ Bindable ( true ),
		Browsable ( false ) 
		] 
		public int SelectedIndex
		{
			get { return m_ListBox.SelectedIndex; }
			set 
			{
				m_ListBox.SelectedIndex = value;
			}
		}

		/// <summary>
		/// Pipe it In from Encapsulated Control ListBox.
		/// </summary>
		[ Bindable ( true )
		, Browsable ( false )
		] 
		public object SelectedItem
		{
			get { return m_ListBox.SelectedItem; }
			set 
			{
				m_ListBox.SelectedItem = value;
			}
		}

		/// <summary>
		/// Pipe it In from Encapsulated Control ListBox.
		/// </summary>
		[ Bindable ( true ),
		Browsable ( false ) 
		] 
		public object SelectedValue
		{
			get { return m_ListBox.SelectedValue; }
			set 
			{
				m_ListBox.SelectedValue = value;
			}
		}

		/// <summary>
		/// Pipe it In from Encapsulated Control ListBox.
		/// </summary>
		[ Browsable ( false ) ] 
		public ListBox.SelectedIndexCollection SelectedIndices
		{
			get { return m_ListBox.SelectedIndices; }
		}

		/// <summary>
		/// Pipe it In from Encapsulated Control ListBox.
		/// </summary>
		[ Browsable ( false ) ] 
		public ListBox.SelectedObjectCollection SelectedItems
		{
			get { return m_ListBox.SelectedItems; }
		}

		/// <summary>
		/// Pipe it In from Encapsulated Control ListBox.
		/// </summary>
		public override string Text
		{
			get { return m_ListBox.Text; }
			set 
			{
				m_ListBox.Text = value;
			}
		}

		/// <summary>
		/// Pipe it In from Encapsulated Control ListBox.
		/// </summary>
		[ Browsable ( false ) ] 
		public int TopIndex
		{
			get { return m_ListBox.TopIndex; }
			set 
			{
				m_ListBox.TopIndex = value;
			}
		}
		#endregion

        #region CheckedListBox Member
		[ Description ( "Indicates if the check box should be toggled with the first click on an item." )
		, Category ( "Behavior" ), 
		Browsable(true), 
		] 
		public bool CheckOnClick
		{
			get { return m_ListBox.CheckOnClick; }
			set 
			{
				m_ListBox.CheckOnClick = value;
			}
		}

		[ Description ( "Collection of checked indexes in this CheckedListBox." ) ,
		Browsable ( false )
		]
		public CheckedListBox.CheckedIndexCollection CheckedIndices
		{
			get 
			{
				return m_ListBox.CheckedIndices;
			}
		}

		[ Description ( "Collection of checked items in this CheckedListBox."), 
		Browsable ( false )
		]
		public CheckedListBox.CheckedItemCollection CheckedItems
		{
			get 
			{
				return m_ListBox.CheckedItems;
			}
        }
        #endregion

		#region Local Properties

		/// <summary>
		/// Number of visible items
		/// </summary>
		[
		Browsable ( true ),
		Category ( "Behavior" ),
		Description ( "Set the size and style of the Alrinor Button" ),
		] 
		public int VisibleItems
		{
			get { return m_bVisibleItems; }
			set 
			{ 
				// No range check is applied; with scroll buttons on, values below 3 leave the list
				// no rows, or a negative height.
				m_bVisibleItems = value;
                SetAutoSize();
                Invalidate();
			}
		}

		#endregion

		#region Local Context Menu
		[DefaultValue(""),
		Category ( "Behavior" ),
		Description("Gets or sets the RALVONOContextMenu associated with the control."),
		Browsable ( false ) ]
		public RALVONOContextMenu RALVONOContextMenu
		{
			get { return m_ContextMenu;}
			set { m_ContextMenu = value; }
		}

		#endregion

		#endregion
	}
}
