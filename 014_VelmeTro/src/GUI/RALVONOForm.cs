/*
 * Implements a borderless form that draws its own rounded body, a caption strip with a title and
 * separator line, three 12x12 picture-box buttons for minimize, maximize and close, and a corner
 * grip for resizing. The constructor builds the buttons and sets sizes, fonts and colors. Load and
 * Resize rebuild the rounded window Region and the path that OnPaint later reads back through
 * GetPath. The form's mouse handlers share mouseOffset, DragState, ResizeState and Capture to move
 * the form by its caption or resize it by the grip. The shadow is hidden while either gesture runs
 * and shown again on release.
 */
#region using

using System;
using System.Drawing;
using System.Drawing.Drawing2D;

using System.ComponentModel;
using System.Windows.Forms;

using VelmeTro.General;
using VelmeTro.SubControls;
using VelmeTro.Drawing;

#endregion

namespace VelmeTro.GUI
{
    [ToolboxItem(true)]   
    public class RALVONOForm : ShadowedWindow
    {
        #region Member -----------------------------------------------------------------------------------------------



        /// <summary>
        /// Backing store for this class's own Font property. Assigning Font inside this class
        /// stores the value here and invalidates; it does not set the base Form font.
        /// </summary>
        protected Font m_Font;
        /// <summary>
        /// Caption strip height in pixels, 20 after construction. It sets the separator line's y,
        /// the caption region height (19), the title height (18) and the 30-pixel minimum form
        /// height.
        /// </summary>
        protected int m_CaptionHeight;
        /// <summary>
        /// Holds the negated client point of the left-button press. During a drag it is added to
        /// the screen mouse position to get the new Location. Example: pressed at (40, 8) with the
        /// pointer now at screen (500, 300) gives Location (460, 292).
        /// </summary>
        protected Point mouseOffset = new Point(0, 0);

        /// <summary>
        /// Top-rounded region of the caption strip, rebuilt by CreateWindowRegion.
        /// </summary>
        protected Region CaptionRegion;
        /// <summary>
        /// Corner radius for the window path, the Region and the painted outline; the constructor
        /// sets it to 20.
        /// </summary>
        protected int    m_nRadius;

        /// <summary>
        /// Horizontal gap in pixels between the buttons and between the close button and the right
        /// edge; 5 once the constructor has run.
        /// </summary>
        protected int cxSpace;
        /// <summary>
        /// Title StringFormat, rebuilt on every paint.
        /// </summary>
        protected StringFormat sf;

        protected Color m_TransparentColor;
        /// <summary>
        /// Title layout box, recomputed in OnPaint from the alignment and the first visible button.
        /// </summary>
        protected Rectangle RectCaptionText;
        /// <summary>
        /// The 15x15 grip hit area at the bottom-right, in form coordinates.
        /// </summary>
        protected Rectangle ResizeRect;
        /// <summary>
        /// Caption hit area for dragging: the full client width and a fixed 20 pixels high.
        /// </summary>
        protected Rectangle CaptionRect;

        /// <summary>
        /// True from a left press inside CaptionRect until the left button is released.
        /// </summary>
        protected bool DragState;
        protected bool ResizeState;
        /// <summary>
        /// Chooses the white highlight outline on the grip in OnPaint; MouseMove sets and clears
        /// it.
        /// </summary>
        protected bool ResizeCaptured;
        /// <summary>
        /// Backing field of Resizeable.
        /// </summary>
        protected bool m_bResize;
        /// <summary>
        /// Minimum width computed in the constructor from the button width and the font size.
        /// </summary>
        protected int MinWidth;

        private   bool m_bUseBackColor;
        

        /// <summary>
        /// Picture boxes used as caption buttons; each draws its own glyph in its Paint handler.
        /// </summary>
        protected PictureBox MinimizeBtnBox;
        protected PictureBox MaximizeBtnBox;
        protected PictureBox CloseBtnBox;
        protected StringAlignment m_CaptionTextStringAlignment;
        protected StringAlignment m_CaptionTextLineAlignment;
        protected Font FontCaptionText;
        /// <summary>
        /// Backing field of DrawCaptionLine; true by default, so the separator line is drawn.
        /// </summary>
        private   bool m_bCaptionLine = true;
        /// <summary>
        /// Menu shown on right-button release; no menu is shown while it is null.
        /// </summary>
        private   RALVONOContextMenu    m_ContextMenu;


        #endregion


        #region Init -------------------------------------------------------------------------------------------------


