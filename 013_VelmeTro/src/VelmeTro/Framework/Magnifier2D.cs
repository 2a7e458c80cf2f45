/*
 * Tracks a magnifier drawn by LASImageViewerControl and remembers its settings. Hiding destroys
 * the magnifier on the control, and showing recreates it with the same settings. Create must
 * succeed before MoveTo, Hide, ShowAt or Destroy act. Destroy clears the state so Create can run
 * again. Also defines event arguments carrying a rubber-band rectangle.
 */
namespace VelmeTro.Framework
{
    using System;
    using System.Drawing;

    /// <summary>
    /// Holds the rectangle passed to its constructor, read-only afterwards.
    /// </summary>
    public class RubberBandChangedEventArgs: EventArgs
    {
        private readonly RectangleF rect;
        public RubberBandChangedEventArgs(RectangleF rubberBand)
        { rect = rubberBand; }

        public RectangleF RubberBand { get { return rect; } }
    }

    public class Magnifier
    {

        private readonly LASImageViewerControl        m_imageViewerControl;
        private float   m_borderSize;
        private float   m_sizeFactor;
        private bool    m_exists = false;   // true if magnifier is created
        private bool    m_isHidden = false; // true if magnifier is hidden
        /// <summary>
        /// Zoom, size and border are saved on a successful Create and reused by ShowAt to rebuild
        /// an identical magnifier.
        /// </summary>
        private uint    m_zoomFactor;

        public Magnifier(LASImageViewerControl imageViewerControl)
        {
            m_imageViewerControl = imageViewerControl;
        }

        public bool IsHidden
        {
            get
            {
                // Reports false whenever no magnifier exists.
                bool isHidden = false;
                if (m_exists)
                    isHidden = m_isHidden;
                return isHidden;
            }
        }

        public bool Exists
        {
            get { return m_exists; }
        }

        // If we are able to create the magnifier, return true.

        public bool Create(float X, float Y, uint zoomFactor,
            float sizeFactor, float borderSize)
        {
            bool rc = false;

            // While a magnifier exists, Create returns false without calling the control. To
            // change settings, Destroy first.
            if (m_imageViewerControl != null && m_exists == false)
            {
                rc = m_imageViewerControl.CreateMagnifier(X, Y,
                    zoomFactor, sizeFactor, borderSize);
                if (rc)
                {
                    m_exists = true;
                    m_zoomFactor = zoomFactor;
                    m_sizeFactor = sizeFactor;
                    m_borderSize = borderSize;
                }
            }
            return rc;
        }

        public bool MoveTo(float X, float Y)
        {
            bool rc = false;
            // Not checked against the hidden flag, so this forwards to MoveMagnifier even while
            // hidden.
            if (m_exists)
                rc = m_imageViewerControl.MoveMagnifier(X, Y);
            return rc;
        }

        /// <summary>
        /// Hides the magnifier.
        /// </summary>   
        public bool Hide()
        {
            if (m_exists && m_isHidden == false)
            {
                // The control's magnifier is destroyed, but m_exists stays true so the saved
                // settings survive for ShowAt. Refresh repaints the area it covered.
                m_imageViewerControl.DestroyMagnifier();
                m_imageViewerControl.Refresh();
                m_isHidden = true;
            }
            return false;
        }

        /// <summary>
        /// Shows the magnifier at the given position.
        /// </summary>
        public bool ShowAt(float X, float Y)
        {
            bool rc = false;
            if (m_exists && m_isHidden)
            {
                rc = m_imageViewerControl.CreateMagnifier(X, Y, m_zoomFactor, m_sizeFactor, m_borderSize);
                // If recreation fails, the state stays hidden so a later ShowAt can retry.
                m_isHidden = !rc;
            }
            return rc;
        }

        public bool Destroy()
        {
            bool rc = false;
            if (m_exists)
            {
                // When hidden, nothing is on the control, so only the flags are reset and true is
                // returned.
                if (m_isHidden)
                {
                    rc = true;
                    m_exists = false;
                    m_isHidden = false;
                }
                else
                {
                    rc = m_imageViewerControl.DestroyMagnifier();
                    if (rc)
                        m_imageViewerControl.Refresh();
                    // Cleared even if DestroyMagnifier fails, so Create is allowed again.
                    m_exists = false;
                }
            }
            return rc;
        }
    }

}
