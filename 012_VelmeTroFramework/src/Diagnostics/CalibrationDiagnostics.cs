/*
 * Holds one shared trace context, named after the class, used to log calibration load errors.
 */
namespace VelmeTro.Framework.Diagnostics
{
	public static class CalibrationDiagnostics
	{
		public static TraceContext Log
		{
			get
			{
				return _log;
			}
		}

		/// <summary>
		/// Created once at type initialization, so every Log read returns this instance.
		/// </summary>
		private static readonly TraceContext _log = new TraceContext( typeof( CalibrationDiagnostics ).Name );
	}
}
