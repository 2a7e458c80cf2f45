using System;
using System.Drawing;
using System.ComponentModel;
using VelmeTro.BaseControls;
namespace VelmeTro.GUI
{

	/// <summary>
	/// Horizontal scroll bar.
	/// </summary>
	[ToolboxBitmap(typeof(LMSHScrollBar), "LMSHScrollBar.bmp")]
	[ToolboxItem(true)]
	public class LMSHScrollBar : BaseScrollBar
	{
			
		#region Constructor

		/// <summary>
		/// The orientation is set before the size, so OnResize, which fires when Size is assigned,
		/// lays out a horizontal bar.
		/// </summary>
		public LMSHScrollBar()
		{
			this.m_eOrientation = BaseScrollBar.Orientation.SBHorizontal;
			this.Size = new Size(100, 20);
		}		

		#endregion
		/// <summary>
		/// Gets calculated when the size of the scrollbar is changed
		/// </summary>
		/// <param name="e">EventArgs</param>
		#region Overrides
		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			Rectangle rect = this.ClientRectangle;
			// the buttons are mostly square, but make sure there's enough of a strip for the thumb
			int nButtonWidth = 19;
			if (rect.Width<42)
				nButtonWidth = (rect.Width - 6) / 2;
			
			m_rTopLeftButton = new Rectangle(rect.Left+2, rect.Top+1, nButtonWidth,rect.Height-4);
			m_rBottomRightButton = new Rectangle(rect.Right-nButtonWidth-3, rect.Top+1, nButtonWidth, rect.Height-4);
			// The thumb strip is whatever lies between the two buttons; at width 100 the buttons
			// sit at 2 to 21 and 78 to 97, leaving 56 for the thumb.
			m_rThumbRegion = new Rectangle(m_rTopLeftButton.Right+1, rect.Top+1, m_rBottomRightButton.Left-m_rTopLeftButton.Right - 3, rect.Height-4);
			this.Invalidate();
		}

		#endregion
	}
}
