namespace LTANNLib
{
    /// <summary>
    /// Specifies the annotation object 'active' state.
    /// </summary>
    public enum AnnActiveConstants
    {
        /// <summary>
        /// Disabled is 0, so a zero-initialized field reads as disabled.
        /// </summary>
        ANN_ACTIVE_DISABLED = 0,
        ANN_ACTIVE_ENABLED = 1,
    }

    /// <summary>
    /// Specifies how to adjust points
    /// </summary>
    public enum AnnAdjustPointConstants
    {
        /// <summary>
        /// Horizontal Adjust
        /// </summary>
        ANN_ADJUST_HORIZONTAL = 1,
        /// <summary>
        /// Vertical Adjust
        /// </summary>
        ANN_ADJUST_VERTICAL = 2,
        /// <summary>
        /// 45 Degree Adjust, Favor X
        /// </summary>
        ANN_ADJUST_45_DEGREES_FAVOR_X = 3,
        /// <summary>
        /// 45 Degree Adjust, Favor Y
        /// </summary>
        ANN_ADJUST_45_DEGREES_FAVOR_Y = 4,
        /// <summary>
        /// Values pass unchanged to the native COM library, so they must match its numbering; do
        /// not reuse or renumber 5.
        /// </summary>
        ANN_ADJUST_RESERVED_1 = 5,
    }

    /// <summary>
    /// Specifies angle interpretation.
    /// </summary>
    public enum AnnAngleConstants
    {
        /// <summary>
        /// Angles are in degrees.
        /// </summary>
        ANN_ANGLE_DEGREES = 0,
        /// <summary>
        /// Angles are in radians.
        /// </summary>
        ANN_ANGLE_RADIANS = 1,
        /// <summary>
        /// 16384 is bit 14 (0x4000), which does not overlap the unit values 0 and 1, so it can be
        /// OR-ed with either unit without changing it.
        /// </summary>
        ANN_ANGLE_DEF_ABBR = 16384,
    }

    /// <summary>
    /// Specifies options for automating the look of the annotations library.
    /// </summary>
    public enum AnnAutoConstants
    {
        ANN_AUTO_TABBEDDIALOG = 1,
    }
}
