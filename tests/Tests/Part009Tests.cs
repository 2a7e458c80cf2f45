/*
 * Checks the plug-in detector's scan of the framework assembly and the round trip of the list it
 * writes into PluginManager. Both go through private members reached by reflection: AddNewPlugin
 * and the pluginList hashtable on the detector, DeserialisePluginList on the manager.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using DetectPlugins;
using VelmeTro.Framework;
using Xunit;

namespace VelmeTro.Tests
{
    public class Part009Tests
    {
        /// <summary>
        /// Public and private instance members, since the detector's scan method and list are not
        /// public.
        /// </summary>
        const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

        static Hashtable ScanLibrary(PluginDetector detector)
        {
            // The assembly that holds BasePlugin is scanned by its path, and the resulting
            // hashtable, keyed by plug-in name, is returned.
            typeof(PluginDetector).GetMethod("AddNewPlugin", Any).Invoke(detector, new object[] { typeof(BasePlugin).Assembly.Location });
            return (Hashtable)typeof(PluginDetector).GetField("pluginList", Any).GetValue(detector);
        }

        [Fact]
        public void ScanListsThePluginsTwoLevelsBelowBasePluginButNotTheBases()
        {
            Hashtable list = ScanLibrary(new PluginDetector());

            // Each entry records the name of its direct base, its full type name and the assembly
            // path; the bases BaseView and BaseModule are left out of the list.
            var prefs = (PluginInfo)list["PreferencesView"];
            Assert.Equal("BaseView", prefs.BaseTypeName);
            Assert.Equal(typeof(PreferencesView).FullName, prefs.FullTypeName);
            Assert.Equal(typeof(BasePlugin).Assembly.Location, prefs.Location);
            Assert.Equal("BaseApplication", ((PluginInfo)list["LASEZ"]).BaseTypeName);
            Assert.False(list.ContainsKey("BaseView"));
            Assert.False(list.ContainsKey("BaseModule"));
        }

        [Fact]
        public void TheWrittenListIsReadBackByThePluginManagerWithItsTypes()
        {
            var detector = new PluginDetector();
            ScanLibrary(detector);
            // The list is written first; the manager then reads it from the parent of
            // CommonAppDataPath, where the test expects the file to be.
            typeof(PluginDetector).GetMethod("SerialisePluginList", Any).Invoke(detector, null);

            var manager = new PluginManager();
            string root = new DirectoryInfo(Application.CommonAppDataPath).Parent.FullName;
            typeof(PluginManager).GetMethod("DeserialisePluginList", Any).Invoke(manager, new object[] { root });

            PluginInfo prefs = null;
            foreach (PluginInfo info in manager.GetPluginList())
                if (info.Name == "PreferencesView") prefs = info;
            // After reading, Type stays null until GetTypeInformation loads it from the recorded
            // assembly.
            Assert.Null(prefs.Type);
            prefs.GetTypeInformation();
            Assert.Equal(typeof(PreferencesView), prefs.Type);
        }
    }
}
