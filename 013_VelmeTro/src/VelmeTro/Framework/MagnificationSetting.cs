using System;
namespace VelmeTro.Framework
{
    /// <summary>
    /// Magnification setting.
    /// </summary>
    public class MagnificationSetting
    {
        /// <summary>
        /// Null means no factor is set. The string constructor leaves it null on a parse failure,
        /// and GetUndefined never sets it.
        /// </summary>
        private double? _magnificationFactor = null;
        private string _name = String.Empty;

        /// <summary>
        /// Initializes a new instance of the <see cref="VelmeTro.Framework.MagnificationSetting"/> class from a magnification factor value.
        /// </summary>
        /// <param name="name">
        /// Display name. This parameter cannot be null or empty.
        /// </param>
        /// <param name="magnification">
        /// Magnification factor associated with a given magnifying lens and/or optovar combination.
        /// </param>
        public MagnificationSetting(string name, double magnification)
        {   
            this.Name = name;
            this.MagnificationFactor = magnification;
            // Both public constructors default to a length of 1 in millimetres. Only the private
            // constructor leaves Length and Unit null.
            Length = 1;
            Unit = UnitStrings.Millimeters;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="VelmeTro.Framework.MagnificationSetting"/> class.
        /// </summary>
        /// <param name="name">
        /// Display name. This parameter cannot be null or empty.
        /// </param>
        /// <param name="magnification">
        /// String representation of the <see cref="VelmeTro.Framework.MagnificationSetting.MagnificationFactor"/> property.
        /// </param>
        public MagnificationSetting(string name, string magnification)
        {
            this.Name = name;
            
            double magFactor;
            // Uses the invariant culture with NumberStyles.Number. "2.5" gives 2.5, "2,5" gives 25
            // because the comma is a group separator, and exponents such as "1e3" fail.
            bool success = Double.TryParse(
                   magnification,
                   System.Globalization.NumberStyles.Number,
                   System.Globalization.CultureInfo.InvariantCulture.NumberFormat,
                   out magFactor);
            
            // A failed parse keeps the factor null without an exception. A parsed value of zero or
            // below still throws from the setter.
            if (success)
            {
                this.MagnificationFactor = magFactor;
            }

            Length = 1;
            Unit = UnitStrings.Millimeters;
        }

        /// <summary>
        /// A null length overrides the default of 1 and leaves Length null. IsValid does not check
        /// it.
        /// </summary>
        public MagnificationSetting(string name, string magnification, double? length)
            : this(name, magnification)
        {
            this.Length = length;
        }

        
        /// <summary>
        /// Gets or sets the reference length to use for calibration.
        /// </summary>
        public double? Length { get; set; }

        public float PixelSize { get; set; }

        /// <summary>
        /// Gets or sets the name of the magnification.
        /// </summary>
        public string Name
        {
            get { return this._name; }
            set
            {
                // Null and empty both throw. The private constructor skips this setter, so only
                // the undefined setting has an empty name.
                if (String.IsNullOrEmpty(value))
                {
                    throw new ArgumentOutOfRangeException("Name", "Magnification setting name cannot be empty");
                }

                this._name = value;
            }
        }

        /// <summary>
        /// Gets or sets the magnification factor associated with a 
        /// given magnifying lens and/or optovar combination.
        /// </summary>
        public double? MagnificationFactor
        {
            get { return this._magnificationFactor; }
            set
            {
                // Null is allowed, because a lifted comparison with null is false. Zero and
                // negative values throw.
                if ((value <= 0) && (value.HasValue))
                {
                    throw new ArgumentOutOfRangeException("MagnificationFactor", "Magnification factor must be greater than zero");
                }

                this._magnificationFactor = value;
            }
        }

        public double CalibrationValue { get; set; }

        public UnitStrings? Unit { get; set; }

        /// <summary>
        /// Attempts to parse passed string into a valid magnification factor value.
        /// </summary>
        /// <param name="text">
        /// String equivalent of a magnification factor value.
        /// </param>
        /// <param name="magFactor">
        /// Magnification factor value on success; or undefined value on failure.
        /// </param>
        /// <returns>
        /// Returns <see langword="true"/> on success or <see langword="false"/> on failure.
        /// </returns>
        public static bool TryParseMagnificationFactor(string text, out double magFactor)
        {
            // Uses the current culture and default styles, unlike the invariant parse in the
            // string constructor, so the same text can give different values.
            if (!double.TryParse(text, out magFactor))
            {
                // Set magnification factor to invalid value.
                magFactor = -1;
            }

            // Zero, negative and unparsable text all return false. magFactor is -1 only after a
            // parse failure.
            return (magFactor > 0 ? true : false);
        }

        /// <summary>
        /// Determines whether the current object instance name is equal to a given name.<br/>
        /// The name comparison is case insentive.
        /// </summary>
        /// <param name="name">
        /// Name to test against.
        /// </param>
        /// <returns>
        /// true if this object instance's name is the same as the given name, otherwise false.
        /// </returns>
        public bool IsNameEqual(string name)
        {
            return DoNamesMatch(name, this.Name);
        }

        /// <summary>
        /// Determines whether two names are equal.<br/>
        /// The name comparison is case insentive.
        /// </summary>
        /// <param name="name1">
        /// First name.
        /// </param>
        /// <param name="name2">
        /// Second name.
        /// </param>
        /// <returns>
        /// true if the two names are the same, otherwise false.
        /// </returns>
        public static bool DoNamesMatch(string name1, string name2)
        {
            bool namesMatch = false;

            if (!String.IsNullOrEmpty(name1) && !String.IsNullOrEmpty(name2))
            {
                // Compares case-insensitively through the current culture's ToLower. A null or
                // empty name never matches, not even another empty one.
                namesMatch = (name1.ToLower() == name2.ToLower());
            }

            return namesMatch;
        }

        /// <summary>
        /// Gets a value indicating whether this instance is valid.
        /// </summary>
        /// <value>
        /// true if this instance is valid, otherwise false.
        /// </value>
        public bool IsValid
        {
            get 
            {
                // Length, PixelSize and CalibrationValue play no part in validity.
                return
                    !String.IsNullOrEmpty(this.Name) &&
                    this.MagnificationFactor != null &&
                    this.Unit != null; 
            }
        }

        /// <summary>
        /// Creates a magnification setting instance corresponding to no magnification
        /// setting active.
        /// </summary>
        /// <returns>
        /// Undefined magnification setting.
        /// </returns>
        public static MagnificationSetting GetUndefined()
        {
            // Returns a new instance on each call. IsValid is false because the name is empty.
            return new MagnificationSetting();
        }

        /// <summary>
        /// Default constructor. Only used to create an undefined magnification setting.
        /// </summary>
        private MagnificationSetting()
        {
        }
    }
}
