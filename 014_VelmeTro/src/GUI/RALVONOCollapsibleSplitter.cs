/*
 * Hides and restores a neighbouring control from a splitter bar. A click on the grip calls
 * ToggleState, which either switches State at once and lets ApplyState hide or show the control,
 * or starts a timer whose Animate ticks shrink or grow the control and call ApplyState at the end.
 * m_nControlSize carries the control's size from the start of a collapse to the next expansion,
 * and the parent form can change by that amount. OnPaint draws the grip with arrows and a pattern
 * chosen by VisualStyle.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace VelmeTro.GUI
{
	/// <summary>
	/// A splitter with a grip in its middle: a click on the grip hides ControlToHide (collapse) or
	/// shows it again (expand), optionally animated; dragging elsewhere moves the split. In the
	/// Disabled state the splitter neither collapses nor moves.
	/// </summary>
	public class RALVONOCollapsibleSplitter : RALVONOSplitter
	{
		/// <summary>
		/// Grip length in pixels when Scaling is off.
		/// </summary>
		private const int GripLength = 115;

		private Control m_ControlToHide;
		private SplitterState m_State = SplitterState.Expanded;
		private VisualStyles m_VisualStyle = VisualStyles.BaseStyle;
		private Border3DStyle m_BorderStyle3D = Border3DStyle.Flat;
		private bool m_bUseAnimations;
		private bool m_bExpandParentForm;
		private bool m_bScaling;
		private int m_nAnimationDelay = 20;
		private int m_nAnimationStep = 20;
		/// <summary>
		/// Width or height of ControlToHide taken when a collapse starts; expansion grows back to
		/// it, and zero means no size has been taken yet.
		/// </summary>
		private int m_nControlSize;
		private bool m_bHot;
		private Timer m_Timer;

		public RALVONOCollapsibleSplitter()
		{
			// Double-buffered user painting keeps the grip from flickering when it is redrawn on
			// hover.
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.DoubleBuffer, true);
		}

		[Category("Collapsing Options"), DefaultValue(null)]
		public Control ControlToHide
		{
			get { return m_ControlToHide; }
			set { m_ControlToHide = value; }
		}

		[Category("Collapsing Options"), DefaultValue(SplitterState.Expanded)]
		public SplitterState State
		{
			get { return m_State; }
			set
			{
				// Only the two settled states touch the control; setting Collapsing or Expanding
				// stores the value and repaints but hides or shows nothing.
				m_State = value;
				if (value == SplitterState.Collapsed || value == SplitterState.Expanded)
					ApplyState();
				Invalidate();
			}
		}

		[Browsable(false)]
		public bool IsCollapsed
		{
			get { return m_State == SplitterState.Collapsed; }
		}

		[Category("Collapsing Options"), DefaultValue(false)]
		public bool UseAnimations
		{
			get { return m_bUseAnimations; }
			set { m_bUseAnimations = value; }
		}

		[Category("Collapsing Options"), DefaultValue(20)]
		public int AnimationDelay
		{
			get { return m_nAnimationDelay; }
			set { m_nAnimationDelay = value; }
		}

		[Category("Collapsing Options"), DefaultValue(20)]
		public int AnimationStep
		{
			get { return m_nAnimationStep; }
			set { m_nAnimationStep = value; }
		}

		/// <summary>When set, the parent form shrinks and grows with the hidden control.</summary>
		[Category("Collapsing Options"), DefaultValue(false)]
		public bool ExpandParentForm
		{
			get { return m_bExpandParentForm; }
			set { m_bExpandParentForm = value; }
		}

		/// <summary>When set, the grip is a third of the splitter's length instead of a fixed length.</summary>
		[Category("Collapsing Options"), DefaultValue(false)]
		public bool Scaling
		{
			get { return m_bScaling; }
			set { m_bScaling = value; Invalidate(); }
		}

		[Category("Collapsing Options"), DefaultValue(VisualStyles.BaseStyle)]
		public VisualStyles VisualStyle
		{
			get { return m_VisualStyle; }
			set { m_VisualStyle = value; Invalidate(); }
		}

		[Category("Collapsing Options"), DefaultValue(Border3DStyle.Flat)]
		public Border3DStyle BorderStyle3D
		{
			get { return m_BorderStyle3D; }
			set { m_BorderStyle3D = value; Invalidate(); }
		}

		private bool IsVertical
		{
			get { return Dock == DockStyle.Left || Dock == DockStyle.Right; }
		}

		/// <summary>The grip, centred on the splitter.</summary>
		private Rectangle GripRect
		{
			get
			{
				Rectangle r = ClientRectangle;
				// Example: a vertical splitter 600 pixels high gets a 200-pixel grip starting at
				// 200 with Scaling on, or a 115-pixel grip starting at 242 without it.
				int length = m_bScaling ? (IsVertical ? r.Height : r.Width) / 3 : GripLength;
				if (IsVertical)
					return new Rectangle(r.X, r.Y + (r.Height - length) / 2, r.Width, length);
				return new Rectangle(r.X + (r.Width - length) / 2, r.Y, length, r.Height);
			}
		}

		/// <summary>Collapses an expanded splitter and expands a collapsed one.</summary>
		public void ToggleState()
		{
			if (m_State == SplitterState.Disabled || m_ControlToHide == null)
				return;
			bool collapse = m_State == SplitterState.Expanded;
			// The size is read only when collapsing, so a collapse followed by an expand restores
			// the size the control had before.
			if (collapse)
				m_nControlSize = IsVertical ? m_ControlToHide.Width : m_ControlToHide.Height;
			if (!m_bUseAnimations)
			{
				m_State = collapse ? SplitterState.Collapsed : SplitterState.Expanded;
				ApplyState();
				Invalidate();
				return;
			}
			m_State = collapse ? SplitterState.Collapsing : SplitterState.Expanding;
			// Expanding starts from zero size with the control already visible, so the ticks grow
			// it from nothing.
			if (!collapse)
			{
				SetControlSize(0);
				m_ControlToHide.Visible = true;
			}
			m_Timer = new Timer();
			// A delay below 1 is raised to 1, because the timer needs a positive interval.
			m_Timer.Interval = Math.Max(1, m_nAnimationDelay);
			m_Timer.Tick += new EventHandler(Animate);
			m_Timer.Start();
		}

		private void Animate(object sender, EventArgs e)
		{
			// Each tick moves the current size by one step, clamped to the range 0 to
			// m_nControlSize.
			int size = IsVertical ? m_ControlToHide.Width : m_ControlToHide.Height;
			if (m_State == SplitterState.Collapsing)
				size = Math.Max(0, size - m_nAnimationStep);
			else
				size = Math.Min(m_nControlSize, size + m_nAnimationStep);
			SetControlSize(size);
			// Example: width 100 and step 20 collapse through 80, 60, 40, 20 and 0, so the fifth
			// tick stops the timer, settles the state and lets ApplyState hide the control.
			if (size == 0 || size == m_nControlSize)
			{
				m_Timer.Stop();
				m_Timer.Dispose();
				m_Timer = null;
				m_State = size == 0 ? SplitterState.Collapsed : SplitterState.Expanded;
				ApplyState();
				Invalidate();
			}
		}

		private void SetControlSize(int size)
		{
			if (IsVertical)
				m_ControlToHide.Width = size;
			else
				m_ControlToHide.Height = size;
		}

		/// <summary>Hides or shows the control for the collapsed or expanded state, with its remembered size.</summary>
		private void ApplyState()
		{
			if (m_ControlToHide == null)
				return;
			bool collapsed = m_State == SplitterState.Collapsed;
			// Nothing happens when visibility already matches the state, so repeated calls do not
			// resize the form twice.
			if (collapsed == !m_ControlToHide.Visible)
				return;
			if (!collapsed && m_nControlSize > 0)
				SetControlSize(m_nControlSize);
			m_ControlToHide.Visible = !collapsed;
			Form form = FindForm();
			// Example: collapsing a 150-pixel-wide control beside a vertical splitter makes the
			// form 150 pixels narrower, and expanding it makes the form 150 pixels wider again.
			if (m_bExpandParentForm && form != null && m_nControlSize > 0)
			{
				int change = collapsed ? -m_nControlSize : m_nControlSize;
				if (IsVertical)
					form.Width += change;
				else
					form.Height += change;
			}
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			// the grip and a disabled splitter do not start a drag
			if (m_State == SplitterState.Disabled || (m_ControlToHide != null && GripRect.Contains(e.Location)))
				return;
			// Presses reach the base class only in the Expanded state.
			if (m_State == SplitterState.Expanded)
				base.OnMouseDown(e);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			// The toggle runs when the left button is released inside the grip, after the base
			// class has handled the release.
			if (e.Button == MouseButtons.Left && m_ControlToHide != null && GripRect.Contains(e.Location))
				ToggleState();
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			bool hot = GripRect.Contains(e.Location) && m_State != SplitterState.Disabled;
			if (hot != m_bHot)
			{
				m_bHot = hot;
				Invalidate();
			}
			// The hand cursor shows over the grip and anywhere on a collapsed, animating or
			// disabled splitter, where OnMouseDown passes nothing on to the base class.
			Cursor = hot || m_State != SplitterState.Expanded ? Cursors.Hand : (IsVertical ? Cursors.VSplit : Cursors.HSplit);
			base.OnMouseMove(e);
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			// Clears the highlight on leaving, because OnMouseMove no longer runs to clear it.
			m_bHot = false;
			Invalidate();
			base.OnMouseLeave(e);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			Rectangle r = ClientRectangle;
			g.Clear(BackColor);
			// The 3D edges run along the two long sides: left and right for a vertical splitter,
			// top and bottom otherwise.
			ControlPaint.DrawBorder3D(g, r, m_BorderStyle3D, IsVertical ? Border3DSide.Left | Border3DSide.Right : Border3DSide.Top | Border3DSide.Bottom);
			if (m_State == SplitterState.Disabled)
				return;

			Rectangle grip = GripRect;
			using (Brush back = new SolidBrush(m_bHot ? ControlPaint.Light(BackColor) : BackColor))
				g.FillRectangle(back, grip);

			// arrows at both ends point the way the control will go
			bool towardsControl = m_State == SplitterState.Expanded || m_State == SplitterState.Collapsing;
			if (Dock == DockStyle.Right || Dock == DockStyle.Bottom)
				towardsControl = !towardsControl;
			DrawArrow(g, IsVertical ? new Point(grip.X + grip.Width / 2, grip.Y + 5) : new Point(grip.X + 5, grip.Y + grip.Height / 2), towardsControl);
			DrawArrow(g, IsVertical ? new Point(grip.X + grip.Width / 2, grip.Bottom - 5) : new Point(grip.Right - 5, grip.Y + grip.Height / 2), towardsControl);

			// the pattern of the visual style between the arrows
			using (Pen dark = new Pen(ControlPaint.Dark(BackColor)))
			using (Pen light = new Pen(ControlPaint.LightLight(BackColor)))
			{
				// Marks run every 3 pixels and leave 12 at each end for the arrows; a 115-pixel
				// grip gets marks at offsets 12, 15 and so on up to 102, 31 in all.
				int start = 12, end = (IsVertical ? grip.Height : grip.Width) - 12;
				int mid = IsVertical ? grip.X + grip.Width / 2 : grip.Y + grip.Height / 2;
				int origin = IsVertical ? grip.Y : grip.X;
				for (int i = start; i < end; i += 3)
				{
					int p = origin + i;
					switch (m_VisualStyle)
					{
						// Lines and Win98 draw a three-pixel line across the grip at each mark.
						case VisualStyles.LinesStyle:
						case VisualStyles.Win98Style:
							if (IsVertical) g.DrawLine(dark, mid - 1, p, mid + 1, p); else g.DrawLine(dark, p, mid - 1, p, mid + 1);
							break;
						case VisualStyles.DoubleDotsStyle:
							if (IsVertical) { g.DrawRectangle(dark, mid - 2, p, 1, 1); g.DrawRectangle(dark, mid + 1, p, 1, 1); }
							else { g.DrawRectangle(dark, p, mid - 2, 1, 1); g.DrawRectangle(dark, p, mid + 1, 1, 1); }
							break;
						case VisualStyles.XPStyle:
							// XP puts a light dot one pixel right of and one pixel below each dark
							// dot.
							if (IsVertical) { g.DrawRectangle(light, mid, p + 1, 1, 1); g.DrawRectangle(dark, mid - 1, p, 1, 1); }
							else { g.DrawRectangle(light, p + 1, mid, 1, 1); g.DrawRectangle(dark, p, mid - 1, 1, 1); }
							break;
						// All other styles, BaseStyle among them, draw a single dark dot at each
						// mark.
						default:
							if (IsVertical) g.DrawRectangle(dark, mid - 1, p, 1, 1); else g.DrawRectangle(dark, p, mid - 1, 1, 1);
							break;
					}
				}
			}
		}

		/// <summary>A small triangle at centre; for vertical splitters pointing left (towardsControl) or right, else up or down.</summary>
		private void DrawArrow(Graphics g, Point c, bool towardsControl)
		{
			Point[] pts;
			// The tip lies 2 pixels from the centre and the base 3 pixels to either side of the
			// axis, so each arrow is a triangle 4 by 6 pixels.
			int d = towardsControl ? -1 : 1;
			if (IsVertical)
				pts = new Point[] { new Point(c.X + 2 * d, c.Y), new Point(c.X - 2 * d, c.Y - 3), new Point(c.X - 2 * d, c.Y + 3) };
			else
				pts = new Point[] { new Point(c.X, c.Y + 2 * d), new Point(c.X - 3, c.Y - 2 * d), new Point(c.X + 3, c.Y - 2 * d) };
			g.FillPolygon(SystemBrushes.ControlText, pts);
		}
	}
}
