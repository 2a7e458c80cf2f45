using System.Drawing;

namespace VelmeTro.Imaging
{
    /// <summary>
    ///   Specifies the mode used to place an image on a card.
    /// </summary>
    public enum StretchImageMode
    {
        /// <summary>  The image is stretched to fit the card extents.  </summary>
        Fit = 0x00,
        /// <summary>
        ///   Before the image is placed on the card, it is reduced to fit within the card extents without stretching.
        ///   If it is smaller than the card, it is placed untouched.
        /// </summary>                                  
        CompressOnly = 0x01,
        /// <summary>  The image is scaled to the card extents, as Fit.  </summary>
        Scale = Fit,
    }

    /// <summary>
    ///   Provides functionality associated with how an image is displayed - whether the aspect ratio should be
    ///   preserved, whether it's centered or how it is stretched on the rendering card.
    /// </summary>
    public interface IImageDisplaySettings
    {
        /// <summary> Gets/sets whether image aspect ratio is preserved when the image is displayed. </summary>
        /// <value> <see langword="true" /> if image aspect ratio is preserved, <see langword="false" /> otherwise.</value>
        bool PreserveAspectRatio { get; set; }
        
        /// <summary> Gets/sets whether image content is centered when displayed on the card. </summary>
        /// <value> <see langword="true" /> if image content is centered, <see langword="false" /> otherwise.</value>
        bool CentreImage { get; set; }

        /// <summary>  Gets/sets the area of the image to be displayed.  </summary>
        /// <seealso cref="RectangleF"/>
        /// <remarks>  
        ///   If the source rectangle is less than the image size, then only this part of the image will
        ///   be rendered. Extends to card size if the aspect ratio is preserved. For example, if the
        ///   source rectangle is 100x100 and the card is 150x100, then the extra 50 pixels width will
        ///   be displayed, extending the width of the bottom 100 pixels of the source rectangle.
        /// </remarks>
        RectangleF SourceRect { get; set; }

        /// <summary> Gets/sets the portion of the card within which to display the image. </summary>
        /// <seealso cref="RectangleF"/>
        RectangleF DestinationRect { get; set; }

        /// <summary>  The mode to use when placing the image on the display card. </summary>        
        StretchImageMode StretchMode { get; set; }
    }
}
