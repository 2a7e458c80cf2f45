using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using VelmeTro.Framework.SVG;
using VelmeTro.Framework.DisplayEngine;
using VelmeTro.Framework.DisplayEngine.Extensions;

namespace VelmeTro.Framework.DisplayEngine
{
  /// <summary>
  /// Display overlay onto which an SVG graphic may be attached and drawn in scalable vector format
  /// together with the rest of the overlays.
  /// </summary>
  /// <remarks>
  /// See the VelmeTro.Framework.SVG namespace for information about the limitations of the SVG graphics.
  /// </remarks>
  public class SvgOverlay : OverlayItemBase
  {
    /// <summary>
    /// Constructor
    /// </summary>
    public SvgOverlay()
    {
    }

    /// <summary>
    /// Gets or sets the graphic that will be displayed by this overlay.
    /// </summary>
    /// <value>The graphic.</value>
    public SvgGraphic Graphic
    {
      // The lock keeps reads consistent with the setter, which also updates the render state.
      get
      {
        SvgGraphic g;
        lock (this)
        {
          g = theSvgGraphic;
        }
        return (g);
      }
      set
      {
        lock (this)
        {
          theSvgGraphic = value;
          if (theSvgGraphic == null)
          {
            // Clearing the graphic also releases the current bitmap and marks the image invalid.
            SetImage(null);
          }
          else
          {
            renderRequired = true;
          }
          Invalidate();
        }
      }
    }

    /// <summary>
    /// Gets or sets a value indicating whether the receiver overrides the colours contained in its graphic (i.e. uses a specified fixed colour).
    /// </summary>
    /// <value><c>true</c> if [use fixed colour]; otherwise, <c>false</c>.</value>
    public bool UseFixedColour  // Overrides colours contained in SVG graphic with fixed colour
    {
      get
      {
        return (theImageRenderer.UseFixedColour);
      }
      set
      {
        theImageRenderer.UseFixedColour = value;
      }
    }

    /// <summary>
    /// Gets or sets the fixed colour to use when the overlay's colour override is enabled (see UseFixedColour property).
    /// </summary>
    /// <value>The fixed colour.</value>
    public Color FixedColour
    {
      get
      {
        return (theImageRenderer.FixedColour);
      }
      set
      {
        theImageRenderer.FixedColour = value;
      }
    }

    /// <summary>
    /// Gets a copy of the overlay's graphic scaled according to the specified.
    /// </summary>
    /// <param name="imageWidth">The image width.</param>
    /// <param name="imageHeight">The image height.</param>
    /// <param name="targetRect">The target rect.</param>
    /// <returns>System.Drawing.Bitmap.</returns>
    public Bitmap GetScaledBitmap(int imageWidth, int imageHeight, out Rectangle targetRect)
    {
      // Determine the on-screen size of the overlay
      RectangleF r = theImageRenderer.DestinationRect;
      OverlayUtils.TransformRect(DisplayEngine, ref r, CoordinateSystems.DisplayMapped, CoordinateSystems.ModelMapped);

      // r holds fractions of the mapped model area, so these are pixel positions in an image of
      // the given size. For example, r.X 0.25 in a 1000-pixel-wide image gives 250.
      targetRect = new Rectangle((int)(imageWidth * r.X), (int)(imageHeight * r.Y),
        (int)(imageWidth * r.Width), (int)(imageHeight * r.Height));

      Bitmap image = new Bitmap(targetRect.Width, targetRect.Height, PixelFormat.Format32bppArgb);

      // Determine whether only a portion of the image will be visible
      // If yes, we can improve performance by rendering only that portion
      RectangleF s = theImageRenderer.SourceRect;
      if (s == new RectangleF(0.0f, 0.0f, 1.0f, 1.0f))
      {
        // Clear image to transparent
        using (Graphics g = Graphics.FromImage(image))
        {
          g.Clear(Color.FromArgb(0, 0, 0, 0));
          theSvgGraphic.Render(g, true);
        }
      }
      else
      {
        // Choose the image size with respect to the actual image pixel size, in order to avoid down-sampling to a lower target resolution
        int imgTargetWidth = (int)(targetRect.Width / s.Width);
        int imgTargetHeight = (int)(targetRect.Height / s.Height);

        // Create the image covering the whole overlay area while preserving the same X,Y pixel scaling factors applied to the actual image
        using (Bitmap bmp = new Bitmap(imgTargetWidth, imgTargetHeight, PixelFormat.Format32bppArgb))
        {
          // Clear image to transparent
          using (Graphics g = Graphics.FromImage(bmp))
          {
            g.Clear(Color.FromArgb(0, 0, 0, 0));
            theSvgGraphic.Render(g, true);
          }

          // Transfer only the visible region of the high resolution image to the appropriately sized target image.
          // By setting the rect to a negative location and leaving its size, cropping of the image is accomplished.
          RectangleF rect = new RectangleF(s.X * imgTargetWidth, s.Y * imgTargetHeight, targetRect.Width, targetRect.Height);

          // Clear target to transparent
          using (Graphics g = Graphics.FromImage(image))
          {
            g.Clear(Color.FromArgb(0, 0, 0, 0));
            g.DrawImage(bmp, 0, 0, rect, GraphicsUnit.Pixel);
          }
        }
      }

      return (image);
    }

