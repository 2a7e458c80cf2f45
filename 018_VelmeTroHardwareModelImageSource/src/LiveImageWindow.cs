using System;
using VelmeTro.Imaging;

namespace VelmeTro.HardwareModel.ImageSource
{
	/// <summary>
	/// Provides access to the window in image coords which is used for the 
	/// histogram calculation for autobrightness and autocontrast.
	/// </summary>
	public partial class LiveImageWindow
	{
		/// <summary>
		/// Native window pointer, not owned by this wrapper.
		/// </summary>
		private unsafe ahm.LiveImageWindow* m_pnogcLiveImageWindow;
		private ImageControl m_pImageControl;

		internal unsafe LiveImageWindow(ahm.LiveImageWindow* pnogcLiveImageWindow)
		{
			m_pnogcLiveImageWindow = pnogcLiveImageWindow;
			// The control wrapper starts out null and is filled in lazily.
			m_pImageControl = null;
		}

		public int[] getHistogram(double left, double top, double right, double bottom)
		{
			// Histogram access always throws, whatever rectangle is passed.
			throw new NotSupportedException();
		}
	}
}
