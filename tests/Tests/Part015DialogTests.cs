/*
 * Drives the Acquire step's configuration, shading, autofocus and stage panels as a user would,
 * over simulated hardware. A drop-down choice can open a dialog modally, so a WinForms timer is
 * scheduled before the choice. Each tick finds the dialog by type name and runs the next queued
 * step on it, from inside the dialog's own message loop. Combo choices go through the commit
 * method, and nested GetChildAtPoint hit tests confirm that the autofocus controls are reachable
 * where they are drawn.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Moq;
using VelmeTro.Framework;
using VelmeTro.Framework.AutoFocusing;
using VelmeTro.GUI;
using VelmeTro.SubControls;
using HardwareSim;
using Xunit;

namespace VelmeTro.Tests
{
    /// <summary>The Acquire step's camera, shading, autofocus and stage panels and the dialogs they open.</summary>
    [Collection("hardware")]
    public class Part015DialogTests
    {
        const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
        /// <summary>
        /// xUnit creates a new instance for each test, so each test gets its own user manager for
        /// the camera plugins.
        /// </summary>
        readonly UserManager users = new UserManager();

        /// <summary>Runs the steps, one a tick, on the dialog of the type named once it shows; stops when it has closed.</summary>
        static void OnDialog(string type, params Action<Form>[] steps)
        {
            // A WinForms timer ticks on the UI thread, also while a modal dialog's message loop
            // runs.
            var timer = new System.Windows.Forms.Timer { Interval = 150 };
            int step = 0;
            timer.Tick += delegate
            {
                Form form = null;
                // Keeps the last visible open form of that type name; if the open-form list
                // changes during the loop, the tick is skipped and the next one tries again.
                try { foreach (Form f in Application.OpenForms) if (f.GetType().Name == type && f.Visible) form = f; }
                catch (InvalidOperationException) { return; }
                // Stops once the dialog is gone after at least one step ran, or once every step
                // has run; with no dialog yet and no step taken it keeps waiting, and otherwise it
                // runs the next step.
                if (form == null ? step > 0 : step == steps.Length) timer.Dispose();
                else if (form != null) steps[step++](form);
            };
            timer.Start();
        }

        /// <summary>A string of the Acquire view's resources, as the panels show it.</summary>
        static string S(string name)
        {
            Type strings = typeof(CameraSetupCtrl).Assembly.GetType("VelmeTro.Framework.Resources.AcquireViewStrings");
            // Reads the static non-public resource property; the text is then used as the item to
            // pick, so it must equal the drop-down entry.
            return (string)strings.GetProperty(name, BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
        }

        static Action<Form> Click(string button)
        {
            // Finds the first button of that name anywhere under the form and clicks it.
            return form => ((Button)form.Controls.Find(button, true)[0]).PerformClick();
        }

        static Action<Form> Enter(string box, string text)
        {
            // Sets the text of the first control of that name anywhere under the form.
            return form => form.Controls.Find(box, true)[0].Text = text;
        }

        /// <summary>Picks the entry in the drop-down as the user does.</summary>
        static void Choose(RALVONOComboBox box, object item)
        {
            // IndexOf gives -1 for an item the list lacks; the private commit method is then
            // called as a user's pick would raise it.
            box.SelectedIndex = box.Items.IndexOf(item);
            typeof(RALVONOComboBox).GetMethod("FireSelectionChangeCommitted", Any).Invoke(box, null);
        }

        /// <summary>The camera panel and the shading control as LAS EZ sets them up, over the simulated camera.</summary>
        CameraHWModel CameraPanels(out RALVONOComboBox configurations, out RALVONOComboBox shading)
        {
            var mainForm = new Form();
            // Creates the main form's window on this thread.
            IntPtr handle = mainForm.Handle;
            var gui = new Mock<IGUIManager>();
            gui.Setup(g => g.GetMainForm()).Returns(mainForm);
            PluginManager manager;
            Mock<IFrameworkServices> services;
            OwnerApplication owner;
            CameraHWModel camera = Part024StartTests.CameraPlugins(users, gui.Object, out manager, out services, out owner);
            var setup = new CameraSetupCtrl();
            // The camera panel is set up with the services and camera from the shared plugin
            // setup.
            setup.Setup(services.Object, camera);
            configurations = (RALVONOComboBox)typeof(CameraSetupCtrl).GetField("Configurations", Any).GetValue(setup);
            var shadingCtrl = new ShadingCorrectionCtrl();
            // Camera and framework are given before SetupShadingCorrection fills the control.
            shadingCtrl.SetCamera(camera);
            shadingCtrl.SetFramework(services.Object);
            shadingCtrl.SetupShadingCorrection();
            shading = (RALVONOComboBox)typeof(ShadingCorrectionCtrl).GetField("_shadingReferenceComboBox", Any).GetValue(shadingCtrl);
            return camera;
        }

        [Fact]
        public void SaveCurrentAndCreateOfferNoOkBeforeANameIsTyped()
        {
            RALVONOComboBox configurations, shading;
            CameraPanels(out configurations, out shading);
            // Both flags start true, so false results can only come from the dialogs' OK buttons.
            bool saveOk = true, createOk = true;

            // Each handler is scheduled before the choice that opens its dialog; it records
            // whether OK is enabled and then cancels.
            OnDialog("SaveConfig", form => { saveOk = form.Controls.Find("okBtn", true)[0].Enabled; Click("cancelBtn")(form); });
            Choose(configurations, S("SaveCurrent"));
            OnDialog("CreateShadingReferenceDlg", form => { createOk = form.Controls.Find("OKButton", true)[0].Enabled; Click("cancelBtn")(form); });
            Choose(shading, S("CreateShading"));

            Assert.False(saveOk);
            Assert.False(createOk);
        }

        [Fact]
        public void DeleteCurrentDeletesTheConfigurationChosen()
        {
            RALVONOComboBox configurations, shading;
            CameraHWModel camera = CameraPanels(out configurations, out shading);
            foreach (string name in new[] { "cfgA", "cfgB" })
            {
                // from "Last Used", save the current settings under the name
                Choose(configurations, configurations.Items[0]);
                // The name is typed on one tick and OK clicked on the next.
                OnDialog("SaveConfig", Enter("configName", name), Click("okBtn"));
                Choose(configurations, S("SaveCurrent"));
            }
            // After both saves, the name shown is the last one saved.
            Assert.Equal("cfgB", configurations.Text);

            string asked = null;
            // Keeps the question's text and answers Yes.
            OnDialog("RALVONOMessageBox", form => { asked = FindText(form); form.DialogResult = DialogResult.Yes; });
            Choose(configurations, S("DeleteCurrent"));

            // The question quotes the configuration shown, cfgB, and only that one leaves the
            // user's files.
            Assert.Contains("'cfgB'", asked);
            Assert.Contains("cfgA", camera.CurrentUserConfigFiles);
            Assert.DoesNotContain("cfgB", camera.CurrentUserConfigFiles);
        }

        /// <summary>The message box's question: the text that names a configuration.</summary>
        static string FindText(Control parent)
        {
            // Depth-first: a control's own text is checked before its children, and null comes
            // back if no text under parent contains "cfg".
            foreach (Control c in parent.Controls)
            {
                if (c.Text.Contains("cfg")) return c.Text;
                string inner = FindText(c);
                if (inner != null) return inner;
            }
            return null;
        }

        /// <summary>The deepest control under the point (screen coordinates), as a mouse click there finds it.</summary>
        static Control ControlAt(Control parent, Point screen)
        {
            // Converts the screen point into each parent's client coordinates and descends until
            // no child lies there, returning the innermost control.
            Control child = parent.GetChildAtPoint(parent.PointToClient(screen));
            return child == null ? parent : ControlAt(child, screen);
        }

        [Fact]
        public void GlobalSearchPickedOnTheAutofocusPageBringsTheStandToTheSharpPlane()
        {
            var mainForm = new Form { Size = new Size(400, 600) };
            var tabs = new TabControl { Dock = DockStyle.Fill };
            mainForm.Controls.Add(tabs);
            var gui = new Mock<IGUIManager>();
            gui.Setup(g => g.GetMainForm()).Returns(mainForm);
            var viewer = new Mock<IImageViewer>();
            viewer.SetupProperty(v => v.State);
            gui.Setup(g => g.ImageViewer).Returns(viewer.Object);
            // the Autofocus page and its panels go into the main form as the framework places them
            gui.Setup(g => g.AddTabPage(It.IsAny<WorkflowTopic>(), It.IsAny<RALVONOTabPageImaging>()))
               .Callback((WorkflowTopic t, RALVONOTabPageImaging page) => tabs.TabPages.Add(page));
            // Each collapsible panel goes into the first tab page at the position passed with it.
            gui.Setup(g => g.AddCollapsiblePanel(It.IsAny<WorkflowTopic>(), It.IsAny<string>(), It.IsAny<RALVONOControlPanel>(), It.IsAny<int>()))
               .Callback((WorkflowTopic t, string title, RALVONOControlPanel panel, int at) => ((RALVONOTabPageImaging)tabs.TabPages[0]).AddCollapsiblePanel(panel, at));
            // Showing the form gives the controls real positions and screen coordinates for the
            // hit tests below.
            mainForm.Show();
            var manager = Part015MicTests.StandPlugins(gui.Object);

            var module = (AutoFocusMod)manager.CreatePlugin("AutoFocusMod", new OwnerApplication(1, "AutofocusTest"));
            try
            {
                Application.DoEvents();
                // The stand starts 1500 below 25000, the centre of the range accepted afterwards.
                SimWorld.Z.Set(25000 - 1500);
                // the user clicks "Global search" where it shows on the page, then Start
                var global = (RadioButton)mainForm.Controls.Find("m_global", true)[0];
                // A hit test at the radio button's centre must land on the radio button itself.
                Control clicked = ControlAt(mainForm, global.PointToScreen(new Point(global.Width / 2, global.Height / 2)));
                Assert.Same(global, clicked);
                global.PerformClick();
                Assert.True(global.Checked);
                var start = (Button)mainForm.Controls.Find("m_start", true)[0];
                // The same check for Start before it is clicked.
                Assert.Same(start, ControlAt(mainForm, start.PointToScreen(new Point(start.Width / 2, start.Height / 2))));
                start.PerformClick();
                Assert.InRange(SimWorld.Z.Value, 24900, 25100);
            }
            finally
            {
                manager.DestroyPlugin(module);
                mainForm.Dispose();
            }
        }

        [Fact]
        public void StagePanelShowsStopOnlyWhileTheStageMoves()
        {
            var mainForm = new Form { Size = new Size(400, 400) };
            IntPtr handle = mainForm.Handle;
            var gui = new Mock<IGUIManager>();
            gui.Setup(g => g.GetMainForm()).Returns(mainForm);
            var manager = Part015MicTests.StandPlugins(gui.Object);
            var module = (MicControlModule)manager.CreatePlugin("MicControlModule", new OwnerApplication(1, "MicTest"));
            RALVONOControlPanel panel = module.StagePositionPanel;
            mainForm.Controls.Add(panel);
            mainForm.Show();
            try
            {
                // Stop is looked up anywhere in the panel and must be hidden while the stage is at
                // rest.
                var stop = panel.Controls.Find("btnStop", true)[0];
                Assert.False(stop.Visible);
                // a long move: Stop shows while the stage runs and goes once it has stopped
                Part015MicTests.Type(panel, "txtXPosition", SimWorld.X.Value > 50000 ? "0" : "100");
                Assert.True(stop.Visible);
                // The wait must report that Stop went hidden once the stage stopped.
                Assert.True(Part015MicTests.WaitFor(() => !stop.Visible));
            }
            finally
            {
                // The module's plugin is destroyed before the form holding its panel.
                manager.DestroyPlugin(module);
                mainForm.Dispose();
            }
        }
    }
}
