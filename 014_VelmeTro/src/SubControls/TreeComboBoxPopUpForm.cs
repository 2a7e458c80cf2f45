/*
 * Shows a borderless, topmost drop-down that holds a copy of a tree view's nodes and reports which
 * node the user picks. The constructor clones the source roots, with their subtrees, into the
 * internal ComboTreeView, preselects the node at a given depth-first position and clips the window
 * to rounded bottom corners. Moving the mouse selects the node under the pointer. A mouse press
 * raises SelectionChanged with that node's text and depth-first position, then closes the form.
 * Both position walks count through the static m_nIndex, so each walk must reset it to 0 first.
 */
using System;
using System.Runtime.CompilerServices;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using VelmeTro.General;
using VelmeTro.Win32;
using VelmeTro.GUI;
using VelmeTro.Delegates;

namespace VelmeTro.SubControls
{
	[ToolboxItem(false)]
	public class TreeComboBoxPopUpForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Control parent;
		private ComboTreeView m_TreeView;
		private int m_DropDownWidth;
		/// <summary>
		/// Running counter for the recursive walks; being static, it is shared by every instance of
		/// this form and has to be set to 0 before each walk.
		/// </summary>
		private static int m_nIndex; 
		private System.ComponentModel.Container components;
		public event VelmeTro.Delegates.ComboSelectionChangedEventHandler SelectionChanged;

		public TreeComboBoxPopUpForm(System.Windows.Forms.Control parent, int visibleItems, String selectedText, int dropDownWidth, RALVONOTreeView treeview, int nSelectedIndex, int nRadius)
        {
			this.parent = parent;
			this.m_DropDownWidth = dropDownWidth;
			InitializeComponent();

			TreeNode cloneNode;
			foreach (TreeNode originalNode in treeview.Nodes)
			{
				cloneNode = (TreeNode) originalNode.Clone();
				m_TreeView.Nodes.Add(cloneNode);
			}
			// The counter must start at 0 and the clones must already be in the tree, or the
			// preselected position would not match nSelectedIndex.
			m_nIndex = 0;
			SelectIndexBasedNode(m_TreeView.Nodes, nSelectedIndex);
			m_TreeView.Indent = treeview.Indent;
			m_TreeView.PathSeparator = treeview.PathSeparator;
			m_TreeView.ImageIndex = treeview.ImageIndex;
			m_TreeView.ImageList = treeview.ImageList;
			m_TreeView.Collapsible = false;
			m_TreeView.ComboRadius = nRadius;
			m_TreeView.ItemHeight = 18;
			m_TreeView.SystemImageList = treeview.SystemImageList;
			
			this.Width = m_DropDownWidth;
			// Height fits visibleItems rows of 18 pixels plus 33 pixels; for example, 5 items give
			// 18 * 5 + 33 = 123.
			this.Height = m_TreeView.ItemHeight * visibleItems + 33;
			Region aRegion = Regions.RegionOfSpecialRoundedRect(this.ClientRectangle, new Size(nRadius, nRadius), RoundedCorner.Bottom);
			Graphics graphics = this.CreateGraphics();
			// Applies the rounded region to the window, so the parts outside it are neither drawn
			// nor hit by the mouse.
			WindowsAPI.SetWindowRgn(this.Handle, aRegion.GetHrgn(graphics), true);
			graphics.Dispose();
			this.BackColor = RALVONOColor.SignalGray;
		}

		/// <summary>
		/// Walks the tree depth-first, parent before children, and writes the counter value of the
		/// selected node into nIndex. If no node is selected, nIndex keeps the caller's value. The
		/// caller must reset m_nIndex to 0 first.
		/// </summary>
		public void GetSelectedNodeIndex(TreeNodeCollection parentNodes, ref int nIndex)
		{
			foreach (TreeNode node in parentNodes)
			{
				if (node.IsSelected)
					nIndex = m_nIndex;
				
				m_nIndex ++;
				GetSelectedNodeIndex(node.Nodes, ref nIndex);
			}
		}

		/// <summary>
		/// Uses the same order as GetSelectedNodeIndex: with roots A (children A1, A2) and B, the
		/// positions are A=0, A1=1, A2=2, B=3, so nIndex 2 selects A2. The walk still visits every
		/// node after the match.
		/// </summary>
		private void SelectIndexBasedNode(TreeNodeCollection parentNodes, int nIndex)
		{
			foreach (TreeNode node in parentNodes)
			{			
				if (nIndex == m_nIndex)
					this.SelectedNode = node;
				
				m_nIndex ++;

				SelectIndexBasedNode(node.Nodes, nIndex);
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		public TreeNode SelectedNode
		{
			get 
			{
				return m_TreeView.SelectedNode;
			}
			set
			{
				m_TreeView.SelectedNode = value;
			}
		}



		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_TreeView = new ComboTreeView();
			this.SuspendLayout();
			// 
			// m_TreeView
			// 
			this.m_TreeView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_TreeView.Indent = 19;
			this.m_TreeView.LabelEdit = false;
			this.m_TreeView.RALVONOContextMenu = null;
			this.m_TreeView.Location = new System.Drawing.Point(0, 0);
			this.m_TreeView.Name = "m_TreeView";
			this.m_TreeView.PathSeparator = "\\";
			this.m_TreeView.SelectedNode = null;
			this.m_TreeView.Size = new System.Drawing.Size(192, 120);
			this.m_TreeView.TabIndex = 0;
			this.m_TreeView.InternalMouseDown += new System.Windows.Forms.MouseEventHandler(this.m_TreeView_MouseDown);
			this.m_TreeView.InternalMouseMove += new System.Windows.Forms.MouseEventHandler(this.m_TreeView_MouseMove);

			// 
			// TreeComboBoxPopUpForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(192, 120);
			this.ControlBox = false;
			this.Controls.Add(this.m_TreeView);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "TreeComboBoxPopUpForm";
			this.ShowInTaskbar = false;
			this.TopMost = true;
			this.Resize += new System.EventHandler(this.ComboBoxPopUpForm_Resize);
			this.ResumeLayout(false);

		}
		#endregion

		private void m_TreeView_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Hovering keeps the selection on the node under the pointer, so the next press
			// reports that node.
			TreeNode node = m_TreeView.GetNodeAt(e.X, e.Y);
			if(this.m_TreeView.SelectedNode != node)
				this.m_TreeView.SelectedNode = node;
		}

		private void m_TreeView_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Reports before closing, while the tree view and its selection are still in place.
			this.OnSelectionChanged();
			this.Close();
		}

		private void ComboBoxPopUpForm_Resize(object sender, System.EventArgs e)
		{
			// Pins the width to the requested drop-down width, so a resize can only change the
			// height.
			if (this.Width != m_DropDownWidth)
				this.Width = m_DropDownWidth;
		}

		private void OnSelectionChanged()
		{
			if(this.m_TreeView.SelectedNode != null)
			{
				m_nIndex = 0;
				// Stays -1 only if the walk finds no selected node.
				int nIndex = -1;
				GetSelectedNodeIndex(this.m_TreeView.Nodes, ref nIndex);
				ComboSelChangedEventArgs args = new ComboSelChangedEventArgs(this.m_TreeView.SelectedNode.Text, nIndex);

				if(this.SelectionChanged != null)
					SelectionChanged(this,args);
			}
		}

		public System.Windows.Forms.Control Parent
		{
			get{return this.parent;}
		}
	}
}
