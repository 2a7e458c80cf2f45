namespace Triangulation.Mathematics
{
    /// <summary>
    /// A node of the beach line tree of Fortune's algorithm: leaves are arcs (VDataNode),
    /// inner nodes are break points between two arcs (VEdgeNode).
    /// </summary>
    internal abstract class VNode
    {
        private VNode left;
        private VNode right;
        public VNode Parent;

        public VNode Left
        {
            get { return left; }
            set { left = value; value.Parent = this; }
        }

        public VNode Right
        {
            get { return right; }
            set { right = value; value.Parent = this; }
        }

        /// <summary>
        /// Puts newChild where oldChild was; returns the new root when oldChild was the root.
        /// </summary>
        public static VNode Replace(VNode root, VNode oldChild, VNode newChild)
        {
            VNode parent = oldChild.Parent;
            if (parent == null)
            {
                newChild.Parent = null;
                return newChild;
            }
            if (parent.Left == oldChild)
            {
                parent.Left = newChild;
            }
            else
            {
                parent.Right = newChild;
            }
            return root;
        }

        /// <summary>
        /// The arc above x when the sweep line is at ys.
        /// </summary>
        public static VDataNode FindDataNode(VNode root, double ys, double x)
        {
            VNode node = root;
            while (node is VEdgeNode)
            {
                node = ((VEdgeNode)node).Cut(ys, x) < 0 ? node.Left : node.Right;
            }
            return (VDataNode)node;
        }

        /// <summary>
        /// The break point between the arc and its left neighbour, or null at the left end.
        /// </summary>
        public static VEdgeNode EdgeToLeft(VNode node)
        {
            while (node.Parent != null && node.Parent.Left == node)
            {
                node = node.Parent;
            }
            return (VEdgeNode)node.Parent;
        }

        /// <summary>
        /// The break point between the arc and its right neighbour, or null at the right end.
        /// </summary>
        public static VEdgeNode EdgeToRight(VNode node)
        {
            while (node.Parent != null && node.Parent.Right == node)
            {
                node = node.Parent;
            }
            return (VEdgeNode)node.Parent;
        }

        public static VDataNode LeftDataNode(VDataNode node)
        {
            VEdgeNode edge = EdgeToLeft(node);
            if (edge == null)
            {
                return null;
            }
            VNode n = edge.Left;
            while (n is VEdgeNode)
            {
                n = n.Right;
            }
            return (VDataNode)n;
        }

        public static VDataNode RightDataNode(VDataNode node)
        {
            VEdgeNode edge = EdgeToRight(node);
            if (edge == null)
            {
                return null;
            }
            VNode n = edge.Right;
            while (n is VEdgeNode)
            {
                n = n.Left;
            }
            return (VDataNode)n;
        }
    }
}
