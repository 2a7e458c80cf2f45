using System.Drawing;

namespace VelmeTro.Imaging
{
    /// <summary>
    ///  Provides functionality to render images which have been captured.
    /// </summary>
    public interface IImageRenderer
    {
        /// <summary>
        ///  Retrieves the native representation of the current image held in the renderer.
        /// </summary>
        /// <returns>A representation of the current image held in this renderer.</returns>
        Image GetCurrentImage();

        /// <summary> Gets the dimensions of the current image held in this renderer. </summary>
        /// <seealso cref="Size"/>
        Size ImageSize { get; }
    }
}
