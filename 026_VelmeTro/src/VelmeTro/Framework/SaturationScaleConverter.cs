using System.Globalization;

namespace VelmeTro.Framework 
{
	/// <summary>
	/// SaturationScaleFormatter.
	/// </summary>
		
	public class SaturationScaleConverter : IFormatter
	{
				
		/// <summary>
		/// Constructs a new SaturationScaleConverter object
		/// </summary>
		public SaturationScaleConverter() 
		{
			
		}
		
		/// <summary>
		/// Formats a value for the saturation 
		/// </summary>
		/// <param name="value"> value </param>
		/// <returns>value with two decimals or "?"</returns>
		public string Format (double value)
		{
			// -1 is the marker for an unknown saturation and yields "?".
			if (value != -1)
			{
				// Uses the current culture's decimal separator, e.g. 0.5 gives "0.50" or "0,50".
				return string.Format(NumberFormatInfo.CurrentInfo, "{0:f2}", value);
			}
			else
			{
				return "?";
			}
		}
	}
}
