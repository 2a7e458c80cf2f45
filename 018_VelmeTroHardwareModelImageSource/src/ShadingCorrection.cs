/*
 * Managed wrapper holding a pointer to a native ahm.ShadingCorrection object.
 */
using VelmeTro.Imaging;

namespace VelmeTro.HardwareModel.ImageSource
{
	/// <summary>
	/// Summary description for ShadingCorrection.
	/// </summary>
	public partial class ShadingCorrection
	{
		private unsafe ahm.ShadingCorrection* m_pnogcShadingCorrection;
		/// <summary>
		/// Internal constructor; the pointer is kept exactly as passed, without checks.
		/// </summary>
		internal unsafe ShadingCorrection(ahm.ShadingCorrection* pnogcShadingCorrection)
		{
			m_pnogcShadingCorrection = pnogcShadingCorrection;
		}
	}
}
