using VelmeTro.Framework.Diagnostics;

namespace VelmeTro.Framework.DisplayEngine
{
	/// <summary>
	/// Provides image display diagnostics.
	/// </summary>
	internal static class ImageDisplayDiagnostics
	{
		/// <summary>
		/// Dispay engine diagnostics.
		/// </summary>
		public static readonly TraceContext Log = new TraceContext("ImageDisplay");
	}
}
