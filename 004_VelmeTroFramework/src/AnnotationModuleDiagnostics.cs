/*
 * Holds one shared trace log named after the AnnotationModule type.
 */
using VelmeTro.Framework.Diagnostics;

namespace VelmeTro.Framework
{
	static class AnnotationModuleDiagnostics
	{
		public static readonly TraceContext Log = new TraceContext(typeof(AnnotationModule).Name);
	}
}
