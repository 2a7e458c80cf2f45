using VelmeTro.HardwareModel;

namespace VelmeTro.Framework
{
	/// <summary>
	/// Holds detected hardware and its name in the configuration.
	/// </summary>
	internal class HardwareUnit
	{
		/// <summary>
		/// Pairs a detected hardware unit with the name it carries in the configuration; both
		/// values are fixed once constructed.
		/// </summary>
		public HardwareUnit(string configurationName, Unit unit)
		{
			ConfigurationName = configurationName;
			Unit = unit;
		}

		/// <summary>
		/// Set only by the constructor, so the pairing cannot change afterwards.
		/// </summary>
		public string ConfigurationName { get; private set; }
		public Unit Unit { get; private set; }
	}
}
