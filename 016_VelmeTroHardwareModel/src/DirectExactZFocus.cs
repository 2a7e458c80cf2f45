/*
 * Holds a native DirectExactZFocus pointer together with a version number; the parameterless
 * constructor sets a null pointer and version 1. Also defines the autofocus mode values.
 */
namespace VelmeTro.HardwareModel
{
	using global::System;
	using global::System.Collections;
	using global::System.Runtime.CompilerServices;
	using global::System.Runtime.InteropServices;
	using ahm;

	/// <summary>
	/// Microscope ExactZFocus component
	/// </summary>
	public partial class DirectExactZFocus
	{
		public unsafe DirectExactZFocus(ahm.DirectExactZFocus* pnogcDirectExactZFocus, int nVersion)
		{
			m_pnogcDirectExactZFocus = pnogcDirectExactZFocus;
			m_nVersion = nVersion;
		}

		public unsafe DirectExactZFocus()
		{
			m_pnogcDirectExactZFocus = null;
			m_nVersion = 1;
		}

		private unsafe ahm.DirectExactZFocus* m_pnogcDirectExactZFocus;

		private int m_nVersion;
	}

	public enum EAutofocusMode
	{
		/// <summary>
		/// The two modes use separate bits, 2 and 1.
		/// </summary>
		AFMODE_FLAG_SEEK_LOCAL = 2,
		AFMODE_FLAG_START_GLOBAL = 1,
	}
}
