using System.Drawing;
using System.Collections.Generic;
using VelmeTro.GUI;
using VelmeTro.Collections;

namespace VelmeTro.Legacy.GUI
{
    /// <summary>
    /// 'GalleryLayout' is responsibel for mangaging a layout for a 'Gallery'.
    /// </summary>
    public class GalleryLayout
    {
        /// <summary>
        /// Gets or sets the 'Thumbnails'.
        /// </summary>
        public ThumbnailCollection Thumbnails
        {
            get
            {
                return m_thumbnails;
            }

            set
            {
                m_thumbnails = value;
            }
        }
        private ThumbnailCollection m_thumbnails;

        /// <summary>
        /// Gets or sets the 'Size'.
        /// </summary>
        public Size Size
        {
            get
            {
                return m_size;
            }

            set
            {
                m_size = value;
            }
        }
        private Size m_size = new Size(100, 100);

        /// <summary>
        /// Gets or sets the 'ItemSize'.
        /// </summary>
        public Size ItemSize
        {
            get
            {
                return m_itemSize;
            }

            set
            {
                m_itemSize = value;
            }
        }
        private Size m_itemSize = new Size(10, 10);

        /// <summary>
        /// Gets or sets the vertical scroll offset.
        /// </summary>
        public int VerticalScroll
        {
            get
            {
                return m_vScroll;
            }

            set
            {
                m_vScroll = value;
            }
        }
        private int m_vScroll = 0;

        /// <summary>
        /// Gets or sets the 'BorderWidth'.
        /// </summary>
        public int BorderWidth
        {
            get
            {
                return m_borderWidth;
            }

            set
            {
                m_borderWidth = value;
            }
        }
        private int m_borderWidth = 1;

        /// <summary>
        /// Determines whether a vertical scroll-bar is required to show all the
        /// Thumbnails associated with a 'Gallery'. 
        /// </summary>
        public bool IsVerticalScrollRequired
        {
            get
            {
                if (this.Thumbnails == null || this.Thumbnails.Count == 0)
                {
                    return false;
                }

                // With ItemSize.Height 10, 7 thumbnails and 3 per row, the last index 6 lies in
                // row 2, so the rows need 30 pixels.
                int lastRow = this.LastGalleryItemIndex / this.MaxItemsPerRow;

                // How big is everything?
                int height = (lastRow + 1) * this.ItemSize.Height;

                // The border width is added once to the content height and compared against the
                // inset rectangle height.
                if (this.BorderWidth + height > this.BorderRectangle.Height)
                {
                    return true;
                }

                return false;
            }
        }
        
        /// <summary>
        /// Gets the 'bounding' rectangle required to show all 'GalleryItems'.
        /// </summary>
        public Size RequiredSize
        {
            get
            {
                Size rc = Size.Empty;
                // The result is never smaller than the view or a single item in either dimension.
                rc = new Size(System.Math.Max(this.Size.Width, this.ItemSize.Width), System.Math.Max(this.Size.Height, this.ItemSize.Height));

                if (this.Thumbnails != null)
                {
                    // Ceiling division: 7 thumbnails at 3 per row give 2 full rows plus 1 for the
                    // remainder, so 3 rows.
                    int rows = this.Thumbnails.Count / this.MaxItemsPerRow;

                    if (this.Thumbnails.Count - rows * this.MaxItemsPerRow > 0)
                    {
                        ++rows;
                    }

                    int rqdHeight = this.ItemSize.Height * rows;

                    if (rqdHeight > rc.Height)
                    {
                        rc.Height = rqdHeight;
                    }
                }

                return rc;
            }
        }
        
        /// <summary>
        /// Gets the index of the last 'GalleryItem'.
        /// </summary>
        private int LastGalleryItemIndex
        {
            get
            {
                // Gives -1 for an empty collection and throws when Thumbnails is null, so callers
                // must check first.
                return this.Thumbnails.Count - 1;
            }
        }

        /// <summary>
        /// Gets the number of 'GalleryItems' per row.
        /// </summary>
        public int MaxItemsPerRow
        {
            get
            {
                // Clamped to at least one so the row and index divisions elsewhere never divide by
                // zero when the view is narrower than an item.
                int itemsPerRow = this.BorderRectangle.Width / this.ItemSize.Width;
                return System.Math.Max(1, itemsPerRow);
            }
        }

        /// <summary>
        /// Gets the border rectangle - which is the indented rectangle withing which the 'GalleryItems'
        /// will be shown.
        /// </summary>
        public Rectangle BorderRectangle
        {
            get
            {
                // Half the border goes on each side, so the width and height shrink by the full
                // border width.
                int borderWidth = this.BorderWidth / 2;

                // Inset the border rectangle
                Rectangle rc = new Rectangle(borderWidth, borderWidth, this.Size.Width - this.BorderWidth, this.Size.Height - this.BorderWidth);

                return rc;
            }
        }

