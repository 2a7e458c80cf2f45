using System;

namespace VelmeTro.Framework.MicControl
{
	/// <summary>
	/// The field FeatureSupportedAttribute describes if the given method or property of a class of the functionality layer
	/// is supported by the hardware at hand or not.
	/// </summary>
	[AttributeUsage(AttributeTargets.Method | AttributeTargets.Property, Inherited = true, AllowMultiple = false)]  
		public sealed class FeatureSupportedAttribute : Attribute
    {
        /// <summary>
        /// Defaults to false when the parameterless constructor is used.
        /// </summary>
        private bool supported;

        public FeatureSupportedAttribute()
        {  }

        public FeatureSupportedAttribute(bool supported)
        {
            this.supported = supported;
        }

        public bool Supported
        {
            get
            {
                return supported;
            }
            set
            {
                supported = value;
            }
        }

        /// <summary>
        /// Prints the supported flag, as "True" or "False".
        /// </summary>
        public override string ToString()
        {
            return Supported.ToString();
        }
    }
}
