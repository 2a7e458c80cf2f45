/*
 * Extends the WinForms tree view with its own row painting, arrow-based expand and collapse,
 * tooltips for clipped labels, in-place label editing and change notifications. WndProc passes
 * each message to PreWndProc, which may consume it, then to the base handler, then to PostWndProc.
 * Insert and set-item messages raise NodeAdded and NodeItemChanged before the native control acts
 * on them; a delete raises NodeRemoved afterwards. Custom-draw notifications are answered by
 * painting the row band, image, arrow, checkbox and text, and the text step records clipped nodes
 * for OnMouseMove's tooltip. Key and expand handlers compare TopNode with a saved node and publish
 * a visible-row offset through UpdateScrollValue.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Reflection;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using VelmeTro.General;
using VelmeTro.Win32;
using VelmeTro.GUI;

namespace VelmeTro.BaseControls
{
	/// <summary>
	/// Rows are painted through the native custom-draw notification rather than the DrawNode event;
	/// the constructor does not set DrawMode.
	/// </summary>
	[ToolboxItem(false)]
	public class BaseTreeView : System.Windows.Forms.TreeView
	{
        /// <summary>
        /// Tree-view messages are numbered from this base. Each A/W pair is the ANSI and Unicode
        /// form of one request, and PreWndProc treats both forms the same way.
        /// </summary>
        private const int TV_FIRST = 4352;
        private const int TVM_INSERTITEMA = TV_FIRST + 0;
        private const int TVM_INSERTITEMW = TV_FIRST + 50;
        private const int TVM_DELETEITEM = TV_FIRST + 1;
        private const int TVM_SETITEMA = TV_FIRST + 13;
        private const int TVM_SETITEMW = TV_FIRST + 63;
        private const int TVM_ENSUREVISIBLE = TV_FIRST + 20;

        /// <summary>
        /// PreWndProc consumes this message, so the wheel never scrolls this tree.
        /// </summary>
        private const int WM_MOUSEWHEEL = 0x020A;
        /// <summary>
        /// A WM_NOTIFY that WinForms reflects back to the control. Custom-draw notifications reach
        /// the tree this way.
        /// </summary>
        private const int OCM_NOTIFY = 0x2000 + 0x004E;

        /// <summary>
        /// Key character that cancels in-place editing in OnTextBoxKeyPress.
        /// </summary>
        private const int ESCAPE = 27;
        /// <summary>
        /// Gap in pixels between the arrow, checkbox, image and label. The arrow slot is
        /// ARROW_WIDTH plus two paddings, 16 pixels in all.
        /// </summary>
        public const int ARROW_PADDING = 2;
        protected const int ARROW_WIDTH = 12;
        /// <summary>
        /// The expanded arrow is ARROW_WIDTH wide and ARROW_HEIGHT tall. The collapsed arrow is the
        /// same triangle turned, ARROW_HEIGHT wide and ARROW_WIDTH tall.
        /// </summary>
        protected const int ARROW_HEIGHT = 6;

        /// <summary>
        /// Raised only from m_TextBox_TextSubmitted for edits started with BeginEdit. This
        /// declaration hides the base TreeView event of the same name, so handlers added through a
        /// BaseTreeView reference do not receive native label edits.
        /// </summary>
        public event NodeLabelEditEventHandler AfterLabelEdit;

        public delegate bool TreeNodeIsSelectedCheck(TreeNode node);
        /// <summary>
        /// Optional hooks that decide how nodes are painted. When CheckNodeIsSelected is null,
        /// TreeNode.IsSelected is used. When CheckNodeIsPartiallySelected is null, no node is
        /// painted as partially selected.
        /// </summary>
        public TreeNodeIsSelectedCheck CheckNodeIsSelected = null;
        public TreeNodeIsSelectedCheck CheckNodeIsPartiallySelected = null;

        private bool m_bCollapsible = true;
        private Color m_ColorSelection;
        private Color m_ColorTextSelection;
        /// <summary>
        /// Icon source for GetNodeImage, used only when ImageList is null.
        /// </summary>
        protected SystemImageList SysImageList;
        /// <summary>
        /// Loaded on first use from embedded resources by CheckedBoxImage and UnCheckedBoxImage,
        /// then kept.
        /// </summary>
        private Bitmap m_checkedBoxImage;
        private Bitmap m_uncheckedBoxImage;
        protected ToolTip m_ToolTip;
        /// <summary>
        /// Set of nodes whose last painted label reached the client edge. The stored value is
        /// always true; only the presence of the key matters.
        /// </summary>
        protected HybridDictionary m_toolTips;
        private bool m_useDefaultTips = true;
        /// <summary>
        /// BeginEdit creates a new text box on each call. It is disposed when the edit is submitted
        /// or cancelled with Escape.
        /// </summary>
        private RALVONOTextBox m_TextBox;
        /// <summary>
        /// Cleared before the text box is disposed, so a submission that arrives later is ignored.
        /// </summary>
        private TreeNode m_EditingNode = null;
        /// <summary>
        /// TopNode saved before a key press or an expand. CheckForKeyboardScroll compares it with
        /// the current TopNode to detect scrolling that the native control did on its own.
        /// </summary>
        private TreeNode m_implicitNodeScroll = null;
        /// <summary>
        /// True between a KeyDown and its KeyUp. An auto-repeated KeyDown therefore first checks
        /// the scroll caused by the previous repeat.
        /// </summary>
        private bool m_keyboardMultiDown = false;
        /// <summary>
        /// Number of visible rows above TopNode, recomputed by OnUpdateScroll.
        /// </summary>
        internal int m_scrollValue = 0;

        /// <summary>
        /// Raised after m_scrollValue is recomputed, so listeners can read ScrollValue.
        /// </summary>
        internal event EventHandler UpdateScrollValue;

        public delegate void RALVONOEditDelegate(object sender, System.Windows.Forms.NodeLabelEditEventArgs e);

        public BaseTreeView() : base()
        {
            // Repaint everything on resize, because row backgrounds and separators span the full
            // client width.
            ResizeRedraw = true;

            // Painting only in WM_PAINT, with double buffering, reduces flicker from the full-row
            // fills.
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);

            SelectionColor = RALVONOColor.CoralRed;
            // DoTreeCustomDrawing uses SelectionTextColor for the label text of selected rows.
            SelectionTextColor = RALVONOColor.White;
            BorderStyle = BorderStyle.None;
            BackColor = RALVONOColor.GrayWhite;
            ShowLines = false;
            // Plus/minus and root lines reserve room left of each label, including at the root.
            // DrawNodeArrow paints its arrow in that room. The native glyphs are not drawn,
            // because custom drawing skips default painting.
            ShowPlusMinus = true;
            ShowRootLines = true;
            // DrawNodeBackground, DrawNodeImage and DrawNodeArrow center on ItemHeight rather than
            // on the node bounds.
            ItemHeight = 21;
            Scrollable = true;
            FullRowSelect = true;
            // A single ToolTip serves the whole control. OnMouseMove changes its text as the
            // pointer moves between nodes.
            m_ToolTip = new ToolTip();
            m_ToolTip.AutomaticDelay = 500;
            m_ToolTip.ShowAlways = true;
            m_toolTips = new HybridDictionary();
        }

        protected override void WndProc(ref Message message)
        {
            // Message 0x83 is dropped before any handling, so neither the hooks nor the base
            // control see it.
            if (message.Msg == 0x83) return;

            // When PreWndProc reports the message as consumed, neither the base handler nor
            // PostWndProc runs.
            if (!PreWndProc(ref message))
            {
                base.WndProc(ref message);
                PostWndProc(ref message);
            }
        }

        /// <summary>
        /// Looks at each message before the native tree sees it. Returns true only for the wheel
        /// message and for custom-draw notifications sent from this control's own handle. Every
        /// other message goes on to the base handler.
        /// </summary>
        protected bool PreWndProc(ref Message message)
        {
            bool messageHandled = false;
            TreeNode node = null;

            switch (message.Msg)
            {
                // handle addition of nodes.
                case TVM_INSERTITEMA:
                case TVM_INSERTITEMW:
                    // The lParam points to the insert request. A node is looked up only when the
                    // request carries item data; otherwise NodeAdded fires with a null node.
                    TVINSERTSTRUCT ti = (TVINSERTSTRUCT)message.GetLParam(typeof(TVINSERTSTRUCT));
                    if ((ti.item.mask & (uint)TVIF.PARAM) == (uint)TVIF.PARAM)
                    {
                        node = TreeNode.FromHandle(this, ti.item.hItem);
                    }
                    OnNodeAdded(node);
                    break;

                case TVM_SETITEMA:
                case TVM_SETITEMW:
                    TVITEM it = (TVITEM)message.GetLParam(typeof(TVITEM));
                    // Only text or child-count updates count as item changes. Updates to state or
                    // image alone pass through without an event.
                    if ((it.mask & ((uint)TVIF.TEXT | (uint)TVIF.CHILDREN)) != 0)
                    {
                        if ((it.mask & (uint)TVIF.PARAM) == (uint)TVIF.PARAM)
                        {
                            node = TreeNode.FromHandle(this, it.hItem);
                        }
                        OnNodeItemChanged(node);
                    }
                    break;

                case TVM_ENSUREVISIBLE:
                    // Posted rather than run at once, so the rows are counted after the native
                    // control has scrolled the item into view.
                    BeginInvoke(new MethodInvoker(OnUpdateScroll));
                    break;

                // swallow all mouse wheel messages
                case WM_MOUSEWHEEL:
                    messageHandled = true;
                    break;

                case OCM_NOTIFY:
                    NMHDR nmhdr = (NMHDR)message.GetLParam(typeof(NMHDR));
                    // Only custom-draw notifications are examined. Other reflected notifications
                    // reach the base handler unchanged.
                    if (nmhdr.code == (int)TreeViewNotifications.NM_CUSTOMDRAW)
                    {
                        if (NotifyTreeCustomDraw(ref message))
                        {
                            messageHandled = true;
                        }
                    }
                    break;
            }

            // let base wndproc handle it...

            return messageHandled;
        }

        /// <summary>
        /// Runs after the base handler, so the native item is already deleted when NodeRemoved
        /// fires. The node passed with the event may be null.
        /// </summary>
        protected void PostWndProc(ref Message message)
        {
            // custom code has to be done *after* immediate base class processing...

            TreeNode node = null;

            switch (message.Msg)
            {
                // handle removal of nodes.
                case TVM_DELETEITEM:
                    node = TreeNode.FromHandle(this, message.LParam);
                    OnNodeRemoved(node);
                    break;
            }

        }

        /// <summary>
        /// When the tree is collapsible, a left click on the arrow area toggles the node. The arrow
        /// area is 16 pixels wide and starts 16 pixels left of the label, plus the icon width and 2
        /// more if an icon is drawn, and the checkbox width and 2 more if checkboxes are shown.
        /// Example: a 16-pixel icon at label X 100 gives an area from 66 to 82. Base handling still
        /// runs after the toggle.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            // With collapsing turned off, the arrow area is ignored and the click goes straight to
            // the base control.
            if (!Collapsible)
            {
                base.OnMouseDown(e);
                return;
            }

            if (e.Button == MouseButtons.Left)
            {
                TreeNode curNode = null;
                curNode = GetNodeAt(e.X, e.Y);
                if (curNode != null)
                {
                    Rectangle rect = curNode.Bounds;
                    rect.X -= ARROW_WIDTH + 2 * ARROW_PADDING;

                    Image image = GetNodeImage(curNode);
                    if (image != null)
                    {
                        rect.X -= (image.Width + ARROW_PADDING);
                    }


                    if (CheckBoxes)
                    {
                        rect.X -= (CheckedBoxImage.Width + ARROW_PADDING);
                    }

                    // Only nodes with children get an arrow, so a click left of a leaf never
                    // toggles it.
                    if (curNode.Nodes.Count > 0)
                    {
                        rect.Width = ARROW_WIDTH + 2 * ARROW_PADDING;
                        if (rect.Contains(e.X, e.Y))
                        {
                            // The toggle happens before base.OnMouseDown, so base handling sees
                            // the new expanded state.
                            curNode.Toggle();
                        }
                    }
                }
            }

            base.OnMouseDown (e);
        }

        /// <summary>
        /// Shows the full label as a tooltip only for nodes that DrawNodeText last found clipped.
        /// The hovered node's tooltip is handled only while Collapsible is true.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            if (!Collapsible)
            {
                return;
            }

            TreeNode curNode = null;
            curNode = GetNodeAt(e.X, e.Y);
            if (curNode != null)
            {
                if (UseDefaultToolTips)
                {
                    string toolTipText = m_ToolTip.GetToolTip(this);
                    // Because the node text is compared with the current tip, moving within one
                    // clipped node does not set the tip again.
                    if (toolTipText != curNode.Text)
                    {
                        if (m_toolTips.Contains(curNode))
                        {
                            m_ToolTip.SetToolTip(this, curNode.Text);
                        }
                        else
                        {
                            m_ToolTip.SetToolTip(this, null);
                        }
                    }
                }
            }
            else
            {
                // Away from any node, the tip is cleared whatever UseDefaultToolTips is set to.
                m_ToolTip.SetToolTip(this, null);
            }
        }

        /// <summary>
        /// A double click inside a node's row but outside its label bounds toggles the node, for
        /// example on the arrow or in the blank area right of the text.
        /// </summary>
        protected override void OnDoubleClick(EventArgs e)
        {
            base.OnDoubleClick (e);

            if (!Collapsible)
            {
                return;
            }

            TreeNode curNode = null;
            // EventArgs carries no coordinates, so the current cursor position is used.
            Point pt = PointToClient(Control.MousePosition);
            curNode = GetNodeAt(pt);
            if (curNode != null)
            {
                if (curNode.Bounds.Contains(pt) == false)
                {
                    curNode.Toggle();
                }
            }
        }

        /// <summary>
        /// TopNode is saved on every press. On an auto-repeated press with no KeyUp yet, the scroll
        /// from the previous repeat is checked first, and then the snapshot is renewed.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (m_keyboardMultiDown) 
            {
                CheckForKeyboardScroll();
            }

            m_keyboardMultiDown = true; 
            m_implicitNodeScroll = TopNode;

            base.OnKeyDown (e);
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            // On release, TopNode is compared with the snapshot taken at the last KeyDown.
            m_keyboardMultiDown = false;
            CheckForKeyboardScroll();
            base.OnKeyUp(e);
        }

        /// <summary>
        /// Expanding can shift TopNode, so it is saved here and compared in OnAfterExpand.
        /// </summary>
        protected override void OnBeforeExpand(TreeViewCancelEventArgs e)
        {
            m_implicitNodeScroll = TopNode;
            base.OnBeforeExpand(e);
        }

        protected override void OnAfterExpand(TreeViewEventArgs e)
        {
            CheckForKeyboardScroll();
            base.OnAfterExpand(e);
        }

        /// <summary>
        /// Recomputes the offset only when TopNode differs from the snapshot. A null TopNode, as in
        /// an empty tree, or a missing snapshot skips it. The snapshot is not cleared, so a later
        /// check against an unchanged tree recomputes the same value again.
        /// </summary>
        private void CheckForKeyboardScroll()
        {
            if (TopNode != null &&
                m_implicitNodeScroll != null &&
                !object.ReferenceEquals(m_implicitNodeScroll, TopNode))
            {
                OnUpdateScroll();
            }
        }

        /// <summary>
        /// Also posted from PreWndProc on TVM_ENSUREVISIBLE through BeginInvoke.
        /// </summary>
        private void OnUpdateScroll()
        {
            m_scrollValue = CountTreeNodesAboveTopNode(this.Nodes);

            if (UpdateScrollValue != null)
            {
                UpdateScrollValue(this, EventArgs.Empty);
            }
        }

        private int CountTreeNodesAboveTopNode(TreeNodeCollection root)
        {
            bool dummy;
            return CountTreeNodesAboveTopNode(root, out dummy);
        }

        /// <summary>
        /// Walks the nodes in display order, counting each node and, for expanded nodes, their
        /// visible descendants, until TopNode is reached. stopCounting carries the hit up through
        /// the recursion so the outer loops stop too. Example: roots A (expanded, with children A1
        /// and A2) and B, with TopNode A2. A counts 1, A1 counts 1, A2 stops the walk, and the
        /// result is 2. If TopNode is never found, the result is the number of all visible rows.
        /// </summary>
        private int CountTreeNodesAboveTopNode(TreeNodeCollection root, out bool stopCounting)
        {
            stopCounting = false;
            int count = 0;
            for (int i = 0; i < root.Count && !stopCounting; i++)
            {
                if (object.ReferenceEquals(root[i], TopNode))
                {
                    stopCounting = true;
                    break;
                }
                count++;
                // Children of a collapsed node are not on screen, so they are not counted.
                if (root[i].Nodes.Count > 0 && root[i].IsExpanded)
                {
                    count += CountTreeNodesAboveTopNode(root[i].Nodes, out stopCounting);
                }
            }
            return count;
        }

        internal int ScrollValue 
        { 
            get 
            {
                return m_scrollValue;
            }
        }

        /// <summary>
        /// Escape cancels the edit. The node keeps its text, AfterLabelEdit is not raised, and the
        /// text box is disposed.
        /// </summary>
        private void OnTextBoxKeyPress(object sender,KeyPressEventArgs e)
        {
            if(e.KeyChar == ESCAPE)
            {
                m_EditingNode = null;
                m_TextBox.Dispose();
            }
        }

        /// <summary>
        /// Commits the edit. The node text is set before AfterLabelEdit fires, so handlers see the
        /// new text already applied. The sender received from TextSubmitted is passed on unchanged.
        /// </summary>
        private void m_TextBox_TextSubmitted(object sender,EventArgs e)
        {
            // A null m_EditingNode means the edit was already cancelled or committed.
            if(m_TextBox.Disposing || m_EditingNode == null)
                return;

            m_EditingNode.Text = m_TextBox.Text;
            if (AfterLabelEdit != null)
            {
                NodeLabelEditEventArgs args = new NodeLabelEditEventArgs(m_EditingNode, m_TextBox.Text);
                AfterLabelEdit(sender, args);
            }
            m_EditingNode = null;
            m_TextBox.Dispose();
        }

        /// <summary>
        /// Answers the custom-draw handshake. At the prepaint stage it asks for per-item
        /// notifications; at the item-prepaint stage it paints the row itself. Returns false only
        /// for notifications from another window handle. Other stages return true with the zero
        /// result, which is CDRF_DODEFAULT.
        /// </summary>
        private bool NotifyTreeCustomDraw(ref Message m)
        {
            m.Result = IntPtr.Zero;
            NMTVCUSTOMDRAW nmcd = (NMTVCUSTOMDRAW)m.GetLParam(typeof(NMTVCUSTOMDRAW));
            // Only notifications sent by this tree's own handle are painted here.
            if (nmcd.nmcd.hdr.hwndFrom != this.Handle)
            {
                return false;
            }
            switch (nmcd.nmcd.dwDrawStage)
            {
                case (int)CDDS.CDDS_PREPAINT:
                    m.Result = (IntPtr)CDRF.CDRF_NOTIFYITEMDRAW;
                    break;

                case (int)CDDS.CDDS_ITEMPREPAINT:
                    DoTreeCustomDrawing(ref m);
                   break;
            }

            return true;
        }

        /// <summary>
        /// Paints one row completely and replies CDRF_SKIPDEFAULT. A partially selected row uses
        /// the fixed RedBrown/CoralRed pair taken through a disabled-state RALVONOColor. A selected
        /// row uses that pair directly. Any other row keeps BackColor with ForeColor text. The
        /// background and line colors then pass through GetColor for the current Enabled state; the
        /// text color does not.
        /// </summary>
        private void DoTreeCustomDrawing(ref Message message)
        {
            RALVONOColor RALVONOColors = new RALVONOColor(Enabled);
            NMTVCUSTOMDRAW nmtvcd = (NMTVCUSTOMDRAW)message.GetLParam(typeof(NMTVCUSTOMDRAW));
            IntPtr hItem = nmtvcd.nmcd.dwItemSpec;

            TreeNode node = null;
            node = TreeNode.FromHandle(this, hItem);

            // With no matching TreeNode, or with empty bounds, the zero result set in
            // NotifyTreeCustomDraw stands, and the native control draws the item by default.
            if (node == null) 
                return;

            Rectangle originalBounds = node.Bounds;

            if (originalBounds.Width == 0 && node.Bounds.Height == 0) 
                return;

            Graphics graphics = Graphics.FromHdc(nmtvcd.nmcd.hdc);
            using (graphics)
            {
                Color backcolor = this.BackColor;
                Color linecolor = RALVONOColor.AgateGray;
                // Starts as the selected text color. The non-selected branch below replaces it
                // with ForeColor.
                Color textcolor = SelectionTextColor;
                bool bIsSelected = false;
                bool bIsPartiallySelected = false;
                if (CheckNodeIsSelected != null)
                {
                    bIsSelected = CheckNodeIsSelected(node);
                }
                else
                {
                    bIsSelected = node.IsSelected;
                }
                if (CheckNodeIsPartiallySelected != null)
                {
                    bIsPartiallySelected = CheckNodeIsPartiallySelected(node);
                }


                if (bIsPartiallySelected)
                {
                    RALVONOColor srcColor = new RALVONOColor(false);
                    linecolor = srcColor.GetColor(RALVONOColor.RedBrown);
                    backcolor = srcColor.GetColor(RALVONOColor.CoralRed);
                }
                else if (bIsSelected)
                {
                    linecolor = RALVONOColor.RedBrown;
                    backcolor = RALVONOColor.CoralRed;
                }
                else
                {
                    textcolor = this.ForeColor;
                }

                if (!this.Enabled)
                {
                    textcolor = RALVONOColor.T_11;
                }

                // Draw entire row, including the closed part after the text box
                Rectangle rect = new Rectangle(this.ClientRectangle.Left, originalBounds.Top, ClientRectangle.Width, originalBounds.Height);

                //------------------------------------------------------------------------
                // Fill backcolor and draw line above and below selected node

                DrawNodeBackground(graphics, rect, RALVONOColors.GetColor(backcolor), RALVONOColors.GetColor(linecolor));

                //------------------------------------------------------------------------
                // Draw small icon in front of the text

                DrawNodeImage(graphics, node, RALVONOColors.GetColor(linecolor));

                //------------------------------------------------------------------------
                // Draw arrow for collapsible nodes

                DrawNodeArrow(graphics, node);

                //------------------------------------------------------------------------
                // Draw the Checkbox

                DrawNodeCheckBox(graphics, node, RALVONOColors.GetColor(backcolor));

                //------------------------------------------------------------------------
                // Do the text

                DrawNodeText(graphics, node, textcolor);

                Marshal.StructureToPtr(nmtvcd, message.LParam, true);
                // SKIPDEFAULT tells the native control the row is fully drawn, so it paints none
                // of its own text, lines or buttons.
                message.Result = (IntPtr)(CDRF.CDRF_SKIPDEFAULT);
             }
        }

        /// <summary>
        /// Draws the label at the node bounds, centered vertically by its measured height. Example:
        /// row height 21 and text height 15 give a top offset of (21 - 15) / 2 = 3. It then records
        /// whether the label reaches the client area's right or bottom edge.
        /// </summary>
        private void DrawNodeText(Graphics graphics, TreeNode node, Color textColor)
        {
            String sText = node.Text;
            Rectangle rect = node.Bounds;

            SizeF sizeText = graphics.MeasureString(sText, this.Font);

            int xoff = ARROW_PADDING+2;
            if (Collapsible)
            {
                xoff += ARROW_WIDTH;
            }

            Point point = new Point(rect.Left, rect.Top + ((rect.Height - (int)sizeText.Height) / 2));

            FontHelper.ApplyTextHints(graphics);

            using (SolidBrush brush = new SolidBrush(textColor))
            {
                using (Font textFont = FontHelper.F02_Medium)
                {
                    graphics.DrawString(sText, textFont, brush, point);
                }
            }

            // Example: a label at X 180 that measures 130 wide, in a client area 300 wide, ends at
            // 310, which is at least 300, so the node is marked for a tooltip. A later paint in
            // which the label fits removes the mark.
            if(point.X + (int)sizeText.Width >= ClientRectangle.Right ||
               point.Y + (int)sizeText.Height >= ClientRectangle.Bottom)
            {
                m_toolTips[node] = true;
            }
            else
            {
                if(m_toolTips.Contains(node))
                    m_toolTips.Remove(node);
            }
        }

        /// <summary>
        /// The checkbox sits just left of the node image, or left of the label when there is no
        /// image. Example: label at X 100, a 16-pixel image and a 13-pixel box give 100 - (13 + 2)
        /// - (16 + 2) = 67. A disabled control draws the grayed box over the row background.
        /// </summary>
        private void DrawNodeCheckBox(Graphics graphics, TreeNode node, Color background)
        {
            if (CheckBoxes)
            {
                Image image = node.Checked ? CheckedBoxImage : UnCheckedBoxImage;
                Rectangle rect = node.Bounds;
                Image nodeImage = GetNodeImage(node);
                int imageWidth = 0;
                if (nodeImage != null)
                {
                    imageWidth = (nodeImage.Width + ARROW_PADDING);
                }
                int imageTop = rect.Top + (rect.Height - image.Height) / 2;
                int imageLeft = rect.Left - (image.Width + ARROW_PADDING) - imageWidth;
                if (this.Enabled)
                {
                    graphics.DrawImageUnscaled(image, imageLeft, imageTop);
                }
                else
                {
                    ControlPaint.DrawImageDisabled(graphics, image, imageLeft, imageTop, background);
                }
            }
        }

        /// <summary>
        /// Draws the image just left of the label, at label X minus the image width minus the
        /// padding, centered within ItemHeight from the row top. A disabled control gets the grayed
        /// image drawn over the line color passed in as background.
        /// </summary>
        private void DrawNodeImage(Graphics graphics, TreeNode node, Color background)
        {
            Image image = GetNodeImage(node);
            if (image != null)
            {
                Rectangle rect = node.Bounds;

                int xoff = ARROW_PADDING;
                if (Collapsible)
                {
                    xoff += ARROW_WIDTH;
                }

                int imageLeft = (rect.Left - (image.Width + ARROW_PADDING));
                int imageTop = (rect.Y + (ItemHeight - image.Height) / 2);

                if (this.Enabled)
                {
                    graphics.DrawImage(image, imageLeft, imageTop);
                }
                else
                {
                    ControlPaint.DrawImageDisabled(graphics, image, imageLeft, imageTop, background);
                }
            }
        }

        /// <summary>
        /// Fills a full-width band ItemHeight tall, then draws lines along the top and bottom of
        /// rect. Unselected rows use AgateGray for these lines, so every row gets separators.
        /// </summary>
        private void DrawNodeBackground(Graphics graphics, Rectangle rect, Color back, Color line)
        {
            using (SolidBrush brush = new SolidBrush(back))
            {
                graphics.FillRectangle(brush, ClientRectangle.Left, rect.Top, ClientRectangle.Width, ItemHeight);
            }

            using (Pen pen = new Pen(line))
            {
                graphics.DrawLine(pen, ClientRectangle.Left, rect.Top, ClientRectangle.Right, rect.Top);
                graphics.DrawLine(pen, ClientRectangle.Left, rect.Bottom, ClientRectangle.Right, rect.Bottom);
            }
        }

        /// <summary>
        /// The arrow slot lies left of the checkbox, image and label stack, the same area
        /// OnMouseDown hit-tests. It is filled with ForeColor, or with SelectionTextColor when
        /// node.IsSelected. Example: label at X 100 with no image or box gives left = 84. Expanded,
        /// the triangle runs (87, Y+7), (98, Y+7), (92, Y+13). Collapsed, it runs (93, Y+4), (99,
        /// Y+10), (93, Y+16).
        /// </summary>
        private void DrawNodeArrow(Graphics g, TreeNode node)
        {
            if (!Collapsible || node.Nodes.Count <= 0) return;

            Color fore = this.ForeColor;
            if (node.IsSelected)
            {
                fore = SelectionTextColor;
            }

            Image image = GetNodeImage(node);
            int imageWidth = 0;
            if (image != null)
            {
                imageWidth = (image.Width + ARROW_PADDING);
            }
            if (CheckBoxes)
            {
                imageWidth += (CheckedBoxImage.Width + ARROW_PADDING);
            }

            using (GraphicsPath path = new GraphicsPath())
            {
                int top, left;

                top = node.Bounds.Y;
                left = node.Bounds.X - imageWidth - ARROW_WIDTH - ARROW_PADDING - ARROW_PADDING;

                if (node.IsExpanded)
                {
                    top += ((ItemHeight - ARROW_HEIGHT) / 2);
                    left += (ARROW_PADDING + 1);

                    path.AddLine(left, top, left + ARROW_WIDTH - 1, top);
                    path.AddLine(left + ARROW_WIDTH - 1, top, left + ARROW_WIDTH / 2 - 1, top + ARROW_HEIGHT);
                    path.AddLine(left + ARROW_WIDTH / 2 - 1, top + ARROW_HEIGHT, left, top);
                }
                else
                {
                    top += ((ItemHeight - ARROW_WIDTH) / 2);
                    left += (ARROW_WIDTH / 2) + ARROW_PADDING + 1;

                    path.AddLine(left, top, left + ARROW_HEIGHT, top + ARROW_HEIGHT);
                    path.AddLine(left + ARROW_HEIGHT, top + ARROW_HEIGHT, left, top + ARROW_WIDTH);
                    path.AddLine(left, top + ARROW_WIDTH, left, top);
                }

                path.CloseFigure();

                g.SmoothingMode = SmoothingMode.Default;

                Brush brush2 = new SolidBrush(fore);
                using (brush2)
                    g.FillPath(brush2, path);
            }
        }

        /// <summary>
        /// Later checks override earlier ones, so the node's own index wins over the tree-wide
        /// index, each chosen by selection state, and out-of-range indexes are ignored. Example:
        /// tree ImageIndex 0 and node ImageIndex 9 in a 5-image list gives image 0. Without an
        /// ImageList, SysImageList supplies the icon for node.ImageIndex as a new bitmap, whatever
        /// the selection state.
        /// </summary>
        private Image GetNodeImage(TreeNode node)
        {
            Image image = null;
            if (ImageList != null)
            {
                if (!node.IsSelected && ImageIndex >= 0 && ImageIndex < ImageList.Images.Count)
                {
                    image = ImageList.Images[ImageIndex];
                }
                if (node.IsSelected && SelectedImageIndex >= 0 && SelectedImageIndex < ImageList.Images.Count)
                {
                    image = ImageList.Images[SelectedImageIndex];
                }
                if (!node.IsSelected && node.ImageIndex >= 0 && node.ImageIndex < ImageList.Images.Count)
                {
                    image = ImageList.Images[node.ImageIndex];
                }
                if (node.IsSelected && node.SelectedImageIndex >= 0 && node.SelectedImageIndex < ImageList.Images.Count)
                {
                    image = ImageList.Images[node.SelectedImageIndex];
                }
            }
            else if (node.ImageIndex >= 0 && SysImageList != null)
            {
                Icon icon = SysImageList.Icon(node.ImageIndex);
                if (icon != null)
                {
                    image = icon.ToBitmap();
                }
            }
            return image;
        }

        /// <summary>
        /// Looks the resource up by the runtime type's namespace and assembly, so a derived class
        /// looks in its own assembly and namespace. Returns null when the resource is missing. The
        /// given color is made transparent.
        /// </summary>
        private Bitmap LoadImageResource(String name, Color transparent)
        {
            Type type = GetType();
            using (Stream stream = type.Assembly.GetManifestResourceStream(type.Namespace + "." + name))
            {
                Image image = null;

                if (stream != null)
                {
                    image = Image.FromStream(stream);

                    // The copy is taken while the stream is still open, because an image from
                    // Image.FromStream needs its stream to stay open.
                    Bitmap bmp = new Bitmap(image);
                    bmp.MakeTransparent(transparent);
                    return bmp;
                }
            }
            return null;
        }

        /// <summary>
        /// Its width also sizes the checkbox slot in OnMouseDown and DrawNodeArrow, for checked and
        /// unchecked boxes alike.
        /// </summary>
        private Image CheckedBoxImage
        {
            get
            {
                if (m_checkedBoxImage == null)
                {
                    m_checkedBoxImage = this.LoadImageResource("checkBoxChecked.bmp", Color.White);
                }
                return m_checkedBoxImage;
            }
        }

        private Image UnCheckedBoxImage
        {
            get
            {
                if (m_uncheckedBoxImage == null)
                {
                    m_uncheckedBoxImage = LoadImageResource("checkBoxUnchecked.bmp", Color.White);
                }
                return m_uncheckedBoxImage;
            }
        }

        public SystemImageList SystemImageList
        {
            get { return this.SysImageList; }
            set { this.SysImageList = value; }
        }

        public Color SelectionColor
        {
            get { return m_ColorSelection; }
            set
            {
                m_ColorSelection = value;
                Invalidate();
            }
        }

        public Color SelectionTextColor
        {
            get { return m_ColorTextSelection; }
            set
            {
                m_ColorTextSelection = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Turning collapsing off expands every node first; turning it on leaves expansion as it
        /// is. In both cases the control repaints at once, since arrow drawing and hit-testing
        /// depend on this flag.
        /// </summary>
        public bool Collapsible
        {
            get { return m_bCollapsible; }
            set
            {
                m_bCollapsible = value;
                if (!m_bCollapsible)
                {
                    ExpandAll();
                }
                Invalidate();
                Update();
            }
        }

        public bool UseDefaultToolTips
        {
            get { return m_useDefaultTips; }
            set { m_useDefaultTips = value; }
        }

        /// <summary>
        /// Zero when not collapsible, so TotalArrowWidth is then just the two paddings, 4, and is
        /// 16 otherwise.
        /// </summary>
        public int ArrowWidth
        {
            get
            {
                if (Collapsible)
                {
                    return ARROW_WIDTH;
                }
                return 0;
            }
        }

        public int TotalArrowWidth
        {
            get { return (2 * ARROW_PADDING + ArrowWidth); }
        }

        /// <summary>
        /// Starts in-place editing of SelectedNode with a new text box placed over its label.
        /// SelectedNode must not be null. Each call creates another box, and m_TextBox then refers
        /// only to the newest one.
        /// </summary>
        public void BeginEdit()
        {
            m_TextBox = new RALVONOTextBox();

            Controls.Add(m_TextBox);

            m_TextBox.Name = "m_TextBox";
            m_TextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            m_TextBox.BringToFront();

            m_TextBox.TextSubmitted += new EventHandler(m_TextBox_TextSubmitted);
            m_TextBox.KeyPress += new KeyPressEventHandler(OnTextBoxKeyPress);

            m_TextBox.Text = SelectedNode.Text;
            m_TextBox.Left = SelectedNode.Bounds.Left;
            m_TextBox.Top  = SelectedNode.Bounds.Top;
            // The width runs from the label's left edge to the client area's right edge.
            m_TextBox.Width = ClientSize.Width - m_TextBox.Left;
            m_TextBox.AutoSize = true;
            m_TextBox.AcceptsReturn = false;
            m_TextBox.AcceptsTab = false;

            m_TextBox.Visible = true;
            m_TextBox.Focus();

            // Set last. Until this point, a submission would be ignored by
            // m_TextBox_TextSubmitted.
            m_EditingNode = SelectedNode;
        }

        #region Tree changed events

        public delegate void ContentChangedHandler(object sender, NodeEventArgs args);
        
        /// <summary>
        /// Carries the affected node, which can be null when no TreeNode matched the native item
        /// handle.
        /// </summary>
        public class NodeEventArgs : EventArgs
        {
            private TreeNode m_node; 

            public NodeEventArgs(TreeNode node) 
            {
                m_node = node;
            }

            public TreeNode Node
            {
                get { return m_node; }
            }

        }

        /// <summary>
        /// NodeAdded and NodeItemChanged fire before the native control applies the message;
        /// NodeRemoved fires after it.
        /// </summary>
        public event ContentChangedHandler NodeAdded;
        public event ContentChangedHandler NodeRemoved;
        public event ContentChangedHandler NodeItemChanged;

        /// <summary>
        /// Subclasses can override these methods to react without subscribing. Calling base keeps
        /// the event firing.
        /// </summary>
        protected virtual void OnNodeAdded(TreeNode node)
        {
            // fire add event with treenode.
            if (NodeAdded != null)
            {
                NodeAdded(this, new NodeEventArgs(node));
            }
        }

        protected virtual void OnNodeRemoved(TreeNode node)
        {
            // fire remove event with treenode.
            if (NodeRemoved != null)
            {
                NodeRemoved(this, new NodeEventArgs(node));
            }
        }

        protected virtual void OnNodeItemChanged(TreeNode node)
        {
            // fire change event with treenode.
            if (NodeItemChanged != null)
            {
                NodeItemChanged(this, new NodeEventArgs(node));
            }
        }

        #endregion
	}
}
