/*
 * Builds a one-column toolbar of region-of-interest and annotation buttons on a transparent panel,
 * and turns each button click into a public event of the panel. Callers build the button set
 * through the Add methods. Each Add method creates, styles and wires one ToolBarBtn and appends it
 * to a list the caller owns, while the toolbar's layout is computed from whatever sits in
 * m_ToolBar.Buttons. A click on a push-style button checks it and unchecks the other push-style
 * buttons on the toolbar, so those act as a one-of-many selection; toggle-style buttons leave the
 * others alone. The Remove methods and ClearAll detach click handlers, and ClearAll also empties
 * the toolbar and shrinks the panel.
 */
namespace VelmeTro.GUI
{
    using VelmeTro;
    using VelmeTro.Drawing;
    using VelmeTro.General;

    using VelmeTro.SubControls;
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// ToolboxItem(true) lets the Windows Forms designer offer this panel in its toolbox.
    /// </summary>
    [ToolboxItem(true)]
    public class LMSROIButtons : RALVONOBufferedPanel
    {
        /// <summary>
        /// Each event below is raised from its matching private Click handler, with this panel as
        /// sender and null as the argument, never a ROIButtonEventArgs instance, so subscribers
        /// must not read members from e. An event with no subscribers is skipped by the null check
        /// before the call.
        /// </summary>
        public event BtnEventhandler EditBtnEvent;

        public event BtnEventhandler RectBtnEvent;

        public event BtnEventhandler EllipsisBtnEvent;

        public event BtnEventhandler CrossHairBtnEvent;

        public event BtnEventhandler PolygonBtnEvent;

        public event BtnEventhandler PolylineBtnEvent;

        public event BtnEventhandler PointBtnEvent;

        public event BtnEventhandler LineBtnEvent;

        public event BtnEventhandler ArrowBtnEvent;

        public event BtnEventhandler TextBtnEvent;

        public event BtnEventhandler DateBtnEvent;

        public event BtnEventhandler DistanceBtnEvent;

        public event BtnEventhandler CounterBtnEvent;

        /// <summary>
        /// Raised after the accept button has been checked; that button is push-style, so pressing
        /// it also unchecks whichever drawing tool was selected on the toolbar.
        /// </summary>
        public event BtnEventhandler AcceptBtnEvent;

        /// <summary>
        /// Raised after the restore button has been checked; like accept, it is push-style and
        /// takes the selection away from the current drawing tool.
        /// </summary>
        public event BtnEventhandler RestoreBtnEvent;

        public event BtnEventhandler ScalebarBtnEvent;

        /// <summary>
        /// Raised by the toggle-style erase button, whose click changes no other button's check
        /// state.
        /// </summary>
        public event BtnEventhandler EraseBtnEvent;

        public event BtnEventhandler GroupBtnEvent;

        public event BtnEventhandler UngroupBtnEvent;

        public event BtnEventhandler SelectAllBtnEvent;

        public bool EnableAllButtons;
        /// <summary>
        /// The single child control that holds the buttons; UpdateSelection walks its Buttons
        /// collection, and SetToolBarSize derives rows and height from that collection's count.
        /// </summary>
        protected RALVONOToolBar m_ToolBar;
        /// <summary>
        /// Each button field stays null until its Add method runs, then holds the most recently
        /// created button. The Remove methods use the null check to skip buttons never created. A
        /// second Add call leaves the earlier button wired to its handler but no longer reachable
        /// through the field.
        /// </summary>
        protected ToolBarBtn BtnRoiEdit;
        protected ToolBarBtn BtnRoiErase;
        protected ToolBarBtn BtnRoiGroup;
        protected ToolBarBtn BtnRoiRect;
        protected ToolBarBtn BtnRoiEllipsis;
        protected ToolBarBtn BtnRoiPolygon;
        protected ToolBarBtn BtnRoiPolyline;
        protected ToolBarBtn BtnRoiPoint;
        protected ToolBarBtn BtnRoiLine;
        protected ToolBarBtn BtnRoiScalebar;
        protected ToolBarBtn BtnRoiSelectAll;
        protected ToolBarBtn BtnRoiUngroup;
        protected ToolBarBtn BtnRoiCrossHair;
        /// <summary>
        /// Fields with the BtnAnn prefix follow the same rules as the BtnRoi fields above.
        /// </summary>
        protected ToolBarBtn BtnAnnArrow;
        protected ToolBarBtn BtnAnnAccept;
        protected ToolBarBtn BtnAnnText;
        protected ToolBarBtn BtnAnnRestore;
        protected ToolBarBtn BtnAnnDate;
        protected ToolBarBtn BtnAnnDistance;
        protected ToolBarBtn BtnAnnCounter;

