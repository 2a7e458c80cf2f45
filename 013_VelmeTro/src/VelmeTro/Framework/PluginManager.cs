/*
 * Finds plugin classes in the DLLs of the application startup folder, keeps them in a table of
 * PluginInfo keyed by type name, and creates, reference-counts and destroys plugin instances on
 * request. Initialise fills the table and walks it for the splash screen. CreatePlugin goes
 * through CreatePluginHelper, which reuses a running instance unless the plugin allows multiple
 * instances, loads the assembly, creates and initialises the type, and records it in the running
 * list. DestroyPlugin decrements that count and destroys the instance only at zero. A tree-view
 * window lets the user rescan or remove table entries, and changes are reported through the
 * framework services object that Initialise stores, so Initialise must run before anything that
 * raises those events.
 */
using System;
using System.IO;
using System.Threading;
using System.Diagnostics;
using System.Reflection;
using System.Security;
using System.Security.Principal;
using System.Security.Policy;
using System.Security.Permissions;
using System.Windows.Forms;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Remoting;
using System.Collections;
using System.Collections.Specialized;
using System.Collections.ObjectModel;
using VelmeTro.Framework.Diagnostics;

namespace VelmeTro.Framework
{
    /// <summary>
    /// State lives only in instance fields, so each PluginManager keeps its own plugin table,
    /// running list and active selections.
    /// </summary>
    public class PluginManager : IPluginManager, IFrameworkManager
    {
        /// <summary>
        /// Set only while StartApplication creates and runs an application, and cleared in its
        /// finally block, so IsStarting can answer for a given name during the nested CreatePlugin
        /// and Run calls.
        /// </summary>
        private PluginInfo _applicationBeingStarted;
        #region Private Variables
        /// <summary>
        /// Its TraceVerbose and TraceError flags are passed as the condition to the trace calls
        /// throughout the class.
        /// </summary>
        protected TraceSwitch theTraceSwitcher;

        /// <summary>
        /// Appended directly to a folder path with no separator handling, so a root "R" gives
        /// "R\ListOfPlugins.bin"; the root must not end in a backslash.
        /// </summary>
        private readonly string     pluginListFileName = @"\ListOfPlugins.bin";
        /// <summary>
        /// When non-empty after OnUpdatePlugins, these names are listed in a message box.
        /// </summary>
        private readonly ArrayList  newPluginsAdded;
        /// <summary>
        /// Holds instances whose direct base class is BaseApplication; CreatePluginHelper pushes
        /// them and DestroyPlugin pops once the last reference to such an instance is released.
        /// </summary>
        private readonly Stack      runningApps;      // A list of currently running applications 
        /// <summary>
        /// One entry per live instance, carrying a reference count and the names of the types that
        /// asked for it; instances are matched by reference, not by name.
        /// </summary>
        private readonly RunningPluginCollection  runningPlugins;   // List of all currently running plugins
        private BasePlugin          activeApplication; // the currently active application
        private BasePlugin          activePlugin;	   // the currently active plugin
        /// <summary>
        /// Set in Initialise; the event handlers and StartApplication dereference it, so it must be
        /// set before they run.
        /// </summary>
        private IFrameworkServices  framework;
        /// <summary>
        /// Keyed by the plugin type's simple name; AddNewPlugin never overwrites a key, and
        /// DeserialisePluginList replaces the whole table, which is why this field is not readonly.
        /// </summary>
        private Hashtable           pluginList;
        /// <summary>
        /// Built lazily on the first ShowPluginListClicked and reset to null when the form is
        /// disposed, so the next click builds a fresh form.
        /// </summary>
        private PluginListView      pluginViewer;
        #endregion Private Variables

        #region Public Constructors and Destructors
        /// <summary>
        /// Leaves every collection empty; the plugin table stays empty until Initialise or
        /// OnUpdatePlugins scans for DLLs.
        /// </summary>
        public PluginManager()
        {
            theTraceSwitcher = new TraceSwitch("PluginManager", "The 'Alrinor' Plugin Manager tracer");
            IxleNor.Enter(theTraceSwitcher.TraceVerbose, "PluginManager::PluginManager(object)");
            IxleNor.Trace(theTraceSwitcher.TraceVerbose, "$Header: /RALVONO/Framework/PluginManager/PluginManager.cs 62    17/03/05 10:20 devuser $");

            // Empty containers; the running list and application stack only grow through
            // CreatePluginHelper.
            newPluginsAdded = new ArrayList();
            runningPlugins  = new RunningPluginCollection();
            runningApps     = new Stack();
            pluginList      = new Hashtable();
            pluginViewer    = null;
            IxleNor.Leave(theTraceSwitcher.TraceVerbose, "PluginManager::PluginManager(object)");

        }

        /// <summary>
        /// Setup the running plugin list, maintain a list of all running interfaces
        /// and also maintain a list of all running applications.
        /// </summary>
        /// <returns>True, if intialisation of plugin manager is successful.</returns>
        public bool Initialise(SplashScreen theSplash, IFrameworkServices framework)
        {
            IxleNor.Enter(theTraceSwitcher.TraceVerbose, "PluginManager::Initialise(SplashScreen theSplash)");
            IxleNor.Trace(theTraceSwitcher.TraceVerbose, "$Header: /RALVONO/Framework/PluginManager/PluginManager.cs 62    17/03/05 10:20 devuser $");

    		// Stored first because the change events and StartApplication reach the GUI manager
    		// and event methods through this reference.
    		this.framework = framework;

            // registers all installed plugins
            try 
            {
                // CreatePluginList already logs its own errors, so this catch only covers anything
                // that escapes it; startup goes on with whatever entries were added.
                CreatePluginList();
            }
            catch (Exception eX)
            {
                IxleNor.Trace(theTraceSwitcher.TraceError, "Message: {0}; Source: {1}; StackTrace: {2}", eX.Message, eX.Source, eX.StackTrace);
            }

            ValidatePlugins();
            // does the progress bar thing
            RegisterPlugins(theSplash);
            
            IxleNor.Leave(theTraceSwitcher.TraceVerbose, "PluginManager::Initialise(SplashScreen theSplash)");
            // Returns true however the scan went, including when the table is empty.
            return true;
        }
       
