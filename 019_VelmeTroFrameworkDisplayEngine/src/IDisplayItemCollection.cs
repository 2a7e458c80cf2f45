using System.Collections;
using System.Collections.Generic;

namespace VelmeTro.Framework.DisplayEngine
{
	/// <summary>
	/// Public interface defining the display item collection API.
	/// </summary>
  public interface IDisplayItemCollection : IList<IDisplayItem>, IEnumerable
	{
    /// <summary>
    /// Brings an item to the front of the display list.
    /// </summary>
    /// <param name="item">The item to bring to the front.</param>
    /// <remarks>
    /// If the item does not exist in the display list, this method has no effect.
    /// </remarks>
    void BringToFront(IDisplayItem item);
	}
}
