namespace VelmeTro.GUI
{
	using System;
	using System.Collections;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;

	using VelmeTro.General;
	using VelmeTro.Collections;
	using VelmeTro.SubControls;
	using VelmeTro.Win32;

	/// <summary>
	/// Grid control that places every cell and header as a RALVONODataElement child of one client
	/// panel. m_Rows holds one RALVONOColumnCollection per row, and each holds that row's cells in
	/// column order. Scrolling moves the whole panel to a negative offset rather than redrawing
	/// cells at new positions.
	/// </summary>
	public class RALVONOGridControl : System.Windows.Forms.Control
	{
		/// <summary>
		/// Shared by every grid instance; both constructors assign it to Font.
		/// </summary>
		private static Font s_StaticFont8Reg = FontHelper.GetUnivers57Font(8,FontStyle.Regular);

		#region events+delegates
		/// <summary>
		/// Event data for CellTextChangedEventHandler, which declares it as a plain EventHandler,
		/// so handlers must cast the EventArgs to this type to read the indices.
		/// </summary>
		public class CellActionEventArgs : EventArgs
		{
			public int			HeaderIndex;
			public int			iRowIndex;
			public int			iColumnIndex;
			public EnumHeaderType	HeaderType;
			/// <summary>
			/// Minus one and None mark a field as not set. OnCell_TextChanged fills only the row
			/// and column indices, so HeaderIndex stays -1 and HeaderType stays None for cell text
			/// changes.
			/// </summary>
			public CellActionEventArgs()
			{
				HeaderIndex = -1;
				iRowIndex = -1;
				iColumnIndex = -1;
				HeaderType = EnumHeaderType.None;
			}
		}

		/// <summary>
		/// Raised by OnCell_TextChanged with the grid as sender and a CellActionEventArgs that
		/// carries the changed cell's row and column index.
		/// </summary>
		public event EventHandler CellTextChangedEventHandler;
		/// <summary>
		/// Raised by UpdateSelection with null event data, so handlers must read SelectedItemsList
		/// to learn the new selection.
		/// </summary>
		public event EventHandler CellSelectionChangedEventHandler;
		#endregion

		//
		//	DEFAULT PROPERTIES
		//
		protected bool				m_ResizableCells = true;

		#region basic propertyvariables
		[Description("Gets or sets the ImageList that contains the Image objects used by the data element.")]
		[Category("Behavior")]
		[Browsable(true)]
		public bool ResizableCells
		{
			get{ return m_ResizableCells; }

			set{ m_ResizableCells = value; }
		}

		/// <summary>
		/// Copied into UseTooltip of each cell and header element at creation time only, like
		/// m_ResizableCells.
		/// </summary>
		protected bool				m_bUseTooltip;
		[Description("Indicates wether a tooltip is shown or not when text can not be displayed with its full size")]
		[Category("Behavior")]
		[Browsable(true)]
		public bool UseTooltips
		{
			get{ return m_bUseTooltip; }

			set{ m_bUseTooltip = value; }
		}

		/// <summary>
		/// When set, it sets the lower bound for cell size in the WidthCell and HeightCell setters,
		/// and Dispose disposes it.
		/// </summary>
		protected SystemImageList	SysImageList =null;
		[Browsable(true)]
		public SystemImageList SystemImageList
		{
			get	{ return SysImageList;  }
			set	{ SysImageList = value; }
		}

		protected ImageList			m_ImageList = null;
		[Description("Gets or sets the ImageList that contains the Image objects used by the data element.")]
		[Browsable(true)]
		[Category("Behavior")]
		public System.Windows.Forms.ImageList ImageList
		{
			get{ return m_ImageList; }

			set{ m_ImageList = value; }
		}

		/// <summary>
		/// Reports m_nRowCount, which CreateCells, AddRow, RemoveLastRow and DestroyCells maintain.
		/// </summary>
		[Browsable(false)]
		public int RowNumber
		{
			get{ return m_nRowCount;}
		}

		[Browsable(false)]
		public int ColumnNumber
		{
			get{ return m_nColumnCount; }
		}

		protected bool				m_bHasGrid;
		[Description(" Show gridlines or not ")]
		[Category("Appearance")]
		[Browsable(false)]
		public bool GridLines
		{
			get{ return m_bHasGrid; }

			set{ m_bHasGrid = value; }
		}

		/// <summary>
		/// Default width used when columns are laid out uniformly by CreateCells and ResizeCells,
		/// and as the width of columns added by AddColumn. A cell is drawn one pixel narrower to
		/// leave room for its grid line.
		/// </summary>
		protected int			m_nCellWidth;
		[Description(" The initial width of the cells")]
		[Browsable(true)]
		[Category("Appearance")]
		public int WidthCell
		{
			get{ return m_nCellWidth; }
			
			// With an image list present, values below the image width plus 5 are raised to that
			// minimum. Example: 16-pixel images and value 10 store 21, because the recursive
			// assignment passes the check the second time.
			set
			{ 
				if (SysImageList != null)
				{
					if (value < (SysImageList.Size.Width+5))			WidthCell = SysImageList.Size.Width+5;
					else												m_nCellWidth = value;
				}
				else												m_nCellWidth = value;

				// Re-lays out every existing cell and header with the new width, which discards
				// any column widths set individually.
				ResizeCells();
			}
		}

		protected int			m_nCellHeight;
		[Category("Appearance")]
		[Browsable(true)]
		[Description(" The initial height of the cells")]
		public int HeightCell
		{
			get{ return m_nCellHeight; }
			
			set 
			{ 
				if (SysImageList != null)
				{
					// Same clamp as WidthCell. Example: 16-pixel-high images and value 12 store
					// 21.
					if (value < (SysImageList.Size.Height+5))			m_nCellHeight = SysImageList.Size.Height+5;
					else												m_nCellHeight = value;
				}
				else												m_nCellHeight = value;

				ResizeCells();
				
			}
		}
		
		/// <summary>
		/// Width of the row-header strip. Column j starts at m_Xoffset + j * m_nCellWidth + 1 +
		/// m_BorderPadding, so changing it shifts every cell horizontally.
		/// </summary>
		protected int			m_Xoffset;
		[Category("Appearance")]
		[Browsable(true)]
		[Description(" The x offset to the left border of the clientarea in pixel where the first element is drawn")]
		public int YHeaderWidth
		{
			get{ return m_Xoffset; }
			
			// Assigns the field and then lays out and repaints at once. OnInitialUpdate writes
			// m_Xoffset directly and so skips this re-layout.
			set{ m_Xoffset = value; ResizeCells(); Refresh();}
			
		}

		/// <summary>
		/// Height of the column-header strip. Row i starts at m_Yoffset + i * m_nCellHeight + 1 +
		/// m_BorderPadding.
		/// </summary>
		protected int			m_Yoffset;
		[Category("Appearance")]
		[Browsable(true)]
		[Description(" The y offset to the top border of the clientarea in pixel where the first element is drawn")]
		public int XHeaderHeight
		{
			get{ return m_Yoffset; }
					
			set{ m_Yoffset = value; ResizeCells(); Refresh(); }
			
		}

		/// <summary>
		/// Exposed through SelectedColumnIndex, the property declared after m_nSelectedRow.
		/// SelectedRowIndex reads m_nSelectedRow.
		/// </summary>
		protected int			m_nSelectedCol;
		[Browsable(false)]
		public int SelectedRowIndex
		{
			get{ return m_nSelectedRow; }
			set{ m_nSelectedRow = value; }
		}

		protected int			m_nSelectedRow;
		[Browsable(false)]
		public int SelectedColumnIndex
		{
			get{ return m_nSelectedCol; }
			set{ m_nSelectedCol = value; }
		}

		protected int			m_hsPos;
		protected int			m_vsPos;
		protected int			m_nRowCount;
		protected int			m_nColumnCount;
		protected bool			m_bSmooth;
		/// <summary>
		/// Filler control that covers the corner square between the two scroll bars. OnResize
		/// places it.
		/// </summary>
		protected Control		m_BottomRightControl;
		protected double		m_Value;
		/// <summary>
		/// One-pixel margin added to every header and cell coordinate and to the totals in
		/// AllCellsWidth and AllCellsHeight.
		/// </summary>
		protected int			m_BorderPadding;
		/// <summary>
		/// Image index that DisplayNextImageAt shares across the whole grid, not kept per cell.
		/// </summary>
		protected int			m_iCurrentImage;
		/// <summary>
		/// Set only when Control is the sole modifier of a key press in a cell, and cleared on any
		/// key release. MultiSelect uses it to decide whether a click adds to the selection or
		/// replaces it.
		/// </summary>
		protected bool			m_bControlKeyDown = false;

		/// <summary>
		/// The property hands out this list itself, so a caller who changes it changes the grid's
		/// own selection state.
		/// </summary>
		protected ArrayList		m_SelectedItemList;
		[Browsable(false)]
		public ArrayList SelectedItemsList
		{
			get{ return m_SelectedItemList; }
		}

		/// <summary>
		/// The one StringFormat, centred both ways by the constructors, that is passed to each cell
		/// and header element as it is created.
		/// </summary>
		protected StringFormat	m_TextFormat;
		[Browsable(false)]
		public StringFormat TextFormat
		{
			get{ return m_TextFormat; }

			set{ m_TextFormat = value; }
		}

