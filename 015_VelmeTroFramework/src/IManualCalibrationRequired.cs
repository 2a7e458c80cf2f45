namespace VelmeTro.Framework
{
	/// <summary>
	/// Inform the AutoFocus system that this component
	/// reqires manual calibration before it works.
	/// </summary>
	public interface IManualCalibrationRequired
	{
		/// <summary>
		/// Tell if the user should manually calibrate for this component.
		/// </summary>
		bool PerformManualCalibration { get; set; }

		/// <summary>
		/// Set the restriction flag in the calibration UI for this component.
		/// </summary>
		/// <param name="value"></param>
		void RestrictCalibration(bool value);
	}
}
