/*
 * A WinForms control that hosts a BaseListBox child inside a shadowed, rounded frame and passes
 * most list properties, methods and events through to that child. SetAutoSize sizes the control
 * from the item count and VisibleItems. When there are more items than VisibleItems, it switches
 * on scroll-button mode. In that mode the top and bottom ItemHeight strips act as up and down
 * buttons, and the child shrinks to fit between them. Button clicks send WM_VSCROLL to the child,
 * and a timer repeats the scroll while the button is held. CheckScrollEnableState recomputes which
 * buttons are active from TopIndex after keys, selection changes and scrolls, then repaints.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;

using VelmeTro.BaseControls;
using VelmeTro.General;
using VelmeTro.Drawing;
using VelmeTro.Win32;

namespace VelmeTro.GUI
{
	[System.Drawing.ToolboxBitmap(typeof(RALVONOListBox), "RALVONOListBox.bmp")]
	[ToolboxItem(true)]
	public class RALVONOListBox: System.Windows.Forms.Control
	{
		#region Event
		[Category("Property Changed"),Description("Event fired when the value of SelectedValue property is changed on ListControl.")]
		public event EventHandler SelectedValueChanged;
		[Category("Behavior"), Description("Occurs whenever the SelectedIndex property for this control changes.")]
		public event EventHandler SelectedIndexChanged;
		[Category("Property Changed"),Description("Event fired when the value of ValueMember property is changed on ListControl.")]
		public event EventHandler ValueMemberChanged;
		[Category("Property Changed"),Description("Event fired when the value of DataSource property is changed on ListControl.")]
		public event EventHandler DataSourceChanged;
		[Category("Property Changed"),Description("Event fired when the value of DisplayMember property is changed on ListControl.")]
		public event EventHandler DisplayMemberChanged;
		/// <summary>
		/// These three are raised from the child's mouse handlers with the child's MouseEventArgs,
		/// so their coordinates are relative to the inner list, not to this control.
		/// </summary>
		public event MouseEventHandler InternalMouseMove;
		public event MouseEventHandler InternalMouseUp;
		public event MouseEventHandler InternalMouseDown;
		#endregion Event

		#region fields
		/// <summary>
		/// Set only by SetAutoSize, and true only when the item count exceeds VisibleItems. It
		/// switches painting, layout, hit-testing and item drawing between the two modes.
		/// </summary>
		protected bool m_bScrollButtons;
		/// <summary>
		/// Hover flags are set by OnMouseMove and cleared when the pointer moves onto the child.
		/// timer_Tick scrolls only while one of them is set.
		/// </summary>
		protected bool m_bMouseOverUp;
		protected bool m_bMouseOverDown;
		/// <summary>
		/// Recomputed by CheckScrollEnableState from the child's TopIndex. A disabled button gets a
		/// grey arrow and ignores hover and clicks.
		/// </summary>
		protected bool m_bScrollUpEnabled;
		protected bool m_bScrollDownEnabled;
		protected BaseListBox m_ListBox;
		protected Timer timer;
		/// <summary>
		/// Number of ItemHeight rows the control's height is sized to. In scroll mode two of these
		/// rows are taken by the buttons, so the child shows VisibleItems - 2 rows.
		/// </summary>
		protected int m_bVisibleItems = 5;
		/// <summary>
		/// Hit-test regions for the buttons. DrawScrollButtons rebuilds them on each paint, and
		/// OnPaint empties them when there are no buttons, so mouse tests use the shape from the
		/// last paint.
		/// </summary>
		protected System.Drawing.Region m_rScrollUp = new Region();
		protected System.Drawing.Region m_rScrollDown = new Region();
		protected System.Drawing.Region m_rOriginalRegion = new Region();
		protected System.ComponentModel.IContainer components;
		/// <summary>
		/// Corner radius shared by the frame, the button strips and the selection caps. The child's
		/// own region uses this value minus 2.
		/// </summary>
		protected int m_nRadius = 18;
		private VelmeTro.GUI.RALVONOContextMenu m_ContextMenu = null;
		#endregion fields

		#region construction
		/// <summary>
		/// The child must exist before this.Font is set, because setting it raises FontChanged,
		/// whose handler copies the font to m_ListBox.
		/// </summary>
		public RALVONOListBox()
		{
			this.ResizeRedraw = true;
			SetStyle(ControlStyles.UserPaint, true);
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			SetStyle(ControlStyles.DoubleBuffer, true);
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			InitializeComponent();

			m_ListBox					= new VelmeTro.BaseControls.BaseListBox();
			m_ListBox.Parent			= this;
			this.Font					= General.FontHelper.GetUnivers57Font(8.0f, FontStyle.Regular);
			m_ListBox.Font				= this.Font;
			m_ListBox.Anchor			= AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			m_ListBox.Show();
			m_ListBox.Visible			= true;
			m_rOriginalRegion			= m_ListBox.Region;
			// Every child event is either re-raised under this control's matching event or
			// forwarded to its On* method. Key and selection events also refresh the button
			// states.
			m_ListBox.KeyDown			+= new KeyEventHandler(m_ListBox_KeyDown);
			m_ListBox.KeyPress			+= new KeyPressEventHandler(m_ListBox_KeyPress);
			m_ListBox.DataSourceChanged	+= new EventHandler(m_ListBox_DataSourceChanged);
			m_ListBox.KeyUp				+= new KeyEventHandler(m_ListBox_KeyUp);
			m_ListBox.SelectedValueChanged+= new EventHandler(m_ListBox_SelectedValueChanged);
			m_ListBox.DisplayMemberChanged+= new EventHandler(m_ListBox_DisplayMemberChanged);
			m_ListBox.SelectedIndexChanged+= new EventHandler(m_ListBox_SelectedIndexChanged);
			m_ListBox.ValueMemberChanged+= new EventHandler(m_ListBox_ValueMemberChanged);
			m_ListBox.MouseMove			+= new MouseEventHandler(m_ListBox_MouseMove);
			m_ListBox.MouseUp			+= new MouseEventHandler(m_ListBox_MouseUp);
			m_ListBox.MouseDown			+= new MouseEventHandler(m_ListBox_MouseDown);
			m_ListBox.DrawItem			+= new DrawItemEventHandler(m_ListBox_DrawItem);
		}

		/// <summary>
		/// The components container owns the timer, so disposing it stops and releases the timer.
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
		#endregion construction

		#region InitializeComponent
		/// <summary>
		/// The timer is created inside components so that Dispose releases it. Its 1000 ms interval
		/// is replaced with 500 ms in OnMouseDown before the timer is ever enabled.
		/// </summary>
		private void InitializeComponent()
		{
			this.components		= new System.ComponentModel.Container();
			this.timer			= new System.Windows.Forms.Timer(this.components);

			//this.timer
			this.timer.Interval = 1000;
			this.timer.Tick		+= new EventHandler(timer_Tick);

			//RALVONOListBox
			this.Anchor				= AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
			this.FontChanged		+= new System.EventHandler(this.RALVONOListBox_FontChanged);
			this.EnabledChanged		+= new System.EventHandler(this.RALVONOListBox_EnabledChanged);
		}
		#endregion InitializeComponent

		#region events
		/// <summary>
		/// Re-raised with the child, not this control, as sender.
		/// </summary>
		private void m_ListBox_SelectedValueChanged(object sender, EventArgs e)
		{
			if (this.SelectedValueChanged != null)
			{
				this.SelectedValueChanged(sender, e);
			}
		}

		/// <summary>
		/// A selection change can scroll the child, so the up/down enabled states are recomputed
		/// afterwards.
		/// </summary>
		private void m_ListBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			if(this.SelectedIndexChanged != null)
			{
				this.SelectedIndexChanged(sender, e);
			}
			CheckScrollEnableState();
		}

		private void m_ListBox_ValueMemberChanged(object sender, EventArgs e)
		{
			if(this.ValueMemberChanged != null)
			{
				this.ValueMemberChanged(sender, e);
			}
		}

		/// <summary>
		/// TriggerUpdate repaints the child at once so that rows bound from the new source appear
		/// immediately.
		/// </summary>
		private void m_ListBox_DataSourceChanged(object sender, EventArgs e)
		{
			if(this.DataSourceChanged != null)
			{
				this.DataSourceChanged(sender, e);
			}
			TriggerUpdate();
		}

		private void m_ListBox_DisplayMemberChanged(object sender, EventArgs e)
		{
			if(this.DisplayMemberChanged != null)
			{
				this.DisplayMemberChanged(sender, e);
			}
		}

		/// <summary>
		/// Key events are sent through this control's own OnKey* methods so that subscribers on the
		/// wrapper see them. Scroll state is rechecked because keyboard navigation can move
		/// TopIndex.
		/// </summary>
		private void m_ListBox_KeyDown(object sender, KeyEventArgs e)
		{
			this.OnKeyDown(e);
			CheckScrollEnableState();
		}

		private void m_ListBox_KeyPress(object sender, KeyPressEventArgs e)
		{
			this.OnKeyPress(e);
			CheckScrollEnableState();
		}

		private void m_ListBox_KeyUp(object sender, KeyEventArgs e)
		{
			this.OnKeyUp(e);
			CheckScrollEnableState();
		}

		/// <summary>
		/// While the pointer is over the child it cannot be over a button, so both hover flags are
		/// cleared. Pending timer ticks then stop scrolling.
		/// </summary>
		private void m_ListBox_MouseMove(object sender, MouseEventArgs e)
		{
			this.Cursor = Cursors.Default;
			this.m_bMouseOverDown = false;
			this.m_bMouseOverUp = false;
			if(this.InternalMouseMove != null)
			{
				this.InternalMouseMove(this, e);
			}
		}

		/// <summary>
		/// A right-button release on the inner list opens the custom context menu before
		/// InternalMouseUp is raised.
		/// </summary>
		private void m_ListBox_MouseUp(object sender, MouseEventArgs e)
		{
			if(e.Button == MouseButtons.Right)
			{
				if(this.m_ContextMenu != null)
				{
					this.m_ContextMenu.Show(this, new Point(e.X, e.Y));
				}
			}
			if(this.InternalMouseUp != null)
			{
				this.InternalMouseUp(this, e);
			}
		}

		private void m_ListBox_MouseDown(object sender, MouseEventArgs e)
		{
			if(this.InternalMouseDown != null)
			{
				this.InternalMouseDown(this, e);
			}
		}

		private void RALVONOListBox_FontChanged(object sender, System.EventArgs e)
		{
			m_ListBox.Font				= this.Font;
		}

		/// <summary>
		/// RALVONOColor is built from the enabled flag, so the same getter calls return the enabled
		/// or the disabled palette for the child's colours.
		/// </summary>
		private void RALVONOListBox_EnabledChanged(object sender, System.EventArgs e)
		{
			m_ListBox.Enabled			= this.Enabled;
			RALVONOColor	pen				= new RALVONOColor(this.Enabled);
			m_ListBox.BackColor			= pen.GetGrayWhite();
			m_ListBox.ForeColor			= pen.GetBlack();
			m_ListBox.SelectionColor	= pen.GetCoralRed();
			m_ListBox.SelectionTextColor= pen.GetWhite();
		}
		#endregion events

		#region method
		/// <summary>
		/// The first tick comes 500 ms after the press, as set in OnMouseDown. The interval then
		/// drops to 100 ms for auto-repeat. Each tick scrolls only while the pointer still hovers
		/// over a button that is enabled.
		/// </summary>
		private void timer_Tick(object sender, EventArgs e)
		{
			if(m_bMouseOverUp && m_bScrollUpEnabled)
			{
				this.Scroll(0);
			}
			if(m_bMouseOverDown && m_bScrollDownEnabled)
			{
				this.Scroll(1);
			}
			timer.Interval = 100;
		}
		#endregion method

		#region BaseControl method
		/// <summary>
		/// Runs only when there are no scroll buttons. It draws on this control's own window
		/// through Graphics.FromHwnd rather than e.Graphics, so the rounded caps land on the
		/// wrapper's frame. The graphics object is disposed right after drawing.
		/// </summary>
		private void m_ListBox_DrawItem(object sender, DrawItemEventArgs e)
		{
			if(!m_bScrollButtons)
			{
				Rectangle r					= this.ClientRectangle;
				Rectangle items				= new Rectangle(r.X + 1, e.Bounds.Y + 1, this.ClientRectangle.Width - 4, e.Bounds.Height);
				bool bSelected				= (e.State & DrawItemState.Selected) > 0;
				bool bEditSel				= (e.State & DrawItemState.ComboBoxEdit) > 0;
				Graphics g					= Graphics.FromHwnd(this.Handle);
				DrawListBoxItem(g, items, e.Index, bSelected, bEditSel);
				g.Dispose();
			}
		}

		/// <summary>
		/// The frame rectangle is 3 px narrower and shorter than the client area to leave room for
		/// the bottom-right shadow. The shadow is rendered first, and the antialiased outline is
		/// drawn over it.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			RALVONOColor	pen				= new RALVONOColor(Enabled);
			Graphics g					= e.Graphics;
			Rectangle r					= this.ClientRectangle;
			Rectangle client			= new Rectangle(r.X, this.ClientRectangle.Y, this.ClientRectangle.Width - 3, this.ClientRectangle.Height - 3);
			GraphicsPath gp				= Regions.PathOfRoundedRect(client, new Size(m_nRadius, m_nRadius));
			Shadow shadow				= new Shadow(gp, Shadow.ShadowStyle.BottomRight);
			shadow.Enabled				= this.Enabled;
			shadow.Render(g);
			shadow.Dispose();
			g.SmoothingMode				= SmoothingMode.AntiAlias;
			Draw.OutlinedRoundedRectangle(g, pen.GetGrayWhite(), pen.GetBlackBlue(), client, new Size(m_nRadius, m_nRadius));

			if(m_bScrollButtons)
			{
				this.DrawScrollButtons(g, client);
			}else
			{
				// Emptying the regions means a click or hover in the former button strips does
				// nothing once the list no longer needs scrolling.
				m_rScrollUp				= new Region(new Rectangle(0, 0, 0, 0));
				m_rScrollDown			= new Region(new Rectangle(0, 0, 0, 0));
			}
		}

		/// <summary>
		/// A left press on an enabled button scrolls one line immediately. It then starts the timer
		/// at 500 ms as the delay before repeating begins.
		/// </summary>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if(m_bScrollButtons)
			{
				if(e.Button == MouseButtons.Left)
				{
					if(m_rScrollUp.IsVisible(e.X, e.Y) && m_bScrollUpEnabled)
					{
						this.Scroll(0);
						timer.Interval = 500;
						timer.Enabled = true;
					}
					if(m_rScrollDown.IsVisible(e.X, e.Y) && m_bScrollDownEnabled)
					{
						this.Scroll(1);
						timer.Interval = 500;
						timer.Enabled = true;
					}
				}
			}
		}

		/// <summary>
		/// Releasing the left button stops the repeat. A right release on the frame itself also
		/// opens the custom context menu.
		/// </summary>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			if(m_bScrollButtons)
			{
				if(e.Button == MouseButtons.Left)
				{
					timer.Enabled = false;
				}
			}
			
			if(e.Button == MouseButtons.Right)
			{
				if(this.m_ContextMenu != null)
				{
					this.m_ContextMenu.Show(this, new Point(e.X, e.Y));
				}
			}
		}

		/// <summary>
		/// At most one hover flag is true at a time. A disabled button keeps the default cursor and
		/// does not count as hovered.
		/// </summary>
		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			if(m_bScrollButtons)
			{
				if(m_rScrollUp.IsVisible(e.X, e.Y) && m_bScrollUpEnabled)
				{
					this.Cursor = Cursors.Hand;
					m_bMouseOverUp = true;
					m_bMouseOverDown = false;
				}
				else if(m_rScrollDown.IsVisible(e.X, e.Y) && m_bScrollDownEnabled)
				{
					this.Cursor = Cursors.Hand;
					m_bMouseOverDown = true;
					m_bMouseOverUp = false;
				}else
				{
					this.Cursor = Cursors.Default;
					m_bMouseOverDown = false;
					m_bMouseOverUp = false;
				}
			}
		}

		/// <summary>
		/// SetAutoSize may assign Size, which raises OnResize again. On that second pass the height
		/// already matches, so the recursion stops.
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);
			SetAutoSize();
			if(m_bScrollButtons)
			{
				Rectangle r = this.ClientRectangle;
				Rectangle client = new Rectangle(r.X, this.ClientRectangle.Y, this.ClientRectangle.Width - 2, this.ClientRectangle.Height - 2);
				m_ListBox.Region		= new Region(client);
				// The child starts one ItemHeight down and spans VisibleItems - 2 rows plus 1 px.
				// For example, with VisibleItems 5 and ItemHeight 16, the control is 83 px tall,
				// the child sits at y = 16 and is 49 px tall, and the two strips are left free for
				// the buttons.
				m_ListBox.Location		= new Point(client.X + 1, client.Y + this.ItemHeight);
				m_ListBox.Size			= new Size(client.Width - 2, (VisibleItems - 2)*ItemHeight + 1);
				CheckScrollEnableState();
			}else
			{
				Rectangle r2 = this.ClientRectangle;
				Rectangle client2 = new Rectangle(r2.X, this.ClientRectangle.Y, this.ClientRectangle.Width - 2, this.ClientRectangle.Height - 2);
				m_ListBox.Location		= new Point(client2.X, client2.Y);
				m_ListBox.Size			= new Size(client2.Width, client2.Height);
				// The region is inset by 1 px and rounded with radius - 2 so the child's corners
				// stay inside the frame's outline.
				client2.Inflate(-1,-1);
				m_ListBox.Region		= Regions.RegionOfRoundedRect(client2, new Size(m_nRadius - 2, m_nRadius - 2));
			}
			m_ListBox.Invalidate();
			this.Invalidate();
		}

		/// <summary>
		/// Captures the child's region again once the window handle exists.
		/// </summary>
		protected override void OnCreateControl()
		{
			base.OnCreateControl ();
			m_rOriginalRegion = m_ListBox.Region;
		}
		#endregion BaseControl method

		#region public BaseControl method
		/// <summary>
		/// Pure pass-throughs to the child. Points and indices are in the child's terms; in scroll
		/// mode the child is offset by one ItemHeight from this control's origin.
		/// </summary>
		public int IndexFromPoint(int x, int y)
		{
			return m_ListBox.IndexFromPoint(x, y);
		}

		public int FindString(string s, int startIndex)
		{
			return m_ListBox.FindString(s, startIndex);
		}

		public int FindString(string s)
		{
			return m_ListBox.FindString(s);
		}

		public int FindStringExact(string s, int startIndex)
		{
			return m_ListBox.FindStringExact(s, startIndex);
		}

		public int FindStringExact(string s)
		{
			return m_ListBox.FindStringExact(s);
		}

		public bool GetSelected(int index)
		{
			return m_ListBox.GetSelected(index);
		}

		public Rectangle GetItemRectangle(int index)
		{
			return m_ListBox.GetItemRectangle(index);
		}

		public string GetItemText(object item)
		{
			return m_ListBox.GetItemText(item);
		}

		public void ClearSelected()
		{
			m_ListBox.ClearSelected();
		}

		public void SetSelected(int index, bool value)
		{
			m_ListBox.SetSelected(index, value);
		}

		/// <summary>
		/// The message goes straight to Control's base WndProc of this wrapper and is handled
		/// synchronously. It is not queued and not sent to the child.
		/// </summary>
		public void PostMessage(Message m)
		{
			base.WndProc(ref m);
		}

		/// <summary>
		/// Invalidate followed by Update forces the child to repaint now rather than at the next
		/// idle paint.
		/// </summary>
		public void TriggerUpdate()
		{
			m_ListBox.Invalidate();
			m_ListBox.Update();
		}
		#endregion public BaseControl method

		#region protected method
		/// <summary>
		/// Each strip is one ItemHeight tall, with rounded top or bottom corners. The arrows are 8
		/// px wide triangles centred on x. For example, with ItemHeight 16 the up arrow's apex sits
		/// 6 px below the top and its base 5 px lower. Disabled arrows use T_11 instead of the
		/// child's ForeColor, and agate-grey lines separate each strip from the list.
		/// </summary>
		protected virtual void DrawScrollButtons(Graphics g, Rectangle r)
		{
			RALVONOColor	pen				= new RALVONOColor(Enabled);

			//draw scroll up button
			Rectangle scrollUpButton	= new Rectangle(r.X, r.Y, r.Right, this.ItemHeight);
			// The hit region is rebuilt here on every paint, so OnMouseDown and OnMouseMove test
			// against exactly the shape that was drawn.
			m_rScrollUp					= new Region(Regions.PathOfSpecialRoundedRect(scrollUpButton, new Size(m_nRadius, m_nRadius), RoundedCorner.Top));

			//draw scroll down button
			Rectangle scrollDownButton	= new Rectangle(r.X, r.Bottom - this.ItemHeight, r.Right, this.ItemHeight);
			m_rScrollDown				= new Region(Regions.PathOfSpecialRoundedRect(scrollDownButton, new Size(m_nRadius, m_nRadius), RoundedCorner.Bottom));

			//Draw up Arrow
			int yPos					= r.Y + (ItemHeight - 4)/2;
			int x						= r.X + (r.Width - 7)/2;
			System.Drawing.Drawing2D.GraphicsPath gp = new System.Drawing.Drawing2D.GraphicsPath();
			gp.AddLine(x, yPos, x + 4, yPos + 5);
			gp.AddLine(x + 4, yPos + 5, x - 4, yPos + 5);
			gp.AddLine(x - 4, yPos + 5, x, yPos);
			gp.CloseFigure();
			g.SmoothingMode				= System.Drawing.Drawing2D.SmoothingMode.Default;
			Color c						= m_ListBox.ForeColor;
			if(!m_bScrollUpEnabled)
				c						= RALVONOColor.T_11;
			g.FillPath(new SolidBrush(c), gp);
			g.DrawLine(new Pen(pen.GetAgateGray()), r.X + 1, r.Y + ItemHeight, r.Right - 1, r.Y + ItemHeight);

			//Draw down Arrow
			yPos						= r.Bottom - (ItemHeight - 4)/2;
			System.Drawing.Drawing2D.GraphicsPath gp2 = new System.Drawing.Drawing2D.GraphicsPath();
			gp2.AddLine(x, yPos, x + 4, yPos - 4);
			gp2.AddLine(x + 4, yPos - 4, x - 3, yPos - 4);
			gp2.AddLine(x - 3, yPos - 4, x, yPos);
			gp2.CloseFigure();
			g.SmoothingMode				= System.Drawing.Drawing2D.SmoothingMode.Default;
			c							= m_ListBox.ForeColor;
			if(!m_bScrollDownEnabled)
				c						= RALVONOColor.T_11;
			g.FillPath(new SolidBrush(c), gp2);
			g.DrawLine(new Pen(pen.GetAgateGray()), r.X + 1, r.Bottom - ItemHeight, r.Right - 1, r.Bottom - ItemHeight);

		}

		/// <summary>
		/// nCmd is packed into wParam with MAKEWPARAM; for WM_VSCROLL, 0 and 1 are the Win32
		/// line-up and line-down codes. The enabled states are then recomputed from the new
		/// TopIndex.
		/// </summary>
		protected void Scroll(int nCmd)
		{
			WindowsAPI.SendMessage(this.m_ListBox.Handle, WindowsAPI.WM_VSCROLL, Tools.MAKEWPARAM(nCmd, 0), 0);
			CheckScrollEnableState();
		}

		/// <summary>
		/// A height of zero is left alone so that a control not yet sized is not forced open.
		/// </summary>
		protected void SetAutoSize()
		{
			if(this.Size.Height == 0)
				return;
			int height					= this.Size.Height;
			int iItemCount				= 0;
			// When no DataSource is set, or it is not an IList, the count comes from Items
			// instead.
			IList list					= this.DataSource as IList;
			if(list != null)
			{
				iItemCount				= list.Count;
			}else
			{
				iItemCount				= this.Items.Count;
			}

			// With ItemHeight 16 and VisibleItems 5: 3 items give 3*16+2 = 50 px and no buttons. 8
			// items give 5*16+3 = 83 px with buttons. 0 items keep the full 5*16+2 = 82 px.
			if(iItemCount > 0 && iItemCount <= VisibleItems)
			{
				height					= iItemCount * ItemHeight + 2;
				m_bScrollButtons		= false;
			}
			if(iItemCount > VisibleItems)
			{
				height					= VisibleItems * ItemHeight + 3;
				m_bScrollButtons		= true;
			}
			if(iItemCount == 0)
			{
				height					= VisibleItems * ItemHeight + 2;
				m_bScrollButtons		= false;
			}
			// Size is assigned only on a real change, because each assignment re-enters OnResize,
			// which calls this method again.
			if(height != this.Size.Height)
				this.Size				= new Size(this.Width, height);
		}

		/// <summary>
		/// Index -1, which occurs for an empty list, draws nothing. Only the first and last items
		/// get work: a rounded cap over the top or bottom strip of the frame. The cap uses the
		/// selection colour when the item is selected outside the edit area, and the back colour
		/// otherwise, which erases an earlier cap. A one-item list gets both caps.
		/// </summary>
		protected virtual void DrawListBoxItem(Graphics g, Rectangle bounds, int Index, bool selected, bool editSel)
		{
			RALVONOColor	pen				= new RALVONOColor(Enabled);
			if(Index != -1)
			{
				Rectangle r				= ClientRectangle;
				Rectangle client		= new Rectangle(r.X, this.ClientRectangle.Y, this.ClientRectangle.Width - 3, this.ClientRectangle.Height - 3);
				Rectangle rUp			= new Rectangle(client.X, client.Y, client.Right, this.ItemHeight);
				Rectangle rDown			= new Rectangle(client.X, client.Bottom - this.ItemHeight, client.Right, this.ItemHeight);
				if(selected && !editSel)
				{
					if(Index == 0)
					{
						Draw.OutlinedSpecialRoundedRect(g, m_ListBox.SelectionColor, pen.GetBlackBlue(), rUp, new Size(m_nRadius, m_nRadius), RoundedCorner.Top);
					}
					if(Index == this.Items.Count - 1)
					{
						Draw.OutlinedSpecialRoundedRect(g, m_ListBox.SelectionColor, pen.GetBlackBlue(), rDown, new Size(m_nRadius, m_nRadius), RoundedCorner.Bottom);
					}
				}else
				{
					if(Index == 0)
					{
						Draw.OutlinedSpecialRoundedRect(g, m_ListBox.BackColor, pen.GetBlackBlue(), rUp, new Size(m_nRadius, m_nRadius), RoundedCorner.Top);
					}
					if(Index == this.Items.Count - 1)
					{
						Draw.OutlinedSpecialRoundedRect(g, m_ListBox.BackColor, pen.GetBlackBlue(), rDown, new Size(m_nRadius, m_nRadius), RoundedCorner.Bottom);
					}
				}
			}
		}
		
		/// <summary>
		/// Up is disabled only at TopIndex 0. Down is disabled when TopIndex equals Items.Count
		/// minus the VisibleItems - 2 visible rows. For example, 10 items with VisibleItems 5
		/// disable Down at TopIndex 7, when items 7 to 9 are shown. Update repaints the arrows
		/// straight away.
		/// </summary>
		protected void CheckScrollEnableState()
		{
			int iTopIndex	= m_ListBox.TopIndex;

			if(iTopIndex == 0)
				m_bScrollUpEnabled = false;
			else
				m_bScrollUpEnabled = true;
			if(iTopIndex == m_ListBox.Items.Count - (VisibleItems - 2))
				m_bScrollDownEnabled = false;
			else
				m_bScrollDownEnabled = true;
			Invalidate();
			Update();
		}

		protected void CheckNeedOfScrollButtons()
		{
			SetAutoSize();
		}
		#endregion protected method

		#region properties
		/// <summary>
		/// Hides the base property from the designer. Setting it also copies the colour to the
		/// child once the child exists.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new Color BackColor
		{
			get
			{
				return base.BackColor;
			}
			set
			{
				base.BackColor = value;
				if(m_ListBox != null)
				{
					m_ListBox.BackColor = value;
				}
			}
		}
		/// <summary>
		/// Also sets the child's ForeColor, which DrawScrollButtons uses for the arrows while they
		/// are enabled.
		/// </summary>
		[Browsable(false)]
		public override Color ForeColor
		{
			get
			{
				return base.ForeColor;
			}
			set
			{
				base.ForeColor = value;
				m_ListBox.ForeColor = value;
			}
		}

		#region BaseControl properties
		/// <summary>
		/// Content serialization makes the designer add entries to the child's returned collection.
		/// The setter stores nothing; it only re-runs the size check.
		/// </summary>
		[Category("Data")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Editor("System.Windows.Forms.Design.StringCollectionEditor,System.Design", "System.Drawing.Design.UITypeEditor,System.Drawing")]
		public BaseListBox.ObjectCollection Items
		{
			get
			{
				return m_ListBox.Items;
			}
			set
			{
				CheckNeedOfScrollButtons();
			}
		}

		[Category("Behavior")]
		public int ColumnWidth
		{
			get
			{
				return m_ListBox.ColumnWidth;
			}
			set
			{
				m_ListBox.ColumnWidth = value;
			}
		}

		[Category("Behavior")]
		public bool MultiColumn
		{
			get
			{
				return m_ListBox.MultiColumn;
			}
			set
			{
				m_ListBox.MultiColumn = value;
			}
		}

		/// <summary>
		/// Every height in the layout is a multiple of ItemHeight, so changing it re-runs
		/// SetAutoSize and repaints.
		/// </summary>
		[Category("Behavior")]
		public int ItemHeight
		{
			get
			{
				return m_ListBox.ItemHeight;
			}
			set
			{
				m_ListBox.ItemHeight = value;
				SetAutoSize();
				Invalidate();
			}
		}

		[Category("Behavior")]
		public SelectionMode SelectionMode
		{
			get
			{
				return m_ListBox.SelectionMode;
			}
			set
			{
				m_ListBox.SelectionMode = value;
			}
		}

		[Category("Behavior")]
		public bool Sorted
		{
			get
			{
				return m_ListBox.Sorted;
			}
			set
			{
				m_ListBox.Sorted = value;
			}
		}

		/// <summary>
		/// After binding, the child is repainted at once and the control resizes for the new item
		/// count, which may switch the scroll buttons on or off.
		/// </summary>
		[DefaultValue(null)]
		[RefreshProperties(RefreshProperties.Repaint)]
		[Category("Data")]
		[TypeConverter("System.Windows.Forms.Design.DataSourceConverter, System.Design")]
		[Browsable(true)]
		public object DataSource
		{
			get
			{
				return m_ListBox.DataSource;
			}
			set
			{
				m_ListBox.DataSource = value;
				m_ListBox.Invalidate();
				m_ListBox.Update();
				CheckNeedOfScrollButtons();
			}
		}

		[DefaultValue("")]
		[Category("Data")]
		[Browsable(true)]
		public string DisplayMember
		{
			get
			{
				return m_ListBox.DisplayMember;
			}
			set
			{
				m_ListBox.DisplayMember = value;
			}
		}

		[Category("Data")]
		[Browsable(true)]
		public string ValueMember
		{
			get
			{
				return m_ListBox.ValueMember;
			}
			set
			{
				m_ListBox.ValueMember = value;
			}
		}

		[Browsable(false)]
		[Bindable(true), 
		]
		public int SelectedIndex
		{
			get
			{
				return m_ListBox.SelectedIndex;
			}
			set
			{
				m_ListBox.SelectedIndex = value;
			}
		}

		[Bindable(true), 
		 Browsable(false)
		]
		public object SelectedItem
		{
			get
			{
				return m_ListBox.SelectedItem;
			}
			set
			{
				m_ListBox.SelectedItem = value;
			}
		}

		[Bindable(true), 
		 Browsable(false)
		]
		public object SelectedValue
		{
			get
			{
				return m_ListBox.SelectedValue;
			}
			set
			{
				m_ListBox.SelectedValue = value;
			}
		}

		[Browsable(false)]
		public BaseListBox.SelectedIndexCollection SelectedIndices
		{
			get
			{
				return m_ListBox.SelectedIndices;
			}
		}

		[Browsable(false)]
		public BaseListBox.SelectedObjectCollection SelectedItems
		{
			get
			{
				return m_ListBox.SelectedItems;
			}
		}

		/// <summary>
		/// Text is stored on the child, not on this control.
		/// </summary>
		public override string Text
		{
			set 
			{
				m_ListBox.Text = value;
			}
			get 
			{
				return m_ListBox.Text;
			}
		}

		[Browsable(false)]
		public int TopIndex
		{
			get
			{
				return m_ListBox.TopIndex;
			}
			set
			{
				m_ListBox.TopIndex = value;
			}
		}
		#endregion BaseControl properties
		/// <summary>
		/// Changing this re-runs SetAutoSize, so the control's height and the scroll-button mode
		/// follow the new row count at once.
		/// </summary>
		[Browsable(true), 
		 Category("Behavior"), 
		 Description("Set the size and style of the Alrinor Button")
		]
		public int VisibleItems
		{
			get
			{
				return m_bVisibleItems;
			}
			set
			{
				m_bVisibleItems = value;
				SetAutoSize();
				Invalidate();
			}
		}

		#region ListBox properties
		/// <summary>
		/// The image properties are kept on the child; this control only passes them through.
		/// </summary>
		[Browsable(true), 
		 Category("Behavior"),
		 Editor("System.Windows.Forms.Design.ImageIndexEditor", typeof(MyImageIndexEditor)),
		 TypeConverter(typeof(System.Windows.Forms.ImageIndexConverter)),
		 Description("Gets or sets the image-list index value of the default image that is displayed by the listbox items.")
		]
		public int ImageIndex
		{
			get
			{
				return m_ListBox.ImageIndex;
			}
			set
			{
				m_ListBox.ImageIndex = value;
			}
		}

		[Browsable(true), 
		 Category("Behavior"),
		 Editor("System.Windows.Forms.Design.ImageIndexEditor", typeof(MyImageIndexEditor)),
		 TypeConverter(typeof(System.Windows.Forms.ImageIndexConverter)),
		 Description("Gets or sets the image list index value of the image that is displayed when a item is selected.")
		]
		public int SelectedImageIndex
		{
			get
			{
				return m_ListBox.SelectedImageIndex;
			}
			set
			{
				m_ListBox.SelectedImageIndex = value;
			}
		}

		[Browsable(true), 
		 Category("Behavior"),
		 Description("Gets or sets the ImageList that contains the Image objects used by the listbox.")
		]
		public ImageList ImageList
		{
			get
			{
				return m_ListBox.ImageList;
			}
			set
			{
				m_ListBox.ImageList = value;
			}
		}

		#endregion ListBox properties
		/// <summary>
		/// Opened on a right-button release over either the frame or the inner list. When it is
		/// null, a right-click shows nothing.
		/// </summary>
		[Browsable(false),
		 DefaultValue(""),
		 Category("Behavior"),
		 Description("Gets or sets the RALVONOContextMenu associated with the control.")]
		public RALVONOContextMenu RALVONOContextMenu
		{
			get
			{
				return this.m_ContextMenu;
			}
			set
			{
				this.m_ContextMenu = value;
			}
		}
		#endregion properties

		/// <summary>
		/// Hides the standard context menu; right-clicks show RALVONOContextMenu instead, both on the
		/// inner list and on the border.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public new ContextMenu ContextMenu
		{
			get
			{
				return null;
			}
		}
	}
}