		/// <summary>
		/// Checked on every cell selection in OnCell_ItemSelectedEventHandler and on every header
		/// selection in OnHeaderItemSelectedEventHandler.
		/// </summary>
		private EnumGridSelectionMode			m_eSelectionMode;
		[Category("Behavior")]
		[Description(" The selection mode of the item")]
		[Browsable(true)]
		public EnumGridSelectionMode SelectionMode
		{
			get{ return m_eSelectionMode; }
			set{ m_eSelectionMode = value; }
		}

		[Browsable(false)]
		public int AllCellsWidth
		{
			get
			{
				// Adds the row-header width, one separator pixel and the border padding to each
				// first-row cell width plus one pixel for its grid line. Example: m_Xoffset 48,
				// padding 1 and two 95-pixel cells give 48+1+1+96+96 = 242. Real cell widths are
				// summed, so widths resized one by one count. With no rows only the header part is
				// returned.
				int width = m_Xoffset+1+m_BorderPadding;
				if (m_Rows == null)
					return 1;

				if (m_Rows.Count > 0)
				{
					RALVONOColumnCollection colColl = m_Rows[0];
					for (int i = 0; i < colColl.Count; i++)
					{
						RALVONODataElement cellControl = colColl[i];
						width += cellControl.Width+1;
					}
				}
				return width;
			}
		}

		[Browsable(false)]
		public int AllCellsHeight
		{
			get
			{
				// Adds up the first cell of each row plus one pixel per row, after the
				// column-header height, one pixel and the padding. Example: m_Yoffset 24 and two
				// 23-pixel rows give 24+1+1+24+24 = 74. Rows with no cells add nothing.
				int height = m_Yoffset+1+m_BorderPadding;
				if (m_Rows == null)
					return 1;

				for (int i = 0; i < m_Rows.Count; i++)
				{
					RALVONOColumnCollection colColl = m_Rows[i];
					if (colColl.Count > 0)
					{
						RALVONODataElement cellControl = colColl[0];
						height += cellControl.Height+1;
					}
				}
				return height;
			}
		}
		#endregion

		#region basic fields
		/// <summary>
		/// Parent of every cell and header element. ResizeControlsPanel sizes it to the whole grid,
		/// and the scroll handlers move it to negative coordinates to show other parts.
		/// </summary>
		private ClientPanel					m_ClientAreaPanel;
		private LMSHScrollBar				m_HScroll;
		private LMSVScrollBar				m_VScroll;

		/// <summary>
		/// Header elements along the top, one per column. Its elements are children of
		/// m_ClientAreaPanel, and its events drive column selection, column re-layout and sorting.
		/// </summary>
		private RALVONOHeaderControl			XHeader;
		/// <summary>
		/// Header elements down the left side, one per row, indexed in parallel with m_Rows by
		/// ResizeCells, AddColumn and RepositionCells_Y.
		/// </summary>
		private RALVONOHeaderControl			YHeader;

		/// <summary>
		/// Scratch collection that CreateCells fills for the row it is building before adding it to
		/// m_Rows.
		/// </summary>
		private RALVONOColumnCollection			m_Columns;
		/// <summary>
		/// Row i holds that row's cells in column order. GetCellControl does not index it but
		/// searches by each cell's stored RowIndex and ColumnIndex.
		/// </summary>
		private RALVONORowCollection			m_Rows;
		#endregion
		
		#region constructors/destructor
		public RALVONOGridControl()
		{
			// User paint with double buffering, so the control paints itself without flicker. The
			// grid lines themselves are drawn on the panel.
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer,true);
			m_BorderPadding = 1;
			m_SelectedItemList = new ArrayList();
			m_nRowCount = 0;
			m_nColumnCount = 0;
			m_iCurrentImage	= 0;

			TextFormat = new StringFormat();
			TextFormat.Alignment  = StringAlignment.Center;
			TextFormat.LineAlignment = StringAlignment.Center;
			SelectionMode =EnumGridSelectionMode.SingleSelect;
			
			// Set before InstallControls runs, so OnBackColorChanged sees a null panel here. That
			// is why it checks for null.
			BackColor = RALVONOColor.White;

			GridLines = true;
			Font = s_StaticFont8Reg;
			
			// Must run before OnInitialUpdate, which needs the panel's handle, the header controls
			// and m_Rows to exist.
			InstallControls();
			OnInitialUpdate();
		}
		
		/// <summary>
		/// m_Rows is created here but then replaced by InstallControls with a collection that has
		/// event handlers attached. OnInitialUpdate calls CreateCells(2, 2, ""); the grid is then
		/// rebuilt at the requested size.
		/// </summary>
		public RALVONOGridControl(int nRows,int nColumns)
		{
			m_Rows = new RALVONORowCollection();

			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer,true);
			// Only this constructor enables transparent back colours.
			SetStyle(ControlStyles.SupportsTransparentBackColor,true);
			m_BorderPadding = 1;
			m_SelectedItemList = new ArrayList();
			m_iCurrentImage	= 0;
		
			// Stored here, but OnInitialUpdate resets both counts to 2 through CreateCells, and
			// the next line sets them again to the requested size.
			m_nRowCount = nRows;
			m_nColumnCount = nColumns;

			TextFormat = new StringFormat();
			TextFormat.Alignment  = StringAlignment.Center;
			TextFormat.LineAlignment = StringAlignment.Center;
			
			GridLines = true;
			Font = s_StaticFont8Reg;
			
