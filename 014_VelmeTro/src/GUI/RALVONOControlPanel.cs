using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Security.Permissions;

using VelmeTro.Drawing;
using VelmeTro.General;
using Shadow = VelmeTro.Drawing.Shadow;
using VelmeTro.Pattern;
using VelmeTro.Win32;
using VelmeTro.SubControls;
using uPictureBox = VelmeTro.GUI.RALVONOTextBox.uPictureBox;

namespace VelmeTro.GUI
{	
/// <summary>
/// The RALVONOControlPanel class that implements an expandable control.
/// </summary>
	[ToolboxBitmap(typeof(RALVONOControlPanel),"RALVONOControlPanel.bmp") ]
	[ToolboxItem(true)]
	public class RALVONOControlPanel : System.Windows.Forms.Panel
	{

		#region Events
		///<summary>
		///Event args for the ExtendedChanged event
		///</summary>
		public class ExtendedChangedArgs : EventArgs
		{
			///<summary>
			///The height of the control in pixels if it is small.
			///</summary>
			public int SmallHeight;
			///<summary>
			///The height of the control in pixels if it is extended.
			///</summary>
			public int ExtendedHeight;
			///<summary>
			///True if the control is extended, false if not.
			///</summary>
			public bool IsExtended;
		}

		///<summary>
		///Event fired when the panel was toggled.
		///</summary>
		[Category("Action")]
		[Browsable(true)]
		[Description("Event fired when the panel was toggled.")]
		public event EventHandler ExtendedChanged;

		///<summary>
		///Event fired when the panel was completely expanded.
		///</summary>
		[Category("Action")]
		[Browsable(true)]
		[Description("Event fired when the panel was completely expanded.")]
		public event EventHandler ExpandFinished;

		///<summary>
		///Event args for the animation changed event
		///</summary>
		public class AnimationArgs : EventArgs
		{
			///<summary>
			///The difference between the previous and the actual size.
			///</summary>
			public int DifferenceHeight;
		}
		
		///<summary>
		///Event fired during the panels size was changed.
		///</summary>
		[Category("Action")]
		[Browsable(true)]
		[Description("Event fired during the panels size was changed.")]
		public event EventHandler AnimationChanged;

		///<summary>
		///Event fired when the floating state of the panel was changed.
		///</summary>
		[Category("Action")]
		[Browsable(true)]
		[Description("Event fired when the floating state of the panel was changed.")]
		public event EventHandler FloatingStateChanged;

		///<summary>
		///Event fired when the help icon was clicked.
		///</summary>
		[Category("Action")]
		[Browsable(true)]
		[Description("Event fired if the help icon was clicked.")]
		public event EventHandler HelpClicked;

		///<summary>
		/// Event fired if the two point are away by more than 4 pixels.
		/// The start event of the drag with mouse move
		///</summary>
		[Browsable(false)]
		public event EventHandler StartFloating;

		///<summary>
		/// Event fired if the floating panel is to hide.
		///</summary>
		[Browsable(false)]
		public event EventHandler Close;

		///<summary>
		/// Event fired if the floating panel is to show.
		///</summary>
		[Browsable(false)]
		public event EventHandler Load;

		///<summary>
		/// Event fired when the text was changed.
		///</summary>
		public new event EventHandler TextChanged;

		///<summary>
		/// Occurs when height position has been changed.
		///</summary>
		[Category("Action"), Description("Occurs when the Height property has been changed in some way.")]
		[Browsable(false)]
		public new event EventHandler HeightChanged;

		///<summary>
		///Event fired when a link label is clicked.
		///</summary>
		public new event LinkLabelLinkClickedEventHandler LinkClicked;

		#endregion Events
		
		private static long IDCounter = 0;
		#region Fields
		
		///<summary>
		///True if the panel is moved mouse over.
		///</summary>
		protected bool m_bMouseOver = false;
		///<summary>
		///Number of steps for the animation.
		///</summary>
		protected int m_nSteps;
		///<summary>
		///Extended height.
		///</summary>
		protected int m_ExtendedHeight;
		///<summary>
		///Height in collapsed state.
		///</summary>
		protected int m_SmallHeight;
		///<summary>
		///Height of the panel caption.
		///</summary>
		protected int m_CaptionHeight;
		///<summary>
		///State of the panel.
		///</summary>
		protected ControlPanelState m_PanelState;
		///<summary>
		///Style of the panel.
		///</summary>
		protected ControlPanelStyle m_PanelStyle;
		///<summary>
		///The text shown in the caption line.
		///</summary>
		protected string m_Text;
		///<summary>
		///Size of the rounded corners.
		///</summary>
		protected int m_nRadius;
		///<summary>
		///Transparent color of the background.
		///</summary>
		protected Color m_TransparentColor;
		///<summary>
		///Region of the caption.
		///</summary>
		protected Region m_CaptionRegion;
		///<summary>
		///Rectangle of the toggle circle.
		///</summary>
		protected Rectangle m_ToggleRect;
		///<summary>
		///True if the toggle is to be animated.
		///</summary>
		protected bool m_bAnimation;
		///<summary>
		///True if animation is requested.
		///</summary>
		protected bool m_bDoAnimation;
		///<summary>
		///True if caption line is visible.
		///</summary>
		protected bool m_bCaptionLine;
		///<summary>
		///True if floaing of the panel is requested.
		///</summary>
		protected bool m_bFloating;
		///<summary>
		///True if already floating.
		///</summary>
		protected bool m_bIsFloating;
		///<summary>
		///ID of the panel.
		///</summary>
		protected long m_nID;
		///<summary>
		/// Holds the startpoint for the drag operation. 
		/// With this the floating position will be calculated.
		///</summary>
		public Point DragStartPoint;
		///<summary>
		///Show the floating form in the taskbar.
		///</summary>
		protected bool m_FormShowInTaskbar;
		///<summary>
		///Show the floating form above all other non-top most forms.
		///</summary>
		protected bool m_FormTopMost;
		///<summary>
		///MDI parent of the floating form.
		///</summary>
		protected Form m_MdiParent;
		///<summary>
		///Form to use as the owner of the floating form.
		///</summary>
		protected Form m_Owner;
		///<summary>
		///Corner type of control panel rectangle.
		///</summary>
		protected RoundedCorner m_CornerType;
		///<summary>
		///Close icon box for floating panels.
		///</summary>
		protected PictureBox CloseBtnBox;

		private uPictureBox m_PictureBox;
		///<summary>
		///Bitmap used for the toggle animation.
		///</summary>
		private Bitmap m_Bitmap;
		///<summary>
		///Image for help icon.
		///</summary>
		private Image m_HelpImage;
		///<summary>
		///Location of the help icon.
		///</summary>
		private Rectangle m_HelpRect;
		///<summary>
		///Location of close icon.
		///</summary>
		private Rectangle m_CloseRect;
		///<summary>
		///True if the help icon is shown.
		///</summary>
		private bool m_bHelpIcon;
		///<summary>
		///Parent control.
		///</summary>
		private Control m_ParentControl;
		///<summary>
		///True if the caption is to be shown as link.
		///</summary>
		private bool m_bCaptionAsLink;
		///<summary>
		///True if a back color other than the default back color is used.
		///</summary>
		private bool m_bUseOtherBackColor;
		///<summary>
		///Link label for caption.
		///</summary>
		private RALVONOLinkLabel m_LinkLabel;
		///<summary>
		///Context menu
		///</summary>
		protected RALVONOContextMenu m_ContextMenu;
	
		#endregion Fields
	
