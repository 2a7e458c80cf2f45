namespace VelmeTro.Framework
{
	/// <summary>
	/// Define constants used over whole system.
	/// </summary>
	public abstract class AlrinorConstants
	{
		protected AlrinorConstants()
		{
		}
		
		public static string EZ4DPlugInName = "LASEZ"; //Constant definitions
		public static string EZ4DAppName = "LAS EZ"; //Constant definitions
		/// <summary>
		/// -1.0 is the value used to mean that no manual calibration has been set.
		/// </summary>
		public static double NoManualCalibration = -1.0; //Constant definitions
		public static string EZ4DAHMConfigFile = "ez4d-ahmconfig.xml";

	}
}
