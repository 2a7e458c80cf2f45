using System;

namespace VelmeTro.GUI
{
	/// <summary>
	/// The enumaration of the visible styles
	/// </summary>
	public enum VisualStyles
	{
		/// <summary>
		/// Base style
		/// </summary>
		BaseStyle, 
		/// <summary>
		/// Office XP style
		/// </summary>
		XPStyle, 
		/// <summary>
		/// Windows 98 style
		/// </summary>
		Win98Style,
		/// <summary>
		/// Double dotted frame
		/// </summary>
		DoubleDotsStyle,
		/// <summary>
		/// Dotted line style
		/// </summary>
		LinesStyle,
		Mozilla = BaseStyle,
		Encarta = XPStyle
	}
}