    /// <summary>
    /// Gets or sets a value indicating whether overlay location should be fixed at the centre of the display.
    /// </summary>
    /// <value><c>true</c> if [fix at centre]; otherwise, <c>false</c>.</value>
    public bool FixAtCentre  // Graphic remains centred in display area
    {
      get
      {
        return (fixAtCentre);
      }
      set
      {
        if (fixAtCentre != value)
        {
          fixAtCentre = value;
          Invalidate();
        }
      }
    }


    // Public properties and methods end here

    protected override IDisplayItem[] CreateDisplayItems(out bool wantEvents)
    {
      wantEvents = true;
      theImageRenderer = new StillImageRenderer();
      // The placeholder destination is the centre quarter, in window fractions, until the first
      // render sets real rectangles.
      theImageRenderer.DestinationRect = new RectangleF(0.25f, 0.25f, 0.50f, 0.50f);
      theImageRenderer.PreserveAspectRatio = false; // SVG controls the aspect ratio - it must never be overridden
      return new IDisplayItem[] { theImageRenderer };
    }

    protected override void OnBeginRender(RenderEventArgs e)
    {
      base.OnBeginRender(e);

      if (theSvgGraphic != null)
      {
        Rectangle r = CalculateDisplayRect();
        // A size change requires re-rasterizing. A pure move only repositions the existing bitmap.
        if (renderRequired || theDisplayRect.Size != r.Size)
        {
          RenderSvg();
        }
        else if (theDisplayRect.Location != r.Location)
        {
          SetDisplayRect(r);
        }
      }
    }

    protected override bool OnHitTest(MouseEventArgs e)
    {
      bool hit = false;

      // Ignore hit tests if graphic is invalid (e.g. it is too small)
      if (imageIsValid)
      {
        hit = base.OnHitTest(e);
      }

      return (hit);
    }

    protected override RectangleF OnGetBoundingBox()
    {
      SizeF imageSize = GetSvgGraphicSize();
      // The bounding box is kept as a centre point, so resizing the graphic keeps it centred.
      PointF location = new PointF(theCentreLocation.X - imageSize.Width / 2, theCentreLocation.Y - imageSize.Height / 2);
      return new RectangleF(location, imageSize);
    }

    protected override void OnSetBoundingBox(RectangleF bounds)
    {
      SizeF imageSize = GetSvgGraphicSize();
      theCentreLocation.X = bounds.X + imageSize.Width / 2;
      theCentreLocation.Y = bounds.Y + imageSize.Height / 2;
      SetDisplayRect(CalculateDisplayRect());
    }

