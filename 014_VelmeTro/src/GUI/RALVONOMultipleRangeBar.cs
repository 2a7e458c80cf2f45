/*
 * Hosts a row of child RangeBar controls, each marking an interval [X1World, X2World] on a world
 * axis from Minimum to Maximum, and maps world values linearly onto the client width minus a
 * 1-pixel border on each side. Callers create bars with CreateControls or AddControl, place them
 * with the SetWorldXDataRange family and read them back with GetXWorldDataRange. Each child bar's
 * events come back here: UpdateMinMax first resets every bar's XMaxLeft/XMaxRight to its
 * neighbours' edges so bars stay ordered, then UpdateWorldData packs the values into RangeDataArgs
 * and raises one public event chosen by the action. Step mode adds a separate discrete bar with
 * index 999 and, on each paint, hides every list bar except one. The Space key moves focus back
 * and forth across the list bars.
 */
#region Using Directives

using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Collections;
using System.Drawing.Imaging;

using VelmeTro.SubControls;
using VelmeTro.General;
using VelmeTro.Drawing;

#endregion Using Directives

namespace VelmeTro.GUI
{
    /// <summary>
    /// Child RangeBars live in m_List in left-to-right world order, and each bar's Index is kept
    /// equal to its list position, because the neighbour checks read the bars at index-1 and
    /// index+1.
    /// </summary>
    [ToolboxItem(true)]
    [ToolboxBitmap(typeof(RALVONOMultipleRangeBar), "RALVONOMultipleRangeBar.bmp")]
	public class RALVONOMultipleRangeBar : System.Windows.Forms.Control
	{
        #region Public Event Handler

		/// <summary>
		/// These events, down to EventMouseWheel, plus EventDataChanged, are raised only from
		/// UpdateWorldData for list bars; the EventArgs is a RangeDataArgs, so handlers can cast it
		/// to read X1, X2, index and Action.
		/// </summary>
		public event System.EventHandler EventMouseDown;
		public event System.EventHandler EventMouseMove;
		public event System.EventHandler EventMouseUp;
		public event System.EventHandler EventDataChanged;
		public event System.EventHandler EventKeyUp;
		public event System.EventHandler EventKeyDown;
		public event System.EventHandler EventMouseWheel;
		/// <summary>
		/// Raised instead of the events above, whatever the action, when the bar that changed is
		/// the stepper (index 999).
		/// </summary>
		public event System.EventHandler EventStepperWorldDataChanged;
		/// <summary>
		/// Forwarded with the child RangeBar as sender and empty EventArgs, so a handler tells bars
		/// apart by the sender.
		/// </summary>
		public event System.EventHandler EventRangeBarDoubleClick;

        #endregion Public Event Handler

		#region Local Class
		/// <summary>
		/// Payload for the data events: the bar's world interval, which bar it is and which
		/// interaction caused the change.
		/// </summary>
		public class RangeDataArgs : System.EventArgs
		{
			public double X1;
			public double X2;

			/// <summary>
			/// A list position from 0 to Count-1, or m_StepperID for the step-mode bar.
			/// </summary>
			public int index;
			public ERangeBarAction Action;

			public RangeDataArgs()
				: base()
			{
			}
		}
		#endregion

		#region Local variables

		/// <summary>
		/// OnResize forces the height to exactly this value and the width to at least m_MinWidth.
		/// </summary>
		private int m_MinWidth = 20;
		private int m_MinHeight = 20;

		/// <summary>
		/// World axis bounds, exposed as Minimum and Maximum; every coordinate conversion fails and
		/// returns 1 when Maximum is not greater than Minimum.
		/// </summary>
		private double m_wXmin;
		private double m_wXmax;
		/// <summary>
		/// World units per pixel; it is recomputed by CalculateScalingFactor on every conversion,
		/// e.g. 400..800 on a 402-pixel-wide control gives 400 / 400 = 1.0.
		/// </summary>
		private double m_dXScaleFactor;

		/// <summary>
		/// Neighbour lookups in IsValidRange, GetValidRange and UpdateRangeBarMinMax assume the
		/// list is sorted by world position.
		/// </summary>
		protected ArrayList m_List;
		/// <summary>
		/// Mirrors m_List.Count after AddControl(double, double) and RemoveControl.
		/// </summary>
		private int m_nNumOfControls;
		/// <summary>
		/// Equal bar width and gap width computed by CalculateStartupDrawingDims.
		/// </summary>
		private int m_FirstControlWidth;
		private int m_FirstSpaces;

		/// <summary>
		/// Index of the bar last activated or focused with Space; bBackward and bForward hold the
		/// current Space direction.
		/// </summary>
		private int m_Counter;
		private bool bBackward;
		private bool bForward;

		/// <summary>
		/// Exists only between SetStepMode and ResetStepMode; it is added to Controls but not to
		/// m_List, so the list loops never touch it.
		/// </summary>
		private RangeBar m_StepperRangeBar;
		/// <summary>
		/// Index given to the stepper bar; GetXWorldDataRange, UpdateWorldData and
		/// UpdateRangeBarMinMax test for this value.
		/// </summary>
		private const int m_StepperID = 999;

		/// <summary>
		/// Read by OnPaint: while step mode is on, only list bar m_nStepperIndex stays visible.
		/// </summary>
		private bool m_bStepMode;
		private int m_nStepperIndex;

		private RALVONOContextMenu m_ContextMenu;

		/// <summary>
		/// Copied into bars by AddControl() and by the SizableRangeBars setter.
		/// </summary>
		private bool m_bSizableRanges = true;

