/*
 * Paints a drop-down list with a drop shadow and a white outline rounded only at the bottom
 * corners, with an inner list clipped to match. OnResize lays out the inner m_ListBox in one of
 * two modes. With scroll buttons it leaves one item row above and one below. Otherwise the list
 * fills the control and is clipped to a rounded region. ComboRadius sets the corner size used by
 * painting, layout and last-item drawing.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.ComponentModel;

using VelmeTro.Drawing;
using VelmeTro.General;

namespace VelmeTro.SubControls
{
	/// <summary>
	/// Summary description for ComboListBox.
	/// </summary>
	[ToolboxItem(false)]
	public class ComboListBox : GUI.RALVONOListBox
	{
		private int m_nComboRadius = 18;

		public ComboListBox()
		{
			RALVONOColor color = new RALVONOColor(Enabled);
			m_ListBox.BackColor = color.GetBlackBlue();
			m_ListBox.ForeColor = color.GetWhite();

			m_ListBox.SelectionColor = color.GetCoralRed();
			m_ListBox.SelectionTextColor = color.GetWhite();
		}
		protected override void OnPaint(PaintEventArgs e)
		{
			RALVONOColor color = new RALVONOColor(Enabled);
			//
			Graphics g = e.Graphics;
			//
			Rectangle r = ClientRectangle;
			Rectangle rc = new Rectangle(r.X, ClientRectangle.Y, ClientRectangle.Width - 3, ClientRectangle.Height - 3);
			//
			r = ClientRectangle;
			// The shadow path starts 10 pixels above the control and ends at the same bottom as rc
			// (-10 + Height + 7 = Height - 3), so its rounded top corners fall outside the visible
			// area.
			Rectangle rcShadow = new Rectangle(r.X, -10, ClientRectangle.Width - 3, ClientRectangle.Height + 7);
			GraphicsPath gp = Draw.OutlinedRoundedRectangle(g, Color.Transparent, Color.Transparent, rcShadow, new Size(m_nComboRadius, m_nComboRadius));
			Shadow ds = new Shadow(gp, Shadow.ShadowStyle.BottomRight);
			ds.Enabled = Enabled;
			ds.Render(g);
			ds.Dispose();
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
			Draw.OutlinedSpecialRoundedRect(g, color.GetBlackBlue(), color.GetWhite(), rc, new Size(m_nComboRadius, m_nComboRadius),
				GUI.RoundedCorner.Bottom);
			//
			if (m_bScrollButtons)
				DrawScrollButtons(g, rc);
			else
			{
				// Without scroll buttons, both scroll regions are reset to empty rectangles that
				// cover no area.
				m_rScrollUp = new Region(new Rectangle(0, 0, 0, 0));
				m_rScrollDown = new Region(new Rectangle(0, 0, 0, 0));
			}
		}
		protected override void OnResize(EventArgs e)
		{
			SetAutoSize();
			if (m_bScrollButtons)
			{
				// Resets the inner list's Region to m_rOriginalRegion, replacing any rounded clip
				// set by the other branch.
				m_ListBox.Region = m_rOriginalRegion;
				Rectangle r = ClientRectangle;
				Rectangle rc = new Rectangle(r.X, ClientRectangle.Y, ClientRectangle.Width - 2, ClientRectangle.Height - 2);
				// move our list box to a better place
				// and resize it as well
				m_ListBox.Location = new Point(rc.X + 1, rc.Y + ItemHeight);
				// Example: VisibleItems 5 and ItemHeight 18 place the list at Y 18 with height 3 *
				// 18 + 1 = 55, leaving a row above and below for the scroll buttons.
				m_ListBox.Size = new Size(rc.Width - 2, (VisibleItems - 2) * ItemHeight + 1);
				CheckScrollEnableState();
			}
			else
			{
				Rectangle r = ClientRectangle;
				Rectangle rc = new Rectangle(r.X, ClientRectangle.Y, ClientRectangle.Width - 2, ClientRectangle.Height - 2);
				m_ListBox.Location = new Point(rc.X, rc.Y);
				m_ListBox.Size = new Size(rc.Width, rc.Height);
				// clipped control
				rc.Inflate(-1, -1);
				Graphics g = Graphics.FromHwnd(Handle);
				GraphicsPath gp = Draw.OutlinedSpecialRoundedRect(g, Color.Transparent, Color.Transparent, rc,
					new Size(m_nComboRadius - 2, m_nComboRadius - 2), GUI.RoundedCorner.Bottom);
				// The clip uses the rectangle shrunk by 1 and a radius 2 smaller, so the list's
				// corners sit inside the outline drawn in OnPaint.
				System.Drawing.Region r1 = new System.Drawing.Region(gp);
				m_ListBox.Region = r1;
				g.Dispose();
			}
			m_ListBox.Invalidate();
			Invalidate();
		}

		protected override void DrawListBoxItem(Graphics g, Rectangle bounds, int Index, bool selected, bool editSel)
		{
			if (!m_bScrollButtons)
			{
				RALVONOColor color = new RALVONOColor(Enabled);
				if (Index != -1)
				{
					// proper rounded corner for the last list box item
					Rectangle r = ClientRectangle;
					Rectangle rc = new Rectangle(r.X, ClientRectangle.Y, ClientRectangle.Width - 3, ClientRectangle.Height - 2);
					// This rectangle is placed at the bottom of the control, not at bounds; since
					// rc.X is 0, rc.Right equals the width.
					Rectangle rcLastItem = new Rectangle(rc.X, rc.Bottom - ItemHeight, rc.Right, ItemHeight);
					if (selected && !editSel)
					{
						if (Index == Items.Count - 1)
							Draw.OutlinedSpecialRoundedRect(g, m_ListBox.SelectionColor, color.GetWhite(), rcLastItem,
								new Size(m_nComboRadius, m_nComboRadius), GUI.RoundedCorner.Bottom);
					}
					else
					{
						if (Index == Items.Count - 1)
							Draw.OutlinedSpecialRoundedRect(g, m_ListBox.BackColor, color.GetWhite(), rcLastItem,
								new Size(m_nComboRadius, m_nComboRadius), GUI.RoundedCorner.Bottom);
					}
				}

			}

		}

		public int ComboRadius
		{
			get{ return m_nComboRadius; }
			set { m_nComboRadius = value; }
		}
	}
}
