using System.Collections.ObjectModel;

namespace VelmeTro.Framework
{
    /// <summary>
    /// Keyed collection raising notifications before items are inserted, set, removed or cleared.
    /// </summary>
    /// <typeparam name="TKey">Type of the key.</typeparam>
    /// <typeparam name="TItem">Type of the items.</typeparam>
    public abstract class NotifierKeyedCollection<TKey, TItem> : KeyedCollection<TKey, TItem>
    {
        /// <summary>
        /// Handler for clearing notifications.
        /// </summary>
        public delegate void ClearHandler();

        /// <summary>
        /// Handler for insert and set notifications.
        /// </summary>
        /// <param name="index">Index of the item.</param>
        /// <param name="item">The item.</param>
        public delegate void InsertSetHandler(int index, TItem item);

        /// <summary>
        /// Handler for remove notifications.
        /// </summary>
        /// <param name="index">Index of the item.</param>
        /// <param name="item">The item.</param>
        public delegate void RemoveItemHandler(int index, TItem item);

        /// <summary>
        /// Raised before an item is inserted.
        /// </summary>
        public event InsertSetHandler ItemInserting;

        /// <summary>
        /// Raised before an item is replaced.
        /// </summary>
        public event InsertSetHandler ItemSetting;

        /// <summary>
        /// Raised before the collection is cleared.
        /// </summary>
        public event ClearHandler ClearingItems;

        /// <summary>
        /// Raised before an item is removed.
        /// </summary>
        public event RemoveItemHandler ItemRemoving;

        /// <summary>
        /// Inserts an item after notifying listeners.
        /// </summary>
        /// <param name="index">Index to insert at.</param>
        /// <param name="item">Item to insert.</param>
        protected override void InsertItem(int index, TItem item)
        {
            // Listeners run before the base insert, so a handler that throws leaves the collection
            // unchanged. The key has not been checked for duplicates yet, so listeners can see an
            // item that the base call then rejects.
            if (ItemInserting != null)
            {
                ItemInserting(index, item);
            }
            base.InsertItem(index, item);
        }

        /// <summary>
        /// Clears the collection after notifying listeners.
        /// </summary>
        protected override void ClearItems()
        {
            // Listeners get no list of the items being cleared, and ItemRemoving is not raised for
            // each item. Per-item cleanup has to handle this event separately.
            if (ClearingItems != null)
            {
                ClearingItems();
            }
            base.ClearItems();
        }

        /// <summary>
        /// Removes an item after notifying listeners.
        /// </summary>
        /// <param name="index">Index of the item to remove.</param>
        protected override void RemoveItem(int index)
        {
            if (ItemRemoving != null)
            {
                // The outgoing item is read before removal, so the listener receives the item as
                // well as its index.
                ItemRemoving(index, this.Items[index]);
            }
            base.RemoveItem(index);
        }

        /// <summary>
        /// Replaces an item after notifying listeners.
        /// </summary>
        /// <param name="index">Index of the item to replace.</param>
        /// <param name="item">New item.</param>
        protected override void SetItem(int index, TItem item)
        {
            // The listener receives only the new item. The item being replaced is still at
            // Items[index] and raises no ItemRemoving.
            if (ItemSetting != null)
            {
                ItemSetting(index, item);
            }
            base.SetItem(index, item);
        }
    }
}
