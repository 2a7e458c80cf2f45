namespace VelmeTro.Framework.DisplayEngine
{
	/// <summary>
	/// Identifies a specific coordinate system.
	/// </summary>
	/// <remarks>
	/// <para>In all cases, coordinates are in device units, and are scaled to fit the device bounds
	/// as specified by the <see cref="CoordinateTransforms"/> property.</para>
	/// 
	/// <para><see cref="Display"/> is the "raw" coordinate system of the viewport. No account is
	/// taken of the presence of scroll bars. Z is not available in this coordinate system.</para>
	/// 
	/// <para><see cref="DisplayMapped"/> is as <see cref="Display"/>, but scaled proportionately to
	/// account for the scroll range.</para>
	/// 
	/// <para><see cref="Logical"/> is the logical coordinate system user for description of the
	/// <b>unscaled</b> file-based image. This system may not be available.</para>
	/// 
	/// <para><see cref="LogicalMapped"/> is as <see cref="Logical"/>, but scaled proportionately to
	/// account for the scroll range. This system may not be available.</para>
	/// 
	/// <para><see cref="Model"/> is the NSV or 3D model coordinate system. Model coordinates are
	/// 1:1 equivalent to live-image coordinate.</para>
	/// 
	/// <para><see cref="ModelMapped"/> is as <see cref="Model"/>, but scaled proportionately to
	/// account for the scroll range.</para>
	/// 
	/// <para><see cref="World"/> is an absolute coordinate system. It is available if the stage is
	/// enabled. The conversion factor from <see cref="World"/> to <see cref="Model"/> is equal to
	/// the MPP in the microscope objective currently in use. <see cref="World"/> is the only
	/// absolute coordinate system.</para>
	/// 
	/// <para><see cref="WorldMapped"/> is as <see cref="World"/>, but scaled proportionately to
	/// account for the scroll range.</para>
	/// </remarks>
	/// <seealso cref="ICoordinateInfoProvider"/>
	/// <seealso cref="VelmeTro.Framework.DisplayEngine.Extensions.CoordinateSystemExtensions"/>
	public enum CoordinateSystems
	{
    /// <summary>
    /// The display coordinate system
    /// </summary>
    Display,
    /// <summary>
    /// The mapped display coordinate system
    /// </summary>
    DisplayMapped,
    /// <summary>
    /// The logical coordinate system
    /// </summary>
    Logical,
    /// <summary>
    /// The mapped logical coordinate system
    /// </summary>
    LogicalMapped,
    /// <summary>
    /// The model coordinate system
    /// </summary>
    Model,
    /// <summary>
    /// The mapped model coordinate system
    /// </summary>
    ModelMapped,
    /// <summary>
    /// The world coordinate system
    /// </summary>
    World,
    /// <summary>
    /// The mapped world coordinate system
    /// </summary>
    WorldMapped,
	}
}
