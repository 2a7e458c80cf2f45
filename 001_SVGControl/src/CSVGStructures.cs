/*
 * Declares the value types exchanged with the COM SVG components for transforms, plus a mouse-mode
 * enumeration whose default value is 0. Each struct is laid out sequentially with four-byte
 * packing, which fixes the field order and alignment the marshaler uses. Every transform struct
 * except SVGTRANSFORM starts with a BSTR type string followed by its numeric parameters, while
 * SVGTRANSFORM carries its whole list as one VARIANT.
 */
using System;
using System.Runtime.InteropServices;

namespace SVGControl
{
  /// <summary>
  /// Pack = 4 caps alignment at four bytes. In a 32-bit process the BSTR pointer takes 4 bytes and
  /// m_dAngle starts at offset 4 rather than 8, so the struct is 28 bytes, not 32.
  /// </summary>
  [StructLayout(LayoutKind.Sequential, Pack = 4)]
  [Guid("34DB012A-BE76-11D6-A880-0090275BD48A")]
  public struct SVGROTATE
  { 
    /// <summary>
    /// Marshaled as a BSTR, a length-prefixed COM string, rather than a plain character pointer.
    /// </summary>
    [MarshalAs(UnmanagedType.BStr)] public string m_TransformType;
    public double m_dAngle;
    public double m_dCX;
    public double m_dCY;
  }

  [StructLayout(LayoutKind.Sequential, Pack = 4)]
  [Guid("34DB0129-BE76-11D6-A880-0090275BD48A")]
  public struct SVGSCALE
  { 
    [MarshalAs(UnmanagedType.BStr)] public string m_TransformType;
    public double m_dSX;
    public double m_dSY;
  }

  [StructLayout(LayoutKind.Sequential, Pack = 4)]
  [Guid("34DB012B-BE76-11D6-A880-0090275BD48A")]
  public struct SVGSKEWX
  { 
    [MarshalAs(UnmanagedType.BStr)] public string m_TransformType;
    public double m_dAngle;
  }

  [StructLayout(LayoutKind.Sequential, Pack = 4)]
  [Guid("34DB012C-BE76-11D6-A880-0090275BD48A")]
  public struct SVGSKEWY
  { 
    [MarshalAs(UnmanagedType.BStr)] public string m_TransformType;
    public double m_dAngle;
  }

  [StructLayout(LayoutKind.Sequential, Pack = 4)]
  [Guid("34DB0128-BE76-11D6-A880-0090275BD48A")]
  public struct SVGTRANSLATE
  { 
    [MarshalAs(UnmanagedType.BStr)] public string m_TransformType;
    public double m_dTX;
    public double m_dTY;
  }

  [StructLayout(LayoutKind.Sequential, Pack = 4)]
  [Guid("34DB0127-BE76-11D6-A880-0090275BD48A")]
  public struct SVGMATRIX
  { 
    [MarshalAs(UnmanagedType.BStr)] public string m_TransformType;
    public double m_A;
    public double m_B;
    public double m_C;
    public double m_D;
    public double m_E;
    public double m_F;
  }

  [StructLayout(LayoutKind.Sequential, Pack = 4)]
  [Guid("34DB012D-BE76-11D6-A880-0090275BD48A")]
  public struct SVGTRANSFORM
  { 
    /// <summary>
    /// UnmanagedType.Struct marshals this object as a VARIANT.
    /// </summary>
    [MarshalAs(UnmanagedType.Struct)] public Object mvTransformList;
  }

  [Guid("34DB0151-BE76-11D6-A880-0090275BD48A")]
  public enum MouseModes
  {
    mmDEFAULT = 0,
    mmSELECTING = 1,
    mmMOVING = 2,
    mmROTATING = 3,
  }  
}
