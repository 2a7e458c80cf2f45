namespace VelmeTro.Framework
{
    /// <summary>
    /// Identifies the application that owns a plugin.
    /// </summary>
    public class OwnerApplication
    {
        public OwnerApplication(int applicationID, string applicationName)
        {
            this.applicationID = applicationID;
            this.applicationName = applicationName;
        }

        public string ApplicationName
        {
            get { return applicationName; }
        }

        private readonly int applicationID;
        private readonly string applicationName;
    }

    /// <summary>
    /// Hands out a new application id on each read.
    /// </summary>
    public static class ApplicationIDGenerator
    {
        public static int GetID
        {
            get { return System.Threading.Interlocked.Increment(ref lastID); }
        }

        private static int lastID;
    }

    /// <summary>
    /// Thrown by an application plugin whose Initialise cannot complete.
    /// </summary>
    public class InitialiseApplicationPluginFailed : System.Exception
    {
    }

    /// <summary>
    /// The data manager of the framework services (the framework has none: its getter gives null).
    /// </summary>
    public interface IDataManager
    {
    }
}
