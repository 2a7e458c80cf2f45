using System;
using System.Collections;

namespace Triangulation.Data
{
	/// <summary>
	/// This represents the basic operations of a priority queue.
	/// It is designed for use in algorithms like shortest path problems that require such structures.
	/// Both static and dynamic implementations are to be supported.
	/// </summary>
	public interface IPriorityQueue:ICloneable, IList
	{
		/// <summary>
		/// Stores the specified object in the priority queue and returns its index.
		/// </summary>
		/// <param name="O"></param>
		int Push(object O);

		/// <summary>
		/// Removes the next object from the priority queue and returns it.
		/// </summary>
		object Pop();

		/// <summary>
		/// Returns the object on top of the priority queue without removing it.
		/// </summary>
		object Peek();

		/// <summary>
		/// Updates the object at the specified index in the priority queue.
		/// This should be called after modifying an object in the priority queue.
		/// </summary>
		/// <param name="i"></param>
		void Update(int i);
	}
}
