/*
 * Managed wrapper that holds a pointer to a native ahm.ImageFileSourceManager object.
 */
namespace VelmeTro.HardwareModel.ImageSource
{
	/// <summary>
	/// Summary description for ImageFileSourceManager.
	/// </summary>
	public partial class ImageFileSourceManager
	{
	    private unsafe ahm.ImageFileSourceManager* m_pnogcImageFileSourceManager;

	    /// <summary>
	    /// Internal, so only this assembly creates it; the pointer is stored as given.
	    /// </summary>
	    internal unsafe ImageFileSourceManager(ahm.ImageFileSourceManager* pnogcImageFileSourceManager)
		{
 	        m_pnogcImageFileSourceManager = pnogcImageFileSourceManager;
		}

	}
}
