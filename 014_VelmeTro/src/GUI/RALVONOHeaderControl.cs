using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using System.Drawing;

namespace VelmeTro.GUI
{
	/// <summary>
	/// This class provides the interface of an header control to the client.
	/// With a collectionlist of RALVONODataElements, one can add, remove, set and get
	/// values to them. Furthermore the Header control offers events for resizing, moving and selecting and deselecting
	/// the RALVONODataElements. You are informed about these and further events by those header control events.
	/// </summary>
	internal class RALVONOHeaderControl
	{
		#region EventArg class
		/// <summary>
		/// Payload raised by every header event; the header control is always the sender, and the
		/// cell is identified by ItemIndex rather than by reference.
		/// </summary>
		public class HeaderEventArgs : EventArgs
		{
			public int ItemIndex;
			public EnumHeaderType eHeaderType;
			public bool bSelected;
			public string text;
			/// <summary>
			/// Filled only by the changing and changed position events; every other event leaves
			/// offset and ResizedWidth at zero.
			/// </summary>
			public int offset;
			public int ResizedWidth;
		}
		#endregion
		#region Definitions
		protected int m_nCellHeight;
		protected int m_nCellWidth;
		protected ArrayList m_HeaderElementList;
		/// <summary>
		/// Tracks the last cell that raised a selection, so that selecting another cell can clear
		/// it; it stays null until the first selection.
		/// </summary>
		private RALVONODataElement ItemSelected;
		private EnumHeaderType eHeaderType;
		#endregion
		#region HeaderControlEvents
		public event System.EventHandler HeaderTextChangedEventHandler;
		public event System.EventHandler HeaderItemUnSelectedEventHandler;
		public event System.EventHandler HeaderItemSelectedEventHandler;
		public event System.EventHandler HeaderChangingItemPositionEventHandler;
		public event System.EventHandler HeaderChangedItemPositionEventHandler;
		public event System.EventHandler HeaderItemDoubleClickedEventHandler;
		#endregion
		/// <summary>
		/// Constructor
		/// </summary>
		public RALVONOHeaderControl(EnumHeaderType type)
		{
			this.eHeaderType = type;
			m_HeaderElementList = new ArrayList();
			// This declares a local that hides the field, so ItemSelected itself stays null after
			// construction.
			RALVONODataElement ItemSelected = new RALVONODataElement();
		}

		/// <summary>
		/// adds a new RALVONODataElement to the headercollectionlist
		/// </summary>
		/// <param name="_NewElement">RALVONODataElement to Add</param>
		internal void Add(RALVONODataElement NewElement)				
		{
			// Every handler attached here must be detached by RemoveAt, otherwise a removed cell
			// would still raise header events.
			NewElement.ItemSelectedEventHandler += new EventHandler(OnItemSelectedEventHandler);
			NewElement.ItemUnSelectedEventHandler += new EventHandler(OnItemUnSelectedEventHandler);
			NewElement.PositionOrSizeChangedEventHandler += new EventHandler(OnChangedPositionEventHandler);
			NewElement.PositionOrSizeChangingEventHandler += new EventHandler(OnChangingPositionEventHandler);
			NewElement.TextChanged += new EventHandler(OnTextChangedEventHandler);
			NewElement.ItemSaveLocationEventHandler += new EventHandler(OnItemSaveLocationEventHandler);
			NewElement.DoubleClick += new EventHandler(OnItemDoubleClickedEventHandler);
			// HeaderIndex equals the list position at the time of adding; RemoveAt renumbers the
			// cells so the two stay equal.
			NewElement.HeaderIndex = m_HeaderElementList.Count;
			NewElement.HeaderType = HeaderType;
			m_HeaderElementList.Add(NewElement);
		}

