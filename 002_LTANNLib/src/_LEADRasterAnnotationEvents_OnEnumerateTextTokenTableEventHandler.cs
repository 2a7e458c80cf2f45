/*
 * Managed handler type matching OnEnumerateTextTokenTable: an int count, three strings marshaled
 * as BSTRs, and an AnnTokenTextType value.
 */
using System.Runtime.InteropServices;
namespace LTANNLib
{
    [ComVisible(false)]
    public delegate void _LEADRasterAnnotationEvents_OnEnumerateTextTokenTableEventHandler(int nTextTokenCount, [In, MarshalAs(UnmanagedType.BStr)] string bstrToken, [In, MarshalAs(UnmanagedType.BStr)] string bstrDescription, [In, MarshalAs(UnmanagedType.BStr)] string bstrTokenString, AnnTokenTextType TokenType);
}
