/*
 * Builds one objective's data from a MicObjectiveClass and exposes it through the Objective
 * overrides. The magnification is parsed, and a value below 0.01 marks the nosepiece slot as
 * empty. For a filled slot, the mode comes from the ModeType prefix. Aperture, objective type and
 * free working distance are looked up by article number in an XML database under the executable's
 * directory, and a description string is built from them. The parsed XML document and its
 * directory path sit in static fields, so every instance shares one load.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.XPath;
using System.Windows.Forms;
using System.Text;
using System.Diagnostics;
using System.Globalization;
using System.Text.RegularExpressions;
using VelmeTro.Framework.Diagnostics;

namespace VelmeTro.Framework.MicControl.Discovery
{
	/// <summary>
	/// Implements the Objective abstract class for a Coded component.
	/// </summary>
	public class DiscoveryObjective : Objective
	{
		/// <summary>
		/// Create a new Objective object from the MicObjectiveClass object
		/// passed in.
		/// </summary>
		/// <param name="objective">A MicObjectiveClass object that contains the data about the objective</param>
		public DiscoveryObjective(MicObjectiveClass objective)
		{
			// The message is traced before the throw, and no field is assigned.
			if (objective == null)
			{
                string message = "objective parameter must not be null";
                IxleNor.Trace(true, message);
				throw new NullReferenceException(message);
			}

			m_objective = objective;

			// Get magnification as a string and convert to a double
			if (!double.TryParse(objective.Magnification, NumberStyles.Number, 
				CultureInfo.InvariantCulture.NumberFormat, out magnification))
			{
				// A magnification that does not parse becomes 0, which is below MinMagnification,
				// so the slot counts as empty.
				magnification = 0;
			}

			// For example, "0" or unparsable text gives 0 < 0.01, so the slot is empty, while "10"
			// gives a filled slot.
			if (magnification < MinMagnification)
				empty = true;

			// Empty slots keep the defaults: article number "", mode Unknown, and zero for
			// aperture, step width and working distance.
			if (!empty)
			{
				articleNo = objective.ArticleNumber;

				// The prefix test ignores case, so both "Dry" and "DRY objective" match. The
				// prefixes are tried in the order dry, immersion, combi.
				if (objective.ModeType.ToUpper(CultureInfo.InvariantCulture).StartsWith("DRY"))
				{
					mode = ModeType.Dry;
				}
				else if (objective.ModeType.ToUpper(CultureInfo.InvariantCulture).StartsWith("IMM"))
				{
					mode = ModeType.Immersion;
				}
				else if (objective.ModeType.ToUpper(CultureInfo.InvariantCulture).StartsWith("COMBI"))
				{
					mode = ModeType.Combi;
				}
				else
				{
					mode = ModeType.Unknown;
				}

				zStepWidth = objective.StepWidth;

				// This has to run before the description is built, because the description appends
				// numericalAperture.
				SetNumericalAperture(objective.ArticleNumber);

				// Example: magnification "10", NA 0.3, type "Plan" and mode "Dry" give "10x/0.3
				// Plan Dry". A failed type lookup appends "", which leaves two spaces.
				StringBuilder temp = new StringBuilder(objective.Magnification);
				if (!objective.Magnification.ToLower(CultureInfo.InvariantCulture).EndsWith("x"))
				{
					temp.Append("x");
				}
				temp.Append("/");
				temp.Append(numericalAperture.ToString(CultureInfo.InvariantCulture));
				temp.Append(" ");
				temp.Append(GetValueFromObjXML(objective.ArticleNumber, "ObjectiveType"));
				temp.Append(" ");
				temp.Append(objective.ModeType);

				description = temp.ToString();

                string workingDistString = GetValueFromObjXML(articleNo, "FreeWorkingDistance");
                // The result is in micrometres, or -1 when the value is missing or unparsable.
                workingDistance = ParseWorkingDistance(workingDistString);
			}
			else
			{
				description = "Empty";
			}
		}

        private double ParseWorkingDistance(string workingDistString)
        {
            // -1 marks the distance as unknown. It stays -1 for an empty string, for a failed
            // parse, and for the caught exceptions.
            double workingDistInUM = -1;
            try
            {
                if (workingDistString.Length > 0)
                {
                    // A leading "digits,digits" value selects German rules, where the comma is the
                    // decimal separator. Otherwise British rules apply, with a dot decimal. For
                    // example, "0,17" gives 0.17 mm, which is 170 µm, and "2.5" gives 2500 µm.
                    CultureInfo currentLanguageSettings = germanCulture;
                    string regExpression = @"^([0-9]+,[0-9]+)";
                    Match match = Regex.Match(workingDistString, regExpression);
                    if (!match.Success)
                    {
                        currentLanguageSettings = britishCulture;
                    }
                    double workingDistInMM;
                    if (double.TryParse(workingDistString, NumberStyles.Any, currentLanguageSettings, out workingDistInMM))
                    {
                        workingDistInUM = workingDistInMM * 1000;
                    }
                }
            }
            catch (ArgumentException)
            {
                workingDistInUM = -1;
            }
            catch (FormatException)
            {
                workingDistInUM = -1;
            }
            catch (OverflowException)
            {
                workingDistInUM = -1;
            }
            return workingDistInUM;
        }

        #region Overrides

        public override string Description
		{
			get { return description; }
		}

		public override double Magnification
		{
			get {return magnification;}
		}

		public override string ArticleNo
		{
			get { return articleNo;}
		}

		public override Objective.ModeType Mode
		{
			get {return mode ;}
		}

		public override int ZStepWidth
		{
			get {return zStepWidth;}
		}

		public override bool Empty
		{
			get {return empty ;}
		}

		public override double NumericalAperture
		{
			get {return numericalAperture ;}
		}

		public override double WorkingDistance
		{
			get {return workingDistance; }
		}

		#endregion

		#region Local Fields

		/// <summary>
		/// This is the threshold below which a parsed magnification marks the slot empty.
		/// </summary>
		private const double MinMagnification = 0.01;
		private string articleNo = "";
		private string description;
		private double magnification;
		private Objective.ModeType mode = Objective.ModeType.Unknown;
		private int zStepWidth;
		private bool empty;
		private double numericalAperture;
		private double workingDistance;
		private MicObjectiveClass m_objective;
		/// <summary>
		/// These cultures are created for each instance and are used only by ParseWorkingDistance.
		/// </summary>
		private CultureInfo germanCulture = new CultureInfo("de-DE");
        private CultureInfo britishCulture = new CultureInfo("en-GB");

		#endregion

		/// <summary>
		/// CompatibleContrastMethod checks the ObjectiveClass for compatible contrast methods
		/// and matches with 'method' if supporting valid.
		/// </summary>
		/// <param name="method">Contrast method, e.g. BF,DIC,PHC,POL...</param>
		/// <returns>True if compatible contrast method found. Returns true because we can't check.</returns>
		public override bool CompatibleContrastMethod(string method)
		{
			// Otherwise the check is delegated to the wrapped objective.
			if (m_objective == null)
				return true;
			else
				return  m_objective.IsValidMethod(method);
		}

		/// <summary>
		/// GetObjectivesXMLFile looks for the optimised file first and falls back to the full file.
		/// </summary>
		private const string OptimisedXmlFileName = "Objectives_only.xml";
		private const string OriginalXmlFileName = "Objectives.xml";
		/// <summary>
		/// The document is loaded from whichever file is found on the first lookup and is then
		/// reused by every instance, without checking the path again.
		/// </summary>
		private static XPathDocument objectivesDoc;
		private static string hwModelPath = null;
		/// <summary>
		/// This flag belongs to the instance. Once neither file is found, later lookups return ""
		/// without probing the disk again.
		/// </summary>
		private bool objXmlFileError = false;

		private void SetNumericalAperture(string artNo)
		{
			// The reset means a failed lookup or parse leaves the aperture at 0.
			numericalAperture = 0;
			string sNA = GetValueFromObjXML(artNo, "Aperture");

		    double parsedNA;
		    // The invariant culture expects a dot as the decimal separator, so "0.30" parses to
		    // 0.3.
		    if (double.TryParse(sNA, NumberStyles.Any, CultureInfo.InvariantCulture, out parsedNA))
		    {
		        numericalAperture = parsedNA;
		    }
		    else
		    {
                IxleNor.Trace(true, "DiscoveryObjective.SetNumericalAperture: Failed to convert NA as string to double.");
			}
		}

		private string GetObjectivesXMLFile()
		{
            // Returns null when neither file exists in the HWModel directory.
            string result = Path.Combine(HWModelPath, OptimisedXmlFileName);
			if (File.Exists(result))
				return result;

			result = Path.Combine(HWModelPath, OriginalXmlFileName);
			if (File.Exists(result))
				return result;

			return null;
		}

		private string HWModelPath
		{
			get
			{
				// The path is computed once and cached in a static field: "Libraries\HWModel\"
				// under the executable's directory.
				if (hwModelPath == null)
				{
					string workingDirectory = Path.GetDirectoryName(Application.ExecutablePath);
                    string relativePath = "Libraries\\HWModel\\";
                    hwModelPath = Path.Combine(workingDirectory, relativePath);
				}
				return hwModelPath;
			}
		}

		private string GetValueFromObjXML(string artNo, string parameter)
		{
			string result = "";
			// After the file has been found missing, every call returns "" at once.
			if (!objXmlFileError)
			{
				string objectivesFileName = GetObjectivesXMLFile();
				if (objectivesFileName == null)
				{
					objXmlFileError = true;
				}
				else
				{
					try
					{
						// The document is loaded lazily on the first lookup and is never reloaded.
						if (objectivesDoc == null)
						{
							objectivesDoc = new XPathDocument(objectivesFileName);
						}
                        XPathNavigator nav = objectivesDoc.CreateNavigator();
                        string nodeQuery = @"/ObjectiveDB/Objektive";
						XPathNodeIterator xpni = nav.Select(nodeQuery);
                        string articleNumberQuery = @"ArticleNo";
						bool possibleMatchFound = false;
						// Scans the Objektive elements in document order. The scan stops at the
						// first entry whose single ArticleNo equals artNo and which has exactly
						// one requested child. A matching entry with zero or several such children
						// is traced, and the scan continues.
						while (xpni.MoveNext() && !possibleMatchFound)
						{
                            XPathNavigator navClone = xpni.Current.Clone();
							XPathNodeIterator childIter= navClone.Select(articleNumberQuery);
							// Entries with zero or several ArticleNo children are traced and
							// skipped.
							if (childIter.Count == 1)
							{
								childIter.MoveNext();

								// This is an exact, case-sensitive string comparison.
								if (childIter.Current.Value == artNo)
								{
									XPathNodeIterator paramIter = navClone.Select(parameter);
									if (paramIter.Count == 1)
									{
										paramIter.MoveNext();
										result = paramIter.Current.Value;
										possibleMatchFound = true;
									}
									else
									{
                                        string errorMessage = "";
										if (paramIter.Count < 1)
										{
                                            errorMessage = "Error: \"" + nodeQuery + "\" node missing \"" + parameter + "\" sub-node";
										}
										else
										{
                                            errorMessage = "Error: \"" + nodeQuery + "\" contains " + paramIter.Count.ToString(CultureInfo.InvariantCulture) + " " + parameter + " nodes";
										}
										// No result is set here, so a later entry with the same
										// article number can still supply the value.
										IxleNor.Trace(true, errorMessage);
									}
								}
							}
							else
							{
                                string errorMessage = "";
								if (childIter.Count < 1)
								{
                                    errorMessage = "Error: \"" + nodeQuery + "\" node missing \"" + articleNumberQuery + "\" sub-node";
								}
								else
								{
                                    errorMessage = "Error: \"" + nodeQuery + "\" contains " + childIter.Count.ToString(CultureInfo.InvariantCulture) + " " + articleNumberQuery + " nodes";
								}
								IxleNor.Trace(true, errorMessage);
							}
						}
					}
					catch (ArgumentException exc)
					{
                        // Load and query errors are traced only, and the result stays "".
                        string errorMessage = "DiscoveryObjerctive.GetValueFromObjXML(): " + exc.Message;
                        IxleNor.Trace(true, errorMessage);
					}
					catch (XmlException exc)
					{
                        string errorMessage = "DiscoveryObjerctive.GetValueFromObjXML(): " + exc.Message;
                        IxleNor.Trace(true, errorMessage);
                    }
					catch (XPathException exc)
					{
                        string errorMessage = "DiscoveryObjerctive.GetValueFromObjXML(): " + exc.Message;
                        IxleNor.Trace(true, errorMessage);
					}
				}
			}

			// Returns "" when there is no file, no matching entry, or an error occurred.
			return result;
		}
	}
}
