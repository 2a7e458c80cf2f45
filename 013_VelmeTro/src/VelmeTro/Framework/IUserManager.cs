namespace VelmeTro.Framework
{
    /// <summary>
    ///  Get/Set AccessRights priviledges.
    /// </summary>
    public enum accessLevel
    {
        /// <summary>AccessLevel Guest</summary>
        Guest = 0,
        /// <summary>AccessLevel User</summary>
        User = 1,
        /// <summary>AccessLevel PowerUser</summary>
        PowerUser = 2,
        /// <summary>AccessLevel Administrator</summary>
        Administrator = 3,
        /// <summary>AccessLevel Developer</summary>
        Developer = 4,
        /// <summary>AccessLevel Supervisor (an administrator of the application)</summary>
        Supervisor = 5,
        /// <summary>AccessLevel Operator (any other user)</summary>
        Operator = 6
    }

    /// <summary>
    /// Interface to access users preferences.
    /// </summary>
    public interface IUserManager
    {
        /// <summary>
        /// Saves a user preference.
        /// </summary>
        /// <param name="prefName">key</param>
        /// <param name="prefValue">value</param>
        /// <param name="pluginName">plugin serializer name</param>
        bool SaveUserPreference(string prefName, object prefValue, string pluginName = null);

        /// <summary>
        /// Gets the user preference.
        /// </summary>
        /// <param name="prefName">key</param>
        /// <param name="prefValue">value</param>
        /// <param name="pluginName">plugin serializer name</param>
        object GetUserPreference(string prefName, object prefValue, string pluginName = null);

        /// <summary>
        /// Get access rights level for specified user.
        /// </summary>
        accessLevel AccessRights {get;}
        /// <summary>
        /// Read-only like AccessRights. accessLevel values rise from Guest 0 to Developer 4, so a
        /// check such as AccessRights &gt;= accessLevel.PowerUser also admits Administrator and
        /// Developer; new levels must keep that order.
        /// </summary>
        string UserName { get; }
    }
}
