using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using VelmeTro.General;

namespace VelmeTro.GUI
{
	/// <summary>
	/// One image of a RALVONOGallery (or a preview on its own): the image scaled into its box,
	/// its name and format below or beside it, a frame when selected and a red frame when active.
	/// The gallery lays thumbnails out and draws them itself (DrawThumb, DrawSizableThumb); placed
	/// as a control the thumbnail paints itself and selects itself on a click.
	/// </summary>
	[ToolboxItem(false)]
	public class RALVONOThumbnail : Control
	{
		private const int Gap = 4;
		private const int TextHeight = 14;

		private bool m_bSelected;
		private bool m_bIsActive;
		private bool m_bIsSelectable = true;
		private bool m_bIsVisible = true;
		private bool m_bFixedBorder;
		private int m_nPaddingHorizontal = Gap;
		private int m_nPaddingVertical = Gap;
		private int m_nIndex = -1;
		private int m_nOldIndex = -1;
		private int m_nImageWidth = 100;
		private int m_nImageHeight = 75;
		private ThumbnailSize m_SizeType = ThumbnailSize.Normal;
		private Image m_Image;
		private string m_ImageName = string.Empty;
		private string m_ImageFilename = string.Empty;
		private string m_FormatName = string.Empty;
		private string m_TooltipText;
		private Control m_ThumbOwner;
		private RALVONOContextMenu m_ContextMenu;

		public event EventHandler IndexChangedEventHandler;
		public event EventHandler SelectItemEventHandler;
		public event EventHandler UnSelectItemEventHandler;

		public RALVONOThumbnail()
		{
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.DoubleBuffer, true);
			Size = SizeOf(m_SizeType);
		}

		/// <summary>
		/// The size of a sizable thumbnail showing an image of width x height: the image with a
		/// padding all round and a line of text below it.
		/// </summary>
		public static void GetThumbnailSize(int width, int height, ref Size size)
		{
			size = new Size(width + 2 * Gap, height + 2 * Gap + TextHeight);
		}

		/// <summary>The size of a thumbnail of each fixed size type.</summary>
		private static Size SizeOf(ThumbnailSize sizeType)
		{
			switch (sizeType)
			{
				case ThumbnailSize.Large: return new Size(146, 160);
				case ThumbnailSize.Small: return new Size(170, 66);
				case ThumbnailSize.Mini: return new Size(160, 50);
			}
			return new Size(190, 82);
		}

		public bool Selected
		{
			get { return m_bSelected; }
			set { m_bSelected = value; Redraw(); }
		}

		/// <summary>The thumbnail the keyboard acts on (drawn with a red frame).</summary>
		public bool IsActive
		{
			get { return m_bIsActive; }
			set { m_bIsActive = value; Redraw(); }
		}

		/// <summary>Whether a click on the thumbnail selects it.</summary>
		[DefaultValue(true)]
		public bool IsSelectable
		{
			get { return m_bIsSelectable; }
			set { m_bIsSelectable = value; }
		}

		/// <summary>Position in the gallery; a change raises IndexChangedEventHandler.</summary>
		public int Index
		{
			get { return m_nIndex; }
			set
			{
				if (m_nIndex == value)
					return;
				m_nOldIndex = m_nIndex;
				m_nIndex = value;
				if (IndexChangedEventHandler != null)
					IndexChangedEventHandler(this, EventArgs.Empty);
			}
		}

		/// <summary>The position before the last change of Index.</summary>
		public int OldIndex
		{
			get { return m_nOldIndex; }
			set { m_nOldIndex = value; }
		}

		/// <summary>Whether the thumbnail is drawn at all.</summary>
		[DefaultValue(true)]
		public bool IsVisible
		{
			get { return m_bIsVisible; }
			set { m_bIsVisible = value; Redraw(); }
		}

		/// <summary>Draws the frame also when the thumbnail is neither selected nor active.</summary>
		[DefaultValue(false)]
		public bool FixedBorder
		{
			get { return m_bFixedBorder; }
			set { m_bFixedBorder = value; Redraw(); }
		}

		/// <summary>Space left and right of the image and text.</summary>
		public int PaddingHorizontal
		{
			get { return m_nPaddingHorizontal; }
			set { m_nPaddingHorizontal = value; Redraw(); }
		}

		/// <summary>Space above and below the image and text.</summary>
		public int PaddingVertical
		{
			get { return m_nPaddingVertical; }
			set { m_nPaddingVertical = value; Redraw(); }
		}

		public ThumbnailSize SizeType
		{
			get { return m_SizeType; }
			set
			{
				m_SizeType = value;
				if (value == ThumbnailSize.Sizable)
				{
					Size size = Size.Empty;
					GetThumbnailSize(m_nImageWidth, m_nImageHeight, ref size);
					Size = size;
				}
				else if (value != ThumbnailSize.Custom)
					Size = SizeOf(value);
				Redraw();
			}
		}

		/// <summary>Width of the image of a sizable thumbnail.</summary>
		public int ImageWidth
		{
			get { return m_nImageWidth; }
			set { m_nImageWidth = value; if (m_SizeType == ThumbnailSize.Sizable) SizeType = m_SizeType; }
		}

		/// <summary>Height of the image of a sizable thumbnail.</summary>
		public int ImageHeight
		{
			get { return m_nImageHeight; }
			set { m_nImageHeight = value; if (m_SizeType == ThumbnailSize.Sizable) SizeType = m_SizeType; }
		}

		public Image Image
		{
			get { return m_Image; }
			set { m_Image = value; Redraw(); }
		}

		/// <summary>The name shown under the image.</summary>
		public string ImageName
		{
			get { return m_ImageName; }
			set { m_ImageName = value; Redraw(); }
		}

