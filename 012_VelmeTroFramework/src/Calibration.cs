using System;

namespace VelmeTro.Framework
{
	#region Using Directives (Calibration.cs)

	using System.Globalization;

	#endregion Using Directives (Calibration.cs)

	/// <summary>Value type to encapsulate a measurement and units.</summary>
	/// <remarks>Since value types are copied on passing arguments, we can't chain methods for dealing with unit
	/// conversion. Therefore the ConvertTo method, and assignment of its result, is the only option.</remarks>
	public struct Calibration
	{
		// Do not change these values.
		private const double NanoMeterConversionFactor = 1.0e-9;
		/// <summary>
		/// Each factor is the length of one unit in meters; ConvertTo multiplies by the source
		/// factor and divides by the target factor.
		/// </summary>
		private const double MicronConversionFactor = 1.0e-6;
		private const double MilliMeterConversionFactor = 1.0e-3;
		private const double CentiMeterConversionFactor = 1.0e-2;
		private const double MeterConversionFactor = 1.0;
		private const double InchesConversionFactor = 25.4e-3;
		private const double MilsConversionFactor = 25.4e-6;
		private const double PixelsConversionFactor = 1.0;

		private double _calib;
		private string _units;

		/// <summary>Gets a calibration that represents an empty and uncalibrated image.</summary>
		/// <remarks>
		/// An uncalibrated calibration is equivalent to one pixel = one pixel, with <see cref="UnitStrings.Pixels"/> as the unit type.
		/// </remarks>
		public static Calibration Empty
		{
			// A new value is built on every call, so changing the result never alters later Empty
			// values.
			get { return new Calibration( 1.0, UnitStrings.Pixels.ToString() ); }
		}

		/// <summary>Calibration constructor.</summary>
		/// <param name="calibValue">The calibration value.</param>
		/// <param name="calibUnit">The unit string usually referring to one pixel in the units specified.</param>
		public Calibration( double calibValue, string calibUnit )
		{
			_calib = calibValue;
			// The unit is normalised so that Enum.Parse in ConvertTo accepts case variants of the
			// five metric unit names.
			_units = NormaliseUnitName( calibUnit );
		}

		/// <summary>Gets or set the calibration value.</summary>
		/// <value>
		/// The calibration value.
		/// </value>
		public double CalibrationValue
		{
			get { return _calib; }
			set { _calib = value; }
		}

		/// <summary>Gets or set the unit string in which precise form the calibration is expressed.</summary>
		/// <value>
		/// The units.
		/// </value>
		public string Units
		{
			get { return _units; }
			set { _units = NormaliseUnitName( value ); }
		}

		/// <summary>Converts a world coordinate to a pixel coordinate.</summary>
		/// <param name="world">A world coordinate.</param>
		/// <returns>An integer representing a pixel coordinate corresponding to the world coordinate.</returns>
		public int ToPixels( double world )
		{
			// The cast truncates toward zero, e.g. world 10.7 with calibration 1.0 gives 10, and
			// -0.5 gives 0.
			return ( int ) ( world / CalibrationValue );
		}

		/// <summary>Gets a calibration in rquested units.</summary>
		/// <param name="newUnits">The new units.</param>
		/// <returns>A new calibration in the requested units, recompitured to accomodate the new unit.</returns>
		public Calibration ConvertTo( UnitStrings newUnits )
		{
			// Convert the current calibration units enumeration
			var currentUnits = ( UnitStrings ) Enum.Parse( UnitStrings.Meters.GetType(), Units );

			// Perform conversion of calibration between units
			var convertedCalibration = this;
			// Enum.Parse here is case-sensitive and throws when Units is null or not a UnitStrings
			// name.
			if ( newUnits != currentUnits )
			{
				// Example: 2 microns per pixel to millimeters is 2 * 1e-6 / 1e-3 = 0.002
				// millimeters per pixel.
				convertedCalibration.CalibrationValue = CalibrationValue * GetConversionFactor( currentUnits ) / GetConversionFactor( newUnits );

				// Specify the appropriate units.
				convertedCalibration.Units = Enum.GetName( newUnits.GetType(), newUnits );
			}

			// The struct is copied, so the calibration this was called on keeps its old value and
			// units; callers must assign the result.
			return convertedCalibration;
		}

		/// <summary>Implements <see cref="object.ToString()"/>.</summary>
		/// <returns>A string representation of the calibration.</returns>
		/// <remarks>The number of decimal places depends on the calibration value.</remarks>
		public override string ToString()
		{
			// Example: 0.25 gives 2 digits ("0.25"), 3.5 gives 2 digits ("3.50"), and 4.0 gives 0
			// digits ("4").
			uint numOptionalDigits = SignificantDigitsToDisplay( CalibrationValue );
			var format = "{0:f";

			// Display the calibration with a number of decimal places that depend on the value.
			format += numOptionalDigits.ToString( NumberFormatInfo.CurrentInfo ) + "}";

			// return "1 pixel = cal units"
			return string.Format( CultureInfo.CurrentCulture, "1 pixel = {0} {1}",
				string.Format( NumberFormatInfo.CurrentInfo, format, CalibrationValue ),
				Units );
		}

