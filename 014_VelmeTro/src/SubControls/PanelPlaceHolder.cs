using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;


using VelmeTro.Drawing;
using VelmeTro.GUI;
using VelmeTro.General;
using System.ComponentModel;

namespace VelmeTro.SubControls
{
    /// <summary>
    /// Class to place holder for a control panel
    /// </summary>
    [ToolboxItem(false)]
    public class PanelPlaceHolder : RALVONOControlPanel
    {
        /// <summary>
        /// Set and read only through IsDockable; nothing else in this class uses it.
        /// </summary>
        private bool m_bIsDockable;

        /// <summary>
        /// Constructor to create panelplaceholder
        /// </summary>
        /// <param name="ID">Control panel ID</param>
        public PanelPlaceHolder(long ID)
        {
            // The inherited fields are set directly, so no property side effects of
            // RALVONOControlPanel run during construction.
            m_nID = ID;

            // Standard Properties
            ResizeRedraw = true;
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            // Lets the control accept a transparent BackColor.
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);

            // OnPaint fills the panel body with this color.
            BackColor = RALVONOColor.B04;
            // OnPaint fills the whole client area with this first, so the areas outside the
            // rounded corners show it.
            m_TransparentColor = Color.Transparent;
            m_CaptionHeight = 20;
            // With the 20-pixel caption, the small height is 24.
            m_SmallHeight = m_CaptionHeight + 4;
            // Used as the corner size in OnPaint; half of it, 10, becomes the left inset of the
            // caption text.
            m_nRadius = 20;
            m_Text = "";
            m_PanelState = ControlPanelState.Expanded;
            // Makes OnPaint take the NonCollapsible branch, where CornerType chooses the shape.
            m_PanelStyle = ControlPanelStyle.NonCollapsible;
            // Replaced with the real caption region on each paint.
            m_CaptionRegion = new Region();
            m_ToggleRect = new Rectangle(0, 0, 0, 0);
            m_bAnimation = true;
            m_nSteps = 3;
            CaptionLine = true;
            CornerType = RoundedCorner.Round;

            m_bFloating = false;
            m_bIsFloating = false;

            // The caption text is drawn with FontHelper.F02_Medium, not with this font.
            Font = FontHelper.GetUnivers57Font(8, FontStyle.Regular);
        }

        /// <summary>
        /// Overridden Drawing Routine with Own colors
        /// </summary>
        /// <param name="e">Paint Event</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            new RALVONOColor(Enabled);

            Graphics G;
            Brush brush;
            Rectangle myClientRectangle = ClientRectangle;

            G = e.Graphics;
            // m_CaptionRegion holds the captionbar area 
            GraphicsPath path = Regions.PathOfSpecialRoundedRect(new
                Rectangle(myClientRectangle.X, myClientRectangle.Y,
                myClientRectangle.Width - 1, m_CaptionHeight), new Size(m_nRadius,
                m_nRadius), RoundedCorner.Top);
            // The caption region spans the width minus one and the caption height, with only the
            // top corners rounded.
            m_CaptionRegion = new Region(path);

            brush = new SolidBrush(m_TransparentColor);

            // Fills the whole surface with the transparent color before the shape is drawn over
            // it.
            G.FillRectangle(brush, myClientRectangle);  //drawing surface mashed in transparent color
            Color cColor = BackColor;
            Color cPlaceholder = RALVONOColor.T_09;

            G.SmoothingMode = SmoothingMode.AntiAlias;
            int nShadowSize = m_nRadius / 2;

