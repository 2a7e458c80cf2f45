/*
 * A Windows Forms control that arranges a collection of toolbar buttons in a grid, sizes itself to
 * fit them, and paints a rounded, shadowed frame with divider lines. Events from the button
 * collection drive the layout: inserts and removals hook or unhook each button's mouse and click
 * handlers, then CheckNewSize grows the grid, RecalculateButtons places every button and picks its
 * corner shape, and ResizeToolBar re-fits the grid to the current width. Mouse down and up on a
 * button set a shared pressed-button state that OnPaint reads to draw a highlight. Mouse up also
 * unchecks other tri-state buttons and raises ButtonClick.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System;

using VelmeTro.Collections;
using VelmeTro.SubControls;
using VelmeTro.General;
using VelmeTro.Drawing;

namespace VelmeTro.GUI
{

	/// <summary>
	/// A class to create a specialized controlbox that auto arrange
	/// the added buttons based on the button size and columns/rows.
	/// </summary>
	[Designer(typeof(VelmeTro.SubControls.ToolBarControlDesigner)),
     ToolboxItem(true),
     ToolboxBitmap(typeof(RALVONOToolBar), "RALVONOToolBar.bmp")]
    public class RALVONOToolBar : Control
	{
		/// <summary>
		/// Event data passed to ButtonClick handlers. ButtonClick is a plain EventHandler, so
		/// handlers must cast e to this type to read Button.
		/// </summary>
		public class ToolBarBtnClickEventArgs : EventArgs
		{
			public ToolBarBtn	Button;
		}

		/// <summary>
		/// Occurs whenever a button in the toolbar is clicked by the user.
		/// </summary>
		[Category("Behavior"),
		Description("Occurs whenever a button in the toolbar is clicked by the user."),
		Browsable (true)]
		public event EventHandler						ButtonClick = null;

		#region Member Variables

		/// <summary>
		/// Pixel gap left after each button's width or height during layout. The divider lines in
		/// OnPaint use the same one-pixel step.
		/// </summary>
		private const int						m_nGap										= 1;

		// Mouse Events
		private bool								m_bMouseButtonDown						= false;
		/// <summary>
		/// Set on a button's MouseDown and cleared on its MouseUp. DrawSelection reads it only
		/// while m_bMouseButtonDown is true.
		/// </summary>
		private ToolBarBtn							m_SelectedButton						= null;

		/// <summary>
		/// Current grid size. CheckNewSize and ResizeToolBar both rewrite m_nRows and m_nColumns,
		/// so the values set through Rows and Columns can change as buttons are added.
		/// </summary>
		private ToolBarBtnCollection				m_Buttons								= null;
		private int									m_nRows									= 2;
		private int									m_nColumns								= 4;
		/// <summary>
		/// Column count at which CheckNewSize stops adding columns and adds rows instead.
		/// </summary>
		private int									m_nMaxColumnCount						= 4;

		private ToolBarBtnSize						m_ButtonSize							= ToolBarBtnSize.Regular;

		/// <summary>
		/// Pixel sizes that SetStyleSettings derives from m_ButtonSize. These defaults are the same
		/// as the Regular case.
		/// </summary>
		private int									m_nButtonRadius							= 15;
		private int									m_nButtonWidth							= 34;
		private int									m_nButtonHeight							= 31;

		private bool								m_bDarkShadow							= false;

		// ContextMenu
		private RALVONOContextMenu						m_ContextMenu							= null;
		#endregion

		/// <summary>
		/// Default constructor
		/// </summary>
		public RALVONOToolBar()
		{
			// The frame, shadow and divider lines all depend on the full client size, so every
			// resize repaints the whole control.
			this.ResizeRedraw = true;

			this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
			this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			
			// The same four collection handlers are swapped onto a new collection by the Buttons
			// setter.
			m_Buttons = new ToolBarBtnCollection();
			m_Buttons.Inserted += new CollectionWithEvents.CollectionChange(OnInsertedItem);
			m_Buttons.Removed += new CollectionWithEvents.CollectionChange(OnRemovedItem);
			m_Buttons.Removing += new CollectionWithEvents.CollectionChange(OnRemovingItem);
			m_Buttons.Cleared += new CollectionWithEvents.CollectionClear(OnClearedItems);

			BackColor = RALVONOColor.Black;
			ForeColor = RALVONOColor.White;

			// There are no buttons yet, so the control is set to the default 4-by-2 grid: 4*34+3+6
			// = 145 wide and 2*31+1+6 = 69 high.
			CheckNewSize();
		}

		protected void OnInsertedItem(int index, object sender)
		{
			ToolBarBtn newButton = m_Buttons[index];

			// The new button takes the toolbar's size before layout, so the widths that the layout
			// sums are already correct.
			newButton.BtnSize = ButtonSize;
			AttachButton(newButton);

			// CheckNewSize may first add a row or column, RecalculateButtons then places the
			// buttons, and ResizeToolBar re-fits the grid to the width.
			CheckNewSize();
			RecalculateButtons();	
			ResizeToolBar();
		}

		protected void OnRemovingItem(int index, object sender)
		{
			ToolBarBtn newButton = m_Buttons[index];

			// The button is taken out of the child controls so it is no longer painted or
			// hit-tested.
			this.Controls.Remove(newButton);

			// Handlers are detached before removal, while m_Buttons[index] still returns the button.
			DetachButton(newButton);
		}

		/// <summary>
		/// Hooks the three button events that feed selection painting and ButtonClick. DetachButton
		/// undoes exactly these.
		/// </summary>
		private void AttachButton(ToolBarBtn button)
		{
			button.Click += new EventHandler(toolbarbtn_Click);
			button.MouseDown += new MouseEventHandler(toolbarbtn_MouseDown);
			button.MouseUp += new MouseEventHandler(toolbarbtn_MouseUp);
		}

		/// <summary>
		/// Removing a freshly created delegate works because delegates compare equal by target
		/// and method.
		/// </summary>
		private void DetachButton(ToolBarBtn button)
		{
			button.Click -= new EventHandler(toolbarbtn_Click);
			button.MouseDown -= new MouseEventHandler(toolbarbtn_MouseDown);
			button.MouseUp -= new MouseEventHandler(toolbarbtn_MouseUp);
		}

		protected void OnRemovedItem(int index, object sender)
		{
			// CheckNewSize only ever grows the grid or keeps it. Any shrinking after a removal
			// comes from ResizeToolBar.
			CheckNewSize();
			RecalculateButtons();	
			ResizeToolBar();
		}

		protected void OnClearedItems()
		{
			// Walks the child controls rather than m_Buttons, and goes backwards so RemoveAt does
			// not shift indices still to be visited. Children that are not ToolBarBtn stay.
			for (int i = Controls.Count - 1; i >= 0; i--)
			{
				ToolBarBtn oldButton = Controls[i] as ToolBarBtn;
				if (oldButton != null)
				{
					DetachButton(oldButton);
					Controls.RemoveAt(i);
				}
			}

			CheckNewSize();
			RecalculateButtons();	
			// ResizeToolBar is not needed here, because with no buttons its width sum is -1 and it
			// returns at once.
			Invalidate();
		}
		
		#region Mouse Events

		private void toolbarbtn_Click(object sender, EventArgs e)
		{
			ToolBarBtn sendenBtn = (ToolBarBtn) sender;

			// MouseUp already raises ButtonClick for every button, so a PermanentClick button gets
			// a further event through this path.
			if (sendenBtn.PermanentClick)
			{
				SendButtonClickEvent(sendenBtn);
			}
		}

		private void toolbarbtn_MouseDown(object sender, MouseEventArgs e)
		{
			m_bMouseButtonDown = true;
			// Remembers the pressed button so the next paint draws its highlight.
			m_SelectedButton = (ToolBarBtn) sender;
			Invalidate();
		}
		
		private void toolbarbtn_MouseUp(object sender, MouseEventArgs e)
		{
			m_bMouseButtonDown = false;
			m_SelectedButton = null;
			Invalidate();

			// Other tri-state buttons are unchecked before ButtonClick fires, so handlers see the
			// final check states.
			CheckTriStateButtons((ToolBarBtn) sender);
			SendButtonClickEvent((ToolBarBtn) sender);
		}

		#endregion Mouse Events

		#region Implementation

        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            if (Parent != null)
            {
                // Matching the parent's BackColor makes the area outside the rounded frame blend
                // in, and it is also the fill for the shadow path.
                BackColor = Parent.BackColor;
            }
        }

        protected override void OnParentBackColorChanged(EventArgs e)
        {
            base.OnParentBackColorChanged(e);
            if (Parent != null)
            {
                BackColor = Parent.BackColor;
            }
        }


		protected override void OnPaint(PaintEventArgs e)
		{
			RALVONOColor ralvonoColor = new RALVONOColor(Enabled);
			Graphics g = e.Graphics;
			// The frame is inset 2 px on the left and top and 3 px on the right and bottom, which
			// leaves room for the bottom-right shadow.
			Rectangle workingRect = new Rectangle(ClientRectangle.X + 2, ClientRectangle.Y + 2, ClientRectangle.Width - 5, ClientRectangle.Height - 5);
			Brush clearBrush;
			GraphicsPath path;
			Shadow shadow;
		
			// fill background with backcolor
			clearBrush = new SolidBrush(BackColor);
			g.FillRectangle(clearBrush, ClientRectangle);
			clearBrush.Dispose();

			// shadow
			g.SmoothingMode = SmoothingMode.AntiAlias;
			// Drawn in BackColor, this path is not visible and serves only as the outline for the
			// Shadow. It is disposed right after.
			path = Draw.OutlinedRoundedRectangle(g,
				BackColor,
				BackColor,
				workingRect,
				new Size(m_nButtonRadius, m_nButtonRadius)); // need for shadow
			shadow = new Shadow(path, Shadow.ShadowStyle.BottomRight);
			shadow.Enabled = this.Enabled;
			// DarkShadow passes two fixed dark colors. Otherwise Shadow uses its own defaults.
			if (m_bDarkShadow)
				shadow.Render(g, Color.FromArgb(19, 19, 15), Color.FromArgb(10, 10, 8));
			else
				shadow.Render(g);
			shadow.Dispose();
			path.Dispose();

			// rounded outline
			Color blackBlueColor = ralvonoColor.GetBlackBlue();
			Color whiteColor = ralvonoColor.GetWhite();

			g.SmoothingMode = SmoothingMode.AntiAlias;
			Draw.OutlinedRoundedRectangle(g,
				blackBlueColor,
				whiteColor,
				workingRect,
				new Size(m_nButtonRadius, m_nButtonRadius), true);
			
			// horizontal and vertical lines
			int x = 3 + m_nButtonWidth;
			// Divider lines start one button past the 3 px margin and step a button plus one gap.
			// For Regular size and 4 columns, the vertical lines fall at x = 37, 72 and 107.
			int y = 3 + m_nButtonHeight;
			Pen p = new Pen(ralvonoColor.GetAgateGray());
			g.SmoothingMode = SmoothingMode.Default;
			// The loop draws m_nColumns-1 vertical lines, and the next one draws m_nRows-1
			// horizontal lines, one between each pair of cells.
			for(int i = 1; i < m_nColumns; i++)
			{
				g.DrawLine(p, x, 3, x, workingRect.Bottom - 1);
				x += m_nButtonWidth + 1;
			}

			for(int i = 1; i < m_nRows; i++)
			{
				g.DrawLine(p, 3, y, workingRect.Right - 1, y);
				y += m_nButtonHeight + 1;
			}

			// selection
			if (m_bMouseButtonDown)
				DrawSelection(g);

			// middleline
			foreach (ToolBarBtn button in m_Buttons)
			{
				// Only right-round and bottom-right-round buttons get this white 2 px trace along
				// the bottom-right corner: a short vertical line, a quarter arc of the button
				// radius, and a line along the bottom edge.
				if (button.GetBorder() == ToolBarBtnBorder.RightRound || button.GetBorder() == ToolBarBtnBorder.BottomRightRound)
				{
					int btnX = button.Location.X;
					int btnY = button.Location.Y;
					Pen greyPen = new Pen(Color.White, 2f);
					Rectangle middleRect = new Rectangle(btnX, btnY, button.Width - 1, button.Height - 1);

					g.SmoothingMode = SmoothingMode.Default;
					g.DrawLine(greyPen, middleRect.Right, middleRect.Bottom - m_nButtonRadius, middleRect.Right, middleRect.Bottom - m_nButtonRadius / 2);
					g.DrawArc(greyPen, middleRect.Right - m_nButtonRadius, middleRect.Bottom - m_nButtonRadius, m_nButtonRadius + 1, m_nButtonRadius + 1, 0, 90);
					g.DrawLine(greyPen, middleRect.Right - m_nButtonRadius / 2, middleRect.Bottom, middleRect.Left, middleRect.Bottom);
				}
			}
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);

			// With buttons present, the grid is re-fitted to the new size and the buttons are
			// placed again. An empty toolbar is held at the size its grid dimensions give, the
			// same formula CheckNewSize uses.
			if (m_Buttons.Count > 0)
			{
				ResizeToolBar();
				RecalculateButtons();	
			}
			else
			{
				int width = m_nColumns * m_nButtonWidth + (m_nColumns - 1) + 6;
				int height = m_nRows * m_nButtonHeight + (m_nRows - 1) + 6;

				if (Size.Width != width || Size.Height != height)
					Size = new Size(width, height);
			}
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp (e);
			
			// Fires only for right clicks on the toolbar's own surface, not on its child buttons.
			// The menu opens at the cursor.
			if (e.Button == MouseButtons.Right && m_ContextMenu != null)
				m_ContextMenu.Show(this, new Point(e.X, e.Y));
		}
		
		#endregion
		#region Private Functions

		/// <summary>
		/// Gets the bounding rectangle of a button at the specified index
		/// in relation to the ClientRectangle of this control.
		/// </summary>
		/// <param name="nIndex">The index of the Button in <see cref="Buttons"/>.</param>
		/// <returns>The bounding rectangle of button at the specified index.</returns>
		public Rectangle GetRectOfButton(int nIndex)
		{
			// An index out of range yields an empty rectangle instead of an exception.
			if (nIndex < 0 || nIndex >= m_Buttons.Count)
				return (new Rectangle(0, 0, 0, 0));

			ToolBarBtn button = m_Buttons[nIndex];

			return (new Rectangle(button.Location, button.Size));
		}

		protected void DrawSelection(Graphics	g)
		{
			if (m_SelectedButton != null)
			{
				// The highlight starts 1 px above and left of the button so it reaches past the
				// button's edge.
				int x = m_SelectedButton.Location.X - 1;
				int y = m_SelectedButton.Location.Y - 1;

				switch(m_SelectedButton.GetBorder())
				{
					// Rectangle buttons get a 1 px white outline. Every rounded border fills a
					// white shape 2 px taller than the button, with the same corners rounded as
					// the button itself.
					case ToolBarBtnBorder.Rectangle:
					{
						Rectangle rect = new Rectangle(x, y, m_SelectedButton.Width + 1, m_SelectedButton.Height + 1);
						g.DrawRectangle(new Pen(RALVONOColor.White), rect);
						break;
					}
					case ToolBarBtnBorder.Round:
					{
						Rectangle rect = new Rectangle(x, y, m_SelectedButton.Width + 1, m_SelectedButton.Height + 2);
						g.SmoothingMode = SmoothingMode.Default;
						Draw.FillRoundedRectangle(g, RALVONOColor.White, rect, new Size(m_nButtonRadius, m_nButtonRadius));
						break;
					}
					case ToolBarBtnBorder.TopRound:
					{
						Rectangle rect = new Rectangle(x, y, m_SelectedButton.Width + 1, m_SelectedButton.Height + 2);
						g.SmoothingMode = SmoothingMode.Default;
						Draw.SpecialFillRoundedRect(g, RALVONOColor.White, rect, 
							new Size(m_nButtonRadius, m_nButtonRadius), RoundedCorner.Top);
						break;
					}
					case ToolBarBtnBorder.BottomRound:
					{
						Rectangle rect = new Rectangle(x, y, m_SelectedButton.Width + 1, m_SelectedButton.Height + 2);
						g.SmoothingMode = SmoothingMode.Default;
						Draw.SpecialFillRoundedRect(g, RALVONOColor.White, rect, 
							new Size(m_nButtonRadius, m_nButtonRadius), RoundedCorner.Bottom);
						break;
					}
					case ToolBarBtnBorder.LeftRound:
					{
						Rectangle rect = new Rectangle(x, y, m_SelectedButton.Width + 1, m_SelectedButton.Height + 2);
						g.SmoothingMode = SmoothingMode.Default;
						Draw.SpecialFillRoundedRect(g, RALVONOColor.White, rect, 
							new Size(m_nButtonRadius, m_nButtonRadius), RoundedCorner.Left);
						break;
					}
					case ToolBarBtnBorder.RightRound:
					{
						Rectangle rect = new Rectangle(x, y, m_SelectedButton.Width + 1, m_SelectedButton.Height + 2);
						g.SmoothingMode = SmoothingMode.Default;
						Draw.SpecialFillRoundedRect(g, RALVONOColor.White, rect, 
							new Size(m_nButtonRadius, m_nButtonRadius), RoundedCorner.Right);
						break;
					}
					case ToolBarBtnBorder.TopLeftRound:
					{
						Rectangle rect = new Rectangle(x, y, m_SelectedButton.Width + 1, m_SelectedButton.Height + 2);
						g.SmoothingMode = SmoothingMode.Default;
						Draw.SpecialFillRoundedRect(g, RALVONOColor.White, rect, 
							new Size(m_nButtonRadius, m_nButtonRadius), RoundedCorner.TopLeft);
						break;
					}
					case ToolBarBtnBorder.TopRightRound:
					{
						Rectangle rect = new Rectangle(x, y, m_SelectedButton.Width + 1, m_SelectedButton.Height + 2);
						g.SmoothingMode = SmoothingMode.Default;
						Draw.SpecialFillRoundedRect(g, RALVONOColor.White, rect, 
							new Size(m_nButtonRadius, m_nButtonRadius), RoundedCorner.TopRight);
						break;
					}
					case ToolBarBtnBorder.BottomLeftRound:
					{
						Rectangle rect = new Rectangle(x, y, m_SelectedButton.Width + 1, m_SelectedButton.Height + 2);
						g.SmoothingMode = SmoothingMode.Default;
						Draw.SpecialFillRoundedRect(g, RALVONOColor.White, rect, 
							new Size(m_nButtonRadius, m_nButtonRadius), RoundedCorner.BottomLeft);
						break;
					}
					case ToolBarBtnBorder.BottomRightRound:
					{
						Rectangle rect = new Rectangle(x, y, m_SelectedButton.Width + 1, m_SelectedButton.Height + 2);
						g.SmoothingMode = SmoothingMode.Default;
						Draw.SpecialFillRoundedRect(g, RALVONOColor.White, rect, 
							new Size(m_nButtonRadius, m_nButtonRadius), RoundedCorner.BottomRight);
						break;
					}
					// Border values without a case draw no highlight.
					default:
						break;
				}
			}
		}
		
		/// <summary>
		/// Checks if a TriState Button is pressed.
		/// </summary>
		/// <param name="btn">The button pressed.</param>
		protected void CheckTriStateButtons(ToolBarBtn btn)
		{
			// Only a tri-state button that ends up checked unchecks the other tri-state buttons,
			// which makes them act like a radio group. Unchecking leaves the others alone.
			if (btn.Style == ToolBarBtnStyle.TriStateButton)
			{
				foreach(ToolBarBtn button in m_Buttons)
				{
					if (button.Style == ToolBarBtnStyle.TriStateButton)
						if (btn != button)
							if (btn.CheckState)
								button.CheckState = false;
				}
			}
		}
		
		/// <summary>
		/// Automatically resizes the toolbar to fit the correct
		/// number of rows and columns.
		/// </summary>
		protected void ResizeToolBar()
		{
			// The surface size is captured once, so all the checks below compare against the size
			// the control had on entry, even after Size is reassigned.
			int widthSurface = Size.Width;
			int heightSurface = Size.Height;

			int widthRow = 0;
			int heightColumn = 0;

			int heightButton = 0;
			int widthButton = 0;

			foreach (ToolBarBtn button in m_Buttons)
			{
				// The width and height sums assume a single row and a single column. heightButton
				// and widthButton take the last button's size plus gap, so they assume all buttons
				// share one size.
				widthRow += button.Size.Width + m_nGap;
				heightColumn += button.Size.Height + m_nGap;
				heightButton = button.Size.Height + m_nGap;
				widthButton = button.Size.Width + m_nGap;
			}
		
			// Drops the trailing gap. Three Regular buttons give widthRow = 3*35-1 = 104.
			widthRow -= m_nGap;
			heightColumn -= m_nGap;
			
			if (widthRow <= 0)
				return;

			// if width has bigger free space than the complete row
			// put all buttons in one row (auto growing on demand) 
			if (widthSurface > widthRow + 6)
			{
				Size = new Size(widthRow + 6, heightButton + 6);	
				m_nRows = 1;
				m_nColumns = m_Buttons.Count;
			}
			else
			// if width is smaller than the complete row
			if (widthSurface < widthRow + 6)
			{
				// how many buttons we can place in one row
				int buttonsInOneRow = widthSurface / widthButton;
				if (buttonsInOneRow >= 1)
				{
					// how many rows we have in sum
					int rows = m_Buttons.Count / buttonsInOneRow;

					// check if we have more buttons to show in the last row
					int buttonsInOneColumn = m_Buttons.Count % buttonsInOneRow;
					if (buttonsInOneColumn > 0)
						rows++;

					// resize control
					this.Size = new Size(widthButton * buttonsInOneRow + 5,
						heightButton * rows + 5);

					// resize toolbar
					m_nRows = rows;
					m_nColumns = buttonsInOneRow;
				}
			}

			// If needed, auto growing of one row to show all buttons without a scrollbar.
			if (widthSurface == widthRow + 6 && heightSurface != heightButton + 5)
			{
				Size = new Size(widthRow + 6, heightButton + 5);
				m_nRows = 1;
				m_nColumns = m_Buttons.Count;
			}
	
			// If needed, auto growing of one column to show all buttons without a scrollbar.
			if (heightSurface == heightColumn + 6 && widthSurface < widthButton + 5)
			{
				Size = new Size(widthButton + 4, heightColumn + 5);
				m_nRows = m_Buttons.Count;
				m_nColumns = 1;
			}
		}

		/// <summary>
		/// Automatically calculates the width and height based on the 
		/// button width/height and number of rows/columns. This is done
		/// to display ALL buttons in the toolbar.
		/// </summary>
		protected void CheckNewSize()
		{
			// The size follows from grid cells plus one-pixel gaps plus a 6 px frame: for example
			// 4 columns of 34 give 136+3+6 = 145.
			int width = m_nColumns * m_nButtonWidth + (m_nColumns - 1) + 6;
			int height = m_nRows * m_nButtonHeight + (m_nRows - 1) + 6;

			if (m_Buttons.Count == 0)
			{
				if (Size.Width != width || Size.Height != height)
					Size = new Size(width, height);
			}
			else
			{
				// The division is done in integers before the conversion to double, so maxItems is
				// below 1 only when there are fewer cells than buttons. A 2x4 grid with 9 buttons
				// gives 8/9 = 0 and grows.
				double maxItems = m_nRows * m_nColumns / m_Buttons.Count;
				if (maxItems < 1)
				{
					// The grid grows by one step per call, a row once the column cap is reached
					// and otherwise a column. A 2x4 grid at a cap of 4 becomes 3 rows and 3*31+2+6
					// = 101 high. Changing Size raises OnResize, which re-runs the layout.
					if (m_nColumns >= m_nMaxColumnCount)
					{
						int rows = m_nRows + 1;
						height = rows * m_nButtonHeight + (rows - 1) + 6;

						if (this.Size.Width != width || this.Size.Height != height)
							this.Size = new Size(width, height);

						m_nRows = rows;
					}
					else
					{
						int columns = m_nColumns + 1;
						width = columns * m_nButtonWidth + (columns - 1) + 6;

						if (this.Size.Width != width || this.Size.Height != height)
							this.Size = new Size(width, height);

						m_nColumns = columns;
					}
				}
				else
				{
					if (Size.Width != width || Size.Height != height)
						Size = new Size(width, height);
				}
			}
		}

		/// <summary>
		/// Recalculates the position and border of the buttons when resizing is needed or
		/// number of buttons was changed.
		/// </summary>
		protected void RecalculateButtons()
		{
			// Recalc Button Positions
			int actualX = 3;
			// Buttons are placed left to right from (3,3) and wrap once the next x passes
			// Size.Width-6. At width 145 with Regular buttons, x after four buttons is 143 > 139,
			// so the fifth starts a new row.
			int actualY = 3;
			int actualRow = 0;
			int actualColumn = 0;

			foreach (ToolBarBtn button in m_Buttons)
			{
				// Setting Parent makes the button a child control. This is how inserted buttons
				// become visible.
				button.Parent = this;
				button.Location = new Point(actualX, actualY);
				// The row and column counters decide the corner shape, so the placement and the
				// border always agree.
				button.SetButtonBorder(GetButtonBorder(actualRow, actualColumn));

				actualX += button.Size.Width + m_nGap;
				actualColumn++;

				if (actualX > Size.Width - 6)
				{
					actualX = 3;
					actualY += button.Size.Height + m_nGap;
					actualColumn = 0;
					actualRow++;
				}
			}
		}

		/// <summary>
		/// Gets the border of a single button based on the passed row and column 
		/// and on the number of rows and columns of the toolbar.
		/// </summary>
		/// <param name="nRow">The row of the button.</param>
		/// <param name="nCol">The column of the button.</param>
		/// <returns>The border value for the button.</returns>
		protected ToolBarBtnBorder GetButtonBorder(int nRow, int nCol)
		{
			// The checks run in order, and a later match overrides an earlier one. Only corner
			// cells of the grid become rounded. In a 2x4 grid these are (0,0), (0,3), (1,0) and
			// (1,3), which get TopLeft, TopRight, BottomLeft and BottomRight.
			ToolBarBtnBorder border = ToolBarBtnBorder.Rectangle;

			if (this.m_nRows == 1 && this.m_nColumns == 1)
				border = ToolBarBtnBorder.Round;

			if (this.m_nRows > 1 && this.m_nColumns == 1 && nRow == 0 && nCol == 0)
				border = ToolBarBtnBorder.TopRound;

			// The last row is taken from m_nRows, not from how many buttons there are, so a partly
			// filled last row may have no button in its rounded corner.
			if (this.m_nRows > 1 && this.m_nColumns == 1 && nRow == this.m_nRows - 1 && nCol == 0)
				border = ToolBarBtnBorder.BottomRound;

			if (this.m_nRows == 1 && this.m_nColumns > 1 && nRow == 0 && nCol == 0)
				border = ToolBarBtnBorder.LeftRound;

			if (this.m_nRows == 1 && this.m_nColumns > 1 && nRow == 0 && nCol == this.m_nColumns - 1)
				border = ToolBarBtnBorder.RightRound;

			if (this.m_nRows > 1 && this.m_nColumns > 1 && nRow == 0 && nCol == 0)
				border = ToolBarBtnBorder.TopLeftRound;

			if (this.m_nRows > 1 && this.m_nColumns > 1 && nRow == 0 && nCol == this.m_nColumns - 1)
				border = ToolBarBtnBorder.TopRightRound;

			if (this.m_nRows > 1 && this.m_nColumns > 1 && nRow == this.m_nRows - 1 && nCol == 0)
				border = ToolBarBtnBorder.BottomLeftRound;

			if (this.m_nRows > 1 && this.m_nColumns > 1 && nRow == this.m_nRows - 1 && nCol == this.m_nColumns - 1)
				border = ToolBarBtnBorder.BottomRightRound;

			return border;
		}

		protected void SendButtonClickEvent(ToolBarBtn btn)
		{
			// Does nothing when no handler is subscribed.
			if (ButtonClick != null)
			{
				ToolBarBtnClickEventArgs e = new ToolBarBtnClickEventArgs();
				
				e.Button = btn;
		
				ButtonClick(this, e);
			}
		}

		private void SetStyleSettings()
		{
			// Maps the size enum to pixel dimensions. A value without a case keeps the previous
			// dimensions but is still pushed to every button below.
			switch (m_ButtonSize)
			{
				case ToolBarBtnSize.Small:
					m_nButtonWidth = 18;
					m_nButtonHeight = 16;
					m_nButtonRadius = 5;

					break;
				case ToolBarBtnSize.Regular:
					m_nButtonWidth = 34;
					m_nButtonHeight = 31;
					m_nButtonRadius = 15;

					break;
				case ToolBarBtnSize.Middle:
					m_nButtonWidth = 25;
					m_nButtonHeight = 24;
					m_nButtonRadius = 12;

					break;
				default:
					break;
			}

			foreach (ToolBarBtn button in m_Buttons)
			{
				button.BtnSize = m_ButtonSize;
			}
		}

		#endregion

		#region properties 

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        new public int TabIndex
        {
            // Hidden from the designer and from code completion. It has only a getter, so the
            // index cannot be set through this type.
            get { return 1000; }
       }


        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        new public bool TabStop
        {
            // Always reports false. Because there is no setter, TabStop cannot be set through this
            // type.
            get { return false; }
        }


		/// <summary>
		/// Hide ContextMenu
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		new public System.Windows.Forms.ContextMenu ContextMenu
		{
			get
			{
				// The toolbar shows RALVONOContextMenu instead, from OnMouseUp.
				return null;
			}
		}

		[Category("Behavior"),
		Description("The collection of toolbar buttons that make up this toolbar."),
		Browsable (true),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ToolBarBtnCollection Buttons
		{
			get
			{
				return m_Buttons;
			}
			set
			{
				// The old collection is unhooked first so that it no longer drives this toolbar's
				// layout.
				m_Buttons.Inserted -= new CollectionWithEvents.CollectionChange(OnInsertedItem);
				m_Buttons.Removed -= new CollectionWithEvents.CollectionChange(OnRemovedItem);
				m_Buttons.Removing -= new CollectionWithEvents.CollectionChange(OnRemovingItem);
				m_Buttons.Cleared -= new CollectionWithEvents.CollectionClear(OnClearedItems);

				this.m_Buttons = value;

				m_Buttons.Inserted += new CollectionWithEvents.CollectionChange(OnInsertedItem);
				m_Buttons.Removed += new CollectionWithEvents.CollectionChange(OnRemovedItem);
				m_Buttons.Removing += new CollectionWithEvents.CollectionChange(OnRemovingItem);
				m_Buttons.Cleared += new CollectionWithEvents.CollectionClear(OnClearedItems);

				foreach (ToolBarBtn button in m_Buttons)
				{
					// Detaching before attaching leaves each handler hooked exactly once, even for
					// buttons that were already attached.
					DetachButton(button);
					AttachButton(button);
				}

				CheckNewSize();
				RecalculateButtons();	
				Invalidate();
			}
		}

		[Browsable(true),
		Description("The number of rows which contain the buttons."),
		Category("Behavior")]
		public int Rows
		{
			get
			{
				return m_nRows;
			}
			set
			{
				// Only real changes trigger a relayout. CheckNewSize may still grow the count if
				// the grid holds fewer cells than there are buttons.
				if (m_nRows != value)
				{
					m_nRows = value;
					CheckNewSize();
					RecalculateButtons();
					Invalidate();
				}
			}
		}

		[Browsable(true),
		Description("The maximum number of columns will be restricted to the given value."),
		Category("Behavior")]
		public int MaxColumnCount
		{
			get
			{
				return m_nMaxColumnCount;
			}
			set
			{
				if (m_nMaxColumnCount != value)
				{
					// Read only by CheckNewSize when it has to add a row or a column.
					m_nMaxColumnCount = value;
					CheckNewSize();
					RecalculateButtons();
					Invalidate();
				}
			}
		}


		[Browsable(true),
		Description("The number of columns which contain the buttons."),
		Category("Behavior")]
		public int Columns
		{
			get
			{
				return m_nColumns;
			}
			set
			{
				if (m_nColumns != value)
				{
					m_nColumns = value;
					CheckNewSize();
					RecalculateButtons();
					Invalidate();
				}
			}
		}

		[Browsable(true),
		Description("Allows the shadow of the control or not."),
		Category("Behavior")]
		public bool DarkShadow
		{
			get
			{
				return m_bDarkShadow;
			}
			set
			{
				m_bDarkShadow = value;
				// Update forces the repaint to happen now rather than when the message queue gets
				// to it.
				this.Invalidate();
				this.Update();
			}
		}

		[Browsable(true),
		Description("The number of columns which contain the buttons."),
		Category("Behavior")]
		public ToolBarBtnSize ButtonSize
		{
			get
			{
				return m_ButtonSize;
			}
			set
			{
				if (m_ButtonSize != value)
				{
					m_ButtonSize = value;
					// The pixel dimensions have to change before CheckNewSize, which computes the
					// control size from them.
					SetStyleSettings();

					CheckNewSize();
					RecalculateButtons();
					Invalidate();
				}
			}
		}


		/// <summary>
		/// Gets or sets the RALVONOContextMenu associated with the control.
		/// </summary>
		[
			DefaultValue(""),
			Category("Behavior"),
			Browsable(false),
			Description("Gets or sets the RALVONOContextMenu associated with the control.")
		]
		public RALVONOContextMenu RALVONOContextMenu
		{
			get
			{
				return m_ContextMenu;
			}
			set
			{
				// Stored only. OnMouseUp shows it on a right click.
				m_ContextMenu = value;
			}
		}

		#endregion
	}
}
