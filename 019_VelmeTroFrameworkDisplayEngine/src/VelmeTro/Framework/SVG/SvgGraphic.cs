using System;
using System.Drawing;

#pragma warning disable 1591

namespace VelmeTro.Framework.SVG
{
  /// <summary>
  ///     Public exception type for the <see cref="SvgGraphic"/> class.
  /// </summary>
  public class SvgGraphicException : ApplicationException
  {
    /// <summary>
    ///     Constructor.
    /// </summary>
    internal SvgGraphicException(string message)
        : base(message)
    {
    }

    /// <summary>
    ///     Constructor.
    /// </summary>
    internal SvgGraphicException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
  }

  /// <summary>
  /// Represents a Scalable Vector Graphics (SVG) vector graphic.
  /// </summary>
  public class SvgGraphic
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="SvgGraphic"/> class.
    /// </summary>
    public SvgGraphic()
    {
      // The document must exist before the renderer, because CreateSvgGdiRenderer attaches itself
      // to theDoc.Window.
      CreateSvgDoc();
      CreateSvgGdiRenderer();
    }

    /// <summary>
    /// Load the SVG graphic from a specified file
    /// </summary>
    /// <param name="filename">name of file to load</param>
    public SvgGraphic(string filename) : this()
    {
      LoadFile(filename);
    }

    /// <summary>
    /// Load an SVG graphic from a specified file.
    /// </summary>
    /// <param name="filename">The file containing the SVG graphic.</param>
    public void LoadFile(string filename)
    {
      if (filename == null)
      {
        throw new ArgumentNullException("filename");
      }

      try
      {
        theDoc.Load(filename);
      }
      catch (Exception e)
      {
        // The localized message is a format string taking the file name as its argument.
        string s = LoadString("errLoadingSvgFile");
        throw new SvgGraphicException(string.Format(s, filename), e);
      }

      Exception ex;
      // A document that loads but has no root element or unsupported units is still rejected.
      if (!IsValidDocument(theDoc, out ex))
      {
        string s = LoadString("errInvalidSvgFile");
        throw new SvgGraphicException(string.Format(s, filename), ex);
      }
    }

    /// <summary>
    /// Load an SVG graphic from an XML string.
    /// </summary>
    /// <param name="xml">The XML string containing the SVG graphic.</param>
    public void LoadXml(string xml)
    {
      if (xml == null)
      {
        throw new ArgumentNullException("xml");
      }

      try
      {
        theDoc.LoadXml(xml);
      }
      catch (Exception e)
      {
        throw new SvgGraphicException(LoadString("errLoadingSvgString"), e);
      }

      Exception ex;
      if (!IsValidDocument(theDoc, out ex))
        throw ex;
    }

    public string GetXml()
    {
      return (theDoc.DocumentElement.OuterXml);
    }

    /// <summary>
    /// Gets the path/filename of this graphic.
    /// </summary>
    /// <value>The filename.</value>
    public string FileName
    {
      get
      {
        return (theDoc.Window.Src);
      }
    }

    /// <summary>
    /// Determines whether a file has valid SVG markup.
    /// </summary>
    /// <param name="filename">The file that is to be validated.</param>
    /// <param name="errorInfo">If the file is not valid, contains details of the validation error</param>
    /// <returns>True* if the file contents are valid SVG markup.</returns>
    public static bool IsValidSvgFile(string filename, out Exception errorInfo)
    {
      errorInfo = null;

      // The 10000 x 10000 window is only a host for parsing. Rendering creates its own window
      // sized to the target.
      var window = new SharpVectors.Dom.Svg.SvgWindow(10000, 10000);
      var doc = new SharpVectors.Dom.Svg.SvgDocument(window);

      try
      {
        doc.Load(filename);
      }
      catch (Exception e)
      {
        errorInfo = new SvgGraphicException(string.Format(LoadString("errLoadingSvgFile"), filename), e);
        return false;
      }

      return IsValidDocument(doc, out errorInfo);
    }

    /// <summary>
    /// Determines whether an XML string contains valid SVG markup.
    /// </summary>
    /// <param name="xml">The XML that is to be validated.</param>
    /// <param name="errorInfo">If the XML is not valid, contains details of the validation error</param>
    /// <returns>True* if the XML contains valid SVG markup.</returns>
    public static bool IsValidXml(string xml, out Exception errorInfo)
    {
      errorInfo = null;

      var window = new SharpVectors.Dom.Svg.SvgWindow(10000, 10000);
      var doc = new SharpVectors.Dom.Svg.SvgDocument(window);

      try
      {
        doc.LoadXml(xml);
      }
      catch (Exception e)
      {
        errorInfo = new SvgGraphicException(LoadString("errLoadingSvgString"), e);
        return false;
      }

      return IsValidDocument(doc, out errorInfo);
    }

