/*
 * Opens a compiled HTML help file at a given topic map ID through the RoboHelp API. Every ShowHelp
 * overload funnels into the (Control, int) form. On its first call it creates the API object and
 * picks the help file, storing both in static fields that later calls reuse. If only the EZ help
 * file is found, each map ID is shifted by 300. The help folder follows the current UI culture
 * when a matching subfolder exists. Exceptions raised while opening help are swallowed, so
 * ShowHelp returns true even on failure.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Threading;

namespace VelmeTro.Framework
{
    public class RoboHelpWrp
    {
        /// <summary>Help map IDs the callers name: the first page is topic 1 (as ShowHelp()). The tree holds
        /// no map ID for the annotation tab, so it opens the first page.</summary>
        public enum RoboHelpContextEntry { LASEZFirstPage = 1 }
        public static class RoboHelpIndex { public const int ANNOTATION_TAB = 1; }

        private static RoboHelpAPI.CRoboHelpAPI mRoboHelpAPI = null;
        private static string helpFile;
        /// <summary>
        /// Set only by GetHelpFile, and only when it falls back to the EZ file; CorrectMapID reads
        /// it.
        /// </summary>
        private static bool usingEZHelp = false;

        public static bool ShowHelp()
        {
            return ShowHelp(null, 1);
        }

        /// <summary>
        /// Help topics of the processing assistant (the map id of the processing topic, as BasicProcessingView opens it).
        /// </summary>
        public enum AssistantContext
        {
            Processing = 38
        }

        public static bool ShowHelp(Control parent, AssistantContext context)
        {
            return ShowHelp(parent, (int)context);
        }

        public static bool ShowHelp(Control parent, int mapID)
        {
            try
            {
                // This runs only while mRoboHelpAPI is null, so the file and the EZ flag are
                // chosen once per process and later UI culture changes have no effect.
                if (mRoboHelpAPI == null)
                {
                    InitDataMember();
                }
                mapID = CorrectMapID(mapID);
                // With no parent control, handle 0 is passed.
                int parentHandle = (parent != null) ? (int)parent.Handle.ToInt64() : 0;
                mRoboHelpAPI.RH_ShowHelp(parentHandle, helpFile, 1, mapID);
            }
            catch (Exception)
            {
            }

            return true;
        }

        private static int CorrectMapID(int mapID)
        {
            int offset = 0;
            if (usingEZHelp == true)
            {
                // For example, Processing (38) opens topic 338 in the EZ file but stays 38 in the
                // full file.
                offset = 300;
            }
            return (mapID + offset);
        }

        private static void InitDataMember()
        {
            mRoboHelpAPI = new RoboHelpAPI.CRoboHelpAPI();
            GetHelpFile();
        }

        private static string DetermineHelpFolderName()
        {
            string fullPathName = Path.Combine(Application.StartupPath, "Help");
            System.Globalization.CultureInfo cultureInfo = Thread.CurrentThread.CurrentUICulture;
            // This is a prefix match on the culture name, so "de-AT" uses Help\de, and any "zh"
            // culture, including "zh-TW", uses the zh-cn folder.
            if (cultureInfo.Name.StartsWith("it"))
            {
                fullPathName = Path.Combine(fullPathName, "it");
            }
            else if (cultureInfo.Name.StartsWith("de"))
            {
                fullPathName = Path.Combine(fullPathName, "de");
            }
            else if (cultureInfo.Name.StartsWith("fr"))
            {
                fullPathName = Path.Combine(fullPathName, "fr");
            }
            else if (cultureInfo.Name.StartsWith("es"))
            {
                fullPathName = Path.Combine(fullPathName, "es");
            }
            else if (cultureInfo.Name.StartsWith("ja"))
            {
                fullPathName = Path.Combine(fullPathName, "ja");
            }
            else if (cultureInfo.Name.StartsWith("zh"))
            {
                fullPathName = Path.Combine(fullPathName, "zh-cn");
            }

            // A missing language folder falls back to the base Help folder.
            if (Directory.Exists(fullPathName) == false)
            {
                fullPathName = Path.Combine(Application.StartupPath, "Help");
            }

            return fullPathName;
        }

        private static void GetHelpFile()
        {
            string helpFolder = DetermineHelpFolderName();
            helpFile = Path.Combine(helpFolder, "LAS_Help.chm");
            // Whether the EZ file exists is not checked, so helpFile names it even if it is
            // absent.
            if (File.Exists(helpFile) == false)
            {
                helpFile = Path.Combine(helpFolder, "LAS_EZ_Help.chm");
                usingEZHelp = true;
            }
        }
    }
}
