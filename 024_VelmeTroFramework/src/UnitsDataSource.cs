/*
 * Builds the list of selectable length units: each UnitStrings member is parsed from its name,
 * entries that are not length units are skipped, and the rest are paired with the localised name
 * LengthUnit gives for that name.
 */
using System;
using System.Collections.Generic;

namespace VelmeTro.Framework
{
    public class UnitsData
    {
        public String DisplayValue { get; private set; }
        public UnitStrings Unit { get; private set; }

        public UnitsData(String displayValue, UnitStrings unit)
        {
            // Empty display text is rejected as well as null, and both cases throw
            // ArgumentNullException.
            if (String.IsNullOrEmpty(displayValue))
            {
                throw new ArgumentNullException("displayValue");
            }

            DisplayValue = displayValue;
            Unit = unit;
        }
    }

    public class UnitsDataSource
    {
        private readonly List<UnitsData> _units = new List<UnitsData>();

        /// <summary>
        /// Entries are appended to the _units field on every call, so a second call returns the
        /// same list object with each unit listed twice.
        /// </summary>
        public List<UnitsData> GetUnitsDataList()
        {
            String[] names = Enum.GetNames(typeof(UnitStrings));
            foreach (String name in names)
            {
                UnitStrings unitString = ParseEnum<UnitStrings>(name);
                // Pixels, None and the members after None are not length units and are left out of the selectable list.
                if (unitString >= UnitStrings.None || unitString == UnitStrings.Pixels)
                    continue;
                String localName = LengthUnit.FromName(name).LocalisedName;
                _units.Add(new UnitsData(localName, unitString));
            }
            return _units;
        }

        /// <summary>
        /// The IsEnum check happens at runtime because the struct and IConvertible constraints do
        /// not limit T to enums; Enum.Parse throws if the name is not a member.
        /// </summary>
        private static T ParseEnum<T>(String value) where T : struct, IConvertible
        {
            Type type = typeof(T);

            if (!type.IsEnum)
            {
                throw new ArgumentException("T must be an enumerated type");
            }
            return (T)Enum.Parse(type, value);
        }
    }
}
