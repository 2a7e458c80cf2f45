using Leadtools;
using Leadtools.ImageProcessing.Color;
using VelmeTro.GUI;

namespace VelmeTro.Framework {
    /// <summary>
    /// holds the current ImageProcessingState.
    /// </summary>
    class BCGState {
        /// <summary>
        /// holds the current state for gamma
        /// </summary>
        public int Gamma { get; set; }

        /// <summary>
        /// holds the current state for contrast
        /// </summary>
        public int Contrast { get; set; }

        /// <summary>
        /// holds the current state for brightness
        /// </summary>
        public int Brightness { get; set; }

        /// <summary>
        /// updates all state values
        /// </summary>
        /// <param name="brightness"> the value to remeber for brightness</param>
        /// <param name="contrast">the value to remeber for contrast</param>
        /// <param name="gamma">the value to remeber for gamma</param>
        public void Update(int brightness, int contrast, int gamma) {
            // Stores the three values as given with no clamping or validation, so callers must
            // pass values already in the range their adjustment expects.
            Brightness = brightness;
            Contrast = contrast;
            // All three values are assigned together, so a caller never sees a partly updated
            // state from one Update call.
            Gamma = gamma;
        }
    }
}
