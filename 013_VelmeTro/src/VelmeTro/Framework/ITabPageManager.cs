using System.Windows.Forms;

namespace VelmeTro.Framework
{
    /// <summary>
    /// AddIn TabPage manager
    /// </summary>
    public interface ITabPageManager
    {
        /// <summary>
        /// Registers a new tab page.
        /// </summary>
        void Register(ITabPageProvider provider);

        /// <summary>
        /// Unregisters a tab page.
        /// </summary>
        void Unregister(ITabPageProvider provider);
    }
}
