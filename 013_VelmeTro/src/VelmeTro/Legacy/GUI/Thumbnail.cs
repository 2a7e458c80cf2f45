using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Imaging;
using VelmeTro.Framework;
using VelmeTro.General;
using VelmeTro.Drawing;



//-------------------------------------------------------------------------	
namespace VelmeTro.Legacy.GUI 
{
    /// <summary>
	/// Encapsulates information about an item being displayed in an image gallery
	/// </summary>
	public class Thumbnail
        {
		#region Construction and destruction

        public Thumbnail(ImageThumbnailControl item, ThumbnailInfo info)
		{
			m_item = item;
			m_info = info;
        }

		#endregion


		#region Properties

		/// <summary>
		/// Gets or sets the bounding rectangle for the complete thumbnail.
		/// When set, invalidates the Image which is stored for the Thumbnail.
		/// </summary>
		public Rectangle Bounds
		{
			get
			{
				return m_bounds;
			}
			set
			{
				if (value.Size != m_bounds.Size)
				{
					m_image = null;
				}
				m_bounds = value;
			}
		}

		/// <summary>
		/// Insets by half the border width on each side, so a pen of BorderWidth drawn on it stays
		/// inside Bounds. For example, width 4 on a 100x100 box gives (2,2,96,96).
		/// </summary>
		public Rectangle BorderRectangle
		{
			get
			{
				int border = Info.BorderWidth/2;
				return new Rectangle(border + this.Bounds.Left, border + this.Bounds.Top, this.Bounds.Width - Info.BorderWidth, this.Bounds.Height - Info.BorderWidth);
			}
		}


		/// <summary>
		/// Formatting and visual method information on the complete thumb.
		/// </summary>
		public ThumbnailInfo Info
		{
			get
			{
				return m_info;
			}
			set
			{
				m_info = value;
			}
		}

		/// <summary>
		/// The rectangle which the thumbnail image occupies.
		/// </summary>
		public Rectangle ImageBounds
		{
			get
			{
				SizeF size  = GetItemNameSize();

				return new Rectangle(
                    (int)HorzMarginPixels + this.Bounds.Left,
					(int)VertMarginPixels + this.Bounds.Top,
					(int)(this.Bounds.Width - HorzMarginPixels*2),
					(int)(this.Bounds.Height - VertMarginPixels*2 - size.Height)
					);
			}
		}

        /// <summary>
		/// The rectangle which the thuumbnail text occupies
		/// </summary>
		public Rectangle TextBounds
        {
            get
            {
                SizeF size  = GetItemNameSize();

                // Centres the text horizontally. The rectangle width that follows is wider than
                // the text, and DrawString starts at the left edge.
                float horzMargin = (this.Bounds.Width - size.Width)/2;

                return new Rectangle
                        (
                        (int)(horzMargin + this.Bounds.Left),
                        (int)(this.Bounds.Height - VertMarginPixels - size.Height + this.Bounds.Top),
                        (int)(this.Bounds.Width  - horzMargin - HorzMarginPixels),
                        (int)(size.Height + 0.5)
                        );
            }
        }

        /// <summary>
		/// A rectangle of a scaled down size which can be perfectly positioned within a 'spot'
		/// allowed for a specific Thumbnail. 
		/// </summary>
		public Rectangle CentredImage
		{
			get
			{
				Image thumbnail =  GetThumbnail();

				// Abs keeps the offset positive when the scaled image exceeds ImageBounds, as
				// after the 20-pixel minimum.
				int vertOffset = Math.Abs(this.ImageBounds.Height - thumbnail.Height) / 2;
				int horzOffset = Math.Abs(this.ImageBounds.Width  - thumbnail.Width) / 2;

				return new Rectangle(horzOffset + (int)HorzMarginPixels + this.Bounds.Left,vertOffset + (int)VertMarginPixels + this.Bounds.Top, thumbnail.Width, thumbnail.Height);

			}
		}

		/// <summary>
		/// The item to which this information applies to
		/// </summary>
		public ImageThumbnailControl Item
		{
			get
			{
				return m_item;
			}
		}

