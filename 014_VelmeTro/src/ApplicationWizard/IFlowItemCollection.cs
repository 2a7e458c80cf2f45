namespace VelmeTro.ApplicationWizard
{
	/// <summary>
	/// Interface IFlowItemCollection
	/// </summary>
	public interface IFlowItemCollection
	{
		/// <summary>
		/// Checks if item exists
		/// </summary>
		bool Contains( IFlowItem item );
		
		/// <summary>
		/// Adds Item
		/// </summary>
		int Add( IFlowItem item );

		/// <summary>
		/// Inserts item
		/// </summary>
		void Insert( int index, IFlowItem item );

		/// <summary>
		/// Removes item at index
		/// </summary>
		void RemoveAt( int index );

		/// <summary>
		/// Removes item
		/// </summary>
		void Remove( IFlowItem item );
	}
}
