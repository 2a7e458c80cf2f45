namespace VelmeTro.Framework.DisplayEngine
{
  using System;
  using System.Drawing;
  using System.Resources;
  using Microsoft.DirectX;
  using Microsoft.DirectX.Direct3D;
  
  using VelmeTro.Imaging;


  /// <summary>
  /// Class to render 32bit RGBA images, such as bitmaps and TIFFs, using DirectX. The runtime drawing code.
  /// </summary>
  public partial class ImageRendererBase : DisplayItemWithEvents, ICoordinateInfoProvider, IImageRenderer, IImageDisplaySettings, IImageDisplayCalibration, IImageColourThresholding, IAlphaBlending
  {
    #region Constructors

    /// <summary>
    /// Default class constructor.
    /// </summary>
    public ImageRendererBase() 
    {
      this.textureBuffers = new Texture[2];
    } // ImageRendererBase

    #endregion

    #region IAlphaBlending Members

    /// <summary>
    /// Gets or sets the source blend factor for the renderer.
    /// </summary>
    public Blend SourceBlendFactor { get; set; }

    /// <summary>
    /// Gets or sets the destination blend factor for the renderer.
    /// </summary>
    public Blend DestinationBlendFactor { get; set; }

    /// <summary>
    /// Gets or sets whether or not alpha blending is enabled for the renderer.
    /// </summary>
    public bool AlphaBlendingEnabled { get; set; }

    #endregion

    #region IImageDisplaySettings Members

    /// <summary>
    /// Gets or sets the use of double-buffering.
    /// </summary>
    public bool UseDoubleBuffering
    {
      get 
      { 
        return this.useDoubleBuffering; 
      }
    
      set
      {
        lock(this)
        {
          // Toggling double buffering disposes both textures, so the next render recreates them
          // with the new buffer count. The dispose also marks the image as changed.
          bool hasChanged = this.useDoubleBuffering != value;
          this.useDoubleBuffering = value;
          if (hasChanged)
          {
            this.DestroyTextureBuffers();
          }
        }
      }
    } // UseDoubleBuffering

    /// <summary>
    /// Gets or sets the image rotation angle.
    /// </summary>
    public double RotationAngle
    {
      get 
      { 
        return this.theRotationAngle; 
      }
      set 
      { 
        if(this.theRotationAngle != value)
        {
          this.theRotationAngle = value; 
          this.vertexUpdateRequired = true;
          this.Refresh();
        }
      }
    } // RotationAngle

    /// <summary>
    /// Gets or sets whether or not the fixed colour replaces the RGB components of a rendered image.
    /// </summary>
    public bool UseFixedColour
    {
      get 
      { 
        return this.useFixedColour; 
      }
      set 
      { 
        bool hasChanged = this.useFixedColour != value;
        this.useFixedColour = value;
        if (hasChanged)
        {
          this.ImageHasChanged = true;
          this.Refresh();
        }
      }
    } // UseFixedColour

    /// <summary>
    /// Gets or sets the colour used to replace the RGB components of a rendered image.
    /// </summary>
    public Color FixedColour
    {
      get 
      {
        return this.theFixedColour; 
      }
      set 
      {
        // Alpha is stripped so the stored colour carries RGB only. Example: 0x80FF0000 is kept as
        // 0x00FF0000.
        Color colour = Color.FromArgb(value.ToArgb() & 0xffffff);
        bool hasChanged = this.theFixedColour != colour;
        this.theFixedColour = colour; 
        if (hasChanged && this.useFixedColour)
        {
          this.ImageHasChanged = true;
          this.Refresh();
        }
      }
    } // FixedColour

    /// <summary>
    /// Gets the minification texture filter.
    /// </summary>
    public TextureFilter MinifyFilter { get; private set; }

    /// <summary>
    /// Gets the magnification texture filter.
    /// </summary>
    public TextureFilter MagnifyFilter { get; private set; }

    #endregion

    #region IImageColourThresholding Members

    /// <summary>
    /// Gets or sets the upper threshold level. Pixels above or 
    /// equal to this value (on a scale of 0 to 255) will be rendered in the upper thresholding colour.
    /// </summary>
    /// <remarks>
    /// Setting the threshold level to 255 effectively disables that particular thresholding operation. Setting the
    /// the upper level to a level less than or equal to the lower thresholding level will result in the upper 
    /// threshold colour no longer being displayed in the final image.
    /// </remarks>
    public byte UpperColourThresholdLevel
    {
      get 
      {
        return this.theUpperColourThresholdLevel; 
      }
      set 
      { 
        this.theUpperColourThresholdLevel = value; 
      }
    } // UpperColourThresholdLevel

    /// <summary>
    /// Gets or sets the colour to replace pixels above or equal to the upper threshold level. Only applies
    /// if the ApplyColourThresholds property is true.
    /// </summary>
    public Color UpperColourThresholdColour
    {
      get 
      { 
        return this.theUpperColourThresholdColour; 
      }
      set 
      { 
        this.theUpperColourThresholdColour = value; 
      }
    } // UpperColourThresholdColour

    /// <summary>
    /// Gets or sets the lower threshold level. Pixels below or 
    /// equal to this value (on a scale of 0 to 255) will be rendered in the lower thresholding colour.
    /// </summary>
    /// <remarks>
    /// Setting the threshold level to 0 effectively disables that particular thresholding operation. Setting the
    /// the lower level to a level greater than or equal to the upper thresholding level will result in the lower 
    /// threshold colour no longer being displayed in the final image.
    /// </remarks>
    public byte LowerColourThresholdLevel
    {
      get 
      {
        return this.theLowerColourThresholdLevel; 
      }
      set 
      { 
        this.theLowerColourThresholdLevel = value; 
      }
    } // LowerColourThresholdLevel

    /// <summary>
    /// Gets or sets the colour to replace pixels below or equal to the lower threshold level. Only applies
    /// if the ApplyColourThresholds property is true.
    /// </summary>
    public Color LowerColourThresholdColour
    {
      get 
      { 
        return this.theLowerColourThresholdColour; 
      }
      set 
      { 
        this.theLowerColourThresholdColour = value; 
      }
    } // LowerColourThresholdColour

    /// <summary>
    /// Gets and sets whether or not the colour thresholding levels and colours are applied to the image.
    /// </summary>
    public bool ApplyColourThresholds
    {
      get 
      {
        return this.colourThresholdsEnabled; 
      }
      set 
      { 
        this.colourThresholdsEnabled = value; 
      }
    } // ApplyColourThresholds

    #endregion

    #region IImageDisplayCalibration Members

    /// <summary>
    /// Sets the width and height of one image pixel in microns.
    /// </summary>
    public void SetPixelSize(double xSize, double ySize)
    {
      // Non-positive sizes fall back to 1.0, so pixel-to-micron scaling never collapses to zero or
      // flips sign.
      if (xSize > 0.0)
      {
        this.pixelSizeX = xSize;
      }
      else
      {
        this.pixelSizeX = 1.0;
      }
      if (ySize > 0.0)
      {
        this.pixelSizeY = ySize;
      }
      else
      {
        this.pixelSizeY = 1.0;
      }
    } // SetPixelSize
    

    /// <summary>
    /// Gets the width and height of one image pixel in microns.
    /// </summary>
    public void GetPixelSize(out double xSize, out double ySize)
    {
      xSize = this.pixelSizeX;
      ySize = this.pixelSizeY;
    } // GetPixelSize

    #endregion

    #region Event Support Methods

    /// <summary>
    /// Called when the source rectangle has changed. 
    /// </summary>
    /// <param name="eventArgs"></param>
    protected virtual void OnSourceRectChanged(EventArgs eventArgs)
    {
    } // OnSourceRectChanged

    /// <summary>
    /// Called when the destination rectangle has changed.
    /// </summary>
    /// <param name="eventArgs"></param>
    protected virtual void OnDestinationRectChanged(EventArgs eventArgs)
    {
    } // OnDestinationRectChanged

    /// <summary>
    /// Called when the image stretch mode has changed.
    /// </summary>
    /// <param name="eventArgs"></param>
    protected virtual void OnStretchModeChanged(EventArgs eventArgs)
    {
    } // OnStretchModeChanged


    #endregion

    #region Properties

    /// <summary>
    /// Gets or sets whether or not the aspect ratio of images is
    /// retained when they are rendered into the destination rectangle. 
    /// By default this is true.
    /// </summary>
    public bool PreserveAspectRatio
    {
      get 
      {
        return this.preserveAspect; 
      }
      set 
      {
        bool hasChanged = this.preserveAspect != value;
        this.preserveAspect = value;
        // A refresh happens only when an image is loaded and no full image update is already
        // pending, since that update covers the new setting.
        if (hasChanged && !this.ImageHasChanged && this.theImage != null)
        {
          this.settingsHaveChanged = true;
          this.Refresh();
        }
      }
    } // PreserveAspectRatio

    /// <summary>
    /// Gets or sets whether or not images are centred when 
    /// they are rendered into the destination rectangle. 
    /// By default this is true.
    /// </summary>
    public bool CentreImage
    {
      get 
      {
        return this.centreImage; 
      }
      set 
      { 
        bool hasChanged = this.centreImage != value;
        this.centreImage = value;
        if (hasChanged && !this.ImageHasChanged && this.theImage != null)
        {
          this.settingsHaveChanged = true;
          this.Refresh();
        }
      }
    } // CentreImage

    /// <summary>
    /// Gets or sets the source rectangle to use when rendering images.
    /// The source rectangle defines the portion of the entire image to
    /// render. To render the entire image, specify an empty rectangle, 
    /// ie by setting both its size and location to zero.
    /// </summary>
    public RectangleF SourceRect
    {
      get 
      {
        return this.sourceRect; 
      }
      set 
      {
        // A value slightly outside the unit rectangle because of float rounding is truncated to
        // six decimal places and checked again. Only a value still outside after that is rejected.
        RectangleF fullImage = new RectangleF(0.0F, 0.0F, 1.0F, 1.0F);
        if (!fullImage.Contains(value))
        {
          value.X = ((int)(value.X * 1000000F)) / 1000000F;
          value.Y = ((int)(value.Y * 1000000F)) / 1000000F;
          value.Width = ((int)(value.Width * 1000000F)) / 1000000F;
          value.Height = ((int)(value.Height * 1000000F)) / 1000000F;
          if (!fullImage.Contains(value))
          {
            throw new ArgumentOutOfRangeException("SourceRect", value, "Source rectangle cannot be outside the image.");
          }
        }
        if (this.sourceRect != value)
        {
          this.sourceRect = value;
          this.OnSourceRectChanged(EventArgs.Empty);
          if (this.theImage != null && !this.ImageHasChanged)
          {
            this.settingsHaveChanged = true;
            this.Refresh();
          }
        }
      }
    } // SourceRect

    /// <summary>
    /// Gets or sets the destination rectangle. Images are drawn
    /// into this rectangle. 
    /// </summary>
    public RectangleF DestinationRect
    {
      get 
      {
        return this.destRect; 
      }
      set 
      {
        if (value.Width <= 0.0F || value.Height <= 0.0F)
        {
          throw new ArgumentOutOfRangeException("DestinationRect", value, "Width and height must be greater than zero.");
        }
        if (this.destRect != value)
        {
          this.destRect = value;
          this.OnDestinationRectChanged(EventArgs.Empty);
          if (this.theImage != null && !this.ImageHasChanged)
          {
            this.vertexUpdateRequired = true;
            this.Refresh();
          }
        }
      }
    } // DestinationRect

    /// <summary>
    /// Gets or sets the image stretch mode.
    /// </summary>
    public VelmeTro.Imaging.StretchImageMode StretchMode
    {
      get 
      {
        return this.stretchMode; 
      }
      set 
      {
        if (this.stretchMode != value)
        {
          this.stretchMode = value;
          this.OnStretchModeChanged(EventArgs.Empty);
          if (this.theImage != null && !this.ImageHasChanged)
          {
            this.vertexUpdateRequired = true;
            this.Refresh();
          }
        }
      }
    } // StretchMode
    #endregion

    #region IImageRenderer Members

		/// <summary>
		/// Gets the current image as a <see cref="Bitmap">Bitmap</see> object.
    /// Returns null if no image has been loaded.
		/// </summary>
		/// <returns>
		/// The current imageImage, or null if no image has been loaded.
		/// </returns>
		/// <remarks>
		/// The returned image is a copy of the current image and not the actual rendered image. It is therefore safe for
		/// the caller to keep the returned object until it is no longer needed. Any changes made to it, for example by
		/// graphics drawing calls, will not affect the document. The image returned is not rotated, flipped or colour thresholded.
		/// </remarks>
		public virtual Image GetCurrentImage()
		{
      Image theImageValue;
			lock(this)
			{
        theImageValue = this.theImage as Image;
				if (theImageValue != null)
				{
          // A new Bitmap is returned so the caller never holds the instance being rendered.
          return(new Bitmap(theImageValue));
				}
        else
        {
          return(null);
        }
      }
		} // GetCurrentImage

    /// <summary>
    /// Gets the size of the current image.
    /// </summary>
    public Size ImageSize
    {
      get
      {
        return (this.GetImageSize());
      }
    } // ImageSize

    #endregion

    #region ICoordinateInfoProvider Members

    /// <summary>
    /// Should be overriden by derived classes to retrieve the image pixel sizes
    /// from the calibration provider. Not all derived classes are Calibration providers, so default implementation
    /// just returns the pixel sizes set with SetPixelSize.
    /// </summary>
    /// <param name="xSize"></param>
    /// <param name="ySize"></param>
    protected virtual void GetAdjustedPixelSize(out double xSize, out double ySize)
    {
      this.GetPixelSize(out xSize, out ySize);
    } // GetAdjustedPixelSize

    /// <summary>
		/// Gets the coordinate mappings between the various coordinate systems.
		/// </summary>
		public CoordinateTransforms CoordinateTransforms
		{
			get
			{
        Rectangle clientRect = this.GetImageDisplayRegion();
        Size imageSize = this.GetImageSize();

        Matrix displayToLogical;
        if (clientRect.Width == 0 || clientRect.Height == 0)
				{
          displayToLogical = Matrix.Identity;
        }
        else
        {
          RectangleF targetRect = this.CalculateTargetRect(clientRect.Size);
          if (targetRect.Width <= 0.0f || targetRect.Height <= 0.0f)
          {
            displayToLogical = Matrix.Identity;
          }
          else
          {
            // Display to logical moves the target rectangle's origin to zero, scales it to the
            // client region's size and then offsets by the client region's location. Without a
            // target area the mapping falls back to identity.
            displayToLogical = Matrix.Translation(-targetRect.Left, -targetRect.Top, 0.0f);
            displayToLogical *= Matrix.Scaling(clientRect.Width / targetRect.Width, clientRect.Height / targetRect.Height, 1.0f);
            displayToLogical *= Matrix.Translation((float)clientRect.Left, (float)clientRect.Top , 0.0f);
          }
        }

        Matrix logicalToModel;
        if (imageSize.Width > 0 && imageSize.Height > 0)
        {
          // The model origin is the centre of the image, and scaling by the pixel size in microns
          // makes world coordinates physical distances centred on the image.
          logicalToModel = Matrix.Translation(-imageSize.Width * 0.5f, -imageSize.Height * 0.5f, 0.0f);
        }
        else
        {
          RectangleF imageRect = this.GetMappingRegion(CoordinateSystems.Display);
          logicalToModel = Matrix.Translation(-imageRect.Width * 0.5f, -imageRect.Height * 0.5f, 0.0f);
        }

        // get adjusted pixel dimensions in microns and use them to set up the scaling factor
        // from the model coordinate system to the world coordinate system
        double pixelSizeX;
        double pixelSizeY;
        this.GetAdjustedPixelSize(out pixelSizeX, out pixelSizeY); // compensate for camera settings if it is a camera

        logicalToModel *= Matrix.Scaling((float)pixelSizeX, (float)pixelSizeY, 1.0f);

        CoordinateTransforms xConv =
          new CoordinateTransforms(Matrix.Identity, displayToLogical, logicalToModel);

        return xConv;
			}
		} // CoordinateTransforms

    /// <summary>
    /// Returns the rectangle representing the entire coordinate
    /// space for a given coordinate system.
    /// </summary>
    /// <param name="coordSys">Coordinate system to retrun region for.</param>
    /// <returns>Rectangle representing the entire coordinate
    /// space for a given coordinate system.
    /// </returns>
    public RectangleF GetMappingRegion(CoordinateSystems coordSys)
		{
			Rectangle rect = new Rectangle(0, 0, 1, 1);
			switch(coordSys)
			{
				case CoordinateSystems.Display:
				{
          rect = this.Site.DisplayWindow.ClientRectangle;
          break;
				}
				case CoordinateSystems.Logical:
				{
          Viewport viewport = this.Site.GraphicsDevice.Viewport;
					rect.Width = viewport.Width;
          rect.Height = this.Site.GraphicsDevice.Viewport.Height;
					break;
				}
				case CoordinateSystems.Model:
				{
          Size imageSize = this.GetImageSize();
          if (imageSize.Width > 0 && imageSize.Height > 0)
          {
            rect.Width = imageSize.Width;
            rect.Height = imageSize.Height;
          }
          else
          {
            // With no image the model space falls back to the logical viewport, so callers always
            // get a non-empty mapping while the site has a device.
            return(this.GetMappingRegion(CoordinateSystems.Logical));
          }
          break;
				}
				case CoordinateSystems.World:
				{
          RectangleF modelRect = this.GetMappingRegion(CoordinateSystems.Model);
          double pixelSizeX, pixelSizeY;
          this.GetAdjustedPixelSize(out pixelSizeX, out pixelSizeY);
          // The world region is the model region in microns, centred on zero. Example: 1000x800
          // pixels at 0.5 microns per pixel gives (-250,-200,500,400).
          return(new RectangleF((float)(-modelRect.Width * 0.5 * pixelSizeX), (float)(-modelRect.Height * 0.5 * pixelSizeY), (float)(modelRect.Width * pixelSizeX ), (float)(modelRect.Height * pixelSizeY)));
				}
			}
      return(new RectangleF(rect.X, rect.Y, rect.Width, rect.Height));
		} // GetMappingRegion()


    #endregion

    #region Protected

    #region Properties

    /// <summary>
    /// Gets or sets whether or not the image needs to be rendered to the back buffer.
    /// </summary>
    protected bool ImageHasChanged
    {
      get
      { 
        return(this.imageHasChanged);
      }
      set
      {
        if (this.imageHasChanged != value)
        {
          this.imageHasChanged = value;
        }
      }
    } // ImageHasChanged

    /// <summary>
    /// Gets or sets whether the size of the image or the rectangle in
    /// which it is rendered has changed.
    /// </summary>
    protected bool SettingsHaveChanged
    {
      get 
      { 
        return(this.settingsHaveChanged); 
      }
      set 
      { 
        this.settingsHaveChanged = value; 
      }
    } // SettingsHaveChanged

    protected Texture FrontTexture
    {
      get
      {
        return(this.textureBuffers[this.activeTextureIndex]);
      }
    } // FrontTexture

    protected Texture BackTexture
    {
      get
      {
        // Without double buffering, front and back are the same texture at index 0.
        int index = this.useDoubleBuffering ? (this.activeTextureIndex == 0 ? 1 : 0) : 0;
        return(this.textureBuffers[index]);
      }
    } // BackTexture

    protected uint ImageSubSamplingX
    {
      get 
      { 
        return this.imageSubSamplingX; 
      }
    } // ImageSubSamplingX

    protected uint ImageSubSamplingY
    {
      get 
      { 
        return this.imageSubSamplingY; 
      }
    } // ImageSubSamplingY

    #endregion

    #region Methods

    protected override void OnRender(RenderEventArgs re)
    {
      base.OnRender(re);
      // The state block captures all device state before the image's own render and sampler states
      // are set, and reapplies it even after a failure, so other display items draw with their own
      // state.
      using (StateBlock stateBlock = new StateBlock(re.GraphicsDevice, StateBlockType.All))
      {
        try
        {
          this.RenderImage(re);
        }
        finally
        {
          stateBlock.Apply();
        }
      }
    } // OnRender

    protected override void OnDeviceLost()
    {
      // The vertex buffer lives in Pool.Default, so it must be released on device loss and remade
      // on reset. Textures are in Pool.Managed and survive.
      this.DestroyVertexBuffer();
      base.OnDeviceLost();
    } // OnDeviceLost

    protected override void OnReset(ResetEventArgs re)
    {
      this.CreateVertexBuffer();
      base.OnReset(re);
    } // OnReset

    protected override void OnSiteChanging(IDisplayItemSite oldSite, IDisplayItemSite newSite)
    {
      // Both resources belong to the old site's device, so they are released before the site moves
      // to a new device.
      this.DestroyVertexBuffer();
      this.DestroyTextureBuffers();
      base.OnSiteChanging(oldSite, newSite);
    } // OnSiteChanging

    protected override void OnSiteChanged(IDisplayItemSite oldSite, IDisplayItemSite newSite)
    {
      base.OnSiteChanged(oldSite, newSite);
      this.SetupTextureFilters(newSite == null ? null : newSite.GraphicsDevice);
    } // OnSiteChanged

    private void SetupTextureFilters(Device device)
    {
      this.MagnifyFilter = TextureFilter.Point;
      this.MinifyFilter = TextureFilter.Point;

      if (device != null)
      {

        // Setup the best magnification filter supported
        if (device.DeviceCaps.TextureFilterCaps.SupportsMagnifyAnisotropic)
        {
          this.MagnifyFilter = TextureFilter.Anisotropic;
        }
        else if (device.DeviceCaps.TextureFilterCaps.SupportsMagnifyLinear)
        {
          this.MagnifyFilter = TextureFilter.Linear;
        }

        // Setup the best minification filter supported
        if (device.DeviceCaps.TextureFilterCaps.SupportsMinifyAnisotropic)
        {
          this.MinifyFilter = TextureFilter.Anisotropic;
        }
        else if (device.DeviceCaps.TextureFilterCaps.SupportsMinifyLinear)
        {
          this.MinifyFilter = TextureFilter.Linear;
        }

				ImageDisplayDiagnostics.Log.WriteInfo("{0} minification filter set to {1}.", this.GetType().Name, this.MinifyFilter.ToString());
				ImageDisplayDiagnostics.Log.WriteInfo("{0} magnification filter set to {1}.", this.GetType().Name, this.MagnifyFilter.ToString());
			}
    } // SetupTextureFilters

    protected virtual void SetImage(object newImage)
    {
      lock(this)
      {
        if (!this.IsValidImageType(newImage))
        {
          throw new InvalidCastException("Invalid image object type.");
        }

        Image img = newImage as Image;
        if (img != null)
        {
          this.SetImage(img);
        }
        else
        {
          this.theImage = newImage;
        }

        if (this.theImage == null)
        {
          this.DestroyTextureBuffers();
        }
        this.ImageHasChanged = true;
      }
      this.Refresh();
    } // SetImage

    protected object GetImageDirect()
    {
      return(this.theImage);
    }
    
    protected void SetImageDirect(object image)
    {
      this.theImage = image;
    }

    protected virtual bool IsValidImageType(object image)
    {
      return(image is Image || image == null);
    }

    protected virtual void CopyImageToTexture(object image)
    {
      if (image is Bitmap)
      {
        this.CopyImageToTexture((Bitmap)image);
      }
      else if (image == null)
      {
        this.DestroyTextureBuffers();
      }
    } // CopyImageToTexture

    protected virtual Size GetImageSize(object image)
    {
      if (image is Image)
      {
        return(((Image)image).Size);
      }
      else
      {
        return(Size.Empty);
      }
    }

    protected void CheckImageBuffers(Size imageSize)
    {
      try
      {
        int textureWidth = imageSize.Width;
        int textureHeight = imageSize.Height;

        Device d = this.Site.GraphicsDevice;

        int maxWidth = d.DeviceCaps.MaxTextureWidth;
        int maxHeight = d.DeviceCaps.MaxTextureHeight;

        // Halving means that a dimension above the device limit ends up at or below that limit
        // and, except when it starts at zero, stays positive. Any detail lost is made up later by
        // the subsample factor.
        while (textureWidth > maxWidth)
        {
          textureWidth = textureWidth >> 1;
        }
        while (textureHeight > maxHeight)
        {
          textureHeight = textureHeight >> 1;
        }

        // The power-of-two rounding is capped at the device maximum. Example: 1500 rounds up to
        // 2048, and with a maximum of 2048 it stays 2048.
        if (d.DeviceCaps.TextureCaps.SupportsPower2)
        {
          int potWidth = 1;
          while (potWidth < textureWidth)
          {
            potWidth <<= 1;
          }
          int potHeight = 1;
          while (potHeight < textureHeight)
          {
            potHeight <<= 1;
          }
          textureWidth = potWidth <= maxWidth ? potWidth : maxWidth;
          textureHeight = potHeight <= maxHeight ? potHeight : maxHeight;
        }

        // For square-only devices the larger side is used, so the whole image still fits in the
        // texture.
        if (d.DeviceCaps.TextureCaps.SupportsSquareOnly)
        {
          if (textureWidth > textureHeight)
          {
            textureHeight = textureWidth;
          }
          else
          {
            textureWidth = textureHeight;
          }
        }

        // The texture must be settled before the vertex buffer, because CheckTextureBuffers sets
        // vertexUpdateRequired and the UV scaling that CheckVertexBuffer then uses.
        this.CheckTextureBuffers(textureWidth, textureHeight, imageSize, d);

        this.CheckVertexBuffer(imageSize);
      }
      catch(Exception ex)
      {
        ReportError(ex, "CheckImageBuffer");
      }
    } // CheckImageBuffer 

    protected Size GetImageSize()
    {
      Size imageSize;
      lock(this)
      {
        imageSize = this.GetImageSize(this.theImage);
      }
      return(imageSize);
    }
    
    protected virtual Rectangle GetImageDisplayRegion()
    {
      lock(this)
      {
        if (this.theImage is Image)
        {
          return(this.GetImageDisplayRegion((Image)this.theImage));
        }
        else
        {
          return(new Rectangle(0, 0, 0, 0));
        }
      }
    } // GetImageDisplayRegion
    
    protected void SwapTextureBuffers()
    {
      lock(this)
      {
        if (this.UseDoubleBuffering)
        {
          // The front index toggles only when double buffering is on. Otherwise index 0 is always
          // used.
          this.activeTextureIndex = (this.activeTextureIndex == 1) ? 0 : 1;
        }
        else
        {
          this.activeTextureIndex = 0;
        }
      }
    } // SwapTextureBuffers

    #endregion

    #endregion

    #region Private
    
    #region Methods

    private void SetImage(Image newImage)
    {
      Image currentImage = this.theImage as Image;
      // Only a converted copy made here is disposed. An image given to us in 32bpp ARGB is
      // referenced directly and left to its owner.
      if (currentImage != null && this.disposeImage)
      {
        try
        {
          currentImage.Dispose();
        }
        catch (System.InvalidOperationException)
        {
        }
      }
      if (newImage != null)
      {
        if (newImage.PixelFormat == System.Drawing.Imaging.PixelFormat.Format32bppArgb)
        {
          this.theImage = newImage;
          this.disposeImage = false;
        }
        else
        {
          // Other pixel formats are redrawn into a 32bpp ARGB bitmap so the texture copy always
          // sees A8R8G8B8 layout.
          Bitmap temp = new Bitmap(newImage.Width, newImage.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
          using(Graphics g = Graphics.FromImage(temp))
          {
            try
            {
              g.DrawImage(newImage, 0, 0, newImage.Width, newImage.Height);
            }
            catch (System.OutOfMemoryException)
            {
            }
          }
          this.theImage = temp;
          this.disposeImage = true;
        }
      }
      else
      {
        this.theImage = null;
      }
    } // SetImage

    private Rectangle GetImageDisplayRegion(Image image)
    {
      int sourceLeft, sourceTop;
      Size size = image.Size;
      sourceLeft = size.Width;
      sourceTop = image.Size.Height;
      // Scales the normalised SourceRect into image pixels. Example: a 1000x800 image and source
      // (0.25,0,0.5,1) give (250,0,500,800).
      return 
        new Rectangle((int)(sourceLeft * this.sourceRect.Left), (int)(sourceTop * this.sourceRect.Top), 
        (int)(sourceLeft * this.sourceRect.Width), (int)(sourceTop * this.sourceRect.Height)); 
    } // GetImageDisplayRegion

    private void CheckTextureBuffers(int textureWidth, int textureHeight, Size imageSize, Device device)
    {
      try
      {
        bool createNewBuffer = true;
        if (this.textureBuffers[0] != null)
        {
          int bufferWidth = this.textureBuffers[0].GetLevelDescription(0).Width;
          int bufferHeight = this.textureBuffers[0].GetLevelDescription(0).Height;
          // A texture is reused only while the needed size is at most its size and more than half
          // of it, so a slightly smaller image keeps the allocation but one under half the size
          // forces a smaller texture. Example: a 1024x1024 buffer is kept for a 600x700 request
          // but rebuilt for 500x700.
          if (textureWidth <= bufferWidth && textureWidth > (bufferWidth / 2) &&
            textureHeight <= bufferHeight && textureHeight > (bufferHeight / 2))
          {
            createNewBuffer = false;
            // When the buffer is reused, its real dimensions replace the requested ones so the
            // subsampling and UV scaling below are worked out against the texture that actually
            // exists.
            textureWidth = this.textureBuffers[0].GetLevelDescription(0).Width;
            textureHeight = this.textureBuffers[0].GetLevelDescription(0).Height;
          }
        }
      
        if (createNewBuffer)
        {
          this.DestroyTextureBuffers();
          this.textureBuffers[0] = 
            new Texture(device, textureWidth, textureHeight, 1, 0, Format.A8R8G8B8, Pool.Managed);
        }
      
        // The second buffer is created at the first buffer's dimensions, so both buffers always
        // share one size and swapping them never needs new texture coordinates.
        if (this.useDoubleBuffering && this.textureBuffers[1] == null)
        {
          this.textureBuffers[1] = 
            new Texture(device, textureWidth, textureHeight, 1, 0, Format.A8R8G8B8, Pool.Managed);
        }

        uint subsampleX = 1;
        uint subsampleY = 1;
        // Subsampling doubles until texture size times factor covers the image. Example: a 5000
        // pixel wide image in a 2048 texture gives factor 4, because 2048*2 = 4096 is still under
        // 5000.
        while (textureWidth * subsampleX < imageSize.Width)
        {
          subsampleX <<= 1;
        }
        while (textureHeight * subsampleY < imageSize.Height)
        {
          subsampleY <<= 1;
        }
      
        // The U scale is the share of the texture the image fills after subsampling. Example: 5000
        // / (2048*4) is about 0.61, so the quad samples U from 0 to 0.61 and never reaches the
        // unused padding.
        float textureUScaling = ((float)imageSize.Width) / ((float)(textureWidth * subsampleX));
        float textureVScaling = ((float)imageSize.Height) / ((float)(textureHeight * subsampleY));
      
        // Vertices are rebuilt only when the buffer or its mapping has changed, because
        // FillVertexBuffer bakes these UV limits into the quad.
        if (createNewBuffer || 
          subsampleX != this.imageSubSamplingX || subsampleY != this.imageSubSamplingY ||
          textureUScaling != this.textureUScaling || textureVScaling != this.textureVScaling)
        {
          this.imageSubSamplingX = subsampleX;
          this.imageSubSamplingY = subsampleY;
          this.textureUScaling = textureUScaling;
          this.textureVScaling = textureVScaling;
          this.vertexUpdateRequired = true;
        }
      }
      catch(Exception ex)
      {
        ReportError(ex, "CheckTextureBuffers");
      }
    } // CheckTextureBuffers

    private void DestroyTextureBuffers()
    {
      try
      {
        bool hasDestroyed = false;
        lock(this)
        {
          this.activeTextureIndex = 0;
          for(int i = 0; i < this.textureBuffers.Length; i++)
          {
            if (this.textureBuffers[i] != null)
            {
              this.textureBuffers[i].Dispose();
              this.textureBuffers[i] = null;
              hasDestroyed = true;
            }
          }
          // Destroying any texture marks the image changed, so the next render copies pixels into
          // freshly made textures.
          this.ImageHasChanged = this.ImageHasChanged || hasDestroyed;
        }
      }
      catch(Exception ex)
      {
        ReportError(ex, "DestroyTextureBuffers");
      }
    } // DestroyTextureBuffers

    private void CreateVertexBuffer()
    {
      try
      {
        lock(this.vertexBufferLock)
        {
          // This is done only with a site and only once. Setting the update flag makes the first
          // render fill the new, empty buffer.
          if (this.Site != null && this.vertexBuffer == null)
          {
            this.vertexBuffer = 
              new VertexBuffer(typeof(CustomVertex.TransformedTextured), 6, this.Site.GraphicsDevice,
              Usage.WriteOnly, CustomVertex.TransformedTextured.Format, Pool.Default);
            this.vertexUpdateRequired = true;
          }
        }
      }
      catch(Exception ex)
      {
        ReportError(ex, "CreateVertexBuffer");
      }
    } // CreateVertexBuffer

    private void DestroyVertexBuffer()
    {
      try
      {
        lock(this.vertexBufferLock)
        {
          if (this.vertexBuffer != null)
          {
            this.vertexBuffer.Dispose();
            this.vertexBuffer = null;
          }
        }
      }
      catch(Exception ex)
      {
        ReportError(ex, "DestroyVertexBuffer");
      }
    } // DestroyVertexBuffer

    private void RenderImage(RenderEventArgs re)
    {
      bool renderImage = false;
      lock(this)
      {
        if (this.theImage != null)
        {
          this.CopyImageToTexture(this.theImage);
          renderImage = true;
        }
      }
      
      if (renderImage)
      {
        this.RenderImageFromTexture(re);
      }
    } // RenderImage

    private void RenderImageFromTexture(RenderEventArgs re)
    {
      try
      {
        Texture texture;
        lock(this)
        {
          // The vertices are checked under the lock so the quad matches the front texture chosen
          // in the same critical section.
          this.CheckVertexBuffer(this.GetImageDisplayRegion().Size);
          texture = this.FrontTexture;
        }

        if (texture != null)
        {
          Device dev = re.GraphicsDevice;
          dev.RenderState.CullMode = Cull.None;
          dev.RenderState.Lighting = false;

          dev.RenderState.AlphaBlendEnable = this.AlphaBlendingEnabled;
          dev.RenderState.SourceBlend = this.SourceBlendFactor;
          dev.RenderState.DestinationBlend = this.DestinationBlendFactor;
          dev.SamplerState[0].MagFilter = this.MagnifyFilter;
          dev.SamplerState[0].MinFilter = this.MinifyFilter;

          dev.VertexFormat = CustomVertex.TransformedTextured.Format;
          dev.SetTexture(0, texture); 

          lock(vertexBufferLock)
          {
            if (this.vertexBuffer != null)
            {				
              dev.SetStreamSource(0, this.vertexBuffer, 0);
              dev.DrawPrimitives(PrimitiveType.TriangleList, 0, 2);
            }
          }
        }
      }
      catch(Exception ex)
      {
        ReportError(ex, "RenderImageFromTexture");
      }
    } // RenderImageFromTexture

    private void CheckVertexBuffer(Size imageSize)
    {
      lock(vertexBufferLock)
      {
        if (this.vertexBuffer != null)
        {
          if (this.CheckAndUpdateTargetRect(imageSize))
          { 
            this.FillVertexBuffer(this.vertexBuffer); 
          }
        }        
      }        
    } // CheckVertexBuffer

    private bool CheckAndUpdateTargetRect(Size imageSize)
    {
      // The pending flag is read and then cleared, so an explicit request (rotation, destination
      // or stretch change, new buffer) makes exactly one refill even when the target rectangle is
      // unchanged.
      bool rectMovedOrResized = this.vertexUpdateRequired;
      this.vertexUpdateRequired = false;

      RectangleF newTargetRect = this.CalculateTargetRect(imageSize);
      if (this.theTargetRect != newTargetRect)
      {
        this.theTargetRect = newTargetRect;
        return(true);
      }
      else
      {
        return(rectMovedOrResized);
      }
    } // CheckAndUpdateTargetRect

    /// <summary>
    /// Maps the normalised DestinationRect onto the display window's pixel size and then fits the
    /// image inside it. Example: a 800x600 window with destRect (0,0,1,1) and a 400x400 image with
    /// aspect preserved gives width 600 and height 600, centred at X 100.
    /// </summary>
    private RectangleF CalculateTargetRect(Size imageSize)
    {
      Size clientAreaSize = this.Site.DisplayWindow.Size;
      float rectWidth = clientAreaSize.Width * this.destRect.Width;
      float rectHeight = clientAreaSize.Height * this.destRect.Height;
      RectangleF targetRect = 
        new RectangleF(clientAreaSize.Width * this.destRect.Left, clientAreaSize.Height * this.destRect.Top, 
        rectWidth, rectHeight);

      bool noStretching = false;
      if (this.stretchMode == StretchImageMode.CompressOnly)
      {
        // DownOnly leaves the image at its native size only when it is smaller than the target on
        // both axes. If it is larger on either axis, it is scaled to fit.
        noStretching = imageSize.Width < rectWidth && imageSize.Height < rectHeight; 
      }

      if (noStretching)
      {
        if (this.centreImage)
        {
          float dx = (targetRect.Width - imageSize.Width) / 2.0f;
          float dy = (targetRect.Height - imageSize.Height) / 2.0f;
          targetRect.Location = new PointF(targetRect.Left + dx, targetRect.Top + dy);
        }
        targetRect.Width = imageSize.Width;
        targetRect.Height = imageSize.Height;
      }
      else if (this.preserveAspect && imageSize.Width > 0 && imageSize.Height > 0)
      {
        float imageAspect = ((float)imageSize.Width) / ((float)imageSize.Height);
        float targetAspect = targetRect.Width / targetRect.Height;
        // The target is wider than the image in proportion, so height fills the target and width
        // shrinks. In the other case width fills the target and height shrinks. The offset centres
        // the leftover space along the shrunk axis.
        if (targetAspect > imageAspect)
        {
          targetRect.Width = targetRect.Height * imageAspect;
          if (this.centreImage)
          {
            targetRect.X += (rectWidth - targetRect.Width) / 2.0f;
          }
        }
        else
        {
          targetRect.Height = targetRect.Width / imageAspect;
          if (this.centreImage)
          {
            targetRect.Y += (rectHeight - targetRect.Height) / 2.0f;
          }
        }
      }
      return targetRect;
    } // CalculateTargetRect

    private void FillVertexBuffer(VertexBuffer vb)
    {			
      // Two triangles (0,3,1) and (1,3,2) cover the rotated quad. Point 0 takes UV (0,0) and point
      // 2 takes (maxU,maxV), so only the image part of an oversized texture is drawn.
      PointF[] rotatedRect = OverlayUtils.RotateRect(this.theTargetRect, this.RotationAngle);
      float maxU = this.textureUScaling;
      float maxV = this.textureVScaling;
      CustomVertex.TransformedTextured[] verts = new CustomVertex.TransformedTextured[6];
      verts[0] = new CustomVertex.TransformedTextured(rotatedRect[0].X, rotatedRect[0].Y, 0.0f, 1.0f, 0.0f, 0.0f);
      verts[1] = new CustomVertex.TransformedTextured(rotatedRect[3].X, rotatedRect[3].Y, 0.0f, 1.0f, 0.0f, maxV);
      verts[2] = new CustomVertex.TransformedTextured(rotatedRect[1].X, rotatedRect[1].Y, 0.0f, 1.0f, maxU, 0.0f);
      verts[3] = new CustomVertex.TransformedTextured(rotatedRect[1].X, rotatedRect[1].Y, 0.0f, 1.0f, maxU, 0.0f);
      verts[4] = new CustomVertex.TransformedTextured(rotatedRect[3].X, rotatedRect[3].Y, 0.0f, 1.0f, 0.0f, maxV);
      verts[5] = new CustomVertex.TransformedTextured(rotatedRect[2].X, rotatedRect[2].Y, 0.0f, 1.0f, maxU, maxV);
      vb.SetData(verts, 0, LockFlags.None);
    } // FillVertexBuffer

    #endregion

    #region Data

    private bool settingsHaveChanged;

    private StretchImageMode stretchMode;

    private double theRotationAngle;

    private bool useDoubleBuffering;
    private bool useFixedColour;

    private bool centreImage = true;

    private bool colourThresholdsEnabled;

    private RectangleF destRect = new RectangleF(0.0F, 0.0F, 1.0F, 1.0F);
    private double pixelSizeX = 1.0;
    private double pixelSizeY = 1.0;
    private bool preserveAspect = true;
    private RectangleF sourceRect = new RectangleF(0.0F, 0.0F, 1.0F, 1.0F);
    private Color theFixedColour = Color.FromArgb(0, Color.White);

    private object theImage;
    private readonly Texture[] textureBuffers;
    private int activeTextureIndex;
    private bool disposeImage;

    private bool imageHasChanged;

    private Color theLowerColourThresholdColour = Color.Blue;
    private byte theLowerColourThresholdLevel = 12;

    protected RectangleF theTargetRect;
    private Color theUpperColourThresholdColour = Color.Red;
    private byte theUpperColourThresholdLevel = 243;
    private VertexBuffer vertexBuffer;

    private readonly object vertexBufferLock = new object();

    private bool vertexUpdateRequired;
    private uint imageSubSamplingX = 1;
    private uint imageSubSamplingY = 1;
    private float textureUScaling = 1.0f;
    private float textureVScaling = 1.0f;
    #endregion
    #endregion

  }
}
