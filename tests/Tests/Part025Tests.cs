/*
 * Stores the simulated camera's settings alongside a captured image and recalls them. Preferences
 * make the save/restore module always recall and work with captured images. The "simcam" unit is
 * added with exposure index 8, and the image-saved handler is invoked directly, which must write a
 * .snr file beside the image. After exposure is changed to index 2, loading that file must raise
 * RecallPerformed once and bring the index back to 8.
 */
using System;
using System.IO;
using System.Reflection;
using VelmeTro.Framework;
using VelmeTro.HardwareModel;
using Xunit;

namespace VelmeTro.Tests
{
    [Collection("hardware")]
    public class Part025Tests
    {
        const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

        [Fact]
        public void SettingsStoredWithACapturedImageAreRecalledFromIt()
        {
            var manager = new PluginManager();
            var services = new TestServices { PluginManager = manager, UserManager = new UserManager() };
            string prefsFile = Path.Combine(services.UserAppDataPath, "User Preferences.xml");
            typeof(UserManager).GetField("userPrefsFile", Any).SetValue(services.UserManager, prefsFile);
            // Stored under the module's name before the module is created.
            services.UserManager.SaveUserPreference("SnRRecall", (int)RecallSettings.Always, "SaveRestoreModule");
            services.UserManager.SaveUserPreference("SnRImageMode", (int)ImageModeSettings.Captured, "SaveRestoreModule");
            typeof(PluginManager).GetField("framework", Any).SetValue(manager, services);
            typeof(PluginManager).GetMethod("AddNewPlugin", Any).Invoke(manager, new object[] { typeof(BasePlugin).Assembly.Location });

            var module = (SaveRestoreModule)manager.CreatePlugin("SaveRestoreModule", new OwnerApplication(1, "Test"));
            // the camera's settings go with the image: exposure as set at the capture, changed after it
            Unit camera = HardwareModel.HardwareModel.TheHardwareModelLAS().GetUnit("simcam");
            module.AddUnit(camera);
            // Exposure is an indexed property reached through the unit's properties interface.
            var exposure = (PropertyValueIndex)((Properties)camera.GetInterfaces().FindInterface((int)IID.IID_PROPERTIES).GetObject())
                .FindProperty((int)HardwareModel.ImageSource.PID.EXPOSURE).GetValue();
            exposure.SetIndex(8);
            string image = Path.Combine(services.CommonAppDataPath, "capture.tif");
            // Called directly with this test as sender and the image path, as if an image had just
            // been saved.
            typeof(SaveRestoreModule).GetMethod("ImageViewer_GrabbedImageSaved", Any)
                .Invoke(module, new object[] { this, new GrabbedImageSavedEventArgs(image, null) });

            // The settings file shares the image path with a .snr extension: capture.tif gives
            // capture.snr.
            string settings = Path.ChangeExtension(image, ".snr");
            Assert.True(File.Exists(settings));
            exposure.SetIndex(2);
            int recalled = 0;
            module.RecallPerformed += delegate { recalled++; };
            Assert.True(module.LoadHardwareSettings((int)SaveRestoreModule.SRTYPE.STATE, settings));
            Assert.Equal(1, recalled);
            Assert.Equal(8, exposure.GetIndex());
            // Runs only when every assertion above has passed.
            exposure.SetIndex(5);
        }
    }
}
