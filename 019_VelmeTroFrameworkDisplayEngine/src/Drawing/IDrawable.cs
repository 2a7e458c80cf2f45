using System;
using System.Drawing;

namespace VelmeTro.Framework.DisplayEngine.Drawing
{
    /// <summary>
    /// Interface for all objects that want to do drawing with the AbstractDrawingContext
    /// drawing context object.
    /// </summary>
    public interface IDrawable
    {
        /// <summary>
        /// Uses the drawing context to draw the implementor into an existing drawing context.
        /// </summary>
        /// <param name="drawingCtx">The drawing context.</param>
        void Draw(IDrawingContext drawingCtx);

        /// <summary>
        /// Tests if the implementor can be considered as hit by the point coordinates
        /// and the supplied amount of tolerance.
        /// </summary>
        /// <param name="pt">Test point coordinates</param>
        /// <param name="hitRadius">Amount of tolerance</param>
        /// <param name="sizeScaling">Additional size scaling applied to hitRadius</param>
        /// <returns>True if the test point coordinates hit the drawables, false if not.</returns>
        bool HitTest(PointF pt, float hitRadius, float sizeScaling);

        /// <summary>
        /// The hit state to be used during edit operations
        /// </summary>
        HitState EditHitState { get; set; }

        /// <summary>
        /// Method for setting drawable label text
        /// </summary>
        void SetLabelText(String text);

        /// <summary>
        /// Gets the length of the drawable measured in pixel.
        /// </summary>
        double Length { get; }
    }
}
