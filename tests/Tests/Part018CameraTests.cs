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
        const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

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
        static void RunLive(CameraHWModel camera, LiveViewer viewer, int ms)
        {
            viewer.SetLiveSource(camera.LiveImageStream);
            camera.LiveImageStream.StartStream();
            Thread.Sleep(ms);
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
                long before = GC.GetTotalMemory(true);
                RunLive(camera, viewer, 4000);
                for (int i = 0; i < 10; i++) camera.GrabImage().Dispose();
                viewer.SetLiveSource(null);
                // a 640 x 480 colour frame is 0.9 MB: the 50 frames and captures kept would be 45 MB
                Assert.InRange(GC.GetTotalMemory(true) - before, -100000000, 10000000);
            }
        }
    }
}