		/// <summary>
		/// Removes the specified RALVONODataElement from the headercollectionlist
		/// </summary>
		/// <param name="index">Element to remove</param>
		internal RALVONODataElement RemoveAt(int index)		
		{
			RALVONODataElement retElement = null;
			// An out-of-range index returns null without changing the list.
			if (index < ElementList.Count && index >= 0)
			{
				RALVONODataElement element = (RALVONODataElement) m_HeaderElementList[index];
				element.ItemSelectedEventHandler -= new EventHandler(OnItemSelectedEventHandler);
				element.ItemUnSelectedEventHandler -= new EventHandler(OnItemUnSelectedEventHandler);
				element.PositionOrSizeChangedEventHandler -= new EventHandler(OnChangedPositionEventHandler);
				element.PositionOrSizeChangingEventHandler -= new EventHandler(OnChangingPositionEventHandler);
				element.TextChanged -= new EventHandler(OnTextChangedEventHandler);
				element.ItemSaveLocationEventHandler -= new EventHandler(OnItemSaveLocationEventHandler);
				element.DoubleClick -= new EventHandler(OnItemDoubleClickedEventHandler);

				retElement = element;
				// Remove searches by reference, so it removes this very instance even where an
				// equal element sits elsewhere in the list.
				m_HeaderElementList.Remove(element);

				// Cells after the removed one move down by one slot, so every index is rewritten;
				// for example, removing index 1 from five cells leaves indices 0 to 3.
				for (int i = 0; i < m_HeaderElementList.Count; i++)
				{
					element = (RALVONODataElement) m_HeaderElementList[i];
					element.HeaderIndex = i;

				}
			}
			return retElement;
		}

		/// <summary>
		/// Resizes all RALVONODataElements in the headercollectionlist from specfied position and offset
		/// </summary>
		/// <param name="iStart">Index of RALVONODataElement from resizing should start</param>
		/// <param name="offset">Offset to resize RALVONODataElements</param>
		private void ResizeHeaderElements(int iStart, int offset)
		{
			if (eHeaderType == EnumHeaderType.xHeader)
			{
				if (offset >= 0)
				{
					// A positive offset is walked front to back and a negative one back to front;
					// the two loops set the same positions and differ only in the order the cells
					// move.
					for (int i = iStart;i < this.m_HeaderElementList.Count; i++)
					{
						RALVONODataElement element = (RALVONODataElement) this.m_HeaderElementList[i];
						// Only the axis of the header moves: X for an xHeader, Y for a yHeader.
						// For example, a saved X of 120 with an offset of -15 places the cell at
						// 105.
						element.Location =  new Point(element.LocationSaved.X + offset , element.Location.Y);
					}
				}
				if (offset < 0)
				{
					for (int i = m_HeaderElementList.Count-1; i >=iStart; i--)
					{
						RALVONODataElement element = (RALVONODataElement) this.m_HeaderElementList[i];
						element.Location =  new Point(element.LocationSaved.X + offset , element.Location.Y);
					}
				}
			}

			if (eHeaderType == EnumHeaderType.yHeader)
			{
				if (offset >= 0)
				{
					for (int i = iStart;i < this.m_HeaderElementList.Count; i++)
					{
						RALVONODataElement element = (RALVONODataElement) this.m_HeaderElementList[i];
						element.Location =  new Point(element.Location.X ,element.LocationSaved.Y + offset);
					}
				}
				if (offset < 0)
				{
					for (int i = m_HeaderElementList.Count-1; i >=iStart; i--)
					{
						RALVONODataElement element = (RALVONODataElement) this.m_HeaderElementList[i];
						element.Location =  new Point(element.Location.X , element.LocationSaved.Y + offset);
					}
				}
			}
		}

		/// <summary>
		/// Sets the text of the specified RALVONODataElements
		/// </summary>
		/// <param name="index">Index of RALVONODataElements</param>
		/// <param name="text">Text to set</param>
		public bool SetTextAt (int index, string text)
		{
			// Returns false when no cell exists at the index, leaving the text unchanged.
			bool successful = true;
			RALVONODataElement element = GetCellControl(index);
			if (element != null)
			{
				element.Text = text;
				Debug.Assert(element != null,"Element For Header does not exist");
				element.Invalidate();
			}
			else
			{
				successful = false;
			}
			return successful;	
		}

		/// <summary>
		/// Returns the text of the specified RALVONODataElements
		/// </summary>
		/// <param name="index">Index of RALVONODataElements</param>
		/// <param name="text">Text to return</param>
		public bool GetTextAt (int index, ref string text)
		{
			bool successful = true;
			RALVONODataElement element = GetCellControl(index);		
			if (element != null)
			{
				text = element.Text;
			}
			else
			{
				successful = false;
			}
			return successful;	
		}

