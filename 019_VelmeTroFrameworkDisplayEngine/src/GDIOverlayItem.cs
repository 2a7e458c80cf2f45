/*
 * Overlay whose single display item is a GDI+ item. That item's Paint event goes to the virtual
 * OnPaint, which subclasses override to do their drawing.
 */
using System.Windows.Forms;
using Microsoft.DirectX.Direct3D;

namespace VelmeTro.Framework.DisplayEngine {
  public class GDIOverlayItem : SelfRenderedOverlayItem {
    protected virtual void OnPaint(PaintEventArgs pe) {}

    /// <summary>
    /// Replaces the inherited item instead of adding to it, so no DisplayItemWithEvents is created.
    /// </summary>
    protected override IDisplayItem[] CreateDisplayItems(out bool wantEvents) {
      IDisplayItem[] items = new IDisplayItem[1];
      GDIPlusDisplayItem item = new GDIPlusDisplayItem();
      items[0] = item;
      item.Paint += new PaintEventHandler(PaintDisplayItem);
      wantEvents = true;
      return items;
    }

    void PaintDisplayItem(object item, PaintEventArgs pe) {
      OnPaint(pe);
    }
  }
  
}
