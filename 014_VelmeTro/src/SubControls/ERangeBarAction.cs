namespace VelmeTro.SubControls
{
	/// <summary>
	/// designates a mouse action occurring on a control
	/// </summary>
	public enum ERangeBarAction
	{
		MOUSE_DOWN,
		MOUSE_MOVE,
		MOUSE_UP, 
		MOUSE_WHEEL,
		KEY_DOWN,
		KEY_UP,
		/// <summary>
		/// NONE is 6, not 0; an unset value reads as MOUSE_DOWN.
		/// </summary>
		NONE
	}
}
