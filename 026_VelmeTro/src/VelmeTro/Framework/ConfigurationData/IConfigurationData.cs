namespace VelmeTro.Framework.ConfigurationData
{
    /// <summary>
    /// Marks a class whose instances ConfigurationLibrary stores and loads as XML.
    /// </summary>
    public interface IConfigurationData
    {
    }
}
