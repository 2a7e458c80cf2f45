// Stand-in for the parts of the SVG parser/viewer ActiveX type library (SVGControl) that part 001's interop files name
// but do not hold: the coclass interfaces, the colour-type enum (no member used), the style object, the viewer's
// source interface (it raises no events), the source-event interfaces (the event providers carry their own members)
// and four event delegates of the parser control, written as the others in __SVGParserCtrl.cs; and the members that
// part 007's AxSVGParserCtrl and AxSVGViewerCtrl use through _SVGParserCtrl (its control properties, which part 001
// leaves in a vtable gap) and _SVGViewerCtrl (as in SVGViewerCtrl___v2).
using System.Runtime.InteropServices;

namespace SVGControl
{
    public interface CPoint : _CPoint { }
    public interface CPoints : _CPoints { }
    public interface CSVGBody : _CSVGBody { }
    public interface CSVGEllipse : _CSVGEllipse { }
    public interface CSVGFile : _CSVGFile { }
    public interface CSVGHeader : _CSVGHeader { }
    public interface CSVGRect : _CSVGRect { }
    public interface CSVGText : _CSVGText { }
    public interface CSVG_Element : _CSVG_Element, __CSVG_Element_Event { }
    public interface CSVG_ElementGroup : _CSVG_ElementGroup { }
    public interface SVGParserCtrl : _SVGParserCtrl, __SVGParserCtrl_Event { }
    public interface CSVGStyle { }

    public enum eCOLOURTYPE { }

    public interface __SVGViewerCtrl { }

    public interface __CSVG_Element_Event { }
    public interface __SVGParserCtrl_Event { }
    public interface __SVGViewerCtrl_Event { }

    public delegate void __SVGParserCtrl_OLEDragOverEventHandler([In] [Out] [MarshalAs(UnmanagedType.Interface)] ref VBRUN.DataObject Data, [In] [Out] ref int Effect, [In] [Out] ref short Button, [In] [Out] ref short Shift, [In] [Out] ref float X, [In] [Out] ref float Y, [In] [Out] ref short state);
    public delegate void __SVGParserCtrl_OLEGiveFeedbackEventHandler([In] [Out] ref int Effect, [In] [Out] ref bool DefaultCursors);
    public delegate void __SVGParserCtrl_OLESetDataEventHandler([In] [Out] [MarshalAs(UnmanagedType.Interface)] ref VBRUN.DataObject Data, [In] [Out] ref short DataFormat);
    public delegate void __SVGParserCtrl_OLEStartDragEventHandler([In] [Out] [MarshalAs(UnmanagedType.Interface)] ref VBRUN.DataObject Data, [In] [Out] ref int AllowedEffects);

    public partial interface _SVGParserCtrl
    {
        uint BackColor { get; set; }
        uint ForeColor { get; set; }
        bool Enabled { get; set; }
        stdole.StdFont Font { get; set; }
        short BackStyle { get; set; }
        short BorderStyle { get; set; }
        VBRUN.OLEDragConstants OLEDragMode { get; set; }
        VBRUN.OLEDropConstants OLEDropMode { get; set; }
        string InitDir { get; set; }
        string DefaultExt { get; set; }
        bool CancelError { get; set; }
        bool ShowTree { get; set; }
        bool ShowLabel { get; set; }
        bool ShowBrowseBtn { get; set; }
    }

    public partial class SVGParserCtrlClass
    {
        public virtual extern uint BackColor { get; set; }
        public virtual extern uint ForeColor { get; set; }
        public virtual extern bool Enabled { get; set; }
        public virtual extern stdole.StdFont Font { get; set; }
        public virtual extern short BackStyle { get; set; }
        public virtual extern short BorderStyle { get; set; }
        public virtual extern VBRUN.OLEDragConstants OLEDragMode { get; set; }
        public virtual extern VBRUN.OLEDropConstants OLEDropMode { get; set; }
        public virtual extern string InitDir { get; set; }
        public virtual extern string DefaultExt { get; set; }
        public virtual extern bool CancelError { get; set; }
        public virtual extern bool ShowTree { get; set; }
        public virtual extern bool ShowLabel { get; set; }
        public virtual extern bool ShowBrowseBtn { get; set; }
    }

    public partial interface _SVGViewerCtrl
    {
        double mdTextAngle { get; set; }
        eCOLOURTYPE ColourType { get; set; }
        VBRUN.ColorConstants DefinedColour { get; set; }
        object LipImage { set; }
        VBRUN.ColorConstants PreviewColour { get; set; }
        eCOLOURTYPE PreviewColourType { get; set; }
        SVGSCALE PreviewScale { get; }
    }
}
