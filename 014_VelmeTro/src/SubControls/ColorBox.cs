/*
 * Draws a color swatch as a PictureBox inset 3 pixels inside a framed control, and toggles a
 * selected state on mouse down. The inner PictureBox receives the mouse input. Its MouseDown
 * handler flips the state, repaints at once and then raises this control's Click, so a container
 * reacts after the new state is visible. OnResize keeps the inset, and OnPaint fills the margin,
 * adds a red rounded fill when selected and frames the swatch.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using VelmeTro.Drawing;

using VelmeTro.General;

namespace VelmeTro.SubControls
{
	/// <summary>
	/// Summary description for ColorBox.
	/// </summary>
	[ToolboxItem(false)]
	public class ColorBox : Control {
		//
		// embedded color box
		private PictureBox m_PictureBox;
		private bool m_bIsSelected;
		//
		public ColorBox(Color color) : base () {
			//
			ResizeRedraw = true;
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			//
			// add embedded color box
			m_PictureBox = new PictureBox();
			m_PictureBox.BackColor = color;
			m_PictureBox.MouseDown += new MouseEventHandler(m_PictureBox_MouseDown);
			Controls.Add(m_PictureBox);
			//
			m_bIsSelected = false;
		}
		//
		private void m_PictureBox_MouseDown(object sender, MouseEventArgs e) {
			// toggle selection
			m_bIsSelected = !m_bIsSelected;
			// repaint
			Invalidate();
			// Update forces the repaint before OnClick, so handlers see the swatch already
			// redrawn.
			Update();
			//
			// fire event
			OnClick(new EventArgs());
		}
		//
		protected override void OnResize(EventArgs e) {
			base.OnResize (e);
			m_PictureBox.Location = new Point(3, 3);
			// Example: a 22 by 19 box gives a 16 by 13 swatch at (3,3), leaving a 3 pixel margin
			// for the selection fill and the frame.
			m_PictureBox.Size = new Size(Size.Width-6, Size.Height-6);
		}
		
		protected override void OnPaint(PaintEventArgs e) {
			base.OnPaint (e);
			//
			// graphic object
			Graphics g = e.Graphics;
			//
			// draw background
			SolidBrush b = new SolidBrush(BackColor);
			g.FillRectangle(b, ClientRectangle);
			//
			if( m_bIsSelected ) {
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
				//
				// if control is selected, draw red rectangle around it
				Rectangle r = ClientRectangle;
				r.Width -= 1;
				r.Height -= 1;
				Draw.FillRoundedRectangle(g, RALVONOColor.CoralRed, r, new Size(2, 2));
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.Default;
			}
			//
			// draw frame
			Pen pen = new Pen(RALVONOColor.L_04);
			Pen highlightPen = new Pen(RALVONOColor.L_03);
			//
			Rectangle frameRect = m_PictureBox.Bounds;
			frameRect.Inflate(1, 1);
			// Example with a 16 by 13 swatch at (3,3): Inflate gives (2,2,18,15), then this gives
			// (2,2,17,14). DrawRectangle covers width plus one pixel, so the frame runs from 2 to
			// 19, one pixel outside the swatch.
			frameRect.Width -= 1;   // -1 here to compensate for other rect bigger by one pixel
			frameRect.Height -= 1;
			//
			// frame
			g.DrawRectangle(pen, frameRect);
			// highlights
			g.DrawLine(highlightPen, frameRect.Left, frameRect.Top, frameRect.Right, frameRect.Top);
			g.DrawLine(highlightPen, frameRect.Left, frameRect.Top, frameRect.Left, frameRect.Bottom);
		}
		//
		public Color Color {
			get { return m_PictureBox.BackColor; }
			set { m_PictureBox.BackColor = value;}
		}
		//
		public bool Selected{
			get{ return m_bIsSelected; }
			set {
				m_bIsSelected = value;
				Invalidate();
			}
		}
	}
}