    /// <summary>
    /// Gets a value indicating whether the receiver has a physical viewport
    /// </summary>
    /// <remarks>
    /// If the receiver has a physical viewport, it will usually be possible to scale the graphic up to very high magnifications.
    /// </remarks>
    public bool HasPhysicalViewport
    {
      get
      {
        // Mm, Cm and In are all reported as Mm by ViewportUnits, so any of them counts as
        // physical.
        return (this.ViewportUnits == SvgGraphicLengthUnits.Mm);
      }
    }

    /// <summary>
    /// Gets the viewport units of this graphic
    /// </summary>
    public SvgGraphicLengthUnits ViewportUnits
    {
      get
      {
        // Relative is the result for any unit type not listed below, including percentages.
        SvgGraphicLengthUnits units = SvgGraphicLengthUnits.Relative;

        if (theDoc != null)
        {
          SharpVectors.Dom.Svg.ISvgLength length = theDoc.RootElement.Width.AnimVal;
          switch (length.UnitType)
          {
            case SharpVectors.Dom.Svg.SvgLengthType.Mm:
            case SharpVectors.Dom.Svg.SvgLengthType.Cm:
            case SharpVectors.Dom.Svg.SvgLengthType.In:
              units = SvgGraphicLengthUnits.Mm;
              break;

            case SharpVectors.Dom.Svg.SvgLengthType.Px:
              units = SvgGraphicLengthUnits.Pixels;
              break;
          }
        }

        return (units);
      }
    }

    /// <summary>
    /// Gets the viewport of this graphic.
    /// </summary>
    public RectangleF Viewport
    {
      get
      {
        RectangleF rect = new RectangleF(0, 0, 0, 0);

        if (theDoc != null)
        {
          SharpVectors.Dom.Svg.ISvgLength width = theDoc.RootElement.Width.AnimVal;
          SharpVectors.Dom.Svg.ISvgLength height = theDoc.RootElement.Height.AnimVal;

          SvgGraphicLengthUnits units = this.ViewportUnits;

          if (units == SvgGraphicLengthUnits.Mm)
          {
            // Cm and In are converted so that every physical viewport is expressed in millimetres.
            width.ConvertToSpecifiedUnits(SharpVectors.Dom.Svg.SvgLengthType.Mm);
            height.ConvertToSpecifiedUnits(SharpVectors.Dom.Svg.SvgLengthType.Mm);
          }

          rect.Width = Convert.ToSingle(width.ValueInSpecifiedUnits);
          rect.Height = Convert.ToSingle(height.ValueInSpecifiedUnits);

          if (units == SvgGraphicLengthUnits.Relative)
          {
            // For example, a width of 50% becomes 0.5.
            rect.Width /= 100.0f; // Convert relative units into fraction of 1.0
            rect.Height /= 100.0f;
          }
        }

        return (rect);
      }
    }

    /// <summary>
    /// Render the graphic.
    /// </summary>
    /// <param name="g">Graphics context to render into.</param>
    /// <param name="scaleToFit">If true, the graphic will be scaled so that it covers the
    /// entire destination area.</param>
    public void Render(Graphics g, bool scaleToFit)
    {
      if (g == null)
      {
        throw new ArgumentNullException("g");
      }

      if (theDoc == null) return;

      RectangleF clip = g.VisibleClipBounds;
      SharpVectors.Dom.Svg.SvgWindow window = new SharpVectors.Dom.Svg.SvgWindow(Convert.ToInt32(clip.Width), Convert.ToInt32(g.VisibleClipBounds.Height));
      window.Renderer = theRenderer;
      theRenderer.Window = window;
      window.Document = theDoc;

      System.Drawing.Drawing2D.GraphicsContainer gc = null;
      if (scaleToFit)
      {
        if (this.HasPhysicalViewport)
        {
          // 25.4 mm per inch divided by DPI gives millimetres per pixel. At 96 DPI that is about
          // 0.2646 mm/px, so the clip rectangle is expressed in mm to match Viewport.
          float ratioX = 25.4f / g.DpiX;
          float ratioY = 25.4f / g.DpiY;
          RectangleF rect = g.VisibleClipBounds;
          rect.X *= ratioX;
          rect.Y *= ratioY;
          rect.Width *= ratioX;
          rect.Height *= ratioY;
          gc = g.BeginContainer(rect, this.Viewport, GraphicsUnit.Pixel);
        }
        else
        {
          // Relative viewports get no container and render unscaled.
          if (this.ViewportUnits == SvgGraphicLengthUnits.Pixels)
          {
            gc = g.BeginContainer(g.VisibleClipBounds, this.Viewport, GraphicsUnit.Pixel);
          }
        }
      }

      try
      {
        theRenderer.Graphics = g;
        theDoc.Render(theRenderer);
        theRenderer.Graphics = null;
        reRender = false;
      }
      catch (System.Runtime.InteropServices.ExternalException)
      {
        // Re-creating the GDI renderer seems to fix this error
        CreateSvgGdiRenderer();
        // reRender toggles, so at most one retry follows a failure. A second consecutive failure
        // sets it back to false.
        reRender = !reRender;             // Allow max. of 2 tries - avoids an infinite loop if Render() keeps failing
      }

      if (gc != null)
        g.EndContainer(gc);

      // If renderer faulted, repeat the render operation
      // This must happen outside the above graphics container to prevent the fault from propagating into the above graphic's clipping region
      if (reRender)
      {
        Render(g, scaleToFit);
        reRender = false;
      }
    }