        /// <exclude />
        public LMSROIButtons()
            : base()
        {
            this.Name = "LMSROIButtons";
            // With a transparent back color the parent's background shows around the toolbar
            // column.
            this.BackColor = Color.Transparent;
            // The toolbar starts empty; its size is set only when SetToolBarSize runs, from
            // OnResize or from ClearAll.
            this.m_ToolBar = new RALVONOToolBar();
            this.Controls.Add(this.m_ToolBar);
            // The toolbar must exist before Width is set: a width change raises a resize, and the
            // OnResize override calls SetToolBarSize, which dereferences m_ToolBar. That call
            // sizes the empty toolbar to 37 by 0 and pulls the panel height to 0, keeping the 40
            // px width, which leaves 3 px beside the 37 px toolbar column.
            this.Width = 40;
        }
        /// <exclude />
        public void AddEditButton(ref ArrayList ButtonList)
        {
            // The button is created unchecked and push-style, so it joins the one-of-many group.
            // It is only appended to ButtonList, not to m_ToolBar, so it takes no part in
            // UpdateSelection or sizing until the caller puts it on the toolbar.
            BtnRoiEdit = new ToolBarBtn();
            BtnRoiEdit.CheckState = false;
            // Every Add method creates its own 8 pt Font and sets white text, so all buttons share
            // one look without sharing a Font object.
            BtnRoiEdit.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            BtnRoiEdit.ForeColor = System.Drawing.Color.FromArgb(255, 255, 255);
            // Each Add method reads its image from ResourceObjects.Instance; nothing in this class
            // copies or disposes that image.
            BtnRoiEdit.Image = ResourceObjects.Instance.ROI_BUTTON_SELECT;
            BtnRoiEdit.Name = "BtnRoiEdit";
            BtnRoiEdit.Style = ToolBarBtnStyle.PushButton;
            // The handler is bound through a new EventHandler on the same method; RemoveEditButton
            // later detaches it with an equal delegate, because delegates compare equal by target
            // and method.
            BtnRoiEdit.Click += new EventHandler(BtnRoiEdit_Click);
            // ButtonList is passed by ref but only appended to, so the order of the caller's Add
            // calls decides the order of buttons in the list.
            ButtonList.Add(BtnRoiEdit);
        }

        /// <exclude />
        public void AddSelectAllButton(ref ArrayList ButtonList)
        {
            BtnRoiSelectAll = new ToolBarBtn();
            BtnRoiSelectAll.CheckState = false;
            BtnRoiSelectAll.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            BtnRoiSelectAll.ForeColor = System.Drawing.Color.FromArgb(255, 255, 255);
            BtnRoiSelectAll.Image = ResourceObjects.Instance.ROI_BUTTON_SELECT_ALL;
            BtnRoiSelectAll.Name = "BtnRoiSelectAll";
            // Unlike Edit, this button is toggle-style: its click handler never sets CheckState,
            // and UpdateSelection makes no change for a toggle button, so pressing it leaves the
            // selected drawing tool checked.
            BtnRoiSelectAll.Style = ToolBarBtnStyle.ToggleButton;
            BtnRoiSelectAll.Click += new EventHandler(BtnRoiSelectAll_Click);
            ButtonList.Add(BtnRoiSelectAll);
        }

        /// <exclude />
        public void AddEraseButton(ref ArrayList ButtonList)
        {
            BtnRoiErase = new ToolBarBtn();
            BtnRoiErase.CheckState = false;
            BtnRoiErase.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            BtnRoiErase.ForeColor = System.Drawing.Color.FromArgb(255, 255, 255);
            BtnRoiErase.Image = ResourceObjects.Instance.ROI_BUTTON_ERASE;
            // Toggle-style like select all; the group and ungroup buttons below are toggle-style
            // too.
            BtnRoiErase.Style = ToolBarBtnStyle.ToggleButton;
            BtnRoiErase.Click += new EventHandler(BtnRoiErase_Click);
            ButtonList.Add(BtnRoiErase);
        }

        /// <exclude />
        public void AddGroupButton(ref ArrayList ButtonList)
        {
            BtnRoiGroup = new ToolBarBtn();
            BtnRoiGroup.CheckState = false;
            BtnRoiGroup.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            BtnRoiGroup.ForeColor = System.Drawing.Color.FromArgb(255, 255, 255);
            BtnRoiGroup.Image = ResourceObjects.Instance.ROI_BUTTON_GROUP;
            BtnRoiGroup.Name = "BtnRoiGroup";
            BtnRoiGroup.Style = ToolBarBtnStyle.ToggleButton;
            BtnRoiGroup.Click += new EventHandler(BtnRoiGroup_Click);
            ButtonList.Add(BtnRoiGroup);
        }

