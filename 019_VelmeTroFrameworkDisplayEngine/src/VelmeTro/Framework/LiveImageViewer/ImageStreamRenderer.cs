using System;
using System.Drawing;
using VelmeTro.Framework.DisplayEngine;
using VelmeTro.Framework.DisplayEngine.Extensions;
using VelmeTro.HardwareModel;
using VelmeTro.HardwareModel.ImageSource;
using VelmeTro.Imaging;
using Microsoft.DirectX.Direct3D;
using ImageConverter = VelmeTro.HardwareModel.ImageSource.ImageConverter;
using Rectangle = System.Drawing.Rectangle;
using Size = System.Drawing.Size;

namespace VelmeTro.Framework.LiveImageViewer
{
	/// <summary>
	/// This is an implementation of a display item that can render images from an image stream.
	/// </summary>
	public partial class ImageStreamRenderer : ImageRendererBase, IImageReceiver, IImageStreamRenderer, IDisposable
	{
		#region Member
		/// <summary>
		/// Property keys looked up on the stream's property set; the three must match the ids the
		/// stream exposes for the size-limit flag and the padded maximum width and height.
		/// </summary>
		private const int ImageStreamSizeLimitsEnabledKey = 9194;
		private const int DeferredStreamXSizeMaxKey = 9195;
		private const int DeferredStreamYSizeMaxKey = 9196;

		/// <summary>
		/// Kept alongside the stream site because the property lookups need the stream as
		/// ImageStream, while the site only holds it as BasicImageStream.
		/// </summary>
		private IImageStream theInputStream;
		private readonly object newImageLock = new object();
		private IImage newImage = null;
		private bool renderingEnabled = true;
		private BasicStreamSite theStreamSite;
		/// <summary>
		/// Size of the last frame shown, with height made positive; used as the fallback size when
		/// the stream has no image control or info.
		/// </summary>
		private Size lastStreamImageSize = new Size(0, 0);
		#endregion

		#region constructor
		/// <summary>
		/// Initializes a new instance of the <see cref="ImageStreamRenderer"/> class.
		/// </summary>
		public ImageStreamRenderer()
		{
			UseDoubleBuffering = true;

			// stream site that handles automatic image receiver registration/unregistration 
			theStreamSite = new BasicStreamSite();
			// The site registers and unregisters this renderer as the stream's receiver, so frames
			// arrive through IImageReceiver.NewImage.
			theStreamSite.ImageReceiver = this;
			// StreamStarted resets the frame counter, so the frame rate is measured per stream
			// run.
			theStreamSite.StreamStarted += ImageStreamStarted;
			theStreamSite.StreamStopped += ImageStreamStopped;
		}
		#endregion

		#region IImageStreamRenderer implementation

		/// <summary>
		/// Clear the image on the display
		/// </summary>
		public void ClearLastImage()
		{
			SetImage(null);
		}

		/// <summary>
		/// Sets the image to be displayed
		/// </summary>
		/// <param name="image">the image to render</param>
		public void SetDisplayImage(object image)
		{
			SetImage(image);
		}
		/// <summary>
		/// sets the input stream for the image to render from.
		/// </summary>
		/// <param name="stream">the stream to render images from</param>
		public void SetInputStream(IImageStream stream)
		{
			// unsupported stream type?
			if (stream != null && !CanRenderStream(stream))
			{
				throw new ArgumentException(string.Format("Unsupported input stream type [{0}]", stream.GetType().ToString()), "InputStream");
			}

			// A stream that is not a BasicImageStream becomes null here, so passing null detaches
			// the site from any stream.
			theStreamSite.SetStream(stream as BasicImageStream);
			theInputStream = stream;
		}
		#endregion

		#region public methods
		/// <summary>
		/// Gets the currently displayed frame rate
		/// </summary>
		public double FrameRate { get { return _frameRate; } }

		/// <summary>
		/// tells us if we can render the provided image stream
		/// </summary>
		/// <param name="stream"></param>
		/// <returns></returns>
		public bool CanRenderStream(IImageStream stream)
		{
			// Null throws here, so callers that allow clearing the stream must check before
			// calling.
			if (stream == null)
				throw new ArgumentNullException("stream");

			return stream is BasicImageStream;
		}

