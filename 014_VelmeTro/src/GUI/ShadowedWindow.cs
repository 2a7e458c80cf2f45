using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace VelmeTro.GUI
{
	/// <summary>
	/// A borderless form that casts a drop shadow: two dark strips, ShadowMargin pixels wide, along
	/// its right and bottom edges, that follow the form while it moves.
	/// </summary>
	public class ShadowedWindow : Form
	{
		private bool m_bShadow = true;
		private int m_nShadowMargin = 5;
		private GraphicsPath m_Path;
		private Form[] m_ShadowForms;
		private Pen m_BorderPen = new Pen(Color.Black);

		[Category("RALVONOProperties"), DefaultValue(true), Description("Casts a drop shadow.")]
		public bool Shadow
		{
			get { return m_bShadow; }
			set
			{
				m_bShadow = value;
				if (!value)
					HideShadow();
				else if (Visible)
					ShowShadow();
			}
		}

		/// <summary>The pen the outline of the window is drawn with.</summary>
		[Browsable(false)]
		public Pen BorderStyle
		{
			get { return m_BorderPen; }
			set { m_BorderPen = value; Invalidate(); }
		}

		[Category("RALVONOProperties"), DefaultValue(5), Description("Offset of the shadow in pixels.")]
		public int ShadowMargin
		{
			get { return m_nShadowMargin; }
			set { m_nShadowMargin = value; UpdateShadow(); }
		}

		/// <summary>Sets the outline of the window that the shadow follows.</summary>
		public void SetPath(GraphicsPath path)
		{
			m_Path = path;
			UpdateShadow();
		}

		/// <summary>The outline set by SetPath, else the one PreparePath builds.</summary>
		public GraphicsPath GetPath()
		{
			return m_Path != null ? m_Path : PreparePath();
		}

		/// <summary>The outline of the window: its client rectangle.</summary>
		protected virtual GraphicsPath PreparePath()
		{
			GraphicsPath path = new GraphicsPath();
			path.AddRectangle(ClientRectangle);
			return path;
		}

		public void ShowShadow()
		{
			if (!m_bShadow || !Visible || m_nShadowMargin <= 0 || !VelmeTro.Drawing.Shadow.SystemEnabled)
				return;
			if (m_ShadowForms == null || m_ShadowForms[0].IsDisposed)
			{
				m_ShadowForms = new Form[2];
				for (int i = 0; i < 2; i++)
				{
					Form strip = new Form();
					strip.FormBorderStyle = FormBorderStyle.None;
					strip.ShowInTaskbar = false;
					strip.StartPosition = FormStartPosition.Manual;
					strip.BackColor = Color.FromArgb(64, 64, 64);
					strip.Opacity = 0.3;
					strip.Enabled = false;
					m_ShadowForms[i] = strip;
				}
			}
			UpdateShadow();
			foreach (Form strip in m_ShadowForms)
			{
				if (!strip.Visible)
					strip.Show(Owner);
			}
			BringToFront();
		}

		public void HideShadow()
		{
			if (m_ShadowForms != null && !m_ShadowForms[0].IsDisposed)
				foreach (Form strip in m_ShadowForms)
					strip.Hide();
		}

		/// <summary>
		/// Places the two strips of the shadow right of and below the window, clear of its rounded
		/// corners, so the shadow never hides the window.
		/// </summary>
		private void UpdateShadow()
		{
			if (m_ShadowForms == null || m_ShadowForms[0].IsDisposed)
				return;
			int m = m_nShadowMargin;
			m_ShadowForms[0].Bounds = new Rectangle(Right, Top + 2 * m, m, Math.Max(1, Height - m));
			m_ShadowForms[1].Bounds = new Rectangle(Left + 2 * m, Bottom, Math.Max(1, Width - 2 * m), m);
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			ShowShadow();
		}

		protected override void OnMove(EventArgs e)
		{
			base.OnMove(e);
			UpdateShadow();
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
			UpdateShadow();
		}

		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);
			if (Visible)
				ShowShadow();
			else
				HideShadow();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && m_ShadowForms != null)
			{
				foreach (Form strip in m_ShadowForms)
					strip.Dispose();
				m_ShadowForms = null;
			}
			base.Dispose(disposing);
		}
	}
}
