/*
 * Starts the program as a single instance and then serves as the shared service hub that plugins
 * reach through IFrameworkServices. Main takes a named mutex, opens the trace log, hooks the
 * global exception handlers and applies the configured culture. It then checks folder access and
 * screen colour depth, and picks the start application from the command line or config. Next it
 * shows a splash, builds a Framework whose constructor creates the four managers, and calls
 * Initialise, which initialises them in a fixed order while stepping the splash progress. Main
 * then optionally opens the start application through the GUI manager and runs the message loop,
 * and exceptions reaching its catch block go to ExceptionForm.ExceptionHandler.
 */
using System;
using System.Diagnostics;
using System.Collections.ObjectModel;
using System.Configuration;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Security.Permissions;
using System.Threading;
using System.Windows.Forms;
using System.Globalization;

using VelmeTro.Drawing;
using VelmeTro.GUI;
using VelmeTro.Framework.Diagnostics;

using ScreenResolution;

namespace VelmeTro.Framework
{
    /// <summary>
    /// Main Framework
    /// </summary>
    public class Framework : IFrameworkServices
    {
        #region events

        /// <summary>
        /// Plugins changed
        /// </summary>
        public event EventHandler PluginsChanged;

        /// <summary>
        /// Active application changed
        /// </summary>
        public event EventHandler ActiveApplicationChanged;

        #endregion events

        #region methods

        #region public methods

        /// <summary>
        /// Create the Framework and initialise the managers
        /// </summary>
        public Framework()
        {
            try
            {
                // Managers are only constructed here. Their Initialise calls wait until Main has
                // assigned the splash screen, because each one receives it.
                splash = null;
                thePluginManager = new PluginManager();
                theGUIManager = new GUIManager();
                theUserManager = new UserManager();
                theHardwareConfigManager = new HardwareConfigManager();
            }
            catch   //catch and rethrow all exceptions
            {
                throw;
            }
        }
        #endregion