		/// <summary>
		/// handles getting the image to copy to the clipboard
		/// </summary>
		/// <returns>image that has been copied to the clipboard</returns>
		public override Image GetCurrentImage()
		{
			// Locks on this, the same object ProcessLiveImage holds while disposing the direct
			// image, so the image cannot be disposed while it is being converted.
			lock (this)
			{
				// get our current image
				IImage image = GetImageDirect() as IImage;

				if (image != null)
				{
					return ImageConverter.ToImage(image);
				}
			}

			return base.GetCurrentImage();
		}

		/// <summary>
		/// gets or sets if we are getting new images or not
		/// </summary>
		public bool RenderingEnabled
		{
			get { return renderingEnabled; }
			set { renderingEnabled = value; }
		}

		/// <summary>
		/// returns the currently displayed zoom value
		/// </summary>
		public double ZoomFactor
		{
			get
			{
				if (ImageSize.Width != 0)
				{
					// Ratio of on-screen width to source width, e.g. a 512 pixel image drawn 1024
					// wide gives 2.0; a zero width returns 1.0 so the division never runs on zero.
					return (theTargetRect.Width / ImageSize.Width);
				}
				return 1.0;
			}
		}
		#endregion

		#region protected methods
		/// <summary>
		/// Checks the provided image as to if the ImageRenderer can display it
		/// </summary>
		/// <param name="image">the image to check</param>
		/// <returns>true if we can display the image</returns>
		override protected bool IsValidImageType(object image)
		{
			return (image is IImage) || base.IsValidImageType(image);
		}

		/// <summary>
		/// copies the provided image to our texture
		/// </summary>
		/// <param name="image">the image to copy to our texture</param>
		override protected void CopyImageToTexture(object image)
		{
			if (image is IImage)
			{
				CopyImageToTexture((IImage)image);
			}
			else
			{
				base.CopyImageToTexture(image);
			}
		}

		/// <summary>
		/// Gets the display region of the current image
		/// </summary>
		/// <returns>the area of the original image to display</returns>
		override protected Rectangle GetImageDisplayRegion()
		{
			lock (this)
			{
				// get our current image
				object image = GetImageDirect();

				if (image is IImage)
				{
					return GetImageDisplayRegion((IImage)image);
				}
				if (null == image)
				{
					// With no frame yet, the region is taken from the stream's reported size so
					// the source rectangle still maps to pixels.
					var sz = GetStreamImageSize();
					return new Rectangle((int)(sz.Width * SourceRect.Left), (int)(sz.Height * SourceRect.Top), (int)(sz.Width * SourceRect.Width), (int)(sz.Height * SourceRect.Height));
				}

				return base.GetImageDisplayRegion();
			}
		}

		/// <summary>
		/// gets the size of the provided image
		/// </summary>
		/// <param name="image">the image to analyze</param>
		/// <returns>image size</returns>
		override protected Size GetImageSize(object image)
		{
			if (image is IImage)
			{
				// Image heights can be negative, as bottom-up bitmaps are, so both dimensions are
				// made positive.
				return new Size(Math.Abs(((IImage)image).GetImageInfo().GetWidth()), Math.Abs(((IImage)image).GetImageInfo().GetHeight()));
			}
			if (image == null)
			{
				return GetStreamImageSize();
			}
			return base.GetImageSize(image);
		}

		/// <summary>
		/// returns the size of the pixels taking into consideration the provided stream's image size limits.
		/// </summary>
		/// <param name="xSize">x pixel size</param>
		/// <param name="ySize">y pixel size</param>
		override protected void GetAdjustedPixelSize(out double xSize, out double ySize)
		{
			// Scales the base pixel size by nominal over actual size: a 2048 wide padded nominal
			// size over a 1024 wide image doubles xSize.
			base.GetAdjustedPixelSize(out xSize, out ySize);
			Size imageSize = GetImageSize();
			Size nominalImageSize = GetNominalImageSize();

			// An empty size on either side means no ratio can be formed, so the base pixel size is
			// returned unchanged.
			if (!imageSize.IsEmpty && !nominalImageSize.IsEmpty)
			{
				double xZoom = (double)nominalImageSize.Width / imageSize.Width;
				double yZoom = (double)nominalImageSize.Height / imageSize.Height;
				xSize = xSize * xZoom;
				ySize = ySize * yZoom;
			}
		}
		#endregion

		#region private properties

