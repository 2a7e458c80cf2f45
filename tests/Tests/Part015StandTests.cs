using System;
using System.Reflection;
using System.Windows.Forms;
using Moq;
using VelmeTro.Framework;
using VelmeTro.GUI;
using HardwareSim;
using Xunit;

namespace VelmeTro.Tests
{
    [Collection("hardware")]
    public class Part015StandTests
    {
        const BindingFlags Any = BindingFlags.NonPublic | BindingFlags.Instance;

        /// <summary>The microscope control created by the plug-in manager, its stage panel handed out (which joins the hardware).</summary>
        static void WithMicControl(Action<MicControlModule, RALVONOControlPanel> job)
        {
            var mainForm = new Form();
            IntPtr handle = mainForm.Handle;
            var gui = new Mock<IGUIManager>();
            gui.Setup(g => g.GetMainForm()).Returns(mainForm);
            var manager = Part015MicTests.StandPlugins(gui.Object);
            var module = (MicControlModule)manager.CreatePlugin("MicControlModule", new OwnerApplication(1, "StandTest"));
            try { job(module, module.StagePositionPanel); }
            finally
            {
                manager.DestroyPlugin(module);
                mainForm.Dispose();
            }
        }

        [Fact]
        public void ObjectivesOfTheNosepieceHaveTheirMagnifications()
        {
            WithMicControl((module, panel) =>
            {
                var turret = (VelmeTro.Framework.MicControl.ObjectiveTurret)typeof(MicControlModule).GetField("turret", Any).GetValue(module);
                Assert.Equal(10, turret[3].Magnification);
                Assert.Equal(20, turret[4].Magnification);
                Assert.StartsWith("10x/", turret[3].Description);
            });
        }
    }
}
