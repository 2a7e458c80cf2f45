// Stand-in for the three drag event classes of the ActiveX wrapper assembly AxInterop.LEADImgListLib (part 005)
// that its files raise but do not hold; written as the wrapper's other event classes are.
namespace AxLEADImgListLib
{
    public class _LEADImgListEvents_OLEStartDragEvent { public _LEADImgListEvents_OLEStartDragEvent(short button, short shift, int x, int y) { this.button = button; this.shift = shift; this.x = x; this.y = y; } public short button; public short shift; public int x; public int y; }

    public class _LEADImgListEvents_OLECompleteDragEvent { public _LEADImgListEvents_OLECompleteDragEvent(short button, short shift, int x, int y) { this.button = button; this.shift = shift; this.x = x; this.y = y; } public short button; public short shift; public int x; public int y; }

    public class _LEADImgListEvents_OLEDragOverEvent { public _LEADImgListEvents_OLEDragOverEvent(short button, short shift, int x, int y) { this.button = button; this.shift = shift; this.x = x; this.y = y; } public short button; public short shift; public int x; public int y; }
}
