/*
 * Tests the plugin manager, the user preferences, image-info files, AVI duration reading, hardware
 * unit attributes, drop-down font handling and the start-up helpers of the framework. Private
 * members are reached through reflection, both to set up a manager without its usual
 * initialisation and to call non-public static helpers. TestServices gives each instance its own
 * temporary folder, so each test that creates one gets a separate data folder. The two small
 * BaseModel subclasses stand for a shared plugin and a one-per-user plugin, so that the manager
 * discovers them when it scans this test assembly.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using VelmeTro.Framework;
using Xunit;

namespace VelmeTro.Tests
{
    /// <summary>A plugin shared by all its users (the default create mode).</summary>
    public class SharedTestModel : BaseModel
    {
        /// <summary>
        /// Static, so it counts destroys across every test in the run. Tests compare against a
        /// value read beforehand, never against zero.
        /// </summary>
        public static int Destroyed;
        /// <summary>
        /// csName is the name under which the manager lists and creates this plugin.
        /// </summary>
        public SharedTestModel() { csName = "SharedTestModel"; }
        /// <summary>
        /// Counts first, then lets the base class do its own teardown.
        /// </summary>
        public override void Destroy() { Destroyed++; base.Destroy(); }
    }

    /// <summary>A plugin of which every user gets an instance of its own.</summary>
    public class MultipleTestModel : BaseModel
    {
        /// <summary>
        /// createMode.Multiple makes CreatePlugin hand every caller a new instance instead of the
        /// shared one.
        /// </summary>
        public MultipleTestModel() { csName = "MultipleTestModel"; allowedInstances = createMode.Multiple; }
    }

    /// <summary>The framework services a manager needs: its data folders and the managers.</summary>
    internal class TestServices : IFrameworkServices
    {
        /// <summary>
        /// A new GUID per instance, so two TestServices never share a folder and leftovers from
        /// earlier runs are not read.
        /// </summary>
        public string Folder = Path.Combine(Path.GetTempPath(), "part013-" + Guid.NewGuid().ToString("N"));
        public IPluginManager PluginManager { get; set; }
        public IGUIManager GUIManager { get { return null; } }
        public IUserManager UserManager { get; set; }
        public IDataManager DataManager { get { return null; } }
        public IHardwareConfigManager HardwareConfigManager { get { return null; } }
        /// <summary>
        /// Directory.CreateDirectory does nothing when the folder already exists. So each read of
        /// either path creates the folder if needed and returns the same full path; both paths
        /// point to one folder.
        /// </summary>
        public string CommonAppDataPath { get { return Directory.CreateDirectory(Folder).FullName; } }
        public string UserAppDataPath { get { return Directory.CreateDirectory(Folder).FullName; } }
        public bool UseSimpleMainMenuBar { get { return false; } }
        public bool IsRunningLASEducational { get { return false; } }
        /// <summary>
        /// The accessors discard handlers, so subscribers to these events are never called.
        /// </summary>
        public event EventHandler PluginsChanged { add { } remove { } }
        public event EventHandler ActiveApplicationChanged { add { } remove { } }
        public void AppMenuItemClicked(object sender, EventArgs e) { }
        public void ShowPluginListClicked(object sender, EventArgs e) { }
        public void ShowHardwareConfigManager(object sender, EventArgs e) { }
        public void ShowFirmwareUpdate(object sender, EventArgs e) { }
        public void OnActiveApplicationChanged(EventArgs e) { }
        public void OnPluginsChanged(EventArgs e) { }
    }

    public class Part013Tests
    {
        /// <summary>A plugin manager that knows the plugins of the library and of this test assembly.</summary>
        private static PluginManager CreatePluginManager()
        {
            // Built without its normal start-up. The services and the scanned assemblies are
            // supplied by hand below.
            PluginManager manager = new PluginManager();
            TestServices services = new TestServices { PluginManager = manager };
            // The private field framework takes the services. Its GUIManager, DataManager and
            // HardwareConfigManager all return null.
            typeof(PluginManager).GetField("framework", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(manager, services);
            // AddNewPlugin is private and takes an assembly path. It is called once for the
            // framework library and once for this test assembly, so both the library's plugins and
            // the two test models become known.
            MethodInfo addNewPlugin = typeof(PluginManager).GetMethod("AddNewPlugin", BindingFlags.NonPublic | BindingFlags.Instance);
            addNewPlugin.Invoke(manager, new object[] { typeof(BasePlugin).Assembly.Location });
            addNewPlugin.Invoke(manager, new object[] { typeof(Part013Tests).Assembly.Location });
            return manager;
        }

        [Fact]
        public void DiscoveryListsThePluginsByKind()
        {
            PluginManager manager = CreatePluginManager();

            Assert.True(manager.HasPlugin("BrowseView"));
            Assert.True(manager.HasPlugin("SharedTestModel"));
            Assert.False(manager.HasPlugin("PluginManager"));
            Assert.Contains(manager.GetModulesList(), info => info.Name == "BasicProcessing");
            Assert.DoesNotContain(manager.GetModulesList(), info => info.Name == "BrowseView");
        }

        [Fact]
        public void ASharedPluginIsCountedAndDestroyedWithItsLastUser()
        {
            PluginManager manager = CreatePluginManager();
            // Baseline of the static counter, since other tests may already have destroyed
            // instances.
            int destroyed = SharedTestModel.Destroyed;

            // The default create mode hands the second request the same object, and the manager
            // counts two users.
            IBasePlugin first = manager.CreatePlugin("SharedTestModel", null);
            IBasePlugin second = manager.CreatePlugin("SharedTestModel", null);
            Assert.Same(first, second);

            // One user remains, so the plugin keeps running and Destroy is not called yet.
            manager.DestroyPlugin(first);
            Assert.True(manager.IsRunning("SharedTestModel"));
            Assert.Equal(destroyed, SharedTestModel.Destroyed);

            // The last user leaves, so the plugin stops running and Destroy runs exactly once: the
            // counter moves from the baseline to baseline + 1.
            manager.DestroyPlugin(second);
            Assert.False(manager.IsRunning("SharedTestModel"));
            Assert.Equal(destroyed + 1, SharedTestModel.Destroyed);
        }

        [Fact]
        public void AMultipleInstancePluginGivesEachUserItsOwn()
        {
            PluginManager manager = CreatePluginManager();

            IBasePlugin first = manager.CreatePlugin("MultipleTestModel", null);
            IBasePlugin second = manager.CreatePlugin("MultipleTestModel", null);

            Assert.NotSame(first, second);
            // An unknown name gives null rather than an exception.
            Assert.Null(manager.CreatePlugin("NoSuchPlugin", null));
        }

        /// <summary>A user manager keeping its preferences in the given file (what Initialise sets up).</summary>
        private static UserManager CreateUserManager(string file)
        {
            UserManager manager = new UserManager();
            // userPrefsFile is private. Setting it points the manager at the test file without
            // running its usual set-up.
            typeof(UserManager).GetField("userPrefsFile", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(manager, file);
            return manager;
        }

        [Fact]
        public void AnImageInfoUpdateKeepsTheValuesNotGivenAndTheOtherSections()
        {
            string image = Path.Combine(new TestServices().UserAppDataPath, "a.tif");
            ImageInfoFile.SaveImageInfo(image, "10:00", "1.1.2020", "first", "notes");
            // Create returns the path of the image's info file. The image itself is never written.
            string infoFile = ImageInfoFile.Create(image);
            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            doc.Load(infoFile);
            // An extra section that the update must leave alone.
            doc.DocumentElement.AppendChild(doc.CreateElement("Annotation"));
            doc.Save(infoFile);

            // Null arguments mean keep the stored value. Only the description changes, from first
            // to second.
            ImageInfoFile.UpdateImageInfo(image, null, null, "second", null);

            string time, date, description, notes;
            ImageInfoFile.ReadImageInfo(image, out time, out date, out description, out notes);
            Assert.Equal(new[] { "10:00", "1.1.2020", "second", "notes" }, new[] { time, date, description, notes });
            doc.Load(infoFile);
            Assert.NotNull(doc.DocumentElement["Annotation"]);
            // An image without an info file reads back as null.
            Assert.Null(ImageInfoFile.ReadImageInfo(image + "x"));
        }

        [Fact]
        public void AMoviesDurationIsItsFramesTimesTheFrameTime()
        {
            // RIFF AVI with a LIST hdrl holding the main header: 40000 us per frame, 75 frames.
            MemoryStream avi = new MemoryStream();
            BinaryWriter w = new BinaryWriter(avi);
            // BinaryWriter writes each char[] as one byte per ASCII character and each int as 4
            // little-endian bytes. The RIFF size counts what follows it: 4 ("AVI ") + 12 (LIST,
            // its size, hdrl) + 8 (avih and its size) + 56 = 80.
            w.Write("RIFF".ToCharArray()); w.Write(4 + 12 + 8 + 56); w.Write("AVI ".ToCharArray());
            w.Write("LIST".ToCharArray()); w.Write(4 + 8 + 56); w.Write("hdrl".ToCharArray());
            // Five 32-bit values (40000, three zeros, 75) take 20 bytes. The 36 zero bytes fill
            // the rest of the 56-byte header.
            w.Write("avih".ToCharArray()); w.Write(56); w.Write(40000); w.Write(0); w.Write(0); w.Write(0); w.Write(75); w.Write(new byte[36]);
            string movie = Path.Combine(new TestServices().UserAppDataPath, "m.avi");
            File.WriteAllBytes(movie, avi.ToArray());

            Assert.True(MovieIO.IsPlayableMovieFile(movie));
            // 40000 µs × 75 frames = 3,000,000 µs = 3 s.
            Assert.Equal(TimeSpan.FromSeconds(3), MovieIO.GetDuration(movie));
            Assert.Null(MovieIO.GetPreviewImage(movie));
        }

        [Fact]
        public void UserPreferencesSurviveANewUserManager()
        {
            string file = Path.Combine(new TestServices().UserAppDataPath, "User Preferences.xml");
            UserManager writer = CreateUserManager(file);
            writer.SaveUserPreference("zoom", 250, "Viewer");
            // The second save overwrites the first under the same name and section.
            writer.SaveUserPreference("zoom", 300, "Viewer");

            UserManager reader = CreateUserManager(file);
            Assert.Equal(300, reader.GetUserPreference("zoom", 100, "Viewer"));
            // Another section has no zoom value, so the default is returned.
            Assert.Equal(100, reader.GetUserPreference("zoom", 100, "Gallery"));
        }

        [Fact]
        public void AUnitTakesItsNameIdAndDriverFromItsAttributesAndSavesThem()
        {
            Alrinor.HCM.DataclassUnit unit = new Alrinor.HCM.DataclassUnit();
            // The list alternates attribute names and values. Name, OMICI_ID and Driver are taken
            // from the name, id and driver pairs.
            unit.SetCommonParameters(new System.Collections.ArrayList { "name", "stand", "id", "7", "driver", "ahm.dll" });
            Assert.Equal(new[] { "stand", "7", "ahm.dll" }, new[] { unit.Name, unit.OMICI_ID, unit.Driver });

            StringWriter text = new StringWriter();
            System.Xml.XmlTextWriter writer = new System.Xml.XmlTextWriter(text);
            Assert.True(unit.Save(writer));
            writer.Flush();
            // Save writes one empty unit element, with the three attributes in the order name, id,
            // driver.
            Assert.Equal("<unit name=\"stand\" id=\"7\" driver=\"ahm.dll\" />", text.ToString());
        }

        [Fact]
        public void DrawingAListEntryDisposesTheFontItReplaces()
        {
            Type type = typeof(BasePlugin).Assembly.GetType("VelmeTro.Framework.LasToolStripComboBox");
            using (ToolStrip strip = new ToolStrip())
            using (System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(190, 52))
            using (System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(bitmap))
            {
                strip.Items.Add((ToolStripItem)Activator.CreateInstance(type, true));
                System.Drawing.Font font = new System.Drawing.Font(strip.Font, System.Drawing.FontStyle.Regular);
                // args[3] holds the font the method may replace. Reflection writes a ref
                // argument's new value back into the array, which is why args[3] is read after the
                // call.
                object[] args = { new DrawItemEventArgs(graphics, font, new System.Drawing.Rectangle(0, 0, 190, 52), 0, DrawItemState.None),
                    new ApplicationDropdownItem("LASEZ", "", null, null), "LASEZ", font, System.Drawing.SizeF.Empty, 0f, 0f, false };
                // The method is non-public and is called on the combo item placed on a real
                // ToolStrip.
                type.GetMethod("DrawDropDownItem", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(strip.Items[0], args);
                ((System.Drawing.Font)args[3]).Dispose();

                Assert.NotSame(font, args[3]);
                // A disposed GDI+ font throws ArgumentException when measured. This shows the
                // method disposed the font it replaced, while the new font in args[3] was disposed
                // by the test.
                Assert.Throws<ArgumentException>(() => font.GetHeight(graphics));
            }
        }
    }
}

namespace VelmeTro.Tests
{
    public class Part013StartTests
    {
        private static object CallFramework(string name, params object[] args)
        {
            // Only non-public static methods of Framework are looked up, and each is invoked with
            // a null target.
            MethodInfo method = typeof(VelmeTro.Framework.Framework).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Static);
            return method.Invoke(null, args);
        }

        [Fact]
        public void TheScreenCheckTakesTheDisplaysBitsPerPixel()
        {
            // Xvfb runs the tests at depth 24, which X stores in 32 bits per pixel, as Windows reports it.
            Assert.Equal(32, ScreenResolution.ScreenRes.GetScreenBitdepth());
            // IsScreenBitDepthValid is a non-public static property, and it accepts the 32 bits
            // per pixel reported above.
            Assert.True((bool)typeof(VelmeTro.Framework.Framework).GetProperty("IsScreenBitDepthValid", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null));
        }

        [Fact]
        public void TheFirstArgumentNamesTheApplicationToStart()
        {
            Assert.Equal("LASEZ", CallFramework("GetStartAppName", new object[] { new[] { "LASEZ" } }));
            // An empty argument array gives null rather than an exception.
            Assert.Null(CallFramework("GetStartAppName", new object[] { new string[0] }));
        }

        [Fact]
        public void OnlyTheEZPluginNameStartsTheEducationalProgram()
        {
            Assert.True((bool)CallFramework("IsLasEducational", "LASEZ"));
            // The match is exact: the same name with a space does not count.
            Assert.False((bool)CallFramework("IsLasEducational", "LAS EZ"));
        }
    }
}
