using System;

namespace VelmeTro.GUI
{
	/// <summary>
	/// Flags, which determine how the items of a gallery can be selected
	/// </summary>
	public enum EnumGallerySelectionMode
	{
		/// <summary>
		/// MultiSelect is 0, so an unset field means MultiSelect.
		/// </summary>
		MultiSelect				= 0,
		None						= 1,
		SingleSelect				= 2,
		Single = SingleSelect
	}
}
