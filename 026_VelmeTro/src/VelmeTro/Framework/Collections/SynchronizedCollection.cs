using System;
using System.Collections.ObjectModel;

using VelmeTro.Framework.LinqEmulation;

namespace VelmeTro.Framework.Collections
{
	/// <summary>
	/// A collection whose modifications are synchronized on a shared lock object.
	/// </summary>
	/// <typeparam name="T">type of the items</typeparam>
	public class SynchronizedCollection<T> : Collection<T>
	{
		/// <summary>
		/// Constructs a new collection with its own lock object.
		/// </summary>
		/// <param name="allowDuplicateItems">whether the same item may be contained more than once</param>
		public SynchronizedCollection(bool allowDuplicateItems)
			: this(allowDuplicateItems, new object())
		{
		}

		/// <summary>
		/// Constructs a new collection using the given lock object.
		/// </summary>
		/// <param name="allowDuplicateItems">whether the same item may be contained more than once</param>
		/// <param name="syncRoot">lock object, a new one is created if <c>null</c></param>
		public SynchronizedCollection(bool allowDuplicateItems, object syncRoot)
		{
			AllowDuplicateItems = allowDuplicateItems;
			// Passing a shared lock lets several collections synchronize on one object; null falls
			// back to a private lock.
			SyncRoot = syncRoot == null ? new object() : syncRoot;
		}

		/// <summary>
		/// Whether the same item may be contained more than once.
		/// </summary>
		public bool AllowDuplicateItems
		{
			get;
			private set;
		}

		/// <summary>
		/// The object used to synchronize modifications.
		/// </summary>
		public object SyncRoot
		{
			get;
			private set;
		}

		/// <summary>
		/// Inserts an item at the given index.
		/// </summary>
		protected override void InsertItem(int index, T item)
		{
			// Validation runs before the lock and before any hook, so a rejected item leaves the
			// collection and subscribers untouched.
			ValidateNewItem(item, index);
			if (!AllowDuplicateItems)
			{
				CheckForDuplicates(item, -1);
			}
			OnInsertItem(item);
			// Only the list change itself is locked; the before/after hooks run outside the lock,
			// so overrides must not rely on holding SyncRoot.
			lock (SyncRoot)
			{
				if (!AllowDuplicateItems)
				{
					CheckForDuplicates(item, -1);
				}
				base.InsertItem(index, item);
			}
			OnItemInserted(item);
		}

		/// <summary>
		/// Removes the item at the given index.
		/// </summary>
		protected override void RemoveItem(int index)
		{
			// The item is read before removal because the after-hook needs it once the index no
			// longer refers to it.
			T removedItem = Items[index];
			OnRemoveItem(removedItem);
			lock (SyncRoot)
			{
				base.RemoveItem(index);
			}
			OnItemRemoved(removedItem);
		}

		/// <summary>
		/// Replaces the item at the given index.
		/// </summary>
		protected override void SetItem(int index, T newItem)
		{
			ValidateNewItem(newItem, index);
			// Validation precedes reading the old item so a duplicate throws before OnReplaceItem
			// fires.
			T oldItem = Items[index];
			OnReplaceItem(oldItem, newItem);
			lock (SyncRoot)
			{
				base.SetItem(index, newItem);
			}
			OnItemReplaced(oldItem, newItem);
		}

		/// <summary>
		/// Removes all items.
		/// </summary>
		protected override void ClearItems()
		{
			// Clearing an empty collection returns early so no clear hooks fire.
			if (Items.Count == 0)
			{
				return;
			}
			// Snapshot taken before clearing so OnItemsCleared receives the removed items.
			T[] clearedItems = IEnumerableOfTExtensionMethods.ToArray<T>(Items);
			OnClearItems();
			lock (SyncRoot)
			{
				base.ClearItems();
			}
			OnItemsCleared(clearedItems);
		}

		/// <summary>
		/// Checks an item before it is added to the collection.
		/// </summary>
		/// <param name="item">the new item</param>
		/// <param name="index">the index the item is placed at</param>
		protected virtual void ValidateNewItem(T item, int index)
		{
			if (!AllowDuplicateItems)
			{
				CheckForDuplicates(item, index);
			}
		}

		/// <summary>
		/// Called before an item is inserted.
		/// </summary>
		protected virtual void OnInsertItem(T item)
		{
		}

		/// <summary>
		/// Called after an item was inserted.
		/// </summary>
		protected virtual void OnItemInserted(T item)
		{
		}

		/// <summary>
		/// Called before an item is removed.
		/// </summary>
		protected virtual void OnRemoveItem(T item)
		{
		}

		/// <summary>
		/// Called after an item was removed.
		/// </summary>
		protected virtual void OnItemRemoved(T item)
		{
		}

		/// <summary>
		/// Called before an item is replaced.
		/// </summary>
		protected virtual void OnReplaceItem(T oldItem, T newItem)
		{
		}

		/// <summary>
		/// Called after an item was replaced.
		/// </summary>
		protected virtual void OnItemReplaced(T oldItem, T newItem)
		{
		}

		/// <summary>
		/// Called before all items are removed.
		/// </summary>
		protected virtual void OnClearItems()
		{
		}

		/// <summary>
		/// Called after all items were removed.
		/// </summary>
		/// <param name="items">the removed items</param>
		protected virtual void OnItemsCleared(T[] items)
		{
		}

		/// <summary>
		/// ignoreIndex lets SetItem replace an item with itself at the same position without being
		/// treated as a duplicate.
		/// </summary>
		private void CheckForDuplicates(T item, int ignoreIndex)
		{
			// IndexOf uses the default equality for T, so duplicates mean equal values, not
			// necessarily the same instance.
			int existingIndex = Items.IndexOf(item);
			if (existingIndex != ignoreIndex && existingIndex != -1)
			{
				throw new ArgumentException("Each item in the collection must be unique.", "item");
			}
		}
	}

	/// <summary>
	/// A synchronized collection of reference types that rejects <c>null</c> items.
	/// </summary>
	/// <typeparam name="T">type of the items</typeparam>
	public class SynchronizedObjectCollection<T> : SynchronizedCollection<T> where T : class
	{
		/// <summary>
		/// Constructs a new collection with its own lock object.
		/// </summary>
		public SynchronizedObjectCollection(bool allowDuplicateItems)
			: base(allowDuplicateItems)
		{
		}

		/// <summary>
		/// Constructs a new collection using the given lock object.
		/// </summary>
		public SynchronizedObjectCollection(bool allowDuplicateItems, object syncRoot)
			: base(allowDuplicateItems, syncRoot)
		{
		}

		/// <summary>
		/// Checks an item before it is added to the collection.
		/// </summary>
		protected override void ValidateNewItem(T item, int index)
		{
			// Null is rejected before the duplicate check runs.
			if (item == null)
			{
				throw new ArgumentNullException("item");
			}
			base.ValidateNewItem(item, index);
		}
	}
}
