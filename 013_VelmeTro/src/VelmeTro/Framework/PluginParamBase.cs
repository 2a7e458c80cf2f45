namespace VelmeTro.Framework
{
    /// <summary>
    /// Modul parameters for plugin overload while instantiating. For more infos see:
    /// <see cref="VelmeTro.Framework.BasePlugin"/> and
    /// <see cref="VelmeTro.Framework.PluginManager"/>.
    /// </summary>
    /// <remarks>Modul parameters are used to control the usage of plugins.</remarks>
    public class PluginParamBase
    {
        /// <summary>
        /// Base class constructor.
        /// </summary>
        protected PluginParamBase()
        {
        }
    }//END public class PluginParamBase
}
