// Stand-in for the SharpVectors SVG library (SharpVectors.Dom.Svg, SharpVectors.Renderer.Gdi) that part 019's
// SvgGraphic uses: the document loads the SVG as XML and reads the root's width/height with their units; the GDI
// renderer draws the basic shapes (rect, circle, ellipse, line, polyline, polygon in groups) with fill and stroke.
using System;
using System.Drawing;
using System.Globalization;
using System.Xml;

namespace SharpVectors.Dom.Svg
{
	public enum SvgLengthType { Unknown = 0, Number, Percentage, Ems, Exs, Px, Cm, Mm, In, Pt, Pc }

	public interface ISvgLength
	{
		SvgLengthType UnitType { get; }
		double ValueInSpecifiedUnits { get; }
		void ConvertToSpecifiedUnits(SvgLengthType unitType);
	}

	public class SvgLength : ISvgLength
	{
		static readonly string[] Units = { "", "", "%", "em", "ex", "px", "cm", "mm", "in", "pt", "pc" };
		// millimetres per unit of the absolute types (CSS: 96 px and 72 pt to the inch)
		static readonly double[] Mm = { 0, 25.4 / 96, 0, 0, 0, 25.4 / 96, 10, 1, 25.4, 25.4 / 72, 25.4 / 6 };

		public SvgLength(string text)
		{
			text = (text ?? "100%").Trim();
			UnitType = SvgLengthType.Number;
			for (int i = 2; i < Units.Length; i++)
				if (text.EndsWith(Units[i], StringComparison.OrdinalIgnoreCase))
				{
					UnitType = (SvgLengthType)i;
					text = text.Substring(0, text.Length - Units[i].Length);
				}
			ValueInSpecifiedUnits = double.Parse(text, CultureInfo.InvariantCulture);
		}

		public SvgLengthType UnitType { get; private set; }
		public double ValueInSpecifiedUnits { get; private set; }

		public void ConvertToSpecifiedUnits(SvgLengthType unitType)
		{
			if (Mm[(int)UnitType] == 0 || Mm[(int)unitType] == 0)
				throw new NotSupportedException("Only absolute lengths convert.");
			ValueInSpecifiedUnits = ValueInSpecifiedUnits * Mm[(int)UnitType] / Mm[(int)unitType];
			UnitType = unitType;
		}
	}

	public class SvgAnimatedLength
	{
		public SvgAnimatedLength(string text) { AnimVal = new SvgLength(text); }
		public ISvgLength AnimVal { get; private set; }
	}

	public class SvgSvgElement
	{
		internal SvgSvgElement(XmlElement element)
		{
			Width = new SvgAnimatedLength(element.GetAttribute("width") == "" ? null : element.GetAttribute("width"));
			Height = new SvgAnimatedLength(element.GetAttribute("height") == "" ? null : element.GetAttribute("height"));
		}
		public SvgAnimatedLength Width { get; private set; }
		public SvgAnimatedLength Height { get; private set; }
	}

	public class SvgWindow
	{
		/// <summary>
		/// The inner width and height are ignored and kept nowhere in this stub, whereas the
		/// SharpVectors window keeps them as its viewport size.
		/// </summary>
		public SvgWindow(int innerWidth, int innerHeight) { }
		public string Src { get; set; }
		public SharpVectors.Renderer.Gdi.GdiRenderer Renderer { get; set; }
		public SvgDocument Document { get; set; }
	}

	public class SvgDocument : XmlDocument
	{
		public SvgDocument(SvgWindow window)
		{
			Window = window;
			XmlResolver = null;
		}

		public SvgWindow Window { get; private set; }

		public SvgSvgElement RootElement
		{
			get { return DocumentElement != null && DocumentElement.LocalName == "svg" ? new SvgSvgElement(DocumentElement) : null; }
		}

		public override void Load(string filename)
		{
			base.Load(filename);
			Window.Src = filename;
		}

		public void Render(SharpVectors.Renderer.Gdi.GdiRenderer renderer)
		{
			if (DocumentElement != null)
				renderer.Render(DocumentElement);
		}
	}
}

