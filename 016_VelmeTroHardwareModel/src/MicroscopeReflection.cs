/*
 * Managed holder for a native MicroscopeReflection pointer; the pointer constructor stores it
 * unchanged, and the parameterless one stores null.
 */
namespace VelmeTro.HardwareModel
{
	using global::System;
	using global::System.Collections;
	using global::System.Runtime.CompilerServices;
	using global::System.Runtime.InteropServices;
	using ahm;

	/// <summary>
	/// Microscope reflection component.
	/// </summary>
	public partial class MicroscopeReflection
	{
		public unsafe MicroscopeReflection(ahm.MicroscopeReflection* pnogcMicroscopeReflection)
		{ m_pnogcMicroscopeReflection = pnogcMicroscopeReflection; }

		public unsafe MicroscopeReflection()
		{ m_pnogcMicroscopeReflection = null; }

		private unsafe ahm.MicroscopeReflection* m_pnogcMicroscopeReflection;
	}
}
