/*
 * Pairs a full folder path with a display form, and shortens a path to fit a control's width.
 * Shortening measures the text with the control's graphics and replaces folder names between
 * separators with ".." until the text fits or no name is left to cut.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

namespace VelmeTro.Framework
{
   public class TrimFolder
   {
      #region Fields

      private readonly string fullFolder;

      #endregion

      #region Construction/Destruction

      public TrimFolder( string fullFolder, string trimmedFolder )
      {
         this.fullFolder   = fullFolder;
         this.TrimmedFolder = trimmedFolder;
      }

      #endregion

      #region Accessors

      public string TrimmedFolder { get; set; }
      public string FullFolder { get { return fullFolder; } }

      public static string TrimFolderText( string folder, Control controlToFit )
      {
         // Without a control there is no width to fit, so the path is returned unchanged.
         if ( controlToFit == null )
         {
            return folder;
         }

         // The target is the control's width less a 10-pixel margin.
         int deltaToMake = controlToFit.Width - 10;
         string trimmed = folder;
         int index = 0;
         bool keepTrimming = true;
         IFormatProvider fmtProvider = CultureInfo.CurrentUICulture;
         using ( Graphics g = controlToFit.CreateGraphics() )
         {
            SizeF size = g.MeasureString( trimmed, controlToFit.Font );

            // Cut the text by backslashes until it fits.
            while ( size.Width > deltaToMake && keepTrimming != false )
            {
               // Find a backslash to cut out.
               char backslash = Path.DirectorySeparatorChar;
               // Searching from index + 1 moves to the separator after the last "..". For example,
               // "C:\a\b\c" becomes "C:\..\b\c" and then "C:\..\..\c", cutting names left to
               // right.
               index = trimmed.IndexOf( backslash, index + 1 );
               if ( index > -1 )
               {
                  int nextBackslash = trimmed.IndexOf( backslash, index + 1 );
                  if ( nextBackslash > -1 )
                  {
                     // Replace the folder name between the two backslashes.
                     string remainder = trimmed.Substring( nextBackslash );
                     trimmed = string.Format( fmtProvider, "{0}..{1}", trimmed.Substring( 0, index + 1 ), remainder );
                     size = g.MeasureString( trimmed, controlToFit.Font );
                  }
                  else
                  {
                     // The last name is never cut, so the result may still be wider than the
                     // control.
                     keepTrimming = false;
                  }
               }
               else
               {
                  keepTrimming = false;
               }
            }
         }
         return trimmed;
      }

      #endregion

   }
}
