/*
 * Holds overlay items in a synchronized collection and keeps each item's DisplayEngine equal to
 * the collection's engine. Items receive the engine when they are inserted or replace another, and
 * it is set to null when they are removed, replaced or cleared. Setting the collection's engine
 * pushes it to every current item.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using VelmeTro.Framework.Collections;

namespace VelmeTro.Framework.DisplayEngine
{
	public class OverlayItemCollection : SynchronizedObjectCollection<IOverlayItem>, IOverlayItemCollection
	{
		#region public methods...
		public void ShowAll()
		{
			SetAllVisible(true);
		}

		public void HideAll()
		{
			SetAllVisible(false);
		}

		/// <summary>
		/// Removes the item and re-appends it so that it sits last in the list, then asks it to
		/// raise its own display items. A null item throws ArgumentNullException, and an item not
		/// in the collection throws ArgumentException with the list unchanged.
		/// </summary>
		public void BringToFront(IOverlayItem item)
		{
			if (item == null) throw new ArgumentNullException("item");

			if (Items.Remove(item))
			{
				Items.Add(item);
				item.BringDisplayItemsToFront();
			}
			else
			{
				throw new ArgumentException("The item was not found in the collection.", "item");
			}
		}
		#endregion

		#region private fields...
		DisplayEngine _displayEngine = null;
		#endregion

		#region internal methods & properties(accessible to other assemblies but not part of IOverlayItemCollection)...
		internal OverlayItemCollection() :
			base(false)
		{
		}

		/// <summary>
		/// Gets or sets a reference to the display engine.
		/// The ImageDisplay will normally set this reference automatically.
		/// </summary>
		internal DisplayEngine DisplayEngine
		{
			get { return _displayEngine; }
			set
			{
				// Assigning the same engine does nothing. Assigning null disconnects every current
				// item.
				if (value == _displayEngine)
					return;

				_displayEngine = value;
				foreach (IOverlayItem item in Items)
				{
					ConnectDisplayEngine(item);
				}
			}
		}
		#endregion

		#region protected methods(overriding the ObjectCollection protected methods)....
		
		protected override void OnInsertItem(IOverlayItem item)
		{
			base.OnInsertItem(item);
			ConnectDisplayEngine(item);
		}

		protected override void OnItemRemoved(IOverlayItem item)
		{
			base.OnItemRemoved(item);
			DisconnectDisplayEngine(item);
		}

		/// <summary>
		/// The new item is connected before the swap, and OnItemReplaced disconnects the old one
		/// after it. Replacing an item with itself skips both steps, so it keeps its engine.
		/// </summary>
		protected override void OnReplaceItem(IOverlayItem oldItem, IOverlayItem newItem)
		{
			base.OnReplaceItem(oldItem, newItem);
			if (newItem != oldItem)
			{
				ConnectDisplayEngine(newItem);
			}
		}

		protected override void OnItemReplaced(IOverlayItem oldItem, IOverlayItem newItem)
		{
			base.OnItemReplaced(oldItem, newItem);

			if (newItem != oldItem)
			{
				DisconnectDisplayEngine(oldItem);
			}
		}

		/// <summary>
		/// items holds everything that was removed, so each one loses its engine.
		/// </summary>
		protected override void OnItemsCleared(IOverlayItem[] items)
		{
			base.OnItemsCleared(items);

			foreach (IOverlayItem item in items)
			{
				DisconnectDisplayEngine(item);
			}
		}

		#endregion

		#region private methods...
		private void ConnectDisplayEngine(IOverlayItem item)
		{
			item.DisplayEngine = _displayEngine;
		}

		private void DisconnectDisplayEngine(IOverlayItem item)
		{
			item.DisplayEngine = null;
		}

		/// <summary>
		/// Does nothing while no engine is attached. The loop runs under SyncRoot so that the list
		/// cannot change during enumeration.
		/// </summary>
		private void SetAllVisible(bool visible)
		{
			if (DisplayEngine != null)
			{
				lock (SyncRoot)
				{
					foreach (IOverlayItem item in this.Items)
					{
						item.Visible = visible;
					}
				}
			}
		}
		#endregion
	}
}
