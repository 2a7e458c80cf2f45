using System.Windows.Forms;
using System.Drawing.Drawing2D;
using VelmeTro.Framework.DisplayEngine.Drawing;

namespace VelmeTro.Framework.DisplayEngine.Overlays
{
	/// <summary>
	/// Provides common functionality for implementing polyline drawing overlays.
	/// </summary>
	public abstract class PolylineDrawingBehaviour : PolylineBehaviour
	{
		#region construction...
		/// <summary>
		/// Initialises a polyline drawing behaviour.
		/// </summary>
		protected PolylineDrawingBehaviour(PolylineOverlay overlay)
			: base(overlay)
		{
			MouseOverCursor = Cursors.Cross;
		}
		#endregion

		#region overrides...
		/// <summary>
		/// Specifies that drawing tools should never receive keyboard focus.
		/// </summary>
		/// <returns>false</returns>
		public override bool CanSetFocus()
		{
			// Drawing tools never take keyboard focus.
			return false;
		}
		#endregion

		#region prtected methods...

		/// <summary>
		/// Erase current graphic in preparation for drawing a new one.
		/// </summary>
		protected void InitialiseDrawing()
		{
			// Clears all vertices so the next stroke starts empty.
			Polyline.SetVertices(null);
			BringOverlayToFront();
			RefreshOverlay();
		}

		#endregion
	}
}
