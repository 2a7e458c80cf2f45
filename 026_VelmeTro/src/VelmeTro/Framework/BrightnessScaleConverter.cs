namespace VelmeTro.Framework 
{
	/// <summary>
	/// BrightnessScaleFormatter.
	/// </summary>
		
	public class BrightnessScaleConverter : IFormatter
	{
				
		/// <summary>
		/// Constructs a new BrightnessScaleConvertor object
		/// </summary>
		public BrightnessScaleConverter() 
		{
			
		}
		
		/// <summary>
		/// Formats a value for the brightness (current value in %)
		/// </summary>
		/// <param name="value"> value </param>
		/// <returns>value in % or "?"</returns>
		public string Format (double value)
		{
			// -1 is the marker for an unknown brightness; any other value, including negatives, is
			// formatted.
			if (value != -1)
			{
				// f0 rounds to a whole number, e.g. 42.6 gives "43 %".
				return string.Format("{0:f0} %", value);
			}
			else
			{
				return "?";
			}
		}
	}
}
