/*
 * Tests the overlay display engine: coordinate mapping, overlay hit testing and selection, and
 * drawing through a DirectX context. Viewer() builds a 640 x 480 control showing a 320 x 240
 * background at zoom 2, with 0.5 calibrated units per pixel. Context() puts a drawing context,
 * taking image-pixel coordinates, over a Direct3D device on that viewer, and reads the device's
 * private back buffer so drawn pixels can be checked. In these worked values image pixel (x, y) is
 * display (2x, 2y), and world units are measured from the image centre (160, 120) at 0.5 per
 * pixel.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.DirectX.Direct3D;
using VelmeTro.Framework.DisplayEngine;
using VelmeTro.Framework.DisplayEngine.Drawing;
using VelmeTro.Framework.DisplayEngine.Overlays;
using Xunit;

namespace Tests
{
    public class Part019Tests
    {
        /// <summary>A 640x480 viewer showing a 320x240 image (zoom 2) of 0.5 units per pixel, with its display engine.</summary>
        static ImageOverlayViewer Viewer()
        {
            var viewer = new ImageOverlayViewer { Size = new Size(640, 480) };
            viewer.CreateControl();
            viewer.BackgroundImage = new Bitmap(320, 240);
            viewer.BackgroundImageSettings.SetPixelSize(0.5, 0.5);
            Assert.NotNull(viewer.DisplayEngine);
            return viewer;
        }

        /// <summary>A drawing context on a 640x480 device over the viewer, drawing in image pixels; back is the device's back buffer.</summary>
        static DxDrawingContext Context(ImageOverlayViewer viewer, out Device device, out Bitmap back)
        {
            // Device over the viewer with a back buffer the size of the viewer, so back-buffer
            // pixels are display pixels.
            device = new Device(0, DeviceType.Hardware, viewer, CreateFlags.SoftwareVertexProcessing, new PresentParameters { BackBufferWidth = 640, BackBufferHeight = 480 });
            // Reads the device's private backBuffer field by reflection so tests can inspect drawn
            // pixels.
            back = (Bitmap)typeof(Device).GetField("backBuffer", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(device);
            // The Model coordinate system makes the context take vertices and rectangles in image
            // pixels.
            return new DxDrawingContext(device, OverlayUtils.GetCoordinateInfo(viewer.DisplayEngine), CoordinateSystems.Model);
        }

        static MouseEventArgs At(float x, float y)
        {
            // Coordinates are truncated to whole pixels; no button and no clicks, as the hit tests
            // need only a position.
            return new MouseEventArgs(MouseButtons.None, 0, (int)x, (int)y, 0);
        }

        [Fact]
        public void DisplayPointsMapToImagePixelsAndCalibratedUnitsAroundTheImageCentre()
        {
            using (var viewer = Viewer())
            {
                // Display (320, 240) halves to image (160, 120) at zoom 2.
                PointF model = OverlayUtils.TransformPoint(new PointF(320, 240), viewer.DisplayEngine, CoordinateSystems.Display, CoordinateSystems.Model);
                // Display (640, 0) is image (320, 0); from the centre that is (160, -120) pixels,
                // times 0.5 is world (80, -60).
                PointF world = OverlayUtils.TransformPoint(new PointF(640, 0), viewer.DisplayEngine, CoordinateSystems.Display, CoordinateSystems.World);
                PointF back = OverlayUtils.TransformPoint(world, viewer.DisplayEngine, CoordinateSystems.World, CoordinateSystems.Display);

                Assert.Equal(160f, model.X, 3);
                Assert.Equal(120f, model.Y, 3);
                Assert.Equal(80f, world.X, 3);
                Assert.Equal(-60f, world.Y, 3);
                Assert.Equal(640f, back.X, 3);
                Assert.Equal(0f, back.Y, 3);
            }
        }

        [Fact]
        public void PolylineOverlayIsHitOnItsSegmentsOnly()
        {
            using (var viewer = Viewer())
            {
                var overlay = new PolylineOverlay();
                overlay.Graphic.SetVertices(new[] { new PointF(100, 100), new PointF(300, 100), new PointF(300, 300) });
                overlay.Graphic.LineThickness = 2;
                overlay.InteractionController = new PolylineSelectionController(viewer);
                viewer.Overlays.Add(overlay);
                IMouseEventConsumer target = overlay;

                // Points within one pixel of the horizontal and of the vertical segment hit; (200,
                // 200) lies in the corner the two segments form but on neither, so it misses.
                Assert.True(target.HitTest(At(200, 101)));
                Assert.True(target.HitTest(At(299, 250)));
                Assert.False(target.HitTest(At(200, 200)));
            }
        }

        [Fact]
        public void SelectedDistanceLineInCalibratedUnitsMeasuresItsDisplayLength()
        {
            using (var viewer = Viewer())
            {
                var overlay = new DistanceLineOverlay();
                // In World coordinates the vertices are calibrated units from the image centre, so
                // the line spans 80 units.
                overlay.CoordinateSystem = CoordinateSystems.World;
                overlay.Graphic.SetVertices(new[] { new PointF(-40, 0), new PointF(40, 0) });
                var controller = new DistanceLineSelectionController(viewer);
                overlay.InteractionController = controller;
                viewer.Overlays.Add(overlay);

                controller.SetSelected(overlay, true);

                // 80 units at 0.5 units per pixel are 160 image pixels, 320 display pixels at zoom 2; the line adds 2
                Assert.Equal(322.0, overlay.Graphic.Length);
            }
        }

        [Fact]
        public void PolylineDrawnAgainNextFrameKeepsItsPlaceAndTheCallersVertices()
        {
            using (var viewer = Viewer())
            {
                Device device;
                Bitmap back;
                var context = Context(viewer, out device, out back);
                var vertices = new List<PointF> { new PointF(50, 50), new PointF(150, 50) };

                context.DrawPolyline(vertices, Color.Red, 2);
                device.Clear(ClearFlags.Target, Color.Black, 1, 0);
                // Drawing again after the target is cleared to black proves the second draw lands
                // at the same place as the first.
                context.DrawPolyline(vertices, Color.Red, 2);

                // zoom 2: display row 100 from 100 to 300
                Assert.Equal(Color.Red.ToArgb(), back.GetPixel(200, 100).ToArgb());
                // The caller's list must still hold image coordinates after two draws, not
                // converted display ones.
                Assert.Equal(new[] { new PointF(50, 50), new PointF(150, 50) }, vertices);
                device.Dispose();
            }
        }

        [Fact]
        public void RectangleIsFilledInsideItsBorder()
        {
            using (var viewer = Viewer())
            {
                Device device;
                Bitmap back;
                var context = Context(viewer, out device, out back);

                // Blue fills the rectangle and red draws its 2-pixel border, as the two checked
                // pixels show.
                context.DrawRectangle(new RectangleF(50, 50, 100, 50), Color.Blue, Color.Red, 2);

                // display (100, 100) to (300, 200)
                Assert.Equal(Color.Blue.ToArgb(), back.GetPixel(200, 150).ToArgb());
                // x 101 is one display pixel inside the left edge at 100, so it lies in the
                // border, not the fill.
                Assert.Equal(Color.Red.ToArgb(), back.GetPixel(101, 150).ToArgb());
                device.Dispose();
            }
        }

        [Fact]
        public void ResizePastTheLeftAndTopLimitsStopsAtThem()
        {
            using (var viewer = Viewer())
            {
                var rect = new RectangleF(-20, -10, 100, 50);

                // Only the left and top are pulled in to the image edge at 0; the right and bottom
                // stay at 80 and 40, so the size shrinks to 80 x 40.
                OverlayUtils.AdjustResizeToLimits(viewer.DisplayEngine, CoordinateSystems.Model, false, ref rect, 0);

                Assert.Equal(new RectangleF(0, 0, 80, 40), rect);
            }
        }
    }
}
