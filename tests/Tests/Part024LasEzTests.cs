/*
 * Starts the whole framework the way Main does, loading the library's plugins, then opens LasEz
 * from the application menu. It checks the plugins and workflow steps that result, then exits
 * through the main form's menu. A timer answers the exit confirmation, and exiting must stop those
 * plugins and clear the workflow. XDG_CONFIG_HOME points at a fresh temporary folder for the run
 * and is restored afterwards.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using VelmeTro.Framework;
using VelmeTro.GUI;
using Xunit;
using TheFramework = VelmeTro.Framework.Framework;

namespace VelmeTro.Tests
{
    [Collection("hardware")]
    public class Part024LasEzTests
    {
        const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

        /// <summary>Answers Yes to the exit's confirmation.</summary>
        static void AnswerYes(object sender, EventArgs e)
        {
            // A Windows Forms timer only ticks while messages are pumped, as they are while the
            // confirmation is open. Setting DialogResult on the visible message box closes it with
            // Yes.
            try { foreach (Form f in Application.OpenForms) if (f is RALVONOMessageBox && f.Visible) f.DialogResult = DialogResult.Yes; }
            catch (InvalidOperationException) { } // a form opened or closed meanwhile: look again
        }

        [Fact]
        public void LasEzCreatesItsPluginsAndStepsAndItsExitRemovesThem()
        {
            // Keeps the old value so the finally block can restore it.
            string oldConfig = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "part024-" + Guid.NewGuid().ToString("N"))).FullName);
            var timer = new Timer { Interval = 200 };
            Form main = null;
            timer.Tick += AnswerYes;
            try
            {
                // The framework as Main sets it up for the start by name, with the plugins of the library.
                var framework = new TheFramework();
                // startupApp and the splash screen must be set before Initialise, which also needs
                // the library's plugins added first.
                typeof(TheFramework).GetField("startupApp", Any).SetValue(framework, AlrinorConstants.EZ4DPlugInName);
                typeof(TheFramework).GetField("splash", Any).SetValue(framework, new SplashScreen());
                var plugins = (PluginManager)framework.PluginManager;
                typeof(PluginManager).GetMethod("AddNewPlugin", Any).Invoke(plugins, new object[] { typeof(BasePlugin).Assembly.Location });
                typeof(TheFramework).GetMethod("Initialise", Any).Invoke(framework, null);
                var gui = (GUIManager)framework.GUIManager;
                main = gui.GetMainForm();

                // Acts as the user picking LasEz from the application dropdown.
                gui.ApplicationMenuClicked(new ApplicationDropdownItem(AlrinorConstants.EZ4DPlugInName), EventArgs.Empty);

                Assert.Equal(AlrinorConstants.EZ4DAppName, plugins.ActiveApplication.Name);
                // PreferencesView must run here, but it is left out of the list checked after the
                // exit.
                foreach (string name in new[] { AlrinorConstants.EZ4DAppName, "CameraHWModel", "ImageViewerView", "AcquireView", "BrowseView", "AnnotationModule", "PreferencesView" })
                    Assert.True(plugins.IsRunning(name), name);
                // Sorted before the comparison, so the order in which the steps are offered
                // doesn't matter.
                Assert.Equal(new[] { "Acquire", "Browse", "Processing" }, gui.AvailableWorkflowItems.Cast<string>().OrderBy(s => s));
                // No device configuration lies beside the executable (the test runner here), so there is no camera: Browse.
                Assert.Equal(WorkflowTopic.Browse, gui.ActiveWorkflowItem);

                // The annotation panel's text boxes submit once 2 s after they are made (RALVONOTextBox.AutoSubmit): a user exits later.
                for (DateTime until = DateTime.Now.AddSeconds(2.5); DateTime.Now < until; System.Threading.Thread.Sleep(20)) Application.DoEvents();
                // Started just before the exit click so its ticks fall while the exit's
                // confirmation is shown.
                timer.Start();
                ((ToolStripMenuItem)typeof(mainForm).GetField("exitApplicationMenuItem", Any).GetValue(main)).PerformClick();

                // After the exit no application is active, the listed plugins are stopped and no
                // workflow steps remain.
                Assert.Null(plugins.ActiveApplication);
                foreach (string name in new[] { AlrinorConstants.EZ4DAppName, "CameraHWModel", "ImageViewerView", "AcquireView", "BrowseView", "AnnotationModule" })
                    Assert.False(plugins.IsRunning(name), name);
                Assert.Empty(gui.AvailableWorkflowItems);
            }
            finally
            {
                // Runs whether or not an assert failed, so the form, the timer and the environment
                // variable are all cleaned up.
                if (main != null) main.Dispose();
                timer.Dispose();
                Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", oldConfig);
            }
        }
    }
}
