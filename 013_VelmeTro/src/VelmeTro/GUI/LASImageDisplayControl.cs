/*
 * Draws a panel shaped as a custom window frame and hosts a viewer control inside it. The
 * constructor runs InitDataMember, which sets the paint styles, creates the child panel and calls
 * RALVONOImageWindow_Load. That method uses CreateWindowRegion to cut the control's Region and
 * compute the caption and viewer rectangles, then fits the panel to the viewer rectangle.
 * CreateWindowRegion runs again on each size change and each BorderStartPosition write, so OnPaint
 * finds the shapes matching the current size. The text and flag setters repaint only when the
 * value actually changes.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using VelmeTro.Framework.Diagnostics;
using StringHelpers = VelmeTro.General.StringHelpers;
using VelmeTro.General;

namespace VelmeTro.GUI
{
	public class LASImageDisplayControl : System.Windows.Forms.Panel
	{		
		/// <summary>
		/// When either flag is true, OnPaint fills the frame around the viewer black instead of
		/// gray-white.
		/// </summary>
		private bool						DragState = false;	
		private bool						ResizeState = false;		

		protected System.Resources.ResourceManager		theResouceManager = null;		
		protected System.Diagnostics.TraceSwitch		theTraceSwitcher;

		protected Rectangle					ToolBarRect;		
		protected Rectangle					ResizeRect;
		
		protected Rectangle					ToolBarRectRight;
		protected Rectangle					ImageSliderRect;

		protected Rectangle					ViewerControlRect;
				
		protected bool						m_bLiveModeOn = false;
		protected bool						m_bShowImageDescriptionText = false;
		
		/// <summary>
		/// Child panel created in InitializeComponent and placed over ViewerControlRect; any
		/// control assigned to Viewer is parented into it.
		/// </summary>
		protected Panel						panelViewer;
		protected Control					ViewerControl = null;

		protected System.ComponentModel.Container components = null;

		protected System.Drawing.Region		m_CaptionRegion = null;

		protected string m_szImageDescription = "";
		protected string m_szLiveDescription = "";

        #region Properties

		/// <summary>
		/// The getter returns the assigned control, or panelViewer when none is assigned; assigning
		/// null only clears the field, so the getter falls back to panelViewer.
		/// </summary>
		public Control Viewer
		{
			get
			{
				Control ViewerCntrl = null;

				if(ViewerControl != null)
				{
					ViewerCntrl = ViewerControl;
				}
				else
				{
					ViewerCntrl = panelViewer;
				}

				return ViewerCntrl;
			}
			set
			{
				this.ViewerControl = value;

				if(ViewerControl != null)
				{
					this.ViewerControl.Parent = panelViewer;		
					this.ViewerControl.Dock = DockStyle.Fill;
				}
			}
		}

		public bool LiveModeOn
		{
			get
			{
				return m_bLiveModeOn;
			}
			set
			{
				// Comparing first means assigning the same value again causes no repaint.
				if(m_bLiveModeOn != value)
				{
					m_bLiveModeOn = value;
					Invalidate();
				}
			}
		}

		public string ImageDescriptionText
		{
			get
			{
				return m_szImageDescription;
			}
			set
			{				
				if(m_szImageDescription != value)
				{
					m_szImageDescription = value;					
					Invalidate();
				}
			}
		}

		public string LiveDescriptionText
		{
			get
			{
				return m_szLiveDescription;
			}
			set
			{				
				if(m_szLiveDescription != value)
				{
					m_szLiveDescription = value;					
					Invalidate();
				}
			}
		}

		public bool ShowImageDescriptionText
		{
			get
			{
				return m_bShowImageDescriptionText;
			}
			set
			{				
				if(m_bShowImageDescriptionText != value)
				{
					m_bShowImageDescriptionText = value;					
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Stays -1 until set; CreateWindowRegion uses it only when it lies right of 30% of the
		/// width.
		/// </summary>
		int borderStartPosition = -1;

		public int BorderStartPosition
		{
			
			// Write-only; the region and caption are rebuilt at once, so the step moves on the
			// next paint.
			set	
			{
				borderStartPosition = value;
				CreateWindowRegion();
				Invalidate();
			}
		}
		#endregion

        #region Constructor, Destructor
		public LASImageDisplayControl() : base()
		{	
			theTraceSwitcher = new System.Diagnostics.TraceSwitch("LASImageDisplayControl" , "The Alrinor 'LASImageDisplayControl' Tracer");
			IxleNor.Enter(theTraceSwitcher.TraceVerbose, "LASImageDisplayControl.LASImageDisplayControl()");
			IxleNor.Trace(theTraceSwitcher.TraceVerbose, "$Header: /RALVONO/Framework/LASImageDisplayControl/LASImageDisplayControl.cs 9     17/03/05 10:10 jsmith $");

			// All setup happens here; the trace Enter and Leave calls bracket it.
			InitDataMember();
				
			IxleNor.Leave(theTraceSwitcher.TraceVerbose, "LASImageDisplayControl.LASImageDisplayControl()");
		}
		
		/// <summary>
		/// Inherited from Control.Clean up any resources being used.
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose( bool disposing )
		{
			// Child components are disposed only on an explicit dispose; the base call runs in
			// both cases.
			if( disposing )
			{
				if(components != null)
				{	
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
        #endregion

		/// <summary>
		/// Initializes the Data Members
		/// </summary>
		protected void InitDataMember()
		{
			IxleNor.Enter(theTraceSwitcher.TraceVerbose, "LASImageDisplayControl.InitDataMember()");

			theResouceManager = new System.Resources.ResourceManager(		"VelmeTro.Framework.Resources.LASImageDisplayControlStrings", 
				System.Reflection.Assembly.GetExecutingAssembly()	);

			try
			{
				// ResizeRedraw repaints the whole control on resize, and double buffering with
				// AllPaintingInWmPaint draws each frame off-screen first.
				ResizeRedraw = true;
				SetStyle( ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint| ControlStyles.DoubleBuffer, true);

				// Must run first: panelViewer does not exist until InitializeComponent creates it.
				InitializeComponent();

				panelViewer.BackColor = Color.FromArgb(212,211,204);

				ToolBarRect = new Rectangle( 
					ClientRectangle.X,
					ClientRectangle.Y,
					ClientRectangle.Width,
					20);
				
				ResizeRect = new Rectangle(
					Width - 20,
					Height - 20,
					20,
					20 
					);
	
				LiveModeOn = false;
				// Replaces the 12-pixel font set in InitializeComponent; the image description is
				// drawn in this font.
				Font = new Font("Microsoft Sans Serif", 9, FontStyle.Regular);
				
				ShowImageDescriptionText = true;
								
				// Builds the region and caption before the first paint, which needs
				// m_CaptionRegion for the gradient bounds.
				RALVONOImageWindow_Load();
			}
			catch(Exception ex)
			{
				// Logs the failure and rethrows, so construction fails with the original
				// exception.
				IxleNor.Trace(true, "Message: {0};\n  Source: {1};\n  StackTrace: {2}", ex.Message, ex.Source, ex.StackTrace);
				throw;
			}
			IxleNor.Leave(theTraceSwitcher.TraceVerbose, "LASImageDisplayControl.InitDataMember()");
		}

		
		/// <summary>
		/// Code to paint the border of the control
		/// </summary>
		/// <param name="e"></param>
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint (e);

			Graphics g = e.Graphics;

			// Although these colours aren't set explicity, they are used
			// when drawing to the screen, so they warrant using the RALVONOColor class
			RALVONOColor LMSc = new RALVONOColor(this.Enabled);
			
			using(Brush aGrayWhiteBrush	 = new SolidBrush(LMSc.GetGrayWhite()))
			using(Brush aDarkBlueBrush	 = new SolidBrush(LMSc.GetBlackBlue()))
			using(Brush aBlackBrush = new SolidBrush(Color.Black))
			using(System.Drawing.Drawing2D.LinearGradientBrush grad = 
				new System.Drawing.Drawing2D.LinearGradientBrush(
				m_CaptionRegion.GetBounds(g),
				LMSc.GetCoralRed(), 
				LMSc.GetBlackBlue(),
				System.Drawing.Drawing2D.LinearGradientMode.Horizontal))
			using(SolidBrush textBrush = new SolidBrush(LMSc.GetWhite()))
			{
				g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

				// The dark blue fill covers the whole shaped Region and forms the frame
				// background.
				g.FillRegion(aDarkBlueBrush, this.Region);

				// The gradient caption and live text are drawn only when the live description is
				// non-empty.
				if(m_szLiveDescription != "")
				{
					string szLiveText = m_szLiveDescription;
					using(Font LiveFont = new Font(Font.Name,9,FontStyle.Bold | FontStyle.Italic))
					{
						SizeF stringsize = g.MeasureString(szLiveText,LiveFont);

						g.FillRegion(grad, m_CaptionRegion);

						RectangleF rectf = m_CaptionRegion.GetBounds(g);
						// Live text starts 30 px into the caption, spans its measured width and is
						// centred over the caption height.
						rectf.Location = new PointF(rectf.X + 30, rectf.Y);
						rectf.Size = new SizeF(stringsize.Width,rectf.Height);

						g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
				
						System.Drawing.StringFormat sf = new System.Drawing.StringFormat();
						sf.LineAlignment = System.Drawing.StringAlignment.Center;
						sf.Alignment = System.Drawing.StringAlignment.Near;

						g.DrawString(szLiveText, LiveFont, textBrush, rectf, sf);
					}
				}
		
				g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.Default;

				Rectangle aRect = ViewerControlRect;
				// Growing by 1 px on each side leaves a 1-pixel border around the viewer, e.g.
				// (3,26,450,247) becomes (2,25,452,249).
				aRect.Inflate(1, 1);
			
				if (ResizeState || DragState)
					g.FillRectangle(aBlackBrush, aRect);
				else
					g.FillRectangle(aGrayWhiteBrush, aRect);
				
				if(ShowImageDescriptionText)
					PositionImageDescription(g);
			}
		}
		/// <summary>
		/// Only the toolbar strip and resize square are recomputed here; the region is rebuilt in
		/// OnSizeChanged. For a 400x300 control, ResizeRect becomes (380,280,20,20).
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
			 base.OnResize (e);
			 
			ToolBarRect = new Rectangle( 
						   ClientRectangle.X,
						   ClientRectangle.Y,
						   ClientRectangle.Width,
						   20);

			ResizeRect = new Rectangle(
						 Width - 20,
						 Height - 20,
						 20,
						 20 
						 );
		}
		
		/// <summary>
		/// Anchoring on all four sides makes the panel stretch with the control once
		/// RALVONOImageWindow_Load has placed it.
		/// </summary>
		private void InitializeComponent()
		{	
			panelViewer = new System.Windows.Forms.Panel();
			this.SuspendLayout();
			// 
			// panelViewer
			// 
			panelViewer.Anchor = ((AnchorStyles.Top | 
                                   AnchorStyles.Bottom) 
								  | AnchorStyles.Left) 
								  | AnchorStyles.Right;
			panelViewer.BackColor = Color.FromArgb(212,211,204);
			panelViewer.Location= new Point(17, 17);
			panelViewer.Name = "panelViewer";
			panelViewer.TabIndex = 1;
			// 
			// RALVONOImageWindow
			// 
			BackColor = System.Drawing.SystemColors.Control;
			Controls.Add(panelViewer);
			Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Pixel, 0);
			this.ResumeLayout(false);
		}

		
        /// <summary>
        /// Creates the window frame. Its centre is moved
        /// right so that it touches ImageSliderRect.
        /// </summary>
		private void CreateWindowRegion()
		{
			Rectangle aRect = ClientRectangle;
			// The boundary is 30% of the width unless BorderStartPosition lies further right: for
			// width 500 it is 150, and BorderStartPosition 200 moves it to 200.
			int boundary = aRect.X + Convert.ToInt32(aRect.Width*0.3);

			if(borderStartPosition > boundary)
			{
				boundary = borderStartPosition;
			}
		
			System.Drawing.Drawing2D.GraphicsPath gp = new System.Drawing.Drawing2D.GraphicsPath();
			// Left of the boundary the body spans y+23 to bottom-23; right of it, y+3 to bottom-3.
			// Diagonals 20 px wide join the two levels, giving a raised strip at top and bottom.
			int yoffSet = 23;
			int yoffSetL = 3;
			int yoffSetH = 23;

			gp.AddLine(aRect.X + 2, aRect.Y + yoffSet,	boundary,		 aRect.Y + yoffSet);
			gp.AddLine(boundary,	aRect.Y + yoffSet,	boundary + 20,	 aRect.Y + yoffSetL);
			gp.AddLine(boundary + 20,	aRect.Y + yoffSetL,	aRect.Right - 12,  aRect.Y + yoffSetL);
			// Arcs of radius 12 round the right corners; the left side stays square.
			gp.AddArc(aRect.Right - (12 * 2), aRect.Y + yoffSetL, (12 * 2), (12 * 2), 270, 90);
			gp.AddLine(aRect.Right, aRect.Y + 12, aRect.Right, aRect.Bottom - 12);
			gp.AddArc(aRect.Right - (12 * 2), aRect.Bottom - (12 * 2 + yoffSetL), (12 * 2), (12 * 2), 0, 90);
			gp.AddLine(aRect.Right - (12 * 2), aRect.Bottom - yoffSetL, boundary + 20, aRect.Bottom - yoffSetL);
			gp.AddLine(boundary + 20, aRect.Bottom - yoffSetL, boundary, aRect.Bottom - yoffSetH);
			gp.AddLine(boundary, aRect.Bottom - yoffSetH, aRect.X + 2, aRect.Bottom - yoffSetH);			
			gp.AddLine(aRect.X, aRect.Bottom - yoffSetH, aRect.X, aRect.Y + yoffSet);
			
			gp.CloseFigure();
			// Setting Region clips both drawing and mouse hits to this outline.
			Region = new Region(gp);
			gp.Dispose();

			System.Drawing.Drawing2D.GraphicsPath gp2 = new System.Drawing.Drawing2D.GraphicsPath();

			// The caption band sits in the raised top strip: it slants up from boundary+4 to
			// boundary+22 and runs to Right-80. For width 500 and boundary 150, it spans x 154 to
			// 420, y 5 to 23.
			gp2.AddLine(boundary + 4, aRect.Y + yoffSet,	boundary + (22),aRect.Y + 5); 
			gp2.AddLine(boundary + (22), aRect.Y + 5,	aRect.Right - 80,	aRect.Y + 5); 
			gp2.AddLine(aRect.Right - 80, aRect.Y + 5, aRect.Right - 80, aRect.Y + yoffSet);
			gp2.AddLine(aRect.Right - 80, aRect.Y + yoffSet, boundary + 4, aRect.Y+ yoffSet);
			m_CaptionRegion = new Region(gp2);
			gp2.Dispose();

			int yp = 3;
			int yp2 = 30;

			// For a 500x300 client area this gives (3,26,450,247), whose bottom of 273 stays above
			// the lower step at 277.
			ViewerControlRect = new Rectangle(aRect.X + 3,
				aRect.Y + yoffSet + yp,
				aRect.Width - 50,
				aRect.Bottom - yoffSetH - yp2 );

			// The width left of the client area right of the viewer, less 6: 500-453-6 = 41.
			int ImageSliderWidth = ClientRectangle.Right - ViewerControlRect.Right - 6;

			ToolBarRectRight = new Rectangle(ViewerControlRect.Right +3 ,
											 ViewerControlRect.Top + 35,
											 ImageSliderWidth,
											 ViewerControlRect.Height - 40);	
			// A 25-px strip along the bottom, starting 10 px right of the boundary; for width 500
			// and boundary 150 it is (160,275,330,25).
			ImageSliderRect = new Rectangle(
				boundary + 10,
				aRect.Bottom- 25,
				aRect.Width - boundary -20,
				25
				);
		}

		/// <summary>
		/// Code that handles the width and height of the forms, and the placement of the panels and tables.
		/// </summary>
		private void RALVONOImageWindow_Load()
		{	
			// The panel is placed only once here; afterwards its anchoring keeps it sized.
			CreateWindowRegion();
			panelViewer.Size = ViewerControlRect.Size;
			panelViewer.Location = new Point(ViewerControlRect.X, ViewerControlRect.Y);
			panelViewer.Visible = true;			
		}

		#region Event Responses

		/// <summary>
		/// Event to get around the problem of setting the region for the form
		/// If this is moved into the windows generated code bit, it doesn't work
		/// as the controls are not available until after that section of the code
		/// has been run.
		/// </summary>
		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged (e);
			// The base handler runs first, then the shape is rebuilt for the new client rectangle.
			CreateWindowRegion();
		}

        #endregion

		private void PositionImageDescription(Graphics g)
		{
			RALVONOColor LMSc = new RALVONOColor(this.Enabled);
			
			bool ImageDescriptionWrapping = false;
			// The description area starts 100 px into the caption bounds, leaving room for the
			// live text on the left.
			int Padding = 100;
			int MinSpaceLeft = 1;
			RectangleF rectf = m_CaptionRegion.GetBounds(g);

			Rectangle r = new Rectangle((int)rectf.X, (int)rectf.Y, (int)rectf.Width, (int)rectf.Height);
			Rectangle AreaImageDescription = new Rectangle(r.X  + Padding, r.Y, r.Width-Padding, r.Height);
			// For a caption 266 px wide, the area is 166 px and the available width 164 px.
			int AvailableWidth = AreaImageDescription.Width - (MinSpaceLeft * 2);
			SolidBrush textBrush = new SolidBrush(LMSc.GetWhite());
			StringFormat sf = new StringFormat();

			// Right-aligned and vertically centred, so the description sits at the right end of
			// the caption.
			sf.Alignment = StringHelpers.ConvertContentAlignmentToHorizontalStringAlignment(ContentAlignment.MiddleRight);
			sf.LineAlignment = StringHelpers.ConvertContentAlignmentToVerticalStringAlignment(ContentAlignment.MiddleCenter);							

			g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;

			string szDescription = m_szImageDescription;
			SizeF StringSize;
			// smartwrap text to fit in the given rectAngle
			if(ImageDescriptionWrapping == true)
			{
				sf.FormatFlags = 0; // Make sure that flags are not set
				
				StringSize = g.MeasureString(szDescription, this.Font, new Point(MinSpaceLeft, MinSpaceLeft), sf);
			}
			else
			{
				// Since the local flag is false, this branch runs: a description measured wider
				// than AvailableWidth is shortened by StringHelpers.TruncateString.
				sf.FormatFlags = StringFormatFlags.NoWrap;
				
				StringSize = g.MeasureString(szDescription, this.Font, new Point(MinSpaceLeft, MinSpaceLeft), sf);

				if(StringSize.Width > AvailableWidth)
					szDescription = StringHelpers.TruncateString(szDescription, AvailableWidth, g, this.Font);
			}

			// Drawn into AreaImageDescription, so text never starts left of the padding.
			g.DrawString(szDescription,this.Font, textBrush, AreaImageDescription, sf);
		}
	}
}
