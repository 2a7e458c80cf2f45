#region Using directives

using System;
using System.Collections;
using System.Xml.Serialization;
using System.Text;
using System.IO;
using System.Security;
using System.Configuration;

using VelmeTro.Framework.ConfigurationData;

#endregion

namespace VelmeTro.Framework
{
    /// <summary>
    /// This class abstracts physical locations, access mechanisms, and file formats for configurations.
    /// </summary>
    /// <remarks>
    /// Configuration data objects are stored as XML files ending in .fml, one folder per client, located in:
    ///   - User specific: %AppData%\VelmeTro\Alrinor Application Suite
    ///   - All users: %AllUsersProfile%\Application Data\VelmeTro\Alrinor Application Suite
    /// </remarks>
    public class ConfigurationLibrary
    {
        #region Public Functions

        /// <summary>
        /// Construct the ConfigurationLibrary object.
        /// </summary>
        public ConfigurationLibrary()
        {
            // Trailing separator is kept so Combine treats this as a folder.
            string commonPath = "VelmeTro\\Alrinor Application Suite\\";
            
            string appData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            // Per-user root under the roaming application data folder.
            RootConfigsFolder = Path.Combine(appData, commonPath);

            string commonAppData = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            // All-users root under the common application data folder.
            RootConfigsFolderAllUsers = Path.Combine(commonAppData, commonPath);
        }

        /// <summary>
        /// Saves or replaces a default configuration data object of a particular client,
        ///   user and directory where saved.
        /// </summary>
        /// <param name="clientName">path to store, if non-existant it is created otherwise an exception is thrown</param>
        /// <param name="configData">any IConfigurationData object to store must declare implementing IConfigurationData</param>
        /// <exception cref="System.ArgumentNullException">clientName is null</exception>
        /// <exception cref="System.ArgumentNullException">configData is null</exception>
        /// <exception cref="System.Configuration.ConfigurationErrorsException">save error such as access denied ...</exception>
        public void Save(String clientName, IConfigurationData configData)
        {
            Save(clientName, DefaultConfigFileName, configData);
        }

        /// <summary>
        /// Saves or replaces configuration data object of particular client and configuration name.
        /// </summary>
        /// <param name="clientName">path to store, if non-existant it is created otherwise an exception is thrown</param>
        /// <param name="configurationName">if null or empty string is given the default configuration name is used</param>
        /// <param name="configData">any IConfigurationData object to store must declare implementing IConfigurationData</param>
        /// <exception cref="System.ArgumentNullException">clientName is null</exception>
        /// <exception cref="System.ArgumentNullException">configData is null</exception>
        /// <exception cref="System.Configuration.ConfigurationErrorsException">save error such as access denied ...</exception>
        public void Save(String clientName, String configurationName, IConfigurationData configData)
        {
            Save(clientName, configurationName, false, configData);
        }

