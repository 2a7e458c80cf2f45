using System;
using System.Drawing;

namespace VelmeTro.General
{
	/// <summary>
	/// Text helpers of the controls: cutting a text to a width and turning a ContentAlignment into
	/// the two StringAlignments of a StringFormat.
	/// </summary>
	public class StringHelpers
	{
		/// <summary>
		/// The text as it fits into width pixels in font: whole if it fits, else as many leading
		/// characters as fit followed by "...", or "" when not even that fits.
		/// </summary>
		public static string TruncateString(string text, int width, Graphics g, Font font)
		{
			if (string.IsNullOrEmpty(text) || g.MeasureString(text, font).Width <= width)
				return text;
			const string ellipsis = "...";
			for (int length = text.Length - 1; length > 0; length--)
			{
				string candidate = text.Substring(0, length) + ellipsis;
				if (g.MeasureString(candidate, font).Width <= width)
					return candidate;
			}
			return string.Empty;
		}

		public static StringAlignment ConvertContentAlignmentToHorizontalStringAlignment(ContentAlignment alignment)
		{
			switch (alignment)
			{
				case ContentAlignment.TopCenter:
				case ContentAlignment.MiddleCenter:
				case ContentAlignment.BottomCenter:
					return StringAlignment.Center;
				case ContentAlignment.TopRight:
				case ContentAlignment.MiddleRight:
				case ContentAlignment.BottomRight:
					return StringAlignment.Far;
			}
			return StringAlignment.Near;
		}

		public static StringAlignment ConvertContentAlignmentToVerticalStringAlignment(ContentAlignment alignment)
		{
			switch (alignment)
			{
				case ContentAlignment.MiddleLeft:
				case ContentAlignment.MiddleCenter:
				case ContentAlignment.MiddleRight:
					return StringAlignment.Center;
				case ContentAlignment.BottomLeft:
				case ContentAlignment.BottomCenter:
				case ContentAlignment.BottomRight:
					return StringAlignment.Far;
			}
			return StringAlignment.Near;
		}
	}
}
