using System;
using System.Collections;

namespace VelmeTro.Framework
{	
	/// <summary>
	/// resembles an interator class that will index all well known controls defined inside a method org program etc
	/// </summary>
	public class MicItemIndexer
	{
		/// <summary>
		/// Items are kept in insertion order and may be null only if Update is never called.
		/// </summary>
		protected ArrayList _alItems = new ArrayList();
		
		public MicItemIndexer()
		{
		}

		/// <summary>
		/// public accessor to findout all wellknown control values if idx = -1 or iName is "" null will return
		/// </summary>
		public MicItemBaseClass this[int idx]
		{
			get
			{
				if (idx > -1 && idx < _alItems.Count)
				{
					return (MicItemBaseClass)_alItems[idx];
				}
				return null;
			}
		}

		public void Add(MicItemBaseClass micitem)
		{
			_alItems.Add(micitem);
		}

		public int Count
		{
			get
			{
				return _alItems.Count;
			}
		}

		/// <summary>
		/// Refreshes every item in order; a null entry throws NullReferenceException.
		/// </summary>
		public void Update()
		{
			int idx = 0;
			int iMax = 0;

			iMax = _alItems.Count;
			for (idx = 0 ; idx < iMax; idx++)
			{
				((MicItemBaseClass)_alItems[idx]).Update();
			}
		}

		public void Clear()
		{
			if (_alItems != null)
			{
				_alItems.Clear();
			}
		}
	}
}