    protected override void OnSetRotationAngle(double angle)
    {
      base.OnSetRotationAngle(angle);
      theImageRenderer.RotationAngle = angle;
    }

    // Render the SVG image at an appropriate resolution
    private void RenderSvg()
    {
      lock (this)
      {
        if (this.DisplayEngine != null)
        {
          try
          {
            Rectangle destRect = CalculateDisplayRect();

            // Determine display window size of target area and make sure it is never smaller than target area, i.e. never down-sample
            RectangleF limits = OverlayUtils.GetCoordinateLimits(this.DisplayEngine, this.CoordinateSystem);
            OverlayUtils.TransformRect(this.DisplayEngine, ref limits, this.CoordinateSystem, CoordinateSystems.Display);

            // Limits rect may not be exactly aligned with target area because the transformation may round off calculations
            Rectangle wndRect = Rectangle.Truncate(limits);

            // Because CalculateDisplayRect enforces a minimum of 10 pixels, this check fails only
            // in unusual transforms.
            if (destRect.Width > 0 && destRect.Height > 0)
            {
              // When the whole target fits in the window, it is rendered at full size with the
              // full source rect.
              if (wndRect.Width >= destRect.Width && wndRect.Height >= destRect.Height)
              {
                Bitmap image = new Bitmap(destRect.Width, destRect.Height, PixelFormat.Format32bppArgb);

                using (Graphics g = Graphics.FromImage(image))
                {
                  // Clear image to transparent white
                  g.Clear(Color.FromArgb(0, 0xff, 0xff, 0xff));
                  theSvgGraphic.Render(g, true);
                }

                SetDisplayRect(destRect);
                SetSourceRect(new RectangleF(0.0f, 0.0f, 1.0f, 1.0f));
                SetImage(image);
                imageIsValid = true;
              }
              else // i.e. destRect > window rect
              {
                // "Downsampled" render - foreground overlays will be pixelated

                // Intersection of target rect and window rect = visible on-screen component of the target rect
                Rectangle visRect = Rectangle.Intersect(wndRect, destRect);

                if (!visRect.IsEmpty)
                {
                  // Set new source rect according to the visible on-screen component

                  // This is a fraction of destRect, with respect of img.Size
                  RectangleF newSourceRect = new RectangleF((float)(visRect.X - destRect.X) / destRect.Width,
                                                            (float)(visRect.Y - destRect.Y) / destRect.Height,
                                                            (float)visRect.Width / destRect.Width,
                                                            (float)visRect.Height / destRect.Height);

                  // Image only gets regenerated if a render is required, there is none yet or visRect size changes (e.g. during zooming in/out)
                  if (renderRequired || theImageRenderer.Image == null || newSourceRect.Size != theSourceRect.Size)
                  {
                    int imgWidth = destRect.Width, imgHeight = destRect.Height;

                    // Limit image dimensions to a sensible maximum (anything that is also clipped by the image renderer's screen rect is wasted)
                    if (imgWidth > 2 * visRect.Width)
                    {
                      imgWidth = 2 * visRect.Width;
                    }

                    if (imgHeight > 2 * visRect.Height)
                    {
                      imgHeight = 2 * visRect.Height;
                    }

                    Bitmap dsImage = new Bitmap(imgWidth, imgHeight, PixelFormat.Format32bppArgb);

                    using (Graphics g = Graphics.FromImage(dsImage))
                    {
                      // Clear image to transparent white
                      g.Clear(Color.FromArgb(0, 0xff, 0xff, 0xff));
                      theSvgGraphic.Render(g, true);
                    }

                    SetImage(dsImage);
                  }

                  SetSourceRect(newSourceRect);
                  SetDisplayRect(visRect);
                  imageIsValid = true;
                }
                else
                {
                  SetImage(null);
                }
              }
            }
            else
            {
              SetImage(null);
            }
          }
          catch (Exception)
          {
            // Something went wrong while rendering - ignore (until the next time around at least)
          }
          finally
          {
            // The flag is cleared even on failure, so a failing graphic is not re-rendered every
            // frame unless its size changes.
            renderRequired = false;
          }
        }
      }
    }

