namespace VelmeTro.SubControls
{
	/// <summary>Which corners of a toolbar button are rounded.</summary>
	public enum ToolBarBtnBorder
	{
		Round,
		Rectangle,
		LeftRound,
		RightRound,
		TopRound,
		BottomRound,
		TopLeftRound,
		TopRightRound,
		BottomLeftRound,
		BottomRightRound
	}

	/// <summary>How a toolbar button reacts to clicks. Button and RoundedCorner behave as PushButton (the corners come from ToolBarBtnBorder).</summary>
	public enum ToolBarBtnStyle
	{
		PushButton,
		ToggleButton,
		TriStateButton,
		Button = PushButton,
		RoundedCorner = PushButton
	}

	/// <summary>Size of toolbar buttons. Normal is the Regular size.</summary>
	public enum ToolBarBtnSize
	{
		Mini,
		Small,
		Regular,
		Middle,
		Normal = Regular
	}
}
