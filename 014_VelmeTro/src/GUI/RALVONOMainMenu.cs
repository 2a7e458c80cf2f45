/*
 * Draws a top-docked menu bar of the top-level commands in MenuCommands, laid out left to right,
 * and turns a mouse press on one into either its click or a popup of its sub-commands. Painting
 * and hit-testing both call ItemBounds, so the layout is measured anew each time and the two
 * always agree. Inserting or removing a command repaints the bar.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using VelmeTro.Collections;
using VelmeTro.General;
using VelmeTro.SubControls;

namespace VelmeTro.GUI
{
	/// <summary>
	/// A menu bar: the top-level MenuCommands side by side; a click opens the sub-commands of the
	/// one clicked below it, or runs it when it has none.
	/// </summary>
	[Designer(typeof(MenuControlDesigner))]
	public class RALVONOMainMenu : Control
	{
		private const int Gap = 8;
		private readonly MenuCommandCollection m_MenuCommands = new MenuCommandCollection();

		public RALVONOMainMenu()
		{
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.DoubleBuffer, true);
			Dock = DockStyle.Top;
			Height = 22;
			// Repainting on every insert or remove makes ItemBounds measure the new list at the
			// next paint.
			m_MenuCommands.Inserted += delegate { Invalidate(); };
			m_MenuCommands.Removed += delegate { Invalidate(); };
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public MenuCommandCollection MenuCommands
		{
			get { return m_MenuCommands; }
		}

		/// <summary>The area of each visible top-level command, left to right.</summary>
		private Rectangle[] ItemBounds(Graphics g)
		{
			// The array is indexed like m_MenuCommands, so a hidden command keeps its slot with an
			// empty rectangle and later items are not shifted.
			Rectangle[] bounds = new Rectangle[m_MenuCommands.Count];
			int x = Gap;
			for (int i = 0; i < m_MenuCommands.Count; i++)
			{
				if (!m_MenuCommands[i].Visible)
					continue;
				// Each item is its text width plus Gap on both sides; a 30-pixel text gives 46, so
				// the first item spans x 8 to 54 and the next starts at 54.
				int width = (int)g.MeasureString(m_MenuCommands[i].Text, Font).Width + 2 * Gap;
				bounds[i] = new Rectangle(x, 0, width, Height);
				x += width;
			}
			return bounds;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			RALVONOColor color = new RALVONOColor(Enabled);
			e.Graphics.Clear(color.GetGrayWhite());
			Rectangle[] bounds = ItemBounds(e.Graphics);
			using (StringFormat format = new StringFormat())
			{
				format.Alignment = StringAlignment.Center;
				format.LineAlignment = StringAlignment.Center;
				for (int i = 0; i < bounds.Length; i++)
				{
					// Empty bounds mark hidden commands, which are neither drawn nor hit.
					if (bounds[i].IsEmpty)
						continue;
					RALVONOColor itemColor = new RALVONOColor(Enabled && m_MenuCommands[i].Enabled);
					using (Brush text = new SolidBrush(itemColor.GetBlackBlue()))
						e.Graphics.DrawString(m_MenuCommands[i].Text, Font, text, bounds[i], format);
				}
			}
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			Rectangle[] bounds;
			using (Graphics g = CreateGraphics())
				bounds = ItemBounds(g);
			for (int i = 0; i < bounds.Length; i++)
			{
				MenuCommand command = m_MenuCommands[i];
				// Disabled commands ignore the press, and the loop moves on to the next rectangle.
				if (!bounds[i].Contains(e.Location) || !command.Enabled)
					continue;
				if (command.MenuCommands.Count == 0)
				{
					command.PerformClick();
					return;
				}
				int returnDir = 0;
				// The popup opens below the item's bottom-left corner; both points are converted
				// to screen coordinates.
				new PopupMenu().TrackPopup(PointToScreen(new Point(bounds[i].Left, bounds[i].Bottom)), PointToScreen(bounds[i].Location), command.MenuCommands, 0, false, this, false, ref returnDir);
				return;
			}
		}
	}
}
