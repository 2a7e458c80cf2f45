using System;
using System.Collections;
using LED = VelmeTro.HardwareModel.LightEmittingDevices;

namespace VelmeTro.Framework.MicControl
{
    /// <summary>
    /// Microscope Filter. Provides convenient properties to check the filter's
    /// specification.
    /// </summary>
    public abstract class Filter
    {
        /// <summary>
        /// Gets the filter’s description.
        /// </summary>
        public abstract string Description { get; }

        /// <summary>
        /// Indicates whether the filter is empty.
        /// </summary>
        /// <remarks>An empty filter is one that containing no filter which can
        /// be found so often in filter turrents that are not yet fully populated.</remarks>
        public abstract Boolean Empty { get; }

        /// <summary>
        /// Gets the beam splitter wavelength.
        /// </summary>
        /// <returns>The wavelength if known, 0 otherwise.</returns>
        public abstract int BeamSplitterWavelength { get; }

        /// <summary>
        /// Gets the dazzle protect.
        /// </summary>
        /// <returns>The wavelength if known, 0 otherwise.</returns>
        public abstract int DazzleProtect { get; }

        /// <summary>
        /// Gets the maximum emitter wavelength.
        /// </summary>
        /// <returns>The wavelength if known, 0 otherwise.</returns>
        public abstract int EmitterWavelengthMax { get; }

        /// <summary>
        /// Gets the minimum emitter wavelength.
        /// </summary>
        /// <returns>The wavelength if known, 0 otherwise.</returns>
        public abstract int EmitterWavelengthMin { get; }

        /// <summary>
        /// Gets the emitter bands
        /// </summary>
        /// <returns>
        /// The emitter bands if known.
        /// </returns>
        public abstract string EmitterBands { get; }

        /// <summary>
        /// Gets the maximum exciter wavelength.
        /// </summary>
        /// <returns>The wavelength if known, 0 otherwise.</returns>
        public abstract int ExciterWavelengthMax { get; }

        /// <summary>
		/// Gets the minimum exciter wavelength.
        /// </summary>
        /// <returns>The wavelength if known, 0 otherwise.</returns>
        public abstract int ExciterWavelengthMin { get; }

        /// <summary>
        /// The supported IFW channels.
        /// </summary>
        /// <value>The supported IFW channels.</value>
        public virtual IFWColour SupportedIfwChannels
        {
            // The base class reports no IFW channels. Implementations that can derive channels
            // from the filter data override this.
            get { return IFWColour.None; }
        }

        /// <summary>
        /// Gets the names of all contrast methods compatible with the filter.
        /// </summary>
        public abstract ICollection CompatibleContrastMethods { get; }

        /// <summary>
        /// Query the contrast method
        /// </summary>
        /// <param name="method">method name</param>
        /// <returns></returns>
        public abstract bool CompatibleContrastMethod(string method);

    }
}
