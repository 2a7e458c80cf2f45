using VelmeTro.Imaging;

namespace VelmeTro.HardwareModel.ImageSource
{
	/// <summary>
	/// Provides ImageSource specific information that can be fetched from a LiveImageStream.
	/// </summary>
	public partial class LiveImageInfo
	{
		/// <summary>
		/// Native live-info pointer, not owned by this wrapper.
		/// </summary>
		private unsafe ahm.LiveImageInfo* m_pnogcLiveImageInfo;
		private ImageControl m_pImageControl;

		internal unsafe LiveImageInfo(ahm.LiveImageInfo* pnogcLiveImageInfo)
		{
			m_pnogcLiveImageInfo = pnogcLiveImageInfo;
			// The control wrapper starts out null until it is needed.
			m_pImageControl = null;
		}
	}
}
