namespace VelmeTro.GUI { 
	using System;
	using System.Collections;
	using System.ComponentModel;
    using System.ComponentModel.Design;
    using System.Windows.Forms;
    using VelmeTro.BaseControls;

    public class RALVONOMultipleSelectTreeView : RALVONOTreeView {

         private RALVONOTreeNode m_LastNodeSelected;
         private RALVONOTreeNode m_FirstNodeSelected;	

		 #region Fields

		 // a list of all currently selected nodes in this tree 
		 private System.Collections.ArrayList m_selections = new System.Collections.ArrayList();

		 // a list of all currently partially selected nodes in this tree 
		 private System.Collections.ArrayList m_partSelections = new System.Collections.ArrayList();

		 #endregion

		 #region Construction / Destruction

		 public RALVONOMultipleSelectTreeView(IContainer container)
		 {
           // This constructor does not hook the selection events, so multi-select handling is
           // active only for instances made with the parameterless constructor.
           container.Add(this);
		   // Required for Windows.Forms Class Composition Designer support
		   InitializeComponent();
         }

       public RALVONOMultipleSelectTreeView(): base()
       {
           InitializeComponent();
           CreateControls();
       }
          
		 /// <summary>
		 /// Clean up any resources being used.
		 /// </summary>
		 protected override void Dispose( bool disposing )
		 {
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		 }

		 #endregion

		 #region Create / Initialize Controls

		 #region Windows Form Designer generated code
		 /// <summary>
		 /// Required method for Designer support - do not modify
		 /// the contents of this method with the code editor.
		 /// </summary>
		 private void InitializeComponent()
		 {
			this.components = new System.ComponentModel.Container();
		 }
		 #endregion

		 protected void CreateControls() 
		 {
		   this.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(AfterSelectEvent);
		   this.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(BeforeSelectEvent);

		   m_TreeView.CheckNodeIsSelected += new BaseTreeView.TreeNodeIsSelectedCheck(NodeIsSelected);
		   m_TreeView.CheckNodeIsPartiallySelected += new BaseTreeView.TreeNodeIsSelectedCheck(NodeIsPartSelected);

           this.InternalMouseDown      += new MouseEventHandler(OnInternalMouseDown);

		}

        protected void OnInternalMouseDown(object sender, MouseEventArgs e)
        {
            // A right click selects the entry under the cursor only when the option is on and
            // neither Shift alone nor Ctrl alone is held; any other modifier combination still
            // selects.
            if (m_RightClickSelects && e.Button == MouseButtons.Right && (Control.ModifierKeys != Keys.Shift && Control.ModifierKeys != Keys.Control))
            {
                RALVONOTreeNode ralvonoParentNode = m_TreeView.GetNodeAt(e.X, e.Y) as RALVONOTreeNode;
                // Clicking an entry that is already selected keeps the current multiple selection
                // intact.
                if (ralvonoParentNode != null && !ralvonoParentNode.IsSelected)
                {
                    TreeViewCancelEventArgs BeforeEvent = new TreeViewCancelEventArgs(ralvonoParentNode, false, TreeViewAction.ByMouse);
                    // Raises the before-select step by hand so the first and last node bookkeeping
                    // is updated as if the user had clicked with the left button.
                    m_TreeView_BeforeSelect(this, BeforeEvent);

                    m_TreeView.SelectedNode = ralvonoParentNode;


                    TreeViewEventArgs TreeViewEvent = new TreeViewEventArgs(ralvonoParentNode, TreeViewAction.ByMouse);
                    m_TreeView_AfterSelect(this, TreeViewEvent);
                }
            }
        }

		#endregion

        #region Events

