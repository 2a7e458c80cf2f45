using System.Windows.Forms;

namespace VelmeTro.GUI
{
    /// <summary>
    /// The colour picker of the program's dialogs (scale bar, annotation line and text colours).
    /// </summary>
    public class RALVONOColorDialog : ColorDialog
    {
    }
}
