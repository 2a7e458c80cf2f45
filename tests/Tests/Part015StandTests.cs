/*
 * Tests of the microscope control module on the simulated stand. WithMicControl builds a main
 * form, a mocked GUI manager that returns it, and the module through the plug-in manager of
 * Part015MicTests. It hands the module and its stage panel to the test body, then always destroys
 * the plug-in and disposes the form. Tests read private fields and call protected handlers by
 * reflection. Two tests change shared SimWorld units (axis types, interfaces) and put them back in
 * finally, so later tests in the "hardware" collection see the stand unchanged.
 */
using System;
using System.Collections.Generic;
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
    public class Part015StandTests
    {
        /// <summary>
        /// Non-public instance members: the module's private fields and the protected mouse
        /// handlers of Control.
        /// </summary>
        const BindingFlags Any = BindingFlags.NonPublic | BindingFlags.Instance;

        /// <summary>The microscope control created by the plug-in manager, its stage panel handed out (which joins the hardware).</summary>
        static void WithMicControl(Action<MicControlModule, RALVONOControlPanel> job)
        {
            var mainForm = new Form();
            // Reading Handle creates the form's native window before the plug-in is given the
            // form.
            IntPtr handle = mainForm.Handle;
            var gui = new Mock<IGUIManager>();
            gui.Setup(g => g.GetMainForm()).Returns(mainForm);
            var manager = Part015MicTests.StandPlugins(gui.Object);
            var module = (MicControlModule)manager.CreatePlugin("MicControlModule", new OwnerApplication(1, "StandTest"));
            // The body runs inside try so a failed assertion still destroys the plug-in and
            // disposes the form.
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
                // The turret is indexed by nosepiece position; on the simulated stand positions 3
                // and 4 must hold the 10x and 20x objectives.
                var turret = (VelmeTro.Framework.MicControl.ObjectiveTurret)typeof(MicControlModule).GetField("turret", Any).GetValue(module);
                Assert.Equal(10, turret[3].Magnification);
                Assert.Equal(20, turret[4].Magnification);
                Assert.StartsWith("10x/", turret[3].Description);
            });
        }

        [Fact]
        public void StageWhoseAxesHaveNoMotorIsBuiltAndNotMovedByATypedPosition()
        {
            SimUnit x = SimWorld.Find("stage-x"), y = SimWorld.Find("stage-y");
            // The axis types are kept here and written back in finally; Y is reset to the same
            // array, since both axes are changed together.
            int[] types = x.Types;
            // coded axes without a motor (MICROSCOPE_CODED_UNIT only)
            x.Types = y.Types = new[] { 4099 };
            try
            {
                WithMicControl((module, panel) =>
                {
                    // The stage must still be built with these types, yet typing 35 must leave X
                    // where it was, checked right after the typing returns.
                    Assert.NotNull(typeof(MicControlModule).GetField("stage", Any).GetValue(module));
                    int at = SimWorld.X.Value;
                    Part015MicTests.Type(panel, "txtXPosition", "35");
                    Assert.Equal(at, SimWorld.X.Value);
                });
            }
            finally { x.Types = y.Types = types; }
        }

        [Fact]
        public void StageWithoutDirectedMovesGoesToATypedPositionAndFreesTheBox()
        {
            var directed = new List<SimInterface>();
            foreach (SimAxis axis in new[] { SimWorld.X, SimWorld.Y })
            {
                // Each axis loses its 0x10C interface, which is kept in directed and put back
                // under its own Iid in finally.
                directed.Add(axis.Unit.Ifs[0x10C]);
                axis.Unit.Ifs.Remove(0x10C);
            }
            try
            {
                WithMicControl((module, panel) =>
                {
                    var x = (TextBox)panel.Controls.Find("txtXPosition", true)[0];
                    // The target always differs from the current position so a move can be seen:
                    // at 35000 it is 45000, otherwise 35000. The box takes the value divided by
                    // 1000, so "45" or "35" is typed.
                    int target = SimWorld.X.Value == 35000 ? 45000 : 35000;
                    Part015MicTests.Type(panel, "txtXPosition", (target / 1000).ToString());
                    // Waits until X has reached the target and the box is editable again; the
                    // failure message shows both.
                    Assert.True(Part015MicTests.WaitFor(() => SimWorld.X.Value == target && !x.ReadOnly), SimWorld.X.Value + " " + x.ReadOnly);
                });
            }
            finally { foreach (SimInterface i in directed) i.Unit.Ifs[i.Iid] = i; }
        }

        /// <summary>
        /// Calls a protected Control handler by name with a left-button event at (5,5), as if the
        /// user pressed the button.
        /// </summary>
        static void Press(Control button, string handler)
        {
            typeof(Control).GetMethod(handler, Any).Invoke(button, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0) });
        }

        [Fact]
        public void StageArrowsLeaveThePanelWhereTheStageStops()
        {
            WithMicControl((module, panel) =>
            {
                var stage = (VelmeTro.Framework.MicControl.Stage)typeof(MicControlModule).GetField("stage", Any).GetValue(module);
                var x = (TextBox)panel.Controls.Find("txtXPosition", true)[0];
                var view = typeof(MicControlModule).GetField("micControlView", Any).GetValue(module);
                object control = view.GetType().GetProperty("StagePositionControl").GetValue(view);
                // Twenty drives, right on even i and left on odd i, so the stage goes back and
                // forth.
                for (int i = 0; i < 20; i++)
                {
                    var arrow = (Control)control.GetType().GetField(i % 2 == 0 ? "btnStgRight" : "btnStgLeft", Any).GetValue(control);
                    // the window thread, busy between its messages as with the live image on, answers the events late
                    Press(arrow, "OnMouseDown");
                    // The button is held for 3 to 6 pumps of 40 ms (120 to 240 ms, since i % 4
                    // adds 0 to 3), so each drive stops at a different place.
                    for (int t = 0; t < 3 + i % 4; t++) { Application.DoEvents(); Thread.Sleep(40); }
                    Press(arrow, "OnMouseUp");
                    // the panel and MicControl come to where the stand stopped (up to 2 s), and stay there
                    Func<bool> there = () => !SimWorld.X.Moving && Math.Abs(stage.PositionX - SimWorld.X.Value) < 0.5 && x.Text == (SimWorld.X.Value / 1000.0).ToString("0.##");
                    // Polls up to 50 times 40 ms, the 2 s in the comment above. The text must
                    // equal the stand value in thousandths with up to two decimals: 35250 gives
                    // "35.25".
                    for (int t = 0; t < 50 && !there(); t++) { Application.DoEvents(); Thread.Sleep(40); }
                    // Pumps 200 ms more before checking again, so a late update that moves the
                    // panel or the module off the stand's position still fails.
                    for (int t = 0; t < 5; t++) { Application.DoEvents(); Thread.Sleep(40); }
                    Assert.True(there(), "drive " + i + ": stand " + SimWorld.X.Value + " um, MicControl " + stage.PositionX + " um, panel " + x.Text + " mm");
                }
            });
        }
    }
}
