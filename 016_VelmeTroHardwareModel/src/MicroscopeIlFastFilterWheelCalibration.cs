/*
 * Specializes AutoCalibration. The pointer constructor casts its native calibration pointer to
 * ahm.AutoCalibration* for the base; the parameterless one relies on the base's parameterless
 * constructor.
 */
namespace VelmeTro.HardwareModel
{
	using global::System;
	using global::System.Collections;
	using global::System.Runtime.CompilerServices;
	using global::System.Runtime.InteropServices;
	using ahm;

	public partial class MicroscopeIlFastFilterWheelCalibration : AutoCalibration
	{
		public unsafe MicroscopeIlFastFilterWheelCalibration(ahm.MicroscopeIlFastFilterWheelCalibration* pnogcMicroscopeIlFastFilterWheelCalibration) : base((ahm.AutoCalibration*)pnogcMicroscopeIlFastFilterWheelCalibration)
		{ }
		public MicroscopeIlFastFilterWheelCalibration()
		{ }
	}
}