		#region ComponentCode

		///<summary>
		///Container for the components.
		///</summary>
		protected System.ComponentModel.Container components;
		///<summary>
		///Tool tip for the link label.
		///</summary>
		private ToolTip m_ToolTip = new ToolTip();
		///<summary>
		///The floating panel from.
		///</summary>
		private FloatingPanelForm m_floatingForm;

		#endregion ComponentCode
	
		///<summary>
		///Ctor to use a rounded rectangle panel.
		///</summary>
		public RALVONOControlPanel(): base()
		{
			// Every instance gets the next number from the static counter, so IDs start at 1 and
			// increase in construction order.
			IDCounter++;
			m_nID = IDCounter;
			ResizeRedraw = true;
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);

			// The snapshot overlay is docked to fill the panel and hidden until a toggle needs it.
			m_PictureBox = new RALVONOTextBox.uPictureBox();
			m_PictureBox.Visible = false;
			m_PictureBox.Image = null;
			this.Controls.Add(m_PictureBox);
			m_PictureBox.BackColor = Color.Transparent;
			m_PictureBox.Dock = DockStyle.Fill;

			InitializeComponent();

			m_HelpImage = ResourceObjects.Instance.Help;

			BackColor = RALVONOColor.GrayWhite;

			m_TransparentColor = Color.Transparent;

			m_CaptionHeight = 20;
			// The collapsed height is the caption plus a 4-pixel border, 24 with the default
			// 20-pixel caption. The actual collapsed size adds one more pixel.
			m_SmallHeight = m_CaptionHeight+4;

			m_nRadius = 20;

			m_Text = "";

			m_PanelState = ControlPanelState.Expanded;
			// The default style is NonCollapsible. The CaptionLine and CornerType setters below
			// depend on it and would ignore their values under any other style.
			m_PanelStyle = ControlPanelStyle.NonCollapsible;

			m_CaptionRegion = new Region ();
			m_ToggleRect = new Rectangle(0,0,0,0);

			// Each new panel takes its Animation flag from the static AllowAnimation switch at
			// construction time. Changing the switch later does not change this per-instance flag,
			// although TogglePanel also checks the switch directly.
			m_bAnimation = AllowAnimation;
			m_nSteps = 3;

			CaptionLine = true;
			CornerType = RoundedCorner.Round;

			m_bFloating = false;
			m_bIsFloating = false;
			m_ToolTip.Active = false;
			m_ToolTip.ShowAlways = true;
			Font = FontHelper.GetUnivers57Font(8, FontStyle.Regular);
			CreateCloseButton();
			CreateLinkLabel();
		}

		///<summary>
		///Clean up any resources being used.
		///</summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		///<summary>
		///Container generator funtion.
		///</summary>
		private void InitializeComponent()
		{
		}

		///<summary>
		/// Draws the close icon for the control.
		///</summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void CloseBtnBox_Paint(object sender, PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			RALVONOColor col = new RALVONOColor ( Enabled );
			GraphicsPath path = new GraphicsPath ();
			Rectangle iconRect = new Rectangle ( CloseBtnBox.ClientRectangle.X, CloseBtnBox.ClientRectangle.Y, CloseBtnBox.ClientRectangle.Width - 1, CloseBtnBox.ClientRectangle.Height - 1);

