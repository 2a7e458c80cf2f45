/*
 * Draws a radio button by hand: an 18-pixel circle with a shadow or focus halo, a fill color that
 * changes for checked, hover and pressed states, a centered dot when checked, and the text to its
 * right. The resize handler keeps the height at the circle plus 5, and BackColor follows the
 * parent. Mouse handlers keep hover and pressed flags that OnPaint reads, and a right-button
 * release shows an optional custom menu.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using VelmeTro.General;
using VelmeTro.Drawing;

namespace VelmeTro.GUI
{
    /// <summary>
    /// Summary description for RALVONORadioButton.
    /// </summary>
    [ToolboxItem(true),
    ToolboxBitmap(typeof(RALVONORadioButton), "RALVONORadioButton.bmp")]

    public class RALVONORadioButton : RadioButton
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Circle diameter; it sets the fixed control height of 23 and the offset where the text
        /// starts.
        /// </summary>
        private int m_nCircle = 18;
        /// <summary>
        /// Set while the left mouse button is held; OnPaint then thickens the outline to 2 pixels.
        /// </summary>
        private bool m_bMouseButtonDown;
        /// <summary>
        /// True from the first mouse move inside the control until the mouse leaves, so
        /// invalidation happens only on that transition.
        /// </summary>
        private bool m_bMouseOver;

        /// <summary>
        /// Shown on right-button release when set; the inherited ContextMenu property is hidden and
        /// returns null.
        /// </summary>
        private RALVONOContextMenu m_ContextMenu;

        public RALVONORadioButton()
        {
            ResizeRedraw = true;
            // Make sure we use DoubleBuffer, otherwise when making the window larger
            // you can still see the previous window size round borders...
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            InitializeComponent();
            // Starts transparent and is replaced by the parent's BackColor once the control is
            // parented or its handle is created.
            BackColor = Color.Transparent;
            ForeColor = Color.Black;
            Font = FontHelper.GetUnivers57Font(8, FontStyle.Regular);
            m_bMouseButtonDown = false;
            m_bMouseOver = false;
            // Only the height is fixed here, at 18 + 5 = 23 pixels; the width keeps its current
            // value.
            Size = new Size(Size.Width, m_nCircle + 5);
        }


        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Releases the designer container when one exists, then lets the base class dispose.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Private Functions
        // Initialize the tools needed

        private void InitializeComponent()
        {
            // Add the events handlers
            Resize += new System.EventHandler(this.RALVONORadioButton_Resize);
            Enter += new System.EventHandler(this.RALVONORadioButton_Enter);
            Leave += new System.EventHandler(this.RALVONORadioButton_Leave);
        }

        private void RALVONORadioButton_Resize(object sender, System.EventArgs e)
        {
            Size s = Size;
            // Keeps the height at 23 whatever the caller sets. Reassigning Size raises Resize
            // again, which then finds the height matching and stops.
            if (s.Height != m_nCircle + 5)
            {
                Size = new Size(Size.Width, m_nCircle + 5);
            }
        }

        /// <summary>
        /// Handles the focus enter event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RALVONORadioButton_Enter(object sender, System.EventArgs e)
        {
            // Repaint so OnPaint switches between the shadow and the focus halo.
            Invalidate();
        }

        /// <summary>
        /// Handles the focus leave event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RALVONORadioButton_Leave(object sender, System.EventArgs e)
        {
            Invalidate();
        }

        /// <summary>
        /// Copy the parent's background so the filled client area blends in.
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

        protected override void OnPaint(PaintEventArgs e)
        {
            // RALVONOColor is created with the enabled state, so the colours it returns can differ
            // between enabled and disabled buttons.
            RALVONOColor ColorSelector = new RALVONOColor(Enabled);
            Graphics g = e.Graphics;
            // Painting area for the button
            Rectangle rClient = ClientRectangle;
            // The circle's bounding box: 18 by 18 at (2, 2), independent of the client size.
            Rectangle rSmaller = new Rectangle(rClient.X + 2, ClientRectangle.Y + 2, m_nCircle, m_nCircle);

            // Fill background
            Brush bBackground = new SolidBrush(BackColor);
            g.FillRectangle(bBackground, ClientRectangle);

            // Set rendering quality
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

            // Unfocused buttons get a shadow under the circle. Focused ones get a CoralRed circle
            // 2 pixels larger behind it, which leaves a 2-pixel ring after the fill below.
            if (!this.Focused)
            {
                System.Drawing.Drawing2D.GraphicsPath gp = new System.Drawing.Drawing2D.GraphicsPath();
                gp.AddEllipse(rSmaller);
                Shadow s = new Shadow(gp, Shadow.ShadowStyle.BottomRight);
                s.Enabled = Enabled;
                s.Render(g);
                s.Dispose();
            }
            else
            {
                Rectangle focusrectangle = rSmaller;
                focusrectangle.Inflate(2, 2);
                Brush b = new SolidBrush(RALVONOColor.CoralRed);
                g.FillEllipse(b, focusrectangle);
            }

            // Set colors
            Color color_fill = ColorSelector.GetBlackBlue();
            // If selected
            if (this.Checked)
            {
                // Unchecked fill comes from the selector's black-blue and checked from its coral
                // red. Hover and press then override both with fixed RALVONOColor fields that do
                // not go through ColorSelector.
                color_fill = ColorSelector.GetCoralRed();
            }
            // Unselected border color (White)
            Color color_border_selected = ColorSelector.GetWhite();
            // 'text' color'
            Color color_text_disabled = ColorSelector.GetColor(ForeColor);
            // pensize
            float penfactor = 1.0f;

            // If the mouse is over the button change the color
            if (m_bMouseOver)
            {
                color_fill = RALVONOColor.RedBrown;
                if (Checked)
                {
                    color_fill = RALVONOColor.Vermillion;
                }
            }

            // If mouse button down change color
            if (m_bMouseButtonDown)
            {
                color_fill = RALVONOColor.RedBrown;
                if (Checked)
                {
                    color_fill = RALVONOColor.Vermillion;
                }
                // Only a held left button thickens the white outline to 2 pixels; the fill matches
                // the hover colors.
                penfactor = 2.0f;
            }

            // Border
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            Brush b1 = new SolidBrush(color_fill);
            g.FillEllipse(b1, rSmaller);

            Pen p2 = new Pen(color_border_selected, penfactor);
            g.DrawEllipse(p2, rSmaller);

            if (Checked)
            {
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                Brush b3 = new SolidBrush(color_border_selected);
                // The inner dot is 7 pixels wide at offset 5.5, so its center lies 5.5 + 3.5 = 9
                // pixels in, the middle of the 18-pixel circle.
                g.FillEllipse(b3, rSmaller.X + 5.5f, rSmaller.Y + 5.5f, 7.0f, 7.0f);
            }
            // Go configure the text and draw it
            Brush bText = new SolidBrush(color_text_disabled);
            // Text starts 10 pixels after the circle, 28 from the left, takes the rest of the
            // width, and is vertically centered and left-aligned.
            RectangleF rTextArea = new RectangleF(ClientRectangle.X + (float)m_nCircle + 10, ClientRectangle.Y, ClientRectangle.Width - (m_nCircle + 10), ClientRectangle.Height);
            StringFormat sf1 = new StringFormat();
            sf1.LineAlignment = StringAlignment.Center;
            sf1.Alignment = StringAlignment.Near;
            FontHelper.ApplyTextHints(g);
            // Text uses FontHelper's medium font, not the Font set in the constructor.
            using (Font f = FontHelper.F02_Medium)
            {
                g.DrawString(Text, f, bText, rTextArea, sf1);
            }
        }


        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // Only the left button sets the pressed state; Update repaints at once.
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
            // A right-button release opens the custom menu at the cursor, in control coordinates.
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
        #endregion

        #region Control Attributes
        /// <summary>
        /// These read-only properties report fixed values and are hidden from the designer. They
        /// hide the base members only when the control is used through this type.
        /// </summary>
        [Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new Appearance Appearance
        {
            get { return Appearance.Normal; }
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
