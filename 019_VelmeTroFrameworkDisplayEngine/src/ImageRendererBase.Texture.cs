namespace VelmeTro.Framework.DisplayEngine
{
  using System.Drawing;
  using System.Drawing.Imaging;
  using Microsoft.DirectX.Direct3D;

  public partial class ImageRendererBase
  {
    /// <summary>
    /// Copies the displayed region (the source rectangle) of a changed bitmap, or of one whose display settings changed,
    /// into the back texture, sub-sampled to the texture's size, with the fixed colour and the colour thresholds applied
    /// when they are enabled, and makes that texture the front one.
    /// </summary>
    protected virtual void CopyImageToTexture(Bitmap image)
    {
      if (!this.ImageHasChanged && !this.SettingsHaveChanged && this.FrontTexture != null)
      {
        return;
      }
      Rectangle region = this.GetImageDisplayRegion();
      this.CheckImageBuffers(region.Size);
      Texture texture = this.BackTexture;
      if (texture == null)
      {
        return;
      }
      Bitmap source = (this.UseFixedColour || this.ApplyColourThresholds) ? this.Recolour(image) : image;
      Rectangle target = new Rectangle(0, 0, (int)(region.Width / this.ImageSubSamplingX), (int)(region.Height / this.ImageSubSamplingY));
      using (Surface surface = texture.GetSurfaceLevel(0))
      using (Graphics g = surface.GetGraphics())
      {
        g.CompositingMode = System.Drawing.Drawing2D.CompositingMode.SourceCopy;
        g.DrawImage(source, target, region.X, region.Y, region.Width, region.Height, GraphicsUnit.Pixel);
        surface.ReleaseGraphics();
      }
      if (source != image)
      {
        source.Dispose();
      }
      this.SwapTextureBuffers();
      this.ImageHasChanged = false;
      this.SettingsHaveChanged = false;
    }

    /// <summary>
    /// A copy of the image where every visible pixel takes the fixed colour, or where a pixel with a channel at or above
    /// the upper threshold level takes the upper colour and one with all channels at or below the lower level the lower.
    /// </summary>
    private unsafe Bitmap Recolour(Bitmap image)
    {
      Bitmap copy = new Bitmap(image.Width, image.Height, PixelFormat.Format32bppArgb);
      using (Graphics g = Graphics.FromImage(copy))
      {
        g.DrawImage(image, new Rectangle(0, 0, image.Width, image.Height), 0, 0, image.Width, image.Height, GraphicsUnit.Pixel);
      }
      BitmapData data = copy.LockBits(new Rectangle(0, 0, copy.Width, copy.Height), ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);
      try
      {
        int fixedRgb = this.FixedColour.ToArgb() & 0xffffff;
        int upper = this.UpperColourThresholdColour.ToArgb() & 0xffffff;
        int lower = this.LowerColourThresholdColour.ToArgb() & 0xffffff;
        for (int y = 0; y < data.Height; y++)
        {
          int* row = (int*)((byte*)data.Scan0 + y * data.Stride);
          for (int x = 0; x < data.Width; x++)
          {
            int argb = row[x];
            int alpha = argb & unchecked((int)0xff000000);
            if (this.UseFixedColour)
            {
              row[x] = alpha | fixedRgb;
              continue;
            }
            int r = (argb >> 16) & 0xff, g = (argb >> 8) & 0xff, b = argb & 0xff;
            if (r >= this.UpperColourThresholdLevel || g >= this.UpperColourThresholdLevel || b >= this.UpperColourThresholdLevel)
            {
              row[x] = alpha | upper;
            }
            else if (r <= this.LowerColourThresholdLevel && g <= this.LowerColourThresholdLevel && b <= this.LowerColourThresholdLevel)
            {
              row[x] = alpha | lower;
            }
          }
        }
      }
      finally
      {
        copy.UnlockBits(data);
      }
      return copy;
    }
  }
}