		/// <summary>The file the image comes from.</summary>
		public string ImageFilename
		{
			get { return m_ImageFilename; }
			set { m_ImageFilename = value; }
		}

		/// <summary>A second line of text, e.g. the resolution.</summary>
		public string FormatName
		{
			get { return m_FormatName; }
			set { m_FormatName = value; Redraw(); }
		}

		public string TooltipText
		{
			get { return m_TooltipText; }
			set { m_TooltipText = value; }
		}

		/// <summary>The control that draws this thumbnail (the gallery's panel).</summary>
		[Browsable(false)]
		public Control ThumbOwner
		{
			get { return m_ThumbOwner; }
			set { m_ThumbOwner = value; }
		}

		[Browsable(false)]
		public RALVONOContextMenu RALVONOContextMenu
		{
			get { return m_ContextMenu; }
			set { m_ContextMenu = value; }
		}

		/// <summary>Draws the thumbnail at its Bounds with the image scaled into its box.</summary>
		public void DrawThumb(Graphics g, EnumAppearance appearance)
		{
			Draw(g, Bounds, false);
		}

		/// <summary>Draws the thumbnail at its Bounds with the image at ImageWidth x ImageHeight.</summary>
		public void DrawSizableThumb(Graphics g, EnumAppearance appearance)
		{
			Draw(g, Bounds, true);
		}

		private void Redraw()
		{
			Invalidate();
			if (m_ThumbOwner != null)
				m_ThumbOwner.Invalidate(true);
		}

		/// <summary>Called before the thumbnail is drawn, so a derived thumbnail can ask for its real image.</summary>
		protected virtual void OnDrawing()
		{
		}

		private void Draw(Graphics g, Rectangle bounds, bool sizable)
		{
			if (!m_bIsVisible)
				return;
			OnDrawing();
			RALVONOColor color = new RALVONOColor(Enabled);
			using (Brush back = new SolidBrush(m_bSelected ? color.GetSignalGray() : color.GetGrayWhite()))
				g.FillRectangle(back, bounds);

			// Large and sizable thumbnails show the text below the image, the others beside it.
			Rectangle imageBox, textBox;
			bool textBelow = sizable || m_SizeType == ThumbnailSize.Large;
			Rectangle inner = Rectangle.Inflate(bounds, -m_nPaddingHorizontal, -m_nPaddingVertical);
			if (sizable)
			{
				imageBox = new Rectangle(inner.X, inner.Y, m_nImageWidth, m_nImageHeight);
				textBox = new Rectangle(inner.X, imageBox.Bottom, inner.Width, TextHeight);
			}
			else if (textBelow)
			{
				int lines = string.IsNullOrEmpty(m_FormatName) ? 1 : 2;
				imageBox = new Rectangle(inner.X, inner.Y, inner.Width, inner.Height - lines * TextHeight);
				textBox = new Rectangle(inner.X, imageBox.Bottom, inner.Width, lines * TextHeight);
			}
			else
			{
				imageBox = new Rectangle(inner.X, inner.Y, inner.Height, inner.Height);
				textBox = new Rectangle(imageBox.Right + Gap, inner.Y, inner.Right - imageBox.Right - Gap, inner.Height);
			}

			if (m_Image != null && imageBox.Width > 0 && imageBox.Height > 0)
			{
				float scale = Math.Min((float)imageBox.Width / m_Image.Width, (float)imageBox.Height / m_Image.Height);
				if (sizable)
					scale = 1;
				SizeF shown = new SizeF(m_Image.Width * scale, m_Image.Height * scale);
				if (sizable)
					shown = imageBox.Size;
				RectangleF target = new RectangleF(imageBox.X + (imageBox.Width - shown.Width) / 2, imageBox.Y + (imageBox.Height - shown.Height) / 2, shown.Width, shown.Height);
				g.InterpolationMode = InterpolationMode.HighQualityBilinear;
				g.DrawImage(m_Image, target);
			}

			using (Font font = FontHelper.F01_Small)
			using (Brush text = new SolidBrush(color.GetBlackBlue()))
			using (StringFormat format = new StringFormat())
			{
				format.Alignment = textBelow ? StringAlignment.Center : StringAlignment.Near;
				format.LineAlignment = textBelow ? StringAlignment.Near : StringAlignment.Center;
				string lineText = StringHelpers.TruncateString(m_ImageName, textBox.Width, g, font);
				if (!string.IsNullOrEmpty(m_FormatName))
					lineText += "\n" + StringHelpers.TruncateString(m_FormatName, textBox.Width, g, font);
				g.DrawString(lineText, font, text, textBox, format);
			}

			if (m_bSelected || m_bIsActive || m_bFixedBorder)
			{
				using (Pen frame = new Pen(m_bIsActive ? color.GetCoralRed() : color.GetBlackBlue()))
					g.DrawRectangle(frame, bounds.X, bounds.Y, bounds.Width - 1, bounds.Height - 1);
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Draw(e.Graphics, ClientRectangle, m_SizeType == ThumbnailSize.Sizable);
		}

		/// <summary>A left click toggles the selection of a selectable thumbnail; a right click opens its menu.</summary>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if (e.Button == MouseButtons.Left && m_bIsSelectable)
			{
				Selected = !m_bSelected;
				EventHandler handler = m_bSelected ? SelectItemEventHandler : UnSelectItemEventHandler;
				if (handler != null)
					handler(this, EventArgs.Empty);
			}
			else if (e.Button == MouseButtons.Right && m_ContextMenu != null)
				m_ContextMenu.Show(this, e.Location);
		}
	}
}
