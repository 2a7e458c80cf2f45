using System;
using System.Resources;
using System.Collections.Generic;
using VelmeTro.Framework.Resources;

namespace VelmeTro.Framework
{
	/// <summary>
	/// Represents a unit of length.
	/// </summary>
	/// <remarks>
	/// This class provides a single point in the GUI system for localisation of common length units.
	/// </remarks>
	public class LengthUnit
	{
        /// <summary>
        /// Gets the millimetres length unit.
        /// </summary>
        public static readonly LengthUnit Millimeters;

        /// <summary>
        /// Gets the centimetres length unit.
        /// </summary>
        public static readonly LengthUnit Centimeters;

        /// <summary>
        /// Gets the inches length unit.
        /// </summary>
        public static readonly LengthUnit Inches;

        /// <summary>
        /// Gets the meters length unit.
        /// </summary>
        public static readonly LengthUnit Meters;

        /// <summary>
        /// Gets the microns length unit.
        /// </summary>
        public static readonly LengthUnit Microns;

        /// <summary>
        /// Gets the mils length unit.
        /// </summary>
        public static readonly LengthUnit Mils;

        /// <summary>
        /// Gets the nanoemters length unit.
        /// </summary>
        public static readonly LengthUnit Nanometers;

        /// <summary>
        /// Gets the pixels length unit.
        /// </summary>
        public static readonly LengthUnit Pixels;

        /// <summary>
        /// Keyed by the lower-case English enum name, such as "millimeters". Filled once in the
        /// static constructor and only read afterwards.
        /// </summary>
        private static readonly Dictionary<string, LengthUnit> _allUnits;

		private readonly UnitStrings _unit;
		private readonly string _abbreviation;

        /// <summary>
        /// Gets the length unit associated with the specified name.
        /// </summary>
        /// <param name="name">
        /// Length unit name.
        /// </param>
        /// <returns>
        /// Length unit.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        /// Thrown when <paramref name="name"/> is null or the empty string.
        /// </exception>
        /// <exception cref="ArgumentException">
        /// Thrown when an unrecognised length unit is passed to <paramref name="name"/>.
        /// </exception>
        public static LengthUnit FromName(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentNullException("name");
            }

            LengthUnit unit;
            // Names match case-insensitively but only in the enum spelling: "METERS" finds Meters,
            // while "Metres" is rejected.
            _allUnits.TryGetValue(name.ToLower(), out unit);
            if (unit == null)
            {
                throw new ArgumentException("Unrecognised length unit name.", name);
            }

            return unit;
        }

        /// <summary>
        /// Gets a value indicating whether <paramref name="value"/> represents a valid length unit name.
        /// </summary>
        /// <param name="value">
        /// Length unit name.
        /// </param>
        /// <returns>
        /// True if value is a valid length unit name, otherwise false.
        /// </returns>
        public static bool IsValidLengthUnitName(string value)
        {
            // Same lookup as FromName, returning false instead of throwing.
            return !String.IsNullOrEmpty(value) &&
                _allUnits.ContainsKey(value.ToLower());
        }

        /// <summary>
        /// Gets the length unit associated with the specified abbreviation.
        /// </summary>
        /// <param name="value">
        /// Length unit abbreviation.
        /// </param>
        /// <returns>
        /// Length unit.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        /// Thrown when <paramref name="value"/> is null or the empty string.
        /// </exception>
        /// <exception cref="ArgumentException">
        /// Thrown when an unrecognised length unit is passed to <paramref name="value"/>.
        /// </exception>
        public static LengthUnit FromAbbreviation(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                throw new ArgumentNullException("value");
            }

            LengthUnit unit = FindLengthUnitFromAbbreviation(value);
            if (unit == null)
            {
                throw new ArgumentException("Unrecognised length unit abbreviation.", value);
            }

