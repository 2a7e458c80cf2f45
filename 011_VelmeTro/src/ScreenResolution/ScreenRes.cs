/*
 * Reads the colour depth of the current display mode through the Win32 EnumDisplaySettings call.
 * GetScreenBitdepth fills a managed copy of the DEVMODE structure, marshalled field by field in
 * the native order, and returns its bits-per-pixel field. The result is a plain int, so callers
 * decide which depths are acceptable.
 */
using System;
using System.Runtime.InteropServices;

namespace ScreenResolution
{
    public class ScreenRes
    {
        /// <summary>
        /// Display rotation in quarter turns, held in the orientation field of DEVMODE: 0 is
        /// unrotated, 1 is 90 degrees, 2 is 180 and 3 is 270.
        /// </summary>
        public enum DMDO {
            DEFAULT = 0,
            D90 = 1,
            D180 = 2,
            D270 = 3
        }

        /// <summary>
        /// Sequential layout and Auto charset keep the field order and string width in step with
        /// the native structure. The Auto charset also matches the DllImport, so the strings and
        /// the chosen A or W entry point use the same encoding.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        private struct DEVMODE
        {
            public const int DM_PELSWIDTH = 0x00080000;
            public const int DM_PELSHEIGHT = 0x00100000;
            private const int CCHDEVICENAME = 32;
            private const int CCHFORMNAME = 32;

            /// <summary>
            /// ByValTStr with SizeConst marshals the name as a fixed inline character buffer, not
            /// as a pointer. That keeps every later field at its native offset.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = CCHDEVICENAME)]
            public string dmDeviceName;
            public short dmSpecVersion;
            public short dmDriverVersion;
            public short dmSize;
            public short dmDriverExtra;
            public int dmFields;

            /// <summary>
            /// These four fields fill the display variant of the native union that printers use for
            /// paper settings. That is why position and orientation appear here.
            /// </summary>
            public int dmPositionX;
            public int dmPositionY;
            public DMDO dmDisplayOrientation;
            public int dmDisplayFixedOutput;

            public short dmColor;
            public short dmDuplex;
            public short dmYResolution;
            public short dmTTOption;
            public short dmCollate;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = CCHFORMNAME)]
            public string dmFormName;
            public short dmLogPixels;
            public int dmBitsPerPel;
            public int dmPelsWidth;
            public int dmPelsHeight;

            /// <summary>
            /// dmDisplayFlags occupies the same slot as the native union member used for printers.
            /// </summary>
            public int dmDisplayFlags;
            public int dmDisplayFrequency;

            public int dmICMMethod;
            public int dmICMIntent;
            public int dmMediaType;
            public int dmDitherType;
            public int dmReserved1;
            public int dmReserved2;

            public int dmPanningWidth;
            public int dmPanningHeight;
        }

        /// <summary>
        /// Returns nonzero on success. When it succeeds, it writes the requested mode into the
        /// DEVMODE passed by reference.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern int EnumDisplaySettings(string lpszDeviceName, int iModeNum, ref DEVMODE mode);

        /// <summary>
        /// Passed as the mode number, -1 asks for the display's current settings instead of an
        /// entry from the list of supported modes.
        /// </summary>
        public const int ENUM_CURRENT_SETTINGS = -1;

        public static int GetScreenBitdepth()
        {
            DEVMODE mode = new DEVMODE();
            mode.dmDeviceName = new String(new char[32]);

            mode.dmFormName = new String(new char[32]);

            // dmSize must hold the managed structure's marshalled size. The API uses it to know
            // how much of the structure it may write.
            mode.dmSize = (short)Marshal.SizeOf(typeof(DEVMODE));

            
            // A null device name selects the display device the calling thread is running on. The
            // return value is not read, so a failed call leaves dmBitsPerPel at its default of 0.
            // Framework's depth check treats 0 as an invalid depth.
            EnumDisplaySettings(null, ENUM_CURRENT_SETTINGS, ref mode);

            return mode.dmBitsPerPel;

        }
    }
}