        /// <summary>
        /// Main entry point of the Framework
        /// </summary>
        /// <param name="args">The first argument can be the name of an application to be launched</param>
        [STAThread]
        static void Main(string[] args)
        {
            bool createdNew = true;
            // The mutex is requested already owned. createdNew is false when another process holds
            // a mutex of the same name, which is how a second copy is detected.
            Mutex mutex = new Mutex(true, "FrameworkMutex", out createdNew);      //test if already running
            try
            {
                // Disable the Shadow of Splash Screen.
                Shadow.SystemEnabled = false;

                ResourceManager resourceManager = new ResourceManager("VelmeTro.Framework.FrameworkStrings", Assembly.GetExecutingAssembly());

                // A second instance shows the localised "already running" message and returns. The
                // finally block still runs, but it releases the mutex only when this process
                // created it.
                if(!createdNew)
                {
                    string runningMsg = String.Format(CultureInfo.CurrentCulture, resourceManager.GetString("running"), Application.ProductName);
                    RALVONOMessageBox.Show(runningMsg, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // GetDataPath creates the per-user Company\Product folder if needed, so the trace
                // log can be opened inside it.
                IxleNor.OpenOutputFile(Framework.GetDataPath(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData)));
                IxleNor.Trace(true, "Windows OS = " + System.Environment.OSVersion.ToString());
                IxleNor.Trace(true, "Installed OS Culture = " + System.Globalization.CultureInfo.InstalledUICulture.EnglishName.ToString());
                IxleNor.Trace(true, "Current thread culture = " + System.Globalization.CultureInfo.CurrentCulture.EnglishName.ToString());
                IxleNor.Trace(true, "Current resource culture = " + System.Globalization.CultureInfo.CurrentUICulture.EnglishName.ToString() + "\n");

                // Handlers are hooked before any further setup, so later failures on the UI thread
                // or in the app domain reach ExceptionForm.
                WireEvents();

                // Culture is switched before any localised text, such as the folder or screen
                // warnings, is read.
                UpdateUILanguage();

                ApplicationInformation appInfo = new ApplicationInformation();

                // Each of the two checks shows its own message before returning false, so Main
                // only has to stop.
                if(!CheckFolderPermissions(resourceManager))
                {
                    return;
                }

                if(!ValidateScreenBitDepth(resourceManager, appInfo))
                {
                    return;
                }

                String startupApp = GetStartAppName(args);

                // The start application's name decides which splash image and version line are
                // used.
                SplashScreen splash = CreateAndShowSplashScreen(appInfo, resourceManager, IsLasEducational(startupApp));

                Framework theFramework = new Framework();
                // The field stores "" instead of null so IsLasEducational can compare it safely.
                // The local variable keeps null to mean that there is no application to open.
                theFramework.startupApp = (startupApp != null) ? startupApp : "";

                string simpleMainMenu = ConfigurationManager.AppSettings["SimpleMainMenu"];
                // The setting matches "true" in any letter case. Any other value, or a missing
                // setting, keeps the full menu bar.
                if(simpleMainMenu != null && ("true" == simpleMainMenu.ToLower()))
                {
                    theFramework.useSimplifiedMainMenuBar = true;
                }

                theFramework.splash = splash;

                // Initialise the application before opening up for user input.
                theFramework.Initialise();

                // The main form is requested only after Initialise, because the GUI manager is
                // initialised there. If no form is returned, Main skips the message loop and goes
                // straight to cleanup.
                Form mainForm = theFramework.theGUIManager.GetMainForm();
                if(mainForm != null)
                {
                    // if applicationName is filled in, then try to launch that application
                    if(startupApp != null)
                    {
                        try
                        {
                            // This is to make sure the main form is on the top of the screen.
                            mainForm.Refresh();

                            // Can't use Application.DoEvents.
                            theFramework.theGUIManager.ApplicationMenuClicked(new ApplicationDropdownItem(startupApp), EventArgs.Empty);
                        }
                        catch(Exception ex)
                        {
                            // A failure to open the start application is only traced. The
                            // framework keeps running with its main form.
                            IxleNor.Trace(true, "Unable to start application {0}.\nMessage {1}",
                                startupApp, ex.Message);
                        }
                    }

                    //Running
                    Application.Run();
                }
            }
            catch(Exception exc)
            {
                // Any exception during startup or from inside the message loop that reaches this
                // point is shown in the exception dialog before cleanup.
                ExceptionForm.ExceptionHandler(exc);
            }
            finally
            {
                // The log is closed and the mutex released even after an error or an early return.
                IxleNor.CloseOutputFile();

                if(createdNew)
                {
                    mutex.ReleaseMutex();
                }
            }
        }

        /// <summary>
        /// A command-line argument takes precedence over the config file. An empty "Application"
        /// setting counts as no setting, so the result is null rather than "".
        /// </summary>
        private static string GetStartAppName(string[] args)
        {
            string startupApp = null;

            if(args.Length != 0)
            {
                startupApp = args[0];
            }
            else
            {
                // Now read from the config file.
                string configApp = ConfigurationManager.AppSettings["Application"];
                if(configApp != null && configApp.Length > 0)
                {
                    startupApp = configApp;
                }
            }

            return startupApp;
        }

        /// <summary>
        /// Shows a warning when the depth is rejected and returns the result, so Main can end
        /// startup.
        /// </summary>
        private static bool ValidateScreenBitDepth(ResourceManager resourceManager, ApplicationInformation appInfo)
        {
            bool bitDepthValid = IsScreenBitDepthValid;
            if(!bitDepthValid)
            {
                String strScreenMsg = resourceManager.GetString("screenRes");
                String strScreenTitle = appInfo.ProductName;
                MessageBoxButtons mbButton = MessageBoxButtons.OK;
                MessageBoxIcon mbIcon = MessageBoxIcon.Warning;
                RALVONOMessageBox.Show(strScreenMsg, strScreenTitle, mbButton, mbIcon);
            }

            return bitDepthValid;
        }

        /// <summary>
        /// Builds a read and write file permission for the parent of the common application data
        /// folder. Any exception while doing so is reported with that folder's path and an
        /// administrator hint, and the method returns false.
        /// </summary>
        private static bool CheckFolderPermissions(ResourceManager resourceManager)
        {
            DirectoryInfo currentDirectory = new DirectoryInfo(Application.CommonAppDataPath);
            bool readWritePermission = true;
            try
            {
                //test if we can read and write to the upper folder
                FileIOPermission reader = new FileIOPermission(FileIOPermissionAccess.Read | FileIOPermissionAccess.Write, currentDirectory.Parent.FullName);
                FileIOPermissionAccess access = reader.AllFiles;
                // AllFiles is reassigned only when the access read back differs from read plus
                // write.
                if(access != (FileIOPermissionAccess.Read | FileIOPermissionAccess.Write))
                {
                    reader.AllFiles = FileIOPermissionAccess.Read | FileIOPermissionAccess.Write;
                }
            }
            catch
            {
                string strMsg = resourceManager.GetString("readWrite");
                strMsg += "\n\"";
                strMsg += currentDirectory.Parent.FullName;
                strMsg += "\"\n";
                strMsg += resourceManager.GetString("ContactAdmin");

                RALVONOMessageBox.Show(strMsg, "LAS", MessageBoxButtons.OK, MessageBoxIcon.Error);
                readWritePermission = false;
            }

            return readWritePermission;
        }

        /// <summary>
        /// The "Culture" setting overrides both the UI culture and the formatting culture of the
        /// main thread. A name that CreateSpecificCulture rejects with ArgumentException leaves
        /// both cultures as they were.
        /// </summary>
        private static void UpdateUILanguage()
        {
            //overwrite the language in the config file
            string language = ConfigurationManager.AppSettings["Culture"];
            if(language != null && language.Length > 0)
            {
                CultureInfo newCulture = null;
                try
                {
                    newCulture = CultureInfo.CreateSpecificCulture(language);
                }
                catch(ArgumentException)
                {
                    // Fall through to use initial value
                }

                if(newCulture != null)
                {
                    Thread.CurrentThread.CurrentUICulture = newCulture;
                    Thread.CurrentThread.CurrentCulture = newCulture;
                }
            }
        }

        /// <summary>
        /// The handlers are static and hooked once per process.
        /// </summary>
        private static void WireEvents()
        {
            //windows Application class event
            Application.ApplicationExit += Application_ApplicationExit;

            //current AppDomain event
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;

            //windows Application class event
            Application.ThreadException += Application_ThreadException;
        }

        /// <summary>
        /// Builds the version lines, picks the default splash or the educational one and shows it
        /// before the managers are created, so it stays visible during Initialise.
        /// </summary>
        private static SplashScreen CreateAndShowSplashScreen(ApplicationInformation appInfo,
                                                              ResourceManager resourceManager,
                                                              bool isLasEducational)
        {
            string[] versionInfo = CreateVersionInfo(appInfo, resourceManager, isLasEducational);

            // create the splash screen
            SplashScreen splash;

            if (isLasEducational)
            {
                splash = new SplashScreen(null, "Resources.LAS_EZ_Splashscreen.jpg");
            }
            else
            {
                splash = new SplashScreen();
            }

            splash.VersionInfoTextBox.Lines = versionInfo;
            splash.VersionInfoTextBox.BorderStyle = BorderStyle.None;
            splash.VersionInfoTextBox.HideSelection = true;
            splash.TopLevel = true;
            splash.Show();
            splash.VersionInfoTextBox.Refresh();
            splash.InfoLabel.Focus();
            // The progress maximum is the number of loading steps that Initialise reports through
            // PerformStep.
            splash.MainProgress.Maximum = 5; //loading steps to be done
            splash.Invalidate();        // invalidate to paint these two controls in the right order
            splash.Refresh();           // refresh after invalidate, to be sure, the controls are repainted

            return splash;
        }

        /// <summary>
        /// Index 0 holds the product name and index 1 the version line. The educational variant
        /// leaves out the release and type that the full line adds after the version, for example
        /// "Version 1.2" instead of "Version 1.2 &lt;release&gt; &lt;type&gt;".
        /// </summary>
        private static string[] CreateVersionInfo(ApplicationInformation appInfo, ResourceManager resourceManager, bool isLasEducational)
        {
            string[] versionInfo = new string[8];
            versionInfo[0] = appInfo.ProductName;

            if (isLasEducational)
            {
                versionInfo[1] = resourceManager.GetString("version") + " " + appInfo.Version;
            }
            else
            {
                versionInfo[1] = resourceManager.GetString("version")
                                 + " " + appInfo.Version
                                 + " " + appInfo.Release
                                 + " " + appInfo.Type;
            }

            versionInfo[4] = "Copyright" + "\x00A9 2016";
            versionInfo[5] = "VelmeTro (Switzerland) Limited.";
            versionInfo[6] = "";
            versionInfo[7] = "All rights reserved.";
            return versionInfo;
        }

        /// <summary>
        /// Opens the application only when no command-line argument was given and exactly one
        /// application is listed. It starts it the same way a menu click would, and traces any
        /// exception instead of rethrowing it.
        /// </summary>
        private static BaseApplication AutoStartOnlyApplication(string[] args, Framework theFramework)
        {
            BaseApplication activeApplication = null;
            if(args.Length == 0)    //use check if any app was started by commandline
            {
                Collection<PluginInfo> applications = theFramework.PluginManager.GetApplicationsList();
                if(1 == applications.Count)
                {
                    PluginInfo pluginInfo = applications[0];
                    try
                    {
                        //mimic start with menu click
                        theFramework.theGUIManager.ApplicationMenuClicked(new ApplicationDropdownItem(pluginInfo.Name), EventArgs.Empty);
                    }
                    catch(Exception ex)
                    {
                        IxleNor.Trace(true, "Message: {0};\n  Source: {1};\n  StackTrace: {2}", ex.Message, ex.Source, ex.StackTrace);
                    }
                }
            }
            return activeApplication;
        }

        #region public methods

        #region properties
        /// <summary>
        /// interface to the plugin manager
        /// </summary>
        public IPluginManager PluginManager
        {
            get
            {
                return thePluginManager;
            }
        }

        /// <summary>
        /// interface to the gui manager
        /// </summary>
        public IGUIManager GUIManager
        {
            get
            {
                return theGUIManager;
            }
        }

        /// <summary>
        /// interface to the user manager
        /// </summary>
        public IUserManager UserManager
        {
            get
            {
                return theUserManager;
            }
        }

        /// <summary>
        /// interface to the hardware config manager
        /// </summary>
        public IHardwareConfigManager HardwareConfigManager
        {
            get
            {
                return theHardwareConfigManager;
            }
        }

        /// <summary>
        /// interface to the data manager
        /// </summary>
        public IDataManager DataManager
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Returns the directory where the Framework common settings and application data files are stored
        /// </summary>
        public string CommonAppDataPath
        {
            get
            {
                return GetDataPath(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData));
            }
        }

