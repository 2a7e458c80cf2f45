/*
 * Wraps native property descriptions: PropertyInfo holds the pointer, and the range, enum and rect
 * subclasses pass their own native pointers up, cast to ahm.PropertyInfo*.
 * PropertyInfoEnumWorkaround has no native object and answers each query with a fixed empty
 * result.
 */
namespace VelmeTro.HardwareModel
{
	using global::System.Collections;
	using global::System.Runtime.CompilerServices;
	using global::System.Runtime.InteropServices;
	using ahm;

	public partial class PropertyInfo
	{
		protected unsafe ahm.PropertyInfo* m_pnogcPropertyInfo;

		/// <summary>
		/// Protected, so only subclasses create instances.
		/// </summary>
		protected unsafe PropertyInfo(ahm.PropertyInfo* pnogcPropertyInfo)
		{ m_pnogcPropertyInfo = pnogcPropertyInfo; }

		protected unsafe PropertyInfo()
		{ m_pnogcPropertyInfo = null; }

		/// <summary>
		/// Compares pointer identity only: the result is true for any wrapper around the same
		/// native object, and also when comparing null against a wrapper made without one.
		/// </summary>
		internal unsafe bool __IsWrapped(ahm.PropertyInfo* pnogcPropertyInfo)
		{
			bool flag;

			if (m_pnogcPropertyInfo == pnogcPropertyInfo)
			{
				flag = true;
			}
			else
			{
				flag = false;
			}

			return flag;
		}
	}


	public partial class PropertyInfoRange : PropertyInfo
	{
		public unsafe PropertyInfoRange(ahm.PropertyInfoRange* pnogcPropertyInfoRange) : base((ahm.PropertyInfo*)pnogcPropertyInfoRange)
		{ }
		public PropertyInfoRange()
		{ }
	}


	public partial class PropertyInfoEnum : PropertyInfo
	{
		public unsafe PropertyInfoEnum(ahm.PropertyInfoEnum* pnogcPropertyInfoEnum) : base((ahm.PropertyInfo*)pnogcPropertyInfoEnum)
		{ }
		public PropertyInfoEnum()
		{ }
	}


	public partial class PropertyInfoRect : PropertyInfo
	{
		public unsafe PropertyInfoRect(ahm.PropertyInfoRect* pnogcPropertyInfoRect) : base((ahm.PropertyInfo*)pnogcPropertyInfoRect)
		{ }
		public PropertyInfoRect()
		{ }
	}


	public partial class PropertyInfoEnumWorkaround : PropertyInfo
	{
		/// <summary>
		/// Uses the base's parameterless constructor, so its native pointer is null.
		/// </summary>
		public PropertyInfoEnumWorkaround()
		{ }

		public int NumOptions()
		{
			return 0;
		}

		public PropertyValue GetOption(int index)
		{
			return null;
		}

		public void SetCurrentOption(int index)
		{ }

		public int GetCurrentOption()
		{
			// -1 means no option is selected, consistent with NumOptions returning 0 and
			// SetCurrentOption ignoring its index.
			return -1;
		}
	}
}
