/*
 * Draws a panel version of the shaped image frame that hosts a viewer control inside panelViewer,
 * with a left toolbar strip and a notch whose position can be moved. CreateWindowRegion runs on
 * each resize and on each ConnectionPoint change. It clips the panel to a rounded outline inset by
 * 5 pixels, builds the caption region, lays out the toolbar and viewer rectangles, and moves
 * panelViewer into ViewerControlRect. OnPaint then draws the filled shape, the optional live
 * caption, a border around the viewer and the description text from those shared regions.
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
	public class RALVONOImageWindowPanel : VelmeTro.GUI.RALVONOPanel
	{
		protected Rectangle ToolBarRect;
		protected Rectangle ResizeRect;
		protected Rectangle ToolBarRectRight;
		protected Rectangle ToolBarRectLeft;
		protected Rectangle ToolBarRectBottom;
		protected Rectangle ViewerControlRect;
		/// <summary>
		/// Its width is the left offset that Viewer gives the hosted control inside panelViewer.
		/// </summary>
		protected Rectangle RoiButtonRect;
		
		private bool DragState = false;
		private bool ResizeState = false;
		/// <summary>
		/// Only X is used: it is the absolute client x where the top bar steps up and the bottom
		/// steps down. The setter keeps it at 150 or more.
		/// </summary>
		private Point m_ConnectionPoint;
		private Point mouseOffset = new Point(0,0);
		/// <summary>
		/// Arc sizes for the small left corners and the rounded right corners, read by
		/// CreateWindowRegion.
		/// </summary>
		private int m_nLeftRadius = 4;
		private int m_nRightRadius = 18;

		protected bool m_bLiveModeOn = false;
		protected bool m_bShowImageDescriptionText = false;

		protected VelmeTro.Drawing.RALVONOBufferedPanel panelViewer;
		protected Control ViewerControl;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		protected System.ComponentModel.Container components = null;
		protected System.Drawing.Region m_CaptionRegion;
		protected string m_szImageDescription;

		public RALVONOImageWindowPanel() : base()
		{
			this.BackColor = RALVONOColor.BlackBlue;
			panelViewer = new VelmeTro.Drawing.RALVONOBufferedPanel();
			// Anchored on all sides, but CreateWindowRegion also sets its size and location
			// directly on every resize.
			this.panelViewer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.panelViewer.BackColor = System.Drawing.Color.Black;
			this.panelViewer.Location = new System.Drawing.Point(7, 28);
			this.panelViewer.Name = "panelViewer";
			this.panelViewer.Size = new System.Drawing.Size(566, 547);
			this.panelViewer.TabIndex = 1;

			this.Controls.Add(this.panelViewer);
			// Default notch position, which CreateWindowRegion reads on the first resize.
			m_ConnectionPoint = new Point(150, 0);
		}


		protected override void OnPaint(PaintEventArgs e)
		{
			// The base panel paints first, and everything below is drawn over it.
			base.OnPaint (e);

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
			// Fills the clipped shape; Region is in client coordinates, matching the paths built
			// in CreateWindowRegion.
			graphics.FillRegion(brWindowFrame, this.Region);
			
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
			rect1.Inflate(1,1);
			// DragState and ResizeState choose black over GrayWhite for the 1-pixel border around
			// the viewer.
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

		protected override void OnResize(EventArgs e)
		{
			// Create window region
			CreateWindowRegion();

			// The region, rectangles and panelViewer layout are updated before base.OnResize, so
			// Resize handlers see the new shape.
			base.OnResize (e);
		}

		private void PositionImageDescription(Graphics g)
		{
			RALVONOColor ralvono_color = new RALVONOColor(this.Enabled);
			bool bWrap = false;
			int descriptionIndentFrontPart = 100;
			int descriptionFrame = 1;

			// Draw imagedescription text
			RectangleF captionRegionBounds = m_CaptionRegion.GetBounds(g);
			Rectangle descriptionRectangle = new Rectangle((int)captionRegionBounds.X, (int)captionRegionBounds.Y, (int)captionRegionBounds.Width, (int)captionRegionBounds.Height);
			// Same text layout as the form's: the text starts 100 pixels into the caption bounds
			// and is truncated to that width less 2 when it measures wider.
			Rectangle rectText = new Rectangle(descriptionRectangle.X + descriptionIndentFrontPart, descriptionRectangle.Y, descriptionRectangle.Width - descriptionIndentFrontPart, descriptionRectangle.Height);
			int maxWidth	= rectText.Width - descriptionFrame * 2;
			int maxHeight	= rectText.Height;

			SolidBrush textBrush = new SolidBrush(ralvono_color.GetWhite());
			StringFormat stringFormat = new StringFormat();
			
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

		private void CreateWindowRegion()
		{
			// Don't need the window's current location since we're using
			// the client area and not the window itself.
			Rectangle rect = this.ClientRectangle;
			// Everything is built inside a 5-pixel margin; for a 600x500 client, rect is (5, 5,
			// 590, 490).
			rect.Inflate(-5, -5);

			// The shape is built from a GraphicsPath.
			int xLeftDivider = m_ConnectionPoint.X;

			// xLeftDivider is an absolute client x taken from ConnectionPoint and is not offset by
			// the 5-pixel margin.
			GraphicsPath path = new GraphicsPath();

			path.AddLine(rect.X+m_nLeftRadius/2, rect.Y+20, xLeftDivider, rect.Y+20);
			path.AddLine(xLeftDivider, rect.Y+20, xLeftDivider + 20, rect.Y);
			path.AddLine(xLeftDivider + 20, rect.Y, rect.Right - 12, rect.Y);
			// The right corners use RightRadius as the arc size; with the default of 18, the
			// straight right edge runs from Top + 9 to Bottom - 9.
			path.AddArc(rect.Right-RightRadius-1, rect.Top, RightRadius, RightRadius, 270, 90);
			path.AddLine(rect.Right, rect.Top + RightRadius/2, rect.Right, rect.Bottom - RightRadius/2);
			path.AddArc(rect.Right-RightRadius-1, rect.Bottom-RightRadius-1, RightRadius, RightRadius, 0, 90);
			path.AddLine(rect.Right - RightRadius/2, rect.Bottom, xLeftDivider + 30, rect.Bottom);
			// The bottom slope runs from xLeftDivider + 30 up 40 pixels to xLeftDivider, wider
			// than the 20-pixel top slope.
			path.AddLine(xLeftDivider + 30, rect.Bottom, xLeftDivider, rect.Bottom - 40);
			path.AddLine(xLeftDivider, rect.Bottom - 40, rect.X+m_nLeftRadius/2, rect.Bottom - 40);
			// The left corners are arcs of size LeftRadius (4 by default), so the left strip spans
			// from y = 20 to Bottom - 40.
			path.AddArc(rect.X, rect.Bottom-40-m_nLeftRadius-1, m_nLeftRadius, m_nLeftRadius, 90, 90);
			path.AddLine(rect.X, rect.Bottom-40-m_nLeftRadius/2, rect.X, rect.Y + 20 + m_nLeftRadius/2);
			path.AddArc(rect.X, rect.Y+20, m_nLeftRadius, m_nLeftRadius, 180, 90);

			path.CloseFigure();
			this.Region = new Region(path);

			path.Dispose();

			// Create the caption region
			GraphicsPath captionRectPath = new GraphicsPath();
			captionRectPath.AddLine(xLeftDivider + 4, rect.Y+18, xLeftDivider + 20, rect.Y + 2);
			captionRectPath.AddLine(xLeftDivider + 20, rect.Y + 2, rect.Right - 80, rect.Y + 2);
			captionRectPath.AddLine(rect.Right - 80, rect.Y + 2, rect.Right - 80, rect.Y + 18);
			captionRectPath.AddLine(rect.Right - 80, rect.Y + 18, xLeftDivider + 4, rect.Y + 18);
			m_CaptionRegion = new Region(captionRectPath);
			captionRectPath.Dispose();

			// Worked for 600x500: ToolBarRectLeft is (5, 68, 50, 383) and ViewerControlRect is
			// (58, 28, 487, 423). nDelta is 600 - 545 - 3 = 52, giving ToolBarRectRight (546, 68,
			// 52, 383) and ToolBarRectBottom (250, 452, 295, 32).
			ToolBarRectLeft = new Rectangle(rect.X, rect.Y + 23 + 40, 50, rect.Height - 107);
			ViewerControlRect = new Rectangle(ToolBarRectLeft.Right + 3, rect.Y + 23, rect.Width - ToolBarRectLeft.Width - 53, rect.Height - 67);
			int nDelta = this.ClientRectangle.Right - ViewerControlRect.Right - 3;
			ToolBarRectRight = new Rectangle(ViewerControlRect.Right + 1, ViewerControlRect.Top + 40, nDelta, ViewerControlRect.Height - 40);
			ToolBarRectBottom = new Rectangle(xLeftDivider + 100, ViewerControlRect.Bottom + 1, ViewerControlRect.Right - xLeftDivider - 100, 32);
			
			// Initialize
			panelViewer.Size = ViewerControlRect.Size;
			panelViewer.Location = new Point(ViewerControlRect.X, ViewerControlRect.Y);
			panelViewer.Visible = true;
		}
		public Control Viewer
		{
			get { return ViewerControl; }
			set
			{
				// A null value throws on the Parent assignment. The control is not docked: it is
				// placed RoiButtonRect.Width from the left and sized from panelViewer at this
				// moment.
				ViewerControl = value;
				ViewerControl.Parent = panelViewer;
				ViewerControl.Location = new Point(RoiButtonRect.Width, 0);
				ViewerControl.Size = new Size(panelViewer.Width - RoiButtonRect.Width, panelViewer.Height); 
			}
		}

		public bool LiveModeOn
		{
			get { return m_bLiveModeOn; }
			set
			{
				if (m_bLiveModeOn != value)
				{
					m_bLiveModeOn = value;
					this.Invalidate();
					this.Update();
				}
			}
		}

		public Point ConnectionPoint
		{
			get { return m_ConnectionPoint;	}
			set
			{
				// Only X is compared, so a value with a new Y and the same X is ignored. The
				// stored X is raised to at least 150, so setting X = 100 stores 150.
				if (value.X != m_ConnectionPoint.X)
				{
					m_ConnectionPoint = value;
					m_ConnectionPoint.X = Math.Max(m_ConnectionPoint.X, 150);
					// The outline and layout are rebuilt here because moving the notch causes no
					// resize.
					this.CreateWindowRegion();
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
		public int LeftRadius
		{
			get {	return this.m_nLeftRadius;	}

			set
			{
				// This setter only repaints; the outline picks up the new value the next time
				// CreateWindowRegion runs, on a resize or a ConnectionPoint change.
				m_nLeftRadius = value;
				this.Invalidate();
				this.Update();
			}
		}
		public int RightRadius
		{
			get {	return m_nRightRadius;	}

			set
			{
				// Like LeftRadius, this setter only repaints; the outline uses the new value on
				// the next CreateWindowRegion call.
				m_nRightRadius = value;
				this.Invalidate();
				this.Update();
			}
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public new ContextMenu ContextMenu
		{
			// This getter always returns null and the property has no setter, so no standard menu
			// can be set or read through this type.
			get	{ return null;	}
		}
	}
}
