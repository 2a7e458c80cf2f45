using System.Windows.Forms;
using VelmeTro.SubControls;

namespace VelmeTro.Framework
{
    /// <summary>
    /// Acquire-AddIn TabPage provider
    /// </summary>
    public interface ITabPageProvider
    {
        /// <summary>
        /// TabPage activate event
        /// </summary>
        void TabPageActivated();

        /// <summary>
        /// TabPage deactivate event
        /// </summary>
        void TabPageDeactivated();

        /// <summary>
        /// TabPage
        /// </summary>
        RALVONOTabPageImaging TabPage { get; }
    }
}
