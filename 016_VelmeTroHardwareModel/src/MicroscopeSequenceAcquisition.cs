/*
 * Two managed holders for native pointers, MicroscopeSceneSequence and
 * MicroscopeSequencerTimestamps. Each stores the pointer passed to its constructor, or null from
 * its parameterless constructor.
 */
namespace VelmeTro.HardwareModel
{
	using global::System;
	using global::System.Collections;
	using global::System.Runtime.CompilerServices;
	using global::System.Runtime.InteropServices;
	using ahm;

	public partial class MicroscopeSceneSequence
	{
		public unsafe MicroscopeSceneSequence(ahm.MicroscopeSceneSequence* pnogcMicroscopeSceneSequence)
		{ m_pnogcMicroscopeSceneSequence = pnogcMicroscopeSceneSequence; }

		public unsafe MicroscopeSceneSequence()
		{ m_pnogcMicroscopeSceneSequence = null; }

		private unsafe ahm.MicroscopeSceneSequence* m_pnogcMicroscopeSceneSequence;
	}


	public partial class MicroscopeSequencerTimestamps
	{
		/// <summary>
		/// Same pattern as MicroscopeSceneSequence above; the pointer is stored without conversion.
		/// </summary>
		public unsafe MicroscopeSequencerTimestamps(ahm.MicroscopeSequencerTimestamps* pnogcMicroscopeSequencerTimestamps)
		{ m_pnogcMicroscopeSequencerTimestamps = pnogcMicroscopeSequencerTimestamps; }

		public unsafe MicroscopeSequencerTimestamps()
		{ m_pnogcMicroscopeSequencerTimestamps = null; }

		private unsafe ahm.MicroscopeSequencerTimestamps* m_pnogcMicroscopeSequencerTimestamps;
	}
}
