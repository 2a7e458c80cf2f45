/*
 * The index, array, properties, rect, float rect and int rect value types each cast their native
 * pointer to ahm.PropertyValue* and pass it to the base together with flagClone. PathPropertyValue
 * exposes a list of path items; array items and property items read the same stored integer, one
 * as Index and the other as Id.
 */
namespace VelmeTro.HardwareModel
{
	using global::System.Runtime.CompilerServices;
	using global::System.Runtime.InteropServices;
	using ahm;

	public partial class PropertyValueIndex : PropertyValue
	{
		public unsafe PropertyValueIndex(ahm.PropertyValueIndex* pnogcPropertyValueIndex, bool flagClone) : base((ahm.PropertyValue*)pnogcPropertyValueIndex, flagClone)
		{ }
		public PropertyValueIndex()
		{ }
	}


	public partial class PropertyValueArray : PropertyValue
	{
		public unsafe PropertyValueArray(ahm.PropertyValueArray* pnogcPropertyValueArray, bool flagClone) : base((ahm.PropertyValue*)pnogcPropertyValueArray, flagClone)
		{ }
		public PropertyValueArray()
		{ }
	}


	public partial class PropertyValueProperties : PropertyValue
	{
		public unsafe PropertyValueProperties(ahm.PropertyValueProperties* pnogcPropertyValueProperties, bool flagClone) : base((ahm.PropertyValue*)pnogcPropertyValueProperties, flagClone)
		{ }
		public PropertyValueProperties()
		{ }
	}


	public partial class PropertyValueRect : PropertyValue
	{
		public unsafe PropertyValueRect(ahm.PropertyValueRect* pnogcPropertyValueRect, bool flagClone) : base((ahm.PropertyValue*)pnogcPropertyValueRect, flagClone)
		{ }
		public PropertyValueRect()
		{ }
	}


	public partial class PropertyValueFloatRect : PropertyValue
	{
		/// <summary>
		/// Internal constructor, so only this assembly can create a float rect value; no
		/// parameterless constructor is declared for it.
		/// </summary>
		internal unsafe PropertyValueFloatRect(ahm.PropertyValueFloatRect* pnogcPropertyValueFloatRect, bool flagClone) : base((ahm.PropertyValue*)pnogcPropertyValueFloatRect, flagClone)
		{ }
	}


	public partial class PropertyValueIntRect : PropertyValue
	{
		internal unsafe PropertyValueIntRect(ahm.PropertyValueIntRect* pnogcPropertyValueIntRect, bool flagClone) : base((ahm.PropertyValue*)pnogcPropertyValueIntRect, flagClone)
		{ }
	}


	public partial class PathPropertyValue
	{
		public int NumPathItems()
		{ return m_pArray.Count; }

		/// <summary>
		/// Casts the ArrayList entry; an index outside 0..NumPathItems()-1 makes ArrayList throw
		/// ArgumentOutOfRangeException.
		/// </summary>
		public PathPropertyValue.Item GetPathItem(int index)
		{ return (PathPropertyValue.Item)m_pArray[index]; }

		protected global::System.Collections.ArrayList m_pArray;


		public partial class ArrayItem : PathPropertyValue.Item
		{
			internal unsafe ArrayItem(ahm.PathItemPropertyValue* pnogcItem) : base(pnogcItem)
			{ }

			/// <summary>
			/// Reads m_val, the same field that PropertyItem.Id reads; only the subclass gives the
			/// number its meaning.
			/// </summary>
			public int Index
			{
				get
				{ return m_val; }
			}
		}


		public partial class PropertyItem : PathPropertyValue.Item
		{
			internal unsafe PropertyItem(ahm.PathItemPropertyValue* pnogcItem) : base(pnogcItem)
			{ }

			public int Id
			{
				get
				{ return m_val; }
			}
		}

		public partial class Item
		{
			/// <summary>
			/// Single integer shared by ArrayItem.Index and PropertyItem.Id.
			/// </summary>
			protected int m_val;
		}
	}
}
