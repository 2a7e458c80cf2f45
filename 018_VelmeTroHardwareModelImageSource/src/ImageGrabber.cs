using System;
using VelmeTro.Imaging;
using VelmeTro.HardwareModel.InteropServices;
using VelmeTro.HardwareModel.ImageSource.InteropServices;
using VelmeTro.Numerics;

namespace VelmeTro.HardwareModel.ImageSource
{
	/// <summary>
	/// Provides functions for grabbing images.
	/// </summary>
	public partial class ImageGrabber
	{
		/// <summary>
		/// Native grabbers that report an interface version below 3 are not accepted; a newer
		/// version is allowed, since an exact match is not required.
		/// </summary>
		internal const int  MinInterfaceVersion = 3;
		internal const bool ExactVersionMatch   = false;

		/// <summary>
		/// Progress events need interface version 4 or higher and the readout callback needs
		/// version 5 or higher; with version 4, for example, only progress events are reported.
		/// </summary>
		private const int   AcquisitionCallbacksMinInterfaceVersion = 4;
		private const int   ReadoutCallbackMinInterfaceVersion = 5;

		private unsafe ahm.ImageGrabber*    m_pnogcImageGrabber;
		private ImageControl      m_pImageControl;
		private int               m_interfaceVersion;

		internal unsafe ImageGrabber(ahm.ImageGrabber* pnogcImageGrabber, int interfaceVersion)
		{
			m_pnogcImageGrabber	= pnogcImageGrabber;
			// The control wrapper starts out null and is only created on demand.
			m_pImageControl		= null;
					
			// save interface version
			m_interfaceVersion	= interfaceVersion;
		}

   		/// <summary>
		/// Grabs an image.
		/// </summary>
		/// <returns>the grabbed image</returns>
        public VelmeTro.Imaging.IImage GrabImage()
        {
            // A null argument selects the default grab behaviour of the overload.
            return GrabImage(null);
        }

		#region Properties
		/// <summary>
		/// Returns true if Progress events are enabled for this ImageGrabber, false otherwise.
		/// </summary>
		public bool AreProgressEventsSupported
		{
			// Support is worked out from the version given at construction, not by asking the
			// device.
			get { return m_interfaceVersion >= AcquisitionCallbacksMinInterfaceVersion; }
		}
		/// <summary>
		/// Returns true if a ImageReadoutCallback is supported for this ImageGrabber, false otherwise.
		/// If true it will be called instead of the ImageAcquisitionEventId.IAEV_DATA_TRANSFERRED event.
		/// </summary>
		public bool IsReadoutCallbackSupported
		{
			get { return m_interfaceVersion >= ReadoutCallbackMinInterfaceVersion; }
		}
		#endregion
	}
}
