/*
 * Loads the program's plugins into a bare PluginManager and creates the hardware wrapper under the
 * LAS EZ application name. It then reads the camera configuration file shipped next to the
 * assembly. One test checks which file the wrapper names and that the file defines a single image
 * source. The other takes and releases shared units, with releases matching takes.
 */
using System.IO;
using System.Reflection;
using System.Xml;
using VelmeTro.Framework;
using Xunit;

namespace VelmeTro.Tests
{
    [Collection("hardware")]
    public class Part015AcquireTests
    {
        [Fact]
        public void LasEzFindsItsCameraInTheConfigShippedBesideTheProgram()
        {
            const BindingFlags Any = BindingFlags.NonPublic | BindingFlags.Instance;
            var manager = new PluginManager();
            // The manager's private framework field gets test services that point back at it; then
            // every plugin in the assembly of BasePlugin is registered.
            typeof(PluginManager).GetField("framework", Any).SetValue(manager, new TestServices { PluginManager = manager });
            typeof(PluginManager).GetMethod("AddNewPlugin", Any).Invoke(manager, new object[] { typeof(BasePlugin).Assembly.Location });

            // With the EZ application name as owner, the wrapper's default config file must be the
            // EZ one.
            var hardware = (HWModelWrp)manager.CreatePlugin("HWModelWrp", new OwnerApplication(1, AlrinorConstants.EZ4DAppName));
            // LAS EZ reads its own file next to the executable, not the common ahmconfig.xml.
            Assert.Equal(AlrinorConstants.EZ4DAHMConfigFile, Path.GetFileName(hardware.sExternalAHMConfigFile));
            // Points the wrapper at the copy of that file beside its own assembly.
            hardware.sExternalAHMConfigFile = Path.Combine(Path.GetDirectoryName(typeof(HWModelWrp).Assembly.Location), AlrinorConstants.EZ4DAHMConfigFile);
            // Assert.Single fails unless there is exactly one definition, and returns it.
            XmlElement source = Assert.Single(hardware.GetImageSourceDefinitions());
            Assert.Equal("simcam", source.GetAttribute("name"));
        }

        [Fact]
        public void SharedUnitStaysWhileAnotherHolderHasIt()
        {
            const BindingFlags Any = BindingFlags.NonPublic | BindingFlags.Instance;
            var manager = new PluginManager();
            typeof(PluginManager).GetField("framework", Any).SetValue(manager, new TestServices { PluginManager = manager });
            typeof(PluginManager).GetMethod("AddNewPlugin", Any).Invoke(manager, new object[] { typeof(BasePlugin).Assembly.Location });
            var hardware = (HWModelWrp)manager.CreatePlugin("HWModelWrp", new OwnerApplication(1, AlrinorConstants.EZ4DAppName));
            hardware.sExternalAHMConfigFile = Path.Combine(Path.GetDirectoryName(typeof(HWModelWrp).Assembly.Location), AlrinorConstants.EZ4DAHMConfigFile);

            // Two holders share the camera; a unit that sorts before it is taken afterwards.
            var camera = hardware.GetUnit("simcam");
            // Two GetUnit calls for the same name must yield one instance, so the camera now has
            // two holders.
            Assert.Same(camera, hardware.GetUnit("simcam"));
            var autofocus = hardware.GetUnit("dcaf");
            // One release leaves a holder, so the camera must come back as the same object, which
            // makes two holders again.
            hardware.DisposeUnit(camera);
            Assert.Same(camera, hardware.GetUnit("simcam"));
            // Two releases for the two remaining holds, then the autofocus unit's own release.
            hardware.DisposeUnit(camera);
            hardware.DisposeUnit(camera);
            hardware.DisposeUnit(autofocus);
        }
    }
}
