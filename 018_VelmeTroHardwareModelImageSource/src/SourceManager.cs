/*
 * Managed wrapper that holds a pointer to a native ahm.SourceManager object.
 */
using VelmeTro.Imaging;
using VelmeTro.HardwareModel.InteropServices;
using VelmeTro.Numerics;
using VelmeTro.Logging;

namespace VelmeTro.HardwareModel.ImageSource
{
	/// <summary>
	/// Summary description for SourceManager.
	/// </summary>
	public partial class SourceManager
	{
	    private unsafe ahm.SourceManager* m_pnogcSourceManager;

	    /// <summary>
	    /// Only code in this assembly can construct it; the given pointer is stored unchecked.
	    /// </summary>
	    internal unsafe SourceManager(ahm.SourceManager* pnogcSourceManager)
		{
		    m_pnogcSourceManager = pnogcSourceManager;
		}

	}
}
