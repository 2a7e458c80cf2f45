using System.Drawing;

namespace VelmeTro.Imaging
{
    /// <summary>
    ///    Provides functionality associated with applying colour thresholding to an image.
    /// </summary>
    public interface IImageColourThresholding
    {
        /// <summary>
        ///   Gets/sets the upper colour threshold value. The colours of any pixels in the
        ///   image whose squared Euclidean distance to the upper colour threshold are less than
        ///   the upper colour threshold level(squared) are replaced with the upper colour threshold colour.
        /// </summary>
        byte UpperColourThresholdLevel { get; set; }

        /// <summary>
        ///   Gets/sets the upper colour threshold colour. The colours of any pixels in the
        ///   image whose squared Euclidean distance to the upper colour threshold are less than
        ///   the upper colour threshold level(squared) are replaced with the upper colour threshold colour.
        /// </summary>
        Color UpperColourThresholdColour { get; set; }

        /// <summary>
        ///   Gets/sets the lower colour threshold value. The colours of any pixels in the image
        ///   whose squared Euclidean distance to the lower colour threshold are less than
        ///   the lower colour threshold level(squared) are replaced with the lower colour threshold colour.
        /// </summary>
        byte LowerColourThresholdLevel { get; set; }

        /// <summary>
        ///   Gets/sets the lower colour threshold colour. The colours of any pixels in the image
        ///   whose squared Euclidean distance to the lower colour threshold are less than
        ///   the lower colour threshold level(squared) are replaced with the lower colour threshold colour.
        /// </summary>
        Color LowerColourThresholdColour { get; set; }

        /// <summary>
        ///   Gets/sets whether colour thresholding should be applied when the image is rendered.
        ///   The default setting is false.
        /// </summary>
        bool ApplyColourThresholds { get; set; }
    }
}