        /// <exclude />
        public void AddUngroupButton(ref ArrayList ButtonList)
        {
            BtnRoiUngroup = new ToolBarBtn();
            BtnRoiUngroup.CheckState = false;
            BtnRoiUngroup.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            BtnRoiUngroup.ForeColor = System.Drawing.Color.FromArgb(255, 255, 255);
            BtnRoiUngroup.Image = ResourceObjects.Instance.ROI_BUTTON_UNGROUP;
            BtnRoiUngroup.Name = "BtnRoiUngroup";
            BtnRoiUngroup.Style = ToolBarBtnStyle.ToggleButton;
            BtnRoiUngroup.Click += new EventHandler(BtnRoiUngroup_Click);
            ButtonList.Add(BtnRoiUngroup);
        }

        /// <exclude />
        public void AddRectangleButton(ref ArrayList ButtonList)
        {
            BtnRoiRect = new ToolBarBtn();
            BtnRoiRect.CheckState = false;
            BtnRoiRect.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            BtnRoiRect.ForeColor = System.Drawing.Color.FromArgb(255, 255, 255);
            BtnRoiRect.Image = ResourceObjects.Instance.ROI_BUTTON_RECT;
            BtnRoiRect.Name = "BtnRoiRect";
            // The shape tools from here on are push-style, so once they are on the toolbar only
            // one of them stays checked at a time.
            BtnRoiRect.Style = ToolBarBtnStyle.PushButton;
            BtnRoiRect.Click += new EventHandler(BtnRoiRect_Click);
            ButtonList.Add(BtnRoiRect);
        }

        /// <exclude />
        public void AddEllipsisButton(ref ArrayList ButtonList)
        {
            BtnRoiEllipsis = new ToolBarBtn();
            BtnRoiEllipsis.CheckState = false;
            BtnRoiEllipsis.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            BtnRoiEllipsis.ForeColor = System.Drawing.Color.FromArgb(255, 255, 255);
            BtnRoiEllipsis.Image = ResourceObjects.Instance.ROI_BUTTON_ELLIPSIS;
            BtnRoiEllipsis.Name = "BtnRoiEllipsis";
            BtnRoiEllipsis.Style = ToolBarBtnStyle.PushButton;
            BtnRoiEllipsis.Click += new EventHandler(BtnRoiEllipsis_Click);
            ButtonList.Add(BtnRoiEllipsis);
        }

        /// <exclude />
        public void AddCrossHairButton(ref ArrayList ButtonList)
        {
            BtnRoiCrossHair = new ToolBarBtn();
            BtnRoiCrossHair.CheckState = false;
            BtnRoiCrossHair.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            BtnRoiCrossHair.ForeColor = System.Drawing.Color.FromArgb(255, 255, 255);
            BtnRoiCrossHair.Image = ResourceObjects.Instance.ROI_BUTTON_CROSSHAIR;
            BtnRoiCrossHair.Name = "BtnRoiCrossHair";
            // The cross hair is push-style like the shape tools, so selecting it unchecks any
            // selected shape tool and the reverse.
            BtnRoiCrossHair.Style = ToolBarBtnStyle.PushButton;
            BtnRoiCrossHair.Click += new EventHandler(BtnRoiCrossHair_Click);
            ButtonList.Add(BtnRoiCrossHair);
        }

        /// <exclude />
        public void AddPolygonButton(ref ArrayList ButtonList)
        {
            BtnRoiPolygon = new ToolBarBtn();
            BtnRoiPolygon.CheckState = false;
            BtnRoiPolygon.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            BtnRoiPolygon.ForeColor = System.Drawing.Color.FromArgb(255, 255, 255);
            BtnRoiPolygon.Image = ResourceObjects.Instance.ROI_BUTTON_POLYGON;
            BtnRoiPolygon.Name = "BtnRoiPolygon";
            BtnRoiPolygon.Style = ToolBarBtnStyle.PushButton;
            BtnRoiPolygon.Click += new EventHandler(BtnRoiPolygon_Click);
            ButtonList.Add(BtnRoiPolygon);
        }