		#endregion Local Variables

		#region Constructor

		/// <summary>
		/// Defaults to a world axis of 400 to 800 and a gray background; no bars exist until
		/// CreateControls or AddControl is called.
		/// </summary>
		public RALVONOMultipleRangeBar()
		{
			ResizeRedraw = true;

			// The background and the bar shadows are painted by this control in one
			// double-buffered pass, which avoids flicker while bars are dragged.
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);

			SetStyle(ControlStyles.SupportsTransparentBackColor, true);

			// create a list array to hold a list of range bars (member)
			m_List = new ArrayList();

			// Only an initial value, since each conversion recomputes the factor.
			m_dXScaleFactor = 1;

			Minimum = 400.0f;
			Maximum = 800.0f;

			BackColor = RALVONOColor.AgateGray;

			// Space cycling starts out moving forward.
			bBackward = false;
			bForward = true;

			m_StepperRangeBar = null;

		}

		#endregion Constructor

		#region Inherited Methods

		private void InitializeComponent()
		{
			this.BackColor = Color.Silver;
		}

		#endregion Inherited Methods

		#region Public Methods

		/// <summary>
		/// Applies to the bars present now; bars added later and the stepper keep their own
		/// MinRange.
		/// </summary>
		public void SetMinimumScreenRange(float range)
		{
			if (m_List != null)
			{
				foreach (RangeBar rb in m_List)
					rb.MinRange = range;
			}
		}

		// to remove all previous existing rangebar controls
		public void RemoveAllRangeBars()
		{
			// Handlers are removed before Dispose, so a disposed bar can no longer call back into
			// this control; removing with a new delegate works because delegates compare equal by
			// target and method.
			if (m_List != null)
			{
				RangeBar rb;
				for (int i = 0; i < m_List.Count; i++)
				{
					rb = (RangeBar)m_List[i];
					rb.EventValuesByInteractionChanged -= new EventHandler(OnRangeValuesChangedByInteraction);
					rb.EventControlActivated -= new EventHandler(OnControlActivated);
					rb.EventRangeValuesChanged -= new EventHandler(OnRangeValuesChanged);
					rb.DoubleClick -= new EventHandler(OnRangeBarDoubleClick);
					rb.Dispose();
				}
				// The list is cleared after the loop, so indices stay stable while iterating.
				m_List.Clear();
			}
		}

		// to create all rangebar controls
		public void CreateControls(int counts)
		{
			// Existing bars and their values are discarded first; the new bars are then laid out
			// evenly in pixels only.
			RemoveAllRangeBars();

			for (int i = 0; i < counts; i++)
			{	
				RangeBar rb = new RangeBar(this);
				rb.Parent = this;
				rb.EventValuesByInteractionChanged += new EventHandler(OnRangeValuesChangedByInteraction);
				rb.EventControlActivated += new EventHandler(OnControlActivated);
				rb.EventRangeValuesChanged += new EventHandler(OnRangeValuesChanged);
				rb.DoubleClick += new EventHandler(OnRangeBarDoubleClick);
				// Index equals list position, as the neighbour logic expects.
				rb.Index = i;
			
				m_List.Add(rb);
			}

			CalculateStartupDrawingDims();
		}

		// to add a new range bar control
		public void AddControl()
		{
			// Appends at the right end with no size or position; only a repaint is requested.
			RangeBar rb = new RangeBar(this);
			rb.Parent = this;

			rb.Sizable = m_bSizableRanges;

			rb.EventValuesByInteractionChanged += new EventHandler(OnRangeValuesChangedByInteraction);
			rb.EventControlActivated += new EventHandler(OnControlActivated);
			rb.EventRangeValuesChanged += new EventHandler(OnRangeValuesChanged);
			rb.DoubleClick += new EventHandler(OnRangeBarDoubleClick);
			rb.Index = m_List.Count;

			m_List.Add(rb);

			Invalidate();
		}

		/// <summary>
		/// Appends a bar already placed by world values; no check is made against the previous
		/// bar's X2World.
		/// </summary>
		public void AddControl(double x1, double x2)
		{
			RangeBar rb = new RangeBar(this);
			rb.Parent = this;
			rb.EventValuesByInteractionChanged += new EventHandler(OnRangeValuesChangedByInteraction);
			rb.EventControlActivated += new EventHandler(OnControlActivated);
			rb.EventRangeValuesChanged += new EventHandler(OnRangeValuesChanged);
			rb.DoubleClick += new EventHandler(OnRangeBarDoubleClick);
			rb.Index = m_List.Count;

			// Records the current usable width so the next OnResize scales this bar's pixels from
			// it.
			rb.m_OldRangeWidth = ClientRectangle.Width - 2;

			// left, top 
			rb.Location = new Point(0, 2);			

			rb.X1World = x1;
			rb.X2World = x2;

			m_List.Add(rb);

			m_nNumOfControls = m_List.Count;
			// Converts x1 and x2 to pixels and sets the bar's left, width and world values; the
			// top stays at 2.
			SetWorldXDataRange(m_List.Count - 1, x1, x2);

			Invalidate();
		}
		
