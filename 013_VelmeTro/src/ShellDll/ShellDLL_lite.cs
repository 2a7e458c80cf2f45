using System;
using System.Windows.Forms;
using System.Collections;


namespace ShellDll {
    #region ShellItemEnumerator
    /// <summary>
    /// Implements a simple enumerator for collections of ShellItem objects.
    /// Used internally for enumerating collections of ShellItem objects.
    /// This wrapper is required in order to return a typed enumerator.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix")]
    public class ShellItemEnumerator : System.Collections.IEnumerator {
        /// <summary>
        /// Parent ShellItem object.
        /// </summary>
        private ShellItem parent;

        /// <summary>
        /// Current index of the enumerator.
        /// </summary>
        private int index;

        /// <summary>
        /// Creates a new instance of the enumerator.
        /// </summary>
        /// <param name="parent">Parent ShellItem</param>
        public ShellItemEnumerator(ShellItem parent) {
            // Starts before the first element, so MoveNext must be called once before Current is
            // read, as the IEnumerator contract requires.
            this.parent = parent;
            index = -1;
        }

        /// <summary>
        /// Gets the current enumerated value.
        /// </summary>
        public object Current {
            // There is no range check here. Before the first MoveNext or after the last one, the
            // parent's indexer is called with -1 or with Count.
            get { return parent[index]; }
        }

        /// <summary>
        /// Move to the next item in the collection.
        /// </summary>
        /// <returns>true, if there is a next item, otherwise false.</returns>
        public bool MoveNext() {
            index++;
            // Count is read on every step, so adding or removing items during enumeration changes
            // where it stops. No version check detects the change.
            return index < parent.Count;
        }

        /// <summary>
        /// Resets the enumerator.
        /// </summary>
        public void Reset() {
            // Puts the cursor back before the first item so that enumeration can be repeated.
            index = -1;
        }

    }

    #endregion // ShellItemEnumerator


    #region ShellItemCollection
    /// <summary>
    /// Collection of shell items, which behaves like an ArrayList.
    /// </summary>
    internal class ShellItemCollection : System.Collections.IEnumerable {
        /// <summary>
        /// Contains the items.
        /// </summary>
        private ArrayList items;

        /// <summary>
        /// Parent shell item.
        /// </summary>
        private ShellItem shellItem;

        /// <summary>
        /// Creates a new instance and sets its defaults.
        /// Recommended only for internal use.
        /// </summary>
        /// <param name="shellItem">Parent shell item.</param>
        public ShellItemCollection(ShellItem shellItem) {
            this.shellItem = shellItem;
            // This is always a plain growable ArrayList and is never replaced, so IsFixedSize and
            // IsReadOnly below are always false.
            items = new ArrayList();
        }

        #region Properties

        /// <summary>
        /// Gets the parent ShellItem
        /// </summary>
        public ShellItem ShellItem {
            get { return shellItem; }
        }


        /// <summary>
        /// Gets the number of items in the collection
        /// </summary>
        public int Count {
            get { return items.Count; }
        }
        #endregion // Properties


        #region Methods
        /// <summary>
        /// Sorts the elements in the ShellItemCollection.
        /// </summary>
        public void Sort() {
            // Uses the default comparer, so ShellItem must implement IComparable or ArrayList.Sort
            // throws InvalidOperationException. The sort is not stable.
            items.Sort();
        }

        internal int Capacity {
            get { return items.Capacity; }
            // Presizing avoids repeated regrowth when the item count is known. A value below Count
            // throws ArgumentOutOfRangeException.
            set { items.Capacity = value; }
        }

        /// <summary>
        /// Allows adding elements to the collection.
        /// Only for internal use.
        /// </summary>
        /// <param name="value">Shell item to add.</param>
        /// <returns>Index of the added item.</returns>
        internal int Add(ShellItem value) {
            // Duplicates and null are accepted, because nothing checks for an existing item.
            return items.Add(value);
        }

        /// <summary>
        /// Clears the collection.
        /// </summary>
        internal void Clear() {
            items.Clear();
        }

        /// <summary>
        /// Checks if the specified item is part of the collection.
        /// </summary>
        /// <param name="value">Item to check.</param>
        /// <returns>true, when the item is part of the collection.</returns>
        public bool Contains(ShellItem value) {
            return items.Contains(value);
        }

        /// <summary>
        /// Checks if the specified name exists in the collection.
        /// </summary>
        /// <param name="name">Name of the item to check.</param>
        /// <returns>true, when the name exists.</returns>
        public bool Contains(string name) {
            foreach (ShellItem tmp in this) {
                // The comparison ignores case under the current culture, so "Docs" and "docs"
                // match.
                if (string.Compare(tmp.Text, name, true) == 0) {
                    return true;
                }
            }
            return false;
        }


        /// <summary>
        /// Checks if a PIDL exists in the collection.
        /// </summary>
        /// <param name="pidl">PIDL to check</param>
        /// <returns>true, once the PIDL exists.</returns>
        public bool Contains(IntPtr pidl) {
            foreach (ShellItem tmp in this) {
                // Each item's PIDLRel is compared with the pointer passed in, and the first match
                // wins.
                if (tmp.PIDLRel.Equals(pidl)) {
                    return true;
                }
            }
            return false;
        }