		/// <summary>
		/// Tells us if the stream pass in is a DF sized stream and pads the dimension
		/// </summary>
		private bool StreamSizeLimitsEnabled
		{
			get
			{
				bool sizeLimits = false;
				// get the device of this stream
				VelmeTro.HardwareModel.Properties properties = GetStreamProperties(theInputStream);
				if (properties != null)
				{
					// The flag is read only when the property exists, has access rights of at
					// least 1 and holds a bool; otherwise it counts as off.
					var sizeLimitsProperty = properties.FindProperty(ImageStreamSizeLimitsEnabledKey);
					if (sizeLimitsProperty != null && sizeLimitsProperty.GetInfo().GetAccessRights() >= 1)
					{
						PropertyValueBool theSizeLimitsBaseValue = sizeLimitsProperty.GetValue() as PropertyValueBool;
						if (theSizeLimitsBaseValue != null)
						{
							sizeLimits = theSizeLimitsBaseValue.GetValue();
						}
					}
				}
				return sizeLimits;
			}
		}
		#endregion

		#region private methods

        /// <summary>
        /// Returns null for any stream that is not an ImageStream, including null.
        /// </summary>
        internal static VelmeTro.HardwareModel.Properties GetStreamProperties(IImageStream stream)
        {
            VelmeTro.HardwareModel.Properties tempProperties = null;
            var theStream = stream as VelmeTro.HardwareModel.ImageSource.ImageStream;
            if (theStream != null)
            {
                tempProperties = theStream.GetProperties();
            }
            return tempProperties;
        }


		/// <summary>
		/// Gets the nominal image size that we want to display for
		/// 
		/// This method takes into account the DS/DF style streams for computing the nominal size of the incoming stream
		/// </summary>
		/// <returns></returns>
		private Size GetNominalImageSize()
		{
			// Starts from the actual image size; each dimension is replaced only if its maximum
			// property is readable and holds an int.
			Size imageSize = GetImageSize();

			// If this is a DS segment and we should do padding
			if (StreamSizeLimitsEnabled)
			{
				// get the streaming device to get from
				VelmeTro.HardwareModel.Properties tempProperties = GetStreamProperties(theInputStream);
				// Find the Image size properties on the device
				var maxWidthProperty = tempProperties.FindProperty(DeferredStreamXSizeMaxKey);
				if (maxWidthProperty != null && maxWidthProperty.GetInfo().GetAccessRights() >= 1)
				{
					PropertyValueInt theImageXMaxValue = maxWidthProperty.GetValue() as PropertyValueInt;
					if (null != theImageXMaxValue)
					{
						// Set the size to what the max nominal size is
						imageSize.Width = theImageXMaxValue.GetValue();
					}
				}
				var maxHeightProperty = tempProperties.FindProperty(DeferredStreamYSizeMaxKey);
				if (maxHeightProperty != null && maxHeightProperty.GetInfo().GetAccessRights() >= 1)
				{
					PropertyValueInt theImageYMaxValue = maxHeightProperty.GetValue() as PropertyValueInt;
					if (null != theImageYMaxValue)
					{
						// Set the size to what the max nominal size is
						imageSize.Height = theImageYMaxValue.GetValue();
					}
				}
			}
			return imageSize;
		}


		/// <summary>
		/// Gets the image display region just based on the input image and the source
		/// rectangle
		/// </summary>
		/// <param name="image"></param>
		/// <returns></returns>
		private Rectangle GetImageDisplayRegion(IImage image)
		{
			int bmpWidth = image.GetImageInfo().GetWidth();
			// Only the height is made positive here, as GetImageSize does for both; the width is
			// used as reported.
			int bmpHeight = Math.Abs(image.GetImageInfo().GetHeight());
			return new Rectangle(
				(int)(bmpWidth * SourceRect.Left),
				(int)(bmpHeight * SourceRect.Top),
				(int)(bmpWidth * SourceRect.Width),
				(int)(bmpHeight * SourceRect.Height));
		}
		#endregion


		#region IImageReceiver Members
		/// <summary>
		/// receives an new image
		/// </summary>
		/// <param name="image">the provided image</param>
		void IImageReceiver.NewImage(IImage image)
		{

			try
			{
				// here we are receiving an image through the image stream
				lock (newImageLock)
				{
					// release the current image if we have one since it was never used
					if (newImage != null)
					{
						var disposableImage = newImage as IDisposable;
						if (disposableImage != null)
							disposableImage.Dispose();
					}
					newImage = image;

					// make the call to process the image
					ProcessLiveImage();
				}
			}
			catch (System.Exception ex)
			{
				// Errors are reported rather than thrown, so a failing frame does not propagate
				// into the stream's delivery thread.
				ReportError(ex, "ImageStreamRenderer.IImageReceiver.NewImage");
			}
		}