		// to remove a range bar control
		public void RemoveControl(int index)
		{
			// An empty list returns at once; for any other index outside 0..Count-1, the ArrayList
			// indexer throws.
			if (m_List.Count == 0)
				return;

			RangeBar rb = (RangeBar)m_List[index];
			rb.EventValuesByInteractionChanged -= new EventHandler(OnRangeValuesChangedByInteraction);
			rb.EventControlActivated -= new EventHandler(OnControlActivated);
			rb.EventRangeValuesChanged -= new EventHandler(OnRangeValuesChanged);
			rb.DoubleClick -= new EventHandler(OnRangeBarDoubleClick);

			// Later bars are renumbered after removal so each index matches its list position.
			m_List.RemoveAt(index);
			// Disposed only after leaving the list, so the renumbering below sees just the
			// remaining bars.
			rb.Dispose();

			for (int i = index; i < m_List.Count; i++)
				((RangeBar)m_List[i]).Index = i;

			m_nNumOfControls = m_List.Count;

			Invalidate();
		}

		/// <summary>
		/// Moves a bar only if IsValidRange accepts the interval; an invalid interval leaves
		/// everything unchanged and requests no repaint.
		/// </summary>
		public void SetWorldXDataRangeWithoutEvent(int index, double x1, double x2)
		{
			float screen_x1 = (float)TransWorldToScreen_X(x1);
			float screen_x2 = (float)TransWorldToScreen_X(x2);

			// An index outside the list passes IsValidRange whenever x2 > x1; the inner check then
			// skips the bar but still repaints.
			if (IsValidRange(index, x1, x2))
			{
				if (index >= 0 && index < m_List.Count)
				{
					RangeBar rb = (RangeBar)m_List[index];

					// Detached during the update, so any EventRangeValuesChanged the bar raises
					// while it is moved does not reach OnRangeValuesChanged or the public events.
					rb.EventRangeValuesChanged -= new EventHandler(OnRangeValuesChanged);

					rb.X1Pixel = screen_x1;
					rb.X2Pixel = screen_x2;

					rb.X1World = x1;
					rb.X2World = x2;

					// Pixel edges are truncated to int, e.g. X1Pixel 10.7 and X2Pixel 50.2 give
					// left 10 and width 39.
					rb.Size = new Size((int)(rb.X2Pixel - rb.X1Pixel), rb.Height);

					// (left, top) 
					rb.Location = new Point((int)rb.X1Pixel, rb.Location.Y);

					rb.EventRangeValuesChanged += new EventHandler(OnRangeValuesChanged);
				}

				Invalidate();
				// Update forces the repaint now, so the shadows drawn in OnPaint follow the bar at
				// once.
				Update();
			}
		}

		/// <summary>
		/// Moves only one edge (left when bUpdateLeft is true); the width is recomputed from the
		/// other edge's stored pixel value, and no validity check is made.
		/// </summary>
		public void SetWorldXDataRange(int index, double x1, double x2, bool bUpdateLeft)
		{
			double screen_x1 = TransWorldToScreen_X(x1);
			double screen_x2 = TransWorldToScreen_X(x2);

			if (index >= 0 && index < m_List.Count)
			{
				RangeBar rb = (RangeBar)m_List[index];

				if (bUpdateLeft)
				{
					rb.X1Pixel = screen_x1;
					rb.X1World = x1;
				}
				else
				{
					rb.X2Pixel = screen_x2;
					rb.X2World = x2;
				}
				rb.Size = new Size((int)(rb.X2Pixel - rb.X1Pixel), rb.Height);
				
				// (left, top) 
				rb.Location = new Point((int)rb.X1Pixel, rb.Location.Y);
			}
			Invalidate();
			Update();
		}

		/// <summary>
		/// Sets both edges with no validity check, and the bar's change events stay attached.
		/// </summary>
		public void SetWorldXDataRange(int index, double x1, double x2)
		{
			float screen_x1 = (float)TransWorldToScreen_X(x1);
			float screen_x2 = (float)TransWorldToScreen_X(x2);

			if (index >= 0 && index < m_List.Count)
			{
				RangeBar rb = (RangeBar)m_List[index];
				
				rb.X1Pixel = screen_x1;
				rb.X2Pixel = screen_x2;

				rb.X1World = x1;
				rb.X2World = x2;

				rb.Size = new Size((int)(rb.X2Pixel - rb.X1Pixel), rb.Height);

				// (left, top) 
				rb.Location = new Point((int)rb.X1Pixel, rb.Location.Y);
			}
			Invalidate();
			Update();
		}
	
		/// <summary>
		/// Returns false and leaves x1 and x2 untouched for a negative or unmatched index; index
		/// 999 reads the stepper, which assumes SetStepMode has created it.
		/// </summary>
		public bool GetXWorldDataRange(int index, ref double x1, ref double x2)
		{
			bool bStatus = false;

			if (index < 0)
				return bStatus;

			if (index < m_List.Count)
			{
				RangeBar rb = (RangeBar)m_List[index];
				x1 = rb.X1World;
				x2 = rb.X2World;
				bStatus = true;
			}
			else if (index == m_StepperID)
			{
				x1 = m_StepperRangeBar.X1World;
				x2 = m_StepperRangeBar.X2World;
				bStatus = true;
			}

			return bStatus;
		}

		/// <summary>
		/// Hides bars iStart through iEnd inclusive; it needs iStart &lt; iEnd and iEnd &lt;=
		/// Count-1, so a single bar cannot be hidden this way.
		/// </summary>
		public bool HideControls(int iStart, int iEnd)
		{
			bool bStatus = false;

			if (m_List.Count == 0)
				return bStatus;

			if (iStart >= iEnd)
				return bStatus;

			if (iStart < 0 || iEnd > m_List.Count - 1)
				return bStatus;

			RangeBar rb;
			for (int i= iStart; i <= iEnd; i++)
			{
				rb = (RangeBar)m_List[i];

				if (rb.Visible == true)
					rb.Visible = false;
				
				bStatus = true;
			}

			return bStatus;
		}

