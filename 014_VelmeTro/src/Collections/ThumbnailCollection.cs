/*
 * Keeps an ordered list of RALVONOThumbnail objects and raises one of four events after each
 * change: single add, single remove, range add or range remove. Each mutator changes InnerList
 * first and then raises its event with a ThumbCollectionEventArgs whose indexes are where the
 * items were before removal or where they now sit after insertion. Add, AddRange, Remove and Clear
 * route through InsertRange, RemoveAt and RemoveRange. Removed thumbnails are disposed after the
 * handler returns, but only in the branch that runs when a handler is attached.
 */
using System;
using System.Collections;
using VelmeTro.GUI;
using VelmeTro.Pattern;
 
namespace VelmeTro.Collections
{
	/// <summary>
	/// Collection of thumbnails that raises events when items are added or removed.
	/// </summary>
	public class ThumbnailCollection : CollectionWithEvents
	{
		/// <summary>
		/// Each raiser fills only the fields that fit its action, so unused index fields stay 0.
		/// </summary>
		public class ThumbCollectionEventArgs : EventArgs
		{
			public int nIndex;
			public int nStartIndex;
			public int nEndIndex;
			public EnumThumbnailCollectionAction eAction;

			public ThumbCollectionEventArgs( )
			{
				nIndex = 0;
				nStartIndex = 0;
				nEndIndex = 0;
				eAction = EnumThumbnailCollectionAction.NoAction;
			}

		}

		private System.EventHandler m_mtvEventRemovedRange;
		public event EventHandler RemovedRangeEventHandler
		{
			add
			{
				m_mtvEventRemovedRange += value;
			}
			remove
			{
				m_mtvEventRemovedRange -= value;
			}
		}

		private System.EventHandler m_mtvEventAddedRange;
		public event EventHandler AddedRangeEventHandler
		{
			add
			{
				m_mtvEventAddedRange += value;
			}
			remove
			{
				m_mtvEventAddedRange -= value;
			}
		}

		private System.EventHandler m_mtvEventRemovedAtPosition;
		public event EventHandler RemovedAtPositionEventHandler
		{
			add
			{
				m_mtvEventRemovedAtPosition += value;
			}
			remove
			{
				m_mtvEventRemovedAtPosition -= value;
			}
		}

		private System.EventHandler m_mtvEventAddedAtPosition;
		public event EventHandler AddedAtPositionEventHandler
		{
			add
			{
				m_mtvEventAddedAtPosition += value;
			}
			remove
			{
				m_mtvEventAddedAtPosition -= value;
			}
		}

		public ThumbnailCollection( )
		{
 
		}

		/// <summary>
		/// Adds an item to the collection.
		/// </summary>
		public RALVONOThumbnail Add(RALVONOThumbnail value) 
		{
			InnerList.Add(value);

			// The event is raised after the append, so nIndex is the new last position: on a list
			// of 3, the item lands at 2. The thumbnail itself is the sender.
			if( m_mtvEventAddedAtPosition != null )
			{
				ThumbCollectionEventArgs e = new ThumbCollectionEventArgs();
				e.eAction = EnumThumbnailCollectionAction.ActionAddedAtPos;
				e.nIndex = InnerList.Count-1;
				m_mtvEventAddedAtPosition( value, e );
			}
			return value;
		}

		/// <summary>
		/// Removes the first occurrence of a specific <see cref="RALVONOThumbnail"/> from this <see cref="ThumbnailCollection"/>.
		/// </summary>

		public void Remove(RALVONOThumbnail value) 
		{
			// Finds the first equal item; an absent value is ignored and raises no event.
			if (InnerList.Contains(value))
			{
				int index = InnerList.IndexOf(value);
				RemoveAt(index);
			}
		}

		/// <summary>
		/// Adds a List of Thumbnails to this <see cref="ThumbnailCollection"/>.
		/// </summary>
		public void AddRange( ICollection ThumbList )
		{
			InsertRange( this.InnerList.Count, ThumbList );
		}
 
		/// <summary>
		/// The bounds test accepts start + count - 1 &lt; Count: with 6 items, RemoveRange(2, 3)
		/// passes (4 &lt; 6) and takes items 2, 3 and 4, while RemoveRange(4, 3) fails (6 is not
		/// &lt; 6) and does nothing.
		/// </summary>
		public void RemoveRange( int nStartIndex, int nCount )
		{
			ArrayList oList = new ArrayList( );

			if( nStartIndex >= 0
				&& nStartIndex + (nCount-1) < InnerList.Count )
			{
				for( int i = nStartIndex; i <= nStartIndex + (nCount-1); i++ )
				{
					RALVONOThumbnail thumb = this[i];
					oList.Add( thumb );
				}

				InnerList.RemoveRange( nStartIndex, nCount );

				// nEndIndex is inclusive. With nCount 0, as from Clear on an empty list, the event
				// still fires, with an empty sender list and nEndIndex = nStartIndex - 1.
				if( m_mtvEventRemovedRange != null )
				{
					ThumbCollectionEventArgs e = new ThumbCollectionEventArgs();
					e.eAction = EnumThumbnailCollectionAction.ActionRemovedRange;
					e.nStartIndex = nStartIndex;
					e.nEndIndex = nStartIndex + (nCount-1);
                    
					m_mtvEventRemovedRange( oList, e );

					// Disposal waits until the handler returns so handlers can still read the
					// items; without a subscriber the items are removed but not disposed.
					while (oList.Count != 0)
					{
						RALVONOThumbnail oRemoved = (RALVONOThumbnail)oList[0];
						oList.Remove( oRemoved );
						oRemoved.Dispose( );
					}
				}
			}
		}

