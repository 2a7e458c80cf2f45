namespace VelmeTro.Framework.DisplayEngine.Extensions
{
    /// <summary>
    /// Provides extension methods for the <see cref="CoordinateSystems"/> enumeration.
    /// </summary>
    public static class CoordinateSystemExtensions
    {
        /// <summary>
        /// Indicates whether the specified coordinate system is a mapped co-ordinate system.
        /// </summary>
        /// <param name="cs">A coordinate system.</param>
        /// <returns><b>true</b> of the coordinate system is a "mapped" system; <b>false</b> otherwise.</returns>
        /// <remarks>
        /// The set of mapped co-ordinates are Display, Logical, Model, and World.
        /// </remarks>
        public static bool IsMapped(this CoordinateSystems cs)
        {
            // Only the four mapped members report true. Every absolute member and any other member
            // fall through to false, so a new mapped member has to be added here as well as in
            // ToMapped and ToAbsolute.
            switch (cs)
            {
                case CoordinateSystems.DisplayMapped:
                case CoordinateSystems.LogicalMapped:
                case CoordinateSystems.ModelMapped:
                case CoordinateSystems.WorldMapped:
                    return true;

                default:
                    return false;
            }
        }

        /// <summary>
        /// Converts an absolute coordinate system to its mapped equivalent.
        /// </summary>
        /// <param name="cs">
        /// Any coordinate system. Mapped coordinate systems are unchanged.
        /// </param>
        /// <returns>
        /// Returns the "mapped" equivalent of the specified coordinate system.
        /// </returns>
        public static CoordinateSystems ToMapped(this CoordinateSystems cs)
        {
            // Mapped inputs, and any member with no mapped counterpart, come back unchanged.
            // Calling this twice therefore gives the same result as calling it once.
            switch (cs)
            {
                case CoordinateSystems.Display:
                    return CoordinateSystems.DisplayMapped;

                case CoordinateSystems.Logical:
                    return CoordinateSystems.LogicalMapped;

                case CoordinateSystems.Model:
                    return CoordinateSystems.ModelMapped;

                case CoordinateSystems.World:
                    return CoordinateSystems.WorldMapped;

                default:
                    return cs;
            }
        }

        /// <summary>
        /// Converts a mapped coordinate system to its absolute equivalent.
        /// </summary>
        /// <param name="cs">Any coordinate system. Absolute coordinate systems are unchanged.</param>
        /// <returns>
        /// Returns the "absolute" equivalent of the specified coordinate system.
        /// </returns>
        /// <remarks>
        /// For example, a coordinate system of <see cref="CoordinateSystems.LogicalMapped"/>
        /// converted to absolute form returns <see cref="CoordinateSystems.Logical"/>.
        /// </remarks>
        public static CoordinateSystems ToAbsolute(this CoordinateSystems cs)
        {
            // This is the inverse of ToMapped for the four pairs, so ToAbsolute(ToMapped(x))
            // returns x for each of them. Absolute inputs and unknown members pass through
            // unchanged.
            switch (cs)
            {
                case CoordinateSystems.DisplayMapped:
                    return CoordinateSystems.Display;

                case CoordinateSystems.LogicalMapped:
                    return CoordinateSystems.Logical;

                case CoordinateSystems.ModelMapped:
                    return CoordinateSystems.Model;

                case CoordinateSystems.WorldMapped:
                    return CoordinateSystems.World;

                default:
                    return cs;
            }
        }
    }
}
