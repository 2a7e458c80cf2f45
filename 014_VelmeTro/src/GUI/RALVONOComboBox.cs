/*
 * Implements a custom-drawn combo box. An editable text box, or a label in read-only mode, sits
 * over a painted rounded frame with a drop-down button, while a hidden list box holds the items,
 * selection, data source and display member. Clicking the button region builds a new
 * ComboBoxPopUpForm over that list and shows it through PopupWindowHelper. Pop-up selections flow
 * back through the SelectedIndex setter, which sets Text and raises SelectedIndexChanged. The
 * helper's close and cancel callbacks reset the dropped-down state, and a cancel restores the
 * index recorded when the list opened. Key and mouse input from the child controls is forwarded to
 * this control's own handlers.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.ComponentModel;
using Microsoft.Win32;
using System.Collections;

namespace VelmeTro.GUI
{
	using General;
	using SubControls;
	using Drawing;
	using Delegates;
	using BaseControls;
	
	[System.Drawing.ToolboxBitmap( typeof(RALVONOComboBox), "RALVONOComboBox.bmp")]
	[System.ComponentModel.ToolboxItem(true)]
	public class RALVONOComboBox	: System.Windows.Forms.Control
	{
		#region Variables
		/// <summary>
		/// Never shown or parented here; it only stores the items, selection and binding state, and
		/// ShowPopUp hands it to each new pop-up form.
		/// </summary>
		private RALVONOListBox ListBox;
		/// <summary>
		/// Mirrors ListBox.ItemHeight; the ItemHeight setter keeps both equal.
		/// </summary>
		private int m_ItemHeight;
		/// <summary>
		/// Corner size for every rounded shape; set equal to m_ComboHeight so the ends are fully
		/// rounded.
		/// </summary>
		private int m_nRadius;
		private int m_DropDownWidth;

		/// <summary>
		/// True while the frame is painted in its expanded form; set on click, cleared by the
		/// helper callbacks or a second click.
		/// </summary>
		private bool m_bDroppedDown;
		/// <summary>
		/// Copied from the text box's SelectionChanged args; with the text box focused it turns the
		/// text area fill SandYellow.
		/// </summary>
		private bool m_bSelectAll;
		/// <summary>
		/// Makes ShowPopUp attach the popup helper to the form handle only on the first open of
		/// this instance.
		/// </summary>
		bool m_bFirst = true;

		private bool m_bReadOnly;
		private bool m_bMouseOver;
		/// <summary>
		/// Set only around the Text assignment in textbox_TextSubmitted so the TextChanged handler
		/// does not copy the text back.
		/// </summary>
		private bool m_bTextBoxChange;
		/// <summary>
		/// Hit area of the drop-down button. The parameterless Region is infinite until the first
		/// paint replaces it with the button path.
		/// </summary>
		private System.Drawing.Region m_RegionPush = new System.Drawing.Region();

		private RALVONOTextBox textbox;
		private System.Windows.Forms.Label label;
		/// <summary>
		/// Text box height plus 5; the control's height is held at this plus 5.
		/// </summary>
		private int m_ComboHeight = 20;
		private VelmeTro.SubControls.ComboBoxPopUpForm m_ComboPopUp;
		private PopupWindowHelper m_popupHelper;
		private RALVONOContextMenu m_ContextMenu;
		/// <summary>
		/// Static, so it is shared by every instance: while any pop-up is open, OnMouseDown in all
		/// combo boxes ignores left clicks.
		/// </summary>
		static bool m_bIsExpanded;
		private int m_MaxDropDownItem = 6;
		private bool m_bFocus = true;
		#endregion

		#region EventDelegates

		#region DropDown
		[Description("Occurs when the drop-down portion of a ComboBox is shown.")]
		[Browsable(true)]
		[Category("Behavior")]
		public event EventHandler DropDown;
		#endregion

		#region SelectedIndexChanged
		[Browsable(true)]
		[Description("Occurs when the SelectedIndex property has changed.")]
		[Category("Behavior")]
		public event System.EventHandler SelectedIndexChanged;
		#endregion

		#region SelectionChangeCommitted
		[Description("Occurs when the selected item has changed and the dropdown box is closed.")]
		[Browsable(true)]
		[Category("Behavior")]
		public event System.EventHandler SelectionChangeCommitted;
		#endregion

		#region TextSubmitted
		[Description( "Event fired after text was editted and return was pressed, or keys weren't pressed for a little time.")]
		[Browsable(true)]
		[Category("Behavior")]
		public event System.EventHandler TextSubmitted;
		#endregion

		#endregion
		/// <summary>
		/// Selection captured when the list opens; a cancelled pop-up restores it.
		/// </summary>
		private int _selectedIndexWhenExpanded = -1;

		#region Constructor
		public RALVONOComboBox()
		{
			// Repaints on every resize, because the frame, button and arrows are all sized from
			// ClientRectangle.
			ResizeRedraw = true;
			SetStyle(ControlStyles.UserPaint |	ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			// Created before InitializeComponent because the handlers that method subscribes
			// (font, resize, text) read label, and the Font assignment below raises them.
			label = new RALVONOLabel();
			InitializeComponent();

			ForeColor = System.Drawing.Color.White;
			Font = General.FontHelper.GetUnivers57Font(8.0f,FontStyle.Regular);
            
			// The text box uses its own face at the control's size and style; FontChanged repeats
			// this rule.
			textbox.Font = new Font( "Microsoft Sans Serif" , Font.SizeInPoints , Font.Style);
			
			textbox.Parent = this;
			textbox.Text = " ";
			textbox.ForeColor = Color.Black;
			textbox.BackColor = General.RALVONOColor.White;
			textbox.Show();
			// Exactly one of text box and label is visible; ReadOnly keeps this rule.
			textbox.Visible = !m_bReadOnly;
			textbox.LostFocus += new EventHandler(textbox_LostFocus);
			textbox.MouseDown += new MouseEventHandler(textbox_MouseDown);
			textbox.MouseUp += new MouseEventHandler(textbox_MouseUp);
			textbox.TextSubmitted += new EventHandler(textbox_TextSubmitted);
			textbox.KeyDown+=new KeyEventHandler(textbox_KeyDown);
			textbox.KeyPress+=new KeyPressEventHandler(textbox_KeyPress);
			textbox.KeyUp+=new KeyEventHandler(textbox_KeyUp);

			label.Location = new System.Drawing.Point(192, 17);
			label.Name = "label";
			label.Size = new System.Drawing.Size(35, 16);
			label.TabIndex = 0;
			label.Text = "";
			label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			label.SizeChanged += new EventHandler(textbox_SizeChanged);
			label.MouseMove += new MouseEventHandler(label_MouseMove);
			label.MouseLeave += new EventHandler(label_MouseLeave);
			label.MouseDown+=new MouseEventHandler(label_MouseDown);
			label.MouseUp+=new MouseEventHandler(label_MouseUp);
			label.LostFocus +=new EventHandler(label_LostFocus);
			label.Font = Font;
			label.Parent = this;
			label.Text = " ";
			label.ForeColor = General.RALVONOColor.White;
			label.BackColor = General.RALVONOColor.BlackBlue;
			label.Show();
			label.Visible = m_bReadOnly;

			ListBox.Font = Font;
			m_ItemHeight = ListBox.ItemHeight;
			// Heights derive from the text box: for example, a 20 px box gives m_ComboHeight 25,
			// radius 25 and a control 30 px tall.
			m_ComboHeight =  textbox.Size.Height + 5;
			m_nRadius = m_ComboHeight;

			Size = new System.Drawing.Size(Width+2, m_ComboHeight + 5);
			// Pop-up width tracks the control width minus 2; Resize updates it.
			m_DropDownWidth = Width-2;
			m_popupHelper = new PopupWindowHelper();
			m_popupHelper.PopupClosed +=new PopupClosedEventHandler(m_popupHelper_PopupClosed);
			m_popupHelper.PopupCancel +=new PopupCancelEventHandler(m_popupHelper_PopupCancel);
		}
		#endregion

		#region InitializeComponent
		/// <summary>
		/// Must run before the constructor configures the children, since it creates ListBox and
		/// textbox and subscribes the control's own events.
		/// </summary>
		private void InitializeComponent()
		{
			ListBox = new RALVONOListBox();
			textbox = new RALVONOTextBox();
			 
			ListBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			ListBox.ColumnWidth = 0;
			ListBox.ItemHeight = 13;
			ListBox.Location = new System.Drawing.Point(17, 17);
			ListBox.MultiColumn = false;
			ListBox.Name = "ListBox";
			ListBox.SelectedIndex = -1;
			ListBox.SelectedItem = null;
			ListBox.SelectedValue = null;
			ListBox.SelectionMode = System.Windows.Forms.SelectionMode.One;
			ListBox.Sorted = false;
			ListBox.TabIndex = 0;
			ListBox.Text = "";
			ListBox.TopIndex = 0;
			ListBox.ValueMember = "";
			ListBox.Visible = false;
			ListBox.VisibleItems = 5;
			// 
			// textbox
			// 
			textbox.BackColor = System.Drawing.Color.White;
			textbox.Border = false;
			textbox.ForeColor = System.Drawing.Color.Black;
			textbox.Location = new System.Drawing.Point(267, 17);
			textbox.Name = "textbox";
			textbox.TabIndex = 0;
			textbox.Text = "";
			textbox.SizeChanged+=new EventHandler(textbox_SizeChanged);
			textbox.SelectionChanged+=new EventHandler(textbox_SelectionChanged);
			// 
			// RALVONOComboBox
			// 
			ForeColorChanged+=new EventHandler(RALVONOComboBox_ForeColorChanged);
			FontChanged+=new EventHandler(RALVONOComboBox_FontChanged);
			EnabledChanged+=new EventHandler(RALVONOComboBox_EnabledChanged);
			Resize+=new EventHandler(RALVONOComboBox_Resize);
			Enter+=new EventHandler(RALVONOComboBox_Enter);
			TextChanged +=new EventHandler(RALVONOComboBox_TextChanged);
			LostFocus +=new EventHandler(RALVONOComboBox_LostFocus);

		}
		#endregion
		
		#region Events
		protected override void OnEnabledChanged(EventArgs e)
		{
			base.OnEnabledChanged(e);
			if (!Enabled) 
			{
				// Closes an open pop-up when the control becomes disabled, so no list stays open
				// for a control that can't take input.
				CancelDropDown();
			}
		}
		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);
			if (!Visible) 
			{
				CancelDropDown();
			}

		}

		private void OnSelectionChanged(object sender, ComboSelChangedEventArgs e)
		{
			// Routes pop-up selection through the SelectedIndex setter, so Text updates and
			// SelectedIndexChanged fires on every move in the list.
			SelectedIndex = e.Index;
		}
		
		private void RALVONOComboBox_Enter(object sender, EventArgs e)
		{
			// Focus entering the control is passed on to the visible child, so typing reaches the
			// text box or label.
			ForceFocus();
			Invalidate();
		}

		private void RALVONOComboBox_LostFocus(object sender, EventArgs e)
		{
			// Repainting at once removes the focus ring before the text is submitted.
			Invalidate();
			Update();
			FireTextSubmittedOnFocusLost();
		}

		private void RALVONOComboBox_Resize(object sender, EventArgs e)
		{
			Size s = Size;
			// Height is fixed: any resize to another height is set back to m_ComboHeight + 5.
			if (s.Height != m_ComboHeight+5) {
				this.Size = new Size(Width,m_ComboHeight +5);
			}
			// ClientRectangle.Y is 0, so both children sit at (12, 5).
			textbox.Location = label.Location = new Point(12,this.ClientRectangle.Y +5);
			// Width - 35 leaves room for the 20 px button; for example, Width 120 gives children
			// 85 px wide and a pop-up 118 px wide.
			textbox.Size = label.Size = new Size(Width -35,textbox.Size.Height);
			ListBox.Size = new Size(Width-20,150);
			m_DropDownWidth = Width-2;
		}

		private void RALVONOComboBox_TextChanged (object sender, EventArgs e) 
		{
			// Only outside changes to Text are copied to the children; text typed into the box
			// already matches.
			if (!m_bTextBoxChange) {
				this.textbox.Text = this.Text;
				this.label.Text = this.Text;
				ForceFocus();
			}
		}

		private void RALVONOComboBox_ForeColorChanged(object sender, EventArgs e)
		{
			textbox.ForeColor = label.ForeColor = this.ForeColor;
		}
		
		private void textbox_SizeChanged(object sender, EventArgs e)
		{
			textbox.Location = label.Location = new Point(12,this.ClientRectangle.Y +5);
			textbox.Size = label.Size = new Size(Width -35,textbox.Size.Height);
		}

		private void RALVONOComboBox_FontChanged(object sender, EventArgs e)
		{
			// Same font rule as the constructor; the new height, radius and size then follow from
			// the resized text box.
			textbox.Font = textbox.Font = new Font( "Microsoft Sans Serif" , Font.SizeInPoints , Font.Style);
			label.Font = Font;
			m_ComboHeight =  textbox.Size.Height + 5;
			m_nRadius = m_ComboHeight;
			this.Size = new Size(Width,m_ComboHeight +3);
			textbox.Location = label.Location = new Point(12,this.ClientRectangle.Y +5);
			textbox.Size = label.Size = new Size(Width -35,textbox.Size.Height);
		}

		private void RALVONOComboBox_EnabledChanged(object sender, EventArgs e)
		{
			textbox.Enabled = Enabled;
			// Color set chosen by the enabled state so the label dims with the control.
			General.RALVONOColor color = new General.RALVONOColor(Enabled);
			label.BackColor = color.GetBlackBlue();
			label.ForeColor = color.GetWhite();
		}

		private void textbox_SelectionChanged(object sender, EventArgs e)
		{
			// Throws InvalidCastException if the event is raised with any other args type.
			RALVONOTextBox.SelectionChangedArgs args = (RALVONOTextBox.SelectionChangedArgs) e;
			m_bSelectAll = args.SelectedAll;
			Invalidate();
		}
		
		private void textbox_TextSubmitted(object sender, EventArgs e)
		{
			// The flag must wrap the Text assignment so RALVONOComboBox_TextChanged knows the
			// change came from the text box.
			m_bTextBoxChange = true;
			Text =  textbox.Text;
			m_bTextBoxChange = false;
		}
		#endregion

		#region keydown Events
		private void textbox_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Keys typed in the text box are raised as this control's own key events.
			OnKeyDown(e);
		}

		private void textbox_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			OnKeyPress(e);
		}

		private void textbox_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			OnKeyUp(e);
			// Return in the text box submits at once; leaving focus is the other path to
			// TextSubmitted.
			if (e.KeyData == Keys.Return) 
			{
				if (TextSubmitted!= null) 
				{
					TextSubmitted(this, new System.EventArgs());
				}
			}
		}
		
		private void label_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Label mouse events are forwarded so read-only mode hovers, clicks and opens like the
			// frame itself.
			OnMouseMove(e);
		}

		private void label_MouseLeave(object sender, EventArgs e)
		{
			OnMouseLeave(e);
		}

		private void label_MouseDown(object sender,MouseEventArgs e)
		{
			OnMouseDown(e);
		}

		private void textbox_MouseDown(object sender,MouseEventArgs e)
		{
			OnMouseDown(e);
		}
		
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
			Invalidate();
			Update();
			// Submits only when focus has left the label, the text box and the control alike.
			FireTextSubmittedOnFocusLost();
		}

		private void textbox_LostFocus(object sender, EventArgs e)
		{
			Invalidate();
			Update();
			FireTextSubmittedOnFocusLost();
		}

		/// <summary>
		/// Runs when the pop-up ends normally. The form is disposed here and not reused; ShowPopUp
		/// builds a new one each time the list opens. SelectionChangeCommitted fires on every normal
		/// close, even when the index did not change.
		/// </summary>
		private void m_popupHelper_PopupClosed(object sender, PopupClosedEventArgs e)
		{
			m_bIsExpanded = false;
			m_ComboPopUp.Dispose();
			GC.Collect();
			m_bDroppedDown = false;
			Invalidate();
			Update();
			FireSelectionChangeCommitted();
		}

		private void m_popupHelper_PopupCancel(object sender, PopupCancelEventArgs e)
		{
			if (!ReadOnly) 
			{
				// In editable mode a click inside the text box does not cancel the pop-up, so
				// typing can continue while the list is open.
				Point pointTemp = textbox.PointToClient(e.CursorLocation);
				System.Drawing.Rectangle Rect = textbox.ClientRectangle;
				if (Rect.Contains(pointTemp)) 
				{
					e.Cancel = true;
					return;
				}
			}

			Point pointTemp1 = PointToClient(e.CursorLocation);
			// A click on the control itself leaves m_bDroppedDown to OnMouseDown, which toggles
			// it.
			if (!ClientRectangle.Contains(pointTemp1)) 
			{
				m_bDroppedDown = false;
				Invalidate();
				Update();
			}

			// Any move made in the list while open is undone, and the setter raises
			// SelectedIndexChanged again.
			if (SelectedIndex != _selectedIndexWhenExpanded) 
			{
				SelectedIndex = _selectedIndexWhenExpanded;
			}
			
		}
		#endregion

		#region OnParentChanged

		protected override void OnParentChanged(EventArgs e)
		{
			base.OnParentChanged(e);
			// Copies the parent's color so the area outside the rounded frame blends with it.
			if (this.Parent != null) 
				this.BackColor = Parent.BackColor;
		}

		protected override void OnParentBackColorChanged(EventArgs e)
		{
			base.OnParentBackColorChanged(e);
			if (this.Parent != null) 
				this.BackColor = Parent.BackColor;
		}
		#endregion

		#region Drawing
		
		protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
		{
			General.RALVONOColor color = new General.RALVONOColor(Enabled);
			System.Drawing.Graphics g = e.Graphics;
			System.Drawing.Rectangle rect;
			System.Drawing.Rectangle rc = this.ClientRectangle;
			// Frame rectangle inset from the client area; the drawing and hit-test code build the
			// same rectangle.
			rect = new System.Drawing.Rectangle(rc.X + 2, ClientRectangle.Y + 2, ClientRectangle.Width - 5, ClientRectangle.Height -5);
			System.Drawing.Brush bkGroundBrush = new System.Drawing.SolidBrush(this.BackColor);
			g.FillRectangle(bkGroundBrush, this.ClientRectangle);
			bkGroundBrush.Dispose();
			if (!m_bDroppedDown) 
			{
				DrawCollapsedComboBox( g, rect );
			} 
			else 
			{
				DrawExpandedComboBox( g, rect );
			}
			
			if (ReadOnly) 
			{
				// Read-only divider left of the arrows, rising from the bottom through 70% of the
				// frame height.
				g.DrawLine(Pens.White, rect.Right - 20,rect.Bottom,rect.Right - 20, rect.Bottom - Convert.ToInt32(rect.Height * 0.7));
			}
			if (rect.Height >= 12) 
			{

				// Centers a 10 px glyph pair: for a frame 25 px tall at Y 2, dTop is 2 + 15/2 = 9,
				// giving an up triangle from 9 to 14 and a down triangle from 16 to 20.
				int dTop = rect.Y + (rect.Height - 10)/2;
				GraphicsPath gp1 = new GraphicsPath();
				gp1.AddLine(rect.Right-11, dTop, rect.Right-7, dTop+5);
				gp1.AddLine(rect.Right-7, dTop+5, rect.Right-15, dTop+5);
				gp1.AddLine(rect.Right-15, dTop+5, rect.Right-11, dTop);
				gp1.CloseFigure();

				GraphicsPath gp2 = new GraphicsPath();
				gp2.AddLine(rect.Right-11, dTop+11, rect.Right-7, dTop+7);
				gp2.AddLine(rect.Right-7, dTop+7, rect.Right-14, dTop+7);
				gp2.AddLine(rect.Right-14, dTop+7, rect.Right-11, dTop+11);
				gp2.CloseFigure();
				g.SmoothingMode = SmoothingMode.Default;
				g.FillPath(Brushes.White, gp1);
				g.FillPath(Brushes.White, gp2);
			}
		}
		#endregion
		#region Mouse Events

		protected override void OnMouseDown(MouseEventArgs e)
		{
			System.Drawing.Rectangle rect;
			System.Drawing.Rectangle rc = this.ClientRectangle;
			rect = new System.Drawing.Rectangle(rc.X + 2, ClientRectangle.Y + 2, ClientRectangle.Width - 5, ClientRectangle.Height -5);
			// Whole rounded frame; in read-only mode a click anywhere on it toggles the list.
			Region RegionTemp =General.Regions.RegionOfRoundedRect(rect, new 	System.Drawing.Size(m_nRadius, m_nRadius));
			if( e.Button == MouseButtons.Left )  
			{
				if(!m_bIsExpanded)
				{
					// Editable mode reacts only inside the button region built by the last paint,
					// so clicks on the text stay with the text box.
					if ( ((!ReadOnly) && m_RegionPush.IsVisible(e.X, e.Y) )||
						(ReadOnly && RegionTemp.IsVisible(e.X, e.Y))) 
					{
						if ( m_bDroppedDown ) 
						{
							m_popupHelper.ClosePopup();
							m_bDroppedDown = false;
							Invalidate();
							Update();
						} 
						else 
						{
							m_bDroppedDown = true;
							Invalidate();
							// Invalidate comes first so the next paint shows the expanded frame
							// while the pop-up opens.
							ShowPopUp();
						}
					}
				}
			}
			base.OnMouseDown(e);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			// Right-click shows the custom menu; any other button sends focus back to the visible
			// child.
			if( e.Button == MouseButtons.Right && m_ContextMenu != null ) 
			{
				Cursor = Cursors.Default;
				this.m_bMouseOver = false;
				m_ContextMenu.Show(this, new Point(e.X, e.Y));

			} 
			else 
			{
				ForceFocus();
			}
		}
		
		private void ForceFocus()
		{
			if ( ReadOnly ) 
			{
				// Read-only mode has no text box, so the label takes focus for key handling.
				label.Focus();
			} 
			else 
			{
				textbox.Focus();
				textbox.SelectAll();
			}
			// Recomputed from real focus at the next collapsed paint.
			m_bFocus = true;		
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			if( !m_bMouseOver )  
			{
				m_bMouseOver = true;
				
				if (ReadOnly) 
				{
					Cursor = Cursors.Hand;
				}
				Invalidate();
			}
			// Editable mode shows a hand only over the button; read-only shows it over the whole
			// control.
			if(m_RegionPush.IsVisible(e.X, e.Y) && !ReadOnly) 
			{
				Cursor = Cursors.Hand;
			} 
			else 
			{
				if (!ReadOnly) 
				{
					Cursor = Cursors.Default;
				}
			}
		}
		
		
		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);

			if( m_bMouseOver )  
			{
				m_bMouseOver = false;
				if (ReadOnly) 
				{
					Cursor = Cursors.Default;
				}
				Invalidate();
			}
		}
		#endregion

		#region Keyboard Events
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// 0x100 is WM_KEYDOWN; only key-down messages aimed at the text box or label are
			// handled.
			if( msg.Msg == 0x100 ) 
			{
				if (msg.HWnd == textbox.Handle || msg.HWnd == label.Handle) 
				{
					// Down
					if (keyData == Keys.Down || keyData == Keys.Right) 
					{
						if (m_bDroppedDown) {
							// With the list open, the step starts from the pop-up's index and is
							// kept in range, so the last item stays selected on Down.
							int index = m_ComboPopUp.SelectedIndex;
							index++;
							if (index >=0 && index < ListBox.Items.Count) 
							{
								SelectedIndex = index;
								m_ComboPopUp.SelectedIndex = index;
							}
						} 
						else 
						{
							int tmpIndex = SelectedIndex;
							// Collapsed, the setter ignores out-of-range values: with 3 items at
							// index 2, Down asks for 3, the index stays 2 and no
							// SelectionChangeCommitted is raised.
							SelectedIndex += 1;
							if (SelectedIndex != tmpIndex) 
							{
								FireSelectionChangeCommitted();
							}
						}
						// Returning true consumes the key so the caret in the text box does not
						// move.
						return true;
					}
					// Up
					if (keyData == Keys.Up || keyData == Keys.Left) 
					{
						if (m_bDroppedDown) {
							int index = m_ComboPopUp.SelectedIndex;
							index--;
							if (index >= 0 && index < ListBox.Items.Count) 
							{
								SelectedIndex = index;
								m_ComboPopUp.SelectedIndex = index;
							}
						} 
						else 
						{
							int tmpIndex = SelectedIndex;
							SelectedIndex -= 1;
							if (SelectedIndex != tmpIndex) 
							{
								FireSelectionChangeCommitted();
							}
						}
						return true;
					}
					if (keyData == Keys.Return) 
					{
						if (m_bDroppedDown) 
						{
							// Return while open takes the pop-up's highlighted index and closes
							// the form; when collapsed it passes on, and textbox_KeyUp raises
							// TextSubmitted.
							SelectedIndex = m_ComboPopUp.SelectedIndex;
							m_ComboPopUp.Close();
							return true;
						}
					}
				}
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}
		#endregion

		#region OnHandleCreated
 
		protected override void OnHandleCreated( EventArgs e )
		{
			base.OnHandleCreated( e );
		}
		#endregion

		#region Methods
		public int FindStringExact (string s)
		{
			return ListBox.FindStringExact(s);
		}

		public int FindString (string s)
		{
			return ListBox.FindString (s);
		}

		protected virtual void DrawCollapsedComboBox(Graphics g, System.Drawing.Rectangle r) 
		{
			// Focus on any of the three counts, so the ring stays while focus moves between the
			// child and the control.
			m_bFocus = (textbox.Focused || label.Focused || Focused);
			General.RALVONOColor color = new General.RALVONOColor(Enabled);
            
			GraphicsPath gpBorder = new GraphicsPath();
			g.SmoothingMode = SmoothingMode.AntiAlias;
			if (!m_bFocus)
			{
				// Unfocused: frame drawn in the background color and given a bottom-right shadow;
				// focused: a CoralRed shape 2 px larger forms a ring.
				gpBorder = Draw.OutlinedRoundedRectangle(g, BackColor, BackColor, r, new Size(m_nRadius, m_nRadius));
				Shadow shadow = new Shadow(gpBorder, Shadow.ShadowStyle.BottomRight);
				shadow.Enabled = Enabled;
				shadow.Render(g);
				shadow.Dispose();
			}
			else
			{
				System.Drawing.Rectangle rDown = r;
				rDown.Inflate(2, 2);
				Draw.FillRoundedRectangle(g, General.RALVONOColor.CoralRed, rDown, new Size(m_nRadius + 2, m_nRadius + 2));
			
			}
			Color tmpBlackBlue = color.GetBlackBlue();
			Color tmpWhite = color.GetWhite();
			if (m_bMouseOver) 
			{
				tmpBlackBlue = General.RALVONOColor.RedBrown;
			} 
			
			// Painting also recolors the label, so its background follows the border's hover
			// color.
			label.BackColor = tmpBlackBlue;
			Color tmpBrush = color.GetWhite();
			
			if (ReadOnly) 
			{
				tmpBrush = label.BackColor;
				if (!Enabled) 
				{
					tmpBrush = tmpBlackBlue;
				}
			} 
			if (m_bSelectAll && textbox.Focused) 
			{
				tmpBrush = General.RALVONOColor.SandYellow;
			}
            
			g.SmoothingMode = SmoothingMode.AntiAlias;
			Draw.OutlinedRoundedRectangle(g, tmpBlackBlue, tmpWhite, r, new Size(m_nRadius, m_nRadius));

			// Text area leaves 22 px on the right for the button and rounds only its left corners.
			Draw.SpecialFillRoundedRect(g, tmpBrush,new System.Drawing.Rectangle(r.X+2,r.Y+2,r.Width - 22,r.Height - 4), new Size(m_nRadius-4,m_nRadius-4), RoundedCorner.Left);

			//right part  && Borders
			GraphicsPath m_RegionPushTemp = Draw.SpecialFillRoundedRect(
				g,
				Color.Transparent,
				new System.Drawing.Rectangle(r.Right - 20, r.Y, 20, m_ComboHeight),
				new Size(m_nRadius, m_nRadius),
				RoundedCorner.Right);
			// Replaced on each paint, so hit testing always matches the last drawn button.
			m_RegionPush = new Region(m_RegionPushTemp);
		}
		
		protected virtual void DrawExpandedComboBox(Graphics g, System.Drawing.Rectangle r)
		{
			General.RALVONOColor color = new General.RALVONOColor(Enabled);
			
			Color tmpBlackBlue = color.GetBlackBlue();
			Color tmpWhite = color.GetWhite();
			if (m_bMouseOver) 
			{
				tmpBlackBlue = General.RALVONOColor.RedBrown;
			} 
			
			label.BackColor = tmpBlackBlue;
			Color tmpBrush = textbox.BackColor;
			
			if (ReadOnly) 
			{
				tmpBrush = label.BackColor;
			} 
			if (m_bSelectAll && textbox.Focused) 
			{
				tmpBrush = General.RALVONOColor.SandYellow;
			}
			GraphicsPath gpBorder = new GraphicsPath();
			// Only the top corners are rounded so the frame joins the pop-up opened below it.
			gpBorder = General.Regions.PathOfSpecialRoundedRect(r, new Size(m_nRadius, m_nRadius), RoundedCorner.Top);
			Shadow shadow = new Shadow(gpBorder, Shadow.ShadowStyle.BottomRight);
			shadow.Render(g);
			shadow.Dispose();
			g.SmoothingMode = SmoothingMode.AntiAlias;
			Draw.OutlinedSpecialRoundedRect(g, tmpBlackBlue, tmpWhite, r, new Size(m_nRadius, m_nRadius), RoundedCorner.Top);
			
			Draw.SpecialFillRoundedRect(g, tmpBrush,new System.Drawing.Rectangle(r.X+2,r.Y+2,r.Width - 22,r.Height - 4), new Size(m_nRadius - 4,m_nRadius - 4), RoundedCorner.TopLeft);
			GraphicsPath m_RegionPushTemp = Draw.SpecialFillRoundedRect(
				g,
				Color.Transparent,
				new System.Drawing.Rectangle(r.Right - 20, r.Y, 20, m_ComboHeight),
				new Size(m_nRadius, m_nRadius),
				RoundedCorner.TopRight);
			m_RegionPush = new Region(m_RegionPushTemp);
		}
		#endregion

		#region ShowPopUp
		private void ShowPopUp() 
		{
			FireDropDown();
			m_bIsExpanded = true;
			// Pop-up corner in parent coordinates, overlapping the control's bottom edge by 3 px;
			// needs a parent and a containing form.
			Point p = new Point(Left+2, Bottom-3);
			// A new form is built on every open from the current Text, MaxDropDownItem, width and
			// radius, so changes to those apply from the next open.
			m_ComboPopUp = new ComboBoxPopUpForm(
				this, 
				m_MaxDropDownItem, 
				this.Text, 
				m_DropDownWidth, 
				ListBox, m_nRadius);

			Point point1 = Parent.PointToScreen(p);
			m_ComboPopUp.Closed+=new EventHandler(OnPopUpClosed);

			m_ComboPopUp.SelectionChanged +=new ComboSelectionChangedEventHandler(OnSelectionChanged);
			if (m_bFirst) 
			{
				// The helper is attached to the form's window handle only once per instance.
				m_popupHelper.AssignHandle(FindForm().Handle);
				m_bFirst = false;
			}
			
			m_popupHelper.ShowPopup( FindForm(), m_ComboPopUp,point1 );

			ForceFocus(); 

			// Recorded after the pop-up is shown, so PopupCancel can restore it.
			_selectedIndexWhenExpanded = SelectedIndex;
		}
		#endregion

		
		//Pop Up Closed
		private void OnPopUpClosed(object sender, EventArgs eea)
		{
			// Clears only the shared open flag; m_bDroppedDown is reset by the helper callbacks.
			m_bIsExpanded = false;
			Invalidate();
			Update();
		}

		#region FireEvents
		private void FireDropDown() 
		{
			if (this.DropDown != null) 
			{
				System.EventArgs e = new System.EventArgs();
				DropDown(this, e);
			}
		}

		private void FireSelectionIndexChange () 
		{
			if (SelectedIndexChanged != null) 
			{
				System.EventArgs e = new System.EventArgs();
				SelectedIndexChanged(this,e);
			}
		}

		/// <summary>
		/// The DisplayMember property or field of the DataSource element at index when DataSource
		/// is an IList, else of the item itself.
		/// </summary>
		private object GetDisplayMemberValue(int index, object item)
		{
			IList itemsTemp = this.DataSource as IList;
			object source = itemsTemp != null ? itemsTemp[index] : item;
			PropertyDescriptor prop = TypeDescriptor.GetProperties(source).Find(this.DisplayMember, true);
			return prop != null ? prop.GetValue(source) : source.GetType().InvokeMember(this.DisplayMember, System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.GetField, null, source, new object[0]);
		}

		private void FireSelectionChangeCommitted() 
		{
			if (SelectionChangeCommitted != null) 
			{
				System.EventArgs e = new System.EventArgs();
				SelectionChangeCommitted(this, e);
			}
		}	
		
		private void FireTextSubmittedOnFocusLost() 
		{
			// Moving focus between the child and the control does not submit; only leaving all
			// three does.
			bool bFocus = (textbox.Focused || label.Focused || Focused);
			if (!bFocus) 
			{
				// Syncs Text from what was typed before listeners see the event.
				Text = textbox.Text;
				if( TextSubmitted != null) 
				{
					System.EventArgs e = new System.EventArgs();
					TextSubmitted(this, e);
				}
			}
		}	
		#endregion
		#region Properties
		[Category("Data")]
		[Editor("System.Windows.Forms.Design.StringCollectionEditor,System.Design", "System.Drawing.Design.UITypeEditor,System.Drawing")]
		[Description("The items in the combo box")]
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ListBox.ObjectCollection Items
		{
			get {return ListBox.Items;}
			// Appends the given items to the current list rather than replacing it.
			set {ListBox.Items.AddRange( value );}
		}

		[Category("Data")]
		[Browsable(false)]
		[Bindable(true)]
		public int SelectedIndex 
		{
			get {return ListBox.SelectedIndex;}
			set 
			{
				int val = value;
				// Out-of-range values, including -1, are silently ignored, so this setter cannot
				// clear the selection.
				if (val >= 0 && val < Items.Count) 
				{
					ListBox.SelectedIndex = val;
					string s = "";
					object item = null;
					if (Items.Count >0 )
					{
						item = ListBox.Items[val];
					}
					// String items are shown as-is. Otherwise, if DisplayMember is set, that
					// property or field is read from the DataSource element at the same index
					// when DataSource is an IList, else from the item itself.
					if (item != null && item is string) 
					{
						s = item.ToString();
					} 
					else if (this.DisplayMember != string.Empty) 
					{
						s = GetDisplayMemberValue(val, item).ToString();
					} 
					else 
					{
						s = item.ToString();
					}

					// Setting Text raises TextChanged, whose handler copies the text into the
					// children and refocuses them.
					Text = s;
					FireSelectionIndexChange();
				}
			}
		}

		[Bindable(true)]
		[Browsable(false)]
		[Category("Data")]
		public int SelectedIndexWithoutEvent 
		{
			get 
			{
				return ListBox.SelectedIndex;
			}
			set 
			{
				int val = value;
				if (val >= 0 && val < Items.Count) 
				{
					ListBox.SelectedIndex = val;
					string s = "";
					object item = null;
					if (Items.Count >0 )
					{
						item = ListBox.Items[val];
					}
					
					if (item != null && item is string) 
					{
						s = item.ToString();
					} 
					else if (this.DisplayMember != string.Empty) 
					{
						s = GetDisplayMemberValue(val, item).ToString();
					} 
					else 
					{
						s = item.ToString();
					}
					
					Text = s;
				}
			}
		}
		
		[Bindable(true)]
		[Browsable(false)]
		[Category("Data")]
		public object SelectedItem 
		{
			get {return ListBox.SelectedItem;}
			// Passes straight to the list, without updating Text or raising the control's events.
			set {ListBox.SelectedItem = value;}
		}
		
		[Description("The height, in pixels, of items in an owner-draw combo box.")]
		[Browsable(true)]
		[Category("Behavior")]
		public int ItemHeight 
		{
			get {return m_ItemHeight;}
			set 
			{
				m_ItemHeight = value;
				ListBox.ItemHeight = m_ItemHeight;
			}
		}

		[Description("Controls wether the text in the combo box can be changed or not.")]
		[Category("Behavior")]
		[Browsable(true)]
		public bool ReadOnly 
		{
			get {return m_bReadOnly;}
			set 
			{
				m_bReadOnly = value;
				textbox.Visible = !m_bReadOnly;
				label.Visible = m_bReadOnly;
				Invalidate();
			}
		}

		[Browsable(true)]
		[Category("Behavior")]
		[Description("Gets the current dropped down state.")]
		public bool DroppedDown 
		{
			get {return m_bDroppedDown;}
		}

		public void CancelDropDown() 
		{
			if (m_bDroppedDown) 
			{
				// Sends virtual key 0x1B (Escape) down and then up (flag 0x2), and DoEvents
				// processes that input before returning; it does nothing when the list is not
				// shown.
				PopupWindowHelper.keybd_event ( 0x1B , // Virtual Key Code
					0x0, // Hardware Scan Code
					0x0, // Flags
					0 // Extra info
					);
				PopupWindowHelper.keybd_event ( 0x1B , // Virtual Key Code
					0x0, // Hardware Scan Code
					0x2, // Flags
					0 // Extra info
					);
				Application.DoEvents();
			}
		}

		[Category("Data")]
		[DefaultValue("")]
		[Browsable(true)]
		public string DisplayMember 
		{
			get {return ListBox.DisplayMember;}
			set 
			{
				ListBox.DisplayMember = value;
			}
		}

		[Category("Data")]
		[Browsable(true)]
		[DefaultValue("")]
		public string ValueMember 
		{
			get {return ListBox.ValueMember;}
			set 
			{
				ListBox.ValueMember = value;
			}
		}

		[Browsable(true)]
		[Category("Data")]
		[TypeConverter("System.Windows.Forms.Design.DataSourceConverter, System.Design")]
		[Description("Gets or sets the data source for this ListControl object.")]
		[RefreshProperties(RefreshProperties.Repaint)]
		public object DataSource 
		{
			get {return ListBox.DataSource;}
			set 
			{
				// Binding lives on the hidden list, so Items, DisplayMember and SelectedIndex all
				// read from that source.
				ListBox.DataSource = value;
			}
		}
		
		[Browsable(true)]
		[DefaultValue("")]
		[Category("Data")]
		public int MaxDropDownItem 
		{
			get {return m_MaxDropDownItem;}
			set	{m_MaxDropDownItem = value;}
		}


		[Browsable(false)]
		[Category("Behavior")]
		[Description("Gets or sets the RALVONOContextMenu associated with the control.")]
		[DefaultValue("")]
		public RALVONOContextMenu RALVONOContextMenu 
		{
			get {return m_ContextMenu;}
			set 
			{
				m_ContextMenu = value;
				// The same menu is also given to the text box, so right-click in the text area
				// shows it too.
				textbox.RALVONOContextMenu = value;
			}
		}	

		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable( false ),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ContextMenu ContextMenu
		{
			// This hides the standard ContextMenu property; the RALVONOContextMenu property is
			// used instead.
			get { return null; }
		}

		#endregion
	}
}
