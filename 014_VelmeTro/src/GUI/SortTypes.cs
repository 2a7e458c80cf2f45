namespace VelmeTro.GUI
{
	/// <summary>
	/// Describes the possible sorttypes 
	/// </summary>
	public enum SortTypes
	{
		/// <summary>
		/// no column will be sorted
		/// </summary>
		None,
		/// <summary>
		/// insertion sorttype, is default sorttype
		/// </summary>
		InsertionSort,
		/// <summary>
		/// mergesort
		/// </summary>
		MergeSort,
		/// <summary>
		/// quicksort
		/// </summary>
		QuickSort
	}
}