		/// <summary>
		/// The name must not be null, since its Length is read; an empty name returns null without
		/// any lookup.
		/// </summary>
		public IBasePlugin CreatePlugin(string pluginName, OwnerApplication ownerApp)
		{
			IxleNor.Enter(theTraceSwitcher.TraceVerbose, "PluginManager::CreatePlugin(string pluginName({0}) )", pluginName);

			IBasePlugin nPlugin;

			// initialise the plugin
			nPlugin = null;

			if (0 < pluginName.Length)
			{
				try 
				{
					// Any exception from the helper ends in the catch below, so callers of this
					// overload get null rather than an exception.
					nPlugin = CreatePluginHelper(pluginName, ownerApp, (PluginParamBase)null);
				}
				catch
				{
					if (nPlugin != null)
					{
						DestroyPlugin(nPlugin);
					}
				}
			}
			IxleNor.Leave(theTraceSwitcher.TraceVerbose, "PluginManager::CreatePlugin(string pluginName({0}) )", pluginName);

			return (nPlugin);
		}

		/// <summary>
		/// Unlike the overload above, a null plgParam gives null instead of the parameterless
		/// constructor, and exceptions from the helper reach the caller.
		/// </summary>
		public IBasePlugin CreatePlugin(string pluginName, OwnerApplication ownerApp, PluginParamBase plgParam)
		{
			IxleNor.Enter(theTraceSwitcher.TraceVerbose, "PluginManager::CreatePlugin(string pluginName({0}, plgParam({1}) )", pluginName, plgParam);
            IBasePlugin nPlugin;
			// initialise the plugin
			nPlugin = null;
			if (0 < pluginName.Length && plgParam != null)
			{
				nPlugin = CreatePluginHelper(pluginName, ownerApp, plgParam);
			}
			IxleNor.Leave(theTraceSwitcher.TraceVerbose, "PluginManager::CreatePlugin(...) return : {0}", nPlugin != null ? nPlugin.GetType().ToString() : "null");
			return (nPlugin);
		}
        
        /// <summary>
        /// The plugin must not be null because its Name is read first. If it was created twice, the
        /// first call only lowers its count; the second destroys it, and only then is the
        /// application stack popped and the change event raised.
        /// </summary>
        public void DestroyPlugin(IBasePlugin plugin)
        {
            IxleNor.Enter(theTraceSwitcher.TraceVerbose, "PluginManager::DestroyPlugin( {0} )", plugin.Name );
        
            // if the plugin was a BaseApplication, it will be in the list of currently
            // running applications, so remove it (by popping it off the stack)

            bool wasRemoved = RemoveFromRunningList(plugin);
            // Compares the direct base class only, so a class two levels below BaseApplication is
            // never popped here even though it is counted down.
            if (plugin.GetType().BaseType == typeof(BaseApplication))
            {
                if (wasRemoved)
                {
                    runningApps.Pop();
                    OnActiveApplicationChangedHandler(new EventArgs());
                }                
            }
            
            // Attempt to prod the resource manager and clear it a bit
            GC.Collect();

            IxleNor.Leave(theTraceSwitcher.TraceVerbose, "PluginManager::DestroyPlugin(BasePlugin plugin)");

        }

		/// <summary>
		/// The setter casts to BasePlugin, so a value of another IBasePlugin implementation throws
		/// InvalidCastException; null is accepted. No event is raised, unlike ActiveApplication.
		/// </summary>
		public IBasePlugin ActivePlugin
		{
			get
			{
				return (activePlugin);
			}
			set
			{
				activePlugin = (BasePlugin)value;
			}
		}
        /// <summary>
        /// Values that are not IBaseApplication, null included, are ignored without raising the
        /// change event.
        /// </summary>
        public IBasePlugin ActiveApplication
        {
            get 
            {
                return (activeApplication);
            }
            set
            {
                if (value is IBaseApplication)
                {
                    activeApplication = (BasePlugin)value;
                    OnActiveApplicationChangedHandler(new EventArgs());
                }
            }
        }

        /// <summary>
        /// Is a plugin currenty running ?
        /// </summary>
        public bool IsRunning(string pluginName)
        {
            IxleNor.Enter(theTraceSwitcher.TraceVerbose, "PluginManager::IsRunning( string pluginName )");
            IxleNor.Trace(theTraceSwitcher.TraceVerbose, "$Header: /RALVONO/Framework/PluginManager/PluginManager.cs 62    17/03/05 10:20 devuser $");

            // Matches the instance's Name by exact, case-sensitive string equality against the
            // running list.
            bool retVal = (FindInRunningList(pluginName) != null);

            IxleNor.Leave(theTraceSwitcher.TraceVerbose, "PluginManager::IsRunning( string pluginName )");
            return (retVal);
        }

        /// <summary>
        /// Returns confirmed a list of available applications which can be instantiated (started)
        /// </summary>
        public Collection<PluginInfo> GetApplicationsList()
        {
            // BaseTypeName holds the direct base class name recorded by AddNewPlugin, so a wrapped
            // plugin whose parent is another plugin class is not listed; order follows Hashtable
            // enumeration and is not fixed.
            Collection<PluginInfo> appNames = new Collection<PluginInfo>();
            PluginInfo plgInfo;

            foreach (System.Collections.DictionaryEntry de in pluginList )
            {
                plgInfo = (PluginInfo) de.Value;
                if (plgInfo.BaseTypeName == "BaseApplication")
                {
                    appNames.Add(plgInfo);
                }
            }

            return (appNames);
        }

