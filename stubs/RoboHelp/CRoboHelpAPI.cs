// Stand-in for RoboHelp's context-help component (RoboHelpAPI.CRoboHelpAPI, a Windows COM/VB
// library that opens a compiled help file at a map ID). Only the member the program calls.
using System.Diagnostics;
using System.IO;

namespace RoboHelpAPI
{
    public class CRoboHelpAPI
    {
        /// <summary>
        /// Opens the help file with the desktop's viewer. Returns 0 when the file is missing,
        /// otherwise 1. Topic (mapId) selection needs RoboHelp's own viewer and is not done here.
        /// </summary>
        public int RH_ShowHelp(int hParent, string helpFile, int command, int mapId)
        {
            if (string.IsNullOrEmpty(helpFile) || !File.Exists(helpFile))
                return 0;
            Process.Start(new ProcessStartInfo(helpFile) { UseShellExecute = true });
            return 1;
        }
    }
}
