/*
 * Draws a custom top-aligned tab strip: equal-width tabs with rounded outer corners, a coral bar
 * on the selected tab, a hover underline, and an optional "+" button after the last tab. OnPaint
 * first calls CalculateTabs, which splits the client width evenly among the tabs and sets
 * ItemSize. It then hands each tab rectangle to DrawActiveTab or DrawNormalTab. The mouse handlers
 * share m_nMouseOver and m_rAdditionalButton with painting. OnPaint rebuilds the button rectangle
 * on every paint, and the handlers hit-test against it. Clicks raise AdditionalButtonClicked, and
 * a press inside a tab raises BeforeSelectedIndexChanged before the base class changes the
 * selection.
 */
#region Using directives

using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Drawing2D;
using VelmeTro.Win32;
using VelmeTro.General;
using VelmeTro.Drawing;

#endregion


namespace VelmeTro.GUI
{
	[ToolboxBitmap(typeof(RALVONOTabControl), "RALVONOTabControl.bmp")]
	[ToolboxItem(true)]
	public class RALVONOTabControl : TabControl
	{
		#region Member Variables
    /// <summary>
    /// The item height of the tab.
    /// </summary>
    private int m_nItemHeight = 31;

    /// <summary>
    /// Colour painted behind the rounded shapes so their corners blend into the parent; it is
    /// Transparent until a parent is set, then follows the parent's BackColor.
    /// </summary>
    private Color m_BackColor;

    /// <summary>
    /// Index of the tab under the pointer or last pressed; -1 means none, including when the
    /// pointer is over the additional button.
    /// </summary>
    private int m_nMouseOver = -1;

    /// <summary>
    /// Whether the "+" button is drawn after the last tab; when true, CalculateTabs reserves 33 px
    /// for it and the draw methods count it as an extra tab.
    /// </summary>
    private bool m_bAdditionalButton = false;
    /// <summary>
    /// True between a left press on the button and the next mouse up; the "+" is then painted
    /// white, and the last-slot background in DrawNormalTab is painted coral red.
    /// </summary>
    private bool m_bAdditionalButtonMouseDown = false;
    /// <summary>
    /// Hit area of the "+" button, set during OnPaint, so mouse tests only match a button that was
    /// drawn in the last paint.
    /// </summary>
    private Rectangle m_rAdditionalButton;
    private bool m_bEnableAdditionalButton = true;

    /// <summary>
    /// Menu shown at the pointer on a right-button mouse up; null shows nothing.
    /// </summary>
    private RALVONOContextMenu m_ContextMenu;

    private System.ComponentModel.Component components;
		#endregion
    #region Events
    /// <summary>
    /// Event fired when the additional button was clicked.
    /// </summary>
    [Browsable(true)]
    [Description("Event fired when the additional button was clicked.")]
    [Category("Action")]
    public event System.EventHandler AdditionalButtonClicked;

    /// <summary>
    /// Event fired before the selected index changed event was raised.
    /// </summary>
    [Browsable(true)]
    [Description("Event fired before the selected index changed event was raised.")]
    [Category("Behavior")]
    public event System.EventHandler BeforeSelectedIndexChanged;	
	#endregion
    #region Constructor and Destructor

    public RALVONOTabControl()
		{
      this.ResizeRedraw = true;

      // UserPaint with AllPaintingInWmPaint makes OnPaint responsible for the whole surface, and
      // double buffering keeps the layered fills from flickering.
      this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
      this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);

      this.Font = FontHelper.GetUnivers57Font(15.0F, FontStyle.Regular);

      m_BackColor = Color.Transparent;

      // Fixed size mode is what makes TabControl apply ItemSize.Width to every tab, which
      // CalculateTabs relies on.
      this.SizeMode = TabSizeMode.Fixed;
      // The width here is provisional; CalculateTabs replaces it with the per-tab share before
      // each paint.
      this.ItemSize = new Size(this.ClientRectangle.Width, m_nItemHeight);

      this.FontChanged += new EventHandler(RALVONOTabControl_FontChanged);
		}
	
    private void RALVONOTabControl_FontChanged(object sender, EventArgs e)
    {
    }

