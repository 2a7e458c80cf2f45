/*
 * Implements a combo-box-style Windows Forms control whose drop-down is a tree. It shows an
 * editable text box, or a label when ReadOnly is set, next to a painted push-button area. Clicking
 * that area opens a popup form that hosts the hidden tree view. The popup reports a flat pre-order
 * index, and that index is mapped back to a tree node that becomes the selected node and the
 * control's Text. The tree view's events are re-raised as this control's own events. The static
 * counter m_nIndex is shared by the recursive index walks, so every caller resets it to zero
 * before walking. m_RegionPush is rebuilt on each paint and then used to hit-test mouse clicks.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using VelmeTro.BaseControls;
using VelmeTro.SubControls;
using VelmeTro.Delegates;
using VelmeTro.Win32;
using VelmeTro.General;
using VelmeTro.Drawing;

namespace VelmeTro.GUI
{
	[ToolboxItem(true)]
	[ToolboxBitmap(typeof(RALVONOTreeComboBox), "RALVONOTreeComboBox.bmp")]

	public class RALVONOTreeComboBox : System.Windows.Forms.Control
	{
		#region Variables
		/// <summary>
		/// Lets ShowPopUp attach the popup helper to the form's window handle on the first
		/// drop-down only.
		/// </summary>
		private bool m_bFirst = true;
		/// <summary>
		/// Never shown inside this control (Visible is false); it is handed to each popup form,
		/// which displays it.
		/// </summary>
		private RALVONOTreeView TreeView;
		private int m_ItemHeight;
		/// <summary>
		/// Height of the text area, derived as textbox height + 5; the control's own height is
		/// pinned to this value + 5.
		/// </summary>
		private int m_ComboHeight = 20;
		/// <summary>
		/// Corner radius of the rounded shapes, kept equal to m_ComboHeight.
		/// </summary>
		private int m_nRadius;
		/// <summary>
		/// Width given to the popup form, kept at the control width minus 2.
		/// </summary>
		private int m_DropDownWidth;
		private int m_MaxDropDownItem = 6;
		/// <summary>
		/// True while the popup is open; it selects the expanded or collapsed painting and makes a
		/// button click toggle the popup.
		/// </summary>
		private bool m_bDroppedDown;
		/// <summary>
		/// Mirrors the text box's "everything selected" state; while the text box has focus, it
		/// turns the text area fill SandYellow.
		/// </summary>
		private bool m_bSelectAll;
		private bool m_bReadOnly;
		/// <summary>
		/// Set on the first mouse move over the control and cleared on leave; it switches the frame
		/// color to RedBrown.
		/// </summary>
		private bool m_bMouseOver;
		/// <summary>
		/// Recomputed on every collapsed paint from the focus of the text box, the label and the
		/// control.
		/// </summary>
		private bool m_bFocus = true;
		/// <summary>
		/// Pre-order position of the selected node among all nodes and subnodes, or -1 before any
		/// selection; it is passed to the popup.
		/// </summary>
		private int m_nSelectedIndex = -1;
		private RALVONOTextBox textbox;
		private Label label;
		/// <summary>
		/// Screen area of the push button in client coordinates, rebuilt by each paint. Until the
		/// first paint it is a parameterless Region, which GDI+ treats as infinite, so hit tests
		/// succeed anywhere.
		/// </summary>
		private Region m_RegionPush = new Region();
		private VelmeTro.SubControls.TreeComboBoxPopUpForm m_ComboPopUp;
		private VelmeTro.BaseControls.PopupWindowHelper m_popupHelper;
		/// <summary>
		/// Static, so every instance shares this one running counter for the recursive node walks.
		/// </summary>
		private static int m_nIndex;
		/// <summary>
		/// Shown on right mouse-up; it is also handed to the text box.
		/// </summary>
		private RALVONOContextMenu m_ContextMenu;
		#endregion
		#region Events
		/// <summary>
		/// Occurs after the tree node check box is checked.
		/// </summary>
		[Category("Behavior")]
		[Browsable(true)]
		[Description("Occurs after the tree node check box is checked.")]
		public event TreeViewEventHandler AfterCheck;
		/// <summary>
		/// Occurs after the tree node is collapsed.
		/// </summary>
		[Description("Occurs after the tree node is collapsed.")]
		[Category("Behavior")]
		[Browsable(true)]
		public event TreeViewEventHandler AfterCollapse;
		/// <summary>
		/// Occurs after the tree node is expanded.
		/// </summary>
		[Category("Behavior")]
		[Browsable(true)]
		[Description("Occurs after the tree node is expanded.")]
		public event TreeViewEventHandler AfterExpand;
		/// <summary>
		/// Occurs after the tree node label text is edited.
		/// </summary>
		[Browsable(true)]
		[Category("Behavior")]
		[Description("Occurs after the tree node label text is edited.")]
		public event NodeLabelEditEventHandler AfterLabelEdit;
		/// <summary>
		/// Occurs after the tree node is selected.
		/// </summary>
		[Browsable(true)]
		[Description("Occurs after the tree node is selected.")]
		[Category("Behavior")]
		public event TreeViewEventHandler AfterSelect;
		/// <summary>
		/// Occurs before the tree node check box is checked.
		/// </summary>
		[Browsable(true)]
		[Category("Behavior")]
		[Description("Occurs before the tree node check box is checked.")]
		public event TreeViewCancelEventHandler BeforeCheck;
		/// <summary>
		/// Occurs before the tree node is collapsed.
		/// </summary>
		[Browsable(true)]
		[Description("Occurs before the tree node is collapsed.")]
		[Category("Behavior")]
		public event TreeViewCancelEventHandler BeforeCollapse;
		/// <summary>
		/// Occurs before the tree node is expanded.
		/// </summary>
		[Category("Behavior")]
		[Browsable(true)]
		[Description("Occurs before the tree node is expanded.")]
		public event TreeViewCancelEventHandler BeforeExpand;
		/// <summary>
		/// Occurs before the tree node label text is edited.
		/// </summary>
		[Browsable(true)]
		[Category("Behavior")]
		[Description("Occurs before the tree node label text is edited.")]
		public event NodeLabelEditEventHandler BeforeLabelEdit;
		/// <summary>
		/// Occurs before the tree node is selected.
		/// </summary>
		[Browsable(true)]
		[Category("Behavior")]
		[Description("Occurs before the tree node is selected.")]
		public event TreeViewCancelEventHandler BeforeSelect;
		/// <summary>
		/// Occurs when the drop-down portion of a ComboBox is shown.
		/// </summary>
		[Browsable(true)]
		[Category("Behavior")]
		[Description("Occurs when the drop-down portion of a ComboBox is shown.")]
		public event EventHandler DropDown;
		/// <summary>
		/// Occurs when the SelectedNode property has changed.
		/// </summary>
		[Browsable(true)]
		[Category("Behavior")]
		[Description("Occurs when the SelectedNode property has changed.")]
		public event EventHandler SelectedNodeChanged;
		/// <summary>
		/// Occurs when the selected node has changed and that change is committed.
		/// </summary>
		[Description("Occurs when the selected node has changed and that change is committed.")]
		[Category("Behavior")]
		[Browsable(true)]
		public event EventHandler SelectionChangeCommitted;
		#endregion
		#region Constructor
		/// <summary>
		/// Lays the text box and the label over each other, with exactly one visible depending on
		/// ReadOnly. It derives all heights from the text box and forwards every tree view event.
		/// </summary>
		public RALVONOTreeComboBox()
		{
			this.ResizeRedraw = true;
			SetStyle(ControlStyles.UserPaint |	ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);

			// The label is created here; InitializeComponent creates the tree view and the text
			// box.
			label = new RALVONOLabel();
			InitializeComponent();

			// InitializeComponent has already hooked ForeColorChanged and FontChanged, so these
			// two assignments run their handlers. The colors and sizes they set are then
			// overridden by the lines that follow.
			this.ForeColor = Color.White;
			this.Font = General.FontHelper.GetUnivers57Font(8, FontStyle.Regular);
			textbox.Font = new Font( "Microsoft Sans Serif", Font.SizeInPoints, Font.Style );
			textbox.Parent = this;
			textbox.Text = " ";
			textbox.ForeColor = Color.Black;
			textbox.BackColor = RALVONOColor.White;
			textbox.Show();
			// ReadOnly is still false here, so the text box starts visible and the label hidden.
			textbox.Visible = !m_bReadOnly;
			textbox.LostFocus += new System.EventHandler(this.textbox_LostFocus);
			textbox.MouseDown += new MouseEventHandler(this.textbox_MouseDown);
			textbox.MouseUp += new MouseEventHandler(this.textbox_MouseUp);

			// These placement values are replaced by the layout in the Resize and SizeChanged
			// handlers.
			label.Location = new Point( 192, 17 );
			label.Name = "label";
			label.Size = new Size( 35, 16 );
			label.TabIndex = 0;
			label.Text = "label1";
			label.TextAlign = ContentAlignment.MiddleLeft;
			// The label's size changes reuse the text box handler, which lays out both children
			// again.
			label.SizeChanged += new EventHandler(textbox_SizeChanged);
			label.MouseMove += new MouseEventHandler(label_MouseMove);
			label.MouseLeave +=new EventHandler(label_MouseLeave);
			label.MouseDown += new MouseEventHandler(label_MouseDown);
			label.MouseUp += new MouseEventHandler(label_MouseUp);
			label.LostFocus += new EventHandler(label_LostFocus);
			label.Font = this.Font;
			label.Parent = this;
			label.Text = " ";
			label.ForeColor = RALVONOColor.White;
			label.BackColor = RALVONOColor.BlackBlue;
			label.Show();
			label.Visible = m_bReadOnly;

			TreeView.Font = this.Font;
			m_ItemHeight = TreeView.Indent;
			// Example: a text box 20 px high gives m_ComboHeight 25, radius 25 and a control
			// height of 30.
			m_ComboHeight = textbox.Size.Height + 5;
			m_nRadius = m_ComboHeight;
			// Assigning Size raises Resize, which also enforces the height of m_ComboHeight + 5
			// and positions the children.
			this.Size = new Size( this.Width+ 2, m_ComboHeight + 5 );
			m_DropDownWidth = this.Width - 2;

			// PopupClosed clears the dropped-down state; PopupCancel decides whether a click
			// outside the popup closes it.
			m_popupHelper = new PopupWindowHelper();
			m_popupHelper.PopupClosed += new PopupClosedEventHandler(m_popupHelper_PopupClosed);
			m_popupHelper.PopupCancel += new PopupCancelEventHandler(m_popupHelper_PopupCancel);

			// The handlers below re-raise each event with the tree view as sender, not this
			// control.
			TreeView.AfterCheck += new TreeViewEventHandler(m_TreeView_AfterCheck);
			TreeView.AfterCollapse += new TreeViewEventHandler(m_TreeView_AfterCollapse);
			TreeView.AfterExpand += new TreeViewEventHandler(m_TreeView_AfterExpand);
			TreeView.AfterLabelEdit += new NodeLabelEditEventHandler(m_TreeView_AfterLabelEdit);
			TreeView.AfterSelect += new TreeViewEventHandler(m_TreeView_AfterSelect);
			TreeView.BeforeCheck += new TreeViewCancelEventHandler(m_TreeView_BeforeCheck);
			TreeView.BeforeCollapse += new TreeViewCancelEventHandler(m_TreeView_BeforeCollapse);
			TreeView.BeforeExpand += new TreeViewCancelEventHandler(m_TreeView_BeforeExpand);
			TreeView.BeforeLabelEdit += new NodeLabelEditEventHandler(m_TreeView_BeforeLabelEdit);
			TreeView.BeforeSelect += new TreeViewCancelEventHandler(m_TreeView_BeforeSelect);


		}

		#endregion
		#region Methods
		/// <summary>
		/// Creates the tree view and the text box and subscribes this control to its own change,
		/// resize, focus and text events.
		/// </summary>
		private void InitializeComponent()
		{
			this.TreeView = new RALVONOTreeView();
			this.textbox = new RALVONOTextBox();
			// 
			// m_TreeView
			// 
			this.TreeView.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right);
			this.TreeView.Location = new System.Drawing.Point(17, 17);
			this.TreeView.Name = "TreeView";
			this.TreeView.TabIndex = 0;
			this.TreeView.Text = "ralvonoTreeView1";
			this.TreeView.Visible = false;
			
			// 
			// textbox
			// 
			this.textbox.BackColor = System.Drawing.Color.White;
			this.textbox.Border = false;
			this.textbox.ForeColor = System.Drawing.Color.Black;
			this.textbox.Location = new System.Drawing.Point(267, 17);
			this.textbox.Name = "textbox";
			this.textbox.TabIndex = 0;
			this.textbox.Text = "";

			this.textbox.SizeChanged += new EventHandler(textbox_SizeChanged);
			this.textbox.SelectionChanged += new EventHandler(textbox_SelectionChanged);
			ForeColorChanged += new EventHandler(RALVONOComboBox_ForeColorChanged);
			FontChanged += new EventHandler(RALVONOComboBox_FontChanged);
			EnabledChanged += new EventHandler(RALVONOComboBox_EnabledChanged);

			Resize+= new EventHandler(RALVONOComboBox_Resize);
			Enter += new EventHandler(RALVONOComboBox_Enter);
			TextChanged +=new EventHandler(RALVONOComboBox_TextChanged);

			LostFocus += new EventHandler(RALVONOComboBox_LostFocus);
		}
		#region Events
		/// <summary>
		/// Passes the original args through, so the subscribers see the same node and action.
		/// </summary>
		private void m_TreeView_AfterCheck(object sender, TreeViewEventArgs e)
		{
			if(this.AfterCheck!=null)
				this.AfterCheck(sender, e);
		}
		private void m_TreeView_AfterCollapse(object sender, TreeViewEventArgs e)
		{
			if(this.AfterCollapse!=null)
				this.AfterCollapse(sender, e);
		}

		private void m_TreeView_AfterExpand(object sender, TreeViewEventArgs e)
		{
			if(this.AfterExpand!=null)
				this.AfterExpand(sender, e);
		}

		private void m_TreeView_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
		{
			if(this.AfterLabelEdit!=null)
				this.AfterLabelEdit(sender, e);
		}

		private void m_TreeView_AfterSelect(object sender, TreeViewEventArgs e)
		{
			if(this.AfterSelect!=null)
				this.AfterSelect(sender, e);
		}
		/// <summary>
		/// The same args object reaches the subscribers, so setting e.Cancel there cancels the
		/// operation in the tree view. The other Before handlers below work the same way.
		/// </summary>
		private void m_TreeView_BeforeCheck(object sender, TreeViewCancelEventArgs e)
		{
			if(this.BeforeCheck!=null)
				this.BeforeCheck(sender, e);
		}
		private void m_TreeView_BeforeCollapse(object sender, TreeViewCancelEventArgs e)
		{
			if(this.BeforeCollapse!=null)
				this.BeforeCollapse(sender, e);
		}

		private void m_TreeView_BeforeExpand(object sender, TreeViewCancelEventArgs e)
		{
			if(this.BeforeExpand!=null)
				this.BeforeExpand(sender, e);
		}

		private void m_TreeView_BeforeLabelEdit(object sender, NodeLabelEditEventArgs e)
		{
			if(this.BeforeLabelEdit!=null)
				this.BeforeLabelEdit(sender, e);
		}

		private void m_TreeView_BeforeSelect(object sender, TreeViewCancelEventArgs e)
		{
			if(this.BeforeSelect!=null)
				this.BeforeSelect(sender, e);
		}

		// All events of textbox and label controls

		// Selection change in treeview used by internal control code
		private void OnSelectionChanged(object sender,ComboSelChangedEventArgs e)
		{
			// Example: with nodes A (children A1, A2) and B, the positions are A=0, A1=1, A2=2,
			// B=3, so index 2 selects A2. Setting SelectedNode during the walk reruns a full
			// count, which leaves m_nIndex at the total node count. The remaining outer positions
			// then exceed every valid index and match nothing.
			m_nIndex = 0;	// Set static index value back to zero
			m_nSelectedIndex = e.Index;	
			SelectIndexBasedNode(TreeView.Nodes, e.Index);
		}
		private void RALVONOComboBox_Enter(object sender, EventArgs e)
		{
			// Passes focus to whichever child is visible, so keyboard input reaches the text box
			// in editable mode.
			if(ReadOnly)
				label.Focus();
			else
			{
				textbox.Focus();
				textbox.SelectAll();
			}
			Invalidate();
		}
		private void RALVONOComboBox_LostFocus(object sender, EventArgs e)
		{
			// Repaints at once so the focus ring drawn in DrawCollapsedComboBox disappears.
			Invalidate();
			Update();
		}
		private void RALVONOComboBox_Resize(object sender, EventArgs e)
		{
			Size size = this.Size;
			// Setting Size here raises Resize again; on that second pass the height already
			// matches, so it stops.
			if(size.Height!=(m_ComboHeight+5))
				this.Size = new Size(Width, m_ComboHeight + 5);
			
			textbox.Location = label.Location = new Point( 12 , ClientRectangle.Y + 5);
			// Leaves 23 px to the right of the children for the button; a 200 px wide control
			// gives children 165 px wide at x=12.
			textbox.Size = label.Size = new Size( Width - 35, textbox.Size.Height );

			TreeView.Size = new Size(Width-20,150);
			m_DropDownWidth = this.Width - 2;
		}
		/// <summary>
		/// Every Text change raises SelectionChangeCommitted and moves focus into this control. That
		/// includes changes made from code.
		/// </summary>
		private void RALVONOComboBox_TextChanged(object sender, EventArgs e)
		{
			// Both children mirror Text, so switching ReadOnly shows the same string.
			textbox.Text = this.Text;
			label.Text = this.Text;
			if(ReadOnly)
				label.Focus();
			else
			{
				textbox.Focus();
				textbox.SelectAll();
			}
			FireSelectionChangeCommitted();
		}
		private void RALVONOComboBox_ForeColorChanged(object sender, EventArgs e)
		{
			// Keeps both children's text color in step with the control.
			textbox.ForeColor = label.ForeColor = this.ForeColor;
		}
		private void textbox_SizeChanged(object sender, EventArgs e)
		{
			// Assigning Size can raise SizeChanged on a child again; it settles once the values
			// repeat.
			textbox.Location = label.Location = new Point( 12 , ClientRectangle.Y + 5);
			textbox.Size = label.Size = new Size( Width - 35, textbox.Size.Height );
		}
		private void RALVONOComboBox_FontChanged(object sender, EventArgs e)
		{
			// The text box always uses the same font family, at the control's size and style, so
			// its height drives m_ComboHeight.
			textbox.Font = textbox.Font = new Font( "Microsoft Sans Serif", Font.SizeInPoints, Font.Style );
			label.Font = this.Font;
			m_ComboHeight = textbox.Size.Height + 5;
			m_nRadius = m_ComboHeight;
			// This sets the height to m_ComboHeight + 3, but the Resize it raises corrects it to
			// m_ComboHeight + 5.
			this.Size = new Size( this.Width, m_ComboHeight + 3 );
			textbox.Location = label.Location = new Point( 12 , ClientRectangle.Y + 5);
			textbox.Size = label.Size = new Size( Width - 35, textbox.Size.Height );
		}
		private void RALVONOComboBox_EnabledChanged(object sender, EventArgs e)
		{
			textbox.Enabled = this.Enabled;
			// Takes the label colors from RALVONOColor, which is built with the Enabled state.
			RALVONOColor ralvono = new RALVONOColor(this.Enabled);
			label.BackColor = ralvono.GetBlackBlue();
			label.ForeColor = ralvono.GetWhite();
		}
		private void textbox_SelectionChanged(object sender, EventArgs e)
		{
			// This cast requires that RALVONOTextBox always raises SelectionChanged with
			// SelectionChangedArgs.
			RALVONOTextBox.SelectionChangedArgs changeArgs = (RALVONOTextBox.SelectionChangedArgs)e;
			m_bSelectAll = changeArgs.SelectedAll;
			Invalidate();
		}
		private void label_MouseMove(object sender, MouseEventArgs e)
		{
			// Routes the label's and the text box's mouse events to this control's overrides, so
			// the hover, toggle and menu logic runs for clicks on the children too. The
			// coordinates in e stay relative to the child.
			OnMouseMove(e);
		}
		private void label_MouseLeave(object sender, EventArgs e)
		{
			OnMouseLeave(e);
		}
		private void label_MouseDown(object sender, MouseEventArgs e)
		{
			// In read-only mode any left click toggles the popup, so the label's coordinates do
			// not affect the result.
			OnMouseDown(e);
		}
		private void textbox_MouseDown(object sender, MouseEventArgs e)
		{
			OnMouseDown(e);		}
		private void label_MouseUp(object sender, MouseEventArgs e)
		{
			OnMouseUp(e);
		}
		private void textbox_MouseUp(object sender, MouseEventArgs e)
		{
			OnMouseUp(e);
		}
		private void label_LostFocus(object sender, EventArgs e)
		{
			// Repaints at once so the focus ring is cleared when the focus leaves the child.
			Invalidate();
			Update();
		}
		private void textbox_LostFocus(object sender, EventArgs e)
		{
			Invalidate();
			Update();
		}
		private void m_popupHelper_PopupClosed(object sender, PopupClosedEventArgs e)
		{
			// Clears the flag so the next paint draws the collapsed shape.
			m_bDroppedDown = false;
			Invalidate();
			Update();
		}
		private void m_popupHelper_PopupCancel(object sender, PopupCancelEventArgs e)
		{
			Point pt, pt1;
			// A click inside the editable text box cancels the closing, so the popup stays open
			// while the user types.
			if(!ReadOnly)
			{
				pt = textbox.PointToClient(e.CursorLocation);
				Rectangle r = textbox.ClientRectangle;
				if(r.Contains(pt))
				{
					e.Cancel = true;
					return;
				}
			}
			pt1 = (PointToClient(e.CursorLocation));
			// A click elsewhere inside the control, such as on the button, leaves m_bDroppedDown
			// true. OnMouseDown then sees an open popup and closes it, instead of closing and
			// reopening it.
			if(!ClientRectangle.Contains(pt1))
			{
				m_bDroppedDown = false;
				Invalidate();
				Update();
			}
		}


		#region Overrides

		// To get the parent's BackColor
		protected override void OnParentChanged(EventArgs e)
		{
			base.OnParentChanged (e);
			// Copies the parent's color so the area outside the rounded shape blends with the
			// parent.
			if(Parent!=null)
				BackColor = Parent.BackColor;
		}
		/// <summary>
		/// This method will be called when the BacKColor changes for the parent of this control
		/// </summary>
		/// <param name="e"></param>
		protected override void OnParentBackColorChanged(EventArgs e)
		{
			base.OnParentBackColorChanged (e);
			if(Parent!=null)
				BackColor = Parent.BackColor;
		}

		/// <summary>
		/// Overridden OnPaint for custom drawing
		/// </summary>
		/// <param name="e"></param>
		protected override void OnPaint(PaintEventArgs e)
		{
			RALVONOColor ralvono = new RALVONOColor(Enabled);
			Graphics g = e.Graphics;

			Rectangle outer = ClientRectangle;
			// The frame rectangle is inset 2 px and shrunk by 5 px; a 200x30 client area gives (2,
			// 2, 195, 25).
			Rectangle r = new Rectangle( outer.X  + 2, ClientRectangle.Y + 2, ClientRectangle.Width - 5, ClientRectangle.Height - 5);
			Brush brush = new SolidBrush( BackColor );
			g.FillRectangle(brush, ClientRectangle);
			brush.Dispose();

			// m_bDroppedDown chooses the collapsed shape or the expanded shape, which has only its
			// top corners rounded.
			if( !m_bDroppedDown )
			{
				DrawCollapsedComboBox( g, r );
			}
			else
			{
				DrawExpandedComboBox( g, r );
			}

			if( ReadOnly )
			{
				// Draws a divider 20 px from the right edge, about 70% of r's height tall; with a
				// height of 25 the product 17.5 rounds to 18 px.
				g.DrawLine(Pens.White, r.Right - 20, r.Bottom, r.Right - 20, r.Bottom - Convert.ToInt32( r.Height * .7 ));
			}

			// The arrow pair is drawn only when there is room: an up triangle from yPos to yPos+5
			// and a down triangle from yPos+7 to yPos+11. Example: r.Y=2 and height 25 give
			// yPos=9.
			if(r.Height >=12)
			{
				int yPos = r.Y + (r.Height - 10) / 2;
				GraphicsPath gp = new GraphicsPath();
				gp.AddLine( r.Right - 11, yPos, r.Right - 7, yPos + 5 );
				gp.AddLine( r.Right - 7, yPos + 5, r.Right - 15, yPos + 5 );
				gp.AddLine( r.Right - 15, yPos + 5, r.Right - 11, yPos );
				gp.CloseFigure();

				GraphicsPath gp1 = new GraphicsPath();
				gp1.AddLine( r.Right - 11, yPos + 11, r.Right - 7, yPos + 7 );
				gp1.AddLine( r.Right - 7, yPos + 7, r.Right - 14, yPos + 7 );
				gp1.AddLine( r.Right - 14, yPos + 7, r.Right - 11, yPos + 11 );
				gp1.CloseFigure();

				g.SmoothingMode = SmoothingMode.Default;
				g.FillPath(Brushes.White, gp);
				g.FillPath(Brushes.White, gp1);
	
			}
		}

		/// <summary>
		/// Overridden OnMouseDown
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			if(e.Button == MouseButtons.Left)
			{
				// An editable control opens only when the click is inside the button region; a
				// read-only control opens on a left click anywhere.
				if(( !ReadOnly && m_RegionPush.IsVisible(e.X, e.Y) ) || ReadOnly)
				{
					if(m_bDroppedDown)
					{
						m_popupHelper.ClosePopup();
						m_bDroppedDown = false;
						Invalidate();
						Update();
					}
					else
					{
						// The flag is set before ShowPopUp so the paint it triggers draws the
						// expanded shape.
						m_bDroppedDown = true;
						Invalidate();
						ShowPopUp();
					}
				}
			}
			base.OnMouseDown (e);
		}
		/// <summary>
		///  Overridden OnMouseUp
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			// Opens the RALVONOContextMenu at the click point; with no menu assigned, right-clicks
			// do nothing here.
			if(e.Button==MouseButtons.Right && m_ContextMenu!=null)
			{
				this.Cursor = Cursors.Default;
				m_bMouseOver = false;
				m_ContextMenu.Show( this, new Point( e.X, e.Y ) );
			}
		}
		/// <summary>
		/// Overridden OnMouseMove
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove (e);

			// Only the first move after entering sets the hover state and repaints; read-only
			// controls show the hand cursor everywhere.
			if( !m_bMouseOver )
			{
				m_bMouseOver = true;
				if( ReadOnly )
				{
					this.Cursor = Cursors.Hand;
				}
				Invalidate();
			}
			// In editable mode the hand cursor appears only over the button region and the default
			// cursor everywhere else.
			if(this.m_RegionPush.IsVisible(e.X, e.Y) && !ReadOnly)
			{
				this.Cursor = Cursors.Hand;
				return;
			}
			if( !ReadOnly )
			{
				this.Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Overridden OnMouseLeave
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseLeave(EventArgs e)
		{

			base.OnMouseLeave (e);
			// Clears the hover state once and repaints so the frame returns to its normal color.
			if( m_bMouseOver )
			{
				m_bMouseOver = false;
				if( ReadOnly )
					this.Cursor = Cursors.Default;
				Invalidate();
			}
		}

		/// <summary>
		/// Overridden OnHandleCreated
		/// </summary>
		/// <param name="e"></param>
		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated (e);
		}

		#endregion
		#region Private Methods
		/// <summary>
		/// This method draws the collapsed shape of the combobox
		/// </summary>
		/// <param name="g"></param>
		/// <param name="r"></param>
		protected virtual void DrawCollapsedComboBox( Graphics g, Rectangle r )
		{
			// The focus ring is shown if the control or either child has focus.
			m_bFocus = textbox.Focused | label.Focused | this.Focused;

			RALVONOColor ralvono = new RALVONOColor(Enabled);
			GraphicsPath gp = new GraphicsPath();
			g.SmoothingMode = SmoothingMode.AntiAlias;
			if(!m_bFocus)
			{
				// When unfocused, a rounded outline in BackColor supplies the path for a
				// bottom-right shadow; when focused, a CoralRed ring 2 px larger is drawn instead.
				gp = Draw.OutlinedRoundedRectangle(g, BackColor, BackColor, r, new Size( m_nRadius, m_nRadius ) );
				Shadow shadow = new Shadow(gp,Shadow.ShadowStyle.BottomRight);
				shadow.Enabled = this.Enabled;
				shadow.Render(g);
				shadow.Dispose();
			}
			else
			{
				Rectangle rectOuter = r;
				rectOuter.Inflate(2,2);
				Draw.FillRoundedRectangle(g, RALVONOColor.CoralRed, rectOuter, new Size(m_nRadius+2, m_nRadius+2));
			}
			Color blackBlue = ralvono.GetBlackBlue();
			Color white = ralvono.GetWhite();
			if( m_bMouseOver)
				blackBlue = RALVONOColor.RedBrown;
			// The label background is updated during painting so it matches the hover color of the
			// frame.
			label.BackColor = blackBlue;
			Color whiteMax = ralvono.GetWhite();
			// In read-only mode the text area takes the label's color, so the label appears to
			// merge with the fill.
			if(ReadOnly)
			{
				whiteMax = label.BackColor;
				if(!Enabled)
					whiteMax = blackBlue;
			}

			if( m_bSelectAll && textbox.Focused)
				whiteMax = RALVONOColor.SandYellow;

			g.SmoothingMode = SmoothingMode.AntiAlias;
			Draw.OutlinedRoundedRectangle(g,blackBlue, white, r, new Size( m_nRadius, m_nRadius ) );
			// The text area fill leaves 22 px on the right and rounds only its left corners.
			Draw.SpecialFillRoundedRect(g, whiteMax, new Rectangle(r.X + 2, r.Y + 2, r.Width - 22, r.Height - 4), new Size( m_nRadius-4, m_nRadius-4  ), RoundedCorner.Left );
			// The button spans the 20 px on the right at a height of m_ComboHeight, which equals
			// r.Height because the control height is pinned to m_ComboHeight + 5. Its path becomes
			// the new hit-test region.
			GraphicsPath gpUp = Draw.SpecialFillRoundedRect(g, Color.Transparent, new Rectangle(r.Right - 20, r.Y ,20, m_ComboHeight), new Size( m_nRadius, m_nRadius), RoundedCorner.Right );
			m_RegionPush = new Region(gpUp);
		}

		/// <summary>
		/// This method draws the expanded shape of the combobox
		/// </summary>
		/// <param name="g"></param>
		/// <param name="r"></param>
		protected virtual void DrawExpandedComboBox( Graphics g, Rectangle r )
		{
			// Draws the same parts as the collapsed shape, but with only the top corners rounded
			// and no focus ring. The text area fill starts from the text box's BackColor.
			RALVONOColor ralvono = new RALVONOColor(Enabled);
			Color blackBlue = ralvono.GetBlackBlue();
			Color white = ralvono.GetWhite();

			if( m_bMouseOver)
				blackBlue = RALVONOColor.RedBrown;
			label.BackColor = blackBlue;
			Color whiteMax = textbox.BackColor;
			if(ReadOnly)
				whiteMax = label.BackColor;

			if( m_bSelectAll && textbox.Focused)
				whiteMax = RALVONOColor.SandYellow;

			GraphicsPath gp = new GraphicsPath();
			gp = Regions.PathOfSpecialRoundedRect(r, new Size(m_nRadius, m_nRadius  ), RoundedCorner.Top );
			Shadow shadow = new Shadow(gp,Shadow.ShadowStyle.BottomRight);
			shadow.Render(g);
			shadow.Dispose();

			g.SmoothingMode = SmoothingMode.AntiAlias;
			Draw.OutlinedSpecialRoundedRect(g, blackBlue, white, r, new Size( m_nRadius, m_nRadius ), RoundedCorner.Top);
			Draw.SpecialFillRoundedRect(g, whiteMax, new Rectangle(r.X + 2, r.Y + 2, r.Width - 22, r.Height - 4), new Size( m_nRadius-4, m_nRadius-4  ), RoundedCorner.TopLeft );
			GraphicsPath gpUp = Draw.SpecialFillRoundedRect(g, Color.Transparent, new Rectangle(r.Right - 20, r.Y ,20, m_ComboHeight), new Size( m_nRadius, m_nRadius), RoundedCorner.TopRight );
			m_RegionPush = new Region(gpUp);
		}
		
		// Showing the popup
		private void ShowPopUp()
		{	
			// Left and Bottom are in the parent's coordinates, so the parent converts them; the
			// popup opens 2 px right of and 3 px above the control's bottom-left corner.
			Point pntEnd = new Point(Left+2, Bottom-3);
			// Instantiate the popup form

			m_ComboPopUp = new VelmeTro.SubControls.TreeComboBoxPopUpForm(this, TreeView.GetNodeCount(true), this.Text, m_DropDownWidth, TreeView, m_nSelectedIndex, m_nRadius);
			Point screenPoint = Parent.PointToScreen(pntEnd);
			m_ComboPopUp.Closed += new System.EventHandler(this.OnPopUpClosed);
			m_ComboPopUp.SelectionChanged += new ComboSelectionChangedEventHandler(this.OnSelectionChanged);
			// The helper is attached to the containing form's handle only once; this step and the
			// conversion above need a parent and a form.
			if(m_bFirst)
			{
				m_popupHelper.AssignHandle( FindForm().Handle);
				m_bFirst = false;
			}
			m_popupHelper.ShowPopup(FindForm(), m_ComboPopUp, screenPoint);
			if(ReadOnly)
				label.Focus();
			else
			{
				textbox.Focus();
				textbox.SelectAll();
			}

			// DropDown fires after the popup is shown and the focus is placed.
			FireDropDown();
		}
		private void OnPopUpClosed(object sender, EventArgs e)
		{
			// Repaints so the control redraws its collapsed or expanded shape.
			Invalidate();
			Update();
		}
		private void FireDropDown()
		{
			// These helpers raise their events only when there are subscribers, always with this
			// control as sender and empty args.
			if(DropDown != null)
			{
				EventArgs e1 = new EventArgs();
				this.DropDown(this, e1);
			}
		}
		private void FireSelectionNodeChange()
		{
			if(SelectedNodeChanged != null)
			{
				EventArgs e1 = new EventArgs();
				this.SelectedNodeChanged(this, e1);
			}
		}
		private void FireSelectionChangeCommitted()
		{
			if(SelectionChangeCommitted != null)
			{
				EventArgs e1 = new EventArgs();
				this.SelectionChangeCommitted(this, e1);
			}
		}
		/// <summary>
		/// Visits nodes in pre-order, a parent before its children, numbering them with the static
		/// m_nIndex. The caller must reset that counter to zero first.
		/// </summary>
		private void SelectIndexBasedNode(TreeNodeCollection parentNodes, int nIndex)
		{
			foreach(TreeNode nd in parentNodes)
			{
				if(nIndex == m_nIndex)
					this.SelectedNode = nd;
				m_nIndex++;
				SelectIndexBasedNode(nd.Nodes, nIndex);
			}
		}

		/// <summary>
		/// Uses the same pre-order numbering as SelectIndexBasedNode; if no node is selected,
		/// nIndex keeps its incoming value.
		/// </summary>
		public void GetSelectedNodeIndex(TreeNodeCollection parentNodes, ref int nIndex )
		{
			foreach(TreeNode nd in parentNodes)
			{
				if(nd.IsSelected)
					nIndex = m_nIndex;
				m_nIndex++;
				GetSelectedNodeIndex(nd.Nodes, ref nIndex);
			}
		}

		public void BeginUpdate()
		{
			// Passes straight through to the hidden tree view so bulk node changes are batched.
			TreeView.BeginUpdate();
		}

		public void EndUpdate()
		{
			TreeView.EndUpdate();
		}

		public int GetNodeCount( bool includeSubTrees )
		{
			return TreeView.GetNodeCount(includeSubTrees);
		}

	
		#endregion
		#endregion
		#endregion
		#region Properties
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Category("Behavior")]
		public TreeNodeCollection Nodes
		{
			get
			{
				// Returns the tree's own collection, so adding to it changes the tree shown in the
				// popup.
				return TreeView.Nodes;
			}
			set
			{
				// Assigning a collection adds copies of its nodes to the existing ones and does not
				// replace them.
				TreeNodeCollection tnc = value;
				// Each node is cloned before it is added, so the source collection's nodes stay in
				// their own tree.
				int count = tnc.Count;
				for(int i=0;i<count;i++)
					TreeView.Nodes.Add((TreeNode)tnc[i].Clone());
			}
		}
		/// <summary>
		/// Gets or sets the distance to indent each of the child tree node levels.
		/// </summary>
		[Category("Behavior")]
		[Description("Gets or sets the distance to indent each of the child tree node levels.")]
		[Browsable(true)]
		public int Indent
		{
			get
			{
				return TreeView.Indent;
			}
			set
			{
				TreeView.Indent = value;
			}
		}
		[Browsable(true)]
		[Category("Behavior")]
		[Description("Gets or sets a value indicating whether the label text of the tree nodes can be edited.")]
		public bool LabelEdit
		{
			get
			{
				return TreeView.LabelEdit;
			}
			set
			{
				TreeView.LabelEdit = value;
			}
		}

		/// <summary>
		/// Gets or sets the delimiter string that the tree node path uses.
		/// </summary>
		[Browsable(true)]
		[Category("Behavior")]
		[Description("Gets or sets the delimiter string that the tree node path uses.")]
		public string PathSeparator
		{
			get
			{
				return TreeView.PathSeparator;
			}
			set
			{
				TreeView.PathSeparator = value;
			}
		}
		[Browsable(false)]
		public TreeNode SelectedNode
		{
			get
			{
				return TreeView.SelectedNode;
			}
			set
			{
				TreeView.SelectedNode = value;
				// Get the full index based on the selected node
				m_nIndex = 0;	// Set static index value back to zero
				GetSelectedNodeIndex(TreeView.Nodes, ref m_nSelectedIndex);
				if(value!=null)
				{
					// Setting Text runs RALVONOComboBox_TextChanged, which copies the text into the
					// textbox and label and raises SelectionChangeCommitted. That event fires
					// before SelectedNodeChanged.
					Text = TreeView.SelectedNode.Text;
					FireSelectionNodeChange();
				}
			}

		}
		[Browsable(false)]
		public TreeNode TopNode
		{
			get
			{
				return TreeView.TopNode;
			}
		}
		[Browsable(false)]
		public int VisibleCount
		{
			get
			{
				return TreeView.VisibleCount;
			}
		}
		[Description("Controls wether the text in the combo box can be changed or not.")]
		[Category("Behavior")]
		[Browsable(true)]
		public bool ReadOnly
		{
			get { return m_bReadOnly; }
			set
			{
				// Swaps which child is visible: the label for read-only and the text box for
				// editable.
				m_bReadOnly = value;
				textbox.Visible = !m_bReadOnly;
				label.Visible = m_bReadOnly;
				Invalidate();
			}
		}
		[DefaultValue("")]
		[Category("Data")]
		[Browsable(true)]
		public int MaxDropDownItem
		{
			get { return m_MaxDropDownItem; }
			set { m_MaxDropDownItem = value; }
		}

		/// <summary>
		/// Gets or sets the RALVONOContextMenu associated with the control.
		/// </summary>
		[Browsable(false)]
		[Description("Gets or sets the RALVONOContextMenu associated with the control.")]
		[Category("Behavior")]
		[DefaultValue("")]
		public RALVONOContextMenu RALVONOContextMenu
		{
			set
			{
				// The same menu is shared with the text box so right-clicks on it open the same
				// menu.
				m_ContextMenu = value;
				textbox.RALVONOContextMenu = value;
			}
			get { return m_ContextMenu;}
		}
		/// <summary>
		/// Gets the shortcut menu associated with the control.
		/// </summary>
		[Browsable( false )]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public new ContextMenu ContextMenu
		{
			// Always returns null, so the inherited ContextMenu is not used. Right-click menus go
			// through RALVONOContextMenu.
			get { return null; }
		}
		/// <summary>
		/// Gets or sets the image-list index value of the default image that is displayed by the tree nodes.
		/// </summary>
		[Description("Gets or sets the image-list index value of the default image that is displayed by the tree nodes.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[TypeConverter(typeof(ImageIndexConverter))]
		[Browsable(true)]
		[Category("Behavior")]
		public int ImageIndex
		{
			get
			{
				return TreeView.ImageIndex;
			}
			set
			{
				TreeView.ImageIndex = value;
			}
		}
		/// <summary>
		/// Gets or sets the image list index value of the image that is displayed when a tree node is selected.
		/// </summary>
		[TypeConverter(typeof(ImageIndexConverter))]
		[Category("Behavior")]
		[Description("Gets or sets the image list index value of the image that is displayed when a tree node is selected.")]
		[Editor("System.Windows.Forms.Design.ImageIndexEditor", typeof(MyImageIndexEditor))]
		[Browsable(true)]
		public int SelectedImageIndex
		{
			get
			{
				return TreeView.SelectedImageIndex;
			}
			set
			{
				TreeView.SelectedImageIndex = value;
			}
		}
		/// <summary>
		/// Gets or sets the ImageList that contains the Image objects used by the tree nodes.
		/// </summary>
		[Browsable(true)]
		[Category("Behavior")]
		[Description("Gets or sets the ImageList that contains the Image objects used by the tree nodes.")]
		public ImageList ImageList
		{
			get
			{
				return TreeView.ImageList;
			}
			set
			{
				TreeView.ImageList = value;
			}
		}

		/// <summary>
		/// Gives callers direct access to the hidden tree view that the popup displays.
		/// </summary>
		[Browsable(false)]
		public RALVONOTreeView InternalTreeView
		{
			get
			{
				return this.TreeView;
			}
		}
		/// <summary>
		/// Write-only; the value is passed to the hidden tree view.
		/// </summary>
		public SystemImageList SystemImageList
		{
			set
			{
				TreeView.SystemImageList = value;
			}
		}

		#endregion
	}
}
