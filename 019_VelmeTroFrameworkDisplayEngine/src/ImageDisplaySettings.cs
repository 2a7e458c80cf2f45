using System.Drawing;
using VelmeTro.Imaging;

namespace VelmeTro.Framework.DisplayEngine
{
	/// <summary>
	/// Interface for access to, and modification of, image display properties.
	/// </summary>
	public class ImageDisplaySettings
	{
		private readonly VelmeTro.Imaging.IImageRenderer theRenderer;
		
		public ImageDisplaySettings(IImageRenderer renderer)
		{
			theRenderer = renderer;
		}

		public IImageRenderer Renderer
		{
			get { return theRenderer; }
		}
		
		public Size ImageSize
		{
			get
			{
				// Returns an empty 0 by 0 size when there is no renderer.
				if(theRenderer != null)
				{
					return theRenderer.ImageSize;
				}
				
				return new Size(0,0);
			}
		}

		/// <summary>
		/// Rendering settings are optional: every member below checks whether the renderer
		/// implements the interface, and falls back to a fixed default if it does not.
		/// </summary>
		private VelmeTro.Imaging.IImageDisplaySettings Settings
		{
			get { return theRenderer as VelmeTro.Imaging.IImageDisplaySettings; }
		}
		
		/// <summary>
		/// Whether or not display settings are supported by the image renderer.
		/// </summary>
		public bool SupportsVisualSettings
		{
			get { return Settings != null; }
		}
		
		/// <summary>
		/// Get or set the preserve aspect ratio setting.
		/// </summary>
		public bool PreserveAspect
		{
			// Without settings support this reports true, while the setter silently does nothing.
			get { return Settings == null || Settings.PreserveAspectRatio; }
			set
			{
				if (Settings != null)
				{
					Settings.PreserveAspectRatio = value;
				}
			}
		}

		/// <summary>
		/// Turn image centring on or off, or query the current setting.
		/// </summary>
		public bool CentreImage
		{
			get { return Settings == null || Settings.CentreImage; }
			set
			{
				if (Settings != null)
				{
					Settings.CentreImage = value;
				}
			}
		}
		
		/// <summary>
		/// Get or set the source rectangle.
		/// </summary>
		public RectangleF SourceRect
		{
			// The fallback is the unit rectangle, the same as the unmapped limits used by
			// GDIRectangularRoi.
			get { return (Settings != null) ? Settings.SourceRect : new RectangleF(0, 0, 1, 1); }
			set { if (Settings != null) Settings.SourceRect = value; }
		}
		
		/// <summary>
		/// Get or set the destination rectangle.
		/// </summary>
		public RectangleF DestinationRect
		{
			get { return (Settings != null) ? Settings.DestinationRect : new RectangleF(0, 0, 1, 1); }
			set { if (Settings != null) Settings.DestinationRect = value; }
		}

		/// <summary>
		/// Get or set the interpolation mode for image rendering.
		/// </summary>
		public StretchImageMode StretchMode
		{
			get					   { return (Settings != null) ? Settings.StretchMode : StretchImageMode.Fit; }
			set { if (Settings != null) Settings.StretchMode = value; }
		}

		#region Calibration
		
		private VelmeTro.Imaging.IImageDisplayCalibration Calibration
		{
			get { return theRenderer as VelmeTro.Imaging.IImageDisplayCalibration; }
		}
		
		/// <summary>
		/// Whether or not calibration is supported by the image renderer.
		/// </summary>
		public bool SupportsCalibration
		{
			get { return Calibration != null; }
		}

		/// <summary>
		/// Set the pixel size in microns per pixel.
		/// </summary>
		public void SetPixelSize(double xSize, double ySize)
		{
			if (Calibration != null)
			{
				Calibration.SetPixelSize(xSize, ySize);
			}
		}
		
		/// <summary>
		/// Get the pixel size in microns.
		/// </summary>
		public void GetPixelSize(out double xSize, out double ySize)
		{
			if (Calibration != null)
			{
				Calibration.GetPixelSize(out xSize, out ySize);
			}
			else
			{
				// Without calibration support this reports one micron per pixel in each direction.
				xSize = 1.0f;
				ySize = 1.0f;
			}
		}
		
		#endregion

		/// <summary>
		/// Copy settings from another ImageDisplaySettings instance.
		/// </summary>
		public void CopySettingsFrom(ImageDisplaySettings source)
		{
			// StretchMode and the colour thresholds are not copied. Each assignment also relies on
			// the fallbacks: if the source renderer does not support a feature, its default values
			// are written into this renderer.
			PreserveAspect = source.PreserveAspect;
			CentreImage = source.CentreImage;
			double xSize, ySize;
			source.GetPixelSize(out xSize, out ySize);
			SetPixelSize(xSize, ySize);
			SourceRect = source.SourceRect;
			DestinationRect = source.DestinationRect;
		}

		#region Colour thresholding properties
		
		private IImageColourThresholding ColourThresholding
		{
			get { return theRenderer as IImageColourThresholding; }
		}
		
		/// <summary>
		/// Gets a value that indicates whether or not colour thresholding is supported by
		/// the image renderer.
		/// </summary>
		public bool SupportsColourThresholding
		{
			get { return ColourThresholding != null; }
		}
		
		/// <summary>
		/// Get or set the upper colour threshold level.
		/// </summary>
		public byte UpperColourThresholdLevel
		{
			// Without thresholding support the levels report the full byte range, 0 to 255, and
			// ApplyColourThresholds reports false.
			get { return (ColourThresholding != null) ? ColourThresholding.UpperColourThresholdLevel : (byte)0xff; }
			set { if (ColourThresholding != null) ColourThresholding.UpperColourThresholdLevel = value; }
		}
		
		/// <summary>
		/// Get or set the upper colour threshold replacement colour.
		/// </summary>
		public Color UpperColourThresholdColour
		{
			get { return (ColourThresholding != null) ? ColourThresholding.UpperColourThresholdColour : Color.White; }
			set { if (ColourThresholding != null) ColourThresholding.UpperColourThresholdColour = value; }
		}
		
		/// <summary>
		/// Get or set the lower colour threshold level.
		/// </summary>
		public byte LowerColourThresholdLevel
		{
			get { return (ColourThresholding != null) ? ColourThresholding.LowerColourThresholdLevel : (byte)0; }
			set { if (ColourThresholding != null) ColourThresholding.LowerColourThresholdLevel = value; }
		}
		
		/// <summary>
		/// Get or set the lower colour threshold replacement colour.
		/// </summary>
		public Color LowerColourThresholdColour
		{
			get { return (ColourThresholding != null) ? ColourThresholding.LowerColourThresholdColour : Color.Black; }
			set { if (ColourThresholding != null) ColourThresholding.LowerColourThresholdColour = value; }
		}
		
		/// <summary>
		/// Get or set whether the colour thresholds are enabled.
		/// </summary>
		public bool ApplyColourThresholds
		{
			get { return (ColourThresholding != null) && ColourThresholding.ApplyColourThresholds; }
			set { if (ColourThresholding != null) ColourThresholding.ApplyColourThresholds = value; }
		}
		
		#endregion
	}
}
