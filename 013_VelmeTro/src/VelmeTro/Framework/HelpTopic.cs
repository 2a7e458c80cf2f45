namespace VelmeTro.Framework
{
    /// <summary>
    /// Map ids of the help topics the framework's views open with RoboHelpWrp.ShowHelp.
    /// </summary>
    public enum HelpTopic
    {
        BROWSE_VIEW = 2
    }
}
