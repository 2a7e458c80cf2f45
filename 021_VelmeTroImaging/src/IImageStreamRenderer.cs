namespace VelmeTro.Imaging
{
    /// <summary>
    ///  Provides functionality to connect an image stream to a renderer and display the images
    ///  transmitted over a stream.
    /// </summary>
    public interface IImageStreamRenderer : IImageRenderer
    {
        /// <summary>
        ///   Connects the specified image stream to the renderer and updates the rendering card
        ///   with the images captured on the stream.
        /// </summary>
        /// <param name="stream"> The image stream to connect to (may be <see langword="null" />). </param>
        void SetInputStream(IImageStream stream);

        /// <summary>
        ///   Determines whether the specified image stream can be rendered on this image
        ///   stream renderer.
        ///   A typical reason for returning false is that the image stream
        ///   recognises raw data which the renderer cannot process, or an unsupported image type.
        /// </summary>
        /// <param name="stream">The image stream to check.</param>
        /// <returns>If the stream can be rendered, returns <see langword="true" />, otherwise <see langword="false" />.</returns>
        bool CanRenderStream(IImageStream stream);

        /// <summary>
        ///   Returns the number of frames per second for which this renderer has been configured.
        /// </summary>
        double FrameRate { get; }

        /// <summary> Gets/sets whether rendering is enabled. </summary>
        /// <value>
        ///    When rendering is disabled, the image processing is still performed, but
        ///    the image is simply not shown, for faster processing.
        /// </value>
        bool RenderingEnabled { get; set; }
    }
}
