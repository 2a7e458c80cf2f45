namespace SVGControl
{
    using System.Runtime.InteropServices;
    
    /// <summary>
    /// <para>Implements a sink for the eventset: 
    /// <see cref="SVGControl.__SVGViewerCtrl_Event"/>.</para>
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    internal sealed class __SVGViewerCtrl_SinkHelper : __SVGViewerCtrl
    {
        /// <summary>
        /// The cookie returned by Advise for this sink. Unadvise needs it to detach exactly this
        /// sink.
        /// </summary>
        public int m_dwCookie;
        /// <summary>
        /// <para>Creates an instance of the event sink helper and
        /// initializes m_dwCookie with 0.</para></summary>
        internal __SVGViewerCtrl_SinkHelper()    
        {   
            // Zero means no Advise has stored a cookie on this sink yet.
            m_dwCookie = 0; 
        }
    }
}
