using System;
using System.Collections.Generic;

namespace VelmeTro.Framework
{
    /// <summary>
    /// Marker stored in place of a deleted value. Count, ListKeys and IsItemToBeDeleted test for
    /// it.
    /// </summary>
    internal class LasDeletedObject
    {
        public LasDeletedObject()
        {
        }
    }

    /// <summary>
    /// This class holds metadata associated with an archive item and stores user application defined metadata.
    /// 
    /// Note: This class implements Dictionary like behaviors, [], ContainsKey, Add,
    /// but it does not derive from Dictionary.
    /// </summary>
    public class LasMetadata
    {
        #region Public properties
        /// <summary>
        /// Get a reference to the owner object
        /// </summary>
        public IArchiveItem Owner
        {
            get
            {
                return m_owner;
            }
            private set
            {
                m_owner = value;
            }
        }
        /// <summary>
        /// Returns the count of elements in this metadata, excluding deleted entries.
        /// </summary>
        public int Count
        {
            get
            {
                int count = 0;
                foreach (object obj in m_MetadataTable.Values)
                {
                    if (!(obj is LasDeletedObject))
                    {
                        count++;
                    }
                }

                return count;
            }
        }

        /// <summary>
        /// Returns the count of all entries, including deleted ones.
        /// </summary>
        public int TotalCount
        {
            get
            {
                // Includes entries marked as deleted, which stay in the table until Clear.
                return m_MetadataTable.Count;
            }
        }

        /// <summary>
        /// Empties the metadata table.
        /// </summary>
        public void Clear()
        {
            // Also drops deletion markers, so IsItemToBeDeleted no longer sees those keys.
            m_MetadataTable.Clear();
        }

        #endregion

        #region Constructors
        /// <summary>
        /// constructor create a metadata object
        /// </summary>
        /// <param name="item">Owner of the metadata.</param>
        public LasMetadata(IArchiveItem item)
        {
            this.Owner = item;
            m_MetadataTable = new Dictionary<string, object>();
        }

        #endregion

        #region public methods
        /// <summary>
        /// Add a key value pair to the internal dictionary.
        /// </summary>
        /// <param name="key">key string of <c>object</c></param>
        /// <param name="data"><c>object</c> associated with key</param>
        /// <returns>true if successfully added, false if key was already present</returns>
        public bool Add(string key, object data)
        {
            bool added = false;
            // The updater is not consulted, so a key not loaded yet is added locally. A key marked
            // as deleted counts as present, and Add returns false for it.
            if (!m_MetadataTable.ContainsKey(key))
            {
               m_MetadataTable.Add(key, data);
               added = true;
            }
            return added;
        }

        
        /// <summary>
        /// Checks if the metadata contains a key.  If the key is not loaded yet, the owner's
        /// item updater is asked to load it before checking again.
        /// </summary>
        /// <param name="key">Metadata key.</param>
        /// <returns><value>true</value> if key exists, <value>false</value> otherwise.</returns>
        public bool ContainsKey(string key)
        {
            bool hasMetadata = m_MetadataTable.ContainsKey(key);
            // On a miss, the owner's updater is asked to load the key and the table is checked
            // again. Owner must be non-null at this point. A deleted entry still counts as
            // present.
            if (!hasMetadata && Owner.ItemUpdater != null)
            {
                Owner.ItemUpdater.UpdateMetadata( Owner, key);
                hasMetadata = m_MetadataTable.ContainsKey(key);
            }
            return hasMetadata;
        }

        /// <summary>
        /// Checks if the key is already loaded in the internal key-object table, without loading it.
        /// </summary>
        /// <param name="key">Metadata key.</param>
        /// <returns><value>true</value> if key is loaded, <value>false</value> otherwise.</returns>
        public bool KeyLoaded(string key)
        {
            // Checks only the local table and never triggers a load.
            return m_MetadataTable.ContainsKey(key);
        }

        /// <summary>
        /// Returns the list of keys of MetaData
        /// </summary>
        /// <returns>Keys of all entries that are not deleted.</returns>
        public List<string> ListKeys()
        {
            List<string> KeyList = new List<string>();
            foreach(KeyValuePair<string, object> pair in m_MetadataTable)
            {
                if (!(pair.Value is LasDeletedObject))
                {
                    KeyList.Add(pair.Key);
                }
            }
            return KeyList;
        }

        /// <summary>
        /// Marks the metadata specified by keyApp as deleted.
        /// </summary>
        /// <param name="keyApp">Metadata key to be deleted.</param>
        /// <returns>Always false.</returns>
        public bool DeleteMetadata(string keyApp)
        {
            bool returnvalue = false;

            // The key is kept with a marker instead of being removed. ContainsKey stays true, and
            // the indexer returns the marker rather than null.
            m_MetadataTable[keyApp] = new LasDeletedObject();

            return returnvalue;
        }

        /// <summary>
        /// Return true if the given key point to an item that must be removed from the archive.
        /// </summary>
        /// <param name="key">the metadata key</param>
        /// <returns>true if this metadata must be removed</returns>
        public bool IsItemToBeDeleted(string key)
        {
            bool ret = false;
            // Indexes the table directly, so a key that was never loaded or added throws
            // KeyNotFoundException.
            if (m_MetadataTable[key] is LasDeletedObject)
            {
                ret = true;
            }
            return ret;
        }

        /// <summary>
        /// Index property allows one to index this into a dictionary of keys and objects, keys are type: string, where objects are type: object.
        /// </summary>
        /// <param name="key">string value of key.</param>
        /// <returns>object related to the input key, null if the input key is not found.</returns>
        public object this[string key]
        {
            get
            {
                object temp = null;
                // Reading can trigger a load through the owner's updater.
                if (this.ContainsKey(key))
                {
                    temp = m_MetadataTable[key];
                }

                return temp;
            }
            set
            {
                // Overwrites without loading first, which also replaces a deletion marker.
                m_MetadataTable[key] = value;
            }
        }

        #endregion

        #region Private Members

        Dictionary<string, object> m_MetadataTable;// object table which stores the metadata entries.
        IArchiveItem m_owner;// owner of the metadata.

        #endregion
    }
}