		// this will changes this control properties..
		public bool HideControls(int nIndex)
		{
			bool bStatus = false;

			if (m_List.Count == 0)
				return bStatus;

			if (nIndex < 0 || nIndex > m_List.Count - 1)
				return bStatus;

			RangeBar rb;
			for (int i=0; i < m_List.Count; i++)
			{
				rb = (RangeBar)m_List[i];
				if (i != nIndex)
					rb.Visible = false;
				else
					rb.Visible = true;
				
				bStatus = true;
			}

			return bStatus;
		}

		/// <summary>
		/// Returns true whenever the list has at least one bar.
		/// </summary>
		public bool ShowControls()
		{
			bool bStatus = false;

			if (m_List.Count == 0)
				return bStatus;

			RangeBar rb;
			for (int i=0; i < m_List.Count; i++)
			{
				rb = (RangeBar)m_List[i];

				if (!rb.Visible)
					rb.Visible = true;
				
				bStatus = true;
			}

			return bStatus;
		}

		/// <summary>
		/// Accepts an interval only if x2 &gt; x1 and, for a listed bar, it stays within
		/// Minimum/Maximum or the neighbours' edges, touching allowed; e.g. with bars [400,500],
		/// [550,600] and [700,800], index 1 may take 500..700 but not 490..600.
		/// </summary>
		private bool IsValidRange(int index, double x1, double x2)
		{
			bool bStatus = true;

			// Returns false at once when x2 <= x1; the neighbour checks are not reached.
			if (!(bStatus &= x2 > x1))
				return bStatus;

			// An index outside the list is checked only for x2 > x1.
			if (index >= 0 && index < m_List.Count)
			{	
				// one RangeBar at least
				if (m_List.Count == 1)
				{
					bStatus &= x1 >= Minimum;
					bStatus &= x2 <= Maximum;
				}

				// two RangeBars
				if (m_List.Count > 1)
				{
					RangeBar prevCurr, ntCurr;

					if (index == 0)
					{
						ntCurr = (RangeBar)m_List[index + 1];
						bStatus &= x1 >= Minimum;
						bStatus &= x2 <= ntCurr.X1World;
					}
					else if (index > 0 && index < m_List.Count - 1)
					{
						ntCurr = (RangeBar)m_List[index + 1];
						prevCurr = (RangeBar)m_List[index - 1];
						bStatus &= x1 >= prevCurr.X2World;
						bStatus &= x2 <= ntCurr.X1World;
					}
					else if (index == m_List.Count - 1)
					{
						prevCurr = (RangeBar)m_List[index - 1];
						bStatus &= x1 >= prevCurr.X2World;
						bStatus &= x2 <= Maximum;
					}
				}
			}

			return bStatus;
		}

		/// <summary>
		/// Clamps x1 and x2 into the window the bar may occupy: x2 into [min, max] first, then x1
		/// into [min, x2]; e.g. window 500..700 with x1 = 450 and x2 = 750 gives 500 and 700. For
		/// an index outside the list, the window stays 0..0, so both become 0.
		/// </summary>
		public void GetValidRange(int index, ref double x1, ref double x2)
		{
			RangeBar prevCurr, ntCurr;
			double newxMin = 0;
			double newxMax = 0;

			if (index >= 0 && index < m_List.Count)
			{	// one RangeBar at least
				if (m_List.Count == 1)
				{
					newxMin = Minimum;
					newxMax = Maximum;
				}

				// two RangeBars
				if (m_List.Count > 1)
				{
					if (index == 0)
					{
						ntCurr = (RangeBar)m_List[index + 1];
						newxMin = Minimum;
						newxMax = ntCurr.X1World;
					}
					else if (index > 0 && index < m_List.Count - 1)
					{
						ntCurr = (RangeBar)m_List[index + 1];
						prevCurr = (RangeBar)m_List[index - 1];
						newxMin = prevCurr.X2World;
						newxMax = ntCurr.X1World;
					}
					else if (index == m_List.Count - 1)
					{
						prevCurr = (RangeBar)m_List[index - 1];
						newxMin = prevCurr.X2World;
						newxMax = Maximum;
					}
				}
			}

			// Clamping x2 first and bounding x1 by it keeps x1 <= x2 even if the inputs are
			// reversed.
			x2 = Math.Max(Math.Min(newxMax, x2), newxMin);
			x1 = Math.Min(Math.Max(newxMin, x1), x2);
		}

		/// <summary>
		/// Splits the usable width into Count bars and Count+1 gaps of equal size: width 402 gives
		/// 400 usable, 3 bars give 7 slots of 57, so bars sit at 57, 171 and 285, each 57 wide and
		/// 15 high. The integer remainder is left at the right, and world values are not changed.
		/// </summary>
		private void CalculateStartupDrawingDims()
		{
            int m_nSpaces = m_List.Count + 1;
			int m_nTotalSpace = m_nSpaces + m_List.Count;

			m_FirstSpaces = m_FirstControlWidth = (ClientRectangle.Width - 2) / m_nTotalSpace;
			int temp_left = m_FirstSpaces;
			// With no bars there is one slot, and the method returns after setting the sizes.
			if (m_List.Count == 0)
				return;

			RangeBar rb;
			for (int i = 0; i < m_List.Count; i++)
			{
				rb = (RangeBar)m_List[i];
				rb.Size = new System.Drawing.Size(m_FirstControlWidth, 15);
				rb.Location = new System.Drawing.Point(temp_left, 2);

				rb.X1Pixel = temp_left;
				rb.X2Pixel = temp_left + m_FirstControlWidth;

				// Records the width these pixels were laid out for, so OnResize can scale from it.
				rb.m_OldRangeWidth = ClientRectangle.Width - 2;

				temp_left += (m_FirstSpaces + m_FirstControlWidth);	// from left to right
				rb.Index = i;
			}
		}