            return unit;
        }

        /// <summary>
        /// Gets a value indicating the value is a valid length unit abbreviation.
        /// </summary>
        /// <param name="value">
        /// Length unit abbreviation.
        /// </param>
        /// <returns>
        /// True if value is a valid length unit abbreviation, otherwise false.
        /// </returns>
        public static bool IsValidLengthUnitAbbreviation(string value)
        {
            return (FindLengthUnitFromAbbreviation(value) != null);
        }

        private static LengthUnit FindLengthUnitFromAbbreviation(string value)
        {
            LengthUnit foundUnit = null;

            if (!string.IsNullOrEmpty(value))
            {
                // Linear search over the eight units, ignoring case, so "MM" finds Millimeters.
                // The micron abbreviation uses the micro sign, so "um" is not found. Abbreviations
                // are distinct, so the enumeration order of Values does not change the result.
                foreach (LengthUnit unit in _allUnits.Values)
                {
                    if (string.Compare(value, unit.Abbreviation, true) == 0)
                    {
                        foundUnit = unit;
                        break;
                    }
                }
            }

            return foundUnit;
        }

        /// <summary>
        /// Every unit must exist before the table is built, since the keys come from Name.
        /// Dictionary.Add throws on a duplicate key, so two units sharing a UnitStrings value would
        /// make the type fail to initialise.
        /// </summary>
        static LengthUnit()
        {
            Millimeters = new LengthUnit(UnitStrings.Millimeters, "mm");
            Centimeters = new LengthUnit(UnitStrings.Centimeters, "cm");
            Inches = new LengthUnit(UnitStrings.Inches, "in");
            Meters = new LengthUnit(UnitStrings.Meters, "m");
            Microns = new LengthUnit(UnitStrings.Microns, "µm");
            Mils = new LengthUnit(UnitStrings.Mils, "mil");
            Nanometers = new LengthUnit(UnitStrings.Nanometers, "nm");
            Pixels = new LengthUnit(UnitStrings.Pixels, "px");

            // Build the lookup table.
            _allUnits = new Dictionary<string, LengthUnit>();
            _allUnits.Add(Millimeters.Name.ToLower(), Millimeters);
            _allUnits.Add(Centimeters.Name.ToLower(), Centimeters);
            _allUnits.Add(Inches.Name.ToLower(), Inches);
            _allUnits.Add(Meters.Name.ToLower(), Meters);
            _allUnits.Add(Microns.Name.ToLower(), Microns);
            _allUnits.Add(Mils.Name.ToLower(), Mils);
            _allUnits.Add(Nanometers.Name.ToLower(), Nanometers);
            _allUnits.Add(Pixels.Name.ToLower(), Pixels);
        }

        private LengthUnit(UnitStrings unit, string abbreviation)
        {
            // Assumes Nanometers and Pixels are the lowest and highest UnitStrings values. A unit
            // outside that range throws here, and since all units are built in the static
            // constructor, the whole type then fails to load.
            if (unit < UnitStrings.Nanometers ||
                unit > UnitStrings.Pixels)
            {
                throw new ArgumentOutOfRangeException("unit", unit, "Unrecognised UnitStrings value.");
            }

            if (string.IsNullOrEmpty(abbreviation))
            {
                throw new ArgumentException("Length unit abbreviation cannot be null or empty.", "abbreviation");
            }

            _unit = unit;
            _abbreviation = abbreviation;
        }

        /// <summary>
        /// Gets the corresponding <see cref="VelmeTro.Framework.UnitStrings"/>.
        /// </summary>
        public UnitStrings Unit
        {
            get { return _unit; }
        }

        /// <summary>
        /// Gets the English name of this length unit, as a non-localised string suitable for hard-coding purposes.
        /// </summary>
        public string Name
        {
            // The enum member name is both the lookup key and the base of the resource name.
            // Renaming a UnitStrings member changes which names FromName accepts.
            get { return _unit.ToString(); }
        }

        /// <summary>
        /// Gets the localised name of this length unit.
        /// </summary>
        public string LocalisedName
        {
            get
            {
                // Millimeters becomes "UnitsMillimeters", then "UnitsMillimetres", matching the
                // resource key. Inches, Microns, Mils and Pixels pass through unchanged.
                string resourceName = FixupResourceName("Units" + this.Name);
                ResourceManager rm = CalibrationUnits.ResourceManager;
                // No culture is passed, so this uses the thread's current UI culture rather than
                // CalibrationUnits.Culture. A missing key gives null.
                return rm.GetString(resourceName);
            }
        }     

        /// <summary>
        /// Gets the abbreviation associated with this length unit.
        /// </summary>
        /// <remarks>
        /// This string is not localised.
        /// </remarks>
        public string Abbreviation
        {
            get { return _abbreviation; }
        }

		private string FixupResourceName(string resourceName)
		{
			// Replace is case-sensitive. The lower-case form covers Millimeters, Centimeters and
			// Nanometers, and the capitalised form covers Meters.
			resourceName = resourceName.Replace("meter", "metre");
			resourceName = resourceName.Replace("Meter", "Metre");

			return resourceName;
		}
	}
}
