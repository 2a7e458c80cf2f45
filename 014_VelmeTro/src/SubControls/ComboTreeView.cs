/*
 * Tree view variant with the combo drop-down colors, a 10 pixel indent and 18 pixel rows; it
 * stores a corner radius exposed as ComboRadius.
 */
using System.ComponentModel;

using VelmeTro.Drawing;
using VelmeTro.General;
using VelmeTro.GUI;

namespace VelmeTro.SubControls
{
	/// <summary>
	/// Summary description for ComboTreeView.
	/// </summary>
	[ToolboxItem(false)]
	public class ComboTreeView : RALVONOTreeView
	{
		private int m_nComboRadius = 18;
		public ComboTreeView()
		{
			RALVONOColor color = new RALVONOColor(Enabled);
			m_TreeView.BackColor      = color.GetBlackBlue();
			m_TreeView.ForeColor      = color.GetWhite();
            m_TreeView.Indent         = 10;
            m_TreeView.ItemHeight     = 18;
		}

		public int ComboRadius
		{
			get{ return m_nComboRadius; }
			set { m_nComboRadius = value; }
		}
	}
}
