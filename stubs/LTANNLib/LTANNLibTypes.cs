// Stand-in for the parts of the LEADTOOLS annotation type library (LTANNLib) that the interop in
// 002_LTANNLib does not hold: its enums, coclass interfaces and the event interface.
using System.Runtime.InteropServices;

namespace LTANNLib
{
    /// <summary>
    /// Declares the annotation enums, the coclass interfaces and the add/remove event interface
    /// that the interop code is compiled against; nothing here has behaviour. Several enum names
    /// share one value, so ANN_OBJECT_CONTAINER and annCONTAINER are both 0, and the tool constants
    /// number their tools differently from the object types (annLINE is 1 as a tool but 8 as an
    /// object).
    /// </summary>
    public enum AnnObjectType
    {
        ANN_OBJECT_CONTAINER = 0, annCONTAINER = 0,
        ANN_OBJECT_POINTER = 1, annARROW = 1,
        annFREEHAND = 5,
        annLINE = 8,
        annTEXT = 15,
        ANN_OBJECT_RULER = 17, annRULER = 17,
    }

    public enum AnnToolConstants { ANN_TOOL_SELECT = 0, annSELECT = 0, annLINE = 1, annFREEHAND = 2, annARROW = 3, annRULER = 4 }
    public enum AnnFMTConstants { ANNFMT_NATIVE = 0 }
    public enum AnnObjectShowFlags { annLENGTH_BOTTOM = 0x0100 }
    public enum AnnFillMode { annTRANSPARENT = 0, annOPAQUE = 2 }
    public enum AnnTextAlignFlags { annLEFT = 0 }
    /// <summary>
    /// These enums declare no members in this stub, so a value of theirs can only come from a cast
    /// integer, whereas the library's enums name their constants.
    /// </summary>
    public enum AnnMenuItemTypeConstants { }
    public enum AnnAutoTextConstants { }
    public enum AnnMenuConstants { }
    public enum AnnLinkConstants { }
    public enum AnnHyperlinkTypeConstants { }
    public enum AnnDefineConstants { }
    public enum AnnTokenTextType { }

    public interface LEADRasterAnnHandle { }
    public interface LEADRasterAnnHandleInfo { }
    public interface LEADRasterAnnMenu : ILEADRasterAnnMenu { }
    public interface LEADRasterAnnToolBar : ILEADRasterAnnToolBar { }
    public interface LEADRasterViewSink : ILEADRasterViewSink { }

