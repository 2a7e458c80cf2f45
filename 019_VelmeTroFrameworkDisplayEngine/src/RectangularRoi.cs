using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;

namespace VelmeTro.Framework.DisplayEngine
{
	/// <summary>
	/// Example RectangularRoi for SelfRenderedOverlayItem. Uses Direct3D directly
	/// to render a rectangle.
	/// </summary>
	public class RectangularRoi : SelfRenderedOverlayItem
	{
		/// <summary>
		/// Held in local coordinates. The width and height may be negative after a right-drag that
		/// goes above or to the left of the origin.
		/// </summary>
		private RectangleF roiRect;
		private bool moveMode;
		private bool resizeMode;
		private Color displayColour;
		private Color normalColour = Color.Blue;
		private Color highlightColour = Color.Red;
		private int lineWidth = 2;

		/// <summary>
		/// Default constructor.
		/// </summary>
		public RectangularRoi()
		{
			roiRect = new Rectangle(0, 0, 10, 10);
			displayColour = normalColour;
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="rect">The Roi rectangle</param>
		/// <param name="colour">The rectangle colour</param>
		public RectangularRoi(Rectangle rect, Color colour)
		{
			roiRect = rect;
			normalColour = colour;
			displayColour = normalColour;
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="rect">The Roi rectangle</param>
		/// <param name="colour">The rectangle colour</param>
		public RectangularRoi(RectangleF rect, Color colour)
		{
			roiRect = rect;
			normalColour = colour;
			displayColour = normalColour;
		}

		/// <summary>
		/// Gets/Sets the X coordinate.
		/// </summary>
		public float X
		{
			get { return roiRect.X; }
			set { roiRect.X = value; }
		}

		/// <summary>
		/// Gets/Sets the Y coordinate.
		/// </summary>
		public float Y
		{
			get { return roiRect.Y; }
			set { roiRect.Y = value; }
		}

		/// <summary>
		/// Gets/Sets the width.
		/// </summary>
		public float Width
		{
			get { return roiRect.Width; }
			set { roiRect.Width = value; }
		}

		/// <summary>
		/// Gets/Sets the height.
		/// </summary>
		public float Height
		{
			get { return roiRect.Height; }
			set { roiRect.Height = value; }
		}

		/// <summary>
		/// Gets/Sets the normal Roi display colour.
		/// </summary>
		public Color Colour
		{
			get { return normalColour; }
			set { normalColour = value; }
		}

		/// <summary>
		/// Gets/Sets the Roi colour when the mouse cursor is over it.
		/// </summary>
		public Color HighlightColour
		{
			get { return highlightColour; }
			set { highlightColour = value; }
		}

		/// <summary>
		/// Gets/Sets the line width.
		/// </summary>
		public int LineWidth
		{
			get { return lineWidth; }
			set { lineWidth = value; }
		}

		protected override void OnRender(RenderEventArgs re)
		{
			base.OnRender(re);

			float left = roiRect.Left;
			float right = roiRect.Right;
			float top = roiRect.Top;
			float bottom = roiRect.Bottom;
			// The two corners are converted separately, so the rectangle is assumed to stay
			// axis-aligned through the transform.
			LocalToLogical(ref left, ref top);
			LocalToLogical(ref right, ref bottom);

			// Use the Direct3D line class to draw rectangle.
			Vector2[] stripArr = new Vector2[8];
			stripArr[0].X = left;
			stripArr[0].Y = top;
			stripArr[1].X = right;
			stripArr[1].Y = top;

			stripArr[2].X = right;
			stripArr[2].Y = top;
			stripArr[3].X = right;
			stripArr[3].Y = bottom;

			stripArr[4].X = right;
			stripArr[4].Y = bottom;
			stripArr[5].X = left;
			stripArr[5].Y = bottom;

			stripArr[6].X = left;
			stripArr[6].Y = bottom;
			stripArr[7].X = left;
			stripArr[7].Y = top;

			// Create a line object
			using (Line line = new Line(re.GraphicsDevice))
			{
				line.Width = lineWidth;
				line.Begin();
				line.Draw(stripArr, displayColour);
				line.End();
			}
		}

		protected override bool OnHitTest(MouseEventArgs e)
		{
			base.OnHitTest(e);

			// In local coordinates
			float localWidth = lineWidth;
			float localHeight = lineWidth;
			float localX = 0;
			float localY = 0;
			DisplayToLocal(ref localX, ref localY);
			DisplayToLocal(ref localWidth, ref localHeight);
			localWidth = Math.Abs(localWidth - localX);
			localHeight = Math.Abs(localHeight - localY);

			RectangleF rect = RectangleF.FromLTRB(Math.Min(roiRect.Left, roiRect.Right), Math.Min(roiRect.Top, roiRect.Bottom),
				Math.Max(roiRect.Left, roiRect.Right), Math.Max(roiRect.Top, roiRect.Bottom));

			// The hit band reaches 2 line widths outside and inside the outline. Clicks deep
			// inside the rectangle do not hit it, so the image beneath stays reachable.
			RectangleF clickAreaRect = new RectangleF(rect.X - 2 * localWidth, rect.Y - 2 * localHeight,
				rect.Width + 4 * localWidth, rect.Height + 4 * localHeight);

			// If the rectangle is thinner than 4 line widths, the size becomes negative and
			// Contains returns false, so the whole area counts as a hit.
			RectangleF safeAreaRect = new RectangleF(rect.X + 2 * localWidth, rect.Y + 2 * localHeight,
				rect.Width - 4 * localWidth, rect.Height - 4 * localHeight);

			PointF localMouse = MouseCoordsToLocal(e);

			// Check here whether display coordinates lie in the area of rectangle outline.
			return clickAreaRect.Contains(localMouse.X, localMouse.Y) &&
				   !safeAreaRect.Contains(localMouse.X, localMouse.Y);
		}

		protected override void OnMouseEnter()
		{
			base.OnMouseEnter();

			// Change rectangle colour.
			displayColour = highlightColour;

			Invalidate();
		}

		protected override void OnMouseLeave()
		{
			base.OnMouseLeave();

			// Change rectangle colour.
			displayColour = normalColour;

			Invalidate();
		}

		protected override void OnMouseDown(MouseEventArgs e, out bool captureMouse)
		{
			base.OnMouseDown(e, out captureMouse);

			PointF localMouse = MouseCoordsToLocal(e);

			if (e.Button == MouseButtons.Left)
			{
				// A left press moves the top-left corner to the mouse position; it does not keep a
				// drag offset.
				moveMode = true;
				roiRect.X = localMouse.X;
				roiRect.Y = localMouse.Y;
				Invalidate();
			}
			else if (e.Button == MouseButtons.Right)
			{
				resizeMode = true;
				// A right press keeps the origin and sets the opposite corner, which may produce a
				// negative size.
				roiRect.Width = localMouse.X - roiRect.X;
				roiRect.Height = localMouse.Y - roiRect.Y;
				Invalidate();
			}

			// The mouse is captured only for the left or right button, so later move events still
			// reach this item while dragging.
			captureMouse = moveMode || resizeMode;
		}

		protected override void OnMouseUp(MouseEventArgs e, out bool releaseMouse)
		{
			base.OnMouseUp(e, out releaseMouse);

			moveMode = resizeMode = false;
			releaseMouse = true;
		}

		protected override void OnMouseMove(MouseEventArgs e, out bool releaseMouse)
		{
			base.OnMouseMove(e, out releaseMouse);

			PointF localMouse = MouseCoordsToLocal(e);

			if (moveMode)
			{
				roiRect.X = localMouse.X;
				roiRect.Y = localMouse.Y;
				Invalidate();
			}
			else if (resizeMode)
			{
				roiRect.Width = localMouse.X - roiRect.X;
				roiRect.Height = localMouse.Y - roiRect.Y;
				Invalidate();
			}
		}
	}
}
