using System;
using System.Drawing;
using System.Windows.Forms;
using VelmeTro.Collections;

namespace VelmeTro.SubControls
{
	/// <summary>
	/// Shows a collection of menu commands as a popup menu and waits until it closes; the chosen
	/// command is clicked and returned.
	/// </summary>
	public class PopupMenu
	{
		private ToolStripDropDown m_DropDown;
		private MenuCommand m_Chosen;
		private bool m_AllowLayeredShadow = true;

		public bool AllowLayeredShadow
		{
			get { return m_AllowLayeredShadow; }
			set { m_AllowLayeredShadow = value; }
		}

		/// <summary>
		/// Shows the menu at screenPos and returns the command the user chose, or null when the
		/// menu was closed without a choice. aboveScreenPos, borderGap, selectFirst, parentControl
		/// and animateIn do not change where this menu appears; returnDir is left as it is.
		/// </summary>
		public MenuCommand TrackPopup(Point screenPos, Point aboveScreenPos, MenuCommandCollection menuCollection, int borderGap,
			bool selectFirst, Control parentControl, bool animateIn, ref int returnDir)
		{
			ContextMenuStrip menu = new ContextMenuStrip();
			AddItems(menu.Items, menuCollection);
			MenuCommand chosen = Track(menu, screenPos, selectFirst);
			if (chosen != null)
				chosen.PerformClick();
			return chosen;
		}

		/// <summary>Closes the menu if it is open; TrackPopup then returns null.</summary>
		public void Dismiss()
		{
			if (m_DropDown != null)
				m_DropDown.Close(ToolStripDropDownCloseReason.CloseCalled);
		}

		protected MenuCommand Track(ToolStripDropDown dropDown, Point screenPos, bool selectFirst)
		{
			m_Chosen = null;
			m_DropDown = dropDown;
			dropDown.DropShadowEnabled = m_AllowLayeredShadow;
			dropDown.Show(screenPos);
			if (selectFirst && dropDown.Items.Count > 0)
				dropDown.Items[0].Select();
			while (dropDown.Visible)
			{
				Application.DoEvents();
				System.Threading.Thread.Sleep(5);
			}
			MenuCommand chosen = m_Chosen;
			m_DropDown = null;
			dropDown.Dispose();
			return chosen;
		}

		private void AddItems(ToolStripItemCollection items, MenuCommandCollection commands)
		{
			foreach (MenuCommand command in commands)
			{
				if (!command.Visible)
					continue;
				if (command.Text == "-")
				{
					items.Add(new ToolStripSeparator());
					continue;
				}
				command.OnPopupStart();
				ToolStripMenuItem item = new ToolStripMenuItem(command.Text);
				item.Tag = command;
				item.Enabled = command.Enabled;
				item.Checked = command.Checked;
				item.ToolTipText = command.Description != command.Text ? command.Description : null;
				item.Image = ImageOf(command.Image, command.ImageList, command.ImageIndex);
				if (command.Shortcut != Shortcut.None)
					item.ShortcutKeys = (Keys)command.Shortcut;
				if (command.MenuCommands != null && command.MenuCommands.Count > 0)
					AddItems(item.DropDownItems, command.MenuCommands);
				else
					item.Click += new EventHandler(item_Click);
				items.Add(item);
				command.OnPopupEnd();
			}
		}

		/// <summary>Remembers the command of the clicked item and closes the whole menu.</summary>
		protected void item_Click(object sender, EventArgs e)
		{
			m_Chosen = (MenuCommand)((ToolStripItem)sender).Tag;
			if (m_DropDown != null)
				m_DropDown.Close(ToolStripDropDownCloseReason.ItemClicked);
		}

		protected static Image ImageOf(Image image, ImageList imageList, int imageIndex)
		{
			if (image != null)
				return image;
			if (imageList != null && imageIndex >= 0 && imageIndex < imageList.Images.Count)
				return imageList.Images[imageIndex];
			return null;
		}
	}

	/// <summary>
	/// The drop-down of the mode selector: a caption and one entry per mode, laid out in a row or
	/// a column; returns the mode chosen.
	/// </summary>
	public class PopupModeDropDown : PopupMenu
	{
		private string m_HorizontalCaption = string.Empty;

		public string HorizontalCaption
		{
			get { return m_HorizontalCaption; }
			set { m_HorizontalCaption = value; }
		}

		public AppDropDownCommand TrackAppDropDownPopup(Point screenPos, Point aboveScreenPos, AppDropDownCommandCollection modes, int borderGap,
			bool selectFirst, Control parentControl, bool animateIn, ref int returnDir, Orientation orientation)
		{
			ToolStripDropDown dropDown = new ToolStripDropDown();
			dropDown.LayoutStyle = orientation == Orientation.Horizontal ? ToolStripLayoutStyle.Flow : ToolStripLayoutStyle.VerticalStackWithOverflow;
			if (!string.IsNullOrEmpty(m_HorizontalCaption))
				dropDown.Items.Add(new ToolStripLabel(m_HorizontalCaption));
			foreach (AppDropDownCommand mode in modes)
			{
				if (!mode.Visible)
					continue;
				ToolStripButton item = new ToolStripButton(mode.Text, ImageOf(mode.IsRunning && mode.RunningImage != null ? mode.RunningImage : mode.Image, mode.ImageList, mode.IsRunning && mode.RunningImageIndex >= 0 ? mode.RunningImageIndex : mode.ImageIndex));
				item.Tag = mode;
				item.Enabled = mode.Enabled;
				item.ToolTipText = mode.Description;
				item.TextImageRelation = TextImageRelation.ImageAboveText;
				item.ImageScaling = ToolStripItemImageScaling.None;
				item.Click += new EventHandler(item_Click);
				dropDown.Items.Add(item);
			}
			MenuCommand chosen = Track(dropDown, screenPos, selectFirst);
			if (chosen != null)
				chosen.PerformClick();
			return chosen as AppDropDownCommand;
		}
	}
}
