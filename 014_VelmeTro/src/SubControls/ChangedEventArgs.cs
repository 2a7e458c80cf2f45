using System;
using VelmeTro.Collections;

namespace VelmeTro.SubControls
{
    /// <summary>
    /// Event arguments for changes on the list.
    /// </summary>
    public class ChangedEventArgs:EventArgs
    {
        /// <summary>
        /// No null checks are made, so any of column, item and subItem is stored exactly as passed,
        /// including null.
        /// </summary>
        private GLColumn m_Column;
        private GLItem m_Item;
        private GLSubItem m_SubItem;
        /// <summary>
        /// ChangedType has no setter and keeps the value given to the constructor, while Column,
        /// Item and SubItem can be reassigned by any handler that receives the same instance.
        /// </summary>
        private ChangedTypes m_ctType;

        /// <summary>
        /// Constructor for handling changing the list
        /// </summary>
        /// <param name="ctType"> type of change property</param>
        /// <param name="column">which column (can be null)</param>
        /// <param name="item">which item (can be null)</param>
        /// <param name="subItem">which subitem (can be null)</param>
        public ChangedEventArgs( ChangedTypes ctType , GLColumn column , GLItem item , GLSubItem subItem)
        {
            m_Column = column;
            m_Item = item;
            m_SubItem = subItem;
            m_ctType = ctType;
        }

        /// <summary>
        /// Column Property; can be null
        /// </summary>
        public GLColumn Column
        {
            get
            {
                return m_Column;
            }
            set
            {
                m_Column = value;
            }
        }

        /// <summary>
        /// Item Property; can be null
        /// </summary>
        public GLItem Item
        {
            get
            {
                return m_Item;
            }
            set
            {
                m_Item = value;
            }
        }

        /// <summary>
        /// Subitem property, can be null
        /// </summary>
        public GLSubItem SubItem
        {
            get
            {
                return m_SubItem;
            }
            set
            {
                m_SubItem = value;
            }
        }

        /// <summary>
        /// Changed Property; this is the only property, which is not allowed to be null
        /// </summary>
        public ChangedTypes ChangedType
        {
            get
            {
                return m_ctType;
            }
        }

    }
}