		// must update all the rangebars often
		private void UpdateMinMax()
		{
			// Every bar is refreshed, because moving one bar changes the limits of both its
			// neighbours.
			for (int i = 0; i < m_List.Count; i++)
				UpdateRangeBarMinMax(i);
		}

		/// <summary>
		/// Sets a bar's XMaxLeft and XMaxRight, the world limits it may move within: Minimum or the
		/// previous bar's X2World on the left, the next bar's X1World or Maximum on the right.
		/// Index 999 is mapped to list bar 0, so the stepper's own limits are set only in
		/// SetStepMode.
		/// </summary>
		public void UpdateRangeBarMinMax(int curIndex)
		{
			if (m_List.Count == 0)
				return;

			if (curIndex == m_StepperID)
				curIndex = 0;

			// inner
			RangeBar currCurr = (RangeBar)m_List[curIndex];
			// The list is indexed before this check, so callers must pass 0..Count-1 or 999.
			if (curIndex >= 0 && curIndex < m_List.Count)
			{	
				// one RangeBar at least
				if (m_List.Count == 1)
				{
					currCurr.XMaxLeft = Minimum;
					currCurr.XMaxRight = Maximum;
				}

				// two RangeBars
				if (m_List.Count == 2)
				{
					if (curIndex == 0)
					{
						RangeBar ntCurr = (RangeBar)m_List[curIndex + 1];
						currCurr.XMaxLeft = Minimum;
						currCurr.XMaxRight = ntCurr.X1World;
					}

					if (curIndex == 1)
					{	
						RangeBar prevCurr = (RangeBar)m_List[curIndex - 1];
						currCurr.XMaxRight = Maximum;
						currCurr.XMaxLeft = prevCurr.X2World;
					}
				}

				if (m_List.Count > 2)
				{
					if (curIndex == 0)
					{	
						RangeBar ntCurr = (RangeBar)m_List[curIndex + 1];
						currCurr.XMaxLeft = Minimum;
						currCurr.XMaxRight = ntCurr.X1World;
					}
					else if (curIndex > 0 && curIndex < m_List.Count - 1)
					{
						RangeBar prevCurr = (RangeBar)m_List[curIndex - 1];
						RangeBar ntCurr = (RangeBar)m_List[curIndex + 1];
						currCurr.XMaxLeft = prevCurr.X2World;
						currCurr.XMaxRight = ntCurr.X1World;
					}
					else if (curIndex == m_List.Count - 1)
					{
						RangeBar prevCurr = (RangeBar)m_List[curIndex - 1];
						currCurr.XMaxLeft = prevCurr.X2World;
						currCurr.XMaxRight = Maximum;
					}
				}
			}
		}

		/// <summary>
		/// Reads the current world interval (0 and 0 if the index is not found), builds
		/// RangeDataArgs and raises exactly one public event: the stepper always goes to
		/// EventStepperWorldDataChanged, and list bars go to the event that matches the action.
		/// </summary>
		private void UpdateWorldData(int index, ERangeBarAction eAction)
		{
			double x1 = 0;
			double x2 = 0;
			GetXWorldDataRange(index, ref x1, ref x2);

			RangeDataArgs data = new RangeDataArgs();
			data.X1 = x1;
			data.X2 = x2;
			data.index = index;
			data.Action = eAction;

			if (index == m_StepperID)
			{
				if (EventStepperWorldDataChanged != null)
					EventStepperWorldDataChanged(this, data);
			}
			else
			{
				switch (eAction)
				{
					case ERangeBarAction.MOUSE_DOWN:
						if (EventMouseDown != null)
							EventMouseDown(this, data);
						break;

					case ERangeBarAction.MOUSE_MOVE:
						if (EventMouseMove != null)
							EventMouseMove(this, data);
						break;

					case ERangeBarAction.MOUSE_UP:
						if (EventMouseUp != null)
							EventMouseUp(this, data);
						break;

					case ERangeBarAction.KEY_DOWN:
						if (EventKeyDown != null)
							EventKeyDown(this, data);
						break;

					case ERangeBarAction.KEY_UP:
						if (EventKeyUp != null)
							EventKeyUp(this, data);
						break;

					case ERangeBarAction.MOUSE_WHEEL:
						if (EventMouseWheel != null)
							EventMouseWheel(this, data);
						break;
					// Any action without its own case is reported as EventDataChanged.
					default:
						if (EventDataChanged != null)
							EventDataChanged(this, data);
						break;
				}
			}
		}

		// this method will set specific activated Range bar and reset other Range bars and turn it inactivated
		private void SetActiveRangeBar(int nIndex)
		{
			// Only clears Active on the other bars and leaves the target's own flag as it is; it
			// compares by Index, which matches list position.
			for (int i = 0; i < m_List.Count; i++)
			{
				RangeBar rb = (RangeBar)m_List[i];

				if (rb.Active && rb.Index != nIndex)
					rb.Active = false;
			}
		}

