/*
 * Draws a vertical three-dimensional box standing for the range from Minimum to Maximum, with a
 * sand-yellow slice at the actuator position and optional red slices at a left and a right fixed
 * position. Each paint first recomputes the box corners in DrawCuboid, then turns values into
 * pixel rows with GetPixelPosition and stores the hit regions that the mouse handlers test, so
 * hit-testing reflects the last paint. Pressing the left button on a slice starts a drag that
 * GetDevOffset turns back into value units. Clicking a side arrow toggles LeftEdge or RightEdge.
 * The position properties clamp to the range, refresh the text boxes, keep Delta as the distance
 * between left and right, and raise change events.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Windows.Forms;
using System.Globalization;
using System.Resources;
using VelmeTro.General;
using System.Management;

namespace VelmeTro.GUI
{
	/// <summary>
	/// Summary description for RALVONOStepSizeControl.
	/// </summary>
	/// 
	
	#region RALVONOStepSizeControl
	//*************************************************************************
	/// <summary>
	/// Step Size Control
	/// </summary>
	/// 
	
	public class RALVONOStepSizeControl : Control
	{

		#region Attributes
		private double m_dMinimum;
		private double m_dMaximum;
		private double m_dActuatorPosition;
		private double m_dLeftPosition;
		private double m_dRightPosition;
		private bool m_bIsLeft;
		private bool m_bIsRight;
		private string m_sUnit = "µm";
		private int m_Steps;
		private double m_dDelta;

		//width & height of the cuboid representing a value range
		private Point m_CubePoint1;
		/// <summary>
		/// Left corner of the box's bottom face; DrawCuboid sets it and m_CubePoint1 (top face) on
		/// every paint, and the rows between their Y values are the pixel span that
		/// GetPixelPosition and GetDevOffset map onto the value range.
		/// </summary>
		private Point m_CubePoint2;

		private Point m_ActuatorPoint1;
		

		//center button for the actuator
		private Region m_RegionActuator;
		
		
		/// <summary>
		/// Drag flags set by OnMouseDown and cleared by a left-button OnMouseUp; at most one of
		/// them is set per mouse-down, because the region checks there are chained with else.
		/// </summary>
		private bool m_bMoveActuator;
		private bool m_bMoveLeft;
		private bool m_bMoveRight;
		/// <summary>
		/// Mouse point and value taken at drag start, so each move computes the new value from the
		/// whole offset since the press instead of adding up small steps.
		/// </summary>
		private Point m_StartPoint;
		private double m_dStartValue;
		/// <summary>
		/// Hit regions rebuilt during painting: the two side arrows toggle the edges, and the two
		/// side slices start a left or right drag.
		/// </summary>
		private Region m_RegionButtonLeft;
		private Region m_RegionButtonRight;
		private Region m_RegionLeft;
		private Region m_RegionRight;

		/// <summary>
		/// Caption texts drawn by OnPaint above the matching text boxes, above the delta box and
		/// across the top of the control.
		/// </summary>
		private string m_LeftCaption;
		private string m_RightCaption;
		private string m_DeltaCaption;
		private string m_PosCaption;
		private string m_Caption;
		/// <summary>
		/// When false, Minimum maps to the top face and Maximum to the bottom face; when true the
		/// mapping is flipped and drag offsets change sign.
		/// </summary>
		private bool m_bChangeOrientation;

		/// <summary>
		/// Child text boxes that DrawLeftButton and DrawRightButton move on each paint so they
		/// follow their arrows; the delta box is read-only and OnResize places it and the position
		/// box.
		/// </summary>
		private VelmeTro.GUI.RALVONOTextBox m_TextBoxLeft;
		private VelmeTro.GUI.RALVONOTextBox m_TextBoxRight;
		private VelmeTro.GUI.RALVONOTextBox m_TextBoxDelta;
		private VelmeTro.GUI.RALVONOTextBox m_TextBoxActuatorPos;
		/// <summary>
		/// Composite format used for every number shown; SetTextFormat rebuilds it from
		/// m_DecimalPlaces.
		/// </summary>
		private string m_TextFormat = "{0:0.##}";
		private int m_DecimalPlaces = 2;
		/// <summary>
		/// Menu shown on right-button release; it stays null unless the RALVONOContextMenu property
		/// is set.
		/// </summary>
		private RALVONOContextMenu m_ContextMenu;
		#endregion
		
		#region Events
		/// <summary>
		/// Raised only from OnMouseMove while the actuator slice is dragged, not when
		/// ActuatorPosition is assigned in code or through its text box.
		/// </summary>
		[Browsable(true)]
		[Category("Action")]
		[Description("Fired if ActuatorPosition property changed.")]
		public event EventHandler ActuatorPositionChanged;
		
		/// <summary>
		/// Raised only while the left slice is dragged and LeftEdge is on, never from direct
		/// assignment of LeftPosition.
		/// </summary>
		[Category("Action")]
		[Description("Fired if LeftPosition property changed.")]
		[Browsable(true)]
		public event EventHandler LeftPositionChanged;
		
		[Category("Action")]
		[Browsable(true)]
		[Description("Fired if RightPosition property changed.")]
		public event EventHandler RightPositionChanged;

		[Category("Action")]
		[Description("Fired if LeftEdge property changed.")]
		[Browsable(true)]
		public event EventHandler LeftEdgeChanged;
		
		[Description("Fired if RightEdge property changed.")]
		[Browsable(true)]
		[Category("Action")]
		public event EventHandler RightEdgeChanged;
		
		[Browsable(true)]
		[Category("Action")]
		[Description("Fired if the delta value changed.")]
		public event EventHandler DeltaChanged;
		#endregion

		#region Constructors

		//*************************************************************************
		/// <summary>
		/// Create a Step Size Control
		/// </summary> 
		/// 
		public RALVONOStepSizeControl()
		{

			// User painting with double buffering, and ResizeRedraw so a resize repaints the whole
			// box.
			this.ResizeRedraw = true;
			this.SetStyle(ControlStyles.UserPaint
							| ControlStyles.AllPaintingInWmPaint
							| ControlStyles.DoubleBuffer, true);
			this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);

			// Default range 0 to 200 with all three positions in the middle, so Delta starts at 0.
			m_dMinimum = 0;
			m_dMaximum = 200;
			m_dActuatorPosition = 100;
			m_dLeftPosition = 100;
			m_dRightPosition = 100;
			m_bIsLeft = false;
			m_bIsRight = false;
			m_Steps = 1;
			m_dDelta = 0;
			m_CubePoint1 = new Point(0,0);
			m_CubePoint2 = new Point(0,0);
			m_ActuatorPoint1 = new Point(0,0);
			m_bMoveActuator = false;
			m_bMoveLeft = false;
			m_bMoveRight = false;
			// Empty regions let OnMouseMove and OnMouseDown run before the first paint without
			// matching any point.
			m_RegionActuator = new Region();
			m_RegionActuator.MakeEmpty();
			
			m_RegionLeft = new Region();
			m_RegionLeft.MakeEmpty();
			m_RegionRight = new Region();
			m_RegionRight.MakeEmpty();

			m_LeftCaption = @"Begin";
			m_RightCaption = @"End";
			m_DeltaCaption = @"z = ";
			m_PosCaption = @"z-Position";
			m_Caption = @"x = y = 240.83 µm";


			// The text boxes must exist before Size is set, because the size change raises
			// OnResize, which positions the delta and position boxes.
			CreateControls();

			this.Size = new System.Drawing.Size(200,100);
		}
		#endregion

		#region Event methods

		/// <summary>
		/// Parses the typed text with the current UI culture and goes through LeftPosition, so the
		/// value is clamped and Delta is updated; on a parse error the text is restored from the
		/// stored value.
		/// </summary>
		private void m_TextBoxLeft_TextSubmitted(object sender, EventArgs e)
		{
			try{
				double dNewPosition = System.Convert.ToDouble(m_TextBoxLeft.Text, CultureInfo.CurrentUICulture);
				LeftPosition = dNewPosition;
			}
			catch(System.Exception ee){
				System.Console.WriteLine("Exception :" + ee.Message);
				RALVONOMessageBox.Show("Sorry, this is not a valid number.");
				m_TextBoxLeft.Text = string.Format(CultureInfo.CurrentUICulture, m_TextFormat, m_dLeftPosition);
			}

			// Moves focus back to the control once the text is submitted, whether parsing worked
			// or not.
			this.Focus();
		}

		private void m_TextBoxRight_TextSubmitted(object sender, EventArgs e)
		{
			try{
				double dNewPosition = System.Convert.ToDouble(m_TextBoxRight.Text, CultureInfo.CurrentUICulture);
				RightPosition = dNewPosition;
			}
			catch(System.Exception ee){
				System.Console.WriteLine("Exception :" + ee.Message);
				RALVONOMessageBox.Show("Sorry, this is not a valid number.");
				m_TextBoxRight.Text = string.Format(CultureInfo.CurrentUICulture, m_TextFormat, m_dRightPosition);
			}

			this.Focus();
		}

		/// <summary>
		/// Like the left handler, but the actuator value also drags any edge that is off (see
		/// ActuatorPosition).
		/// </summary>
		private void m_TextBoxActuatorPos_TextSubmitted(object sender, EventArgs e)
		{
			try{
				double dNewPosition = System.Convert.ToDouble(m_TextBoxActuatorPos.Text, CultureInfo.CurrentUICulture);
				ActuatorPosition = dNewPosition;
			}
			catch(System.Exception ee){
				System.Console.WriteLine("Exception :" + ee.Message);
				RALVONOMessageBox.Show("Sorry, this is not a valid number.");
				m_TextBoxActuatorPos.Text = string.Format(CultureInfo.CurrentUICulture, m_TextFormat, m_dActuatorPosition);
			}

			// Restores the same background that CreateControls gives this box.
			m_TextBoxActuatorPos.BackColor = Color.FromArgb(255,228,169);

			this.Focus();
		}
		#endregion

		#region System.Windows.Forms.Control event methods
		
		//*************************************************************************
		/// <summary>
		/// Is triggered if the parent of the control is changed
		/// </summary>
		/// <param name="e"></param>
		protected override void OnParentChanged(EventArgs e){
			base.OnParentChanged(e);

			// Copies the parent's back colour so the background filled in OnPaint matches the
			// surrounding form; OnParentBackColorChanged keeps it in step later.
			if (this.Parent != null)
				this.BackColor = this.Parent.BackColor;
		
		}
		
		//*************************************************************************
		/// <summary>
		/// Is triggered if the backcolor of the parent window is changed
		/// </summary>
		/// <param name="e"></param>
		protected override void OnParentBackColorChanged(EventArgs e){
			base.OnParentBackColorChanged (e);

			if (this.Parent != null)
				this.BackColor = Parent.BackColor;
		
		}

		//*************************************************************************
		/// <summary>
		/// Is triggered if the control need to redraw
		/// </summary>
		/// <param name="e"></param>
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);

			// Colour helper built from Enabled; it supplies the text and arrow colours that change
			// with the enabled state.
			RALVONOColor ralvonoColor = new RALVONOColor(Enabled);

			Graphics g = e.Graphics;

			//background color
			Brush bgBrush = new SolidBrush(this.BackColor);
			g.FillRectangle(bgBrush,this.ClientRectangle);
			bgBrush.Dispose();
			
			g.SmoothingMode = SmoothingMode.AntiAlias;

			// Must run before any GetPixelPosition call, since it sets m_CubePoint1 and
			// m_CubePoint2 for the current client size.
			DrawCuboid(g);

			//draw left cube
			int	nLeftY = 0;
			// Row of each edge slice; both stay 0 while the matching edge is off, which the
			// actuator outline test below also sees.
			int nRightY = 0;

			// One-point placeholders; they are replaced by the four slice corners only when the
			// matching edge is on.
			Point[] leftButtons=new Point[1];
			leftButtons[0] = new Point(0,0);
			Point[] rightButtons=new Point[1];
			rightButtons[0] = new Point(0,0);
			
			if(m_bIsLeft)
			{
				leftButtons = GetPointsFromPosition(GetPixelPosition(m_dLeftPosition));
				nLeftY = leftButtons[0].Y;

				GraphicsPath graphPath = new System.Drawing.Drawing2D.GraphicsPath();
				graphPath.AddPolygon(leftButtons);
				// The slice outline becomes the drag region for OnMouseDown and OnMouseMove.
				m_RegionLeft = new Region(graphPath);
			}
			//draw right cube
			if(m_bIsRight)
			{
				rightButtons = GetPointsFromPosition(GetPixelPosition(m_dRightPosition));
				nRightY = rightButtons[0].Y;

				GraphicsPath graphPath = new System.Drawing.Drawing2D.GraphicsPath();
				graphPath.AddPolygon(rightButtons);
				m_RegionRight = new Region(graphPath);
				
			}

			// Half-transparent red fills the band between the fixed positions.
			Brush cubeBrush = new SolidBrush(Color.FromArgb(150,Color.Red));
			Pen cubePen = new Pen(RALVONOColor.Black);

			//draw cube
			if(m_bIsLeft && m_bIsRight)
			{
				// The slice with the smaller Y is higher on screen, so it is filled as the band's
				// top face; the two quads below join left-to-front and front-to-right corners of
				// both slices to form the front faces.
				if(nLeftY < nRightY)
				{
					g.FillPolygon(cubeBrush,leftButtons);
					g.DrawPolygon(cubePen,leftButtons);

					// Corner order from GetPointsFromPosition: 0 left, 1 back, 2 right, 3 front.
					Point[] polygon1 = {leftButtons[0],leftButtons[3],rightButtons[3],rightButtons[0]};
					Point[] polygon2 = {leftButtons[3],leftButtons[2],rightButtons[2],rightButtons[3]};
					g.FillPolygon(cubeBrush,polygon1);
					g.DrawPolygon(cubePen,polygon1);
					g.FillPolygon(cubeBrush,polygon2);
					g.DrawPolygon(cubePen,polygon2);
				}
				else
				{
					g.FillPolygon(cubeBrush,rightButtons);
					g.DrawPolygon(cubePen,rightButtons);

					Point[] polygon1 = {rightButtons[0],rightButtons[3],leftButtons[3],leftButtons[0]};
					Point[] polygon2 = {rightButtons[3],rightButtons[2],leftButtons[2],leftButtons[3]};
					g.FillPolygon(cubeBrush,polygon1);
					g.DrawPolygon(cubePen,polygon1);
					g.FillPolygon(cubeBrush,polygon2);
					g.DrawPolygon(cubePen,polygon2);
				}
			}
			else if(m_bIsLeft && !m_bIsRight)
			{
				// With only one edge on, just that single slice is drawn.
				g.FillPolygon(cubeBrush,leftButtons);
				g.DrawPolygon(cubePen,leftButtons);
			}
			else if(!m_bIsLeft && m_bIsRight)
			{
				g.FillPolygon(cubeBrush,rightButtons);
				g.DrawPolygon(cubePen,rightButtons);		
			}

			// The actuator slice is drawn over the red band, and its outline is stored as the
			// actuator drag region.
			Point[] mainPoints = GetPointsFromPosition(GetPixelPosition(m_dActuatorPosition));

			GraphicsPath graphPath1 = new System.Drawing.Drawing2D.GraphicsPath();
			graphPath1.AddPolygon(mainPoints);
			m_RegionActuator = new Region(graphPath1);

			Color penColor = RALVONOColor.SandYellow;
			// The outline turns bright yellow when the actuator's left corner lies between the two
			// edge rows inclusive, in either order.
			if ((mainPoints[0].Y >= nLeftY && mainPoints[0].Y <= nRightY) ||
				(mainPoints[0].Y >= nRightY && mainPoints[0].Y <= nLeftY))
			{
				penColor = System.Drawing.Color.Yellow;
			}

			Brush sandYellowBrush = new SolidBrush(Color.FromArgb(200,RALVONOColor.SandYellow));
			g.FillPolygon(sandYellowBrush,mainPoints);
			Pen sandYellowPen = new Pen(penColor);
			g.DrawPolygon(sandYellowPen,mainPoints);

			// Arrows are drawn after the slices; they also move the left and right text boxes to
			// their rows.
			DrawLeftButton(g);
			DrawRightButton(g);
			//draw steps between left and right point
			if(m_bIsLeft && m_bIsRight)
			{
				// Tick marks are spread evenly between the two edge rows; for example Steps 5 over
				// 80 pixels gives 4 gaps of 20, so ticks at 0, 20, 40, 60 and 80 below the upper
				// edge.
				Pen stepPen = new Pen(Color.Black);
				//calculate delta area between buttons
				float fDelta = Math.Abs(leftButtons[0].Y - rightButtons[0].Y);
				
				// With one step the gap count would be 0, so it is set to 1 and the only tick sits
				// at the upper edge.
				float fspaces = (float)( m_Steps - 1);
				if(m_Steps == 1)
					fspaces = m_Steps;
			
				float fYFragment =  fDelta / fspaces;

				// Ticks start at the box's left corner x and are 3 pixels long.
				float rightY = leftButtons[0].X;
				float leftY = Math.Min(leftButtons[0].Y, rightButtons[0].Y);
				for(int i = 0; i < m_Steps; i++)
				{
					g.DrawLine(stepPen, rightY, leftY+i*fYFragment, rightY+3, leftY+i*fYFragment);
				}
			}

			// Captions are laid out relative to the text boxes, so OnResize and the arrow drawing
			// must have placed those boxes first.
			Color textColor = ralvonoColor.GetColor(this.ForeColor);
			StringFormat format = new StringFormat();
			format.LineAlignment = StringAlignment.Center;
			format.Alignment = StringAlignment.Far;
			FontHelper.ApplyTextHints(g);
			Font serif = FontHelper.F02_Medium;
			try
			{
				// The delta caption is right-aligned in the space left of the delta box, keeping
				// 10 pixels from each side.
				Rectangle displayRect = new	Rectangle(this.ClientRectangle.Left+10,m_TextBoxDelta.Top,m_TextBoxDelta.Left-20,m_TextBoxDelta.Height);
				g.DrawString(m_DeltaCaption,serif,new SolidBrush(textColor),displayRect,format);
			
				format.LineAlignment = StringAlignment.Far;
				format.Alignment = StringAlignment.Near;
				// Position caption sits one box height plus 2 pixels above the position box.
				displayRect = new Rectangle(m_TextBoxActuatorPos.Left,m_TextBoxActuatorPos.Top-(m_TextBoxActuatorPos.Height+2),m_TextBoxActuatorPos.Width,m_TextBoxActuatorPos.Height);
				g.DrawString(m_PosCaption,serif,new SolidBrush(textColor),displayRect,format);

				format.LineAlignment = StringAlignment.Far;
				format.Alignment = StringAlignment.Center;
				displayRect = new Rectangle(m_TextBoxLeft.Left,m_TextBoxLeft.Top-(m_TextBoxLeft.Height+2),m_TextBoxLeft.Width,m_TextBoxLeft.Height);
				g.DrawString(m_LeftCaption,serif,new SolidBrush(textColor),displayRect,format);

				displayRect = new Rectangle(m_TextBoxRight.Left,m_TextBoxRight.Top-(m_TextBoxRight.Height+2),m_TextBoxRight.Width,m_TextBoxRight.Height);
				g.DrawString(m_RightCaption,serif,new SolidBrush(textColor),displayRect,format);


				format.LineAlignment = StringAlignment.Center;
				format.Alignment = StringAlignment.Center;
				// Control caption spans the top strip of 20 pixels, inset 10 pixels on each side.
				displayRect = new Rectangle(this.ClientRectangle.Left+10,this.ClientRectangle.Top+5,this.ClientRectangle.Width-20,20);
				
				g.DrawString(m_Caption,serif,new SolidBrush(textColor),displayRect,format);

				// The unit in brackets is centred in the 20 pixels above the delta box.
				displayRect = new Rectangle(m_TextBoxDelta.Left,m_TextBoxDelta.Top-20,m_TextBoxDelta.Width,20);
				g.DrawString("[" + m_sUnit + "]",serif,new SolidBrush(textColor),displayRect,format);
			}
			finally {
				if (serif != null)
					((IDisposable)serif).Dispose();
			}
		}

		//*************************************************************************
		/// <summary>
		/// Is triggered if the mouse moved above the control
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove (e);

			// The resize cursor appears over any draggable slice; edge slices keep their last
			// painted region even after an edge is turned off.
			Point mousePoint = new Point(e.X,e.Y);
			
			// check if the mouse position is in the actuator region
			if((m_RegionActuator.IsVisible(mousePoint))||(m_RegionLeft.IsVisible(mousePoint))||(m_RegionRight.IsVisible(mousePoint)))
			{
				this.Cursor = System.Windows.Forms.Cursors.SizeNS;
			}
			else
			{
				this.Cursor = System.Windows.Forms.Cursors.Default;
			}

			if(m_bMoveActuator)
			{
				// Vertical movement since the press is turned into value units and added to the
				// start value; the setter clamps the result to the range.
				int offset = (e.Y - m_StartPoint.Y);
				double newValue = GetDevOffset(offset);
				ActuatorPosition = m_dStartValue + newValue;
				SendActuatorPositionChangedEvent();
			}

			// Left and right drags work the same way but fire their events only while the matching
			// edge is on.
			if(m_bMoveLeft)
			{
				int offset = (e.Y - m_StartPoint.Y);
				double newValue = GetDevOffset(offset);
				LeftPosition = m_dStartValue + newValue;
				SendLeftPositionChangedEvent();
			}

			if(m_bMoveRight)
			{
				int offset = (e.Y - m_StartPoint.Y);
				double newValue = GetDevOffset(offset);
				RightPosition = m_dStartValue + newValue;
				SendRightPositionChangedEvent();
			}

		}

		//*************************************************************************
		/// <summary>
		/// Is triggered if is pressed any mouse button over the control
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown (e);

			// Only the left button starts drags or toggles edges; right clicks are handled in
			// OnMouseUp.
			if (e.Button != MouseButtons.Left)
				return;

			// The actuator is tested first, so where it overlaps an edge slice the actuator is
			// dragged.
			Point mousePoint = new Point(e.X,e.Y);
			//check if the mouse position is in the actuator region
			if(m_RegionActuator.IsVisible(mousePoint))
			{
				// Capture keeps mouse moves coming to this control while dragging outside its
				// bounds.
				m_StartPoint = new Point(e.X,e.Y);
				m_dStartValue = m_dActuatorPosition;
				m_bMoveActuator = true;
				this.Capture = true;
			}
			//check if the mouse is in the Point Left
			else if(m_RegionLeft.IsVisible(mousePoint))
			{
				m_StartPoint = new Point(e.X,e.Y);
				m_dStartValue = m_dLeftPosition;
				m_bMoveLeft = true;
				this.Capture = true;
			}
			//check if the mouse is in the Point Right
			else if(m_RegionRight.IsVisible(mousePoint))
			{
				m_StartPoint = new Point(e.X,e.Y);
				m_dStartValue = m_dRightPosition;
				m_bMoveRight = true;
				this.Capture = true;
			}
			// Arrow tests are separate from the slice tests, so a press on an arrow toggles that
			// edge whatever else was hit.
			if(m_RegionButtonLeft.IsVisible(mousePoint))
			{
				LeftEdge = !m_bIsLeft;
			}
			if(m_RegionButtonRight.IsVisible(mousePoint))
			{
				RightEdge = !m_bIsRight;
			}
		}

		//*************************************************************************
		/// <summary>
		/// Is triggered if the mouse button is up over the control
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp (e);

			// The context menu opens on right-button release at the mouse point, and nothing else
			// changes.
			if (e.Button == MouseButtons.Right)
			{
				if (m_ContextMenu != null)
				{
					m_ContextMenu.Show(this, new Point(e.X, e.Y));
				}
			}

			if (e.Button != MouseButtons.Left)
				return;

			// Ends every drag and releases capture; the next press must hit a region again.
			m_bMoveActuator = false;
            m_bMoveLeft = false;
            m_bMoveRight = false;
			this.Capture = false;
			this.Cursor = System.Windows.Forms.Cursors.Default;
		}

		//*************************************************************************
		/// <summary>
		/// is triggered if the control changed size
		/// </summary>
		/// <param name="e"></param>
		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);

			// The delta box is centred 2 pixels above the bottom and the position box sits in the
			// bottom-right corner; DrawCuboid derives the box's bottom face from the delta box
			// top.
			m_TextBoxDelta.Size = new Size(80,20);
			m_TextBoxDelta.Location = new Point((this.ClientRectangle.Width-m_TextBoxDelta.Width) / 2,this.ClientRectangle.Bottom-m_TextBoxDelta.Height-2);
			m_TextBoxActuatorPos.Size = new Size(80,20);
			m_TextBoxActuatorPos.Location = new Point(this.ClientRectangle.Right - m_TextBoxActuatorPos.Width - 2,this.ClientRectangle.Bottom-m_TextBoxActuatorPos.Height-2);

			// Repaints so the box and regions match the new size.
			this.Invalidate();
		}

		#endregion

		#region Helper methods

		//*************************************************************************
		/// <summary>
		/// Create all needed textboxes
		/// </summary>
		private void CreateControls()
		{
			//create textbox for left point
			m_TextBoxLeft = new VelmeTro.GUI.RALVONOTextBox();
			// The left and right boxes stay disabled until their edge is turned on, because
			// LeftEdge and RightEdge switch Enabled.
			m_TextBoxLeft.BorderColorTop = Color.Black;
			m_TextBoxLeft.BorderColorBottom = Color.Black;
			m_TextBoxLeft.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left);
			m_TextBoxLeft.Location = new System.Drawing.Point(0, 0);
			m_TextBoxLeft.Size = new System.Drawing.Size(50, 20);
			m_TextBoxLeft.TextAlign = HorizontalAlignment.Right;
			m_TextBoxLeft.Enabled = false;
			m_TextBoxLeft.TextSubmitted += new EventHandler(m_TextBoxLeft_TextSubmitted);
			this.Controls.Add(m_TextBoxLeft);

			//create textbox for right point
			m_TextBoxRight = new VelmeTro.GUI.RALVONOTextBox();
			m_TextBoxRight.BorderColorTop = Color.Black;
			m_TextBoxRight.BorderColorBottom = Color.Black;
			m_TextBoxRight.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			m_TextBoxRight.Location = new System.Drawing.Point(0, 0);
			m_TextBoxRight.Size = new System.Drawing.Size(50, 20);
			m_TextBoxRight.TextAlign = HorizontalAlignment.Right;
			m_TextBoxRight.Enabled = false;
			m_TextBoxRight.TextSubmitted += new EventHandler(m_TextBoxRight_TextSubmitted);
			this.Controls.Add(m_TextBoxRight);

			//create textbox for delta value
			m_TextBoxDelta = new RALVONOTextBox();
			m_TextBoxDelta.BorderColorTop = RALVONOColor.DustyGray;
			m_TextBoxDelta.BorderColorBottom = RALVONOColor.DustyGray;
			m_TextBoxDelta.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
			m_TextBoxDelta.Location = new Point(0,0);
			m_TextBoxDelta.Size = new Size(80,20);
			m_TextBoxDelta.TextAlign = HorizontalAlignment.Right;
			m_TextBoxDelta.Enabled = false;
			// The delta box only shows Delta; it has no submit handler.
			m_TextBoxDelta.ReadOnly = true;
			m_TextBoxDelta.ForeColor = Color.White;
			m_TextBoxDelta.BackColor = RALVONOColor.DustyGray;
			this.Controls.Add(m_TextBoxDelta);

			//create textbox for current position
			m_TextBoxActuatorPos = new RALVONOTextBox();
			m_TextBoxActuatorPos.BorderColorTop = RALVONOColor.SandYellow;
			m_TextBoxActuatorPos.BorderColorBottom = RALVONOColor.SandYellow;
			m_TextBoxActuatorPos.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
			m_TextBoxActuatorPos.Location = new Point(0,0);
			m_TextBoxActuatorPos.Size = new Size(80,20);
			m_TextBoxActuatorPos.TextAlign = HorizontalAlignment.Right;
			// Only the position box takes typed values from the start.
			m_TextBoxActuatorPos.Enabled = true;
			m_TextBoxActuatorPos.TextSubmitted += new EventHandler(m_TextBoxActuatorPos_TextSubmitted);
			m_TextBoxActuatorPos.BackColor = System.Drawing.Color.FromArgb(255,228,169);
			// Uses default ToString instead of m_TextFormat; the first setter call replaces this
			// text with the formatted value.
			double dValue = Math.Round(m_dActuatorPosition, 2);
			m_TextBoxActuatorPos.Text = dValue.ToString();
			this.Controls.Add(m_TextBoxActuatorPos);
		}

		//*************************************************************************
		/// <summary>
		/// Draws the cuboid
		/// </summary>
		/// <param name="g"></param>
		private void DrawCuboid(Graphics g)
		{
			Pen blackPen = new Pen(Color.Black);
			Pen borderPen = new Pen(RALVONOColor.DustyGray);
			borderPen.DashStyle = DashStyle.Dash;

			//calculate width
			int nWidth = this.ClientRectangle.Width - 180;
			// The box keeps a 90-pixel margin on each side for the arrows and text boxes; depth is
			// half the width minus 2, and its quarter sets the slant. For a width of 300: nWidth
			// 120, left 90, right 210, depth 58, slant 14.
			int nLeft = this.ClientRectangle.Left + 90;
			int nRight = this.ClientRectangle.Right - 90;
			int nDepth = nWidth / 2 -2;
			int nTop = this.ClientRectangle.Top + 30;
			int nBottom = m_TextBoxDelta.Top - 20;

			
			// Top face corners, with that width: left (90,44), back (152,30), right (210,44),
			// front (148,58).
			m_CubePoint1 = new Point(nLeft,nTop + nDepth / 4);
			Point topLineRight = new Point(nRight - nDepth, nTop);
			Point point3 = new Point(nRight,m_CubePoint1.Y);
			Point point4 = new Point(nLeft + nDepth,m_CubePoint1.Y + nDepth/4);

			Point[] topRect = new Point[4] {m_CubePoint1,topLineRight,point3,point4};

			g.DrawPolygon(blackPen,topRect);

			// The bottom face is the top face moved down so its front corner rests 20 pixels above
			// the delta box; its hidden back edges use the dashed grey pen.
			m_CubePoint2 = new Point(nLeft,nBottom - nDepth / 4);
			Point botLineRight = new Point(nRight - nDepth, m_CubePoint2.Y - (nDepth/4));
			Point botRight = new Point(nRight,m_CubePoint2.Y);
			Point botLeft = new Point(nLeft + nDepth,nBottom);
			
			//DEPTH LINE
			g.DrawLine(borderPen, m_CubePoint2, botLineRight);
			g.DrawLine(borderPen, botLineRight, botRight);
			g.DrawLine(blackPen, botRight, botLeft);
			g.DrawLine(blackPen, botLeft, m_CubePoint2);
			g.DrawLine(blackPen, m_CubePoint1, m_CubePoint2);

			// Vertical edges: the back one is solid down to the front-corner row of the top face
			// and dashed below, and the other three are solid.
			g.DrawLine(blackPen,topLineRight.X, topLineRight.Y,botLineRight.X, point4.Y);
			g.DrawLine(borderPen,botLineRight.X, point4.Y, botLineRight.X, botLineRight.Y); 
			
			g.DrawLine(blackPen,point3,botRight);
			g.DrawLine(blackPen, point4, botLeft);
		}

		//*************************************************************************
		/// <summary>
		/// Draw the steps between left and right cube
		/// </summary>
		/// <param name="g"></param>
		private void DrawSteps(Graphics g)
		{

		}

		//*************************************************************************
		/// <summary>
		/// Draw the left button
		/// </summary>
		/// <param name="g"></param>
		private void DrawLeftButton(Graphics g)
		{
			RALVONOColor ralvonoColor = new RALVONOColor(Enabled);
			int position = 0;
			
			// With the edge off the arrow follows the actuator row, so the left text box stays
			// beside the actuator slice.
			if(m_bIsLeft)
			{
				position = GetPixelPosition(m_dLeftPosition);
			}
			else
			{
				position = GetPixelPosition(m_dActuatorPosition);
			}

			// A five-point arrow from x 65 to 88 pointing at the box's left corner at 90; with a
			// 20-pixel text box it is 16 pixels tall.
			Point Position1 = new Point(65,position - (m_TextBoxLeft.Height / 2 - 2));
			Point Position2 = new Point(80,position - (m_TextBoxLeft.Height / 2 - 2));
			Point Position3 = new Point(88,position);
			Point Position4 = new Point(80,position + (m_TextBoxLeft.Height / 2 - 2));
			Point Position5 = new Point(65,position + (m_TextBoxLeft.Height / 2 - 2));
			Point[] points = new Point[] {Position1,Position2,Position3,Position4,Position5};

			Pen borderPen = new Pen(Color.White);
			Color brushColor = ralvonoColor.GetBlackBlue();
			if(m_bIsLeft)
			{
				brushColor = ralvonoColor.GetCoralRed();
			}
			Brush brushFill = new SolidBrush(brushColor);

			g.FillPolygon(brushFill,points);
			g.DrawPolygon(borderPen,points);

			// The text box is moved during painting so it lines up with the arrow.
			m_TextBoxLeft.Location = new Point(2,Position1.Y - 1);
			m_TextBoxLeft.Size = new Size(61,20);

			GraphicsPath graphPath = new System.Drawing.Drawing2D.GraphicsPath();
			graphPath.AddPolygon(points);
			// This region is the click target that toggles LeftEdge in OnMouseDown.
			m_RegionButtonLeft = new Region(graphPath);
		}

        //*************************************************************************
		/// <summary>
		/// Draw the right button
		/// </summary>
		/// <param name="g"></param>
		private void DrawRightButton(Graphics g)
		{
			RALVONOColor ralvonoColor = new RALVONOColor(Enabled);
			int position = 0;

			if(m_bIsRight)
			{
				position = GetPixelPosition(m_dRightPosition);
			}
			else
			{
				position = GetPixelPosition(m_dActuatorPosition);
			}

			// Mirror of the left arrow measured from the right edge, pointing at the box's right
			// corner 90 pixels in.
			int right = this.ClientRectangle.Right;
			Point Position1 = new Point(right-65,position - (m_TextBoxRight.Height / 2 - 2));
			Point Position2 = new Point(right-80,position - (m_TextBoxRight.Height / 2 - 2));
			Point Position3 = new Point(right-88,position);
			Point Position4 = new Point(right-80,position + (m_TextBoxRight.Height / 2 - 2));
			Point Position5 = new Point(right-65,position + (m_TextBoxRight.Height / 2 - 2));
				
			Point[] points = new Point[] {Position1,Position2,Position3,Position4,Position5};

			Pen borderPen = new Pen(Color.White);
			Color brushColor = ralvonoColor.GetBlackBlue();
			if(m_bIsRight)
			{
				brushColor = ralvonoColor.GetCoralRed();
			}
			Brush brushFill = new SolidBrush(brushColor);

			g.FillPolygon(brushFill,points);
			g.DrawPolygon(borderPen,points);

			// Keeps the right box 2 pixels from the client's right edge, beside its arrow.
			m_TextBoxRight.Location = new Point(right - 63,Position1.Y - 1);
			m_TextBoxRight.Size = new Size(61,20);
			
			GraphicsPath graphPath = new System.Drawing.Drawing2D.GraphicsPath();
			graphPath.AddPolygon(points);
			m_RegionButtonRight = new Region(graphPath);
		}

		//*************************************************************************
		/// <summary>
		/// Calculate the points of the polygon from the given position in pixel
		/// </summary>
		/// <param name="nPos"></param>
		/// <returns></returns>
		private Point[] GetPointsFromPosition(int nPos)
		{
			// Uses the same margin and depth formulas as DrawCuboid so each slice matches the
			// box's faces.
			int nWidth = this.ClientRectangle.Width - 180;
			int nLeft = this.ClientRectangle.Left + 90;
			int nRight = this.ClientRectangle.Right - 90;
			int nDepth = nWidth / 2 -2;

			int nPointY1 = nPos;

			// Slice corners in the order left, back, right, front; the given row is the left and
			// right corner height, with back above and front below by a quarter of the depth.
			Point Position1 = new Point(nLeft,nPointY1);
			Point	Position2 = new Point(nRight - nDepth,nPointY1 - nDepth / 4);
			Point Position3 = new Point(nRight,nPointY1);
			Point Position4 = new Point(nLeft + nDepth,nPointY1 + nDepth / 4);
			Point [] points1 = new Point[4] {Position1,Position2,Position3,Position4};

			return points1;
		}

		//*************************************************************************
		/// <summary>
		/// Calculate the designated pixel-position from the give parameter
		/// </summary>
		/// <param name="dDevValue"></param>
		/// <returns></returns>
		private int GetPixelPosition(double dDevValue)
		{
			double dPosition =0;
			// Clamps the value into the range first, so out-of-range positions are drawn at the
			// nearest face.
			dDevValue = Math.Max(m_dMinimum,dDevValue);
			dDevValue = Math.Min(m_dMaximum,dDevValue);

			
			int nWidth = m_CubePoint2.Y - m_CubePoint1.Y;
			double dValueRange = m_dMaximum - m_dMinimum;
			// Pixels per value unit: for faces at Y 50 and 250 and range 0 to 200 this is 1.
			double dPixelValue = (double)nWidth / dValueRange;

			if(!m_bChangeOrientation)
			{
				// Minimum at the top face: value 40 gives row 90 with the numbers above; flipped,
				// it is measured up from the bottom face and gives 210.
				dPosition = m_CubePoint1.Y + ((dDevValue - m_dMinimum) * dPixelValue);
			}
			else
			{
				dPosition = m_CubePoint2.Y - ((dDevValue - m_dMinimum) * dPixelValue);
			}
			
			// Rounds to the nearest row, with halves going to the even neighbour.
			return Convert.ToInt32(dPosition, CultureInfo.CurrentUICulture);
		}

		//*************************************************************************
		/// <summary>
		/// Calculate the difference between actuator end and nPixel
		/// </summary>
		/// <param name="nPixel"></param>
		/// <returns></returns>
		private double GetDevOffset(int nPixel)
		{
			int nWidth = m_CubePoint2.Y - m_CubePoint1.Y;
			double dValueRange = m_dMaximum - m_dMinimum;
			// Value units per pixel, the inverse of GetPixelPosition's factor: 200 rows for range
			// 0 to 400 gives 2, so moving 10 pixels down adds 20.
			double dPixel = dValueRange / (double)nWidth;
			double offset = (nPixel) * dPixel;

			if(m_bChangeOrientation)
			{
				// With flipped orientation, moving down lowers the value, so the 10-pixel example
				// gives -20.
				offset *= -1;
			}
			return offset;
		}

		//*************************************************************************
		/// <summary>
		/// Update common paramter and redrawing the control
		/// </summary>
		private void UpdateStepValue()
		{
			//reset drawing
			this.Invalidate();
		}

		//*************************************************************************
		/// <summary>
		/// Update width paramter and redrawing the control
		/// </summary>
		private void UpdateStepSizeValue()
		{
			//reset drawing
			this.Invalidate();
		}

		//*************************************************************************
		/// <summary>
		/// Set the number format for the textboxes
		/// </summary>
		private void SetTextFormat()
		{
			string sFormat = "";

			// One optional digit per decimal place; for 3 the format is {0:0.###}, which drops
			// trailing zeros.
			for (int i = 0; i < m_DecimalPlaces; i++) 
			{
				sFormat = sFormat + "#";
			}

			// A value of 0 or less gives whole numbers only.
			if (m_DecimalPlaces > 0) 
			{
				m_TextFormat = "{0:0." + sFormat + "}";
			} 
			else 
			{
				m_TextFormat = "{0:0}";
			}
		}

		//*************************************************************************
		/// <summary>
		/// Notify a ActuatorPositionChanged if it exists
		/// </summary>
		private void SendActuatorPositionChangedEvent()
		{
			// Fired only by OnMouseMove during an actuator drag.
			if (ActuatorPositionChanged != null)
			{
				ActuatorPositionChanged(this, new System.EventArgs());
			}
		}

		//*************************************************************************
		/// <summary>
		/// Notify a LeftPositionChanged if it exists
		/// </summary>
		private void SendLeftPositionChangedEvent()
		{
			// Also requires the left edge to be on, because with it off the left position just
			// follows the actuator.
			if ((LeftPositionChanged != null) && (m_bIsLeft))
			{
				LeftPositionChanged(this, new System.EventArgs());
			}
		}

		//*************************************************************************
		/// <summary>
		/// Notify a RightPositionChanged if it exists
		/// </summary>
		private void SendRightPositionChangedEvent()
		{
			if ((RightPositionChanged != null) && (m_bIsRight))
			{
				RightPositionChanged(this, new System.EventArgs());
			}
		}
		#endregion

		#region Properties
		//*************************************************************************
		/// <summary>
		/// Set the orientation along min-max, true = min bottom & max top or false = min top & max bottom
		/// </summary>
		/// 
        [Browsable(true)]
        [Category("RALVONO Properties")]
        [Description("Change the orientation of the maximum and minimum value of the cube.")]
        public bool ChangeOrientation
		{
			get{return m_bChangeOrientation;}
			set
			{ 
				// The box is repainted at once, with the same stored values mapped the other way.
				m_bChangeOrientation = value;
				this.Invalidate();
				this.Update();
			}
		}
 
		//*************************************************************************
		/// <summary>
		/// Set the minimum range value for the actuator
		/// </summary>
		/// 
		[Category("RALVONO Properties")]
		[Description("The minimum value of the step range.")]
		[Browsable(true)]
		public double Minimum
		{
			get{return m_dMinimum;}
			set
			{
				// Stored positions are not clamped again here; GetPixelPosition clamps them only
				// when drawing.
				if (m_dMinimum != value)
				{
					m_dMinimum = value;
					this.Invalidate();
					this.Update();
				}
			}
		}
		
		//*************************************************************************
		/// <summary>
		/// Set the maximum range value for the actuator
		/// </summary>
		
		[Category("RALVONO Properties")]
		[Description("The maximum value of the step range.")]
		[Browsable(true)]
		public double Maximum
		{
			get{return m_dMaximum;}
			set
			{
				if (m_dMaximum != value)
				{
					m_dMaximum = value;
					this.Invalidate();
					this.Update();
				}
			}
		}

		[Description("Set the number of decimal places for all values shown in the control.")]
		[Browsable(true)]
		[Category("RALVONO Properties")]
		public int DecimalPlaces
		{
			get {return m_DecimalPlaces;}
			set 
			{
				// Only the format changes; shown text keeps its old form until the next value
				// change.
				m_DecimalPlaces = value; 
				SetTextFormat();
			}
		}
		
		//*************************************************************************
		/// <summary>
		/// Set the current value of the device
		/// </summary>
		/// 
		[Category("RALVONO Properties")]
		[Description("The current value of the actuator position.")]
		[Browsable(true)]
		public double ActuatorPosition
		{
			get{return m_dActuatorPosition;}
			set
			{
				// Compares before clamping, so assigning the same out-of-range value again repeats
				// the clamp and text update.
				if(m_dActuatorPosition != value)
				{
					// Clamp to [Minimum, Maximum]: with the default range, 250 becomes 200 and -5
					// becomes 0.
					m_dActuatorPosition = Math.Max(m_dMinimum,value);
					m_dActuatorPosition = Math.Min(m_dMaximum,m_dActuatorPosition);
					m_TextBoxActuatorPos.Text = string.Format(CultureInfo.CurrentUICulture, m_TextFormat, m_dActuatorPosition);
					m_TextBoxActuatorPos.Update();

					// An edge that is off follows the actuator, so with both off Delta stays 0.
					if((!m_bIsLeft))
						LeftPosition = m_dActuatorPosition;
					if((!m_bIsRight))
						RightPosition = m_dActuatorPosition;

					this.Invalidate();
					this.Update();
				}
			}
		}
		
		//*************************************************************************
		/// <summary>
		/// Set the current value of the left fix position
		/// </summary>
		/// 
		[Description("The current value of the left fix position.")]
		[Category("RALVONO Properties")]
		[Browsable(true)]
		public double LeftPosition
		{
			get{return m_dLeftPosition;}
			set
			{
				if(m_dLeftPosition != value)
				{
					// Same clamping as ActuatorPosition, and the left text box is refreshed even
					// while disabled.
					m_dLeftPosition = Math.Max(m_dMinimum,value);
					m_dLeftPosition = Math.Min(m_dMaximum,m_dLeftPosition);
					m_TextBoxLeft.Text = string.Format(CultureInfo.CurrentUICulture, m_TextFormat, m_dLeftPosition);

					// Delta is the distance in either order: left 80 and right 120 give 40.
					double dDelta = Math.Abs(m_dRightPosition - m_dLeftPosition);

					// DeltaChanged fires only when the distance really changes, not on every
					// position change.
					if(dDelta != m_dDelta)
					{
						m_dDelta = dDelta;
						m_TextBoxDelta.Text = string.Format(CultureInfo.CurrentUICulture, m_TextFormat, m_dDelta);
						if (DeltaChanged != null)
							DeltaChanged(this, new System.EventArgs());
					}
					this.Invalidate();
					this.Update();
				}
			}

		
		}
		
		//*************************************************************************
		/// <summary>
		/// Set the current value of the right fix position
		/// </summary>
		/// 
		[Browsable(true)]
		[Description("The current value of the right fix position.")]
		[Category("RALVONO Properties")]
		public double RightPosition
		{
			get{return m_dRightPosition;}
			set
			{
				if(m_dRightPosition != value)
				{
					// Mirror of LeftPosition; both setters share the same Delta update.
					m_dRightPosition = Math.Max(m_dMinimum,value);
					m_dRightPosition = Math.Min(m_dMaximum,m_dRightPosition);
					m_TextBoxRight.Text = string.Format(CultureInfo.CurrentUICulture, m_TextFormat, m_dRightPosition);

					double dDelta = Math.Abs(m_dRightPosition - m_dLeftPosition);

					if(dDelta != m_dDelta)
					{
						m_dDelta = dDelta;
						m_TextBoxDelta.Text = string.Format(CultureInfo.CurrentUICulture, m_TextFormat, m_dDelta);
						if (DeltaChanged != null)
							DeltaChanged(this, new System.EventArgs());
					}
					this.Invalidate();
					this.Update();
				}
			}
		}

		//*************************************************************************
		/// <summary>
		/// Set the left edge on or off
		/// </summary>
		/// 
		[Description("Set or delete the left edge.")]
		[Browsable(true)]
		[Category("RALVONO Properties")]
		public bool LeftEdge
		{
			get{return m_bIsLeft;}
			set
			{
				if(m_bIsLeft != value)
				{
					m_bIsLeft = value;

					// Turning the edge on fixes the left position at the current actuator value
					// and enables its text box.
					if(m_bIsLeft)
					{
						m_TextBoxLeft.Enabled = true;
						LeftPosition = ActuatorPosition;
						if(m_bIsRight)
						{
							// Both edges on marks the delta box coral red; it goes back to grey
							// when either edge is turned off.
							m_TextBoxDelta.BackColor = RALVONOColor.CoralRed;
							m_TextBoxDelta.BorderColorTop = RALVONOColor.CoralRed;
							m_TextBoxDelta.BorderColorBottom = RALVONOColor.CoralRed;
						}
					}
					else
					{
						m_TextBoxLeft.Enabled = false;
						// Turning the edge off snaps the left position back to the actuator, so
						// the band disappears.
						LeftPosition = ActuatorPosition;
						m_TextBoxDelta.BackColor = RALVONOColor.DustyGray;
						m_TextBoxDelta.BorderColorTop = RALVONOColor.DustyGray;
						m_TextBoxDelta.BorderColorBottom = RALVONOColor.DustyGray;
					}

					this.Invalidate();
					this.Update();

					// Raised after the repaint, also when the change came from clicking the arrow.
					if (LeftEdgeChanged != null)
						LeftEdgeChanged(this, new System.EventArgs());
				}
			}
		}

		//*************************************************************************
		/// <summary>
		/// Set the right edge on or off
		/// </summary>
		/// 
		[Description("Set or delete the right edge.")]
		[Browsable(true)]
		[Category("RALVONO Properties")]
		public bool RightEdge
		{
			get{return m_bIsRight;}
			set
			{
				if(m_bIsRight != value)
				{
					m_bIsRight = value;

					if(m_bIsRight)
					{
						m_TextBoxRight.Enabled = true;
						// Mirror of LeftEdge for the right side.
						RightPosition = ActuatorPosition;
						if(m_bIsLeft)
						{
							m_TextBoxDelta.BackColor = RALVONOColor.CoralRed;
							m_TextBoxDelta.BorderColorTop = RALVONOColor.CoralRed;
							m_TextBoxDelta.BorderColorBottom = RALVONOColor.CoralRed;
						}
					}
					else
					{
						m_TextBoxRight.Enabled = false;
						RightPosition = ActuatorPosition;
						m_TextBoxDelta.BackColor = RALVONOColor.DustyGray;
						m_TextBoxDelta.BorderColorTop = RALVONOColor.DustyGray;
						m_TextBoxDelta.BorderColorBottom = RALVONOColor.DustyGray;
					}
					
					this.Invalidate();
					this.Update();

					if (RightEdgeChanged != null)
						RightEdgeChanged(this, new System.EventArgs());
				}
			}
		}

		
		//*************************************************************************
		/// <summary>
		/// Set the caption of the textbox left
		/// </summary>
		/// 
		[Description("The caption of the left textbox.")]
		[Browsable(true)]
		[Category("RALVONO Properties")]
		public string CaptionLeft
		{
			get{return m_LeftCaption;}
			set
			{
				// Caption setters only invalidate; the new text appears on the next paint.
				m_LeftCaption = value;
				this.Invalidate();
			}
		}
		[Browsable(true)]
		[Description("The caption of the right textbox.")]
		[Category("RALVONO Properties")]
		public string CaptionRight
		{
			get{return m_RightCaption;}
			set
			{
				m_RightCaption = value;
				this.Invalidate();
			}
		}
		[Description("The caption of the left textbox.")]
		[Browsable(true)]
		[Category("RALVONO Properties")]
		public string CaptionDelta
		{
			get{return m_DeltaCaption;}
			set
			{
				m_DeltaCaption = value;
				this.Invalidate();
			}
		}
		[Category("RALVONO Properties")]
		[Browsable(true)]
		[Description("The caption of the current position textbox.")]
		public string CaptionPos
		{
			get{return m_PosCaption;}
			set
			{
				m_PosCaption = value;
				this.Invalidate();
			}
		}
		[Description("The caption of the control.")]
		[Category("RALVONO Properties")]
		[Browsable(true)]
		public string Caption
		{
			get{return m_Caption;}
			set
			{
				m_Caption = value;
				this.Invalidate();
			}
		}
		[Browsable(false)]
		[Description("The absolute difference between left and right point.")]
		[Category("RALVONO Properties")]
		public double Delta
		{
			// Read-only; it is updated only by the LeftPosition and RightPosition setters.
			get{return m_dDelta;}
		}
		[Browsable(true)]
		[Category("RALVONO Properties")]
		[Description("The number of steps, drawn between left and right edge.")]
		public int Steps
		{
			get{return m_Steps;}
			set
			{
				// Used only when both edges are on; it sets how many tick marks OnPaint draws
				// between them.
				m_Steps = value;
				this.Invalidate();
				this.Update();
			}
		}
		[Description("The unit string.")]
		[Category("RALVONO Properties")]
		[Browsable(true)]
		public string Unit
		{
			get {return m_sUnit;}
			// No repaint is requested, so a new unit shows on the next paint.
			set {m_sUnit = value;}
		}

		//*************************************************************************
		/// <summary>
		/// True if the actuator are moving over the control with mouse, otherwise false
		/// </summary>
		/// 
		public bool Dragging
		{
			// True from a left press on a slice until the left button is released.
			get{return (m_bMoveActuator || m_bMoveLeft || m_bMoveRight);}
		}

		/// <summary>
		/// Gets or sets the ContextMenu associated with this control.
		/// The shown RALVONOContextMenu is dependant on mouse-position!
		/// </summary>
		[Category("Behavior")]
		[Description("Gets or sets the RALVONOContextMenu associated with the control.")]
		[Browsable(false)]
		[DefaultValue("")]
		public RALVONOContextMenu RALVONOContextMenu
		{
			get
			{
				return this.m_ContextMenu;
			}
			set
			{
				// OnMouseUp reads this field when the right button is released.
				this.m_ContextMenu = value;
			}
		}

		/// <summary>
		/// Neccessary to hide original ContextMenu-Property
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new ContextMenu ContextMenu
		{
			// The getter always returns null, so callers have to use the RALVONOContextMenu
			// property.
			get{return null;}
		}

		#endregion
	}
	#endregion
}