        /// <summary>
        /// Returns confirmed a list of available modules which can be instantiated (started)
        /// </summary>
        public Collection<PluginInfo> GetModulesList()
        {
            // Same rule as GetApplicationsList, with "BaseModule" as the direct base class name.
            Collection<PluginInfo> appNames = new Collection<PluginInfo>();
            PluginInfo plgInfo;

            foreach (System.Collections.DictionaryEntry de in pluginList )
            {
                plgInfo = (PluginInfo) de.Value;
                if (plgInfo.BaseTypeName == "BaseModule")
                {
                    appNames.Add(plgInfo);
                }
            }

            return (appNames);
        }

        public Collection<PluginInfo> GetPluginList()
        {
            // Every table entry, in Hashtable enumeration order.
            Collection<PluginInfo> appNames = new Collection<PluginInfo>();
            PluginInfo plgInfo;

            foreach (System.Collections.DictionaryEntry de in pluginList )
            {
                plgInfo = (PluginInfo) de.Value;
                appNames.Add(plgInfo);
            }

            return (appNames);
		}
        /// <summary>
        /// Returns true, if the plugin name exists in the plugin load list.
        /// </summary>
        public bool HasPlugin(string pluginName)
        {
			// Looks up the key, which is the type's simple name, compared case-sensitively by the
			// default Hashtable comparer.
			return pluginList.Contains(pluginName);
		}

        /// <summary>
        /// Called when an application is started, say by the Application Menu.
        /// </summary>
        public void SetActiveApplication(OwnerApplication ownerApp)
        {
            // Looks up the running instance by the owner's ApplicationName; if none is running,
            // the active application and events are left untouched.
            BasePlugin activeApp = FindInRunningList(ownerApp.ApplicationName);
            if (activeApp != null)
            {
                activeApplication = activeApp;
                OnActiveApplicationChangedHandler(new EventArgs());
            }
        }

        #region UIElement's

        /// <summary>
        /// Return a list of plugins the user can load manually.
        /// The name is returned for re-instantiation through CreatePlugin(). 
        /// </summary>
        public StringCollection GetUserSelectablePluginList()
        {
            // Only applications and modules are offered, by the same direct-base-name rule as
            // GetApplicationsList; the returned names are table keys that CreatePlugin accepts.
            StringCollection names = new StringCollection();
            PluginInfo plgInfo;
            
            foreach (System.Collections.DictionaryEntry de in pluginList )
            {
                plgInfo = (PluginInfo) de.Value;
                if (plgInfo.BaseTypeName == "BaseApplication" || plgInfo.BaseTypeName == "BaseModule")
                {
                    names.Add(plgInfo.Name );
                }
            }
            IxleNor.Leave(theTraceSwitcher.TraceVerbose, "PluginManager::GetUserSelectablePluginList()");
            return names;
        }

        public void AppMenuItemClicked(object sender, EventArgs e)
        {
            // A sender that is not an ApplicationDropdownItem, or one with a null ApplicationName,
            // falls back to starting "LAS".
            ApplicationDropdownItem item = sender as ApplicationDropdownItem;
            if (item != null)
            {
                string appName = item.ApplicationName;
                if (appName == null)
                    appName = "LAS";
                StartApplication(appName);
            }
            else
            {
                StartApplication("LAS");
            }

        }

        public bool IsStarting(string applicationName)
        {
            // False whenever no start is in progress; otherwise the name must match exactly.
            return _applicationBeingStarted != null && _applicationBeingStarted.Name == applicationName;
        }

        public void StartApplication(string applicationName)
        {
            // While any plugin is active the whole call does nothing, including the
            // ApplicationStarting flag changes.
            if (activePlugin == null)
            {
                ((GUIManager)framework.GUIManager).ApplicationStarting = true;
                if (pluginList.Contains(applicationName))
                {
                    // Stored before creation so IsStarting can report this name to code that runs
                    // inside CreatePlugin and Run.
                    _applicationBeingStarted = pluginList[applicationName] as PluginInfo;
                    try
                    {
                        // OwnerApp is null here because applications are pushed onto the
                        // application stack rather than given an owner; the hard cast throws if
                        // the named plugin is not a BaseApplication.
                        BaseApplication app = (BaseApplication)CreatePlugin(_applicationBeingStarted.Name, null);
                        // A single-instance application already running comes back from
                        // CreatePlugin as the same object, and its IsRunning flag keeps Run from
                        // being called a second time.
                        if (app != null && !app.IsRunning)
                        {
                            app.Run();
                            app.IsRunning = true;
                        }
                    }
                    finally
                    {
                        // Cleared even when creation or Run throws, so IsStarting never reports a
                        // finished attempt.
                        _applicationBeingStarted = null;
                    }
                }
                ((GUIManager)framework.GUIManager).ApplicationStarting = false;
            }

		}

