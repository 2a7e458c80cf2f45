using System;
using System.Text;
using  System.Drawing;

namespace VelmeTro.HardwareModel.InteropServices
{
    class TypeConversion2
    {
		/// <summary>
		/// Converts a Wide C-string into a .Net Framework String.
		/// </summary>
		/// <param name="wsz">Wide C-string pointer as a managed C++ wchar_t*.</param>
		public unsafe static string GetSystemString(char* wsz)
		{
			// A null pointer maps to a null string, not to an empty one.
			if (wsz != null)
				return(new string(wsz));
			else
				return(null);
		}

		/// <summary>
		/// Converts an ASCII C-string into a .Net Framework String.
		/// </summary>
		/// <param name="sz">Ascii C-string pointer as a managed C++ char*.</param>
		public unsafe static string GetSystemString(sbyte* sz)
		{
			if (sz != null)
			{
				// Counts bytes up to the terminator; the string constructor then widens each sbyte
				// with the default encoding.
				int length = (int)Module1.strlen(sz);
				return(new string(sz, 0, length));
			}
			else
				return(null);
		}

		/// <summary>
		/// Converts a C-style INT_RECT structure into a .Net Framework System.Drawing.Rectangle.
		/// </summary>
		/// <param name="rect">C-style INT_RECT*</param>
		public unsafe static Rectangle GetDrawingRectangle(ahm.INT_RECT* rect) 
		{
			// Native rectangles store width and height, so the right and bottom edges are worked
			// out; left 10 and width 20, for example, give right 30.
			if (rect != null)
				return(Rectangle.FromLTRB(rect->left, rect->top, rect->left + rect->width, rect->top + rect->height));
			else
				return(Rectangle.FromLTRB(0, 0, 0, 0));
		}
    }
}
