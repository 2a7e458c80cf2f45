namespace VelmeTro.GUI
{
	/// <summary>
	/// Summary description for EnumKnobDesign.
	/// </summary>
	public enum KnobDesign
	{
		/// <summary>
		/// Gray is 0, so an unset knob design means Gray.
		/// </summary>
		Gray,
		Black,
		Bauhaus = Gray
	}
}