        public void ShowPluginListClicked(object sender, EventArgs e)
        {
            IxleNor.Enter(theTraceSwitcher.TraceVerbose, "PluginManager::ShowPluginListClicked( object sender, System.EventArgs e )");
            IxleNor.Trace(theTraceSwitcher.TraceVerbose, "$Header: /RALVONO/Framework/PluginManager/PluginManager.cs 62    17/03/05 10:20 devuser $");

            Cursor.Current = Cursors.WaitCursor;

            // Handlers are wired once per form; later clicks only refill the tree and show the
            // existing form.
            if (pluginViewer == null)
            {
                pluginViewer = new PluginListView();

                pluginViewer.Disposed          += new EventHandler(this.OnPluginViewerDispose);
                pluginViewer.btnRefresh.Click  += new EventHandler(this.OnPluginViewerRefresh);
                pluginViewer.UpdatePluginBtn.Click   += new EventHandler(this.OnUpdatePlugins);
                pluginViewer.RemovePluginBtn.Click   += new EventHandler(this.OnRemovePlugin);
                pluginViewer.DisplayLoadedPlugins.AfterSelect += new TreeViewEventHandler(this.OnPluginDisplayListClicked);

                // Stays disabled until OnPluginDisplayListClicked sees a plugin node rather than a
                // category node.
                pluginViewer.RemovePluginBtn.Enabled = false;
            }	
            
            FillTreeView();
            pluginViewer.Show();

            Cursor.Current = Cursors.Default;

            IxleNor.Leave(theTraceSwitcher.TraceVerbose, "PluginManager::ShowPluginListClicked( object sender, System.EventArgs e )");

        }

        public void OnPluginViewerDispose(object sender, EventArgs e)
        {
            IxleNor.Enter(theTraceSwitcher.TraceVerbose, "PluginManager::OnPluginViewerDispose( object sender, System.EventArgs e )");
            IxleNor.Trace(theTraceSwitcher.TraceVerbose, "$Header: /RALVONO/Framework/PluginManager/PluginManager.cs 62    17/03/05 10:20 devuser $");

            // A disposed form cannot be shown again, so dropping the reference makes
            // ShowPluginListClicked build a new one.
            if (pluginViewer != null)
                pluginViewer = null;

            IxleNor.Leave(theTraceSwitcher.TraceVerbose, "PluginManager::OnPluginViewerDispose( object sender, System.EventArgs e )");
        }

        public void OnPluginViewerRefresh(object sender, EventArgs e)
        {
            IxleNor.Enter(theTraceSwitcher.TraceVerbose, "PluginManager::OnPluginViewerRefresh( object sender, System.EventArgs e )");
            IxleNor.Trace(theTraceSwitcher.TraceVerbose, "$Header: /RALVONO/Framework/PluginManager/PluginManager.cs 62    17/03/05 10:20 devuser $");

            // Rebuilds the tree from the table in memory without rescanning the disk;
            // OnUpdatePlugins does the rescan.
            FillTreeView();

            IxleNor.Leave(theTraceSwitcher.TraceVerbose, "PluginManager::OnPluginViewerRefresh( object sender, System.EventArgs e )");
        }

        public void OnUpdatePlugins(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            // Only types whose names are not yet keys are added; existing entries stay, including
            // ones whose DLL has gone. The table is not written to disk here.
            CreatePluginList();
            // The tree is refilled after the rescan so new entries appear before the change event
            // goes out.
            OnPluginViewerRefresh(sender, e);
            OnPluginsChangedHandler(new EventArgs());
            if ( newPluginsAdded.Count != 0)
            {
                string str = "The following plugins have been added: \n";
                foreach (string s in newPluginsAdded )
                {
                    str += s;
                    str += "\n";
                }
                MessageBox.Show(str, "New Plugins Added");
            }
            Cursor.Current = Cursors.Default;


        }

        public void OnPluginDisplayListClicked(object sender, System.Windows.Forms.TreeViewEventArgs e)
        {
            if (e.Node != null)
            {
                string nodeText = e.Node.Text;


                // These five texts are the category nodes that FillTreeView creates, and selecting
                // one must not allow removal.
                if ("Applications" == nodeText || "Modules" == nodeText || "Models" == nodeText || 
                    "Hardware" == nodeText || "Views" == nodeText)
                {
                    pluginViewer.RemovePluginBtn.Enabled = false;
                    return;
                }

                pluginViewer.RemovePluginBtn.Enabled = true;

                PluginInfo plgInfo = null;

                // Node text is the plugin's table key, since FillTreeView adds each plugin by its
                // Name.
                if (pluginList.ContainsKey(nodeText))
                {
                    plgInfo = (PluginInfo)pluginList[nodeText];
                }

                pluginViewer.PluginInfoTextBox.Clear();
                pluginViewer.PluginInfoTextBox.AppendText("Name : "     + plgInfo.Name     + "\n\n" );
                pluginViewer.PluginInfoTextBox.AppendText("Location : " + plgInfo.Location + "\n\n" );

                // The assembly is loaded from the recorded location on each selection just to read
                // its version number.
                Assembly plugin = Assembly.LoadFrom(plgInfo.Location);                
                string version  = plugin.GetName().Version.ToString();

                pluginViewer.PluginInfoTextBox.AppendText("Version : " + version + "\n\n" );
            } 
        }

        /// <summary>
        /// Removes a DLL from the plugin listing.  Does not delete the actual DLL file.
        /// </summary>
        public void OnRemovePlugin(object sender, EventArgs e)
        {
            // Nothing is selected after a refill, so the handler returns without changing the
            // table.
            if (pluginViewer.DisplayLoadedPlugins.SelectedNode == null)
            {
                return;
            }
            string nodeText = pluginViewer.DisplayLoadedPlugins.SelectedNode.Text;
            
            // Only the table entry goes; the DLL file and any running instances are untouched.
            if (pluginList.ContainsKey(nodeText))
            {
                pluginList.Remove(nodeText);
            }
            // The whole table is written to the list file, replacing the previous file.
            SerialisePluginList();
            pluginViewer.PluginInfoTextBox.Clear();
            OnPluginViewerRefresh(sender, e);
            OnPluginsChangedHandler(new EventArgs());
        }

        #endregion

