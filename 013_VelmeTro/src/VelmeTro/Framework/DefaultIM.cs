namespace VelmeTro.Framework
{
    /// <summary>
    /// The Image Manager (ImageAccess) the gallery's "Send to IM" is made for.
    /// </summary>
    internal static class DefaultIM
    {
        /// <summary>The major version of the IM program (iaccess.exe) that is supported.</summary>
        public const int Version = 12;
    }
}
