/*
 * Managed holder for a native MicroscopeFilesObjectives pointer; the pointer constructor stores it
 * unchanged, and the parameterless constructor stores null.
 */
namespace VelmeTro.HardwareModel
{
	using global::System;
	using global::System.Collections;
	using global::System.Runtime.CompilerServices;
	using global::System.Runtime.InteropServices;
	using ahm;

	/// <summary>
	/// Microscope files objectives component.
	/// </summary>
	public partial class MicroscopeFilesObjectives
	{
		public unsafe MicroscopeFilesObjectives(ahm.MicroscopeFilesObjectives* pnogcMicroscopeFilesObjectives)
		{ m_pnogcMicroscopeFilesObjectives = pnogcMicroscopeFilesObjectives; }

		public unsafe MicroscopeFilesObjectives()
		{ m_pnogcMicroscopeFilesObjectives = null; }

		private unsafe ahm.MicroscopeFilesObjectives* m_pnogcMicroscopeFilesObjectives;
	}
}
