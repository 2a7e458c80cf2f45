using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Moq;
using VelmeTro.Framework;
using VelmeTro.GUI;
using HardwareSim;
using Xunit;

namespace VelmeTro.Tests
{
    [Collection("hardware")]
    public class Part015MicTests
    {
        const BindingFlags Any = BindingFlags.NonPublic | BindingFlags.Instance;

        /// <summary>Types the text into the panel's box and leaves it, as the user does.</summary>
        internal static void Type(Control panel, string box, string text)
        {
            var input = (TextBox)panel.Controls.Find(box, true)[0];
            input.Text = text;
            typeof(Control).GetMethod("OnKeyPress", Any).Invoke(input, new object[] { new KeyPressEventArgs(text[0]) });
            typeof(Control).GetMethod("OnValidated", Any).Invoke(input, new object[] { EventArgs.Empty });
        }

        internal static bool WaitFor(Func<bool> done)
        {
            for (int i = 0; i < 500 && !done(); i++) { Application.DoEvents(); Thread.Sleep(10); }
            return done();
        }

        /// <summary>
        /// A plug-in manager holding the library's plug-ins in a framework with the given GUI, whose preferences answer
        /// their defaults and whose common data folder holds the simulated stand's ahmconfig.xml (beside the library).
        /// </summary>
        internal static PluginManager StandPlugins(IGUIManager gui)
        {
            var manager = new PluginManager();
            var services = new Mock<IFrameworkServices>();
            services.Setup(s => s.PluginManager).Returns(manager);
            services.Setup(s => s.GUIManager).Returns(gui);
            var users = new Mock<IUserManager>();
            users.Setup(u => u.GetUserPreference(It.IsAny<string>(), It.IsAny<object>(), It.IsAny<string>())).Returns((string n, object value, string p) => value);
            services.Setup(s => s.UserManager).Returns(users.Object);
            services.Setup(s => s.CommonAppDataPath).Returns(Path.GetDirectoryName(typeof(HWModelWrp).Assembly.Location));
            typeof(PluginManager).GetField("framework", Any).SetValue(manager, services.Object);
            typeof(PluginManager).GetMethod("AddNewPlugin", Any).Invoke(manager, new object[] { typeof(BasePlugin).Assembly.Location });
            return manager;
        }

        [Fact]
        public void MicroscopePanelMovesTheStageAndTheFocusAndShowsWhereTheyStop()
        {
            var mainForm = new Form();
            IntPtr handle = mainForm.Handle;
            var gui = new Mock<IGUIManager>();
            gui.Setup(g => g.GetMainForm()).Returns(mainForm);
            var manager = StandPlugins(gui.Object);

            var module = (MicControlModule)manager.CreatePlugin("MicControlModule", new OwnerApplication(1, "MicTest"));
            RALVONOControlPanel panel = module.StagePositionPanel;
            try
            {
                var z = (TextBox)panel.Controls.Find("txtZPosition", true)[0];
                var focus = (VelmeTro.Framework.MicControl.Focus)typeof(MicControlModule).GetField("focus", Any).GetValue(module);
                // millimetres typed for the stage (the simulated one counts microns); the focus in the unit shown beside it
                Type(panel, "txtXPosition", "20");
                Assert.True(WaitFor(() => SimWorld.X.Value == 20000), "X " + SimWorld.X.Value);
                Type(panel, "txtZPosition", panel.Controls.Find("zLabel", true)[0].Text == "mm" ? "0.1" : "100");
                Assert.True(WaitFor(() => Math.Abs(focus.Position - 100) < 0.5 && z.Text == "100" && !z.ReadOnly), focus.Position + " " + z.Text);
                // a focus target outside the drive's range is refused and the box shows where it is
                Type(panel, "txtZPosition", "90000");
                Assert.True(WaitFor(() => z.Text == "100"), z.Text);
                Assert.Equal(100, focus.Position, 0);
            }
            finally
            {
                manager.DestroyPlugin(module);
                mainForm.Dispose();
            }
        }
    }
}