        #region Helper Methods
        /// <summary>
        /// Get a running plugin reference and start the module.
        /// </summary>
        /// <param name="pluginName"> Name of the plugin</param>
        /// <returns>
        /// Returns NULL if the Plugin does not exist or InitialiseModuleMethod() was not valid 
        /// otherwise it returns a valid reference.
        /// </returns>
		protected IBasePlugin CreatePluginHelper(string pluginName, OwnerApplication ownerApp, PluginParamBase plgParam )
        {
            // A plugin still in the running list is reused unless its AllowedInstances is
            // createMode.Multiple; for example, asking twice for a single-instance plugin yields
            // one object with a count of 2.
            IxleNor.Enter(theTraceSwitcher.TraceVerbose, "PluginManager::CreatePlugin(string pluginName, object[] additionalParams )");
            BasePlugin plugin;
            try
            {
                plugin = FindInRunningList(pluginName);
                
                // A reused instance skips this block and goes straight to AddToRunningList, which
                // only raises its count.
                if( plugin == null || plugin.AllowedInstances == createMode.Multiple)
                {
                    PluginInfo pluginInfo = null;

                    // check if assembly is already in the list (by name)
                    if( pluginList.ContainsKey( pluginName) )
                    {
                        pluginInfo = (PluginInfo) pluginList[pluginName];
                    }
                    else
                    {
                        // An unknown name returns null before the running list is touched.
                        IxleNor.Trace(true, "Plugin {0} not found in internal list.  Please check that it is located in the correct directory.", pluginName);
                        return null;
                    }

                    // initialise the plugin

                    try
                    {
                        // Fills in the Type when the entry lacks one, since the instance is
                        // created by that type's name below.
                        if( pluginInfo.Type == null )
                        {
                            pluginInfo.GetTypeInformation();
                        }
                        Assembly plgin = Assembly.LoadFrom(pluginInfo.Location);

                        if (plgParam != null)
                        {
							object[] objParams = {plgParam};
							// Passes plgParam as the single constructor argument, so the plugin
							// type must have a constructor taking one argument of a compatible
							// type.
							plugin = (BasePlugin)plgin.CreateInstance(pluginInfo.Type.ToString(), false, BindingFlags.Default, null, objParams, null, null);
                        }
                        else
                        {
                            // Uses the type's parameterless constructor.
                            plugin = (BasePlugin)plgin.CreateInstance(pluginInfo.Type.ToString());
                        }

                        PluginState state = PluginState.Unlocked;

                        // destroy the plugin, for whatever reason
                        if (state == PluginState.Expired || state == PluginState.Unauthorised)
                        {
                            DestroyPlugin( plugin );
                            plugin = null;
                        }
                        else 
                        {
                            // Only direct subclasses of BaseApplication go on the application
                            // stack; every other plugin gets the owner passed in, which may be
                            // null.
                            if (plugin.GetType().BaseType == typeof(BaseApplication))
                            {
                                runningApps.Push(plugin); //s Push BasicApplications onto the stack of running applications
                            }
                            else
                            {
                                plugin.OwnerApp = ownerApp;                                
                            }
							// Initialised in two steps: with the framework services first, then
							// through the parameterless Initialise, whose
							// InitialiseApplicationPluginFailed is logged and rethrown.
							plugin.Initialise(framework);
                            try
                            {
                                plugin.Initialise();
                            }
                            catch (InitialiseApplicationPluginFailed eX)
                            {
                                IxleNor.Trace(true, "Unable to create plugin {0}", pluginName);
                                IxleNor.Trace(true, "Message: {0};\n  Source: {1};\n  StackTrace: {2}", eX.Message, eX.Source, eX.StackTrace);
                                throw;
                            }
                        }
                    }
                    catch (ArgumentNullException eX)
                    {
                        IxleNor.Trace(true, "Unable to create plugin {0}", pluginName);
                        IxleNor.Trace(true, "Message: {0};\n  Source: {1};\n  StackTrace: {2}", eX.Message, eX.Source, eX.StackTrace);
                        
                    }
                    catch (ArgumentException eX)
                    {
                        IxleNor.Trace(true, "Unable to create plugin {0}", pluginName);
                        IxleNor.Trace(true, "Message: {0};\n  Source: {1};\n  StackTrace: {2}", eX.Message, eX.Source, eX.StackTrace);
                    }
                    catch(MissingFieldException eX)
                    {
                        IxleNor.Trace(true, "Unable to create plugin {0}", pluginName);
                        IxleNor.Trace(true, "Message: {0};\n  Source: {1};\n  StackTrace: {2}", eX.Message, eX.Source, eX.StackTrace);
                    }

                } // createmode

                // if it really is a plugin (instance is not null):
                // Add the plugin by name to the a list of 
                // currently running plugins
                if ( plugin != null)
                {
                    // Runs for both new and reused instances, so each successful call adds one
                    // reference that a matching DestroyPlugin must release.
                    AddToRunningList(plugin);
                }

                IxleNor.Leave(theTraceSwitcher.TraceVerbose, "PluginManager::CreatePlugin(string pluginName, object[] additionalParams )");
            }
            catch (Exception eX)
            {
                IxleNor.Trace(true, "Unable to create plugin {0}", pluginName);
                IxleNor.Trace(true, "Message: {0};\n  Source: {1};\n  StackTrace: {2}", eX.Message, eX.Source, eX.StackTrace);
                // Every other exception is logged and rethrown; only the parameterless
                // CreatePlugin overload swallows it.
                throw;
            }
            return plugin;
        }


