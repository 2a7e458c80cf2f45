/*
 * Loads a table of fluorescence filter cubes from FluoCubes.xml in a given folder into a DataSet
 * once, at construction, and answers later lookups from that in-memory copy. The constructor fills
 * theFluoDataSet, which GetAllFluoNames and GetFluoInfo then read through its FluoCubes table and
 * columns such as MicFilterCubeName, so construction must come first. The constructor and
 * GetFluoInfo catch exceptions and write the message, source and stack trace to HardwareInfo.error
 * beside the executing assembly instead of throwing.
 */
using System;

using System.Runtime.InteropServices;
using System.Data;
using System.IO;
using System.Xml;

namespace VelmeTro.Framework.HardwareInfo
{
    // <summary>
    // Provides information about the fluorescence filter cubes.
    // </summary>

    [Guid("07E82519-D652-4add-952B-F3888CCAE826")]
    public class FluoInfo : IFluoInfo
    {
        /// <summary>
        /// Filled by the constructor and only read afterwards; it is not reloaded if the XML file
        /// changes later.
        /// </summary>
        protected DataSet theFluoDataSet = null;

        public FluoInfo(string sDatapath)
        {
            try
            {
                // The folder and file name are joined with a backslash, so a folder C:\data yields
                // C:\data\FluoCubes.xml, and a trailing backslash in sDatapath gives a doubled
                // one.
                string dataPathXML = sDatapath + "\\FluoCubes.xml";


                theFluoDataSet = new DataSet("FluoCubes");
                XmlReaderSettings settings = new XmlReaderSettings();
                // The reader refuses DTDs and, with no resolver, fetches no external resources
                // while parsing.
                settings.DtdProcessing = DtdProcessing.Prohibit;
                settings.XmlResolver = null;
                using (XmlReader reader = XmlReader.Create(dataPathXML, settings))
                {
                    // Auto mode uses an inline schema if the file has one and otherwise infers
                    // tables and columns from the elements.
                    theFluoDataSet.ReadXml(reader, System.Data.XmlReadMode.Auto);
                }
            }
            catch (System.Exception e)
            {
                // Parent of the assembly's file path is its directory, so the error file lands
                // next to the assembly; CreateText replaces any earlier file, so only the latest
                // exception is kept.
                string strSelfPath = System.Reflection.Assembly.GetExecutingAssembly().Location;
                DirectoryInfo dirInfo = new DirectoryInfo(strSelfPath);
                string psErrorFile = dirInfo.Parent.FullName + "\\HardwareInfo.error";

                StreamWriter sr;
                sr = File.CreateText(psErrorFile);

                sr.Write("Exception occur:\n");
                sr.Write(e.Message);
                sr.Write("\n");
                sr.Write(e.Source);
                sr.Write("\n");
                sr.Write(e.StackTrace);
                sr.Write("\n");

                sr.Close();
            }
        }

        public void GetAllFluoNames(out string csFilterNames)
        {
            DataTable dfTable = theFluoDataSet.Tables["FluoCubes"];
            csFilterNames = "";

            foreach (DataRow row in dfTable.Rows)
            {
                // Each name is followed by a comma, so cubes A and B give "A,B," with a trailing
                // separator, and an empty table gives an empty string.
                csFilterNames = csFilterNames + row["MicFilterCubeName"].ToString() + ",";
            }
        }

        public void GetFluoInfo(string csMicFilterCubeName, out string csExcitationRange,
                                   out string csExcitationFilter, out string csDichromaticMirror,
                                   out string csSuppressionFilter, out string csDazzleProtection,
                                   out string csDescription)
        {
            // Every output starts as an empty string so the out parameters are set on all paths,
            // including no match and the catch block.
            csExcitationRange = "";
            csExcitationRange = "";
            csExcitationFilter = "";
            csDichromaticMirror = "";
            csSuppressionFilter = "";
            csDazzleProtection = "";
            csDescription = "";

            try
            {
                DataTable dfTable = theFluoDataSet.Tables["FluoCubes"];
                // Single quotes are doubled to keep the name inside the Select literal, so a'b
                // becomes MicFilterCubeName = 'a''b'; a null name searches for the empty string.
                string csExpression = "MicFilterCubeName = '" + (csMicFilterCubeName ?? "").Replace("'", "''") + "'";

                DataRow[] foundRows;

                // select the rows that match the given filter cube name
                foundRows = dfTable.Select(csExpression);
                // Only the first matching row is used; with no match all outputs stay empty.
                if (0 < foundRows.Length)
                {
                    // These direct string casts throw when a column holds DBNull or is missing,
                    // which lands in the catch block with the fields read so far already set.
                    csExcitationRange = (string)foundRows[0]["ExcitationRange"];
                    csExcitationFilter = (string)foundRows[0]["ExcitationFilter"];
                    csDichromaticMirror = (string)foundRows[0]["DichromaticMirror"];
                    csSuppressionFilter = (string)foundRows[0]["SuppressionFilter"];
                    csDazzleProtection = (string)foundRows[0]["DazzleProtection"];
                    csDescription = (string)foundRows[0]["Description"];
                }
            }
            catch (System.Exception e)
            {
                string strSelfPath = System.Reflection.Assembly.GetExecutingAssembly().Location;
                DirectoryInfo dirInfo = new DirectoryInfo(strSelfPath);
                string psErrorFile = dirInfo.Parent.FullName + "\\HardwareInfo.error";

                StreamWriter sr;
                sr = File.CreateText(psErrorFile);

                sr.Write("Exception occur:\n");
                sr.Write(e.Message);
                sr.Write("\n");
                sr.Write(e.Source);
                sr.Write("\n");
                sr.Write(e.StackTrace);
                sr.Write("\n");

                sr.Close();
            }
        }

        public void GetExportDate(out string csDate)
        {
            // The date is today's, formatted with the current culture's short pattern, and does
            // not come from the XML file.
            DateTime theDateTime = DateTime.Today;
            // returns the current date
            csDate = theDateTime.ToShortDateString();

        }

    };
}