        /// <summary>
        /// Returns the directory where the Framework user settings are stored
        /// </summary>
        public string UserAppDataPath
        {
            get
            {
                return GetDataPath(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData));
            }
        }

        /// <summary>
        /// Indicates if the simplified main menu bar should be used
        /// </summary>
        public bool UseSimpleMainMenuBar
        {
            get
            {
                return useSimplifiedMainMenuBar;
            }
        }

        // Use a lock so that multiple instances of the application don't interfere with each other creating the directory.
        private static readonly object m_pathLock = new object();

        /// <summary>
        /// Returns basePath\CompanyName\ProductName, creating any missing folders on the way. For
        /// example, the user's application data folder becomes &lt;that
        /// folder&gt;\&lt;company&gt;\&lt;product&gt;.
        /// </summary>
        private static string GetDataPath(string basePath)
        {
            // find company folder
            string rtnVal = Path.Combine(basePath, Application.CompanyName);
            // Combine company folder with product name
            rtnVal = Path.Combine(rtnVal, Application.ProductName);
            // The lock covers only threads of this process. The existence check and the create
            // call happen together under it.
            lock(m_pathLock)
            {
                if(!Directory.Exists(rtnVal))
                {
                    Directory.CreateDirectory(rtnVal);
                }
            }
            return rtnVal;
        }

