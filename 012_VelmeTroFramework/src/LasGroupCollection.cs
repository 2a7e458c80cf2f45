using System;

namespace VelmeTro.Framework
{
    /// <summary>
    /// collection of groups
    /// </summary>
    public class LasGroupCollection : NotifierKeyedCollection<string, LasGroup>
    {
        /// <summary>
        /// Extraction of key
        /// </summary>
        /// <param name="item">Item to extract key from</param>
        /// <returns>Key as string</returns>
        protected override string GetKeyForItem(LasGroup item)
        {
            // Name is the key. LasGroup has no Name setter, so a stored group's key cannot change.
            return item.Name;
        }

        /// <summary> 
        /// Creates a group you can add to this collection.
        /// </summary>
        /// <param name="name">The name of the group to be created</param>
        /// <exception cref="System.ArgumentNullException">Thrown if any of the name is null</exception>
        public void Add(string name)
        {
            // An empty name also throws ArgumentNullException.
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentNullException("name");
            }

            base.Add(new LasGroup(name));            
        }
    }
}
