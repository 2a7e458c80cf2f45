/*
 * Holds a rectangle in local coordinates that the user can move and resize with the mouse through
 * nine grab handles, and draws it as an outline. Focus switches the item between None, which hides
 * the handles, and Selected, which shows them. A left press while Selected records the press
 * point, the grab offset, the original bounds and the coordinate limits, then picks an edit state
 * from the handle under the cursor. Each later move rebuilds the bounds from those saved values
 * and clamps them, and the release returns to Selected and raises BoundingBoxChanged. Width and
 * height may be negative, so drawing, hit testing and clamping work on normalised copies while the
 * stored sign is kept.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace VelmeTro.Framework.DisplayEngine
{
	/// <summary>
	/// An editable Roi that defines a rectangular bounding box.
	/// </summary>
	public class GDIRectangularRoi : GDIOverlayItem
	{
		/// <summary>
		/// The default box is assigned to the field directly, so the constructor neither clamps it
		/// nor raises BoundingBoxChanged.
		/// </summary>
		public GDIRectangularRoi()
		{
			CoordinateSystem = CoordinateSystems.Display;
			UseMappedCoordinates = false;
			bounds = new RectangleF(0, 0, 100, 100);
		}
		
		#region Properties
		
		public RectangleF BoundingBox
		{
			get {return bounds;}
			// Assigning an equal value does nothing and raises no event. Any other value is
			// clamped to the current limits before it is stored, and clamping only shifts the box,
			// without shrinking it, while a Position drag is in progress.
			set
			{
				if (!bounds.Equals(value))
				{
					AdjustToLimits(ref value, GetCoordinateLimits());
					bounds = value;
					Invalidate();

					OnBoundingBoxChanged(new EventArgs());
				}
			}
		}
		
		/// <summary>
		/// Returns a copy with non-negative size, for example (10,10,-4,6) becomes (6,10,4,6); the
		/// stored bounds keep their sign.
		/// </summary>
		public RectangleF NormalisedBoundingBox
		{
			get
			{
				RectangleF result = BoundingBox;
				NormaliseRectangle(ref result);
				
				return result;
			}
		}

		public Color OutlineColour
		{
			get { return outlineColour; }
			set
			{
				if (outlineColour != value)
				{
					outlineColour = value;
					Invalidate();
				}
			}
		}

		#endregion
		
		#region Events

		public event EventHandler BoundingBoxChanged;
		
		protected virtual void OnBoundingBoxChanged(EventArgs e)
		{
			if (BoundingBoxChanged != null)
			{
				BoundingBoxChanged(this, e);
			}
		}
	
		#endregion

		/// <summary>
		/// Falls back to the unit rectangle (0,0,1,1) when mapped coordinates are in use or no
		/// coordinate info provider is available. Otherwise it uses the mapping region of this
		/// item's coordinate system, normalised so that Contains and the edge properties behave.
		/// </summary>
		protected RectangleF GetCoordinateLimits()
		{
			RectangleF result = new RectangleF(0.0f, 0.0f, 1.0f, 1.0f);
		
			if (!UseMappedCoordinates)
			{
				ICoordinateInfoProvider coordInfo = GetCoordinateInfo();
	
				if (coordInfo != null)
				{
					result = coordInfo.GetMappingRegion(CoordinateSystem);
				}
			}
	
			NormaliseRectangle(ref result);
			return result;
		}
		
		/// <summary>
		/// Clamps a normalised copy of the rectangle and then restores the original signs. In
		/// Position mode it shifts the box and keeps its size; in every other mode it trims the
		/// side that overflows. For example, with limits (0,0,100,100) and rect (-10,20,30,30),
		/// sizing gives (0,20,20,30) and moving gives (0,20,30,30).
		/// </summary>
		protected void AdjustToLimits(ref RectangleF rect, RectangleF limits)
		{
			bool wasInverted = rect.Width < 0;
			bool wasUpsideDown = rect.Height < 0;
			
			NormaliseRectangle(ref rect);
			
			if (!limits.Contains(rect))
			{
				// Sizing is allowed in every state except Position, so a moved box keeps its width
				// and height.
				bool canAdjustSize = editState != EditStates.Position;
					
				if (rect.X < limits.Left)
				{
					if (canAdjustSize)
					{
						rect.Width -= limits.Left - rect.X;
					}
					rect.X = limits.Left;
				}
					
				if (rect.Y < limits.Top)
				{
					if (canAdjustSize)
					{
						rect.Height -= limits.Top - rect.Y;
					}
					rect.Y = limits.Top;
				}
					
				if (rect.Right > limits.Right)
				{
					if (canAdjustSize)
					{
						rect.Width -= rect.Right - limits.Right;
					}
					rect.X = limits.Right - rect.Width;
				}
					
				if (rect.Bottom > limits.Bottom)
				{
					if (canAdjustSize)
					{
						rect.Height -= rect.Bottom - limits.Bottom;
					}
					rect.Y = limits.Bottom - rect.Height;
				}
			}
	
			// Restore inverted properties if necessary
			if (wasInverted)
			{
				rect.X += rect.Width;
				rect.Width = -rect.Width;
			}
			
			if (wasUpsideDown)
			{
				rect.Y += rect.Height;
				rect.Height = -rect.Height;
			}
		}

		#region Drawing related methods
		
		/// <summary>
		/// Draws the normalised display rectangle because the display rectangle can have a negative
		/// width or height; the grab handles are drawn after the outline.
		/// </summary>
		protected override void OnPaint(PaintEventArgs pe)
		{
			RectangleF displayRect = GetDisplayRect();
			NormaliseRectangle(ref displayRect);

			Graphics g = pe.Graphics;
			g.DrawRectangle(new Pen(new SolidBrush(outlineColour), outlineWidth),
				displayRect.X, displayRect.Y, displayRect.Width, displayRect.Height);
			
			
			DrawGrabHandles(g, displayRect);
		}
		
		#endregion

		/// <summary>
		/// The hit area is a band around the outline plus the centre handle. With handle size 10
		/// and display rect (100,100,50,50), the outer area is (85,85,70,70) and the excluded inner
		/// area is (115,115,30,30). The centre handle (120,120,10,10) lies inside the excluded
		/// area, so the second test is what lets a click on it count as a hit.
		/// </summary>
		protected override bool OnHitTest(MouseEventArgs e)
		{
			base.OnHitTest(e);
			
			RectangleF displayRect = GetDisplayRect();
			
			// first get the outer rectangle
			RectangleF outerRect = displayRect;
			NormaliseRectangle(ref outerRect);
			
			// save the outer rect without modifying it
			RectangleF outerSize = outerRect;
			
			// enlarge it to encompass the grab handles centered on displayRect
			outerRect.Inflate(grabHandleSize, grabHandleSize);
			outerRect.Offset(-grabHandleSize / 2, -grabHandleSize / 2);
			
			// shrink the saved outer rectangle we can determine when we're inside it without overlap
			outerSize.Inflate(-grabHandleSize, -grabHandleSize);
			// bring back the offset (or we'll never be inside it)
			outerSize.Offset(grabHandleSize / 2, grabHandleSize / 2);
			
			// our hit test is defined as being inside the rectangle (and outside the smaller rectangle)
			// or in the position rectangle at its centre
			bool hit = (outerRect.Contains(e.X, e.Y) && !outerSize.Contains(e.X, e.Y)) ||
				GetGrabHandleRect(HandleType.Position, displayRect).Contains(e.X, e.Y);
			
			return hit;
		}

		protected override void OnMouseEnter()
		{
			base.OnMouseEnter();
		}
		
		protected override void OnMouseLeave()
		{
			base.OnMouseLeave();

			SetMouseCursor(Cursors.Default);
		}
		
		/// <summary>
		/// Gaining focus makes the handles visible and lets the next left press start an edit.
		/// </summary>
		protected override void OnSetFocus()
		{
			base.OnSetFocus();
			
			EditState = EditStates.Selected;
		}
		
		/// <summary>
		/// Losing focus hides the handles and ends any edit mode.
		/// </summary>
		protected override void OnLoseFocus()
		{
			base.OnLoseFocus();
			
			EditState = EditStates.None;
		}

		/// <summary>
		/// Only a left press while Selected starts an edit, so the item must have focus first. The
		/// press position is kept in local coordinates, but the handle is chosen from display
		/// coordinates. The mouse is captured even when no handle is hit, and in that case the
		/// state stays Selected.
		/// </summary>
		protected override void OnMouseDown(MouseEventArgs e, out bool captureMouse)
		{
			base.OnMouseDown(e, out captureMouse);
			
			captureMouse = false;
			
			if (e.Button == MouseButtons.Left)
			{
				if (editState == EditStates.Selected)
				{
					mouseDownPosition = MouseCoordsToLocal(e);
					// The offset between the press and the box origin lets a Position drag keep
					// the grabbed point under the cursor.
					mouseDownOffset.X = mouseDownPosition.X - bounds.Location.X;
					mouseDownOffset.Y = mouseDownPosition.Y - bounds.Location.Y;
					
					originalBounds = bounds;
					
					EditState = GetPositionSizeMode(e.X, e.Y);
					
					SetMouseCursor(EditState);
					
					captureMouse = true;
					
					// The limits are read once per drag, and OnMouseMove clamps against this saved
					// value.
					editLimits = GetCoordinateLimits();
				}
			}
		}

		/// <summary>
		/// The deltas are measured from the press point and applied to originalBounds, not to the
		/// current bounds, so clamping does not build up over many moves. For example, a SizeNW
		/// drag of (5,-3) on (10,10,40,30) gives (15,7,35,33). A drag past the opposite edge gives
		/// a negative size, which is kept. The field is written directly, so BoundingBoxChanged
		/// waits until the mouse is released.
		/// </summary>
		protected override void OnMouseMove(MouseEventArgs e, out bool captureMouse)
		{
			base.OnMouseMove(e, out captureMouse);
			
			PointF mousePosition = MouseCoordsToLocal(e);
			float deltaX = mousePosition.X - mouseDownPosition.X;
			float deltaY = mousePosition.Y - mouseDownPosition.Y;
			
			RectangleF newBounds = bounds;
			
			bool valid = false;
			
			switch (EditState)
			{
				// With no drag in progress, moving the mouse only updates the cursor to match the
				// handle under it.
				case EditStates.Selected:
					SetMouseCursor(GetPositionSizeMode(e.X, e.Y));
					break;
					
				case EditStates.Position:
					newBounds.X = mousePosition.X - mouseDownOffset.X;
					newBounds.Y = mousePosition.Y - mouseDownOffset.Y;
					valid = true;
					break;
					
				case EditStates.SizeNW:
					newBounds.Width = originalBounds.Width - deltaX;
					newBounds.X = originalBounds.X + deltaX;
					newBounds.Height = originalBounds.Height - deltaY;
					newBounds.Y = originalBounds.Y + deltaY;
					valid = true;
					break;
					
				case EditStates.SizeN:
					newBounds.Height = originalBounds.Height - deltaY;
					newBounds.Y = originalBounds.Y + deltaY;
					valid = true;
					break;
					
				case EditStates.SizeNE:
					newBounds.Width = originalBounds.Width + deltaX;
					newBounds.Height = originalBounds.Height - deltaY;
					newBounds.Y = originalBounds.Y + deltaY;
					valid = true;
					break;
					
				case EditStates.SizeE:
					newBounds.Width = originalBounds.Width + deltaX;
					valid = true;
					break;
					
				case EditStates.SizeSE:
					newBounds.Width = originalBounds.Width + deltaX;
					newBounds.Height = originalBounds.Height + deltaY;
					valid = true;
					break;
					
				case EditStates.SizeS:
					newBounds.Height = originalBounds.Height + deltaY;
					valid = true;
					break;
					
				case EditStates.SizeSW:
					newBounds.Width = originalBounds.Width - deltaX;
					newBounds.X = originalBounds.X + deltaX;
					newBounds.Height = originalBounds.Height + deltaY;
					valid = true;
					break;
					
				case EditStates.SizeW:
					newBounds.Width = originalBounds.Width - deltaX;
					newBounds.X = originalBounds.X + deltaX;
					valid = true;
					break;
					
				case EditStates.None:
					// Do nothing.
					break;
			}
			
			if (valid)
			{
				AdjustToLimits(ref newBounds, editLimits);
				bounds = newBounds;
				
				Invalidate();
			}
		}
		
		/// <summary>
		/// EditStates values above Selected are exactly the drag modes, so the event fires once per
		/// drag. A press that hit no handle raises nothing on release.
		/// </summary>
		protected override void OnMouseUp(MouseEventArgs e, out bool releaseMouse)
		{
			base.OnMouseUp(e, out releaseMouse);
			
			releaseMouse = true;
			
			if (editState > EditStates.Selected)
			{
				EditState = EditStates.Selected;
				
				OnBoundingBoxChanged(new EventArgs());
			}
		}
		
		/// <summary>
		/// A state change invalidates the item because whether the handles are drawn depends on the
		/// state.
		/// </summary>
		private EditStates EditState
		{
			get { return editState; }
			set
			{
				bool changed = (editState != value);
				
				editState = value;
				
				if (changed)
				{
					Invalidate();
				}
			}
		}
		
		/// <summary>
		/// From Position onwards the values run 0 to 8 in the same order as HandleType, which lets
		/// a handle index be cast straight to a state. None and Selected are negative so that a
		/// test against Selected detects an active drag.
		/// </summary>
		private enum EditStates
		{
			None = -2,
			Selected = -1,
			Position,
			SizeNW,
			SizeN,
			SizeNE,
			SizeE,
			SizeSE,
			SizeS,
			SizeSW,
			SizeW
		};

		/// <summary>
		/// For diagonal handles the cursor follows the signs of the bounds. When exactly one of
		/// width and height is negative the rectangle is mirrored, so the other diagonal is shown;
		/// for example, width -20 and height 30 make SizeNW show SizeNESW.
		/// </summary>
		private void SetMouseCursor(EditStates state)
		{
			bool isWidthNegative = bounds.Width < 0;
			bool isHeightNegative = bounds.Height < 0;
			
			switch (state)
			{
				case EditStates.Position:
					SetMouseCursor(Cursors.Hand);
					break;
				
				case EditStates.SizeNW:
					SetMouseCursor((isWidthNegative == isHeightNegative) ? Cursors.SizeNWSE : Cursors.SizeNESW);
					break;
				
				case EditStates.SizeN:
					SetMouseCursor(Cursors.SizeNS);
					break;
				
				case EditStates.SizeNE:
					SetMouseCursor((isWidthNegative == isHeightNegative) ? Cursors.SizeNESW : Cursors.SizeNWSE);
					break;
				
				case EditStates.SizeE:
					SetMouseCursor(Cursors.SizeWE);
					break;
				
				case EditStates.SizeSE:
					SetMouseCursor((isWidthNegative == isHeightNegative) ? Cursors.SizeNWSE : Cursors.SizeNESW);
					break;
					
				case EditStates.SizeS:
					SetMouseCursor(Cursors.SizeNS);
					break;
				
				case EditStates.SizeSW:
					SetMouseCursor((isWidthNegative == isHeightNegative) ? Cursors.SizeNESW : Cursors.SizeNWSE);
					break;
				
				case EditStates.SizeW:
					SetMouseCursor(Cursors.SizeWE);
					break;

				default:
					SetMouseCursor(Cursors.Default);
					break;
			}
		}
		
		/// <summary>
		/// Every handle is tested without breaking out of the loop, so where handles overlap on a
		/// small rectangle the one with the highest index wins. The display rectangle is not
		/// normalised here, so the SizeNW handle always sits at the X,Y corner of the stored
		/// rectangle.
		/// </summary>
		private EditStates GetPositionSizeMode(int x, int y)
		{
			EditStates result = EditStates.Selected;
			
			// Check handles.
			RectangleF displayRect = GetDisplayRect();
			RectangleF[] handleRects = CreateGrabHandleRects(displayRect);
			
			for (int i = 0; i < 9; i++)
			{
				if (handleRects[i].Contains((float) x, (float) y))
				{
					result = (EditStates)i;
				}
			}
			
			return result;
		}
		
		#region Handle drawing related methods
		
		/// <summary>
		/// This order must match EditStates from Position onwards, and CreateGrabHandleRects
		/// indexes by it.
		/// </summary>
		enum HandleType { Position, SizeNW, SizeN, SizeNE, SizeE, SizeSE, SizeS, SizeSW, SizeW }

		/// <summary>
		/// In None no handles are drawn. Otherwise all nine are filled black, including while a
		/// drag is in progress.
		/// </summary>
		private void DrawGrabHandles(Graphics g, RectangleF displayRect)
		{
			if (EditState == EditStates.None)
			{
				return;
			}
		
			Brush handleBrush = new SolidBrush(Color.Black);
			RectangleF[] handleRects = CreateGrabHandleRects(displayRect);
			
			// Draw handles.
			foreach (RectangleF handleRect in handleRects)
			{
				g.FillRectangle(handleBrush, handleRect);
			}
		}

		/// <summary>
		/// Each handle is a square of grabHandleSize centred on a corner or an edge midpoint, and
		/// the Position handle is centred in the rectangle. With size 10 the offset is 5 because of
		/// integer division; for display rect (100,100,50,50), SizeSE is (145,145,10,10).
		/// </summary>
		private RectangleF GetGrabHandleRect(HandleType handleType, RectangleF displayRect)
		{
			RectangleF result = new RectangleF(0, 0, grabHandleSize, grabHandleSize);
			
			switch (handleType)
			{
				case HandleType.Position:
					result.Location = new PointF(
						displayRect.X + (displayRect.Width - grabHandleSize) / 2,
						displayRect.Top + (displayRect.Height - grabHandleSize) / 2);
					break;
				
				case HandleType.SizeNW:
					result.Location = new PointF(
						displayRect.X - (grabHandleSize / 2),
						displayRect.Y - (grabHandleSize / 2));
					break;
				
				case HandleType.SizeN:
					result.Location = new PointF(
						displayRect.X + (displayRect.Width - grabHandleSize) / 2,
						displayRect.Y - (grabHandleSize/2));
					break;

				case HandleType.SizeNE:
					result.Location = new PointF(
						displayRect.Right - (grabHandleSize / 2),
						displayRect.Y - (grabHandleSize / 2));
					break;
				
				case HandleType.SizeE:
					result.Location = new PointF(
						displayRect.Right - (grabHandleSize / 2),
						displayRect.Y + (displayRect.Height - grabHandleSize) / 2);
					break;
					
				case HandleType.SizeSE:
					result.Location = new PointF(
						displayRect.Right - (grabHandleSize / 2),
						displayRect.Bottom - (grabHandleSize / 2));
					break;
				
				case HandleType.SizeS:
					result.Location = new PointF(
						displayRect.X + (displayRect.Width - grabHandleSize) / 2,
						displayRect.Bottom - (grabHandleSize / 2));
					break;
				
				case HandleType.SizeSW:
					result.Location = new PointF(
						displayRect.X - (grabHandleSize / 2),
						displayRect.Bottom - (grabHandleSize / 2));
					break;
				
				case HandleType.SizeW:
					result.Location = new PointF(
						displayRect.X - (grabHandleSize / 2),
						displayRect.Y + (displayRect.Height - grabHandleSize) / 2);
					break;
			}
			
			return result;
		}
		
		private RectangleF[] CreateGrabHandleRects(RectangleF displayRect)
		{
			RectangleF[] rects = new RectangleF[9];
			
			for (int i = 0; i < 9; i++)
			{
				rects[i] = GetGrabHandleRect((HandleType)i, displayRect);
			}
			
			return rects;
		}
		
		#endregion
		
		/// <summary>
		/// The two opposite corners are converted separately and the rectangle is rebuilt from
		/// them, so its width and height are differences of the converted corners and may be
		/// negative. That is why callers normalise the result.
		/// </summary>
		private RectangleF GetDisplayRect()
		{
			float top = bounds.Top;
			float left = bounds.Left;
			float right = bounds.Right;
			float bottom = bounds.Bottom;
			
			LocalToDisplay(ref left, ref top);
			LocalToDisplay(ref right, ref bottom);
			
			return new RectangleF(left, top, right - left, bottom - top);
		}
		
		/// <summary>
		/// Moves the origin to the smaller edge, for example (10,5,-4,-2) becomes (6,3,4,2).
		/// </summary>
		private static void NormaliseRectangle(ref RectangleF rect)
		{
			// First, normalise to non-negative width and height
			if (rect.Width < 0)
			{
				rect.X += rect.Width;
				rect.Width = -rect.Width;
			}
			
			if (rect.Height < 0)
			{
				rect.Y += rect.Height;
				rect.Height = -rect.Height;
			}
		}
		
		private Color outlineColour = Color.Yellow;
		private int outlineWidth = 1;

		/// <summary>
		/// Starting in None keeps the handles hidden until the item gets focus.
		/// </summary>
		private EditStates editState = EditStates.None;

		private PointF mouseDownOffset = new PointF(0, 0);
		private PointF mouseDownPosition = new PointF(0, 0);

		private RectangleF editLimits;

		private RectangleF bounds;
		/// <summary>
		/// This is the bounds as they were at the press; every size mode computes from it.
		/// </summary>
		private RectangleF originalBounds;

		/// <summary>
		/// The size is in display pixels and is an int, so halving it truncates.
		/// </summary>
		private int grabHandleSize = 10;
	}
}
