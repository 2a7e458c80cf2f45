using System;
using System.Collections;
using System.Globalization;
using System.Windows.Forms;

namespace VelmeTro.GUI
{
	public enum SortDirections
	{
		SortAscending,
		SortDescending
	}

	/// <summary>
	/// Sorts grid cells by their text, as text or as numbers, ascending or descending.
	/// </summary>
	internal class RALVONOQuickSort
	{
		private bool m_bNumericCompare;
		private SortDirections m_SortDirection = SortDirections.SortAscending;

		/// <summary>Compare the texts as numbers (texts that are no number count as 0).</summary>
		public bool NumericCompare
		{
			get { return m_bNumericCompare; }
			set { m_bNumericCompare = value; }
		}

		public SortDirections SortDirection
		{
			get { return m_SortDirection; }
			set { m_SortDirection = value; }
		}

		/// <summary>Sorts the controls list[low..high] in place by their Text.</summary>
		public void RALVONOInsertionSort(ArrayList list, int low, int high)
		{
			for (int i = low + 1; i <= high; i++)
			{
				object item = list[i];
				int j = i - 1;
				while (j >= low && Compare(list[j], item) > 0)
				{
					list[j + 1] = list[j];
					j--;
				}
				list[j + 1] = item;
			}
		}

		private int Compare(object a, object b)
		{
			string textA = ((Control)a).Text, textB = ((Control)b).Text;
			int result;
			if (m_bNumericCompare)
			{
				double x, y;
				double.TryParse(textA, NumberStyles.Float, CultureInfo.CurrentCulture, out x);
				double.TryParse(textB, NumberStyles.Float, CultureInfo.CurrentCulture, out y);
				result = x.CompareTo(y);
			}
			else
				result = string.Compare(textA, textB, StringComparison.CurrentCulture);
			return m_SortDirection == SortDirections.SortDescending ? -result : result;
		}
	}
}
