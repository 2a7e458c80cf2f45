namespace VelmeTro.Framework
{
	/// <summary>
	/// Off disables camera focus assistance; Find and Zoom are the active modes.
	/// </summary>
	public enum CameraFocusMode
	{
		Off,
		Find,
		Zoom
	}

	/// <summary>
	/// None means no camera is present, while Unknown means a camera is present but not recognised.
	/// </summary>
	public enum CameraType
	{
		None,
		Unknown,
		EZ4Family,
		EC3,
		ICC50,
		IC80HD,
		MC1,
		DMS300,
		DMS1000,
		/// <summary>The EZ4D camera, the EZ4 family's.</summary>
		EZ4D = EZ4Family
	}

	/// <summary>
	/// None is the first value, so it is the default for an uninitialised field.
	/// </summary>
	public enum EndStyle
	{
		None,
		Small,
		Medium,
		Large
	}

	/// <summary>
	/// Tells whether sharpening is unsupported, a simple switch, or adjustable in levels.
	/// </summary>
	public enum SharpeningMethodSupported
	{
		None,
		OnOff,
		Levels
	}

	/// <summary>
	/// Calibration type.
	/// </summary>
	public enum CalibrationType
	{
		/// <summary>
		/// No calibration.
		/// </summary>
		None,

		/// <summary>
		/// Manual calibration.
		/// </summary>
		Manual,

		/// <summary>
		/// Post calculation calibration (e.g. acAF).
		/// </summary>
		Calculated
	}
}