        /// <summary>
        /// Checks for the index of the specified ShellItem within the collection.
        /// </summary>
        /// <param name="value">ShellItem to check.</param>
        /// <returns>0-based index, if the ShellItem exists, otherwise -1.</returns>
        public int IndexOf(ShellItem value) {
            return items.IndexOf(value);
        }

        /// <summary>
        /// Checks for the index of the specified ShellItem within the collectionm
        /// based on its name.
        /// </summary>
        /// <param name="name">ShellItem name to check</param>
        /// <returns>0-based index, if the ShellItem exists, otherwise -1.</returns>
        public int IndexOf(string name) {
            for (int i = 0; i < items.Count; i++) {
                // Returns the first case-insensitive match, so later items with the same text
                // cannot be reached by name.
                if (string.Compare(this[i].Text, name, true) == 0) {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Checks for the index of the specified ShellItem within the collection
        /// based on its PIDL.
        /// </summary>
        /// <param name="pidl">ShellItem pidl to check</param>
        /// <returns>0-based index, if the ShellItem exists, otherwise -1.</returns>
        public int IndexOf(IntPtr pidl) {
            for (int i = 0; i < items.Count; i++) {
                if (this[i].PIDLRel.Equals(pidl)) {
                    return i;
                }
            }
            return -1;
        }


        /// <summary>
        /// Inserts at the ShellItem at a specific index.
        /// Only recommended for internal use.
        /// </summary>
        /// <param name="index">Index where to insert the element.</param>
        /// <param name="value">ShellItem to insert.</param>
        internal void Insert(int index, ShellItem value) {
            // index may range from 0 to Count. Count appends, and anything outside that range
            // throws ArgumentOutOfRangeException.
            items.Insert(index, value);
        }

        /// <summary>
        /// Gets a value indicating whether the collection has a fixed size.
        /// </summary>
        public bool IsFixedSize {
            get { return items.IsFixedSize; }
        }

        /// <summary>
        /// Gets a value indicating whether the collection is readonly.
        /// </summary>
        public bool IsReadOnly {
            get { return items.IsReadOnly; }
        }

        /// <summary>
        /// Removes the specified ShellItem from the collection.
        /// </summary>
        /// <param name="value">ShellItem to remove.</param>
        internal void Remove(ShellItem value) {
            // Removes the first item equal to value and does nothing if it is absent.
            items.Remove(value);
        }

        internal void Remove(string name) {
            int index;
            // Only the first case-insensitive match is removed, and an unknown name is ignored.
            if ((index = IndexOf(name)) > -1) {
                RemoveAt(index);
            }
        }

        /// <summary>
        /// Remove a ShellItem at the specified index.
        /// </summary>
        /// <param name="index">Index of the ShellItem to remove.</param>
        internal void RemoveAt(int index) {
            items.RemoveAt(index);
        }
        #endregion // Methods


        #region Indexers

        /// <summary>
        /// Gets/sets a ShellItem at the specified index.
        /// </summary>
        public ShellItem this[int index] {
            get {
                try {
                    // An out-of-range index yields null instead of an exception, so callers must
                    // check for null. The setter below still throws.
                    return (ShellItem)items[index];
                }
                catch (ArgumentOutOfRangeException) {
                    return null;
                }
            }
            set { items[index] = value; }
        }

        /// <summary>
        /// Gets/sets a ShellItem with the specified name.
        /// </summary>
        public ShellItem this[string name] {
            get {
                int index;
                if ((index = this.IndexOf(name)) > -1) {
                    return (ShellItem)items[index];
                }
                return null;
            }
            set {
                int index;
                // Only replaces an existing entry. An unknown name adds nothing and raises no
                // error.
                if ((index = this.IndexOf(name)) > -1) {
                    items[index] = value;
                }
            }
        }


        /// <summary>
        /// Gets/sets a ShellItem with a specific PIDL.
        /// </summary>
        public ShellItem this[IntPtr pidl] {
            get {
                int index;
                if ((index = this.IndexOf(pidl)) > -1) {
                    return (ShellItem)items[index];
                }
                return null;
            }
            set {
                int index;
                // As with the name setter, an unknown PIDL is silently ignored.
                if ((index = this.IndexOf(pidl)) > -1) {
                    items[index] = value;
                }
            }
        }
        #endregion // Indexers


        #region Implementation IEnumerable

        /// <summary>
        /// Implementation of IEnumerable.GetEnumerator.
        /// Allows using the foreach construct for this object.
        /// </summary>
        /// <returns>IEnumerator instance</returns>
        public System.Collections.IEnumerator GetEnumerator() {
            // Returns the ArrayList enumerator, not ShellItemEnumerator. Changing the collection
            // inside a foreach makes it throw InvalidOperationException.
            return items.GetEnumerator();
        }

        #endregion Implementation IEnumerable
    }
    #endregion // ShellItemCollection

}
