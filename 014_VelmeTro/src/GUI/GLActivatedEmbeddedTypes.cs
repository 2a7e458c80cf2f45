namespace VelmeTro.GUI
{
	/// <summary>
	/// Specifies all possible types, which can be activated in a GridListView
	/// </summary>
	public enum GLActivatedEmbeddedTypes
	{
		/// <summary>
		/// None is 0; later members take implicit values in declaration order.
		/// </summary>
		None,
		UserType,
		TextBox,
		ComboBox,
		DateTimePicker,
		CheckBox,
		eRALVONOTextBox
	}

}
