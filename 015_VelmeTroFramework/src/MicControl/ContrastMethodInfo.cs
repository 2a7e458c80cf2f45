namespace VelmeTro.Framework.MicControl
{
    /// <summary>
    /// A contrast method of the stand: its name and the light axis it uses.
    /// </summary>
    public abstract class ContrastMethodInfo
    {
        /// <summary>
        /// The light axis of a contrast method.
        /// </summary>
        public enum Axis
        {
            Unknown,
            Transmitted,
            Incident,
            Combi
        }

        public abstract string Name { get; }

        public abstract Axis ActiveAxis { get; }
    }
}