        /// <summary>
        /// Saves or replaces configuration data object of particular client and configuration name.
        /// </summary>
        /// <param name="clientName">path to store, if non-existant it is created otherwise an exception is thrown</param>
        /// <param name="configurationName">if null or empty string is given the default configuration name is used</param>
        /// <param name="allUsers">If true, save into a configuration file that is accessible by all users. If false,
        ///  save it into a user specific file</param>
        /// <param name="configData">any IConfigurationData object to store must declare implementing IConfigurationData</param>
        /// <exception cref="System.ArgumentNullException">clientName is null</exception>
        /// <exception cref="System.ArgumentNullException">configData is null</exception>
        /// <exception cref="System.Configuration.ConfigurationErrorsException">save error such as access denied ...</exception>
        public void Save(String clientName, string configurationName, bool allUsers, IConfigurationData configData)
        {
            StreamWriter sw = null;
            
            CheckClientNameParam(clientName);
            if (null == configData)
                throw new ArgumentNullException("configData");

            // Make sure the directory exists where we want to store the configuration
            string rootFolder = allUsers ? RootConfigsFolderAllUsers : RootConfigsFolder;
            // clientName becomes a subfolder; a rooted clientName makes Combine ignore rootFolder.
            string clientPath = Path.Combine(rootFolder, clientName);
            if (!Directory.Exists(clientPath))
            {
                try
                {
                    Directory.CreateDirectory(clientPath);
                }
                catch (IOException ioe)
                {
                    StringBuilder sb = new StringBuilder("The directory path is read-only, not empty, ");
                    sb.Append("exceeds the system-defined maximum length, or is in some other way invalid: ");
                    sb.Append(clientPath);
                    throw NewConfigurationException(sb, ioe);
                }
                catch (UnauthorizedAccessException uae)
                {
                    StringBuilder sb = new StringBuilder("The caller does not have the required permission to create directory: ");
                    sb.Append(clientPath);
                    throw NewConfigurationException(sb, uae);
                }
            }

            string fileName;
            // Null or empty names fall back to "Configuration.fml"; other names get ".fml" added
            // when missing, e.g. "Scan" becomes "Scan.fml".
            if (null == configurationName || 0 == configurationName.Length)
                fileName = Path.Combine(clientPath, DefaultConfigFileName);

            else
            {
                if (!configurationName.EndsWith(ConfigFileExtension))
                    configurationName += ConfigFileExtension;
                fileName = Path.Combine(clientPath, configurationName);
            }

            // store the IConfigurationData as an xml file
            Type t = configData.GetType();
            // The runtime type is serialized, so Load must be given the same type to read the file
            // back.
            XmlSerializer xmlSer = new XmlSerializer(t);
            try
            {
                // StreamWriter overwrites an existing file, so Save replaces rather than appends.
                using (sw = new StreamWriter(fileName))
                {
                    xmlSer.Serialize(sw, configData);
                }
            }
            catch (UnauthorizedAccessException uae)
            {
                StringBuilder sb = new StringBuilder("The caller does not have the required permission to modify the contents of directory: ");
                sb.Append(clientPath);
                throw NewConfigurationException(sb, uae);
            }
        }

        /// <summary>
        /// Loads a configuration data object with a specific path and name if the configuration exists.
        /// </summary>
        /// <param name="clientName">client having ownership, path to read from</param>
        /// <param name="typeOfConfigData">Type of configuration data class (e.g. typeof(MyConfigData))</param>
        /// <throws>ConfigurationErrorsException - this wraps the underlying I/O and serialization exceptions</throws>
        /// <throws>ArgumentNullException</throws>
        /// <throws>InvalidCastException</throws>
        /// <returns>Configuration if it exists else it returns null</returns>
        public IConfigurationData Load(String clientName, Type typeOfConfigData)
        {
            return Load(clientName, DefaultConfigFileName, typeOfConfigData);
        }

        /// <summary>
        /// Loads a configuration data object with a specific path and name if the configuration exists.
        /// </summary>
        /// <param name="clientName">client having ownership, path to read from</param>
        /// <param name="configurationName">name of the configuration</param>
        /// <param name="typeOfConfigData">Type of configuration data class (e.g. typeof(MyConfigData))</param>
        /// <throws>ConfigurationErrorsException - this wraps the underlying I/O and serialization exceptions</throws>
        /// <throws>ArgumentNullException</throws>
        /// <throws>InvalidCastException</throws>
        /// <returns>Configuration if it exists else it returns null</returns>
        public IConfigurationData Load(String clientName, String configurationName, Type typeOfConfigData)
        {
            return Load(clientName, configurationName, false, typeOfConfigData);
        }

