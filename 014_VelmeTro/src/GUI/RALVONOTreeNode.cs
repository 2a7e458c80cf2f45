/*
 * A tree node that carries three separate flags (selected, cut and partly selected) next to the
 * normal TreeNode state. They are plain stored values: setting one does not repaint the node,
 * change the other two or touch the TreeView's own selection, so the code that reads them must act
 * on them itself.
 */
using System.Windows.Forms;

namespace VelmeTro.GUI
{
    public class RALVONOTreeNode : TreeNode
    {
        private bool    m_isSelected;
        private bool    m_isCut;
        private bool    m_isPartSelected;

        #region Constructors
        public RALVONOTreeNode() : base()
        {
        }

        public RALVONOTreeNode(string text) : base(text)
        {
        }

        public RALVONOTreeNode(string text, RALVONOTreeNode[] children) : base(text, children)
        {
        }

        public RALVONOTreeNode(string text, int imageIndex, int selectedImageIndex, RALVONOTreeNode[] children) : base(text, imageIndex, selectedImageIndex, children)
        {
        }
        #endregion
        #region Properties
        #region IsSelected
        /// <summary>
        /// This hides the base TreeNode.IsSelected: code holding the node as a TreeNode reads the
        /// tree view's selection, while code holding it as a RALVONOTreeNode reads this flag.
        /// </summary>
        public bool IsSelected
        {
            set
            {
                m_isSelected = value;
            }
            get
            {
                return m_isSelected;
            }
        }
        #endregion
        #region IsCut
        public bool IsCut
        {
            set
            {
                m_isCut = value;
            }
            get
            {
                return m_isCut;
            }
        }
        #endregion
        #region IsPartSelected
        public bool IsPartSelected
        {
            set
            {
                m_isPartSelected = value;
            }
            get
            {
                return m_isPartSelected;
            }
        }
        #endregion
        #endregion
    }
}
