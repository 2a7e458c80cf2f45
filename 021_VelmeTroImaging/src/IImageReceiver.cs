namespace VelmeTro.Imaging
{
    /// <summary>
    ///    Acts as a container that provides functionality to receive notification that a new image
    ///    has become available (typically from an image stream).
    /// </summary>
    public interface IImageReceiver
    {
        /// <summary>
        ///    Passes a new image to an image receiver object.
        /// </summary>
        /// <param name="image"> The encapsulated image data block of the new image. </param>
        void NewImage(IImage image);
    }
}