        /// <exclude />
        public void AddPolylineButton(ref ArrayList ButtonList)
        {
            BtnRoiPolyline = new ToolBarBtn();
            BtnRoiPolyline.CheckState = false;
            BtnRoiPolyline.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            BtnRoiPolyline.ForeColor = System.Drawing.Color.FromArgb(255, 255, 255);
            BtnRoiPolyline.Image = ResourceObjects.Instance.ROI_BUTTON_POLYLINE;
            BtnRoiPolyline.Name = "BtnRoiPolyline";
            BtnRoiPolyline.Style = ToolBarBtnStyle.PushButton;
            BtnRoiPolyline.Click += new EventHandler(BtnRoiPolyline_Click);
            ButtonList.Add(BtnRoiPolyline);
        }

        /// <exclude />
        public void AddPointButton(ref ArrayList ButtonList)
        {
            BtnRoiPoint = new ToolBarBtn();
            BtnRoiPoint.CheckState = false;
            BtnRoiPoint.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            BtnRoiPoint.ForeColor = System.Drawing.Color.FromArgb(255, 255, 255);
            BtnRoiPoint.Image = ResourceObjects.Instance.ROI_BUTTON_POINT;
            BtnRoiPoint.Name = "BtnRoiPoint";
            BtnRoiPoint.Style = ToolBarBtnStyle.PushButton;
            BtnRoiPoint.Click += new EventHandler(BtnRoiPoint_Click);
            ButtonList.Add(BtnRoiPoint);
        }

        /// <exclude />
        public void AddLineButton(ref ArrayList ButtonList)
        {
            BtnRoiLine = new ToolBarBtn();
            BtnRoiLine.CheckState = false;
            BtnRoiLine.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            BtnRoiLine.ForeColor = System.Drawing.Color.FromArgb(255, 255, 255);
            BtnRoiLine.Image = ResourceObjects.Instance.ROI_BUTTON_LINE;
            BtnRoiLine.Name = "BtnRoiLine";
            BtnRoiLine.Style = ToolBarBtnStyle.PushButton;
            BtnRoiLine.Click += new EventHandler(BtnRoiLine_Click);
            ButtonList.Add(BtnRoiLine);
        }

        /// <exclude />
        public void AddArrowButton(ref ArrayList ButtonList)
        {
            BtnAnnArrow = new ToolBarBtn();
            BtnAnnArrow.CheckState = false;
            BtnAnnArrow.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            BtnAnnArrow.ForeColor = System.Drawing.Color.FromArgb(255, 255, 255);
            BtnAnnArrow.Image = ResourceObjects.Instance.ROI_BUTTON_ARROW;
            BtnAnnArrow.Name = "BtnAnnArrow";
            // The annotation buttons are push-style as well and share the same one-of-many group
            // with the ROI drawing tools.
            BtnAnnArrow.Style = ToolBarBtnStyle.PushButton;
            BtnAnnArrow.Click += new EventHandler(BtnAnnArrow_Click);
            ButtonList.Add(BtnAnnArrow);
        }

        /// <exclude />
        public void AddAnnTextButton(ref ArrayList ButtonList)
        {
            BtnAnnText = new ToolBarBtn();
            BtnAnnText.CheckState = false;
            BtnAnnText.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            BtnAnnText.ForeColor = System.Drawing.Color.FromArgb(255, 255, 255);
            BtnAnnText.Image = ResourceObjects.Instance.ROI_BUTTON_ANNTEXT;
            BtnAnnText.Name = "BtnAnnText";
            BtnAnnText.Style = ToolBarBtnStyle.PushButton;
            BtnAnnText.Click += new EventHandler(BtnAnnText_Click);
            ButtonList.Add(BtnAnnText);
        }

        /// <exclude />
        public void AddAnnDateButton(ref ArrayList ButtonList)
        {
            BtnAnnDate = new ToolBarBtn();
            BtnAnnDate.CheckState = false;
            BtnAnnDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            BtnAnnDate.ForeColor = System.Drawing.Color.FromArgb(255, 255, 255);
            BtnAnnDate.Image = ResourceObjects.Instance.ROI_BUTTON_ANNDATE;
            BtnAnnDate.Name = "BtnAnnDate";
            BtnAnnDate.Style = ToolBarBtnStyle.PushButton;
            BtnAnnDate.Click += new EventHandler(BtnAnnDate_Click);
            ButtonList.Add(BtnAnnDate);
        }

        /// <exclude />
        public void AddAnnAcceptButton(ref ArrayList ButtonList)
        {
            BtnAnnAccept = new ToolBarBtn();
            BtnAnnAccept.CheckState = false;
            BtnAnnAccept.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            BtnAnnAccept.ForeColor = System.Drawing.Color.FromArgb(255, 255, 255);
            // The accept button takes its image from PLAYER_BUTTON_DOWN rather than from one of
            // the ROI images.
            BtnAnnAccept.Image = ResourceObjects.Instance.PLAYER_BUTTON_DOWN;
            BtnAnnAccept.Name = "BtnAnnAccept";
            BtnAnnAccept.Style = ToolBarBtnStyle.PushButton;
            BtnAnnAccept.Click += new EventHandler(BtnAnnAccept_Click);
            ButtonList.Add(BtnAnnAccept);
        }

