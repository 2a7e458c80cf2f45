using System;
using VelmeTro.SubControls;

namespace VelmeTro.Collections
{
	/// <summary>
	/// The tab pages of a RALVONOTabControlImaging; the control follows the Inserted and Removed
	/// events to keep its Controls in the same order.
	/// </summary>
	public class RALVONOTabControlImagingCollection : CollectionWithEvents
	{
		public RALVONOTabPageImaging this[int index]
		{
			get { return (RALVONOTabPageImaging)List[index]; }
		}

		public int Add(RALVONOTabPageImaging page)
		{
			return List.Add(page);
		}

		public void Insert(int index, RALVONOTabPageImaging page)
		{
			List.Insert(index, page);
		}

		public int IndexOf(RALVONOTabPageImaging page)
		{
			return List.IndexOf(page);
		}

		public void Remove(RALVONOTabPageImaging page)
		{
			List.Remove(page);
		}
	}
}
