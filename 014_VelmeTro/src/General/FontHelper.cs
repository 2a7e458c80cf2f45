/*
 * The first request for a font loads two embedded TrueType faces into one shared
 * PrivateFontCollection: each resource is written to a file in the temp folder, and that file is
 * added. Fonts are then built from the collection's first and second families. The F0x properties
 * fix sizes over these helpers, and every call returns a new Font that the caller owns and must
 * dispose. ApplyTextHints sets the text rendering hint on a Graphics.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.IO;
using System.Drawing.Text;
using System.Runtime.InteropServices;

namespace VelmeTro.General {
    public class FontHelper {
        /// <summary>
        /// Null until the first Univers call runs GetFont; from then on it is shared by all
        /// callers.
        /// </summary>
        private static PrivateFontCollection m_PFC = null;
        // Mono's libgdiplus cannot measure text in a font of a private collection (garbage
        // heights, FontFamilyNotFound), so there the same faces are taken by their family name
        // (and, for the bold face of LTe50148, by its bold style).
        private static readonly bool m_ByName = Type.GetType( "Mono.Runtime" ) != null;
        private static TextRenderingHint RenderingHint = TextRenderingHint.ClearTypeGridFit;

        public static Font GetUnivers57Font( float size, FontStyle style ) {
            if ( m_PFC == null ) {
                GetFont();
            }
            // Family index 0 serves this face and index 1 serves GetUniversB67Font.
            Font f = m_ByName ? new Font( m_PFC.Families[0].Name, size, style ) : new Font( m_PFC.Families[0], size, style );
            return f;
        }

        public static Font GetUniversB67Font( float size, FontStyle style ) {
            if ( m_PFC == null ) {
                GetFont();
            }
            Font f = m_ByName ? new Font( m_PFC.Families[1].Name, size, style | FontStyle.Bold ) : new Font( m_PFC.Families[1], size, style );

            return f;
        }
        public static Font F01_Small {
            get {
                return new Font( "Arial", 7, FontStyle.Regular );
            }
        }
        public static Font F02_Medium {
            get {
                return FontHelper.GetUnivers57Font( 9, FontStyle.Regular );
            }
        }
        public static Font F03_Large {
            get {
                return FontHelper.GetUnivers57Font( 11, FontStyle.Regular );
            }
        }
        public static Font F04_Large_Bold {
            get {
                // F04_Large_Bold and F05_Extra_Large both give the second face at 13 points.
                return FontHelper.GetUniversB67Font( 13, FontStyle.Regular );
            }
        }
        public static Font F05_Extra_Large {
            get {
                return FontHelper.GetUniversB67Font( 13, FontStyle.Regular );
            }
        }

        private static void GetFont()
        {
            // The collection is created before any file is added, and faces are added in the order
            // LTe50146 then LTe50148.
            m_PFC = new PrivateFontCollection();
            String sections = "LTe50146.ttf";

            ExtractFontFromResources( sections );
            sections = "LTe50148.ttf";
            ExtractFontFromResources( sections );
        }

        private static void ExtractFontFromResources( String fontFile ) {
            // The resource name is the VelmeTro.Resources prefix plus the file name; the whole
            // stream is read in one call into a buffer of its length.
            Stream fntStrm = Assembly.GetExecutingAssembly( ).GetManifestResourceStream( "VelmeTro.Resources." + fontFile );
            byte[] byteStrm = new byte[fntStrm.Length];
            fntStrm.Read( byteStrm, 0, (int)fntStrm.Length );
            ExtractFileFont( fontFile, byteStrm );
        }

        private static void ExtractMemoryFont( Stream fntStream, byte[] byteStrm ) {
            fntStream.Read( byteStrm, 0, (int)fntStream.Length );
            IntPtr dataSourceIntPtr = Marshal.AllocHGlobal( Marshal.SizeOf( typeof( byte ) ) * byteStrm.Length );

            Marshal.Copy( byteStrm, 0, dataSourceIntPtr, byteStrm.Length );
            m_PFC.AddMemoryFont( dataSourceIntPtr, byteStrm.Length );
            Marshal.FreeHGlobal( dataSourceIntPtr );
        }

        private static void ExtractFileFont( String fontFile, byte[] byteStrm ) {
            String fontPath = Path.Combine( Path.GetTempPath( ), fontFile );
            // Dropping the extension turns, for example, LTe50146.ttf into a file named LTe50146
            // inside the temp folder.
            fontPath = Path.ChangeExtension( fontPath, null );

            // An existing file of that name is reused as it is and not rewritten, so the write
            // happens once per temp folder.
            if ( !File.Exists( fontPath ) ) {
                using ( FileStream fs = File.Create( fontPath ) ) {
                    File.SetAttributes( fontPath, FileAttributes.Hidden );
                    if ( fs.CanWrite ) {
                        fs.Write( byteStrm, 0, byteStrm.Length );
                    }
                    fs.Close( );
                }
            }
            m_PFC.AddFontFile( fontPath );
        }

        public static void ApplyTextHints( Graphics graphics ) {
            // Sets ClearTypeGridFit on the given Graphics; the Font objects themselves are not
            // changed.
            graphics.TextRenderingHint = FontHelper.RenderingHint;
        }
    }
}
