/*
 * Link label whose visible output is drawn after the base control's own paint. WndProc lets the
 * base process each positive message, then on WM_PAINT calls DrawLinkLabel, which paints through
 * the window DC. DrawLinkLabel clears the client area and draws all of Text at GetTextPoint's
 * position. It then finds the LinkArea substring's bounds with GetSelectionRectangle, clears them,
 * redraws that substring underlined in a state-dependent colour, and draws the image last. Those
 * bounds are kept in a field so OnMouseMove can track hovering and repaint only when it changes.
 * Link colours and behaviour are fixed read-only values, and menus come only from
 * RALVONOContextMenu.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.ComponentModel.Design;

using VelmeTro.General;
using VelmeTro.GUI;
using VelmeTro.Win32;

namespace VelmeTro.GUI
{
    public class RALVONOLinkLabel : LinkLabel
    {
        /// <summary>
        /// Link bounds found by the last DrawLinkLabel. They stay empty before the first paint and
        /// whenever Text is empty, and Contains on an empty rectangle is false, so no hover is
        /// reported then.
        /// </summary>
        RectangleF m_LinkRectangle = new Rectangle(0, 0, 0, 0);
        /// <summary>
        /// True while the pointer is inside m_LinkRectangle; it makes DrawLinkLabel use
        /// ActiveLinkColor.
        /// </summary>
        bool m_bMouseOver = false;
        private RALVONOContextMenu m_ContextMenu;

        public RALVONOLinkLabel()
        {
            ResizeRedraw = true;
            SetStyle( ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            Font = FontHelper.GetUnivers57Font(8, FontStyle.Regular);
        }

        private void DrawLinkLabel()
        {
            // Repaint the background behind the text
            IntPtr ptrDC = WindowsAPI.GetWindowDC(Handle);
            // This Graphics wraps the DC from GetWindowDC, so it is disposed before ReleaseDC at
            // the end of the method.
            Graphics g = Graphics.FromHdc(ptrDC);
            Brush brushBackground = new SolidBrush(BackColor);
            Brush brushForeColor = new SolidBrush(ForeColor);
            g.FillRectangle(brushBackground, this.ClientRectangle);

            // Paint the label label with the foreground color
            FontHelper.ApplyTextHints(g); 
            
            // The using block disposes this font once the plain text is drawn.
            using (Font font = FontHelper.F02_Medium)
            {
                g.DrawString(this.Text, font, brushForeColor, GetTextPoint(this.ClientRectangle));
            }

            // Paint the link part of the text colored
            Font fontUnderline = FontHelper.GetUnivers57Font(9, FontStyle.Underline);
            m_LinkRectangle = GetSelectionRectangle(g, fontUnderline);
            // Clearing the link rectangle removes the plain copy of those characters, so the
            // underlined version does not draw on top of it.
            g.FillRectangle(brushBackground, m_LinkRectangle);

            // Hover beats visited, which beats normal: a visited link under the pointer gets
            // ActiveLinkColor.
            Color colorLink = LinkColor;
            if (LinkVisited)
                colorLink = VisitedLinkColor;
            if (m_bMouseOver)
                colorLink = ActiveLinkColor;

            Brush brushLink = new SolidBrush(colorLink);
            // LinkArea must lie within Text; otherwise Substring throws, and the catch in WndProc
            // ends this paint pass there.
            string strText = this.Text.Substring(LinkArea.Start, LinkArea.Length);

            FontHelper.ApplyTextHints(g);
            g.DrawString(strText, fontUnderline, brushLink, m_LinkRectangle);

            // The image is drawn last, so it covers any text beneath it.
            if (this.Image != null)
            {
                Rectangle r = GetImageRectangle(this.ClientRectangle);
                if (Enabled)
                {
                    g.DrawImage(this.Image, r);
                }
                else
                {
                    ControlPaint.DrawImageDisabled(g, this.Image, r.X, r.Y, BackColor);
                }
            }

            // The Graphics is disposed before its DC is handed back by ReleaseDC on the final
            // line.
            g.Dispose();
            brushLink.Dispose();
            brushForeColor.Dispose();
            brushBackground.Dispose();
            fontUnderline.Dispose();
            WindowsAPI.ReleaseDC(Handle, ptrDC);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            bool bCheckMouseOver = false;
            if (m_LinkRectangle.Contains(e.X, e.Y))
                bCheckMouseOver = true;

            // Invalidate runs only when hovering starts or stops, so movement that stays inside or
            // outside the link causes no repaint.
            if (bCheckMouseOver != m_bMouseOver)
            {
                m_bMouseOver = bCheckMouseOver;
                Invalidate();
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);

            if ((e.Button == MouseButtons.Right) && (m_ContextMenu != null))
            {
                m_ContextMenu.Show(this, new Point(e.X, e.Y));
            }
        }

        protected override void WndProc(ref Message m)
        {
            // Any exception from base processing or from DrawLinkLabel is caught and discarded
            // here.
            try
            {
                // Messages whose Msg is not positive reach neither the base nor the painting
                // below.
                if (m.Msg > 0)
                {
                    // The base handles the message first, so its standard painting is complete
                    // before DrawLinkLabel draws over it.
                    base.WndProc(ref m);

                    switch (m.Msg)
                    {
                        // WM_PAINT message
                        case 15:
                        {
                            DrawLinkLabel();
                            break;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }

        }

        /// <summary>
        /// Measures Text with this.Font, rounded to whole pixels by ToSize, then places that box at
        /// one of nine positions. For example, a 120x20 client and a 60x14 text under MiddleCenter
        /// give left = 30 and top = 3. An alignment outside the nine cases returns (0,0).
        /// </summary>
        private PointF GetTextPoint(Rectangle rClient)
        {
            PointF point = new PointF(0, 0);

            // Reading Handle creates the window handle if it does not exist yet; this Graphics
            // serves only for measuring and is disposed right after.
            Graphics graphics = System.Drawing.Graphics.FromHwnd(this.Handle);
            SizeF textSize = graphics.MeasureString(this.Text, this.Font).ToSize();
            graphics.Dispose();
            float left = rClient.X + (rClient.Width - textSize.Width) / 2;
            float top = rClient.Y + (rClient.Height - textSize.Height) / 2;

            switch (this.TextAlign)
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
        /// Same nine-position placement as the text point, but with integer division on the image
        /// size; a value outside the cases returns the empty rectangle.
        /// </summary>
        private Rectangle GetImageRectangle(Rectangle rClient)
        {
            Rectangle rImage = new Rectangle(0, 0, 0, 0);

            int left = rClient.X + (rClient.Width - this.Image.Width) / 2;
            int top = rClient.Y + (rClient.Height - this.Image.Height) / 2;

            switch (this.ImageAlign)
            {
                case ContentAlignment.BottomCenter:
                    rImage = new Rectangle(left, rClient.Bottom - this.Image.Height, this.Image.Width, this.Image.Height);
                    break;
                case ContentAlignment.BottomLeft:
                    rImage = new Rectangle(rClient.X, rClient.Bottom - this.Image.Height, this.Image.Width, this.Image.Height);
                    break;
                case ContentAlignment.BottomRight:
                    rImage = new Rectangle(rClient.Right - this.Image.Width, rClient.Bottom - this.Image.Height, this.Image.Width, this.Image.Height);
                    break;
                case ContentAlignment.MiddleCenter:
                    rImage = new Rectangle(left, top, this.Image.Width, this.Image.Height);
                    break;
                case ContentAlignment.MiddleLeft:
                    rImage = new Rectangle(rClient.X, top, this.Image.Width, this.Image.Height);
                    break;
                case ContentAlignment.MiddleRight:
                    rImage = new Rectangle(rClient.Right - this.Image.Width, top, this.Image.Width, this.Image.Height);
                    break;
                case ContentAlignment.TopCenter:
                    rImage = new Rectangle(left, rClient.Y, this.Image.Width, this.Image.Height);
                    break;
                case ContentAlignment.TopLeft:
                    rImage = new Rectangle(rClient.X, rClient.Y, this.Image.Width, this.Image.Height);
                    break;
                case ContentAlignment.TopRight:
                    rImage = new Rectangle(rClient.Right - this.Image.Width, rClient.Y, this.Image.Width, this.Image.Height);
                    break;
            }
            return rImage;
        }

        /// <summary>
        /// Lays out all of Text in a rectangle at GetTextPoint's position with this font's measured
        /// size. MeasureCharacterRanges then returns one region for the LinkArea characters. The
        /// region's bounds are moved 2 left and widened by 10, so the hit area extends 2 px left
        /// and 8 px right of the glyphs. For example, bounds of (40,5,30,14) become (38,5,40,14).
        /// </summary>
        private RectangleF GetSelectionRectangle(Graphics g, Font font)
        {
            RectangleF rSelect = new RectangleF(0, 0, 0, 0);

            // With empty Text nothing is measured and the empty rectangle comes back.
            if (this.Text != string.Empty)
            {
                SizeF tSize = g.MeasureString(this.Text, font);
                PointF p = GetTextPoint(this.ClientRectangle);
                RectangleF rText = new RectangleF(p, tSize);

                CharacterRange[] cr = { new CharacterRange(LinkArea.Start, LinkArea.Length)};

                StringFormat sf = new StringFormat();
                sf.SetMeasurableCharacterRanges(cr);

                Region[] reg = new Region[1];
                reg = g.MeasureCharacterRanges(this.Text, font, rText, sf);

                rSelect = reg[0].GetBounds(g);
                rSelect.Width = rSelect.Width + 10;
                rSelect.X = rSelect.X - 2;
            }

            return rSelect;
        }

        /// <summary>
        /// These link colour properties hide the base ones, so DrawLinkLabel reads these values.
        /// Each getter builds a new RALVONOColor from the current Enabled state.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new Color LinkColor
        {
            get
            {
                RALVONOColor colors = new RALVONOColor(this.Enabled);
                return colors.GetCoralRed();
            }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new Color VisitedLinkColor
        {
            get
            {
                RALVONOColor colors = new RALVONOColor(this.Enabled);
                return colors.GetColor(RALVONOColor.RedBrown); 
            }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new Color ActiveLinkColor
        {
            get
            {
                RALVONOColor colors = new RALVONOColor(this.Enabled);
                return colors.GetColor(RALVONOColor.Vermillion);
            }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new Color DisabledLinkColor
        {
            get
            {
                return Color.Black; 
            }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new LinkBehavior LinkBehavior
        {
            get 
            {
                return LinkBehavior.AlwaysUnderline; 
            }
        }

        /// <summary>
        /// Always returns null. Menus go through RALVONOContextMenu.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public new ContextMenu ContextMenu
        {
            // Menus are assigned only through RALVONOContextMenu, which OnMouseUp shows on a
            // right-button release.
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Hidden from the property grid, so the menu is assigned in code.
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
    }
}
