/*
 * Managed wrapper that keeps a pointer to a native ahm.AutoColourCalibration object for later
 * calls.
 */
using VelmeTro.Imaging;

namespace VelmeTro.HardwareModel.ImageSource
{
	/// <summary>
	/// Summary description for AutoColourCalibration.
	/// </summary>
	public partial class AutoColourCalibration
	{
		private unsafe ahm.AutoColourCalibration* m_pnogcAutoColourCalibration;
		/// <summary>
		/// Only code in this assembly can construct it; the pointer is kept exactly as passed in.
		/// </summary>
		internal unsafe AutoColourCalibration(ahm.AutoColourCalibration* pnogcAutoColourCalibration)
		{
			m_pnogcAutoColourCalibration = pnogcAutoColourCalibration;
		}
	}
}