		#endregion Public Methods

		#region Events

		/// <summary>
		/// Limits are refreshed before the event is forwarded, so listeners and later drags see the
		/// new neighbour edges.
		/// </summary>
		private void OnRangeValuesChangedByInteraction(object sender, EventArgs e)
		{
			RangeBar.DataMessageArgs rbArg = (RangeBar.DataMessageArgs)e;

			// set current bigger and smaller range bar max first!
			UpdateMinMax();
			UpdateWorldData(rbArg.index, rbArg.eInterAction);
		}

		private void OnControlActivated(object sender, EventArgs e)
		{
			RangeBar.EventControlActivatedArgs rbArg = (RangeBar.EventControlActivatedArgs)e;

			int active_index = rbArg.index;
			// Space cycling continues from the clicked bar; after the stepper (999) is activated,
			// the next Space steps out of range and wraps to bar 0.
			m_Counter = active_index;

			// set specific activated Range bar and rest other ones and turn it inactive.
			SetActiveRangeBar(active_index);
		}

		/// <summary>
		/// Same path as interaction changes; programmatic changes reach the public events too,
		/// unless the handler has been detached as in SetWorldXDataRangeWithoutEvent.
		/// </summary>
		private void OnRangeValuesChanged(object sender, EventArgs e)
		{
			RangeBar.DataMessageArgs rbArg = (RangeBar.DataMessageArgs)e;

			// set current bigger and smaller range bar max first!
			UpdateMinMax();
			UpdateWorldData(rbArg.index, rbArg.eInterAction);
		}
		#endregion Events

		#region Overrides

		protected override void OnCreateControl()
		{
			base.OnCreateControl();
		}

		/// <summary>
		/// Reapplies step-mode visibility, then draws a bottom-right shadow for each visible list
		/// bar.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			
			Graphics g = e.Graphics;

			RALVONOColor ralvonoColor = new RALVONOColor(Enabled);

			// One path is created before the loop and rectangles are added to it, so the i-th
			// Shadow is built from every visible bar's rectangle up to and including bar i.
			System.Drawing.Drawing2D.GraphicsPath gPath = new System.Drawing.Drawing2D.GraphicsPath();
			
			// Visibility follows m_bStepMode on each paint; SetStepMode and ResetStepMode call
			// Invalidate and Update, so the change shows at once.
			if (m_bStepMode)
				HideControls(m_nStepperIndex);
			else
				ShowControls();

