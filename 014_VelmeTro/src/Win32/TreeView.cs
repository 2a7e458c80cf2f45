using System;
using System.Runtime.InteropServices;

namespace VelmeTro.Win32
{
	/// <summary>Tree-view item mask flags.</summary>
	[Flags]
	public enum TVIF : uint
	{
		TEXT = 0x0001,
		PARAM = 0x0004,
		CHILDREN = 0x0040
	}

	/// <summary>Custom-draw stages.</summary>
	public enum CDDS
	{
		CDDS_PREPAINT = 0x00000001,
		CDDS_ITEMPREPAINT = 0x00010001
	}

	/// <summary>Custom-draw return values.</summary>
	public enum CDRF
	{
		CDRF_SKIPDEFAULT = 0x00000004,
		CDRF_NOTIFYITEMDRAW = 0x00000020
	}

	public enum TreeViewNotifications
	{
		NM_CUSTOMDRAW = -12
	}

	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
	public struct TVITEM
	{
		public uint mask;
		public IntPtr hItem;
		public uint state;
		public uint stateMask;
		public IntPtr pszText;
		public int cchTextMax;
		public int iImage;
		public int iSelectedImage;
		public int cChildren;
		public IntPtr lParam;
	}

	[StructLayout(LayoutKind.Sequential)]
	public struct TVINSERTSTRUCT
	{
		public IntPtr hParent;
		public IntPtr hInsertAfter;
		public TVITEM item;
	}

	[StructLayout(LayoutKind.Sequential)]
	public struct NMHDR
	{
		public IntPtr hwndFrom;
		public IntPtr idFrom;
		public int code;
	}

	[StructLayout(LayoutKind.Sequential)]
	public struct NMCUSTOMDRAW
	{
		public NMHDR hdr;
		public int dwDrawStage;
		public IntPtr hdc;
		public RECT rc;
		public IntPtr dwItemSpec;
		public uint uItemState;
		public IntPtr lItemlParam;
	}

	[StructLayout(LayoutKind.Sequential)]
	public struct NMTVCUSTOMDRAW
	{
		public NMCUSTOMDRAW nmcd;
		public int clrText;
		public int clrTextBk;
		public int iLevel;
	}
}
