/*
 * Static helpers that show or hide a floating panel's wrapped control, setting its visibility and
 * floating state together.
 */
using VelmeTro.GUI;

namespace VelmeTro.Framework
{
    public class FloatingPanelHelper
	{
        public static void ShowFloatingPanel(RALVONOFloatingPanel panel)
		{
			panel.Panel.Visible = true;
            panel.Panel.Floating = true;
            panel.Panel.Show();
		}

        public static void HideFloatingPanel(RALVONOFloatingPanel panel)
		{
			panel.Panel.Visible = false;
            // Only hiding touches TopMost; showing leaves it unchanged.
            panel.Panel.TopMost = false;
            panel.Panel.Floating = false;
            panel.Panel.Hide();
		}
	}
}
