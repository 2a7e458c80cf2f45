using System;
using System.Drawing;
using System.Drawing.Text;
using System.ComponentModel;
using System.Windows.Forms;
using VelmeTro.Collections;
using VelmeTro.General;
using VelmeTro.Drawing;

namespace VelmeTro.GUI
{
	/// <summary>
	/// Summary description for WorkflowBar.
	/// </summary>

    [Designer(typeof(VelmeTro.SubControls.WorkflowBarControlDesigner))]
	[ToolboxBitmap(typeof(RALVONOWorkflowBar), "RALVONOWorkflowBar.bmp")]
    [ToolboxItem(true)]
	public class RALVONOWorkflowBar : System.Windows.Forms.Control
	{
        protected VelmeTro.Collections.WorkflowItemCollection	m_Items;
        protected int                                                   m_nMiddlePos;
        protected string                                                m_WorkflowText;
        protected int                                                   m_StartPosX;
		protected int								                    m_ItemHeight;
		protected Point								                    m_ConnectionPoint;
        protected RALVONOContextMenu                                        m_ContextMenu;
        protected VelmeTro.SubControls.ModeSelector            m_ModeSelector;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		protected System.ComponentModel.Component components;

        public class MessageArgs : System.EventArgs
        {
            public int Index; //1
            public object ID; //2
            public string Text; //3
        }
        EventHandler OnChanged;

        /// <summary>
        /// Occurs when an Workflow Item of the WorkflowBar was clicked...
        /// </summary>
        [Category("WorkflowBar Events")]
        [Description("Event fired if active workflow item was changed.")]        
        [Bindable( true )]
        public event EventHandler WorkflowChanged
        {
            add { OnChanged += value; }
            remove { OnChanged -= value; }
        }

		static EventHandler	OnStaticChanged;

		/// <summary>
		/// Occurs when an Workflow Item of any WorkflowBar was clicked...
		/// </summary>
		public static event EventHandler WorkflowChangedStatic
		{
			add { OnStaticChanged	+= value; }
			remove { OnStaticChanged	-= value; }
		}
		EventHandler OnConnectionPointChanged;

		/// <summary>
		/// Occurs when an Workflow Item was added, removed or moved...
		/// </summary>
        [Category("WorkflowBar Events")]
        [Description("Event fired if connection point was changed.")]        
        [Browsable( true )]
		public event EventHandler ConnectionPointChanged
		{
			add { OnConnectionPointChanged += value; }
			remove { OnConnectionPointChanged -= value; }
		}

		VelmeTro.SubControls.ModeSelector.ModeChangedEventHandler	OnModeChanged;

