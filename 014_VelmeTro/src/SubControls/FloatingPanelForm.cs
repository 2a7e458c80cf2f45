using System;
using System.Drawing;
using System.Windows.Forms;
using VelmeTro.GUI;

namespace VelmeTro.SubControls
{
	/// <summary>
	/// The borderless window a RALVONOControlPanel floats in: it shows the panel filling it,
	/// follows the mouse while the panel's caption is dragged, and closes when the panel's close
	/// icon is clicked.
	/// </summary>
	public class FloatingPanelForm : ShadowedWindow
	{
		private RALVONOControlPanel m_ControlPanel;
		private bool m_bFloatWithoutContainer;

		public FloatingPanelForm()
		{
			FormBorderStyle = FormBorderStyle.None;
			StartPosition = FormStartPosition.Manual;
			ShowInTaskbar = false;
		}

		/// <summary>The panel shown in this window.</summary>
		public RALVONOControlPanel ControlPanel
		{
			get { return m_ControlPanel; }
			set
			{
				if (m_ControlPanel != null)
				{
					m_ControlPanel.MouseMove -= new MouseEventHandler(panel_MouseMove);
					m_ControlPanel.MouseUp -= new MouseEventHandler(panel_MouseUp);
					m_ControlPanel.Close -= new EventHandler(panel_Close);
				}
				m_ControlPanel = value;
				if (value == null)
					return;
				ClientSize = value.Size;
				value.Location = Point.Empty;
				Controls.Add(value);
				value.MouseMove += new MouseEventHandler(panel_MouseMove);
				value.MouseUp += new MouseEventHandler(panel_MouseUp);
				value.Close += new EventHandler(panel_Close);
			}
		}

		/// <summary>True when the panel was floated on its own, not out of a RALVONOControlPanelContainer.</summary>
		public bool FloatWithoutContainer
		{
			get { return m_bFloatWithoutContainer; }
			set { m_bFloatWithoutContainer = value; }
		}

		private void panel_MouseMove(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left && m_ControlPanel.Capture)
			{
				Point pt = Control.MousePosition;
				pt.Offset(m_ControlPanel.DragStartPoint);
				Location = pt;
			}
		}

		private void panel_MouseUp(object sender, MouseEventArgs e)
		{
			OnMouseUp(e);
		}

		private void panel_Close(object sender, EventArgs e)
		{
			Close();
		}
	}
}
