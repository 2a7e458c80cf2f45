namespace VelmeTro.Imaging
{
    /// <summary>
    ///   Provides functionality to retrieve specific information about individual channels of
    ///   an image that has been captured.
    /// </summary>
    public interface IImageChannelInfo
    {
        /// <summary>
        ///   Obtains the data type of the image channel.
        /// </summary>
        /// <returns>The data type of the image channel.</returns>
        /// <seealso cref="ImageChannelType" />
        int GetDataType();

        /// <summary>
        ///   Obtains the offset in bytes from the start of the image data to the start of this image channel's data.
        /// </summary>
        /// <returns>
        ///    The offset in bytes from the start of the image data to the start of this image channel's data.
        /// </returns>
        int GetChannelStartOffset();

        /// <summary>
        ///   Obtains the bit depth for the image channel.
        /// </summary>
        /// <returns>
        ///   An integer representing the bit depth for the image channel.
        /// </returns>
        int GetBitDepth();

        /// <summary>
        ///   Obtains the indexing offset of the first pixel of data on the first line of the image channel.
        /// </summary>
        /// <returns>The indexing offset of the first pixel of data on the first line of the image channel.</returns>
        int GetDataOffset();

        /// <summary>
        ///   Gets the number of bytes after this channel's pixel value in the array which represents the next pixel's value.
        /// </summary>
        /// <returns>
        ///    The number of bytes after this channel's pixel value in the array which represents the next pixel's value.
        /// </returns>
        int GetPixelIncrement();

        /// <summary>
        ///   Gets the number of bytes after this channel's pixel value in the array which represents the pixel on the same
        ///   column of the next row.
        /// </summary>
        /// <returns>
        ///  The number of bytes after this channel's pixel value in the array which represents the pixel on the same
        ///  column of the next row.
        /// </returns>
        /// <seealso cref="GetPixelIncrement" />
        int GetRowIncrement();
    }
}
