/*
 * Managed holder for a native MicroscopeContrastingMethods pointer; the pointer constructor stores
 * it unchanged, and the parameterless constructor stores null.
 */
namespace VelmeTro.HardwareModel
{
	using global::System;
	using global::System.Collections;
	using global::System.Runtime.CompilerServices;
	using global::System.Runtime.InteropServices;
	using ahm;

	/// <summary>
	/// Microscope contrasting methods component.
	/// </summary>
	public partial class MicroscopeContrastingMethods
	{
		public unsafe MicroscopeContrastingMethods(ahm.MicroscopeContrastingMethods* pnogcMicroscopeContrastingMethods)
		{ m_pnogcMicroscopeContrastingMethods = pnogcMicroscopeContrastingMethods; }

		public unsafe MicroscopeContrastingMethods()
		{ m_pnogcMicroscopeContrastingMethods = null; }

		private unsafe ahm.MicroscopeContrastingMethods* m_pnogcMicroscopeContrastingMethods;
	}
}
