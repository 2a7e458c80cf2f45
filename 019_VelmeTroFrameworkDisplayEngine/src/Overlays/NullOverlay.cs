using VelmeTro.Framework.DisplayEngine.Drawing;

namespace VelmeTro.Framework.DisplayEngine.Overlays
{
    /// <summary>
    /// An overlay with no display items; its only role is to carry mouse and focus events to its
    /// controller.
    /// </summary>
    class NullOverlay : InteractiveOverlay
    {
        /// <summary>
        /// Implements string conversion of this object.
        /// </summary>
        public override string ToString()
        {
            return GetType().Name;
        }

        protected override void BringDisplayItemsToFront()
        {
            // do nothing
        }

        protected override void PublishDisplayItems(IDisplayEngine displayEngine)
        {
            // do nothing
        }

        protected override void RevokeDisplayItems(IDisplayEngine displayEngine)
        {
            // do nothing
        }
    }
}
