using System;
using System.IO;
using System.Collections;
using System.Text;
using System.Security;
using VelmeTro.Framework.Diagnostics;
using System.Globalization;

namespace VelmeTro.Framework.Utilities
{
    public static class FileHelper
    {
        /// <summary>
        /// The read-only flag is cleared first because File.Delete throws
        /// UnauthorizedAccessException on a read-only file.
        /// </summary>
        public static void ForceFileDelete(string fileName)
        {
            if(File.Exists(fileName))
            {
                RemoveReadOnly(fileName);
                File.Delete(fileName);
            }
        }

        public static void RemoveReadOnly(string fileName)
        {
            if(File.Exists(fileName))
            {
                FileAttributes attributes = File.GetAttributes(fileName);
                if ((attributes & System.IO.FileAttributes.ReadOnly) == System.IO.FileAttributes.ReadOnly)
                {
                    attributes = attributes & ~System.IO.FileAttributes.ReadOnly;
                    File.SetAttributes(fileName, attributes);
                }
            }
        }

        /// <summary>
        /// Compares strings only. "C:\Data\" matches "c:\data", but relative paths and "." or ".."
        /// segments are not resolved. A null or empty argument gives false.
        /// </summary>
        public static bool AreSameFolder(string folder1, string folder2)
        {
            if (!(string.IsNullOrEmpty(folder1) || string.IsNullOrEmpty(folder2)))
            {
                //trim all slashes from the end of the name
                folder1 = folder1.TrimEnd(new char[] { Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar });
                //trim all slashes from the end of the name
                folder2 = folder2.TrimEnd(new char[] { Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar });
                //return true if the compared paths are identical, ignoring case
                return String.Compare(folder1, folder2, true) == 0 ? true : false;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Simple wrapper to System.IO.Path.GetInvalidPathChars() and System.IO.Path.GetInvalidFileNameChars()
        /// Reduces having to add every InvalidFileNameChar to every call to Path.GetInvalidPathChars()
        ///
        /// Not thread safe!
        /// </summary>
        private static ArrayList _invalidChars;

        /// <summary>
        /// Replaces the invalid filename characters in the passed in string with a dash.
        /// A leading drive prefix (letter, volume separator and path separator) is kept.
        /// </summary>
        /// <param name="fileName">The file name to clean</param>
        /// <returns>A valid file name</returns>
        public static string Sanitise(string fileName) {
            // Example: "C:\a/b?.tif" becomes "C:\a-b-.tif". Invalid characters are replaced, never
            // removed, so the length does not change.
            const char defaultChar = '-';
            string ret = string.Empty;

            if(fileName != null) {
                //don't start or end with whitespace
                fileName = fileName.Trim();

                if(fileName.Length > 0) {
                    char[] aChars = fileName.ToCharArray();

                    string invalidPathChars = new String(Path.GetInvalidPathChars());
                    string invalidFileNameChars = new String(Path.GetInvalidFileNameChars());
                    string invalidChars = invalidPathChars + invalidFileNameChars;
                    invalidChars += Path.AltDirectorySeparatorChar;
                    invalidChars += Path.DirectorySeparatorChar;
                    invalidChars += Path.VolumeSeparatorChar;

                    int startPos = 0;
                    //if we have enough length and the first char is a letter and the second is a colon, then get the valid/full
                    //path in case it's a relative path
                    if (aChars.Length > 3 && Char.IsLetter(aChars[0]) && aChars[1] == Path.VolumeSeparatorChar)
                    {
                        //if the char after the colon is a path separator (slash), then we skip it because it's not invalid and we need to add
                        //it back in again into the string
                        if (aChars[2] == Path.AltDirectorySeparatorChar || aChars[2] == Path.DirectorySeparatorChar)
                        {
                            startPos = 3;
                        }
                    }
                    for (int j = startPos; j < aChars.Length; j++) {
                        if(invalidChars.IndexOf(aChars[j]) != -1) {
                            aChars[j] = defaultChar;
                        }
                    }
                    ret = new string(aChars);
                }
            }
            return ret;
        }

        /// <summary>
        /// Built lazily and always returned as the same mutable list. It holds the invalid path
        /// characters plus ':', both directory separators, the path separator, '*' and '?'.
        /// </summary>
        public static ArrayList InvalidChars
        {
            get
            {
                if (_invalidChars == null)
                {
                    _invalidChars = new ArrayList(Path.GetInvalidPathChars());
                    _invalidChars.Add(System.IO.Path.VolumeSeparatorChar);
                    _invalidChars.Add(Path.DirectorySeparatorChar);
                    _invalidChars.Add(Path.AltDirectorySeparatorChar);
                    _invalidChars.Add(Path.PathSeparator);
                    _invalidChars.Add('*');
                    _invalidChars.Add('?');

                }
                return _invalidChars;
            }
        }


        public static string StripInvalidChars(string fileName)
        {
            // Removes the invalid characters instead of replacing them.
            return StripInvalidChars(fileName, "");
        }
        public static string StripInvalidChars(string fileName, string replacements)
        {
            if (fileName == null)
                return null;
            // Whitespace-only input gives "", while other input keeps its surrounding whitespace.
            if (fileName.Trim().Length == 0)
                return "";
            StringBuilder sb = new StringBuilder(fileName);
            foreach (Char badChar in InvalidChars)
                sb.Replace(badChar.ToString(CultureInfo.CurrentUICulture), replacements);
            return sb.ToString();
        }

        /// <summary>
        /// Returns false when testChar is in InvalidChars and true otherwise.
        /// </summary>
        public static bool IsCharValid(char testChar)
        {
            bool bValid = true;
            foreach (Char badChar in InvalidChars)
            {
                if (testChar == badChar)
                {
                    bValid = false;
                    break;
                }
            }
            return bValid;
        }

        /// <summary>
        /// Example: with UI language French, "Help.chm" becomes "Help.fr.chm" and "Readme" becomes
        /// "Readme.fr".
        /// </summary>
        public static string AddCultureToPath(string path)
        {
            string ext = Path.GetExtension(path);
            string lang = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;

            return Path.ChangeExtension(path, string.Format(".{0}{1}", lang, ext));
        }
    }
}
