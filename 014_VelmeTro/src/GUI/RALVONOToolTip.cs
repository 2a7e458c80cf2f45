/*
 * Derives from ToolTip without adding members; behaves as a plain ToolTip.
 */
using System.Windows.Forms;

namespace VelmeTro.GUI
{
	public class RALVONOToolTip : ToolTip
	{
		public RALVONOToolTip()
		{
		}
	}
}