			g.DrawLine(new Pen( col.GetBlackBlue(), 2), iconRect.Left, iconRect.Top, iconRect.Right, iconRect.Bottom);
			g.DrawLine(new Pen( col.GetBlackBlue(), 2), iconRect.Left, iconRect.Bottom, iconRect.Right, iconRect.Top);
		}

		///<summary>
		/// Eliminates drawing artefacts at close icon.
		///</summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void CloseBtnBox_MouseLeave(object sender, EventArgs e)
		{
			Invalidate();
			Update();
		}

		private void CloseBtnBox_MouseMove(object sender, MouseEventArgs e)
		{
			RALVONOColor col = new RALVONOColor ( Enabled );

			Rectangle myRectangle = CloseBtnBox.Bounds;
			myRectangle.Location = new Point(myRectangle.Location.X-2, myRectangle.Location.Y-2);
			myRectangle.Size = new Size(myRectangle.Size.Width+3, myRectangle.Size.Height+3);

			Graphics newGraphics = Graphics.FromHwnd(Handle);
			Draw.RoundedRectangle(newGraphics, col.GetWhite(), 1, myRectangle, new Size(4, 4));
			newGraphics.Dispose();
		}

		///<summary>
		///Sends the close click event to the homing form.
		///</summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void CloseBtnBox_Click(object sender, EventArgs e)
		{
			SendCloseEvent();
		}

		///<summary>
		///Sends the help clicked event to the homing form.
		///</summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void HelpBtnBox_Click(object sender, EventArgs e)
		{
			SendHelpClickedEvent();
		}

		///<summary>
		///Eventhandler if the floating form was closed.
		///</summary>
		private void form_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			FloatingPanelForm form =  ((FloatingPanelForm) sender);
			// The panel is taken out of the closing form and returned to its remembered parent,
			// then loses its floating state and docking.
			form.Controls.Clear();
			if ( m_ParentControl != null )
				Parent = m_ParentControl;
			FloatingState = false;
			Dock = DockStyle.None;
		}

		/// <summary>
		/// Fires the event handler LinkLabelLinkClicked<> registered for this control.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void m_LinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			if ( LinkClicked != null )
				LinkClicked(sender, e);
		}

		///<summary>
		///Sends the load event to the homing class.
		///</summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void form_Load(object sender, EventArgs e)
		{
			if ( Load != null)
				Load(this,new EventArgs());
		}

		///<summary>
		///Handles gotfocus event.
		///</summary>
		/// <param name="e"></param>
		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);
		}

		///<summary>
		///Handles parentchanged event.
		///</summary>
		/// <param name="e"></param>
		protected override void OnParentChanged(EventArgs e)
		{
			base.OnParentChanged (e);
			if( Parent != null ) 
			{			 
				m_TransparentColor = Parent.BackColor;
				Invalidate();
			}
		}

		///<summary>
		///Handles parentbackcolorchanged event.
		///</summary>
		/// <param name="e"></param>
		protected override void OnParentBackColorChanged(EventArgs e)
		{
			base.OnParentBackColorChanged (e);
			if( Parent != null )
			{
				m_TransparentColor = Parent.BackColor;
				Invalidate();
			}
		}

		///<summary>
		///Handles enabled changed event.
		///</summary>
		/// <param name="e"></param>
		protected override void OnEnabledChanged(EventArgs e)
		{
			base.OnEnabledChanged (e);
			RALVONOColor colors = new RALVONOColor(Enabled);
			BackColor = colors.GetGrayWhite();
		}

		///<summary>
		///Redraw the panel.
		///</summary>
		/// <param name="e"></param>
		protected override void OnPaint(PaintEventArgs e)
		{
			try
			{			
				RALVONOColor col = new RALVONOColor ( Enabled );
				Graphics g = e.Graphics;
				if (m_PictureBox.Visible)
				{
				
					if ( !m_bDoAnimation )
					{
						if ( m_PictureBox.Image != null )
						{
							// When the snapshot overlay is visible but no animation is running,
							// painting goes into the overlay image instead of onto the screen,
							// which keeps the image current with state changes.
							g = Graphics.FromImage(m_PictureBox.Image);
						}
					}
				}

				Rectangle rect = ClientRectangle;
				Rectangle newpanelrect = new Rectangle( rect.X, rect.Y, rect.Width - 1, m_CaptionHeight);
				GraphicsPath gp = Regions.PathOfSpecialRoundedRect(newpanelrect, new Size (m_nRadius, m_nRadius), RoundedCorner.Top);
				// The caption region is rebuilt on every paint from the current width. Hit tests
				// for floating (OnMouseMove, CanStartFloating) and all icon positions depend on
				// it, so it is an empty region until the first paint.
				m_CaptionRegion = new Region ( gp );
				
				Brush brushtransparent = new SolidBrush ( m_TransparentColor );

				// fills the transparent area
				g.FillRectangle ( brushtransparent, rect);

				Color col1 = col.GetBlackBlue();

				Color col2;
				// UseBackColor chooses between the control's BackColor and the fixed gray-white.
				// The BackColor is reset to gray-white on every Enabled change.
				if ( m_bUseOtherBackColor)
					col2 = col.GetColor ( BackColor );
				else
					col2 = col.GetGrayWhite();
				Color col3 = col.GetCoralRed();
				Color col4 = col.GetColor ( ForeColor );

				g.SmoothingMode = SmoothingMode.AntiAlias;
				int nradiushalf = m_nRadius/2;

				if ( m_PanelStyle == ControlPanelStyle.Collapsible )
				{
					if ( m_PanelState == ControlPanelState.Expanded)
					{
						// draws collapsible expanded panel of type rounded rectangle
						Draw.OutlinedRoundedRectangle(	g,
							col2,
							col1,
							new Rectangle(rect.X, rect.Y,				// upper left corner
							rect.Width - 1, rect.Height - 1),			// rectangle size
							new Size ( m_nRadius, m_nRadius ) );		// corner size
					}
					else
					{
						// draws collapsed panel of type rounded rectangle
						Draw.OutlinedSpecialRoundedRect(
							g,
							col2,
							col1,
							new Rectangle(rect.X, rect.Y,			// upper left corner
							 rect.Width - 1, m_CaptionHeight),			// rectangle size
							 new Size ( m_nRadius, m_nRadius ),		// corner size
							 RoundedCorner.Top);

						Draw.OutlinedSpecialRoundedRect(
							g,
							col2,
							col1,
							new Rectangle(rect.X, m_CaptionHeight,			// upper left corner
							 rect.Width - 1, rect.Height - m_CaptionHeight - 1 ),			// rectangle size
							 new Size ( 4, 4 ),		// corner size
							 RoundedCorner.Bottom);
					}

					Pen captionpen = new Pen ( col3 );

					g.DrawLine ( captionpen,
						rect.X + 1,
						rect.Y + m_CaptionHeight,
						rect.Right - 2,
						rect.Y + m_CaptionHeight );

					if ( m_PanelStyle == ControlPanelStyle.Collapsible )
						DrawToggleCircle(g);
	
				}

				if ( m_PanelStyle == ControlPanelStyle.NonCollapsible )
				{
					if ( CornerType == RoundedCorner.Round )
					{
						// draws non collapsible expanded panel of type rounded rectangle
						Draw.OutlinedRoundedRectangle(
							g,
							col2,
							col1,
							new Rectangle(rect.X, rect.Y,							// upper left corner
							rect.Width - 1, rect.Height - 1),						// rectangle size
							new Size ( m_nRadius, m_nRadius) );					// corner size
					}
					else if ( CornerType == RoundedCorner.Rectangle )
					{
						// draws non collapsible expanded panel of type rectangle
						Brush blackwhite = new SolidBrush(col2);
						Pen blackblue = new Pen(col1);
						
						g.FillRectangle (blackwhite,
							new Rectangle (
							rect.X,rect.Y,						// upper left corner
							rect.Width - 1, rect.Height - 1));	// rectangle size
						g.DrawRectangle(blackblue,
							new Rectangle (
							rect.X,rect.Y,						// upper left corner
							rect.Width - 1, rect.Height - 1));	// rectangle size

						blackwhite.Dispose();
						blackblue.Dispose();
					}
					else
					{
						// draws non collapsible expanded panel of type special rounded rectangle
						Draw.SpecialFillRoundedRect(
							g,
							col2,
							new Rectangle(rect.X, rect.Y,							// upper left corner
							rect.Width - 1, rect.Height - 1),						// rectangle size
							new Size ( m_nRadius, m_nRadius),						// corner size
							CornerType);						// rounded corner type

						Draw.SpecialRoundedRect(
							g,
							col1,
							new Rectangle(rect.X, rect.Y,							// upper left corner
							rect.Width - 1, rect.Height - 1),						// rectangle size
							new Size ( m_nRadius, m_nRadius),						// corner size
							CornerType);						// rounded corner type
					}

					if ( CaptionLine )
					{
						Pen captionpen2 = new Pen ( col3 );

						g.DrawLine ( captionpen2,
							rect.X + 1,
							rect.Y + m_CaptionHeight,
							rect.Right - 2,
							rect.Y + m_CaptionHeight );
						captionpen2.Dispose();
					}
				}


				//---------------------------------------------
				// draws help circle if requested
				if ( m_bHelpIcon )
					DrawHelpIcon(g);
				//---------------------------------------------
				// draws close circle if floating
				if ( m_bIsFloating )
					DrawCloseIcon(g);

			// When the caption is shown as a link, the link label draws the text and the panel
			// does not paint it, so the text never appears twice.
			if ( !m_bCaptionAsLink )
			{
				// The caption text starts half a corner radius in from the left, 10 pixels with
				// the default radius 20, and is centred vertically in the caption height.
				RectangleF textrect = new RectangleF(rect.X + nradiushalf, rect.Y, rect.Width - m_nRadius, m_CaptionHeight);
				StringFormat format = new StringFormat();
				format.LineAlignment = StringAlignment.Center;
				format.Alignment = StringAlignment.Near;

				FontHelper.ApplyTextHints(g);
				using (Brush brushactive = new SolidBrush(col4))
				using (Font boldFont = FontHelper.F02_Medium)
				{
					g.DrawString(Text, boldFont, brushactive, textrect, format);
				}
			}
			
			}
			catch( Exception excep )
			{
				// Painting exceptions are traced and swallowed, so a failing draw leaves the panel
				// partly painted instead of ending the paint cycle with an error.
				GUILibDebugTracer.Trace( excep.ToString() );
			}

		}

		///<summary>
		///Handles mouse move event.
		///</summary>
		/// <param name="e"></param>
		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			// check if the mouse pointer is over the toggle circle
			bool bIsToggleMouseOver = false;
			bool bIsHelpMouseOver = false;
			bool bIsCloseMouseOver = false;
			if ( m_PanelStyle == ControlPanelStyle.Collapsible )
			{
				if ( m_ToggleRect.Contains(e.X, e.Y) )
					bIsToggleMouseOver = true;
			}
			// check if the mouse pointer is over the hel circle
			if ( m_HelpRect.Contains(e.X, e.Y) )
				bIsHelpMouseOver = true;
			// check if the mouse pointer is over the close circle
			if ( m_CloseRect.Contains(e.X, e.Y) )
				bIsCloseMouseOver = true;

			// if one of the circle / icon is active then set the mouse over draw flag
			bool bIsMouseOverSomething = bIsHelpMouseOver || bIsToggleMouseOver || bIsCloseMouseOver;
			// if the mouse just moved over then change the cursor
			if ( !m_bMouseOver )
			{
				if (bIsMouseOverSomething)
				{
					m_bMouseOver = true;
					Cursor = Cursors.Hand;
				}
			}
			// if the mouse just moved away then change back
			if ( m_bMouseOver && !bIsMouseOverSomething )
			{
				m_bMouseOver = false;
				Cursor = Cursors.Default;
			}

			// Floating starts only when floating is allowed, the left button is held with capture,
			// the pointer is not over an icon, the panel is not already floating, and the pointer
			// is inside the caption. The start event fires only once because m_bIsFloating is set
			// first.
			if ( m_bFloating && e.Button == MouseButtons.Left )
			{
				if ( Capture )
				{
					if ( !m_bMouseOver && !m_bIsFloating )
					{
						if ( m_CaptionRegion.IsVisible(e.X, e.Y) )
						{
							m_bIsFloating = true;
							SendStartFloatingEvent();
						}
					}
				}
			}
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			//Check whether the mouse down was on the toggle circle
			bool bFoundToggleClicked = false;
			// A left click on the toggle circle only toggles. It neither raises the base MouseDown
			// nor starts mouse capture, so it cannot also begin a floating drag.
			if ( m_PanelStyle == ControlPanelStyle.Collapsible && m_ToggleRect.Contains(e.X, e.Y) &&
				e.Button == MouseButtons.Left )
			{
				bFoundToggleClicked = true;
				TogglePanel();
			}

			
			if ( !bFoundToggleClicked )
			{
				base.OnMouseDown(e);
				// The drag start is stored as the negated click offset within the panel, so adding
				// a screen mouse position to it gives the top-left position for the floating form.
				DragStartPoint = new Point(-e.X, -e.Y);
				// Capture keeps mouse moves arriving while the button is held. OnMouseMove needs
				// this to detect the start of a floating drag.
				Capture = true;
			}

			if ( m_bHelpIcon && m_HelpRect.Contains(e.X, e.Y) && e.Button == MouseButtons.Left)
				SendHelpClickedEvent();

			if ( m_bIsFloating && m_CloseRect.Contains(e.X, e.Y) && e.Button == MouseButtons.Left)
				SendCloseEvent();
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp (e);

			// Capture is released on every button release, which ends any drag started in
			// OnMouseDown.
			Capture = false;

			// Right-click shows the panel's own context menu. The inherited ContextMenu property
			// is hidden and always returns null.
			if ( e.Button == MouseButtons.Right && m_ContextMenu != null )
				m_ContextMenu.Show(this, new Point(e.X, e.Y) );
		}

		///<summary>
		///Handles resize event.
		///</summary>
		/// <param name="e"></param>
		protected override void OnResize(EventArgs e)
		{
			// The close button is kept 21 pixels from the right edge and 5 from the top at 12 x
			// 12. This matches the close icon drawn in the caption at Right - 20, Y + 5.
			CloseBtnBox.Location = new Point(ClientRectangle.Right - 21, ClientRectangle.Top + 5);
			CloseBtnBox.Size = new Size(12, 12);
			// During animation the base resize handling is skipped, so child layout is not redone
			// at every step.
			if ( !m_bDoAnimation )
				base.OnResize(e);
			// While expanded and not animating, any resize, whether by the user, by docking or by
			// the designer, becomes the new ExtendedHeight. Intermediate animation heights are
			// never stored because m_bDoAnimation is set during the animation.
			if ( m_PanelState == ControlPanelState.Expanded && !m_bDoAnimation )
				ExtendedHeight = Height;
			Invalidate();
			Update();

		}

		///<summary>
		///Handles handle created event.
		///</summary>
		/// <param name="e"></param>
		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);
			if ( Parent != null )
				m_TransparentColor = Parent.BackColor;
			// The height at handle creation is taken as the extended height, so a panel created
			// expanded collapses back to and expands to its designed height.
			if ( m_PanelState == ControlPanelState.Expanded  )
				ExtendedHeight = Height;
		}

		///<summary>
		/// Set the panel to the opposite state.
		/// This function is only useful for the collapsible panels. 
		///</summary>
		public void Toggle()
		{
			m_PanelState = ( m_PanelState == ControlPanelState.Expanded ) ? ControlPanelState.Collapsed : ControlPanelState.Expanded;
			if ( m_PanelState == ControlPanelState.Expanded )
			{	
				SendExtendedChangedEvent(m_PanelState);
				Size = new Size ( Width, m_ExtendedHeight );
			}
			if ( m_PanelState == ControlPanelState.Collapsed )
			{
				Size = new Size ( Width, m_SmallHeight + 1);
				SendExtendedChangedEvent(m_PanelState);
			}
		}

		///<summary>
		/// Expands the control panel.
		///</summary>
		public void Expand()
		{
			if ( m_PanelState == ControlPanelState.Collapsed )
			{
				TogglePanel();
			}
		}

		///<summary>
		/// Collapses the control panel.
		///</summary>
		public void Collapse()
		{
			if ( m_PanelState == ControlPanelState.Expanded )
			{
				TogglePanel();
			}
		}

		///<summary>
		///Returns if the control panel instanz can float.
		///</summary>
		public bool CanDoFloating()
		{
			return m_bFloating;
		}

		///<summary>
		/// Returns true if floating can be started at the given point of the caption.
		///</summary>
		public bool CanStartFloating(Point MousePoint)
		{
			if ( m_CaptionRegion.IsVisible(MousePoint) )
				if ( m_bFloating && !m_bIsFloating )
					return true;
			return false;
		}

		///<summary>
		///Sets the floating flag.
		///</summary>
		public void SetFloatingState(bool bState)
		{
			m_bIsFloating = bState;
		}

		///<summary>
		/// Sets the transparenz color of the background.
		///</summary>
		public void SetNewBackColor(Color color)
		{
			m_TransparentColor = color;
			Invalidate();
			Update();
		}

		///<summary>
		/// Floats the panel.
		///</summary>
		///<param name="ownerForm"> The owner form of the floating form.</param>
		///<param name="bIsDialog"> One of the show dialog, or show states.</param>
		public void FloatPanel(Form ownerForm, bool bIsDialog)
		{
			// The current parent is remembered so that closing the floating form can put the panel
			// back into it.
			m_ParentControl = Parent;
			FloatingPanelForm newpanelform = new FloatingPanelForm();
			newpanelform.Load += new EventHandler(form_Load);

			newpanelform.Shadow = false;
			newpanelform.ShowInTaskbar = false;
			newpanelform.TopMost = false;
			newpanelform.Capture = false;
			newpanelform.Size = Size;
			// The floating form receives this panel through ControlPanel, and it is the panel's
			// Parent while floating. Show, Hide, Opacity and SetNewFloatingPosition reach the form
			// through Parent.
			newpanelform.ControlPanel = this;
			newpanelform.FloatWithoutContainer = true;
			newpanelform.Owner = ownerForm;
			newpanelform.StartPosition = FormStartPosition.CenterScreen;
			newpanelform.Closing += new CancelEventHandler(form_Closing);
			// For a dialog, the floating state is set before ShowDialog so the panel already draws
			// as floating while the modal form is open.
			if ( bIsDialog )
			{
				FloatingState = true;
				newpanelform.ShowDialog(ownerForm);
			}
			else
				newpanelform.Show();
			newpanelform.BringToFront();
			if ( !bIsDialog )
				FloatingState = true;
		}

		internal FloatingPanelForm FloatingForm
		{get{return m_floatingForm;}
		 set{m_floatingForm = value;}}
	
		///<summary>
		/// Floats the panel.
		///</summary>
		///<param name="ownerForm"> The owner form of the floating form.</param>
		///<param name="bIsDialog"> One of the show dialog, or show states.</param>
		///<param name="ptStartPosition"> Position where the floating form should appear.</param>
		public void FloatPanel(Form ownerForm, bool bIsDialog, Point ptStartPosition)
		{	
			m_ParentControl = Parent;
			FloatingPanelForm newpanelform = new FloatingPanelForm();
			newpanelform.Load += new EventHandler(form_Load);

			newpanelform.Shadow = false;
			newpanelform.ShowInTaskbar = false;
			newpanelform.TopMost = false;
			newpanelform.Capture = false;
			newpanelform.Size = Size;
			newpanelform.ControlPanel = this;
			newpanelform.FloatWithoutContainer = true;
			newpanelform.Owner = ownerForm;
			newpanelform.StartPosition = FormStartPosition.Manual;
			newpanelform.Location = ptStartPosition;
			newpanelform.Closing += new CancelEventHandler(form_Closing);
			if ( bIsDialog )
			{
				FloatingState = true;
				newpanelform.ShowDialog(ownerForm);
			}
			else
				newpanelform.Show();
			newpanelform.BringToFront();

			if ( !bIsDialog )
				FloatingState = true;
		}

		///<summary>
		///Sets the position of the floating panel.
		///</summary>
		public void SetNewFloatingPosition( Point ptPosition )
		{
			if (this.FloatingState == true && Parent != null && Parent is VelmeTro.SubControls.FloatingPanelForm)
				((Form)Parent).Location = ptPosition;
		}

		///<summary>
		/// Shows the floating panel.
		///</summary>
		public new void Show()
		{
			base.Show();
			// Showing or hiding the panel also shows or hides its floating form, but only while
			// the panel is floating inside a FloatingPanelForm.
			if (this.FloatingState == true && Parent != null && Parent is VelmeTro.SubControls.FloatingPanelForm)
			{
				((Form)Parent).Show();
			}
		}

		///<summary>
		/// Hides the floating panel.
		///</summary>
		public new void Hide()
		{
			base.Hide();
			if (this.FloatingState == true && Parent != null && Parent is VelmeTro.SubControls.FloatingPanelForm)
				((Form)Parent).Hide();
		}

		///<summary>
		/// Closes the floating form.
		///</summary>
		public void StopFloating()
		{
			if (FloatingForm != null)
				FloatingForm.Close();
		}

		///<summary>
		///Sends the extended state changed event.
		///</summary>
		private void SendExtendedChangedEvent(ControlPanelState state)
		{
			
			if ( ExtendedChanged != null )
			{
				ExtendedChangedArgs args = new ExtendedChangedArgs();
				// The reported small height includes the extra pixel, so it matches the height
				// actually set when collapsed.
				args.SmallHeight = m_SmallHeight+1;
				args.ExtendedHeight = m_ExtendedHeight;
				args.IsExtended = ( state == ControlPanelState.Expanded ) ? true : false;
				ExtendedChanged( this, args ); 
			}
		}

		///<summary>
		///Sends the animation changed event.
		///</summary>
		private void SendAnimationEvent(int DifferenceHeight)
		{
			if ( AnimationChanged != null )
			{
				AnimationArgs args = new AnimationArgs();
				args.DifferenceHeight = DifferenceHeight;
				AnimationChanged( this, args ); 
			}
		}

		///<summary>
		///Sends the start floating event.
		///</summary>
		private void SendStartFloatingEvent()
		{
			if ( StartFloating != null )
			{
				EventArgs args = new EventArgs();
				StartFloating( this, args ); 
			}
		}

		///<summary>
		///Sends the floating state changed event.
		///</summary>
		private void SendFloatingStateChangedEvent()
		{
			if ( FloatingStateChanged != null )
			{
				EventArgs args = new EventArgs();
				FloatingStateChanged( this, args ); 
			}
		}

		///<summary>
		///Sends the close event.
		///</summary>
		private void SendCloseEvent()
		{
			if ( Close != null )
			{
				EventArgs args = new EventArgs();
				Close( this, args ); 
			}
		}

		///<summary>
		///Sends the expand finished event.
		///</summary>
		private void SendExpandFinishedEvent()
		{
			if ( ExpandFinished != null )
			{
				EventArgs args = new EventArgs();
				ExpandFinished( this, args ); 
			}
		}

		///<summary>
		///Sends the help clicked event.
		///</summary>
		private void SendHelpClickedEvent()
		{
			if ( HelpClicked != null )
			{
				EventArgs args = new EventArgs();
				HelpClicked( this, args ); 
			}
		}

		///<summary>
		///Sends a heigth changed event.
		///</summary>
		protected void SendSizeChangedEvent()
		{
			if ( HeightChanged != null )
			{
				EventArgs args = new EventArgs();
				HeightChanged( this, args ); 
			}
		}
		
		///<summary>
		/// Sets the animation state.
		///</summary>
		public static bool AllowAnimation
		{
			get{ return s_allowAnimation;}
			set{ s_allowAnimation = value;}
		}
		private static bool s_allowAnimation = true;
		
		#region help functions

		///<summary>
		///Captures a bitmap of the control.
		///</summary>
		private void GetBitmaps()
		{
			if (m_Bitmap != null) // Dispose old image
			{
				m_Bitmap.Dispose();
				m_Bitmap = null;
			}
			m_Bitmap = new Bitmap(Width,Height);

			// all controls are created
			bool controlsAreCreated = true;
			// Only visible children count, and the capture is told whether all of them already
			// have handles.
			foreach (Control control in Controls)
			{
				if (control.Visible)
					controlsAreCreated = controlsAreCreated && control.Created;
			}

			Tools.CaptureControlPanel(this, ref m_Bitmap, controlsAreCreated);
		}

		///<summary>
		///Draws the toggle circle.
		///</summary>
		private void DrawToggleCircle(Graphics g)
		{			
			RALVONOColor col = new RALVONOColor ( Enabled );
			RectangleF rectF = m_CaptionRegion.GetBounds(g);
			// The toggle circle sits 20 pixels left of the caption's right edge. When floating it
			// moves another 19 pixels left to leave that place to the close icon. Example: width
			// 200 gives a caption Right of 199, so the circle is at x = 179, or 160 when floating.
			int nOffset = 20;
			if ( FloatingState )
				nOffset += 19;

			// The drawn rectangle is stored as the hit area that OnMouseMove and OnMouseDown test,
			// so it is only valid after a paint.
			Rectangle rect = m_ToggleRect = new Rectangle((int) (rectF.Right - nOffset), (int) (rectF.Y + 3), 14, 14);

			GraphicsPath gp = new GraphicsPath ();

			gp.AddEllipse(rect);
			Shadow shadow = new Shadow ( gp, Shadow.ShadowStyle.BottomRight);
			shadow.Enabled = Enabled;			
			shadow.Render( g);

			Color col1 = col.GetBlackBlue();
			Color col2 = col.GetWhite();
	
			g.SmoothingMode = SmoothingMode.AntiAlias;

			Brush brush = new SolidBrush( col1 );
			g.FillEllipse(brush, rect);

			Pen animationpen = new Pen ( col2 );
			g.DrawEllipse(animationpen, rect);

			GraphicsPath trianglepath = new GraphicsPath();
			if ( m_PanelState == ControlPanelState.Expanded )
			{
				Point[] arrow1 = new Point[] { new Point(rect.X+3,rect.Y+5), new Point(rect.X+11,rect.Y+5), new Point(rect.X+7,rect.Bottom-3), new Point (rect.X+3, rect.Y+5) };
				trianglepath.AddPolygon(arrow1);					
			}
			if ( m_PanelState == ControlPanelState.Collapsed )
			{
				Point[] arrow2 = new Point[] { new Point(rect.X+5,rect.Y+3), new Point(rect.X+5,rect.Y+11), new Point(rect.Right-3,rect.Y+7), new Point (rect.X+5, rect.Y+3) };
				trianglepath.AddPolygon(arrow2);						
			}
			Brush trianglebrush = new SolidBrush ( col2 );
			g.SmoothingMode = SmoothingMode.AntiAlias;
			g.FillPath(trianglebrush, trianglepath);			
		}

		///<summary>
		///Draws the help icon.
		///</summary>
		private void DrawHelpIcon(Graphics g)
		{
			if ( m_HelpImage == null )
				return ;
			if ( !m_bHelpIcon )
				return ;
			RALVONOColor col = new RALVONOColor ( Enabled );
			RectangleF rectF = m_CaptionRegion.GetBounds(g);
			// The help circle uses the same 20-pixel base offset and moves 19 pixels left for each
			// icon to its right: the close icon when floating and the toggle circle when
			// collapsible. Example: width 200, collapsible and floating gives 199 - 58 = 141.
			int nOffset = 20;
			if ( FloatingState )
				nOffset += 19;
			if ( HelpIcon && PanelStyle == ControlPanelStyle.Collapsible )
				nOffset += 19;

			Rectangle rect = new Rectangle((int) (rectF.Right - nOffset), (int) (rectF.Y + 3), 14, 14);

			GraphicsPath gp = new GraphicsPath ();

			gp.AddEllipse(rect);
			Shadow shadow = new Shadow ( gp, Shadow.ShadowStyle.BottomRight);
			shadow.Enabled = Enabled;			
			shadow.Render( g);

			Color col1 = col.GetBlackBlue();
			Color col2 = col.GetWhite();
	
			g.SmoothingMode = SmoothingMode.AntiAlias;

			Brush brush = new SolidBrush( col1 );
			g.FillEllipse(brush, rect);

			Pen animationpen = new Pen ( col2 );
			g.DrawEllipse(animationpen, rect);

			// The help hit area is 15 x 15, one pixel larger than the 14 x 14 circle, and the
			// image is drawn at its top-left corner.
			Rectangle imgRect = m_HelpRect = new Rectangle((int) (rectF.Right - nOffset), (int) (rectF.Y + 3), 15, 15);
			g.DrawImage ( m_HelpImage, imgRect.X, imgRect.Y );
		}

		///<summary>
		///Draws the close icon for a floating form.
		///</summary>
		private void DrawCloseIcon(Graphics g)
		{
			if ( !m_bIsFloating )
				return ;
			RALVONOColor col = new RALVONOColor ( Enabled );
			RectangleF rectF = m_CaptionRegion.GetBounds(g);
			// The close icon keeps the base offset with no shift, because the toggle and help
			// icons move left to make room for it.
			int nOffset = 20;

			Rectangle iconRect = m_CloseRect = new Rectangle((int) (rectF.Right - nOffset), (int) (rectF.Y + 5), 12, 12);

			g.DrawLine(new Pen( col.GetBlackBlue(), 2), iconRect.Left, iconRect.Top, iconRect.Right, iconRect.Bottom);
			g.DrawLine(new Pen( col.GetBlackBlue(), 2), iconRect.Left, iconRect.Bottom, iconRect.Right, iconRect.Top);
		}

		///<summary>
		///Expands or collapses the control.
		///</summary>
		private void TogglePanel()
		{
			// forced animation so start it now
			m_bDoAnimation = true;
			// if the control will be toggled the height has to be saved for the current collapsed state
			if ( m_PanelState == ControlPanelState.Expanded )
			{
				// if animation is used then get the picture box ready and take a snap shot of the actual part of the screen
				if ( AllowAnimation)
				{
					// Before collapsing, a snapshot of the panel is taken and shown in the docked
					// picture box. The animation then shows the captured image instead of laying
					// out live child controls at each step.
					GetBitmaps();
					if (m_PictureBox.Image != null)
						m_PictureBox.Image.Dispose();

					// The picture box gets its own clone and its previous image is disposed, so
					// m_Bitmap can be replaced or disposed on the next capture without touching
					// the displayed image.
					m_PictureBox.Image = (System.Drawing.Image)m_Bitmap.Clone();
					m_PictureBox.Visible = true;
				}
				// ExtendedHeight is stored while the state is still Expanded. The setter resizes
				// only in that state, so here it resizes to the current height and has no visible
				// effect. It must come before the state changes to Collapsed.
				ExtendedHeight = Height;
				m_PanelState = ControlPanelState.Collapsed;
				int nDifferenceHeight = Height;
				// Stepwise animation needs the static switch, the per-instance Animation flag and
				// a docked (non-floating) panel. A floating panel jumps straight to the final
				// size.
				if ( AllowAnimation && m_bAnimation && !FloatingState )
				{
					
					// test the collaps height to use bigger timer steps for high panels
					int nInnerSteps = m_nSteps;
					// Panels taller than 250 pixels move in double steps, for example 6 instead of
					// the default 3, which halves the number of resize steps.
					if ( m_ExtendedHeight > 250 )
						nInnerSteps = m_nSteps*2;
					// starts the animation
					int nHeightToShow = Height - nInnerSteps;
					// Collapse animation. Each step shrinks the panel by nInnerSteps pixels and
					// reports that negative delta. Example: Height 100, m_SmallHeight 24, step 3
					// gives heights 97, 94, … 25, and the loop stops once the next value would be
					// 24 or less.
					while (nHeightToShow > m_SmallHeight )
					{
						Size = new Size ( Width, nHeightToShow );
						SendAnimationEvent(-nInnerSteps);
						nHeightToShow = nHeightToShow - nInnerSteps;
					}
					// This records the height the loop actually reached, so the final event below
					// reports only the remaining gap. In the example above the loop ends at 25 and
					// the final delta is 25 - 25 = 0. Without animation the value stays at the
					// full height and the delta is 25 - 100 = -75.
					nDifferenceHeight = Height;
				}
				// The collapsed height is always m_SmallHeight + 1, for example 20 + 4 + 1 = 25
				// with the defaults. SendExtendedChangedEvent reports the same +1 value.
				Size = new Size ( Width, m_SmallHeight + 1 );
				if ( AllowAnimation && m_bAnimation )
					SendAnimationEvent(m_SmallHeight+1 - nDifferenceHeight);
				SendExtendedChangedEvent(m_PanelState);
			}
			else
			{
				// When expanding, the snapshot from the last collapse is reused. If there is none,
				// the picture box is shown with whatever image it already holds.
				if ( m_Bitmap != null )
				{
					m_PictureBox.Image = (System.Drawing.Image)m_Bitmap.Clone();
					m_PictureBox.Visible = true;
				}
				else
				{
					m_PictureBox.Visible = true;
				}

				m_PanelState = ControlPanelState.Expanded;
				// A docked panel announces the expansion before it grows. A floating panel
				// announces it only after reaching full size, which happens further below.
				if ( !FloatingState )
					SendExtendedChangedEvent(m_PanelState);

				// animated state toggle
				if ( AllowAnimation && m_bAnimation && !FloatingState )
				{
					// test the collaps height to use bigger timer steps for high panels
					int nInnerSteps = m_nSteps;
					if ( m_ExtendedHeight > 250 )
						nInnerSteps = m_nSteps*2;
					// starts the animation
					int nHeightToShow = Height + nInnerSteps;
					// Expand animation. The delta is reported before each resize (collapse reports
					// after). Example: starting at 25 with ExtendedHeight 100 and step 3, heights
					// go 28, 31, … 97. The next value, 100, is also shown because the test is <=,
					// and the last height shown is the greatest value within ExtendedHeight.
					while (nHeightToShow <= m_ExtendedHeight )
					{
						SendAnimationEvent(nInnerSteps);
						Size = new Size ( Width, nHeightToShow );
						nHeightToShow = nHeightToShow + nInnerSteps;
					}
					// This reports whatever is left between the last animated height and
					// ExtendedHeight, so the sum of all deltas equals the total growth.
					SendAnimationEvent(m_ExtendedHeight - Height);
				}
				Size = new Size ( Width, m_ExtendedHeight );
				SendExpandFinishedEvent();
				if ( FloatingState )
					SendExtendedChangedEvent(m_PanelState);
				// The snapshot overlay is hidden only after the final size is set, so the real
				// child controls reappear at full height.
				m_PictureBox.Visible = false;
			}
			// m_bDoAnimation stays true for the whole toggle. This keeps OnResize from calling
			// base.OnResize and from overwriting ExtendedHeight with intermediate heights, and it
			// makes OnPaint draw to the screen.
			m_bDoAnimation = false;
			Invalidate();
			Update();

		}

		///<summary>
		///Creates the close button for a floating form.
		///</summary>
		private void CreateCloseButton()
		{
			CloseBtnBox = new PictureBox ();
			CloseBtnBox.Name = "CloseButton";
			CloseBtnBox.Anchor = AnchorStyles.Right | AnchorStyles.Top;
			CloseBtnBox.Cursor = Cursors.Hand;
			CloseBtnBox.Location = new Point(ClientRectangle.Right - 21, ClientRectangle.Top + 5);
			CloseBtnBox.Size = new Size ( 12, 12);
			CloseBtnBox.Click += new EventHandler(CloseBtnBox_Click);
			CloseBtnBox.MouseMove += new MouseEventHandler(CloseBtnBox_MouseMove);
			CloseBtnBox.MouseLeave += new EventHandler(CloseBtnBox_MouseLeave);
			CloseBtnBox.Paint += new PaintEventHandler(CloseBtnBox_Paint);
			CloseBtnBox.Visible = false;

		}

		///<summary>
		///Creates the link label for caption.
		///</summary>
		private void CreateLinkLabel()
		{
			m_LinkLabel = new RALVONOLinkLabel();
			m_LinkLabel.Name = "m_LinkLabel";
			m_LinkLabel.Anchor = AnchorStyles.Left | AnchorStyles.Top;
			m_LinkLabel.TextAlign = ContentAlignment.MiddleLeft;
			m_LinkLabel.AutoSize = true;
			m_LinkLabel.Text = Text;
			// The link label starts at the same 10-pixel inset as the painted caption text and is
			// centred vertically in the caption.
			m_LinkLabel.Location = new Point(m_nRadius/2, ClientRectangle.Y + (m_CaptionHeight - m_LinkLabel.Height)/2);
			m_LinkLabel.Visible = m_bCaptionAsLink;
			m_LinkLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(m_LinkLabel_LinkClicked);
			Controls.Add(m_LinkLabel);

		}

		///<summary>
		///Calculates the end pixel of the text end.
		///</summary>
		private int CalculateTextEndPos()
		{
			Graphics g = Graphics.FromHwnd(Handle);
			int nTextBegin = m_nRadius / 2;
			SizeF textSize = g.MeasureString(Text, Font);
			// The end position is the caption inset plus the measured text width. Example: inset
			// 10 and text 85 pixels wide give 95.
			return nTextBegin + textSize.ToSize().Width;
		}

		#endregion help functions

		#region Properties

		///<summary>
		/// Sets or gets the teXt of the panel shown in the caption line.
		///</summary>
		[Category("Appearance")]
		[Browsable(true)]
		[DefaultValue("Panel")]
		[Description("Text of the collapsible panel.")]
		public override string Text
		{
			get{ return m_Text; } 
			set 
			{ 
				// Assigning the same text again does nothing and raises no TextChanged. The link
				// label text is kept equal to the caption text.
				if ( m_Text != value )
				{
					m_Text = value;
					m_LinkLabel.Text = m_Text;
					Invalidate();
					Update();
					if ( TextChanged != null )
						TextChanged(this, new EventArgs());
				}
			}
		}

		///<summary>
		/// Gets the pixel end position of the text.
		///</summary>
		[Category("ControlPanel")]
		[Browsable(true)]
		[DefaultValue("")]
		[Description("Pixel end position of the text.")]
		public int TextEndPos
		{
			get{ return CalculateTextEndPos(); }
		}

		///<summary>
		/// Sets or gets the panel state. (expanded / collapsed)
		///</summary>
		[Category("ControlPanel")]
		[Browsable(true)]
		[DefaultValue("")]
		[Description("State of a collapsible panel. A non collapsible panel is always expanded.")]
		public ControlPanelState PanelState
		{
			get{ return m_PanelState; } 
			set
			{
				if (m_PanelState != value)
				{
					// Changing the state from code resizes directly, with no stepwise animation,
					// and restores the Animation flag afterwards.
					bool toggleAnimation = Animation;
					Animation = false;
					m_PanelState = value;
					if ( m_PanelState == ControlPanelState.Expanded )
					{	
						SendExtendedChangedEvent(m_PanelState);
						// The panel expands to the stored ExtendedHeight and hides any snapshot
						// overlay left from a previous animated collapse.
						Size = new Size ( Width, ExtendedHeight );
						m_PictureBox.Visible = false;
					}
					if ( m_PanelState == ControlPanelState.Collapsed )
					{
						Size = new Size ( Width, m_SmallHeight + 1);
						SendExtendedChangedEvent(m_PanelState);
					}
					Animation = toggleAnimation;
				}
			}
		}

		///<summary>
		/// Sets or gets the panle style. (collapsible / non collapsible)
		///</summary>
		[Category("ControlPanel")]
		[Browsable(true)]
		[DefaultValue("")]
		[Description("Set the panel style to collapsible or non collapsible.")]
		[RefreshProperties(RefreshProperties.Repaint)]
		public ControlPanelStyle PanelStyle
		{
			get{ return m_PanelStyle; } 
			set 
			{ 
				if (m_PanelStyle != value)
				{
					m_PanelStyle = value;
					Invalidate();
					Update();
				}
			}
		}

		///<summary>
		/// Sets or gets the using animation flag.
		///</summary>
		[Category("ControlPanel")]
		[Browsable(true)]
		[DefaultValue("")]
		[Description("With animation, the toggle state will be done smooth.")]
		public bool Animation
		{
			get{ return m_bAnimation; } 
			set { m_bAnimation = value; }
		}

		///<summary>
		/// Sets or gets the steps of the animation.
		///</summary>
		[Category("ControlPanel")]
		[Browsable(true)]
		[DefaultValue("")]
		[Description("The steps in pixels of the animation timer.")]
		public int Steps
		{
			get{ return m_nSteps; } 
			set
			{
				// The step size is accepted only while the panel is Collapsible, so PanelStyle has
				// to be set before Steps. Otherwise the value is silently ignored.
				if ( m_PanelStyle == ControlPanelStyle.Collapsible )
					m_nSteps = value;
			}
		}

		///<summary>
		/// Sets or gets the height of the panel if it is extended.
		///</summary>
		[Category("ControlPanel")]
		[Browsable(true)]
		[DefaultValue("")]
		[Description("Height of the control if it is extended.")]
		public virtual int ExtendedHeight
		{
			get{ return m_ExtendedHeight; } 
			set 
			{ 
				m_ExtendedHeight = value; 
				if( m_PanelState == ControlPanelState.Expanded )
					Size = new Size( Width, m_ExtendedHeight );
			}
		}

		///<summary>
		/// Sets or gets the flag for the red caption line.
		///</summary>
		[Category("ControlPanel")]
		[Browsable(true)]
		[Description("Set or delete the red caption line.")]
		[RefreshProperties(RefreshProperties.Repaint)]
		public bool CaptionLine
		{
			get{ return m_bCaptionLine; } 
			set
			{
				// The caption line can be set only while the panel is NonCollapsible. Collapsible
				// panels always draw the line.
				if ( m_PanelStyle == ControlPanelStyle.NonCollapsible )
				{
					m_bCaptionLine = value;
					Invalidate();
					Update();
				}
			}
		}

		///<summary>
		/// Sets or gets the corner type.
		///</summary>
		[Category("ControlPanel")]
		[Browsable(true)]
		[Description("Set the corner type of the panel.")]
		public RoundedCorner CornerType
		{
			get{ return m_CornerType; } 
			set
			{
				// The corner type can be set only while the panel is NonCollapsible. For this
				// reason the constructor sets CaptionLine and CornerType before any style change.
				if ( m_PanelStyle == ControlPanelStyle.NonCollapsible )
				{
					m_CornerType = value;
					Invalidate();
					Update();
				}
			}
		}

		///<summary>
		/// Floats or dockes the instanz.
		///</summary>
		[Category("ControlPanel")]
		[Browsable(true)]
		[Description("Set the docking / floating access of the control panel.")]
		public bool Floating
		{
			get{ return m_bFloating; } 
			set
			{
				if ( m_bFloating != value )
				{
					m_bFloating = value;
				}
			}
		}

		///<summary>
		/// Sets or gets the taskbar access for the floating form.
		///</summary>
		[Category("ControlPanel")]
		[Browsable(true)]
		[Description("Determines wether the floating panel appears int the windows taskbar.")]
		public bool ShowInTaskbar
		{
			get{ return m_FormShowInTaskbar; } 
			set
			{
				m_FormShowInTaskbar = value;
			}
		}

		///<summary>
		/// Sets or gets the TopMost property for the floating form.
		///</summary>
		[Category("ControlPanel")]
		[Browsable(true)]
		[Description("Determines wether the floating panel is above all other non-top most forms, even when deactivated.")]
		public bool TopMost
		{
			get{ return m_FormTopMost; } 
			set
			{
				m_FormTopMost = value;
			}
		}

		///<summary>
		/// Sets or gets the MDI parant form of the floating form.
		///</summary>
		[Category("ControlPanel")]
		[Browsable(true)]
		[Description("Determines wether the floating panel is a child of a MDI parent form.")]
		public Form MdiParent
		{
			get{ return m_MdiParent; } 
			set
			{
				m_MdiParent = value;
			}
		}

		///<summary>
		/// Sets or gets the owner of the floating form.
		///</summary>
		[Category("ControlPanel")]
		[Browsable(true)]
		[Description("Gets or sets the form that owns this form.")]
		public Form Owner
		{
			get{ return m_Owner; } 
			set
			{
				m_Owner = value;
			}
		}

		///<summary>
		/// Sets or gets whether the help icon is shown.
		///</summary>
		[Category("ControlPanel")]
		[Browsable(true)]
		[Description("Determines wether the floating panel has a question mark symbol or not.")]
		public bool HelpIcon
		{
			get{ return m_bHelpIcon; } 
			set
			{
				m_bHelpIcon = value;
				Invalidate();
				Update();
			}
		}

		///<summary>
		/// Gets or sets wether to use the back color or the default color for the interior of the frame. 
		///</summary>
		public bool UseBackColor
		{
			get{ return m_bUseOtherBackColor; } 
			set
			{ 
				m_bUseOtherBackColor = value;
				Invalidate();
				Update();
			}
		}

		///<summary>
		/// Gets or sets whether the caption of the control panel shall be shown as a link
		/// or as a text.
		///</summary>
		public bool CaptionAsLink
		{
			get{ return m_bCaptionAsLink; } 
			set
			{
				m_bCaptionAsLink = value;
				m_LinkLabel.Visible = m_bCaptionAsLink;
				Invalidate();
				Update();
			}
		}

		/// <summary>
		/// Sets whether to use tool tips for the link label.
		/// </summary>
		public bool ShowToolTipForLinkLabel { set { m_ToolTip.Active = value; } }

		/// <summary>
		/// Sets the tool tip text for the link label.
		/// </summary>
		public string ToolTipTextForLinkLabel { set { m_ToolTip.SetToolTip(m_LinkLabel, value); } }

		///<summary>
		/// Gets or sets the floating state of the control.
		///</summary>
		[Browsable(false)]
		public bool FloatingState
		{
			get{ return m_bIsFloating; } 
			set
			{
				// Setting the floating state always shows or hides the close button and raises
				// FloatingStateChanged, even when the value does not change.
				m_bIsFloating = value;
				CloseBtnBox.Visible = m_bIsFloating;
				SendFloatingStateChangedEvent();
			}
		}

		///<summary>
		/// Gets the radius of the corners.
		///</summary>
		[Browsable(false)]
		public int Radius
		{
			get{ return m_nRadius; }
		}

		///<summary>
		/// Gets the ID of the panel.
		///</summary>
		[Browsable(false)]
		public long ID
		{
			get{ return m_nID; }
		}

		///<summary>
		/// Gets or sets the Opacity of the form.
		///</summary>
		///<value>A value of 1.0 indicates 100% opaque, a value of 0.0 indicates 
		///transparent. Anything in between is a linear scale. For instance, 
		///an Opacity value of 0.50 is 50% transparent. Can be accessed only
        ///if this control is part of a floating panel. 
		///</value>
		[Browsable(false)]
		public double Opacity
		{
			get
			{ 
				double opacity = 0.0;
				
				// Opacity is read only from the floating form. When the panel is not floating, the
				// value is 0.0.
				if (FloatingState == true && Parent != null && Parent is VelmeTro.SubControls.FloatingPanelForm)
				{
					FloatingPanelForm floatingPanelForm = (FloatingPanelForm) Parent;
					opacity = floatingPanelForm.Opacity;
				}
				return opacity;
			} 
			set
			{
				if (FloatingState == true && Parent != null && Parent is VelmeTro.SubControls.FloatingPanelForm)
				{
					FloatingPanelForm floatingPanelForm = (FloatingPanelForm) Parent;
					floatingPanelForm.Opacity = value;
				}
			}
		}

		/// <summary>
		/// Gets or sets the RALVONOContextMenu associated with the control.
		/// </summary>
		[Browsable(false),
		 Category("Behavior"), 
		 DefaultValue(""), 
		 Description("Gets or sets the RALVONOContextMenu associated with the control.")]
		public RALVONOContextMenu RALVONOContextMenu
		{ 
			get{ return m_ContextMenu;}
			set{ m_ContextMenu = value;}
		}

		[Browsable(false), 
		 DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), 
		 EditorBrowsable(EditorBrowsableState.Never)]
		public new ContextMenu ContextMenu
		{ 
			// The inherited context menu is hidden and always returns null. The panel's own menu
			// is used instead.
			get{ return default(ContextMenu); }
		}

		#endregion Properties
	}
}