		#endregion


		#region Methods

		public virtual void DrawItem(Graphics graphics) 
		{
            Size radius = new Size((int)(this.HorzMarginPixels * 2), (int)(this.VertMarginPixels * 2));
			// Must run before drawing, because GetThumbnail reads Item.Image and Item.ImageKey.
			Item.LoadRealThumbnailAsRequired();
            this.DrawBackground(graphics, radius);

            this.DrawImage(graphics);

			this.DrawText(graphics);
            this.DrawBorder(graphics, radius);
        }

        /// <summary>
		/// Draw the background for a selected item
		/// </summary>
		private void DrawBackground(Graphics graphics, Size radius)
		{
			if (this.Item.Selected)
			{
                Color controlBorderColor = Color.Empty;

                // An active selected item uses SelectedColour, and an inactive one uses
                // ActiveColour.
                if (Item.IsActive)
                    controlBorderColor = this.Info.SelectedColour;
                else
                    controlBorderColor = this.Info.ActiveColour;

                Draw.FillRoundedRectangle(graphics, controlBorderColor, this.BorderRectangle, radius);
			}
		}

		private void DrawImage(Graphics graphics)
		{
			Image thumbnail = this.GetThumbnail();

			// Placeholder images are drawn at half alpha.
			if (Item.HasDefaultImage)
			{
				graphics.DrawImage(
				thumbnail, 
				this.CentredImage, 
				0, 0, 
				thumbnail.Width, thumbnail.Height,
				GraphicsUnit.Pixel, 
				GetTranslucentAttributes());
			}
			else
			{
				graphics.DrawImage(thumbnail, this.CentredImage);
			}
		}

		private void DrawBorder(Graphics graphics, Size radius)
		{
			if (this.Item.Selected)
			{
                Draw.RoundedRectangle(graphics, Info.SelectedBorderColour, BorderRectangle, radius);
			}
			else
			{
				graphics.DrawRectangle(Info.BorderPen, this.BorderRectangle);
			}
        }

        /// <summary>
		/// Draw the text for an item
		/// </summary>
		private void DrawText(Graphics graphics)
		{
			// Determine the name and brush to use
			Brush brush = null;
			if (Item.Selected) 
			{
				brush = Info.SelectedTextBrush;
			}
			else
			{
				brush = Info.TextBrush;
			}

			try
			{
				// Do some drawing
				graphics.DrawString(
					m_item.Name, 
					Info.Font, 
					brush, 
					this.TextBounds, 
					StringFormat.GenericDefault);
			}
			catch (System.ArgumentException) {}
		}


		protected SizeF Em
		{
			get 
			{
				// Measures "M" again only when the font size changes. A change of face at the same
				// size keeps the old value.
				if (!m_emCache.HasValue
				    || m_cachedFontSize != m_info.Font.Size)
				{
					m_emCache = MeasureString("M");
					m_cachedFontSize = m_info.Font.Size;
				}
				return m_emCache.Value;
			}
		}


		/// <summary>
		/// Gets the size, in pixels, of a single thumbnail's text, 
		/// limited to the bounds less the margins.
		/// </summary>
		/// <returns>The size in pixels</returns>
		public SizeF GetItemNameSize() 
		{
			SizeF size;

			// Obtain filename string size
			if (string.IsNullOrEmpty(this.Item.Name))
			{
				 size = SizeF.Empty;
			}
			else
			{
				size = this.MeasureString(this.Item.Name);
			}
			
			// Clamps to the box inside the margins, so long names never push ImageBounds below
			// zero from the text.
			size = new SizeF(
				Math.Min(this.Bounds.Width - HorzMarginPixels*2, size.Width), 
				Math.Min(this.Bounds.Height - VertMarginPixels*2, size.Height));

			// Return size
			return size;
		}

        /// <summary>
		/// The width of an 'M' character scaled by the margin factor
		/// </summary>
		public float HorzMarginPixels
		{
			get
			{
				return Em.Width * Info.Margin;
			}
		}

