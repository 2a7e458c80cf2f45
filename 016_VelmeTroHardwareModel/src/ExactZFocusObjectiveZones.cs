/*
 * Managed holder for a native ExactZFocusObjectiveZones pointer; the constructor stores the
 * pointer it is given, and the parameterless constructor stores null.
 */
namespace VelmeTro.HardwareModel
{
	using global::System;
	using global::System.Collections;
	using global::System.Runtime.CompilerServices;
	using global::System.Runtime.InteropServices;
	using ahm;

	/// <summary>
	/// Microscope component for exact Z focus.
	/// </summary>
	public partial class ExactZFocusObjectiveZones
	{
		public unsafe ExactZFocusObjectiveZones(ahm.ExactZFocusObjectiveZones* pnogcExactZFocusObjectiveZones)
		{ m_pnogcExactZFocusObjectiveZones = pnogcExactZFocusObjectiveZones; }

		public unsafe ExactZFocusObjectiveZones()
		{ m_pnogcExactZFocusObjectiveZones = null; }

		private unsafe ahm.ExactZFocusObjectiveZones* m_pnogcExactZFocusObjectiveZones;
	}
}
