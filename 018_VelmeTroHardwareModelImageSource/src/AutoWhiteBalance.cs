/*
 * Managed wrapper that holds a pointer to a native ahm.AutoWhiteBalance object.
 */
using VelmeTro.Imaging;

namespace VelmeTro.HardwareModel.ImageSource
{
	/// <summary>
	/// Summary description for AutoWhiteBalance.
	/// </summary>
	public partial class AutoWhiteBalance
	{
		private unsafe ahm.AutoWhiteBalance* m_pnogcAutoWhiteBalance;
		/// <summary>
		/// Internal constructor; the given pointer is stored without any null check.
		/// </summary>
		internal unsafe AutoWhiteBalance(ahm.AutoWhiteBalance* pnogcAutoWhiteBalance)
		{
			m_pnogcAutoWhiteBalance = pnogcAutoWhiteBalance;
		}
	}
}
