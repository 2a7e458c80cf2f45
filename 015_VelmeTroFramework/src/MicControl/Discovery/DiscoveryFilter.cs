using System;
using System.Collections;
using System.Text.RegularExpressions;
using VelmeTro.Framework.FrameworkKernel;
using HW = VelmeTro.HardwareModel;
using LED = VelmeTro.HardwareModel.LightEmittingDevices;

namespace VelmeTro.Framework.MicControl.Discovery
{
    /// <summary>
    /// Microscope Filter.
    /// </summary>
    public class DiscoveryFilter : Filter
    {
        // This Regex is used to verify if the filter cube name is empty.
        private const string alphanumericRegex = "[a-zA-Z0-9]";

        /// <summary>
        /// Set once by the constructor and never changed afterwards, so Empty reflects the cube
        /// name read at construction time.
        /// </summary>
        private bool empty = false;               	// is the filter cube empty

        // The Discovery SDK filter cube object, which bases off Discovery API.
        private MicFCubeClass filterCube;

        // The container of the compatible contrast methods names.
        // The reason of making it an instance memeber but not a static one is to avoid
        // the comprising different objective compatible methods
        private ArrayList compatibleMethods = new ArrayList();

        /// <summary>
        /// Initializes a new instance of the Filter class which associates with
        /// the parameter.
        /// </summary>
        /// <param name="filterCube">DiscoverSDK filter cube</param>
        /// <exception cref="NullReferenceException">filter paramter must not be null</exception>
        public DiscoveryFilter(MicFCubeClass filterCube)
        {
            this.filterCube = filterCube;
            // A null cube is rejected here, so every other member can use filterCube without
            // checking it.
            if (this.filterCube != null)
            {
                // Surrounding whitespace is trimmed before the test. A name made only of spaces
                // therefore counts as empty in the same way as a blank name.
                string FilterName = this.filterCube.Name.Trim();
                // A slot counts as occupied if its name holds at least one ASCII letter or digit
                // anywhere. For example, "GFP" or "  A4 " is occupied, while "---" or "   " is
                // empty.
                if (Regex.IsMatch(FilterName, alphanumericRegex))
                {
                    this.empty = false;
                }
                else
                {
                    this.empty = true;
                }
            }
            else
            {
                // The exception type is NullReferenceException, not ArgumentNullException. This
                // matches the exception documented on this constructor.
                throw new NullReferenceException("filter parameter must not be null");
            }
        }

        /// <summary>
        /// Default protected constructor, which prevent it from accidental create allowing DiscoveryFilter objects.
        /// </summary>
#pragma warning disable 169 //intentionally empty default constructor.
        protected DiscoveryFilter()
        {

        }
#pragma warning restore 169

        /// <summary>
        /// Gets the filter’s description.
        /// </summary>
        /// <exception cref="InvalidOperationException">
        /// If the DiscoveryFilter is not initialized.</exception>
        public override string Description
        {
            get
            {
                // Trimmed the same way as in the constructor, so the text shown to callers is the
                // same text that was used for the empty test.
                return this.filterCube.Name.Trim();
            }
        }

        /// <summary>
        /// Indicates whether the filter is empty
        /// </summary>
        /// <remark>An empty filter is one that containing no filter which can
        /// be found so often in filter turrents that are not yet fully
        /// populated.</remark>
        /// <exception cref="InvalidOperationException">If the DiscoveryFilter
        /// is not initialized.</exception>
        public override Boolean Empty
        {
            get
            {
                return this.empty;
            }
        }

        /// <summary>
        /// Gets the beam splitter wavelength.
        /// </summary>
        /// <returns>The wavelength if known, 0 otherwise.</returns>
        /// <remarks>For details see <see cref="Description"/></remarks>
        /// <exception cref="InvalidOperationException">If the DiscoveryFilter
        /// is not initialized.</exception>
        public override int BeamSplitterWavelength
        {
            get
            {
                return this.filterCube.BeamsplitterWavelength;
            }
        }

        /// <summary>
        /// Gets the dazzle protect.
        /// </summary>
        /// <returns>The wavelength if known, 0 otherwise.</returns>
        public override int DazzleProtect
        {
            get
            {
                return this.filterCube.DazzleProtect;
            }
        }