        /// <exclude />
        public void AddAnnRestoreButton(ref ArrayList ButtonList)
        {
            BtnAnnRestore = new ToolBarBtn();
            BtnAnnRestore.CheckState = false;
            BtnAnnRestore.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            BtnAnnRestore.ForeColor = System.Drawing.Color.FromArgb(255, 255, 255);
            // The restore button is shown with the ROI_BUTTON_ANNSHOW image.
            BtnAnnRestore.Image = ResourceObjects.Instance.ROI_BUTTON_ANNSHOW;
            BtnAnnRestore.Name = "BtnAnnRestore";
            BtnAnnRestore.Style = ToolBarBtnStyle.PushButton;
            BtnAnnRestore.Click += new EventHandler(BtnAnnRestore_Click);
            ButtonList.Add(BtnAnnRestore);
        }

        /// <exclude />
        public void AddAnnCounterButton(ref ArrayList ButtonList)
        {
            BtnAnnCounter = new ToolBarBtn();
            BtnAnnCounter.CheckState = false;
            BtnAnnCounter.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            BtnAnnCounter.ForeColor = System.Drawing.Color.FromArgb(255, 255, 255);
            BtnAnnCounter.Image = ResourceObjects.Instance.ROI_BUTTON_ANNCTR;
            BtnAnnCounter.Name = "BtnAnnCounter";
            BtnAnnCounter.Style = ToolBarBtnStyle.PushButton;
            BtnAnnCounter.Click += new EventHandler(BtnAnnCounter_Click);
            ButtonList.Add(BtnAnnCounter);
        }

        /// <exclude />
        public void AddAnnDistanceButton(ref ArrayList ButtonList)
        {
            BtnAnnDistance = new ToolBarBtn();
            BtnAnnDistance.CheckState = false;
            BtnAnnDistance.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            BtnAnnDistance.ForeColor = System.Drawing.Color.FromArgb(255, 255, 255);
            // Distance uses the same ROI_BUTTON_SCALEBAR image as the scale bar button, so the two
            // look alike on the toolbar but raise DistanceBtnEvent and ScalebarBtnEvent
            // respectively.
            BtnAnnDistance.Image = ResourceObjects.Instance.ROI_BUTTON_SCALEBAR;
            BtnAnnDistance.Name = "BtnAnnDistance";
            BtnAnnDistance.Style = ToolBarBtnStyle.PushButton;
            BtnAnnDistance.Click += new EventHandler(BtnAnnDistance_Click);
            ButtonList.Add(BtnAnnDistance);
        }

        /// <exclude />
        public void AddScalebarButton(ref ArrayList ButtonList)
        {
            BtnRoiScalebar = new ToolBarBtn();
            BtnRoiScalebar.CheckState = false;
            BtnRoiScalebar.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            BtnRoiScalebar.ForeColor = System.Drawing.Color.FromArgb(255, 255, 255);
            BtnRoiScalebar.Image = ResourceObjects.Instance.ROI_BUTTON_SCALEBAR;
            BtnRoiScalebar.Name = "BtnRoiScalebar";
            BtnRoiScalebar.Style = ToolBarBtnStyle.PushButton;
            BtnRoiScalebar.Click += new EventHandler(BtnRoiScalebar_Click);
            ButtonList.Add(BtnRoiScalebar);
        }

        /// <exclude />
        public void RemoveEditButton()
        {
            // Only the Click handler is detached. The button stays in the caller's list and on the
            // toolbar, still takes part in UpdateSelection when another push button is clicked,
            // and simply no longer raises EditBtnEvent. A null field makes this a no-op, and
            // removing a handler that is not attached changes nothing.
            if (this.BtnRoiEdit != null)
            {
                this.BtnRoiEdit.Click -= new EventHandler(BtnRoiEdit_Click);
            }
        }
        /// <exclude />
        public void RemoveSelectAllButton()
        {
            if (this.BtnRoiSelectAll != null)
            {
                // As in RemoveEditButton, the button itself is kept and only stops raising
                // SelectAllBtnEvent.
                this.BtnRoiSelectAll.Click -= new EventHandler(BtnRoiSelectAll_Click);
            }
        }
        /// <exclude />
        public void RemoveGroupButton()
        {
            if (this.BtnRoiGroup != null)
            {
                this.BtnRoiGroup.Click -= new EventHandler(BtnRoiGroup_Click);
            }
        }
        /// <exclude />
        public void RemoveUngroupButton()
        {
            if (this.BtnRoiUngroup != null)
            {
                this.BtnRoiUngroup.Click -= new EventHandler(BtnRoiUngroup_Click);
            }
        }
        /// <exclude />
        public void RemoveEraseButton()
        {
            if (this.BtnRoiErase != null)
            {
                this.BtnRoiErase.Click -= new EventHandler(BtnRoiErase_Click);
            }
        }

