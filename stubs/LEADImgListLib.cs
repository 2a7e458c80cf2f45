// Stand-in for the parts of the LEADTOOLS ImageList ActiveX type library (LEADImgListLib) that part 022's interop
// files name but do not hold: the item interface, the coclass interface and the source-event interface
// (the event provider carries its add_/remove_ methods itself), and the control's properties that part 005's
// AxLEADImgList reads and writes through ILeadImgList, which part 022's copy of that interface and its coclass lack.
namespace LEADImgListLib
{
    public interface LEADImageListItem { }

    public interface LEADImgList : ILeadImgList, _LEADImgListEvents_Event { }

    public interface _LEADImgListEvents_Event { }

    public partial interface ILeadImgList
    {
        uint BackColor { get; set; }
        uint BorderColor { get; set; }
        int BorderStyle { get; set; }
        stdole.IFontDisp Font { get; set; }
        uint ForeColor { get; set; }
        int Window { get; }
        int Appearance { get; set; }
        int MousePointer { get; set; }
        stdole.IPictureDisp MouseIcon { get; set; }
        bool EnableMethodErrors { get; set; }
        short ScaleMode { get; set; }
        float ScaleTop { get; set; }
        float ScaleLeft { get; set; }
        float ScaleHeight { get; set; }
        float ScaleWidth { get; set; }
        short AllowSelection { get; set; }
        short SelectionStyle { get; set; }
        uint SelectionColor { get; set; }
        uint ItemBackgroundColor { get; set; }
        float ItemWidth { get; set; }
        float ItemHeight { get; set; }
        float ItemVerticalSpacing { get; set; }
        float ItemHorizontalSpacing { get; set; }
        short ScrollStyle { get; set; }
        int RowCount { get; }
        int ColumnCount { get; }
        bool DisplayItemText { get; set; }
        int Count { get; }
        int PageCount { get; }
        int CurrentPage { get; }
        bool EnableKeyboard { get; set; }
        short BitonalScaling { get; set; }
        short PaintDither { get; set; }
        short PaintScaling { get; set; }
        int ViewSize { get; }
        int FirstVisibleItem { get; }
        int SelectedCount { get; }
        bool OwnerDrawItems { get; set; }
        int ControlWindow { get; }
        bool CancelDB { get; set; }
        bool OLEDropAllowed { get; set; }
        bool EnableOLEDragMethod { get; set; }
        stdole.IPictureDisp OLEDragCursor { get; set; }
        bool EnableUseDefaultCursor { get; set; }
    }

    public partial class LEADImgListClass
    {
        public virtual extern uint BackColor { get; set; }
        public virtual extern uint BorderColor { get; set; }
        public virtual extern int BorderStyle { get; set; }
        public virtual extern stdole.IFontDisp Font { get; set; }
        public virtual extern uint ForeColor { get; set; }
        public virtual extern int Window { get; }
        public virtual extern int Appearance { get; set; }
        public virtual extern int MousePointer { get; set; }
        public virtual extern stdole.IPictureDisp MouseIcon { get; set; }
        public virtual extern bool EnableMethodErrors { get; set; }
        public virtual extern short ScaleMode { get; set; }
        public virtual extern float ScaleTop { get; set; }
        public virtual extern float ScaleLeft { get; set; }
        public virtual extern float ScaleHeight { get; set; }
        public virtual extern float ScaleWidth { get; set; }
        public virtual extern short AllowSelection { get; set; }
        public virtual extern short SelectionStyle { get; set; }
        public virtual extern uint SelectionColor { get; set; }
        public virtual extern uint ItemBackgroundColor { get; set; }
        public virtual extern float ItemWidth { get; set; }
        public virtual extern float ItemHeight { get; set; }
        public virtual extern float ItemVerticalSpacing { get; set; }
        public virtual extern float ItemHorizontalSpacing { get; set; }
        public virtual extern short ScrollStyle { get; set; }
        public virtual extern int RowCount { get; }
        public virtual extern int ColumnCount { get; }
        public virtual extern bool DisplayItemText { get; set; }
        public virtual extern int Count { get; }
        public virtual extern int PageCount { get; }
        public virtual extern int CurrentPage { get; }
        public virtual extern bool EnableKeyboard { get; set; }
        public virtual extern short BitonalScaling { get; set; }
        public virtual extern short PaintDither { get; set; }
        public virtual extern short PaintScaling { get; set; }
        public virtual extern int ViewSize { get; }
        public virtual extern int FirstVisibleItem { get; }
        public virtual extern int SelectedCount { get; }
        public virtual extern bool OwnerDrawItems { get; set; }
        public virtual extern int ControlWindow { get; }
        public virtual extern bool CancelDB { get; set; }
        public virtual extern bool OLEDropAllowed { get; set; }
        public virtual extern bool EnableOLEDragMethod { get; set; }
        public virtual extern stdole.IPictureDisp OLEDragCursor { get; set; }
        public virtual extern bool EnableUseDefaultCursor { get; set; }
    }
}
