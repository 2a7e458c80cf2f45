using System;
using System.Collections;


namespace VelmeTro.Framework
{
	#region StoredCalibrationCollection
	/// <summary>
	/// Type-safe collection of stored calibrations.
	/// Use indexer with integer, or look up a stored calibration by configuration name.
	/// </summary>
	public class StoredCalibrationCollection : CollectionBase
	{
        //Fields of this class.
		EventHandler m_sCollectionChanged;


        #region Properties
		/// <summary>
		/// Accesses the value at the specified index.
		/// </summary>
		public StoredCalibration this[int index]
		{
			get { return ((StoredCalibration)List[index]);}
			set { List[index] = value; OnCollectionChanged(); }
		}
        #endregion Properties


        #region Methods
        /// <summary>
		/// Adds a calibration value at the end of the list. 
		/// </summary>
		public int Add(StoredCalibration value) 
		{
			int iReturn = List.Add(value);
			OnCollectionChanged ();
			return iReturn;
		}

		/// <summary>
		/// Gets the index of the first occurrence of a calibration value in the
		/// array or -1 if it is not in the array.
		/// </summary>
		public int IndexOf(StoredCalibration value) 
		{
			return List.IndexOf(value);
		}

		/// <summary>
		/// Inserts a calibration value at the specified index.
		/// </summary>
		public void Insert(int index, StoredCalibration value) 
		{
			List.Insert(index, value);
			OnCollectionChanged ();
		}

		/// <summary>
		/// Removes the specified calibration value from the collection.
		/// </summary>
		public void Remove(StoredCalibration value) 
		{
			// CollectionBase throws ArgumentException when the value is not in the list, so
			// CollectionChanged is raised only after an actual removal.
			List.Remove(value);
			OnCollectionChanged ();
		}

		/// <summary>
		/// Checks to see whether a stored calibration exists with given value
		/// </summary>
		public bool Contains(StoredCalibration value) 
		{
			return List.Contains(value);
		}
		/// <summary>
		/// Checks to see whether a stored calibration exists with given configurationName
		/// </summary>
		public bool Contains(string configurationName) 
		{
			return GetStoredCalibrationWithConfigName(configurationName) != null;
		}

		/// <summary>
		/// CollectionBase calls OnValidate before every add, insert, set and remove, so a value
		/// that is not a StoredCalibration is rejected with ArgumentException before the list
		/// changes.
		/// </summary>
		protected override void OnValidate(Object value) 
		{
			if (!(value is StoredCalibration)) 
			{
				throw new ArgumentException("value must be of type StoredCalibration.", "value");
			}
		}
		#endregion Methods


		#region Event management
		/// <summary> 
		/// Event notifying the framework that the stored calibration collection has changed. 
		/// </summary>
		public event EventHandler CollectionChanged 
		{
			// Synchronized locks on this instance for subscribing and unsubscribing. Raising the
			// event takes no lock.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add 
			{
				m_sCollectionChanged += value;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove 
			{
				m_sCollectionChanged -= value;
			}
		}

		/// <summary> 
		/// Raises the event indicating that the stored calibration collection has changed. 
		/// </summary>
		protected void OnCollectionChanged () 
		{
			// Only Add, Insert, Remove and the indexer setter raise this event. Inherited Clear
			// and RemoveAt change the list without notifying. With no subscribers, nothing is
			// raised.
			if (m_sCollectionChanged != null) 
			{
				m_sCollectionChanged (this, EventArgs.Empty);
			}
		}
		#endregion Event Management

		/// <summary>
		/// Locates a stored calibration in this collection with a given configuration
		/// </summary>
		/// <returns>Returns null if none exists</returns>
		public StoredCalibration GetStoredCalibrationWithConfigName(string configName)
		{
			// This is a linear, case-sensitive scan. If configuration names repeat, the first
			// entry in list order wins.
			foreach (StoredCalibration storedCalibration in this)
			{
				if ( storedCalibration.ConfigurationName == configName )
					return storedCalibration;
			}
			return null;
		}
	}
	#endregion StoredCalibrationCollection
}
