/*
 * Receives ElementHitTest calls on the COM event interface and forwards X, Y and ElementType by
 * reference to the stored delegate, doing nothing when none is set.
 */
using System.Runtime.InteropServices;

namespace SVGControl
{
	[ClassInterface(ClassInterfaceType.None)]
	internal sealed class __CSVG_Element_SinkHelper : __CSVG_Element
	{
		public int m_dwCookie;
        public __CSVG_Element_ElementHitTestEventHandler m_ElementHitTestDelegate;

		public void ElementHitTest(ref float X, ref float Y, ref short ElementType)
		{
			if ((object)m_ElementHitTestDelegate != null)
			{
				m_ElementHitTestDelegate(ref X, ref Y, ref ElementType);
			}
		}
	internal __CSVG_Element_SinkHelper()
	{
		m_dwCookie = 0;
        m_ElementHitTestDelegate = null;
	}
	}
}
