/*
 * Managed wrapper that keeps a pointer to a native ahm.ColourCalibration object.
 */
using VelmeTro.Imaging;

namespace VelmeTro.HardwareModel.ImageSource
{
	/// <summary>
	/// Summary description for ColourCalibration.
	/// </summary>
	public partial class ColourCalibration
	{
	    private unsafe ahm.ColourCalibration* m_pnogcColourCalibration;
		/// <summary>
		/// Internal, so only this assembly creates instances; the pointer is stored as given.
		/// </summary>
		internal unsafe ColourCalibration(ahm.ColourCalibration* pnogcColourCalibration)
		{
            m_pnogcColourCalibration = pnogcColourCalibration;
		}
	}
}
