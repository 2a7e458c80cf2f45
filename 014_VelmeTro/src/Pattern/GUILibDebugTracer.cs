/*
 * Sends trace text to the assigned diversion, else to System.Diagnostics.Trace; defining TRACE
 * keeps those WriteLine calls compiled in.
 */
#define TRACE
using System.Diagnostics;

namespace VelmeTro.Pattern
{
	public class GUILibDebugTracer
	{
		public static IDebugTraceDiversion TraceDiversion
		{
			set
			{
				s_TraceOut = value;
			}
		}

		public static void Trace(string Text)
		{
			// Setting TraceDiversion to null falls back to standard trace output.
			if (s_TraceOut == null)
			{
				System.Diagnostics.Trace.WriteLine(Text);
			}
			else
			{
				s_TraceOut.Trace(Text);
			}
		}



		private static IDebugTraceDiversion s_TraceOut = null;
	}
}
