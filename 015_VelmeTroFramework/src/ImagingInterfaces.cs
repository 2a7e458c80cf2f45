using System.Drawing;

namespace ImagingInterfaces
{
    /// <summary>
    /// A source of the displayed image whose capture geometry the stage and stand use to work out
    /// the field of view (implemented by CameraHWModel).
    /// </summary>
    public interface IDisplaySource
    {
        bool InitialiseImageSource();

        bool HasCamera { get; }

        SizeF CapturePixelSize { get; }

        int CaptureXResolution { get; }

        int CaptureYResolution { get; }
    }
}
