/*
 * Implements one grid or header cell as a WinForms control that paints an optional left icon and
 * its text over a background color chosen by its selection and header state. A left click inside
 * the selection area toggles Selected and raises ItemSelected or ItemUnSelected. When
 * MouseResizeable is set, a header cell can be resized by dragging a 5 pixel grip strip along its
 * right edge (xHeader) or bottom edge (yHeader). MouseMove turns that drag into Width or Height
 * changes, raising PositionOrSizeChanging on each step, and MouseUp raises PositionOrSizeChanged.
 * Before a size change the cell raises ItemSaveLocation, which its own handler answers by copying
 * Location into LocationSaved. The StringFormat left by the last paint is reused on hover to
 * decide whether a tooltip with the full text is needed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Microsoft.Win32;
using VelmeTro.General;
using VelmeTro.SubControls;


namespace VelmeTro.GUI
{
	/// <summary>
	/// Place in a matrix comes from RowIndex and ColumnIndex; Value is kept apart from Text, so
	/// setting one never updates the other.
	/// </summary>
	internal class RALVONODataElement : System.Windows.Forms.Control, ILMSDataElement  
	{

		#region Members
		protected double m_Value;
        protected int m_iRow;
        protected int m_iColumn;
        /// <summary>
        /// Starts at -1; only the HeaderIndex setter changes it.
        /// </summary>
        protected int m_HeaderIndex = -1;
        protected bool m_bHighlight;
        protected bool m_bSelected;
        protected bool m_bIsHeader;
        protected bool m_bMouseResizable;
        protected Color m_ColorText;
        protected Color m_ColorSelText;
        protected Color m_Color;
        protected Color m_ColorSelected;
        protected Color m_ColorHeader;
        protected Color m_ColorSelectedHeader;
        /// <summary>
        /// Grip strip for mouse resizing, rebuilt by HeaderType and OnResize: 5 px wide at the
        /// right edge for xHeader, 5 px tall at the bottom for yHeader; for None it keeps its
        /// initial 10x10 square at the top-left corner.
        /// </summary>
        protected Rectangle rcSize;
        /// <summary>
        /// Area where a left click toggles selection: the whole client area for None, or the client
        /// area minus the grip strip for headers.
        /// </summary>
        protected Rectangle rcSelection;
        
        /// <summary>
        /// Screen position of the last mouse-down; MouseMove measures the drag against it and
        /// MouseUp resets it to (0,0).
        /// </summary>
        protected Point m_OldMousePos;
        protected Point m_SavedLocation;
        /// <summary>
        /// Size at the start of a resize drag; each MouseMove adds the total drag distance to this
        /// start size, not to the current size.
        /// </summary>
        protected int m_OldCellWidth;
        protected int m_OldCellHeight;
        private SortDirections m_LastSortDirection = SortDirections.SortDescending;
        private System.Windows.Forms.HorizontalAlignment m_ImageAlignment;
        private bool m_bWordWrap;
        private ContentAlignment m_TextAlignment = ContentAlignment.MiddleCenter;
        private Bitmap m_Image = null;
        private bool m_bUseTooltip;
        /// <summary>
        /// Text area from the last paint, i.e. the client rectangle minus any icon column;
        /// IsTextVisible reads it between paints.
        /// </summary>
        private Rectangle m_rectText;
        /// <summary>
        /// One instance shared by DrawCellText, which rewrites its alignment and wrap flags on
        /// every call, by IsTextVisible, which measures with whatever flags the last paint left,
        /// and by the TextFormat property.
        /// </summary>
        private StringFormat m_TextFormat;
        /// <summary>
        /// True only between a mouse-down on the grip of an xHeader or yHeader cell and the next
        /// mouse-up.
        /// </summary>
        private bool m_bResize;
        
        private int m_offset;
        
        protected System.Windows.Forms.ToolTip m_ToolTip;
        
        #endregion

        #region Constructors
        //Variables
        private EnumHeaderType eHeaderType;


        /// <summary>
        /// Sizes the cell one inch wide and a quarter inch tall at the screen DPI, e.g. 96 x 24
        /// pixels at 96 DPI; reading Handle creates the window handle so a Graphics can be obtained
        /// for the DPI values.
        /// </summary>
        public RALVONODataElement()
		{
			//
            // OnPaint optimization
            //
            SetStyle(ControlStyles.DoubleBuffer, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.UserPaint, true);

            m_TextFormat = new StringFormat();
            Graphics grCon;

            grCon = Graphics.FromHwnd(Handle);
            m_ToolTip = null;

            
            //Rectangles
            m_rectText = new Rectangle();
            
            //Definitions
            m_Value = 0;
            Width = (int)grCon.DpiX;
            this.Height = (int)(grCon.DpiY / 4);
            Text = m_Value.ToString();
            //Rectangles
            rcSize = new Rectangle(0, 0, 10, 10);
            rcSelection = new Rectangle();
            
            //flags
            m_bHighlight = true;
            UseTooltip = false;
            m_bIsHeader = false;
            // Set after Width and Height so that rcSelection, copied from ClientRectangle for
            // None, covers the initial size.
            HeaderType = EnumHeaderType.None;
            
            //methods
            Font = s_StaticFont8Reg;
            SetColorOptions();

            InstallStandardEvents();
		}
		             
		/// <summary>
		/// Same setup as the default constructor, plus row, column and initial text; Value stays 0
		/// whatever strValue holds.
		/// </summary>
		public RALVONODataElement(int iRow, int iCol, string strValue)
		{
			//
            // OnPaint optimization
            //
            SetStyle(ControlStyles.DoubleBuffer, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.UserPaint, true);

			Graphics grCon;
			grCon = Graphics.FromHwnd(this.Handle);
			m_rectText = new Rectangle();
			m_TextFormat = new StringFormat();
			Width = (int)grCon.DpiX;
			Height = (int)(grCon.DpiY / 4);
			Text = strValue;
			BackColor = RALVONOColor.White;

			//flags
			m_bHighlight = true;
			UseTooltip = false;
			m_bIsHeader = false;
            //methods
            rcSize = new Rectangle(0, 0, 10, 10);
            rcSelection = new Rectangle();
            HeaderType = EnumHeaderType.None;
            m_iRow = iRow;
			m_iColumn = iCol;
			Font = s_StaticFont8Reg;
			SetColorOptions();
			InstallStandardEvents();
		}         
		#endregion

		#region Dependencies
		/// <summary>
		/// Picks the palette for the current Enabled state; it runs from both constructors and from
		/// OnEnabledChanged. m_Color is assigned before BackColor reads ColorBack, so the
		/// background takes the new value.
		/// </summary>
		private void SetColorOptions()
		{
			RALVONOColor color = new RALVONOColor( Enabled );

			m_Color         = color.GetWhite();
            this.BackColor = this.ColorBack;
            m_ColorSelected = color.GetCoralRed();
			m_ColorText     = color.GetBlack();
            m_ColorHeader   = color.GetGrayWhite();
            m_ColorSelectedHeader = color.GetAgateGray();
			m_ColorSelText  = color.GetWhite();
			this.Invalidate();
		}

		/// <summary>
		/// The cell subscribes to its own ItemSaveLocation event, so every SaveLocation call
		/// updates LocationSaved even when no outside listener is attached.
		/// </summary>
		private void InstallStandardEvents()
		{
			MouseDown += new MouseEventHandler(this.DataElement_MouseDown);
            this.MouseMove +=new MouseEventHandler(RALVONODataElement_MouseMove);
            this.MouseUp +=new MouseEventHandler(RALVONODataElement_MouseUp);
            this.MouseHover +=new EventHandler(RALVONODataElement_MouseHover);
            ItemSaveLocationEventHandler +=new EventHandler(RALVONODataElement_ItemSaveLocationEventHandler);
		}

		/// <summary>
		/// The null check covers the case where every handler, the cell's own included, has been
		/// removed.
		/// </summary>
		private void SaveLocation(bool bSave)
		{
			if (this.m_ItemSaveLocation != null)
			{
				ItemSaveStateArgs args = new ItemSaveStateArgs();
				args.bSaveState = bSave;

				m_ItemSaveLocation(this, args);
			}
		}

		/// <summary>
		/// Text counts as visible only when the last text area minus padding is strictly larger in
		/// both directions than the measured text. Example: a 96 x 24 area leaves 92 x 20, so text
		/// measuring 100 x 14 is reported as hidden and MouseHover shows the tooltip.
		/// </summary>
		private bool IsTextVisible()
		{
			bool bVisible = true;
			SizeF textLength;

			SizeF atualSize = new SizeF(this.m_rectText.Width - (this.CellPaddingSize * 2), this.m_rectText.Height - (this.CellPaddingSize * 2));			

			Graphics grCon = Graphics.FromHwnd(this.Handle);
			
			textLength = grCon.MeasureString(this.Text, this.Font, new Point(this.CellPaddingSize, this.CellPaddingSize), m_TextFormat);
			grCon.Dispose();

			if (!(atualSize.Width > textLength.Width) || !(atualSize.Height > textLength.Height))
			{
				bVisible = false;
			}

			return bVisible;
		}
		 
		#endregion

		#region Events
		/// <summary>
		/// Backing delegates for the custom event accessors; each add and remove is marked
		/// Synchronized, so it holds a lock on this instance while the delegate is combined or
		/// removed.
		/// </summary>
		private System.EventHandler m_ItemSelected = null;
		private System.EventHandler m_ItemUnSelected = null;
		private System.EventHandler m_PositionOrSizeChanging = null;
		private System.EventHandler m_PositionOrSizeChanged = null;
		private System.EventHandler m_ItemSaveLocation = null;

		[Browsable(true) , Category("Action") , Description("Occurs when the control is selected")]
		public event EventHandler ItemSelectedEventHandler
		{
			 [MethodImpl(MethodImplOptions.Synchronized)]
			 add {m_ItemSelected += value;}
			 [MethodImpl(MethodImplOptions.Synchronized)] 	
			 remove {m_ItemSelected -= value;}
		}

		[Browsable(true) , Category("Action") , Description("Occurs when the control is deselected")]
		public event EventHandler ItemUnSelectedEventHandler
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add {m_ItemUnSelected += value;}
			[MethodImpl(MethodImplOptions.Synchronized)] 	
			remove {m_ItemUnSelected -= value;}
		}
		
		[Browsable(true) , Category("Action") , Description("Occurs when position or size is changing")]
		public event EventHandler PositionOrSizeChangingEventHandler
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add {m_PositionOrSizeChanging += value;}
			[MethodImpl(MethodImplOptions.Synchronized)] 	
			remove {m_PositionOrSizeChanging -= value;}
		}

		[Browsable(true) , Category("Action") , Description("Occurs when position or size changed")]
		public event EventHandler PositionOrSizeChangedEventHandler
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add {m_PositionOrSizeChanged += value;}
			[MethodImpl(MethodImplOptions.Synchronized)] 	
			remove {m_PositionOrSizeChanged -= value;}
		}

		[Browsable(false)]
		public event EventHandler ItemSaveLocationEventHandler
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add {m_ItemSaveLocation += value;}
			[MethodImpl(MethodImplOptions.Synchronized)] 	
			remove {m_ItemSaveLocation -= value;}
		}
		#endregion

		#region Functions

		/// <summary>
		/// Returns the rectangle left over for text. An image plus padding that does not fit leaves
		/// the cell unchanged and undrawn. Example for Left with cell (0,0,96,24), a 16x16 image
		/// and padding 2: widthImg and heightImg are 20, the image goes to (2,4), and the result is
		/// (20,0,76,24). Center uses the whole cell, and Right trims widthImg from the right end.
		/// </summary>
		public virtual Rectangle DrawCellGraphic(Graphics graphicsCell, Rectangle rectCell, Image img, HorizontalAlignment alignment)
		{
			int heightImg = img.Height + (CellPaddingSize * 2);
			int xImg, yImg;
			int widthImg = img.Width + (CellPaddingSize * 2);

			//Se o tamanho é maior que o da célula, não faz nada.
			if( (widthImg > rectCell.Width) || (heightImg > rectCell.Height))
				return rectCell;

			if (alignment == HorizontalAlignment.Left)
			{
				yImg = rectCell.Y + CellPaddingSize + (rectCell.Height-heightImg)/2;
				xImg = rectCell.X + CellPaddingSize;
				graphicsCell.DrawImage(img, xImg, yImg);
				rectCell.Width -= img.Width + (CellPaddingSize * 2);
				rectCell.X += widthImg;
			}
			else if (alignment == HorizontalAlignment.Center)
			{
				yImg = rectCell.Y + CellPaddingSize + (rectCell.Height-heightImg)/2;
				xImg = rectCell.X + CellPaddingSize + (rectCell.Width-widthImg)/2;
				graphicsCell.DrawImage(img, xImg, yImg);
				rectCell.Width = 0;     //não tem mais texto.
			}
			else if (alignment == HorizontalAlignment.Right)
			{
				yImg = rectCell.Y + CellPaddingSize + (rectCell.Height-heightImg)/2;
				xImg = rectCell.Right - widthImg;
				graphicsCell.DrawImage(img, xImg, yImg);
				rectCell.Width -= widthImg;
			}
			
			return rectCell;
		}

        /// <summary>
        /// Draws the text inside rectCell. Without word wrap, text wider than the cell minus
        /// padding is cut short by StringHelpers.TruncateString before it is drawn.
        /// </summary>
        public virtual void DrawCellText(
				Graphics graphicsCell, Rectangle rectCell, string strCellText, 
				ContentAlignment alignment, Color textColor, bool bSelected,bool bWordWrap)
		{
			// Room for text is the cell width minus padding on both sides, e.g. 76 - 4 = 72 after
			// a 16 px icon in a 96 px cell; only a measured width above this leads to truncation.
			int cellWidth = rectCell.Width - (CellPaddingSize * 2);
			SolidBrush brushText;
			brushText = new SolidBrush(textColor);
						
			// These fields of the shared format are overwritten on every call, so values set
			// through TextFormat last only until the next paint.
			m_TextFormat.Alignment = StringHelpers.ConvertContentAlignmentToHorizontalStringAlignment(alignment);
			m_TextFormat.LineAlignment = StringHelpers.ConvertContentAlignmentToVerticalStringAlignment(alignment);

			SizeF sf;
		    
		    // Text is drawn with FontHelper.F02_Medium, not with the control's Font property.
		    Font font = VelmeTro.General.FontHelper.F02_Medium;
		    
		    using (font)
		    {
				if (bWordWrap)
				{
					// Clearing the flags lets DrawString wrap inside rectCell; no truncation is
					// done in this mode.
					m_TextFormat.FormatFlags = 0;
					sf = graphicsCell.MeasureString(strCellText, font, new Point(this.CellPaddingSize, this.CellPaddingSize), m_TextFormat);
				}
				else
				{
					m_TextFormat.FormatFlags = StringFormatFlags.NoWrap;
					sf = graphicsCell.MeasureString(strCellText, font, new Point(this.CellPaddingSize, this.CellPaddingSize), m_TextFormat);
					
					if (sf.Width > cellWidth)
					{
						strCellText = StringHelpers.TruncateString(strCellText, cellWidth, graphicsCell, font);
					}
				}

				graphicsCell.DrawString(strCellText, font, brushText, rectCell, m_TextFormat);
		    }
			brushText.Dispose();
		}
		#endregion

		#region Draw 

		/// <summary>
		/// The background comes from BackColor, which Selected and IsHeaderElement switch; this
		/// override only lays out the icon and text. m_rectText is reset to the full client area on
		/// each paint before the icon column is cut from it.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint (e);
			
			RALVONOColor ralvonoColor = new RALVONOColor(Enabled);
			
			Graphics graphicsCell = e.Graphics;
			//smoothing
			VelmeTro.General.FontHelper.ApplyTextHints(graphicsCell);
			
			m_rectText.Location = new Point(this.ClientRectangle.X, this.ClientRectangle.Y);
			m_rectText.Size = new Size(this.ClientRectangle.Width, ClientRectangle.Height);
			
			if (this.IconImage != null)
			{
				// The icon is always placed at the left here, and the returned rectangle is the
				// space to its right.
				m_rectText = DrawCellGraphic(graphicsCell, m_rectText, this.IconImage, HorizontalAlignment.Left);
			}
			// Selection only changes the text color here; the selected background is already in
			// BackColor.
			if (Selected == true)
			{
				DrawCellText(
					graphicsCell, m_rectText, this.Text, 
					this.TextAlignment, this.ColorSelText,false, WordWrap);
			}
			else
			{
				DrawCellText(
					graphicsCell, m_rectText, this.Text, 
					this.TextAlignment, this.ColorText, false, WordWrap);
			}
		}

		#endregion

		#region OverridenEvents

		protected override void OnEnabledChanged(EventArgs e)
		{
			base.OnEnabledChanged (e);
			SetColorOptions();
		}

		/// <summary>
		/// Keeps the grip strip and selection area matched to the new size with the same rules as
		/// the HeaderType setter; e.g. an xHeader resized to 120 x 24 gets rcSize (115,0,5,24) and
		/// a selection width of 115.
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);
			if (HeaderType == EnumHeaderType.xHeader)
			{
				rcSize.Location = new Point(this.ClientRectangle.Right - 5, this.ClientRectangle.Top);
				rcSize.Size = new Size(5, this.ClientRectangle.Height);
				rcSelection.Width = (this.Width - rcSize.Width);
			}
			if (HeaderType == EnumHeaderType.yHeader)
			{
				rcSize.Location = new Point(this.ClientRectangle.Left, this.ClientRectangle.Bottom - 5);
				rcSize.Size = new Size(Width, 5);
				rcSelection.Height = this.Height - rcSize.Height;
			}
			if (HeaderType == EnumHeaderType.None)
			{
				rcSelection = ClientRectangle;
			}
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged (e);
		}
		#endregion

		#region Properties

		/// <summary>
		/// Dragging the grip resizes only when this is true, HeaderType is xHeader or yHeader and
		/// IsHeaderElement is set.
		/// </summary>
		[Browsable(false)]
		public bool MouseResizeable
		{
			get { return m_bMouseResizable; }
			set { m_bMouseResizable = value; }
		}
		
        /// <summary>
        /// Comportamento especial... Forçando o semi-forçando o tamanho da célula atribuindo o tamanho da coluna
        /// </summary>
        [Browsable(false)]
        public int WidthCell
        {
            get
            {
                return this.Width;
            }
            set
            {
                // Acts only on a real change: the location is saved first, Offset records the
                // difference (96 to 120 gives 24), and PositionOrSizeChanged is raised after Width
                // is set. Offset is not cleared afterwards.
                if (value != this.Width)
                {
                    this.SaveLocation(true);
                    this.Offset = value - this.Width;
                    this.Width = value;

                    if (this.m_PositionOrSizeChanged != null)
                    {
                        m_PositionOrSizeChanged(this, new EventArgs());
                    }
                }
            }
        }
	    /// <summary>
        /// Brincadeira de mal gosto, mas por causa do rectangulo ficar desatualizado afetando o SaveLocation
        /// e a sua atualização que seria feita no OnSizeChanged, foi inventado este evento que cuida da atualização
        /// antes do SaveLocation.
        /// </summary>
        [Browsable(false)]
        public int HeightCell
        {
            get
            {
                return this.Height;
            }
            set
            {
                // Same sequence as WidthCell, applied to Height.
                if (value != this.Height)
                {
                    this.SaveLocation(true);
                    this.Offset = value - this.Height;
                    this.Height = value;

                    if (this.m_PositionOrSizeChanged != null)
                    {
                        m_PositionOrSizeChanged(this, new EventArgs());
                    }
                }
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Description("Last time sort was done, which direction.")]
        public SortDirections LastSortState
        {
            set
            {
                m_LastSortDirection = value;
            }
            get
            {
                return m_LastSortDirection;
            }
        }

		[Browsable(false)]
		public string CellText
		{
			get { return this.Text; }
			set { this.Text = value; }
		}

		[Browsable(false)]
		public EnumHeaderType HeaderType
		{
			get { return eHeaderType; }
			set 
			{
				// Rebuilds rcSize and rcSelection for the new kind; e.g. a 96 x 24 yHeader gets
				// rcSize (0,19,96,5) and a selection height of 19, while None makes the whole
				// client area selectable.
				eHeaderType = value; 
				if (HeaderType == EnumHeaderType.xHeader)
				{
					rcSize.Location = new Point(this.ClientRectangle.Right - 5, this.ClientRectangle.Top);
					rcSize.Size =  new Size(5, this.ClientRectangle.Height);
					rcSelection.Width = (this.Width - rcSize.Width);
				}
				if (HeaderType == EnumHeaderType.yHeader)
				{
					rcSize.Location = new Point(this.ClientRectangle.Left, this.ClientRectangle.Bottom -5);
					rcSize.Size = new Size(Width, 5);
					rcSelection.Height = this.Height - rcSize.Height;
				}
                if (HeaderType == EnumHeaderType.None)
                {
                    rcSelection = ClientRectangle;
                }
			}
		}

		[Browsable(false)]
		public Point LocationSaved
		{
			get { return m_SavedLocation; }
			set { m_SavedLocation = value; }
		}

        /// <summary>
        /// Stored only; setting it neither changes Text nor repaints.
        /// </summary>
        [Category("RALVONOOptions")]
		[Browsable(false)]
		[Description(" The value of the data element")]
		public double Value
		{
			get{return m_Value;}
			set{m_Value = value;}
		}

		[Category("RALVONOOptions")]
		[Browsable(false)]
		[Description(" The row index in a matrix")]
		public int RowIndex
		{
			get{return m_iRow;}
			set{m_iRow = value;}
		}

        [Category("RALVONOOptions")]
		[Browsable(false)]
		[Description(" The column index in a matrix")]
		public int ColumnIndex
		{
			get{return m_iColumn;}
			set{m_iColumn = value;}
		}

		[Category("RALVONOOptions")]
		[Browsable(false)]
		[Description(" The index of the data element when used in a header control")]
		public int HeaderIndex
		{
			get{return m_HeaderIndex;}
			set{m_HeaderIndex = value;}
		}

		[Category("RALVONOOptions")]
		[Browsable(false)]
		[Description("Indicates wether the control is highlighted or not")]
		public bool Highlighted
		{
			get{return m_bHighlight;}
			set{m_bHighlight = value;}	
		}

		[Category("RALVONOOptions")]
		[Browsable(false)]
		[Description("Indicates wether the control is part of a header control")]
		public bool IsHeaderElement
		{
			get{return m_bIsHeader;}
			set
			{
				// Setting true switches BackColor to ColorHeader at once; setting false keeps the
				// current BackColor until Selected is next assigned.
				m_bIsHeader = value;
				if (value)
				{
					this.BackColor = ColorHeader;
				}
			}	
		}

		[Category("RALVONOOptions")]
		[Browsable(false)]
		[Description("Indicates wether a tooltip is shown or not when text can not be displayed with its full size")]
		public bool UseTooltip
		{
			get{return m_bUseTooltip;}
			// The tooltip gets built on first use with 5000, 300 and 500 millisecond delays.
			// Turning the option off disposes it and clears the reference, so MouseHover skips it
			// and turning it on again builds a new one.
			set
			{
				m_bUseTooltip = value;
				if (value)
				{
					if (m_ToolTip == null)
					{
						m_ToolTip = new ToolTip();
						m_ToolTip.AutoPopDelay = 5000;
						m_ToolTip.InitialDelay = 300;
						m_ToolTip.ReshowDelay = 500;
					}
				}
				else if (m_ToolTip != null)
				{
					m_ToolTip.Dispose();
					m_ToolTip = null;
				}
			}	
		}

		/// <summary>
		/// Signed pixel change of the current or last resize. During a drag it is the total
		/// distance from the mouse-down point, so PositionOrSizeChanging listeners can read it.
		/// MouseUp clears it to 0 after raising PositionOrSizeChanged.
		/// </summary>
		[Category("RALVONOOptions")]
		[Browsable(false)]
		[Description("The amount of pixel the control's size changed")]
		public int Offset
		{
			get{return m_offset;}
			set{m_offset = value;}
		}

		[Category("RALVONOOptions")]
		[Browsable(false)]
		[Description("Sets the string format options")]
		public StringFormat TextFormat
		{
			get {return m_TextFormat;}
			set{m_TextFormat = value;}
		}

		[Category("RALVONOOptions")]
		[Browsable(false)]
		[Description("Backround color of control")]
		public Color ColorBack
		{
			get {return m_Color;}
			// Invalidate repaints, but BackColor takes this value only when Selected is set to
			// false on a non-header cell.
			set {m_Color = value; Invalidate();}
		}

		[Category("RALVONOOptions")]
		[Browsable(false)]
		[Description("The color of the element when it is selected")]
		public Color ColorSelected
		{
			get { return m_ColorSelected; }
			set { m_ColorSelected = value; }
		}

		[Category("RALVONOOptions")]
		[Browsable(false)]
		[Description("Sets the text color")]
		public Color ColorText
		{
			get { return m_ColorText; }
			set { m_ColorText = value; Invalidate(); }
		}

		[Category("RALVONOOptions")]
		[Browsable(false)]
		[Description("Sets the color of the element which is used when the element is part of a header")]
		public Color ColorHeader
		{
			get { return m_ColorHeader; }
			set 
			{
				// BackColor takes this value when IsHeaderElement is set true or when Selected is
				// set to false on a header cell.
				m_ColorHeader = value;
				Invalidate();	
			}
		}

		[Category("RALVONOOptions")]
		[Browsable(false)]
		[Description("Sets the color of the text when element is in selected state")]
		public Color ColorSelText
		{
			get { return m_ColorSelText; }
			set { m_ColorSelText = value; Invalidate();} 
		}

		[Category("RALVONOOptions")]
		[Browsable(false)]
		[Description("Sets the selection color when the element is part of a header")]
		public Color ColorSelectedHeader
		{
			get { return m_ColorSelectedHeader; }
			set { m_ColorSelectedHeader = value; }
		}

		[Browsable(false)]
		public bool Selected
		{
			set
			{
				// The flag is always stored, but with Highlighted false a selected cell keeps its
				// current BackColor; deselecting always restores the header or plain background.
				m_bSelected = value;
				if (value)
				{
					if (Highlighted)
					{
						if (IsHeaderElement)
						{
							BackColor = ColorSelectedHeader;
						}
						else
						{
							BackColor = ColorSelected;
						}
					}
				}
				else
				{
					if (IsHeaderElement)
					{
						BackColor = ColorHeader;
					}
					else
					{
						BackColor = ColorBack;
					}
				}
			}
			get{return m_bSelected;}
		}
		
        /// <summary>
        /// The image that shows up in the cell
        /// </summary>
        [Browsable(false)]
        public Bitmap IconImage
        {
            set
            {
                m_Image = value;
                Invalidate();
            }
            get { return m_Image; }
        }

        /// <summary>
        /// Sub Item Image Alignment
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        [Category("RALVONOOptions")]
        [Description("Image info for the sub item.")]
        public HorizontalAlignment ImageAlignment
        {
            get { return m_ImageAlignment; }
            set
            {
                if (m_ImageAlignment != value)
                    m_ImageAlignment = value;
            }
        }

        [Browsable(true)]
        [Description("Text alignment inside column header.")]
        public ContentAlignment TextAlignment
        {
            set { m_TextAlignment = value; }
            get { return m_TextAlignment; }
        }

        [Description("Cell padding area")]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public System.Int32 CellPaddingSize
        {
            get
            {
                // Fixed at 2 pixels and subtracted on both sides in every layout step, so an image
                // or text needs 4 pixels more than its own size.
                return 2;
            }
        }

        [Browsable(false)]
		public bool WordWrap
		{
			set
			{
				this.m_bWordWrap = value;
				// Outside design mode nothing is repainted here; the new mode shows at the next
				// paint.
				if (this.DesignMode && this.Parent != null)
					this.Parent.Invalidate(true);
			}
			get{return m_bWordWrap;}
		}
		#endregion
	
		#region Events
		private void DataElement_MouseDown(object sender, MouseEventArgs e)
		{
			RALVONOColor ralvonoColor = new RALVONOColor(this.Enabled);

			Point mousePos = new Point(e.X, e.Y);

			// Capture keeps mouse moves coming to this cell during a drag even after the pointer
			// leaves it.
			this.Capture = true;
			this.Focus();

			//Used as help on mouse moves
			m_OldMousePos = PointToScreen(new Point(e.X, e.Y));
			#region Left button click
			if(e.Button == MouseButtons.Left)
			{
				//If resizing the column or row size
				if ((rcSize.Contains(mousePos)) && (MouseResizeable))
				{
					if (HeaderType == EnumHeaderType.xHeader)
					{
						m_OldCellWidth = this.Width;
						m_bResize      = true;
					}
					if ((HeaderType == EnumHeaderType.yHeader) && (MouseResizeable))
					{
						m_OldCellHeight = this.Height;
						m_bResize       = true;
					}
					// Saved before any size change, so LocationSaved holds the position from
					// before the drag.
					this.SaveLocation(true);
				}
				
				//If deselecting or selecting an item in 
				//the area which is not concerned by mouse resizing action.
				if (rcSelection.Contains(mousePos))
				{
					if (Selected == true)
					{
						Selected = false;
						if (m_ItemUnSelected != null)
						{
							// Handlers receive null instead of an EventArgs instance, here and for
							// ItemSelected.
							m_ItemUnSelected(this, null);
						}
					}
					else
					{
						Selected = true;
						if (m_ItemSelected != null)
						{
							m_ItemSelected(this, null);
						}
					}
				}

			}
			#endregion
		}
		/// <summary>
		/// Works only for header cells. It updates the cursor over the grip, and while the left
		/// button is down during a resize it sets the new size from the drag distance in screen
		/// coordinates. Screen coordinates keep the delta independent of the cell's own client
		/// origin.
		/// </summary>
		private void RALVONODataElement_MouseMove(object sender, MouseEventArgs e)
		{	

			Point pntTemp;
			Point mousePosScreen;
			
			pntTemp = new Point(e.X, e.Y);

			mousePosScreen = PointToScreen(pntTemp);
			if (IsHeaderElement)
			{
				//Show the resize cursor on the columns or rows
				if (rcSize.Contains(new Point(e.X, e.Y)) && (MouseResizeable))
				{
					if (eHeaderType == EnumHeaderType.xHeader)
					{
						Cursor = Cursors.VSplit;
					}
					if (eHeaderType == EnumHeaderType.yHeader)
					{
						Cursor = Cursors.HSplit;
					}
				}
				else
				{
					Cursor = Cursors.Arrow;
				}
				
				if (e.Button != MouseButtons.Left) //monitoring down the left click
					return;
				
				if(m_bResize)
				{
					if (eHeaderType == EnumHeaderType.xHeader)
					{
						// Example: start width 96 and the mouse moved 30 px left gives Offset -30
						// and a new width of 66; a move of 91 px left gives exactly 5, which is
						// applied with Offset reported as 0.
						Offset = mousePosScreen.X - m_OldMousePos.X;
						int newWidth = m_OldCellWidth + Offset;
						// 5 pixels is the smallest width a drag can produce, and an unchanged
						// width raises no event.
						if ((newWidth >= 5) && (newWidth != m_OldCellWidth))
						{
							Width = newWidth;
							if (newWidth == 5)
							{
								Offset = 0;
							}
							if (this.m_PositionOrSizeChanging != null)
							{
								m_PositionOrSizeChanging(this, new EventArgs());
							}
						}
					}
					// Unlike the width case, an unchanged height is still applied and raises
					// PositionOrSizeChanging, and Offset is kept at the 5 pixel minimum.
					if (eHeaderType == EnumHeaderType.yHeader)
					{
						this.Offset = mousePosScreen.Y - m_OldMousePos.Y;
						int newHeight = m_OldCellHeight + this.Offset;
						if (newHeight >= 5)
						{
							Height = newHeight;
							if (this.m_PositionOrSizeChanging != null)
							{
								m_PositionOrSizeChanging(this, new EventArgs());
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Ends a drag: capture is released, PositionOrSizeChanged is raised while Offset still
		/// holds the final distance, the parent is repainted, and Offset is then cleared to 0.
		/// </summary>
		private void RALVONODataElement_MouseUp(object sender, MouseEventArgs e)
		{
			
			m_OldMousePos = new Point(0, 0);
			this.Capture = false;

			if (m_bResize)
			{
				m_bResize = false;

				if (this.m_PositionOrSizeChanged != null)
				{
					m_PositionOrSizeChanged(this, new EventArgs());
				}
				this.Parent.Refresh();
			}
			Offset = 0;
		}
		#endregion
		
		#region Handlers

		/// <summary>
		/// Only acts when UseTooltip has created the tooltip; it shows the full Text when
		/// IsTextVisible reports that the text does not fit, and otherwise deactivates the tip.
		/// </summary>
		private void RALVONODataElement_MouseHover(object sender, EventArgs e)
		{
			if (m_ToolTip != null)
			{
				if (!IsTextVisible())
				{
					m_ToolTip.Active = true;
					m_ToolTip.SetToolTip(this, Text);
				}
				else
				{
					m_ToolTip.Active = false;
				}
			}
		}

		/// <summary>
		/// Copies the current Location into LocationSaved; SaveLocation reaches this handler
		/// through the subscription made in InstallStandardEvents.
		/// </summary>
		private void RALVONODataElement_ItemSaveLocationEventHandler(object sender, EventArgs e)
		{
			ItemSaveStateArgs Specs = (ItemSaveStateArgs)e;

			if (Specs.bSaveState)
			{
				m_SavedLocation = this.Location;
			}
			else
			{
				m_SavedLocation = Location;
			}
		}
		#endregion

		 
		//Class
		#region Class ItemSaveSaveStateArgs
		/// <summary>
		/// Arguments for saving the location state.
		/// This is for the RALVONODataElement control usage.
		/// </summary>
		public class ItemSaveStateArgs : System.EventArgs
		{ 
			/// <summary>
			/// Set by SaveLocation; every call in this class passes true.
			/// </summary>
			public bool bSaveState;

			public ItemSaveStateArgs()
			{
			}
		}
		#endregion
		 
        #region Static DefaultSettings

        //must be initialized before the constructor is called
        private static Font s_StaticFont8Reg = VelmeTro.General.FontHelper.GetUnivers57Font(8f, FontStyle.Regular);
    

        #endregion

    }
}