			InstallControls();
			OnInitialUpdate();
			CreateCells(nRows, nColumns, "");
		}
		
		~RALVONOGridControl()
		{
		}
		#endregion
				
		#region events

		[Description("Occurs when size changes")]
		[Category("Action")]
		[Browsable(true)]
		public event EventHandler ItemDimensionChangedEventHandler;
		#endregion

		#region methods
		/// <summary>
		/// installs child controls (scrollbars, cells, etc.)
		/// </summary>
		private void InstallControls()
		{
			// Creates the panel, the scroll bars, the corner filler and the two header controls,
			// and hooks their events to this grid.
			m_ClientAreaPanel =		new ClientPanel();
			m_HScroll =				new LMSHScrollBar();
			m_VScroll =				new LMSVScrollBar();
			m_BottomRightControl =	new Control();
			
			m_ClientAreaPanel.BorderStyle =				BorderStyle.None;
			m_ClientAreaPanel.BackColor	=				Color.White;
			m_ClientAreaPanel.Location =				new Point(0, 0);
			m_ClientAreaPanel.Name =					"ClientAreaPanel";
			// Temporary size. ResizeControlsPanel later sizes the panel to the content.
			m_ClientAreaPanel.Size =					ClientSize;
			m_ClientAreaPanel.TabIndex =				0;
			m_ClientAreaPanel.Paint +=					new PaintEventHandler(ClientAreaPanel_Paint);
			
			m_VScroll.BackColor =						Color.FromArgb(35, 39, 46);
			m_VScroll.ForeColor =						Color.White;
			// Start-up values. SetScrollParams replaces Maximum, LargeChange and SmallChange with
			// values derived from the content and client size.
			m_VScroll.LargeChange =						10;
			m_VScroll.RALVONOContextMenu =						null;
			m_VScroll.Maximum =							100;
			m_VScroll.Minimum =							0;
			m_VScroll.Name =							"VScroll";
			m_VScroll.Size =							new System.Drawing.Size(16, 604);
			// Docked only until the first ResizeControlsPanel call, which sets Dock to None and
			// places the bar by hand.
			m_VScroll.Dock =							DockStyle.Right;
			m_VScroll.SmallChange =						1;
			m_VScroll.TabIndex =						0;
			m_VScroll.Text =							"VScroll";
			m_VScroll.Value =							0;
			m_VScroll.ValueChanged +=					new EventHandler(m_VScroll_ValueChanged);
		
			m_HScroll.BackColor =						Color.FromArgb(35, 39, 46);
			m_HScroll.ForeColor =						Color.White;
			m_HScroll.LargeChange =						10;
			m_HScroll.RALVONOContextMenu =						null;
			m_HScroll.Maximum =							100;
			m_HScroll.Minimum =							0;
			m_HScroll.Name =							"HScroll";
			m_HScroll.Size =							new System.Drawing.Size(598, 16);
			m_HScroll.Dock =							DockStyle.None;
			m_HScroll.SmallChange =						1;
			m_HScroll.TabIndex =						1;
			m_HScroll.Text =							"HScroll";
			m_HScroll.Value =							0;
			m_HScroll.ValueChanged +=					new EventHandler(m_HScroll_ValueChanged);

			// Controls added first sit in front in the z-order. So the scroll bars and the corner
			// filler stay above the panel, which can be larger than the client area and sit at
			// negative coordinates.
			this.Controls.Add(m_HScroll);
			this.Controls.Add(m_VScroll);
			this.Controls.Add(m_BottomRightControl);
			this.Controls.Add(m_ClientAreaPanel);

			// Both header controls feed the same handlers, which tell the two apart by the
			// eHeaderType of the HeaderEventArgs.
			XHeader = new RALVONOHeaderControl(EnumHeaderType.xHeader);
			XHeader.HeaderItemSelectedEventHandler +=			new EventHandler(OnHeaderItemSelectedEventHandler);
			XHeader.HeaderItemUnSelectedEventHandler +=			new EventHandler(OnHeaderItemUnSelectedEventHandler);
			XHeader.HeaderChangedItemPositionEventHandler +=	new EventHandler(OnChangedHeaderItemPositionEventHandler);
			XHeader.HeaderTextChangedEventHandler +=			new EventHandler(OnHeaderTextChangedEventHandler);
			XHeader.HeaderChangingItemPositionEventHandler +=	new EventHandler(OnChangingHeaderItemPositionEventHandler);
			XHeader.HeaderItemDoubleClickedEventHandler +=		new EventHandler(OnHeaderItemDoubleClickedEventHandler);

			YHeader = new RALVONOHeaderControl(EnumHeaderType.yHeader);
			YHeader.HeaderItemSelectedEventHandler +=			new EventHandler(OnHeaderItemSelectedEventHandler);
			YHeader.HeaderItemUnSelectedEventHandler +=			new EventHandler(OnHeaderItemUnSelectedEventHandler);
			YHeader.HeaderChangedItemPositionEventHandler +=	new EventHandler(OnChangedHeaderItemPositionEventHandler);
			YHeader.HeaderTextChangedEventHandler +=			new EventHandler(OnHeaderTextChangedEventHandler);
			YHeader.HeaderChangingItemPositionEventHandler +=	new EventHandler(OnChangingHeaderItemPositionEventHandler);
			YHeader.HeaderItemDoubleClickedEventHandler +=		new EventHandler(OnHeaderItemDoubleClickedEventHandler);

			// Replaces any collection made earlier, for example by the sized constructor. The
			// handlers attached below have empty bodies.
			m_Rows = new RALVONORowCollection();
			m_Rows.Inserted +=	new CollectionWithEvents.CollectionChange(m_Rows_Inserted);
			m_Rows.Inserting +=	new CollectionWithEvents.CollectionChange(m_Rows_Inserting);
			m_Rows.Removed +=	new CollectionWithEvents.CollectionChange(m_Rows_Removed);
			m_Rows.Removing +=	new CollectionWithEvents.CollectionChange(m_Rows_Removing);
			m_Rows.Cleared +=	new CollectionWithEvents.CollectionClear(m_Rows_Cleared);
			m_Rows.Clearing +=	new CollectionWithEvents.CollectionClear(m_Rows_Clearing);
		}

		/// <summary>
		/// initializes the grid on its startup for displaying a 2x2 table
		/// </summary>
		public void OnInitialUpdate()
		{
			// Cell width is one inch and cell height a quarter inch at the panel's DPI. At 96 DPI
			// that gives WidthCell 96 and HeightCell 24, then m_Xoffset 48 and m_Yoffset 24. A
			// SystemImageList that is already set can raise these through the setters' clamp.
			m_bSmooth = false;
			Graphics graphics = Graphics.FromHwnd(m_ClientAreaPanel.Handle);

			WidthCell = (int)(graphics.DpiX / 1.0);
			HeightCell = (int)(graphics.DpiY/4.0);
			
			// The fields are written directly, bypassing the YHeaderWidth and XHeaderHeight
			// setters, so nothing is laid out until CreateCells positions everything.
			m_Xoffset = WidthCell/2;
			m_Yoffset = HeightCell;

			// Because CreateCells calls DestroyCells first, calling OnInitialUpdate on a populated
			// grid discards it and leaves a fresh 2x2 grid.
			CreateCells(2, 2, "");
		}

		/// <summary>
		/// all actions necessary for deleting the control are done here 
		/// (mainly its child controls are disposed here)
		/// </summary>
		public void Dispose()
		{
			// This method hides Component.Dispose(); a call through an IDisposable or Control
			// reference runs the base method instead. It disposes the system image list and then
			// the base control.
			if (SystemImageList != null)
			{
				SystemImageList.Dispose();
			}
			base.Dispose();
		}

		/// <summary>
		/// The base paint is all that happens here. Grid lines are drawn by ClientAreaPanel_Paint
		/// on the panel, which lies over this control's client area.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Graphics				graphics = e.Graphics;
		}
	
		private void ClientAreaPanel_Paint(object sender, PaintEventArgs e)
		{
			// The line colour comes from a RALVONOColor built with the Enabled state, so the grid
			// lines can differ between enabled and disabled grids.
			RALVONOColor ralvonoColor = new RALVONOColor(this.Enabled);
			Graphics graphics = e.Graphics;
			FontHelper.ApplyTextHints(graphics);
			Pen linePen= new Pen(ralvonoColor.GetSignalGray(), 1);
			linePen.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
		
			// Nothing is drawn unless both header strips have elements.
			if (XHeader.ElementList.Count == 0 || YHeader.ElementList.Count == 0)
				return;

			for (int i = 0; i < XHeader.ElementList.Count; i++)
			{
				RALVONODataElement de = (RALVONODataElement)XHeader.ElementList[i];
				// Each vertical line sits one pixel left of a column header and runs down to the
				// bottom of the grid. The last column also gets a line at its right edge. Example:
				// a header at X 50 with width 95 gives lines at x 49 and x 145. These one-pixel
				// gaps exist because cells are sized one pixel narrower than the column pitch.
				graphics.DrawLine(linePen, new Point(de.Location.X-1, de.Location.Y), new Point(de.Location.X-1, AllCellsHeight-1));
				if (i == (XHeader.ElementList.Count-1))
					graphics.DrawLine(linePen, new Point(de.Right, de.Location.Y), new Point(de.Right, AllCellsHeight-1));
			}

			for (int i = 0; i < YHeader.ElementList.Count; i++)
			{
				RALVONODataElement de = (RALVONODataElement)YHeader.ElementList[i];
				// Horizontal lines follow the same scheme, one pixel above each row header plus
				// one under the last row, running across the full grid width.
				graphics.DrawLine(linePen, new Point(0, de.Location.Y-1), new Point(AllCellsWidth-1, de.Location.Y-1));
				if (i == (YHeader.ElementList.Count-1))
					graphics.DrawLine(linePen, new Point(0, de.Bottom), new Point(AllCellsWidth-1, de.Bottom));
			}
			
			// Left and top outer borders at panel coordinate 0.
			graphics.DrawLine(linePen, new Point(0, 0), new Point(0, AllCellsHeight-1));
			graphics.DrawLine(linePen, new Point(0, 0), new Point(AllCellsWidth-1, 0));
		}
		
		protected override void OnParentChanged(EventArgs e)
		{
			base.OnParentChanged(e);

			// The grid takes its parent's background, which replaces the white set in the
			// constructor. OnBackColorChanged then passes the colour on to the panel.
			if (Parent != null)
				BackColor = Parent.BackColor;
		}
		
		protected override void OnParentBackColorChanged(EventArgs e)
		{
			base.OnParentBackColorChanged(e);

			if (Parent != null)
				BackColor = Parent.BackColor;
		}

		protected override void OnBackColorChanged(EventArgs e)
		{
			base.OnBackColorChanged(e);

			if (m_ClientAreaPanel != null)
			{
				m_ClientAreaPanel.BackColor = BackColor;
			}
		}

		protected override void OnCreateControl()
		{
			base.OnCreateControl();
		}
		
		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			// Puts the filler in the bottom-right square, sized to the scroll bars' thickness,
			// whether or not the bars are visible.
			m_BottomRightControl.Location = new Point(ClientRectangle.Right - m_VScroll.Width, ClientRectangle.Bottom - m_HScroll.Height);
			m_BottomRightControl.Size = new Size(m_VScroll.Width, m_HScroll.Height);
			
			ResizeControlsPanel();
			// Skipped for a zero-sized client area, where the scroll-change values computed from
			// the client size would be zero.
			if (ClientRectangle.Width != 0 && ClientRectangle.Height != 0)
				SetScrollParams();
		}

		/// <summary>
		/// set the scroll parameters according to the overall height and width of the grid
		/// </summary>
		public void SetScrollParams()
		{
			// Reads m_VScroll.Visible and m_HScroll.Visible as ResizeControlsPanel last set them,
			// so it gives correct values after that method has run.
			int				allCellsWidth = AllCellsWidth;
			double			allCellsHeight = AllCellsHeight;
			int				clientWidth = 0;
			int				clientHeight = 0;

			m_HScroll.Minimum = 0;
			// The scroll range covers the whole content width.
			m_HScroll.Maximum = AllCellsWidth;
	
			double nDelta = m_HScroll.Maximum - m_HScroll.Minimum;

			if (m_VScroll.Visible)	clientWidth = ClientSize.Width-m_VScroll.Width;
			else					clientWidth = ClientSize.Width;

			if (nDelta>0 && AllCellsWidth>0)
			{
				// One page is the visible width. Example: client width 316 with a visible 16-pixel
				// vertical bar gives LargeChange 300 and SmallChange 30.
				m_HScroll.LargeChange = clientWidth;
				m_HScroll.SmallChange = clientWidth/10;
			}

			m_VScroll.Minimum = 0;
			// Same rules vertically, with the height left over beside the horizontal bar.
			m_VScroll.Maximum = AllCellsHeight;
						
			double nDelta2 = m_VScroll.Maximum - m_VScroll.Minimum;

			if (m_HScroll.Visible)	clientHeight = ClientSize.Height-m_HScroll.Height;
			else					clientHeight = ClientSize.Height;

			if (nDelta2>0 && (double)allCellsHeight>0)
			{
				m_VScroll.LargeChange = clientHeight;
				m_VScroll.SmallChange = clientHeight/10;
			}
		}
		
		private void ResizeControlsPanel()
		{
			// The panel always takes the full content size, so cells never need clipping or
			// repositioning when scrolling.
			m_ClientAreaPanel.Width = AllCellsWidth;
			m_ClientAreaPanel.Height = AllCellsHeight;
					
			// Room for the vertical bar is reserved even while that bar is hidden, when deciding
			// whether a horizontal bar is needed.
			if (AllCellsWidth > ClientSize.Width-m_VScroll.Width)
			{	
				m_HScroll.Visible = true;
				if (AllCellsHeight > (ClientSize.Height-m_HScroll.Height) )
				{
					// When both bars are needed, the horizontal bar sits on the bottom edge and
					// stops short of the corner filler.
					m_HScroll.Dock =		DockStyle.None;
					m_HScroll.Location =	new Point(0, ClientRectangle.Bottom - m_HScroll.Height);
					m_HScroll.Width =		ClientSize.Width-m_VScroll.Width;
				}
				else
				{
					m_HScroll.Dock =		DockStyle.None;
					// When only the horizontal bar is needed, it is placed just below the last row
					// and spans the full width. Example: client 400x300, bars 16, content 500x200:
					// 500 > 384 shows the bar at y 201, and 200 > 284 fails, so the vertical bar
					// stays hidden.
					m_HScroll.Location =	new Point(0, AllCellsHeight+1);
					m_HScroll.Width =		ClientSize.Width;
				}

			}
			else
			{
				m_HScroll.Visible = false;
			}

			if (AllCellsHeight > ClientSize.Height-m_HScroll.Height )
			{
				m_VScroll.Visible = true;
				if (AllCellsWidth > ClientSize.Width-m_VScroll.Width)
				{
					m_VScroll.Dock =		DockStyle.None;
					// With both bars shown, the vertical bar sits on the right edge and stops
					// above the horizontal bar.
					m_VScroll.Location =	new Point(ClientRectangle.Right - m_VScroll.Width, 0);
					m_VScroll.Height =		ClientSize.Height-m_HScroll.Height;
				}
				else
				{
					m_VScroll.Dock =		DockStyle.None;
					// When only the vertical bar is needed, it is placed just right of the last
					// column.
					m_VScroll.Location =	new Point(AllCellsWidth+1, m_BorderPadding);
					m_VScroll.Height =		ClientSize.Height;
				}
			}
			else
			{
				m_VScroll.Visible = false;
			}
		}
		
		private void m_HScroll_ValueChanged(object sender, EventArgs e)
		{
			int pos = m_HScroll.Value;
			// Scrolling moves the panel so that the scroll value becomes a negative X. Example:
			// value 120 puts the panel at x -120. Y is kept so that vertical scrolling stays in
			// effect.
			m_ClientAreaPanel.Location = new Point(-pos, m_ClientAreaPanel.Location.Y);	
			// Repaints the grid control itself synchronously. The panel's children move together
			// with the panel.
			Invalidate();
			Update();
		}
	
		private void m_VScroll_ValueChanged(object sender, EventArgs e)
		{
			int pos = m_VScroll.Value;
			// Vertical counterpart of the horizontal handler: value 50 puts the panel at y -50.
			m_ClientAreaPanel.Location = new Point(m_ClientAreaPanel.Location.X, -pos);	
			Invalidate();
			Update();
		}

		/// <summary>
		/// Lays every cell and header back onto the uniform pitch given by m_nCellWidth and
		/// m_nCellHeight, which discards any individual row or column sizes.
		/// </summary>
		public void ResizeCells()
		{
			int top = 0;
			int left = 0;

			if (m_Rows == null || m_Rows.Count == 0)
				return;
		
			// The loops run to m_nRowCount and m_nColumnCount and index m_Rows and both header
			// lists directly, so those counts must match the collections.
			for (int i = 0; i < m_nRowCount; i++)
			{
				// Example: m_Yoffset 24, height 24 and padding 1 give row 0 at y 26 and row 1 at y
				// 50. A 23-pixel cell leaves y 49 free for the line that ClientAreaPanel_Paint
				// draws there.
				top = m_Yoffset + (i * m_nCellHeight)+1+m_BorderPadding;

				RALVONOColumnCollection colColl = m_Rows[i];
			
				#region  HEADERS
				// Header elements are repositioned only when their list is not empty; otherwise
				// only the cells move.
				if (YHeader != null && YHeader.ElementList.Count > 0)
				{
					RALVONODataElement yDataElement = (RALVONODataElement)YHeader.ElementList[i];	
					yDataElement.Location = new Point(m_BorderPadding, top);
					yDataElement.Size = new Size(m_Xoffset, HeightCell-1);
				}
				#endregion
			
				for (int j = 0; j < m_nColumnCount; j++)
				{
					// Column headers are set once per row here. The repeats for later rows write
					// the same values again.
					left = m_Xoffset + (j * m_nCellWidth)+1+m_BorderPadding;

					#region HEADERS
					if (XHeader != null && XHeader.ElementList.Count > 0)
					{
						RALVONODataElement xDataElement = (RALVONODataElement)XHeader.ElementList[j];	
						xDataElement.Location = new Point(left, m_BorderPadding);
						xDataElement.Size = new Size(WidthCell-1, m_Yoffset);
					}
					#endregion
			
					RALVONODataElement cellControl = colColl[j];
						cellControl.Location = new Point(left, top);
					cellControl.Size = new Size(m_nCellWidth-1, m_nCellHeight-1);
				}
			}
			
			ResizeControlsPanel();
			SetScrollParams();
		}

		/// <summary>
		/// Sets column iResizedItem to ResizedWidth in every row and shifts each later column by
		/// offset from its LocationSaved.X. Example: offset 10 moves a cell saved at x 150 to x
		/// 160. Columns are visited right to left for a negative offset and left to right
		/// otherwise. Each position comes from the saved location, so the end result is the same.
		/// </summary>
		public void ResizeColumnRange(int iResizedItem, int offset, int ResizedWidth)
		{
			if (m_Rows == null || m_Rows.Count == 0)
				return;
		
			for (int i = 0; i < m_Rows.Count; i++)
			{
				RALVONOColumnCollection colColl = m_Rows[i];
				
				if (offset >= 0)
				{
					for (int j = iResizedItem; j < colColl.Count; j++)
					{
						RALVONODataElement cellControl = colColl[j];
						if (j == iResizedItem)
							cellControl.Size = new Size(ResizedWidth, cellControl.Height);
						else
							cellControl.Location = new Point(cellControl.LocationSaved.X+offset, cellControl.Location.Y);
					}		
				}
				if (offset < 0)
				{
					for (int j = colColl.Count-1; j >= iResizedItem; j--)
					{
						RALVONODataElement cellControl = colColl[j];
						if (j == iResizedItem)
							cellControl.Size = new Size(ResizedWidth, cellControl.Height);
						else
							cellControl.Location = new Point(cellControl.LocationSaved.X+offset, cellControl.Location.Y);
					}
				}
			}
			
			ResizeControlsPanel();
			SetScrollParams();
		}
		/// <summary>
		/// creation of the Cellcontrols and their headers
		/// </summary>
		/// <param name="nRows"></param>
		/// <param name="nColumns"></param>
		/// <param name="strInitVal"></param>
		public void CreateCells(int nRows, int nColumns, string strInitVal)
		{
			// Removes all existing cells and headers and resets the counts, so CreateCells always
			// builds a new grid from nothing.
			DestroyCells();

			bool assignInit = false;
			m_nRowCount = nRows;
			m_nColumnCount = nColumns;
		
			// When no initial text is given, assignInit is set and each cell shows its own
			// coordinates instead. Example: row 1, column 2 shows "(1;2)".
			if (strInitVal == null || strInitVal.Equals(""))
				assignInit = true;

			string buffer="";
			int left = 0;
			int top = 0;
		
			// With nRows 0 nothing is made. With nColumns 0 each row still gets a row header and
			// an empty cell collection.
			for (int i = 0; i < nRows; i++)
			{
				m_Columns = new RALVONOColumnCollection();
				top = m_Yoffset + (i * m_nCellHeight)+1+m_BorderPadding;

				#region HEADERS
				// Row headers are labelled with their zero-based index.
				this.AddHeaderElement(new Point(m_BorderPadding, top), new Size(m_Xoffset, HeightCell-1), i.ToString(), YHeader);
				#endregion
				
				for (int j = 0; j < nColumns; j++)
				{
					left = m_Xoffset + (j * m_nCellWidth)+1+m_BorderPadding;
			
					#region HEADERS
					// Column headers are created only while the first row is being built, so there
					// is one per column.
					if (i == 0)
						this.AddHeaderElement(new Point(left, m_BorderPadding), new Size(WidthCell-1, m_Yoffset), j.ToString(), XHeader);
					#endregion
			
					if (assignInit)
						buffer = "(" + i + ";" + j + ")";
					else
						buffer = strInitVal;

					RALVONODataElement cellControl = new RALVONODataElement(i, j, buffer);
					cellControl.MouseResizeable = this.ResizableCells;
					cellControl.TextFormat = this.TextFormat;
					cellControl.UseTooltip = this.UseTooltips;
					cellControl.ItemSelectedEventHandler		+= new EventHandler(OnCell_ItemSelectedEventHandler);
					cellControl.ItemUnSelectedEventHandler	+= new EventHandler(OnCell_ItemUnSelectedEventHandler);
					cellControl.TextChanged					+= new EventHandler(OnCell_TextChanged);			
					// Only cells made here are wired to SizeChanged. Cells added by AddRow and
					// AddColumn do not raise ItemDimensionChangedEventHandler.
					cellControl.SizeChanged					+= new EventHandler(OnCell_SizeChanged);
					cellControl.ItemSaveLocationEventHandler += new EventHandler(OnCell_ItemSaveLocationEventHandler);						
					cellControl.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnCell_KeyDown);
					cellControl.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnCell_KeyUp);
			
					cellControl.Location = new Point(left, top);
					cellControl.Size = new Size(m_nCellWidth-1, m_nCellHeight-1);
					m_ClientAreaPanel.Controls.Add(cellControl);
					m_Columns.Add(cellControl);
				}	
				m_Rows.Add(m_Columns);
			}

			ResizeControlsPanel();
			SetScrollParams();
			// A new grid is shown from its top-left corner.
			m_HScroll.Value = 0;
			m_VScroll.Value = 0;

			m_ClientAreaPanel.Refresh();
		}
		
		/// <summary>
		/// access to cells through their indices
		/// </summary>
		/// <param name="iRow"></param>
		/// <param name="iCol"></param>
		/// <returns></returns>
		public ILMSDataElement GetCellControl(int iRow, int iCol)
		{
			if (m_Rows.Count == 0)
				return null;

			for (int i = 0; i < m_Rows.Count; i++)
			{
				RALVONOColumnCollection ccoll = m_Rows[i];
				for (int j = 0; j < ccoll.Count; j++)
				{
					RALVONODataElement cellElement = ccoll[j];
					if (iRow.Equals(cellElement.RowIndex) && iCol.Equals(cellElement.ColumnIndex) && (cellElement != null))
						return cellElement;
				}
			}
			return null;	
		}	
	
		/// <summary>
		/// set the text in the cell at the given indices
		/// </summary>
		/// <param name="iRow"></param>
		/// <param name="iCol"></param>
		/// <param name="text"></param>
		/// <returns></returns>
		public bool SetTextAt(int iRow, int iCol, string text)
		{
			bool bRetVal = true;
			RALVONODataElement dataElement = (RALVONODataElement)GetCellControl(iRow, iCol);

			if (dataElement != null)
			{
				dataElement.Text = text;
				dataElement.Invalidate();
				dataElement.Update();
			}
			else
				bRetVal = false;

			return bRetVal;
		}

		/// <summary>
		/// get the text in the cell at the given indices
		/// </summary>
		/// <param name="iRow"></param>
		/// <param name="iCol"></param>
		/// <param name="text"></param>
		/// <returns></returns>
		public bool GetTextAt(int iRow, int iCol, ref string text)
		{
			bool bRetVal = true;
			RALVONODataElement dataElement = (RALVONODataElement)GetCellControl(iRow, iCol);

			if (dataElement != null)
				text = dataElement.Text;
			else
				bRetVal = false;
			
			return bRetVal;
		}

		/// <summary>
		/// display the next image of the connected ImageList in the cell at given indices
		/// </summary>
		/// <param name="iCol"></param>
		/// <param name="iRow"></param>
		public void DisplayNextImageAt(int iCol, int iRow)
		{
			if (m_ImageList.Images.Empty == false)
			{
				if (m_iCurrentImage < m_ImageList.Images.Count-1)			m_iCurrentImage++;
				else															m_iCurrentImage = 0;
				SetImageAt(iRow, iCol, m_iCurrentImage);
			}
		}

		/// <summary>
		/// set the image of the connected ImageList in the cell at the given indices
		/// </summary>
		/// <param name="iRow"></param>
		/// <param name="iCol"></param>
		/// <param name="imageIndex"></param>
		/// <returns></returns>
		public bool SetImageAt(int iRow, int iCol, int imageIndex)
		{
			RALVONODataElement cellElement = (RALVONODataElement)GetCellControl(iRow, iCol);
			if (cellElement != null && m_ImageList != null && m_ImageList.Images.Count > 0)
			{
				if ((imageIndex >= 0) && (imageIndex < m_ImageList.Images.Count))
				{
					cellElement.IconImage = (Bitmap)m_ImageList.Images[imageIndex];
					m_ClientAreaPanel.Refresh();
					return true;
				}
				else
					return false;
			}
			else
				return false;
		}

		/// <summary>
		/// adding a row at the bottom of the grid
		/// </summary>
		/// <param name="strInitVal"></param>
		public void AddRow(string strInitVal)
		{
			int top = 0;
		
			if (m_Rows != null)
			{
				// A grid with no columns gets a column instead of a row. AddColumn adds nothing
				// while m_Rows is empty.
				if (m_nColumnCount == 0)
				{
					AddColumn(strInitVal);
					return;
				}
		
				RALVONOColumnCollection colColl = new RALVONOColumnCollection();
				
				#region  HEADERS
				int row = m_nRowCount;
				// The new row header starts at AllCellsHeight, which is exactly one pitch below
				// the last row. Example: two 23-pixel rows under a 24-pixel strip give 74, the
				// same y that CreateCells would give row 2.
				AddHeaderElement(new Point(m_BorderPadding, AllCellsHeight), new Size(m_Xoffset, m_nCellHeight-1), row.ToString(), YHeader);
				RALVONODataElement yDataElement = (RALVONODataElement)YHeader.ElementList[YHeader.ElementList.Count-1];
				top = yDataElement.Location.Y;
				#endregion
				
				// Cells are built only when the column header count matches m_nColumnCount. The
				// row header has already been added by this point.
				if (XHeader.ElementList.Count != m_nColumnCount)
					return;

				for (int i = 0; i < m_nColumnCount; i++)
				{
					RALVONODataElement xDataElement = (RALVONODataElement)XHeader.ElementList[i];	
					RALVONODataElement cellElement = new RALVONODataElement(m_nRowCount, i, strInitVal);
					cellElement.MouseResizeable = this.ResizableCells;
					cellElement.TextFormat = this.TextFormat;
					cellElement.UseTooltip = this.UseTooltips;
					cellElement.ItemSelectedEventHandler += new EventHandler(OnCell_ItemSelectedEventHandler);
					cellElement.ItemUnSelectedEventHandler += new EventHandler(OnCell_ItemUnSelectedEventHandler);
					cellElement.ItemSaveLocationEventHandler += new EventHandler(OnCell_ItemSaveLocationEventHandler);
					cellElement.TextChanged += new EventHandler(this.OnCell_TextChanged);
					cellElement.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnCell_KeyDown);
					cellElement.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnCell_KeyUp);
					
					// Each new cell copies the X position and width of its column header, so
					// column widths changed one by one carry over to the new row.
					cellElement.Location = new Point(xDataElement.Location.X, top);
					cellElement.Size = new Size(xDataElement.Width, m_nCellHeight-1);

					m_ClientAreaPanel.Controls.Add(cellElement);
					colColl.Add(cellElement);
				}
			
				m_Rows.Add(colColl);
				// The row count comes from the collection, not from incrementing, so it stays
				// equal to m_Rows.Count.
				m_nRowCount = m_Rows.Count;
				
				ResizeControlsPanel();
				SetScrollParams();
				// Scrolls back to the top after the row is added.
				m_VScroll.Value = 0;
		
				m_ClientAreaPanel.Refresh();
			}
		}

		/// <summary>
		/// removend of the bottom row
		/// </summary>
		public void RemoveLastRow()
		{
			if (m_Rows != null && m_Rows.Count > 0)
			{
				RALVONOColumnCollection colColl = m_Rows[m_Rows.Count-1];
				// Takes the first remaining cell each time until the row is empty. Each cell is
				// unhooked, removed from the panel and disposed.
				while (colColl.Count != 0)
				{
					RALVONODataElement cellControl = colColl[0];
					cellControl.ItemSelectedEventHandler -= new EventHandler(this.OnCell_ItemSelectedEventHandler);
					cellControl.ItemUnSelectedEventHandler -= new EventHandler(this.OnCell_ItemUnSelectedEventHandler);
					cellControl.TextChanged -= new EventHandler(this.OnCell_TextChanged);			
					cellControl.SizeChanged -= new EventHandler(this.OnCell_SizeChanged);
					cellControl.ItemSaveLocationEventHandler += new EventHandler(OnCell_ItemSaveLocationEventHandler);
					cellControl.KeyDown -= new System.Windows.Forms.KeyEventHandler(this.OnCell_KeyDown);
					cellControl.KeyUp -= new System.Windows.Forms.KeyEventHandler(this.OnCell_KeyUp);
					
					colColl.Remove(cellControl);
					m_ClientAreaPanel.Controls.Remove(cellControl);
					cellControl.Dispose();
				}
				
				// Removes the row header at the same index as the row being removed, so the two
				// lists stay parallel.
				RemoveHeaderElement(m_Rows.Count-1, YHeader);
				
				m_Rows.Remove(colColl);
				m_nRowCount = m_Rows.Count;
			
				SetScrollParams();
				ResizeControlsPanel();
				
				m_VScroll.Value = 0;

				m_ClientAreaPanel.Refresh();
			}
		}

		/// <summary>
		/// adding of column at the right end of the grid
		/// </summary>
		/// <param name="strInitVal"></param>
		public void AddColumn(string strInitVal)
		{
			int left = 0;

			// Does nothing structural when there are no rows, but still re-lays out and resets
			// horizontal scrolling.
			if (m_Rows != null && m_Rows.Count > 0)
			{
				#region HEADERS
				// The new column header starts at AllCellsWidth, just right of the last column.
				// Example: m_Xoffset 48 with two 95-pixel columns gives 242, the same X the
				// uniform formula gives column 2.
				AddHeaderElement(new Point(AllCellsWidth, m_BorderPadding), new Size(WidthCell-1, m_Yoffset), m_nColumnCount.ToString(), XHeader);
				RALVONODataElement xDataElement = (RALVONODataElement)XHeader.ElementList[XHeader.ElementList.Count-1];
				left = xDataElement.Location.X;
				#endregion

				for (int j = 0; j < m_Rows.Count; j++)
				{
					RALVONOColumnCollection colColl = m_Rows[j];
					RALVONODataElement yDataElement = (RALVONODataElement)YHeader.ElementList[j];	
					RALVONODataElement cellElement = new RALVONODataElement(j, m_nColumnCount, strInitVal);
					cellElement.MouseResizeable = this.ResizableCells;
					cellElement.TextFormat = this.TextFormat;
					cellElement.UseTooltip = this.UseTooltips;
					cellElement.ItemSelectedEventHandler += new EventHandler(OnCell_ItemSelectedEventHandler);
					cellElement.ItemUnSelectedEventHandler += new EventHandler(OnCell_ItemUnSelectedEventHandler);
					cellElement.ItemSaveLocationEventHandler += new EventHandler(OnCell_ItemSaveLocationEventHandler);
					cellElement.TextChanged += new EventHandler(this.OnCell_TextChanged);
					cellElement.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnCell_KeyDown);
					cellElement.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnCell_KeyUp);

					// Each cell takes the Y position and height of its row header, so rows resized
					// one by one keep their height in the new column.
					cellElement.Location = new Point(left, yDataElement.Location.Y);
					cellElement.Size = new Size(WidthCell-1, yDataElement.Height);

					m_ClientAreaPanel.Controls.Add(cellElement);
					colColl.Add(cellElement);
				}	

				// Incremented only after all rows have their cell, because the loop uses
				// m_nColumnCount as the new column's index.
				m_nColumnCount++;
			}
			
			ResizeControlsPanel();
			SetScrollParams();
			m_HScroll.Value = 0;

			m_ClientAreaPanel.Refresh();
		}

		/// <summary>
		/// removing of the rightmost column
		/// </summary>
		public void RemoveLastColumn()
		{
			if (m_Rows != null)
			{
				for (int i = 0; i < m_Rows.Count; i++)
				{
					RALVONOColumnCollection colColl = m_Rows[i];
					// Stops at the first empty row before removing the header or changing the
					// count, so the layout calls below then run on an unchanged column count.
					if (colColl.Count == 0)
						return;

					// The last column is found by m_nColumnCount, not by the row's own count.
					RALVONODataElement cellControl = colColl[m_nColumnCount-1];
					cellControl.ItemSelectedEventHandler -= new EventHandler(this.OnCell_ItemSelectedEventHandler);
					cellControl.ItemUnSelectedEventHandler -= new EventHandler(this.OnCell_ItemUnSelectedEventHandler);
					cellControl.TextChanged -= new EventHandler(this.OnCell_TextChanged);			
					cellControl.SizeChanged -= new EventHandler(this.OnCell_SizeChanged);
					cellControl.ItemSaveLocationEventHandler -= new EventHandler(OnCell_ItemSaveLocationEventHandler);
					cellControl.KeyDown -= new System.Windows.Forms.KeyEventHandler(this.OnCell_KeyDown);
					cellControl.KeyUp -= new System.Windows.Forms.KeyEventHandler(this.OnCell_KeyUp);
					
					colColl.Remove(cellControl);
					m_ClientAreaPanel.Controls.Remove(cellControl);
					cellControl.Dispose();
				}

				RemoveHeaderElement(m_nColumnCount-1, XHeader);
				m_nColumnCount--;
			}
				
			ResizeControlsPanel();
			SetScrollParams();
			
			// The panel returns to x 0 together with the scroll reset, so the view starts at the
			// left edge.
			m_ClientAreaPanel.Location = new Point(0, m_ClientAreaPanel.Location.Y);
			m_HScroll.Value = 0;

			m_ClientAreaPanel.Refresh();
		}

		/// <summary>
		/// destroying all cells
		/// </summary>
		public void DestroyCells()
		{
			if (m_Rows != null)
			{
				while (m_Rows.Count != 0)
				{
					RALVONOColumnCollection colColl = m_Rows[0];
					while (colColl.Count != 0)
					{
						RALVONODataElement cellControl = colColl[0];
						cellControl.ItemSelectedEventHandler -= new EventHandler(this.OnCell_ItemSelectedEventHandler);
						cellControl.ItemUnSelectedEventHandler -= new EventHandler(this.OnCell_ItemUnSelectedEventHandler);
						cellControl.TextChanged -= new EventHandler(this.OnCell_TextChanged);			
						cellControl.SizeChanged -= new EventHandler(this.OnCell_SizeChanged);
						cellControl.ItemSaveLocationEventHandler -= new EventHandler(OnCell_ItemSaveLocationEventHandler);
						cellControl.KeyDown -= new System.Windows.Forms.KeyEventHandler(this.OnCell_KeyDown);
						cellControl.KeyUp -= new System.Windows.Forms.KeyEventHandler(this.OnCell_KeyUp);
						
						colColl.Remove(cellControl);
						m_ClientAreaPanel.Controls.Remove(cellControl);
						cellControl.Dispose();
					}
					
					m_Rows.Remove(colColl);
					colColl.Clear();
				}
			
				m_Rows.Clear();
				m_nRowCount = 0;
				m_nColumnCount = 0;
			
				m_HScroll.Visible = false;
				m_VScroll.Visible = false;
			}
		
			#region  HEADERS
			if (XHeader != null)
			{
				while (XHeader.ElementList.Count != 0)
				{
					RALVONODataElement dataElement = (RALVONODataElement)XHeader.ElementList[0];
					// Removing a handler that was never attached to a header element has no effect
					// in C#.
					dataElement.ItemSelectedEventHandler -= new EventHandler(this.OnCell_ItemSelectedEventHandler);
					dataElement.TextChanged -= new EventHandler(this.OnCell_TextChanged);			
					XHeader.ElementList.Remove(dataElement);
					m_ClientAreaPanel.Controls.Remove(dataElement);
					dataElement.Dispose();
				}
			}

			if (YHeader != null)
			{
				while (YHeader.ElementList.Count != 0)
				{
					RALVONODataElement dataElement = (RALVONODataElement)YHeader.ElementList[0];
					dataElement.ItemSelectedEventHandler -= new EventHandler(this.OnCell_ItemSelectedEventHandler);
					dataElement.TextChanged -= new EventHandler(this.OnCell_TextChanged);			
					YHeader.ElementList.Remove(dataElement);
					m_ClientAreaPanel.Controls.Remove(dataElement);
					dataElement.Dispose();
				}
			}
			#endregion
		
			Refresh();
		}

		/// <summary>
		/// getting all celldata in the column with the given column index
		/// </summary>
		/// <param name="iCol"></param>
		/// <returns></returns>
		public ArrayList GetColumnElements(int iCol)
		{
			ArrayList ElementList = new ArrayList();
			if (m_Rows != null && m_Rows.Count > 0)
			{
				for (int i = 0; i < m_Rows.Count; i++)
				{
					RALVONOColumnCollection colColl = m_Rows[i];
					if (colColl.Count > 0)
					{
						RALVONODataElement cellControl = colColl[iCol];
						ElementList.Add(cellControl);
					}
				}
			}
			return ElementList;
		}

		/// <summary>
		/// getting all celldata in the row with the given row index
		/// </summary>
		/// <param name="iRow"></param>
		/// <returns></returns>
		public ArrayList GetRowElements(int iRow)
		{
			ArrayList ElementList = new ArrayList();
			if (m_Rows != null && m_Rows.Count > 0)
			{
				RALVONOColumnCollection colColl = m_Rows[iRow];
				if (colColl.Count > 0)
				{
					for (int i = 0; i < colColl.Count; i++)
					{
						RALVONODataElement cellControl = colColl[i];
						ElementList.Add(cellControl);
					}
				}
			}
			return ElementList;
		}

		/// <summary>
		/// setting the header text for the horizontal header
		/// </summary>
		/// <param name="index"></param>
		/// <param name="htext"></param>
		public void SetHeaderText_X(int index, string htext)
		{
			XHeader.SetTextAt(index, htext);
		}
		
		/// <summary>
		/// setting the header text for the vertical header
		/// </summary>
		/// <param name="index"></param>
		/// <param name="htext"></param>
		public void SetHeaderText_Y(int index, string htext)
		{
			YHeader.SetTextAt(index, htext);
		}

		/// <summary>
		/// getting the header text for the horizontal header
		/// </summary>
		/// <param name="index"></param>
		/// <param name="htext"></param>
		public void GetHeaderText_X(int index, ref string htext)
		{
			XHeader.GetTextAt(index, ref htext);
		}
		
		/// <summary>
		/// getting the header text for the vertical header
		/// </summary>
		/// <param name="index"></param>
		/// <param name="htext"></param>
		public void GetHeaderText_Y(int index, ref string htext)
		{
			YHeader.GetTextAt(index, ref htext);
		}
		
		/// <summary>
		/// setting the width of the cells of the column with given index
		/// </summary>
		/// <param name="index"></param>
		/// <param name="width"></param>
		public void SetColumnWidth(int index, int width)
		{
			RALVONODataElement xDataElement = (RALVONODataElement)XHeader.ElementList[index];	
			xDataElement.WidthCell = width;
			Refresh();
		}

		/// <summary>
		/// setting the height of the cells of the row with given index
		/// </summary>
		/// <param name="index"></param>
		/// <param name="height"></param>
		public void SetRowHeight(int index, int height)
		{
			RALVONODataElement yDataElement = (RALVONODataElement)YHeader.ElementList[index];	
			yDataElement.HeightCell = height;
			Refresh();
		}

		/// <summary>
		/// Writes Strings[i] into the cell of column iCol in row i. It does nothing unless there is
		/// exactly one string per row. The double-click sort uses it to write sorted texts back.
		/// </summary>
		private void SetColumnElements(int iCol, ArrayList Strings)
		{
			if (m_Rows.Count != Strings.Count)
				return;

			if (m_Rows != null && m_Rows.Count > 0)
			{
				for (int i = 0; i < m_Rows.Count; i++)
				{
					RALVONOColumnCollection colColl = m_Rows[i];
					if (colColl.Count > 0)
					{
						string strItem = (string)Strings[i];
						RALVONODataElement cellControl = colColl[iCol];
						cellControl.Text = strItem;
					}
				}
			}
		}

		/// <summary>
		/// private method for creating a header-cell
		/// </summary>
		/// <param name="pos"></param>
		/// <param name="size"></param>
		/// <param name="text"></param>
		private void AddHeaderElement(Point pos, Size size, string text, RALVONOHeaderControl Header)
		{
			// Header elements are the same control type as cells, marked by IsHeaderElement.
			// Creating one also repaints the grid.
			RALVONODataElement headerControl = new RALVONODataElement();
			headerControl.MouseResizeable = this.ResizableCells;
			headerControl.IsHeaderElement = true;
			headerControl.TextFormat = this.TextFormat;
			headerControl.UseTooltip = this.UseTooltips;
			headerControl.Text = text;
			headerControl.Location = pos;
			headerControl.Size = size;
			m_ClientAreaPanel.Controls.Add(headerControl);
			
			// The passed header is used only for its HeaderType. The element is added to the
			// XHeader or YHeader field that matches.
			if (Header.HeaderType == EnumHeaderType.xHeader)
			{
				headerControl.HeaderType = EnumHeaderType.xHeader;
				XHeader.Add(headerControl);
			}
			else if (Header.HeaderType == EnumHeaderType.yHeader)
			{
				headerControl.HeaderType = EnumHeaderType.yHeader;
				YHeader.Add(headerControl);
			}

			Invalidate();
		}

		/// <summary>
		/// private method for removing a header-cell
		/// </summary>
		/// <param name="index"></param>
		private void RemoveHeaderElement(int index, RALVONOHeaderControl Header)
		{
			// The header control removes the element at index and returns it. A non-null result is
			// taken off the panel and disposed.
			RALVONODataElement headerControl=null;

			if (Header.HeaderType == EnumHeaderType.xHeader)
				headerControl = XHeader.RemoveAt(index);
			else if (Header.HeaderType == EnumHeaderType.yHeader)
				headerControl = YHeader.RemoveAt(index);
			
			if (headerControl != null)
			{
				m_ClientAreaPanel.Controls.Remove(headerControl);
				headerControl.Dispose();
			}

			Invalidate();
			Update();
		}
	
		
		#region SELECTION HANDLING
		/// <summary>
		/// Deselects and removes items until the list is empty. It raises
		/// CellSelectionChangedEventHandler once, and only when something was selected.
		/// </summary>
		private void ClearSelectedItemList()
		{
			if (this.SelectedItemsList != null && this.SelectedItemsList.Count > 0)
			{
				while (SelectedItemsList.Count != 0)
				{
					RALVONODataElement dataElement = (RALVONODataElement)this.SelectedItemsList[0];
					dataElement.Selected = false;
					this.SelectedItemsList.Remove(dataElement);
				}
				UpdateSelection();
			}
		}

		/// <summary>
		/// Copies the X position and width of each column header, from iStartResize rightwards,
		/// onto the matching cells in every row. It returns early when the row or column counts
		/// differ from the header counts, which avoids indexing past a header list.
		/// </summary>
		private void RepositionCells_X(int iStartResize)
		{
			if (m_Rows.Count != YHeader.ElementList.Count)
				return;

			for (int i = 0; i < m_Rows.Count; i++)
			{
				RALVONOColumnCollection colColl = m_Rows[i];

				if (colColl.Count != XHeader.ElementList.Count)
					return;
			
				for (int j = iStartResize; j < colColl.Count; j++)
				{
					RALVONODataElement cellElement = colColl[j];
					RALVONODataElement hElement = (RALVONODataElement)XHeader.ElementList[j];
					cellElement.Location = new Point(hElement.Location.X, cellElement.Location.Y);
					cellElement.Width = hElement.Width;
				}
			}
			ResizeControlsPanel();
			SetScrollParams();
		}
		
		/// <summary>
		/// Row counterpart: copies Y and height from each row header, from iStartResize downwards,
		/// onto that row's cells.
		/// </summary>
		private void RepositionCells_Y(int iStartResize)
		{
			if (m_Rows.Count != YHeader.ElementList.Count)
				return;

			for (int i = iStartResize; i < m_Rows.Count; i++)
			{
				RALVONOColumnCollection colColl = m_Rows[i];
				RALVONODataElement hElement = (RALVONODataElement)YHeader.ElementList[i];
				for (int j = 0; j < colColl.Count; j++)
				{
					RALVONODataElement cellElement = colColl[j];
					cellElement.Location = new Point(cellElement.Location.X, hElement.Location.Y);
					cellElement.Height = hElement.Height;
				}		
			}
			ResizeControlsPanel();
			SetScrollParams();
		}
		
		/// <summary>
		/// Always clears the current selection first, so bSelect false just empties it.
		/// SelectedRowIndex is updated in both cases. Selection-changed can fire twice, once from
		/// the clear and once at the end.
		/// </summary>
		public void SetRowSelectedState(int iRow, bool bSelect)
		{
			if (m_Rows != null && m_Rows.Count > 0)
			{
				this.ClearSelectedItemList();
				SelectedRowIndex = iRow;
					
				RALVONOColumnCollection colColl = m_Rows[iRow];
				if (colColl.Count > 0)
				{
					for (int i = 0; i < colColl.Count; i++)
					{
						RALVONODataElement cellControl = colColl[i];
						if (bSelect == true)
						{
							this.SelectedItemsList.Add(cellControl);
							cellControl.Selected = true;
						}
					}
				}
				UpdateSelection();
			}
		}

		/// <summary>
		/// Column counterpart of SetRowSelectedState. SelectedColumnIndex is set inside the loop,
		/// so it stays unchanged when every row is empty.
		/// </summary>
		public void SetColumnSelectedState(int iCol, bool bSelect)
		{
			if (m_Rows != null && m_Rows.Count > 0)
			{
				this.ClearSelectedItemList();
			
				for (int i = 0; i < m_Rows.Count; i++)
				{
					RALVONOColumnCollection colColl = m_Rows[i];
					if (colColl.Count > 0)
					{
						SelectedColumnIndex = iCol;
						RALVONODataElement cellControl = colColl[iCol];
						if (bSelect == true)
						{
							cellControl.Selected = true;
							this.SelectedItemsList.Add(cellControl);
						}
					}
				}
				UpdateSelection();
			}
		}

		private void UpdateSelection()
		{
			if (CellSelectionChangedEventHandler != null)
				CellSelectionChangedEventHandler(this, null);
		}

		#endregion
		#endregion

		#region Event handlers for the CELLS
		private void OnCell_KeyDown(object sender, KeyEventArgs e)
		{
			// Only a press with Control as the sole modifier counts. Control with Shift leaves the
			// flag unchanged.
			if (e.Modifiers == Keys.Control)
				m_bControlKeyDown = true;
		}
		private void OnCell_KeyUp(object sender, KeyEventArgs e)
		{
			m_bControlKeyDown = false;
		}
		
		/// <summary>
		/// Runs when a cell reports itself selected and turns that into the grid-wide selection
		/// SelectionMode requires.
		/// </summary>
		private void OnCell_ItemSelectedEventHandler(object sender, EventArgs e)
		{
			RALVONODataElement dataElement = (RALVONODataElement)sender;
			switch (this.SelectionMode)
			{
				//
				// SINGLE CELL HAS FOCUS
				//
				case EnumGridSelectionMode.SingleSelect:
					// Deselects any header selection before the clicked cell becomes the only
					// selected item.
					if (YHeader.SelectedItem != null)
						YHeader.SelectedItem.Selected = false;
					if (XHeader.SelectedItem != null)
						XHeader.SelectedItem.Selected = false;

					ClearSelectedItemList();
					this.SelectedItemsList.Add(dataElement);
				
					UpdateSelection();
					break;
				//
				// MULTIPLE CELLS POSSIBLE
				//
				case EnumGridSelectionMode.MultiSelect:
					if (YHeader.SelectedItem != null)
						YHeader.SelectedItem.Selected = false;
					if (XHeader.SelectedItem != null)
						XHeader.SelectedItem.Selected = false;
					// While Control is held and something is already selected, the cell is added
					// to the selection. Otherwise it replaces the selection.
					if (m_bControlKeyDown == true && (SelectedItemsList.Count > 0))
					{
						this.SelectedItemsList.Add(dataElement);
						UpdateSelection();
					}
					else
					{
						ClearSelectedItemList();
						this.SelectedItemsList.Add(dataElement);
						UpdateSelection();
					}
					break;
				//
				// FULL ROW IS SELECTED
				//
				case EnumGridSelectionMode.FullRowSelect:
					// Clears, then SetRowSelectedState clears again and selects the whole row of
					// the clicked cell.
					ClearSelectedItemList();
					SelectedRowIndex = dataElement.RowIndex;
					SetRowSelectedState(SelectedRowIndex, true);
					UpdateSelection();
					break;

				//
				// FULL COLLUMN IS SELCTED
				//
				case EnumGridSelectionMode.FullColumnSelect:
					ClearSelectedItemList();
					SelectedColumnIndex = dataElement.ColumnIndex;
					SetColumnSelectedState(SelectedColumnIndex, true);
					UpdateSelection();
					break;

				//
				// NO SELECTION POSSIBLE
				//
				case EnumGridSelectionMode.None:
					// Refuses the selection by deselecting the cell and emptying the list.
					dataElement.Selected = false;
					ClearSelectedItemList();
					break;
				default:
					return;
			}
		}

		private void OnCell_ItemUnSelectedEventHandler(object sender, EventArgs e)
		{
			RALVONODataElement dataElement = (RALVONODataElement)sender;
			// The selection is emptied first. If a row or column header was active, it is
			// deselected and the cell that reported the deselection is selected again as the only
			// item.
			this.ClearSelectedItemList();
		
			if (YHeader.SelectedItem != null)
				if (YHeader.SelectedItem.Selected == true)
				{
					YHeader.SelectedItem.Selected = false;	
					dataElement.Selected = true;
					this.SelectedItemsList.Add(dataElement);
					UpdateSelection();
				}
			
			if (XHeader.SelectedItem != null)
				if (XHeader.SelectedItem.Selected == true)
				{
					XHeader.SelectedItem.Selected = false;	
					dataElement.Selected = true;
					this.SelectedItemsList.Add(dataElement);
					UpdateSelection();
				}
		}
			
		private void OnCell_TextChanged(object sender, EventArgs e)
		{
			RALVONODataElement cellControl = (RALVONODataElement)sender;
			// Sends row and column indices only. CreateCells, AddRow and AddColumn wire this
			// handler to their cells, so programmatic and interactive edits both raise it.
			RALVONOGridControl.CellActionEventArgs args = new RALVONOGridControl.CellActionEventArgs();
			args.iColumnIndex = cellControl.ColumnIndex;
			args.iRowIndex = cellControl.RowIndex;
			if (CellTextChangedEventHandler != null)
				CellTextChangedEventHandler(this, args);
		}

		private void OnCell_SizeChanged(object sender, EventArgs e)
		{
			// Passes the resized cell on as sender with the original event data.
			if (ItemDimensionChangedEventHandler != null)
				ItemDimensionChangedEventHandler(sender, e);
		}

		private void OnCell_ItemSaveLocationEventHandler(object sender, EventArgs e)
		{
			
		}
		#endregion

		#region Event handlers for the HEADER CONTROLS
		private void OnHeaderItemSelectedEventHandler(object sender, EventArgs e)
		{
			// Header clicks are ignored in full-row and full-column modes. Those modes select
			// through cell clicks instead.
			if (this.SelectionMode == EnumGridSelectionMode.FullColumnSelect || this.SelectionMode == EnumGridSelectionMode.FullRowSelect)
				return;

			RALVONOHeaderControl.HeaderEventArgs args = (RALVONOHeaderControl.HeaderEventArgs)e;
			if (args.eHeaderType == EnumHeaderType.xHeader)
			{
				// A column-header click clears any row-header highlight at SelectedRowIndex, then
				// selects the whole column. This indexes YHeader, so SelectedRowIndex has to be a
				// valid row.
				RALVONODataElement rHeader = (RALVONODataElement)YHeader.ElementList[SelectedRowIndex];
				rHeader.Selected = false;
				this.ClearSelectedItemList();

				SelectedColumnIndex = args.ItemIndex;
				SetColumnSelectedState(SelectedColumnIndex, true);
			}

			if (args.eHeaderType == EnumHeaderType.yHeader)
			{
				// A row-header click does the same in reverse, using SelectedColumnIndex as the
				// column-header index.
				RALVONODataElement cHeader = (RALVONODataElement)XHeader.ElementList[SelectedColumnIndex];
				cHeader.Selected = false;
				this.ClearSelectedItemList();

				SelectedRowIndex = args.ItemIndex;
				SetRowSelectedState(SelectedRowIndex, true);
			}
		}

		private void OnHeaderItemUnSelectedEventHandler(object sender, EventArgs e)
		{
			if (this.SelectionMode == EnumGridSelectionMode.FullColumnSelect || this.SelectionMode == EnumGridSelectionMode.FullRowSelect)
				return;
		
			// Deselecting either kind of header empties the cell selection.
			RALVONOHeaderControl.HeaderEventArgs args = (RALVONOHeaderControl.HeaderEventArgs)e;
			if (args.eHeaderType == EnumHeaderType.xHeader)
			{
				ClearSelectedItemList();
			}

			if (args.eHeaderType == EnumHeaderType.yHeader)
			{
				ClearSelectedItemList();
			}
		}

		private void OnChangedHeaderItemPositionEventHandler(object sender, EventArgs e)
		{
			// After a header has been moved or resized, the cells from that header's index onward
			// are re-laid out to match.
			RALVONOHeaderControl.HeaderEventArgs args = (RALVONOHeaderControl.HeaderEventArgs)e;
			if (args.eHeaderType == EnumHeaderType.xHeader)
			{
				this.RepositionCells_X(args.ItemIndex);
			}
			if (args.eHeaderType == EnumHeaderType.yHeader)
			{
				this.RepositionCells_Y(args.ItemIndex);
			}
		}

		private void OnChangingHeaderItemPositionEventHandler(object sender, EventArgs e)
		{
			RALVONOHeaderControl.HeaderEventArgs args = (RALVONOHeaderControl.HeaderEventArgs)e;
		}

		private void OnHeaderTextChangedEventHandler(object sender, EventArgs e)
		{

		}

		private void OnHeaderItemDoubleClickedEventHandler(object sender, EventArgs e)
		{
			RALVONOHeaderControl.HeaderEventArgs args = (RALVONOHeaderControl.HeaderEventArgs)e;

			// Only column headers sort. Double-clicking a row header does nothing.
			if (args.eHeaderType == EnumHeaderType.xHeader)
			{
				RALVONODataElement dataElement = (RALVONODataElement)XHeader.ElementList[args.ItemIndex];
				int iCol = args.ItemIndex;
				ArrayList ElementList = new ArrayList();
				ArrayList tmpList = new ArrayList();
				// After the sort call, the cell controls are read from ElementList in their new
				// order, using the header's LastSortState as direction and text comparison.
				ElementList = this.GetColumnElements(iCol);
				RALVONOQuickSort sort = new RALVONOQuickSort();
				sort.NumericCompare = false;
				sort.SortDirection = dataElement.LastSortState;
				sort.RALVONOInsertionSort(ElementList, 0, ElementList.Count-1);
				// The texts are copied into tmpList first because the sorted list holds the same
				// cell controls that are about to be overwritten. Writing directly would lose
				// texts not yet read.
				for (int i = 0; i < ElementList.Count; i++)
				{
					RALVONODataElement d = (RALVONODataElement)ElementList[i];
					tmpList.Add(d.Text);
				}
				// Only texts move. Cells stay where they are, so other columns are not reordered
				// along with this one. Every changed text raises CellTextChangedEventHandler.
				SetColumnElements(iCol, tmpList);

				// Switches the direction so that the next double-click sorts the opposite way:
				// descending becomes ascending, anything else becomes descending.
				if (dataElement.LastSortState == SortDirections.SortDescending)
					dataElement.LastSortState = SortDirections.SortAscending;
				else
					dataElement.LastSortState = SortDirections.SortDescending;
			
				Refresh();
			}
		}
		#endregion 

		#region EVENTS ON COLLECTION
		private void m_Rows_Inserted(int index, object value)
		{
		}
		private void m_Rows_Inserting(int index, object value)
		{
		}
		private void m_Rows_Removed(int index, object value)
		{
		}
		private void m_Rows_Removing(int index, object value)
		{
		}
		private void m_Rows_Cleared()
		{
		}
		private void m_Rows_Clearing()
		{
		}
		#endregion
	}
}
