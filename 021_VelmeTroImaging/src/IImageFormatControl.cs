namespace VelmeTro.Imaging
{
    /// <summary>
    ///    Provides functionality to control and determine the resolution
    ///    setting of a camera.
    /// </summary>
    public interface IImageFormatControl : IImageControl
    {
        /// <summary>
        ///    Obtains the number of formats that an image stream supports.
        /// </summary>
        /// <returns>
        ///    An integer specifying the number of different formats supported by an image stream.<br />
        ///    If an error occurs, zero is returned.
        /// </returns>
        int GetNumFormats();

        /// <summary>
        ///    Obtains the valid image capture formats that an image stream is able to support.
        /// </summary>
        /// <param name="index"> The zero-based index of the required format. </param>
        /// <returns>An integer representing the required format identifier (corresponding to the index specified).</returns>
        int GetFormatID(int index);

        /// <summary>
        ///    Specifies an input capture format to which a camera should be set.
        /// </summary>
        /// <param name="formatId">
        ///    An identifier of a valid input resolution that is different from the current camera setting.
        /// </param>
        void SetFormat(int formatId);

        /// <summary>
        ///   Gets the current image stream format.
        /// </summary>
        /// <returns>An integer representing the current image stream format.</returns>
        int GetFormat();

        /// <summary>
        ///    Retrieves an identifier of a valid input resolution that is different from the current camera setting.
        /// </summary>
        /// <param name="formatId"> The input format identifier. </param>
        /// <returns>
        ///    A <see langword="string" /> literal specifying a camera format.<br />
        ///    A <see langword="null" /> value is returned if an error occurs.
        /// </returns>
        string GetFormatDescription(int formatId);
    }
}