        /// <summary>
        /// Add the plugin by name to the a list of currently running plugins
        /// </summary>
        /// <param name="plugin"> the plugin to add</param>
        private void AddToRunningList(BasePlugin plugin)
        {
            IxleNor.Enter(theTraceSwitcher.TraceVerbose, "PluginManager::AddToRunningList(BasePlugin plugin)");
            IxleNor.Trace(theTraceSwitcher.TraceVerbose, "$Header: /RALVONO/Framework/PluginManager/PluginManager.cs 62    17/03/05 10:20 devuser $");

            string creator = "<unknown>";
            // Frame 0 is this method, 1 CreatePluginHelper, 2 CreatePlugin, 3 its caller, so the
            // recorded creator is the caller's type, such as PluginManager when StartApplication
            // asks; a different call depth records a different frame.
            StackFrame sFrame = new StackFrame(3);
            creator = sFrame.GetMethod().DeclaringType.Name;

            bool instanceFound = false;
            for (int i = 0; i < runningPlugins.Count; i++)
            {
                RunningPlugin entry = runningPlugins[i];
                // Matching is by reference, so two instances of a multiple-instance plugin get
                // separate entries.
                if (plugin == entry.Plugin)
                {					
                    instanceFound = true;
                    entry.RefCount +=1;
                    entry.Creators.Add(creator);
                    break;
                }
            }

            if (!instanceFound)
            {
                // A new entry starts with a count of 1 and its first creator.
                RunningPlugin entry = new RunningPlugin(plugin, 1);
                entry.Creators.Add(creator);
                runningPlugins.Add(entry);
            }

            IxleNor.Leave(theTraceSwitcher.TraceVerbose, "PluginManager::AddToRunningList(BasePlugin plugin)");
        }
        
        
        /// <summary>
        /// Remove the plugin by name from the list of currently running plugins
        /// </summary>
        /// <param name="plugin"> the plugin to remove</param>
        /// <returns>True if the plugin removed, false if not</returns>
        private bool RemoveFromRunningList(IBasePlugin plugin)
        {
            IxleNor.Enter(theTraceSwitcher.TraceVerbose, "PluginManager::RemoveFromRunningList(BasePlugin plugin)");
            IxleNor.Trace(theTraceSwitcher.TraceVerbose, "$Header: /RALVONO/Framework/PluginManager/PluginManager.cs 62    17/03/05 10:20 devuser $");

            // Frame 0 is this method, 1 DestroyPlugin, 2 its caller, whose type name is removed
            // from the creator list.
            StackFrame sFrame = new StackFrame(2);
            string destroyer = sFrame.GetMethod().DeclaringType.Name;

            bool removeOk = false;

            for (int i = 0; i < runningPlugins.Count; i++)
            {
                RunningPlugin entry = runningPlugins[i];
                if (plugin.IsSameInstance(entry.Plugin))
                {					
                    // The active references are cleared on any matching call, even when the count
                    // stays above zero and the instance lives on.
                    if (plugin.IsSameInstance(activeApplication))
                    {
                        activeApplication = null;
                    }
                    if (plugin.IsSameInstance(activePlugin))
					{
						activePlugin = null;
					}

                    // For example, a count of 2 becomes 1, the loop stops and false is returned;
                    // only the drop from 1 to 0 destroys the instance.
                    entry.RefCount -=1;

                    // Removes one occurrence of the destroyer's type name, if it is there; a
                    // missing name does not stop the count from going down.
                    if (entry.Creators.Contains(destroyer))
                    {
                        entry.Creators.Remove(destroyer);
                    }

                    if (entry.RefCount != 0)
                    {
                        break;
                    }

                    if(plugin != null)
                    {
                        IxleNor.Trace(theTraceSwitcher.TraceVerbose, "PluginManager.RemoveFromRunningList - plugin {0} actually destroyed", plugin.Name);
                    }
                    else
                    {
                        IxleNor.Trace(theTraceSwitcher.TraceVerbose, "PluginManager.RemoveFromRunningList - destroying unknown plugin");
                    }

                    // Destroy is called once, when the last reference goes, and the entry is
                    // removed right after.
                    plugin.Destroy();

                    runningPlugins.Remove(entry);

                    removeOk = true;
                    break;
                }
            }
            // An empty running list also clears both active references, whether or not an entry
            // was matched.
            if (runningPlugins.Count == 0)
            {
                activeApplication = null;
                activePlugin = null;

            }
            IxleNor.Leave(theTraceSwitcher.TraceVerbose, "PluginManager::RemoveFromRunningList(BasePlugin plugin)");
            return removeOk;
        }

        /// <summary>
        /// Find the specified name in the list of currently running plugins
        /// </summary>
        /// <param name="name">the plugin to find</param>
        /// <returns>The plugin if found, otherwise null</returns>
        private BasePlugin FindInRunningList(string name)
        {
            IxleNor.Enter(theTraceSwitcher.TraceVerbose, "PluginManager::FindInRunningList(string name )");
            IxleNor.Trace(theTraceSwitcher.TraceVerbose, "$Header: /RALVONO/Framework/PluginManager/PluginManager.cs 62    17/03/05 10:20 devuser $");


            BasePlugin plugin = null;

            // Linear scan returning the first instance whose Name matches exactly; null when none
            // does.
            for (int i = 0; i < runningPlugins.Count; i++)
            {
                RunningPlugin entry = runningPlugins[i];
                if (entry.Plugin.Name == name)
                {
                    plugin = entry.Plugin;
                    break;
                }
            }

            IxleNor.Leave(theTraceSwitcher.TraceVerbose, "PluginManager::FindInRunningList(string name )");
            return plugin;
        }