        /// <exclude />
        public void RemoveRectangleButton()
        {
            if (this.BtnRoiRect != null)
            {
                this.BtnRoiRect.Click -= new EventHandler(BtnRoiRect_Click);
            }
        }

        /// <exclude />
        public void RemoveEllipsisButton()
        {
            if (this.BtnRoiEllipsis != null)
            {
                this.BtnRoiEllipsis.Click -= new EventHandler(BtnRoiEllipsis_Click);
            }
        }

        /// <exclude />
        public void RemoveCrossHairButton()
        {
            if (this.BtnRoiCrossHair != null)
            {
                this.BtnRoiCrossHair.Click -= new EventHandler(BtnRoiCrossHair_Click);
            }
        }

        /// <exclude />
        public void RemovePolygonButton()
        {
            if (this.BtnRoiPolygon != null)
            {
                this.BtnRoiPolygon.Click -= new EventHandler(BtnRoiPolygon_Click);
            }
        }

        /// <exclude />
        public void RemovePolylineButton()
        {
            if (this.BtnRoiPolyline != null)
            {
                this.BtnRoiPolyline.Click -= new EventHandler(BtnRoiPolyline_Click);
            }
        }

        /// <exclude />
        public void RemoveLineButton()
        {
            if (this.BtnRoiLine != null)
            {
                this.BtnRoiLine.Click -= new EventHandler(BtnRoiLine_Click);
            }
        }

        /// <exclude />
        public void RemoveAnnArrow()
        {
            // Detaches the arrow button's handler in the same way as the other Remove methods, so
            // it stops raising ArrowBtnEvent.
            if (this.BtnAnnArrow != null)
            {
                this.BtnAnnArrow.Click -= new EventHandler(BtnAnnArrow_Click);
            }
        }

        /// <exclude />
        public void RemovePointButton()
        {
            if (this.BtnRoiPoint != null)
            {
                this.BtnRoiPoint.Click -= new EventHandler(BtnRoiPoint_Click);
            }
        }

        /// <exclude />
        public void RemoveScalebarButton()
        {
            if (this.BtnRoiScalebar != null)
            {
                this.BtnRoiScalebar.Click -= new EventHandler(BtnRoiScalebar_Click);
            }
        }

        /// <exclude />
        public void ClearAll()
        {
            // Handlers are detached while the button fields still point at the buttons; the fields
            // are not reset, so calling ClearAll again repeats these removals with no further
            // effect.
            this.RemoveEditButton();
            this.RemoveSelectAllButton();
            this.RemoveEraseButton();
            this.RemoveGroupButton();
            this.RemoveUngroupButton();
            this.RemoveLineButton();
            this.RemoveAnnArrow();
            this.RemovePointButton();
            this.RemoveScalebarButton();
            this.RemoveRectangleButton();
            this.RemoveEllipsisButton();
            this.RemovePolygonButton();
            this.RemovePolylineButton();

            // Emptying the collection drops the buttons from UpdateSelection; SetToolBarSize then
            // sets Rows to 0 and the toolbar and panel heights to 0.
            this.m_ToolBar.Buttons.Clear();
            SetToolBarSize(); 
        }
        /// <exclude />
        public class ROIButtonEventArgs : EventArgs
        {
        }

        /// <summary>
        /// Signature shared by all the panel's events; sender is the panel itself, not the
        /// ToolBarBtn that was clicked.
        /// </summary>
        public delegate void BtnEventhandler(object sender, ROIButtonEventArgs e);

        /// <summary>
        /// Push-button click path: check the clicked button, uncheck the other push buttons, then
        /// raise the event, so subscribers already see the new check state. For example, with Line
        /// checked, a click on Rect leaves Rect checked and Line unchecked before RectBtnEvent
        /// fires. The cast relies on the handler being attached only to ToolBarBtn instances, as
        /// the Add methods do.
        /// </summary>
        private void BtnRoiRect_Click(object sender, EventArgs e)
        {
            ((ToolBarBtn)sender).CheckState = true;
            UpdateSelection((ToolBarBtn)sender);
            if (RectBtnEvent != null)
                RectBtnEvent(this, null);
        }

