/*
 * Specializes AutoCalibration by passing its native pointer, cast to ahm.AutoCalibration*, to the
 * base constructor.
 */
namespace VelmeTro.HardwareModel
{
	using global::System;
	using global::System.Collections;
	using global::System.Runtime.CompilerServices;
	using global::System.Runtime.InteropServices;
	using ahm;

	public partial class MicroscopeIlTurretRFIDSetup : AutoCalibration
	{
		public unsafe MicroscopeIlTurretRFIDSetup(ahm.MicroscopeIlTurretRFIDSetup* pnogcMicroscopeIlTurretRFIDSetup) : base((ahm.AutoCalibration*)pnogcMicroscopeIlTurretRFIDSetup)
		{ }
		public MicroscopeIlTurretRFIDSetup()
		{ }
	}
}
