/*
 * Draws a Windows Forms button entirely by hand in a fixed visual style, ignoring the appearance
 * properties the base button would otherwise use. Choosing a size class through FixButtonSize
 * fills in the stored button size, corner radius and Font, and pins the control's height to that
 * size plus 5 pixels, while the width stays free. Mouse, focus and property changes update a few
 * flags and invalidate, and OnPaint reads those flags to pick outline colour, outline width, and
 * either a focus ring or a shadow. It then places the image and one or two text lines through the
 * GetImageRectangle, GetTextPoint and GetTextAlignmentPoint helpers. The back colour follows the
 * parent's whenever the parent, the parent's colour or the handle changes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using VelmeTro.General;
using VelmeTro.Drawing;

namespace VelmeTro.GUI {
    /// <summary>
    /// RALVONO Standard Button. Replaces any external user-defined appearance settings.
    /// </summary>
    [ToolboxItem(true), ToolboxBitmap(typeof(RALVONOButton), "RALVONOButton.bmp")]
    public class RALVONOButton : System.Windows.Forms.Button {
        /// <summary>
        /// Set on mouse down and cleared on mouse up or Reset; while set, OnPaint uses the hover
        /// colour and doubles the outline width.
        /// </summary>
        private bool m_bMouseButtonDown;
        /// <summary>
        /// Hover flag; it is flipped only on enter and leave transitions, so the control repaints
        /// once per transition and not on every mouse move.
        /// </summary>
        private bool m_bMouseOver;

        /// <summary>
        /// Selected size class; SetStyleSettings derives m_nButtonSize and m_nButtonRadius from it,
        /// so these three fields must be kept in step through FixButtonSize.
        /// </summary>
        private ButtonSize m_ButtonSize = ButtonSize.Standard;
        /// <summary>
        /// Only the Height of this size is enforced afterwards (plus 5 pixels); its Width is used
        /// just once, in the constructor's initial Size.
        /// </summary>
        private Size m_nButtonSize;
        private int m_nButtonRadius;

        /// <summary>
        /// Pixel dimensions per size class: Standard and Large share the 130 width, Small is 30x30
        /// and Mini is 18x16.
        /// </summary>
        private int m_nWidth = 130;
        private int m_nSmallWidth = 30;
        private int m_nSmallHeight = 30;
        private int m_nStandardHeight = 20;
        private int m_nLargeHeight = 30;
        private int m_nMiniWidth = 18;
        private int m_nMiniHeight = 16;

        /// <summary>
        /// When true, image and text use fixed left or centred positions; when false, they follow
        /// ImageAlign and TextAlign.
        /// </summary>
        private bool m_bFixAlignment;
        /// <summary>
        /// Drawn with a distinct outline colour, but only while the button is enabled.
        /// </summary>
        private bool m_bValid;
        private RoundedCorner m_CornerType = RoundedCorner.Round;
        /// <summary>
        /// Only an empty string selects the single-line text layout in OnPaint.
        /// </summary>
        private string m_sSecondLineText;

        private RALVONOContextMenu m_ContextMenu;

        /// <summary>
        /// Default Constructor
        /// </summary>
        public RALVONOButton() {
            // ResizeRedraw repaints the whole control on every size change, which the rounded
            // outline needs because it is sized from ClientRectangle.
            ResizeRedraw = true;

            // Support our custom drawing
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);

            // Use back color from parent when possible.
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);

            // The Resize handler is attached before FixButtonSize below, so the Size that
            // SetStyleSettings sets already goes through the height clamp.
            InitializeComponent();

            BackColor = RALVONOColor.Black;
            ForeColor = RALVONOColor.White;

            // Assigning the property, not the field, runs SetStyleSettings, which fills
            // m_nButtonSize and m_nButtonRadius before they are read just below.
            FixButtonSize = ButtonSize.Standard;

            // The constructor sets FixAlignment to true through its field, so the designer-visible
            // default is fixed alignment.
            m_bMouseButtonDown = false;
            m_bMouseOver = false;
            m_bFixAlignment = true;
            m_bValid = false;
            m_sSecondLineText = string.Empty;

            // Set Window Size
            Size = new Size(m_nButtonSize.Width, m_nButtonSize.Height + 5);
        }

        /// <summary>
        /// Implements events.
        /// </summary>
        private void InitializeComponent() {
            Resize += new EventHandler(RALVONOButton_Resize);
            Enter += new EventHandler(RALVONOButton_Enter);
            Leave += new EventHandler(RALVONOButton_Leave);
        }
        /// <summary>
        /// Keeps the height locked to the size class: any resize whose height differs is forced
        /// back, e.g. Standard always ends at 20 + 5 = 25 pixels. The reassignment raises Resize
        /// again, but the height then matches, so the recursion stops after one step.
        /// </summary>
        private void RALVONOButton_Resize(object sender, System.EventArgs e) {
            if (Size.Height != m_nButtonSize.Height + 5)
                Size = new Size(Width, m_nButtonSize.Height + 5);
        }
        /// <summary>
        /// Focus changes swap the shadow for the coral focus ring in OnPaint, so both Enter and
        /// Leave must repaint.
        /// </summary>
        private void RALVONOButton_Enter(object sender, System.EventArgs e) {
            Invalidate();
        }
        private void RALVONOButton_Leave(object sender, System.EventArgs e) {
            Invalidate();
        }

        /// <summary>
        /// BackColor is copied from the parent here, on the parent's colour change and on handle
        /// creation, so the corner areas outside the rounded outline blend with whatever surface
        /// holds the button.
        /// </summary>
        protected override void OnParentChanged(EventArgs e) {
            base.OnParentChanged(e);

            if (Parent != null) {
                BackColor = Parent.BackColor;
            }
        }

        protected override void OnParentBackColorChanged(EventArgs e) {
            base.OnParentBackColorChanged(e);

            if (Parent != null) {
                BackColor = Parent.BackColor;
            }
        }

        /// <summary>
        /// Draws the button.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e) {
            // Example geometry for a Standard button with a 130x25 client area: r1 is (2, 2, 125,
            // 20), leaving room on the right and bottom for the shadow, and the text helpers
            // shrink it by 5 more to (7, 7, 115, 10).
            RALVONOColor color = new RALVONOColor(Enabled);

            Graphics g = e.Graphics;

            // Draw parent's background
            Rectangle r = ClientRectangle;
            Rectangle r1 = new Rectangle(r.X + 2, ClientRectangle.Y + 2, ClientRectangle.Width - 5, ClientRectangle.Height - 5);

            // The full client area is filled with the back colour first, because the control
            // paints all of itself and the rounded corners would otherwise show stale pixels.
            Brush brush = new SolidBrush(BackColor);
            g.FillRectangle(brush, ClientRectangle);

            brush.Dispose();

            g.SmoothingMode = SmoothingMode.AntiAlias;

            // Draw shadow
            if (!Focused) {
                // The outline is drawn in the back colour, so only its path is of use: it gives
                // the Shadow the button's rounded shape to cast from the bottom right.
                GraphicsPath polySH = Draw.OutlinedSpecialRoundedRect(g, BackColor, BackColor, r1, new Size(m_nButtonRadius, m_nButtonRadius), m_CornerType);
                Shadow shadow = new Shadow(polySH, Shadow.ShadowStyle.BottomRight);

                shadow.Enabled = Enabled;
                shadow.Render(g);
                shadow.Dispose();

                polySH.Dispose();
            }

            // Draw focus
            if (Focused) {
                // The ring is r1 grown by 2 pixels on every side, with radius + 2, so the outline
                // drawn later covers it except for a 2-pixel coral border.
                Rectangle rectangle = r1;

                rectangle.Inflate(2, 2);
                Draw.SpecialFillRoundedRect(g, RALVONOColor.CoralRed, rectangle, new Size(m_nButtonRadius + 2, m_nButtonRadius + 2), m_CornerType);
            }

            // Control Colours
            Color color1 = RALVONOColor.B05;
            // Colour precedence follows the assignment order: the disabled palette first, then
            // Valid, then hover, then pressed. Hover and pressed therefore override the Valid
            // colour, and a pressed button also gets a 2-pixel outline.
            Color color2 = RALVONOColor.L_02;
            Color color3 = RALVONOColor.T_02;

            if (!Enabled) {
                color1 = RALVONOColor.B13;
                color2 = RALVONOColor.L_13;
                color3 = RALVONOColor.T_12;
            }

            float width = 1f;

            if (m_bValid && Enabled)
                color1 = RALVONOColor.B15;

            if (m_bMouseOver)
                color1 = RALVONOColor.B06;

            if (m_bMouseButtonDown) {
                color1 = RALVONOColor.B06;
                width = 2f;
            }

            g.SmoothingMode = SmoothingMode.AntiAlias;
            Draw.OutlinedSpecialRoundedRect(g, color1, color2, width, r1, new Size(m_nButtonRadius, m_nButtonRadius), m_CornerType);

            // With FixAlignment, a Standard button with a 16-pixel-wide image puts the image at x
            // = 12 (r1.X 2, inset 5, then 5 more), and GetTextPoint starts the text at 12 + 16 + 3
            // = 31.
            if (Image != null) {
                Rectangle imageRect = GetImageRectangle(r1);

                if (Enabled) {
                    g.DrawImage(Image, imageRect);
                } else {
                    ControlPaint.DrawImageDisabled(g, Image, imageRect.X, imageRect.Y, color1);
                }
            }

            // Small and Mini buttons that have an image show only the image. Any other size, or
            // any button with no image, gets its text drawn.
            if ((m_ButtonSize != ButtonSize.Small && m_ButtonSize != ButtonSize.Mini) || Image == null) {
                FontHelper.ApplyTextHints(g);

                Font font = FontHelper.F02_Medium;

                if (m_ButtonSize == ButtonSize.Large)
                    font = FontHelper.F03_Large;

                if (FixAlignment) {
                    // Fixed mode: text is vertically centred in r1 inset by 5, and horizontally
                    // centred or placed right of the image by GetTextPoint.
                    if (m_sSecondLineText == string.Empty)
                        g.DrawString(Text, font, new SolidBrush(color3), GetTextPoint(Text, r1, font));
                    else {
                        // Two lines split the leftover height into thirds. Example: r1 height 20
                        // and text height 13 give fDiff = -6. The top line starts at 2 - 2 + 1 = 1
                        // and the bottom one at 22 + 2 - 13 - 1 = 10, so the two lines overlap
                        // slightly. Only the X of GetTextPoint is kept.
                        PointF pTextStart = GetTextPoint(Text, r1, font);
                        SizeF sSize = g.MeasureString(Text, font);
                        float fDiff = r1.Height - sSize.Height * 2;
                        PointF pTextTopStart = new PointF(pTextStart.X, r1.Y + fDiff / 3 + 1);
                        PointF pTextBotStart = new PointF(pTextStart.X, r1.Bottom - fDiff / 3 - sSize.Height - 1);

                        g.DrawString(Text, font, new SolidBrush(color3), pTextTopStart);
                        g.DrawString(SecondTextLine, font, new SolidBrush(color3), pTextBotStart);
                    }
                } else {
                    // Single-line variable mode maps TextAlign to a StringFormat and draws into r1
                    // itself, without the extra 5-pixel inset that the point helpers apply.
                    if (m_sSecondLineText == string.Empty) {
                        StringFormat stringFormat = new StringFormat();

                        stringFormat.Alignment = StringHelpers.ConvertContentAlignmentToHorizontalStringAlignment(TextAlign);
                        stringFormat.LineAlignment = StringHelpers.ConvertContentAlignmentToVerticalStringAlignment(TextAlign);
                        g.DrawString(Text, font, new SolidBrush(color3), r1, stringFormat);
                    } else {
                        // Each line gets its own horizontal position from its own measured width,
                        // while both vertical positions reuse the first line's height in the same
                        // thirds formula as fixed mode.
                        SizeF sSize = g.MeasureString(Text, font);
                        float fDiff = r1.Height - sSize.Height * 2;
                        PointF pTextTopStart = GetTextAlignmentPoint(Text, r1, font);

                        pTextTopStart = new PointF(pTextTopStart.X, r1.Y + fDiff / 3 + 1);

                        PointF pTextBotStart = GetTextAlignmentPoint(SecondTextLine, r1, font);

                        pTextBotStart = new PointF(pTextBotStart.X, r1.Bottom - fDiff / 3 - sSize.Height - 1);
                        g.DrawString(Text, font, new SolidBrush(color3), pTextTopStart);
                        g.DrawString(SecondTextLine, font, new SolidBrush(color3), pTextBotStart);
                    }
                }

                font.Dispose();
            }
        }

        /// <summary>
        /// Handles mouse events.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e) {
            // The base call comes after the flag is set, so any repaint the base button triggers
            // already sees the pressed state.
            m_bMouseButtonDown = true;
            base.OnMouseDown(e);
        }
        protected override void OnMouseUp(MouseEventArgs e) {
            // The flag is cleared before the base call, so the click raised during mouse up sees
            // the released state.
            m_bMouseButtonDown = false;
            base.OnMouseUp(e);
            // Opens the button's own RALVONOContextMenu at the cursor. The inherited ContextMenu
            // property always returns null, so nothing else is shown on right-click.
            if (e.Button == System.Windows.Forms.MouseButtons.Right && m_ContextMenu != null) {
                m_ContextMenu.Show(this, new Point(e.X, e.Y));
            }
        }
        protected override void OnMouseMove(MouseEventArgs e) {
            base.OnMouseMove(e);

            // Entering the control shows up as the first move event; only that transition sets the
            // flag and repaints.
            if (!m_bMouseOver) {
                m_bMouseOver = true;
                Invalidate();
            }
        }
        protected override void OnMouseLeave(EventArgs e) {
            base.OnMouseLeave(e);

            if (m_bMouseOver) {
                m_bMouseOver = false;
                Invalidate();
            }
        }

        /// <summary>
        /// At handle creation the parent may already exist without a change event having fired, so
        /// the colour is synced here too.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e) {
            base.OnHandleCreated(e);

            if (Parent != null) {
                BackColor = Parent.BackColor;
            }
        }

        /// <summary>
        /// Resets the button.
        /// </summary>
        public void Reset() {
            // Clears the stuck hover and pressed states, for example after a dialog opened by the
            // click took the mouse away, and Refresh repaints at once instead of waiting for the
            // message loop.
            m_bMouseOver = false;
            m_bMouseButtonDown = false;
            Refresh();
        }

        /// <summary>
        /// Gets the image rectangle based on ImageAlign settings.
        /// </summary>
        private Rectangle GetImageRectangle(Rectangle rClient) {
            // The 5-pixel inset is applied to this local copy only; the caller's rectangle is
            // passed by value and left unchanged.
            rClient.Inflate(-5, -5);

            Rectangle imgRect = new Rectangle(0, 0, 0, 0);
            int iCenterX = rClient.X + (rClient.Width - Image.Width) / 2;
            int iCenterY = rClient.Y + (rClient.Height - Image.Height) / 2;

            // Fixed mode ignores ImageAlign: it places the image at the left, 5 pixels further in
            // and vertically centred; Small centres it both ways; Mini undoes the inset and pins
            // it to r1's top left, offset by (2, 1).
            if (FixAlignment) {
                imgRect = new Rectangle(rClient.X + 5, iCenterY, Image.Width, Image.Height);

                if (m_ButtonSize == ButtonSize.Small)
                    imgRect = new Rectangle(iCenterX, iCenterY, Image.Width, Image.Height);

                if (m_ButtonSize == ButtonSize.Mini) {
                    rClient.Inflate(5, 5);
                    imgRect = new Rectangle(rClient.X + 2, rClient.Y + 1, Image.Width, Image.Height);
                }
            } else {
                // ImageAlign values not matched by a case leave the empty rectangle from above, so
                // nothing visible is drawn.
                switch (ImageAlign) {
                    case ContentAlignment.BottomCenter:
                        imgRect = new Rectangle(iCenterX, rClient.Bottom - Image.Height, Image.Width, Image.Height);

                        break;
                    case ContentAlignment.BottomLeft:
                        imgRect = new Rectangle(rClient.X, rClient.Bottom - Image.Height, Image.Width, Image.Height);

                        break;
                    case ContentAlignment.BottomRight:
                        imgRect = new Rectangle(rClient.Right - Image.Width, rClient.Bottom - Image.Height, Image.Width, Image.Height);

                        break;
                    case ContentAlignment.MiddleCenter:
                        imgRect = new Rectangle(iCenterX, iCenterY, Image.Width, Image.Height);

                        break;
                    case ContentAlignment.MiddleLeft:
                        imgRect = new Rectangle(rClient.X, iCenterY, Image.Width, Image.Height);

                        break;
                    case ContentAlignment.MiddleRight:
                        imgRect = new Rectangle(rClient.Right - Image.Width, iCenterY, Image.Width, Image.Height);

                        break;
                    case ContentAlignment.TopCenter:
                        imgRect = new Rectangle(iCenterX, rClient.Y, Image.Width, Image.Height);

                        break;
                    case ContentAlignment.TopLeft:
                        imgRect = new Rectangle(rClient.X, rClient.Y, Image.Width, Image.Height);

                        break;
                    case ContentAlignment.TopRight:
                        imgRect = new Rectangle(rClient.Right - Image.Width, rClient.Y, Image.Width, Image.Height);

                        break;
                }
            }

            return imgRect;
        }

        /// <summary>
        /// Gets the text start point when using fix aligment mode.
        /// </summary>
        private PointF GetTextPoint(string s, Rectangle rClient, Font f) {
            rClient.Inflate(-5, -5);

            PointF p = new PointF(0, 0);
            // Measures through a Graphics made from the window handle, separate from the paint
            // Graphics, and disposes it right away. Reading Handle creates the window if it does
            // not exist yet.
            Graphics g = Graphics.FromHwnd(Handle);
            SizeF sSize = g.MeasureString(s, f);
            g.Dispose();
            float fCenterX = rClient.X + (rClient.Width - sSize.Width) / 2;
            float fCenterY = rClient.Y + (rClient.Height - sSize.Height) / 2;

            // With an image, the text starts 3 pixels right of where GetImageRectangle puts the
            // image in fixed mode. This holds for every size class, though Mini places its image
            // differently.
            if (Image != null) {
                fCenterX = rClient.X + 5 + Image.Width + 3;
            }

            p = new PointF(fCenterX, fCenterY);
            return p;
        }

        /// <summary>
        /// Returns the aligment-based start point of the string.
        /// </summary>
        private PointF GetTextAlignmentPoint(string s, Rectangle rClient, Font f) {

            // Same 5-pixel inset and measuring as GetTextPoint, but the image is ignored, so in
            // this mode text and image may overlap.
            rClient.Inflate(-5, -5);

            PointF aPoint = new PointF(0, 0);
            Graphics g = Graphics.FromHwnd(Handle);
            SizeF size = g.MeasureString(s, f);
            g.Dispose();
            float centerX = rClient.X + (rClient.Width - size.Width) / 2;
            float centerY = rClient.Y + (rClient.Height - size.Height) / 2;
            // Gives the top-left point of the measured string for each TextAlign. Callers in
            // OnPaint keep only the X for two-line text, and TextAlign values not matched by a
            // case yield (0, 0).
            switch (TextAlign) {
                case ContentAlignment.BottomCenter:
                    aPoint = new PointF(centerX, rClient.Bottom - size.Height);

                    break;
                case ContentAlignment.BottomLeft:
                    aPoint = new PointF(rClient.X, rClient.Bottom - size.Height);

                    break;
                case ContentAlignment.BottomRight:
                    aPoint = new PointF(rClient.Right - size.Width, rClient.Bottom - size.Height);

                    break;
                case ContentAlignment.MiddleCenter:
                    aPoint = new PointF(centerX, centerY);

                    break;
                case ContentAlignment.MiddleLeft:
                    aPoint = new PointF(rClient.X, centerY);

                    break;
                case ContentAlignment.MiddleRight:
                    aPoint = new PointF(rClient.Right - size.Width, centerY);

                    break;
                case ContentAlignment.TopCenter:
                    aPoint = new PointF(centerX, (float)rClient.Y);

                    break;
                case ContentAlignment.TopLeft:
                    aPoint = new PointF(rClient.X, (float)rClient.Y);

                    break;
                case ContentAlignment.TopRight:
                    aPoint = new PointF(rClient.Right - size.Width, (float)rClient.Y);

                    break;
            }

            return aPoint;
        }

        /// <summary>
        /// Adjust button styles.
        /// </summary>
        private void SetStyleSettings() {
            // The radius equals the full height for Standard (20) and Large (30), half the height
            // for Small (15), and a fixed 5 for Mini. OnPaint draws text with FontHelper fonts
            // rather than this Font.
            switch (m_ButtonSize) {
                    // Set the button width/height/radius to defined values
                case ButtonSize.Small:
                    // Small is square, 30 by 30, and is meant for an image alone, since OnPaint
                    // skips its text when an image is set.
                    m_nButtonSize = new Size(m_nSmallWidth, m_nSmallHeight);
                    m_nButtonRadius = m_nSmallHeight / 2;
                    Font = FontHelper.GetUnivers57Font(8.0f, FontStyle.Regular);
                    break;
                case ButtonSize.Standard:
                    m_nButtonSize = new Size(m_nWidth, m_nStandardHeight);
                    m_nButtonRadius = m_nStandardHeight;
                    Font = FontHelper.GetUnivers57Font(8.0f, FontStyle.Regular);
                    break;
                case ButtonSize.Large:
                    m_nButtonSize = new Size(m_nWidth, m_nLargeHeight);
                    m_nButtonRadius = m_nLargeHeight;
                    Font = FontHelper.GetUnivers57Font(10.0f, FontStyle.Regular);
                    break;
                case ButtonSize.Mini:
                    m_nButtonSize = new Size(m_nMiniWidth, m_nMiniHeight);
                    m_nButtonRadius = 5;
                    Font = FontHelper.GetUnivers57Font(8.0f, FontStyle.Regular);
                    break;
            }

            // Fix button height constant - width taken from design time
            Size = new Size(Width, m_nButtonSize.Height + 5);
        }


        /// <summary>
        /// Hides all background property from Designer window.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        public new System.Drawing.Image BackgroundImage {
            // Hidden with new and given no setter, so code typed as this class cannot assign a
            // background image. A reference typed as the base Button still reaches the base
            // property.
            get {
                return null;
            }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public new FlatStyle FlatStyle {
            // Always reports Standard through this type, since OnPaint draws every part of the
            // button itself.
            get {
                return FlatStyle.Standard;
            }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public new ContextMenu ContextMenu {
            // Always null through this type; right-click menus go through the RALVONOContextMenu
            // property instead.
            get {
                return null;
            }
        }
        /// <summary>
        /// Gets/Sets the button size. Setting it to its client size causes the
        /// adjustment to defined button sizes.
        /// <seealso cref="VelmeTro.GUI.ButtonSize"/>
        /// </summary>
        [Category("Behavior"), Browsable(true), Description("Set the size and style of the Alrinor Button"), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public ButtonSize FixButtonSize {
            get {
                return m_ButtonSize;
            }
            // Any assignment, including the same value again, recomputes size, radius and Font and
            // re-clamps the height; the current width is kept.
            set {
                m_ButtonSize = value;

                SetStyleSettings();
                Invalidate();
            }
        }

        /// <summary>
        /// Mark button as a valid button.
        /// </summary>
        [Category("Behavior"), Browsable(true), Description("Mark button as a valid button."), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool Valid {
            get {
                return m_bValid;
            }
            set {
                // Invalidate followed by Update repaints at once instead of waiting for the next
                // paint message; the other appearance setters below do the same.
                m_bValid = value;
                Invalidate(); Update();
            }
        }

        /// <summary>
        /// Define a second label text.
        /// </summary>
        [Category("Behavior"), Browsable(true), Description("Define a second line of text for the button."), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public String SecondTextLine {
            get {
                return m_sSecondLineText;
            }
            set {
                // Setting the text to null does not count as empty here, so OnPaint takes the
                // two-line path.
                m_sSecondLineText = value;
                Invalidate(); Update();

            }
        }
        /// <summary>
        /// Fix alignment when using small, large or mini sized buttons.
        /// </summary>
        [Category("Behavior"), Browsable(true), Description("Toggle between fix and variable alignment of text and images."), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool FixAlignment {
            get {
                return m_bFixAlignment;
            }
            set {
                // Switches image and text placement between the fixed positions and the ImageAlign
                // and TextAlign-based positions.
                m_bFixAlignment = value;
                Invalidate(); Update();

            }
        }
        /// <summary>
        /// Corner style handed to the Draw helpers for the shadow, focus ring and outline, so all
        /// three keep the same shape.
        /// </summary>
        public RoundedCorner CornerType {
            get {
                return m_CornerType;
            }
            set {
                m_CornerType = value;
                Invalidate(); Update();
            }
        }

        [Category("Behavior"), DefaultValue(""), Browsable(false), Description("Gets or sets the RALVONOContextMenu associated with the control.")]
        public RALVONOContextMenu RALVONOContextMenu {
            // OnMouseUp shows this menu at the cursor when the right button is released; with
            // null, right-clicks show nothing.
            get {
                return m_ContextMenu;
            }
            set {
                m_ContextMenu = value;
            }
        }
    }
}
