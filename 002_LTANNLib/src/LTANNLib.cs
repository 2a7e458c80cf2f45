/*
 * Declares managed mirrors of a COM annotation library's constant sets and two dual COM
 * interfaces, one for an annotation menu and one for a toolbar, so .NET code can call them through
 * interop. The enum values must match the native constants. Each indexed property is written as a
 * get_/set_ method pair that shares one DispId, because C# cannot declare named properties with
 * parameters.
 */
namespace LTANNLib
{
	using System;
	using System.Runtime.InteropServices;
	using System.Runtime.InteropServices.ComTypes;
	


	/// <summary>
	/// The values are passed to native code as plain integers, so renumbering any member changes
	/// what the native side receives.
	/// </summary>
	public enum AnnType 
	{
		ANN_TYPE_NONE = 0,
		ANN_TYPE_COLORREF = 1,
		ANN_TYPE_UINT32 = 2,
		ANN_TYPE_BOOL = 3,
		ANN_TYPE_DOUBLE = 4,
		ANN_TYPE_UINT = 5,
		ANN_TYPE_LPCSTR = 6,
		ANN_TYPE_ANNPOINT = 7,
		ANN_TYPE_BITMAP = 8,
		ANN_TYPE_HMETAFILE = 9,
		ANN_TYPE_HYPERLINK = 10,
		ANN_TYPE_RULER_UNIT = 11,
		ANN_TYPE_PROTRACTOR = 12,
		ANN_TYPE_MOVE = 13,
		ANN_TYPE_MOVE_POINT = 14,
		ANN_TYPE_RESIZE_ROTATE = 15,
		ANN_TYPE_HANNOBJECT = 16,
		ANN_TYPE_FIXED = 17,
	}

	public enum AnnUnitConstants 
	{
		ANN_UNIT_INCHES = 0,
		ANN_UNIT_FEET = 1,
		ANN_UNIT_YARDS = 2,
		ANN_UNIT_MICROMETERS = 3,
		ANN_UNIT_MILLIMETERS = 4,
		ANN_UNIT_CENTIMETERS = 5,
		ANN_UNIT_METERS = 6,
		ANN_UNIT_TWIPS = 7,
		ANN_UNIT_POINTS = 8,
		ANN_UNIT_PIXELS = 9,
		ANN_UNIT_SMART_METRIC = 10,
		ANN_UNIT_SMART_ENGLISH = 11,
		/// <summary>
		/// 16384 is 0x4000, a single bit clear of the unit values 0 to 11, but the enum carries no
		/// Flags attribute.
		/// </summary>
		ANN_UNIT_DEF_ABBR = 16384,
	}

	public enum AnnUserMenuIDConstants 
	{
		/// <summary>
		/// These two values bound an inclusive range of 511 - 256 + 1 = 256 menu IDs.
		/// </summary>
		ANN_EVENT_MENUFIRST = 256,
		ANN_EVENT_MENULAST = 511,
	}

	public enum AnnUserModeConstants 
	{
		ANN_USERMODE_NONE = 0,
		ANN_USERMODE_DESIGN = 1,
		ANN_USERMODE_RUN = 2,
	}

	public enum FeedStateConstants 
	{
		FEED_NOTSTARTED = 0,
		FEED_JUSTSTARTED = 1,
		FEED_STARTED = 2,
	}


