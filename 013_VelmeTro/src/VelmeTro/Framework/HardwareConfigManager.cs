/*
 * Finds the framework install directory and the common application-data directory, then uses the
 * ahmconfig.xml file in the latter for two user actions: launching the external HardwareSetup.exe
 * tool, and preparing and showing the firmware-download dialog. Initialise must run first, because
 * it stores the framework services and both directory paths that every later method reads.
 * Firmware preparation reads the microscope unit and stand from ahmconfig.xml, parses the matching
 * driver XML into pre, main and post execution steps, and extracts firmware.dld from the local
 * package into a temp folder to read its version. All of this is then handed to
 * FirmwareDownloadForm. Three of the four XML readers catch and trace load errors instead of
 * throwing them.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using System.Resources;
using System.Reflection;

using VelmeTro.Utils;
using Alrinor.HCM;

using VelmeTro.GUI;
using VelmeTro.Framework.Diagnostics;

namespace VelmeTro.Framework
{
	public class HardwareConfigManager : IFrameworkManager, IHardwareConfigManager
	{
		/// <summary>
		/// Assigned only in Initialise and null until then; GetFrameworkInstallDir reads
		/// IsRunningLASEducational from it, so no path can be computed before Initialise.
		/// </summary>
		private IFrameworkServices framework; 

		/// <summary>
		/// Supplies the localized splash label, message texts and captions used by the dialogs in
		/// this class.
		/// </summary>
		public ResourceManager theResouceManager;

		// string-objects, that represent environment-specific information 

		private string									m_sRALVONORootDirectory = "";
        /// <summary>
        /// Set by ShowFirmwareUpdate before OpenLocalFirmwarePackage and GetLocalFirmwareVersion
        /// run, because both build their package and temp paths from it.
        /// </summary>
        private string                                  _sLocalFirmwarePath = "";    // Firmware path
        /// <summary>
        /// File name of the local package, taken from the driver XML's mainexec arguments; stays
        /// empty when no mainexec step exists.
        /// </summary>
        private string                                  _sLocalFirmwareFile = "";    // Firmware file
		private string									_sLocalFirmwareVersion = "";
		/// <summary>
		/// Taken from the framework's CommonAppDataPath; ahmconfig.xml, the lgm folder and the
		/// firmware folder are all located under it.
		/// </summary>
		private string									m_sAppCommonDataDirectory = "";

		public HardwareConfigManager()
		{
			// Looks up the named resource set in this assembly; every GetString call in this class
			// goes through it.
			theResouceManager = new ResourceManager("VelmeTro.Framework.Resources.HardwareConfigMangerStrings", Assembly.GetExecutingAssembly());
		}


		#region IFrameworkManager Members

		/// <summary>
		/// Stores the services, resolves both directories, and on a first start without
		/// ahmconfig.xml runs the hardware setup tool before the application continues. Educational
		/// mode skips that setup step. Always returns true.
		/// </summary>
		public bool Initialise(SplashScreen theSplash, IFrameworkServices framework)
		{
			this.framework = framework;

			string a = theResouceManager.GetString("LoadConfigurations");
			theSplash.SetLabel(a);
			// Must come after the framework is assigned, because GetFrameworkInstallDir
			// dereferences it.
			m_sRALVONORootDirectory = GetFrameworkInstallDir();
			m_sAppCommonDataDirectory = this.framework.CommonAppDataPath;

			theSplash.ResetSubProgress();


			// The splash is hidden while the setup tool may be running, so it cannot cover the
			// tool window or its messages, and it is shown again afterwards.
			theSplash.Hide();
			if (!IsAHMConfigFileAvailable() && !framework.IsRunningLASEducational)
			{
				ShowHardwareConfigManager(this, null);
			}
			theSplash.Show();
			return true;
		}

		#endregion

		#region IHardwareConfigManager Members

		/// <summary>
		/// Has the event-handler signature so it can be wired to a UI event. It is also called
		/// directly from Initialise with a null EventArgs.
		/// </summary>
		public void ShowHardwareConfigManager(object sender, System.EventArgs e) 
		{
			string sMsg = "";
			string sCaption = "";
			string sHWParams = "";
			string sHWConfigDir = "";
			string sHWConfigProg = "";
			bool bPluginIsExecuting = false;

			// when the hardware configuration is invoked we have to check if a plugin is running
			if(framework.PluginManager.ActivePlugin != null)
				bPluginIsExecuting = true;

			
			// An empty root means the registry value was missing, because GetFrameworkInstallDir
			// turns null into an empty string; that case only shows the NoRegEntry error.
			if(0 < m_sRALVONORootDirectory.Length)
			{
				// The data directory is quoted so that a path containing spaces reaches the tool
				// as a single argument.
				sHWParams = "\"" + m_sAppCommonDataDirectory + "\"";
				sHWConfigProg = GetFullHWModelPath("HardwareSetup.exe");

				if(File.Exists(sHWConfigProg))
				{
					Process hwSetupProcess = new Process();
					hwSetupProcess.StartInfo.FileName = sHWConfigProg;
					hwSetupProcess.StartInfo.WorkingDirectory = sHWConfigDir;
					hwSetupProcess.StartInfo.Arguments = sHWParams;
					hwSetupProcess.Start();

					// Enable / Disable LAS UI Main Form
					EnableLASUserInterface(false);

					// When ahmconfig.xml already exists, the wait runs in 200 ms slices with
					// Application.DoEvents so the disabled main form keeps repainting. On the
					// first-run path from Initialise it blocks until the tool exits.
					if (IsAHMConfigFileAvailable())
					{
						// When the LAS-GUI starts the first time, the messagepump of the GUI shouldn't wait until the HardwareConfiguration is closed !!
						while (!hwSetupProcess.WaitForExit(200))
						{
							Application.DoEvents();
						}
					}
					else
						hwSetupProcess.WaitForExit();

					// Enable / Disable LAS UI Main Form
					EnableLASUserInterface(true);


					// The plugin state was captured before the tool started, so the restart notice
					// refers to a plugin that was active during reconfiguration.
					if(bPluginIsExecuting)
					{
						sMsg	 = theResouceManager.GetString("Restart");
						sCaption = theResouceManager.GetString("ImportantInfo");					
						RALVONOMessageBox.Show(sMsg, sCaption, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					}
				}
				else
				{
					RALVONOMessageBox.Show("Could not find file:\n\n" + sHWConfigProg, "Error");
				}
			}
			else
			{
				sMsg	 = theResouceManager.GetString("NoRegEntry");
				sCaption = theResouceManager.GetString("ManagerInitError");					
				RALVONOMessageBox.Show(sMsg, sCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		// --------------------------

		
		private void EnableLASUserInterface(bool bState)
		{
			// Each level is null-checked, so the call does nothing when the GUI manager or main
			// form does not exist yet, for example during Initialise.
			if(framework != null)
			{
				if(framework.GUIManager != null)
				{
					Form mainform = framework.GUIManager.GetMainForm();
					if(mainform != null)
						mainform.Enabled = bState;
				}
			}
		}

		
		
		/// <summary>
		/// Returns true only when the install root is known and ahmconfig.xml exists in the common
		/// data directory. The file is never looked for while the root is empty.
		/// </summary>
		private bool IsAHMConfigFileAvailable()
		{
			string sAHMConfigFile = "";
			
			if(m_sRALVONORootDirectory != "")
			{
				sAHMConfigFile = m_sAppCommonDataDirectory + "\\ahmconfig.xml";

				if(File.Exists(sAHMConfigFile))
				{
					return true;
				}
				else
				{
					return false;
				}
			}
			else
			{
				return false;
			}

		}



		// ------------------------ Firmware-Update ----------------------

		public void ShowFirmwareUpdate(object sender, System.EventArgs e)
		{
			string												sMsg = "";
			string												sMsg2 = "";
			string												strErr = "Error";
			string												strInfo = "Information";

			string												sUnit = "";
			string												sStand = "";
			string												sMicroType = "";

			string												sCOM = "";

		


			// get the resource-strings
			strErr  = theResouceManager.GetString("Error");
			strInfo = theResouceManager.GetString("Info");

			// The order of checks is config file present, demo unit, microscope family known, no
			// active plugin, driver XML present. Each failed check shows a message and returns,
			// except the final skywalker fallback.
			if (IsAHMConfigFileAvailable() == false)
			{
				// show the message
				sMsg  = theResouceManager.GetString("NoHardwareSetup1");
				sMsg2 = theResouceManager.GetString("NoHardwareSetup2");
				RALVONOMessageBox.Show(sMsg + "\n" + sMsg2, strErr, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			
			// Paths are derived from the data directory; for C:\Data they become C:\Data\lgm,
			// C:\Data\lgm\firmware, C:\Data\lgm\micdld2.exe and C:\Data\ahmconfig.xml.
			FirmwareDownloadForm FirmwareForm = new FirmwareDownloadForm();
			FirmwareForm.UpdateAvailable = false;
			FirmwareForm.strRALVONORoot = m_sRALVONORootDirectory;
			FirmwareForm.strCommonAppDataPath = m_sAppCommonDataDirectory;
			FirmwareForm.strLGMWorkingPath = m_sAppCommonDataDirectory + "\\lgm";
			FirmwareForm.strFirmwareWorkingPath = FirmwareForm.strLGMWorkingPath + "\\firmware";
			FirmwareForm.strFirmwareProgram = FirmwareForm.strLGMWorkingPath + "\\micdld2.exe";
			FirmwareForm.strAHMConfigFile = m_sAppCommonDataDirectory + "\\ahmconfig.xml";

			// get the type of microscope from the current AHM-Config-File
			FirmwareForm.strActualMicroscope = GetActualMicroscopeFromAHMConfig(ref sUnit, ref sStand, ref sCOM, FirmwareForm.strAHMConfigFile);
			// The unit and stand come back through the ref parameters; strActualMicroscope holds
			// only the family keyword, such as "janus", or an empty string.
			FirmwareForm.strUnitName = sUnit;
			FirmwareForm.strStandName = sStand;
			
			FirmwareForm.TopMost = true;

			// set the temporary working path for the firmware installation
			_sLocalFirmwarePath = FirmwareForm.strFirmwareWorkingPath;	


			// This is a case-sensitive substring test, so any unit name containing "demo" ends the
			// update here, before the driver XML is read.
			if(sUnit.IndexOf("demo") != -1)
			{
				sMsg  = theResouceManager.GetString("NoFirmwareUpdateForDemo");
				RALVONOMessageBox.Show(sMsg + "\n", strInfo, MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}

			// A known family selects its driver file; for example, "janus" gives <firmware
			// folder>\janus.xml.
			if (FirmwareForm.strActualMicroscope != "")
			{
				// check the "current" XML-Driver-File of the firmware package
				sMicroType = FirmwareForm.strActualMicroscope + ".xml";
				FirmwareForm.strDriverXMLFile = FirmwareForm.strFirmwareWorkingPath + "\\" + sMicroType;

				// check, if the Alrinor Application Suite is running, and therefore the firmware can't be updated !
				if(framework.PluginManager.ActivePlugin != null)
				{
					sMsg  = theResouceManager.GetString("CloseAllApps");
					RALVONOMessageBox.Show(sMsg, strErr, MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}


				// show the Firmware-Download-Form
				if(File.Exists(FirmwareForm.strDriverXMLFile))
				{
					// An update counts as available only when the driver XML defines a mainexec
					// step.
					FirmwareForm.dui = GetDeviceUpdateInfo(FirmwareForm.strDriverXMLFile);
					if((FirmwareForm.dui != null) && (FirmwareForm.dui.HasMainExec()))
					{		// there is already a local version of the firmware-package on the hard-disk
						FirmwareForm.UpdateAvailable = true;					
					}
				}
				else
				{	
					// there is no local version of the firmware-package on the hard-disk !
					RALVONOMessageBox.Show("Could not find the following file:\n\n" + FirmwareForm.strDriverXMLFile, "Error");
					FirmwareForm.UpdateAvailable = false;
					return;
				}

				// get the name of the local firmware-package
				if (FirmwareForm.UpdateAvailable)
				{
					string	sLocArgument = FirmwareForm.dui.m_sMainExecArgument;
					// Keeps everything after the first nine characters of the mainexec arguments
					// as the package file name. An argument shorter than nine characters makes
					// Substring throw ArgumentOutOfRangeException.
					_sLocalFirmwareFile = sLocArgument.Substring(9);				// remove prefix
					FirmwareForm.strLocalPackageName = _sLocalFirmwareFile;
				}
				else
				{
					_sLocalFirmwareFile = "";
				}
				

				// Version lookup failures are only traced, so the dialog still opens and
				// strLocalPackageVersion keeps the value it had before.
				try
				{
					DecompressCAB dc = new DecompressCAB();
					if(dc == null)
					{
						_sLocalFirmwareVersion = "?";
						FirmwareForm.strLocalPackageVersion = _sLocalFirmwareVersion;
					}
					else
					{
						// The extraction must succeed first, because GetLocalFirmwareVersion reads
						// temp\firmware.dld and then deletes the temp folder.
						if (OpenLocalFirmwarePackage(dc) == true)
						{
							_sLocalFirmwareVersion = GetLocalFirmwareVersion();		// get the version of the local firmware-package 
							FirmwareForm.strLocalPackageVersion = _sLocalFirmwareVersion;
						}
					}
				}
				catch (Exception ex)
				{
					IxleNor.Trace(true, "Error in ShowFirmwareUpdate. Message:{0}", ex.Message);
				}
				
				FirmwareForm.SetFramework(framework);
				FirmwareForm.SetStartStatus();
				// Modal; the form is disposed once the user closes it.
				FirmwareForm.ShowDialog(); 
				FirmwareForm.Dispose();

			}
			else
			{
				// in case of skywalker-microscopes: the firmware-update is communicated via the serial port
				// if the stand and microscope unit type can not identified via the hardware id's in the ahmconfig.xml
				// it is checked by name
				if(FirmwareForm.strUnitName == "skywalker")
				{
					// For skywalker units, the stand name stands in for the family and the fixed
					// file is <data>\lgm\firmware\FIRMWARE <stand>.dld, so stand "X" gives
					// "FIRMWARE X.dld". Any other unit with no known family shows nothing.
					FirmwareForm.strActualMicroscope = FirmwareForm.strStandName;
					FirmwareForm.strCOMPort = sCOM;
					FirmwareForm.SetFramework(framework);
					FirmwareForm.strLocalPackageVersion = "1.0";
					
					// set firmware file to system path
					string sSkywalkerFileName = m_sAppCommonDataDirectory + "\\lgm\\firmware\\FIRMWARE " + FirmwareForm.strStandName + ".dld";
					FirmwareForm.SetSkywalkerStartStatus(sSkywalkerFileName);
					FirmwareForm.ShowDialog(); 
					FirmwareForm.Dispose();
				}
			}
		}
        #endregion
		
		public void StartAutomaticFirmwareUpdate()
		{
		}


		/// <summary>
		/// Returns the family keyword found in the name of the configurations unit whose id is
		/// MICROSCOPE, and returns the unit name, stand and COM port through the ref parameters.
		/// The stand comes from serial-config, else usb-config, else the old-style param elements.
		/// </summary>
		public string GetActualMicroscopeFromAHMConfig(ref string strUnit, ref string strStand, 
													   ref string strCOM,  string strAHMConfigFile)
		{
			string													sMicroType = "";
			string													sValue = "";
			string													sBuf = "";
			XmlElement												ahmConfigElement = null;
			XmlElement												configurationsElement = null;
			XmlElement												unitElement = null;
			
			XmlParserContext xmlcontext = new XmlParserContext(null, null, null, XmlSpace.None);
			XmlTextReader xtr = new XmlTextReader(strAHMConfigFile);
			xtr.XmlResolver = null;
			XmlDocument xmlDoc = new XmlDocument();

			
			ClassXMLConfigReader xmlConfigReader = null; 

			xmlConfigReader = new ClassXMLConfigReader();

			// default
			strUnit = "";
			// strCOM is not reset here; it is only written by the skywalker branch or the
			// old-style branch, and the old-style branch writes it only while it is empty.
			strStand = "";

			// We don't want NodeType.Whitespace in the output
			xtr.WhitespaceHandling = WhitespaceHandling.None;
			
			// Read the xml to locate a node
			xtr.MoveToContent();
			
			// A load failure is traced, and DocumentElement is then null for the lookups that
			// follow.
			try { xmlDoc.Load(xtr); }
			catch (Exception ex)
			{
			    IxleNor.Trace(true, "Error in GetActualMicroscopeFromAHMConfig. Message:{0}", ex.Message);
			}
			ahmConfigElement = xmlDoc.DocumentElement;

			xtr.Close();

			configurationsElement = xmlConfigReader.GetDeviceCoreNode(ahmConfigElement, "configurations", "configurations");
			if (configurationsElement != null)
			{
				unitElement = xmlConfigReader.FindSubNodeWithAttribute(configurationsElement, "unit", "id", "MICROSCOPE");
				sBuf = unitElement.Attributes["name"].Value;

				strUnit = sBuf;				// assign the retrieved unit-type to the function-param

				// The first match wins in this order, so a name containing both "janus" and
				// "jupiter" yields "janus".
				if (sBuf.IndexOf("discovery") > -1)
					sValue = "discovery";
				else if (sBuf.IndexOf("janus") > -1)
					sValue = "janus";
				else if (sBuf.IndexOf("valentine") > -1)
					sValue = "valentine";
				else if (sBuf.IndexOf("jupiter") > -1)
					sValue = "jupiter";
				else
					sValue = "";
			}

			// now, determin wether we have a serial-config or an usb-config
			// serial-config:			microtype = 'legacy'
			// usb-config:				machine-type='e24'

			configurationsElement = xmlConfigReader.GetDeviceCoreNode(ahmConfigElement, "serial-config", "serial-config");
			// sBuf still holds the unit name read above, or an empty string when there was no
			// configurations section. The skywalker test requires the whole name to match exactly.
			if (configurationsElement != null)
			{
				// serial-config
				if (sBuf == "skywalker")
				{
					// Skywalker

					// determin the used COM-Port
					strCOM = configurationsElement.Attributes["comport"].Value;

					// determin the used Stand-Name
					XmlNodeList TagItem = ahmConfigElement.GetElementsByTagName("unit");
					if (TagItem.Count > 0)
					{
						XmlNodeList TagItem_param = ahmConfigElement.GetElementsByTagName("param");
						if(TagItem_param.Count > 0)
						{
							for (int i=0;i<TagItem_param.Count;i++)
							{
								XmlElement elementSectionUnitParam = (XmlElement)TagItem_param.Item(i);
								if (elementSectionUnitParam.HasAttributes)
								{
									// Stops at the first param element that has any attributes; if
									// that element lacks a Microscope attribute, GetAttribute
									// returns an empty stand.
									strStand = elementSectionUnitParam.GetAttribute("Microscope");
									break;
								}
							}
						}
					}
				}
				else
				{
					// all others
					sBuf = configurationsElement.Attributes["lgm-stand"].Value;
					strStand = sBuf;
				}
			}
			else
			{
				// usb-config is consulted only when serial-config is absent.
				configurationsElement = xmlConfigReader.GetDeviceCoreNode(ahmConfigElement, "usb-config", "usb-config");
				if (configurationsElement != null)
				{
					// usb-config
					sBuf = configurationsElement.Attributes["lgm-stand"].Value;
					strStand = sBuf;
				}
			}


			// check old style xml-file
			if (configurationsElement == null)
			{
				// This branch runs only when neither serial-config nor usb-config exists. Every
				// param element is visited, so a later Microscope value overwrites an earlier one,
				// and the value "0" maps to the manual-zoom text.
				XmlNodeList TagItem = ahmConfigElement.GetElementsByTagName("unit");
				if (TagItem.Count > 0)
				{
					XmlNodeList TagItemParam = ahmConfigElement.GetElementsByTagName("param");

					if(TagItemParam.Count > 0)
					{
						for (int i=0;i<TagItemParam.Count;i++)
						{
							// get the parameter which correspond to this unit-tag
							XmlElement elementSectionUnitParam = (XmlElement)TagItemParam.Item(i);
							if (elementSectionUnitParam.HasAttributes)
							{
								string strTag = elementSectionUnitParam.GetAttribute("Microscope");
								if (strTag != "")
								{
									if (strTag != "0")
									{
										// standard case
										sBuf = strTag;
										strStand = sBuf;
									}
									else
									{
										// Stereo-Microscope with manual Zoom !!
										sMicroType = "Stereomicroscope with manual Zoom";
										strStand = sMicroType;
									}
								}

								strTag = elementSectionUnitParam.GetAttribute("comport");
								if (strTag != "")
								{	// V1X-version of Alrinor Discovery
									if (strCOM == "")
									{
										// Since strCOM becomes non-empty here, the first comport
										// attribute wins. For example, params with comport COM3
										// then COM5 leave COM3.
										strCOM = strTag;
									}

									string debug = elementSectionUnitParam.GetAttribute("log-data-traffic");
								}
							}
						}
					}
				}
			}

			// Empty when there was no configurations section or when no family keyword matched.
			return(sValue);
		}

		/// <summary>
		/// Scans the direct children of the config node for a unit element with id
		/// IMAGING-IMAGE-ACQUISITION and returns its name attribute. If none is found it returns
		/// "None", while strUnit stays empty.
		/// </summary>
		public string GetActualImageSourceFromAHMConfig(ref string strUnit, string strAHMConfigFile)
		{
			// determin the actual image source: DFC360 / DFC450 / None
			int														iCountSections = -1;
			string													strImageSource = "None";
			string													strTag = "";
			string													strIdAttribute = "";
			XmlElement												ahmConfigElement = null;
			XmlElement												sectionElement = null;
			XmlElement												unitElement = null;
			
			XmlParserContext xmlcontext = new XmlParserContext(null, null, null, XmlSpace.None);
			XmlTextReader xtr = new XmlTextReader(strAHMConfigFile);
			xtr.XmlResolver = null;
			XmlDocument xmlDoc = new XmlDocument();

			
			ClassXMLConfigReader xmlConfigReader = null; 

			xmlConfigReader = new ClassXMLConfigReader();

			// default
			strUnit = "";

			// We don't want NodeType.Whitespace in the output
			xtr.WhitespaceHandling = WhitespaceHandling.None;
			
			// Read the xml to locate a node
			xtr.MoveToContent();
			
			try { xmlDoc.Load(xtr); }
			catch (Exception ex)
			{
			    IxleNor.Trace(true, "Error in GetACtualImageSourceFromAHMConfig. Message:{0}", ex.Message);
			}
			ahmConfigElement = xmlDoc.DocumentElement;

			xtr.Close();
	

			sectionElement = xmlConfigReader.GetDeviceCoreNode(ahmConfigElement, "config", "config");
			
			if(sectionElement != null)
			{			
				if(sectionElement.HasChildNodes)
				{
					iCountSections = sectionElement.ChildNodes.Count;
					
					for(int i=0; i<iCountSections; i++)
						{												// key-value
						unitElement = (XmlElement)sectionElement.ChildNodes[i];
						if(unitElement.HasAttributes)
						{
							strIdAttribute = unitElement.GetAttribute("id");
							if( ( strIdAttribute == "IMAGING-IMAGE-ACQUISITION" ) && 
								( unitElement.Name == "unit" ) )
							{
								strTag = unitElement.Attributes["name"].Value;						// read the attribute

								strUnit = strTag;
								strImageSource = strTag;
								// Setting the index to the count ends the loop after the first
								// match.
								i = iCountSections;			// leave the for-loop

							} // END IF
						} // END IF
					} // END FOR
				} // END IF
			} // END IF


			return(strImageSource);
		}

		/// <summary>
		/// Recomputes the directory from the registry each call, rather than returning the value
		/// cached in Initialise.
		/// </summary>
		public string GetRALVONORoot()
		{
			return GetFrameworkInstallDir();
		}


		/// <summary>
		/// Returns the stand, not the family keyword; for an old-style file whose Microscope value
		/// is "0", this is the manual-zoom stereomicroscope text.
		/// </summary>
		public string GetAHMConfigMicroscope()
		{
			string	csUnit = "";
			string	csStand = "";
			string	csCOM = "";
			string	csAHMConfigFile = "";

			// check whether it is a stereo-microscope with manual zoom for white-balance procedure !!
			// we have to do this, because there it is the only way to determin this unit-type !!!!!!

			csAHMConfigFile = m_sAppCommonDataDirectory + "\\ahmconfig.xml";

			GetActualMicroscopeFromAHMConfig(ref csUnit, ref csStand, ref csCOM , csAHMConfigFile);
			return csStand;
		}

		public string GetAHMConfigImageSource()
		{
			string	csUnit = "";
			string	csAHMConfigFile = "";

			csAHMConfigFile = m_sAppCommonDataDirectory + "\\ahmconfig.xml";

			// get the image source from the current AHM-Config-File
			GetActualImageSourceFromAHMConfig(ref csUnit, csAHMConfigFile);
			// Returns the ref unit value, so callers get an empty string rather than "None" when
			// no image source is configured.
			return csUnit;

		}



		public void SetConfiguration() {}
		public void SetConfiguration(string strNamedConfiguration) {}
		public void SetConfiguration(string strUsername, string strApplicationname) {}


		/// <summary>
		/// Builds the execution steps from a driver XML; the preexec, mainexec and postexec lookups
		/// run only when an update node exists. pathargument is true only for "true", "True" or
		/// "TRUE", so "tRuE" gives false. Always returns a new object.
		/// </summary>
		private CDeviceUpdateInfo GetDeviceUpdateInfo(string strFile)
		{
			CDeviceUpdateInfo												du;
			string															strTag = "";
			
			XmlElement														driverElement = null;
			XmlElement														updateElement = null;
			XmlElement														subElement = null;

			XmlParserContext xmlcontext = new XmlParserContext(null, null, null, XmlSpace.None);
			XmlTextReader xtr = new XmlTextReader(strFile);
			xtr.XmlResolver = null;
			XmlDocument xmlDoc = new XmlDocument();

			
			ClassXMLConfigReader xmlConfigReader = null; 


			du = new CDeviceUpdateInfo();
			xmlConfigReader = new ClassXMLConfigReader();

			// We don't want NodeType.Whitespace in the output
			xtr.WhitespaceHandling = WhitespaceHandling.None;
			
			// Read the xml to locate a node
			xtr.MoveToContent();
			
			try { xmlDoc.Load(xtr); }
			catch (Exception ex)
			{
			    IxleNor.Trace(true, "Error in GetDeviceupdateInfo. Message:{0}", ex.Message);
			}
			driverElement = xmlDoc.DocumentElement;

			// close the file
			xtr.Close();



			// search for tag <update>
			updateElement = xmlConfigReader.GetDeviceCoreNode(driverElement, "update", "update");
	
			if(updateElement != null)
			{
				// search for tag <preexec>
				subElement = xmlConfigReader.GetDeviceCoreNode(driverElement, "preexec", "preexec");

				if(subElement != null)
				{
					du.m_bPreExecAvailable = true;
					du.m_sPreExecWorkPath = subElement.Attributes["workpath"].Value;
					du.m_sPreExecProgram = subElement.Attributes["program"].Value;
					du.m_sPreExecArgument = subElement.Attributes["arguments"].Value;

	

					strTag = subElement.Attributes["pathargument"].Value;
					if((strTag == "true") || (strTag == "True") ||(strTag == "TRUE"))
					{
						du.m_bPreExecPathArgument = true;
					}
					else
					{
						du.m_bPreExecPathArgument = false;
					}
				}
				else
				{
					du.m_bPreExecAvailable = false;
				}


	
				// search for tag <mainexec>
				subElement = xmlConfigReader.GetDeviceCoreNode(driverElement, "mainexec", "mainexec");
	
				if(subElement != null)
				{
					du.m_bMainExecAvailable = true;
					du.m_sMainExecWorkPath = subElement.Attributes["workpath"].Value;
					du.m_sMainExecProgram = subElement.Attributes["program"].Value;
					du.m_sMainExecArgument = subElement.Attributes["arguments"].Value;

	
					strTag = subElement.Attributes["pathargument"].Value;
					if((strTag == "true") || (strTag == "True") ||(strTag == "TRUE"))
					{
						du.m_bMainExecPathArgument = true;
					}
					else
					{
						du.m_bMainExecPathArgument = false;
					}
				}
				else
				{
					du.m_bMainExecAvailable = false;
				}


				// search for tag <postexec>
				subElement = xmlConfigReader.GetDeviceCoreNode(driverElement, "postexec", "postexec");
	
				if(subElement != null)
				{
					du.m_bPostExecAvailable = true;
					du.m_sPostExecWorkPath = subElement.Attributes["workpath"].Value;
					du.m_sPostExecProgram = subElement.Attributes["program"].Value;
					du.m_sPostExecArgument = subElement.Attributes["arguments"].Value;

	

					strTag = subElement.Attributes["pathargument"].Value;
					if((strTag == "true") || (strTag == "True") ||(strTag == "TRUE"))
					{
						du.m_bPostExecPathArgument = true;
					}
					else
					{
						du.m_bPostExecPathArgument = false;
					}
				}
				else
				{
					du.m_bPostExecAvailable = false;
				}
			}

			return(du);
		}

		/// <summary>
		/// Extracts firmware.dld from &lt;firmware path&gt;\&lt;package file&gt; into &lt;firmware
		/// path&gt;\temp, creating temp if needed. The result comes from DecompressSingleFile, and
		/// any exception is traced and turned into false.
		/// </summary>
		private bool OpenLocalFirmwarePackage(DecompressCAB decab)
		{
            string sFileName = "firmware.dld";
			string sCabName = "";
			string sDestDir = "";

			try
			{
				if(decab != null)
				{
					sCabName = _sLocalFirmwarePath + "\\" + _sLocalFirmwareFile;
					sDestDir = _sLocalFirmwarePath + "\\temp";

					// generate temp-folder
					DirectoryInfo dirbuf = new DirectoryInfo(sDestDir);
					if(false == dirbuf.Exists)
					{
						dirbuf.Create();
					}


					// decompress the cab/dld
					if(decab.DecompressSingleFile(sCabName, sDestDir, sFileName) == true)
                    {         	
                        return true;
					}
					else
					{
                        return false;
					}
				}
				else
					return false;
			}
			catch (Exception ex)
			{
				IxleNor.Trace(true, "Error in OpenLocalfirmwarePackage. Message:{0}", ex.Message);
				return(false);
			}
		}

		/// <summary>
		/// Reads the version attribute of the first package element in the extracted firmware.dld
		/// and then deletes the temp folder recursively. A load error here is not caught, so it
		/// reaches the catch in ShowFirmwareUpdate and the folder is left in place.
		/// </summary>
		private string GetLocalFirmwareVersion()
		{
            string strVersion = "???";
			string strInfoString = "";

			// specific XML's
			XmlDocument xmldoc_driver = new XmlDocument();
			XmlTextReader xtr_driver = new XmlTextReader(_sLocalFirmwarePath + "\\temp" + "\\" + "firmware.dld");
			xtr_driver.XmlResolver = null;

			xtr_driver.WhitespaceHandling = WhitespaceHandling.None;

			// Read the xml to locate a node
			xtr_driver.MoveToContent();
			xmldoc_driver.Load(xtr_driver);

			XmlNodeList TagItem = xmldoc_driver.GetElementsByTagName("package");
			if (TagItem.Count > 0)
			{
				// if the xml has only one level !!
				if (TagItem[0].Name == "package")
				{
					XmlAttributeCollection xatcol = (TagItem[0].Attributes);
					if(xatcol != null)
					{
						XmlAttribute xat = (XmlAttribute)xatcol.GetNamedItem("version");
						strInfoString = xat.Value;
					}
				}

				// if the xml has two levels !!
				else if (TagItem[0].HasChildNodes)
				{
					for (int i=0;i<TagItem[0].ChildNodes.Count;i++)
					{
						if (TagItem[0].ChildNodes[i].Name == "package")
						{
							XmlElement section = (XmlElement)TagItem[0].ChildNodes[i];
							XmlAttributeCollection xatcol = TagItem[0].ChildNodes[i].Attributes;

							if(xatcol != null)
							{
								XmlAttribute xat = (XmlAttribute)xatcol.GetNamedItem("version");
								strInfoString = xat.Value;
							}

						}
					}
				}
			}

			// close the file
			if(xtr_driver != null)
			{
				xtr_driver.Close();

				// delete the temp-folder
				DirectoryInfo m_diInputDir = new DirectoryInfo(_sLocalFirmwarePath + "\\temp");
				if(m_diInputDir.Exists)
					m_diInputDir.Delete(true);
			}

			// Expects "Firmware <version>"; for example, "Firmware 2.10 beta" gives "2.10", while
			// "Version 2.10" or a missing attribute leaves "???".
			if(strInfoString != "")
			{
				string separator = " ";
				char[] charSeparator = separator.ToCharArray();
				string[] lsWords = strInfoString.Split(charSeparator);

				if(lsWords.GetLength(0) >= 2)
				{
					if(lsWords[0] == "Firmware")
					{
						strVersion = lsWords[1];
					}
				}
			}

			return(strVersion);
		}

        /// <summary>
        /// For the install directory C:\App\ this gives C:\App\Libraries\HWModel\HardwareSetup.exe;
        /// the trim prevents a doubled backslash.
        /// </summary>
        private string GetFullHWModelPath(string csFileName)
        {
            string csInstallPath;
            
            // get the installation-directory of the framework
            csInstallPath = GetFrameworkInstallDir();
            csInstallPath = csInstallPath.TrimEnd('\\');
            csInstallPath = csInstallPath + "\\Libraries\\HWModel\\";
            return Path.Combine(csInstallPath, csFileName);
        }

        private string GetFrameworkInstallDir()
        {
            string keyname = "HKEY_LOCAL_MACHINE\\SOFTWARE\\Alrinor Digital Microscopy";
            string valuename = "RALVONOFrameworkInstallDir";
            string csFrameworkInstallDir = (string)Microsoft.Win32.Registry.GetValue(keyname, valuename, null);

            // In educational mode the registry is ignored and the root is derived from the
            // executable's location instead.
            if(framework.IsRunningLASEducational)
                csFrameworkInstallDir = GetRALVONORootDirectory();

            return (csFrameworkInstallDir ?? "").TrimEnd('\\');
        }

        /// <summary>
        /// Cuts the startup path at the first "FRAMEWORK", ignoring case by upper-casing first, so
        /// C:\Prog\Framework\bin becomes C:\Prog\. Without a match the startup path is returned
        /// unchanged.
        /// </summary>
        private string GetRALVONORootDirectory()
        {
            string strRootDir = Application.StartupPath;
            var strBuf = strRootDir.ToUpper();
            System.Text.RegularExpressions.Regex rx = new System.Text.RegularExpressions.Regex("FRAMEWORK");
            System.Text.RegularExpressions.Match match = rx.Match(strBuf);
            if (match.Success)
            {
                strRootDir = strRootDir.Substring(0, match.Index);
            }
            return strRootDir;
        }
	}
}
