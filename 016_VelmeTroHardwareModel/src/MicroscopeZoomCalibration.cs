namespace VelmeTro.HardwareModel
{
	using global::System;
	using global::System.Collections;
	using global::System.Runtime.CompilerServices;
	using global::System.Runtime.InteropServices;
	using ahm;

	/// <summary>
	/// Microscope zoom calibration component.
	/// </summary>
	public partial class MicroscopeZoomCalibration
	{
		/// <summary>
		/// Holds the native zoom calibration pointer unchanged; the parameterless form leaves it
		/// null.
		/// </summary>
		public unsafe MicroscopeZoomCalibration(ahm.MicroscopeZoomCalibration* pnogcMicroscopeZoomCalibration)
		{ m_pnogcMicroscopeZoomCalibration = pnogcMicroscopeZoomCalibration; }

		public unsafe MicroscopeZoomCalibration()
		{ m_pnogcMicroscopeZoomCalibration = null; }

		private unsafe ahm.MicroscopeZoomCalibration* m_pnogcMicroscopeZoomCalibration;
	}
}
