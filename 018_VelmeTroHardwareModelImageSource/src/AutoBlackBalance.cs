/*
 * Managed wrapper that holds a pointer to a native ahm.AutoBlackBalance object.
 */
using VelmeTro.Imaging;

namespace VelmeTro.HardwareModel.ImageSource
{
	/// <summary>
	/// Summary description for AutoBlackBalance.
	/// </summary>
	public partial class AutoBlackBalance
	{
		private unsafe ahm.AutoBlackBalance* m_pnogcAutoBlackBalance;
        /// <summary>
        /// Internal, so only this assembly creates it; the pointer is stored as given, without a
        /// null check.
        /// </summary>
        internal unsafe AutoBlackBalance(ahm.AutoBlackBalance* pnogcAutoBlackBalance)
		{
            m_pnogcAutoBlackBalance = pnogcAutoBlackBalance;
		}
	}
}
