namespace VelmeTro.Framework
{
    using System;
    using System.IO;
    using System.Reflection;
    using System.Resources;
    using System.Threading;
    using System.Xml.Serialization;
    using System.Diagnostics;
    using System.Security.Principal;
    using System.Security;
    using System.Globalization;
    using VelmeTro.Framework.UserPreferences;
    using VelmeTro.Framework.Utilities;


    /// <summary>
    /// Handles the interaction with the user, getting the user name, processing the login and handling user preferences
    /// </summary>
    public class UserManager : IFrameworkManager, IUserManager
    {
        /// <summary>
        /// constructor
        /// </summary>
        public UserManager()
        {
            // The name "UserManager" is the key used to set this trace level in the application
            // configuration.
            this.theTraceSwitcher = new TraceSwitch ("UserManager", "The 'Alrinor' User Manager tracer");
            this.exitApplication = false;
        }

        /// <summary>
        /// Initialises the UserManager
        /// </summary>
        /// <param name="theSplash">A reference to the splash screen</param>
        /// <param name="theFramework">A reference to the framework services component</param>
        /// <returns></returns>
        public bool Initialise(SplashScreen theSplash, IFrameworkServices theFramework)
        {
            // remember how it was before, it will be restored at the end of this method
            int savedStep = theSplash.SubProgress.Step;
            
            // change the increment value of the progress bar
            theSplash.SubProgress.Step = 3;
            
            // setup default values
            theResourceManager = new ResourceManager("VelmeTro.Framework.Resources.UserManagerResourceStrings", Assembly.GetExecutingAssembly());

            // This text is shown now and reused below with the user name added.
            string tempString = theResourceManager.GetString("SplashScreenText");
            theSplash.SetLabel(tempString);
            this.framework = theFramework;
            // The file name depends on the edition. The path is built under the framework's
            // UserAppDataPath.
            this.userPrefsFile = Path.Combine(this.framework.UserAppDataPath, theFramework.IsRunningLASEducational ? "LAS EZ User Preferences.xml" : "User Preferences.xml");
            // The culture is added to the path, so each UI culture reads and writes its own
            // preferences file.
            this.userPrefsFile = FileHelper.AddCultureToPath(this.userPrefsFile);
            // With Step set to 3, the sub bar goes 1, 4, 7, 10 over the three calls and is then
            // reset to 0.
            theSplash.UpdateSubProgress();

            // work out what type of access we are going to grant the user
            SetupLasAccessMode();
            
            // update the splash screen with the user's name
            tempString = tempString + " " + this.userName;
            // userName is assigned in SetupLasAccessMode, so this must come after that call.
            theSplash.SetLabel(tempString);
            theSplash.UpdateSubProgress();
            theSplash.UpdateSubProgress();

            // reset the sub progress
            theSplash.ResetSubProgress();
            // restore the original increment value
            theSplash.SubProgress.Step = savedStep;

            // exitApplication is assigned only in the constructor, so this returns false.
            return this.exitApplication;
        }

        /// <summary>
        /// Save a new user preference
        /// </summary>
        /// <param name="prefName">name of the key in preferences</param>
        /// <param name="prefValue">value of key</param>
        /// <param name="pluginName">plugin owner string </param>
        /// <returns>success indicator</returns>
        public bool SaveUserPreference(string prefName,object prefValue, string pluginName)
        {
            SaveUserPreferenceXml(prefName, prefValue, pluginName);
            return true;
        }


        /// <summary>
        /// Get the user preference for the specified preference
        /// </summary>
        /// <param name="prefName">key value in preferences</param>
        /// <param name="defaultValue">value to be returned when no key was found</param>
        /// <param name="pluginName">plugin owner string </param>
        /// <returns>key's value or default value</returns>
        public object GetUserPreference(string prefName, object defaultValue, string pluginName)
        {           
            return GetUserPreferenceXml(prefName, defaultValue, pluginName);
        }
		
		/// <summary>
		/// returns the user's access level
		/// </summary>
		public accessLevel AccessRights
		{
			get	{return this.accessRight;}
		}


		/// <summary>
		/// returns the user's name as defined in the operating system
		/// </summary>
		public string UserName
		{
			get {return this.userName;}
		}
		
		/// <summary>
		/// Preferences are loaded on first use and then served from memory.
		/// </summary>
		private object GetUserPreferenceXml(string prefName, object defaultValue, string pluginName)
		{
            GetStoredPreferences();

            // A null owner maps to "Core", the same as when saving, so both paths address the same
            // entries.
            if (pluginName == null)
            {
                pluginName = "Core";
            }
                                                
            foreach(UserPref preference in prefs)
            {                
                // Entries with null Data are skipped. Only the first matching entry is ever
                // returned.
                if (preference.Owner != pluginName ||
                    preference.Name  != prefName   ||
                    preference.Data  == null)
                {
                    continue;
                }

                // Stored data is converted to the default's type, so defaultValue must not be
                // null. A failed conversion throws to the caller.
                return Convert.ChangeType(preference.Data, 
                                          defaultValue.GetType(), 
                                          CultureInfo.InstalledUICulture);
            }            
            
