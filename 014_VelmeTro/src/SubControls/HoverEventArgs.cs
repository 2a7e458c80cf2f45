using System;

using VelmeTro.Collections;
using VelmeTro.GUI;

namespace VelmeTro.SubControls
{
    /// <summary>
    /// Event arguments to handle hovering of a the list or its items
    /// </summary>
    public class HoverEventArgs:EventArgs
    {
        /// <summary>
        /// All four values are set once in the constructor and have no setters, so handlers cannot
        /// change what later handlers see.
        /// </summary>
        private int m_nItemIndex;
        private int m_nColumnIndex;
        private GLListRegion m_Region;
        private HoverTypes m_HoverType;

        /// <summary>
        /// Constructor for handling hovering over list and its items
        /// </summary>
        /// <param name="hovertype">type of hovering : over a list or an item</param>
        /// <param name="itemindex">index of hovered item</param>
        /// <param name="columnindex">index of column for hovered item</param>
        /// <param name="region">region which is being hovered</param>
        public HoverEventArgs( HoverTypes hovertype ,int itemindex , int columnindex , GLListRegion region )
        {
            // Indexes and region are stored unchecked, so an index that does not refer to an
            // existing item or column reaches handlers unchanged.
            m_Region = region;
            m_nItemIndex = itemindex;
            m_nColumnIndex = columnindex;
            m_HoverType = hovertype;
        }

        /// <summary>
        /// Type of hovering : over a list or an item
        /// </summary>
        public HoverTypes HoverType
        {
            get
            {
                return m_HoverType;
            }
        }

        /// <summary>
        /// region which is being hovered
        /// </summary>
        public GLListRegion Region
        {
            get
            {
                return m_Region;
            }
        }


        /// <summary>
        /// Zero based List Index of hovered item
        /// </summary>
        public int ItemIndex
        {
            get
            {
                return m_nItemIndex;
            }
        }

        /// <summary>
        /// Zero based List ColumnIndex of hovered item
        /// </summary>
        public int ColumnIndex
        {
            get
            {
                return m_nColumnIndex;
            }
        }
    }
}