    protected override void Dispose( bool disposing )
    {
      if( disposing )
      {
        if(components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose( disposing );
    }
    #endregion
    #region Event handling

    /// <summary>
    /// Picks up the new parent's background so tab corners match it.
    /// </summary>
    protected override void OnParentChanged(EventArgs e)
    {
      base.OnParentChanged (e);

      if (this.Parent != null)
      {
        m_BackColor = this.Parent.BackColor;
      }
    }

    protected override void OnParentBackColorChanged(EventArgs e)
    {
      base.OnParentBackColorChanged (e);

      if (this.Parent != null)
      {
        m_BackColor = this.Parent.BackColor;
      }
    }

    /// <summary>
    /// Occurs when control is drawn.
    /// </summary>
    /// <param name="e"></param>
    protected override void OnPaint(PaintEventArgs e)
    {
      // Layers from back to front: the parent colour over the whole client area, then a rounded
      // agate-gray panel, then the tab strip band repainted in the parent colour, then the tabs
      // and their text.
      base.OnPaint (e);

      RALVONOColor ralvonoColor = new RALVONOColor(this.Enabled);

      // Widths are recomputed on every paint, so resizing or toggling AdditionalButton takes
      // effect here without a separate layout step.
      CalculateTabs();

      Graphics g = e.Graphics;

      Brush bBack = new SolidBrush(m_BackColor);
      g.FillRectangle(bBack, this.ClientRectangle);

      Draw.FillRoundedRectangle(e.Graphics, ralvonoColor.GetAgateGray(), this.ClientRectangle, new Size(25, 25), true);      


      // Draw all tabs (and not the full-width tab in the back).
      if (this.TabCount > 0)
      {
        g.SmoothingMode = SmoothingMode.Default;
        // Only the top ItemSize.Height band is cleared, so the rounded panel stays visible below
        // the tabs as the page area.
        g.FillRectangle(bBack, this.ClientRectangle.X,  this.ClientRectangle.Y, this.ClientRectangle.Width, this.ItemSize.Height);
      }

      for (int i = 0; i < this.TabCount; i++)
      {
        if (this.SelectedIndex == i)
        {
          DrawActiveTab(g, this.GetTabRect(i), i);
        }
        else
        {
          DrawNormalTab(g, this.GetTabRect(i), i);
        }

        FontHelper.ApplyTextHints(g);

        // A tab whose whole text is this one character is drawn in 10-point Tahoma instead of the
        // control font.
        if (this.TabPages[i].Text.Length == 1 && this.TabPages[i].Text == "λ")
        {
          using (Font fHand = new Font("Tahoma", 10))
          {
            Draw.CenterString(g, TabPages[i].Text, ralvonoColor.GetColor(this.ForeColor), fHand, this.GetTabRect(i));
          }
        }
        else
        {
          // clone the font
          Draw.CenterString(g, TabPages[i].Text, ralvonoColor.GetColor(this.ForeColor), (Font) this.Font.Clone(), this.GetTabRect(i));
        }
      }

      // Cleared first so a hidden button or an empty tab list leaves no stale hit area for the
      // mouse handlers.
      m_rAdditionalButton = Rectangle.Empty;

      // If the additional tab should be shown.
      if (m_bAdditionalButton && this.TabCount > 0)
      {
        Rectangle rLastTab = this.GetTabRect(this.TabCount - 1);
        // The button slot is 30 px wide, which with the 3 px tab gap matches the 33 px
        // CalculateTabs reserves.
        Rectangle rButton = new Rectangle(rLastTab.Right, rLastTab.Y, 30, rLastTab.Height);
        // Passing TabCount as the index makes DrawNormalTab treat the button as the last slot,
        // giving it the rounded top-right corner.
        this.DrawNormalTab(g, rButton, this.TabCount);
        // The hit area runs from the slot's left edge to the client's right edge, so any leftover
        // width from integer division is clickable too.
        m_rAdditionalButton = new Rectangle(rButton.X, rButton.Y, this.ClientRectangle.Right - rButton.X, rButton.Height);

        FontHelper.ApplyTextHints(g);

        // Draw the "+"...
        Color tmpForeColor = ralvonoColor.GetColor(this.ForeColor);
        if (m_bAdditionalButtonMouseDown)
        {
          tmpForeColor = ralvonoColor.GetWhite();  
        }
        // Checked after the pressed state, so a disabled button keeps the dim colour even while
        // pressed.
        if (!m_bEnableAdditionalButton)
        {
          tmpForeColor = RALVONOColor.T_10;
        }
        Draw.CenterString(g, "+", tmpForeColor, FontHelper.GetUniversB67Font(12.0F, FontStyle.Regular), m_rAdditionalButton);
      }

      bBack.Dispose();
    }

		#region Mouse handling

    protected override void OnMouseMove(MouseEventArgs e)
    {
      base.OnMouseMove (e);

      bool bMouseIn = false;
      int nFormerIndex = m_nMouseOver;

      // Every tab is tested; tab rectangles do not overlap, so at most one index is recorded.
      for (int i = 0; i < this.TabCount; i++)
      {
        if(this.GetTabRect(i).Contains(e.X, e.Y))
        {
          System.Windows.Forms.Cursor.Current = Cursors.Hand;
          m_nMouseOver = i;
          bMouseIn = true;
        }
      }

      // Test the button.
      if (m_rAdditionalButton.Contains(e.X, e.Y) && m_bEnableAdditionalButton)
      {
        System.Windows.Forms.Cursor.Current = Cursors.Hand;
        m_nMouseOver = -1;
        bMouseIn = true;
      }

      if (bMouseIn)
      { 
        // Repaints only when the hovered index changes, to avoid redrawing on every move within
        // the same tab.
        if (m_nMouseOver != nFormerIndex)
        {
          this.Invalidate();
        }
      }
      else
      {
        // Outside every tab and the button, hover is cleared and the control repaints on each such
        // move.
        m_nMouseOver = -1;
        this.Invalidate();
      }
    }

    protected override void OnMouseLeave(EventArgs e)
    {
      base.OnMouseLeave (e);

      System.Windows.Forms.Cursor.Current = Cursors.Default;
      m_nMouseOver = -1;
      this.Invalidate();
    }

    /// <summary>
    /// Occurs when the mouse button is reset.
    /// </summary>
    /// <param name="e"></param>
    protected override void OnMouseUp(MouseEventArgs e)
    {
      base.OnMouseUp(e);

      // Cleared for every button release, even outside the "+", so the pressed look never sticks.
      m_bAdditionalButtonMouseDown = false;

      // If a left button mouseup occurred
      if (e.Button == MouseButtons.Left)
      {
        // It occurs in the additional button, fire the clicked event.
        if (m_rAdditionalButton.Contains(e.X, e.Y) && m_bEnableAdditionalButton)
        {
          System.Windows.Forms.Cursor.Current = Cursors.Hand;
          this.SendAdditionalButtonClickedEvent();

          // Invalidate plus Update repaints the button at once, so it loses the pressed colour
          // before this handler returns.
          this.Invalidate(m_rAdditionalButton); // Needed to repaint the button after the mouse button was released.
          this.Update();
        }
      }

      // If the right mouse button sends a mouseup event.
      if (e.Button == MouseButtons.Right)
      {
        if(this.m_ContextMenu != null)
        {
          this.m_ContextMenu.Show(this, new Point(e.X, e.Y));
        }
      }
    }


    protected override void OnMouseDown(MouseEventArgs e)
    {
      // Update the local member variable for the active tab
      // in case the mouse down event occured inside the clients rectangle.
      bool bMouseIn = false;
      // BeforeSelectedIndexChanged is raised for a press with any mouse button inside a tab, even
      // on the tab that is already selected.
      for (int i = 0; i < this.TabCount; i++)
      {
        if(this.GetTabRect(i).Contains(e.X, e.Y))
        {
          m_nMouseOver = i;
          bMouseIn = true;

          // send the event before setting the selected index and thus firing the event.
          this.SendBeforeSelectedIndexChangedEvent();
        }
      }

      // The base call comes after the event so handlers see the old SelectedIndex.
      base.OnMouseDown(e);

      // If a left button mousedown occurred
      if (e.Button == MouseButtons.Left && m_rAdditionalButton.Contains(e.X, e.Y) && m_bEnableAdditionalButton)
      {
        System.Windows.Forms.Cursor.Current = Cursors.Hand;
        m_bAdditionalButtonMouseDown = true;
        this.Invalidate(m_rAdditionalButton); // Needed to repaint the button after the mouse button was pressed.
        this.Update();
      }

      // A press outside all tabs makes ClickedIndex report -1.
      if (!bMouseIn)
      {
        m_nMouseOver = -1;  
      }
    }
  
    /// <summary>
    /// Adding a TabPage arrives here as a control addition; every page is recoloured, not only the
    /// new one, and the tab widths are recomputed for the new count.
    /// </summary>
    protected override void OnControlAdded(ControlEventArgs e)
    {
      base.OnControlAdded (e);

      RALVONOColor ralvonoColor = new RALVONOColor(this.Enabled);

      // Apply the back color for the current theme to all tabs
      for (int i = 0; i < this.TabCount; i++)
      {
        TabPage page = this.TabPages[i];
        page.BackColor = ralvonoColor.GetAgateGray();
      }

      this.CalculateTabs();
      this.Invalidate();
    }

    /// <summary>
    /// Removing a page changes the tab count, so widths are recomputed and the strip repainted.
    /// </summary>
    protected override void OnControlRemoved(ControlEventArgs e)
    {
      base.OnControlRemoved (e);

      this.CalculateTabs();
      this.Invalidate();
    }

    protected override void OnSelectedIndexChanged(EventArgs e)
    {
      base.OnSelectedIndexChanged (e);
      this.Invalidate();
    }

    /// <summary>
    /// Applies the same page colouring as OnControlAdded once the window exists, for pages added
    /// before the handle.
    /// </summary>
    protected override void OnHandleCreated(EventArgs e)
    {
      base.OnHandleCreated (e);

      RALVONOColor ralvonoColor = new RALVONOColor(this.Enabled);

      // Apply the back color for the current theme to all tabs
      for (int i = 0; i < this.TabCount; i++)
      {
        TabPage page = TabPages[i];
        page.BackColor = ralvonoColor.GetAgateGray();
      }

      this.CalculateTabs();
    }
  
    /// <summary>
    /// Only the selected page is recoloured for the new Enabled state, and this happens before the
    /// base handler runs.
    /// </summary>
    protected override void OnEnabledChanged(EventArgs e)
    {
      RALVONOColor ralvonoColor = new RALVONOColor(this.Enabled);

      // Apply the back color for the current theme to the current tab
      if (this.SelectedTab != null)
      {
        this.SelectedTab.BackColor = ralvonoColor.GetAgateGray();
      }

      base.OnEnabledChanged (e);
    }
    #endregion
    #region Windows messages

    /// <summary>
    /// After normal processing, every WM_NCHITTEST result is replaced with the client-area hit
    /// code, so the whole control is treated as client area.
    /// </summary>
    protected override void WndProc(ref System.Windows.Forms.Message m)
    {
      base.WndProc (ref m);
        
      // Answer WM_NCHITTEST with HTCLIENT.
      if (m.Msg == (int)Messages.WM_NCHITTEST)
      {
        int xPos = Tools.LoWord(m.LParam.ToInt32());
        int yPos = Tools.HiWord(m.LParam.ToInt32());

        m.Result = new System.IntPtr(0x01);
      }
    }
		#endregion
    
    #endregion
    #region Helper functions

    /// <summary>
    /// Splits the width left after the button reserve evenly across tabs. Example: client width
    /// 600, AdditionalButton on, 3 tabs gives (600 - 33) / 3 = 189 by integer division, minus 3
    /// gives 186 px per tab. With more tabs than pixels the result is clamped to 0, and with no
    /// tabs nothing changes.
    /// </summary>
    private void CalculateTabs()
    {
      if (this.TabCount > 0)
      {
        int widthSpacer = 0;
        if (this.m_bAdditionalButton)
          widthSpacer = 33;
        
        int newWidth = System.Convert.ToInt32((this.ClientRectangle.Width - widthSpacer) / this.TabCount) - 3; // the "- 3" makes a little space betweem each tab
            
        if (newWidth < 0)
          newWidth = 0;

        if(m_nItemHeight < 0)
          m_nItemHeight = 0;

        // calculate the new tabs width
        // reset the item size to require the tab updating
        if (this.ItemSize.Width != newWidth)
        {
          this.ItemSize = new Size(newWidth, this.ItemSize.Height);
        }
      }
    }

    /// <summary>
    /// Draws an unselected tab: a gray body 6 px shorter than the slot and starting 4 px down, with
    /// a dusty-gray bottom line and a 2 px coral hover strip on top. The branch depends on the slot
    /// position. A lone slot spans to the right edge with both top corners rounded. The first slot
    /// rounds its top-left corner. The last slot runs to the right edge and rounds its top-right
    /// corner. Middle slots are square.
    /// </summary>
    private void DrawNormalTab(Graphics g, Rectangle r, int nIndex)
    {
      RALVONOColor ralvonoColor = new RALVONOColor(this.Enabled);

      Brush bBack = new SolidBrush(m_BackColor);
      Brush b = new SolidBrush(ralvonoColor.GetAgateGray());
      Pen p = new Pen(ralvonoColor.GetDustyGray());
      
      g.SmoothingMode = SmoothingMode.Default;

      g.FillRectangle(bBack, r);

      // The button counts as a slot, so with it shown no real tab takes the last-slot branch; only
      // the button, drawn with index TabCount, does.
      int count = this.TabCount;
      if (m_bAdditionalButton)
        count ++;

      if (nIndex == 0 && count == 1)
      {
        Rectangle rBack = this.ClientRectangle;
        Rectangle rNew = new Rectangle(rBack.X, r.Y + 4, this.ClientRectangle.Right - (r.X + 2), r.Height - 6);
        g.FillRectangle(bBack, new Rectangle(rNew.X, r.Y, rNew.Width, r.Height));
        Draw.SpecialFillRoundedRect(g, ralvonoColor.GetAgateGray(), rNew, new Size(25, 25), RoundedCorner.Top, true);

        g.DrawLine(p, rNew.X, rNew.Bottom - 1, rNew.Right - 1, rNew.Bottom - 1);
      }
      else if (nIndex == 0 && count > 1)
      {
        Rectangle rBack = this.ClientRectangle;
        Rectangle rNew = new Rectangle(rBack.X, r.Y + 4, r.Width + 6, r.Height - 6);
        g.FillRectangle(bBack, new Rectangle(rNew.X, r.Y, rNew.Width, r.Height));
        Draw.SpecialFillRoundedRect(g, ralvonoColor.GetAgateGray(), rNew, new Size(25, 25), RoundedCorner.TopLeft, true);

        g.DrawLine(p, rNew.X, rNew.Bottom - 1, rNew.Right - 1, rNew.Bottom - 1);

        if (m_nMouseOver == nIndex)
        {
          rNew = new Rectangle(rNew.X + 10, r.Y + 4, rNew.Width - 4, 2);
          Draw.SpecialFillRoundedRect(g, ralvonoColor.GetCoralRed(), rNew, new Size(2, 2), RoundedCorner.TopLeft, true);
        }
      }
      else if (count > 1 && nIndex == count - 1)
      {
        Rectangle rBack = this.ClientRectangle;
        Rectangle rNew = new Rectangle(r.X + 2, r.Y + 4, this.ClientRectangle.Right - (r.X + 2), r.Height - 6);
        g.FillRectangle(bBack, new Rectangle(rNew.X, r.Y, rNew.Width, r.Height));

        if (m_bAdditionalButtonMouseDown)
        {
          Draw.SpecialFillRoundedRect(g, RALVONOColor.CoralRed, rNew, new Size(25, 25), RoundedCorner.TopRight, true);
        }
        else
        {
          Draw.SpecialFillRoundedRect(g, ralvonoColor.GetAgateGray(), rNew, new Size(25, 25), RoundedCorner.TopRight, true);
        }
        g.DrawLine(p, rNew.X, rNew.Bottom - 1, rNew.Right - 1, rNew.Bottom - 1);

        if (m_nMouseOver == nIndex)
        {
          rNew = new Rectangle(rNew.X, r.Y + 4, rNew.Width - 10, 2);
          Draw.SpecialFillRoundedRect(g, ralvonoColor.GetCoralRed(), rNew, new Size(2, 2), RoundedCorner.TopRight, true);
        }
      }
      else
      {
        // Widening by 3 px covers the gap CalculateTabs leaves between tabs, so neighbouring
        // bodies touch.
        Rectangle rNew = new Rectangle(r.X + 2, r.Y + 4, r.Width + 3, r.Height - 6);
        g.FillRectangle(bBack, new Rectangle(rNew.X, r.Y, rNew.Width, r.Height));
        g.FillRectangle(b, rNew);
        
        g.DrawLine(p, rNew.X, rNew.Bottom - 1, rNew.Right - 1, rNew.Bottom - 1);


        if (m_nMouseOver == nIndex)
        {
          rNew = new Rectangle(rNew.X, r.Y + 4, rNew.Width, 2);
          g.FillRectangle(new SolidBrush(ralvonoColor.GetCoralRed()), rNew);
        }
      }
      bBack.Dispose();
      b.Dispose();
      p.Dispose();
    }

    /// <summary>
    /// Draws the selected tab: a gray body starting 4 px down and extending 4 px below the slot
    /// without a bottom line, so it merges with the page panel. A 4 px rounded bar across the top
    /// is coral red, or vermillion while hovered. The first, last and lone slots are widened the
    /// same way as in DrawNormalTab.
    /// </summary>
    private void DrawActiveTab(Graphics g, Rectangle r, int nIndex)
    {
      RALVONOColor ralvonoColor = new RALVONOColor(this.Enabled);

      Brush bBack = new SolidBrush(m_BackColor);

      Brush b = new SolidBrush(ralvonoColor.GetAgateGray());

      Pen p = new Pen(ralvonoColor.GetDustyGray());
      g.SmoothingMode = SmoothingMode.Default;

      g.FillRectangle(bBack, r);

      int count = this.TabCount;
      if (m_bAdditionalButton)
        count ++;

      if (nIndex == 0 && count == 1)
      {
        Rectangle rBack = this.ClientRectangle;
        Rectangle rNew = new Rectangle(rBack.X, r.Y + 4, this.ClientRectangle.Right, r.Height);
        g.FillRectangle(bBack, new Rectangle(rNew.X, r.Y, rNew.Width, r.Height));
        Draw.SpecialFillRoundedRect(g, ralvonoColor.GetAgateGray(), rNew, new Size(25, 25), RoundedCorner.Top, true);
      }
      else if (nIndex == 0 && count > 1)
      {
        Rectangle rNew = new Rectangle(r.X - 2, r.Y + 4, r.Width + 6, r.Height);
        g.FillRectangle(b, rNew);
        // The 4 px top strip is first cleared to the background so the rounded bar's corners show
        // the parent colour.
        rNew = new Rectangle(r.X - 2, r.Y, r.Width + 2, 4);
        g.FillRectangle(bBack, rNew);
        
        Color rectColor = ralvonoColor.GetCoralRed();

        if (m_nMouseOver == nIndex)
        {
          rectColor = RALVONOColor.Vermillion;
        }

        Draw.SpecialFillRoundedRect(g, rectColor, rNew, new Size(4, 4), RoundedCorner.Top, true);
      }
      else if (count > 1 && nIndex == count - 1)
      {
        Rectangle rNew = new Rectangle(r.X + 2, r.Y + 4, this.ClientRectangle.Right - (r.X + 2), r.Height);
        g.FillRectangle(b, rNew);
        rNew = new Rectangle(r.X + 2, r.Y, rNew.Width, 4);
        g.FillRectangle(bBack, rNew);
        
        Color rectColor = ralvonoColor.GetCoralRed();
        if (m_nMouseOver == nIndex)
        {
          rectColor = RALVONOColor.Vermillion;
        }
        Draw.SpecialFillRoundedRect(g, rectColor, rNew, new Size(4, 4), RoundedCorner.Top, true);
      }
      else
      {
        Rectangle rNew = new Rectangle(r.X + 2, r.Y + 4, r.Width + 3, r.Height);
        g.FillRectangle(b, rNew);
        rNew = new Rectangle(r.X + 2, r.Y, r.Width - 2, 4);
        g.FillRectangle(bBack, rNew);
        Color rectColor = ralvonoColor.GetCoralRed();
        if (m_nMouseOver == nIndex)
        {
          rectColor = RALVONOColor.Vermillion;
        }
        Draw.SpecialFillRoundedRect(g, rectColor, rNew, new Size(4, 4), RoundedCorner.Top, true);
      }
      bBack.Dispose();
      b.Dispose();
      p.Dispose();
    }

    /// <summary>
    /// Raises AdditionalButtonClicked with empty arguments, only when at least one handler is
    /// attached.
    /// </summary>
    private void SendAdditionalButtonClickedEvent()
    {
      if(this.AdditionalButtonClicked != null)
      {
        EventArgs e = new EventArgs();
        this.AdditionalButtonClicked(this, e);
      }
    }

    private void SendBeforeSelectedIndexChangedEvent()
    {
      if(this.BeforeSelectedIndexChanged != null)
      {
        EventArgs e = new EventArgs();
        this.BeforeSelectedIndexChanged(this, e);
      }
    }
		#endregion
    #region Properties

    /// <summary>
    /// Makes alignment invisible to the designer.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    new public TabAlignment Alignment
    {
      get
      {
        return TabAlignment.Top;
      }
    }

    /// <summary>
    /// Makes appearance invisible to the designer.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    new public TabAppearance Appearance
    {
      get
      {
        return TabAppearance.Normal;
      }
    }

    /// <summary>
    /// Makes draw mode invisible to the designer.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      [Browsable(false)]
    new public TabDrawMode DrawMode
    {
      get
      {
        return TabDrawMode.Normal;
      }
    }

    /// <summary>
    /// Makes multiline invisible to the designer.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      [Browsable(false)]
    new public bool Multiline
    {
      get
      {
        return false;
      }
    }

    /// <summary>
    /// Makes padding invisible to the designer.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      [Browsable(false)]
    new public System.Drawing.Size Padding
    {
      get
      {
        return new System.Drawing.Size(0, 0);
      }
    }
    
    /// <summary>
    /// Makes context menu invisible to the designer.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    new public ContextMenu ContextMenu
    {
      // Reads through this type always give null; RALVONOContextMenu is the menu this control
      // shows.
      get
      {
        return null;
      }
    }

    /// <summary>
    /// Setting this repaints at once; the tab widths change during that paint because OnPaint calls
    /// CalculateTabs.
    /// </summary>
    public bool AdditionalButton
    {
      get
      {
        return m_bAdditionalButton;
      }
      set
      {
        m_bAdditionalButton = value;
        this.Invalidate();
        this.Update();
      }
    }


    /// <summary>
    /// When false, the button is still drawn when AdditionalButton is true, but in a dim colour,
    /// shows no hand cursor, and ignores presses and clicks.
    /// </summary>
    public bool EnableAdditionalButton
    {
      get
      {
        return m_bEnableAdditionalButton;
      }
      set
      {
        m_bEnableAdditionalButton = value;
        this.Invalidate();
        this.Update();
      }
    }

    /// <summary>
    /// Property to know which tab was mouse clicked to open the context menu.
    /// </summary>
    public int ClickedIndex
    {
      get
      {
        return this.m_nMouseOver;
      }
    }

    /// <summary>
    /// The context menu that is displayed when the user right-clicks on the RALVONOTabControl.
    /// </summary>
    [Browsable(false)]
    [Description("Gets or sets the RALVONOContextMenu associated with the control.")]
    [Category("Behavior")]
    [DefaultValue("")]
    public RALVONOContextMenu RALVONOContextMenu
    {
      get
      {
        return this.m_ContextMenu;
      }
      set
      {
        m_ContextMenu = value;
      }
    }
    #endregion
  }
}
