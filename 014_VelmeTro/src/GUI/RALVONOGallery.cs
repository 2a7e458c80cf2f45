/*
 * Shows a scrollable strip of thumbnails in a single row or column and supports single, multi or
 * no selection. Changes to the thumbnail collection arrive as add and remove events. Those
 * handlers subscribe or unsubscribe each thumbnail, renumber indices in RecalculatePosition,
 * rebuild the scrollbar range and thumbnail locations, and then size the control through
 * ResizeGallery. The selection lives in two parallel lists, SelectedItems and SelectedIndices,
 * plus m_SelectedIndex for the last selected entry; UpdateSelection rebuilds the index list from
 * the item list and raises SelectionChanged. Painting draws only the thumbnails from m_Start to
 * m_End, a window that the scroll handlers set.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Collections;
using System.Drawing.Design;
using System.Drawing;
using System.Windows.Forms;
using VelmeTro.SubControls;
using VelmeTro.Collections;
using VelmeTro.General;
using VelmeTro.Drawing;



namespace VelmeTro.GUI
{

    #region class RALVONOGallery

    /// <summary>
    /// This class is used to create a standard color gallery
    /// </summary>

    [ToolboxBitmap(typeof(RALVONOGallery),"RALVONOGallery.bmp")]
    [Designer(typeof(VelmeTro.SubControls.ThumbnailDesigner))]
    [ToolboxItem(true)]
    public class RALVONOGallery : System.Windows.Forms.Control
    {

		#region member declarations

		// Events:
		[Description("Occurs when a thumbnails index in the collection list has been changed")]
		[Browsable(true)]
		[Category("Action")]
		public event System.EventHandler ThumbIndexChangedEventHandler;
        /// <summary>
        /// Raised through OnSelectionChanged with null event args each time UpdateSelection
        /// finishes with a non-empty SelectedItems, unless m_fireEvents is false.
        /// </summary>
        [Browsable(true)]
		[Description("Occurs when a thumbnail control in the collection is selected")]
        [Category("Action")]
		public event System.EventHandler SelectionChangedEventHandler;

		/// <summary>Display settings kept with the gallery (its height, the thumbnail size), for derived galleries to load and save.</summary>
		protected VelmeTro.Legacy.GUI.ThumbnailInfo m_info = new VelmeTro.Legacy.GUI.ThumbnailInfo();
		/// <summary>The layout of the thumbnails: the collection and the item size.</summary>
		protected VelmeTro.Legacy.GUI.GalleryLayout m_layout = new VelmeTro.Legacy.GUI.GalleryLayout();
		/// <summary>While false the gallery raises no SelectionChanged (set during batch updates).</summary>
		protected bool m_fireEvents = true;
        /// <summary>
        /// Raised with null args from OnPanelDoubleClick; it carries no thumbnail, so the current
        /// selection is the only record of what was hit.
        /// </summary>
        [Browsable(true)]
        [Category("Action")]
		[Description("Occurs when a thumbnail control in the collection is double clicked")]
        public event System.EventHandler DoubleClickEventHandler;

		/// <summary>
		/// When true, each added thumbnail replaces the selection and is scrolled into view; when
		/// false, an add selects something only if the selection was empty.
		/// </summary>
		bool m_autoSelectAddedItem = true;

        // Variables:
		
		private EnumAppearance m_eAppearance;	// gallery contains items in horizontal/vertical way

		/// <summary>
		/// The constructor attaches the add and remove handlers to the collection it creates here;
		/// the same object is returned by Thumbnails and handed to m_layout.
		/// </summary>
		public ThumbnailCollection m_Thumbs;	// Thumnnails contained in the gallery
		
		/// <summary>
		/// The outer docked panel; it takes focus, receives the key events and shows the
		/// gallery-wide context menu, and thumbnails get it as ThumbOwner.
		/// </summary>
		private GalleryPanel Gallery;		// m_GalleryPanel
		/// <summary>
		/// The inner bordered panel where thumbnails are painted and hit-tested; both scrollbars
		/// are docked inside it, so they take space from the thumbnail area.
		/// </summary>
		private BorderPanel Panel;			// m_ThumbnailsPanel

        
        /// <summary>
        /// Copied onto every thumbnail on add and on change, and it selects the panel and control
        /// dimensions in ResizeGallery.
        /// </summary>
        protected ThumbnailSize m_eSizeType;			// Size of thumnails
        
        
		private LMSHScrollBar HScrollbar;		// X-axis scrollbar
		private LMSVScrollBar VScrollbar;		// Y-axis scrollbar
		/// <summary>
		/// RecalculatePosition sets these from the first thumbnail only, so every thumbnail is laid
		/// out on the same step; they stay zero until the first non-empty recalculation.
		/// </summary>
		protected int m_XStepWidth;				// thumbnail width (plus 1 pixel for border)
		protected int m_YStepHeight;			// thumbnail height (plus 1 pixel for border)
		protected int PanelHeight;				// for keeping the height of thumbnails' panel
		protected int m_OldPixelPos;			// old horz. scroll bar position
		/// <summary>
		/// Last scrollbar value applied by a scroll recalculation; -1 before the first one.
		/// </summary>
		protected int m_OldPos = -1;
        protected System.Collections.ArrayList m_SelectedIndicesList;	// for keeping the indices of selected items if any

        protected System.Collections.ArrayList m_SelectedItemsList;	    // for keeping the list of selected items

        /// <summary>
        /// -1 means no selected index; set by UpdateSelection, MakeThumbnailSelected,
        /// OnThumbIndexChangedEventHandler and the SelectedIndex setter.
        /// </summary>
        private int m_SelectedIndex;        // the last selected index

		/// <summary>
		/// Compared by identity in RemoveFromSelection and written by the SelectedItem setter,
		/// while the SelectedItem getter reads by index instead.
		/// </summary>
		private RALVONOThumbnail m_SelectedThumb;	// selected thumbnail 
		// selection mode
		EnumGallerySelectionMode m_eSelectionMode;
		public int m_Counter;
		//Context Menu
		private RALVONOContextMenu m_ContextMenu;
		/// <summary>
		/// Read by the selection handlers to add to, rather than replace, a multi-selection; this
		/// class never sets it, so its value comes from outside.
		/// </summary>
		public bool m_bControlKeyDown=false;
		public bool m_bMultiSelectWithMouse=false;

		/// <summary>
		/// First and last thumbnail indices that OnPaintPanel draws; m_End can point past the last
		/// thumbnail, so the painter clamps it before use.
		/// </summary>
		private int m_Start;
		private int m_End;
		/// <summary>
		/// Image size used only in Sizable mode, where ResizeGallery passes it to
		/// RALVONOThumbnail.GetThumbnailSize and pushes it onto every thumbnail.
		/// </summary>
		private int m_ImageWidth = 150;
        private int m_ImageHeight = 15;


		/// <summary>
		/// The thumbnail whose tooltip is currently set, so mouse moves within one thumbnail do not
		/// reset the tip text over and over.
		/// </summary>
		private RALVONOThumbnail m_currentTooltipTarget;
		private System.Windows.Forms.ToolTip m_tooltip = new System.Windows.Forms.ToolTip();

        #endregion

        #region constructors

		/// <summary>
		/// The steps run in order: build the child controls, hook the collection, nest the panels,
		/// then apply colours and defaults. The collection hooks must exist before any thumbnail is
		/// added, or new thumbnails would get no index or layout.
		/// </summary>
		public RALVONOGallery()
		{
			this.ResizeRedraw = true;
			
			SetStyle(ControlStyles.UserPaint| ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
			
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// InitializeComponent wires no MouseMove, so the tooltip tracking is hooked here.
			Panel.MouseMove += new MouseEventHandler(Panel_MouseMove);

			m_Thumbs = new ThumbnailCollection();
			m_layout.Thumbnails = m_Thumbs;
			
			// These four handlers are where added thumbnails get their event subscriptions and
			// index and where every change triggers relayout and selection upkeep.
			m_Thumbs.AddedAtPositionEventHandler += new EventHandler(OnAddedAtPositionEventHandler);
			m_Thumbs.RemovedAtPositionEventHandler += new EventHandler(OnRemovedAtPositionEventHandler);
			m_Thumbs.RemovedRangeEventHandler += new EventHandler(OnRemovedRangeEventHandler);
            m_Thumbs.AddedRangeEventHandler += new EventHandler(OnAddedRangeEventHandler);
			m_SelectedIndicesList = new System.Collections.ArrayList();
			m_SelectedItemsList = new ArrayList();
			// Starts as a fresh thumbnail rather than null, so RemoveFromSelection's identity
			// check cannot match any gallery item until SelectedItem is assigned.
			m_SelectedThumb = new RALVONOThumbnail();
			// other vars
			this.Controls.Add(Gallery);
			// Builds the nesting control, Gallery, Panel, scrollbars; the scrollbars dock to
			// Panel's bottom and right edges.
			Gallery.Controls.Add(Panel);
			Panel.Controls.Add(HScrollbar);
			Panel.Controls.Add(VScrollbar);
			
			// The GetSignalGray colour below overrides this one, and OnEnabledChanged and
			// OnParentChanged later switch Panel to GetGrayWhite.
			Panel.BackColor = RALVONOColor.GrayWhite;
			this.Font = FontHelper.GetUnivers57Font(8.0f, FontStyle.Regular);
			RALVONOColor c = new RALVONOColor(Enabled);
			Panel.BackColor = c.GetSignalGray();
			HScrollbar.Visible = false;
			VScrollbar.Visible = false;
			// No selected index until the first thumbnail is added.
			m_SelectedIndex = -1;
			this.SelectionMode = EnumGallerySelectionMode.SingleSelect;
			this.m_eAppearance = EnumAppearance.Horizontal;
			Gallery.Text = this.Text;
			Gallery.Font = this.Font;

			// disable tab stop on child controls to allow only "one" tab stop of user control
			Panel.TabStop = false;
			HScrollbar.TabStop = false;
			VScrollbar.TabStop = false;
		}

        #endregion

        #region initialization
		
		protected override void Dispose( bool disposing )
		{
			base.Dispose (disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Creates the child controls and wires their mouse, key, paint and scroll events. The
		/// Location and Size values set here are replaced at run time: docking places Gallery and
		/// the scrollbars, OnResize moves Panel and ResizeGallery sizes it.
		/// </summary>
		private void InitializeComponent()
		{
			this.Gallery = new GalleryPanel();
			this.Panel = new BorderPanel();
			this.HScrollbar = new LMSHScrollBar();
			this.VScrollbar = new LMSVScrollBar();
			// 
			// Gallery
			// 
			this.Gallery.BackColor = System.Drawing.Color.FromArgb(212, 211, 204);
			this.Gallery.Dock = System.Windows.Forms.DockStyle.Fill;
			this.Gallery.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold);
			this.Gallery.Location = new System.Drawing.Point(17, 17);
			this.Gallery.Name = "Gallery";
			this.Gallery.TabIndex = 0;
			this.Gallery.Text = "Gallery";
			this.Gallery.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnGalleryPanelMouseDown);
			this.Gallery.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnGalleryPanelMouseUp);
			this.Gallery.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Gallery_KeyDown);
			this.Gallery.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Gallery_KeyPress);
			this.Gallery.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Gallery_KeyUp);
			// 
			// Panel
			// 
			this.Panel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.Panel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.Panel.Location = new System.Drawing.Point(109, 17);
			this.Panel.Name = "Panel";
			this.Panel.TabIndex = 0;
			this.Panel.Paint += new System.Windows.Forms.PaintEventHandler(this.OnPaintPanel);
			this.Panel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnPanelMouseDown);
			this.Panel.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnPanelMouseUp);
			this.Panel.DoubleClick += new System.EventHandler(this.OnPanelDoubleClick);
			// 
			// HScrollbar
			// 
			this.HScrollbar.BackColor = System.Drawing.Color.FromArgb(35, 39, 46);
			this.HScrollbar.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.HScrollbar.ForeColor = System.Drawing.Color.White;
			this.HScrollbar.LargeChange = 10;
			this.HScrollbar.Location = new System.Drawing.Point(209, 15);
			this.HScrollbar.Maximum = 100;
			this.HScrollbar.Minimum = 0;
			this.HScrollbar.Name = "HScrollbar";
			this.HScrollbar.Size = new System.Drawing.Size(100, 20);
			this.HScrollbar.SmallChange = 1;
			this.HScrollbar.TabIndex = 0;
			this.HScrollbar.Text = "lmshHScrollbar";
			this.HScrollbar.Value = 0;
			this.HScrollbar.ValueChanged += new System.EventHandler(this.HScrollbar_ValueChanged);
			// 
			// VScrollbar
			// 
			this.VScrollbar.BackColor = System.Drawing.Color.FromArgb(35, 39, 46);
			this.VScrollbar.Dock = System.Windows.Forms.DockStyle.Right;
			this.VScrollbar.ForeColor = System.Drawing.Color.White;
			this.VScrollbar.LargeChange = 10;
			this.VScrollbar.Location = new System.Drawing.Point(209, 15);
			this.VScrollbar.Maximum = 100;
			this.VScrollbar.Minimum = 0;
			this.VScrollbar.Name = "VScrollbar";
			this.VScrollbar.Size = new System.Drawing.Size(20, 100);
			this.VScrollbar.SmallChange = 1;
			this.VScrollbar.TabIndex = 0;
			this.VScrollbar.Text = "lmshVScrollbar";
			this.VScrollbar.Value = 0;
			this.VScrollbar.ValueChanged += new System.EventHandler(this.VScrollbar_ValueChanged);
			// 
			// RALVONOGallery
			// 
			this.HScrollbar.TabStop = false;
			this.VScrollbar.TabStop = false;
			this.Panel.TabStop = false;
			this.TabStop = false;
		}
		#endregion
        #endregion

        #region event handlers
        
        // Invoked for any additions (ADD, INSERT, ...)
		private void OnAddedAtPositionEventHandler(object NewItem, EventArgs e)
		{
			// The collection passes the new thumbnail as sender and its position in
			// ThumbCollectionEventArgs; preparing first gives the thumbnail its index and handlers
			// before the layout pass reads them.
			ThumbnailCollection.ThumbCollectionEventArgs args = (ThumbnailCollection.ThumbCollectionEventArgs)e;
			RALVONOThumbnail thumbnail = (RALVONOThumbnail)NewItem;
            
			PrepareThumbnailForAdd(thumbnail, args.nIndex);
			UpdateAfterThumbnailsAdded(thumbnail, args.nIndex, args.eAction);
		}

		/// <summary>
		/// Each item gets index nStartIndex + i, so three items added at start 4 become 4, 5 and 6.
		/// Only the last item is passed on, so with AutoSelectAddedItem the final item of the range
		/// becomes the selection.
		/// </summary>
		private void OnAddedRangeEventHandler(object NewItemsList, EventArgs e)
		{
			IList citems = (IList)NewItemsList;
			ThumbnailCollection.ThumbCollectionEventArgs args = (ThumbnailCollection.ThumbCollectionEventArgs)e;
			RALVONOThumbnail selectedThumb = null;
			for(int i = 0; i < citems.Count; i++)
			{
				selectedThumb = (RALVONOThumbnail)citems[i];
				PrepareThumbnailForAdd(selectedThumb, args.nStartIndex + i);
			}

			UpdateAfterThumbnailsAdded(selectedThumb, args.nStartIndex, args.eAction);
		}

        /// performs necessary actions after thumbnail(s) was added.
		private void UpdateAfterThumbnailsAdded(RALVONOThumbnail selectedThumb, int index, EnumThumbnailCollectionAction action)
		{
			// With AutoSelectAddedItem, the new thumbnail replaces the selection. Otherwise it is
			// selected only when nothing was selected. The flag is then true exactly when the
			// selection changed, and only then is the selection rebuilt and scrolled to.
			bool updateSelectionAndScroll = AutoSelectAddedItem;
			if(updateSelectionAndScroll)
			{
				ClearSelectedItemList();
			}
			if(updateSelectionAndScroll || (SelectedItems.Count == 0 && selectedThumb != null))
			{
				SelectedItems.Add(selectedThumb);
				updateSelectionAndScroll = true;
			}
			// Renumbers from the insert position and rebuilds step sizes, scroll range and
			// locations before ScrollToActiveThumb, which needs the current step and strip size.
			RecalculatePosition(index, index, action);
			if(updateSelectionAndScroll)
			{
				UpdateSelection(); 
				ScrollToActiveThumb();
			}
			   
			if(ThumbIndexChangedEventHandler != null)
				ThumbIndexChangedEventHandler(this, null);

			// Runs last so the control size matches the size type and the scrollbar visibility
			// just decided.
			ResizeGallery();
		}


		/// <summary>
		/// Subscribes the gallery to the thumbnail's index and selection events and copies the
		/// gallery's size type. Selected is overwritten with AutoSelectAddedItem, so a thumbnail
		/// that arrives already selected is unselected when the flag is false.
		/// </summary>
		private void PrepareThumbnailForAdd(RALVONOThumbnail thumbnail, int index)
		{
			thumbnail.IndexChangedEventHandler +=new System.EventHandler(this.OnThumbIndexChangedEventHandler);
			thumbnail.SelectItemEventHandler +=new System.EventHandler(this.OnThumbSelectedEventHandler);
			thumbnail.UnSelectItemEventHandler +=new System.EventHandler(this.OnThumbUnSelectedEventHandler);
			thumbnail.SizeType = SizeType;
			thumbnail.Index = index;
			thumbnail.Selected = AutoSelectAddedItem;
			thumbnail.ThumbOwner = Gallery;
		}

		private void OnRemovedAtPositionEventHandler(object RemovedItem, EventArgs e)
		{
			ThumbnailCollection.ThumbCollectionEventArgs args = (ThumbnailCollection.ThumbCollectionEventArgs)e;
			RALVONOThumbnail thumbnail = (RALVONOThumbnail)RemovedItem;

			// unsubscribe item
			UnsubscribeThumbnailEvents(thumbnail);
			// remove item
			RemoveFromSelection(thumbnail);

			// Falls back to the item before the removed one, or to index 0 when index 0 or 1 was
			// removed; removing index 3 with nothing else selected selects index 2. Renumbering in
			// RecalculatePosition runs only after this.
			int select = thumbnail.Index;
			if(select > 0)
				select--;

			// Only fills an empty selection; if another thumbnail is still selected, it is kept.
			if(Thumbnails.Count > 0 && SelectedItems.Count == 0 && select < Thumbnails.Count)
			{
				//Make a thumbnail selected.
				MakeThumbnailSelected(Thumbnails[select]);
			}

			RecalculatePosition(args.nIndex, args.nIndex, args.eAction);
			UpdateSelection(); 
			ScrollToActiveThumb();
			   
			if(ThumbIndexChangedEventHandler != null)
				ThumbIndexChangedEventHandler(this, null);

			ResizeGallery();

			// When select is 0, horizontal locations are recomputed from the current scroll value
			// and the panel is repainted at once.
			if(select == 0)
			{
				if(Appearance == EnumAppearance.Horizontal) 
					RecalculateHorzThumbnailLocations();
				Panel.Refresh();
			}
		}

		private void OnRemovedRangeEventHandler(object RemovedItemsList, EventArgs e)
		{
			// The removed range must arrive as an ArrayList, while the add handler accepts any
			// IList.
			ArrayList citems = (ArrayList)RemovedItemsList;
			ThumbnailCollection.ThumbCollectionEventArgs args = (ThumbnailCollection.ThumbCollectionEventArgs)e;

			RALVONOThumbnail item = null;
			// Starts above every valid index so the loop finds the lowest removed index; removing
			// items 5 and 2 gives 2, and the step back then gives 1.
			int select = Thumbnails.Count + 1;
			for(int i = 0; i < citems.Count; i++)
			{
				item = (RALVONOThumbnail)citems[i];
				if(item.Index < select)
					select = item.Index;
				// unsubscribe item
				UnsubscribeThumbnailEvents(item);
				// remove item
				RemoveFromSelection(item);
			}

			if(select > 0)
				select--;

			if(Thumbnails.Count > 0 && SelectedItems.Count == 0 && select < Thumbnails.Count)
			{
				//Make a thumbnail selected.
				MakeThumbnailSelected(Thumbnails[select]);
			}

			RecalculatePosition(args.nStartIndex, args.nStartIndex, args.eAction);
			UpdateSelection(); 
			ScrollToActiveThumb();
			   
			if(ThumbIndexChangedEventHandler != null)
				ThumbIndexChangedEventHandler(this, null);

			ResizeGallery();

			if(select == 0)
			{
				if(Appearance == EnumAppearance.Horizontal) 
					RecalculateHorzThumbnailLocations();
				Panel.Refresh();
			}
		}

		/// <summary>
		/// Removing with a new delegate works because delegates to the same method on the same
		/// target compare equal.
		/// </summary>
		private void UnsubscribeThumbnailEvents(RALVONOThumbnail thumbnail)
		{
			thumbnail.IndexChangedEventHandler -= new System.EventHandler(this.OnThumbIndexChangedEventHandler);
			thumbnail.SelectItemEventHandler -= new System.EventHandler(this.OnThumbSelectedEventHandler);
			thumbnail.UnSelectItemEventHandler -= new System.EventHandler(this.OnThumbUnSelectedEventHandler);
		}

		/// <summary>
		/// Clears the last-selected markers when either the object or its index matches, so
		/// m_SelectedIndex stays -1 until UpdateSelection or MakeThumbnailSelected sets it again.
		/// </summary>
		private void RemoveFromSelection(RALVONOThumbnail thumbnail)
		{
			// deselect
			if(thumbnail == m_SelectedThumb || m_SelectedIndex == thumbnail.Index)
			{
				m_SelectedThumb = null;
				m_SelectedIndex = -1;
			}
			if(m_SelectedItemsList.Contains(thumbnail))
			{
				m_SelectedItemsList.Remove(thumbnail);
			}
			// Indices are stored as boxed ints; ArrayList.Contains and Remove compare them by
			// value and remove the first equal entry.
			if(m_SelectedIndicesList.Contains(thumbnail.Index))
			{
				m_SelectedIndicesList.Remove(thumbnail.Index);
			}
		}

		/// <summary>
		/// Focus goes on to the inner Gallery panel, which is the control that receives key events.
		/// </summary>
		protected override void OnGotFocus(System.EventArgs e)
		{
			base.OnGotFocus (e);
			this.Gallery.Focus();
		}

		protected override void OnTextChanged(System.EventArgs e)
		{
			base.OnTextChanged (e);
			this.Gallery.Text = Text;
		}

		protected override void OnFontChanged(System.EventArgs e)
		{
			base.OnFontChanged (e);
			this.Gallery.Font = Font;
		}

		/// <summary>
		/// The panel background is taken from RALVONOColor for the new enabled state.
		/// </summary>
		protected override void OnEnabledChanged(System.EventArgs e)
		{
			base.OnEnabledChanged (e);
			RALVONOColor c = new RALVONOColor(Enabled);
			Panel.BackColor = c.GetGrayWhite();
		}

		/// <summary>
		/// The outer panel copies the parent's background colour; this is skipped while the control
		/// has no parent.
		/// </summary>
		protected override void OnParentChanged(System.EventArgs e)
		{
			base.OnParentChanged (e);
			if(Parent != null)
			{
				RALVONOColor c = new RALVONOColor(Enabled);
				this.Gallery.BackColor = Parent.BackColor;
				Panel.BackColor = c.GetGrayWhite();
			}
		}

		protected override void OnParentBackColorChanged(System.EventArgs e)
		{
			base.OnParentBackColorChanged (e);
			if(Parent != null)
			{
				this.Gallery.BackColor = Parent.BackColor;
			}
		}

		/// <summary>
		/// Panel sits at (10, 30) inside the control. ResizeGallery then sets its size and may
		/// change the control's own height or width, and a real size change runs OnResize again.
		/// </summary>
		protected override void OnResize(System.EventArgs e)
		{
			base.OnResize (e);
			Panel.Location = new Point(10, 30);
			ResizeGallery();
		}

		/// <summary>
		/// These overrides only call the base, which raises this control's KeyDown, KeyPress and
		/// KeyUp; Gallery's key handlers at the end route its keys here.
		/// </summary>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown (e);
		}

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			base.OnKeyPress (e);
		}

		protected override void OnKeyUp(KeyEventArgs e)
		{
			base.OnKeyUp (e);
		}

		/// <summary>
		/// Sizes the panel and control once the handle exists, using the current size type and
		/// appearance.
		/// </summary>
		protected override void OnCreateControl()
		{
			base.OnCreateControl ();
			ResizeGallery();
		}

		/// <summary>
		/// One ToolTip attached to Panel serves every thumbnail; Panel_MouseMove swaps its text as
		/// the cursor crosses thumbnails.
		/// </summary>
		private void SetThumbnailTooltip(string tooltip)
		{
			m_tooltip.SetToolTip(this.Panel, tooltip);
		}

		/// <summary>
		/// Sets empty text on Panel so the area outside any thumbnail with a tip shows no stale
		/// text.
		/// </summary>
		private void ClearThumbnailTooltip()
		{
			if(m_tooltip == null) 
				return;
			m_tooltip.SetToolTip(this.Panel, "");
		}

        #endregion
        #region properties
		
		// Read only
		
		// the horizontal scroll bar
		protected LMSHScrollBar HorizontalScrollbar { get { return HScrollbar; } }
		// the vertical scroll bar
		protected LMSVScrollBar VerticalScrollbar { get { return VScrollbar; } }
		// returns a thumbnail from point; called by mouse move

        #region methods

		private RALVONOThumbnail GetThumbnailFromPoint(int x, int y)
		{
			// Both coordinates are wrapped into a Point for the overload below.
			return GetThumbnailFromPoint(new Point(x,y));
		}

		/// <summary>
		/// Maps a panel point to an index by adding the scroll offset and dividing by the step;
		/// with step 101, scroll 250 and x 40, the index is 290 / 101 = 2. Only the main axis is
		/// used. The method returns null when the step is zero or the index falls outside the
		/// collection.
		/// </summary>
		private RALVONOThumbnail GetThumbnailFromPoint(Point position)
		{
			RALVONOThumbnail tn = null;

			if(Thumbnails.Count > 0)
			{
				int no = 0;
				if(Appearance == EnumAppearance.Horizontal)
				{
					if(m_XStepWidth != 0)
						no = (HScrollbar.Value + position.X) / m_XStepWidth;
				}
				else
				{
					if(m_YStepHeight != 0)
						no = (VScrollbar.Value + position.Y) / m_YStepHeight;
				}

				if(no >= 0 && no < Thumbnails.Count)
				{
					tn = Thumbnails[no];
				}
			}
			return tn;
		}
        
        // Recalculates the step values in both scrollbars and the positions of the thumbnails
		public void RecalculatePosition(int iStart, int iEnd, EnumThumbnailCollectionAction eAction)
		{
			// An empty collection keeps the old step sizes and locations and only resets the
			// selected index.
			if (m_Thumbs.Count == 0)
			{
                m_SelectedIndex = -1;
				return;
			}
			RALVONOThumbnail tn = m_Thumbs[0];
			m_XStepWidth = tn.Width + 1;
			m_YStepHeight = tn.Height + 1;

			// calculate new position
			for (int count = iStart; count < m_Thumbs.Count; count++)
			{
				if(count < m_Thumbs.Count)
				{
					tn = m_Thumbs[count];
					tn.Index = count;
				}
			}
			if (Appearance == EnumAppearance.Horizontal)
				InitHScrollbar();	// also calculates the thumbnails positions
			else if (Appearance == EnumAppearance.Vertical)
				InitVScrollbar();
		}

		// Gallery resize routine
		// First it hides/shows any scroll bars that are necessary
		// Then it sets the size of the panel containing all the thumbnails
		// And finally sets the size of the gallery
		// FLICKERING!!!!
		private void ResizeGallery()
		{
			// In horizontal mode the panel height depends on the size type: 160, 82, 66 or 50
			// pixels, or the computed thumbnail height in Sizable mode, plus the scrollbar height
			// when the strip is wider than the panel. The panel width is the control width minus
			// 20. The control height adds 14 + 30 and always includes the scrollbar height.
			if (Appearance == EnumAppearance.Horizontal)
			{
				VScrollbar.Visible = false;
				// The overflow test uses the panel width as it was before the resize below.
				if (Panel.Width < AllThumbsWidth)
					HScrollbar.Visible = true;
				else
					HScrollbar.Visible = false;
				Size thumbnailSize = new Size(0, 0);
				switch (SizeType)
				{
				case ThumbnailSize.Large:
					if (Panel.Width < AllThumbsWidth)
					{
						Panel.Size = new System.Drawing.Size(this.Size.Width - 20, 160 + HScrollbar.Height);
					}
					else
					{
						Panel.Size = new System.Drawing.Size(this.Size.Width - 20, 160);
					}
                        
					Size = new System.Drawing.Size(Size.Width, 160 + HScrollbar.Height + 14 + 30);
                    // Assigning the current value has no effect here, because the SizeType setter
                    // acts only on a change.
                    SizeType = ThumbnailSize.Large;
					break;
				case ThumbnailSize.Normal:
					if (Panel.Width < AllThumbsWidth)
					{
						Panel.Size = new System.Drawing.Size(this.Size.Width - 20, 82 + HScrollbar.Height);
					}
					else
					{
						Panel.Size = new System.Drawing.Size(this.Size.Width - 20, 82);
					}
					Size = new System.Drawing.Size(Size.Width, 82 + HScrollbar.Height + 14 + 30);
                    SizeType = ThumbnailSize.Normal;
					break;
				case ThumbnailSize.Small:
					if (Panel.Width < AllThumbsWidth)
					{
						Panel.Size = new System.Drawing.Size(this.Size.Width - 20, 66 + HScrollbar.Height);
					}
					else
					{
						Panel.Size = new System.Drawing.Size(this.Size.Width - 20, 66);
					}
					Size = new System.Drawing.Size(Size.Width, 66 + HScrollbar.Height + 14 + 30);
                    SizeType = ThumbnailSize.Small;
					break;
				case ThumbnailSize.Mini:
					if (Panel.Width < AllThumbsWidth)
					{
						Panel.Size = new System.Drawing.Size(this.Size.Width - 20, 50 + HScrollbar.Height);
					}
					else
					{
						Panel.Size = new System.Drawing.Size(this.Size.Width - 20, 50);
					}
					Size = new System.Drawing.Size(Size.Width, 50 + HScrollbar.Height + 14 + 30);
                    SizeType = ThumbnailSize.Mini;
					break;
				case ThumbnailSize.Sizable:
					thumbnailSize = new System.Drawing.Size(0, 0);
                    // GetThumbnailSize fills thumbnailSize through the ref parameter from
                    // ImageWidth and ImageHeight.
                    RALVONOThumbnail.GetThumbnailSize(ImageWidth,ImageHeight, ref thumbnailSize);
					if (Panel.Width < AllThumbsWidth)
					{
						Panel.Size = new System.Drawing.Size(Size.Width - 20, thumbnailSize.Height + HScrollbar.Height);
					}
					else
					{
						Panel.Size = new System.Drawing.Size(Size.Width - 20, thumbnailSize.Height);
					}
					Size = new System.Drawing.Size(Size.Width, thumbnailSize.Height + HScrollbar.Height + 14 + 30);
                    SizeType = ThumbnailSize.Sizable;
					// In Sizable mode every thumbnail is given the gallery's image size on each
					// resize.
					foreach (RALVONOThumbnail tn in Thumbnails)
					{
						tn.ImageWidth = ImageWidth;
                        tn.ImageHeight = ImageHeight;
					}
					break;
				}
			}
			else if (Appearance == EnumAppearance.Vertical)
			{
				// Vertical mode fixes the width instead: 146, 190, 170 or 160 pixels per size
				// type, plus the scrollbar width when the strip is taller than the panel. The
				// panel height is the control height minus 50, and the control width adds 20 and
				// always includes the scrollbar width. Sizable mode uses the computed width and
				// subtracts the thumbnail height from the control height.
				HScrollbar.Visible = false;
				if (Panel.Height < AllThumbsHeight)
					VScrollbar.Visible = true;
				else
					VScrollbar.Visible = false;
				Size thumbnailSize = new Size(0, 0);
				switch (SizeType)
				{
				case ThumbnailSize.Large:
					if (Panel.Height < AllThumbsHeight)
					{
						Panel.Size = new System.Drawing.Size(146 + VScrollbar.Width, this.Size.Height - 30 - 20);
					}
					else
					{
						Panel.Size = new System.Drawing.Size(146, this.Size.Height - 30 - 20);
					}
					Size = new System.Drawing.Size(146 + VScrollbar.Width + 20, Size.Height);
					break;
				case ThumbnailSize.Normal:
					if (Panel.Height < AllThumbsHeight)
					{
						Panel.Size = new System.Drawing.Size(190 + VScrollbar.Width, this.Size.Height - 30 - 20);
					}
					else
					{
						Panel.Size = new System.Drawing.Size(190, this.Size.Height - 30 - 20);
					}
					Size = new System.Drawing.Size(190 + VScrollbar.Width + 20, Size.Height);
					break;
				case ThumbnailSize.Small:
					if (Panel.Height < AllThumbsHeight)
					{
						Panel.Size = new System.Drawing.Size(170 + VScrollbar.Width, this.Size.Height - 30 - 20);
					}
					else
					{
						Panel.Size = new System.Drawing.Size(170, this.Size.Height - 30 - 20);
					}
					Size = new System.Drawing.Size(170 + VScrollbar.Width + 20, Size.Height);
					break;
				case ThumbnailSize.Mini:
					if (Panel.Height < AllThumbsHeight)
					{
						Panel.Size = new System.Drawing.Size(160 + VScrollbar.Width, this.Size.Height - 30 - 20);
					}
					else
					{
						Panel.Size = new System.Drawing.Size(160, this.Size.Height - 30 - 20);
					}
					Size = new System.Drawing.Size(160 + VScrollbar.Width + 20, Size.Height);
					break;
				case ThumbnailSize.Sizable:
					thumbnailSize = new System.Drawing.Size(0, 0);
					RALVONOThumbnail.GetThumbnailSize(ImageWidth,ImageHeight, ref thumbnailSize);
					if (Panel.Height < AllThumbsHeight)
					{
						Panel.Size = new System.Drawing.Size(thumbnailSize.Width + VScrollbar.Width, this.Size.Height - thumbnailSize.Height);
					}
					else
					{
						Panel.Size = new System.Drawing.Size(thumbnailSize.Width, this.Size.Height - thumbnailSize.Height);
					}
					Size = new System.Drawing.Size(thumbnailSize.Width + VScrollbar.Width + 20, Size.Height);
					foreach (RALVONOThumbnail tn in Thumbnails)
					{
						tn.ImageWidth = ImageWidth;
                        tn.ImageHeight = ImageHeight;
					}
					break;
				}
			}
			// Invalidate followed by Update repaints the panel synchronously before the method
			// returns.
			Panel.Invalidate();
			Panel.Update();
		}

		/// <summary>
		/// Any rectangle invalidated on the control is passed unchanged to Panel, which does the
		/// actual thumbnail drawing.
		/// </summary>
		protected override void OnInvalidated(InvalidateEventArgs e)
		{
			base.OnInvalidated (e);
			Panel.Invalidate(e.InvalidRect);
		}
		// Initiates the Horizontal Scrollbar
		private void InitHScrollbar()
		{
			// Maximum is the full strip width. When everything fits, each thumbnail is placed at
			// count * step from the left, the scroll resets to 0 and m_End ends on the last index
			// so the painter draws all of them. Otherwise one page is the panel width, one small
			// step is one thumbnail, and locations follow the current scroll value.
			HScrollbar.Maximum = AllThumbsWidth;
			if (Panel.Width > AllThumbsWidth)
			{
				HScrollbar.Visible = false;
				HScrollbar.Value = 0;
				m_Start = 0;
				// thumbnails already have the correct location
				for (int count = 0; count < m_Thumbs.Count; ++count)
				{
					RALVONOThumbnail tn = m_Thumbs[count];
					tn.Location = new Point(count * m_XStepWidth, 0);
					m_End = count;
				}
				Panel.Invalidate();
				Panel.Update();
			}
			else if (m_Thumbs.Count > 0)
			{
				HScrollbar.LargeChange = Panel.Width;		
				HScrollbar.SmallChange = m_XStepWidth;
				HScrollbar.Visible = true;
				RecalculateHorzThumbnailLocations();
			}
			// ResizeGallery then settles visibility and sizes from the same widths; it never calls
			// back into this method, so there is no loop.
			ResizeGallery();
		}

		// Initiates the Vertical Scrollbar
		private void InitVScrollbar()
		{
			// Same shape as InitHScrollbar on the vertical axis, but the scrolling branch does not
			// place thumbnails; VScrollbar_ValueChanged does that when the value changes.
			VScrollbar.Maximum = AllThumbsHeight;
			if (Panel.Height > AllThumbsHeight)
			{
				VScrollbar.Visible = false;
				VScrollbar.Value = 0;
				m_Start = 0;
				// thumbnails already have the correct location
				for (int count = 0; count < m_Thumbs.Count; ++count)
				{
					RALVONOThumbnail tn = m_Thumbs[count];
					tn.Location = new Point(0, count * m_YStepHeight);
					m_End = count;
				}
				Panel.Invalidate();
				Panel.Update();
			}
			else
			{
				if (m_Thumbs.Count > 0)
				{
					VScrollbar.LargeChange = Panel.Height;		
					VScrollbar.SmallChange = m_YStepHeight;
				}
				VScrollbar.Visible = true;
                // A bar at its maximum is pulled back to the last full page; 10 thumbnails of step
                // 51 in a 200-pixel panel give 510 - 200 = 310.
                if (VScrollbar.Value == VScrollbar.Maximum)
                {
                    VScrollbar.Value = (AllThumbsHeight - Panel.Height);
                }
            }
			ResizeGallery();
		}
		// Called when the position of the scrollbar changes
		// Redraws all thumbnails
		private void HScrollbar_ValueChanged(object sender, EventArgs e)
		{
			// Each scroll change re-places the visible window of thumbnails and repaints the panel
			// synchronously.
			RecalculateHorzThumbnailLocations();
			Panel.Invalidate();
			Panel.Update();
		}

		/// <summary>
		/// Places only the visible window. m_Start is the thumbnail under the scroll offset, and
		/// m_End adds one panel's worth of steps plus one, capped at the last index. With offset
		/// 250, step 101 and panel 400, the window is 2 to 2 + 3 + 1 = 6, and thumbnail 2 lands at
		/// 202 - 250 = -48.
		/// </summary>
		private void RecalculateHorzThumbnailLocations()
		{
			int diff = HScrollbar.Value;

			m_Start = diff / m_XStepWidth;
			m_End = m_Start + Panel.Width / m_XStepWidth + 1;
			m_End = Math.Min(m_End, m_Thumbs.Count - 1);
			// The window is set even for an empty collection, where m_End becomes -1 and the
			// painter's loop draws nothing.
			if (m_Thumbs.Count == 0)
				return;

			RALVONOThumbnail tn;
			for (int count = m_Start; count <= m_End; ++count)
			{
				tn = m_Thumbs[count];
				tn.Location = new Point(count * m_XStepWidth - diff, 0);
			}
			m_OldPos = HScrollbar.Value;
			m_OldPixelPos = diff;
		}

		// Called when the position of the scrollbar changes
		// Redraws all thumbnails
		private void VScrollbar_ValueChanged(object sender, EventArgs e)
		{
			// Same windowing as RecalculateHorzThumbnailLocations on the y axis, followed by an
			// immediate repaint.
			int diff = VScrollbar.Value;

			m_Start = diff/m_YStepHeight;
			m_End = m_Start + Panel.Height/m_YStepHeight + 1;
			m_End = Math.Min(m_End, m_Thumbs.Count - 1);
			if (m_Thumbs.Count == 0)
				return;

			RALVONOThumbnail tn;
			for (int count = m_Start; count <= m_End; ++count)
			{
				tn = m_Thumbs[count];
				tn.Location = new Point(0, count * m_YStepHeight - diff);
			}
			m_OldPos = VScrollbar.Value;
			m_OldPixelPos = diff;
			Panel.Invalidate();
			Panel.Update();
		}

		/// <summary>
		/// Scrolls only when the strip overflows the panel. With Down set, tn's far edge is aligned
		/// to the panel's end, so index 5, step 101 and panel 400 give 6 * 101 - 400 = 206.
		/// Otherwise tn is put at the near edge, 5 * 101 = 505.
		/// </summary>
		public void CheckForScroll(RALVONOThumbnail tn, bool Down)
		{
			if (Appearance == EnumAppearance.Horizontal)
			{
				if (AllThumbsWidth > Panel.Width)
				{
					if (Down)
					{
						double Value = (tn.Index + 1) * m_XStepWidth - Panel.Width;
						HScrollbar.Value = (int)Value;
					}
					else
					{
						double Value = tn.Index * m_XStepWidth;
						HScrollbar.Value = (int)Value;
					}
				}
			}
			else if (Appearance == EnumAppearance.Vertical)
			{
				if (AllThumbsHeight > Panel.Height)
				{
					if (Down)
					{
						double Value = (tn.Index + 1) * m_YStepHeight - Panel.Height;
						VScrollbar.Value = (int)Value;
					}
					else
					{
						double Value = tn.Index * m_YStepHeight;
						VScrollbar.Value = (int)Value;
					}
				}
			}
		}

		// Makes sure that the scrollbar can show the active thumbnail it shows the 
		// thumbnail last added to the SelectedItems list. Any thumbnail can still
		// be active event if it is not in the SelectedItems list (may change in the near future)
		public void ScrollToActiveThumb()
		{
			// Maximum is refreshed first so that a value derived from the current thumbnail count
			// lies inside the range.
			HScrollbar.Maximum = AllThumbsWidth;
			RALVONOThumbnail tn = null;
			if (SelectedItems.Count > 0)
				tn = (RALVONOThumbnail)SelectedItems[SelectedItems.Count - 1];
			if (tn == null || tn.IsActive == false)
			{
				Panel.Invalidate();
				Panel.Update();
				return;
			}

			if (Appearance == EnumAppearance.Horizontal)
			{
				if (AllThumbsWidth > Panel.Width)
				{
					double Value = tn.Index * m_XStepWidth;
					HScrollbar.Value = (int)Value;
				}
			}
			else if (Appearance == EnumAppearance.Vertical)
			{
				if (AllThumbsHeight > Panel.Height)
				{
					double Value = tn.Index * m_YStepHeight;
					VScrollbar.Value = (int)Value;
				}
			}
		}
		
		// clears the active items
		public void ClearSelectedItemList()
		{
			// Takes entries off the front one at a time and clears Selected and IsActive on each.
			// UpdateSelection then sees an empty list and does nothing, so SelectedIndices and
			// m_SelectedIndex keep their old values until the caller rebuilds them.
			if (SelectedItems != null && SelectedItems.Count > 0)
			{
				while (SelectedItems.Count != 0)
				{
					RALVONOThumbnail tn = (RALVONOThumbnail)SelectedItems[0];
					tn.Selected = false;
					tn.IsActive = false;
					SelectedItems.Remove(tn);
				}
				UpdateSelection();
			}
		}

		/// <summary>
		/// Keeps only the last entry, the most recently added one; the removed entries lose
		/// Selected but keep their IsActive flag.
		/// </summary>
		public void ClearItemsSaveLastSelected(bool Update)
		{
			if (SelectedItems != null && SelectedItems.Count > 1)
			{
				while (SelectedItems.Count != 1)
				{
					RALVONOThumbnail tn = (RALVONOThumbnail)SelectedItems[0];
					tn.Selected = false;
					SelectedItems.Remove(tn);
				}
				if (Update)
					UpdateSelection();
			}
		}

		/// <summary>
		/// Rebuilds state from SelectedItems. All thumbnails go inactive, SelectedIndices is
		/// refilled in list order, and m_SelectedIndex becomes the last entry's index. That last
		/// entry alone is made active before the repaint and SelectionChanged. An empty
		/// SelectedItems changes nothing and raises nothing.
		/// </summary>
		public void UpdateSelection()
		{
			if(Thumbnails.Count == 0)
			{
				m_SelectedIndex = -1;
				return;
			}

			if (SelectedItems.Count > 0)
			{
				RALVONOThumbnail tn;
				for (int count = 0; count < Thumbnails.Count; ++count)
				{
					tn = Thumbnails[count];
					tn.IsActive = false;
				}

				SelectedIndices.Clear();
				
				for (int count = 0; count < SelectedItems.Count; ++count)
				{
					tn = (RALVONOThumbnail)SelectedItems[count];
					SelectedIndices.Add(tn.Index);
					// remember the last selected index
					m_SelectedIndex = tn.Index;
				}
                
				MakeThumbnailSelected((RALVONOThumbnail)SelectedItems[SelectedItems.Count - 1]);

				Panel.Invalidate();
				Panel.Update();
				
				OnSelectionChanged();

			}
		}

		/// <summary>
		/// Adds the thumbnail to both lists without duplicates and makes it the last selected and
		/// active one; no event is raised and nothing is repainted.
		/// </summary>
		protected void MakeThumbnailSelected(RALVONOThumbnail thumbnail)
		{
			m_SelectedIndex = thumbnail.Index;
			thumbnail.IsActive = true;
			thumbnail.Selected = true;
			if(!SelectedIndices.Contains(thumbnail.Index))
				SelectedIndices.Add(thumbnail.Index);
			if(!SelectedItems.Contains(thumbnail))
				SelectedItems.Add(thumbnail);
		}

		/// <summary>
		/// Selects the thumbnail as MakeThumbnailSelected(thumbnail) does, or takes it out of the
		/// selection.
		/// </summary>
		protected void MakeThumbnailSelected(RALVONOThumbnail thumbnail, bool selected)
		{
			// Deselection removes the thumbnail from both lists; its index is removed by value.
			if (selected)
			{
				MakeThumbnailSelected(thumbnail);
				return;
			}
			thumbnail.Selected = false;
			thumbnail.IsActive = false;
			SelectedItems.Remove(thumbnail);
			SelectedIndices.Remove(thumbnail.Index);
		}

		/// <summary>
		/// Takes every thumbnail out of the selection.
		/// </summary>
		public void UnselectAll()
		{
			// Clears the flags on every thumbnail and both lists, then only invalidates the panel;
			// no SelectionChanged is raised.
			foreach (RALVONOThumbnail thumbnail in Thumbnails)
			{
				thumbnail.Selected = false;
				thumbnail.IsActive = false;
			}
			SelectedItems.Clear();
			SelectedIndices.Clear();
			m_SelectedIndex = -1;
			Panel.Invalidate();
		}

		/// <summary>
		/// Raises SelectionChangedEventHandler unless m_fireEvents is off.
		/// </summary>
		protected void OnSelectionChanged()
		{
			if (m_fireEvents && SelectionChangedEventHandler != null)
				SelectionChangedEventHandler(this, null);
		}

		/// <summary>
		/// Selection state is emptied before the collection. Assigning -1 to SelectedIndex only
		/// stores it, because the setter selects only for indices inside the collection.
		/// </summary>
		public void ClearAll()
		{
			m_SelectedThumb = null;
			SelectedItems.Clear();
			m_SelectedIndicesList.Clear();
			Thumbnails.Clear();
			this.SelectedIndex = -1;
		}

		public ThumbnailCollection Clone()
		{
			return Clone(false);
		}
		/// <summary>
		/// A deep copy builds a new collection from the items returned by m_Thumbs.Clone(). A
		/// shallow call returns the live collection itself, so changes made through the result
		/// change the gallery.
		/// </summary>
		public ThumbnailCollection Clone(bool bDeepCopy)
		{
			if(bDeepCopy)
			{
				ThumbnailCollection tc = new ThumbnailCollection();
				ArrayList items = m_Thumbs.Clone();
				tc.AddRange(items);
				return tc;
			}
			else
				return m_Thumbs;
		}

		#endregion

		#endregion 

		#region properties

		[Browsable(true)]
        public int ImageWidth
        {
            get { return m_ImageWidth; }
            // Each change resizes and repaints at once; ResizeGallery reads the value only in
            // Sizable mode. ImageHeight below works the same way.
            set
            {
                m_ImageWidth = value;
                ResizeGallery();
                Invalidate();
                Update();
            }
        }

		[Browsable(true)]
        public int ImageHeight
        {
            get { return m_ImageHeight; }
            set
            {
                m_ImageHeight = value;
                ResizeGallery();
                Invalidate();
                Update();
            }
        }

		//	all thumbnails width
		[Browsable(false)]
		public int AllThumbsWidth
		{
			// Count times step, so 7 thumbnails at step 101 give 707; the result is zero until
			// RecalculatePosition has set the step. AllThumbsHeight is the vertical counterpart.
			get
			{
                int Value = 0;

                Value = m_Thumbs.Count * m_XStepWidth;

                return Value;			
            }
		}
		// --- all thumbnails height
		[Browsable(false)]
		public int AllThumbsHeight
		{
			get
			{
				int Value = 0;
                
                Value = m_Thumbs.Count * m_YStepHeight;
                
                return Value;			
            }
		}
																																																
		[Browsable(true)]
		public EnumAppearance Appearance
		{
			get { return m_eAppearance; }
			set
			{
				// A new layout assigns SizeType to itself, and that setter acts only on a change,
				// so this causes no resize or relayout.
				if (value != m_eAppearance)
				{
					m_eAppearance = value;
					SizeType = SizeType;
				}
			}
		}


		// to remember the index of thumbnail, it's convenient to remember only the last selected one
		[Browsable(false)]
		public int SelectedIndex
		{
			get
			{
				return m_SelectedIndex;
			}
			// The field is stored even when out of range, so -1 clears the marker without touching
			// SelectedItems. An index in range replaces the selection with that thumbnail,
			// rebuilds it and scrolls to it.
			set
			{
				m_SelectedIndex = value;
				if( (m_SelectedIndex >= 0) && (m_SelectedIndex <= (m_Thumbs.Count - 1) ) )
				{
					RALVONOThumbnail thumbnail = m_Thumbs[m_SelectedIndex];
					ClearSelectedItemList();
                    SelectedItems.Add(thumbnail);
					UpdateSelection();
					ScrollToActiveThumb();
				}
			}
		}

		[Browsable(false)]
		public ArrayList SelectedIndices
		{
			get
			{
				return m_SelectedIndicesList;
			}
		}
		// selected item returns the last clicked thumbnail
		[Browsable(false)]
		public RALVONOThumbnail SelectedItem
		{
			// Reads through SelectedIndex, not the field the setter writes, so assigning
			// SelectedItem does not change what this getter returns.
			get
			{
                if(SelectedIndex >= 0 && SelectedIndex < Thumbnails.Count)
                {
                    return Thumbnails[SelectedIndex];
                }
                else
                    return null;
			}
			set
			{
				m_SelectedThumb = value;
			}
		}

		[Browsable(false)]
		public ArrayList SelectedItems
		{
			get
			{
				return m_SelectedItemsList;
			}
		}

        [Browsable(true)]
		public EnumGallerySelectionMode SelectionMode
		{
			get
			{
				return m_eSelectionMode;
			}
			set
			{
				// Only stores the mode; the selection handlers read it on every click or selection
				// event.
				if (value != m_eSelectionMode)
				{
					m_eSelectionMode = value;
					switch (m_eSelectionMode)
					{
						case EnumGallerySelectionMode.MultiSelect:
							break;
						case EnumGallerySelectionMode.SingleSelect:
							break;
						case EnumGallerySelectionMode.None:
							break;
					}
				}
			}
		}

        [Browsable(false)]
        [Category("Behavior")]
        [Description("The collection of the thumbnail that make up this gallery.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ThumbnailCollection Thumbnails
        {
            get { return m_Thumbs; }
            // A new collection does not receive the add and remove handlers attached in the
            // constructor, and m_layout keeps its reference to the old collection.
            set { m_Thumbs = value; }
        }

        [Browsable(true)]
        public ThumbnailSize SizeType
        {
            get
            {
                return m_eSizeType;
            }
            set
            {
                // On a change, every thumbnail gets the new size and the gallery is resized. The
                // step sizes are refreshed only by the next RecalculatePosition.
                if (m_eSizeType != value)
                {
                    m_eSizeType = value;
					foreach (RALVONOThumbnail tn in m_Thumbs)
					{
						tn.SizeType = m_eSizeType;
					}
					ResizeGallery();
				}
            }
        }
	
		////////////////////////////////////////////////////
		// Thumbnail ContextMenu
		////////////////////////////////////////////////////

		[Description("Gets or sets the RALVONOContextMenu associated with the control.")]
		[Browsable(false)]
		[Category("Behavior")]
		[DefaultValue("")]
		public RALVONOContextMenu RALVONOContextMenu 
		{
			get { return m_ContextMenu; }
			set 
			{
				// The menu is also handed to Gallery; OnGalleryPanelMouseUp shows it for right
				// clicks in the outer area.
				m_ContextMenu = value;
				Gallery.RALVONOContextMenu = value;
			}
		}
		
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public new ContextMenu ContextMenu 
		{
			// Always returns null so the standard context menu is never used; RALVONOContextMenu
			// is used in its place.
			get{return null;}
		}

		[Browsable(true)]
		[Description("If true, automatically selects the alst added item.")]
		[DefaultValue(true)]
		public bool AutoSelectAddedItem
		{
			get { return m_autoSelectAddedItem; }
			set { m_autoSelectAddedItem = value; }
		}
		#endregion
        #region events

        /// <summary>
        /// Draws the visible window into an off-screen buffer. Each thumbnail gets a separator line
        /// on its right edge in horizontal mode or its bottom edge in vertical mode. The finished
        /// buffer is then copied to the panel in one step.
        /// </summary>
        private void OnPaintPanel(object sender, PaintEventArgs e)
		{
			RALVONOColor c = new RALVONOColor(Enabled);
			int height = 0;
			using (DoubleBuffer db = new DoubleBuffer()) // enforce double-buffering
			{
				using (Graphics g = db.GetBufferGraphicsDevice(Panel.BackColor,new Size(Panel.Width,Panel.Height)))
				{
					using (Pen pen = new Pen(c.GetSignalGray()))
					{
						// Clamped again because the collection may have shrunk since the window
						// was computed.
						m_End = Math.Min(m_End, m_Thumbs.Count - 1);
						for (int count = m_Start; count <= m_End; ++count)
						{
							RALVONOThumbnail tn = m_Thumbs[count];
                            if (this.SizeType == ThumbnailSize.Sizable)
                            {
                                tn.DrawSizableThumb(g, Appearance);
                            }
                            else
                            {
                                tn.DrawThumb(g, Appearance);
                            }
							Point pt1, pt2;
							if (Appearance == EnumAppearance.Horizontal)
							{
								height = tn.Right;
								pt1 = new Point(tn.Right, 0);
								pt2 = new Point(tn.Right, Panel.Height);
							}
							else
							{
								height = tn.Bottom;
								pt1 = new Point(0, tn.Bottom);
								pt2 = new Point(Panel.Width, tn.Bottom);
							}
							g.DrawLine(pen, pt1, pt2);
						}
						// An OutOfMemoryException while copying the buffer leaves the panel
						// unpainted for this pass only.
						try
						{
							db.PaintBuffer(e.Graphics, 0, 0);
						}
						catch(OutOfMemoryException)
						{
                            // ignore memory exceptions
                            // nothing we can do about it...thumbnails will not be rendered...
                        }
					}
				}
			}
		}
		// thumbnail mouse clicked event handler
		// thumbnail must be deselected and selected, note the difference between OnThumbUnSelectedMouseClickEventHandler event
		private void OnPanelMouseDown( object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// A left click toggles the thumbnail under the cursor: its Selected flag is flipped
			// first, then ThumbSelected or ThumbUnSelected applies the selection mode.
			if (e.Button != MouseButtons.Left)
				return;

			RALVONOThumbnail tn = GetThumbnailFromPoint(e.X, e.Y);

			if (tn != null) 
			{
				if (tn.Selected)
				{
					tn.Selected = false;
					// ThumbUnSelected may set Selected back to true, so a plain click on a
					// selected thumbnail keeps it as the sole selection.
					ThumbUnSelected(tn);
				}
				else
				{
					tn.Selected = true;
					ThumbSelected(tn);
				}
			}
			Invalidate();
			Update();
		}

		private void OnPanelMouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// A right click opens the menu of the thumbnail under the cursor, if that thumbnail
			// has one; the selection is left unchanged.
			if (e.Button != MouseButtons.Right)
				return;

			RALVONOThumbnail tn = GetThumbnailFromPoint(e.X, e.Y);
			if (tn != null && tn.RALVONOContextMenu != null)
			{
				tn.RALVONOContextMenu.Show(this, new Point(e.X, e.Y));
			}
			Invalidate();
			Update();
		}
		// a thumbnail in the panel is double clicked 
		private void OnPanelDoubleClick(object sender, System.EventArgs e)
		{

         // Panel's DoubleClick comes after the mouse-down handling, so the selection already
         // reflects the click.
         if (DoubleClickEventHandler != null)
				DoubleClickEventHandler(this, null);

		}

		private void Panel_MouseMove(object sender, MouseEventArgs e)
		{
			// Hit-tests the cursor position converted to Panel coordinates rather than the
			// position in e.
			RALVONOThumbnail tn = GetThumbnailFromPoint(Panel.PointToClient(Cursor.Position));

			if(tn != null && tn.TooltipText != null && tn.TooltipText.Length > 0)
			{
				if(tn != m_currentTooltipTarget)
				{
					SetThumbnailTooltip(tn.TooltipText);
					m_currentTooltipTarget = tn;
				}
			}
			else
			{
				ClearThumbnailTooltip();
				m_currentTooltipTarget = null;
			}
		}

		//Thumbnail index has been changed
		private void OnThumbIndexChangedEventHandler(object sender, EventArgs e)
		{
			// In single mode, a selected thumbnail's new index becomes the selected index and the
			// selection is rebuilt. In multi mode, the index list is refilled from the Selected
			// flags in collection order. The original event args are passed on to subscribers.
			RALVONOThumbnail tn = (RALVONOThumbnail)sender;

			switch (SelectionMode)
			{
				case EnumGallerySelectionMode.SingleSelect:
					if (tn.Selected)
					{
						m_SelectedIndex = tn.Index;
						UpdateSelection();
					}
					break;
				case EnumGallerySelectionMode.MultiSelect:
					m_SelectedIndicesList.Clear();
					foreach (RALVONOThumbnail thumbnail in m_Thumbs)
					{
						if (thumbnail.Selected)
						{
							m_SelectedIndicesList.Add(thumbnail.Index);
						}
					}
					break;
			}
			if (ThumbIndexChangedEventHandler != null)
			{
				ThumbIndexChangedEventHandler(this, e);
			}
		}

		/// <summary>
		/// Raised by a thumbnail through SelectItemEventHandler. Single mode replaces the
		/// selection. Multi mode adds to it only with Ctrl held and something already selected,
		/// otherwise replacing it. None mode clears everything and unsets the thumbnail.
		/// </summary>
		private void OnThumbSelectedEventHandler( object sender, System.EventArgs e)
		{
			RALVONOThumbnail tn = (RALVONOThumbnail)sender;
	        
	        bool updateSelection = false;

	        if(this.m_eSelectionMode == EnumGallerySelectionMode.SingleSelect)
	        {
				ClearSelectedItemList();
				SelectedItems.Add(tn);
	            updateSelection = true;
	        }
	        else if(this.m_eSelectionMode == EnumGallerySelectionMode.MultiSelect)
	        {
	            if(m_bControlKeyDown && SelectedItems.Count > 0)
	            {
	                SelectedItems.Add(tn);
	                this.m_bMultiSelectWithMouse = true;
	                updateSelection = true;
	            }
	            else
	            {
	                this.m_bMultiSelectWithMouse = false;
	                ClearSelectedItemList();
	                SelectedItems.Add(tn);
	                updateSelection = true;
	            }
	        }
	        else if(this.m_eSelectionMode == EnumGallerySelectionMode.None)
	        {
	            ClearSelectedItemList();
	            tn.Selected = false;
	        }

	        if(updateSelection)
	        {
	            UpdateSelection();
	        }

			Focus();
            Refresh();
		}

		/// <summary>
		/// With Ctrl held and two or more entries, an inactive thumbnail is removed, while the
		/// active (last selected) one stays selected. Otherwise the thumbnail becomes the sole
		/// selection, so deselecting without Ctrl reselects it alone.
		/// </summary>
		private void OnThumbUnSelectedEventHandler(object sender, System.EventArgs e)
		{
			RALVONOThumbnail tn = (RALVONOThumbnail)sender;

			bool updateSelection = false;

			if (SelectedItems.Count >= 2 && m_bControlKeyDown) 
			{
				if (tn.IsActive == false) 
				{
					SelectedItems.Remove(tn);
					updateSelection = true;
				}
				else
				{
					tn.Selected = true;
				}
			}
			else
			{
				ClearSelectedItemList();
				tn.Selected = true;
				tn.IsActive = true;
				SelectedItems.Add(tn);
				updateSelection = true;
			}

            if(updateSelection)
            {
                UpdateSelection();
            }
		}

		// thumbnail selected
		private void ThumbSelected(object sender)
		{

			// Applies the same rules as OnThumbSelectedEventHandler, but is called directly from a
			// panel click with the thumbnail as argument.
			RALVONOThumbnail tn = (RALVONOThumbnail)sender;
	        
	        bool updateSelection = false;

	        if(this.m_eSelectionMode == EnumGallerySelectionMode.SingleSelect)
	        {
				ClearSelectedItemList();
				SelectedItems.Add(tn);
	            updateSelection = true;
	        }
	        else if(this.m_eSelectionMode == EnumGallerySelectionMode.MultiSelect)
	        {
	            if(m_bControlKeyDown && SelectedItems.Count > 0)
	            {
	                SelectedItems.Add(tn);
	                this.m_bMultiSelectWithMouse = true;
	                updateSelection = true;
	            }
	            else
	            {
	                this.m_bMultiSelectWithMouse = false;
	                ClearSelectedItemList();
	                SelectedItems.Add(tn);
	                updateSelection = true;
	            }
	        }
	        else if(this.m_eSelectionMode == EnumGallerySelectionMode.None)
	        {
	            ClearSelectedItemList();
	            tn.Selected = false;
	        }

	        if(updateSelection)
	        {
	            UpdateSelection();
	        }

			Focus();
            Refresh();
		}

		// thumbnail deselected
		private void ThumbUnSelected(object sender)
		{

			// Applies the same rules as OnThumbUnSelectedEventHandler, called directly from a
			// panel click.
			RALVONOThumbnail tn = (RALVONOThumbnail)sender;

			bool updateSelection = false;

			if (SelectedItems.Count >= 2 && m_bControlKeyDown) 
			{
				if (tn.IsActive == false) 
				{
					SelectedItems.Remove(tn);
					updateSelection = true;
				}
				else
				{
					tn.Selected = true;
				}
			}
			else
			{
				ClearSelectedItemList();
				tn.Selected = true;
				tn.IsActive = true;
				SelectedItems.Add(tn);
				updateSelection = true;
			}

            if(updateSelection)
            {
                UpdateSelection();
            }
		}

		///////////////////////////////////////////////////////////
		// Event Handling for Thumbnail Context Menu
		///////////////////////////////////////////////////////////
		private void OnGalleryPanelMouseDown(object sender, MouseEventArgs e)
		{
			// A click in the outer area moves focus to Gallery so that its key handlers receive
			// the following keys.
			this.Gallery.Focus();
			
		}

		// mouse up event
		private void OnGalleryPanelMouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// A right click in the outer area shows the gallery-wide menu, if one was assigned.
			if (e.Button == MouseButtons.Right)
			{
				if (this.m_ContextMenu != null)
				{
					this.m_ContextMenu.Show(this, new Point(e.X, e.Y));
				}
			}
			Invalidate();
			Update();
		}

		private void Gallery_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// The key handlers here forward Gallery's keys to this control's own overrides, so
			// subscribers to the gallery's key events see them.
			OnKeyDown(e);
		}

		private void Gallery_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			OnKeyPress(e);
		}

		private void Gallery_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			OnKeyUp(e);
		}

		#endregion
    }

    #endregion
}
