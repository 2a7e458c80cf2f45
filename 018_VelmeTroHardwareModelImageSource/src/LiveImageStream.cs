using VelmeTro.Imaging;
using VelmeTro.HardwareModel.InteropServices;
using VelmeTro.Numerics;
using VelmeTro.DataStorage;
using VelmeTro.Logging;

namespace VelmeTro.HardwareModel.ImageSource
{
	/// <summary>
	/// Represents an active LiveImageStream from an ImageGrabber C++ object.
	/// </summary> 
	/// <seealso cref="VelmeTro.HardwareModel.ImageSource.BasicImageStream"/>
	public partial class LiveImageStream: BasicImageStream
	{
		/// <summary>
		/// Native live streams below interface version 2 are rejected; higher versions are allowed.
		/// </summary>
		internal const int  MinInterfaceVersion = 2;
		internal const bool ExactVersionMatch   = false;

		private unsafe ahm.LiveImageStream*  m_pnogcLiveImageStream;
	}
}