		/// <summary>
		/// The argument is cast to ArrayList, so any other ICollection type throws
		/// InvalidCastException.
		/// </summary>
		public void RemoveRange( ICollection ThumbList )
		{
			ArrayList thumbList = (ArrayList)ThumbList;
			ArrayList oList = new ArrayList( );
			int nStartIndex = 1000000;
			
			// Only items that are contained in InnerList are removed.
			for( int i = 0; i < thumbList.Count; i++ )
			{
				RALVONOThumbnail thumb = (RALVONOThumbnail)thumbList[i];
				if( this.InnerList.Contains( thumb ) )
				{
					oList.Add(thumb);
					// Each index is read before that item's removal, yet the minimum equals the
					// lowest original position: removing items at 1 then 3 records 1 and then 2,
					// giving 1.
					nStartIndex = Math.Min( nStartIndex, this.InnerList.IndexOf( thumb ) );
					this.InnerList.Remove(thumb);
				}
			}

			// Only nStartIndex is set, since the removed items need not be contiguous; if none
			// matched, the event still fires with the 1000000 sentinel and an empty list.
			if( m_mtvEventRemovedRange != null )
			{
				ThumbCollectionEventArgs e = new ThumbCollectionEventArgs();
				e.eAction = EnumThumbnailCollectionAction.ActionRemovedRange;
				e.nStartIndex = nStartIndex;
                    
				m_mtvEventRemovedRange( oList, e );

				while (oList.Count != 0)
				{
					RALVONOThumbnail oRemoved = (RALVONOThumbnail)oList[0];
					oList.Remove( oRemoved );
					oRemoved.Dispose( );
				}
			}
		}

		public void RemoveAt(int nIndex) 
		{
			RALVONOThumbnail oRemoved = null;

			// An out-of-range index leaves oRemoved null instead of throwing.
			if( nIndex < this.InnerList.Count
				&& nIndex >= 0 )
			{
				oRemoved = this[nIndex];
			}

			if (InnerList.Contains(oRemoved))
			{
				InnerList.RemoveAt(nIndex);

				if( m_mtvEventRemovedAtPosition != null &&
					oRemoved != null )
				{
					ThumbCollectionEventArgs e = new ThumbCollectionEventArgs();
					e.eAction = EnumThumbnailCollectionAction.ActionRemovedAtPos;
					e.nIndex = nIndex;
					m_mtvEventRemovedAtPosition( oRemoved, e );
					oRemoved.Dispose( );
				}
			}
		}

		public void InsertAt(int index, RALVONOThumbnail value) 
		{
			// Null values and indexes outside 0..Count are ignored without an event; index ==
			// Count appends.
			if( value != null &&
				index >= 0 &&
				index <= InnerList.Count )
			{
				InnerList.Insert(index, value);
				if( m_mtvEventAddedAtPosition != null )
				{
					ThumbCollectionEventArgs e = new ThumbCollectionEventArgs();
					e.eAction = EnumThumbnailCollectionAction.ActionAddedAtPos;
					e.nIndex = index;
					m_mtvEventAddedAtPosition( value, e );
				}

			}
		}

		public void InsertRange( int nStartIndex, ICollection ThumbList )
		{
			// An empty list or out-of-range start raises no event. For nStartIndex 4 and three
			// items the event reports 4 to 6.
			if( ThumbList.Count > 0 &&
				nStartIndex >= 0 &&
				nStartIndex <= InnerList.Count )
			{
				InnerList.InsertRange( nStartIndex, ThumbList );
				if( m_mtvEventAddedRange != null )
				{
					ThumbCollectionEventArgs e = new ThumbCollectionEventArgs();
					e.eAction = EnumThumbnailCollectionAction.ActionAddedRange;
					e.nStartIndex = nStartIndex;
					e.nEndIndex = nStartIndex + ThumbList.Count-1;
					m_mtvEventAddedRange( ThumbList, e );
				}

			}
		}

		/// <summary>
		/// Removes all ThumbnailItems from this <see cref="ThumbnailCollection"/>.
		/// </summary>
		public void Clear() 
		{
			// Clearing raises one RemovedRange event and disposes the thumbnails only when a
			// handler is attached.
			RemoveRange( 0, InnerList.Count );
		}

		/// <summary>
		/// Creates a shallow copy of this <see cref="ThumbnailCollection"/>.
		/// Returns a shallow copy of the <see cref="ThumbnailCollection"/> as <see cref="System.Collections.ArrayList"/>.
		/// </summary>
		public System.Collections.ArrayList Clone( )
		{
			// The copy shares the thumbnail objects, and changing it raises none of this
			// collection's events.
			return (System.Collections.ArrayList) InnerList.Clone();
		}

		/// <summary>
		/// Determines whether this <see cref="ThumbnailCollection"/> contains a specific ThumbnailItem.
		/// </summary>
		public bool Contains(RALVONOThumbnail value) 
		{
			return(InnerList.Contains(value));
		}

		/// <summary>
		/// Returns the item at the specified index.
		/// </summary>
		public RALVONOThumbnail this[int index] 
		{
			get 
			{
				if( index >= 0 &&
					index < InnerList.Count )
				{
					return InnerList[index] as RALVONOThumbnail;
				}
				return null;
			}
		}

		/// <summary>
		/// Returns the item searched by text.
		/// </summary>
		public RALVONOThumbnail this[string text] 
		{
			get 
			{
				// Returns the first thumbnail whose Text equals the argument, or null.
				foreach( RALVONOThumbnail thumb in InnerList)
				{
					if( thumb.Text == text )
					{
						return thumb;
					}
				}
				return null;
			}
		}

		/// <summary>
		/// Returns the index associated with the specified item.
		/// </summary>
        public int IndexOf( RALVONOThumbnail value )
		{
			return InnerList.IndexOf( value );
		}
	}
}
