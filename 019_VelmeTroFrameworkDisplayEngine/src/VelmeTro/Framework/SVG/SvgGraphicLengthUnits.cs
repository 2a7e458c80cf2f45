namespace VelmeTro.Framework.SVG
{
    /// <summary>
    /// Distance unit types
    /// </summary>
    public enum SvgGraphicLengthUnits
    {
        /// <summary>
        /// Millimeter
        /// Must not be confused with UnitPrimitives.MilliMeter which is a micron
        /// </summary>
        Mm,
        /// <summary>
        /// Pixel units
        /// </summary>
        Pixels,
        /// <summary>
        /// Relative to parent object size
        /// </summary>
        Relative,
    }
}
