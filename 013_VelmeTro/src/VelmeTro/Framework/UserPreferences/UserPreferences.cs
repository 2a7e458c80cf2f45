namespace VelmeTro.Framework.UserPreferences
{
    using System;
   

    /// <summary>
    ///  Preference item which stores preference data on disk
    /// </summary>
    public class UserPref 
    {

        /// <summary>
        /// XmlSerializer needs this parameterless constructor to create instances while
        /// deserialising.
        /// </summary>
        public UserPref()
        {
        }


        /// <summary>
        /// default ctor for a user preference
        /// </summary>
        /// <param name="preferenceName">unique name for this preference</param>
        /// <param name="preferenceData">data to store with the preference</param>
        /// <param name="preferenceOwner">the plugin/module which owns this preference</param>
        public UserPref(string preferenceName, object preferenceData, string preferenceOwner)
        {
            this.name   = preferenceName;
            this.data   = preferenceData;
            this.owner  = preferenceOwner;
            // preferenceData must not be null, or this line throws NullReferenceException. Type
            // records the runtime type name, such as "System.Int32".
            this.type   = data.GetType().ToString();

        }
                
        /// <summary>
        /// The name of the preferences (key)
        /// </summary>
        public string Name
        {
            get{return this.name;}
            set{this.name = value;}
        }


        /// <summary>
        /// The data associated with the preference
        /// </summary>
        public object Data
        {
            get{return this.data;}
            // Setting Data does not update Type, so after a save with a different type Type may no
            // longer match Data.
            set{this.data = value;}
        }


        /// <summary>
        /// The type of the preference ItemKey
        /// </summary>
        public string Type
        {
            get{return this.type;}
            set{this.type = value;}
        }

        /// <summary>
        /// The owner of the preference (ie. the component)
        /// </summary>
        public string Owner
        {
            get{return this.owner;}
            set{this.owner = value;}
        }

        private string name;
        /// <summary>
        /// Data is typed as object, so the serializer writes its runtime type, and that type must
        /// be one XmlSerializer can handle.
        /// </summary>
        private object data;
        private string type;
        private string owner;
    }


    /// <summary>
    /// Implementation of a CollectionBase for UserPrefs
    /// </summary>
    public class UserPrefCollection : System.Collections.CollectionBase
    {
        /// <summary>
        /// indexer
        /// </summary>
        public UserPref this[int index]
        {
            get	{return (UserPref)List[index];}
            set	{List[index] = value;}
        }

        /// <summary>
        /// Add a preferences item to this collection
        /// </summary>
        /// <param name="value">instance of UserPref</param>
        /// <returns>index where the preference has been saved</returns>
        public int Add(UserPref value)
        {
            // CollectionBase calls OnValidate before adding, so non-UserPref values are rejected.
            return List.Add(value);
        }

        /// <summary>
        ///  Locate a preferences item by it's instance
        /// </summary>
        /// <param name="value">value instance being searched</param>
        /// <returns>index of value</returns>
        public int IndexOf(UserPref value)
        {
            // UserPref does not override Equals, so IndexOf, Contains and Remove match by
            // reference.
            return List.IndexOf(value);
        }

        /// <summary>
        /// Insert a new preferences item at the specified index location
        /// </summary>
        /// <param name="index">index to insert preferences item</param>
        /// <param name="value">instance of new preferences item</param>
        public void Insert(int index, UserPref value)
        {
            List.Insert(index, value);
        }

        /// <summary>
        /// Remove a preferences item from the collection
        /// </summary>
        /// <param name="value">locate and store the preferences item to this variable</param>
        public void Remove(UserPref value)
        {
            List.Remove(value);
        }

        /// <summary>
        /// Search the collection and see if a user preferences item exists
        /// </summary>
        /// <param name="value">find this preferences item</param>
        /// <returns>t/f - exists or not</returns>
        public bool Contains(UserPref value)
        {
            return List.Contains(value);
        }
			
        /// <summary>
        /// all items must be validated as to conform to being user preferences types. also this method is called for remove operations
        /// so accessor should not be used prior to validation
        /// </summary>
        /// <param name="value">value to be validated</param>
        protected override void OnValidate(Object value)
        {
            // CollectionBase calls this on insert, set and remove, so no other type can enter the
            // list.
            if (value is UserPref == false)
            {
                throw new ArgumentException("value must be of type UserPref.", "value");
            }
        }
    }
}