		/// <summary>
		/// Occurs if mode was changed.
		/// </summary>
        [Category("WorkflowBar Events")]
        [Description("Event fired if mode was changed.")]
        [Bindable( true )]
        public event VelmeTro.SubControls.ModeSelector.ModeChangedEventHandler ModeChanged
		{
			add { OnModeChanged	+= value; }
			remove { OnModeChanged	-= value; }
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="RALVONOWorkflowBar"/> class.
		/// </summary>
		public RALVONOWorkflowBar()
		{
            // Double buffering with full painting in WM_PAINT matters here because the bar is
            // invalidated on every mouse move.
            SetStyle( ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true );
			InitializeComponent();

            // The selector is created before the item collection and the layout fields, so
            // CalculateItemRegions can always read its Count and Width.
            m_ModeSelector = new VelmeTro.SubControls.ModeSelector();

			Controls.Add( m_ModeSelector );
			
			//
			// Init members, ...
			//

            m_Items                  = new VelmeTro.Collections.WorkflowItemCollection(this);
            // Inserting, inserting-done, removal-done and clearing all rebuild the regions, so every
            // item has shapes before it can be painted or hit-tested.
            m_Items.Inserted        += new VelmeTro.Collections.CollectionWithEvents.CollectionChange( this.OnInsertedItem );
            m_Items.Inserting       += new VelmeTro.Collections.CollectionWithEvents.CollectionChange( this.OnInsertingItem );
            m_Items.Removed         += new VelmeTro.Collections.CollectionWithEvents.CollectionChange( this.OnRemovingItem );
            m_Items.Cleared         += new VelmeTro.Collections.CollectionWithEvents.CollectionClear( this.OnClearedItems );

            BackColor				 = RALVONOColor.GrayWhite;
            Font					 = FontHelper.GetUnivers57Font( 10f, FontStyle.Regular );
			// The layout depends on this height. Half height is (32-4)/2 = 14 and full height is
			// 14+4 = 18. Each shape has a top band of 16 px and a bottom band of 12 px, with a 4
			// px gap at the middle line.
			m_ItemHeight			 = 32;
			m_StartPosX				 = 11;
			m_WorkflowText		     = ResourceObjects.Instance.S_WorkflowBarText;
            Size                     = new System.Drawing.Size( 100, 48 );
            // The middle line is 14 px above the bottom edge. For the fixed height of 48 it is 48
            // - 14 = 34.
            m_nMiddlePos			 = (this.ClientRectangle.Bottom) - (m_ItemHeight-4)/2;

			//
			// Mode selector stuff....
			//
			m_ModeSelector.ModeChanged += new VelmeTro.SubControls.ModeSelector.ModeChangedEventHandler(this.m_ModeSelector_ModeChanged);
			m_ModeSelector.Visible		= false;

			m_ModeSelector.Left			= m_StartPosX;
			int	nHalfHeight   = (m_ItemHeight-4)/2;
			int	nFullHeight   = nHalfHeight+4;
			// With the middle line at 34 the selector spans from 34 - 18 = 16 to 16 + 32 = 48.
			// That is the same vertical band the item shapes use.
			m_ModeSelector.Top			= m_nMiddlePos- nFullHeight;
			// This width is what CalculateItemRegions adds to the start position whenever at least
			// one mode exists.
			m_ModeSelector.Width		= 53;
			m_ModeSelector.Height		= m_ItemHeight;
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

		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		protected virtual void InitializeComponent()
		{
            this.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.Name = "RALVONOWorkflowBar";

		}

		/// <summary>
		/// Add Modes dynamically. A Mode is the button at the beginning of WorkflowBar
		/// with menubehavior. It is normally used for switching between different
		/// layouts. Example: In Core Application WorkflowBar modes are SEM and SCAN.
		/// </summary>
		/// <param name="mode"></param>
        public void AddMode(VelmeTro.SubControls.AppDropDownCommand mode)
		{
			// Adding or removing a mode can show or hide the selector, which shifts every item by
			// its width. So the regions and the connection point are rebuilt each time.
			m_ModeSelector.AddMode(mode);
			CalculateItemRegions();
			Invalidate();
		}

		/// <summary>
		/// Delete Modes of WorkflowBar
		/// </summary>
		/// <param name="mode"></param>
		public void RemoveMode(VelmeTro.SubControls.AppDropDownCommand mode) 
		{
			m_ModeSelector.RemoveMode(mode);
			CalculateItemRegions();
			Invalidate();
		}

		/// <summary>
		/// Add multiple Modes dynamically. A Mode is the button at the beginning of WorkflowBar
		/// with menubehavior. It is normally used for switching between different
		/// layouts. Example: In Core Application WorkflowBar modes are SEM and SCAN.
		/// </summary>
		/// <param name="modes"></param>
        public void AddMode(VelmeTro.SubControls.AppDropDownCommand[] modes)
		{
			for (int i = 0; i < modes.Length; i ++)
                m_ModeSelector.AddMode(modes[i]);

			CalculateItemRegions();
			Invalidate();
		}

		/// <summary>
		/// Delete multiple Modes of WorkflowBar
		/// </summary>
		/// <param name="modes"></param>
        public void RemoveMode(VelmeTro.SubControls.AppDropDownCommand[] modes)
		{
			for (int i = 0; i < modes.Length; i ++)
                m_ModeSelector.RemoveMode(modes[i]);
			CalculateItemRegions();
			Invalidate();
		}

        public void RemoveAllModes()
        {
            m_ModeSelector.RemoveAllModes();
            CalculateItemRegions();
			Invalidate();
        }

		public void SetMode(VelmeTro.SubControls.AppDropDownCommand mode)
		{
			// Changing the current mode leaves the mode count as it is, so the layout is not
			// rebuilt here.
			m_ModeSelector.SetMode(mode);
		}

        /// <summary>
        /// Calculate region for each item in a current layout
        /// </summary>
        public virtual void CalculateItemRegions() 
		{
			// The collection can be replaced through WorkflowItems, so a null collection is
			// tolerated here.
			if (m_Items == null) return;

			//1. Find Active Item
			int nFoundIndex = -1; 
            // Only the first active item counts if more than one is flagged.
            for (int i=0; i<m_Items.Count; i++) 
			{
                VelmeTro.SubControls.WorkflowItem Item = m_Items[i];
                if (Item.Active)
				{
                    nFoundIndex = i;
					break;
				}
			}

			//2. Calulate Item regions
			int nXPos = m_StartPosX;

			//2.1 If we have a mode prepare the space for it...
			if (m_ModeSelector.Count > 0) 
			{
			  m_ModeSelector.Visible = true;
			  nXPos += m_ModeSelector.Width;
			}
			else m_ModeSelector.Visible = false;

            for (int i=0; i<m_Items.Count; i++) 
			{
                VelmeTro.SubControls.WorkflowItem Item = m_Items[i];

                // Worked example with no modes and the second of three items active. Item 0 is a
                // rectangle at x = 11, which moves x to 119. Item 1 is an outer arrow at 119,
                // which moves x to 245. Item 2 is a full arrow at 245, which moves x to 353.
                if ((i == 0) && (nFoundIndex == i+1))
                {
                    CreateRegion_Rectangle(Item, nXPos, m_nMiddlePos,106);
                    nXPos += 108;
                }

                // When item 0 is active, it falls into this branch through its first part.
                if (((i == 0) && (nFoundIndex != i+1)) || 
                    ((i != 0) && (i == nFoundIndex)))
                {
                    CreateRegion_OuterArrow(Item, nXPos, m_nMiddlePos,124);
                    nXPos += 126;
                }

                if ((i != 0) && (i != nFoundIndex-1) 
                    && (i != nFoundIndex))
                {
                    CreateRegion_FullArrow(Item, nXPos, m_nMiddlePos,106);
                    nXPos += 108;
                }

                if ((i != 0) && (i == nFoundIndex-1))
                {
                    // The advance of 90 is shorter than the width of 105, so the next shape
                    // overlaps this one's right edge by 15 px.
                    CreateRegion_InnerArrow(Item, nXPos, m_nMiddlePos, 105);
                    nXPos += 90;
                }
			}

			// The connection point is the x just past the last item, on the bottom edge. With
			// modes present it is 53 px further right.
			Point oldPoint		= m_ConnectionPoint;
			m_ConnectionPoint	= new Point(nXPos, this.ClientRectangle.Bottom);

			// Listeners are told only when the point really moves, not on every recalculation.
			if (oldPoint != m_ConnectionPoint)
				SendConnectionPointChangedEvent();
		}

		/// <summary>
		/// Region for not active topmost item
		/// </summary>
		protected virtual void CreateRegion_Rectangle( VelmeTro.SubControls.WorkflowItem Item, int nXPos, int nMPos, int nWidth) 
		{
			int nHalfHeight   = (m_ItemHeight-4)/2;
			int nFullHeight   = nHalfHeight+4;

			// The top band spans from middle-18 to middle-2, which is 16 to 32 at the default
			// height.
			Rectangle rect1	  = new Rectangle(nXPos, nMPos - nFullHeight, nWidth, nFullHeight-2);

			Rectangle rect2	  = rect1;
			rect2.Height	  = nFullHeight;

			// The bottom band starts 2 px below the middle line and runs 12 px, which ends at the
			// bottom edge.
			Rectangle rect3   = new Rectangle(nXPos, nMPos + 2, nWidth + 1, nHalfHeight-2);

			Rectangle rect4   = new Rectangle(nXPos, nMPos - nFullHeight, nWidth, m_ItemHeight);

            Item.m_RegionTop		 = new Region(rect1);
            Item.m_RegionActiveTop   = new Region(rect2);
            Item.m_RegionBottom	     = new Region(rect3);
            Item.m_LabelRectangle	 = rect1;
            Item.m_RegionClick		 = new Region(rect4);
		}

		/// <summary>
		/// Arrow with a flat left edge and a tip on the right. The tip starts 17 px before the end
		/// of the width, a 15 px slant over the 16 px top band. The active-top polygon reaches the
		/// middle line so the active item looks like one shape.
		/// </summary>
		protected virtual void CreateRegion_OuterArrow( VelmeTro.SubControls.WorkflowItem Item, int nXPos, int nMPos, int nWidth) 
		{
			int nHalfHeight   = (m_ItemHeight-4)/2;
			int nFullHeight   = nHalfHeight+4;

			Point[] Points1     = {new Point(nXPos, nMPos - nFullHeight),
								   new Point(nXPos + nWidth - 17, nMPos - nFullHeight),
								   new Point(nXPos + nWidth - 2, nMPos - 2),
								   new Point(nXPos, nMPos - 2),
								   new Point(nXPos, nMPos - nFullHeight)};

			System.Drawing.Drawing2D.GraphicsPath gp1 = new System.Drawing.Drawing2D.GraphicsPath();
			gp1.AddPolygon(Points1);
            Item.m_RegionTop = new Region(gp1);

			Point[] Points2     = {new Point(nXPos, nMPos - nFullHeight),
								   new Point(nXPos + nWidth - 17, nMPos - nFullHeight),
								   new Point(nXPos + nWidth, nMPos),
								   new Point(nXPos, nMPos),
								   new Point(nXPos, nMPos - nFullHeight)};

			System.Drawing.Drawing2D.GraphicsPath gp2 = new System.Drawing.Drawing2D.GraphicsPath();
			gp2.AddPolygon(Points2);
            Item.m_RegionActiveTop = new Region(gp2);

			Point[] Points3     = {new Point(nXPos+1, nMPos + 2),
				                   new Point(nXPos + nWidth - 4, nMPos + 2),
				                   new Point(nXPos + nWidth - 16, this.ClientRectangle.Bottom),
				                   new Point(nXPos + 1, this.ClientRectangle.Bottom),
								   new Point(nXPos+1, nMPos + 2)};

			System.Drawing.Drawing2D.GraphicsPath gp3 = new System.Drawing.Drawing2D.GraphicsPath();
			gp3.AddPolygon(Points3);
            Item.m_RegionBottom = new Region(gp3);

			Point[] Points4     = {new Point(nXPos, nMPos - nFullHeight),
				                   new Point(nXPos + nWidth - 18, nMPos - nFullHeight),
								   new Point(nXPos + nWidth - 3, nMPos - 2),
								   new Point(nXPos + nWidth - 3, nMPos + 2),
								   new Point(nXPos + nWidth - 18, this.ClientRectangle.Bottom),
								   new Point(nXPos + 1, this.ClientRectangle.Bottom),
								   new Point(nXPos, nMPos - nFullHeight)};

			System.Drawing.Drawing2D.GraphicsPath gp4 = new System.Drawing.Drawing2D.GraphicsPath();
			gp4.AddPolygon(Points4);
            Item.m_RegionClick = new Region(gp4);

            // The label leaves 20 px of the width free so the text stays clear of the slanted tip.
            Item.m_LabelRectangle = new Rectangle(nXPos+5, nMPos - nFullHeight+1, nWidth - 20, nHalfHeight);
		}

		/// <summary>
		/// Arrow whose left side is notched 17 px back, so it fits into the tip of the shape before
		/// it.
		/// </summary>
		protected virtual void CreateRegion_FullArrow( VelmeTro.SubControls.WorkflowItem Item, int nXPos, int nMPos, int nWidth) 
		{
			int nHalfHeight   = (m_ItemHeight-4)/2;
			int nFullHeight   = nHalfHeight+4;

			Point[] Points1     = {new Point(nXPos - 2,nMPos - 2),
								   new Point(nXPos - 17, nMPos - nFullHeight),
								   new Point(nXPos + nWidth - 17, nMPos - nFullHeight),
								   new Point(nXPos + nWidth - 2, nMPos - 2),
								   new Point(nXPos - 2,nMPos - 2)};

			System.Drawing.Drawing2D.GraphicsPath gp1 = new System.Drawing.Drawing2D.GraphicsPath();
			gp1.AddPolygon(Points1);
            Item.m_RegionTop = new Region(gp1);

			Point[] Points2     = {new Point(nXPos, nMPos),
				                   new Point(nXPos - 17, nMPos - nFullHeight),
								   new Point(nXPos + nWidth - 17, nMPos - nFullHeight),
								   new Point(nXPos + nWidth, nMPos),
								   new Point(nXPos, nMPos)};

			System.Drawing.Drawing2D.GraphicsPath gp2 = new System.Drawing.Drawing2D.GraphicsPath();
			gp2.AddPolygon(Points2);
            Item.m_RegionActiveTop = new Region(gp2);

			Point[] Points3     = {new Point(nXPos - 4, nMPos + 2),
				                   new Point(nXPos - 17, this.ClientRectangle.Bottom),
								   new Point(nXPos + nWidth - 17, this.ClientRectangle.Bottom),
								   new Point(nXPos + nWidth - 4, nMPos + 2),
								   new Point(nXPos - 4, nMPos + 2)};

			System.Drawing.Drawing2D.GraphicsPath gp3 = new System.Drawing.Drawing2D.GraphicsPath();
			gp3.AddPolygon(Points3);
            Item.m_RegionBottom = new Region(gp3);

			Point[] Points4     = {new Point(nXPos - 2, nMPos - 2),
					               new Point(nXPos - 17,nMPos - nFullHeight),
								   new Point(nXPos + nWidth - 17, nMPos - nFullHeight),
								   new Point(nXPos + nWidth - 2, nMPos - 2),
								   new Point(nXPos + nWidth - 2, nMPos + 2),
								   new Point(nXPos + nWidth - 17, this.ClientRectangle.Bottom),
								   new Point(nXPos - 17, this.ClientRectangle.Bottom),
								   new Point(nXPos - 2, nMPos + 2),
								   new Point(nXPos - 2,nMPos - 2)};

			System.Drawing.Drawing2D.GraphicsPath gp4 = new System.Drawing.Drawing2D.GraphicsPath();
			gp4.AddPolygon(Points4);
            Item.m_RegionClick = new Region(gp4);

            Item.m_LabelRectangle = new Rectangle(nXPos+2, nMPos - nFullHeight+1, nWidth - 20, nHalfHeight);
		}

		/// <summary>
		/// Notched on the left like a full arrow but cut straight at width-17 on the right. It sits
		/// behind the active outer arrow that follows it.
		/// </summary>
		protected virtual void CreateRegion_InnerArrow( VelmeTro.SubControls.WorkflowItem Item, int nXPos, int nMPos, int nWidth) 
		{
			int nHalfHeight   = (m_ItemHeight-4)/2;
			int nFullHeight   = nHalfHeight+4;

			Point[] Points1     = {new Point(nXPos - 2,nMPos - 2),
				                   new Point(nXPos - 17, nMPos - nFullHeight),
								   new Point(nXPos + nWidth - 17, nMPos - nFullHeight),
								   new Point(nXPos + nWidth - 17, nMPos - 2),
								   new Point(nXPos - 2,nMPos - 2)};

			System.Drawing.Drawing2D.GraphicsPath gp1 = new System.Drawing.Drawing2D.GraphicsPath();
			gp1.AddPolygon(Points1);
            Item.m_RegionTop = new Region(gp1);

			Point[] Points2     = {new Point(nXPos, nMPos),
				                   new Point(nXPos - 17, nMPos - nFullHeight),
								   new Point(nXPos + nWidth - 17, nMPos - nFullHeight),
								   new Point(nXPos + nWidth - 17, nMPos),
								   new Point(nXPos, nMPos)};

			System.Drawing.Drawing2D.GraphicsPath gp2 = new System.Drawing.Drawing2D.GraphicsPath();
			gp2.AddPolygon(Points2);
            Item.m_RegionActiveTop = new Region(gp2);

			Point[] Points3     = {new Point(nXPos - 4, nMPos + 2),
				                   new Point(nXPos - 17, this.ClientRectangle.Bottom),
								   new Point(nXPos + nWidth - 17, this.ClientRectangle.Bottom),
								   new Point(nXPos + nWidth - 17, nMPos + 2),
								   new Point(nXPos - 4, nMPos + 2)};

			System.Drawing.Drawing2D.GraphicsPath gp3 = new System.Drawing.Drawing2D.GraphicsPath();
			gp3.AddPolygon(Points3);
            Item.m_RegionBottom = new Region(gp3);

			Point[] Points4     = {new Point(nXPos - 2, nMPos - 2),
				                   new Point(nXPos - 17, nMPos - nFullHeight),
								   new Point(nXPos + nWidth - 17, nMPos - nFullHeight),
								   new Point(nXPos + nWidth - 17, this.ClientRectangle.Bottom),
								   new Point(nXPos - 17, this.ClientRectangle.Bottom),
								   new Point(nXPos - 2, nMPos + 2),
								   new Point(nXPos - 2,nMPos - 2)};

			System.Drawing.Drawing2D.GraphicsPath gp4 = new System.Drawing.Drawing2D.GraphicsPath();
			gp4.AddPolygon(Points4);
            Item.m_RegionClick = new Region(gp4);

            Item.m_LabelRectangle = new Rectangle(nXPos+2, nMPos - nFullHeight+1, nWidth - 20, nHalfHeight);
		}

        /// <summary>
        /// Throws an event that a workflow item changed...
        /// </summary>
        /// <param name="Item"></param>
        protected virtual void SendChangeEvent( VelmeTro.SubControls.WorkflowItem Item )
		{
			// Handlers can cast the EventArgs to MessageArgs to get the item's index, ID and text.
			MessageArgs msg = new MessageArgs();
			msg.Index  = Item.Index;        //1
			msg.ID     = Item.ID;      //2
			msg.Text   = Item.Text;    //3
            
			if( OnChanged != null )
			{
				OnChanged( this, msg );
			}

			// The static event fires for every bar instance, and the sender says which bar
			// changed.
			if( OnStaticChanged != null )
			{
				OnStaticChanged( this, msg );
			}
		}

		/// <summary>
		/// Just bubble the event...
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
        protected virtual void m_ModeSelector_ModeChanged(object sender, VelmeTro.SubControls.ModeChangedEventArgs e)
		{
			if (OnModeChanged != null)
			{
				// The selector is passed on as the sender, not this bar.
				OnModeChanged(sender, e);
			}
		}

		/// <summary>
		/// Event fired if connection point was changed.
		/// </summary>
		protected virtual void SendConnectionPointChangedEvent()
		{
			if (OnConnectionPointChanged != null)
			{
				// Handlers read the new position from the ConnectionPoint property.
				OnConnectionPointChanged(this, new EventArgs());
			}
		}

		/// <summary>
		/// Mouse button released
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseUp( MouseEventArgs  e ) 
		{
			if (e.Button == MouseButtons.Right)
			{
				//Context menu for option bar...
				if( m_ContextMenu != null )
					m_ContextMenu.Show( this, new Point( e.X, e.Y ) );
			}

			if (e.Button == MouseButtons.Left)
			{
				// The first pass only checks whether an enabled item was hit. A click on a
				// disabled item or on empty space leaves the active state as it is.
				bool bNewActiveButton = false;
				for (int i = 0;  i < m_Items.Count; i ++) 
				{
                    VelmeTro.SubControls.WorkflowItem Item = m_Items[i];
                    if (Item.m_RegionClick.IsVisible(new Point(e.X,e.Y)) && !Item.Disabled)
						bNewActiveButton = true;
				}

				if (bNewActiveButton)
				{
					bool nChange = false;
                    VelmeTro.SubControls.WorkflowItem itemClicked = null;
                    for (int i = 0;  i < m_Items.Count;  i ++)
					{
						VelmeTro.SubControls.WorkflowItem Item = m_Items[i];
                        if (Item.m_RegionClick.IsVisible(new Point(e.X,e.Y)))
						{
							// Clicking the item that is already active changes nothing and sends
							// no event.
							if (!Item.Active)
							{
								Item.Active = true;
								CalculateItemRegions();
								nChange     = true;
								itemClicked = Item;
							}
						}
						else Item.Active = false;
					}
					// The repaint is forced before the event, so handlers run while the bar
					// already shows the new active item.
					Invalidate(); Update();
					if (nChange)
						SendChangeEvent(itemClicked);
				}
			}
		}

		/// <summary>
		/// Paints the control.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnPaint( PaintEventArgs e ) 
		{
            //Gets the base OnPaint properties
			base.OnPaint( e );

			RALVONOColor brushes		= new RALVONOColor( this.Enabled );

			Graphics gfx			= e.Graphics;
			
			Rectangle baseRect		= this.ClientRectangle;

			Brush grayWhiteBrush	= new SolidBrush( brushes.GetGrayWhite() );
			Brush grayBrush			= new SolidBrush( brushes.GetDustyGray() );
			Brush whiteBrush		= new SolidBrush( brushes.GetWhite() );
			Brush redBrush          = new SolidBrush( brushes.GetCoralRed() );
			Brush vermillionBrush	= new SolidBrush( RALVONOColor.Vermillion );

			gfx.FillRectangle( grayWhiteBrush, baseRect );

			Rectangle grayRect		= this.ClientRectangle;
			// The top gray band ends at the middle line, and the area below it keeps the
			// gray-white background.
			grayRect.Height			= m_nMiddlePos;

			gfx.FillRectangle( grayBrush, grayRect );

			int nLastPosX			= 0;

			gfx.SmoothingMode		= System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            for (int i=0; i<m_Items.Count; i++) 
			{
                VelmeTro.SubControls.WorkflowItem Item = m_Items[i];
                if (Item.Active)
				{
                    gfx.FillRegion(whiteBrush, Item.m_RegionActiveTop);
                    if (Item.m_MouseOver)
                        gfx.FillRegion(vermillionBrush, Item.m_RegionBottom);
                    else
                        gfx.FillRegion(redBrush, Item.m_RegionBottom);

					RectangleF regionRect = Item.m_RegionActiveTop.GetBounds( gfx );
					// Holds the right edge of the last item drawn, which decides below whether the
					// caption fits.
					nLastPosX = Convert.ToInt32( regionRect.Right );
				}
				else 
				{
                    if (Item.m_MouseOver)
                        gfx.FillRegion(whiteBrush, Item.m_RegionTop);
                    else
                        gfx.FillRegion(grayWhiteBrush, Item.m_RegionTop);

                    gfx.FillRegion( grayBrush, Item.m_RegionBottom );

                    nLastPosX = Convert.ToInt32( Item.m_RegionTop.GetBounds( gfx ).Right );
				}

				Color			textColor = brushes.GetBlackBlue();

                if ( Item.Attention )
				{
					textColor		= brushes.GetCoralRed();
				}

                // Checked after Attention, so a disabled item is always drawn gray even when it is
                // flagged.
                if ( Item.Disabled )
				{
					textColor		= brushes.GetDustyGray();
				}

                Draw.CenterString(gfx, Item.Text, textColor, Font,
					                       Item.m_LabelRectangle);
			}


			//Bei jedem OnPaint Event von neuen rechnen wieviel Platz noch vorhanden ist.
			SizeF textLength		= gfx.MeasureString( m_WorkflowText , Font );
			// The caption is right-aligned with 30 px of padding and fills the height of the top
			// gray band.
			Rectangle textRect		= new Rectangle( this.ClientRectangle.Right - Convert.ToInt32(textLength.Width) - 30, this.ClientRectangle.Top, Convert.ToInt32(textLength.Width)+30, grayRect.Height );

			// The caption is skipped when the items reach into its area, so they never overlap.
			if( nLastPosX < textRect.Left )
			{
				Draw.CenterString( gfx, m_WorkflowText, Color.White, Font,	textRect );
			}

			grayWhiteBrush.Dispose();
			grayBrush.Dispose();
			whiteBrush.Dispose();
			redBrush.Dispose();
			vermillionBrush.Dispose();
		}

		/// <summary>
		/// Resize control if needed...
		/// </summary>
		/// <param name="e"></param>
		protected override void OnResize( EventArgs e ) 
		{
			base.OnResize(e);

			// The layout assumes a height of 48. Setting Size here runs OnResize again, and that
			// call finds the height correct.
			if (Size.Height != 48)
				Size = new Size(Size.Width , 48);

			// Recomputed from the new client area before the regions are rebuilt.
			m_nMiddlePos			= (this.ClientRectangle.Bottom) - (m_ItemHeight-4)/2;

			CalculateItemRegions();
			Invalidate();
		}

		/// <summary>
		/// Let the mouse move event do...
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseMove( MouseEventArgs e ) 
		{
			for (int i = 0; i < m_Items.Count; i ++)
			{
                VelmeTro.SubControls.WorkflowItem Item = m_Items[i];

                // Items without a click region yet, and disabled items, get no hover state and no
                // hand cursor.
                if (Item.m_RegionClick != null && !Item.Disabled)
				{
                    if (Item.m_RegionClick.IsVisible(e.X, e.Y))
					{
                        Cursor.Current = Cursors.Hand;

                        Item.m_MouseOver    = true;
					}
					else 
					{
                        // The cursor is left as it is here, so other code can still set it.
                        Item.m_MouseOver    = false;
                        //no cursor takeover, so that it can be changed...
					}
				}
			}
			Invalidate();
		}

		/// <summary>
		/// reset background if mouse leaves
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);

			for (int i = 0; i < m_Items.Count; i ++)
			{
                VelmeTro.SubControls.WorkflowItem Item = m_Items[i];

                Item.m_MouseOver    = false;
			}
			// Clears every hover highlight when the mouse leaves the bar.
			Invalidate();
		}