		/// <summary>
		/// Called when we are adding a new image to the display
		/// This call is made on different threads
		/// </summary>
		private void ProcessLiveImage()
		{
			// get a reference to the new image
			IImage imageToAdd;
			// Takes the pending frame and clears the slot under the lock so a frame is handed on
			// once and never disposed twice.
			lock (newImageLock)
			{
				imageToAdd = newImage;
				newImage = null; // reset this now
			}

			// should we add this image with the ImageRenderer?
			if (null != imageToAdd)
			{
				if (renderingEnabled)
				{
					// try and set the image
					try
					{
						lock (this)
						{
							// delete these if we have it
							var disposableDirectImage = GetImageDirect() as IDisposable;
							if (null != disposableDirectImage)
							{
								disposableDirectImage.Dispose();
								SetImageDirect(null);
							}
						}

						// set the image so that it shows on the display
						SetImage(imageToAdd);

						// grab these for next time
						var imageInfo = imageToAdd.GetImageInfo();
						// Recorded only after SetImage succeeds, so a failing frame leaves the
						// fallback size unchanged.
						lastStreamImageSize.Width = imageInfo.GetWidth();
						lastStreamImageSize.Height = Math.Abs(imageInfo.GetHeight());
					}
					catch (System.Exception ex)
					{
						ReportError(ex, "ProcessLiveImage - setting new image");
					}
				}
				else
				{
					// release the image we are not using
					var disposableImageToAdd = imageToAdd as IDisposable;
					// Frames that arrive while rendering is disabled are still counted for the
					// frame rate, so it reflects arrival, not display.
					if (null != disposableImageToAdd)
					{
						disposableImageToAdd.Dispose();
					}
				}

				// time to update the frame counter
				_frameCounter++;
				TimeSpan diff = DateTime.Now - _frameCounterStartTime;
				// The rate is recomputed on every frame after the first second, e.g. 45 frames
				// over 1.5 s gives 30.
				if (diff > TimeSpan.FromSeconds(1))
				{
					_frameRate = (_frameCounter / diff.TotalSeconds);
					// The window restarts only after more than 5 frames, so at low rates it keeps
					// growing until enough frames arrive.
					if (_frameCounter > 5)
					{
						_frameCounter = 0;
						_frameCounterStartTime = DateTime.Now;
					}
				}
			}
		}

		#endregion

		#region the stream site monitoring code
		private int _frameCounter;
		private DateTime _frameCounterStartTime;
		private double _frameRate;

		private void ImageStreamStarted(object sender, EventArgs e)
		{
			_frameCounter = 0;
			_frameRate = 0;
			_frameCounterStartTime = DateTime.Now;
		}

		private void ImageStreamStopped(object sender, EventArgs e)
		{ }

		#endregion

		#region Private Methods
		private Size GetStreamImageSize()
		{
			// False when the stream is null, which then falls through to the last known size.
			if (theInputStream is IImageStream)
			{
				IImageControl theControl = theInputStream.GetImageControl();
				if (theControl != null)
				{
					IImageInfo theInfo = theControl.GetImageInfo();
					if (theInfo != null)
					{
						var retSize = new Size(theInfo.GetWidth(), theInfo.GetHeight());
						// The info object is disposed after its size is read; the returned Size is
						// a copy and stays valid.
						var tmpDisposable = theInfo as IDisposable;
						if (tmpDisposable != null)
						{
							tmpDisposable.Dispose();
						}
						return retSize;
					}
				}
			}
			// Last known stream size that we used
			return lastStreamImageSize;
		}
		#endregion

		#region IDisposable Implementation
		/// <summary>
		/// Disposes our ImageStreamRenderer
		/// </summary>
		public void Dispose()
		{
			// release our resources
			Dispose(true);
			// Cleanup is done, so the finalizer need not run again.
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Disposes our ImageStreamRenderer
		/// </summary>
		/// <param name="disposing"></param>
		protected void Dispose(bool disposing)
		{
			// The stream site is a managed object, so it is touched only on an explicit Dispose,
			// never from the finalizer.
			if (disposing && null != theStreamSite)
			{
				theStreamSite.StreamStarted -= ImageStreamStarted;
				theStreamSite.Dispose();
			}
			theInputStream = null;
		}

		/// <summary>
		/// Finalizes our ImageStreamRenderer
		/// </summary>
		~ImageStreamRenderer()
		{
			Dispose(false);
		}
		#endregion
	}
}
