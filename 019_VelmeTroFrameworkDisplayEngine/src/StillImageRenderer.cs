using System.Drawing;
using System.Windows.Forms;
using Microsoft.DirectX.Direct3D;

namespace VelmeTro.Framework.DisplayEngine
{
  /// <summary>
  /// Class StillImageRenderer.
  /// </summary>
  public class StillImageRenderer : ImageRendererBase
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="StillImageRenderer"/> class.
    /// </summary>
    public StillImageRenderer()
    {
    }

    /// <summary>
    /// Gets or sets the image.
    /// </summary>
    /// <value>The image.</value>
    public virtual Image Image
    {
      // Returns null if the stored image is not a System.Drawing.Image.
      get
      {
        return GetImageDirect() as Image;
      }
      set
      {
        SetImage(value);
      }
    }
  }
}