		/// <summary>
		/// Respond when the control's enabled property is changed.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnEnabledChanged(EventArgs e)
		{
			base.OnEnabledChanged(e);
			
			// Set the enabled state of the mode selector to the enabled state of the workflowbar.
			m_ModeSelector.Enabled = Enabled;
		}

		/// <summary>
		/// Needed for WorkflowBarControlDesigner
		/// </summary>
		/// <param name="index"></param>
		/// <param name="sender"></param>
		protected void OnInsertedItem( int index , object sender ) 
		{
			CalculateItemRegions();
			Invalidate();
		}
		
		/// <summary>
		/// Needed for WorkflowBarControlDesigner
		/// </summary>
		/// <param name="index"></param>
		/// <param name="sender"></param>
		protected void OnInsertingItem( int index , object sender ) 
		{
			// Called before the insert as well, so the existing items keep valid regions.
			CalculateItemRegions();
			Invalidate();
		}
		
		/// <summary>
		/// Needed for WorkflowBarControlDesigner
		/// </summary>
		/// <param name="index"></param>
		/// <param name="sender"></param>
		protected void OnRemovingItem( int index , object sender ) 
		{
			CalculateItemRegions();
			Invalidate();
		}

		/// <summary>
		/// Needed for WorkflowBarControlDesigner
		/// </summary>
		protected void OnClearedItems() 
		{
			CalculateItemRegions();
			Invalidate();
		}