    private SizeF GetSvgGraphicSize()
    {
      if (theSvgGraphic != null)
      {
        RectangleF r = theSvgGraphic.Viewport;
        CoordinateSystems coordsys = this.CoordinateSystem;

        // Convert viewport into the the named coordinate system
        switch (theSvgGraphic.ViewportUnits)
        {
          case SvgGraphicLengthUnits.Pixels:
            // A pixel-based viewport cannot be in World units, so Model is used instead.
            if (coordsys == CoordinateSystems.World)
              coordsys = CoordinateSystems.Model;
            break;

          case SvgGraphicLengthUnits.Mm:
            coordsys = CoordinateSystems.World;
            break;

          case SvgGraphicLengthUnits.Relative:
            coordsys = coordsys.ToMapped();
            break;
        }

        OverlayUtils.TransformRect(this.DisplayEngine, ref r, coordsys, this.CoordinateSystem);
        return (r.Size);
      }
      else
      {
        return (new SizeF(0.0f, 0.0f));
      }
    }

    private Rectangle CalculateDisplayRect()
    {
      RectangleF bounds = this.BoundingBox;

      if (fixAtCentre)
      {
        // Display always positions overlay relative to absolute coordinates
        // We need to construct a bounds rect that is centred at the middle of the viewport, using
        // relative coordinates
        float x = 0.5f;
        float y = 0.5f;
        OverlayUtils.TransformPoint(DisplayEngine, ref x, ref y, this.CoordinateSystem.ToAbsolute(), this.CoordinateSystem);
        bounds.X = x - bounds.Width / 2;
        bounds.Y = y - bounds.Height / 2;
      }

      OverlayUtils.TransformRect(DisplayEngine, ref bounds, this.CoordinateSystem, CoordinateSystems.Display);
      Rectangle rect = Rectangle.Round(bounds);

      // The minimum of 10 pixels per side keeps a tiny graphic drawable and hit-testable.
      if (rect.Width < 10)
      {
        rect.Width = 10;
      }

      if (rect.Height < 10)
      {
        rect.Height = 10;
      }

      return (rect);
    }

    private void SetDisplayRect(Rectangle rect)
    {
      theDisplayRect = rect;
      UpdateRendererRects();
    }

    private void SetSourceRect(RectangleF rect)
    {
      theSourceRect = rect;
      UpdateRendererRects();
    }

    private void UpdateRendererRects()
    {
      Control window = GetDisplayWindow();
      if (window != null)
      {
        Rectangle r = window.Bounds;
        RectangleF rect = theDisplayRect;
        // The display rect is converted to fractions of the window bounds, which is the form the
        // renderer expects.
        rect.X /= r.Width;
        rect.Y /= r.Height;
        rect.Width /= r.Width;
        rect.Height /= r.Height;
        theImageRenderer.DestinationRect = rect;
        theImageRenderer.SourceRect = theSourceRect;
      }
    }

    private void SetImage(Image image)
    {
      Image i = theImageRenderer.Image;
      theImageRenderer.Image = image;
      imageIsValid = (image != null);
      // The old image is disposed after the swap, so callers must not keep images passed in here.
      if (i != null) i.Dispose();
    }

    // Private data items begin here
    private StillImageRenderer theImageRenderer = null;
    private SvgGraphic theSvgGraphic = null;
    private bool renderRequired = false;
    private PointF theCentreLocation = new PointF(0.0f, 0.0f);
    private bool fixAtCentre = false;
    private Rectangle theDisplayRect = new Rectangle();
    private RectangleF theSourceRect = new RectangleF(0.0f, 0.0f, 1.0f, 1.0f);
    private bool imageIsValid = false;
  }
}