        /// <summary>
        /// Initialize all icons on the RALVONO Form. 
        /// </summary>
        protected void CreateFormIcons()
        {            

            //button sets for min,max and close; 
            MinimizeBtnBox = new PictureBox();
            // The three boxes must exist before the constructor sets CloseButton, MaximizeButton
            // and MinimizeButton, which write to them.
            MaximizeBtnBox = new PictureBox();
            CloseBtnBox    = new PictureBox();

            
            // Top and Right anchoring keeps the buttons at the right edge between the explicit
            // re-layouts in RALVONOForm_Resize.
            CloseBtnBox.Anchor = AnchorStyles.Top | AnchorStyles.Right;            
            CloseBtnBox.Cursor = Cursors.Hand;
            // Close button x is the client width minus cxSpace minus 16, and y is 5. Example:
            // width 300 and cxSpace 5 give (279, 5).
            CloseBtnBox.Location = new Point(this.ClientRectangle.Width - cxSpace - 16, this.ClientRectangle.Top + 5);
            CloseBtnBox.Name = "CloseBtnBox";
            CloseBtnBox.Size = new Size(12, 12);
            CloseBtnBox.SizeMode = PictureBoxSizeMode.StretchImage;
            CloseBtnBox.TabIndex = 6;
            CloseBtnBox.TabStop = false;
            CloseBtnBox.Click +=  new EventHandler(CloseBtnBox_Click);
            CloseBtnBox.MouseMove += new MouseEventHandler(CloseBtnBox_MouseMove);
            CloseBtnBox.MouseLeave +=new EventHandler(CloseBtnBox_MouseLeave);
            CloseBtnBox.Paint += new PaintEventHandler(CloseBtnBox_Paint);

            //
            MaximizeBtnBox.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            // Uses MaximizeBtnBox.Width before its Size is set on the next lines, so this offset
            // comes from the default PictureBox width. Resize later lays the button out again at
            // 12 pixels.
            MaximizeBtnBox.Location = new Point(CloseBtnBox.Left - cxSpace - MaximizeBtnBox.Width, this.ClientRectangle.Top + 5);
            MaximizeBtnBox.Name = "MaximizeBtnBox";
            MaximizeBtnBox.Size = new Size(12, 12);
            MaximizeBtnBox.SizeMode = PictureBoxSizeMode.StretchImage;
            MaximizeBtnBox.TabIndex = 5;
            MaximizeBtnBox.TabStop = false;             
            MaximizeBtnBox.Click += new EventHandler(MaximizeBtnBox_Click);
            MaximizeBtnBox.MouseMove += new MouseEventHandler(MaximizeBtnBox_MouseMove);
            MaximizeBtnBox.MouseLeave +=new EventHandler(MaximizeBtnBox_MouseLeave);
            MaximizeBtnBox.Paint += new PaintEventHandler(MaximizeBtnBox_Paint);

            //
            MinimizeBtnBox.Anchor = AnchorStyles.Top | AnchorStyles.Right;            
            // Placed to the left of the maximize button, with the same ordering rule.
            MinimizeBtnBox.Location = new Point(MaximizeBtnBox.Left - cxSpace - MinimizeBtnBox.Width, this.ClientRectangle.Top + 5);
            MinimizeBtnBox.Name = "MinimizeBtnBox";
            MinimizeBtnBox.Size = new Size(12, 12);
            MinimizeBtnBox.SizeMode = PictureBoxSizeMode.StretchImage;
            MinimizeBtnBox.TabIndex = 4;
            MinimizeBtnBox.TabStop = false;            
            MinimizeBtnBox.Click +=  new EventHandler(MinimizeBtnBox_Click);
            MinimizeBtnBox.MouseMove += new MouseEventHandler(MinimizeBtnBox_MouseMove);
            MinimizeBtnBox.MouseLeave += new EventHandler(MinimizeBtnBox_MouseLeave);
            MinimizeBtnBox.Paint += new PaintEventHandler(MinimizeBtnBox_Paint);            

            // Adding the boxes to Controls makes them child windows that paint over the form's
            // caption area.
            this.Controls.Add(CloseBtnBox);
            this.Controls.Add(MaximizeBtnBox);
            this.Controls.Add(MinimizeBtnBox);
        }

        /// <summary>
        /// Designer initialization of the form and its event handlers
        /// </summary>
        private void InitializeComponent()
        {
            this.AutoScaleBaseSize = new Size(5, 13);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "RALVONOForm";
            this.Text = "RALVONOForm";
            this.Resize += new EventHandler(RALVONOForm_Resize);
            this.MouseDown += new MouseEventHandler(RALVONOForm_MouseDown);
            this.Load += new EventHandler(RALVONOForm_Load);
            this.MouseUp += new MouseEventHandler(RALVONOForm_MouseUp);
            this.MouseMove += new MouseEventHandler(RALVONOForm_MouseMove);
            this.MouseLeave += new EventHandler(RALVONOForm_MouseLeave);
        }

