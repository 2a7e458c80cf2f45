/*
 * Keeps MicPropertyBaseClass objects in insertion order, each paired with an integer property ID,
 * in two parallel ArrayLists whose positions match. Callers fill it with Add and read entries by
 * position or by ID. FindByPID also searches depth-first through each property's nested
 * collection. Remove and Clear delete from both lists together, and Update asks every stored
 * property to re-read its value.
 */
using System;
using System.Collections;
using VelmeTro.HardwareModel;
using VelmeTro.Framework;
using VelmeTro.Framework.Diagnostics;

namespace VelmeTro.Framework
{
	/// <summary>
	/// resembles an iterator class that will index all microscope component properties in ordert 
	/// to make the activation of an exposed function more simple
	/// </summary>
	public class ComponentPropertyIndexer
	{
		/// <summary>
		/// Parallel to _alKeys: entry i here belongs to key i there, so every add and removal must
		/// touch both lists at the same position.
		/// </summary>
		protected ArrayList _alProperties = new ArrayList();
		protected ArrayList _alKeys       = new ArrayList();
		
		public ComponentPropertyIndexer()
		{
		}

		/// <summary>
		/// public accessor to findout all microscopes componentes if idx = -1 or iExpTypeID is 0 null will return
		/// </summary>
		public MicPropertyBaseClass this[int idx]
		{
			get
			{
				if ((idx > -1) && (idx < _alProperties.Count))
				{
					return (MicPropertyBaseClass)_alProperties[idx];
				}
				return null;
			}
		}

		public int GetTID(int idx)
		{	
			if (idx > -1 && idx < _alKeys.Count)
			{
				return (int)_alKeys[idx];
			}
			return -1;	
		}

		/// <summary>
		/// IndexOf compares boxed ints by value and returns the first match, so with duplicate IDs
		/// the earliest added property wins; a miss (-1) gives null.
		/// </summary>
		public MicPropertyBaseClass GetByPID(int iPropertyID)
		{
			int idx  = _alKeys.IndexOf(iPropertyID);
			if (idx > -1)
			{
				return (MicPropertyBaseClass)_alProperties[idx];
			}
			return null;
		}

		public MicPropertyBaseClass GetByPID(MICPROPID thePropID)
		{
			int idx  = _alKeys.IndexOf((int)thePropID);
			if (idx > -1)
			{
				return (MicPropertyBaseClass)_alProperties[idx];
			}
			return null;
		}

		/// <summary>
		/// Tries this level's keys first, then asks each property's sub-collection in list order
		/// and returns the first hit, so a match at this level beats any nested one.
		/// </summary>
		public MicPropertyBaseClass FindByPID(MICPROPID thePropID)
		{
			MicPropertyBaseClass microProp = null;
			MicPropertyBaseClass theProp   = null;
			int idx  = -1;
			int iMax = 0;

			idx  = _alKeys.IndexOf((int)thePropID);
			if (idx > -1)
			{
				return (MicPropertyBaseClass)_alProperties[idx];
			}
			idx  = 0;
			iMax = _alProperties.Count;
			for (idx = 0; idx < iMax; idx++)
			{
				microProp = (MicPropertyBaseClass)_alProperties[idx];
				if (microProp.theProperties != null)
				{
					theProp = microProp.theProperties.FindByPID(thePropID);
					if (theProp != null)
					{
						return theProp;
					}
				}
			}
			return null;
		}

		public void Add(int iPropertyID, MicPropertyBaseClass property)
		{
			_alProperties.Add(property);
			_alKeys.Add(iPropertyID);
		}

		public int Count
		{
			get
			{
				return _alProperties.Count;
			}
		}

		public void Clear()
		{
			_alProperties.Clear();
			_alKeys.Clear();
		}

		/// <summary>
		/// Deletes the inclusive range by removing at iStartIndex repeatedly, since each removal
		/// shifts later items down; e.g. 1..3 on five items leaves the old items 0 and 4. If start
		/// is greater than end, nothing is removed.
		/// </summary>
		public void Remove(int iStartIndex, int iEndIndex)
		{
			if (iStartIndex > -1 && iEndIndex < this.Count)
			{
				int idx = 0;
				for (idx = iStartIndex; idx <= iEndIndex; idx++)
				{
					_alProperties.RemoveAt(iStartIndex);
					_alKeys.RemoveAt(iStartIndex);
				}
			}
		}
		public void Update()
		{
			int idx = 0;
			int iMax = this.Count;

			for (idx = 0 ; idx < iMax; idx++)
			{
				((MicPropertyBaseClass)_alProperties[idx]).Update();
			}
		}
	}
}
