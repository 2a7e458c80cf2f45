/*
 * Hosts a BaseTreeView inside a one-pixel painted border and places its own vertical and
 * horizontal scroll bars beside it, showing each bar only when the visible rows or the widest
 * visible label no longer fit. Most properties and methods pass straight through to the inner
 * tree, and its tree, key and mouse events are re-raised from this control. Whenever nodes are
 * added, removed, changed, expanded, collapsed or relabelled, or the control is resized,
 * CheckScrollState recounts and remeasures the visible nodes, and showing or hiding a bar re-lays
 * out the tree and both bars. Moving a bar sends a Win32 scroll message to the tree's window, and
 * the tree's own scroll updates are copied back to the vertical bar. Between
 * ISupportInitialize.BeginInit and EndInit the scroll check is suspended, and EndInit then runs it
 * once.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using VelmeTro.General;
using VelmeTro.Win32;
using VelmeTro.BaseControls;


namespace VelmeTro.GUI
{
	[ToolboxBitmap(typeof(RALVONOTreeView), "RALVONOTreeView.bmp")]
	[ToolboxItem(true)]
	public class RALVONOTreeView : System.Windows.Forms.Control, ISupportInitialize
	{
		protected int     m_bVisibleItems = 5;
		/// <summary>
		/// Backing field for Scrollable.
		/// </summary>
		protected bool    m_bScrollButtons = true;
		/// <summary>
		/// Hover flags for the scroll buttons; the tree's MouseMove handler clears both.
		/// </summary>
		protected bool    m_bMouseOverUp;
		protected bool    m_bMouseOverDown;
		protected bool    m_bScrollUpEnabled;
		protected bool    m_bScrollDownEnabled;

		protected int     m_nRadius = 18;
		protected int     m_nScrollHeight = 15;

		/// <summary>
		/// The inner tree that owns all nodes. It is created in the constructor, so members that
		/// forward to it can only be used after construction.
		/// </summary>
		protected BaseTreeView m_TreeView;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		protected System.ComponentModel.IContainer components;

		/// <summary>
		/// Each of these tree events is raised by a private handler below. The handler forwards the
		/// inner tree's event with the inner tree as sender and the same argument object, so a
		/// Cancel set by a subscriber of a Before event reaches the inner tree.
		/// </summary>
		[Category("Behavior")]
		[Browsable(true)]
		[Description("Occurs after the tree node check box is checked.")]
		public event TreeViewEventHandler AfterCheck;
		[Category("Behavior")]
		[Browsable(true)]
		[Description("Occurs after the tree node is collapsed.")]
		public event TreeViewEventHandler AfterCollapse;
		[Category("Behavior")]
		[Browsable(true)]
		[Description("Occurs after the tree node is expanded.")]
		public event TreeViewEventHandler AfterExpand;
		[Category("Behavior")]
		[Browsable(true)]
		[Description("Occurs after the tree node label text is edited.")]
		public event NodeLabelEditEventHandler AfterLabelEdit;
		[Category("Behavior")]
		[Browsable(true)]
		[Description("Occurs after the tree node is selected.")]
		public event TreeViewEventHandler AfterSelect;

		[Category("Behavior")]
		[Browsable(true)]
		[Description("Occurs before the tree node check box is checked.")]
		public event TreeViewCancelEventHandler BeforeCheck;
		[Category("Behavior")]
		[Browsable(true)]
		[Description("Occurs before the tree node is collapsed.")]
		public event TreeViewCancelEventHandler BeforeCollapse;
		[Category("Behavior")]
		[Browsable(true)]
		[Description("Occurs before the tree node is expanded.")]
		public event TreeViewCancelEventHandler BeforeExpand;
		[Category("Behavior")]
		[Browsable(true)]
		[Description("Occurs before the tree node label text is edited.")]
		public event NodeLabelEditEventHandler BeforeLabelEdit;
		[Category("Behavior")]
		[Browsable(true)]
		[Description("Occurs before the tree node is selected.")]
		public event TreeViewCancelEventHandler BeforeSelect;
		/// <summary>
		/// Unlike the events above, these accessors attach the handler directly to the inner tree,
		/// so the handler's sender is the inner tree and no handler of this class runs in between.
		/// </summary>
		public event ItemDragEventHandler ItemDrag
		{
			add { m_TreeView.ItemDrag += value; }
			remove { m_TreeView.ItemDrag -= value; }
		}
		public event DragEventHandler DragEnter
		{
			add { m_TreeView.DragEnter += value; }
			remove { m_TreeView.DragEnter -= value; }
		}
		public event DragEventHandler DragDrop
		{
			add { m_TreeView.DragDrop += value; }
			remove { m_TreeView.DragDrop -= value; }
		}
		public event DragEventHandler DragOver
		{
			add { m_TreeView.DragOver += value; }
			remove { m_TreeView.DragOver -= value; }
		}
		public event EventHandler DragLeave
		{
			add { m_TreeView.DragLeave += value; }
			remove { m_TreeView.DragLeave -= value; }
		}

		/// <summary>
		/// Gets or sets whether the control can accept
		/// data that the user drags onto it.  
		/// </summary>
		public override bool AllowDrop
		{
			// Drop acceptance is read from and written to the inner tree, because drops land on
			// the tree, which covers the area inside the border and the scroll bars.
			get 
			{
				return m_TreeView.AllowDrop;
			}

			set
			{
				m_TreeView.AllowDrop = value;
			}
		}

		/// <summary>
		/// Raised with this control as sender but with the inner tree's mouse arguments, whose
		/// coordinates are relative to the tree.
		/// </summary>
		public event MouseEventHandler InternalMouseMove;
		public event MouseEventHandler InternalMouseUp;
		public event MouseEventHandler InternalMouseDown;

		public RALVONOTreeView()
		{
			// ResizeRedraw repaints the whole control on every resize, so the border and the
			// corner box follow the new size.
			ResizeRedraw = true;
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer , true);
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);

			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Create TreeView
			m_TreeView = new BaseTreeView();

			m_TreeView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			// The tree starts at (1,1) so that it sits just inside the one-pixel border that
			// OnPaint draws; SyncTreeSizeWithParent sets its size.
			m_TreeView.Location = new Point(1,1);
			Controls.Add(m_TreeView);

			m_vScroll = new LMSVScrollBar();
			// Both bars start hidden; CheckScrollState shows them through IsVScrollVisible and
			// IsHScrollVisible.
			m_vScroll.Visible = false;
			m_vScroll.Scroll += new ScrollEventHandler(vScroll_Scroll);
			Controls.Add(m_vScroll);

			m_hScroll = new LMSHScrollBar();
			m_hScroll.Visible = false;
			m_hScroll.Scroll += new ScrollEventHandler(hScroll_Scroll);
			Controls.Add(m_hScroll);

			// The font is set once the scroll bars exist: its change handler measures through the
			// window handle, and creating the handle may already resize the control.
			m_borderColor = RALVONOColor.BlackBlue;
			Font = FontHelper.GetUnivers57Font(8.0f, FontStyle.Regular);

			m_TreeView.Font = Font;

			// Measures the width of "M" in the current font, which becomes the horizontal bar's
			// small step.
			InitSizeOfEm();
			
			// Any change to the node set can change the row count or the widest label, so each of
			// these handlers recomputes the scroll bars.
			m_TreeView.NodeAdded += new BaseTreeView.ContentChangedHandler(TreeView_NodeAdded);
			m_TreeView.NodeRemoved += new BaseTreeView.ContentChangedHandler(TreeView_NodeRemoved);
			m_TreeView.NodeItemChanged += new BaseTreeView.ContentChangedHandler(TreeView_NodeItemChanged);
			// Keeps the vertical bar's thumb in step when the tree reports a new scroll position.
			m_TreeView.UpdateScrollValue += new EventHandler(TreeViewUpdateScroll);

			// Register events
			this.m_TreeView.AfterCheck += new TreeViewEventHandler(m_TreeView_AfterCheck);
			this.m_TreeView.AfterCollapse += new TreeViewEventHandler(m_TreeView_AfterCollapse);
			this.m_TreeView.AfterExpand += new TreeViewEventHandler(m_TreeView_AfterExpand);
			this.m_TreeView.AfterLabelEdit += new NodeLabelEditEventHandler(m_TreeView_AfterLabelEdit);
			this.m_TreeView.AfterSelect += new TreeViewEventHandler(m_TreeView_AfterSelect);

			this.m_TreeView.BeforeCheck += new TreeViewCancelEventHandler(m_TreeView_BeforeCheck);
			this.m_TreeView.BeforeCollapse += new TreeViewCancelEventHandler(m_TreeView_BeforeCollapse);
			this.m_TreeView.BeforeExpand += new TreeViewCancelEventHandler(m_TreeView_BeforeExpand);
			this.m_TreeView.BeforeLabelEdit += new NodeLabelEditEventHandler(m_TreeView_BeforeLabelEdit);
			this.m_TreeView.BeforeSelect += new TreeViewCancelEventHandler(m_TreeView_BeforeSelect);

			// Key events from the tree are re-raised as this control's own key events, so
			// subscribers to KeyDown, KeyPress and KeyUp here see keys typed into the tree.
			this.m_TreeView.KeyDown += new KeyEventHandler(m_TreeView_KeyDown);
			this.m_TreeView.KeyPress += new KeyPressEventHandler(m_TreeView_KeyPress);
			this.m_TreeView.KeyUp += new KeyEventHandler(m_TreeView_KeyUp);

			// The mouse handlers raise the Internal mouse events, and a double click is routed
			// through OnDoubleClick.
			this.m_TreeView.MouseMove += new MouseEventHandler(m_TreeView_MouseMove);
			this.m_TreeView.MouseUp += new MouseEventHandler(m_TreeView_MouseUp);
			this.m_TreeView.MouseDown += new MouseEventHandler(m_TreeView_MouseDown);
			this.m_TreeView.DoubleClick += new EventHandler(m_TreeView_DoubleClick);
			this.m_TreeView.Click += new EventHandler(m_TreeView_Click);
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

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Right));

			this.FontChanged += new System.EventHandler(this.RALVONOTreeView_FontChanged);

			this.EnabledChanged +=new EventHandler(RALVONOTreeView_EnabledChanged);
		}
		#endregion

		private void m_TreeView_AfterCheck(object sender, TreeViewEventArgs e)
		{
			if(AfterCheck != null)
				AfterCheck(sender, e);
		}

		private void m_TreeView_AfterCollapse(object sender, TreeViewEventArgs e)
		{
			if(AfterCollapse != null)
				AfterCollapse(sender, e);

			// Collapsing hides the node's descendants, so the row count and the widest visible
			// label must be recomputed.
			CheckScrollState();
		}

		private void m_TreeView_AfterExpand(object sender, TreeViewEventArgs e)
		{
			if(AfterExpand != null)
				AfterExpand(sender, e);

			// Expanding reveals children, which add rows and may add wider labels.
			CheckScrollState();
		}

		private void m_TreeView_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
		{
			if(AfterLabelEdit != null)
				AfterLabelEdit(sender, e);

			// A new label can be wider or narrower than the old one, which may show or hide the
			// horizontal bar.
			CheckScrollState();
		}

		protected void m_TreeView_AfterSelect(object sender, TreeViewEventArgs e)
		{
			if(AfterSelect != null)
				AfterSelect(sender, e);
		}

		private void m_TreeView_BeforeCheck(object sender, TreeViewCancelEventArgs e)
		{
			if(BeforeCheck != null)
				BeforeCheck(sender, e);
		}

		private void m_TreeView_BeforeCollapse(object sender, TreeViewCancelEventArgs e)
		{
			if(BeforeCollapse != null)
				BeforeCollapse(sender, e);
		}

		private void m_TreeView_BeforeExpand(object sender, TreeViewCancelEventArgs e)
		{
			if(BeforeExpand != null)
				BeforeExpand(sender, e);
		}

		private void m_TreeView_BeforeLabelEdit(object sender, NodeLabelEditEventArgs e)
		{
			if(BeforeLabelEdit != null)
				BeforeLabelEdit(sender, e);
		}

		protected void m_TreeView_BeforeSelect(object sender, TreeViewCancelEventArgs e)
		{
			// If the inner tree's arguments already carry Cancel, subscribers here are not told
			// about the selection at all.
			if (BeforeSelect != null && !e.Cancel)
				BeforeSelect(sender, e);
		}

		private void m_TreeView_KeyDown(object sender, KeyEventArgs e)
		{
			OnKeyDown(e);
		}

		private void m_TreeView_KeyPress(object sender, KeyPressEventArgs e)
		{
			OnKeyPress(e);
		}

		private void m_TreeView_KeyUp(object sender, KeyEventArgs e)
		{
			OnKeyUp(e);
		}

		private void m_TreeView_MouseMove(object sender, MouseEventArgs e)
		{
			// The pointer is over the tree rather than over a scroll button, so neither hover flag
			// holds.
			m_bMouseOverDown = false;
			m_bMouseOverUp = false;

			if (InternalMouseMove != null)
				InternalMouseMove(this, e);
		}

		private void m_TreeView_MouseUp(object sender, MouseEventArgs e)
		{
			// A right click shows the menu only when it lands on a node; a right click on empty
			// tree space shows nothing.
			if ((e.Button == MouseButtons.Right) && (m_ContextMenu != null))
			{
				TreeNode node = m_TreeView.GetNodeAt(e.X, e.Y);

				if (node != null)
				{
					// contextmenu.Hide doesnt fire off the popup event.
					if (m_ContextMenu.Visible)
						m_ContextMenu.Hide();

					m_ContextMenu.Show(this, new Point(e.X + 1, e.Y));
				}
			}

			// Raised for every button, after any menu has been shown.
			if (InternalMouseUp != null)
				InternalMouseUp(this, e);
		}

		private void m_TreeView_MouseDown(object sender, MouseEventArgs e)
		{
			if (InternalMouseDown != null)
				InternalMouseDown(this, e);
		}

		private void m_TreeView_DoubleClick(object sender, EventArgs e)
		{
			OnDoubleClick(e);
		}

		private void m_TreeView_Click(object sender, EventArgs e)
		{
			// Click carries no coordinates, so the pointer position is read from the Cursor and
			// converted to tree coordinates. If it lies on the node that is already selected,
			// AfterSelect is raised again with TreeViewAction.Unknown, so subscribers hear about a
			// click that did not change the selection.
			if (AllowAfterSelectIfSelected)
			{
				Point locCurs = m_TreeView.PointToClient(Cursor.Position);
				TreeNode node = GetNodeAt(locCurs);
				
				if (node != null && node == m_TreeView.SelectedNode)
				{
					m_TreeView_AfterSelect(m_TreeView, new TreeViewEventArgs(m_TreeView.SelectedNode, TreeViewAction.Unknown));
				}
			}
		}

		private void RALVONOTreeView_FontChanged(object sender, EventArgs e)
		{
			// Keeps the tree's font equal to this control's and re-measures the em width, so the
			// horizontal small step matches the new font.
			m_TreeView.Font = this.Font;
			InitSizeOfEm();
		}

		private void RALVONOTreeView_EnabledChanged(object sender, EventArgs e)
		{
			// The tree's enabled state and its colours follow this control; the colours come from
			// a RALVONOColor built with the new enabled state.
			m_TreeView.Enabled = this.Enabled;

			RALVONOColor ralvonoColor = new RALVONOColor(this.Enabled);
			m_TreeView.BackColor = ralvonoColor.GetGrayWhite();
			m_TreeView.ForeColor = ralvonoColor.GetBlack();
			m_TreeView.SelectionColor = ralvonoColor.GetCoralRed();
			m_TreeView.SelectionTextColor = ralvonoColor.GetWhite();
		}

		private void vScroll_Scroll(object sender, ScrollEventArgs e)
		{
			// Consecutive events with the same value send nothing to the tree. m_vPrev starts at
			// -1, so the first event with any other value is forwarded.
			if (e.NewValue == m_vPrev)
			{
				return;
			}

			m_vPrev = e.NewValue;
			VScroll(m_vPrev);
		}

		private void hScroll_Scroll(object sender, ScrollEventArgs e)
		{
			// Same filtering for the horizontal bar, using m_hPrev.
			if (e.NewValue == m_hPrev)
			{
				return;
			}

			m_hPrev = e.NewValue;
			HScroll(m_hPrev);
		}

		private void TreeView_NodeAdded(object sender, BaseTreeView.NodeEventArgs args)
		{
			CheckScrollState();
		}

		private void TreeView_NodeRemoved(object sender, BaseTreeView.NodeEventArgs args)
		{
			CheckScrollState();
		}

		private void TreeView_NodeItemChanged(object sender, BaseTreeView.NodeEventArgs args)
		{
			CheckScrollState();
		}

		/// <summary>
		/// Hides Control.Visible so that showing or hiding the control also re-lays out the tree
		/// and any bar that is shown.
		/// </summary>
		public new bool Visible
		{
			set
			{
				base.Visible = value;

				// due to the possible hidden scroll bars, we must recalc the size
				if (IsVScrollVisible || IsHScrollVisible)
					ResizeControls();
			}
			get
			{
				return base.Visible;
			}
		}
	
		#region override protected void OnPaint(PaintEventArgs e)
		/// <summary>
		/// Paints only the border and, when both bars are shown, the square between them; the tree
		/// and the bars paint themselves.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			RALVONOColor ralvonoColor = new RALVONOColor(Enabled);
			Graphics g = e.Graphics;

			// do the corner box
			if (IsVScrollVisible && IsHScrollVisible)
			{
				// An enabled corner uses RALVONOColor.B10, and a disabled one uses a fixed gray.
				Color backColor = RALVONOColor.B10;
				if (!Enabled)
				{
					backColor = Color.FromArgb(133, 132, 127);
				}

				using (Brush b = new SolidBrush(backColor))
				{
					// The corner starts one pixel past the tree's right and bottom edges, because
					// the tree sits at (1,1). It is exactly as wide as the vertical bar and as
					// high as the horizontal one; ResizeControls has a worked layout.
					g.FillRectangle(b, m_TreeView.Width + 1, m_TreeView.Height + 1, VScrollWidth, HScrollHeight);
				}
			}

			// now draw the controls border
			using(Pen borderPen = new Pen(ralvonoColor.GetColor(BorderColor), 1.0f))
			{
				Rectangle borderRect = new Rectangle(ClientRectangle.Location, ClientRectangle.Size);
				// DrawRectangle with a one-pixel pen puts the right and bottom edges at X+Width
				// and Y+Height, so shrinking by one keeps them inside the client area. For a 200
				// by 100 control the edges land at x 0 and 199 and at y 0 and 99.
				borderRect.Width -= 1;
				borderRect.Height -= 1;

				g.DrawRectangle(borderPen, borderRect);
			}
		}
		#endregion

		#region override protected void OnMouseUp(MouseEventArgs e)
		/// <summary>
		/// Handles right clicks on this control's own surface, such as the border or the corner
		/// box; right clicks inside the tree are handled by m_TreeView_MouseUp.
		/// </summary>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp (e);

			if ((e.Button == MouseButtons.Right) && (m_ContextMenu != null))
			{
				m_ContextMenu.Show(this, new Point(e.X, e.Y));
			}
		}
		#endregion

		#region override protected void OnDoubleClick(EventArgs e)
		protected override void OnDoubleClick(EventArgs e)
		{
			// as we'll get this event when any part of the control border is clicked we must do some fancying here 
			// maybe there's a better way?
			Point loc = m_TreeView.PointToClient(MousePosition);
			// The pointer is converted to tree coordinates, and only a double click inside the
			// tree's client area is passed on to the base class.
			if (m_TreeView.ClientRectangle.Contains(loc))
			{
				base.OnDoubleClick(e);
			}

		}
		#endregion

		#region override protected void OnResize(EventArgs e)
		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);

			// The tree's target size must be updated before the scroll check, because the check
			// compares against the tree's width and its visible row count.
			SyncTreeSizeWithParent();
			CheckScrollState();
		}
		#endregion

		public void CollapseAll()
		{
			m_TreeView.CollapseAll();
		}

		public void ExpandAll()
		{
			m_TreeView.ExpandAll();
		}
		
		/// <summary>
		/// When true, clicking the node that is already selected raises AfterSelect again; see
		/// m_TreeView_Click. Defaults to false.
		/// </summary>
		public bool AllowAfterSelectIfSelected
		{
			get
			{
				return m_allowAfterSelectIfSelected;
			}
			set
			{
				m_allowAfterSelectIfSelected = value;
			}
		}

		/// <summary>
		/// Coordinates are in the inner tree's client space, which is offset from this control's by
		/// the one-pixel border.
		/// </summary>
		public TreeNode GetNodeAt(Point point)
		{
			return m_TreeView.GetNodeAt(point);
		}

		public TreeNode GetNodeAt(int x, int y)
		{
			return m_TreeView.GetNodeAt(x, y);
		}

		public int GetNodeCount(bool includeSubTrees)
		{
			return m_TreeView.GetNodeCount(includeSubTrees);
		}

		public void BeginUpdate()
		{
			m_TreeView.BeginUpdate();
		}

		public void EndUpdate()
		{
			m_TreeView.EndUpdate();
		}

		/// <summary>
		/// Raises BeforeLabelEdit itself, with this control as sender, for the selected node and
		/// its current text. Editing starts only if no subscriber set CancelEdit. SelectedNode must
		/// not be null, since its Text is read first.
		/// </summary>
		public void BeginEdit()
		{
			NodeLabelEditEventArgs evArgs = new NodeLabelEditEventArgs(SelectedNode, SelectedNode.Text);

			if (BeforeLabelEdit != null)
			{
				BeforeLabelEdit(this, evArgs);    
			}

			if (!evArgs.CancelEdit)
			{
				m_TreeView.BeginEdit();
			}
		}

		#region protected void Scroll(int nCmd)
		/// <summary>
		/// Sends WM_VSCROLL to the tree with the given scroll request and a zero position word, for
		/// requests that need no position.
		/// </summary>
		protected void Scroll(int nCmd)
		{
			WindowsAPI.SendMessage(m_TreeView.Handle, (int)Win32.Msgs.WM_VSCROLL, Tools.MAKEWPARAM(nCmd, 0), 0);
		}
		#endregion

		#region protected void HScroll(int pos)
		/// <summary>
		/// SB_THUMBPOSITION in the request word tells the tree to scroll to the position carried in
		/// the other word. That word is 16 bits, so only positions up to 65535 can be sent.
		/// </summary>
		protected void HScroll(int pos)
		{
			WindowsAPI.SendMessage(m_TreeView.Handle, (int)Win32.Msgs.WM_HSCROLL, Tools.MAKEWPARAM(SB_THUMBPOSITION, pos), 0);
		}
		#endregion

		#region protected void VScroll(int pos)
		/// <summary>
		/// Vertical counterpart of HScroll. Here pos is a row index, because the vertical bar's
		/// range is the visible row count.
		/// </summary>
		protected void VScroll(int pos)
		{
			WindowsAPI.SendMessage(m_TreeView.Handle, (int)Win32.Msgs.WM_VSCROLL, Tools.MAKEWPARAM(SB_THUMBPOSITION, pos), 0);
		}
		#endregion

		#region private void CheckScrollState()
		/// <summary>
		/// Decides both bars in turn: vertical from a fresh row count, then horizontal from label
		/// widths, then vertical again if the horizontal bar's visibility changed.
		/// </summary>
		private void CheckScrollState()
		{
			bool vChanged;
			bool hChanged;

			// During designer initialisation nodes and sizes are still being set, so the check is
			// skipped and EndInit runs it once.
			if (initialising)
				return;

			// Horizontal bar visibility before this pass.
			bool hiddenScroll = IsHScrollVisible;

			vChanged = CalculateRequiredVerticalSize(true);
			hChanged = CalculateRequiredHorizontalSize();

			// A horizontal bar that appears or disappears changes the tree's height and so its
			// VisibleCount, so the vertical decision is redone from the cached row count. For
			// example, ten rows in a tree that shows exactly ten need no vertical bar. If a long
			// label then adds the horizontal bar, the tree loses the bar's height and shows nine
			// rows, and the second pass shows the vertical bar.
			if (hChanged != hiddenScroll)
			{
				vChanged = CalculateRequiredVerticalSize(false);
			}
		}
		#endregion

		#region private bool CalculateRequiredVerticalSize(bool reCount)
		/// <summary>
		/// Counts the rows a fully scrolled tree would show: every top-level node plus the children
		/// of every expanded node whose whole parent chain is expanded. With reCount false the last
		/// count is reused, unless none has been taken yet (m_prevCount is -1).
		/// </summary>
		private bool CalculateRequiredVerticalSize(bool reCount)
		{
			int count = 0;

			if (reCount || m_prevCount < 0)
			{
				Stack nodes = new Stack();

				// put the first level nodes on the stack
				count = AddNodesForCounting(nodes, m_TreeView.Nodes);

				// Depth-first walk with an explicit stack; each popped node is expanded, so its
				// children are rows. Three top nodes, the first expanded with four children, one
				// of which is expanded with two, give 3 + 4 + 2 = 9.
				while (nodes.Count > 0)
				{
					TreeNode node = (TreeNode)nodes.Pop();
					count += AddNodesForCounting(nodes, node.Nodes);
				}

				m_prevCount = count;
			}
			else
			{
				count = m_prevCount;
			}

			// The assignment sets the bar's visibility and re-lays out if that changed. The range
			// is set only when the bar is shown: Maximum is the row count, one page is the tree's
			// VisibleCount, and one step is one row.
			if (IsVScrollVisible = (count > m_TreeView.VisibleCount))
			{
				m_vScroll.Maximum = count;
				m_vScroll.LargeChange = m_TreeView.VisibleCount;
				m_vScroll.SmallChange = 1;
			}

			return IsVScrollVisible;
		}
		#endregion

		#region private bool CalculateRequiredHorizontalSize()
		/// <summary>
		/// Finds the right edge of the widest visible node by measuring each label with the tree's
		/// font on a Graphics taken from the tree's window, so the tree's handle is needed.
		/// </summary>
		private bool CalculateRequiredHorizontalSize()
		{
			int max = 0;
			int pixelWidth = 0;
			Stack nodes = new Stack();

			using (Graphics g = Graphics.FromHwnd(m_TreeView.Handle))
			{
				// put the first level nodes on the stack
				max = AddNodesForMeasuring(nodes, m_TreeView.Nodes, g);

				while (nodes.Count > 0)
				{
					TreeNode node = (TreeNode)nodes.Pop();
					pixelWidth = AddNodesForMeasuring(nodes, node.Nodes, g);

					// Each popped collection reports its own widest right edge, and the largest
					// over all collections wins.
					if (pixelWidth > max)
						max = pixelWidth;
				}
			}

			// For example, a node at Left 40 with a 120-pixel label and a TotalArrowWidth of 16
			// reaches 176. In a 150-pixel tree that shows the bar with Maximum 176 and a page of
			// 150.
			if (IsHScrollVisible = (max > m_TreeView.Width))
			{
				m_hScroll.Maximum = max;
				m_hScroll.LargeChange = m_TreeView.Width;
				// One arrow step moves by the width of "M" from InitSizeOfEm.
				m_hScroll.SmallChange = m_em;
			}

			return IsHScrollVisible;
		}
		#endregion

		#region void InitSizeOfEm()
		/// <summary>
		/// The measured width is truncated, so 9.6 pixels gives 9. Reading Handle creates this
		/// control's window if it does not exist yet.
		/// </summary>
		void InitSizeOfEm()
		{
			m_em = 1;
			using (Graphics g = Graphics.FromHwnd(Handle))
			{
				m_em = (int)(g.MeasureString("M", Font).Width);
			}
		}
		#endregion

		#region static private int AddNodesForCounting(Stack nodes, TreeNodeCollection nodeCol)
		/// <summary>
		/// Returns the size of the collection, null entries included. It pushes only non-null
		/// expanded nodes, so their children are counted when they are popped.
		/// </summary>
		static private int AddNodesForCounting(Stack nodes, TreeNodeCollection nodeCol)
		{
			for (int i = 0; i < nodeCol.Count; i++)
			{
				if (nodeCol[i] != null && nodeCol[i].IsExpanded)
				{
					nodes.Push(nodeCol[i]);
				}
			}

			return nodeCol.Count;
		}
		#endregion

		#region private int AddNodesForMeasuring(Stack nodes, TreeNodeCollection nodeCol, Graphics graphics)
		/// <summary>
		/// Returns the largest right edge in one collection, computed as Bounds.Left plus the
		/// measured label width plus the tree's TotalArrowWidth, or 0 for an empty collection. It
		/// pushes each expanded node for the caller's walk.
		/// </summary>
		private int AddNodesForMeasuring(Stack nodes, TreeNodeCollection nodeCol, Graphics graphics)
		{
			int result = 0;
			int max    = 0;
			int width  = 0;

			Font font = m_TreeView.Font;
			
			for (int i = 0; i < nodeCol.Count; i++)
			{
				width = (int)graphics.MeasureString(nodeCol[i].Text, font).Width;

				result = nodeCol[i].Bounds.Left + width + m_TreeView.TotalArrowWidth;

				if (result > max)
					max = result;

				if (nodeCol[i].IsExpanded == true)
				{
					nodes.Push(nodeCol[i]);
				}
			}

			return max;
		}
		#endregion

		/// <summary>
		/// The setter returns early only when both the flag and the bar's actual Visible already
		/// equal the new value, so a bar whose Visible differs from the flag is brought back in
		/// step. Any real change re-lays out the tree and the bars.
		/// </summary>
		public bool IsVScrollVisible
		{
			get { return m_vScrollVisible; }
			set
			{
				if ((m_vScrollVisible == value && m_vScroll.Visible == value))
					return;

				m_vScroll.Visible = value;
				m_vScrollVisible = value;

				ResizeControls();
			}
		}
		private bool m_vScrollVisible;

		/// <summary>
		/// Same as IsVScrollVisible, for the horizontal bar, but private.
		/// </summary>
		private bool IsHScrollVisible
		{
			get { return m_hScrollVisible; }
			set 
			{
				if ((m_hScrollVisible == value && m_hScroll.Visible == value))
					return;

				m_hScroll.Visible = value;
				m_hScrollVisible = value;

				ResizeControls();
			}
		}
		private bool m_hScrollVisible;
		
		/// <summary>
		/// Zero while the vertical bar is hidden, so the layout and the corner box give it no
		/// space.
		/// </summary>
		private int VScrollWidth
		{
			get
			{
				if (IsVScrollVisible)
					return m_vScroll.Width;

				return 0;
			}
		}

		private int HScrollHeight
		{
			get
			{
				if (IsHScrollVisible)
					return m_hScroll.Height;

				return 0;
			}
		}

		#region private void ResizeControls()
		/// <summary>
		/// The vertical pass uses the horizontal bar's height, then the horizontal pass uses the
		/// vertical bar's width. For example, a 200 by 100 control gives m_treeSize 198 by 98. If
		/// both bars are 15 pixels thick, the tree becomes 183 by 83, the horizontal bar sits at
		/// (1,84) with width 183, and the vertical bar sits at (184,1) with height 83.
		/// </summary>
		private void ResizeControls()
		{
			ResizeVertical();
			ResizeHorizontal();
		}
		#endregion

		#region private void SyncTreeSizeWithParent()
		private void SyncTreeSizeWithParent()
		{
			// The inner area is the control's size less one border on each side.
			m_treeSize = new Size(this.Width - (2*BORDER_WIDTH), this.Height - (2*BORDER_WIDTH));

			ResizeControls();
		}
		#endregion

		#region private void ResizeVertical()
		private void ResizeVertical()
		{
			int newHeight = m_treeSize.Height - HScrollHeight;
			m_vScroll.Height = newHeight;
			// The tree's height is set before the horizontal bar is placed, because the bar goes
			// at the tree's new Bottom.
			m_TreeView.Height = newHeight;

			m_hScroll.Location = new Point(m_TreeView.Left, m_TreeView.Bottom);
		}
		#endregion

		#region private void ResizeHorizontal()
		private void ResizeHorizontal()
		{
			int newWidth = m_treeSize.Width - VScrollWidth;
			m_hScroll.Width = newWidth;
			// Likewise, the vertical bar is placed at the tree's new Right.
			m_TreeView.Width = newWidth;

			m_vScroll.Location = new Point(m_TreeView.Right, m_TreeView.Top);
		}
		#endregion

		#region public bool CheckBoxes
		/// <summary>
		/// Gets or sets a value indicating whether a checkbox is displayed next to each tree node in the tree view control.
		/// </summary>
		[DefaultValue(false)]
		public bool CheckBoxes
		{
			get { return m_TreeView.CheckBoxes; }
			set { m_TreeView.CheckBoxes = value; }
		}
		#endregion
		

		#region BorderColor
		/// <summary>
		/// Gets or sets the color of the control border.
		/// </summary>
		[Browsable(false)]
		public Color BorderColor
		{
			// OnPaint turns this value into the pen colour through RALVONOColor.GetColor.
			get { return m_borderColor; }
			set { m_borderColor = value; }
		}
		#endregion

		/// <summary>
		/// Gets or sets the background color for the control.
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
				// m_TreeView is null until the constructor creates it, so the check lets BackColor
				// be set before then.
				base.BackColor = value;
				if(m_TreeView != null)
				    m_TreeView.BackColor = value;
			}
		}

		/// <summary>
		/// Gets or sets the foreground color for the control.
		/// </summary>
		[Browsable(false)]
		public override Color ForeColor
		{ 
			get { return base.ForeColor; }
			set { base.ForeColor = value; m_TreeView.ForeColor = value; }
		}

		#region public TreeNodeCollection Nodes
		/// <summary>
		/// Gets the collection of TreeNode objects assigned "The first level" nodes.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Category("Behavior")]
		public TreeNodeCollection Nodes
		{
			get
			{
				return m_TreeView.Nodes;
			}
			set
			{
				// Appends the given nodes to the existing ones rather than replacing them, then
				// recomputes the scroll bars.
				TreeNodeCollection nodes = value;
				for (int i = 0; i < nodes.Count; ++i)
				{
					m_TreeView.Nodes.Add(nodes[i]);
				}

				CheckScrollState();
			}
		}
		#endregion

		#region public int Indent
		/// <summary>
		/// Gets or sets the distance to indent each of the child tree node levels.
		/// </summary>
		[Description("Gets or sets the distance to indent each of the child tree node levels.")]
		[Category("Behavior")]
		[Browsable(true)]
		public int Indent 
		{
			get	{ return m_TreeView.Indent; }
			set	{ m_TreeView.Indent = value; }
		}
		#endregion

		#region public bool Scrollable
		/// <summary>
		/// Gets or sets a value indicating whether the tree view control displays scroll buttons.
		/// </summary>
		[DefaultValue(true)]
		[Description("Gets or sets a value indicating whether the tree view control displays scroll buttons.")]
		[Category("Behavior")]
		[Browsable(true)]
		public bool Scrollable
		{
			get	{	return m_bScrollButtons;	}
			set	{	m_bScrollButtons = value;	}
		}
		#endregion
		
		#region public bool LabelEdit
		/// <summary>
		/// Gets or sets a value indicating whether the label text of the tree nodes can be edited.
		/// </summary>
		[Description("Gets or sets a value indicating whether the label text of the tree nodes can be edited.")]
		[Category("Behavior")]
		[Browsable(true)]
		public bool LabelEdit
		{
			get { return m_TreeView.LabelEdit; }
			set { m_TreeView.LabelEdit = value; }
		}
		#endregion

		#region public string PathSeparator
		/// <summary>
		/// Gets or sets the delimiter string that the tree node path uses.
		/// </summary>
		[Description("Gets or sets the delimiter string that the tree node path uses.")]
		[Category("Behavior")]
		[Browsable(true)]
		public string PathSeparator
		{
			get { return m_TreeView.PathSeparator; }
			set { m_TreeView.PathSeparator = value; }
		}
		#endregion

		/// <summary>
		/// Gets or sets the tree node that is currently selected in the tree view control.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public TreeNode SelectedNode
		{
			get
			{
				return m_TreeView.SelectedNode;
			}
			set
			{
				m_TreeView.SelectedNode = value;
			}
		}

		/// <summary>
		/// Gets the first fully visible tree node in a tree view control.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public TreeNode TopNode
		{
			get
			{
				return m_TreeView.TopNode;
			}
		}

		/// <summary>
		/// Gets the number of fully visible tree nodes in the tree view control.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int VisibleCount
		{
			get { return m_TreeView.VisibleCount; }
		}

		/// <summary>
		/// Gets or sets whether the nodes of the inner tree view can be collapsed.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool  Collapsible {
			get {
				return m_TreeView.Collapsible;
			}
			set {
				m_TreeView.Collapsible = value;
			}
		}


	
		#region ContextMenu

		/// <summary>
		/// Gets or sets the RALVONOContextMenu associated with the control.
		/// </summary>
		/// <value>A <see cref="RALVONOContextMenu"/>
		/// that represents the context menu to display.
		/// </value>
		[Browsable(false)]
		[Description("Gets or sets the RALVONOContextMenu associated with the control.")]
		[DefaultValue("")]
		[Category("Behavior")]
		public RALVONOContextMenu RALVONOContextMenu
		{
			get
			{
				// Null means right clicks show no menu; both mouse-up handlers read this field.
				return m_ContextMenu;
			}

			set
			{
				m_ContextMenu = value;
			}
		}

		/// <summary>
		/// Not used by this control; always returns null. Use RALVONOContextMenu instead.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new System.Windows.Forms.ContextMenu ContextMenu
		{
			get
			{
				return null;
			}
		}

		#endregion

		#region ImageIndex
		/// <summary>
		/// Gets or sets the image-list index value of the default image that is displayed by the tree nodes.
		/// </summary>
		[Browsable(true)]
		[TypeConverter(typeof(ImageIndexConverter))]
		[Category("Behavior")]
		[Description("Gets or sets the image-list index value of the default image that is displayed by the tree nodes.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public int ImageIndex 
		{ 
			get	{	return m_TreeView.ImageIndex;  }
			set	{	m_TreeView.ImageIndex = value;  }
		}

		#endregion

		#region SelectedImageIndex
		/// <summary>
		/// Gets or sets the image list index value of the image that is displayed when a tree node is selected.
		/// </summary>
		/// <remarks>This value is used when the <see cref="ImageIndex" /> for the selected node is not set.
		/// </remarks>
		[Browsable(true)]
		[TypeConverter(typeof(ImageIndexConverter))]
		[Category("Behavior")]
		[Description("Gets or sets the image list index value of the image that is displayed when a tree node is selected.")]
		[Editor("System.Windows.Forms.Design.ImageIndexEditor", typeof(MyImageIndexEditor))]
		public int SelectedImageIndex 
		{ 
			get {return m_TreeView.SelectedImageIndex;  } 
			set {m_TreeView.SelectedImageIndex = value;  } 
		}
		#endregion

		#region ImageList
		/// <summary>
		/// Gets or sets the ImageList that contains the <see cref="Image" /> objects used by the tree nodes.
		/// </summary>
		[Browsable(true)]
		[Category("Behavior")]
		[Description("Gets or sets the ImageList that contains the Image objects used by the tree nodes.")]
		public ImageList ImageList 
		{
			get { return m_TreeView.ImageList; }
			set { m_TreeView.ImageList = value; }
		}	
		#endregion

		#region public int ItemHeight
		/// <summary>
		/// Gets or sets the height of each tree node.
		/// </summary>
		[Category("Behavior")]
		[DefaultValue(21)]
		[Browsable(true)]
		[Description("Gets or sets the ImageList that contains the Image objects used by the tree nodes.")]
		public int ItemHeight
		{
			get { return m_TreeView.ItemHeight; }
			set { m_TreeView.ItemHeight = value;}
		}
		#endregion

		#region public SystemImageList SystemImageList
		/// <summary>
		/// Gets or sets the SystemImageList that contains the <see cref="Image" /> objects used by the tree nodes.
		/// </summary>
		public SystemImageList SystemImageList 
		{
			get { return m_TreeView.SystemImageList;}
			set { m_TreeView.SystemImageList = value; }
		}
		#endregion

		#region UseDefaultToolTips Property
		/// <summary>
		/// Set to <b>false</b> to use customized tooltip handling, otherwise
		/// it will be set to <b>true</b>.
		/// </summary>
		public bool UseDefaultToolTips
		{
			get
			{
				return m_TreeView.UseDefaultToolTips;
			}
			set
			{
				m_TreeView.UseDefaultToolTips = value;
			}
		}
		#endregion

		private void TreeViewUpdateScroll(object sender, EventArgs e)
		{
			// Copies the tree's reported scroll position into the vertical bar, keeping the thumb
			// where the tree actually is.
			m_vScroll.Value = m_TreeView.ScrollValue;
		}

		#region ISupportInitialize Members
		void ISupportInitialize.BeginInit()
		{
			initialising = true;
		}

		void ISupportInitialize.EndInit()
		{
			// The flag is cleared before the check, since CheckScrollState returns at once while
			// it is set.
			initialising = false;
			
			CheckScrollState();
		}
		#endregion

		/// <summary>
		/// Last positions forwarded to the tree by the scroll handlers; -1 means none yet.
		/// </summary>
		int m_vPrev = -1;
		int m_hPrev = -1;
		/// <summary>
		/// Matches the tree's location at (1,1) and the one-pixel border drawn in OnPaint.
		/// </summary>
		const int BORDER_WIDTH = 1;
		/// <summary>
		/// The Win32 SB_THUMBPOSITION scroll request code.
		/// </summary>
		const int SB_THUMBPOSITION = 5;
		RALVONOContextMenu m_ContextMenu;
		Color m_borderColor; 

		/// <summary>
		/// True between BeginInit and EndInit.
		/// </summary>
		bool initialising = false;
		private bool m_allowAfterSelectIfSelected = false;
		private LMSVScrollBar m_vScroll;
		private LMSHScrollBar m_hScroll;
		/// <summary>
		/// The space inside the border that the tree and the scroll bars share.
		/// </summary>
		private Size m_treeSize;
		/// <summary>
		/// Width of "M" in pixels, used as the horizontal small step.
		/// </summary>
		private int m_em;
		/// <summary>
		/// Cached row count; -1 until the first count.
		/// </summary>
		int m_prevCount = -1;
	}
}