			if (m_List.Count != 0)
			{
				RangeBar rb;
				for (int i = 0; i < m_List.Count; i++)
				{
					rb = (RangeBar)m_List[i];

					if (rb.Visible == true)
					{	
						Rectangle rect = rb.Bounds;
						// Width and height are reduced by 1 so the rectangle's right and bottom
						// edges fall on the bar's last pixel column and row.
						rect.Size = new Size(rect.Width -1, rect.Height-1);
						gPath.AddRectangle(rect);

						Shadow shadow = new Shadow(gPath, Shadow.ShadowStyle.BottomRight);
						shadow.Enabled = Enabled;
						shadow.Render(g, ralvonoColor.GetColor(Color.FromArgb(45, 49, 52)), ralvonoColor.GetColor(Color.FromArgb(12, 14, 13)));
						shadow.Dispose();
					}
				}
			}			
		}

		/// <summary>
		/// Scales each bar's pixel edges by new width over old width without touching world values:
		/// from 400 to 600 usable pixels, edges 57 and 114 become 85.5 and 171, giving left 85 and
		/// width 85.
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			
			if (m_List != null)
			{	
				RangeBar rl;
				for (int i = 0; i < m_List.Count; i++)
				{
					rl = (RangeBar)m_List[i];
					
					rl.X1Pixel = ((float)(int)((float)(ClientRectangle.Width - 2) )/ rl.m_OldRangeWidth) * rl.X1Pixel;
					rl.X2Pixel = ((float)(int)((float)(ClientRectangle.Width - 2) )/ rl.m_OldRangeWidth) * rl.X2Pixel;

					rl.Size = new Size((int)(rl.X2Pixel - rl.X1Pixel), rl.Height);
					rl.Location = new Point((int)rl.X1Pixel, rl.Location.Y);

					rl.m_OldRangeWidth = ClientRectangle.Width - 2;
				}
			}

			// to constrain size (BAG 4629)
			if (Size.Height != m_MinHeight)
			{
				// Height is forced to m_MinHeight and width raised to at least m_MinWidth; setting
				// Size re-enters OnResize, which then finds the height matching and stops.
				if (Size.Width < m_MinWidth)
					Size = new Size(m_MinWidth, m_MinHeight);
				else
					Size = new Size(Size.Width, m_MinHeight);
			}
		}

		/// <summary>
		/// Fills the client area and draws a 1-pixel black border; the -1 keeps the right and
		/// bottom lines inside the control, since DrawRectangle includes those edges.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs pevent)
		{
			base.OnPaintBackground(pevent);

			Graphics g = pevent.Graphics;
			g.FillRectangle(new SolidBrush(BackColor), this.ClientRectangle);
			g.DrawRectangle(new Pen(Color.Black), ClientRectangle.X, ClientRectangle.Y, ClientRectangle.Width-1, ClientRectangle.Height-1);	
		}

		protected override void OnEnabledChanged(EventArgs e)
		{
			base.OnEnabledChanged(e);

			// BackColor is reset from RALVONOColor for the new state, replacing any BackColor set
			// earlier.
			RALVONOColor ralvonoColor = new RALVONOColor(Enabled);

			BackColor = ralvonoColor.GetAgateGray();

  		}

		/// <summary>
		/// Right-button release on this control's own surface shows RALVONOContextMenu at the click
		/// point, only if one has been assigned.
		/// </summary>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp (e);

			if( e.Button == MouseButtons.Right && m_ContextMenu != null )
				m_ContextMenu.Show(this, new System.Drawing.Point(e.X, e.Y));
		}

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			RangeBar rb;

			// 256 is the Windows WM_KEYDOWN message; Space is consumed even when there are no
			// bars.
			if (msg.Msg == 256 && keyData == (Keys.Space))
			{	
				if (m_List.Count > 0)
				{
					// Direction flips at the ends, so with 3 bars the focus goes 0, 1, 2, 1, 0, 1
					// and so on; with one bar it stays on 0.
					if (m_Counter == m_List.Count - 1)
					{
						bBackward = true;
						bForward = false;
					}
					if (m_Counter == 0)
					{
						bForward = true;
						bBackward = false;
					}

					if (bForward)
						m_Counter++;
					if (bBackward)
						m_Counter--;
					// Resets a counter left out of range, e.g. after bars are removed or the
					// stepper set it to 999.
					if (m_Counter < 0 || m_Counter >= m_List.Count)
						m_Counter = 0;
					
					rb = (RangeBar)m_List[m_Counter];
					rb.Focus();

					UpdateMinMax();
					// The newly focused bar's values are reported through EventKeyDown.
					UpdateWorldData(rb.Index, ERangeBarAction.KEY_DOWN);
				}

				return true;
			}

			return base.ProcessCmdKey (ref msg, keyData);
		}

		/// <summary>
		/// True if any list bar with this Index has Active set.
		/// </summary>
		private bool IsActiveRangeBar(int index)
		{
			bool bArg = false;
			foreach (RangeBar rb in m_List)
			{
				if (rb.Index == index)
				{
					if (rb.Active != false)
						bArg = true;
				}
			}
			return bArg;
		}

		#endregion Overrides

		#region Step Mode
		/// <summary>
		/// Fails for an empty list, min &gt;= max or an interval outside the axis; otherwise it
		/// turns step mode on and places the stepper over min..max. nIndex must be a valid list
		/// index, since m_List[nIndex] is read. The stepper is created once and reused by later
		/// calls.
		/// </summary>
		public bool SetStepMode(int nIndex, int nSteps, double min, double max, bool bWithEvent)
		{
			bool bStatus = false;

			if (m_List.Count == 0)
				return bStatus;

			if (min >= max)
				return bStatus;

			if (min < Minimum || max > Maximum)
				return bStatus;

			m_bStepMode = true;
			m_nStepperIndex = nIndex;

			float screen_x1 = (float)TransWorldToScreen_X(min);
			float screen_x2 = (float)TransWorldToScreen_X(max);

			RangeBar rb = (RangeBar)m_List[nIndex];

			if (m_StepperRangeBar == null)
			{
				// The stepper gets the same handlers as list bars, so its changes arrive through
				// OnRangeValuesChanged with index 999.
				m_StepperRangeBar = new RangeBar(this);
				m_StepperRangeBar.EventValuesByInteractionChanged += new EventHandler(OnRangeValuesChangedByInteraction);
				m_StepperRangeBar.EventControlActivated += new EventHandler(OnControlActivated);
				m_StepperRangeBar.EventRangeValuesChanged += new EventHandler(OnRangeValuesChanged);
				m_StepperRangeBar.DoubleClick += new EventHandler(OnRangeBarDoubleClick);
				m_StepperRangeBar.Index = m_StepperID;

				m_StepperRangeBar.EnumDrawingMode = eRangeBarDrawingMode.Discrete;
				m_StepperRangeBar.Visible = true;

				this.Controls.Add(m_StepperRangeBar);
			}

			// When bWithEvent is false, the handler is detached around the updates so this
			// placement raises no EventStepperWorldDataChanged; it is reattached afterwards.
			if (bWithEvent == false)
				m_StepperRangeBar.EventRangeValuesChanged -= new EventHandler(OnRangeValuesChanged);

			m_StepperRangeBar.StepsToDraw = nSteps;
			// The stepper may move over the whole axis, not between neighbours.
			m_StepperRangeBar.XMaxLeft = Minimum;
			m_StepperRangeBar.XMaxRight = Maximum;

			m_StepperRangeBar.X1Pixel = screen_x1;
			m_StepperRangeBar.X2Pixel = screen_x2;

			m_StepperRangeBar.X1World = min;
			m_StepperRangeBar.X2World = max;
			m_StepperRangeBar.Size = new Size((int)(m_StepperRangeBar.X2Pixel - m_StepperRangeBar.X1Pixel), m_StepperRangeBar.Height);

			// (left, top) 
			m_StepperRangeBar.Location = new Point((int)m_StepperRangeBar.X1Pixel, 2);

			if (bWithEvent == false)
				m_StepperRangeBar.EventRangeValuesChanged += new EventHandler(OnRangeValuesChanged);
			
			bStatus = true;

			Invalidate();
			Update();

			return bStatus;
		}

		/// <summary>
		/// Unhooks, removes and disposes the stepper and sets it to null, so the next SetStepMode
		/// builds a new one; with no stepper, only the flag is cleared and no repaint is requested.
		/// </summary>
		public void ResetStepMode()
		{
			m_bStepMode = false;

			if (m_StepperRangeBar != null)
			{
				m_StepperRangeBar.EventValuesByInteractionChanged -= new EventHandler(OnRangeValuesChangedByInteraction);
				m_StepperRangeBar.EventControlActivated -= new EventHandler(OnControlActivated);
				m_StepperRangeBar.EventRangeValuesChanged -= new EventHandler(OnRangeValuesChanged);

				m_StepperRangeBar.DoubleClick -= new EventHandler(OnRangeBarDoubleClick);

				Controls.Remove(m_StepperRangeBar);
				m_StepperRangeBar.Dispose();
				m_StepperRangeBar = null;

				Invalidate();
				Update();
			}
		}
		#endregion Step Mode
		
		#region Private methods - misc
		/// <summary>
		/// World units per pixel over Size.Width - 2; returns false with the factor at 0 when the
		/// axis span is not positive or the width is 2 or less.
		/// </summary>
		public bool CalculateScalingFactor()
		{
			m_dXScaleFactor = 0.0;

			if ((m_wXmax - m_wXmin) > 0 && Size.Width - 2 > 0)
				m_dXScaleFactor = (m_wXmax - m_wXmin) / (Size.Width - 2);
			else
				return false;

			return true;
		}

		/// <summary>
		/// The pixel at Left + 1, just inside the border, maps to Minimum: with 400..800 on 402
		/// pixels the factor is 1.0, so Xs = 101 gives 500. If scaling fails, the constant 1 is
		/// returned.
		/// </summary>
		public double TransScreenToWorld_X(double Xs)
		{
			if (CalculateScalingFactor())
			{
				double m_wX = m_wXmin + (Xs - (ClientRectangle.Left + 1)) * m_dXScaleFactor;
				return m_wX;
			}

			return 1;
		}

		/// <summary>
		/// Inverse of TransScreenToWorld_X: 500 maps to 1 + 100 = 101 and Maximum 800 to 401; on
		/// failure it returns 1.
		/// </summary>
		public double TransWorldToScreen_X(double Xw)
		{
			if (CalculateScalingFactor())
			{
				double Xs = (ClientRectangle.Left + 1) + (Xw - m_wXmin) / m_dXScaleFactor;
				return Xs;
			}

			return 1;
		}

		/// <summary>
		/// Converts a length with no border offset, e.g. 50 pixels at factor 1.0 is 50 world units.
		/// </summary>
		public double TransScreenToWorldLength_DX(double dXs)
		{
			if (CalculateScalingFactor())
			{
				double dXw = dXs * m_dXScaleFactor;
				return dXw;
			}

			return 1;
		}

		/// <summary>
		/// Inverse length conversion; the factor is never 0 here, because CalculateScalingFactor
		/// returns false in that case.
		/// </summary>
		public double TransWorldToScreenLength_DX(double dXw)
		{
			if (CalculateScalingFactor())
			{
				double dXs = dXw / m_dXScaleFactor;
				return dXs;
			}

			return 1;
		}
		#endregion Private methods - misc

		#region Properties
		public bool SizableRangeBars
		{
			get
			{
				return m_bSizableRanges;
			}
			set
			{
				// Pushed to every existing list bar and stored for bars made by AddControl().
				foreach ( RangeBar rb in m_List )
					rb.Sizable = value;

				m_bSizableRanges = value;
			}
		}

		public float MaxScreenRange
		{
			get
			{
				// Usable width between the 1-pixel borders on each side.
				return Size.Width - 2;
			}
		}

		public double Minimum
		{
			get
			{
				return m_wXmin;
			}
			set
			{
				// Setting Minimum or Maximum moves no bar and requests no repaint; pixels are
				// recomputed only by later SetWorldXDataRange or SetStepMode calls.
				m_wXmin = value;
			}
		}

		public double Maximum
		{
			get
			{
				return m_wXmax;
			}
			set
			{
				m_wXmax = value;
			}
		}

		[Browsable(true)]
		public int NumberOfRangeMarkers
		{
			get
			{
				// Counts list bars only, not the stepper.
				return m_List.Count;
			}
		}

		#region Static RALVONOContextMenu implementation

		/// <summary>
		/// Gets or sets the RALVONOContextMenu associated with the control.
		/// </summary>
		[Category("Behavior"), Browsable(false)]
		[Description("Gets or sets the RALVONOContextMenu associated with the control.")]
		[DefaultValue("")]
		public RALVONOContextMenu RALVONOContextMenu
		{
			// Shown by OnMouseUp on a right-button release.
			get { return m_ContextMenu; }

			set { m_ContextMenu = value; }
		}

		#endregion Static RALVONOContextMenu implementation

		#region Hide ContextMenu

		[Browsable(false),  EditorBrowsable(EditorBrowsableState.Never),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new ContextMenu ContextMenu
        {
			// Always null, so the base ContextMenu cannot be used; right-click shows
			// RALVONOContextMenu instead.
			get{ return null; }
		}

		#endregion Hide ContextMenu

		#endregion Properties


		#region control's events redirect

		// Double Click on control event
		private void OnRangeBarDoubleClick(object sender, EventArgs e)
		{
			// This handler is attached only to RangeBar instances (list bars and the stepper), so
			// the sender is forwarded unchanged.
			RangeBar sRangeBar = (RangeBar)sender;

			// Redirect the event to the owner
			if( EventRangeBarDoubleClick != null )
				EventRangeBarDoubleClick(sender, new System.EventArgs());
		}

		#endregion control's events redirect
	}
}