		/// <summary>Determines how many significant digits should be displayed.</summary>
		/// <param name="value">The value to be measured</param>
		/// <returns>The appropriate measurement to display the value.</returns>
		public static uint SignificantDigitsToDisplay( double value )
		{
			// To do this, we shift left until either numOptionalDigits reaches the maximum precision
			// or floor(value) is >= 10, then we have determined the number of optional
			// digits. So we process the value stepwise: one, two, three, four, five digits ... to be
			// displayed. If we detect an integer, we not not add additional digits for rounding errors.
			uint numOptionalDigits = 0;
			// The limit of 50 only applies to values below 1, so very small calibrations still
			// show their leading nonzero digit.
			uint maxPrecision = 50;

			// We are shifting "digits" to the left of the decimal point.
			double leading = Math.Floor( value );
			// Values of 1 or more are limited to two decimals, whatever their fraction.
			if ( leading > 0 )
				// This means that we cannot use too many digits to right of DP.
				maxPrecision = 2;
			value -= leading; // make interval [0..1]
			// Exact integers return 0 here, before the loop can add any digits.
			if ( 0.0 == value )
				// this is an exact integer, we are finished. Do not display any optional digits.
				return numOptionalDigits;

			// The loop stops once the shifted value reaches 10 or more, so a value below 1 shows
			// up to its second significant digit, e.g. 0.0042 gives 4 digits ("0.0042").
			while ( ( numOptionalDigits < maxPrecision ) && ( Math.Floor( value ) < 10 ) )
			{
				// Increase precision by additional step
				numOptionalDigits++;
				value *= 10;
			}

			return numOptionalDigits;
		}

		/// <summary>Normalises a unit name to the spelling used by <see cref="UnitStrings"/>.</summary>
		/// <param name="unitName">Name of the unit.</param>
		/// <returns>
		/// The enum spelling of the unit name if it matches one case-insensitively; otherwise the unit name unchanged.
		/// </returns>
		private static string NormaliseUnitName( string unitName )
		{
			// Convert a string unit name to the internal string used in the enum
			var newUnitName = unitName;
			if ( null != unitName )
			{
				// Only Centimeters, Meters, Microns, Millimeters and Nanometers are matched; any
				// other text, including other UnitStrings names, is returned unchanged.
				if ( unitName.ToUpper( CultureInfo.CurrentCulture ) ==
					Enum.GetName( UnitStrings.Centimeters.GetType(), UnitStrings.Centimeters ).ToUpper( CultureInfo.CurrentCulture ) )
					newUnitName = Enum.GetName( UnitStrings.Centimeters.GetType(), UnitStrings.Centimeters );
				if ( unitName.ToUpper( CultureInfo.CurrentCulture ) ==
					Enum.GetName( UnitStrings.Meters.GetType(), UnitStrings.Meters ).ToUpper( CultureInfo.CurrentCulture ) )
					newUnitName = Enum.GetName( UnitStrings.Meters.GetType(), UnitStrings.Meters );
				if ( unitName.ToUpper( CultureInfo.CurrentCulture ) ==
					Enum.GetName( UnitStrings.Microns.GetType(), UnitStrings.Microns ).ToUpper( CultureInfo.CurrentCulture ) )
					newUnitName = Enum.GetName( UnitStrings.Microns.GetType(), UnitStrings.Microns );
				if ( unitName.ToUpper( CultureInfo.CurrentCulture ) ==
					Enum.GetName( UnitStrings.Millimeters.GetType(), UnitStrings.Millimeters ).ToUpper( CultureInfo.CurrentCulture ) )
					newUnitName = Enum.GetName( UnitStrings.Millimeters.GetType(), UnitStrings.Millimeters );
				if ( unitName.ToUpper( CultureInfo.CurrentCulture ) ==
					Enum.GetName( UnitStrings.Nanometers.GetType(), UnitStrings.Nanometers ).ToUpper( CultureInfo.CurrentCulture ) )
					newUnitName = Enum.GetName( UnitStrings.Nanometers.GetType(), UnitStrings.Nanometers );
			}

			// A null unit name is returned as null.
			return newUnitName;
		}

		/// <summary>Returns a value represeinting the conversion factor for unit,s to axis values.</summary>
		/// <param name="units">The units.</param>
		/// <returns>
		/// The conversion factor.
		/// </returns>
		private static double GetConversionFactor( UnitStrings units )
		{
			// Units without a case below, such as None, keep the factor 1.0.
			var conversion = 1.0; // default value

			// If units are omitted or zero, don't change axis data.
			switch ( units )
			{
					#region case UnitStrings
				case UnitStrings.Nanometers:
					{
						conversion = NanoMeterConversionFactor;
						break;
					}
				case UnitStrings.Microns:
					{
						conversion = MicronConversionFactor;
						break;
					}
				case UnitStrings.Millimeters:
					{
						conversion = MilliMeterConversionFactor;
						break;
					}
				case UnitStrings.Centimeters:
					{
						conversion = CentiMeterConversionFactor;
						break;
					}
				case UnitStrings.Meters:
					{
						conversion = MeterConversionFactor;
						break;
					}
				case UnitStrings.Inches:
					{
						conversion = InchesConversionFactor;
						break;
					}
				case UnitStrings.Mils:
					{
						conversion = MilsConversionFactor;
						break;
					}
				case UnitStrings.Pixels:
					{
						conversion = PixelsConversionFactor;
						break;
					}
					#endregion
			}

			return conversion;
		}
	}
}
