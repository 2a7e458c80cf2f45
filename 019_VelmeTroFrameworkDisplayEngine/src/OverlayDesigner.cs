/*
 * Lets the user move, resize and rotate one designable overlay item with the mouse, and draws grab
 * handles over it while it is selected or being edited. Assigning the Overlay property subscribes
 * to the item's EndRender event, so EndRenderOverlay paints the handles after the item has
 * rendered. Mouse events drive an edit-state machine. Hover or focus selects the item, MouseDown
 * picks a mode from the cursor position and records the starting point and bounds, MouseMove
 * computes new bounds or a new angle and applies them through AdjustToLimitsAndUpdate, and MouseUp
 * returns to Selected. Every change of EditState asks the display engine to repaint.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;


namespace VelmeTro.Framework.DisplayEngine
{
	/// <summary>
	/// This class implements interactive overlay editing.
	/// </summary>
	public class OverlayDesigner : IOverlayDesigner, IMouseEventConsumer
	{
		#region private enums & constants...

		/// <summary>
		/// The values run from 0 to 8 and must match the EditStates members of the same name.
		/// CreateGrabHandleRects indexes its array by this value, and GetPositionSizeMode casts
		/// that index straight to EditStates.
		/// </summary>
		private enum HandleType
		{
			Rotation = 0,
			SizeNW,
			SizeN,
			SizeNE,
			SizeE,
			SizeSE,
			SizeS,
			SizeSW,
			SizeW
		}

		/// <summary>
		/// Negative values are the states in which no drag is active. Values from 0 up name the
		/// handle being dragged. MouseUp treats anything &gt;= Position as a drag, and
		/// GetPositionSizeMode treats anything &gt; Rotation as sizing.
		/// </summary>
		private enum EditStates
		{
			None = -3,
			Selected = -2, // selected but not in a state where we will move in response to mouse move
			Position = -1,
			Rotation = 0, // must be same value as HandleType::Rotation
			SizeNW,
			SizeN,
			SizeNE,
			SizeE,
			SizeSE,
			SizeS,
			SizeSW,
			SizeW,
			/// <summary>
			/// Alias for the highest value, equal to SizeW.
			/// </summary>
			MaxEditState = EditStates.SizeW
		}

		#endregion

		/// <summary>
		/// Created once so that the same delegate instance is both added to and removed from the
		/// items' EndRender events.
		/// </summary>
		EventHandler<RenderEventArgs> endRenderHandler;
		IDesignableOverlayItem theOverlay = null;
		EditStates editState = EditStates.None;
		/// <summary>
		/// Offset of the grab point from the bounding box's top-left corner, in the overlay's own
		/// coordinates. A Position drag keeps this offset, so the box does not jump to put its
		/// corner under the cursor.
		/// </summary>
		PointF mouseDownOffset = new PointF(0, 0);
		/// <summary>
		/// Press point in local coordinates; the resize deltas dx and dy are measured from it.
		/// </summary>
		PointF mouseDownPosition = new PointF(0, 0);
		RectangleF editLimits;
		/// <summary>
		/// Bounds at the moment of the press. The sizing cases always work from this value rather
		/// than from the current box, so deltas from successive moves do not accumulate.
		/// </summary>
		RectangleF originalBounds;

		bool positioningEnabled = true;
		bool sizingEnabled = true;
		bool rotationEnabled = true;
		bool constrainToCoordinateLimits = true;

		Color grabHandleOutlineColour = Color.White;
		Color grabHandleFillColour = Color.Black;
		/// <summary>
		/// When true, the whole interior is a hit and move area. When false, only a band around the
		/// border counts.
		/// </summary>
		bool selectWholeArea = true;
		/// <summary>
		/// Size in display pixels. It is halved with integer division, giving 5 for the default of
		/// 10.
		/// </summary>
		int grabHandleSize = 10;

		public OverlayDesigner()
		{

		}


		#region IOverlayDesigner interface members...

		/// <summary>
		/// The setter detaches EndRender from the previous item, stores the new one, makes this
		/// designer the item's Designer and attaches EndRender to it. Assigning the current item
		/// again changes nothing; assigning null only detaches.
		/// </summary>
		IDesignableOverlayItem IOverlayDesigner.Overlay
		{
			get { return theOverlay; }
			set
			{
				if (endRenderHandler == null)
				{
					endRenderHandler = new EventHandler<RenderEventArgs>(EndRenderOverlay);
				}

				if (theOverlay != value)
				{
					IOverlayItemEvents oldItem = theOverlay as IOverlayItemEvents;
					if (oldItem != null)
						oldItem.EndRender -= endRenderHandler;

					theOverlay = value;

					if (theOverlay != null)
					{
						if (theOverlay.Designer != this)
						{
							theOverlay.Designer = this;
						}

						IOverlayItemEvents newItem = theOverlay as IOverlayItemEvents;
						newItem.EndRender += endRenderHandler;
					}
				}
			}
		}

		/// <summary>
		/// In any state except None, this gets the Direct3D render target, takes a GDI+ Graphics
		/// from it and draws the handles around the rotated display bounds.
		/// </summary>
		void EndRenderOverlay(object overlay, RenderEventArgs e)
		{
			if (EditState != EditStates.None)
			{
				using (Microsoft.DirectX.Direct3D.Surface renderTarget = e.GraphicsDevice.GetRenderTarget(0))
				{
					using (Graphics g = renderTarget.GetGraphics())
					{
						try 
						{
							DrawGrabHandles(g, GetDisplayRect(false));
						}
						finally
						{
							// ReleaseGraphics runs in finally, so the surface gets its Graphics
							// back even if drawing throws, and it runs before the using block
							// disposes the Graphics.
							if (g != null) renderTarget.ReleaseGraphics();
						}	// finally
					} // end using surface graphics
				} // end using render target
			}
		}

		/// <summary>
		/// GetPositionSizeMode reads these flags each time it chooses a mode, so changing them
		/// during a drag does not alter the mode already chosen.
		/// </summary>
		public bool PositioningEnabled
		{
			get { return positioningEnabled; }
			set { positioningEnabled = value; }
		}

		public bool SizingEnabled
		{
			get { return sizingEnabled; }
			set { sizingEnabled = value; }
		}

		/// <summary>
		/// Also decides whether DrawRotationHandle draws anything.
		/// </summary>
		public bool RotationEnabled
		{
			get { return rotationEnabled; }
			set { rotationEnabled = value; }
		}

		/// <summary>
		/// When true, moves and resizes are clamped by OverlayUtils, and a rotation that would push
		/// any corner outside the limits is rejected. GetPositionSizeMode also refuses to start any
		/// edit when the box is already as large as the limits.
		/// </summary>
		public bool ConstrainToCoordinateLimits
		{
			get { return constrainToCoordinateLimits; }
			set { constrainToCoordinateLimits = value; }
		}

		/// <summary>
		/// The brush is built from this value on every paint. The setter does not invalidate, so a
		/// new colour appears at the next repaint.
		/// </summary>
		public Color GrabHandleOutlineColour
		{
			get { return grabHandleOutlineColour; }
			set
			{
				if (grabHandleOutlineColour != value)
				{
					grabHandleOutlineColour = value;
				}
			}
		}

		public Color GrabHandleFillColour
		{
			get { return grabHandleFillColour; }
			set
			{
				if (grabHandleFillColour != value)
				{
					grabHandleFillColour = value;
				}
			}
		}
		#endregion

		#region private utility methods...

		/// <summary>
		/// Dereferences theOverlay, so an overlay must be assigned.
		/// </summary>
		protected RectangleF GetCoordinateLimits()
		{
			return OverlayUtils.GetCoordinateLimits(this.DisplayEngine, theOverlay.CoordinateSystem);
		}

		/// <summary>
		/// Branches on the current editState, not on the arguments. Position clamps rect with the
		/// move rules, Rotation uses only angle, and every other state is treated as a resize. rect
		/// and angle are value copies, so clamping does not affect the caller.
		/// </summary>
		protected void AdjustToLimitsAndUpdate(RectangleF rect, double angle)
		{
			switch (editState)
			{
				case EditStates .Position:
					if (constrainToCoordinateLimits)
					{
						OverlayUtils.AdjustMoveToLimits(this.DisplayEngine, theOverlay.CoordinateSystem, ref rect, RotationAngle);						
					}
					BoundingBox = rect;
					break;

				case EditStates.Rotation:
					if (constrainToCoordinateLimits)
					{
						// The check is done in display space. The raw, unrotated rect is turned by
						// the proposed angle. If any corner leaves the limits, the angle reverts
						// to the current RotationAngle, so that mouse move changes nothing.
						RectangleF rawDisplayRect = GetDisplayRect(true);
						RectangleF displayLimits = OverlayUtils.GetCoordinateLimits(this.DisplayEngine, this.CoordinateSystem);

						OverlayUtils.TransformRect(this.DisplayEngine, ref displayLimits, this.CoordinateSystem, CoordinateSystems.Display);
						PointF[] rotatedPoints = OverlayUtils.RotateRect(rawDisplayRect, angle);

						foreach (PointF pt in rotatedPoints)
						{
							if (!displayLimits.Contains(pt))
							{
								angle = RotationAngle;
								break;
							}
						}
					}
					RotationAngle = angle;
					break;

				
				default:
					if (constrainToCoordinateLimits)
					{
						OverlayUtils.AdjustResizeToLimits(this.DisplayEngine, theOverlay.CoordinateSystem, theOverlay.UseMappedCoordinates, ref rect, RotationAngle);
					}
					BoundingBox = rect;
					break;
			}
		}

		#endregion

		#region IMouseEventConsumer interface mebers...

		/// <summary>
		/// Works in display pixels on the rotated bounding rect, grown by half a handle on each
		/// side so that handles over the edges still hit. With size 10, a rect at (100,100,50,40)
		/// becomes (95,95,60,50).
		/// </summary>
		bool IMouseEventConsumer.HitTest(MouseEventArgs e)
		{
			var grabHandleRect = GetDisplayRect(false);
			var rect = grabHandleRect;
			
			// normalise rectangle as we're making deflating it and this does not
			// work properly with negative width or height.
			NormaliseRectangle(ref rect);

			rect.Inflate(grabHandleSize/2, grabHandleSize/2);

			bool hit =  false;
			if (selectWholeArea)
			{
				hit = rect.Contains(e.X, e.Y);
			}
			else 
			{
				// only select from the outside border to half the grab handle width inside
				// the overlay the centre this is so the overlay can be cliked regardless of what is underneath.
				RectangleF centreRect = rect;
				// Shrinks the inflated rect by a full handle. With size 10, the hit band runs from
				// 5 px outside the edge to 5 px inside it, the same band GetPositionSizeMode uses.
				centreRect.Inflate(-grabHandleSize, -grabHandleSize);
				hit = rect.Contains(e.X, e.Y) && !centreRect.Contains(e.X, e.Y);
			}

			return hit;
		}

		/// <summary>
		/// Entering selects the item, which makes EndRenderOverlay draw the handles. The Selected
		/// state maps to the default cursor.
		/// </summary>
		void IMouseEventConsumer.MouseEnter()
		{
			EditState = EditStates.Selected;
			SetMouseCursor(EditState);
		}

		/// <summary>
		/// Returning to None hides the handles on the next repaint.
		/// </summary>
		void IMouseEventConsumer.MouseLeave()
		{
			EditState = EditStates.None;
			SetMouseCursor(Cursors.Default);
		}

		void IMouseEventConsumer.MouseWheel(MouseEventArgs e)
		{
		}

		bool IMouseEventConsumer.CanFocus
		{
			get { return true; }
		}

		/// <summary>
		/// Focus changes set the state but leave the cursor alone.
		/// </summary>
		void IMouseEventConsumer.SetFocus()
		{
			EditState = EditStates.Selected;
		}

		void IMouseEventConsumer.RemoveFocus()
		{
			EditState = EditStates.None;
		}

		/// <summary>
		/// Only a left press in the Selected state starts an edit; any other press leaves the state
		/// and capture unchanged. The mode is chosen from the raw pixel position e.X and e.Y, while
		/// the press point is stored in local coordinates. Capture is requested even if the chosen
		/// mode stays Selected.
		/// </summary>
		void IMouseEventConsumer.MouseDown(MouseEventArgs e, out bool captureMouse)
		{
			captureMouse = false;

			if (e.Button == MouseButtons.Left && editState == EditStates.Selected)
			{
				mouseDownPosition = OverlayUtils.MouseCoordsToLocal(this.DisplayEngine, this.CoordinateSystem, e);

				// remember distance of grab position from top left of overlay for moving
				mouseDownOffset.X = mouseDownPosition.X - BoundingBox.Location.X;
				mouseDownOffset.Y = mouseDownPosition.Y - BoundingBox.Location.Y;

				// remember original bounding box for sizing
				originalBounds = BoundingBox; 

				// get mouse cursor and edit mode (move or various forms of resizing)
				EditState = GetPositionSizeMode(e.X, e.Y);

				SetMouseCursor(EditState);
				captureMouse = true;

				editLimits = GetCoordinateLimits();
			}
		}

		/// <summary>
		/// In Selected, this only updates the cursor to preview the mode under the pointer. In a
		/// drag state, it builds candidate bounds or an angle and hands them to
		/// AdjustToLimitsAndUpdate. It never releases capture.
		/// </summary>
		void IMouseEventConsumer.MouseMove(MouseEventArgs e, out bool releaseMouse)
		{
			releaseMouse = false;
			PointF mousePoint = OverlayUtils.MouseCoordsToLocal(this.DisplayEngine, this.CoordinateSystem, e);
			float dx = mousePoint.X - mouseDownPosition.X;
			float dy = mousePoint.Y - mouseDownPosition.Y;
			RectangleF newBounds = BoundingBox;
			double rotateAngle = RotationAngle;
			// The centre of the unrotated local bounds is the pivot for rotation.
			PointF boxCentre = new PointF(newBounds.X + newBounds.Width / 2, newBounds.Y + newBounds.Height / 2);

			bool doUpdate = false;

			switch (EditState)
			{
				case EditStates.Selected:
					SetMouseCursor(GetPositionSizeMode(e.X, e.Y));
					break;

				case EditStates.Position:
					newBounds.X = mousePoint.X - mouseDownOffset.X;
					newBounds.Y = mousePoint.Y - mouseDownOffset.Y;

					doUpdate = true;
					break;

				case EditStates.Rotation:
					// Y is flipped because it grows downward, so angles count counter-clockwise in
					// degrees. A mouse directly right of the centre gives 0, and one directly
					// above gives 90. CalcRotationHandleCentre uses the same convention.
					rotateAngle = Math.Atan2(boxCentre.Y - mousePoint.Y , mousePoint.X - boxCentre.X) / (Math.PI / 180.0);
					doUpdate = true;
					break;

				// Moving the west or north edge shifts the origin by the delta and shrinks the
				// size by the same amount, so the opposite edge stays put. For example, X=10 and
				// W=50 with dx=5 give X=15 and W=45, and the right edge stays at 60. Dragging past
				// the opposite edge gives a negative size, which SetMouseCursor takes into
				// account.
				case EditStates.SizeNW:
					newBounds.Width = originalBounds.Width - dx;
					newBounds.X = originalBounds.X + dx;
					newBounds.Height = originalBounds.Height - dy;
					newBounds.Y = originalBounds.Y + dy;
					doUpdate = true;
					break;

				case EditStates.SizeN:
					newBounds.Height = originalBounds.Height - dy;
					newBounds.Y = originalBounds.Y + dy;
					doUpdate = true;
					break;

				// Width follows dx while the top edge moves with dy, so the south-west corner
				// stays fixed.
				case EditStates.SizeNE:
					newBounds.Width = originalBounds.Width + dx;
					newBounds.Height = originalBounds.Height - dy;
					newBounds.Y = originalBounds.Y + dy;
					doUpdate = true;
					break;

				case EditStates.SizeE:
					newBounds.Width = originalBounds.Width + dx;
					doUpdate = true; 
					break;

				case EditStates.SizeSE:
						newBounds.Width = originalBounds.Width + dx;
					newBounds.Height = originalBounds.Height + dy;
					doUpdate = true;
					break;

				case EditStates.SizeS:
					newBounds.Height = originalBounds.Height + dy;
					doUpdate = true;
					break;

				case EditStates.SizeSW:
					newBounds.Width = originalBounds.Width - dx;
					newBounds.X = originalBounds.X + dx;
					newBounds.Height = originalBounds.Height + dy;
					doUpdate = true;
					break;

				case EditStates.SizeW:
					newBounds.Width = originalBounds.Width - dx;
					newBounds.X = originalBounds.X + dx;
					doUpdate = true;
					break;

				case EditStates.None:
					break;
			}

			if (doUpdate)
			{
				AdjustToLimitsAndUpdate(newBounds, rotateAngle);
			}
		}

		/// <summary>
		/// Always releases capture. Any drag state drops back to Selected; None and Selected are
		/// left as they are.
		/// </summary>
		void IMouseEventConsumer.MouseUp(MouseEventArgs e, out bool releaseMouse)
		{
			releaseMouse = true;
			if ((int)editState >= (int)EditStates.Position)
			{
				EditState = EditStates.Selected;
			}
		}

		#endregion

		#region private properties...

		/// <summary>
		/// These properties forward to the overlay. With no overlay, they return a null engine,
		/// Display coordinates, an empty rect and a zero angle, and their setters ignore writes.
		/// </summary>
		private IDisplayEngine DisplayEngine
		{
			get
			{
				if (theOverlay != null)
				{
					return theOverlay.DisplayEngine;
				}
				else
				{
					return null;
				}
			}
		}


		private CoordinateSystems CoordinateSystem
		{
			get
			{
				if (theOverlay != null)
				{
					return theOverlay.CoordinateSystem;
				}
				else
				{
					return CoordinateSystems.Display;
				}
			}
		}

		private RectangleF BoundingBox
		{
			get
			{
				if (theOverlay != null)
				{
					return theOverlay.BoundingBox;
				}
				else
				{
					return new RectangleF(0, 0, 0, 0);
				}
			}
			set
			{
				if (theOverlay != null)
				{
					theOverlay.BoundingBox = value;
				}
			}
		}

		private double RotationAngle
		{
			get
			{
				if (theOverlay != null)
				{
					return theOverlay.RotationAngle;
				}
				else
				{
					return 0;
				}
			}
			set
			{
				if (theOverlay != null)
				{
					theOverlay.RotationAngle = value;
				}
			}
		}

		#endregion

		#region private member functions(including functions to do with painting)...

		private void Invalidate()
		{
			IDisplayEngine displayEngine = this.DisplayEngine;
			if (displayEngine != null)
			{
				displayEngine.Invalidate();
			}
		}

		private void SetMouseCursor(Cursor cursor)
		{
			OverlayUtils.SetMouseCursor(this.DisplayEngine, cursor);
		}

		/// <summary>
		/// Invalidates only on a real change, so the handles appear or vanish on the next paint.
		/// Code that only reads the state uses the editState field directly.
		/// </summary>
		private EditStates EditState
		{
			get { return editState; }
			set
			{
				bool change = editState != value;
				editState = value;
				if (change)
					Invalidate();
			}
		}

		/// <summary>
		/// The diagonal cursors swap when exactly one of width or height is negative, because the
		/// box is then mirrored on one axis. For example, a negative width with a positive height
		/// shows SizeNESW for SizeNW.
		/// </summary>
		private void SetMouseCursor(EditStates state)
		{
			// Work out whether the overlay box is upside down
			bool whackWidth, whackHeight;
			RectangleF bounds = BoundingBox;
			whackWidth = bounds.Width < 0;
			whackHeight = BoundingBox.Height < 0;

			// Now set the mouse cursor.  If the co-ordinate system is whacked Whack it over

			switch (state)
			{
				case EditStates.Position:
					SetMouseCursor(Cursors.Hand);
					break;

				case EditStates.SizeNW:
					SetMouseCursor(whackWidth == whackHeight ? Cursors.SizeNWSE : Cursors.SizeNESW);
					break;

				case EditStates.SizeN:
					SetMouseCursor(Cursors.SizeNS);
					break;

				case EditStates.SizeNE:
					SetMouseCursor(whackWidth == whackHeight ? Cursors.SizeNESW : Cursors.SizeNWSE);
					break;

				case EditStates.SizeE:
					SetMouseCursor(Cursors.SizeWE);
					break;

				case EditStates.SizeSE:
					SetMouseCursor(whackWidth == whackHeight ? Cursors.SizeNWSE : Cursors.SizeNESW);
					break;

				case EditStates.SizeS:
					SetMouseCursor(Cursors.SizeNS);
					break;

				case EditStates.SizeSW:
					SetMouseCursor(whackWidth == whackHeight ? Cursors.SizeNESW : Cursors.SizeNWSE);
					break;

				case EditStates.SizeW:
					SetMouseCursor(Cursors.SizeWE);
					break;

				case EditStates.Rotation:
					SetMouseCursor(Cursors.Cross);
					break;

				// Selected, None and any other state get the default cursor.
				default:
					SetMouseCursor(Cursors.Default);
					break;
			}
		}

		/// <summary>
		/// x and y are display pixels. The result starts as Selected, becomes Position inside the
		/// move area, and is then overridden by any handle under the point. Finally, disabled modes
		/// fall back: sizing or rotation becomes Position, and Position with positioning off
		/// becomes Selected.
		/// </summary>
		private EditStates GetPositionSizeMode(int x, int y)
		{
			// This local shadows the field, so the current state is not changed here.
			var editState = EditStates.Selected;

			var displayRect = GetDisplayRect(false);

			if (constrainToCoordinateLimits)
			{
				// we need to work out if the bounding rectangle of the rotated rect will contain the various grab-handles
				RectangleF overlayLimit = OverlayUtils.GetCoordinateLimits(this.DisplayEngine, this.CoordinateSystem);
				OverlayUtils.TransformRect(this.DisplayEngine, ref overlayLimit, this.CoordinateSystem, CoordinateSystems.Display);

				// Returning Selected means no drag begins. MouseMove in Selected only updates the
				// cursor.
				if (displayRect.Width >= overlayLimit.Width || displayRect.Height >= overlayLimit.Height)
				{
					return editState;
				}
			}

			// first check if the point is in the interior of the overlay
			var inflatedDisplayRect = displayRect;
			inflatedDisplayRect.Inflate(grabHandleSize/2, grabHandleSize/2);
			
			if (inflatedDisplayRect.Contains(x, y))
			{
				if (selectWholeArea)
				{
					editState = EditStates.Position;
				}
				else
				{
					// if the select the whole area option is off we only have it the mouse is 
					// inside the inner half of the border.

					var centreRect = displayRect;
					// Shrinking by half a handle gives, with size 10, a move band from 5 px
					// outside to 5 px inside the edge.
					centreRect.Inflate(-grabHandleSize / 2, -grabHandleSize / 2);

					if (!centreRect.Contains(x, y))
					{
						editState = EditStates.Position;
					}
				}
			}


			// get the edit state from the position of the mouse
			var rects = CreateGrabHandleRects(displayRect);
			// The first match wins and Rotation, at index 0, is checked first. The rotation handle
			// takes priority over an overlapping sizing handle and is tested even when rotation is
			// disabled, after which it is downgraded below.
			for (int i = 0; i < rects.Length; ++i)
			{
				if (rects[i].Contains(x, y))
				{
					editState = (EditStates)i;
					break;
				}
			}

			// if selected a mode that is disabled by the designer options then reset to the 
			// appropriate mode
			if (editState > EditStates.Rotation && !SizingEnabled) // remember that EditState.Rotation has a value of 0
			{
				// The sizing fallback is checked before the positioning test, so a sizing mode
				// ends as Selected when both sizing and positioning are disabled.
				editState = EditStates.Position;
			}

			if (editState == EditStates.Rotation && !RotationEnabled)
			{
				editState = EditStates.Position;
			}

			// Runs last, so the Position results from the fallbacks above are caught too.
			if (editState == EditStates.Position && !PositioningEnabled)
			{
				editState = EditStates.Selected;
			}

			return editState;
		}


		/// <summary>
		/// Draws the grab handles for the overlay
		/// </summary>
		/// <param name="g">Graphics surface</param>
		/// <param name="displayRect">The display rect for the overlay</param>
		private void DrawGrabHandles(Graphics g, RectangleF displayRect)
		{
			Brush fillBrush = new SolidBrush(this.GrabHandleFillColour);
			Pen outlinePen = new Pen(this.GrabHandleOutlineColour);

			var rects = CreateGrabHandleRects(displayRect);
			// Starts at 1 to skip the rotation handle, which DrawRotationHandle draws as a circle.
			for (int i = 1; i < rects.Length; ++i)
			{
				g.FillRectangle(fillBrush, rects[i]);
				g.DrawRectangle(outlinePen, Rectangle.Round(rects[i]));
			}

			DrawRotationHandle(g, displayRect, outlinePen,  fillBrush);
		}

		/// <summary>
		/// Draws a line from the centre of the passed rect to the handle's centre, then a filled
		/// and outlined circle, only when rotation is enabled.
		/// </summary>
		private void DrawRotationHandle(Graphics g, RectangleF displayRect, Pen outlinePen, Brush fillBrush)
		{
			if (rotationEnabled)
			{
				PointF centre = new PointF(displayRect.X + displayRect.Width / 2, displayRect.Y + displayRect.Height / 2);
				RectangleF grabRect = GetGrabHandleRect(HandleType.Rotation, displayRect);
				PointF grabCentre = new PointF(grabRect.X + grabRect.Width / 2, grabRect.Y + grabRect.Height / 2);

				g.DrawLine(outlinePen, centre, grabCentre);
				g.FillEllipse(fillBrush, grabRect);
				g.DrawEllipse(outlinePen, grabRect);
			}
		}

		/// <summary>
		/// The handle centre lies at 35% of the unrotated display width from the box centre, along
		/// the rotation angle, with Y subtracted to match MouseMove. For example, width 200 at 90
		/// degrees puts it 70 px straight above the centre.
		/// </summary>
		private PointF CalcRotationHandleCentre()
		{
			double r = RotationAngle * (Math.PI / 180.0);
			double sine = Math.Sin(r), cosine = Math.Cos(r);

			RectangleF displayRect = GetDisplayRect(true); // need to use raw (un-rotated) rect for this

			// Abs keeps the distance positive for mirrored boxes with a negative width.
			double length = Math.Abs(displayRect.Width * 0.35f);

			PointF centre = new PointF(displayRect.X + displayRect.Width / 2,
				displayRect.Y + displayRect.Height / 2);

			PointF rotCentre = new PointF(centre.X + (float)(length * cosine), centre.Y - (float)(length * sine));

			return rotCentre;
		}

		/// <summary>
		/// Returns a square of grabHandleSize centred on a corner or edge midpoint of displayRect;
		/// the rotation handle uses its own computed centre instead. For example, with size 10 and
		/// X=100, Y=50, W=80, SizeN sits at (135,45), centred on x=140.
		/// </summary>
		private RectangleF GetGrabHandleRect(HandleType handleType, RectangleF displayRect)
		{
			RectangleF result = new RectangleF(0, 0, grabHandleSize, grabHandleSize);

			switch (handleType)
			{
				case HandleType.Rotation:
					PointF c = CalcRotationHandleCentre();
					result.Location = new PointF(c.X - grabHandleSize / 2, c.Y - grabHandleSize / 2);
					break;

				case HandleType.SizeNW:
					result.Location = new PointF(displayRect.X - grabHandleSize / 2, displayRect.Y - grabHandleSize / 2);
					break;

				case HandleType.SizeN:
					result.Location = new PointF(displayRect.X + (displayRect.Width - grabHandleSize) / 2, displayRect.Y - grabHandleSize / 2);
					break;
				
				case HandleType.SizeNE:
					result.Location = new PointF(displayRect.Right - grabHandleSize / 2, displayRect.Y - grabHandleSize / 2);
					break;
				
				case HandleType.SizeE:
					result.Location = new PointF(displayRect.Right - grabHandleSize / 2, displayRect.Y + (displayRect.Height - grabHandleSize) / 2);
					break;
				
				case HandleType.SizeSE:
					result.Location = new PointF(displayRect.Right - grabHandleSize / 2, displayRect.Bottom - grabHandleSize / 2);
					break;

				case HandleType.SizeS:
					result.Location = new PointF(displayRect.X + (displayRect.Width - grabHandleSize) / 2, displayRect.Bottom - grabHandleSize / 2);
					break;
				
				case HandleType.SizeSW:
					result.Location = new PointF(displayRect.X - grabHandleSize / 2, displayRect.Bottom - grabHandleSize / 2);
					break;
				
				case HandleType.SizeW:
					result.Location = new PointF(displayRect.X - grabHandleSize / 2, displayRect.Y + (displayRect.Height - grabHandleSize) / 2);
					break;
			}

			return result;
		}

		/// <summary>
		/// Nine entries, indexed by HandleType value.
		/// </summary>
		private RectangleF[] CreateGrabHandleRects(RectangleF displayRect)
		{
			RectangleF[] rects = new RectangleF[(int)HandleType.SizeW + 1];

			for (int i = 0; i < (int)HandleType.SizeW + 1; ++i)
			{
				rects[i] = GetGrabHandleRect((HandleType)i, displayRect);
			}

			return rects;
		}

		/// <summary>
		/// Transforms the bounding box to display coordinates. Unless ignoreRotation is set, it
		/// rotates the corners by RotationAngle and returns their axis-aligned bounds. Handles and
		/// hit tests use the rotated form; the rotation handle and the rotation limit check use the
		/// raw form.
		/// </summary>
		private RectangleF GetDisplayRect(bool ignoreRotation)
		{
			RectangleF displayRect = BoundingBox;
			OverlayUtils.TransformRect(this.DisplayEngine, ref displayRect, this.CoordinateSystem, CoordinateSystems.Display);

			if (!ignoreRotation)
			{
				PointF[] rotatedRect = OverlayUtils.RotateRect(displayRect, RotationAngle);
				return OverlayUtils.CalcBoundingRect(rotatedRect);
			}

			return displayRect;
		}
		#endregion

		/// <summary>
		/// Moves the origin to the true top-left corner. For example, X=50 and W=-20 become X=30
		/// and W=20.
		/// </summary>
		private static void NormaliseRectangle(ref RectangleF rect)
		{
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
	}

}