        private void BtnRoiEdit_Click(object sender, EventArgs e)
        {
            ((ToolBarBtn)sender).CheckState = true;
            UpdateSelection((ToolBarBtn)sender);
            if (EditBtnEvent != null)
                EditBtnEvent(this, null);
        }

        /// <summary>
        /// Toggle path: no CheckState is set here, and UpdateSelection changes nothing because the
        /// clicked button is not push-style, so the current drawing tool stays selected.
        /// </summary>
        private void BtnRoiSelectAll_Click(object sender, EventArgs e)
        {
            UpdateSelection((ToolBarBtn)sender);
            if (SelectAllBtnEvent != null)
                SelectAllBtnEvent(this, null);
        }

        /// <summary>
        /// Same toggle path as select all; the erase click never alters the check state of the
        /// drawing tools.
        /// </summary>
        private void BtnRoiErase_Click(object sender, EventArgs e)
        {
            UpdateSelection((ToolBarBtn)sender);
            if (this.EraseBtnEvent != null)
                this.EraseBtnEvent(this, null);
        }

        /// <summary>
        /// Toggle path again; grouping leaves the drawing-tool selection as it was.
        /// </summary>
        private void BtnRoiGroup_Click(object sender, EventArgs e)
        {
            UpdateSelection((ToolBarBtn)sender);
            if (this.GroupBtnEvent != null)
                this.GroupBtnEvent(this, null);
        }

        /// <summary>
        /// Toggle path again; ungrouping leaves the drawing-tool selection as it was.
        /// </summary>
        private void BtnRoiUngroup_Click(object sender, EventArgs e)
        {
            UpdateSelection((ToolBarBtn)sender);
            if (this.UngroupBtnEvent != null)
                this.UngroupBtnEvent(this, null);
        }

        /// <summary>
        /// The same push-button path as Rect: polygon becomes the only checked push button before
        /// PolygonBtnEvent is raised.
        /// </summary>
        private void BtnRoiPolygon_Click(object sender, EventArgs e)
        {
            ((ToolBarBtn)sender).CheckState = true;
            UpdateSelection((ToolBarBtn)sender);
            if (this.PolygonBtnEvent != null)
                this.PolygonBtnEvent(this, null);
        }

        private void BtnRoiPolyline_Click(object sender, EventArgs e)
        {
            ((ToolBarBtn)sender).CheckState = true;
            UpdateSelection((ToolBarBtn)sender);
            if (this.PolylineBtnEvent != null)
                this.PolylineBtnEvent(this, null);
        }

        private void BtnRoiPoint_Click(object sender, EventArgs e)
        {
            ((ToolBarBtn)sender).CheckState = true;
            UpdateSelection((ToolBarBtn)sender);
            if (this.PointBtnEvent != null)
                this.PointBtnEvent(this, null);
        }

        private void BtnRoiLine_Click(object sender, EventArgs e)
        {
            ((ToolBarBtn)sender).CheckState = true;
            UpdateSelection((ToolBarBtn)sender);
            if (this.LineBtnEvent != null)
                this.LineBtnEvent(this, null);
        }

        private void BtnAnnArrow_Click(object sender, EventArgs e)
        {
            ((ToolBarBtn)sender).CheckState = true;
            UpdateSelection((ToolBarBtn)sender);
            if (this.ArrowBtnEvent != null)
                this.ArrowBtnEvent(this, null);
        }

        /// <summary>
        /// Text and date annotation buttons use the push path, so starting either one clears the
        /// selected shape tool.
        /// </summary>
        private void BtnAnnText_Click(object sender, EventArgs e)
        {
            ((ToolBarBtn)sender).CheckState = true;
            UpdateSelection((ToolBarBtn)sender);
            if (this.TextBtnEvent != null)
                this.TextBtnEvent(this, null);
        }

        private void BtnAnnDate_Click(object sender, EventArgs e)
        {
            ((ToolBarBtn)sender).CheckState = true;
            UpdateSelection((ToolBarBtn)sender);
            if (this.DateBtnEvent != null)
                this.DateBtnEvent(this, null);
        }

        private void BtnAnnCounter_Click(object sender, EventArgs e)
        {
            ((ToolBarBtn)sender).CheckState = true;
            UpdateSelection((ToolBarBtn)sender);
            if (this.CounterBtnEvent != null)
                this.CounterBtnEvent(this, null);
        }

        /// <summary>
        /// Accept takes the push path: it ends up checked itself and unchecks the drawing tool that
        /// was selected before.
        /// </summary>
        private void BtnAnnAccept_Click(object sender, EventArgs e)
        {
            ((ToolBarBtn)sender).CheckState = true;
            UpdateSelection((ToolBarBtn)sender);
            if (this.AcceptBtnEvent != null)
                this.AcceptBtnEvent(this, null);
        }

