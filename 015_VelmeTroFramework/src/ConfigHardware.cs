#region Using

using System;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Diagnostics;
using System.Drawing;

using System.Windows.Forms;
using System.Text.RegularExpressions;
using VelmeTro.Framework.Diagnostics;

#endregion // Using

namespace VelmeTro.Framework
{
	public class ConfigHardware : BaseModule
	{
		#region Variables
		protected ResourceManager theResouceManager = null;
		#endregion // Variables

		#region Trace
		protected TraceSwitch theTraceSwitcher = null;
		#endregion // Trace


		#region Constructor

		public ConfigHardware() : base()
		{
			// The switch is created first because every method, including InitDataMember, reads
			// TraceVerbose from it.
			theTraceSwitcher = new TraceSwitch("ConfigHardware", "The Alrinor 'ConfigHardware' Tracer");
			IxleNor.Enter(theTraceSwitcher.TraceVerbose, "ConfigHardware::ConfigHardware()");
			IxleNor.Trace(theTraceSwitcher.TraceVerbose, "$Header: /RALVONO/Modules/ConfigHardware/ConfigHardware.cs 3     30/04/03 17:13 Doe-j $");

			csName = "ConfigHardware";
			InitDataMember();

			IxleNor.Leave(theTraceSwitcher.TraceVerbose, "ConfigHardware::ConfigHardware()");
		}
		#endregion // Constructor


		#region Destruktor

		/// <summary>
		/// Is called to destroy an module.
		/// </summary>
		public override void Destroy()
		{
			IxleNor.Enter(theTraceSwitcher.TraceVerbose, "ConfigHardware::Destroy()");

			base.Destroy();

			IxleNor.Leave(theTraceSwitcher.TraceVerbose, "ConfigHardware::Destroy()");
		}

		#endregion // Destruktor


		#region IBaseModule Members

		/// <summary>
		/// Initializes an module.
		/// </summary>
		public override void Initialise()
		{
			IxleNor.Enter(theTraceSwitcher.TraceVerbose, "ConfigHardware::Initialise()");

			base.Initialise();

			IxleNor.Leave(theTraceSwitcher.TraceVerbose, "ConfigHardware::Initialise()");
		}

		/// <summary>
		/// Tests an module for correct functionality.
		/// </summary>
		public override void SelfTest()
		{
			IxleNor.Enter(theTraceSwitcher.TraceVerbose, "ConfigHardware::SelfTest()");

			IxleNor.Leave(theTraceSwitcher.TraceVerbose, "ConfigHardware::SelfTest()");
		}

		/// <summary>
		/// Is called before the module is closed so that the module can cleanly close - for example an external dialog opened by this module.
		/// </summary>
		public override void Deactivate()
		{
			IxleNor.Enter(theTraceSwitcher.TraceVerbose, "ConfigHardware::Deactivate()");

			IxleNor.Leave(theTraceSwitcher.TraceVerbose, "ConfigHardware::Deactivate()");
		}

		/// <summary>
		/// Is called by the framework when the module should be activated.
		/// Now the module should display or update the user interface.
		/// </summary>
		public override void Activate()
		{
			IxleNor.Enter(theTraceSwitcher.TraceVerbose, "ConfigHardware::Activate()");
			// The path is upper-cased so that matching "MODULES" ignores case. Everything from the
			// first match onward is cut, leaving the install root. Example: C:\APP\MODULES\X.DLL
			// gives C:\APP\, and the tool is C:\APP\Libraries\HWModel\ConfigImageSource.exe.
			string exec = Assembly.GetExecutingAssembly().Location;
			exec = exec.ToUpper();
			Regex re = new Regex( "MODULES" );
			Match ma = re.Match(exec);

			// Without a match, the whole assembly file path becomes the prefix. The tool is then
			// not found, and nothing is launched.
			if (ma.Success)
			{
				exec = exec.Substring(0, ma.Index);
			}

			string wd = exec + "Libraries\\HWModel";
			exec = exec + "Libraries\\HWModel\\ConfigImageSource.exe";
			
			// When the tool is absent, Activate does nothing visible and shows no message.
			if ( File.Exists (exec) )
			{
				Process newProcess = new Process();
				newProcess.StartInfo.FileName = exec;
				// The tool's own folder is the working directory, so relative paths it uses
				// resolve there.
				newProcess.StartInfo.WorkingDirectory = wd;
				newProcess.Start();
				// This blocks until the tool exits, so the restart prompt appears only after the
				// user has finished configuring.
				newProcess.WaitForExit();
				MessageBox.Show( "Please restart DMControl. After restart your changes will be taken over." );
			}
			IxleNor.Leave(theTraceSwitcher.TraceVerbose, "ConfigHardware::Activate()");
		}

		/// <summary>
		/// Returns the module Icon.
		/// </summary>
		/// <returns>The module Icon.</returns>
		public override Icon GetIcon()
		{
			IxleNor.Enter(theTraceSwitcher.TraceVerbose, "ConfigHardware::GetIcon()");
			Icon returnIcon = null;
			try
			{
				// The resource name is the default namespace plus the file name. If it is missing,
				// the stream is null and the Icon constructor throws. The catch below then leaves
				// returnIcon null.
				Stream iconStream = this.GetType().Assembly.GetManifestResourceStream("VelmeTro.Framework.ConfigHardware.ico");
				returnIcon = new Icon(iconStream);
			}
			catch(Exception ex)
			{
				IxleNor.Trace(true, "Exception Message: {0};\n Source: {1};\n StackTrace: {2}", ex.Message, ex.Source , ex.StackTrace);
			}

			// This traces only when loading failed. Callers then receive null.
			IxleNor.Trace(null == returnIcon, "ConfigHardware::GetIcon() Error Icon load failed!");
			IxleNor.Leave(theTraceSwitcher.TraceVerbose, "ConfigHardware::GetIcon() return: {0}", returnIcon);
			return returnIcon;
		}

		/// <summary>
		/// Returns the name of the module Icon.
		/// </summary>
		/// <returns>The name of the module Icon.</returns>
		public override string GetIconName()
		{
			IxleNor.Enter(theTraceSwitcher.TraceVerbose, "ConfigHardware::GetIconName()");
			// This depends on theResouceManager having been created by InitDataMember in the
			// constructor.
			string name = theResouceManager.GetString("text.ConfigureHardware");
			IxleNor.Leave(theTraceSwitcher.TraceVerbose, "ConfigHardware::GetIconName() return: {0}", name);
			return name;
		}

		#endregion // IBaseModule Members


		#region Member Functions

		/// <summary>
		/// Initializes all class members.
		/// </summary>
		protected void InitDataMember()
		{
			IxleNor.Enter(theTraceSwitcher.TraceVerbose, "ConfigHardware::InitDataMember()");

			theResouceManager = new System.Resources.ResourceManager("VelmeTro.Framework.Resources.ConfigHardwareStrings", System.Reflection.Assembly.GetExecutingAssembly());

			IxleNor.Leave(theTraceSwitcher.TraceVerbose, "ConfigHardware::InitDataMember()");
		}

		#endregion // Member Functions
	}
}
