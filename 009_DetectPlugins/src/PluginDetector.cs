using System;
using System.IO;
using System.Collections;
using System.Reflection;
using System.Diagnostics;
using System.Runtime.Serialization.Formatters.Binary;
using VelmeTro.Framework;

namespace DetectPlugins
{
	/// <summary>
	/// Detects the plugins in the application directory and saves a list of them.
	/// </summary>
	public class PluginDetector
	{
		private readonly Hashtable	pluginList;
		/// <summary>
		/// Starts with a backslash because it is joined to a directory path by plain concatenation.
		/// </summary>
		private readonly string		pluginListFileName			=	@"\ListOfPlugins.bin";

		public PluginDetector()
		{
			pluginList				=	new Hashtable();
		}
		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			PluginDetector pluginDetector = new PluginDetector();
			pluginDetector.CreatePluginList();
		}

		#region Public Methods
		/// <summary>
		/// Loads every dll from the application startup directory and adds 
		/// those types which derive from BasePlugin to a list.		
		/// </summary>
		public void CreatePluginList()
		{
			Trace.WriteLine("Entered in CreatePlugiList");
			// try to create file containing all plugins
			try 
			{
				DirectoryInfo thisDirectory = new DirectoryInfo(System.Windows.Forms.Application.StartupPath) ;

				// For every assembly in the current application directory
				FileInfo[] fileList = thisDirectory.GetFiles("*.dll");
				foreach (FileInfo file in fileList)
				{
					// Every library is loaded into this process, which holds its file until the
					// program exits.
					AddNewPlugin(file.FullName);
				}
				// object serialisieren (speichern)
				SerialisePluginList();
			}
			catch (System.Exception ex)
			{
				// Failures are only traced, so the program ends quietly and the caller gets no
				// error code.
				Trace.TraceError(ex.ToString());
			}
		}
		#endregion
		#region Privates
		/// <summary>
		/// Fills the map that will be serialized as binary in the common application data path.
		/// </summary>
		/// <param name="fileName">The name of the assembly to load a possible Microscope plugin from.</param>
		private void AddNewPlugin(string fileName)
		{
			Trace.TraceInformation("Entered AddNewPlugin with " + fileName);
			// load every dll and scan for instances of type BasePlugin
			try 
			{
				Assembly assembly		= Assembly.LoadFrom(fileName);
				
				// get all types in the assembly
				Type[] types			= assembly.GetTypes();
				bool isBasePlugin		= false;
				foreach(Type loopType in types) 
				{
					// Checks only the grandparent and great-grandparent for BasePlugin, so a type
					// deriving from BasePlugin directly, or more than three levels down, is not
					// listed.
					if (loopType.BaseType != null && loopType.BaseType.BaseType != null)
					{
						isBasePlugin	= false;
						// is the loopType an instance of BasePlugin?
						if (loopType.BaseType.BaseType == typeof(BasePlugin) ||
							loopType.BaseType.BaseType.BaseType == typeof(BasePlugin))	// for plugins like FRAPplugin
						{
							// Only the short type name is the key, so a later type with the same
							// name in another namespace or library is skipped; the first one found
							// wins.
							isBasePlugin = !pluginList.ContainsKey(loopType.Name);
						}
						if (isBasePlugin)
						{
							// plugin name
							string name				= loopType.Name;
							// plugin file name (full path)
							string fullFileName		= loopType.Assembly.Location;
							// create new plugin info object
							PluginInfo plugin		= new PluginInfo(name, fullFileName, loopType);
							// set full type name (namespace and type name)
							plugin.FullTypeName		= loopType.FullName;
							// set base type name
							plugin.BaseTypeName		= loopType.BaseType.Name;
							// add plugin to hash map (key: plugin name, value: PluginInfo object)
							pluginList.Add(name, plugin);
						}
					}
				}
			} 
			catch (System.Exception ex)
			{
				// A library that cannot be loaded or whose types cannot all be read adds none of
				// its types, and the scan carries on with the next file.
				Trace.TraceError(ex.ToString());
			}
		}		

		/// <summary>
		/// Saves the pluginList to the parent directory of Application.CommonAppDataPath
		/// with file name ListOfPlugins.bin
		/// </summary>
		private void SerialisePluginList()
		{
			// parent directory of the app specific commom data path
			string commonAppDataPath;
			DirectoryInfo dirInfo = new DirectoryInfo(System.Windows.Forms.Application.CommonAppDataPath);
			// The file goes one level above the application-specific folder, a location shared by
			// all versions of the application.
			commonAppDataPath =  dirInfo.Parent.FullName;
			try 
			{
				// File name for the serialised plugin list:
				string serialisedPluginListName = commonAppDataPath + pluginListFileName;
				if (File.Exists(serialisedPluginListName))
				{
					// delete existing file
					try 
					{
						File.Delete(serialisedPluginListName);
					} 
					catch (System.Exception ex) 
					{
						Trace.TraceError(ex.ToString());
					}
				}
				// serialize (write) the pluginList to file
				Stream stream = File.Open(serialisedPluginListName, FileMode.Create);
				BinaryFormatter bFormatter = new BinaryFormatter();
				bFormatter.Serialize(stream, pluginList);
				// If Serialize throws, the stream is left open and the file may be partly written;
				// the error is only traced.
				stream.Close();
			}
			catch (System.Exception ex)
			{
				Trace.TraceError(ex.ToString());
			}
		}
		#endregion
	}
}
