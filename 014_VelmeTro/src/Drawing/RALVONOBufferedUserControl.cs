/*
 * Double-buffered user control that keeps an alignment setting and an offset point, repaints
 * whenever either one is set, and frees its off-screen buffer on disposal.
 */
using System.Drawing;
using System.Windows.Forms;
using VelmeTro.General;
using VelmeTro.GUI;


namespace VelmeTro.Drawing
{
	public class RALVONOBufferedUserControl : UserControl, IContainerControl
	{
		#region attributes and properties

		/// <summary>
		/// Owned by this control and disposed in Dispose(bool) only when disposing is true, after
		/// the base Dispose runs.
		/// </summary>
		protected DoubleBuffer m_DoubleBuffer = new DoubleBuffer();

		public RALVONOBufferedUserControl()
		{
			// This uses the same flicker-free styles as RALVONOBufferedPanel: all painting in
			// WM_PAINT through an off-screen buffer.
			this.SetStyle(ControlStyles.UserPaint | 
				ControlStyles.AllPaintingInWmPaint  |
				ControlStyles.DoubleBuffer, true);

			// Starts with no alignment and a zero offset.
			m_eControlAlignment = EnumControlAlignment.None;
            m_XYOffset = new Point(0,0);
		}

		protected EnumControlAlignment m_eControlAlignment;
		protected Point m_XYOffset;

		/// <summary>
		/// Each set of ControlAlignment or XYOffset invalidates the control, so the next paint uses
		/// the new value.
		/// </summary>
		public EnumControlAlignment ControlAlignment
		{
			get
			{
				return m_eControlAlignment;
			}
			set
			{
				m_eControlAlignment = value;
				Invalidate();
			}
		}

		#endregion attributes and properties

		#region methods

        protected override void Dispose( bool disposing )
        {
            base.Dispose( disposing);
            if (disposing)
            {
                m_DoubleBuffer.Dispose();
            }
        }

        #endregion methods

        public Point XYOffset
        {
            get
            {
                return m_XYOffset;
            }
            set
            {
                m_XYOffset = value;
                Invalidate();
            }
        }
    }
}
