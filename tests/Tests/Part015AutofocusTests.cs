/*
 * Runs the autofocus module over the simulated stand with a mocked GUI and viewer. It picks the
 * global search in the setup panel and starts it through the button's protected click handler. Z
 * starts at 10000 and must end within 100 of 25000, with the viewer put back to live.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using Moq;
using VelmeTro.Framework;
using VelmeTro.Framework.AutoFocusing;
using VelmeTro.GUI;
using HardwareSim;
using Xunit;

namespace VelmeTro.Tests
{
    [Collection("hardware")]
    public class Part015AutofocusTests
    {
        const BindingFlags Any = BindingFlags.NonPublic | BindingFlags.Instance;

        [Fact]
        public void StartWithGlobalSearchBringsTheStandToTheSharpPlane()
        {
            var mainForm = new Form();
            // Creating the handle gives the main form a window on this thread.
            IntPtr handle = mainForm.Handle;
            var gui = new Mock<IGUIManager>();
            gui.Setup(g => g.GetMainForm()).Returns(mainForm);
            var viewer = new Mock<IImageViewer>();
            // SetupProperty makes State keep whatever the module assigns, so the last assertion
            // reads it back.
            viewer.SetupProperty(v => v.State);
            gui.Setup(g => g.ImageViewer).Returns(viewer.Object);
            var manager = Part015MicTests.StandPlugins(gui.Object);

            var module = (AutoFocusMod)manager.CreatePlugin("AutoFocusMod", new OwnerApplication(1, "AutofocusTest"));
            // The module's private view gives access to the setup panel and the Start button.
            var view = (AutoFocusView)typeof(AutoFocusMod).GetField("m_view", Any).GetValue(module);
            try
            {
                SimWorld.Z.Set(10000);
                // the user picks the global search in the method's panel and presses Start
                var setup = (HWFocusControl)view.GetControl(typeof(HWFocusControl));
                ((RadioButton)setup.Controls.Find("m_global", true)[0]).Checked = true;
                var start = (Button)view.AutoFocusHost.Controls.Find("m_start", true)[0];
                Assert.True(start.Enabled);
                // The assertions right after rely on the search having finished within this call.
                typeof(Control).GetMethod("OnClick", Any).Invoke(start, new object[] { EventArgs.Empty });
                Assert.InRange(SimWorld.Z.Value, 24900, 25100);
                // focusing done, the viewer goes back to the live image
                Assert.Equal(ImageViewerState.Live, viewer.Object.State);
            }
            finally
            {
                manager.DestroyPlugin(module);
                mainForm.Dispose();
            }
        }
    }
}
