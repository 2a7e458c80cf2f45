using VelmeTro.Imaging;

namespace VelmeTro.HardwareModel.ImageSource
{
	/// <summary>
	/// Implementation of IImageControl interface. Controls the C++ ImageControl object.
	/// </summary>
	internal partial class ImageControl : VelmeTro.Imaging.IImageControl
	{
		/// <summary>
		/// Native control pointer, not owned; it must stay valid for the lifetime of this wrapper.
		/// </summary>
		private unsafe ahm.ImageControl* m_pnogcImageControl;

		internal unsafe ImageControl(ahm.ImageControl* pnogcImageControl)
		{
			m_pnogcImageControl = pnogcImageControl;
		}
	}
}