        /// <summary>
        /// Constructor of this class 
        /// </summary>
        public RALVONOForm()
        {

            // The radius must be set before any region or path is built from it.
            m_nRadius = 20;
            // Double buffering with all painting in WM_PAINT keeps drag and resize repaints from
            // flickering.
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);

            // The button positions computed here use cxSpace as 0, because cxSpace is only
            // assigned further down; RALVONOForm_Resize lays the three buttons out again with the
            // real spacing.
            CreateFormIcons();

            // Sets the border style to None and wires the Resize, Load and mouse handlers that
            // drive region building, dragging and resizing.
            InitializeComponent();
            AutoScaleMode = AutoScaleMode.None;

            // The chained assignment runs each button property setter, so all three buttons start
            // enabled and visible.
            CloseButton = MaximizeButton = MinimizeButton = true;
            
            BackColor           = RALVONOColor.GrayWhite;
            m_TransparentColor  = Color.Transparent;

            m_CaptionHeight = 20;           
            cxSpace = 5; 

            // The title text comes from the resource singleton; OnPaint draws it in the caption.
            Text = ResourceObjects.Instance.S_Form;


            #region Caption-layout initializing

            // Initial caption hit rectangle. Its height is the literal 20, which matches
            // m_CaptionHeight but is not read from it.
            CaptionRect = new Rectangle(this.ClientRectangle.X, this.ClientRectangle.Y, this.ClientRectangle.Width, 20);            
            CaptionTextLineAlignment = StringAlignment.Center;
            CaptionTextStringAlignment = StringAlignment.Near;
            // Stored for the FontCaption property. OnPaint draws the title with
            // FontHelper.F04_Large_Bold.
            FontCaptionText = FontHelper.GetUniversB67Font(11, FontStyle.Regular);

            #endregion

            // Goes to this class's Font property, which MinWidth reads two lines below.
            Font = FontHelper.GetUnivers57Font(8, FontStyle.Regular);
            // Initial grip area; Resize recomputes it from Width and Height.
            ResizeRect = new Rectangle(this.Width - 15, this.Height - 15, 15, 15);
                        
            Resizeable = true;
            // With the 12-pixel close button this is 9 + 36 + 20 + 20 + 10 = 95, plus five times
            // the font size truncated to an int. An 8-point font gives 95 + 40 = 135.
            MinWidth   = 9 + 3 * CloseBtnBox.Width + 20 + 20 + 10 + 5 * (int)Font.Size;

            // The height floor is the caption height plus 10, which is 30 pixels.
            MinimumSize = new Size(MinWidth, m_CaptionHeight + 10);
                        
            // Black pen that OnPaint strokes around the window path before drawing the outlined
            // body.
            BorderStyle = new Pen(Color.Black);

        }


        #region Help Functions

