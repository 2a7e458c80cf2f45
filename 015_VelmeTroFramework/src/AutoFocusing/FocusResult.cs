/*
 * Holds a pair of decimal values, Focus and Result, with plain get/set access; the shared Empty
 * instance starts with both at zero.
 */
using System.Drawing.Imaging;
using System.Resources;

using VelmeTro.Framework.Services;

namespace VelmeTro.Framework.AutoFocusing
{
  public class FocusResult
  {
    decimal m_focus;

    public decimal Focus
    {
      get
      {
        return m_focus;
      }
      set
      {
        m_focus = value;
      }
    }

    decimal m_result;

    public decimal Result
    {
      get
      {
        return m_result;
      }
      set
      {
        m_result = value;
      }
    }

    public static readonly FocusResult Empty = new FocusResult();
  }
}
