/*
 * Kinds of change, numbered from zero in the order declared: a general invalidate first, then
 * item, column, focus and selection changes.
 */
namespace VelmeTro.SubControls
{
	/// <summary>
	/// ChangedTypes enumeration
	/// </summary>
	public enum ChangedTypes
	{
		GeneralInvalidate,
		SubItemChanged,
		SubItemCollectionChanged,
		ItemChanged,
		ItemCollectionChanged,
		ColumnChanged,
		ColumnCollectionChanged,
		FocusedChanged,
		SelectionChanged,
		ColumnStateChanged
	}
}
