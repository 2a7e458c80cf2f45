namespace VelmeTro.Imaging
{
    /// <summary>
    ///  Provides functionality associated with scaling images to show meaningful measurements.
    /// </summary>
    public interface IImageDisplayCalibration
    {
        /// <summary>
        ///  Sets the size of a pixel in the x and y dimensions.
        /// </summary>
        /// <param name="xSize"> Size of the pixel in the x dimension. </param>
        /// <param name="ySize"> Size of the pixel in the y dimension. </param>
        void SetPixelSize(double xSize, double ySize);

        /// <summary>
        ///  Gets the size of a pixel in the x and y dimensions.
        /// </summary>
        /// <param name="xSize">Size of the pixel in the x dimension.</param>
        /// <param name="ySize">Size of the pixel in the y dimension.</param>
        void GetPixelSize(out double xSize, out double ySize);
    }
}