        private void BeforeSelectEvent(object sender, TreeViewCancelEventArgs e)
        {

            bool controlPressed = Control.ModifierKeys == Keys.Control;
            bool shiftPressed = Control.ModifierKeys == Keys.Shift;
            RALVONOTreeNode node = e.Node as RALVONOTreeNode;


            if (node != null)
            {
                // if ctrl is pressed, toggle selection on node
                if (controlPressed && node.IsSelected)
                {
                    // Ctrl on an already selected node cancels the native selection and deselects
                    // it here, so the tree's focused node does not move onto an entry being
                    // removed.
                    e.Cancel = true;
                    node.IsSelected = !node.IsSelected;
                    return;
                }
                LastNodeSelected = node;
                // Shift keeps the earlier anchor so the range runs from it to this node; any other
                // click, or a Shift click with no anchor yet, makes this node the new anchor.
                if (!shiftPressed || m_FirstNodeSelected == null)
                {
                    m_FirstNodeSelected = node;
                }
            }
        }

		 private void AfterSelectEvent(object sender, TreeViewEventArgs e)
		 {
            bool controlPressed = Control.ModifierKeys == Keys.Control;
            bool shiftPressed = Control.ModifierKeys == Keys.Shift;
             RALVONOTreeNode node = e.Node as RALVONOTreeNode;
             if (controlPressed)
             {
                 // Reaching here with Ctrl means the node was not selected before, since the
                 // before-select step cancels the other case.
                 node.IsSelected = !node.IsSelected;
             }
             else if (shiftPressed)
             {
                 // implement a rubberband range selection
                 // clear current selection
                 ClearSelections();
                 RALVONOTreeNode firstNode = FirstNodeSelected;
                 RALVONOTreeNode lastNode = node;
                 // IsParent treats a node as its own parent, so Shift-clicking the anchor itself
                 // takes this branch and selects just that node.
                 bool bChildOfFirst = IsParent(FirstNodeSelected, node);
                 if (!bChildOfFirst)
                 {
                     // When the anchor lies below the clicked node, the two are swapped so the
                     // walk always climbs from the deeper node to the higher one.
                     bChildOfFirst = IsParent(lastNode, firstNode);
                     if (bChildOfFirst)
                     {
                         RALVONOTreeNode hNode = firstNode;
                         firstNode = lastNode;
                         lastNode = hNode;
                     }
                 }

                 if (bChildOfFirst)
                 {
                     // lastnode is child of firstnode
                     // select all nodes between lastnode and firstnode
                     for (RALVONOTreeNode currentNode = lastNode; currentNode != firstNode.Parent; currentNode = currentNode.Parent as RALVONOTreeNode)
                     {
                         if (!currentNode.IsSelected)
                             currentNode.IsSelected = true;
                     }
                 }
                 else if ((firstNode.Parent == null && lastNode.Parent == null) ||
                         (firstNode.Parent != null && firstNode.Parent.Nodes.Contains(lastNode)))
                 {
                     // nodes have same parents, so just mark the nodes between them selected
                     int firstIndex = firstNode.Index;
                     int lastIndex = lastNode.Index;
                     // Orders the pair so the walk goes forward, for example indexes 5 and 2
                     // become 2 to 5, selecting four nodes.
                     if (lastIndex < firstIndex)
                     {
                         RALVONOTreeNode hNode = firstNode;
                         firstNode = lastNode;
                         lastNode = hNode;
                         firstIndex = firstNode.Index;
                         lastIndex = lastNode.Index;
                     }

                     // Counts by index rather than testing the node, so the loop runs exactly
                     // lastIndex - firstIndex + 1 times along NextNode.
                     for (RALVONOTreeNode currentNode = firstNode; firstIndex <= lastIndex; firstIndex++)
                     {
                         if (!currentNode.IsSelected)
                             currentNode.IsSelected = true;

                         currentNode = currentNode.NextNode as RALVONOTreeNode;
                     }
                 }
                 else
                 {
                     // nodes are unrelated: just mark firstNode and lastNode selected
                     if (!firstNode.IsSelected)
                         firstNode.IsSelected = true;
                     if (!lastNode.IsSelected)
                         lastNode.IsSelected = true;
                 }
             }
             else
             {
                 // A plain click replaces the whole selection with this one node.
                 ClearSelections();
                 node.IsSelected = true;
             }
		    // Redraws so nodes whose selection flag changed show their new state.
		    Refresh();
		 }

