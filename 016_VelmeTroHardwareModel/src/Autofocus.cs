/*
 * Wraps native hardware-model objects for autofocus, autofocus init data, properties and property
 * values in managed classes that each keep a raw native pointer. Constructors that take a pointer
 * only store it, and parameterless ones leave it null. PropertyValue instead keeps an
 * IWrappedPropertyValue implementation chosen by a clone flag. Its typed subclasses hand their own
 * native pointer to it, cast to the base native type.
 */
using System;
using VelmeTro.HardwareModel.InteropServices;

namespace VelmeTro.HardwareModel
{
	public partial class Autofocus
	{
		public unsafe Autofocus(ahm.Autofocus * pnogcAutofocus)
		{			
			m_pnogcAutofocus = pnogcAutofocus;
		}
		public unsafe Autofocus()
		{			
			m_pnogcAutofocus = null;
		}
		private unsafe ahm.Autofocus * m_pnogcAutofocus;
	}

	public partial class DCAutofocusInit
	{
		public unsafe DCAutofocusInit(ahm.DCAutofocusInit * pnogcDCAutofocusInit, int nVersion)
		{			
			m_pnogcDCAutofocusInit = pnogcDCAutofocusInit;			
			m_nVersion = nVersion;
		}
		public unsafe DCAutofocusInit()
		{			
			m_pnogcDCAutofocusInit = null;			
			m_nVersion = 0;
		}
		private unsafe ahm.DCAutofocusInit * m_pnogcDCAutofocusInit;
		private int m_nVersion;
	}

	public partial class Properties
	{
		public unsafe Properties(ahm.Properties * pnogcProperties)
		{			
			m_pnogcProperties = pnogcProperties;
		}
		public unsafe Properties()
		{			
			m_pnogcProperties = null;
		}
		private unsafe ahm.Properties * m_pnogcProperties;
	}

	public partial class Property
	{
		/// <summary>
		/// READ (1) and WRITE (2) are single bits, and READWRITE (3) equals READ | WRITE. Every
		/// alias below shares one of these three values, so parsing any alias gives the same
		/// number. Enum.ToString on such a value may return any of the names that share it.
		/// </summary>
		public enum EAccessRights
		{
			UNDEF = 0,
			READ = 1,
			WRITE = 2,
			READWRITE = 3,
			// the names the framework (part 015) uses
			EAR_READ = READ,
			EAR_WRITE = WRITE,
			EAR_READ_WRITE = READWRITE,
			ReadOnly = READ,
			WriteOnly = WRITE,
			ReadWrite = READWRITE,
			PROP_ACCESS_RIGHT_READ = READ,
			PROP_ACCESS_RIGHT_WRITE = WRITE,
			PROP_ACCESS_RIGHT_READ_WRITE = READWRITE
		};
		public unsafe Property(ahm.Property * pnogcProperty)
		{
			m_pnogcProperty = pnogcProperty;
			m_pPropertyValue = null;
		}
		public unsafe Property()
		{
			m_pnogcProperty = null;
			m_pPropertyValue = null;
		}
		private PropertyValue m_pPropertyValue;
		private unsafe ahm.Property * m_pnogcProperty;
		private PropertyInfo m_pPropertyInfo;
	}

	public partial class PropertyValue
	{
		public unsafe Int32 UniqueId
		{
			get
			{
				return __wrapped();
			}
		} 
		/// <summary>
		/// flagClone picks WrappedPropertyValueClone over WrappedPropertyValue as the
		/// implementation kept in m_pPropertyValue, and every later call through that field goes to
		/// the chosen class.
		/// </summary>
		protected unsafe PropertyValue(ahm.PropertyValue * pnogcPropertyValue, bool flagClone)
		{
			IWrappedPropertyValue pIImp;
			if (flagClone)
			{
				pIImp = new WrappedPropertyValueClone(pnogcPropertyValue);
			}
			else
			{
				pIImp = new WrappedPropertyValue(pnogcPropertyValue);
			}
			m_pPropertyValue = pIImp;
		}
		protected PropertyValue() 
		{
			m_pPropertyValue = null;
		}
		/// <summary>
		/// Gives true only when an implementation exists and its __wrapped() equals the given
		/// pointer. An instance built by the parameterless constructor therefore never matches.
		/// </summary>
		internal unsafe bool __IsWrapped(ahm.PropertyValue * pnogcPropertyValue)
		{
			System.Int32 bFlag;
			if (m_pPropertyValue != null && m_pPropertyValue.__wrapped() == pnogcPropertyValue)
			{
				bFlag = 1;
			}
			else
			{
				bFlag = 0;
			}
			return bFlag != 0;
		}
		/// <summary>
		/// Both factories forward to the two-argument __WrapFactory and differ only in the clone
		/// flag: false here, true in __WrapFactoryClone.
		/// </summary>
		internal static unsafe PropertyValue __WrapFactory(ahm.PropertyValue * pnogcPropertyValue)
		{
			return PropertyValue.__WrapFactory(pnogcPropertyValue, false);
		}
		internal static unsafe PropertyValue __WrapFactoryClone(ahm.PropertyValue * pnogcPropertyValue)
		{
			return PropertyValue.__WrapFactory(pnogcPropertyValue, true);
		}
		private protected IWrappedPropertyValue m_pPropertyValue;
	}

	public partial class PropertyValueString : PropertyValue
	{
		/// <summary>
		/// The derived native pointer is cast to ahm.PropertyValue* so the base constructor can
		/// wrap it. The Int, Float and Bool variants below use the same pattern.
		/// </summary>
		public unsafe PropertyValueString(ahm.PropertyValueString * pnogcPropertyValueString, bool flagClone) : base((ahm.PropertyValue *)pnogcPropertyValueString, flagClone)
		{
		}
		public PropertyValueString()
		{
		}
	}

	public partial class PropertyValueInt : PropertyValue
	{
		public unsafe PropertyValueInt(ahm.PropertyValueInt * pnogcPropertyValueInt, bool flagClone) : base((ahm.PropertyValue *)pnogcPropertyValueInt, flagClone)
		{
		}
		public PropertyValueInt()
		{
		}
	}

	public partial class PropertyValueFloat : PropertyValue
	{
		public unsafe PropertyValueFloat(ahm.PropertyValueFloat * pnogcPropertyValueFloat, bool flagClone) : base((ahm.PropertyValue *)pnogcPropertyValueFloat, flagClone)
		{
		}
		public PropertyValueFloat()
		{
		}
	}

	public partial class PropertyValueBool : PropertyValue
	{
		public unsafe PropertyValueBool(ahm.PropertyValueBool * pnogcPropertyValueBool, bool flagClone) : base((ahm.PropertyValue *)pnogcPropertyValueBool, flagClone)
		{
		}
		public PropertyValueBool()
		{
		}
	}
}