        /// <summary>
        /// Loads a configuration data object with a specific path and name if the configuration exists.
        /// </summary>
        /// <param name="clientName">client having ownership, path to read from</param>
        /// <param name="configurationName">name of the configuration</param>
        /// <param name="allUsers">If true, load from a configuration file that is accessible by all users. If false,
        ///  load it from a user specific file</param>
        /// <param name="typeOfConfigData">Type of configuration data class (e.g. typeof(MyConfigData))</param>
        /// <throws>ConfigurationErrorsException - this wraps the underlying I/O and serialization exceptions</throws>
        /// <throws>ArgumentNullException</throws>
        /// <throws>InvalidCastException</throws>
        /// <returns>Configuration if it exists else it returns null</returns>
        public IConfigurationData Load(String clientName, String configurationName, bool allUsers, Type typeOfConfigData)
        {
            IConfigurationData retVal = null;

            CheckClientNameParam(clientName);
            CheckTypeOfConfigDataParam(typeOfConfigData);

            string rootFolder = allUsers ? RootConfigsFolderAllUsers : RootConfigsFolder;
            string clientPath = Path.Combine(rootFolder, clientName);

            // Unlike Save, a null configurationName throws here instead of using the default name.
            if (!configurationName.EndsWith(ConfigFileExtension))
                configurationName += ConfigFileExtension;

            String fileName = Path.Combine(clientPath, configurationName);
            // A missing file returns null instead of throwing.
            if (File.Exists(fileName))
            {
                // read the xml configuration data file 
                try
                {
                    using (FileStream fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read))
                    {
                        XmlSerializer xmlSer = new XmlSerializer(typeOfConfigData);
                        // The cast fails with InvalidCastException only if the type does not
                        // implement IConfigurationData, which CheckTypeOfConfigDataParam rules out
                        // earlier.
                        retVal = (IConfigurationData)xmlSer.Deserialize(fileStream);
                    }
                }
                catch (UnauthorizedAccessException uae)
                {
                    StringBuilder sb = new StringBuilder("The caller does not have the required permission to modify the contents of directory: ");
                    sb.Append(clientPath);
                    throw NewConfigurationException(sb, uae);
                }
                catch (SecurityException se)
                {
                    StringBuilder sb = new StringBuilder("The directory path is read-only, not empty, ");
                    sb.Append("exceeds the system-defined maximum length, or is in some other way invalid: ");
                    sb.Append(fileName);
                    throw NewConfigurationException(sb, se);
                }
                catch (IOException ioe)
                {
                    StringBuilder sb = new StringBuilder("An I/O error occurred for the path specified: ");
                    sb.Append(clientPath);
                    throw NewConfigurationException(sb, ioe);
                }
                catch (InvalidOperationException ioe)
                {
                    // XmlSerializer reports malformed or mismatched XML as
                    // InvalidOperationException, wrapped here like the I/O failures.
                    StringBuilder sb = new StringBuilder("An invalid operation occurred: ");
                    throw NewConfigurationException(sb, ioe);
                }
            }
            return retVal;
        }

        /// <summary>
        /// Gets the names of all available configurations.
        /// </summary>
        /// <param name="clientName">owning client</param>
        /// <throws>InvalidCastException</throws>
        /// <returns>Names of the available configurations</returns>
        public ArrayList GetConfigurationNames(String clientName)
        {
            // Concatenate the two lists
            ArrayList retVal = GetConfigurationNames(clientName, true);
            // All-users names come first, then the user's; a name present in both appears twice.
            retVal.AddRange(GetConfigurationNames(clientName, false));
            return retVal;
        }

        /// <summary>
        /// Gets the names of all available configurations.
        /// </summary>
        /// <param name="clientName">owning client</param>
        /// <param name="allUsers">If true return the list for all users (global). If false return the list of the user</param>
        /// <throws>InvalidCastException</throws>
        /// <returns>Names of the available configurations</returns>
        public ArrayList GetConfigurationNames(String clientName, bool allUsers)
        {
            CheckClientNameParam(clientName);

            string rootFolder = allUsers ? RootConfigsFolderAllUsers : RootConfigsFolder;
            string clientPath = Path.Combine(rootFolder, clientName);
            DirectoryInfo di = new DirectoryInfo(clientPath);

            ArrayList retVal = new ArrayList();
            if (di.Exists)
            {
                // The pattern "*.fml" can also match longer extensions that start with .fml,
                // because of how short search patterns are matched.
                FileInfo[] cfgFiles = di.GetFiles("*" + ConfigFileExtension);
                if (null != cfgFiles && cfgFiles.Length > 0)
                {
                    foreach (FileInfo file in cfgFiles)
                        retVal.Add(file.Name.Replace(ConfigFileExtension, ""));
                }
            }
            return retVal;
        }