		 #endregion

         /// <summary>
         /// Returns true when parentNode is childNode itself or one of its ancestors; a null child
         /// gives false.
         /// </summary>
         protected bool IsParent(RALVONOTreeNode parentNode, RALVONOTreeNode childNode)
         {
             if (parentNode == childNode)
                 return true;

             RALVONOTreeNode currentNode = childNode;
             bool b = false;
             while (!b && currentNode != null)
             {
                 // The walk ends at the root, whose Parent is null, or at the first parent that is
                 // not a RALVONOTreeNode.
                 currentNode = currentNode.Parent as RALVONOTreeNode;
                 b = currentNode == parentNode;
             }
             return b;
         }

		 #region Event Handlers

		 /// <summary>
		 /// Event Handler on each tree node for determining if it is 
		 /// currently selected.
		 /// </summary>
		 protected bool NodeIsSelected(System.Windows.Forms.TreeNode node)
		 {
		   // Plain TreeNode entries count as never selected.
		   RALVONOTreeNode m_node = node as RALVONOTreeNode;
		   if (m_node == null) return false;
		   return m_node.IsSelected;
		 }

         protected bool NodeIsPartSelected(System.Windows.Forms.TreeNode node)
         {
             RALVONOTreeNode m_node = node as RALVONOTreeNode;
             if (m_node == null) return false;
             return m_node.IsPartSelected;
         }
		 #endregion

		#region Selection Maintenance
	    public void ClearPartSelections()
		{
		  // The foreach cast expects every node to be a RALVONOTreeNode; any other node type
		  // throws while clearing.
		  foreach(RALVONOTreeNode node in m_TreeView.Nodes)
		  {
            ClearPartSelections(node);
		  }
		  m_partSelections.Clear();
		}

		/// <summary>
		/// Recursive function to mark all nodes not partially selected.
		/// </summary>
		protected void ClearPartSelections(RALVONOTreeNode node)
		{
		  node.IsPartSelected = false;

		  foreach(RALVONOTreeNode cnode in node.Nodes)
		  {
            ClearPartSelections(cnode);
		  }
		}
		

		public void ClearSelections()
		{
		  foreach(RALVONOTreeNode node in m_TreeView.Nodes)
		  {
			ClearSelections(node);
		  }
		  m_selections.Clear();
		}

		/// <summary>
		/// Recursive function to mark all nodes unselected.
		/// </summary>
		protected void ClearSelections(RALVONOTreeNode node)
		{
		  node.IsSelected = false;

		  foreach(RALVONOTreeNode cnode in node.Nodes)
		  {
			ClearSelections(cnode);
		  }
		}

		public ArrayList Selections
		{
		  get 
		  {
			// The list is rebuilt from the node flags on every read, and the same instance is
			// returned each time, so a caller's earlier reference changes on the next read.
			m_selections.Clear();
		  
			foreach(RALVONOTreeNode node in m_TreeView.Nodes)
			{
			  TraverseSelections(node);
			}

			return m_selections; 
		  }
		}

		/// <summary>
		/// Depth-first, parent before children, so the list follows the tree's top-to-bottom order.
		/// </summary>
		protected void TraverseSelections(RALVONOTreeNode node)
		{
			if (node.IsSelected) m_selections.Add(node);

		    foreach(RALVONOTreeNode cnode in node.Nodes)
			{
				TraverseSelections(cnode);
			}
		}

		#endregion

		#region Public Methods - Properties

         public RALVONOTreeNode LastNodeSelected
         {
             get { return m_LastNodeSelected; }
             set { m_LastNodeSelected = value; }
         }
         public RALVONOTreeNode FirstNodeSelected
         {
             get { return m_FirstNodeSelected; }
             set { m_FirstNodeSelected = value; }
         }
         private bool m_RightClickSelects;

         public bool RightClickSelects
         {
             get { return m_RightClickSelects; }
             set { m_RightClickSelects = value; }
         }

	    #endregion
    }
}
