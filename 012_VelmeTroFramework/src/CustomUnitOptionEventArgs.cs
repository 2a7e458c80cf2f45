using System;

namespace VelmeTro.Framework
{
    /// <summary>
    /// Class CustomUnitOptionEventArgs.
    /// </summary>
    public class CustomUnitOptionEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CustomUnitOptionEventArgs"/> class.
        /// </summary>
        /// <param name="unit">The number.</param>
        public CustomUnitOptionEventArgs(UnitOption unit)
        {
            // Number holds a UnitOption. The units handler ignores it and reads the unit name from
            // the view.
            Number = unit;
        }

        /// <summary>
        /// Gets the number.
        /// </summary>
        /// <value>The number.</value>
        public UnitOption Number { get; private set; }
    }
}
