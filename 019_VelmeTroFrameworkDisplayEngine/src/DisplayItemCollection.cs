using System;
using VelmeTro.Framework.Collections;
using VelmeTro;

namespace VelmeTro.Framework.DisplayEngine
{
    /// <summary>
    /// A collection of IDisplayItems that belong to a DisplayEngine instance.
    /// Items can be brought to the front of the collection.
    /// Items are connected to or disconnected from the display engine when added to or removed from the collection.
    /// </summary>
    public class DisplayItemCollection : SynchronizedObjectCollection<IDisplayItem>, IDisplayItemCollection
    {
        /// <summary>
        /// The engine that owns this collection; each item added is given a site that points back
        /// to it.
        /// </summary>
        private DisplayEngine		_displayEngine;

        public void BringToFront(IDisplayItem item)
        {
            if (item == null)
                throw new ArgumentNullException("item");

            // Remove and re-add must happen under one lock so no other thread sees the item
            // missing from the list.
            lock (this.SyncRoot)
            {
                // Moving the item to the end of the list puts it at the top of the z-order. An
                // item that is not in the list throws rather than being added.
                if (Items.Remove(item))
                {
                    Items.Add(item);
                }
                else
                {
                    throw new ArgumentException("Item [" + item.ToString() + "] not found in the collection.", "item");
                }
            }
        }

        #region Construction

        ///<summary>Initializes a new instance of the DisplayItemCollection class that is empty.</summary>
        internal DisplayItemCollection(DisplayEngine owner) : base(false)
        {
            _displayEngine = owner;
        }

        #endregion Construction

        #region Collection overrides

        /// <summary>
        /// Connects an item being inserted into the collection.
        /// </summary>
        protected override void OnInsertItem(IDisplayItem item)
        {
            base.OnInsertItem(item);
            // The base insert runs first, then the item gets a site and has its resources reset by
            // the engine.
            ConnectSite(item);
        }

        /// <summary>
        /// Disconnects an item that has been removed from the collection.
        /// </summary>
        protected override void OnItemRemoved(IDisplayItem item)
        {
            base.OnItemRemoved(item);
            DisconnectSite(item);
        }

        /// <summary>
        /// Replaces the element at the specified index of the collection.
        /// Connects the new item before the replacement.
        /// </summary>
        protected override void OnReplaceItem(IDisplayItem oldItem, IDisplayItem newItem)
        {
            base.OnReplaceItem(oldItem, newItem);
            // Putting an item back in its own slot keeps its current site, so it is neither
            // connected again nor disconnected.
            if (newItem != oldItem)
            {
                ConnectSite(newItem);
            }
        }

        protected override void OnItemReplaced(IDisplayItem oldItem, IDisplayItem newItem)
        {
            base.OnItemReplaced(oldItem, newItem);
            if (newItem != oldItem)
            {
                // The old item is released only after the replacement has finished, so the slot
                // always holds a connected item.
                DisconnectSite(oldItem);
            }
        }

        /// <summary>
        /// Disconnects all items that have been removed from the collection.
        /// </summary>
        protected override void OnItemsCleared(IDisplayItem[] items)
        {
            base.OnItemsCleared(items);

            // The items array holds what was in the list before clearing, so each one is detached
            // from its site.
            foreach (IDisplayItem item in items)
            {
                DisconnectSite(item);
            }
        }

        #endregion Collection overrides

        #region Item management

        /// <summary>
        /// A new item has been inserted into the collection.
        /// Create a new display item site and initialise the resources.
        /// </summary>
        private void ConnectSite(IDisplayItem item)
        {
            // Each connect creates a new site, so an item added twice in a row gets a second site.
            item.SetSite(new DisplayItemSite(item, _displayEngine));
            _displayEngine.InternalResetDisplayItem(item);
        }

        /// <summary>
        /// An item has been removed from the list.
        /// Detach the item from its site.
        /// </summary>
        private void DisconnectSite(IDisplayItem item)
        {
            item.SetSite(null);
        }

        #endregion
    }
}
