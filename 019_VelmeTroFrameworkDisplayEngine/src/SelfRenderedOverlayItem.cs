/*
 * Overlay with a single DisplayItemWithEvents that asks the base class to hook that item's render,
 * reset and device-lost events.
 */
using Microsoft.DirectX.Direct3D;

namespace VelmeTro.Framework.DisplayEngine {
  public class SelfRenderedOverlayItem : OverlayItemBase {
    protected override IDisplayItem[] CreateDisplayItems(out bool wantEvents) {
      IDisplayItem[] items = new IDisplayItem[1];
      DisplayItemWithEvents item = new DisplayItemWithEvents();
      items[0] = item;
      wantEvents = true;
      return items;
    }
  }
  
}
