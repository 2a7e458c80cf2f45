using System.Windows.Forms.Design;

namespace VelmeTro.SubControls
{
	/// <summary>
	/// Designer of RALVONOGallery: the default control designer.
	/// </summary>
	public class ThumbnailDesigner : ControlDesigner
	{
	}
}
