using System.Runtime.InteropServices;

namespace VelmeTro.Framework
{
    /// <summary>
    /// One pixel of a 24bpp bitmap as laid out in memory: blue, green, red.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct PixelData
    {
        public byte blue;
        public byte green;
        public byte red;
    }
}
