/*
 * Static helpers treat a Property as a list of options held by its PropertyInfoEnum, reading or
 * setting the current index, the option count and the value at an index.
 */
using System;
using VelmeTro.HardwareModel;

namespace VelmeTro.ImageSrcUtil
{
  public class IndexedProperty
  {
    public static int GetCurrentIndex (Property prop)
    {
      if (prop != null)
      {
        // The cast throws InvalidCastException if the info is not a PropertyInfoEnum; a null info
        // passes through.
        PropertyInfoEnum info = (PropertyInfoEnum) prop.GetInfo ();
        if (info != null)
        {
          return info.GetCurrentOption ();
        }
        // Missing info reads as index 0, matching a count of 0 from GetNumOptions.
        return 0;
      }
      throw new NullReferenceException ();
    }
    public static void SetCurrentIndex (Property prop, int newIndex)
    {
      if (prop != null)
      {
        PropertyInfoEnum info = (PropertyInfoEnum) prop.GetInfo ();
        if (info != null)
        {
          // Valid indices run from 0 to NumOptions()-1, so with 3 options 3 is rejected; null info
          // returns without setting anything.
          if (newIndex >= 0 && newIndex < info.NumOptions ())
          {
            info.SetCurrentOption (newIndex);
          }
          else
          {
            throw new ArgumentException ();
          }
        }
      }
      else
      {
        throw new NullReferenceException ();
      }
    }
    public static int GetNumOptions (Property prop)
    {
      if (prop != null)
      {
        PropertyInfoEnum info = (PropertyInfoEnum) prop.GetInfo ();
        if (info != null)
        {
          return info.NumOptions ();
        }
        return 0;
      }
      throw new NullReferenceException ();
    }
    public static PropertyValue GetValueFromIndex (Property prop, int index)
    {
      if (prop != null)
      {
        PropertyInfoEnum info = (PropertyInfoEnum) prop.GetInfo ();
        if (info != null)
        {
          if (index >= 0 && index < info.NumOptions ())
          {
            return info.GetOption (index);
          }
          else
          {
            throw new ArgumentException ();
          }
        }
        else
        {
          // Missing info gives null rather than an exception.
          return null;
        }
      }
      else
      {
        throw new NullReferenceException ();
      }
    }
  }
}
