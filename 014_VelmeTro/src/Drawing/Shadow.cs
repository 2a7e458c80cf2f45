/*
 * Draws a two-tone offset shadow for a GraphicsPath. CreateShadowPaths clones the path twice,
 * moving the light copy 2 pixels and the dark copy 1 pixel toward the chosen corner. Render fills
 * the light copy first and the dark copy over it, so the dark band sits nearest the shape. Drawing
 * happens only while both the instance Enabled flag and the static SystemEnabled switch are true;
 * copies not built at construction are built by the first Render that passes that check. Dispose
 * frees the copies but not the caller's path.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;

namespace VelmeTro.Drawing {
    public class Shadow : IDisposable {
        /// <summary>
        /// The caller's path, held by reference and never disposed here; the copies are cloned from
        /// it whenever they are built.
        /// </summary>
        private GraphicsPath m_OriginalGP;
        private GraphicsPath m_DarkGP;
        private GraphicsPath m_LightGP;

        public enum ShadowStyle {
            TopLeft, TopRight, BottomLeft, BottomRight
        };
        private ShadowStyle m_ShadowStyle;
        private bool m_bEnabled = true;
        /// <summary>
        /// Shared by every Shadow in the process: turning it off stops all of them from rendering,
        /// and shadows constructed meanwhile put off building their copies.
        /// </summary>
        private static bool m_systemEnabled = true;
 
        public bool Enabled {
            get {
                return this.m_bEnabled;
            }
            set {
                this.m_bEnabled = value;
            }
        }

        /// <summary>
        /// The copies are cloned here, so later edits to the caller's path do not move the shadow.
        /// If shadows are off at this moment, the copies are built at the first render that uses them.
        /// </summary>
        public Shadow( GraphicsPath gp, ShadowStyle style )
        {
            m_OriginalGP = gp;
            m_ShadowStyle = style;
            CreateShadowPaths( );
        }

        public void Render( Graphics g ) {

            if ( UseShadow == false ) {
                return;
            }

            // Getting here means Enabled is true, so the palette returns SignalGray and BlackGray
            // unchanged as the light and dark colors.
            General.RALVONOColor ralvonoColor = new General.RALVONOColor( this.Enabled );
            Render( g, ralvonoColor.GetSignalGray( ), ralvonoColor.GetBlackGray( ) );
        }

        public void Render( Graphics g, Color cLight, Color cDark )
        {
            if (UseShadow == false)
            {
                return;
            }

            // Only the light copy is tested because CreateShadowPaths assigns both copies
            // together.
            if ( m_LightGP == null ) {
                CreateShadowPaths( );
            }
            General.RALVONOColor ralvonoColor = new General.RALVONOColor(this.Enabled);
            // Afterwards the mode is set to Default, not back to whatever the caller had set on
            // this Graphics.
            g.SmoothingMode = SmoothingMode.AntiAlias;
            using ( Brush bLight = new SolidBrush( ralvonoColor.GetColor( cLight ) ) ) {
                using ( Brush bDark = new SolidBrush( ralvonoColor.GetColor( cDark ) ) ) {
                    g.FillPath( bLight, m_LightGP );
                    g.FillPath( bDark, m_DarkGP );
                }
            }
            g.SmoothingMode = SmoothingMode.Default;
        }

        private bool UseShadow {
            get {
                return this.Enabled && Shadow.SystemEnabled;
            }
        }

        public static bool SystemEnabled {
            get {
                return m_systemEnabled;
            }
            set {
                m_systemEnabled = value;
            }
        }

        /// <summary>
        /// The copies are null when shadows were off at construction and no render has built them since.
        /// </summary>
        public void Dispose() {
            if ( m_DarkGP != null ) {
                m_DarkGP.Dispose();
            }
            if ( m_LightGP != null ) {
                m_LightGP.Dispose();
            }
        }

        private void CreateShadowPaths()
        {
            if ( UseShadow == false ) {
                return;
            }

            m_LightGP = ( GraphicsPath )m_OriginalGP.Clone();
            m_DarkGP = ( GraphicsPath )m_OriginalGP.Clone();

            Matrix lightMatrix = new Matrix( );
            Matrix darkMatrix = new Matrix( );

            // Example for BottomRight: a path point at (10,10) lands at (12,12) in the light copy
            // and (11,11) in the dark one. A value outside the four names leaves both matrices as
            // identity, so both copies cover the original exactly.
            switch ( m_ShadowStyle )
            {
                case ShadowStyle.TopLeft:
                    lightMatrix.Translate(-2, -2);
                    darkMatrix.Translate(-1, -1);
                    break;
                case ShadowStyle.TopRight:
                    lightMatrix.Translate(2, -2);
                    darkMatrix.Translate(1, -1);
                    break;
                case ShadowStyle.BottomLeft:
                    lightMatrix.Translate(-2, 2);
                    darkMatrix.Translate(-1, 1);
                    break;
                case ShadowStyle.BottomRight:
                    lightMatrix.Translate(2, 2);
                    darkMatrix.Translate(1, 1);
                    break;
                default:
                    break;
            }
            m_LightGP.Transform(lightMatrix);
            m_DarkGP.Transform(darkMatrix);
        }
    }
}
