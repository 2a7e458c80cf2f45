/*
 * Event data carrying selected items as an int array; null is rejected, so SelectedItems is never
 * null.
 */
using System;

namespace VelmeTro.Framework.LeadtoolsAnnotation
{
    internal class SelectionChangedEventArgs : EventArgs
    {
        public SelectionChangedEventArgs(int[] selectedItems)
        {
            if (selectedItems == null) throw new ArgumentNullException("selectedItems");
            SelectedItems = selectedItems;
        }

        public int[] SelectedItems { get; private set; }
    }
}
