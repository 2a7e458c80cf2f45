using System;
using System.Drawing;
using Leadtools;
using Leadtools.ImageProcessing;

namespace VelmeTro.Framework
{
    /// <summary>
    /// Colour helpers of the processing controls.
    /// </summary>
    static class Helpers
    {
        /// <summary>
        /// Converts hue (degrees, 0..360), saturation and value (0..1) to red, green and blue (0..255).
        /// </summary>
        public static void HSVToRGB(ref double r, ref double g, ref double b, double h, double s, double v)
        {
            h = ((h % 360) + 360) % 360 / 60;
            int sector = (int)Math.Floor(h);
            double f = h - sector;
            double p = v * (1 - s), q = v * (1 - s * f), t = v * (1 - s * (1 - f));
            switch (sector)
            {
                case 0: r = v; g = t; b = p; break;
                case 1: r = q; g = v; b = p; break;
                case 2: r = p; g = v; b = t; break;
                case 3: r = p; g = q; b = v; break;
                case 4: r = t; g = p; b = v; break;
                default: r = v; g = p; b = q; break;
            }
            r *= 255;
            g *= 255;
            b *= 255;
        }

        /// <summary>
        /// Colours a grey image: the image becomes 24 bit and each pixel the colour scaled by its grey level.
        /// </summary>
        public static void ApplyFalseColour(ref IRasterImage image, Color colour)
        {
            ColorResolutionCommand toColour = new ColorResolutionCommand();
            toColour.BitsPerPixel = 24;
            toColour.Run(image);
            RasterImage raster = (RasterImage)image;
            for (int row = 0; row < raster.Height; row++)
            {
                for (int column = 0; column < raster.Width; column++)
                {
                    RasterColor pixel = raster.GetPixelColor(row, column);
                    int grey = (pixel.R + pixel.G + pixel.B) / 3;
                    raster.SetPixelColor(row, column, new RasterColor(colour.R * grey / 255, colour.G * grey / 255, colour.B * grey / 255));
                }
            }
        }
    }
}
