/*
 * A panel that does all of its own painting in the paint handler, double-buffered to avoid
 * flicker, and is kept out of the designer toolbox.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace VelmeTro.GUI
{
	/// <summary>
	/// Summary description for BorderPanel.
	/// </summary>
	[ToolboxItem(false)]
	public class BorderPanel : System.Windows.Forms.Panel 
	{
		//--------------------------------------------------------------------------------------------------
		// BorderPanel()
		//--------------------------------------------------------------------------------------------------
		public BorderPanel()
		{
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
		}
	}
}