        /// <summary>
        /// Enumerator that is responsible for enumerating through the visible items.
        /// </summary>
        public IEnumerable<RALVONOThumbnail> VisibleItems
        {
            get
            {
                if (this.Thumbnails != null)
                {
                    Rectangle rc = new Rectangle();
                    rc.Size = this.ItemSize;
                    int itemsPerRow = this.MaxItemsPerRow;

                    // Determine first row to be shown.
                    int indexOfFirstRow = this.VerticalScroll / this.ItemSize.Height;

                    // Determine last row to be shown
                    int indexOfLastRow = (this.VerticalScroll + this.Size.Height - 1) / this.ItemSize.Height;

                    // Determine number of rows that can fit in the viewport
                    int rowsThatCanFitInViewport = 1 + indexOfLastRow - indexOfFirstRow;

                    // Determine first 'GalleryItem' that needs to be shown/drawn/enumerated
                    int firstIndex = itemsPerRow * indexOfFirstRow;

                    // Determine last 'GalleryItem' that needs to be shown/drawn/enumerated
                    int lastIndex = firstIndex + (itemsPerRow * rowsThatCanFitInViewport);
                    // Capped at the count so the final partial row does not index past the
                    // collection.
                    lastIndex = System.Math.Min(lastIndex, this.Thumbnails.Count);

                    // Yield each visible item
                    for (int i = firstIndex; i < lastIndex; ++i)
                    {
                        int cellX = i % itemsPerRow;
                        rc.X = this.BorderWidth + (cellX * this.ItemSize.Width);

                        int cellY = i / itemsPerRow;
                        rc.Y = this.BorderWidth + (cellY * this.ItemSize.Height) - this.VerticalScroll;

                        // Update UserControl location and size
                        this.Thumbnails[i].Location = rc.Location;
                        this.Thumbnails[i].Size = rc.Size;

                        yield return this.Thumbnails[i];
                    }
                }
                yield break;
            }
        }

        /// <summary>
        /// Determines the 'GalleryItem' which occupies a given point.
        /// </summary>
        /// <param name="point">The 'Point' to test for.</param>
        /// <returns>The 'GalleryItem' occupying the 'Point' or 'null'.</returns>
        public RALVONOThumbnail ItemAtPoint(Point point)
        {
            // Adjust the point to account for scroll
            point = this.GetAdjustedPointForScroll(point);

            // A point left or above the border gives a negative numerator; integer division rounds
            // it toward zero, so such points are rejected before the cell is used.
            int x = (point.X - this.BorderWidth) / this.ItemSize.Width;
            int y = (point.Y - this.BorderWidth) / this.ItemSize.Height;
            if (point.X < this.BorderWidth || point.Y < this.BorderWidth || x >= this.MaxItemsPerRow)
            {
                return null;
            }

            // Calculate which cell the point is in
            int index = y * this.MaxItemsPerRow + x;
            // Indexes past the last thumbnail, such as empty cells in the last row, return null.
            if (index > this.LastGalleryItemIndex)
            {
                return null;
            }

            // Return the GalleryItem
            return this.Thumbnails[index];
        }

        /// <summary>
        /// Calculates the Scroll position required to show a given 'GalleryItem'.
        /// </summary>
        /// <param name="thumb">The 'GalleryItem'.</param>
        /// <returns>The 'scroll' position required to show the 'GalleryItem'.</returns>
        public Point GetScrollPositionFor(RALVONOThumbnail thumb)
        {
            Point point = Point.Empty;

            // A thumbnail not in the collection yields Point.Empty, which scrolls to the top.
            int index = this.Thumbnails.IndexOf(thumb);
            if (index >= 0)
            {
                // What's the cell index
                int itemsPerRow = this.MaxItemsPerRow;

                // Determine the horizontal offset
                int cellX = index % itemsPerRow;
                point.X = cellX * this.ItemSize.Width;

                // Determine the vertical offset
                int cellY = index / itemsPerRow;
                point.Y = cellY * this.ItemSize.Height;
            }


            // Return the point
            return point;
        }

        /// <summary>
        /// Determines whether a 'GalleryItem' is not in viewport, therefore necessitating
        /// 'scrolling' to see it.
        /// </summary>
        /// <param name="thumb">The 'GalleryItem'.</param>
        /// <returns>'true' - if scrolling is required to display the whole 'GalleryItem', 'false' otherwise.</returns>
        public bool IsScrollRequired(RALVONOThumbnail thumb)
        {
            // Determine the point
            Point point = this.GetScrollPositionFor(thumb);

            // Determine whether the whole cell is visible
            if (point.Y + this.ItemSize.Height > this.VerticalScroll + this.Size.Height)
            {
                return true;
            }

            // Determine whether the top is showing
            if (point.Y < this.VerticalScroll)
            {
                return true;
            }

            return false;
        }

        #region Private Implementation
        private Point GetAdjustedPointForScroll(System.Drawing.Point point)
        {
            return new System.Drawing.Point(point.X, point.Y + this.VerticalScroll);
        }
        #endregion
    }
}
