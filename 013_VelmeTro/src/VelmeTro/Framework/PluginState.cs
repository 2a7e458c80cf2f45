namespace VelmeTro.Framework
{
    /// <summary>
    /// Licence state of a plug-in
    /// </summary>
    public enum PluginState
    {
        /// <summary>
        /// Locked is 0, so a default-initialised PluginState reads as Locked, not Unlocked.
        /// </summary>
        Locked = 0,
        Unlocked = 1,
        Unauthorised = 2,
        DemoLimitRuns = 3,
        DemoLimitTime = 4,
        NotLicenced = 5,
        Expired = 6
    }
}
