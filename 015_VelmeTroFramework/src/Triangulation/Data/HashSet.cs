/*
 * Set of objects kept as the keys of a Hashtable, each mapped to one shared placeholder. Adding a
 * member twice overwrites its entry, so Count stays the same. Enumeration and CopyTo walk the
 * keys, so their order is the Hashtable's.
 */
using System;
using System.Collections;

namespace Triangulation.Data
{

    /// <summary>
	/// Summary description for HashSet.
	/// </summary>
	public class HashSet : ICollection
	{
		private Hashtable H = new Hashtable();
		private object Dummy = new object();

		public HashSet() : base()
		{}

		public void Add(Object O)
		{
			// Indexer assignment is used rather than Hashtable.Add, which would throw on a
			// duplicate key.
			H[O] = Dummy;
		}

		public void AddRange(IEnumerable List)
		{
			foreach(object O in List)
			{
				Add(O);
			}
		}
		

		public void Remove(Object O)
		{
			H.Remove(O);
		}

		public bool Contains(Object O)
		{
			return H.ContainsKey(O);
		}
		
		public void Clear()
		{
			H.Clear();	
		}


		#region ICollection Members

		public IEnumerator GetEnumerator()
		{
			return H.Keys.GetEnumerator();
		}

		public int Count
		{
			get
			{
				return H.Count;
			}
		}

		public bool IsSynchronized
		{
			get
			{
				return H.IsSynchronized;
			}
		}

		public void CopyTo(System.Array array, int index)
		{
			H.Keys.CopyTo(array, index);
		}

		public object SyncRoot
		{
			get
			{
                return H.SyncRoot;
			}
		}

		#endregion
	}
}
