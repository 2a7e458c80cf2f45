using System;
using VelmeTro.Logging;
using VelmeTro.Imaging;

namespace VelmeTro.HardwareModel.ImageSource
{
	/// <summary>
	/// Provides access to underlying AHM C++ implementation.
	/// </summary>
	public interface IAhmImageStream
	{
		/// <summary>
		/// Accessor to underlying AHM C++ implementation.
		/// </summary>
		/// <returns>a pointer to a AHM C++ implementation.</returns>
		IntPtr GetInnerStream();
	}
}