namespace SharpVectors.Renderer.Gdi
{
	public class GraphicsWrapper
	{
		private GraphicsWrapper(Graphics graphics) { Graphics = graphics; }
		public Graphics Graphics { get; private set; }
		public static GraphicsWrapper FromImage(Image image) { return new GraphicsWrapper(System.Drawing.Graphics.FromImage(image)); }
	}

	public class GdiRenderer
	{
		public GraphicsWrapper GraphicsWrapper { get; set; }
		public SharpVectors.Dom.Svg.SvgWindow Window { get; set; }
		public Graphics Graphics { get; set; }

		/// <summary>
		/// This stub draws only rect, circle, ellipse, line, polyline and polygon, recursing into g
		/// elements; paths, text, images, transforms, the style attribute and opacity are skipped.
		/// The SharpVectors GDI renderer draws those as well.
		/// </summary>
		internal void Render(XmlElement element)
		{
			foreach (XmlNode node in element.ChildNodes)
			{
				XmlElement e = node as XmlElement;
				if (e == null)
					continue;
				if (e.LocalName == "g")
				{
					Render(e);
					continue;
				}
				using (System.Drawing.Drawing2D.GraphicsPath path = Shape(e))
				{
					if (path == null)
						continue;
					Color fill = Paint(e, "fill", "black"), stroke = Paint(e, "stroke", "none");
					if (fill != Color.Empty)
						using (Brush brush = new SolidBrush(fill)) Graphics.FillPath(brush, path);
					if (stroke != Color.Empty)
						using (Pen pen = new Pen(stroke, Number(e, "stroke-width", 1))) Graphics.DrawPath(pen, path);
				}
			}
		}

		private static System.Drawing.Drawing2D.GraphicsPath Shape(XmlElement e)
		{
			var path = new System.Drawing.Drawing2D.GraphicsPath();
			switch (e.LocalName)
			{
				case "rect": path.AddRectangle(new RectangleF(Number(e, "x", 0), Number(e, "y", 0), Number(e, "width", 0), Number(e, "height", 0))); break;
				case "circle": path.AddEllipse(Number(e, "cx", 0) - Number(e, "r", 0), Number(e, "cy", 0) - Number(e, "r", 0), 2 * Number(e, "r", 0), 2 * Number(e, "r", 0)); break;
				case "ellipse": path.AddEllipse(Number(e, "cx", 0) - Number(e, "rx", 0), Number(e, "cy", 0) - Number(e, "ry", 0), 2 * Number(e, "rx", 0), 2 * Number(e, "ry", 0)); break;
				case "line": path.AddLine(Number(e, "x1", 0), Number(e, "y1", 0), Number(e, "x2", 0), Number(e, "y2", 0)); break;
				case "polyline":
				case "polygon":
					string[] n = e.GetAttribute("points").Split(new[] { ' ', ',', '\t', '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);
					PointF[] points = new PointF[n.Length / 2];
					for (int i = 0; i < points.Length; i++)
						points[i] = new PointF(float.Parse(n[2 * i], CultureInfo.InvariantCulture), float.Parse(n[2 * i + 1], CultureInfo.InvariantCulture));
					if (points.Length > 1) path.AddLines(points);
					if (e.LocalName == "polygon") path.CloseFigure();
					break;
				default: path.Dispose(); return null;
			}
			return path;
		}

		/// <summary>
		/// Only a "px" suffix is removed here, so a value such as "2em" or "50%" makes float.Parse
		/// throw FormatException, where SharpVectors converts the unit.
		/// </summary>
		private static float Number(XmlElement e, string name, float fallback)
		{
			string value = e.GetAttribute(name).Replace("px", "");
			return value == "" ? fallback : float.Parse(value, CultureInfo.InvariantCulture);
		}

		private static Color Paint(XmlElement e, string name, string fallback)
		{
			string value = e.GetAttribute(name);
			value = value == "" ? fallback : value;
			return value == "none" ? Color.Empty : ColorTranslator.FromHtml(value);
		}
	}
}