            // When collapsed, the caption is drawn with round top corners, then the body with
            // 4-pixel bottom corners starting at m_CaptionHeight - 3.
            if (m_PanelStyle == ControlPanelStyle.Collapsible)
            {
                if (m_PanelState == ControlPanelState.Expanded)
                {
                    Draw.FillRoundedRectangle(
                                G,
                                cColor,
                                new Rectangle(myClientRectangle.X, myClientRectangle.Y, myClientRectangle.Width-1,
                                            myClientRectangle.Height-1),
                                new Size(m_nRadius, m_nRadius));
                }
                else
                {
                    Draw.SpecialFillRoundedRect(
                                    G,
                                    cColor,
                                    new Rectangle(myClientRectangle.X, myClientRectangle.Y, myClientRectangle.Width-1, m_CaptionHeight),
                                    new Size(m_nRadius, m_nRadius),
                                   RoundedCorner.Top);
                    // The body starts at y = 17, inside the caption, so the two shapes overlap
                    // with no gap between them. At a height of 100 the body is 82 high and ends at
                    // y = 99.
                    Draw.SpecialFillRoundedRect(
                                            G,
                                            cColor,
                                            new Rectangle(myClientRectangle.X, m_CaptionHeight - 3, myClientRectangle.Width-1,
                                            myClientRectangle.Height - m_CaptionHeight + 2),
                                            new Size(4, 4),
                                           RoundedCorner.Bottom);
                }
            }
            else if (m_PanelStyle == ControlPanelStyle.NonCollapsible)
            {
                // Round fills all four corners; Rectangle uses a plain fill; any other value is
                // passed on so SpecialFillRoundedRect rounds only the corners it names.
                if (CornerType == RoundedCorner.Round)
                {
                    Draw.FillRoundedRectangle(G,
                                                            cColor,
                                                            new Rectangle(myClientRectangle.X, myClientRectangle.Y, myClientRectangle.Width-1,
                                                            myClientRectangle.Height-1),
                                                            new Size(m_nRadius, m_nRadius));
                }
                else if (CornerType == RoundedCorner.Rectangle)
                {
                    brush = new SolidBrush(cColor);
                    G.FillRectangle(brush, new Rectangle(myClientRectangle.X, myClientRectangle.Y, myClientRectangle.Width - 1, myClientRectangle.Height - 1));
                    brush.Dispose();
                }
                else
                {
                   Draw.SpecialFillRoundedRect(G,
                                                             cColor,
                                                            new Rectangle(myClientRectangle.X, myClientRectangle.Y, myClientRectangle.Width-1,
                                                            myClientRectangle.Height-1),
                                                            new Size(m_nRadius, m_nRadius),
                                                            CornerType);
                }
            }

            //	draw placeholder symbol
            Image img = ResourceObjects.Instance.PlaceHolder;
            RectangleF myRect = m_CaptionRegion.GetBounds(G);
            // The image's right edge sits 7 pixels left of the caption's right edge, 5 pixels
            // down. At a width of 200 with a 16-pixel image, that is x = 199 - 16 - 7 = 176.
            G.DrawImage(img, myRect.Right - img.Width - 7, myRect.Y + 5);

            //	draw text
            Rectangle rect = new Rectangle(myClientRectangle.X + nShadowSize, myClientRectangle.Y,
                             myClientRectangle.Width - m_nRadius, m_CaptionHeight);
           
            // The text color is taken from the fixed palette, not from ForeColor.
            brush = new SolidBrush(cPlaceholder);
           
            StringFormat sf = new StringFormat();
            // Text is centred vertically in the caption and aligned to the left.
            sf.LineAlignment = StringAlignment.Center;
            sf.Alignment = StringAlignment.Near;
            FontHelper.ApplyTextHints(G);

            using (Font captionfont = FontHelper.F02_Medium)
            {
                // The text box starts 10 pixels in and is Width - 20 wide and 20 high, so the text
                // fits inside the rounded corners.
                G.DrawString(this.Text, captionfont, brush, rect, sf);
            }
        }


        /// <summary>
        /// Property to control dockable behaviour of placeholder
        /// </summary>
        public bool IsDockable
        {
            get
            {
                return m_bIsDockable;
            }
            set
            {
                m_bIsDockable = value;
            }
        }


        /// <summary>
        /// Overridden ExtendedHeight property from RALVONOControlPanel
        /// </summary>
        public override int ExtendedHeight
        {
            get
            {
                return m_ExtendedHeight;
            }
            // The setter only stores the value; nothing in this class resizes or repaints the
            // panel when it changes.
            set
            {
                m_ExtendedHeight = value;
            }
        }


        
    }
}