		/// <summary>
		/// Gets or sets the WorkflowBar's text area text which will be drawn in the right corner of the WorkflowBar.
		/// </summary>
		[Category("Behavior")]
		[DefaultValue("Workflow Bar")]
        [Description("Text of the workflow bar which is drawn in the right corner of the control.")]
        [Bindable( true )]
        public string WorkflowBarText
        {
			get {	
					return m_WorkflowText;
				}
			set	{	
					m_WorkflowText = value;
					Invalidate();
				}
		}

		/// <summary>
		/// Get the next free connection point for the workflo bar.
		/// </summary>
        [Browsable(true)]
		[Category("Behavior")]
		[DefaultValue("Workflow Bar")]
		[Description("Gets the next client based Point to connect with the workflow bar.")]
		public Point ConnectionPoint
        {
			get { return m_ConnectionPoint; }
		}

		/// <summary>
		/// Gets or sets the WorkflowItem Collection
		/// </summary>
		/// <remarks> 
		/// NOTE:   The designer by default does not show the indexor 
		///			Just add to your code this particular code that would set the Identifier
		///			of the class with this metadata:
		///			[DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Content), Browsable(true)]
		///			With this metadata the propertygrid will show the indexor
		/// </remarks>
		[Browsable( true )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Content ) ]
		[Category("Behavior")]
		[Description("Sets or gets the item collection of the workflowbar.")]
        public WorkflowItemCollection WorkflowItems
        {
			get { return m_Items; }
			set 
			{
				 // Replacing the collection moves the insert and remove handlers onto the new
				 // one. This assignment also rebuilds the layout.
				 if (m_Items != null)
				 {
				     m_Items.Inserted  -= new VelmeTro.Collections.CollectionWithEvents.CollectionChange( this.OnInsertedItem );
				     m_Items.Inserting -= new VelmeTro.Collections.CollectionWithEvents.CollectionChange( this.OnInsertingItem );
				     m_Items.Removed   -= new VelmeTro.Collections.CollectionWithEvents.CollectionChange( this.OnRemovingItem );
				     m_Items.Cleared   -= new VelmeTro.Collections.CollectionWithEvents.CollectionClear( this.OnClearedItems );
				 }
				 m_Items = value;
				 if (m_Items != null)
				 {
				     m_Items.Inserted  += new VelmeTro.Collections.CollectionWithEvents.CollectionChange( this.OnInsertedItem );
				     m_Items.Inserting += new VelmeTro.Collections.CollectionWithEvents.CollectionChange( this.OnInsertingItem );
				     m_Items.Removed   += new VelmeTro.Collections.CollectionWithEvents.CollectionChange( this.OnRemovingItem );
				     m_Items.Cleared   += new VelmeTro.Collections.CollectionWithEvents.CollectionClear( this.OnClearedItems );
				 }
				 CalculateItemRegions();
				 Invalidate();
			}
		}

