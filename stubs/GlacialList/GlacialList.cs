// Stand-in for the GlacialList list control (third-party source, not in this tree): the column,
// item and sub-item types and the hover kinds that the event-argument classes of part 014 carry.
namespace VelmeTro.Collections
{
	public class GLColumn
	{
	}

	public class GLSubItem
	{
	}

	public class GLItem
	{
	}

	public enum HoverTypes
	{
		None,
		Column,
		Item
	}
}
