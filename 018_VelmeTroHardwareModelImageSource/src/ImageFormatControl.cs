using VelmeTro.Imaging;

namespace VelmeTro.HardwareModel.ImageSource
{
	/// <summary>
	/// Implementation of IImageFormatControl interface. Extends ImageControl with image format control.
	/// </summary>
	internal partial class ImageFormatControl : ImageControl, VelmeTro.Imaging.IImageFormatControl
	{
		/// <summary>
		/// Same native object as the base pointer, kept with its derived type to reach the format
		/// members.
		/// </summary>
		private unsafe ahm.ImageFormatControl* m_pnogcImageFormatControl;

		/// <summary>
		/// The cast to ahm.ImageControl relies on ImageFormatControl deriving from it natively.
		/// </summary>
		internal unsafe ImageFormatControl(ahm.ImageFormatControl* pnogcImageFormatControl) : base((ahm.ImageControl*)pnogcImageFormatControl)
		{
			m_pnogcImageFormatControl = pnogcImageFormatControl;
		}
	}
}
