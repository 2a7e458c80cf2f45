namespace VelmeTro.Framework.MicControl
{
    /// <summary>
    /// Classes provides a mapping possiblity for a generic MCMComponent type (i.e. Focus) to
    /// a special MicroscopeAccessManager runtime type (i.e. FocusV2).
    /// </summary>
   public interface IMcmTypeVariation
    {
        /// <summary>
        /// Get the generic MicroscopeAccessManager type.
        /// </summary>
        IMcmComponentType ComponentType
        { get; }
    }
}