		/// <summary>
		/// The height of an 'M' character scaled by the margin factor
		/// </summary>
		public float VertMarginPixels
		{
			get
			{
				return Em.Height * Info.Margin;
			}
		}

		Image GetThumbnail()
		{
			// Rebuilds the scaled bitmap when the bounds size, the item's image or the item size
			// changes. Bounds resets m_image when the size changes.
			if (m_image == null || m_imageKey != m_item.ImageKey
                || (object.Equals(Info.ItemSize, m_prevSize) == false))
			{
                m_prevSize = Info.ItemSize;
				m_imageKey = m_item.ImageKey;

                Size thumbBoundsSize = ScaleSize(m_item.Image.Size, ImageBounds.Size);
                // Below 20 pixels on either side, the image is scaled to fit 20x20 instead, so it
                // can overflow ImageBounds.
                if (thumbBoundsSize.Width > 20 && thumbBoundsSize.Height > 20)
                {
                    m_image = new Bitmap(m_item.Image, thumbBoundsSize);
                }
                else
                {
                    thumbBoundsSize = ScaleSize(m_item.Image.Size, new Size(20, 20));
                    m_image = new Bitmap(m_item.Image, thumbBoundsSize);
                }
			}
			return m_image;
		}


		protected virtual SizeF MeasureString(string text)
		{
			SizeF size;
			// A throwaway bitmap gives a Graphics to measure with. A zero-size Bounds would make
			// the Bitmap constructor throw.
			using (Image image = new Bitmap(this.Bounds.Width, this.Bounds.Height))
			using (Graphics graphics = Graphics.FromImage(image))
			{
				size = graphics.MeasureString(text, Info.Font);
			}
			return size;
		}

		/// <summary>
		/// Scales the size to the boundinng box defined by boundingBox.
		/// Used to format the image and the text
		/// </summary> 
		private static Size ScaleSize(Size original, Size boundingBox)
		{
			double originalHeight = original.Height;
			double originalWidth = original.Width;

			double scaledHeight = boundingBox.Height;
			double scaledWidth = boundingBox.Width;

			// Fits the side that reaches the box first and scales the other by the aspect ratio. For
			// example, 400x300 into 100x100 gives 100x75. The short side is never below 1.
			if (originalHeight * scaledWidth > originalWidth * scaledHeight)
			{
				scaledWidth = scaledHeight * (originalWidth / originalHeight);
				if (scaledWidth < 1)
				{
					scaledWidth = 1;
				}
			}
			else
			{
				scaledHeight = scaledWidth * (originalHeight / originalWidth);
				if (scaledHeight < 1)
				{
					scaledHeight = 1;
				}
			}
			return new Size((int)scaledWidth, (int)scaledHeight);
		}

		/// <summary>
		/// The alpha transparency used to draw default images
		/// </summary>
		private static ImageAttributes GetTranslucentAttributes()
		{
            // Built once and shared by every thumbnail.
            if (m_attribute != null)
                return m_attribute;
        
            float alpha = 0.5F;

            float[][] colorMatrixElements = { 
                            new float[] {1,0,0,0, 0},
                            new float[] {0,1,0,0, 0},
                            new float[] {0,0,1,0, 0},
                            new float[] {0,0,0,alpha, 0},
                                            new float[] {0, 0, 0, 0, 1}};

            ColorMatrix colorMatrix = new ColorMatrix(colorMatrixElements);
            m_attribute = new ImageAttributes();
            m_attribute.SetColorMatrix(colorMatrix, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);
		    return m_attribute;
        }
        #endregion


		#region Private data
		private Rectangle m_bounds = new Rectangle(0, 0, 10, 10);
		private Image m_image;
        private int m_imageKey= -1;
        private Size m_prevSize = Size.Empty;
		private static ImageAttributes m_attribute;
		private  ImageThumbnailControl m_item;
		private  ThumbnailInfo m_info;
		private SizeF? m_emCache;
		private float m_cachedFontSize;

		#endregion
	}
}