        /// <summary>
        /// Gets the maximum emitter wavelength.
        /// </summary>
        /// <returns>The wavelength if known, 0 otherwise.</returns>
        /// <remarks>For details see <see cref="Description"/></remarks>
        /// <exception cref="InvalidOperationException">If the DiscoveryFilter is
        /// not initialized.</exception>
        public override int EmitterWavelengthMax
        {
            get
            {
                return this.filterCube.EmitterWavelengthMax;
            }
        }

        /// <summary>
        /// Gets the minimum emitter wavelength.
        /// </summary>
        /// <returns>The wavelength if known, 0 otherwise.</returns>
        /// <remarks>For details see <see cref="Description"/></remarks>
        /// <exception cref="InvalidOperationException">If the DiscoveryFilter is
        /// not initialized.</exception>
        public override int EmitterWavelengthMin
        {
            get
            {
                return this.filterCube.EmitterWavelengthMin;
            }
        }

        /// <summary>
        /// Gets the emitter bands
        /// </summary>
        /// <returns>
        /// The emitter bands if known.
        /// </returns>
        /// <remarks>For details see <see cref="Description"/></remarks>
        /// <exception cref="InvalidOperationException">If the DiscoveryFilter is
        /// not initialized.</exception>
        public override string EmitterBands
        {
            get
            {
                return this.filterCube.EmitterBands;
            }
        }

        /// <summary>
        /// Gets the maximum exciter wavelength.
        /// </summary>
        /// <returns>The wavelength if known, 0 otherwise.</returns>
        /// <remarks>For details see <see cref="Description"/></remarks>
        /// <exception cref="InvalidOperationException">If the DiscoveryFilter is
        /// not initialized.</exception>
        public override int ExciterWavelengthMax
        {
            get
            {
                return this.filterCube.ExciterWavelengthMax;
            }
        }

        /// <summary>
        /// Gets the exciter wavelength short cut position.
        /// </summary>
        /// <returns>The wavelength if known, 0 otherwise.</returns>
        /// <remarks>For details see <see cref="Description"/></remarks>
        /// <exception cref="InvalidOperationException">If the DiscoveryFilter is
        /// not initialized.</exception>
        public override int ExciterWavelengthMin
        {
            get
            {
                return this.filterCube.ExciterWavelengthMin;
            }
        }

        /// <summary>
        /// The supported IFW channels.
        /// </summary>
        /// <value>The supported IFW channels.</value>
        public override IFWColour SupportedIfwChannels
        {
            get
            {
                // The channels are derived from the EmitterBands string on every call. Nothing is
                // cached.
                return IFWHelper.ValueToColour(EmitterBands);
            }
        }

        /// <summary>
        /// Gets the names of all contrast methods compatible with the filter.
        /// </summary>
        public override ICollection CompatibleContrastMethods
        {
            get
            {
                // The list is filled on first access and then reused. If the cube reports no
                // methods at all, the list stays empty and the string is parsed again on every
                // call.
                if (compatibleMethods.Count == 0)
                {
                    string id = this.filterCube.Methods;
                    // Each match is one run of characters other than ';'. Empty segments drop out,
                    // so "TL-BF;;FLUO;" yields "TL-BF" and "FLUO".
                    string pattern = @"[^;]+";
                    for(System.Text.RegularExpressions.Match match = System.Text.RegularExpressions.Regex.Match(id, pattern);
                        match.Success;
                        match = match.NextMatch())
                    {
                        compatibleMethods.Add(match.Value);
                    }
                }
                // The internal list itself is returned. Anything a caller adds to it or removes
                // from it changes what later calls see.
                return compatibleMethods;
            }
        }

        /// <summary>
        /// Query the contrast method
        /// </summary>
        /// <param name="method">method name</param>
        /// <returns></returns>
        public override bool CompatibleContrastMethod(string method)
        {
            // The SDK is asked directly here. The cached list from CompatibleContrastMethods is
            // not consulted.
            return filterCube.IsValidMethod(method);
        }
    }
}
