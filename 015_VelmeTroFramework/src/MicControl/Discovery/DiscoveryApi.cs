using VelmeTro.HardwareModel;

namespace DiscoveryApi
{
    /// <summary>
    /// Main components of a Discovery stand, by the TID of their unit.
    /// </summary>
    public enum MicMainComponentType
    {
        mctFocus = (int)TID.MICROSCOPE_ZDRIVE,
        mctFilterTurret = (int)TID.MICROSCOPE_IL_AXIS
    }

    /// <summary>
    /// Sub components: the filter turret unit under the IL axis, and the interfaces of the focus
    /// whose value-change events carry the drive position (basic control value, 0x100) and the
    /// zero position (defined control values, 0x110).
    /// </summary>
    public enum MicSubComponentType
    {
        mctFocus_Drive = 0x100,
        mctFocus_Zero = 0x110,
        mctFilterTurret_Filters = (int)TID.MICROSCOPE_IL_TURRET
    }

    /// <summary>
    /// Ids of the standard metrics converters of the hardware model.
    /// </summary>
    public static class MicStdMetricsConvType
    {
        /// <summary>Micrometres (METRICS_MICRONS).</summary>
        public const int stdmetrUm = 1;
    }
}
