/*
 * Managed wrapper holding a pointer to a native ahm.FocusScore object.
 */
using VelmeTro.Imaging;

namespace VelmeTro.HardwareModel.ImageSource
{
	/// <summary>
	/// Summary description for FocusScore.
	/// </summary>
	public partial class FocusScore
	{
		private unsafe ahm.FocusScore* m_pnogcFocusScore;
		/// <summary>
		/// Internal constructor; the pointer is stored unchecked.
		/// </summary>
		internal unsafe FocusScore(ahm.FocusScore* pnogcFocusScore)
		{
			m_pnogcFocusScore = pnogcFocusScore;
		}
	}
}
