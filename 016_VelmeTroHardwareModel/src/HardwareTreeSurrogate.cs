/*
 * Managed holder for a native HardwareTreeSurrogate pointer, stored as passed in, or null from the
 * parameterless constructor.
 */
namespace VelmeTro.HardwareModel
{
	using global::System;
	using global::System.Collections;
	using global::System.Runtime.CompilerServices;
	using global::System.Runtime.InteropServices;
	using ahm;

	/// <summary>
	/// HardwareTree proxy.
	/// </summary>
	public partial class HardwareTreeSurrogate
	{
		public unsafe HardwareTreeSurrogate(ahm.HardwareTreeSurrogate* pnogcHardwareTreeSurrogate)
		{ m_pnogcHardwareTreeSurrogate = pnogcHardwareTreeSurrogate; }

		public unsafe HardwareTreeSurrogate()
		{ m_pnogcHardwareTreeSurrogate = null; }

		private unsafe ahm.HardwareTreeSurrogate* m_pnogcHardwareTreeSurrogate;
	}
}
