/*
 * Typed wrappers over CollectionWithEvents for menu commands and drop-down modes; every change
 * goes through List, so the base class events fire for each.
 */
using System;
using VelmeTro.SubControls;

namespace VelmeTro.Collections
{
	/// <summary>
	/// The commands of a menu, in display order.
	/// </summary>
	public class MenuCommandCollection : CollectionWithEvents
	{
		/// <summary>
		/// Returns the added command, so a caller can create and add it in one expression.
		/// </summary>
		public MenuCommand Add(MenuCommand value)
		{
			List.Add(value);
			return value;
		}

		/// <summary>
		/// Commands are added one at a time, so Inserting and Inserted fire once per item.
		/// </summary>
		public void AddRange(MenuCommand[] values)
		{
			foreach (MenuCommand value in values)
				Add(value);
		}

		public void Remove(MenuCommand value)
		{
			List.Remove(value);
		}

		public void Insert(int index, MenuCommand value)
		{
			List.Insert(index, value);
		}

		public bool Contains(MenuCommand value)
		{
			return List.Contains(value);
		}

		public MenuCommand this[int index]
		{
			// An element of another type reads as null rather than throwing.
			get { return List[index] as MenuCommand; }
		}
	}

	/// <summary>
	/// The modes of a mode drop-down, in display order.
	/// </summary>
	public class AppDropDownCommandCollection : CollectionWithEvents
	{
		public AppDropDownCommand Add(AppDropDownCommand value)
		{
			List.Add(value);
			return value;
		}

		public void Remove(AppDropDownCommand value)
		{
			List.Remove(value);
		}

		public bool Contains(AppDropDownCommand value)
		{
			return List.Contains(value);
		}

		public AppDropDownCommand this[int index]
		{
			get { return List[index] as AppDropDownCommand; }
		}
	}
}