    /// <summary>The annotation events as add/remove pairs (the form the interop's event provider implements).</summary>
    public interface _LEADRasterAnnotationEvents_Event
    {
        void add_OnAnnEnumerate(_LEADRasterAnnotationEvents_OnAnnEnumerateEventHandler mdelegate);
        void remove_OnAnnEnumerate(_LEADRasterAnnotationEvents_OnAnnEnumerateEventHandler mdelegate);
        void add_OnLtAnnEvent(_LEADRasterAnnotationEvents_OnLtAnnEventEventHandler mdelegate);
        void remove_OnLtAnnEvent(_LEADRasterAnnotationEvents_OnLtAnnEventEventHandler mdelegate);
        void add_OnAnnCreate(_LEADRasterAnnotationEvents_OnAnnCreateEventHandler mdelegate);
        void remove_OnAnnCreate(_LEADRasterAnnotationEvents_OnAnnCreateEventHandler mdelegate);
        void add_OnAnnDestroy(_LEADRasterAnnotationEvents_OnAnnDestroyEventHandler mdelegate);
        void remove_OnAnnDestroy(_LEADRasterAnnotationEvents_OnAnnDestroyEventHandler mdelegate);
        void add_OnAnnClicked(_LEADRasterAnnotationEvents_OnAnnClickedEventHandler mdelegate);
        void remove_OnAnnClicked(_LEADRasterAnnotationEvents_OnAnnClickedEventHandler mdelegate);
        void add_OnAnnDrawn(_LEADRasterAnnotationEvents_OnAnnDrawnEventHandler mdelegate);
        void remove_OnAnnDrawn(_LEADRasterAnnotationEvents_OnAnnDrawnEventHandler mdelegate);
        void add_OnAnnChange(_LEADRasterAnnotationEvents_OnAnnChangeEventHandler mdelegate);
        void remove_OnAnnChange(_LEADRasterAnnotationEvents_OnAnnChangeEventHandler mdelegate);
        void add_OnAnnSelect(_LEADRasterAnnotationEvents_OnAnnSelectEventHandler mdelegate);
        void remove_OnAnnSelect(_LEADRasterAnnotationEvents_OnAnnSelectEventHandler mdelegate);
        void add_OnAnnLocked(_LEADRasterAnnotationEvents_OnAnnLockedEventHandler mdelegate);
        void remove_OnAnnLocked(_LEADRasterAnnotationEvents_OnAnnLockedEventHandler mdelegate);
        void add_OnAnnUnlocked(_LEADRasterAnnotationEvents_OnAnnUnlockedEventHandler mdelegate);
        void remove_OnAnnUnlocked(_LEADRasterAnnotationEvents_OnAnnUnlockedEventHandler mdelegate);
        void add_OnAnnHyperlink(_LEADRasterAnnotationEvents_OnAnnHyperlinkEventHandler mdelegate);
        void remove_OnAnnHyperlink(_LEADRasterAnnotationEvents_OnAnnHyperlinkEventHandler mdelegate);
        void add_OnAnnHyperlinkMenu(_LEADRasterAnnotationEvents_OnAnnHyperlinkMenuEventHandler mdelegate);
        void remove_OnAnnHyperlinkMenu(_LEADRasterAnnotationEvents_OnAnnHyperlinkMenuEventHandler mdelegate);
        void add_OnAnnToolDestroy(_LEADRasterAnnotationEvents_OnAnnToolDestroyEventHandler mdelegate);
        void remove_OnAnnToolDestroy(_LEADRasterAnnotationEvents_OnAnnToolDestroyEventHandler mdelegate);
        void add_OnAnnToolChecked(_LEADRasterAnnotationEvents_OnAnnToolCheckedEventHandler mdelegate);
        void remove_OnAnnToolChecked(_LEADRasterAnnotationEvents_OnAnnToolCheckedEventHandler mdelegate);
        void add_OnAnnMouseDown(_LEADRasterAnnotationEvents_OnAnnMouseDownEventHandler mdelegate);
        void remove_OnAnnMouseDown(_LEADRasterAnnotationEvents_OnAnnMouseDownEventHandler mdelegate);
        void add_OnAnnMouseMove(_LEADRasterAnnotationEvents_OnAnnMouseMoveEventHandler mdelegate);
        void remove_OnAnnMouseMove(_LEADRasterAnnotationEvents_OnAnnMouseMoveEventHandler mdelegate);
        void add_OnAnnMouseUp(_LEADRasterAnnotationEvents_OnAnnMouseUpEventHandler mdelegate);
        void remove_OnAnnMouseUp(_LEADRasterAnnotationEvents_OnAnnMouseUpEventHandler mdelegate);
        void add_OnAnnMenu(_LEADRasterAnnotationEvents_OnAnnMenuEventHandler mdelegate);
        void remove_OnAnnMenu(_LEADRasterAnnotationEvents_OnAnnMenuEventHandler mdelegate);
        void add_OnAnnPaint(_LEADRasterAnnotationEvents_OnAnnPaintEventHandler mdelegate);
        void remove_OnAnnPaint(_LEADRasterAnnotationEvents_OnAnnPaintEventHandler mdelegate);
        void add_OnAnnUserMenu(_LEADRasterAnnotationEvents_OnAnnUserMenuEventHandler mdelegate);
        void remove_OnAnnUserMenu(_LEADRasterAnnotationEvents_OnAnnUserMenuEventHandler mdelegate);
        void add_OnEnumerateHandle(_LEADRasterAnnotationEvents_OnEnumerateHandleEventHandler mdelegate);
        void remove_OnEnumerateHandle(_LEADRasterAnnotationEvents_OnEnumerateHandleEventHandler mdelegate);
        void add_OnEnumerateTextTokenTable(_LEADRasterAnnotationEvents_OnEnumerateTextTokenTableEventHandler mdelegate);
        void remove_OnEnumerateTextTokenTable(_LEADRasterAnnotationEvents_OnEnumerateTextTokenTableEventHandler mdelegate);
    }
}
