/*
 * Checks the simulated camera as the camera model, a live image viewer and the two camera settings
 * panels use it. Each test builds the camera through the plugin start-up shared with the start
 * tests. It streams live frames into a viewer for a fixed time, or until a condition holds. Panel
 * buttons are pressed by flipping their check state and invoking the protected click handler
 * through reflection. Tests that change the turret, white balance, exposure, gamma or auto
 * brightness put them back in finally blocks, so the change does not outlast the test.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using HardwareSim;
using Moq;
using VelmeTro.Framework;
using VelmeTro.SubControls;
using Xunit;
using LiveViewer = VelmeTro.Framework.LiveImageViewer.LiveImageViewer;

namespace VelmeTro.Tests
{
    /// <summary>The simulated camera as the program's camera model, live viewer and camera panel use it.</summary>
    [Collection("hardware")]
    public class Part018CameraTests
    {
        /// <summary>
        /// Reaches private fields and protected methods of the panels and controls, which the tests
        /// read and invoke by reflection.
        /// </summary>
        const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

        /// <summary>
        /// Hands back the mocked framework services so a panel can be given them; the plugin
        /// manager and owner application are not used further.
        /// </summary>
        static CameraHWModel Camera(IGUIManager gui, out IFrameworkServices framework)
        {
            PluginManager manager;
            Mock<IFrameworkServices> services;
            OwnerApplication owner;
            CameraHWModel camera = Part024StartTests.CameraPlugins(new UserManager(), gui, out manager, out services, out owner);
            framework = services.Object;
            return camera;
        }

        /// <summary>A live viewer showing the camera's live image for a while, as the Acquire page does.</summary>
        static void RunLive(CameraHWModel camera, LiveViewer viewer, int ms, Func<bool> until = null)
        {
            viewer.SetLiveSource(camera.LiveImageStream);
            camera.LiveImageStream.StartStream();
            if (until == null) Thread.Sleep(ms);
            else for (var clock = System.Diagnostics.Stopwatch.StartNew(); !until() && clock.ElapsedMilliseconds < ms; ) Thread.Sleep(50);
            // Only the stream is stopped; the viewer keeps the source until the caller passes
            // null.
            camera.LiveImageStream.StopStream();
        }

        [Fact]
        public void LiveFramesShownAndCapturesTakenAreReleased()
        {
            IFrameworkServices framework;
            CameraHWModel camera = Camera(new Mock<IGUIManager>().Object, out framework);
            using (var viewer = new LiveViewer { Size = new Size(640, 480) })
            {
                viewer.CreateControl();
                RunLive(camera, viewer, 500);
                // GetTotalMemory(true) collects first, so the baseline counts only memory still
                // referenced after the 500 ms warm-up run.
                long before = GC.GetTotalMemory(true);
                RunLive(camera, viewer, 4000);
                for (int i = 0; i < 10; i++) camera.GrabImage().Dispose();
                viewer.SetLiveSource(null);
                // a 640 x 480 colour frame is 0.9 MB: the 50 frames and captures kept would be 45 MB
                Assert.InRange(GC.GetTotalMemory(true) - before, -100000000, 10000000);
            }
        }

        [Fact]
        public void EducationalPanelsWhiteBalanceOnAClickedPointMakesTheTintedLiveImageGrey()
        {
            var viewer = new LiveViewer { Size = new Size(640, 480) };
            viewer.CreateControl();
            var imageViewer = new Mock<IImageViewer>();
            // The educational panel reaches the live viewer through the GUI manager's image
            // viewer, so the mocks chain both to this viewer.
            imageViewer.Setup(v => v.DxViewer).Returns(viewer);
            var gui = new Mock<IGUIManager>();
            gui.Setup(g => g.ImageViewer).Returns(imageViewer.Object);
            IFrameworkServices framework;
            CameraHWModel camera = Camera(gui.Object, out framework);
            var panel = new AdjustCameraSettingsEducational();
            panel.SetFramework(framework);
            panel.SetCameraHWModel(camera);
            // a fluorescence cube: the image is red
            SimWorld.Turret.Set(2);
            try
            {
                RunLive(camera, viewer, 500);
                // Arms the one-shot ROI white balance; the mouse click below then picks the viewer
                // centre (320, 240) as the point to balance on.
                Click((Control)typeof(AdjustCameraSettingsEducational).GetField("oneShotRoiWhiteBalanceButton", Any).GetValue(panel));
                typeof(Control).GetMethod("OnMouseClick", Any).Invoke(viewer, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 320, 240, 0) });

                // Sums R, G and B over the 80 x 80 block around the centre (x 280 to 359, y 200 to
                // 279); GetPixelColor takes the row first.
                double[] mean = new double[3];
                using (Leadtools.RasterImage image = camera.GrabImage())
                    for (int y = 200; y < 280; y++)
                        for (int x = 280; x < 360; x++)
                        {
                            Leadtools.RasterColor c = image.GetPixelColor(y, x);
                            mean[0] += c.R; mean[1] += c.G; mean[2] += c.B;
                        }
                // Only ratios are compared, so the sums need no division by the 6400 pixels; each
                // channel must be within 10 % of blue.
                Assert.InRange(mean[0] / mean[2], 0.9, 1.1);
                Assert.InRange(mean[1] / mean[2], 0.9, 1.1);
            }
            finally
            {
                // Turret position 1 and the reset white balance are restored even when an
                // assertion fails; the viewer is disposed here because it is not in a using block.
                SimWorld.Turret.Set(1);
                camera.ResetWhiteBalance();
                viewer.Dispose();
            }
        }

        static void Click(Control button)
        {
            ((ToolBarBtn)button).CheckState = !((ToolBarBtn)button).CheckState;
            typeof(Control).GetMethod("OnClick", Any).Invoke(button, new object[] { EventArgs.Empty });
        }

        [Fact]
        public void CameraPanelWithItsToolbarHiddenTakesNoButton()
        {
            IFrameworkServices framework;
            CameraHWModel camera = Camera(new Mock<IGUIManager>().Object, out framework);
            // with the toolbar hidden none is built, and a button has nowhere to go
            var panel = new AdjustCameraSettings { ShowToolbar = false };
            panel.SetCameraHWModel(camera);
            panel.AddToolbarButton(new ToolBarBtn());
            // The private toolbar field stays null, so adding a button neither built a toolbar nor
            // failed.
            Assert.Null(typeof(AdjustCameraSettings).GetField("adjustCameraToolbar", Any).GetValue(panel));
        }

        [Fact]
        public void EducationalPanelsAutoBrightnessBrightensADarkLiveImageAndItsButtonsSetTheModes()
        {
            IFrameworkServices framework;
            CameraHWModel camera = Camera(new Mock<IGUIManager>().Object, out framework);
            var panel = new AdjustCameraSettingsEducational();
            panel.SetFramework(framework);
            panel.SetCameraHWModel(camera);
            // Reads a private button field of the educational panel by name.
            Func<string, Control> button = name => (Control)typeof(AdjustCameraSettingsEducational).GetField(name, Any).GetValue(panel);
            var toolbar = (VelmeTro.GUI.RALVONOToolBar)typeof(AdjustCameraSettings).GetField("adjustCameraToolbar", Any).GetValue(panel);
            foreach (string name in new[] { "manualControlBtn", "autoExpBtn", "defIncidentLightBtn", "defTransmittedLightBtn" })
                Assert.Contains(button(name), toolbar.Buttons.Cast<Control>());
            try
            {
                // 1 ms: a dark image; Auto brings the exposure up toward the brightness level
                camera.ExposureTracker.Index = 0;
                Click(button("autoExpBtn"));
                Assert.True(camera.AutoBrightnessEnabled);
                using (var viewer = new LiveViewer { Size = new Size(640, 480) })
                {
                    viewer.CreateControl();
                    // Stops as soon as the exposure index reaches 3, so the run lasts only as long
                    // as auto brightness needs, up to 30 s.
                    RunLive(camera, viewer, 30000, () => camera.ExposureTracker.Index >= 3);
                    viewer.SetLiveSource(null);
                }
                // The upper bound of 10 checks that auto brightness did not push the exposure past
                // the range expected for this scene.
                Assert.InRange(camera.ExposureTracker.Index, 3, 10);

                // Manual: auto off, the exposure slider back
                Click(button("manualControlBtn"));
                Assert.False(camera.AutoBrightnessEnabled);
                // Manual mode points the panel's exposure slider back at the camera's own exposure
                // tracker.
                Assert.Same(camera.ExposureTracker, ((VelmeTro.GUI.CameraExposureTracker)typeof(AdjustCameraSettings).GetField("exposure", Any).GetValue(panel)).Target);

                // the default lights: auto on at their brightness levels (60 and 70 %), gamma a level above and below 1.00
                // (at 0.10 the image was near black and auto brightness drove it white)
                Click(button("defIncidentLightBtn"));
                Assert.True(camera.AutoBrightnessEnabled);
                Assert.Equal(60, camera.BrightnessLevel);
                Assert.InRange(camera.GammaLevel, 1.01, 2);
                Click(button("defTransmittedLightBtn"));
                Assert.Equal(70, camera.BrightnessLevel);
                Assert.InRange(camera.GammaLevel, 0.5, 0.99);
            }
            finally
            {
                // Restores auto brightness, exposure and gamma so later tests in the collection
                // start from the defaults.
                camera.AutoBrightnessEnabled = false;
                camera.ExposureTracker.SetToDefault();
                camera.GammaTracker.SetToDefault();
            }
        }
    }
}
