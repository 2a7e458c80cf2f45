/*
 * Paints a Windows Forms label entirely in user code. OnPaint draws the optional image first, at
 * the rectangle GetImageRectangle derives from ImageAlign, and greys it when the control is
 * disabled. It then draws Text over the whole client rectangle, with alignment taken from
 * TextAlign and a font picked from UseLargerFont. The text colour comes from a RALVONOColor built
 * with the Enabled flag. On a right-button release, OnMouseUp shows the assigned
 * RALVONOContextMenu at the click point, and the inherited ContextMenu is hidden and always reads
 * as null.
 */
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.ComponentModel.Design;

using VelmeTro.General;
using VelmeTro.GUI;
using VelmeTro.Win32;

namespace VelmeTro.GUI
{
    /// <summary>
    /// Label that paints its own image and text: the image at ImageAlign, then the text in a house
    /// font with a colour chosen by the Enabled state. A right-click opens the RALVONOContextMenu
    /// when one is assigned.
    /// </summary>
    public class RALVONOLabel : Label
    {
        /// <summary>
        /// Menu shown on a right-button release; while null, right-clicks get only the base
        /// handling.
        /// </summary>
        private RALVONOContextMenu m_ContextMenu;
        /// <summary>
        /// Read on each paint; the setter does not invalidate, so a change shows at the next
        /// repaint.
        /// </summary>
        private bool useLargerFont;

        public RALVONOLabel()
        {
            // Image and text positions are computed from the full client rectangle, so every
            // resize must repaint the whole control.
            ResizeRedraw = true;
            // Sends all drawing through OnPaint, and DoubleBuffer renders off-screen so image and
            // text appear together without flicker.
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            // Lets a transparent BackColor be assigned without the control rejecting it.
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            // OnPaint does not draw with this Font; it picks F02_Medium or F03_Large on each
            // paint.
            Font = FontHelper.GetUnivers57Font(8, FontStyle.Regular);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Built with the Enabled flag; GetColor below derives the text colour from ForeColor
            // through it.
            RALVONOColor colors = new RALVONOColor(Enabled);

            Graphics g = e.Graphics;
            Rectangle rClient = this.ClientRectangle;

            // Draw the image, if available
            if (Image != null)
            {
                Rectangle r = GetImageRectangle(rClient);
                if (Enabled)
                {
                    g.DrawImage(Image, r);
                }
                else
                {
                    // The disabled image is drawn at its natural size from the rectangle's
                    // top-left corner, greyed against BackColor.
                    ControlPaint.DrawImageDisabled(g, Image, r.X, r.Y, BackColor);    
                }
            }

            // Draw the text
            Color foreColor = colors.GetColor(this.ForeColor);
            // Splits TextAlign's nine positions into horizontal and vertical alignment, so
            // DrawString does the placement inside ClientRectangle itself.
            StringFormat sf = new StringFormat();
            sf.Alignment = StringHelpers.ConvertContentAlignmentToHorizontalStringAlignment(TextAlign);
            sf.LineAlignment = StringHelpers.ConvertContentAlignmentToVerticalStringAlignment(TextAlign);
            // Applied to g before DrawString so the hints affect this text.
            FontHelper.ApplyTextHints(g);
            
            Font labelFont = FontHelper.F02_Medium;
            if(useLargerFont)
            {
                labelFont = FontHelper.F03_Large;
            }

            // Text shares the client rectangle with the image and is drawn after it, so the two
            // can overlap with the text on top.
            g.DrawString(this.Text, labelFont, new SolidBrush(foreColor), this.ClientRectangle, sf);
            
            labelFont.Dispose();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            // Base runs first, so MouseUp subscribers see the event before any menu opens.
            base.OnMouseUp(e);

            if ((e.Button == MouseButtons.Right) && (m_ContextMenu != null))
            {
                m_ContextMenu.Show(this, new Point(e.X, e.Y));
            }
        }

