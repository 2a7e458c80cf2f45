/*
 * Event data naming a parent tree node, a child node and an add flag, all fixed at construction
 * and read-only afterwards.
 */
using System;
using System.Windows.Forms;

namespace VelmeTro.Framework
{
	public class UpdateTreeEventArgs:EventArgs
    { 
        public  UpdateTreeEventArgs(TreeNode parent, TreeNode child, bool add)
        { 
            Parent = parent; 
            Child = child; 
            Add = add;
        } 
        public TreeNode Parent { get; private set; } 
        public TreeNode Child { get; private set; } 
        public bool Add { get; private set; }
    }
}