		/// <summary>
		/// Retrieves the RALVONODataElement from the headercollectionlist specified by the passed index
		/// </summary>
		/// <param name="index">Index to get RALVONODataElemet</param>
		/// <returns>RALVONODataElement requested</returns>		
		private RALVONODataElement GetCellControl(int index)
		{
			RALVONODataElement retElement = null;

			// Guards against a null ElementList because the property setter accepts any list,
			// including null.
			if (ElementList != null && index >= 0 && index < ElementList.Count)
			{
				retElement = (RALVONODataElement) ElementList[index];
			}
			return retElement;
		}
		#region events

		/// <summary>
		/// Handles an RALVONODataElementhaving been selected and deselects
		/// the currently selected other element.
		/// </summary>
		/// <param name="sender">Object that raised the event</param>
		/// <param name="e">Event Args</param>
		private void OnItemSelectedEventHandler(object sender, EventArgs e)
		{
			HeaderEventArgs eventargs = new HeaderEventArgs();
			RALVONODataElement senderDataElement = (RALVONODataElement) sender;

			// Keeps at most one cell selected; selecting the same cell again does not clear it.
			if (ItemSelected != null && ItemSelected != senderDataElement)
			{
				// deselect other DataElements
				ItemSelected.Selected = false;
			}

			if (HeaderItemSelectedEventHandler != null)
			{
				eventargs.ItemIndex = senderDataElement.HeaderIndex;
				eventargs.text = senderDataElement.Text;
				eventargs.bSelected = senderDataElement.Selected;
				eventargs.eHeaderType = eHeaderType;
				this.HeaderItemSelectedEventHandler(this, eventargs);
			}
			// Stored after the event has been raised, so a subscriber that reads SelectedItem
			// during the event still sees the previous cell.
			ItemSelected = (RALVONODataElement) senderDataElement;
		}

		/// <summary>
		/// Handles an RALVONODataElementhaving been deselected.
		/// </summary>
		/// <param name="sender">Object that raised the event</param>
		/// <param name="e">Event Args</param>
		private void OnItemUnSelectedEventHandler(object sender, EventArgs e)
		{
			HeaderEventArgs eventargs = new HeaderEventArgs();
			RALVONODataElement senderDataElement = (RALVONODataElement) sender;

			if (HeaderItemUnSelectedEventHandler != null)
			{
				eventargs.ItemIndex = senderDataElement.HeaderIndex;
				eventargs.text = senderDataElement.Text;
				eventargs.bSelected = senderDataElement.Selected;
				eventargs.eHeaderType = eHeaderType;
				this.HeaderItemUnSelectedEventHandler(this, eventargs);
			}
		}

		/// <summary>
		/// Handles a changed text of an RALVONODataElement.
		/// </summary>
		/// <param name="sender">Object that raised the event</param>
		/// <param name="e">Event Args</param>
		private void OnTextChangedEventHandler(object sender, EventArgs e)
		{
			HeaderEventArgs eventargs = new HeaderEventArgs();

			if (HeaderTextChangedEventHandler != null)
			{
				RALVONODataElement senderDataElement = (RALVONODataElement) sender;
				eventargs.ItemIndex = senderDataElement.HeaderIndex;
				eventargs.text = senderDataElement.Text;
				eventargs.bSelected = senderDataElement.Selected;
				eventargs.eHeaderType = eHeaderType;
				this.HeaderTextChangedEventHandler(this, eventargs);
			}
		}

		/// <summary>
		/// Handles an RALVONODataElement ChangingPositionEvent during resizing and moving by the mouse
		/// </summary>
		/// <param name="sender">Object that raised the event</param>
		/// <param name="e">Event Args</param>
		private void OnChangingPositionEventHandler(object sender, EventArgs e)
		{
			HeaderEventArgs eventargs = new HeaderEventArgs();
			RALVONODataElement senderDataElement = (RALVONODataElement) sender;
			eventargs.ItemIndex = senderDataElement.HeaderIndex;
			eventargs.text = senderDataElement.Text;
			eventargs.bSelected = senderDataElement.Selected;
			eventargs.eHeaderType = eHeaderType;
			eventargs.offset = senderDataElement.Offset;
			eventargs.ResizedWidth = senderDataElement.Width;

			// Cells after the sender are moved on every drag step, before subscribers are told, so
			// they see the new layout; the move happens even when nobody is subscribed.
			ResizeHeaderElements(senderDataElement.HeaderIndex + 1,senderDataElement.Offset);
			// Parent must be non-null here, since a cell can only be dragged while it is placed on
			// a control.
			senderDataElement.Parent.Refresh();
			if (HeaderChangingItemPositionEventHandler != null)
			{
				this.HeaderChangingItemPositionEventHandler(this, eventargs);
			}
		}

