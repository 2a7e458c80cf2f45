/*
 * Supplies a fixed palette of colors and a way to show them muted for disabled controls. An
 * instance carries one Enabled flag. When the flag is true, the Get methods return the palette
 * color; when it is false, they return a fixed lighter opaque replacement. GetColor instead keeps
 * any color's RGB and lowers its alpha. Shadow builds one instance per render with its own Enabled
 * flag. The static properties group values into universal, matte, bright, light and tough sets,
 * many sharing RGB values, and each call returns a fresh opaque Color.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace VelmeTro.General {
    public class RALVONOColor {
        /// <summary>
        /// ColorTranslator packs the color as 0x00BBGGRR and drops alpha; Red (255,0,0) gives
        /// 0x0000FF, that is 255.
        /// </summary>
        public static int ToWin32(Color color) {
            return ColorTranslator.ToWin32(color);
        }

        /// <summary>
        /// Swaps the red and blue channels and keeps green; alpha is not carried, so the result is
        /// always opaque. Example: (199,62,24) becomes (24,62,199).
        /// </summary>
        public static Color InvertColor( Color color ) {
            Color iColor = Color.FromArgb( color.B, color.G, color.R );
            return iColor;
        }

        /// <summary>
        /// For a disabled instance the RGB stays and only alpha changes, through DisableColor; an
        /// enabled instance returns the color exactly as passed.
        /// </summary>
        public Color GetColor( Color color ) {
            if ( Enabled == false ) {
                color = DisableColor( color );
            }
            return color;
        }
        /// <summary>
        /// Each Get method follows the same pattern: the palette value while enabled, otherwise a
        /// fixed opaque RGB, here (149,148,144) instead of (0,0,0). Unlike GetColor, the disabled
        /// result is not translucent.
        /// </summary>
        public Color GetBlack() {
            Color color = RALVONOColor.Black;
            if ( Enabled == false ) {
                color = Color.FromArgb(149, 148, 144);
            }
            return color;
        }

        public Color GetWhite() {
            Color color = RALVONOColor.White;
            if ( Enabled == false ) {
                color = Color.FromArgb(224, 223, 219);
            }
            return color;
        }

        public Color GetRed() {
            Color color = RALVONOColor.Red;
            if ( Enabled == false ) {
                color = Color.FromArgb(228, 145, 141);
            }
            return color;
        }

        public Color GetAgateGray() {
            Color color = RALVONOColor.AgateGray;
            if ( Enabled == false ) {
                color = Color.FromArgb(193, 192, 187);
            }
            return color;
        }

        public Color GetDustyGray() {
            Color color = RALVONOColor.DustyGray;
            if ( Enabled == false ) {
                color = Color.FromArgb(186, 185, 181);
            }
            return color;
        }

        public Color GetBlackBlue() {
            Color color = RALVONOColor.BlackBlue;
            if ( Enabled == false ) {
                color = Color.FromArgb(158, 158, 156);
            }
            return color;
        }

        public Color GetGrayWhite() {
            Color color = RALVONOColor.GrayWhite;
            if ( Enabled == false ) {
                color = Color.FromArgb(224, 222, 213);
            }
            return color;
        }

        public Color GetCoralRed() {
            Color color = RALVONOColor.CoralRed;
            if ( Enabled == false ) {
                color = Color.FromArgb(165, 137, 126);
            }
            return color;
        }

        public Color GetBlackGray() {
            Color color = RALVONOColor.BlackGray;
            if ( Enabled == false ) {
                color = Color.FromArgb(163, 162, 157);
            }
            return color;
        }

        /// <summary>
        /// Shadow.Render(Graphics) takes this as its light fill and GetBlackGray as its dark fill.
        /// </summary>
        public Color GetSignalGray() {
            Color color = RALVONOColor.SignalGray;
            if ( Enabled == false ) {
                color = Color.FromArgb(195, 194, 189);
            }
            return color;
        }

        /// <summary>
        /// GetBrightness is the HSL lightness, (max+min)/2 over 255. SignalGray (119,118,114) gives
        /// 116.5/255, about 0.46, so alpha 40; GrayWhite (212,211,204) gives 208/255, about 0.82,
        /// so alpha 150. Any earlier alpha is replaced, not scaled.
        /// </summary>
        private Color DisableColor( Color color ) {
            int opacity = 40;
            // A brightness of exactly 0.6 already takes the higher alpha of 150.
            if ( color.GetBrightness( ) >= 0.6f ) {
                opacity = 150;
            }
            return Color.FromArgb( opacity, color );
        }

        /// <summary>
        /// As a field it defaults to false, but the parameterless constructor sets it to true.
        /// </summary>
        private bool m_bEnabled;
        /// <summary>
        /// Can be changed after construction; later Get and GetColor calls use the new value.
        /// </summary>
        public bool Enabled {
            get {
                return m_bEnabled;
            }
            set {
                m_bEnabled = value;
            }
        }
        public RALVONOColor() {
            m_bEnabled = true;
        }
        /// <summary>
        /// Passing false makes every Get method and GetColor return their muted forms.
        /// </summary>
        public RALVONOColor( bool bEnabled ) {
            this.Enabled = bEnabled;
        }

        //Universal colors
        public static Color Black {
            // Ten of these named colors back a Get method; RedBrown, Vermillion and SandYellow
            // have none. Values are repeated as separate literals across the sets below, so
            // changing one property changes no other.
            get {
                return Color.FromArgb(0, 0, 0);
            }
        }
        public static Color White {
            get {
                return Color.FromArgb(255, 255, 255);
            }
        }
        public static Color Red {
            get {
                return Color.FromArgb(255, 0, 0);
            }
        }
        public static Color AgateGray {
            get {
                return Color.FromArgb(165, 166, 161);
            }
        }
        public static Color DustyGray {
            get {
                return Color.FromArgb(127, 128, 128);
            }
        }
        public static Color BlackBlue {
            get {
                return Color.FromArgb(35, 39, 46);
            }
        }
        public static Color GrayWhite {
            get {
                return Color.FromArgb(212, 211, 204);
            }
        }
        public static Color RedBrown {
            get {
                return Color.FromArgb(101, 54, 43);
            }
        }
        public static Color Vermillion {
            get {
                return Color.FromArgb(199, 62, 24);
            }
        }
        public static Color CoralRed {
            get {
                return Color.FromArgb(166, 68, 41);
            }
        }
        public static Color BlackGray {
            get {
                return Color.FromArgb(13, 13, 11);
            }
        }
        public static Color SignalGray {
            get {
                return Color.FromArgb(119, 118, 114);
            }
        }
        public static Color SandYellow {
            get {
                return Color.FromArgb(255, 213, 137);
            }
        }

        //Matte colors
        public static Color M_01 {
            // M_01 to M_07 equal Black, White, GrayWhite, AgateGray, DustyGray, BlackBlue and
            // CoralRed.
            get {
                return Color.FromArgb(0, 0, 0);
            }
        }
        public static Color M_02 {
            get {
                return Color.FromArgb(255, 255, 255);
            }
        }
        public static Color M_03 {
            get {
                return Color.FromArgb(212, 211, 204);
            }
        }
        public static Color M_04 {
            get {
                return Color.FromArgb(165, 166, 161);
            }
        }
        public static Color M_05 {
            get {
                return Color.FromArgb(127, 128, 128);
            }
        }
        public static Color M_06 {
            get {
                return Color.FromArgb(35, 39, 46);
            }
        }
        public static Color M_07 {
            get {
                return Color.FromArgb(166, 68, 41);
            }
        }

        //Bright colors
        public static Color B01 {
            // B01 to B08 equal White, GrayWhite, AgateGray, DustyGray, BlackBlue, RedBrown,
            // CoralRed and Vermillion; B9 equals T_03, and B13 equals L_12 and T_11.
            get {
                return Color.FromArgb(255, 255, 255);
            }
        }
        public static Color B02 {
            get {
                return Color.FromArgb(212, 211, 204);
            }
        }
        public static Color B_03 {
            get {
                return Color.FromArgb(165, 166, 161);
            }
        }
        public static Color B04 {
            get {
                return Color.FromArgb(127, 128, 128);
            }
        }
        public static Color B05 {
            get {
                return Color.FromArgb(35, 39, 46);
            }
        }
        public static Color B06 {
            get {
                return Color.FromArgb(101, 54, 43);
            }
        }
        public static Color B07 {
            get {
                return Color.FromArgb(166, 68, 41);
            }
        }
        public static Color B08 {
            get {
                return Color.FromArgb(199, 62, 24);
            }
        }
        public static Color B9 {
            get {
                return Color.FromArgb(229, 228, 220);
            }
        }
        public static Color B10 {
            get {
                return Color.FromArgb(87, 91, 94);
            }
        }
        public static Color B11 {
            get {
                return Color.FromArgb(255, 213, 127);
            }
        }
        public static Color B12 {
            get {
                return Color.FromArgb(179, 180, 174);
            }
        }
        public static Color B13 {
            get {
                return Color.FromArgb(160, 159, 154);
            }
        }
        public static Color B14 {
            get {
                return Color.FromArgb(224, 223, 218);
            }
        }
        public static Color B15 {
            get {
                return Color.FromArgb(118, 118, 118);
            }
        }

        //Light colors
        public static Color L_01 {
            // L_01 to L_03 equal Black, White and BlackBlue, L_07 equals DustyGray, L_08 CoralRed
            // and L_10 RedBrown, while L_11 is the disabled value GetCoralRed returns.
            get {
                return Color.FromArgb(0, 0, 0);
            }
        }
        public static Color L_02 {
            get {
                return Color.FromArgb(255, 255, 255);
            }
        }
        public static Color L_03 {
            get {
                return Color.FromArgb(35, 39, 46);
            }
        }
        public static Color L_04 {
            get {
                return Color.FromArgb(139, 140, 144);
            }
        }
        public static Color L_05 {
            get {
                return Color.FromArgb(194, 194, 186);
            }
        }
        public static Color L_06 {
            get {
                return Color.FromArgb(205, 204, 199);
            }
        }
        public static Color L_07 {
            get {
                return Color.FromArgb(127, 128, 128);
            }
        }
        public static Color L_08 {
            get {
                return Color.FromArgb(166, 68, 41);
            }
        }
        public static Color L_9 {
            get {
                return Color.FromArgb(126, 59, 43);
            }
        }
        public static Color L_10 {
            get {
                return Color.FromArgb(101, 54, 43);
            }
        }
        public static Color L_11 {
            get {
                return Color.FromArgb(165, 137, 126);
            }
        }
        public static Color L_12 {
            get {
                return Color.FromArgb(160, 159, 154);
            }
        }
        public static Color L_13 {
            get {
                return Color.FromArgb(225, 224, 219);
            }
        }
        public static Color L_14 {
            get {
                return Color.FromArgb(180, 179, 174);
            }
        }

        //Tough colors
        public static Color T_01 {
            // T_01, T_02 and T_04 to T_09 repeat universal colors, T_03 equals B9, T_11 equals B13
            // and L_12, and T_12 equals L_13; only T_10 appears nowhere else.
            get {
                return Color.FromArgb(0, 0, 0);
            }
        }
        public static Color T_02 {
            get {
                return Color.FromArgb(255, 255, 255);
            }
        }
        public static Color T_03 {
            get {
                return Color.FromArgb(229, 228, 220);
            }
        }
        public static Color T_04 {
            get {
                return Color.FromArgb(165, 166, 161);
            }
        }
        public static Color T_05 {
            get {
                return Color.FromArgb(127, 128, 128);
            }
        }
        public static Color T_06 {
            get {
                return Color.FromArgb(166, 68, 41);
            }
        }
        public static Color T_07 {
            get {
                return Color.FromArgb(199, 62, 24);
            }
        }
        public static Color T_08 {
            get {
                return Color.FromArgb(101, 54, 43);
            }
        }
        public static Color T_09 {
            get {
                return Color.FromArgb(212, 211, 204);
            }
        }
        public static Color T_10 {
            get {
                return Color.FromArgb(113, 115, 115);
            }
        }
        public static Color T_11 {
            get {
                return Color.FromArgb(160, 159, 154);
            }
        }
        public static Color T_12 {
            get {
                return Color.FromArgb(225, 224, 219);
            }
        }
    }
}
