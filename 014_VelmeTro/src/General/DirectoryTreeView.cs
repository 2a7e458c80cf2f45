/*
 * A TreeView that doubles its default width and places itself on the given form.
 */
using System.Windows.Forms;

namespace VelmeTro.General
{
    class DirectoryTreeView : TreeView
    {
        public DirectoryTreeView(Form parentForm)
        {
            this.Width *= 2;
            this.Parent = parentForm;
        }
    }
}
