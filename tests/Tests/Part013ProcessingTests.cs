/*
 * Drives the Processing step's controls and the annotation module through their private members.
 * Two reflection helpers do this: one reads a field or property and the other invokes a method by
 * name. Each test builds a framework from Moq mocks or from the shared camera plugin setup and
 * feeds in a small RasterImage. It then triggers the handlers that a click, drag or key would
 * reach, and pumps the message loop while timers settle. Finally it checks the processed image,
 * the panel layout or the line count. Main forms get a window handle early so that work run on
 * their thread has a window.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AxLTRASTERVIEWLib;
using Leadtools;
using Moq;
using VelmeTro.Framework;
using Xunit;

namespace VelmeTro.Tests
{
    /// <summary>
    /// Being in the xUnit "hardware" collection keeps these tests from running in parallel with
    /// other tests of that collection.
    /// </summary>
    [Collection("hardware")]
    public class Part013ProcessingTests
    {
        /// <summary>
        /// Finds members whatever their access, but only instance ones, so Get and Call never reach
        /// static members.
        /// </summary>
        const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

        /// <summary>
        /// Looks for a field of that name first and falls back to a property, so a name that is
        /// neither makes GetProperty return null and the call throw.
        /// </summary>
        static object Get(object o, string name)
        {
            FieldInfo f = o.GetType().GetField(name, Any);
            return f != null ? f.GetValue(o) : o.GetType().GetProperty(name, Any).GetValue(o, null);
        }

        /// <summary>
        /// The name must belong to exactly one method of the runtime type, since GetMethod throws
        /// on overloads; the return value comes back boxed.
        /// </summary>
        static object Call(object o, string name, params object[] args) { return o.GetType().GetMethod(name, Any).Invoke(o, args); }

        /// <summary>The LAS EZ processing control (the educational one, with Invert and Grey) over a framework whose main form is a plain form.</summary>
        static LASProcessingCtrl EducationalProcessing()
        {
            // DefaultValue.Mock makes each unset member return a further mock, so GUIManager is a
            // mock whose GetMainForm can be set up through the chained expression below.
            var framework = new Mock<IFrameworkServices> { DefaultValue = DefaultValue.Mock };
            framework.Setup(f => f.GUIManager.GetMainForm()).Returns(new Form());
            // The educational control is created by type name from the assembly of
            // LASProcessingCtrl, with the mocked services as its single constructor argument; the
            // cast holds only if that type derives from LASProcessingCtrl.
            return (LASProcessingCtrl)Activator.CreateInstance(typeof(LASProcessingCtrl).Assembly.GetType("VelmeTro.Framework.LASProcessingCtrlEducational"), framework.Object);
        }

        [Fact]
        public void GreyKeepsEachPixelsIntensity()
        {
            LASProcessingCtrl ctrl = EducationalProcessing();
            using (var bmp = new Bitmap(2, 1, PixelFormat.Format24bppRgb))
            {
                // A 2x1 image of one mixed colour and yellow; the expected greys below equal the
                // plain channel mean, (202+0+54)/3 = 85 and (255+255+0)/3 = 170.
                bmp.SetPixel(0, 0, Color.FromArgb(202, 0, 54));
                bmp.SetPixel(1, 0, Color.Yellow);
                ctrl.OriginalImage = new RasterImage(bmp);
            }
            // Calls the private click handler directly, with the control as sender.
            Call(ctrl, "convertToMonoBtn_Click", ctrl, EventArgs.Empty);
            System.Threading.Thread.Sleep(1000); // the colour sliders apply after a one-shot timer

            // Processed hands back an image the test owns and disposes; it is read back through a
            // GDI+ bitmap to compare ARGB values.
            using (RasterImage grey = ctrl.Processed)
            using (var bmp = (Bitmap)grey.ConvertToGdiPlusImage())
            {
                Assert.Equal(Color.FromArgb(85, 85, 85).ToArgb(), bmp.GetPixel(0, 0).ToArgb());
                Assert.Equal(Color.FromArgb(170, 170, 170).ToArgb(), bmp.GetPixel(1, 0).ToArgb());
            }
        }

        [Fact]
        public void ACropStaysWhenTheBrightnessIsChangedAfterIt()
        {
            // The Processing step over the image viewer's still viewer, on a main form with a window (the sliders apply on its thread).
            PluginManager manager;
            Mock<IFrameworkServices> services;
            OwnerApplication owner;
            var gui = new Mock<IGUIManager> { DefaultValue = DefaultValue.Mock };
            var main = new Form();
            // Reading Handle creates the form's window now, on this thread.
            IntPtr window = main.Handle;
            gui.Setup(g => g.GetMainForm()).Returns(main);
            // Fills the manager, services and owner from the shared camera plugin setup, with the
            // mocked GUI manager in it.
            Part024StartTests.CameraPlugins(new UserManager(), gui.Object, out manager, out services, out owner);
            var view = (ImageViewerView)manager.CreatePlugin("ImageViewerView", owner);
            var viewer = (LASImageViewerControl)Get(view, "theViewerControl");
            // From here the GUI manager hands out the real viewer of the created view, whose
            // rubber band the crop uses.
            gui.Setup(g => g.ImageViewer).Returns(viewer);
            viewer.State = ImageViewerState.Still;
            var ctrl = new LASProcessingCtrl(services.Object);
            ctrl.OriginalImage = new RasterImage(new Bitmap(40, 30, PixelFormat.Format24bppRgb));
            var brightness = (VelmeTro.GUI.RALVONOTrackBar)Get(ctrl, "brightness");
            // Moves the brightness slider, then pumps messages every 10 ms until the private
            // intermediate field refers to another object or 5 seconds pass; the check compares
            // references, not pixels.
            Action<int> brighten = value =>
            {
                object before = Get(ctrl, "intermediate");
                brightness.Value = value;
                for (DateTime end = DateTime.Now.AddSeconds(5); Get(ctrl, "intermediate") == before && DateTime.Now < end; System.Threading.Thread.Sleep(10)) Application.DoEvents();
            };
            try
            {
                // Brighter, then a crop of the rubber band, then brighter again.
                brighten(20);
                Call(ctrl, "startCrop_Click", ctrl, EventArgs.Empty);
                // A 200 by 100 rubber band whose corner is 50 pixels inside the top-left of the
                // image as drawn.
                viewer.RubberBandSize = new RectangleF(viewer.LeadViewer.DstLeft + 50, viewer.LeadViewer.DstTop + 50, 200, 100);
                // Taken before the crop is finished: the band in image pixels, which the final
                // result must still match.
                Rectangle crop = viewer.ScaledRubberBandSize;
                Call(ctrl, "finishCrop_Click", ctrl, EventArgs.Empty);
                // The second brightness change runs the processing again after the crop, which is
                // the case under test.
                brighten(40);

                using (RasterImage result = ctrl.Processed)
                    Assert.Equal(crop.Size, new Size(result.Width, result.Height));
            }
            finally
            {
                // The control goes first, then the view's plugin, then the form that owns the
                // window.
                ctrl.Dispose();
                manager.DestroyPlugin(view);
                main.Dispose();
            }
        }

        [Fact]
        public void TheProcessingPanelsHoldTheirControlsAtTheTabsWidth()
        {
            // The Processing step's tab page is 288 pixels wide (1280 x 1024 screen); its layout gives each panel that width.
            LASProcessingCtrl ctrl = EducationalProcessing();
            // Sets the width, then has the page's private layout object place its panels again at
            // that width.
            ctrl.TabPage.Width = 288;
            Call(Get(ctrl.TabPage, "tabPageLayout"), "RefreshPositioning");
            // Convert to colour is hidden in LAS EZ.
            foreach (Control panel in ctrl.TabPage.Controls)
            {
                // Every control on the tab page is taken as a panel and must span the full 288.
                Assert.Equal(288, panel.Width);
                // Unnamed controls and convertToColour are not checked; every other child must end
                // at least 6 pixels inside the panel's right edge, and a failure names the panel,
                // the control and where it ends.
                foreach (Control c in panel.Controls.Cast<Control>().Where(c => c.Name != "" && c.Name != "convertToColour")) Assert.True(c.Right <= panel.Width - 6, panel.Text + ": " + c.Name + " ends at " + c.Right);
            }
        }

        [Fact]
        public void PastingLinesKeepsAtMostFive()
        {
            // A still image in the LEAD viewer, the Annotation tab shown and "Show lines" ticked (the mode draws lines).
            var viewer = new AxLEADRasterView { Size = new Size(640, 480) };
            var mainForm = new Form();
            mainForm.Controls.Add(viewer);
            // The raster view is sized and parented first, so CreateControl can create its ActiveX
            // control before an image is set.
            viewer.CreateControl();
            // Hands the viewer a blank 640x480 image as a DIB pointer converted to int.
            viewer.Raster.SetDIB(new RasterImage(new Bitmap(640, 480)).ToDib(RasterConvertToDibType.BitmapInfoHeader).ToInt32());
            var imageViewer = new Mock<IImageViewer>();
            imageViewer.Setup(v => v.LeadViewer).Returns(viewer);
            // The mocked viewer serves the real LEAD view, a fresh overlay viewer and an empty
            // gallery mock, and reports the still-image state.
            imageViewer.Setup(v => v.DxViewer).Returns(new VelmeTro.Framework.DisplayEngine.ImageOverlayViewer());
            imageViewer.Setup(v => v.ImageGallery).Returns(new Mock<IImageGallery>().Object);
            imageViewer.Setup(v => v.State).Returns(ImageViewerState.StillImage);
            var gui = new Mock<IGUIManager> { DefaultValue = DefaultValue.Mock };
            gui.Setup(g => g.ImageViewer).Returns(imageViewer.Object);
            gui.Setup(g => g.GetMainForm()).Returns(mainForm);
            PluginManager manager;
            Mock<IFrameworkServices> services;
            OwnerApplication owner;
            Part024StartTests.CameraPlugins(new UserManager(), gui.Object, out manager, out services, out owner);
            var module = (AnnotationModule)manager.CreatePlugin("AnnotationModule", owner);
            // The module's creation time, from which the wait at the end is measured.
            DateTime created = DateTime.Now;
            module.Activate();
            object view = Get(module, "ProcessView");
            // Runs the tab-activation handler directly, with a null sender.
            Call(view, "annotationTabPageProvider_OnTabPageActivated", null, EventArgs.Empty);
            ((CheckBox)Get(Get(view, "_annotationControl"), "LineShowCheckBox")).Checked = true;

            // Four lines drawn with the mouse, two of them selected (as by clicks in Edit mode), Ctrl+C and Ctrl+V on the viewer.
            MethodInfo down = typeof(Control).GetMethod("OnMouseDown", Any), up = typeof(Control).GetMethod("OnMouseUp", Any);
            // Control's protected input handlers are invoked on the viewer, so its event
            // subscribers receive the mouse and keys without a real device.
            MethodInfo move = typeof(Control).GetMethod("OnMouseMove", Any), key = typeof(Control).GetMethod("OnKeyDown", Any);
            // Draws four horizontal drags from x 50 to 300, at y 100, 200, 300 and 400; the move
            // in between carries the left button with zero clicks.
            for (int y = 100; y <= 400; y += 100)
            {
                down.Invoke(viewer, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 50, y, 0) });
                move.Invoke(viewer, new object[] { new MouseEventArgs(MouseButtons.Left, 0, 300, y, 0) });
                up.Invoke(viewer, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 300, y, 0) });
            }
            object annotations = Get(module, "_annotationManager");
            var container = (LTANNLib.LEADRasterAnnotationClass)Get(annotations, "AnnotationContainer");
            // The four drags must have made exactly four user lines.
            int[] lines = (int[])Call(annotations, "GetAllUserLines", false);
            Assert.Equal(4, lines.Length);
            // With the first two lines selected, the paste would bring the count to six, one over
            // the five checked below.
            container.AnnSetSelected(lines[0], true, false);
            container.AnnSetSelected(lines[1], true, false);
            key.Invoke(viewer, new object[] { new KeyEventArgs(Keys.Control | Keys.C) });
            key.Invoke(viewer, new object[] { new KeyEventArgs(Keys.Control | Keys.V) });

            // Five lines stay, and the viewer's mouse is taken (a click shows the limit message).
            Assert.Equal(5, Call(annotations, "GetLineAnnotationCount"));
            // Besides the count staying at five, the module's private interceptor must be enabled
            // once the limit is reached.
            Assert.True((bool)Get(Get(module, "_mouseEventInterceptor"), "Enabled"));
            // The panel's text boxes submit once 2 s after they are made (RALVONOTextBox.AutoSubmit): a user closes later.
            for (DateTime until = created.AddSeconds(2.5); DateTime.Now < until; System.Threading.Thread.Sleep(20)) Application.DoEvents();
            // Destroy comes only after the text boxes have submitted; then the form holding the
            // viewer goes.
            module.Destroy();
            mainForm.Dispose();
        }
    }
}