        /// <summary>
        /// Indicates if LAS EZ/4D 8-bit program should be run.
        /// </summary>
        public bool IsRunningLASEducational
        {
            // The checks run in order: the start application name, then whether the educational
            // plugin is starting, then whether the educational application is running. The first
            // one that matches returns true.
            get
            {
                bool isLasEducational = false;

                if(IsLasEducational(startupApp))
                {
                    isLasEducational = true;
                }
                else if(thePluginManager.IsStarting(AlrinorConstants.EZ4DPlugInName))
                {
                    isLasEducational = true;
                }
                else
                {
                    isLasEducational = thePluginManager.IsRunning(AlrinorConstants.EZ4DAppName);
                }

                return (isLasEducational);
            }
        }
        #endregion
        #endregion

        #region private methods

        /// <summary>
        /// The order is plugins, then hardware configuration, then users, then GUI, with the splash
        /// progress stepped between stages. Each manager receives the splash and this framework.
        /// </summary>
        private void Initialise()
        {
            try
            {
                splash.MainProgress.PerformStep();
                thePluginManager.Initialise(splash, this);
                splash.MainProgress.PerformStep();
                theHardwareConfigManager.Initialise(splash, this);
                splash.MainProgress.PerformStep();
                // Redraw the controls on the user form, after the updatefromconfigfile method has been called.
                splash.Refresh();
                // Let's create the login tool form.
                exitApplication = theUserManager.Initialise(splash, this);
                if(!exitApplication)
                {
                    splash.MainProgress.PerformStep();
                    splash.MainProgress.PerformStep();

                    theGUIManager.Initialise(splash, this);

                    splash.MainProgress.PerformStep();
                    splash.Close();
                }
            }
            catch(ApplicationException)
            {
                Application.Exit();
            }
            catch(Exception ex)
            {
                MessageBox.Show("An unknown error has occurred. \nPlease contact Alrinor Customer Support.\n" + ex.Message);
            }
        }

