#region Using



using System.Diagnostics;

#endregion // Using

namespace VelmeTro.Framework {
	/// <summary>Hardware Core Constants.</summary>
	internal static class HardwareCore {
	
		/// <summary>Tracer switch for tracing Hardware Core</summary>
		public static readonly TraceSwitch TraceSwitch = new TraceSwitch("HardwareCore", "Hardware core tracing control");
		
	}
}
