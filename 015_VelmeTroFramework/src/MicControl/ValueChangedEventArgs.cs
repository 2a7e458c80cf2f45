using System;

namespace VelmeTro.Framework.MicControl
{
    /// <summary>
    /// Defines event data if any value (e.g. Focus or Objective) changed.
    /// </summary>
    public class ValueChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Immutable: the value is fixed at construction.
        /// </summary>
        private int m_value;

        public ValueChangedEventArgs(int newValue)
        {
            m_value = newValue;
        }

        public int Value
        {
            get
            {
                return m_value;
            }
        }
    }
}