        /// <summary>
        /// Deletes a specified configuration.
        /// </summary>
        /// <param name="clientName">owning client</param>
        /// <param name="configurationName">configurationName</param>
        /// <param name="allUsers">If true, deletes the specified configuration all the users.
        ///  If false only the specified users configuratin</param>
        public void Delete(String clientName, String configurationName, bool allUsers)
        {
            CheckClientNameParam(clientName);

            string rootFolder = allUsers ? RootConfigsFolderAllUsers : RootConfigsFolder;
            string clientPath = Path.Combine(rootFolder, clientName);

            // Make sure the file name ends with the default extension
            if (!configurationName.EndsWith(ConfigFileExtension))
                configurationName += ConfigFileExtension;

            string fileName = Path.Combine(clientPath, configurationName);
            FileInfo fileInfo = new FileInfo(fileName);
            // Deleting a missing configuration is reported as an error, not ignored.
            if (fileInfo.Exists)
            {
                // delete the file
                try
                {
                    fileInfo.Delete();
                }
                catch (UnauthorizedAccessException uae)
                {
                    StringBuilder sb = new StringBuilder("The caller does not have the required permission, ");
                    sb.Append("or the path specified a read-only file: ");
                    sb.Append(fileName);
                    throw NewConfigurationException(sb, uae);
                }
                catch (PathTooLongException pte)
                {
                    // PathTooLongException derives from IOException, so it must be caught before
                    // the IOException clause.
                    throw NewConfigurationException("The specified path, file name, or both exceed the " +
                        "system-defined maximum length.", pte);
                }
                catch (IOException ioe)
                {
                    throw NewConfigurationException("The specified file is in use.", ioe);
                }
            }
            else
            {
                throw NewConfigurationException("File does not exist.", null);
            }
        }
        #endregion

        #region Helpers

        /// <summary>
        /// Validates the clientName paramter
        /// </summary>
        /// <param name="clientName">parameter to validate</param>
        /// <exception cref="System.ArgumentNullException">clientName is null</exception>
        /// <exception cref="System.ArgumentException">clientName is empty string</exception>
        private void CheckClientNameParam(String clientName)
        {
            if (null == clientName)
                throw new ArgumentNullException("clientName");
            // Whitespace-only names are rejected as empty.
            if (0 == clientName.Trim().Length)
                throw new ArgumentException("clientName must not be an empty string");
        }

        /// <summary>
        /// Validates the typeOfConfigData parameter
        /// </summary>
        /// <param name="typeOfConfigData">type of configuration data class (e.g. typeof(MyConfigData))</param>
        /// <exception cref="System.ArgumentNullException">typeOfConfigData is null</exception>
        /// <exception cref="System.InvalidCastException">typeOfConfigData parameter must refer to a type
        ///   implementing IConfigurationData</exception>
        private void CheckTypeOfConfigDataParam(Type typeOfConfigData)
        {
            if (null == typeOfConfigData)
                throw new ArgumentNullException("typeOfConfigData");
            // Checked before deserializing so a wrong type fails fast instead of after reading the
            // file.
            if (!typeof(IConfigurationData).IsAssignableFrom(typeOfConfigData))
                throw new InvalidCastException("typeOfConfigData parameter must refer to a type implementing IConfigurationData");
        }

        private ConfigurationErrorsException NewConfigurationException(StringBuilder sb, Exception innerException)
        {
            return NewConfigurationException(sb.ToString(), innerException);
        }

        private ConfigurationErrorsException NewConfigurationException(string message, Exception innerException)
        {
            return new ConfigurationErrorsException(message, innerException);
        }

        #endregion

        #region Properties

        private string DefaultConfigFileName
        {
            get { return "Configuration.fml"; }
        }

        #endregion



        /// <summary>
        /// Extension shared by save, load, list and delete; changing it hides existing files.
        /// </summary>
        private const string ConfigFileExtension = ".fml";
        private readonly string RootConfigsFolder;
        private readonly string RootConfigsFolderAllUsers;
    }

    /// <summary>
    /// Exception of the this 'DAL'
    /// </summary>
    [Serializable]
    public class ConfigurationLibraryException : Exception
    {
        #region constructors

        /// <summary>
        /// Constructs the ConfigurationLibraryException class.
        /// </summary>
        public ConfigurationLibraryException()
            : base()
        {
        }

        /// <summary>
        /// Constructs the ConfigurationLibraryException class.
        /// </summary>
        /// <param name="message">the exception message</param>
        public ConfigurationLibraryException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Constructs a Exception class.
        /// </summary>
        /// <param name="serializationInfo">serialization information</param>
        /// <param name="streamingContext">streaming context</param>
        protected ConfigurationLibraryException(System.Runtime.Serialization.SerializationInfo serializationInfo,
            System.Runtime.Serialization.StreamingContext streamingContext) : base(serializationInfo, streamingContext)
        {
        }

        /// <summary>
        /// Constructs a Exception class.
        /// </summary>
        /// <param name="message">the exception message</param>
        /// <param name="innerException">inner exception</param>
        public ConfigurationLibraryException(string message, Exception innerException) : base(message, innerException)
        {
        }
        #endregion
    }
}
