using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace VelmeTro.GUI
{
	/// <summary>
	/// A borderless form that casts a drop shadow: a dark, half transparent window of the form's
	/// outline, ShadowMargin pixels to the lower right, kept behind the form while it moves.
	/// </summary>
	public class ShadowedWindow : Form
	{
		private bool m_bShadow = true;
		private int m_nShadowMargin = 5;
		private GraphicsPath m_Path;
		private Form m_ShadowForm;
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
			if (m_ShadowForm == null || m_ShadowForm.IsDisposed)
			{
				m_ShadowForm = new Form();
				m_ShadowForm.FormBorderStyle = FormBorderStyle.None;
				m_ShadowForm.ShowInTaskbar = false;
				m_ShadowForm.StartPosition = FormStartPosition.Manual;
				m_ShadowForm.BackColor = Color.Black;
				m_ShadowForm.Opacity = 0.3;
				m_ShadowForm.Enabled = false;
			}
			UpdateShadow();
			if (!m_ShadowForm.Visible)
			{
				m_ShadowForm.Show(Owner);
				BringToFront();
			}
		}

		public void HideShadow()
		{
			if (m_ShadowForm != null && !m_ShadowForm.IsDisposed)
				m_ShadowForm.Hide();
		}

		private void UpdateShadow()
		{
			if (m_ShadowForm == null || m_ShadowForm.IsDisposed)
				return;
			m_ShadowForm.Bounds = new Rectangle(Left + m_nShadowMargin, Top + m_nShadowMargin, Width, Height);
			m_ShadowForm.Region = new Region(GetPath());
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
			if (disposing && m_ShadowForm != null)
			{
				m_ShadowForm.Dispose();
				m_ShadowForm = null;
			}
			base.Dispose(disposing);
		}
	}
}
