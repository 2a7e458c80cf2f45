/*
 * Draws and drives a horizontal wizard step bar: a control that lays out its flow items as chained
 * arrow shapes, paints them, and turns mouse clicks into step changes. Item 0 is a Close item made
 * in the constructor and placed at the right edge, while the other items run left to right from a
 * fixed start. CalculateItemRegions gives each item its top, active-top, bottom and click regions
 * plus a label rectangle, which the paint and mouse handlers use for drawing and hit tests. A left
 * click goes through ItemClicked, then WizardClosing or StepChanging, and on consent through
 * ShowStep and SendChangeEvent, which raises StepChanged. m_currentStep, m_nextStep and
 * m_bEnableAll carry state between these calls.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using VelmeTro.General;
using VelmeTro.GUI;
using VelmeTro.Drawing;

namespace VelmeTro.ApplicationWizard
{
	#region RALVONOWizardFlowBar
    /// <summary>
    /// Layout depends on position in m_Items: position 0 is drawn as the Close item at the right,
    /// and position 1 is the first step on the left.
    /// </summary>
    public class RALVONOWizardFlowBar : System.Windows.Forms.Control, IFlowBar
	{
        /// <summary>
        /// Position of the Close item; CreateCloseItem gives it Index 0, and several methods
        /// re-enable m_Items[0] whatever else they do.
        /// </summary>
        public const int CLOSE_ITEM_INDEX = 0;
        public const int OVERVIEW_ITEM_INDEX = 1;
        /// <summary>
        /// Base width in pixels of each step shape; CalculateItemRegions widens or narrows each
        /// shape from it, e.g. 105 + 19 = 124 for the active item's outer arrow.
        /// </summary>
        private int m_nWidth = 105;
        /// <summary>
        /// Gap split between the halves: with an item height of 32 the top half gets (32-4)/2 = 14
        /// pixels and the bottom half 14+4 = 18.
        /// </summary>
        private const int HeightFudge = 4;
        /// <summary>
        /// Heights of the top and bottom halves measured from m_nMiddlePos; the constructor sets
        /// them to 14 and 18.
        /// </summary>
        protected int m_topSize = 10;
        protected int m_bottomSize = 10;
        private const int MagicHeight = 32;
        private const int MagicStartX = 11;
        /// <summary>
        /// The only height the control keeps; the Resize handler puts the height back to this
        /// value.
        /// </summary>
        public const int BarHeight = 48;
        protected IFlowItem m_closeStep;
        /// <summary>
        /// Items in layout order; AddItem inserts each item at the position given by its Index.
        /// </summary>
        protected WizardItemCollection m_Items;
        /// <summary>
        /// Y of the line between each item's top and bottom halves; the constructor sets it to 14
        /// and every resize to 18, and all region builders and the paint handler measure from it.
        /// </summary>
        protected int m_nMiddlePos;
        protected string m_WorkflowText;
        protected int m_StartPosX;
        protected int m_ItemHeight;
        protected VelmeTro.GUI.RALVONOContextMenu m_ContextMenu;

        protected System.ComponentModel.Component components;
        /// <summary>
        /// Step treated as current; SendChangeEvent disables it (unless m_bEnableAll) before
        /// replacing it, and its Index and Text go into the WizardClosing and StepChanging
        /// arguments.
        /// </summary>
        protected IFlowItem m_currentStep;
        /// <summary>
        /// Item picked by the last click; set in the mouse-up handler and set back to null by
        /// SendChangeEvent.
        /// </summary>
        protected IFlowItem m_nextStep;
        /// <summary>
        /// Set only by EnableAllSteps; when true, SendChangeEvent leaves the previous step enabled
        /// and EnableStep(string) only re-enables item 0.
        /// </summary>
        private bool m_bEnableAll;
        #region Events
        [Description("Event fired if step is added.")]
        [Category("FlowBar Events")]
        [Bindable(true)]
        public event System.EventHandler StepAdded;

        [Description("Event fired if step is removed.")]
        [Category("FlowBar Events")]
        [Bindable(true)]
        public event System.EventHandler StepRemoved;

        /// <summary>
        /// Raised by RequestStepChange before a clicked step is shown; setting Cancel in the args
        /// keeps the current step.
        /// </summary>
        [Description("Event fired to request change of active item.")]
        [Category("FlowBar Events")]
        [Bindable(true)]
        public event CancelEventHandler StepChanging;

        /// <summary>
        /// Raised from SendChangeEvent once the new item is current, with StepChangeMessageArgs.
        /// </summary>
        [Description("Event fired to when active item has changed.")]
        [Category("FlowBar Events")]
        [Bindable(true)]
        public event System.EventHandler StepChanged;

        /// <summary>
        /// Raised instead of StepChanging when the clicked item's Text is exactly "Close"; a cancel
        /// here restores the previously active item.
        /// </summary>
        [Description("Event fired if Close item is being selected.")]
        [Category("FlowBar Events")]
        [Bindable(true)]
        public event CancelEventHandler WizardClosing;
        #endregion

        public RALVONOWizardFlowBar()
		{
			// Double buffering with all painting done by the control lets the paint handler redraw
			// the whole bar on every mouse move without flicker.
			SetStyle(ControlStyles.DoubleBuffer|ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint,true);
			InitializeComponent();
            // Created only after InitializeComponent returns, which is why InitializeComponent
            // attaches the Resize handler after its own size changes.
            m_Items = new WizardItemCollection(this);
            
            BackColor = RALVONOColor.GrayWhite;
            Font = FontHelper.GetUnivers57Font(10.0f, System.Drawing.FontStyle.Regular);

            m_ItemHeight = MagicHeight;
            m_StartPosX = MagicStartX;
            m_WorkflowText = ResourceObjects.Instance.S_WorkflowBarText;
            Size = new Size(100, BarHeight);
            m_nMiddlePos = this.ClientRectangle.Bottom - (m_ItemHeight-HeightFudge)/2;
            // This second assignment replaces the first; the paint handler fills the whole client
            // area with its own brushes in any case.
            BackColor = System.Drawing.SystemColors.ActiveCaptionText;

            this.Name = "RALVONOWorkflowBar";
            // Replaces the Bottom-based value computed above: with Top 0 and item height 32,
            // m_nMiddlePos = 0 + (32-4)/2 = 14. The Resize handler later uses (32+4)/2 = 18
            // instead.
            m_nMiddlePos = ClientRectangle.Top + (m_ItemHeight-HeightFudge)/2;
            m_topSize = ((m_ItemHeight-HeightFudge) / 2);
            // With these values an item spans from m_nMiddlePos-14 to m_nMiddlePos+18, 32 pixels
            // in all.
            m_bottomSize = m_topSize + HeightFudge;

            // Must run after m_Items exists, since AddItem inserts into it and raises StepAdded.
            CreateCloseItem();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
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

        private void InitializeComponent()
        {
            m_ItemHeight = MagicHeight;
            m_StartPosX = MagicStartX;
            m_WorkflowText = ResourceObjects.Instance.S_WorkflowBarText;
            Size = new Size(100, BarHeight);
            this.Name = "RALVONOWorkflowBar";
            this.Size = new System.Drawing.Size(872, 120);
            this.Resize += new System.EventHandler(this.WizardFlowBar_Resize);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.WizardFlowBar_MouseUp);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.WizardFlowBar_Paint);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.WizardFlowBar_MouseMove);

        }

        #region Properties
        [Category("Behavior")]
        [Browsable(false)]
        [Description("Gets or sets the RALVONOContextMenu associated with the control.")]
        [DefaultValue("")]
        public VelmeTro.GUI.RALVONOContextMenu RALVONOContextMenu
        {
            get { return m_ContextMenu; }
            set { m_ContextMenu = value; }
        }

        /// <summary>
        /// Through this type the property always reads null and cannot be set; a menu is kept in
        /// the RALVONOContextMenu property instead.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public new System.Windows.Forms.ContextMenu ContextMenu
        {
            get { return null; }
        }

		/// <summary>
		/// Reading returns the position of the first item whose Active flag is set, or -1 when none
		/// is.
		/// </summary>
		[Browsable(false)]
		[Description("Sets or gets the active item of the workflowbar. If no item is active return value is negative.")]
        public int ActiveItem
        {
            get 
            {
                for(int count = 0; count < m_Items.Count; count++)
                {
                    if(((IFlowItem)m_Items[count]).Active)
                        return count;
                }
                return -1;
            }
            // Writing activates the item at position value only if it was inactive; every other
            // item, including one already active at value, gets Active cleared. For a value out of
            // range all items end inactive and nothing is raised.
            set 
			{
                bool bItemFound = false;
                IFlowItem item = null;
                for(int count = 0; count < m_Items.Count; count++)
				{
                    IFlowItem tmp = (IFlowItem)m_Items[count];
                    if(count == value && tmp.Active == false)
					{
						tmp.Active = true;
                        bItemFound = true;
                        item = tmp;
					}
					else 
						tmp.Active = false;
				}
                // Regions are rebuilt first because each item's shape depends on which one is
                // active; SendChangeEvent still reads m_currentStep as the old step before
                // replacing it.
                if (bItemFound)
                {
                    CalculateItemRegions();
                    SendChangeEvent(item);
                    m_currentStep = item;
                }
            }
		}

        /// <summary>
        /// Setting the width rebuilds all regions and repaints; Update makes the paint happen at
        /// once instead of waiting in the message queue.
        /// </summary>
        public int WidthOfArrows
        {
            get
            {
                return m_nWidth;
            }
            set
            {
                m_nWidth = value;
                CalculateItemRegions();
                Invalidate();
                Update();
            }
        }

        #endregion
        #region Private methods
        /// <summary>
        /// Lays out the bar: Close at the right, the rest left to right from m_StartPosX, each
        /// shape chosen by where the item stands relative to the first active item. Exactly one of
        /// the four cases below matches each item from position 1 on.
        /// </summary>
        public virtual void CalculateItemRegions()
        {
            // Position of the first active item, or -1 so that no item matches the active-item
            // cases below.
            int nRightActive = -1;	// Initialize so we'll know there is none.
            //first check if there is a right active item to our position
            int i;

            for (i = 0; i < m_Items.Count; i++)
            {
                IFlowItem item = (IFlowItem)m_Items[i];
                if (item.Active)
                {
                    nRightActive = i;
                    break;
                }
            }

            // Cursor moving left to right through the steps; each case adds the width it used.
            int nXPos = m_StartPosX;
            if (m_Items.Count > 0)
            {
                IFlowItem item = (IFlowItem)m_Items[0];
				Rectangle rect = ClientRectangle;
                // The Close item always gets an inner arrow of fixed width 105 placed from the
                // right edge: with a client width of 872 its reference x is 872-(88+11) = 773, and
                // its click region spans x 756 to 861.
                CreateRegion_InnerArrow(item, rect.Width - (88 + m_StartPosX), m_nMiddlePos, 105);
            }
            for (i = 1; i < m_Items.Count; i++)
            {
                IFlowItem item = (IFlowItem)m_Items[i];
                // Item 1 becomes a flat rectangle when item 2 is active, so the active item's
                // straight left edge meets a straight edge; the 2 extra pixels of advance leave a
                // gap.
                if (i == 1 && nRightActive == i + 1)
                {
                    CreateRegion_Rectangle(item, nXPos, m_nMiddlePos, m_nWidth + 1);
                    nXPos += m_nWidth + 3;
                }
                // Outer arrow, straight on the left and pointed on the right, 19 pixels wider than
                // the base: used for item 1 unless item 2 is active, and for the active item.
                // Example with base 105, start 11 and item 2 active: item 1 is a rectangle at 11,
                // item 2 an outer arrow at 119 of width 124, and the next item starts at 245.
                if ((i == 1 && nRightActive != i + 1) || i == nRightActive) 
                {
                    CreateRegion_OuterArrow(item, nXPos, m_nMiddlePos,m_nWidth + 19);
                    nXPos += m_nWidth + 21;
                }
                // Full arrow, notched on the left and pointed on the right, for any later item
                // that is neither active nor just before the active one.
                if (i > 1 && nRightActive != i + 1 && i != nRightActive)
                {
                    CreateRegion_FullArrow(item, nXPos, m_nMiddlePos, m_nWidth);
                    nXPos += m_nWidth + 3;
                }
                // Inner arrow for the item just before the active one; its straight right edge is
                // at nXPos+m_nWidth-17, so advancing by m_nWidth-15 leaves a 2-pixel gap before
                // the active item.
                if (i > 1 && nRightActive == i + 1)
                {
                    CreateRegion_InnerArrow(item, nXPos, m_nMiddlePos, m_nWidth);
                    nXPos += m_nWidth - 15;
				}
            }
        }

        /// <summary>
        /// Requests a repaint without the synchronous Update that other public methods add.
        /// </summary>
        public void DoInvalidate()
        {
            this.Invalidate();
        }

        /// <summary>
        /// Makes the item at itemNum the only active one and the current step, without raising any
        /// event. For an itemNum out of range, such as -1, every item is cleared and neither
        /// m_currentStep nor the regions change.
        /// </summary>
        protected void RestoreActiveItem(int itemNum)
        {
            for (int i = 0; i < m_Items.Count; i++)
            {
                IFlowItem item = (IFlowItem)m_Items[i];
                if (i == itemNum)
                {
                    item.Active = true;
                    m_currentStep = item;
                    // Rebuilding here is correct even though later items are cleared afterwards:
                    // lower positions are already cleared, so CalculateItemRegions finds this item
                    // first.
                    this.CalculateItemRegions();
                }
                else
                {
                    item.Active = false;
                }
            }
        }

        /// <summary>
        /// Updates hover state for each enabled item that has a click region; disabled items keep
        /// whatever MouseOver value they had.
        /// </summary>
        protected virtual void WizardFlowBar_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            for (int count = 0; count < m_Items.Count; count++)
            {
                IFlowItem item = (IFlowItem)m_Items[count];
                if (item.RegionClick != null && item.Disabled == false)
                {
                    if (item.RegionClick.IsVisible(new Point(e.X, e.Y)))
                    {
                        // The hand cursor is set only while the pointer is over an enabled item.
                        Cursor.Current = Cursors.Hand;
                        item.MouseOver = true;
                    }
                    else
                    {
                        item.MouseOver = false;
                    }
                }
            }
            // Repaints on every move, hit or not, so hover colours follow the pointer.
            Invalidate();
        }

        protected virtual void WizardFlowBar_Resize(object sender, System.EventArgs e)
        {
            Size size = this.Size;
            if (size.Height != BarHeight)
                Size = new Size(this.Size.Width, BarHeight);
            // Uses (32+4)/2, so after any resize the middle line sits at 18 rather than the
            // constructor's 14, and the bottom half reaches 18+18 = 36 of the 48 pixels.
            m_nMiddlePos = this.ClientRectangle.Top + (m_ItemHeight + HeightFudge) / 2;

            CalculateItemRegions();
            Invalidate();
        }

        /// <summary>
        /// Builds a plain rectangular item whose top half stops 2 pixels above the middle line and
        /// whose bottom half starts 2 pixels below it, while the active top reaches the line. With
        /// middle 18 and sizes 14 and 18: top y 4 to 16, active top 4 to 18, bottom 20 to 36, click
        /// rectangle 4 to 36.
        /// </summary>
        protected virtual void CreateRegion_Rectangle(IFlowItem Item, int nXPos, int nMPos, int nWidth)
        {
            Rectangle topRectangle = new Rectangle(nXPos, nMPos - m_topSize, nWidth, m_topSize - 2);
            Rectangle activeTopRectangle = topRectangle;
            activeTopRectangle.Height = m_topSize;
            Rectangle bottomRectangle = new Rectangle(nXPos, nMPos + 2, nWidth, m_bottomSize - 2);
            Rectangle clickRectangle = new Rectangle(nXPos, nMPos - m_topSize, nWidth, m_ItemHeight);
            Item.RegionTop = new Region(topRectangle);
            Item.RegionActiveTop = new Region(activeTopRectangle);
            Item.RegionBottom = new Region(bottomRectangle);
            // Unlike the arrow shapes, the label uses the whole bottom rectangle rather than
            // CalcTextRectangle.
            Item.LabelRectangle = bottomRectangle;
            Item.RegionClick = new Region(clickRectangle);
        }

        /// <summary>
        /// Builds a shape with a straight left edge and a point on the right. The inactive top ends
        /// its slope at nMPos-2 and nXPos+nWidth-2, while the active top runs on to the middle line
        /// and the full width, so the active item shows a larger, joined point.
        /// </summary>
        protected virtual void CreateRegion_OuterArrow(IFlowItem Item, int nXPos, int nMPos, int nWidth)
        {
            Point[] ptsTop = new Point[5];

            ptsTop[0].X = nXPos;
            ptsTop[0].Y = nMPos - m_topSize;
            ptsTop[1].X = nXPos + nWidth - 13;
            ptsTop[1].Y = nMPos - m_topSize;
            ptsTop[2].X = nXPos + nWidth - 2;
            ptsTop[2].Y = nMPos  - 2;
            ptsTop[3].X = nXPos;
            ptsTop[3].Y = nMPos - 2;
            ptsTop[4].X = nXPos;
            ptsTop[4].Y = nMPos - m_topSize;

            GraphicsPath pth = new GraphicsPath();
            pth.AddPolygon(ptsTop);
            Item.RegionTop = new Region(pth);

            Point[] ptsTopActive = new Point[5];

            ptsTopActive[0].X = nXPos;
            ptsTopActive[0].Y = nMPos - m_topSize;
            ptsTopActive[1].X = nXPos + nWidth - 13;
            ptsTopActive[1].Y = nMPos - m_topSize;
            ptsTopActive[2].X = nXPos + nWidth;
            ptsTopActive[2].Y = nMPos;
            ptsTopActive[3].X = nXPos;
            ptsTopActive[3].Y = nMPos;
            ptsTopActive[4].X = nXPos;
            ptsTopActive[4].Y = nMPos - m_topSize;

            GraphicsPath pthTopActive = new GraphicsPath();
            pthTopActive.AddPolygon(ptsTopActive);
            Item.RegionActiveTop = new Region(pthTopActive);

            Point[] ptsBottom = new Point[5];

            ptsBottom[0].X = nXPos;
            ptsBottom[0].Y = nMPos + 2;
            ptsBottom[1].X = nXPos + nWidth;
            ptsBottom[1].Y = nMPos + 2;
            ptsBottom[2].X = nXPos + nWidth - 16;
            ptsBottom[2].Y = m_nMiddlePos + m_bottomSize;
            ptsBottom[3].X = nXPos;
            ptsBottom[3].Y = m_nMiddlePos + m_bottomSize;
            ptsBottom[4].X = nXPos;
            ptsBottom[4].Y = nMPos + 2;

            GraphicsPath pthBottom = new GraphicsPath();
            pthBottom.AddPolygon(ptsBottom);
            Item.RegionBottom = new Region(pthBottom);

            // One polygon covers both halves and the 4-pixel gap between them, set 3 to 18 pixels
            // in from the drawn right edge.
            Point[] ptsClick = new Point[7];

            ptsClick[0].X = nXPos;
            ptsClick[0].Y = nMPos - m_topSize;
            ptsClick[1].X = nXPos + nWidth - 18;
            ptsClick[1].Y = nMPos - m_topSize;
            ptsClick[2].X = nXPos + nWidth - 3;
            ptsClick[2].Y = nMPos - 2;
            ptsClick[3].X = nXPos + nWidth - 3;
            ptsClick[3].Y = nMPos + 2;
            ptsClick[4].X = nXPos + nWidth - 18;
            ptsClick[4].Y = m_nMiddlePos + m_bottomSize;
            ptsClick[5].X = nXPos + 1;
            ptsClick[5].Y = m_nMiddlePos + m_bottomSize;
            ptsClick[6].X = nXPos;
            ptsClick[6].Y = nMPos - m_topSize;

            GraphicsPath pthClick = new GraphicsPath();
            pthClick.AddPolygon(ptsClick);
            Item.RegionClick = new Region(pthClick);

            // Label starts 5 pixels in: x 119 and width 124 give a label at x 124, one pixel below
            // the middle line, 104 wide and m_bottomSize high.
            Item.LabelRectangle = CalcTextRectangle(nXPos, 5, nMPos, nWidth, m_bottomSize);
        }

        /// <summary>
        /// Builds a shape notched on the left, reaching back 13 pixels at the top and 16 at the
        /// bottom into the previous item's space, and pointed on the right, so consecutive full
        /// arrows interlock.
        /// </summary>
        protected virtual void CreateRegion_FullArrow(IFlowItem Item, int nXPos, int nMPos, int nWidth)
        {
            Point[] ptsTop = new Point[5];

            ptsTop[0].X = nXPos - 2;
            ptsTop[0].Y = nMPos  - 2;
            ptsTop[1].X = nXPos - 13;
            ptsTop[1].Y = nMPos - m_topSize;
            ptsTop[2].X = nXPos + nWidth - 13;
            ptsTop[2].Y = nMPos - m_topSize;
            ptsTop[3].X = nXPos + nWidth - 2;
            ptsTop[3].Y = nMPos - 2;
            ptsTop[4].X = nXPos - 2;
            ptsTop[4].Y = nMPos - 2;

            GraphicsPath pth = new GraphicsPath();
            pth.AddPolygon(ptsTop);
            Item.RegionTop = new Region(pth);

            Point[] ptsTopActive = new Point[5];

            ptsTopActive[0].X = nXPos;
            ptsTopActive[0].Y = nMPos;
            ptsTopActive[1].X = nXPos - 13;
            ptsTopActive[1].Y = nMPos - m_topSize;
            ptsTopActive[2].X = nXPos + nWidth - 13;
            ptsTopActive[2].Y = nMPos - m_topSize;
            ptsTopActive[3].X = nXPos + nWidth;
            ptsTopActive[3].Y = nMPos;
            ptsTopActive[4].X = nXPos;
            ptsTopActive[4].Y = nMPos;

            GraphicsPath pthTopActive = new GraphicsPath();
            pthTopActive.AddPolygon(ptsTopActive);
            Item.RegionActiveTop = new Region(pthTopActive);

            Point[] ptsBottom = new Point[5];

            ptsBottom[0].X = nXPos;
            ptsBottom[0].Y = nMPos + 2;
            ptsBottom[1].X = nXPos - 16;
            ptsBottom[1].Y = m_nMiddlePos + m_bottomSize;
            ptsBottom[2].X = nXPos + nWidth - 16;
            ptsBottom[2].Y = m_nMiddlePos + m_bottomSize;
            ptsBottom[3].X = nXPos + nWidth;
            ptsBottom[3].Y = nMPos + 2;
            ptsBottom[4].X = nXPos;
            ptsBottom[4].Y = nMPos + 2;

            GraphicsPath pthBottom = new GraphicsPath();
            pthBottom.AddPolygon(ptsBottom);
            Item.RegionBottom = new Region(pthBottom);

            // Nine points trace the notch and point of both halves, so the click area is one piece
            // that includes the gap at the middle line.
            Point[] ptsClick = new Point[9];

            ptsClick[0].X = nXPos - 2;
            ptsClick[0].Y = nMPos - 2;
            ptsClick[1].X = nXPos - 13;
            ptsClick[1].Y = nMPos - m_topSize;
            ptsClick[2].X = nXPos + nWidth - 13;
            ptsClick[2].Y = nMPos - m_topSize;
            ptsClick[3].X = nXPos + nWidth - 2;
            ptsClick[3].Y = nMPos - 2;
            ptsClick[4].X = nXPos + nWidth - 2;
            ptsClick[4].Y = nMPos + 2;
            ptsClick[5].X = nXPos + nWidth - 16;
            ptsClick[5].Y = m_nMiddlePos + m_bottomSize;
            ptsClick[6].X = nXPos - 16;
            ptsClick[6].Y = m_nMiddlePos + m_bottomSize;
            ptsClick[7].X = nXPos - 2;
            ptsClick[7].Y = nMPos + 2;
            ptsClick[8].X = nXPos - 2;
            ptsClick[8].Y = nMPos - 2;

            GraphicsPath pthClick = new GraphicsPath();
            pthClick.AddPolygon(ptsClick);
            Item.RegionClick = new Region(pthClick);

            // Label starts 2 pixels right of nXPos, the deepest point of the notch.
            Item.LabelRectangle = CalcTextRectangle(nXPos, 2, nMPos, nWidth, m_bottomSize);
        }

        /// <summary>
        /// Notched on the left like the full arrow but cut straight at nXPos+nWidth-17 on the
        /// right, so a following item with a straight left edge can sit beside it; used for the
        /// Close item and for the step just before the active one.
        /// </summary>
        protected virtual void CreateRegion_InnerArrow(IFlowItem Item, int nXPos, int nMPos, int nWidth)
        {
            Point[] ptsTop = new Point[5];
            
            ptsTop[0].X = nXPos - 2;
            ptsTop[0].Y = nMPos -2;
            ptsTop[1].X = nXPos - 13;
            ptsTop[1].Y = nMPos - m_topSize;
            ptsTop[2].X = nXPos + nWidth - 17;
            ptsTop[2].Y = nMPos - m_topSize;
            ptsTop[3].X = nXPos + nWidth - 17;
            ptsTop[3].Y = nMPos - 2;
            ptsTop[4].X = nXPos - 2;
            ptsTop[4].Y = nMPos - 2;

            GraphicsPath pth = new GraphicsPath();
            pth.AddPolygon(ptsTop);
            Item.RegionTop = new Region(pth);

            Point[] ptsTopActive = new Point[5];
            ptsTopActive[0].X = nXPos;
            ptsTopActive[0].Y = nMPos;
            ptsTopActive[1].X = nXPos - 13;
            ptsTopActive[1].Y = nMPos - m_topSize;
            ptsTopActive[2].X = nXPos + nWidth - 17;
            ptsTopActive[2].Y = nMPos - m_topSize;
            ptsTopActive[3].X = nXPos + nWidth - 17;
            ptsTopActive[3].Y = nMPos;
            ptsTopActive[4].X = nXPos;
            ptsTopActive[4].Y = nMPos;

            GraphicsPath pthTopActive = new GraphicsPath();
            pthTopActive.AddPolygon(ptsTopActive);
            Item.RegionActiveTop = new Region(pthTopActive);

            Point[] ptsBottom = new Point[5];
            ptsBottom[0].X = nXPos;
            ptsBottom[0].Y = nMPos + 2;
            ptsBottom[1].X = nXPos - 16;
            ptsBottom[1].Y = m_nMiddlePos + m_bottomSize;
            ptsBottom[2].X = nXPos + nWidth - 17;
            ptsBottom[2].Y = m_nMiddlePos + m_bottomSize;
            ptsBottom[3].X = nXPos + nWidth - 17;
            ptsBottom[3].Y = nMPos + 2;
            ptsBottom[4].X = nXPos;
            ptsBottom[4].Y = nMPos + 2;

            GraphicsPath pthBottom = new GraphicsPath();
            pthBottom.AddPolygon(ptsBottom);
            Item.RegionBottom = new Region(pthBottom);

            // The click polygon's left edge reaches 17 pixels left of nXPos at top and bottom, a
            // little further than the drawn notch of 13 and 16.
            Point[] ptsClick = new Point[7];

            ptsClick[0].X = nXPos - 2;
            ptsClick[0].Y = nMPos - 2;
            ptsClick[1].X = nXPos - 17;
            ptsClick[1].Y = nMPos - m_topSize;
            ptsClick[2].X = nXPos + nWidth - 17;
            ptsClick[2].Y = nMPos - m_topSize;
            ptsClick[3].X = nXPos + nWidth - 17;
            ptsClick[3].Y = m_nMiddlePos + m_bottomSize;
            ptsClick[4].X = nXPos - 17;
            ptsClick[4].Y = m_nMiddlePos + m_bottomSize;
            ptsClick[5].X = nXPos - 2;
            ptsClick[5].Y = nMPos + 2;
            ptsClick[6].X = nXPos - 2;
            ptsClick[6].Y = nMPos - 2;

            GraphicsPath pthClick = new GraphicsPath();
            pthClick.AddPolygon(ptsClick);
            Item.RegionClick = new Region(pthClick);

            Item.LabelRectangle = CalcTextRectangle(nXPos, 2, nMPos, nWidth, m_bottomSize);
        }

        /// <summary>
        /// Label box for arrow shapes: shifted right by xOffset, one pixel below yPosition, and 20
        /// pixels narrower than the shape.
        /// </summary>
        protected Rectangle CalcTextRectangle(int xPosition, int xOffset, int yPosition, int width, int height)
        {
            return new Rectangle(xPosition + xOffset, yPosition + 1, width - 20, height);
        }

        /// <summary>
        /// Returns the first item in collection order whose click region contains the point, or
        /// null when none does or that item is disabled.
        /// </summary>
        protected IFlowItem ItemClicked(int xPos, int yPos)
        {
            Point pt = new Point(xPos, yPos);
            IFlowItem aItem = null;
            for (int i = 0; i < m_Items.Count; i++) 
            {
                IFlowItem item = (IFlowItem)m_Items[i];
                if (item.RegionClick.IsVisible(pt))
                {
                    aItem = item;
                    break;
                }
            }
            // A disabled hit ends the search with null; a later item whose region also contains
            // the point is not tried.
            if (aItem != null && aItem.Disabled)
                aItem = null;
			if(aItem!=null)
			{
				// On a valid hit every item, the clicked one included, loses Active before any
				// handler has agreed to the change; the mouse-up handler uses RestoreActiveItem to
				// put the old state back when the change is refused.
				for (int i = 0; i < m_Items.Count; i++) 
				{
					IFlowItem item = (IFlowItem)m_Items[i];
					item.Active = false;
				}
			}

            return aItem;
        }
        #endregion
        #region EventHandling
        protected virtual void WizardFlowBar_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                // Read before ItemClicked clears all Active flags, so the old active position can
                // be restored.
                int nCurItem = this.ActiveItem;

                IFlowItem item = this.ItemClicked(e.X, e.Y);
                // Clicking the step that is already active marks it active again, which makes the
                // next test fail and leaves the bar as it was.
                if (item != null && nCurItem >= 0 && item == (IFlowItem)m_Items[nCurItem])
                    item.Active = true;
                if (item != null && item.Disabled == false && item.Active == false)
                {
                    m_nextStep = item;
                    // Close is recognised by its Text, so any item whose text is "Close" takes
                    // this path, with WizardClosing instead of StepChanging.
                    if (m_nextStep.Text == "Close")
                    {
                        if (this.WizardClosing != null)
                        {
                            CancelStepChangeMessageArgs args = new CancelStepChangeMessageArgs();
                            args.Cancel = false;
                            args.NextStepIndex = m_nextStep.Index;
                            args.NextStepName = m_nextStep.Text;
                            args.CurrentStepIndex = m_currentStep.Index;
                            args.CurrentStepName = m_currentStep.Text;
                            this.WizardClosing(this, args);

                            // Only a cancel restores nCurItem here; with no WizardClosing handler,
                            // or when no handler cancels, every item stays inactive after
                            // ItemClicked.
                            if (args.Cancel == true) RestoreActiveItem(nCurItem);
                        }
                    }
                    else
                    {
                        // ShowStep(string) looks the target up again by Text, so if several items
                        // share that text the lowest position among them ends up active.
                        if (this.RequestStepChange(m_currentStep, m_nextStep) == true)
                        {
                            m_nextStep.Attention = true;
                            // Attention set here is cleared again by SendChangeEvent inside
                            // ShowStep.
                            this.ShowStep(m_nextStep.Text);
                        }
                        else
                            RestoreActiveItem(nCurItem);
                    }
                    this.Invalidate();
                    this.Update();
                }
            }
        }

        /// <summary>
        /// Returns true when no StepChanging handler is attached or when the args come back with
        /// Cancel still false; all subscribers share one args object, so the last handler to set
        /// Cancel decides.
        /// </summary>
        protected virtual bool RequestStepChange(IFlowItem senderItem, IFlowItem receiverItem)
        {
            bool bSwitchStep = true;
            if (this.StepChanging != null)
            {
                CancelStepChangeMessageArgs args = new CancelStepChangeMessageArgs();
                args.Cancel = false;
                args.NextStepIndex = receiverItem.Index;
                args.NextStepName = receiverItem.Text;
                args.CurrentStepIndex = senderItem.Index;
                args.CurrentStepName = senderItem.Text;
                this.StepChanging(this, args);
                if (args.Cancel == true)
                    bSwitchStep = false;
            }
            return bSwitchStep;
        }

        /// <summary>
        /// Moves the current step to item and raises StepChanged. By default the step being left is
        /// disabled, so ItemClicked ignores it until EnableStep or EnableAllSteps enables it again.
        /// </summary>
        protected virtual void SendChangeEvent(IFlowItem item)
        {
            // Close is re-enabled first, but when it is also the old current step, as after
            // construction, the next line disables it again.
            this.m_Items[0].Disabled = false;
            if (m_bEnableAll == false)
                this.m_currentStep.Disabled = true;
            item.Active = true;
            item.Attention = false;

            // If item is the same object as the old current step, the line below re-enables it
            // after the disable above.
            this.m_currentStep = item;
            this.m_currentStep.Disabled = false;

            StepChangeMessageArgs args = new StepChangeMessageArgs();
            args.StepIndex = item.Index;
            args.StepName = item.Text;
            // Cleared before handlers run, so a StepChanged handler sees no pending next step.
            m_nextStep = null;
            if (StepChanged != null)
                this.StepChanged(this, args);
        }

        /// <summary>
        /// Fills the background, then a dusty-gray band from the middle line to the bottom, then
        /// draws each item from the last position to the first.
        /// </summary>
        protected virtual void WizardFlowBar_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            RALVONOColor color = new RALVONOColor(Enabled);
            Graphics grfx = e.Graphics;
            Rectangle clipRect = this.ClientRectangle;
            Brush gW = new SolidBrush(color.GetGrayWhite());
            Brush gDugray = new SolidBrush(color.GetDustyGray());
			Brush white = new SolidBrush(color.GetWhite());
            Brush cCoral = new SolidBrush(color.GetCoralRed());
            Brush cVermill = new SolidBrush(RALVONOColor.Vermillion);
            grfx.FillRectangle(gW, clipRect);
            Rectangle bottomRect;
            bottomRect = new Rectangle(clipRect.X, m_nMiddlePos, this.ClientRectangle.Width, this.ClientRectangle.Height - m_nMiddlePos);
            grfx.FillRectangle(gDugray, bottomRect);
            grfx.SmoothingMode = SmoothingMode.AntiAlias;
            // Reverse order paints lower positions last, so each item's point covers the notch of
            // the item to its right that reaches back into its space.
            for (int i = m_Items.Count - 1; i >= 0; i--)
            {
                IFlowItem item = (IFlowItem)m_Items[i];
                if (item.Active)
                {
                    // Active item: white bottom and the larger active-top region in coral, or
                    // vermillion while hovered.
                    grfx.FillRegion(white, item.RegionBottom);
                    if (item.MouseOver)
                        grfx.FillRegion(cVermill, item.RegionActiveTop);
                    else
                        grfx.FillRegion(cCoral, item.RegionActiveTop);

                    RectangleF fRectL = item.RegionBottom.GetBounds(grfx);
                    int nWidth = Convert.ToInt32(fRectL.Right);
                }
                else
                {
                    // Inactive item: bottom white while hovered, otherwise gray-white, with a
                    // dusty-gray top.
                    if (item.MouseOver)
                        grfx.FillRegion(white, item.RegionBottom);
                    else
                        grfx.FillRegion(gW, item.RegionBottom);
                    grfx.FillRegion(gDugray, item.RegionTop);

                    RectangleF fRectR = item.RegionBottom.GetBounds(grfx);
                    int nWidth = Convert.ToInt32(fRectR.Right);
                }

                Color Colour = color.GetBlackBlue();
                // Label colour is black-blue by default, coral with Attention and dusty gray when
                // Disabled; Disabled wins because it is tested last.
                if (item.Attention) Colour = color.GetCoralRed();
                if (item.Disabled) Colour = color.GetDustyGray();
                Draw.CenterString(grfx, item.Text, Colour, Font, item.LabelRectangle);
            }
        }

        public bool ContainsItem(IFlowItem value)
        {
            return m_Items.Contains(value);
        }

        /// <summary>
        /// Inserts the item at the position given by its own Index and raises StepAdded. Regions
        /// are not rebuilt here; the new item gets its shapes at the next CalculateItemRegions
        /// call.
        /// </summary>
        public void AddItem(IFlowItem item)
        {
            m_Items.Insert(item.Index, item);
            if (this.StepAdded != null)
            {
                StepChangeMessageArgs args = new StepChangeMessageArgs();
                args.StepIndex = item.Index;
                args.StepName = item.Text;
                this.StepAdded(this, args);
            }
        }

        /// <summary>
        /// Removes the first item whose Index equals stepNumber and raises StepRemoved with its
        /// Index and Text; nothing happens when none matches. Other items keep their Index values
        /// and regions until the next layout.
        /// </summary>
        public void RemoveItem(int stepNumber)
        {
            foreach (IFlowItem value in m_Items)
            {
                if (value.Index == stepNumber)
                {
                    m_Items.Remove(value);
                    if (this.StepRemoved != null)
                    {
                        StepChangeMessageArgs args = new StepChangeMessageArgs();
                        args.StepIndex = value.Index;
                        args.StepName = value.Text;
                        this.StepRemoved(this, args);
                    }
                    // Stops right after Remove so the foreach does not go on over the changed
                    // collection.
                    break;
                }
            }
        }

        /// <summary>
        /// Every item whose Text equals stepName, from last position to first, goes through
        /// SendChangeEvent and is then made the only active item; each match raises StepChanged,
        /// and with duplicates the lowest position wins.
        /// </summary>
        public void ShowStep(string stepName)
        {
            for (int count = (m_Items.Count - 1); count >= 0; count--)
            {
                IFlowItem item = (IFlowItem)m_Items[count];
                if (item.Text == stepName)
                {
                    SendChangeEvent(item);
                    // Runs after SendChangeEvent, which must still see the previous current step
                    // in order to disable it.
                    this.RestoreActiveItem(count);
                }
            }
            this.Invalidate();
            this.Update();
        }

        /// <summary>
        /// Only raises the change through SendChangeEvent; unlike the string overload it leaves
        /// other items' Active flags, the regions and the display as they are. Indices out of range
        /// are ignored.
        /// </summary>
        public void ShowStep(int stepIndex)
        {
            if (stepIndex >= 0 && stepIndex < m_Items.Count)
                SendChangeEvent((IFlowItem)m_Items[stepIndex]);
        }

        /// <summary>
        /// Enables every item with that text unless all steps are already enabled, and always
        /// re-enables item 0; it does not repaint.
        /// </summary>
        public void EnableStep(string stepName)
        {
            if (m_bEnableAll == false)
            {
                for (int count = (m_Items.Count - 1); count >= 0; count--)
                {
                    IFlowItem item = (IFlowItem)m_Items[count];
                    if (item.Text == stepName)
                        item.Disabled = false;
                }
            }
            // Relies on the Close item at position 0, added by the constructor.
            IFlowItem item2 = (IFlowItem)m_Items[0];
            item2.Disabled = false;
        }

        /// <summary>
        /// Sets Disabled on every item with that text whatever m_bEnableAll holds, keeps item 0
        /// enabled, and repaints at once.
        /// </summary>
        public void EnableStep(string stepName, bool bEnabled)
        {
            for (int count = (m_Items.Count - 1); count >= 0; count--)
            {
                IFlowItem item = (IFlowItem)m_Items[count];
                if (item.Text == stepName)
                    item.Disabled = !bEnabled;
            }
            IFlowItem item2 = (IFlowItem)m_Items[0];
            item2.Disabled = false;
            this.Invalidate();
            this.Update();
        }

        /// <summary>
        /// Stores the flag for SendChangeEvent and EnableStep, then applies it to every item; even
        /// with false, item 0 stays enabled so Close remains clickable.
        /// </summary>
        public void EnableAllSteps(bool bEnable)
        {
            m_bEnableAll = bEnable;
            for (int count = (m_Items.Count - 1); count >= 0; count--)
            {
                IFlowItem item = (IFlowItem)m_Items[count];
                item.Disabled = !m_bEnableAll;
            }
            IFlowItem item2 = (IFlowItem)m_Items[0];
            item2.Disabled = false;
        }
        #endregion    
    
        /// <summary>
        /// Builds the Close item with Index 0 and text "Close", the text the mouse-up handler
        /// compares against to raise WizardClosing.
        /// </summary>
        private void CreateCloseItem()
        {
            m_closeStep = new WizardFlowItem();
            m_closeStep.Active = false;
            m_closeStep.Attention = false;
            m_closeStep.Disabled = false;
            m_closeStep.Text = "Close";
            m_closeStep.Index = 0;
            AddItem(m_closeStep);
            // Makes Close the previous step for the first SendChangeEvent, which therefore leaves
            // Close disabled unless m_bEnableAll is set.
            m_currentStep = m_closeStep;
        }
	}
	#endregion
}
