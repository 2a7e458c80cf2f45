using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using VelmeTro.Framework.Geometry;
using VelmeTro.Framework.DisplayEngine.Drawing;

namespace VelmeTro.Framework.DisplayEngine.Overlays
{
	/// <summary>
	/// Provides a behaviour that allows free hand drawing of paths.
	/// </summary>
	public class FreehandPolylineDrawingBehaviour : PolylineDrawingBehaviour
	{
		#region static create method...

		/// <summary>
		/// Creates a new instance of the FreehandPolylineDrawingBehaviour.
		/// </summary>
		/// <param name="overlay">The overlay to created the behaviour for.</param>
		/// <remarks>
		/// This is intended to be used as a value in a Dictionary of type
		/// BehaviourCreator.
		/// </remarks>
		/// <returns>An overlay behaviour.</returns>
		/// <exception cref="ArgumentNullException">overlay is null.</exception>
		/// <exception cref="InvalidOperationException">overlay is not a valid
		/// type for this bahaviour.</exception>
		public static FreehandPolylineDrawingBehaviour Create(IOverlayItem overlay)
		{
			// Throws if the overlay is null or not a PolylineOverlay.
			OverlayBehaviour.ValidateOverlayType<PolylineOverlay, FreehandPolylineDrawingBehaviour>(overlay);
			return new FreehandPolylineDrawingBehaviour((PolylineOverlay)overlay);
		}

		#endregion

		#region construction...
		/// <summary>
		/// Initialises a new instance of the FreehandPolylineDrawingBehaviour.
		/// </summary>
		/// <param name="overlay"></param>
		public FreehandPolylineDrawingBehaviour(PolylineOverlay overlay)
			: base(overlay)
		{
		}
		#endregion


		#region overrides...
		public override bool HitTest(MouseEventArgs e)
		{
			return true;
		}

		public override void MouseDown(MouseEventArgs e, out bool captureMouse)
		{
			captureMouse = false;
			if (e.Button == MouseButtons.Left)
			{
				var drawingEventArgs = new CancelEventArgs();

				OnInteractionStarted(drawingEventArgs);
				// A listener may cancel the interaction, in which case the mouse is not captured
				// and nothing is drawn.
				if (!drawingEventArgs.Cancel)
				{
					captureMouse = true;
					PointF location = MouseToLocal(e);
					// Adds the start point only to an empty line, so a stroke does not add a
					// duplicate first vertex.
					if (Polyline.VertexCount == 0)
					{
						Polyline.AddVertex(location);
					}
					RefreshOverlay();

				}
			}
		}

		public override void MouseMove(MouseEventArgs e, out bool releaseMouse)
		{
			releaseMouse = false;
			// Only left-button drags draw; hover moves are ignored.
			if (e.Button != MouseButtons.Left)
			{
				return;
			}

			PointF mousePoint = MouseToLocal(e);

			if (Polyline.VertexCount > 1)
			{
				int lastIndex = Polyline.VertexCount - 1;
				PointF lastPoint = Polyline.GetVertex(lastIndex - 1);
				PointF penPoint = Polyline.GetVertex(lastIndex);

				VectorF lineVector = VectorF.Distance(lastPoint, penPoint);
				float pixelThickness = DisplayToLocal(Polyline.LineThickness);

				// If the last segment is shorter than the line thickness and the mouse is moving
				// away from the previous vertex, the last vertex is replaced by the new point.
				if (lineVector.Length < pixelThickness)
				{
					if (VectorF.Distance(lastPoint, mousePoint).Length > lineVector.Length)
						Polyline.RemoveVertex(Polyline.VertexCount - 1);
				}

			}

			Polyline.AddVertex(mousePoint);
			RefreshOverlay();
		}

		public override void MouseUp(MouseEventArgs e, out bool releaseMouse)
		{
			releaseMouse = true;
			// Fewer than three vertices counts as a click rather than a stroke and is reported as
			// cancelled.
			if (Polyline.VertexCount > 2)
			{
				OnInteractionComplete(EventArgs.Empty);
			}
			else
			{
				OnInteractionCancelled(EventArgs.Empty);
			}
			// The line is cleared whether it was completed or cancelled, ready for the next
			// stroke.
			InitialiseDrawing();
		}

		public override void MouseWheel(MouseEventArgs e)
		{
		}

		public override void SetFocus()
		{
		}

		public override void RemoveFocus()
		{
		}
		#endregion
	}
}
