/*
 * Managed holder for a native MicroscopeMemory pointer, or null from the parameterless
 * constructor.
 */
namespace VelmeTro.HardwareModel
{
	using global::System;
	using global::System.Collections;
	using global::System.Runtime.InteropServices;
	using ahm;

	/// <summary>
	/// Microscope Memory component.
	/// </summary>
	public partial class MicroscopeMemory
	{
		public unsafe MicroscopeMemory(ahm.MicroscopeMemory* pnogcMicroscopeMemory)
		{ m_pnogcMicroscopeMemory = pnogcMicroscopeMemory; }

		public unsafe MicroscopeMemory()
		{ m_pnogcMicroscopeMemory = null; }

		private unsafe ahm.MicroscopeMemory* m_pnogcMicroscopeMemory;
	}
}