        /// <summary>
        /// Gets and sets FormBorderStyle
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Bindable(true)]
        new public FormBorderStyle FormBorderStyle { set { base.FormBorderStyle = value; } get { return FormBorderStyle.None; } }

        /// <summary>
        /// Prepares path
        /// </summary>
        protected override GraphicsPath PreparePath()
        {
            // Returns the client rectangle as a rounded-rectangle path with the form's corner
            // radius.
            return Regions.PathOfRoundedRect(ClientRectangle, new Size(m_nRadius, m_nRadius));
        }
         
        #endregion


        #region Functions
        /// <summary>
        /// Create region for the main panel
        /// </summary>  
        private void CreateWindowRegion()
        {

            CaptionRegion = new Region();

            // Every shape below comes from the current client rectangle, so this method must run
            // again after any size change.
            Rectangle RectangleClient = ClientRectangle;

            // Stores the rounded path that OnPaint reads back through GetPath to fill and stroke
            // the body.
            SetPath(Regions.PathOfRoundedRect(RectangleClient, new Size(m_nRadius, m_nRadius)));      
                   
            // Setting Region clips the window to the rounded shape. Pixels outside the corners
            // stop being part of the form.
            Region = Regions.RegionOfRoundedRect(RectangleClient, new Size(m_nRadius, m_nRadius));

            // The caption region is inset by one pixel on the left, top and right, and is
            // m_CaptionHeight - 1 (19) pixels high.
            Rectangle rect = new Rectangle(RectangleClient.X + 1, RectangleClient.Y + 1, RectangleClient.Width - 2, m_CaptionHeight - 1);
            CaptionRegion  = Regions.RegionOfSpecialRoundedRect(rect, new Size(m_nRadius, m_nRadius), RoundedCorner.Top);
            
        }        
        #endregion


        #endregion


        #region Events -----------------------------------------------------------------------------------------------
        
        #region RALVONOForm event handler

        /// <summary>
        /// recreate the window region of RALVONOForm if its size changed;
        /// update the position of all buttons   
        /// </summary>
        private void RALVONOForm_Resize(object sender, System.EventArgs e)
        {
            // Resize recomputes every size-dependent hit area and button position before
            // rebuilding the region.
            CaptionRect = new Rectangle(this.ClientRectangle.X, this.ClientRectangle.Y, this.ClientRectangle.Width, 20);
            ResizeRect = new Rectangle(this.Width - 15, this.Height - 15, 15, 15);
            // Example with client width 300 and cxSpace 5: close at x 279, maximize at 279 - 5 -
            // 12 = 262, minimize at 262 - 5 - 12 = 245, all at y 5.
            CloseBtnBox.Location = new Point(this.ClientRectangle.Width - cxSpace - 16, this.ClientRectangle.Top + 5);
            MaximizeBtnBox.Location = new Point(CloseBtnBox.Left - cxSpace - MaximizeBtnBox.Width, this.ClientRectangle.Top + 5);
            MinimizeBtnBox.Location = new Point(MaximizeBtnBox.Left - cxSpace - MinimizeBtnBox.Width, this.ClientRectangle.Top + 5);

            // Restores the 12x12 size if anything has changed it, so the glyph coordinates in the
            // Paint handlers stay valid.
            if (CloseBtnBox.Size.Width != 12 || CloseBtnBox.Size.Height != 12)
            {
                CloseBtnBox.Size = new Size(12, 12);
            }
            if (MaximizeBtnBox.Size.Width != 12 || MaximizeBtnBox.Size.Height != 12)
            {
                MaximizeBtnBox.Size = new Size(12, 12);
            }
            if (MinimizeBtnBox.Size.Width != 12 || MinimizeBtnBox.Size.Height != 12)
            {
                MinimizeBtnBox.Size = new Size(12, 12);
            }

            // Without this the old Region would keep clipping the window to its previous size.
            CreateWindowRegion();
        }


        /// <summary>
        /// create the Window Region of RALVONOForm after loading
        /// </summary>
        private void RALVONOForm_Load(object sender, System.EventArgs e)
        {
            CreateWindowRegion();                      
        }


        private void RALVONOForm_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // The caption and grip tests run independently. Near the 30-pixel minimum height the
            // two areas overlap at the right end, and a press there sets both DragState and
            // ResizeState.
            if (e.Button == MouseButtons.Left)
            {
                if (CaptionRect.Contains(e.X, e.Y))
                {
                    mouseOffset.X = -e.X;
                    mouseOffset.Y = -e.Y;
                    DragState = true;
                    // Capture keeps mouse messages coming to the form while the pointer runs ahead
                    // of the moving or growing window.
                    Capture = true;

                    if (Shadow)
                        HideShadow();

                }
                // The grip responds only while Resizeable is true.
                if (ResizeRect.Contains(e.X, e.Y) && m_bResize == true)
                {
                    mouseOffset.X = -e.X;
                    mouseOffset.Y = -e.Y;
                    ResizeState = true;
                    System.Windows.Forms.Cursor.Current = Cursors.SizeNWSE;
                    Capture = true;

                    if (Shadow)
                        HideShadow();
                }
            }
        }


        private void RALVONOForm_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Hovering over the grip without the left button shows the diagonal cursor and marks
            // the grip for highlighting. No repaint is requested here, so the highlight appears at
            // the next paint.
            if (e.Button != MouseButtons.Left && ResizeRect.Contains(e.X, e.Y) ==true && m_bResize == true)
            {
                System.Windows.Forms.Cursor.Current = Cursors.SizeNWSE;
                ResizeCaptured = true;
            }
            else ResizeCaptured = false;


            if (DragState==true)
            {
                // Dragging uses the screen mouse position, because e.X and e.Y are relative to the
                // form that is being moved.
                Point pt = System.Windows.Forms.Control.MousePosition;
                pt.Offset(mouseOffset.X, mouseOffset.Y);
                ResizeCaptured = true;

                Location = pt;
            }
            if (ResizeState == true)
            {
                // Width and height grow by the distance the pointer lies past the right and bottom
                // client edges, and shrink when it is inside them. Example: Width 300 and e.X 320
                // give 320. MinimumSize stops shrinking at 135 by 30 for an 8-point font.
                Width = Width + (e.X - ClientRectangle.Right);
                Height = Height + (e.Y - ClientRectangle.Bottom);
                ResizeCaptured = true;

                // Invalidate followed by Update repaints at once, so the body and grip follow the
                // pointer during the resize.
                Invalidate();
                Update();
            }


            
        }

        private void RALVONOForm_MouseLeave(object sender, System.EventArgs e)
        {
            // Clears the grip highlight flag when the pointer leaves the form.
            ResizeCaptured = false;
        
        }

        private void RALVONOForm_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {

                // Releasing the left button always ends both gestures and frees the capture,
                // whichever gesture was active.
                Capture = false;
                DragState = false;
                ResizeState = false;
                System.Windows.Forms.Cursor.Current = Cursors.Default;


                // Shows the shadow again after a drag or resize, mirroring the HideShadow calls in
                // MouseDown.
                if (Shadow)
                    ShowShadow();
            }

            // The context menu opens at the client point of the right-button release.
            if (e.Button == MouseButtons.Right && m_ContextMenu != null)
            {
                m_ContextMenu.Show(this, new Point(e.X, e.Y));
            }
        }

        #endregion


        #region Event Handler of Control Buttons
               
        private void MinimizeBtnBox_Click(object sender, System.EventArgs e)
        {
            WindowState = FormWindowState.Minimized;            
        }

        private void MaximizeBtnBox_Click(object sender, System.EventArgs e)
        {
            // Maximize acts only while Resizeable is true. It switches Normal to Maximized; any
            // other state goes back to Normal. The region is rebuilt for the new size.
            if (Resizeable == true)
            {
                if (WindowState == FormWindowState.Normal)  
                {                    
                    WindowState = FormWindowState.Maximized;                    
                    CreateWindowRegion();
                }
                else                                        
                {
                    WindowState = FormWindowState.Normal;
                    CreateWindowRegion();
                }
            }
        }

        private void CloseBtnBox_Click(object sender, System.EventArgs e)
        {
            // A modal form ends by its DialogResult (Mono ignores Close() on a modal form
            // opened from another modal form).
            if (Modal)
                DialogResult = DialogResult.Cancel;
            else
                Close();
        }

        /// <summary>
        /// Draws a white rounded hover outline on the form around the button: 2 pixels outside on
        /// the left and top, 1 pixel on the right and bottom. A 12x12 box at (245, 5) gets the
        /// outline rectangle (243, 3, 15, 15).
        /// </summary>
        private void MinimizeBtnBox_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            RALVONOColor color = new RALVONOColor(Enabled);                        
            Rectangle RectBorder = MinimizeBtnBox.Bounds;
            RectBorder.Location = new Point(RectBorder.Location.X - 2, RectBorder.Location.Y - 2);
            RectBorder.Size = new Size(RectBorder.Size.Width + 3, RectBorder.Size.Height + 3);
            // The outline is drawn straight onto the form's window rather than in OnPaint, so any
            // repaint of the form erases it.
            Graphics g = Graphics.FromHwnd(Handle);            
            Draw.RoundedRectangle(g, color.GetWhite(), 1, RectBorder, new Size(4, 4));                    
            g.Dispose();
        }   
        
        private void MaximizeBtnBox_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            RALVONOColor color  = new RALVONOColor(Enabled);            
            Rectangle RectBorder = MaximizeBtnBox.Bounds;            
            RectBorder.Location = new Point(RectBorder.Location.X - 2, RectBorder.Location.Y - 2);
            RectBorder.Size = new Size(RectBorder.Size.Width + 3, RectBorder.Size.Height + 3);            
            
            Graphics g = Graphics.FromHwnd(Handle);
            Draw.RoundedRectangle(g, color.GetWhite(), 1, RectBorder, new Size(4, 4));  
            g.Dispose();
  
        }

        private void CloseBtnBox_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            RALVONOColor color = new RALVONOColor(Enabled);            
            Rectangle RectBorder = CloseBtnBox.Bounds;
            RectBorder.Location = new Point(RectBorder.Location.X - 2, RectBorder.Location.Y - 2);
            RectBorder.Size = new Size(RectBorder.Size.Width + 3, RectBorder.Size.Height + 3);

            Graphics g = Graphics.FromHwnd(Handle);
            Draw.RoundedRectangle(g, color.GetWhite(), 1, RectBorder, new Size(4, 4));  
            g.Dispose();
            
        }

        /// <summary>
        /// Repainting the form immediately erases the hover outline drawn by the matching MouseMove
        /// handler.
        /// </summary>
        private void MinimizeBtnBox_MouseLeave(object sender, System.EventArgs e)
        {
            Invalidate();
            Update();
        }

        private void MaximizeBtnBox_MouseLeave(object sender, System.EventArgs e)
        {
            Invalidate();
            Update();
        }

        private void CloseBtnBox_MouseLeave(object sender, System.EventArgs e)
        {
            Invalidate();
            Update();
        }
      
        #endregion

        #endregion
        
        #region Properties -------------------------------------------------------------------------------------------

        public Font Font
        {
            get { return m_Font; }
            // Invalidate makes the new font take effect on the next paint.
            set { m_Font = value; Invalidate(); }
        }



        [Description("Sets panel resizable or not")]
        [Category("RALVONOProperties")]
        [Browsable(true)]
        [DefaultValue(true)]
        public bool Resizeable
        {
            get  { return m_bResize;}
            // This flag gates the grip hit tests, the grip drawing in OnPaint and the maximize
            // toggle.
            set { m_bResize = value; Invalidate(); }
        }

      



        public StringAlignment CaptionTextStringAlignment
        {
            get { return m_CaptionTextStringAlignment; }
            // This setter does not invalidate, so the new alignment shows only at the next
            // repaint.
            set { m_CaptionTextStringAlignment = value; }

        }


        public StringAlignment CaptionTextLineAlignment
        {
            get { return m_CaptionTextLineAlignment; }
            // This setter does not invalidate either; OnPaint copies the value into the
            // StringFormat when it next runs.
            set { m_CaptionTextLineAlignment = value; }

        }



        /// <summary>
        /// Gets and sets the font from the Caption Title
        /// </summary>
        [Description("Sets the font of the Caption Text")]
        [Browsable(true)]
        [Category("RALVONOProperties")]
        public Font FontCaption
        {
            get { return FontCaptionText;  }
            // The title in OnPaint is drawn with FontHelper.F04_Large_Bold, not with this value.
            set { FontCaptionText = value; Invalidate(); }

        }

        /// <summary>
        /// Gets and sets MinimizeButton
        /// </summary>
        [Description("Has a minimize button or not")]
        [Browsable(true)]
        [Category("RALVONOProperties")]
        public bool MinimizeButton
        {
            get { return MinimizeBtnBox.Enabled; }
            // Enabled and Visible always change together, and the getter reports Enabled. OnPaint
            // uses Visible to decide where the title must stop.
            set { MinimizeBtnBox.Enabled = value; MinimizeBtnBox.Visible = value; MinimizeBtnBox.Invalidate(); }
        }

        
        /// <summary>
        /// Gets and sets MaximizeButton
        /// </summary>
        [Description("Has a maximize button or not")]
        [Browsable(true)]
        [Category("RALVONOProperties")]
        public bool MaximizeButton
        {
            get { return MaximizeBtnBox.Enabled; }
            set { MaximizeBtnBox.Enabled = value; MaximizeBtnBox.Visible = value; MaximizeBtnBox.Invalidate(); }
        }


        /// <summary>
        /// Gets and sets 
        /// UseBackColor
        /// </summary>
        [Description("Use the BackColor property, or use default settings.")]
        [Browsable(true)]
        [Category("RALVONOProperties")]
        public bool UseBackColor
        {
            get { return m_bUseBackColor; }

            // When true, OnPaint fills the body with BackColor instead of the palette's
            // gray-white.
            set { m_bUseBackColor = value; Invalidate(); Update(); }

        }


         /// <summary>
        /// Gets and sets 
        /// DrawCaptionLine
        /// </summary>
        [Description("Draw the caption line, or not.")]
        [Browsable(true)]
        [Category("RALVONOProperties")]
        public bool DrawCaptionLine
        {
            get { return m_bCaptionLine; }

            // Update forces the repaint at once, so the separator line appears or disappears
            // immediately.
            set { m_bCaptionLine = value; Invalidate(); Update(); }

        }

        /// <summary>
        /// Gets and sets CloseButton
        /// </summary>
        [Description("Has a close button or not")]
        [Browsable(true)]
        [Category("RALVONOProperties")]
        public bool CloseButton
        {
            get { return CloseBtnBox.Enabled; }
            // Hiding the close button lets the title extend to within 10 pixels of the right edge,
            // if the other two buttons are hidden as well.
            set { CloseBtnBox.Enabled = value; CloseBtnBox.Visible = value; CloseBtnBox.Invalidate(); }
        }

        /// <summary>
        /// Gets and sets the associated contextmenu of the control
        /// </summary>
        [DefaultValue("")]
        [Browsable(false)]
        [Category("Behavior")]
        [Description("Gets or sets the RALVONOContextMenu associated with the control.")]
        public RALVONOContextMenu RALVONOContextMenu
        {
            get { return m_ContextMenu; }
            // The stored menu is shown by RALVONOForm_MouseUp on a right-button release.
            set { m_ContextMenu = value; }
        }

        
        /// <summary>
        /// Not used, always null
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        new public ContextMenu ContextMenu
        {
            // Always null, so only the RALVONOContextMenu above is shown on right-click.
            get { return null; }
        }


        #endregion

        #region Overridden Methods -----------------------------------------------------------------------------------        
        /// <summary>
        /// Painting the main body and the caption of the Form.
        /// </summary>
        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {

            // The palette colors used below come from RALVONOColor, built with the form's Enabled
            // state.
            RALVONOColor color = new RALVONOColor(Enabled);
            Graphics g = e.Graphics;

            // GetPath returns the path stored earlier, which CreateWindowRegion keeps in step with
            // the client size.
            GraphicsPath path = GetPath();
            
            FontHelper.ApplyTextHints(g);
            
            Rectangle rect = this.ClientRectangle;

            #region Caption-layout draw process

            //Fill dialog body
            Brush brush = new SolidBrush(Color.FromArgb(56, 75, 112));
            // The dark fill covers the whole rounded shape. The outlined rectangle drawn later
            // paints the body color over it.
            g.FillPath(brush, path);
                     
            //Get color to use
            Color border = color.GetBlackBlue();
            Color back = color.GetGrayWhite();
            Color cap = color.GetCoralRed();
            Color  captext = color.GetColor(ForeColor);

            // The palette gray-white is used unless UseBackColor selects the BackColor property.
            if (m_bUseBackColor == true)
            {
                back = BackColor;
                
            }

            
            g.SmoothingMode = SmoothingMode.AntiAlias;

            g.DrawPath(BorderStyle, path);          

            // Width and height are reduced by one so the right and bottom edges of the outline
            // stay inside the client area.
            Draw.OutlinedRoundedRectangle(g, back, border, new Rectangle(rect.X, rect.Y , rect.Width-1, rect.Height-1), new Size(m_nRadius, m_nRadius));

            Pen borderPen = new Pen(border); g.DrawPath(borderPen, path);
          
            if(m_bCaptionLine == true)
            {
                 Pen captionPen= new Pen(cap);            
                 // The separator runs at y = m_CaptionHeight (20), from x + 1 to Right - 2, just
                 // below the caption strip.
                 g.DrawLine(captionPen, rect.X+1, rect.Y + m_CaptionHeight, rect.Right-2, rect.Y + m_CaptionHeight);
            }  
         

            RectCaptionText = new Rectangle();
            
            Brush textbrush = new SolidBrush(captext);

            sf = new StringFormat();
            // Titles too long for the caption box are cut off with an ellipsis.
            sf.Trimming = StringTrimming.EllipsisCharacter;
            
            sf.LineAlignment = m_CaptionTextLineAlignment;
            sf.Alignment = m_CaptionTextStringAlignment;

            // Near and Far start the title box 10 pixels in, Center starts it 15 pixels in; all
            // start 3 pixels down.
            if (m_CaptionTextStringAlignment == StringAlignment.Far || m_CaptionTextStringAlignment == StringAlignment.Near)
            {
                RectCaptionText.Location = new Point(rect.X + 10, rect.Y + 3);
            }
            else if (m_CaptionTextStringAlignment == StringAlignment.Center)
            {
                RectCaptionText.Location = new Point(rect.X + 15, rect.Y + 3);
            }           

            // Picks the leftmost visible button, checking minimize, then maximize, then close. The
            // title must end before it.
            Control NextControl = ( MinimizeBtnBox.Visible == true)?MinimizeBtnBox:
                                  (( MaximizeBtnBox.Visible == true)?MaximizeBtnBox:
                                  ((CloseBtnBox.Visible==true)?CloseBtnBox: null));


            // The title box ends 5 pixels before that button, or 10 pixels before the right edge
            // when no button is visible. Example: minimize at 245 with the box starting at 10
            // gives width 230 and height 18.
            RectCaptionText.Size = new Size( (NextControl == null)?(rect.Width - RectCaptionText.Left-10):(NextControl.Left - RectCaptionText.Left - 5), m_CaptionHeight - 2);

            // The font returned by FontHelper.F04_Large_Bold is disposed at the end of the using
            // block.
            using (Font capFont = FontHelper.F04_Large_Bold)
            {
                g.DrawString(Text, capFont, textbrush, RectCaptionText, sf);           
            }


            #endregion


            // Draws the grip as a small filled right triangle with its corner at (Right - 7,
            // Bottom - 7) and 6-pixel legs, plus a diagonal line one pixel up and left. Example: a
            // 300x200 form gives corners (293, 193), (293, 187) and (287, 193).
            if (m_bResize == true)
            {
                g.SmoothingMode = SmoothingMode.Default;
                Point pt0 = new Point(rect.Right - 7, rect.Bottom - 7);
                Point pt1 = new Point(pt0.X, pt0.Y - 6);
                Point pt2 = new Point(pt0.X - 6, pt0.Y);
                Point[] pts = new Point[3] { pt0, pt1, pt2 };
                g.FillPolygon(new SolidBrush(color.GetBlackBlue()), pts);

                Point pt3 = new Point(pt1.X - 1, pt1.Y - 1);
                Point pt4 = new Point(pt2.X - 1, pt2.Y - 1);
                g.DrawLine(new Pen(color.GetBlackBlue()), pt3, pt4);

                // A hovered or active grip also gets a larger white triangle outline around it.
                if (ResizeCaptured == true)
                {
                    Point pt5 = new Point(pt0.X + 1, pt0.Y + 1);
                    Point pt6 = new Point(pt3.X + 2, pt3.Y - 4);
                    Point pt7 = new Point(pt4.X - 4, pt4.Y + 2);
                    Point[] pt8 = new Point[3] { pt5, pt6, pt7 };
                    g.DrawPolygon(new Pen(color.GetWhite(), 1f), pt8);
                }
            }
        }


        protected override void OnResize(EventArgs e)
        {
            // Only calls the base handler; the layout work happens in RALVONOForm_Resize.
            base.OnResize(e);
        }


        /// <summary>
        /// Paint background
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs pevent)
        {

            Graphics g = pevent.Graphics;

            // Fills the whole client rectangle with BackColor before OnPaint draws over it; the
            // Region hides what lies outside the rounded corners.
            g.FillRectangle(new SolidBrush(this.BackColor), this.ClientRectangle);

        }


        #region Control -PictureBoxs painting by self

        private void MinimizeBtnBox_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            RALVONOColor color = new RALVONOColor(Enabled);
            


            Rectangle rect;
            // Each glyph uses the client rectangle shrunk by one pixel, so 0..11 for a 12x12 box,
            // keeping the right and bottom strokes visible.
            rect = new Rectangle(MinimizeBtnBox.ClientRectangle.X, MinimizeBtnBox.ClientRectangle.Y, MinimizeBtnBox.ClientRectangle.Width - 1, MinimizeBtnBox.ClientRectangle.Height - 1);
            Draw.RoundedRectangle(g, color.GetBlackBlue(), rect, new Size(4, 4));

            // The minimize glyph is a 2-pixel bar from x 2 to 8, two pixels above the bottom of
            // the box.
            g.DrawLine(new Pen(color.GetBlackBlue(), 2), new Point(rect.Left + 2, rect.Bottom - 2), new Point(rect.Left + 8, rect.Bottom - 2));

        }



        private void MaximizeBtnBox_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            RALVONOColor color = new RALVONOColor(Enabled);
            
            GraphicsPath gp = new GraphicsPath();
            Rectangle rect, rect0;
            rect = new Rectangle(MaximizeBtnBox.ClientRectangle.X, MaximizeBtnBox.ClientRectangle.Y, MaximizeBtnBox.ClientRectangle.Width - 1, MaximizeBtnBox.ClientRectangle.Height - 1);
            Draw.RoundedRectangle(g, color.GetBlackBlue(), rect, new Size(4, 4));
            rect0 = new Rectangle(rect.Location, rect.Size);
            rect0.Height = 3;
            // Adds a 3-pixel band with rounded top corners along the top of the box, giving the
            // maximize glyph its window title-bar look.
            gp = Draw.SpecialFillRoundedRect(g, color.GetBlackBlue(), rect0, new Size(4, 4), RoundedCorner.Top);
            g.DrawPath(new Pen(color.GetBlackBlue()), gp);


        }


        private void CloseBtnBox_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            RALVONOColor color = new RALVONOColor(Enabled);

            GraphicsPath gp = new GraphicsPath();
            Rectangle rect;
            // Takes its bounds from MaximizeBtnBox. Resize keeps both boxes at 12x12, so the two
            // 2-pixel diagonals of the cross span 0..11.
            rect = new Rectangle(MaximizeBtnBox.ClientRectangle.X, MaximizeBtnBox.ClientRectangle.Y, MaximizeBtnBox.ClientRectangle.Width - 1, MaximizeBtnBox.ClientRectangle.Height - 1);
            g.DrawLine(new Pen(color.GetBlackBlue(), 2), rect.Left, rect.Top, rect.Right, rect.Bottom);
            g.DrawLine(new Pen(color.GetBlackBlue(), 2), rect.Left, rect.Bottom, rect.Right, rect.Top);

        }
        
        #endregion Control - > PictureBoxs painting by self

        #endregion
    }
}