    // Check if the document contains a valid SVG graphic
    protected static bool IsValidDocument(SharpVectors.Dom.Svg.SvgDocument doc, out Exception errorInfo)
    {
      errorInfo = null;

      // A missing root element fails here, before unit checking.
      bool valid = (doc.RootElement != null);
      if (valid)
      {
        valid = CheckSvgUnits(doc, out errorInfo);
      }
      else
      {
        errorInfo = new SvgGraphicException(LoadString("errSvgNotValid"));
      }

      return (valid);
    }

    // Check whether the document root element uses supported length units
    protected static bool CheckSvgUnits(SharpVectors.Dom.Svg.SvgDocument doc, out Exception errorInfo)
    {
      if (doc == null)
      {
        throw new ArgumentNullException("doc");
      }

      bool valid = false;
      errorInfo = null;

      if (doc.RootElement != null)
      {
        SharpVectors.Dom.Svg.SvgLengthType wUnits = doc.RootElement.Width.AnimVal.UnitType;
        SharpVectors.Dom.Svg.SvgLengthType hUnits = doc.RootElement.Height.AnimVal.UnitType;

        // Width and height must use the same unit, and only mm, cm, in or px are accepted.
        if (wUnits == hUnits)
        {
          if (wUnits == SharpVectors.Dom.Svg.SvgLengthType.Mm ||
              wUnits == SharpVectors.Dom.Svg.SvgLengthType.Cm ||
              wUnits == SharpVectors.Dom.Svg.SvgLengthType.In ||
              wUnits == SharpVectors.Dom.Svg.SvgLengthType.Px)
          {
            valid = true;
          }
          else
          {
            errorInfo = new SvgGraphicException(LoadString("errUnsupportedUnits"));
          }
        }
        else
        {
          errorInfo = new SvgGraphicException(LoadString("errDifferentUnits"));
        }

      }

      return (valid);
    }

    // Read string resource
    private static string LoadString(string id)
    {
      // A new ResourceManager is created on every call.
      System.Resources.ResourceManager rm = new System.Resources.ResourceManager("VelmeTro.Framework.Resources.SVGRendererStrings", System.Reflection.Assembly.GetExecutingAssembly());
      return (rm.GetString(id));
    }


    // Create a new SVG document
    private void CreateSvgDoc()
    {
      SharpVectors.Dom.Svg.SvgWindow window = new SharpVectors.Dom.Svg.SvgWindow(10000, 10000);
      theDoc = new SharpVectors.Dom.Svg.SvgDocument(window);
    }

    // Create a new GDI renderer
    private void CreateSvgGdiRenderer()
    {
      theRenderer = new SharpVectors.Renderer.Gdi.GdiRenderer();
      SharpVectors.Renderer.Gdi.GraphicsWrapper wrapper =
        SharpVectors.Renderer.Gdi.GraphicsWrapper.FromImage(new Bitmap(1, 1));
      theRenderer.GraphicsWrapper = wrapper;
      ((SharpVectors.Dom.Svg.SvgWindow)theDoc.Window).Renderer = theRenderer;
      theRenderer.Window = ((SharpVectors.Dom.Svg.SvgWindow)theDoc.Window);
    }


    private SharpVectors.Dom.Svg.SvgDocument theDoc = null;
    private SharpVectors.Renderer.Gdi.GdiRenderer theRenderer = null;
    private bool reRender = false;
  }
}

#pragma warning restore 1591
