using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace VelmeTro.Framework.HardwareInfo
{
    // Interface to the fluo info provider. This is used because fluo data is normally not present within
    // the configuration file. Therefore, the data can be retrieved from the fluo info provider 
    // as fall-back instead.
	//
    [Guid("2895C407-AF49-4150-AEE6-DBB656076AE5")]
    public interface IFluoInfo
    {
        /// <summary>
        /// All results are out strings and are read for a cube identified by its name.
        /// </summary>
        void GetFluoInfo(string csMicFilterCubeName, out string csExcitationRange, out string csExcitationFilter, out string csDichromaticMirror, out string csSuppressionFilter, out string csDazzleProtection, out string csDescription);
        /// <summary>
        /// Every filter name is returned in one string rather than as a list.
        /// </summary>
        void GetAllFluoNames(out string csFilterNames);
    }

}
