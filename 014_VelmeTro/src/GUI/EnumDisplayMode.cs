using System;

namespace VelmeTro.GUI
{
	/// <summary>
	/// Specifies the displaymode for a DisplayControl
	/// </summary>
	[System.ComponentModel.ToolboxItem(true)]
	[Flags]
	public enum EnumDisplayMode
	{
		/// <summary>
		/// no Display
		/// </summary>
		None = 0,
		/// <summary>
		/// Single Display mode. Only left display is activated.
		/// </summary>
		eSingleLeft = 1,	  // 0001
		/// <summary>
		/// Single Display mode. Only right display is activated.
		/// </summary>
		eSingleRight = 2,	  // 0010
		/// <summary>
		/// Single Display mode. Both displays are activated, one after each other.
		/// </summary>
		eSingle		= eSingleLeft | eSingleRight,
		/// <summary>
		/// Double Display mode. Both displays are activated simultaneously.
		/// </summary>
		eDouble		= 4,	// 0100
	}

}