        /// <summary>
        /// Query the plugin collection for their information.
        /// </summary>
        public void CreatePluginList()
        {
            Trace.WriteLine( "Entered in CreatePlugiList");
            try
            {
                // Only the top level of the startup folder is scanned; errors listing the folder
                // are logged and leave the table as it was.
                DirectoryInfo di = new DirectoryInfo(Application.StartupPath); // This folder should only contains *.dll
                FileInfo[] fiPlugins = di.GetFiles("*.dll"); // only "*.dll" at root of path
                foreach (FileInfo fI in fiPlugins)
                {
                    // Each file's errors are handled inside AddNewPlugin, so one unloadable DLL
                    // does not stop the others.
                    AddNewPlugin(fI.FullName);
                }
            }
            catch(Exception eX)
            {
                Trace.TraceError(eX.ToString());
            }
        }

        /// <summary>
        /// Add the new plugin file to the plug-in list.
        /// </summary>
        /// <param name="fileName">Physical location of the plugin file.</param>
        private void AddNewPlugin(string fileName)
        {
            Trace.TraceInformation("Entered AddNewPlugin with " + fileName);
            try
            {
                // If any type in the assembly fails to load, GetTypes throws and the whole DLL is
                // skipped by the catch below.
                Assembly plugin = Assembly.LoadFrom(fileName);
                Type[] types = plugin.GetTypes();

                foreach (Type aType in types)
                {
					if (aType.BaseType != null)
					{
						// Is this dot-Net type a valid plugin type?
						bool isPlugin = false;

						// for wrapped plugins: the plugin (GUILibrary) is wrapped by another plugin (ImagingMeasurement)
						// here we need to check the base type if it is a "BasePlugin". This was not necessary before.
						if (aType.BaseType.BaseType != null)
						{
							// Accepts a class whose grandparent or great-grandparent is exactly
							// BasePlugin: Foo : BaseModule : BasePlugin qualifies with
							// BaseTypeName "BaseModule", while Bar : Foo qualifies with
							// BaseTypeName "Foo". A class deriving directly from BasePlugin does
							// not, and when the grandparent is object the third lookup is null and
							// compares false.
							if ((aType.BaseType.BaseType == typeof(BasePlugin))
								|| (aType.BaseType.BaseType.BaseType == typeof(BasePlugin)))
							{
								// A type whose simple name is already a key is skipped, so the
								// first one registered wins, even across namespaces and rescans.
								isPlugin = !pluginList.ContainsKey(aType.Name);
							}
						}

						if (isPlugin)
						{
							string name = aType.Name;
							// Location of the loaded assembly file, used later by
							// CreatePluginHelper and the viewer to load it again.
							string   location = aType.Assembly.Location;
							PluginInfo newPlugin = new PluginInfo(name, location, aType);

							// the plugin class name (include namespace):
							newPlugin.FullTypeName = aType.FullName;

							// the base class name (always one level deep here)
							newPlugin.BaseTypeName = aType.BaseType.Name;

							pluginList.Add(name, newPlugin);
						}					
					}
                }

            }
            catch (Exception e)
            {
                Trace.TraceError(e.ToString());
            }
        }

		private void DeserialisePluginList(string rootPath)
        {
            // File.Open runs outside the try, so a missing file throws out of this method and the
            // current table stays.
            Stream nStream = File.Open(rootPath + pluginListFileName, FileMode.Open, FileAccess.Read);
            // rewind the stream
            nStream.Position = 0;

            BinaryFormatter bF = new BinaryFormatter();

            try
            {
                Hashtable temp = new Hashtable();
                // The table is replaced only after deserialisation succeeds; the stream is closed
                // in the finally block either way.
                temp = (Hashtable) bF.Deserialize(nStream);
                pluginList = temp;
            }
            finally
            {
                nStream.Close();
            }
        }

        /// <summary>
        /// This method executes DetectPlugins.exe.  
        /// This application recursively looks for all assemblies in the opus directory
        /// and determines which ones are valid plugins.  The serialised list
        /// of plugin info is then read back from the plugin list file.
        /// </summary>
        public void NewCreatePluginList()
        {
            // Looks for DetectPlugins.exe in the folder of this assembly, not the startup folder.
            string pluginDllPath = System.Reflection.Assembly.GetExecutingAssembly().Location;
            pluginDllPath = Path.GetDirectoryName(pluginDllPath);
            pluginDllPath = pluginDllPath + "\\DetectPlugins.exe";
            if (File.Exists(pluginDllPath))
            {
                Process pluginDetector = new Process();
                ProcessStartInfo pluginDetectorInfo = new ProcessStartInfo(pluginDllPath);
                pluginDetector.StartInfo = pluginDetectorInfo;			
                pluginDetector.Start();
                // Polls every 500 ms, blocking the calling thread until the detector exits.
                while (!pluginDetector.HasExited)
                {
                    Thread.Sleep(500);
                }
            }

            // Reads from the parent of Application.CommonAppDataPath, the same folder
            // SerialisePluginList writes to; if the detector was absent, whatever file is there is
            // read.
            DirectoryInfo diAppData = new DirectoryInfo(Application.CommonAppDataPath);
            string strRootPath = diAppData.Parent.FullName;
            DeserialisePluginList(strRootPath);			
        }

        private void SerialisePluginList()
        {
            DirectoryInfo diAppData = new DirectoryInfo(Application.CommonAppDataPath);
            string strRootPath = diAppData.Parent.FullName;
            try
            {
				if (File.Exists(strRootPath + pluginListFileName))
				{
					try
					{
						// A failed delete is only logged; FileMode.Create below truncates an
						// existing file anyway.
						File.Delete( strRootPath + pluginListFileName);
					}
					catch (Exception eX)
					{
						IxleNor.Trace(true, "Exception Message: {0}; Source: {1}; StackTrace: {2}", eX.Message, eX.Source, eX.StackTrace );
					}
				}

                Stream outS = File.Open(strRootPath + pluginListFileName, FileMode.Create);
                BinaryFormatter bF = new BinaryFormatter();

                // The whole table, with every PluginInfo in it, is written in binary form.
                bF.Serialize(outS, pluginList);
                outS.Close();
            }
            catch(DirectoryNotFoundException eX)
            {
                // Only a missing folder is caught here; other I/O or serialisation errors reach
                // the caller.
                IxleNor.Trace(theTraceSwitcher.TraceError, "Message: {0}; Source: {1}; StackTrace: {2}", eX.Message, eX.Source, eX.StackTrace);
            }
            IxleNor.Leave(theTraceSwitcher.TraceVerbose, "PluginManager::CreatePluginList()");
        }

