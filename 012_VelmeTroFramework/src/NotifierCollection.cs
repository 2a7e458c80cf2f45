using System.Collections.ObjectModel;

namespace VelmeTro.Framework
{
	/// <summary>
	/// a collection type generating notifications for various events e.g. insert
	/// </summary>
	/// <typeparam name="T">the generic type of the collection</typeparam>
	public class NotifierCollection<T> : Collection<T>
	{
		/// <summary>
		/// A delegate for the style of method used by both <see cref="OnInsertItem"/> or <see cref="OnSetItem"/>.
		/// </summary>
		/// <param name="index">The position in the underlying Collection to insert or set.</param>
		/// <param name="item">The item to insert or set.</param>
		public delegate void InsertSetHandler( int index, T item );

		/// <summary>
		/// A delegate for the style of method used by <see cref="OnClear"/>.
		/// </summary>
		public delegate void ClearHandler();

		/// <summary>
		/// A delegate for the style of method used by <see cref="OnRemoveItem"/>.
		/// </summary>
		/// <param name="index">The position in the underlying Collection to remove.</param>
		public delegate void RemoveItemHandler( int index );

		/// <summary>
		/// Gets or sets the task to execute before inserting an item into the underlying collection.
		/// </summary>
		public InsertSetHandler OnInsertItem { get; set; }
		/// <summary>
		/// Gets or sets the task to execute before setting an item in the underlying Collection.
		/// </summary>
		public InsertSetHandler OnSetItem { get; set; }
		/// <summary>
		/// Gets or sets the task to execute before clearing the underlying Collection.
		/// </summary>
		public ClearHandler OnClear { get; set; }
		/// <summary>
		/// Gets or sets the task to execute before removing an item from the underlying collection.
		/// </summary>
		public RemoveItemHandler OnRemoveItem { get; set; }

		/// <summary>
		/// Calls <see cref="OnInsertItem"/> and inserts the given item into the underlying collection.
		/// </summary>
		/// <param name="index">The position in the underlying Collection to insert.</param>
		/// <param name="item">The item to insert.</param>
		protected override void InsertItem( int index, T item )
		{
			// The hook runs before the base insert, so if it throws, the item is not added.
			if ( OnInsertItem != null )
				OnInsertItem( index, item );

			base.InsertItem( index, item );
		}

		/// <summary>
		/// Calls <see cref="OnClear"/> and clears the underlying Collection.
		/// </summary>
		protected override void ClearItems()
		{
			// The hook runs while the items are still present, so it can still inspect them.
			if ( OnClear != null )
				OnClear();

			base.ClearItems();
		}

		/// <summary>
		/// Calls <see cref="OnRemoveItem"/> and removes the item at the given index from the underlying Collection.
		/// </summary>
		/// <param name="index">The position in the underlying Collection to remove.</param>
		protected override void RemoveItem( int index )
		{
			// The hook runs before removal, so the index still refers to the item being removed.
			if ( OnRemoveItem != null )
				OnRemoveItem( index );

			base.RemoveItem( index );
		}

		/// <summary>
		/// Calls <see cref="OnSetItem"/> and sets the underlying Collection item
		/// at the given index to the given value.
		/// </summary>
		/// <param name="index">The position in the underlying Collection to replace with item.</param>
		/// <param name="item">The item to add to the underlying Collection.</param>
		protected override void SetItem( int index, T item )
		{
			// The hook runs before replacement, so the old item is still at the index.
			if ( OnSetItem != null )
				OnSetItem( index, item );

			base.SetItem( index, item );
		}
	}
}
