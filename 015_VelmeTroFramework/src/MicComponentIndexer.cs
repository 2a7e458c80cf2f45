/*
 * Holds MicComponentBaseClass objects in insertion order, each paired with an integer type key, in
 * two parallel ArrayLists whose positions match. Components are looked up by position, by int key
 * or by a TID cast to int. FindByTID also searches each component's theSubComponents. There is no
 * removal or clearing, so entries stay until the indexer itself is dropped.
 */
using System;
using System.Collections;
using VelmeTro.HardwareModel;
using VelmeTro.Framework;
using VelmeTro.Framework.Diagnostics;

namespace VelmeTro.Framework
{
	/// <summary>
	/// resembles an iterator class that will index all microscope component ( i call them unit) in ordert 
	/// to make the activation of an exposed function more simple
	/// </summary>
	public class MicComponentIndexer
	{
		protected ArrayList _alComponents = new ArrayList();
		protected ArrayList _alKeys       = new ArrayList();
		
		public MicComponentIndexer()
		{
		}

		/// <summary>
		/// public accessor to findout all microscopes componentes if idx = -1 or iExpTypeID is 0 null will return
		/// </summary>
		public MicComponentBaseClass this[int idx]
		{
			get
			{
				if (idx > -1 && idx < _alComponents.Count)
				{
					return (MicComponentBaseClass)_alComponents[idx];
				}
				return null;
			}
		}

		/// <summary>
		/// The TID is cast to its int value before the search, so it matches entries added through
		/// Add with that same int; a missing key gives null.
		/// </summary>
		public MicComponentBaseClass this[TID ExposedTID]
		{
			get
			{
				int iTID =(int)ExposedTID;
				int iIdx = _alKeys.IndexOf(iTID);
				if (iIdx > -1 && iIdx < _alComponents.Count)
				{
					return (MicComponentBaseClass)_alComponents[iIdx];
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

		public MicComponentBaseClass GetByTID(int iExpTypeID)
		{
			int idx  = _alKeys.IndexOf(iExpTypeID);
			if (idx > -1)
			{
				return (MicComponentBaseClass)_alComponents[idx];
			}
			return null;
		}

		public MicComponentBaseClass GetByTID(TID theTID)
		{
			int idx  = _alKeys.IndexOf((int)theTID);
			if (idx > -1)
			{
				return (MicComponentBaseClass)_alComponents[idx];
			}
			return null;
		}

		/// <summary>
		/// Tries the direct keys at this level first; only then is each component's sub-collection
		/// asked, in insertion order, and the first non-null answer is returned.
		/// </summary>
		public MicComponentBaseClass FindByTID(TID theTID)
		{
			MicComponentBaseClass micComp = null;
			MicComponentBaseClass theComp = null;
			int idx  = -1;
			int iMax = 0;

			idx  = _alKeys.IndexOf((int)theTID);
			if (idx > -1)
			{
				return (MicComponentBaseClass)_alComponents[idx];
			}
			idx  = 0;
			iMax = _alComponents.Count;
			for (idx = 0; idx < iMax; idx++)
			{
				micComp = (MicComponentBaseClass)_alComponents[idx];
				if (micComp.theSubComponents != null)
				{
					theComp = micComp.theSubComponents.FindByTID(theTID);
					if (theComp != null)
					{
						return theComp;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Both lists grow together and duplicate keys are kept, but every lookup by key finds only
		/// the first one added.
		/// </summary>
		public void Add(int iExpTypeID, MicComponentBaseClass miccomp)
		{
			_alComponents.Add(miccomp);
			_alKeys.Add(iExpTypeID);
		}

		public int Count
		{
			get
			{
				return _alComponents.Count;
			}
		}

	}
}