		/// <summary>
		/// Handles an RALVONODataElement ChangedPositionEvent after resizing and moving by the mouse
		/// </summary>
		/// <param name="sender">Object that raised the event</param>
		/// <param name="e">Event Args</param>
		private void OnChangedPositionEventHandler(object sender, EventArgs e)
		{
	
			HeaderEventArgs eventargs = new HeaderEventArgs();
			// Unlike the changing event, the final layout of the following cells is applied only
			// while a subscriber exists.
			if (HeaderChangedItemPositionEventHandler != null)
			{
				RALVONODataElement senderDataElement = (RALVONODataElement) sender;
				eventargs.ItemIndex = senderDataElement.HeaderIndex;
				eventargs.text = senderDataElement.Text;
				eventargs.bSelected = senderDataElement.Selected;
				eventargs.eHeaderType = eHeaderType;
				eventargs.offset =  senderDataElement.Offset;
				eventargs.ResizedWidth = senderDataElement.Width;
				ResizeHeaderElements(senderDataElement.HeaderIndex + 1, senderDataElement.Offset);
				this.HeaderChangedItemPositionEventHandler(this, eventargs);
				senderDataElement.Parent.Refresh();
			}
		}


		/// <summary>
		/// Handles an RALVONODataElement SaveLocationEvent after the RALVONODataElements have been initially created
		/// </summary>
		/// <param name="sender">Object that raised the event</param>
		/// <param name="e">Event Args</param>
		private void OnItemSaveLocationEventHandler(object sender, EventArgs e)
		{
			// Throws unless the cell raises this event with ItemSaveStateArgs.
			RALVONODataElement.ItemSaveStateArgs itemargs = (RALVONODataElement.ItemSaveStateArgs) e;

			// Takes the current positions of all cells as the baseline that ResizeHeaderElements
			// offsets from; this has to run before a drag begins, or offsets are applied to stale
			// positions.
			if (itemargs.bSaveState == true) 
			{
				for (int i=0; i < this.ElementList.Count;i++)
				{
					RALVONODataElement element = (RALVONODataElement) ElementList[i];
					element.LocationSaved = element.Location;
				}
			}
		}

		/// <summary>
		/// Handles an RALVONODataElement ItemDoubleClickedEvent after the RALVONODataElements have been double clicked
		/// </summary>
		/// <param name="sender">Object that raised the event</param>
		/// <param name="e">Event Args</param>
		private void OnItemDoubleClickedEventHandler(object sender, EventArgs e)
		{
			HeaderEventArgs eventargs = new HeaderEventArgs();
			RALVONODataElement senderDataElement = (RALVONODataElement) sender;
			if (HeaderItemDoubleClickedEventHandler != null)
			{
				eventargs.ItemIndex = senderDataElement.HeaderIndex;
				eventargs.text = senderDataElement.Text;
				eventargs.bSelected = senderDataElement.Selected;
				eventargs.eHeaderType = eHeaderType;
				this.HeaderItemDoubleClickedEventHandler(this, eventargs);
			}
		}
		#endregion

		#region Properties
		[Browsable(false)]
		public RALVONODataElement SelectedItem
		{
			get
			{
				return ItemSelected;
			}
		}


		[
		Browsable(false)
		]
		public EnumHeaderType HeaderType
		{
			get
			{
				return eHeaderType;
			}
			set
			{
				eHeaderType = value;
			}
		}

		[
		Browsable(true),
		Description(" The width of the cells in header"),
		Category("Appearance")
		]
		public int WidthCell
		{
			get
			{
				return m_nCellWidth;
			}

			set
			{
				m_nCellWidth = value;
			}
		}


		[
		Browsable(true),
		Description(" The height of the cells in header"),
		Category("Appearance")
		]
		public int HeightCell
		{
			get
			{
				return m_nCellHeight;
			}
			set
			{
				m_nCellHeight = value;
			}
		}

		[
		Category("Data"),
		Browsable(true),
		Description("A list of header elements")
		]
		public ArrayList ElementList
		{
			// Returns the live list and not a copy; adding to it directly skips the handler wiring
			// and index numbering done by Add.
			get
			{
				return m_HeaderElementList;
			}
			set
			{
				m_HeaderElementList = value;
			}
		}
		#endregion
	}
}