            return defaultValue;
		}

        private void SaveUserPreferenceXml(string prefName, object prefValue, string pluginName)
        {
            GetStoredPreferences();

            bool preferenceExists = false;

            if (pluginName == null)
            {
                pluginName = "Core";
            }

            // Only the first entry with a matching owner and name is updated, in place.
            foreach(UserPref preference in prefs)
            {                
                if (preference.Owner != pluginName ||
                    preference.Name  != prefName)
                {
                    continue;
                }

                preference.Data    = prefValue;
                preferenceExists   = true;
                break;
            }

            if (preferenceExists == false)
            {
                // New keys are appended to the end of the collection.
                prefs.Add(new UserPref(prefName, prefValue, pluginName));
            }
            
            // The whole collection is rewritten to disk on every save.
            SavePreferences();        
        }

        private void SavePreferences()
        {
            // we DO NOT want to split the preference files by UI culture 
            SerialiseCollection(userPrefsFile, prefs);
        }
              
        
        /// <summary>
		/// Serialises a collection to a file
		/// </summary>
		/// <param name="calculatedFile">path to serialize data to</param>
		/// <param name="prefs">collection to serialize</param>
		private void SerialiseCollection(string calculatedFile, UserPrefCollection prefs)
		{
			XmlSerializer serOptions = new XmlSerializer(typeof(UserPrefCollection));
			// The old file is deleted first because File.OpenWrite does not truncate. A shorter
			// document would otherwise leave old bytes at the end.
			if (File.Exists(calculatedFile))
            {
				File.Delete(calculatedFile);
            }

			// no point in storing an empty file
			if (prefs.Count <= 0)
            {
                // An empty collection leaves no file on disk, and the next load then starts empty.
                return;
            }

			using(Stream fsResults = File.OpenWrite(calculatedFile))
            {
                serOptions.Serialize(fsResults,prefs);
            }
		}

		/// <summary>
		/// Retrieves the list of user preferences
		/// </summary>
		private void GetStoredPreferences()
		{
            // The file is read once per instance. Later changes to it on disk are not seen.
            if (prefs != null)
            {
                return;
            }
						
            XmlSerializer serOptions = new XmlSerializer(typeof(UserPrefCollection));      
            // Any failure to read or parse the file gives an empty collection, and the next save
            // overwrites the file.
            try
            {
                if (File.Exists(this.userPrefsFile)) 
                {
                    using(Stream fsResults = File.OpenRead(this.userPrefsFile))
                    {
                        prefs = serOptions.Deserialize(fsResults) as UserPrefCollection;
                    }
                }
                else
                {
                    prefs = new UserPrefCollection();
                }
            }
            catch
            {
                // something went wrong when reading file, maybe it is corrupted, start with empty preferences.
                prefs = new UserPrefCollection();
            }			
		}
        
        /// <summary>
        /// Setup the security for HRM systems we check what user groups the user is a member of to determine the access level
        /// </summary>
        /// <returns>true if at least basic operator access is granted, false on error and no access granted!</returns>
        private bool SetupLasAccessMode()
        {

            // Get the domain associated with the current thread.
            userName = Environment.UserName;

            AppDomain myDomain = Thread.GetDomain();

            // The principal policy must be set before Thread.CurrentPrincipal is read, so that the
            // principal is a WindowsPrincipal.
            myDomain.SetPrincipalPolicy(PrincipalPolicy.WindowsPrincipal);
            WindowsPrincipal myPrincipal;
            myPrincipal = Thread.CurrentPrincipal as WindowsPrincipal; 

            // On this path accessRight keeps its default value, and the caller ignores the result.
            if (myPrincipal==null)
            {
                return false;
            }

            bool isAdmin = false;

            // Each role check is guarded on its own, so one failing check does not skip the
            // others.
            try
            {
                isAdmin = myPrincipal.IsInRole(WindowsBuiltInRole.Administrator);
            }
            catch (Exception)
            {
                // don't care if it fails
            }


            try
            {
                if (!isAdmin &&
                    myPrincipal.IsInRole(WindowsBuiltInRole.PowerUser))
                {
                    isAdmin = true;
                }
            }
            catch (Exception)
            {
                // don't care if it fails
            }



            try
            {
                if (!isAdmin &&
                    myPrincipal.IsInRole(Environment.MachineName + "\\LASAdministrator"))
                {
                    isAdmin = true;
                }
            }
            catch (Exception)
            {
                // don't care if it fails
            }

            // Any one of the three roles is enough for Supervisor. Everyone else gets Operator.
            accessRight = (isAdmin) ? accessLevel.Supervisor : accessLevel.Operator;

            return true;
        }

		private accessLevel accessRight;
		private string userName;
		private bool exitApplication;
		
        private ResourceManager theResourceManager;
		private IFrameworkServices framework;
        private TraceSwitch theTraceSwitcher;
        private UserPrefCollection prefs;
        private string userPrefsFile;
	}
}
