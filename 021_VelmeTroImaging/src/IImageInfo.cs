namespace VelmeTro.Imaging
{
    /// <summary>
    ///    Adapter interface providing imaging functionality.
    /// </summary>
    /// <remarks>
    ///    Supports various image data encodings such as mono and bit image data, enabling efficient low level
    ///    image processing. A generic image interface is fully serialisation-capable.
    ///    Pixel data is not stored internally as one interleaved block of memory but as single, standalone arrays; therefore,
    ///    always use <see cref="IImageInfo" /> for an actual image info.
    /// </remarks>
    public interface IImageInfo
    {
        /// <summary>
        ///    Obtains the type of the image for which this image info object is valid.
        /// </summary>
        /// <returns>The type of the image for which this image info object is valid.</returns>
        /// <seealso cref="ImageType" />
        int GetType();

        /// <summary>
        ///    Obtains the width of the image for which this image info object is valid.
        /// </summary>
        /// <returns>An integer representing the width in pixels of the image for which this image info object is valid.</returns>
        int GetWidth();

        /// <summary>
        ///    Obtains the height of the image for which this image info object is valid.
        /// </summary>
        /// <returns>
        ///    An integer representing the height of the image in pixels of the image for which this image
        ///    info object is valid.
        /// </returns>
        int GetHeight();

        /// <summary>
        ///   Obtains the number of channels in the image.
        /// </summary>
        /// <returns>The number of image channels present in this image.</returns>
        /// <remarks>
        ///   Channels contain content-based "slices" of image data (for example, a channel for each colour component).
        /// </remarks>
        int GetNumChannels();

        /// <summary>Obtains channel-specific information about an image.</summary>
        /// <returns>The channel-specific information, or <see langword="null" /> if unsuccessful.</returns>
        /// <param name="channel">
        ///    The zero-based index of the channel for which information is required.
        /// </param>
        /// <seealso cref="IImageChannelInfo" />
        IImageChannelInfo GetImageChannelInfo(int channel);

        /// <summary>
        ///    Retrieves the total size of the image data contained in this image.
        /// </summary>
        /// <returns>The size in bytes of the image data within the image.</returns>
        int GetDataSize();
    }
}
