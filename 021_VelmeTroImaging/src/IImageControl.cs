namespace VelmeTro.Imaging
{
    /// <summary>
    ///  Base interface providing behaviour and information for all image control
    ///  interfaces used with an image stream.
    /// </summary>
    public interface IImageControl
    {
        /// <summary>
        /// Returns the control mode.
        /// </summary>
        /// <returns>The control mode, or <see cref="ImageControlMode.IMAGE_CONTROL_GENERIC" /> if unsuccessful.</returns>
        int GetControlMode();

        /// <summary>
        /// Retrieves a managed interface that provides meta-data about the image the image stream is about to deliver.
        /// </summary>
        /// <returns>
        /// If successful, returns an adapter interface for obtaining information about the image.<br />
        /// If unsuccessful, returns <see langword="null" />.
        /// </returns>
        IImageInfo GetImageInfo();
    }
}