		/// <summary>
		/// Gets or sets the Current selected Item in the WorkflowBar
		/// </summary>
        [Browsable(false)]
        [Description("Sets or gets the active item of the workflowbar. If no item is active return value is negative.")]
        public int ActiveItem
        {
			// Returns the index of the first active item, or -1 when none is active.
			get { 
				for (int i = 0; i < m_Items.Count; i ++)
				{
                    VelmeTro.SubControls.WorkflowItem item = m_Items[i];
                    if (item.Active)				
						return i;
				}
				return -1; 
			}
			set 
			{
				bool bNew = false;
                VelmeTro.SubControls.WorkflowItem itemChanged = null;
                for (int i = 0; i < m_Items.Count; i ++)
				{
                    VelmeTro.SubControls.WorkflowItem item = m_Items[i];
                    // A value outside the range deactivates all items and raises no event. Setting
                    // the index that is already active raises no event either.
                    if (i == value && !item.Active)
					{
						item.Active = true;
						bNew		= true;
						itemChanged = item;
					}
					else if( i != value )
                        item.Active = false;
				}

				// The regions are rebuilt before the event is sent, so handlers see the new
				// layout and connection point.
				CalculateItemRegions();
				Invalidate();

				if (bNew)
				{
					SendChangeEvent(itemChanged);
				}
			}
		}

		/// <summary>
		/// Gets or sets the RALVONOContextMenu associated with the control.
		/// </summary>
        [Browsable( false )]
		[Category("Behavior")]
		[DefaultValue("")]
		[Description("Gets or sets the RALVONOContextMenu associated with the control.")]
		public RALVONOContextMenu RALVONOContextMenu 
        {
			get { 
					return m_ContextMenu; 
				}
			set	{	
					m_ContextMenu = value;
				}
		}

		/// <summary>
		/// Set ContextMenu to null for the hide of default menu
		/// </summary>
        [Browsable( false )]
        [EditorBrowsable( EditorBrowsableState.Never )]
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public new ContextMenu ContextMenu
        {
			get {   
					return null; 
				}
		}
		
	}//end class
}//end namespace
