/*
 * Declares two fixed-layout value types for interop: a point of two 32-bit integers (8 bytes) and
 * a rectangle of four edge coordinates (16 bytes).
 */
using System.Runtime.InteropServices;
namespace SVGControl
{
  [StructLayout(LayoutKind.Sequential, Pack = 4)]
  [Guid("34DB0120-BE76-11D6-A880-0090275BD48A")]
  public struct POINTAPI
  { 
    public int X;
    public int  Y;
  }

  [Guid("34DB0126-BE76-11D6-A880-0090275BD48A")]
  [StructLayout(LayoutKind.Sequential, Pack = 4)]
  public struct RECT
  { 
    public int Left;
    public int Top;
    public int Right;
    public int Bottom;
  }
}
