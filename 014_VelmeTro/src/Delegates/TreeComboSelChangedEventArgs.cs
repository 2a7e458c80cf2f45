/*
 * Event data for a tree combo selection change, carrying the selected value string and a TreeNode,
 * both fixed at construction and exposed read-only.
 */
using System;
using System.Windows.Forms;

namespace VelmeTro.Delegates
{
	public class TreeComboSelChangedEventArgs : EventArgs 
	{
		private string m_SelectedValue;
		private TreeNode m_SelectedNode;

		public TreeComboSelChangedEventArgs(string selectedValue, TreeNode selectedNode)
		{
			m_SelectedValue = selectedValue;
			m_SelectedNode = selectedNode;
		}

		public string Value 
        {
			get { return m_SelectedValue; }
		}

		public TreeNode Node 
        {
			get { return m_SelectedNode; }
		}
	}
}