	/// <summary>
	/// ComImport with this Guid binds the interface to the native interface ID. Calls go through
	/// the vtable in declaration order, so adding, removing or reordering members shifts every
	/// later slot.
	/// </summary>
	[ComImport, Guid("00140729-B1BA-11CE-ABC6-F5B2E79D9E3F"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
	public interface ILEADRasterAnnMenu
	{
		short Count { get; }
		/// <summary>
		/// The getter and setter for one indexed property share a DispId, so both reach the same
		/// dispatch member.
		/// </summary>
		[DispId(3)]
		int get_ItemID([In] short iIndex);
		[DispId(3)]
		void set_ItemID([In] short iIndex, [In] int pVal); 
		[DispId(4)]
		AnnMenuItemTypeConstants get_ItemType([In] short iIndex);
		[DispId(5)]
		bool get_ItemChecked([In] short iIndex);
		[DispId(5)]
		void set_ItemChecked([In] short iIndex, [In] bool pVal); 
		[DispId(6)]
		bool get_ItemEnabled([In] short iIndex);
		[DispId(6)]
		void set_ItemEnabled([In] short iIndex, [In] bool pVal); 
		[DispId(7)]
		Int16 DeleteItem([In] short iIndex);
		[DispId(8)]
		Int16 AddItem([In, MarshalAs(UnmanagedType.BStr)] String pszString, [In] short iType, [In] int nID, [In] short iIndexBefore);
		/// <summary>
		/// The submenu comes back through the out parameter as a COM interface pointer, separate
		/// from the Int16 return value.
		/// </summary>
		[DispId(9)]
		Int16 GetSubMenu([In] short iIndex, [Out, MarshalAs(UnmanagedType.Interface)] out LEADRasterAnnMenu ppAnnMenu);
		[DispId(10)]
		Int16 SetAnnMenu([In] int hMenu);
	}

	[ComImport, Guid("00140727-B1BA-11CE-ABC6-F5B2E79D9E3F"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
	public interface ILEADRasterAnnToolBar
	{
		[DispId(8)]
		AnnToolConstants get_ButtonTool([In] short iIndex);
		[DispId(8)]
		void set_ButtonTool([In] short iIndex, [In] AnnToolConstants pVal); 
		[DispId(9)]
		short get_ButtonToolCount([In] short iIndex);
		[DispId(9)]
		void set_ButtonToolCount([In] short iIndex, [In] short pVal); 
		/// <summary>
		/// Entries are addressed by button index and then by tool index within that button.
		/// </summary>
		[DispId(10)]
		short get_ButtonMenuTool([In] short iButtonIndex, [In] short iToolIndex);
		[DispId(10)]
		void set_ButtonMenuTool([In] short iButtonIndex, [In] short iToolIndex, [In] short pVal); 
		[DispId(11)]
		short get_ButtonMenuTextID([In] short iButtonIndex, [In] short iToolIndex);
		[DispId(11)]
		void set_ButtonMenuTextID([In] short iButtonIndex, [In] short iToolIndex, [In] short pVal); 
		/// <summary>
		/// The native BSTR result is marshaled into a managed string.
		/// </summary>
		[DispId(12)]
		[return: MarshalAs(UnmanagedType.BStr)]
		String get_ButtonMenuText([In] short iButtonIndex, [In] short iToolIndex);
		[DispId(12)]
		void set_ButtonMenuText([In] short iButtonIndex, [In] short iToolIndex, [In, MarshalAs(UnmanagedType.BStr)] String pVal); 
		[DispId(13)]
		int get_ButtonBitmapDown([In] short iButtonIndex);
		[DispId(13)]
		void set_ButtonBitmapDown([In] short iButtonIndex, [In] int pVal); 
		[DispId(14)]
		int get_ButtonBitmapUp([In] short iButtonIndex);
		[DispId(14)]
		void set_ButtonBitmapUp([In] short iButtonIndex, [In] int pVal); 
		[DispId(15)]
		Int16 get_ButtonToolTipTextID([In] short iButtonIndex);
		[DispId(15)]
		void set_ButtonToolTipTextID([In] short iButtonIndex, [In] short pVal); 
		[DispId(16)]
		[return: MarshalAs(UnmanagedType.BStr)]
		String get_ButtonToolTipText([In] short iButtonIndex);
		[DispId(16)]
		void set_ButtonToolTipText([In] short iButtonIndex, [In, MarshalAs(UnmanagedType.BStr)] String pVal); 
		[DispId(23)]
		Int16 Create([In] float X, [In] float Y, [In] short iAlign);
	}
}
