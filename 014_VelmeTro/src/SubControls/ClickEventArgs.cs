using System;

namespace VelmeTro.SubControls
{
    /// <summary>
    /// Event arguments for handling clicks on item of the list.
    /// </summary>
    public class ClickEventArgs:EventArgs
    {
        /// <summary>
        /// The constructor passes both indexes through unchecked, so handlers should check that
        /// they are in range before indexing with them.
        /// </summary>
        private int m_nItemIndex=-1;
        private int m_nColumnIndex=-1;

        /// <summary>
        /// Constructor for handling item clicks
        /// </summary>
        /// <param name="itemindex">index of clicked item</param>
        /// <param name="columnindex">index of column for clicked item</param>
        public ClickEventArgs( int itemindex , int columnindex)
        {
            m_nItemIndex = itemindex;
            m_nColumnIndex = columnindex;
        }

        /// <summary>
        /// Zero based list Index of clicked item
        /// </summary>
        public int ItemIndex
        {
            get
            {
                return m_nItemIndex;
            }
        }

        /// <summary>
        /// Zero based Column Index of clicked item
        /// This is mainly used in column clicks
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
