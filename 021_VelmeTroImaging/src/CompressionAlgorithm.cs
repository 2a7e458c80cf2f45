namespace VelmeTro.Imaging
{
    /// <summary>
    ///    Specifies the type of frame compression used when re-encoding a movie file.
    /// </summary>
    public enum CompressionAlgorithm
    {
        /// <summary> No compression. </summary>
        None = 0,

        /// <summary> MJPEG compression. </summary>
        MJPEG
    }
}
