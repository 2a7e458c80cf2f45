/*
 * Managed holder for a native MicroscopeSequencerControl pointer, or null from the parameterless
 * constructor; also defines the sequencer result codes.
 */
namespace VelmeTro.HardwareModel
{
	using global::System;
	using global::System.Collections;
	using global::System.Runtime.CompilerServices;
	using global::System.Runtime.InteropServices;
	using ahm;

	public partial class MicroscopeSequencerControl
	{
		public unsafe MicroscopeSequencerControl(ahm.MicroscopeSequencerControl* pnogcMicroscopeSequencerControl)
		{ m_pnogcMicroscopeSequencerControl = pnogcMicroscopeSequencerControl; }

		public unsafe MicroscopeSequencerControl()
		{ m_pnogcMicroscopeSequencerControl = null; }

		private unsafe ahm.MicroscopeSequencerControl* m_pnogcMicroscopeSequencerControl;
		/// <summary>
		/// Codes run 0 to 8, plus 98 and 99 for NOPIEZO and NOFILTERWHEELWAIT, with UNKNOWN at -1.
		/// INPROGRESS is 8 even though it is listed last, so compare by value, not by position.
		/// </summary>
		public enum ESequencerErrorType
		{
			NOFILTERWHEELWAIT = 99,
			NOPIEZO = 98,
			WAITFORINTRIGGER = 7,
			STACKFLOWBREAKED = 6,
			NOCAMARATIMEOUT = 5,
			NOSTACKFLOWMODE = 4,
			NOPICTURECOUNT = 3,
			NOEXPOSURETIME = 2,
			NOWAVELENGTH = 1,
			OK = 0,
			UNKNOWN = -1,
			INPROGRESS = 8,
		}
	}
}
