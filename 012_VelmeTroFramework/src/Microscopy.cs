namespace VelmeTro.Framework
{
	/// <summary>
	/// Provides permissible values for ruler units.
	/// </summary>
	public enum UnitOption
	{
		/// <summary>
		/// Singular ruler units; Pixels and None have no counterpart here.
		/// </summary>
		Nanometer,
		Micron,
		Millimeter,
		Centimeter,
		Meter,
		Inch,
		Mil
	}

	/// <summary>
	/// Provides permissible values for measurement units.
	/// </summary>
	public enum UnitStrings
	{
		/// <summary>
		/// These names are written to and parsed from info files, so renaming a member breaks files
		/// already stored.
		/// </summary>
		Nanometers,
		Microns,
		Millimeters,
		Centimeters,
		Meters,
		Inches,
		Mils,
		Pixels,
		None,
		/// <summary>
		/// Not a unit: asks for the unit the current settings use.
		/// </summary>
		UseSystemUnits,
		/// <summary>
		/// Not a unit: no unit is known yet (e.g. no stored preference).
		/// </summary>
		Unknown,
		/// <summary>
		/// No calibration applies: the same as None.
		/// </summary>
		NoCalibration = None
	}
}