        /// <summary>
        /// Flag for closing the application
        /// </summary>
        private bool exitApplication;

        private SplashScreen splash;

        private readonly PluginManager thePluginManager;
        private readonly GUIManager theGUIManager;
        private readonly UserManager theUserManager;
        private readonly HardwareConfigManager theHardwareConfigManager;

        /// <summary>
        /// Only 16 and 32 bits per pixel are accepted. For example, 24 or a failed query returning
        /// 0 gives false.
        /// </summary>
        private static bool IsScreenBitDepthValid
        {
            get
            {
                bool bitDepthValid = false;

                //get actual bit depth
                int bitDepth = ScreenRes.GetScreenBitdepth();

                switch(bitDepth)
                {
                    case 16:
                    case 32:
                    {
                        bitDepthValid = true;
                        break;
                    }
                    default:
                    {
                        bitDepthValid = false;
                        break;
                    }
                }

                return bitDepthValid;
            }
        }

        /// <summary>
        /// This handler, ShowFirmwareUpdate, ShowPluginListClicked and AppMenuItemClicked pass the
        /// event straight on to the manager that owns the feature.
        /// </summary>
        public void ShowHardwareConfigManager(object sender, EventArgs e)
        {
            theHardwareConfigManager.ShowHardwareConfigManager(sender, e);
        }

        public void ShowFirmwareUpdate(object sender, EventArgs e)
        {
            theHardwareConfigManager.ShowFirmwareUpdate(sender, e);
        }

        public void ShowPluginListClicked(object sender, EventArgs e)
        {
            thePluginManager.ShowPluginListClicked(sender, e);
        }

        /// <summary>
        /// Raises the PluginChanged event
        /// </summary>
        /// <param name="e"></param>
        public virtual void OnPluginsChanged(EventArgs e)
        {
            if (PluginsChanged != null)
            {
                PluginsChanged(this, e);
            }
        }

        /// <summary>
        /// Raises the ActiveApplicationChanged event
        /// </summary>
        /// <param name="e"></param>
        public virtual void OnActiveApplicationChanged(EventArgs e)
        {
            if (ActiveApplicationChanged != null)
            {
                ActiveApplicationChanged(this, e);
            }
        }
        #endregion private methods

        #region event handlers
        /// <summary>
        /// ExitThread is called only while a message loop is running on this thread.
        /// Application.Exit is called in either case.
        /// </summary>
        private static void Application_ApplicationExit(object sender, EventArgs e)
        {
            if (Application.MessageLoop)
            {
                // WinForms app
                Application.ExitThread();
            }

            Application.Exit();
        }

        /// <summary>
        /// ExceptionObject is cast with "as", so an object that is not an Exception reaches the
        /// handler as null and the dialog still appears.
        /// </summary>
        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            ExceptionForm.ExceptionHandler(e.ExceptionObject as Exception);
        }

        private static void Application_ThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
        {
            ExceptionForm.ExceptionHandler(e.Exception);
        }

        public void AppMenuItemClicked(object sender, EventArgs e)
        {
            thePluginManager.AppMenuItemClicked(sender, e);
        }

        #endregion event handlers

        #endregion

        /// <summary>
        /// Compares by exact, case-sensitive equality, so null or "" gives false.
        /// </summary>
        private static bool IsLasEducational(string plugInName)
        {
            return (plugInName == AlrinorConstants.EZ4DPlugInName);
        }

        #region fields

        private bool useSimplifiedMainMenuBar = false;
        /// <summary>
        /// Starts as "" and is replaced in Main by the start application name, or by "" when none
        /// was found.
        /// </summary>
        private string startupApp = "";

        #endregion fields
    }
}
