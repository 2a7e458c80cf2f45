using System;

namespace VelmeTro.Framework.LASMenuStripInternal
{
    /// <summary>
    /// Item of the application dropdown menu
    /// </summary>
    internal interface IApplicationDropdownItem
    {
        /// <summary>
        /// Click handler of the item
        /// </summary>
        void OnClick(object sender, EventArgs e);
    }
}
