using System;
using System.IO;
using System.Resources;
using System.Reflection;
using System.Xml;
using System.Diagnostics;
using System.Text;
using VelmeTro.Framework.Diagnostics;

namespace VelmeTro.Framework {
	/// <summary>
	/// Parser for the calibration information.
	/// </summary>
    public class GeneralCalibrationParser {
		//Trace
		#region TraceSwitch
		protected TraceSwitch theTraceSwitcher = null; 
		#endregion TraceSwitch
		/// <summary> Holds the resource manager.</summary>
		protected ResourceManager theResouceManager = null;
		/// <summary>
		/// This is the full path to CalibrationInformation.xml. One file holds all users, each
		/// under its own UserName element.
		/// </summary>
		private string dataPath;
		private string currentUser;
		/// <summary> Constructor of the GeneralCalibrationParser class.</summary>
		public GeneralCalibrationParser(string dataPath, string currentUser) {
			theTraceSwitcher = new TraceSwitch("GeneralCalibrationParser","The Alrinor 'GeneralCalibrationParser' Tracer");
			IxleNor.Enter(theTraceSwitcher.TraceVerbose,"GeneralCalibrationParser.GeneralCalibrationParser()");
			IxleNor.Trace(theTraceSwitcher.TraceVerbose,"$Header: /RALVONO/Libraries/GeneralCalibrationParser/GeneralCalibrationParser.cs 2     18/08/04 12:31 Doe-j $");

			this.InitDataMember();
			this.dataPath = dataPath;
			// The separator is added only when missing. "C:\Data" and "C:\Data\" both give
			// C:\Data\CalibrationInformation.xml. A null dataPath throws here.
			if (!this.dataPath.EndsWith("\\"))
				this.dataPath += "\\";
			this.dataPath += "CalibrationInformation.xml";
			this.currentUser = currentUser;

			IxleNor.Leave(theTraceSwitcher.TraceVerbose,"GeneralCalibrationParser.GeneralCalibrationParser()");
		}
        /// <summary>
		/// Saves the one-pixel calibration for a certain name of a pixel length cale bar in a user specific file. 
		/// </summary>
		/// <param name="name">The name of the pixel length cale bar.</param>
		/// <param name="calibration">The one-pixel calibration and its units.</param>
		public void SaveCalibrationValue (string name, Calibration calibration) {
			XmlDocument doc = new XmlDocument();
			// With no resolver, Load fetches no external DTDs or entities referenced by the file.
			doc.XmlResolver = null;
			// Every failure in this block is traced and not rethrown. The caller cannot tell
			// whether the file was written.
			try {
				// Units are normalized before being stored, so the file keeps the UnitStrings
				// spelling.
				calibration.Units = CorrectUnits(calibration.Units);
				if (!File.Exists(dataPath)) {
					// This creates a document holding only an empty CalibrationInformation root.
					// WriteEndDocument closes the open root element.
					FileStream fs = File.Create(dataPath);
					XmlTextWriter wr = new XmlTextWriter(fs, Encoding.UTF8);
					wr.WriteStartDocument();
					wr.WriteStartElement("CalibrationInformation");
					wr.WriteEndDocument();
					wr.Close();
				}
				if ( File.Exists(dataPath) ) {
					doc.Load(dataPath);
					//first search the right user name
					XmlNodeList userNameList = doc.GetElementsByTagName("UserName");
					XmlNode userNode = null;
					if (userNameList.Count > 0) {
						for (int i=0; i<userNameList.Count; i++) {
							// User matching is exact and case-sensitive, and the first match wins.
							// A UserName element without a Name attribute throws, and the save is
							// abandoned.
							if (userNameList[i].Attributes.GetNamedItem("Name").Value == currentUser) {
								userNode = userNameList[i];
								break;
							}
						}
					}
					if (userNode == null) {
						//the user has no node so make one
						XmlElement userElem = doc.CreateElement("UserName");
						XmlAttribute userNameAttr = doc.CreateAttribute("Name");
						userNameAttr.Value = currentUser;
						userElem.SetAttributeNode(userNameAttr);
						userNode = doc.DocumentElement.AppendChild(userElem);
					}
					if (userNode != null) {
						XmlNodeList userChildList = userNode.ChildNodes;
						bool found = false;
						// An existing setting is updated in place. Only the first setting with
						// this name changes.
						foreach ( XmlNode test in userChildList ) {
							if ( test.LocalName == "CalibrationSetting" ) {								
								if ( test.Attributes.GetNamedItem("Name").Value == name) {
									((XmlElement)test).SetAttribute("OnePixel", XmlConvert.ToString(calibration.CalibrationValue));
									((XmlElement)test).SetAttribute("Units", calibration.Units);
									found = true;
									break;
								}
							}
						}
						if (!found) {
							XmlElement xmlElem = doc.CreateElement("CalibrationSetting");
							XmlAttribute xmlAttribName = doc.CreateAttribute("Name");
							xmlAttribName.Value = name; 
							XmlAttribute xmlAttribCalib = doc.CreateAttribute("OnePixel");
							xmlAttribCalib.Value = XmlConvert.ToString(calibration.CalibrationValue);
							XmlAttribute xmlAttribUnits = doc.CreateAttribute("Units");
							xmlAttribUnits.Value = calibration.Units;
							xmlElem.SetAttributeNode(xmlAttribName);
							xmlElem.SetAttributeNode(xmlAttribCalib);
							xmlElem.SetAttributeNode(xmlAttribUnits);
							userNode.AppendChild(xmlElem);
						}
					}
					doc.Save(dataPath);
				}
			}	catch (Exception ex) { IxleNor.Trace (true, ex.Message); }
		}
        /// <summary>
		/// Gets the one-pixel calibration for a certain name of a pixel length cale bar from a user specific file. 
		/// </summary>
		/// <param name="name">The name of the pixel length cale bar.</param>
		/// <returns>The one-pixel calibration.</returns>
		public Calibration GetStoredCalibrationValue (string name) {
			// This default, 1 microns, is returned when the file, user or setting is absent, or
			// when reading fails.
			Calibration calibration = new Calibration(1, "microns");
			XmlDocument doc = new XmlDocument();
			doc.XmlResolver = null;
			try {
				if ( File.Exists(dataPath) ) {
					doc.Load(dataPath);
					//first search the right user name
					XmlNodeList userNameList = doc.GetElementsByTagName("UserName");
					XmlNode userNode = null;
					if (userNameList.Count > 0) {
						for (int i=0; i<userNameList.Count; i++) {
							if (userNameList[i].Attributes.GetNamedItem("Name").Value == currentUser) {
								userNode = userNameList[i];
								if (userNode == null)
									break;
								XmlNodeList userChildList = userNode.ChildNodes;
								foreach ( XmlNode test in userChildList ) {
									if ( test.LocalName == "CalibrationSetting" ) {										
										if ( test.Attributes.GetNamedItem("Name").Value == name) {												
											calibration.CalibrationValue = XmlConvert.ToDouble(test.Attributes.GetNamedItem("OnePixel").Value);
											calibration.Units = test.Attributes.GetNamedItem("Units").Value;
											break;
										}
									}
								}
								// Only the first UserName element matching the current user is
								// searched. Later duplicates are ignored.
								break;
							}
						}						
					}
				}	
			}	catch (Exception ex) { IxleNor.Trace (true, ex.Message); }
			calibration.Units = CorrectUnits(calibration.Units);
			return calibration;
		}
		/// <summary>
		/// Deletes the one-pixel calibration for a certain name of a pixel length cale bar from a user specific file. 
		/// </summary>
		/// <param name="name">The name of the pixel length cale bar.</param>
		public void DeleteStoredCalibrationValue (string name) {
			XmlDocument doc = new XmlDocument();
			doc.XmlResolver = null;
			try {
				if ( File.Exists(dataPath) ) {
					doc.Load(dataPath);
					//first search the right user name
					XmlNodeList userNameList = doc.GetElementsByTagName("UserName");
					XmlNode userNode = null;
					if (userNameList.Count > 0) {
						for (int i=0; i<userNameList.Count; i++) {
							if (userNameList[i].Attributes.GetNamedItem("Name").Value == currentUser) {
								userNode = userNameList[i];
								if (userNode == null)
									break;
								XmlNodeList userChildList = userNode.ChildNodes;
								foreach ( XmlNode test in userChildList ) {
									if ( test.LocalName == "CalibrationSetting" ) {										
										if ( test.Attributes.GetNamedItem("Name").Value == name) {
											// The break right after RemoveChild stops enumerating
											// the changed child list. The file is saved only when
											// a setting was actually removed.
											userNode.RemoveChild(test);
											doc.Save(dataPath);
											break;
										}
									}
								}
								break;
							}
						}						
					}
				}	
			}	catch (Exception ex) { IxleNor.Trace (true, ex.Message); }
		}
		///<summary />
		protected void InitDataMember() {
			IxleNor.Enter(theTraceSwitcher.TraceVerbose,"GeneralCalibrationParser.InitDataMember()");
			theResouceManager = new System.Resources.ResourceManager("VelmeTro.Framework.Resources.GeneralCalibrationParserStrings", System.Reflection.Assembly.GetExecutingAssembly());
			IxleNor.Leave(theTraceSwitcher.TraceVerbose,"GeneralCalibrationParser.InitDataMember()");
		}
		private string CorrectUnits(string oldUnits) {
			string newUnits = oldUnits;
			// The comparison ignores case, and a match is replaced by the enum member's exact
			// name: "MILLIMETERS" becomes "Millimeters". Unmatched units are returned unchanged,
			// and null units throw.
			if (oldUnits.ToUpper() == Enum.GetName(typeof(UnitStrings),UnitStrings.Pixels).ToUpper()) 
				newUnits = Enum.GetName(typeof(UnitStrings),UnitStrings.Pixels);
			if (oldUnits.ToUpper() == Enum.GetName(typeof(UnitStrings),UnitStrings.Nanometers).ToUpper()) 
				newUnits = Enum.GetName(typeof(UnitStrings),UnitStrings.Nanometers);
			if (oldUnits.ToUpper() == Enum.GetName(typeof(UnitStrings),UnitStrings.Centimeters).ToUpper()) 
				newUnits = Enum.GetName(typeof(UnitStrings),UnitStrings.Centimeters);
			if (oldUnits.ToUpper() == Enum.GetName(typeof(UnitStrings),UnitStrings.Millimeters).ToUpper()) 
				newUnits = Enum.GetName(typeof(UnitStrings),UnitStrings.Millimeters);
			if (oldUnits.ToUpper() == Enum.GetName(typeof(UnitStrings),UnitStrings.Meters).ToUpper()) 
				newUnits = Enum.GetName(typeof(UnitStrings),UnitStrings.Meters);
			return newUnits;			
		}
	}
}
