/*
 * Draws a CheckBox-derived toggle button entirely in OnPaint: a rounded outline with either a
 * shadow or a focus halo, an optional image, and one or two lines of text. Setting FixButtonSize
 * runs SetStyleSettings, which fixes the corner radius, font and control size. The Resize handler
 * then holds the height at that size plus 5 and lets the width change freely. Mouse handlers keep
 * hover and pressed flags, and OnPaint reads them together with Checked, Valid and Enabled to pick
 * the border color and thickness. With FixAlignment on, the image sits at the left and text
 * follows it; with it off, ImageAlign and TextAlign choose among nine positions.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using VelmeTro.General;
using VelmeTro.Drawing;
using System.Drawing.Imaging;

namespace VelmeTro.GUI
{
    /// <summary>
    /// Summary description for RALVONOPushButton.
    /// </summary>
    [ToolboxItem(true),
     ToolboxBitmap(typeof(RALVONOPushButton), "RALVONOPushButton.bmp")]

    public class RALVONOPushButton : CheckBox
    {
        /// <summary>
        /// Size style set through FixButtonSize. Mini and None suppress text in OnPaint.
        /// SetStyleSettings has no case for None, so None keeps the previous size and radius.
        /// </summary>
        private ButtonSize m_RALVONOButtonStyle;
        /// <summary>
        /// Set while the left mouse button is held on the control; OnPaint draws a 2-pixel border
        /// while it is true.
        /// </summary>
        private bool m_bMouseButtonDown;
        /// <summary>
        /// True from the first mouse move inside the control until the mouse leaves, so OnMouseMove
        /// invalidates only on that transition.
        /// </summary>
        private bool m_bMouseOver;

        /// <summary>
        /// Base dimensions per size style, read by SetStyleSettings. For example, Standard becomes
        /// 130 by 20 and Mini 18 by 16, before the 5-pixel margin is added.
        /// </summary>
        private int m_nWidth = 130;
        private int m_nSmallWidth = 30;
        private int m_nSmallHeight = 30;
        private int m_nStandardHeight = 20;
        private int m_nLargeHeight = 30;
        private int m_nMiniWidth = 18;
        private int m_nMiniHeight = 16;
        /// <summary>
        /// Current button size for the style, without the 5-pixel margin that the control adds and
        /// that OnPaint subtracts again for rSmaller.
        /// </summary>
        private Size m_nButtonSize;
        /// <summary>
        /// Corner size passed to the rounded-rectangle drawing. It equals the height for Standard
        /// and Large, half the height for Small, and 5 for Mini.
        /// </summary>
        private int m_nButtonRadius;

        /// <summary>
        /// When true, image and text use the fixed left-to-right layout; when false, ImageAlign and
        /// TextAlign decide their positions.
        /// </summary>
        private bool m_bFixAlignment;
        /// <summary>
        /// Gives the border its own color while the button is enabled; the checked, hover and
        /// pressed colors take precedence over it.
        /// </summary>
        private bool m_bValid;
        /// <summary>
        /// Any value other than String.Empty selects the two-line layout in OnPaint.
        /// </summary>
        private string m_sSecondLineText;
        /// <summary>
        /// Shown on right-button release when set; the inherited ContextMenu property is hidden and
        /// returns null.
        /// </summary>
        private RALVONOContextMenu m_ContextMenu;

        /// <summary>
        /// The RALVONOPushButton Constructor
        /// </summary>
        public RALVONOPushButton()
        {
            // Repaint on every resize, because the rounded border depends on the full client size.
            ResizeRedraw = true;
            // Make sure we use DoubleBuffer, otherwise when making the window larger
            // you can still see the previous window size round borders...
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            // Handlers are attached before FixButtonSize is set, so the Size assignment inside
            // SetStyleSettings already passes through the resize handler. By then m_nButtonSize
            // has been assigned.
            InitializeComponent();
            BackColor = RALVONOColor.Black;
            ForeColor = RALVONOColor.White;
            // Assigning the property rather than the field runs SetStyleSettings. Standard gives
            // m_nButtonSize 130 by 20, radius 20, and a 135 by 25 control.
            FixButtonSize = ButtonSize.Standard;
            m_bMouseButtonDown = false;
            m_bMouseOver = false;
            m_bFixAlignment = true;
            m_bValid = false;
            m_sSecondLineText = String.Empty;

            // Resize the height of the button
            Size = new Size(m_nButtonSize.Width + 5, m_nButtonSize.Height + 5);
        }

        #region Private Functions
        // Initialize the tools needed

        private void InitializeComponent()
        {
            // Add the events handlers
            Resize += new System.EventHandler(this.RALVONOPushButton_Resize);
            Enter += new System.EventHandler(this.RALVONOPushButton_Enter);
            Leave += new System.EventHandler(this.RALVONOPushButton_Leave);
        }

        /// <summary>
        /// Ensure the size of the button remains static.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RALVONOPushButton_Resize(object sender, System.EventArgs e)
        {
            // Only the height is clamped: a Standard button stays 25 pixels high while the width
            // follows the caller. Setting Size here raises Resize again, but the height then
            // matches and the handler stops.
            if (Size.Height != m_nButtonSize.Height + 5)
            {
                Size = new Size(Width, m_nButtonSize.Height + 5);
            }
        }

        /// <summary>
        /// Handles the focus enter event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RALVONOPushButton_Enter(object sender, System.EventArgs e)
        {
            // Repaint so OnPaint switches between the shadow and the focus halo, which it chooses
            // by Focused.
            Invalidate();
        }

        /// <summary>
        /// Handles the focus leave event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RALVONOPushButton_Leave(object sender, System.EventArgs e)
        {
            Invalidate();
        }

        /// <summary>
        /// Take the new parent's background so the filled client rectangle blends with it. The same
        /// copy happens when the parent's color changes and when the handle is created.
        /// </summary>
        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            if (Parent != null)
            {
                BackColor = Parent.BackColor;
            }
        }

        protected override void OnParentBackColorChanged(EventArgs e)
        {
            base.OnParentBackColorChanged(e);
            if (Parent != null)
            {
                BackColor = Parent.BackColor;
            }
        }

        /// <summary>
        /// The function that draws the checkbox Button.
        /// </summary>
        /// <param name="e">
        /// Should only update the less that is in the invalidated area after an Invalidate() or Update().
        /// </param>
        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            // Painting area for the button
            Rectangle rClient = ClientRectangle;
            // Inner rectangle, 2 pixels in from the top-left and 5 smaller overall. For a 135 by
            // 25 client it is (2, 2, 130, 20), the m_nButtonSize area that every later drawing
            // step uses.
            Rectangle rSmaller = new Rectangle(rClient.X + 2, ClientRectangle.Y + 2, ClientRectangle.Width - 5, ClientRectangle.Height - 5);

            // Fill background
            Brush bBackground = new SolidBrush(BackColor);
            // The whole client area, including the margin outside the button, is first filled with
            // BackColor.
            g.FillRectangle(bBackground, ClientRectangle);
            bBackground.Dispose();

            // Set rendering quality
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;


            // Unfocused buttons get a bottom-right shadow built from a rounded path drawn in
            // BackColor. Focused ones instead get a CoralRed rounded fill 2 pixels larger, which
            // the later border covers except for a 2-pixel ring.
            if (!Focused)
            {
                System.Drawing.Drawing2D.GraphicsPath gp = Draw.OutlinedRoundedRectangle(g,
                                                                                BackColor,
                                                                                BackColor,
                                                                                rSmaller,
                                                                                new Size(m_nButtonRadius, m_nButtonRadius));
                Shadow s = new Shadow(gp, Shadow.ShadowStyle.BottomRight);
                s.Enabled = Enabled;
                s.Render(g);
                s.Dispose();
                gp.Dispose();
            }
            else
            {
                Rectangle focusrectangle = rSmaller;
                focusrectangle.Inflate(2, 2);
                Draw.FillRoundedRectangle(g,
                    RALVONOColor.CoralRed,
                    focusrectangle,
                    new Size(m_nButtonRadius + 2, m_nButtonRadius + 2));
            }

            // Set colors and pensize
            Color col_border_disabled = RALVONOColor.B05;
            // Border, inner fill and text colors for an enabled button; the branch below replaces
            // all three when the control is disabled.
            Color col_inner_disabled = RALVONOColor.L_02;
            // 'text' color'
            Color col_text_disabled;

            if (!Enabled)
            {
                col_border_disabled = RALVONOColor.B13;
                col_inner_disabled = RALVONOColor.L_13;
                col_text_disabled = RALVONOColor.T_12;
            }
            else
            {
                col_text_disabled = RALVONOColor.T_02;
            }
            // Border pen width multiplier; only a held left mouse button raises it to 2.
            float penfactor = 1.0f;

            // A valid button gets its own border color.
            if (m_bValid && Enabled)
            {
                // Later assignments win: Checked overrides Valid, and hover and press override
                // Checked. A checked button still keeps B07 under hover and press.
                col_border_disabled = RALVONOColor.B15;
            }

            // If button is down change the color
            if (CheckState == CheckState.Checked)
            {
                // Dark gray
                col_border_disabled = RALVONOColor.B07;
            }

            // If the mouse is over the button change the color
            if (m_bMouseOver)
            {
                // Light gray
                col_border_disabled = RALVONOColor.B06;
                // Reverse if checked
                if (CheckState == CheckState.Checked)
                {
                    col_border_disabled = RALVONOColor.B07;
                }
            }

            // If mouse button down change color and thickness
            if (m_bMouseButtonDown)
            {
                // Light gray
                col_border_disabled = RALVONOColor.B06;
                // Reverse if checked
                if (CheckState == CheckState.Checked)
                {
                    col_border_disabled = RALVONOColor.B07;
                }
                penfactor = 2.0f;
            }

            // Border
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            // Draws the border with the chosen color and pen factor over the inner fill, on top of
            // the shadow or focus fill drawn earlier.
            Draw.OutlinedRoundedRectangle(g,
                                          col_border_disabled,
                                          col_inner_disabled,
                                          penfactor,
                                          rSmaller,
                                          new Size(m_nButtonRadius, m_nButtonRadius));

            // Draw image if present
            if (Image != null)
            {
                // Disabled images are drawn greyed at the computed top-left corner, with the
                // current border color passed as the background.
                Rectangle rImg = GetImageRectangle(rSmaller);
                if (Enabled)
                    g.DrawImage(Image, rImg);
                else
                    ControlPaint.DrawImageDisabled(g, Image, rImg.X, rImg.Y, col_border_disabled);
            }

            // Do not draw text when the button size is in mini mode.
            if (m_RALVONOButtonStyle != ButtonSize.None && m_RALVONOButtonStyle != ButtonSize.Mini)
            {
                // Set text rendering to ClearType, to get ClearType font interpolation
                FontHelper.ApplyTextHints(g);

                // Set text format
                Font f = FontHelper.F02_Medium;
                // Text is drawn with FontHelper's fonts chosen by size style (the large one only
                // for Large), not with the Font property set in SetStyleSettings.
                if (m_RALVONOButtonStyle == ButtonSize.Large)
                {
                    f = FontHelper.F03_Large;
                }

                if (FixAlignment)
                {
                    // If there is no second line of text.
                    if (m_sSecondLineText == String.Empty)
                    {
                        // Single line in fixed mode: centered in rSmaller, or starting just after
                        // the image when one is set, as GetTextPoint computes.
                        g.DrawString(Text, f, new SolidBrush(col_text_disabled), GetTextPoint(Text, rSmaller, f));
                    }

                    // If there are 2 lines of text
                    else
                    {
                        PointF pTmp = GetTextPoint(Text, rSmaller, f);
                        SizeF sTextHeight = g.MeasureString(Text, f);

                        // Headroom is the height left after two text lines, and each line sits a
                        // third of it plus one pixel from its edge. Example: height 30 and line
                        // height 12 give headroom 6, so the first line starts at rSmaller.Y + 3
                        // and the second ends at rSmaller.Bottom - 3. Only X comes from
                        // GetTextPoint.
                        float headroom = rSmaller.Height - sTextHeight.Height * 2;

                        PointF pTmp1 = new PointF(pTmp.X, rSmaller.Y + headroom / 3 + 1);
                        PointF pTmp2 = new PointF(pTmp.X, rSmaller.Bottom - headroom / 3 - sTextHeight.Height - 1);
                        g.DrawString(Text, f, new SolidBrush(col_text_disabled), pTmp1);
                        g.DrawString(SecondTextLine, f, new SolidBrush(col_text_disabled), pTmp2);
                    }
                }
                else if (m_sSecondLineText == String.Empty)
                {
                    // Variable mode with one line: TextAlign is converted to horizontal and
                    // vertical StringAlignment, and the text is laid out in rSmaller itself,
                    // without the 5-pixel inset the other paths use.
                    StringFormat sf = new StringFormat();
                    sf.Alignment = StringHelpers.ConvertContentAlignmentToHorizontalStringAlignment(TextAlign);
                    sf.LineAlignment = StringHelpers.ConvertContentAlignmentToVerticalStringAlignment(TextAlign);
                    g.DrawString(Text, f, new SolidBrush(col_text_disabled), rSmaller, sf);
                }

                // If there are to lines of text.
                else
                {
                    SizeF s = g.MeasureString(Text, f);
                    float headroom = rSmaller.Height - s.Height * 2;

                    PointF pTmp = GetTextAlignmentPoint(Text, rSmaller, f);
                    PointF pTmp1 = new PointF(pTmp.X, rSmaller.Y + headroom / 3 + 1);
                    // Variable mode with two lines: each line takes its own X from TextAlign. The
                    // Y positions use the same headroom split as fixed mode, so the vertical part
                    // of TextAlign has no effect here.
                    PointF pTmp2 = new PointF(GetTextAlignmentPoint(SecondTextLine, rSmaller, f).X, rSmaller.Bottom - headroom / 3 - s.Height - 1);

                    g.DrawString(Text, f, new SolidBrush(col_text_disabled), pTmp1);
                    g.DrawString(SecondTextLine, f, new SolidBrush(col_text_disabled), pTmp2);
                }

                // Dispose Resource
                f.Dispose();
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // Only the left button sets the pressed state. Update paints at once, so the pressed
            // border appears without waiting for a later paint message.
            if (e.Button == MouseButtons.Left)
            {
                m_bMouseButtonDown = true;
                Invalidate();
                Update();
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            // A right-button release opens the custom menu at the cursor, in this control's
            // coordinates.
            if (e.Button == MouseButtons.Right && m_ContextMenu != null)
            {
                m_ContextMenu.Show(this, new Point(e.X, e.Y));
            }
            if (e.Button == MouseButtons.Left)
            {
                m_bMouseButtonDown = false;
                Invalidate();
                Update();
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            // We're only interested in rendering
            // if the mouse goes "in/out" the scope
            // of the button.
            if (m_bMouseOver == false)
            {
                m_bMouseOver = true;
                Invalidate();
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            if (m_bMouseOver == true)
            {
                m_bMouseOver = false;
                Invalidate();
            }
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            if (Parent != null)
            {
                BackColor = Parent.BackColor;
            }
        }

        /// <summary>
        /// Returns where the image goes inside the given rectangle after insetting it by 5 on each
        /// side. Rectangle is a struct, so Inflate changes only this copy, not the caller's.
        /// </summary>
        private Rectangle GetImageRectangle(Rectangle rClient)
        {
            rClient.Inflate(-5, -5);
            // Calculate the image icons point
            Rectangle imgRect = new Rectangle(0, 0, 0, 0);
            // Centered coordinates used by the centered cases. Image is read without a check;
            // OnPaint calls this only when Image is not null.
            int IcoX = rClient.X + ((rClient.Width - Image.Width) / 2);
            int IcoY = rClient.Y + ((rClient.Height - Image.Height) / 2);

            if (FixAlignment)
            {
                // Fixed layout places the image 5 pixels inside the inset area, vertically
                // centered; for rSmaller (2, 2, 130, 20) that is X 12. GetTextPoint starts text 3
                // pixels after this image.
                imgRect = new Rectangle(rClient.X + 5,
                                        IcoY,
                                        Image.Width,
                                        Image.Height);


                // Center the image if there are no text.
                if (m_RALVONOButtonStyle == ButtonSize.None)
                {
                    imgRect = new Rectangle(IcoX,
                                            IcoY,
                                            Image.Width,
                                            Image.Height);
                }

                // Place the image for the mini button size, which has no text.
                if (m_RALVONOButtonStyle == ButtonSize.Mini)
                {
                    // Mini undoes the inset and places the image 2 right and 1 down from rSmaller.
                    // A 23 by 21 Mini control gives rSmaller (2, 2, 18, 16) and an image at (4,
                    // 3).
                    rClient.Inflate(5, 5);
                    imgRect = new Rectangle(rClient.X + 2,
                                            rClient.Y + 1,
                                            Image.Width,
                                            Image.Height);
                }
            }

            else
            {
                // Each alignment picks a left, center or right X and a top, middle or bottom Y
                // within the inset area.
                switch (ImageAlign)
                {
                    case ContentAlignment.BottomCenter:
                        imgRect = new Rectangle(IcoX,
                                                rClient.Bottom - Image.Height,
                                                Image.Width,
                                                Image.Height);
                        break;
                    case ContentAlignment.BottomLeft:
                        imgRect = new Rectangle(rClient.X,
                                                rClient.Bottom - Image.Height,
                                                Image.Width,
                                                Image.Height);
                        break;
                    case ContentAlignment.BottomRight:
                        imgRect = new Rectangle(rClient.Right - Image.Width,
                                                rClient.Bottom - Image.Height,
                                                Image.Width,
                                                Image.Height);
                        break;
                    case ContentAlignment.MiddleCenter:
                        imgRect = new Rectangle(IcoX,
                                                IcoY,
                                                Image.Width,
                                                Image.Height);
                        break;
                    case ContentAlignment.MiddleLeft:
                        imgRect = new Rectangle(rClient.X,
                                                IcoY,
                                                Image.Width,
                                                Image.Height);
                        break;
                    case ContentAlignment.MiddleRight:
                        imgRect = new Rectangle(rClient.Right - Image.Width,
                                                IcoY,
                                                Image.Width,
                                                Image.Height);
                        break;
                    case ContentAlignment.TopCenter:
                        imgRect = new Rectangle(IcoX,
                                                rClient.Y,
                                                Image.Width,
                                                Image.Height);
                        break;
                    case ContentAlignment.TopLeft:
                        imgRect = new Rectangle(rClient.X,
                                                rClient.Y,
                                                Image.Width,
                                                Image.Height);
                        break;
                    case ContentAlignment.TopRight:
                        imgRect = new Rectangle(rClient.Right - Image.Width,
                                                rClient.Y,
                                                Image.Width,
                                                Image.Height);
                        break;
                }
            }
            return imgRect;
        }

        /// <summary>
        /// Fixed-layout text origin: centered in the rectangle inset by 5 or, with an image,
        /// starting at inset X + 5 + image width + 3, just right of where GetImageRectangle puts
        /// the image. The string is measured with a Graphics made from the control's window handle.
        /// </summary>
        private PointF GetTextPoint(string s, Rectangle rClient, Font f)
        {
            rClient.Inflate(-5, -5);
            // Calculate the text point
            PointF textPoint = new PointF(0.0f, 0.0f);
            Graphics g = System.Drawing.Graphics.FromHwnd(Handle);
            SizeF stringSize = g.MeasureString(s, f);
            g.Dispose();
            float IcoX = rClient.X + ((rClient.Width - stringSize.Width) / 2);
            float IcoY = rClient.Y + ((rClient.Height - stringSize.Height) / 2);

            if (Image != null)
            {
                IcoX = rClient.X + 5 + Image.Width + 3;
            }
            textPoint = new PointF(IcoX, IcoY);
            return textPoint;
        }

        /// <summary>
        /// Same measurement as GetTextPoint, but the origin follows TextAlign among nine positions
        /// in the inset rectangle and ignores any image.
        /// </summary>
        private PointF GetTextAlignmentPoint(string s, Rectangle rClient, Font f)
        {
            rClient.Inflate(-5, -5);
            // Calculate the text point
            PointF textPoint = new PointF(0.0f, 0.0f);
            Graphics g = Graphics.FromHwnd(Handle);
            SizeF stringSize = g.MeasureString(s, f);
            g.Dispose();
            float IcoX = rClient.X + ((rClient.Width - stringSize.Width) / 2);
            float IcoY = rClient.Y + ((rClient.Height - stringSize.Height) / 2);

            // 9 way sizing
            switch (TextAlign)
            {
                case ContentAlignment.BottomCenter:
                    textPoint = new PointF(IcoX, rClient.Bottom - stringSize.Height);
                    break;
                case ContentAlignment.BottomLeft:
                    textPoint = new PointF(rClient.X, rClient.Bottom - stringSize.Height);
                    break;
                case ContentAlignment.BottomRight:
                    textPoint = new PointF(rClient.Right - stringSize.Width, rClient.Bottom - stringSize.Height);
                    break;
                case ContentAlignment.MiddleCenter:
                    textPoint = new PointF(IcoX, IcoY);
                    break;
                case ContentAlignment.MiddleLeft:
                    textPoint = new PointF(rClient.X, IcoY);
                    break;
                case ContentAlignment.MiddleRight:
                    textPoint = new PointF(rClient.Right - stringSize.Width, IcoY);
                    break;
                case ContentAlignment.TopCenter:
                    textPoint = new PointF(IcoX, rClient.Y);
                    break;
                case ContentAlignment.TopLeft:
                    textPoint = new PointF(rClient.X, rClient.Y);
                    break;
                case ContentAlignment.TopRight:
                    textPoint = new PointF(rClient.Right - stringSize.Width, rClient.Y);
                    break;
            }

            return textPoint;
        }

        /// <summary>
        /// Sets the visual style of the button
        /// </summary>
        private void SetStyleSettings()
        {
            // Only Small, Standard, Large and Mini set size, radius and font; any other value
            // keeps the previous ones but still reapplies Size. Example: Large gives 130 by 30,
            // radius 30, a 9-point font and a 135 by 35 control.
            switch (m_RALVONOButtonStyle)
            {
                case ButtonSize.Small:
                    m_nButtonSize = new Size(m_nSmallWidth, m_nSmallHeight);
                    m_nButtonRadius = m_nSmallHeight / 2;
                    Font = FontHelper.GetUnivers57Font(8, FontStyle.Regular);
                    break;
                case ButtonSize.Standard:
                    m_nButtonSize = new Size(m_nWidth, m_nStandardHeight);
                    m_nButtonRadius = m_nStandardHeight;
                    Font = FontHelper.GetUnivers57Font(8, FontStyle.Regular);
                    break;
                case ButtonSize.Large:
                    m_nButtonSize = new Size(m_nWidth, m_nLargeHeight);
                    m_nButtonRadius = m_nLargeHeight;
                    Font = FontHelper.GetUnivers57Font(9, FontStyle.Regular);
                    break;
                case ButtonSize.Mini:
                    m_nButtonSize = new Size(m_nMiniWidth, m_nMiniHeight);
                    m_nButtonRadius = 5;
                    Font = FontHelper.GetUnivers57Font(8, FontStyle.Regular);
                    break;
            }
            // The 5-pixel margin matches what OnPaint subtracts for rSmaller and what the resize
            // handler enforces for the height.
            Size = new Size(m_nButtonSize.Width + 5, m_nButtonSize.Height + 5);
        }


        #endregion

        #region Control Attributes

        /// <summary>
        /// These read-only properties report fixed values and are hidden from the designer. They
        /// hide the base members only when the control is used through this type; a CheckBox
        /// reference still reaches the base setters.
        /// </summary>
        [Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new Appearance Appearance
        {
            get { return Appearance.Button; }
        }

        [Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        EditorBrowsable(EditorBrowsableState.Never)]
        public new Image BackgroundImage
        {
            get { return null; }
        }

        [Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        EditorBrowsable(EditorBrowsableState.Never)]
        public new ContentAlignment CheckAlign
        {
            get { return ContentAlignment.MiddleCenter; }
        }

        [Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new FlatStyle FlatStyle
        {
            get { return FlatStyle.Standard; }
        }

        [Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        EditorBrowsable(EditorBrowsableState.Never)]
        public new ContextMenu ContextMenu
        {
            get { return null; }
        }

        /// <summary>
        /// Gets or sets the buttons size style
        /// </summary>
        [Category("Behavior"),
        Description("Set the size and style of the Alrinor Button"),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
        Browsable(true)]
        public ButtonSize FixButtonSize
        {
            get
            {
                return m_RALVONOButtonStyle;
            }
            set
            {
                // The field is stored before SetStyleSettings so its switch reads the new style.
                // It then resizes the control, and Invalidate repaints with the new radius and
                // text rules.
                m_RALVONOButtonStyle = value;
                SetStyleSettings();
                Invalidate();
            }
        }

        [Category("Behavior"),
        Description("Toggle between fix and variable alignment of text and images."),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
        Browsable(true)]
        public bool FixAlignment
        {
            get
            {
                return m_bFixAlignment;
            }
            set
            {
                // Invalidate followed by Update repaints at once with the new layout; the Valid
                // and SecondTextLine setters do the same.
                m_bFixAlignment = value;
                Invalidate();
                Update();
            }
        }

        [Category("Behavior"),
        Description("Mark button as a valid button."),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
        Browsable(true)]
        public bool Valid
        {
            get
            {
                return m_bValid;
            }
            set
            {
                m_bValid = value;
                Invalidate();
                Update();
            }
        }

        [Category("Behavior"),
        Description("Define a second line of text for the button."),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
        Browsable(true)]
        public String SecondTextLine
        {
            get
            {
                return m_sSecondLineText;
            }
            set
            {
                // The value is stored as given, and OnPaint compares it with String.Empty to
                // choose one or two lines.
                m_sSecondLineText = value;
                Invalidate();
                Update();
            }
        }

        /// <summary>
        /// Gets or sets the ContextMenu associated with the control.
        /// </summary>
        [
        Category("Behavior"),
        Browsable(false),
        Description("Gets or sets the RALVONOContextMenu associated with the control."),
        DefaultValue("")
        ]
        public RALVONOContextMenu RALVONOContextMenu
        {
            // Plain accessors with no repaint; the menu is read only on right-button release.
            get { return m_ContextMenu; }

            set { m_ContextMenu = value; }
        }
        #endregion

    }
}
