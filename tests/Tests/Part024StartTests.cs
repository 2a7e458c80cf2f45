/*
 * Builds a LAS EZ plug-in wired to a simulated camera through reflection, then runs its private
 * methods. CameraPlugins points the user preferences at a test folder and mocks the framework
 * services to return the plug-in manager, user manager and GUI manager. It then loads plug-ins
 * from BasePlugin's assembly, creates the hardware and camera plug-ins, links them and initialises
 * the image source. LasEzWithCamera gives a new LASEZ the mocked services and that camera. The
 * tests check that magnifications survive a save and load, and that the shutdown dialog appears
 * only once its flag is set.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Moq;
using VelmeTro.Framework;
using Xunit;

namespace VelmeTro.Tests
{
    [Collection("hardware")]
    public class Part024StartTests
    {
        /// <summary>
        /// Public and private instance members, so reflection reaches private fields and methods.
        /// </summary>
        const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
        readonly UserManager users = new UserManager();

        /// <summary>The plug-ins as LAS EZ creates them, with the simulated camera (an MC1 by its name, 6.45 um pixels) connected.</summary>
        internal static CameraHWModel CameraPlugins(UserManager users, IGUIManager gui, out PluginManager manager, out Mock<IFrameworkServices> services, out OwnerApplication owner)
        {
            var folders = new TestServices();
            // Preferences saved during the tests go to this file in the test's user data folder.
            typeof(UserManager).GetField("userPrefsFile", Any).SetValue(users, Path.Combine(folders.UserAppDataPath, "User Preferences.xml"));
            manager = new PluginManager();
            services = new Mock<IFrameworkServices>();
            services.Setup(s => s.PluginManager).Returns(manager);
            services.Setup(s => s.UserManager).Returns(users);
            services.Setup(s => s.GUIManager).Returns(gui);
            services.Setup(s => s.CommonAppDataPath).Returns(folders.CommonAppDataPath);
            services.Setup(s => s.UserAppDataPath).Returns(folders.UserAppDataPath);
            // Set before the plug-ins are loaded and created, so they are created against the
            // mocked services.
            typeof(PluginManager).GetField("framework", Any).SetValue(manager, services.Object);
            // Loads the plug-ins in BasePlugin's assembly, which makes the names passed to
            // CreatePlugin below available.
            typeof(PluginManager).GetMethod("AddNewPlugin", Any).Invoke(manager, new object[] { typeof(BasePlugin).Assembly.Location });

            owner = new OwnerApplication(1, AlrinorConstants.EZ4DAppName);
            // The configuration file is looked up beside the HWModelWrp assembly, and both
            // plug-ins get the same path.
            string config = Path.Combine(Path.GetDirectoryName(typeof(HWModelWrp).Assembly.Location), AlrinorConstants.EZ4DAHMConfigFile);
            var hardware = (HWModelWrp)manager.CreatePlugin("HWModelWrp", owner);
            hardware.sExternalAHMConfigFile = config;
            var camera = (CameraHWModel)manager.CreatePlugin("CameraHWModel", owner);
            camera.ExternalAhmConfigFile = config;
            // The camera is linked straight to the hardware plug-in; the test fails here if the
            // image source does not initialise.
            typeof(CameraHWModel).GetField("_hardware", Any).SetValue(camera, hardware);
            Assert.True(camera.InitialiseImageSource());
            return camera;
        }

        /// <summary>LAS EZ with the simulated camera connected, as its plug-ins create it.</summary>
        LASEZ LasEzWithCamera()
        {
            PluginManager manager;
            Mock<IFrameworkServices> services;
            OwnerApplication owner;
            // Only the services and the camera are used afterwards.
            CameraHWModel camera = CameraPlugins(users, new Mock<IGUIManager>().Object, out manager, out services, out owner);

            var lasez = new LASEZ();
            // LASEZ reaches its framework through this BasePlugin field, and with it the user
            // manager shared with the test.
            typeof(BasePlugin).GetField("theFramework", Any).SetValue(lasez, services.Object);
            typeof(LASEZ).GetField("_camera", Any).SetValue(lasez, camera);
            return lasez;
        }

        /// <summary>
        /// Invokes a parameterless instance method by name, public or private, and returns its
        /// result (null for a void method).
        /// </summary>
        static object Call(LASEZ lasez, string method)
        {
            return typeof(LASEZ).GetMethod(method, Any).Invoke(lasez, null);
        }

        [Fact]
        public void MagnificationsStoredForTheCameraAreReadBackWithTheirUnits()
        {
            LASEZ lasez = LasEzWithCamera();
            var stored = new MagnificationSetting("Low", "2.5", 10.0) { Unit = UnitStrings.Microns };
            // The list holds one setting before saving, so the save writes only that entry.
            typeof(LASEZ).GetField("_availableMagnifications", Any).SetValue(lasez, new List<MagnificationSetting> { stored });
            Call(lasez, "SaveMagnificationSettings");

            // Loading sets the field to the list read back, which is fetched again below.
            Call(lasez, "LoadAvailableMagnifications");

            var loaded = (List<MagnificationSetting>)typeof(LASEZ).GetField("_availableMagnifications", Any).GetValue(lasez);
            Assert.Equal("Low", loaded[0].Name);
            Assert.Equal(UnitStrings.Microns, loaded[0].Unit);
        }

        [Fact]
        public void ExitAsksForTheCameraSettingsOnlyWhenThePreferenceSaysSo()
        {
            LASEZ lasez = LasEzWithCamera();
            Assert.True((bool)Call(lasez, "IsShutdownPageRequired"));
            // Stored under the LASEZ name, the same scope the method reads and writes.
            users.SaveUserPreference("selected_shutdown_action", "UseCustomSettings", lasez.Name);

            // Not asked: the stored choice stays as it was.
            Call(lasez, "ShowCameraSettingsOnShutDown");
            Assert.Equal("UseCustomSettings", users.GetUserPreference("selected_shutdown_action", "", lasez.Name));

            // Asked: the dialog opens on the stored choice and OK stores the one taken.
            typeof(LASEZ).GetField("_showCameraSettingsOnShutdown", Any).SetValue(lasez, true);
            object shown = null;
            // ShowCameraSettingsOnShutDown blocks while its dialog is up, so a Forms timer,
            // ticking on this thread's message loop, looks for the visible form every 200 ms.
            var timer = new Timer { Interval = 200 };
            timer.Tick += delegate
            {
                ShutdownSettingsForm form = null;
                try { foreach (Form f in Application.OpenForms) if (f is ShutdownSettingsForm && f.Visible) form = (ShutdownSettingsForm)f; }
                catch (InvalidOperationException) { return; } // another test's thread opened or closed a form: look again
                if (form == null) return;
                timer.Stop();
                // Records the choice the dialog opened on, then changes it before the cancel
                // button is clicked; the final assertion expects the changed choice to be stored.
                shown = form.SelectedAction;
                form.SelectedAction = ShutdownSettingsForm.ShutdownAction.KeepCurrentSettings;
                ((Button)form.CancelButton).PerformClick();
            };
            timer.Start();
            Call(lasez, "ShowCameraSettingsOnShutDown");
            // The timer was stopped inside the tick once the form was found.
            timer.Dispose();

            Assert.Equal(ShutdownSettingsForm.ShutdownAction.UseCustomSettings, shown);
            Assert.Equal("KeepCurrentSettings", users.GetUserPreference("selected_shutdown_action", "", lasez.Name));
        }
    }
}
