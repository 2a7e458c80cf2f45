using System;
using System.Collections;

namespace VelmeTro.Framework
{
	/// <summary>
	/// resembles an interator class that will index all well known controls defined inside a method org program etc
	/// </summary>
	public class MicDefControlValueIndexer
	{
		/// <summary>
		/// Names and values are parallel lists; Add keeps their positions matched.
		/// </summary>
		protected ArrayList _alNames = new ArrayList();
		protected ArrayList _alValues= new ArrayList();
		public MicDefControlValueIndexer()
		{
		}

		/// <summary>
		/// public accessor to findout all wellknown control values if idx = -1 or iName is "" null will return
		/// </summary>
		public MicDefinedControlValueClass this[int idx]
		{
			get
			{
				if (idx > -1 && idx < _alValues.Count)
				{
					return (MicDefinedControlValueClass)_alValues[idx];
				}
				return null;
			}
		}

		public MicDefinedControlValueClass this[string sName]
		{
			get
			{
				// A duplicate name returns the value added first.
				int iIndex = _alNames.IndexOf(sName);
				if (iIndex > -1 && iIndex < _alValues.Count)
				{
					return (MicDefinedControlValueClass)_alValues[iIndex];
				}
				return null;
			}
		}

		public void Add(string sName, MicDefinedControlValueClass defcontrolvalue)
		{
			_alNames.Add(sName);
			_alValues.Add(defcontrolvalue);
		}

		public int Count
		{
			get
			{
				return _alValues.Count;
			}
		}
	}
}
