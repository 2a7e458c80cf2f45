using System.Drawing;

namespace VelmeTro.ApplicationWizard
{
    /// <summary>
    /// Data of an overview page
    /// </summary>
    public interface IOverviewPageData
    {
        /// <summary>
        /// Gets the size of the display.
        /// </summary>
        /// <value>The size of the display.</value>
        Size DisplaySize 
        {
            get;
        }

        /// <summary>
        /// Gets the items.
        /// </summary>
        StepOverviewItem[] Items
        {
            // An array lets callers overwrite its elements, though the array itself has no setter.
            get;
        }
    }
}
