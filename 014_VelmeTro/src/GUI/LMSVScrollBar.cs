using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using VelmeTro.General;
using VelmeTro.BaseControls;

namespace VelmeTro.GUI
{
	/// <summary>
	/// A Windows control that provides a vertical scrollbar.
	/// </summary>
	/// <remarks>
	/// Format according to <B>Guideline for  Showcase Quadro User Interface Design</B>.
	/// </remarks>
	[System.Drawing.ToolboxBitmap(typeof(LMSHScrollBar),"LMSHScrollBar.bmp")]
	[System.ComponentModel.ToolboxItem(true)]
	public class LMSVScrollBar : VelmeTro.BaseControls.BaseScrollBar
	{
		#region Constructors & Destructors

		/// <summary>
		/// Constructs an instance of this class.
		/// </summary>
		public LMSVScrollBar()
		{
			m_eOrientation = VelmeTro.BaseControls.BaseScrollBar.Orientation.SBVertical;
			Size = new System.Drawing.Size(20,100);
		}
		#endregion

		#region Methods

		/// <summary>
		///
		/// </summary>
		/// <param name="e"></param>
		protected override void OnResize(System.EventArgs e)
		{
			base.OnResize(e);

			Rectangle rClient = ClientRectangle;

			int nButtonHeight = 19;
			
			// Buttons are 19 px tall unless the client is under 42 px. In that case they split
			// what remains after 6 px of margins, so height 30 gives 12 px buttons.
			if(rClient.Height<42)
				nButtonHeight=(rClient.Height-6)/2;

			// rects ...
			m_rTopLeftButton = new Rectangle(rClient.Left + 1, rClient.Top  + 2, rClient.Width - 4, nButtonHeight);
			m_rBottomRightButton = new Rectangle(rClient.Left + 1, rClient.Bottom - nButtonHeight - 3, rClient.Width - 4, nButtonHeight);
			// Height 100 gives buttons at y 2 to 20 and 78 to 96, and a thumb region from y 22
			// with height 55.
			m_rThumbRegion = new Rectangle(rClient.Left + 1, m_rTopLeftButton.Bottom+1,
				rClient.Width - 4,
				m_rBottomRightButton.Top - m_rTopLeftButton.Bottom-2);

			Invalidate();
		}
		#endregion
	}
}
