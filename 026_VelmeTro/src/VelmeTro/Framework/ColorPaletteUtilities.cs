using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace VelmeTro.Framework
{
	/// <summary>
	/// Utilitiy methods to create color palette for an image with bit depth of 1,4 or 8.
	/// </summary>
	public static class ColorPaletteUtilities
	{
		/// <summary>
		/// Get a default color palette for the given image format.
		/// </summary>
		/// <param name="imageFormat">image format, cannot be <c>null</c></param>
		public static ColorPalette CreateColorPalette(PixelFormat imageFormat)
		{
			switch (imageFormat)
			{
				case PixelFormat.Format1bppIndexed:
				case PixelFormat.Format4bppIndexed:
				case PixelFormat.Format8bppIndexed:
					// A 1x1 bitmap of the indexed format is the way to obtain a palette of the
					// right size: 2, 16 or 256 entries.
					Bitmap bitmap = new Bitmap(1, 1, imageFormat);
					// Palette returns a copy, so it stays usable after the bitmap is disposed.
					ColorPalette colorPalette = bitmap.Palette;
					bitmap.Dispose();
					return colorPalette;
				default:
					throw new ArgumentException("Cannot create a colour palette for a non-indexed image format.", "imageFormat");
			}
		}

		/// <summary>
		/// Create a color palette with the given format using the given color table.
		/// </summary>
		/// <param name="imageFormat">indexed image format, cannot be <c>null</c></param>
		/// <param name="paletteEntries">colour table, cannot be <c>null</c></param>
		/// <remarks>
		/// 1. PaletteEntries must be in descending order. The index of the background color is 0. 
		/// The index is increased with the intensity of the color. 
		/// The index of the foreground color is the last index in the PaletteEntries array. 
		/// E.g. {background, foreground}
		/// </remarks>
		public static ColorPalette CreateColorPalette(PixelFormat imageFormat, Color[] paletteEntries)
		{
			ColorPalette colorPalette = CreateColorPalette(imageFormat);

			// Palette length drives the loop, so a short colour table is padded with its last
			// colour; e.g. {black, white} for 8bpp gives black then 255 whites. An empty table
			// throws an index error.
			for (int i = 0; i < colorPalette.Entries.Length; i++)
			{
				if (i < paletteEntries.Length)
				{
					colorPalette.Entries[i] = paletteEntries[i];
				}
				else
				{
					colorPalette.Entries[i] = paletteEntries[paletteEntries.Length - 1];
				}
			}
			return colorPalette;
		}

		/// <summary>
		/// Creates a palette permits to monochrome image be displayed in a specific way.
		/// </summary>
		/// <param name="imageFormat">indexed image format, cannot be <c>null</c></param>
		/// <param name="background">background color, cannot be <c>null</c></param>
		/// <param name="foreground">foreground color, cannot be <c>null</c></param>
		/// <returns>The color palette.</returns>
		public static ColorPalette CreateBinaryColorPalette(PixelFormat imageFormat, Color background, Color foreground)
		{
			// color of zero byte = background, color of one(s) byte = foreground
			Color[] paletteEntries = new Color[] {background, foreground};
			return CreateColorPalette(imageFormat, paletteEntries);
		}

		/// <summary>
		/// Create a color palette for a gray scale image.
		/// </summary>
		/// <remarks>
		/// <para>Every indexed value represents a specific color .</para>
		/// <para>The following pixel format values are supported :</para>
		/// <para><c>PixelFormat.Format1bppIndexed</c> - 1-bit packed indexed : 1 bit per pixel. 8 pixels per byte.</para>
		/// <para><c>PixelFormat.Format4bppIndexed</c> - 4-bit packed indexed : 4 bits per pixel. 2 pixels per byte.</para>
		/// <para><c>PixelFormat.Format8bppIndexed</c> - 8-bit packed indexed : 8 bits per pixel. 1 pixels per byte.</para>
		/// </remarks>
		public static ColorPalette CreateGrayScaleColorPalette(PixelFormat imageFormat)
		{
			int numberOfColors;
			switch (imageFormat)
			{
				case PixelFormat.Format1bppIndexed:
					numberOfColors = 2;
					break;
				case PixelFormat.Format4bppIndexed:
					numberOfColors = 16;
					break;
				case PixelFormat.Format8bppIndexed:
					numberOfColors = 256;
					break;
				default:
					throw new ArgumentException("Invalid format", "imageFormat");
			}

			// Step spreads intensities over 0-255: 2 colours step 128 (0,128), 16 step 16
			// (0..240), 256 step 1 (0..255).
			int intensityStepSize = 256 / numberOfColors;
			Color[] paletteEntries = new Color[numberOfColors];
			for (int index = 0; index < numberOfColors; index++)
			{
				// Alpha is fully opaque, so index 0 is opaque black.
				paletteEntries[index] = Color.FromArgb(
					255, index * intensityStepSize, index * intensityStepSize, index * intensityStepSize);
			}
			return CreateColorPalette(imageFormat, paletteEntries);
		}

		/// <summary>
		/// Set color palette for the given image.
		/// </summary>
		/// <param name="image">the image, cannot be <c>null</c>.</param>
		/// <param name="background">Background color.</param>
		/// <param name="foreground">Foreground color.</param>
		/// <exception cref="ArgumentNullException">If the image is <c>null</c>.</exception>
		/// <remarks>
		/// The indexed value to represent the given background color is zero. 
		/// The indexed value to represent the given foreground color is one.
		/// </remarks>
		public static void SetBinaryColorPalette(Image image, Color background, Color foreground)
		{
			if (image == null)
			{
				throw new ArgumentNullException("image");
			}
			// Palette must be reassigned because the getter returns a copy; a non-indexed image
			// makes CreateColorPalette throw.
			image.Palette = ColorPaletteUtilities.CreateBinaryColorPalette(image.PixelFormat, background, foreground);
		}

		/// <summary>
		/// Returns whether or not the colour palette represents a grayscale colour scheme.
		/// </summary>
		/// <param name="palette">the palette to check, cannot be <c>null</c>.</param>
		/// <exception cref="ArgumentNullException">If the palette is <c>null</c>.</exception>
		/// <returns><c>true</c> if the colour palette is a gray scaled, otherwise <c>false</c>.</returns>
		public static bool IsGrayScale(ColorPalette palette)
		{
			if (palette == null)
			{
				throw new ArgumentNullException("palette");
			}

			// An empty palette is reported as not gray scale.
			if (palette.Entries.GetLength(0) == 0)
			{
				return false;
			}
			foreach (Color color in palette.Entries)
			{
				// Only R, G and B are compared; alpha is ignored.
				if (color.R != color.G || color.G != color.B)
				{
					return false;
				}
			}
			return true;
		}
	}
}
