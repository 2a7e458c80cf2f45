using System.Windows.Forms;
using System.Drawing.Drawing2D;
using VelmeTro.Framework.DisplayEngine.Drawing;
using VelmeTro.Framework.Geometry;

namespace VelmeTro.Framework.DisplayEngine.Overlays
{
	/// <summary>
	/// Provides common functionality for polyline behaviours.
	/// </summary>
	public abstract class PolylineBehaviour : OverlayBehaviour
	{
		#region construction...
		/// <summary>
		/// Initialises a polyline behaviour.
		/// </summary>
		protected PolylineBehaviour(IOverlayItem overlay)
			: base(overlay)
		{
		}
		#endregion

		#region protected methods...
		/// <summary>
		/// Marks the overlay for refitting and repainting.
		/// </summary>
		protected void RefreshOverlay()
		{
			((PolylineOverlay)Overlay).Refresh();
		}
		#endregion

		#region protected properties...
		/// <summary>
		/// Gets the polyline graphic.
		/// </summary>
		protected PolylineGraphic Polyline
		{
			// These helpers assume the behaviour's overlay is a PolylineOverlay; any other type
			// throws InvalidCastException.
			get { return ((PolylineOverlay)Overlay).Graphic; }
		}
		#endregion

		#region protected members for access by derived behaviours...

		/// <summary>
		/// Gets the overlay size scaling.
		/// </summary>
		/// <returns></returns>
		protected float GetOverlaySizeScaling()
		{
			// Size of one local unit after the overlay's size transform.
			return ((PolylineOverlay)Overlay).GetSizeTransform().Transform(1f);
		}

		#endregion

	}
}
