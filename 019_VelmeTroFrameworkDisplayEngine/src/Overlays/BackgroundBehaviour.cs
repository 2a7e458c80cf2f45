/*
 * Provides a behaviour that claims every mouse position as a hit and keeps the default cursor.
 */
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using VelmeTro.Framework.DisplayEngine.Drawing;

namespace VelmeTro.Framework.DisplayEngine.Overlays
{
	class BackgroundBehaviour : OverlayBehaviour
	{
		public BackgroundBehaviour(IOverlayItem overlay)
			: base(overlay)
		{
			MouseOverCursor = Cursors.Default;
		}

		public override bool HitTest(MouseEventArgs e)
		{
			return true;
		}
	}
}
