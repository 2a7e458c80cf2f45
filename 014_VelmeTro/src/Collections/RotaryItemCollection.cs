/*
 * Typed list of RotaryItem positions; Add and Remove go through List so the change events fire,
 * and the indexer reads null for any other element type.
 */
using VelmeTro.SubControls;

namespace VelmeTro.Collections
{
	/// <summary>
	/// The positions of a RALVONORotarySwitch, in order.
	/// </summary>
	public class RotaryItemCollection : CollectionWithEvents
	{
		public RotaryItem Add(RotaryItem value)
		{
			List.Add(value);
			return value;
		}

		public void Remove(RotaryItem value)
		{
			List.Remove(value);
		}

		public bool Contains(RotaryItem value)
		{
			return List.Contains(value);
		}

		public RotaryItem this[int index]
		{
			get { return List[index] as RotaryItem; }
		}
	}
}
