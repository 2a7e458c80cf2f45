using System.Windows.Forms;
using VelmeTro.Collections;

namespace VelmeTro.GUI
{
	/// <summary>
	/// The cells of one row of a RALVONOGridControl, left to right.
	/// </summary>
	internal class RALVONOColumnCollection : CollectionWithEvents
	{
		public RALVONODataElement Add(RALVONODataElement value)
		{
			List.Add(value);
			return value;
		}

		public void Remove(RALVONODataElement value)
		{
			List.Remove(value);
		}

		public RALVONODataElement this[int index]
		{
			get { return List[index] as RALVONODataElement; }
		}
	}

	/// <summary>
	/// The rows of a RALVONOGridControl, top to bottom.
	/// </summary>
	internal class RALVONORowCollection : CollectionWithEvents
	{
		public RALVONOColumnCollection Add(RALVONOColumnCollection value)
		{
			List.Add(value);
			return value;
		}

		public void Remove(RALVONOColumnCollection value)
		{
			List.Remove(value);
		}

		public RALVONOColumnCollection this[int index]
		{
			get { return List[index] as RALVONOColumnCollection; }
		}
	}

	/// <summary>
	/// The double-buffered panel that holds the cells of a RALVONOGridControl.
	/// </summary>
	internal class ClientPanel : Panel
	{
		public ClientPanel()
		{
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.DoubleBuffer, true);
		}
	}
}