        private PointF GetTextPoint(Rectangle rClient)
        {
            PointF point = new PointF(0, 0);

            Graphics graphics = System.Drawing.Graphics.FromHwnd(this.Handle);
            SizeF textSize = graphics.MeasureString(this.Text, this.Font).ToSize();
            graphics.Dispose();
            float left = rClient.X + (rClient.Width - textSize.Width) / 2;
            float top = rClient.Y + (rClient.Height - textSize.Height) / 2;

            switch (TextAlign)
            {
                case ContentAlignment.BottomCenter:
                    point = new PointF(left, rClient.Bottom - textSize.Height);
                    break;
                case ContentAlignment.BottomLeft:
                    point = new PointF(rClient.X, rClient.Bottom - textSize.Height);
                    break;
                case ContentAlignment.BottomRight:
                    point = new PointF(rClient.Right - textSize.Width, rClient.Bottom - textSize.Height);
                    break;
                case ContentAlignment.MiddleCenter:
                    point = new PointF(left, top);
                    break;
                case ContentAlignment.MiddleLeft:
                    point = new PointF(rClient.X, top);
                    break;
                case ContentAlignment.MiddleRight:
                    point = new PointF(rClient.Right - textSize.Width, top);
                    break;
                case ContentAlignment.TopCenter:
                    point = new PointF(left, rClient.Y);
                    break;
                case ContentAlignment.TopLeft:
                    point = new PointF(rClient.X, rClient.Y);
                    break;
                case ContentAlignment.TopRight:
                    point = new PointF(rClient.Right - textSize.Width, rClient.Y);
                    break;
            }

            return point;
        }

        /// <summary>
        /// Places an Image-sized rectangle at one of nine positions, using integer centring. For
        /// example, with a 100x40 client at 0,0, a 16x16 image and MiddleRight, top is (40-16)/2 =
        /// 12 and x is 100-16 = 84, giving (84,12,16,16). An odd difference truncates, so 41-16 =
        /// 25 gives 12. An image larger than the client gets negative offsets and is clipped. An
        /// ImageAlign value outside the nine cases returns the empty rectangle.
        /// </summary>
        private Rectangle GetImageRectangle(Rectangle rClient)
        {
            Rectangle rImage = new Rectangle(0, 0, 0, 0);

            int left = rClient.X + (rClient.Width - Image.Width) / 2;
            int top = rClient.Y + (rClient.Height - Image.Height) / 2;

            switch (ImageAlign)
            {
                case ContentAlignment.BottomCenter:
                    rImage = new Rectangle(left, rClient.Bottom - Image.Height, Image.Width, Image.Height);
                    break;
                case ContentAlignment.BottomLeft:
                    rImage = new Rectangle(rClient.X, rClient.Bottom - Image.Height, Image.Width, Image.Height);
                    break;
                case ContentAlignment.BottomRight:
                    rImage = new Rectangle(rClient.Right - Image.Width, rClient.Bottom - Image.Height, Image.Width, Image.Height);
                    break;
                case ContentAlignment.MiddleCenter:
                    rImage = new Rectangle(left, top, Image.Width, Image.Height);
                    break;
                case ContentAlignment.MiddleLeft:
                    rImage = new Rectangle(rClient.X, top, Image.Width, Image.Height);
                    break;
                case ContentAlignment.MiddleRight:
                    rImage = new Rectangle(rClient.Right - Image.Width, top, Image.Width, Image.Height);
                    break;
                case ContentAlignment.TopCenter:
                    rImage = new Rectangle(left, rClient.Y, Image.Width, Image.Height);
                    break;
                case ContentAlignment.TopLeft:
                    rImage = new Rectangle(rClient.X, rClient.Y, Image.Width, Image.Height);
                    break;
                case ContentAlignment.TopRight:
                    rImage = new Rectangle(rClient.Right - Image.Width, rClient.Y, Image.Width, Image.Height);
                    break;
            }
            return rImage;
        }

        /// <summary>
        /// Browsable(false) keeps it out of the property grid, so the menu is assigned in code.
        /// </summary>
        [Category("Behavior")]
        [Description("Gets or sets the RALVONOContextMenu associated with the control.")]
        [DefaultValue("")]
        [Browsable(false)]
        public RALVONOContextMenu RALVONOContextMenu
        {
            get { return m_ContextMenu; }
            set { m_ContextMenu = value; }
        }

        /// <summary>
        /// This property is read-only and always returns null, so the standard menu cannot be
        /// attached through this type. Use RALVONOContextMenu instead.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public new ContextMenu ContextMenu
        {
            // There is no setter, so assignments through this type do not compile, while code
            // holding a Control reference reaches the hidden base property.
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to use a larger font style (F03_Large) for the displayed text.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public bool UseLargerFont 
        {
            get
            {
                return useLargerFont;
            }
            set
            {
                useLargerFont = value;
            }
        }
    }
}
