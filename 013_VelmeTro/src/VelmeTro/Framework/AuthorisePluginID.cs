/*
 * Defines numeric identifiers for optional plugin modules.
 */
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Printing;
using System.Windows.Forms;

using Leadtools;

using VelmeTro.Framework;
using VelmeTro.Utils;

namespace VelmeTro.Framework
{
    /// <summary>
    /// Numbering starts at 1 and each later member counts up by one, so GenericPartialHardware is
    /// 17. The default value 0 matches no member, and inserting a member mid-list shifts every
    /// later value.
    /// </summary>
    public enum AuthorisePluginID { ImageOverlayModule = 1, MultiFocusModule, LRMultiuserModule, 
                                    SaveRestoreModule, MicCtrlNewGUI_Autofocus, ImageOrganizer, 
                                    ReticuleModule, SteelExpert, ManualMeasurementsModule,
                                    ExtendedAnnotationView, TimeLapseModule, MultiStepModule, 
                                    MontageMultifocus, Montage3DViewer, MovieModule, TMA, GenericPartialHardware };
}
