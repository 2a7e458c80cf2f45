using System;

namespace VelmeTro.HardwareModel.ImageSource
{
	/// <summary>
	/// Provides row-wise access to the image data of a grabbed image.
	/// </summary>
	public interface IImageReader
	{
		/// <summary>
		/// Returns the header information of the image being read.
		/// </summary>
		VelmeTro.Imaging.IImageInfo GetImageInfo();

		/// <summary>
		/// Returns the index of the current row.
		/// </summary>
		int GetCurrentRow();

		/// <summary>
		/// Reads the given number of rows into the buffer.
		/// </summary>
		/// <param name="nRows">Number of rows to read.</param>
		/// <param name="buffer">Destination buffer.</param>
		/// <param name="bufferSize">Size of the destination buffer.</param>
		void Read(int nRows, IntPtr buffer, int bufferSize);
	}
}
