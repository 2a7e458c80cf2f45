using System.Drawing;

namespace VelmeTro.Framework.StageViewer
{
    /// <summary>
    /// Converts stage positions (microns) to pixel positions of the stage display; the scan
    /// patterns draw through it.
    /// </summary>
    public interface IPositionConverter
    {
        RectangleF ConvertStagePosToPixelPos(RectangleF rect);
        RectangleF[] ConvertStagePosToPixelPos(RectangleF[] rectArray);
    }
}