        private void BtnAnnRestore_Click(object sender, EventArgs e)
        {
            ((ToolBarBtn)sender).CheckState = true;
            UpdateSelection((ToolBarBtn)sender);
            if (this.RestoreBtnEvent != null)
                this.RestoreBtnEvent(this, null);
        }

        /// <summary>
        /// Distance takes the push path even though it shares its image with the scale bar; both
        /// uncheck each other like any two push buttons.
        /// </summary>
        private void BtnAnnDistance_Click(object sender, EventArgs e)
        {
            ((ToolBarBtn)sender).CheckState = true;
            UpdateSelection((ToolBarBtn)sender);
            if (this.DistanceBtnEvent != null)
                this.DistanceBtnEvent(this, null);
        }

        private void BtnRoiScalebar_Click(object sender, EventArgs e)
        {
            ((ToolBarBtn)sender).CheckState = true;
            UpdateSelection((ToolBarBtn)sender);
            if (this.ScalebarBtnEvent != null)
                this.ScalebarBtnEvent(this, null);
        }

        private void BtnRoiEllipsis_Click(object sender, EventArgs e)
        {
            ((ToolBarBtn)sender).CheckState = true;
            UpdateSelection((ToolBarBtn)sender);
            if (EllipsisBtnEvent != null)
                EllipsisBtnEvent(this, null);
        }

        private void BtnRoiCrossHair_Click(object sender, EventArgs e)
        {
            ((ToolBarBtn)sender).CheckState = true;
            UpdateSelection((ToolBarBtn)sender);
            if (CrossHairBtnEvent != null)
                CrossHairBtnEvent(this, null);
        }




        /// <summary>
        /// Unchecks every push-style toolbar button except the given one, but only when the given
        /// button is itself push-style; toggle buttons are never changed here. It walks
        /// m_ToolBar.Buttons, so buttons kept only in a caller's list are untouched, and the
        /// foreach cast expects every item in the collection to be a ToolBarBtn.
        /// </summary>
        private void UpdateSelection(ToolBarBtn button)
        {
            foreach (ToolBarBtn b in m_ToolBar.Buttons)
            {
                // Example: the toolbar holds Rect (checked), Polygon, and Erase (checked, toggle);
                // clicking Polygon unchecks Rect, skips Polygon through Equals, and leaves Erase
                // checked because its style is not PushButton.
                if (!b.Equals(button) &&
                    b.Style == ToolBarBtnStyle.PushButton &&
                    button.Style == ToolBarBtnStyle.PushButton)
                {
                    b.CheckState = false;
                }
            }
        }

        /// <summary>
        /// This method sets the <see cref="T:VelmeTro.SubControls.ToolBarBtn"/> 
        /// <paramref name="button"/> checked and therefore applies all 
        /// mechanisms which come along with the transition from unchecked
        /// to checked. It is in particular useful, when the task bars are 
        /// used like toggle buttons: only one item is checked at any time.
        /// </summary>
        /// <param name="button">
        /// A <see cref="T:VelmeTro.SubControls.ToolBarBtn"/> which 
        /// should be checked. 
        /// </param>
        protected void SetButtonChecked( ToolBarBtn button )
        {
            // Selects a button from code with the same check and uncheck steps as a click, but
            // raises none of the panel's events; a null button is ignored.
            if ( null != button )
            {
                button.CheckState = true;
                UpdateSelection(button);
            }
        }

        protected void SetToolBarSize()
        {
            // The toolbar is pinned to the panel's top-left corner and laid out as one column with
            // one row per button, each cell 37 px square.
            m_ToolBar.Location = new Point(0, 0);
            m_ToolBar.Rows = m_ToolBar.Buttons.Count;
            m_ToolBar.Columns = 1;
            // Height grows linearly with the button count: 6 buttons give 37 by 222, and 0 buttons
            // give 37 by 0.
            m_ToolBar.Size = new Size(37, m_ToolBar.Buttons.Count * 37);
            // Only the panel's height follows the toolbar; its width, 40 from the constructor
            // unless changed later, is kept as it is.
            Size = new Size(Width, m_ToolBar.Height);
        }
        protected override void OnResize(EventArgs e)
        {
            // Base handling runs first, then the layout is redone, which forces the panel height
            // back to the toolbar's height; a resize from outside can therefore change only the
            // panel's width.
            base.OnResize(e);
            this.SetToolBarSize();
        }
    }
}
