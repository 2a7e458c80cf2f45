namespace VelmeTro.Imaging
{
    /// <summary>
    ///    Provides an interface to obtain images from an image stream such as a
    ///    <i>HyperCam</i> video camera.
    /// </summary>
    public interface IImageStream
    {
        /// <summary>
        ///    Retrieves an image control object which can be used to change the
        ///    behaviour and function of the image stream.
        /// </summary>
        /// <returns>
        /// <para>
        ///    An image control object for the image stream, otherwise <see langword="null" />.
        /// </para>
        /// <para>
        ///    This object may be cast to an image control
        ///    sub-type via <b>QueryInterface</b> to support more specific control
        ///    of the output stream.
        /// </para>
        /// </returns>
        IImageControl GetImageControl();

        /// <summary>
        ///    Commences transmission of the stream.
        /// </summary>
        void StartStream();

        /// <summary>
        ///    Terminates transmission of the stream.
        /// </summary>
        void StopStream();

        /// <summary>
        ///    Indicates whether the image stream is currently open and transmitting.
        /// </summary>
        /// <returns>
        ///    <see langword="true" /> if the image stream is currently open and transmitting;
        ///    otherwise, <see langword="false" />.
        /// </returns>
        bool IsStreamRunning();
    }

}
