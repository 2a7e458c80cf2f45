using VelmeTro.Framework;
using VelmeTro.Framework.AutoFocusing.Dlg;

namespace VelmeTro.Framework.AutoFocusing
{
	/// <summary>
	/// Interface between AutoFocus UI and AutoFocus implementation.
	/// </summary>
	public interface IAutoFocusSetup
	{
		/// <summary>
		/// Setup object. Displayed in UI to allow the user to change its settings.
		/// </summary>
		AutoFocusSetupBase Setup { get; set; }
	}
}
