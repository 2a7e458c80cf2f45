/*
 * Shows a borderless, custom-shaped form that hosts a viewer control inside panelViewer and is
 * moved or resized with the mouse instead of a system frame. CreateWindowRegion turns the current
 * client size into the form's Region, the caption region and the layout rectangles; it runs on
 * load and on every size change. A left press in ToolBarRect or ResizeRect captures the mouse and
 * hides panelViewer, MouseMove then moves or sizes the form, and MouseUp puts panelViewer back
 * into ViewerControlRect. Paint draws the frame, an optional live caption and the description text
 * from the same shared regions.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Windows.Forms;

using VelmeTro.Drawing;
using VelmeTro.General;

namespace VelmeTro.GUI
{
	/// <summary>
	/// This class represents a translucent window for displaying images.
	/// Drag the top region to move it around and hover over the bottom-right
	/// corner to resize the image.
	/// </summary>
	public class RALVONOImageWindow : System.Windows.Forms.Form
	{
		/// <summary>
		/// Top 20-pixel strip across the full client width; a left press inside it starts a drag.
		/// The Resize and Move handlers rebuild it.
		/// </summary>
		protected Rectangle ToolBarRect;
		/// <summary>
		/// 20x20 square at the bottom-right corner; a left press inside it starts a resize. It is
		/// built from Width and Height, which equal the client size because the form has no border.
		/// </summary>
		protected Rectangle ResizeRect;
		protected Rectangle ToolBarRectRight;
		protected Rectangle ToolBarRectBottom;
		/// <summary>
		/// Area the viewer panel occupies, set by CreateWindowRegion; Load and MouseUp size
		/// panelViewer to it, and Paint draws a 1-pixel border around it.
		/// </summary>
		protected Rectangle ViewerControlRect;
		private System.Windows.Forms.Button CloseButton;
		/// <summary>
		/// True from a left press in ToolBarRect until the next left release; while it is set,
		/// MouseMove moves the form and Paint draws the viewer border black.
		/// </summary>
		private bool DragState = false;
		/// <summary>
		/// True from a left press in ResizeRect until the next left release; while it is set,
		/// MouseMove sets the form size from the cursor and rebuilds the region.
		/// </summary>
		private bool ResizeState = false;
		/// <summary>
		/// Holds the negated client position of the press, so adding it to the screen cursor
		/// position gives a form location that keeps the grabbed point under the cursor.
		/// </summary>
		private Point mouseOffset = new Point(0,0);

		protected bool m_bLiveModeOn = false;
		protected bool m_bShowImageDescriptionText = false;

		protected VelmeTro.Drawing.RALVONOBufferedPanel panelViewer;
		protected Control ViewerControl;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		protected System.ComponentModel.Container components = null;
		/// <summary>
		/// Caption strip in the top bar, built by CreateWindowRegion; Paint fills it in live mode,
		/// and PositionImageDescription draws into its bounds.
		/// </summary>
		protected System.Drawing.Region m_CaptionRegion;
		protected string m_szImageDescription;
		RALVONOContextMenu	m_ContextMenu;

		public RALVONOImageWindow()
		{
			//
			// Required for Windows Form Designer support
			//
			// causes redraw when window is resized, otherwise display looks odd when window is enlarged
			this.ResizeRedraw = true;
			// UserPaint with AllPaintingInWmPaint and DoubleBuffer lets the Paint handler draw the
			// whole shaped frame off-screen in one pass, without a separate background erase.
			this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);

			InitializeComponent();

			// + Installs controls in this dialog
			InstallControls();

			// Replaces the WhiteSmoke back colour that InitializeComponent set.
			this.CloseButton.BackColor = RALVONOColor.DustyGray;
			this.panelViewer.BackColor = Color.Black;

			// Setup rectangles
			ToolBarRect = new Rectangle(this.ClientRectangle.X, this.ClientRectangle.Y, this.ClientRectangle.Width, 20);
			ResizeRect = new Rectangle(this.Width - 20, this.Height - 20, 20, 20);
			LiveModeOn = false;
			this.Font = FontHelper.GetUnivers57Font(9.0f, FontStyle.Regular);

			ImageDescriptionText = "No image Description available !";
			ShowImageDescriptionText = true;
		}

		~RALVONOImageWindow()
		{
		}

		public Control Viewer
		{
			get { return ViewerControl; }
			set
			{
				// A null value throws on the Parent assignment. Docking to fill makes the control
				// follow panelViewer whenever Load or MouseUp resizes the panel.
				ViewerControl = value;
				ViewerControl.Parent = panelViewer;
				ViewerControl.Dock = DockStyle.Fill;
			}
		}

		public bool LiveModeOn
		{
			get { return m_bLiveModeOn; }
			set
			{
				// Repaints only when the value changes; Invalidate followed by Update paints
				// synchronously before the setter returns.
				if (m_bLiveModeOn != value)
				{
					m_bLiveModeOn = value;
					this.Invalidate();
					this.Update();
				}
			}
		}

		public string ImageDescriptionText
		{
			get { return m_szImageDescription; }
			set
			{
				// Strings compare by value, so assigning equal text causes no repaint.
				if (m_szImageDescription != value)
				{
					m_szImageDescription = value;
					this.Invalidate();
					this.Update();
				}
			}
		}


		public bool ShowImageDescriptionText
		{
			get { return m_bShowImageDescriptionText; }
			set
			{
				if (m_bShowImageDescriptionText != value)
				{
					m_bShowImageDescriptionText = value;
					this.Invalidate();
					this.Update();
				}
			}
		}

		[Category ("Behavior")]
		[Description("Gets or sets the RALVONOContextMenu associated with the control.")]
		[Browsable(false)]
		[DefaultValue("")]
		public RALVONOContextMenu RALVONOContextMenu
		{
			get {return this.m_ContextMenu;}
			set {	this.m_ContextMenu = value;	}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public new ContextMenu ContextMenu
		{
			// Hides the standard menu so it never pops up; a right-click opens RALVONOContextMenu from
			// the MouseUp handler instead.
			get	{ return null;	}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.CloseButton = new System.Windows.Forms.Button();
			this.panelViewer = new VelmeTro.Drawing.RALVONOBufferedPanel();
			this.SuspendLayout();
			// 
			// CloseButton
			// 
			this.CloseButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.CloseButton.BackColor = System.Drawing.Color.WhiteSmoke;
			this.CloseButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.CloseButton.Font = new System.Drawing.Font("Tahoma", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.CloseButton.ForeColor = System.Drawing.Color.Black;
			this.CloseButton.Location = new System.Drawing.Point(600, 8);
			this.CloseButton.Name = "CloseButton";
			this.CloseButton.Size = new System.Drawing.Size(16, 17);
			this.CloseButton.TabIndex = 0;
			this.CloseButton.Text = "X";
			this.CloseButton.Click += new System.EventHandler(this.CloseButton_Click);
			// 
			// panelViewer
			// 
			this.panelViewer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.panelViewer.BackColor = System.Drawing.Color.Black;
			this.panelViewer.Location = new System.Drawing.Point(7, 28);
			this.panelViewer.Name = "panelViewer";
			this.panelViewer.Size = new System.Drawing.Size(566, 547);
			this.panelViewer.TabIndex = 1;
			// 
			// RALVONOImageWindow
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(625, 594);
			this.Controls.Add(this.panelViewer);
			this.Controls.Add(this.CloseButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "RALVONOImageWindow";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.TransparencyKey = System.Drawing.Color.Transparent;
			this.Resize += new System.EventHandler(this.RALVONOImageWindow_Resize);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.RALVONOImageWindow_MouseDown);
			this.Load += new System.EventHandler(this.RALVONOImageWindow_Load);
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.RALVONOImageWindow_MouseUp);
			this.Move += new System.EventHandler(this.RALVONOImageWindow_Move);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.RALVONOImageWindow_Paint);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.RALVONOImageWindow_MouseMove);
			this.ResumeLayout(false);

		}
		#endregion


		/// <summary>
		/// Installs controls in the window..
		/// </summary>
		private void InstallControls()
		{
		}
		/// <summary>
		/// Creates a region that defines the window's shape.
		/// </summary>
		private void CreateWindowRegion()
		{
			// Don't need the window's current location since we're using
			// the client area and not the window itself.
			Rectangle rect = this.ClientRectangle;
			// The shape is built from a GraphicsPath.
			int xLeftDivider = rect.X + System.Convert.ToInt32(rect.Width * 0.3);

			// The outline cuts away the area above y = 20 and the area below Bottom - 40 to the
			// left of the divider. It joins that to the full-height right part with diagonal
			// slopes and has 24-pixel rounded corners on the right. For the designer client size
			// 625x594, xLeftDivider is Convert.ToInt32(187.5) = 188, because Convert rounds halves
			// to even.
			GraphicsPath path = new GraphicsPath();

			path.AddLine(rect.X+2, rect.Y+20, xLeftDivider, rect.Y+20);
			path.AddLine(xLeftDivider, rect.Y+20, xLeftDivider + 20, rect.Y);
			path.AddLine(xLeftDivider + 20, rect.Y, rect.Right - 12, rect.Y);
			path.AddArc(rect.Right-24, rect.Top, 24, 24, 270, 90);
			path.AddLine(rect.Right, rect.Y + 12, rect.Right, rect.Bottom - 12);
			path.AddArc(rect.Right-24, rect.Bottom-24, 24, 24, 0, 90);
			path.AddLine(rect.Right, rect.Bottom, xLeftDivider + 20, rect.Bottom);
			path.AddLine(xLeftDivider + 20, rect.Bottom, xLeftDivider, rect.Bottom - 40);
			path.AddLine(xLeftDivider, rect.Bottom - 40, rect.X+2, rect.Bottom - 40);
			path.AddLine(rect.X+2, rect.Bottom-20, rect.X+2, rect.Y + 20);

			path.CloseFigure();
			// Setting Region clips the form to this outline, so nothing outside it is drawn or
			// receives mouse input.
			this.Region = new Region(path);

			path.Dispose();

			// Create the caption region
			GraphicsPath captionRectPath = new GraphicsPath();
			// Caption shape from xLeftDivider + 4 to Right - 80 between y = 2 and y = 18, with its
			// left side following the outline's slope. At width 625 its bounds run from x = 192 to
			// x = 545.
			captionRectPath.AddLine(xLeftDivider + 4, rect.Y+18, xLeftDivider + 20, rect.Y + 2);
			captionRectPath.AddLine(xLeftDivider + 20, rect.Y + 2, rect.Right - 80, rect.Y + 2);
			captionRectPath.AddLine(rect.Right - 80, rect.Y + 2, rect.Right - 80, rect.Y + 18);
			captionRectPath.AddLine(rect.Right - 80, rect.Y + 18, xLeftDivider + 4, rect.Y + 18);
			m_CaptionRegion = new Region(captionRectPath);
			captionRectPath.Dispose();

			// Viewer area with a 5-pixel left margin below the 23-pixel top bar, leaving 47 pixels
			// on the right and 44 at the bottom; at 625x594 it is (5, 23, 573, 527).
			ViewerControlRect = new Rectangle(rect.X + 5, rect.Y + 23, rect.Width - 52, rect.Height - 67);
			// nDelta is the gap to the right of the viewer less 3 pixels: 625 - 578 - 3 = 44. That
			// gives ToolBarRectRight (581, 63, 44, 487) and ToolBarRectBottom (228, 553, 350, 41)
			// at the same size.
			int nDelta = this.ClientRectangle.Right - ViewerControlRect.Right - 3;
			ToolBarRectRight = new Rectangle(ViewerControlRect.Right + 3, ViewerControlRect.Top + 40, nDelta, ViewerControlRect.Height - 40);
			ToolBarRectBottom = new Rectangle(xLeftDivider + 40, ViewerControlRect.Bottom + 3, ViewerControlRect.Right - xLeftDivider - 40, rect.Bottom - ViewerControlRect.Bottom - 3);

		}

		private void CloseButton_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void RALVONOImageWindow_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Coordinates are client-relative; storing them negated lets MouseMove add them to the
			// screen cursor position.
			if (e.Button == MouseButtons.Left && ToolBarRect.Contains(e.X, e.Y))
			{
				mouseOffset.X = -e.X;
				mouseOffset.Y = -e.Y;
				DragState = true;
				// The panel stays hidden until MouseUp; meanwhile Paint fills the viewer area
				// black.
				panelViewer.Visible = false;
				// Capture keeps MouseMove and MouseUp arriving at the form even when the cursor
				// leaves it, which fast drags and resizes need.
				Capture = true;
			}

			// This is a separate check, not an else branch; both can fire only if the two
			// rectangles overlap, which needs a client height under 40.
			if (e.Button == MouseButtons.Left && ResizeRect.Contains(e.X, e.Y))
			{
				mouseOffset.X = -e.X;
				mouseOffset.Y = -e.Y;
				ResizeState = true;
				Cursor.Current = Cursors.SizeNWSE;
				panelViewer.Visible = false;
				Capture = true;
			}
		}

		private void RALVONOImageWindow_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Shows the diagonal sizing cursor while the pointer hovers over the corner without
			// the left button held.
			if( e.Button != MouseButtons.Left && ResizeRect.Contains(e.X, e.Y) )
			{
				Cursor.Current = Cursors.SizeNWSE;
			}

			if (DragState)
			{
				// Update mouse position
				Point position = Control.MousePosition;

				// Example: grabbed at client (50, 10) with the cursor at screen (400, 300), the
				// form moves to (350, 290).
				position.Offset(mouseOffset.X, mouseOffset.Y);
				this.Location = position;
			}

			if (ResizeState)
			{
				// With no border, ClientRectangle.Right equals Width, so the new width is simply
				// e.X; a cursor at client x = 700 makes the form 700 wide. The height follows the
				// same rule with e.Y.
				this.Width = this.Width + (e.X - this.ClientRectangle.Right);
				this.Height = this.Height + (e.Y - this.ClientRectangle.Bottom);

				CreateWindowRegion();
			}

			
		}

		private void RALVONOImageWindow_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Any left release ends both drag and resize, even if neither was active. It then
			// places panelViewer into ViewerControlRect, which resizing has recomputed.
			if (e.Button == MouseButtons.Left)
			{
				Capture = false;
				DragState = false;
				ResizeState = false;
				Cursor.Current = Cursors.Default;
				panelViewer.Size = ViewerControlRect.Size;
				panelViewer.Location = new Point(ViewerControlRect.X, ViewerControlRect.Y);
				panelViewer.Visible = true;
			}
			else if (e.Button == MouseButtons.Right && this.m_ContextMenu != null)
			{
				// Opens at the click point in client coordinates. Without an assigned
				// RALVONOContextMenu, a right-click does nothing.
				this.m_ContextMenu.Show(this, new	Point(e.X, e.Y));
			}

		}

		private void RALVONOImageWindow_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			// Draw round-side-frame
			Graphics graphics = e.Graphics;
			RALVONOColor ralvono_color = new RALVONOColor(this.Enabled);
			Brush brViewerFrame = new SolidBrush(ralvono_color.GetGrayWhite());
			Brush brWindowFrame = new SolidBrush(ralvono_color.GetBlackBlue());
			Brush brBlackFrame = new SolidBrush(Color.Black);

			// Create a caption bar gradient brush
			LinearGradientBrush gradBrush = new LinearGradientBrush(
				m_CaptionRegion.GetBounds(graphics), 
				ralvono_color.GetCoralRed(), 
				ralvono_color.GetBlackBlue(), 
				LinearGradientMode.Horizontal);

			// Fill in the region
			graphics.SmoothingMode = SmoothingMode.AntiAlias;
			// Fills the whole shaped region with the frame colour before the caption, viewer
			// border and text are drawn over it.
			graphics.FillRegion(brWindowFrame, this.Region);
			
			// The gradient and live label are drawn only in live mode; otherwise the caption keeps
			// the frame colour.
			if (LiveModeOn)
			{
				using(Font smallFont = FontHelper.GetUniversB67Font(9, FontStyle.Italic))
				{
					String text = ResourceObjects.Instance.S_Live;
					SizeF szf = graphics.MeasureString(text, smallFont);

					// Fill caption region
					graphics.FillRegion(gradBrush, m_CaptionRegion);

					// Draw the text
					RectangleF rect = m_CaptionRegion.GetBounds(graphics);
					// The live label starts 30 pixels into the caption bounds and is exactly as
					// wide as its measured text.
					rect.Location = new PointF(rect.X + 30, rect.Y);
					rect.Size = new SizeF(szf.Width, rect.Height);

					FontHelper.ApplyTextHints(graphics);
					StringFormat stringFormat = new StringFormat();
					stringFormat.LineAlignment = StringAlignment.Center;
					stringFormat.Alignment = StringAlignment.Near;
					graphics.DrawString(text, smallFont, new SolidBrush(ralvono_color.GetWhite()), rect, stringFormat);
				}
			}

			graphics.SmoothingMode = SmoothingMode.Default;
			//Create the window frame
			Rectangle rect1 = ViewerControlRect;
			// One pixel larger than ViewerControlRect on each side, so with panelViewer on top
			// only a 1-pixel border shows. During a drag or resize the panel is hidden, so the
			// whole area shows black.
			rect1.Inflate(1,1);
			if (ResizeState || DragState)
			{
				graphics.FillRectangle(brBlackFrame, rect1);
			}
			else
			{
				graphics.FillRectangle(brViewerFrame, rect1);
			}

			if (ShowImageDescriptionText)
			{
				PositionImageDescription(graphics);
			}

		}

		private void RALVONOImageWindow_Resize(object sender, System.EventArgs e)
		{
			// Rebuilds the top bar and corner from the current size; the viewer-related rectangles
			// come from CreateWindowRegion instead.
			ToolBarRect = new Rectangle(this.ClientRectangle.X, this.ClientRectangle.Y, this.ClientRectangle.Width, 20);
			ResizeRect = new Rectangle(this.Width - 20, this.Height - 20, 20, 20);
		}

		private void RALVONOImageWindow_Move(object sender, System.EventArgs e)
		{
			ToolBarRect = new Rectangle(this.ClientRectangle.X, this.ClientRectangle.Y, this.ClientRectangle.Width, 20);
			ResizeRect = new Rectangle(this.Width - 20, this.Height - 20, 20, 20);
		}

		private void RALVONOImageWindow_Load(object sender, System.EventArgs e)
		{
			// Initialize
			CreateWindowRegion();
			// Places panelViewer using the rectangles just computed, as MouseUp does after a drag.
			panelViewer.Size = ViewerControlRect.Size;
			panelViewer.Location = new Point(ViewerControlRect.X, ViewerControlRect.Y);
			panelViewer.Visible = true;
		}
		// The borderless form uses a popup window style
		// with clipped child windows.
		protected override System.Windows.Forms.CreateParams CreateParams
		{
			get
			{
				// Start with base form
				CreateParams baseParams = base.CreateParams;

				// Assignment replaces every style bit the base form set, so only the two values
				// set here remain.
				baseParams.Style = unchecked((int)0x80000000);
				baseParams.Style += 0x02000000;

				return baseParams;
			}
		}

		// Intercepts when the size changes.
		protected override void OnSizeChanged(EventArgs e)
		{
			// Create the window region
			CreateWindowRegion();

			// The region and rectangles are rebuilt before base.OnSizeChanged raises SizeChanged,
			// so its handlers see the new layout.
			base.OnSizeChanged (e);
		}

		private void PositionImageDescription(Graphics g)
		{
			RALVONOColor ralvono_color = new RALVONOColor(this.Enabled);
			bool bWrap = false;
			// Text starts 100 pixels into the caption bounds. With caption bounds 192..545 at
			// width 625, rectText gets x = 292 and width 253, and maxWidth is 253 - 2 = 251.
			int descriptionIndentFrontPart = 100;
			int descriptionFrame = 1;

			// Draw imagedescription text
			RectangleF captionRegionBounds = m_CaptionRegion.GetBounds(g);
			Rectangle descriptionRectangle = new Rectangle((int)captionRegionBounds.X, (int)captionRegionBounds.Y, (int)captionRegionBounds.Width, (int)captionRegionBounds.Height);
			Rectangle rectText = new Rectangle(descriptionRectangle.X + descriptionIndentFrontPart, descriptionRectangle.Y, descriptionRectangle.Width - descriptionIndentFrontPart, descriptionRectangle.Height);
			int maxWidth	= rectText.Width - descriptionFrame * 2;
			int maxHeight	= rectText.Height;

			SolidBrush textBrush = new SolidBrush(ralvono_color.GetWhite());
			StringFormat stringFormat = new StringFormat();
			
			// Right-aligned and vertically centred, so the description sits against the right end
			// of the caption.
			stringFormat.Alignment = StringHelpers.ConvertContentAlignmentToHorizontalStringAlignment(ContentAlignment.MiddleRight);
			stringFormat.LineAlignment = StringHelpers.ConvertContentAlignmentToVerticalStringAlignment(ContentAlignment.MiddleCenter);

			FontHelper.ApplyTextHints(g);
			using(Font textFont = FontHelper.F02_Medium)
			{
				string description = m_szImageDescription;
				SizeF textSize;

				if (bWrap)
				{
					// Will wrap if it won't fit
					stringFormat.FormatFlags = (StringFormatFlags)0;
					textSize = g.MeasureString(description, textFont, new Point(descriptionFrame,descriptionFrame), stringFormat);
				}
				else
				{
					// Try to fit on one line
					stringFormat.FormatFlags = StringFormatFlags.NoWrap;
					// Measured on a single line; when it is wider than maxWidth, TruncateString
					// shortens it to fit before drawing.
					textSize = g.MeasureString(description, textFont, new Point(descriptionFrame,descriptionFrame), stringFormat );
					// Truncate if necessary
					if (textSize.Width > maxWidth)
					{
						description = StringHelpers.TruncateString(description, maxWidth,g, textFont);
					}
				}

				g.DrawString(description, textFont, textBrush, rectText, stringFormat);
			}
		}
	}
}
