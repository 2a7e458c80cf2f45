using System;
using System.Collections;

namespace VelmeTro.Framework
{
	/// <summary>
	/// resembles an iterator class that will index all microscope component ( i call them unit) in ordert 
	/// to make the activation of an exposed function more simple
	/// </summary>
	public class ContrastMethodIndexer
	{
		/// <summary>
		/// Method objects and names are parallel lists kept in step by Add and Clear.
		/// </summary>
		protected ArrayList _alMethodObject = new ArrayList();
		protected ArrayList _alMethodName   = new ArrayList();
		
		public ContrastMethodIndexer()
		{
		}

		/// <summary>
		/// public accessor to findout all microscopes componentes if idx = -1 or iExpTypeID is 0 null will return
		/// </summary>
		public MicMethodBaseClass this[int idx]
		{
			get
			{
				if (idx > -1 && idx < _alMethodObject.Count)
				{
					return (MicMethodBaseClass)_alMethodObject[idx];
				}
				return null;
			}
		}

		public string GetName(int idx)
		{	
			if (idx > -1 && idx < _alMethodName.Count)
			{
				return (string)_alMethodName[idx];
			}
			// An empty string, not null, means the index is out of range.
			return "";	
		}

		public MicMethodBaseClass GetByName(string sMethodName)
		{
			// With duplicate names the first one added is returned.
			int idx  = _alMethodName.IndexOf(sMethodName);
			if (idx > -1)
			{
				return (MicMethodBaseClass)_alMethodObject[idx];
			}
			return null;
		}

		public void	Add(string sMethodName, MicMethodBaseClass method)
		{
			_alMethodObject.Add(method);
			_alMethodName.Add(sMethodName);
		}

		public int	Count
		{
			get
			{
				return _alMethodObject.Count;
			}
		}
		public void	Clear()
		{
			_alMethodName.Clear();
			_alMethodObject.Clear();
		}
	}
}