        private void ValidatePlugins()
        {
        }

        /// <summary>
        /// Shows each known plugin on the splash screen and steps its progress bar.
        /// </summary>
        /// <remarks>
        /// update theSplash.InfoLabel.Text
		/// </remarks>
        private void RegisterPlugins(SplashScreen theSplash)
        {
            IxleNor.Enter(theTraceSwitcher.TraceVerbose, "PluginManager::RegisterPlugins(SplashScreen theSplash)");
            IxleNor.Trace(theTraceSwitcher.TraceVerbose, "$Header: /RALVONO/Framework/PluginManager/PluginManager.cs 62    17/03/05 10:20 devuser $");

            // Creates no plugins; it only shows each table key on the splash screen.
            int countTemp = 0;

            // Calculate the number of entries that are to be created
            countTemp = pluginList.Count;

            // Save the old value and set the number of progress bar steps
            int oldValue = theSplash.SubProgress.Maximum;
            // For example, 12 entries set Maximum to 12 and step 12 times; the old maximum is
            // restored afterwards but the bar's Value is not reset.
            theSplash.SubProgress.Maximum = countTemp;

            // Iterate through all known plugins and - do some progress on the
            // progress bar.
            foreach (DictionaryEntry kvp in pluginList)
            {
                theSplash.InfoLabel.Text = (string)kvp.Key;
                theSplash.SubProgress.PerformStep(); 
            }
        
            // return the old value to the progress bar maximum
            theSplash.SubProgress.Maximum = oldValue;

            IxleNor.Leave(theTraceSwitcher.TraceVerbose, "PluginManager::RegisterPlugins(SplashScreen theSplash)");
        }

        private void FillTreeView()
        {
            IxleNor.Enter(theTraceSwitcher.TraceVerbose, "PluginManager::FillTreeView()");
            IxleNor.Trace(theTraceSwitcher.TraceVerbose, "$Header: /RALVONO/Framework/PluginManager/PluginManager.cs 62    17/03/05 10:20 devuser $");

            // Needs pluginViewer to exist, which holds because it is only called from the viewer's
            // open, refresh, update and remove paths.
            pluginViewer.DisplayLoadedPlugins.BeginUpdate();
            Cursor.Current = Cursors.WaitCursor;
            pluginViewer.DisplayLoadedPlugins.Nodes.Clear();
            // These five nodes are added in a fixed order because the loop below addresses them by
            // index 0 to 4.
            pluginViewer.DisplayLoadedPlugins.Nodes.Add("Applications");
            pluginViewer.DisplayLoadedPlugins.Nodes.Add("Modules");
            pluginViewer.DisplayLoadedPlugins.Nodes.Add("Models");
            pluginViewer.DisplayLoadedPlugins.Nodes.Add("Hardware");
            pluginViewer.DisplayLoadedPlugins.Nodes.Add("Views");
        
            PluginInfo currentPlugin = null;

            foreach (DictionaryEntry de in pluginList )
            {
                currentPlugin = (PluginInfo)de.Value;
                // A plugin whose direct base name matches none of the five, such as a wrapped
                // plugin, appears in no category.
                if (currentPlugin.BaseTypeName  == "BaseApplication")
                {
                    pluginViewer.DisplayLoadedPlugins.Nodes[0].Nodes.Add(currentPlugin.Name );
                }
                if (currentPlugin.BaseTypeName  == "BaseModule")
                {
                    pluginViewer.DisplayLoadedPlugins.Nodes[1].Nodes.Add(currentPlugin.Name );
                }
                if (currentPlugin.BaseTypeName  == "BaseModel")
                {
                    pluginViewer.DisplayLoadedPlugins.Nodes[2].Nodes.Add(currentPlugin.Name );
                }
                if (currentPlugin.BaseTypeName  == "BaseHardwareModel")
                {
                    pluginViewer.DisplayLoadedPlugins.Nodes[3].Nodes.Add(currentPlugin.Name );
                }
                if (currentPlugin.BaseTypeName  == "BaseView")
                {
                    pluginViewer.DisplayLoadedPlugins.Nodes[4].Nodes.Add(currentPlugin.Name );
                }
            }

            pluginViewer.DisplayLoadedPlugins.EndUpdate();

            Cursor.Current = Cursors.Default;

            IxleNor.Leave(theTraceSwitcher.TraceVerbose, "PluginManager::FillTreeView()");
        }

        #endregion Helper methods

        #region Events and Handlers
        
        /// <summary>
        /// Virtual so a subclass can intercept; framework must have been set by Initialise, or this
        /// throws NullReferenceException.
        /// </summary>
        public virtual void OnPluginsChangedHandler(EventArgs e)
        {
			framework.OnPluginsChanged(e);
		}

        /// <summary>
        /// Raised by the ActiveApplication setter, SetActiveApplication and DestroyPlugin; it
        /// likewise needs framework set by Initialise.
        /// </summary>
        public virtual void OnActiveApplicationChangedHandler(EventArgs e)
        {
			framework.OnActiveApplicationChanged(e);
        }

        #endregion Events and Handlers

    }
    #endregion Public Functions
}
