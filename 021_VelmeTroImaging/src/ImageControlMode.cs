namespace VelmeTro.Imaging
{
    /// <summary>
    ///    Specifies the control mode that an image control adapter interface exposes.
    /// </summary>
    public enum ImageControlMode
    {
        /// <summary>
        ///    Generic control mode, exposing base level control over the image stream.
        /// </summary>
        IMAGE_CONTROL_GENERIC = 0x00,          // Generic control mode

        /// <summary>
        ///    Enables setting and retrieval of the current image capture format.
        /// </summary>
        IMAGE_CONTROL_FORMAT_ID               // Image format control mode
    }
}
