/*
 * Tests a mix of framework utilities: camera value formatters and the logarithmic gamma scale,
 * wavelength colours, the configuration library, rectangular and random scan patterns, image
 * helpers, disk and device queries, the XML hardware configuration reader, and several controls.
 * Culture-sensitive formatting runs under the invariant culture through a helper that restores the
 * thread's culture afterwards. Tests that touch the file system use uniquely named temporary files
 * or folders, point XDG_CONFIG_HOME or XDG_DESKTOP_DIR at them where needed, and restore or delete
 * them in finally blocks. Private control handlers are invoked by reflection with hand-built event
 * arguments.
 */
using System;
using System.Configuration;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Alrinor.HCM;
using VelmeTro.GUI;
using VelmeTro.SubControls;
using VelmeTro.Framework;
using VelmeTro.Framework.ConfigurationData;
using VelmeTro.Framework.Diagnostics;
using VelmeTro.Framework.StageViewer;
using VelmeTro.Framework.Utilities;
using Xunit;

namespace VelmeTro.Tests
{
    /// <summary>
    /// Minimal configuration type with two public fields, saved and loaded by the round-trip test.
    /// </summary>
    public class ScanSettings : IConfigurationData
    {
        public string Name;
        public int Fields;
    }

    public class Part026Tests
    {
        /// <summary>
        /// Runs the body under the invariant culture so decimals print with '.', and restores the
        /// previous culture even if the body throws.
        /// </summary>
        private static T InvariantCulture<T>(Func<T> body)
        {
            CultureInfo old = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            try { return body(); }
            finally { Thread.CurrentThread.CurrentCulture = old; }
        }

        [Fact]
        public void ExposureFormatterPicksTheUnitByMagnitude()
        {
            IFormatter f = new ExposureScaleConvertor();
            string[] texts = InvariantCulture(() => new[] { f.Format(0.0005), f.Format(0.005), f.Format(0.25), f.Format(2), f.Format(-1) });
            // The unit and decimals follow the magnitude: 0.0005 gives microseconds with none,
            // 0.005 milliseconds with two, 0.25 milliseconds with one, 2 seconds with one; a
            // negative value is unknown.
            Assert.Equal(new[] { "500 µs", "5.00 ms", "250.0 ms", "2.0 s", "?" }, texts);
        }

        [Fact]
        public void CameraFormattersShowTheirUnitsAndUnknownAsQuestionMark()
        {
            string[] texts = InvariantCulture(() => new[]
            {
                new GainScaleConvertor().Format(2.36), GainScaleConvertor.Format(2.36, false),
                new BrightnessScaleConverter().Format(42.6), new SaturationScaleConverter().Format(0.5),
                new SaturationScaleConverter().Format(-1)
            });
            // Gain rounds 2.36 to 2.4 and the static overload with false drops the " x";
            // brightness rounds 42.6 to 43 %; saturation shows two decimals, and a negative value
            // prints "?".
            Assert.Equal(new[] { "2.4 x", "2.4", "43 %", "0.50", "?" }, texts);
        }

        [Fact]
        public void GammaIndexScaleIsLogarithmicAndClamped()
        {
            // Over the index range 0 to 100, index 0 is gamma 0.1 and each 50 steps multiply it by
            // ten, so 50 is 1.0 and 100 is 10.
            Assert.Equal(0.1, GammaScaleConvertor.IndexToGamma(0, 0, 100), 9);
            Assert.Equal(1.0, GammaScaleConvertor.IndexToGamma(50, 0, 100), 9);
            // Index 250 is past the range and clamps to 100, giving 10.
            Assert.Equal(10.0, GammaScaleConvertor.IndexToGamma(250, 0, 100), 9);
            // When both range values are 100, any index gives gamma 1.0.
            Assert.Equal(1.0, GammaScaleConvertor.IndexToGamma(7, 100, 100));
            Assert.Equal(100, GammaScaleConvertor.GammaToIndex(10.0, 0, 100));
            // A negative gamma maps to index 50, the index of gamma 1.0.
            Assert.Equal(50, GammaScaleConvertor.GammaToIndex(-3.0, 0, 100));
        }

        [Fact]
        public void WavelengthMapsToSpectrumColourFadingAtTheEnds()
        {
            var converter = new WavelengthToRGBConverter();
            // 460 nm is a bright blue, 400 nm a dimmed violet and 750 nm a dimmed red; 800 nm is
            // past the visible end and gives black.
            Assert.Equal(Color.FromArgb(0, 123, 255).ToArgb(), converter.WavelengthToColour(460).ToArgb());
            Assert.Equal(Color.FromArgb(131, 0, 181).ToArgb(), converter.WavelengthToColour(400).ToArgb());
            Assert.Equal(Color.FromArgb(161, 0, 0).ToArgb(), converter.WavelengthToColour(750).ToArgb());
            Assert.Equal(Color.FromArgb(0, 0, 0).ToArgb(), converter.WavelengthToColour(800).ToArgb());
        }

        [Fact]
        public void SettingsRoundTripThroughTheUserConfigurationFolder()
        {
            // A fresh folder per run, so no saved settings from earlier runs are found.
            string home = Path.Combine(Path.GetTempPath(), "h026cfg" + Guid.NewGuid().ToString("N"));
            string oldHome = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", home);
            try
            {
                var library = new ConfigurationLibrary();
                library.Save("Tests", "Scan", new ScanSettings { Name = "grid", Fields = 12 });

                var loaded = (ScanSettings)library.Load("Tests", "Scan", typeof(ScanSettings));
                Assert.Equal("grid", loaded.Name);
                Assert.Equal(12, loaded.Fields);
                // Only the single saved name is listed for the "Tests" group.
                Assert.Equal(new object[] { "Scan" }, library.GetConfigurationNames("Tests", false).ToArray());
                // An unknown name loads as null, but loading a known one as the wrong type throws
                // InvalidCastException.
                Assert.Null(library.Load("Tests", "Other", typeof(ScanSettings)));
                Assert.Throws<InvalidCastException>(() => library.Load("Tests", "Scan", typeof(string)));
                // A name of only spaces is rejected with ArgumentException.
                Assert.Throws<ArgumentException>(() => library.Save("  ", new ScanSettings()));

                library.Delete("Tests", "Scan", false);
                Assert.Empty(library.GetConfigurationNames("Tests", false));
                // Deleting a name that is already gone throws rather than doing nothing.
                Assert.Throws<ConfigurationErrorsException>(() => library.Delete("Tests", "Scan", false));
            }
            finally
            {
                Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", oldHome);
                // The variable is restored before the folder is removed; the folder exists only if
                // something was saved.
                if (Directory.Exists(home)) Directory.Delete(home, true);
            }
        }

        [Fact]
        public void RectangularPatternGrowsByWholeStepsTowardsAnAddedPoint()
        {
            var pattern = new RectangularPattern(new SizeF(20, 10));
            pattern.AddPoint(100, 50);
            // The first field is centred on the added point: (100, 50) with a 20 x 10 field starts
            // at (90, 45).
            Assert.Equal(new RectangleF(90, 45, 20, 10), pattern.PatternBoundary);
            Assert.Equal(1, pattern.FieldsCollection.Count);

            // 45 microns left of the boundary at step 20 needs three more columns.
            pattern.AddPoint(45, 50);
            // From the left edge 90 to the point 45 is 45 microns; three steps of 20 move the edge
            // to 30, making the width 80 and the pattern 4 columns.
            Assert.Equal(new RectangleF(30, 45, 80, 10), pattern.PatternBoundary);
            Assert.Equal(new Size(4, 1), pattern.Fields);
            Assert.Equal(new RectangleF(30, 45, 20, 10), pattern.FieldsCollection[0]);
            Assert.Equal(new RectangleF(90, 45, 20, 10), pattern.FieldsCollection[3]);
        }

        [Fact]
        public void RectangularPatternWithOverlappingFieldsBuildsTheColumnsAskedFor()
        {
            var pattern = new RectangularPattern(new SizeF(20, 10));
            pattern.AddPoint(100, 50);
            // A step of 15 under a 20-wide field makes neighbouring columns overlap by 5.
            pattern.StepSize = new SizeF(15, 10);

            // Four columns 15 apart with a 20-wide field span 65; the last field ends on the boundary.
            pattern.Fields = new Size(4, 1);
            Assert.Equal(new RectangleF(90, 45, 65, 10), pattern.PatternBoundary);
            Assert.Equal(new Size(4, 1), pattern.Fields);
            Assert.Equal(4, pattern.FieldsCollection.Count);
            // Columns start at 90, 105, 120 and 135; the fourth ends at 155, which is the
            // boundary's right edge.
            Assert.Equal(new RectangleF(135, 45, 20, 10), pattern.FieldsCollection[3]);
        }

        [Fact]
        public void RandomPatternRemovesTheFirstFieldContainingThePoint()
        {
            var pattern = new RandomPattern(new SizeF(20, 10));
            // AddField returns the new field's index; each field is centred on its point.
            Assert.Equal(0, pattern.AddField(100, 50));
            Assert.Equal(1, pattern.AddField(105, 52));
            Assert.Equal(-1, pattern.RemovePoint(0, 0));
            // (104, 51) lies in both fields; only the first, index 0, is removed, and its index is
            // returned, while a point in no field gives -1.
            Assert.Equal(0, pattern.RemovePoint(104, 51));
            Assert.Equal(1, pattern.FieldsCollection.Count);
            Assert.Equal(new RectangleF(95, 47, 20, 10), pattern.FieldsCollection[0]);
        }

        [Fact]
        public void FieldsCollectionCopiesItsRectanglesIntoAnArray()
        {
            var fields = new FieldsCollection();
            fields.Add(new RectangleF(95, 47, 20, 10));
            var array = new RectangleF[2];
            // The start index 1 is honoured, so the single rectangle lands in the second slot.
            fields.CopyTo(array, 1);
            Assert.Equal(new RectangleF(95, 47, 20, 10), array[1]);
        }

        [Fact]
        public void GreyHistogramCountsGreyPixelsByLevel()
        {
            using (var bitmap = new Bitmap(4, 2, PixelFormat.Format24bppRgb))
            {
                for (int x = 0; x < 4; x++)
                {
                    bitmap.SetPixel(x, 0, Color.FromArgb(10, 10, 10));
                    bitmap.SetPixel(x, 1, Color.FromArgb(200, 200, 200));
                }
                // Every pixel so far has equal R, G and B.
                Assert.True(ImageUtilities.IsGrayScale(bitmap));
                bitmap.SetPixel(3, 1, Color.FromArgb(200, 10, 30));
                bitmap.SetPixel(2, 1, Color.FromArgb(200, 200, 30));
                // Two pixels are now coloured, so the bitmap is no longer grey.
                Assert.False(ImageUtilities.IsGrayScale(bitmap));

                int[] histogram = new int[256];
                ImageUtilities.GreyHistogram(bitmap, histogram);
                Assert.Equal(4, histogram[10]);
                Assert.Equal(2, histogram[200]);
                // Only the six grey pixels are counted: four at level 10, two at level 200; the
                // two coloured ones add nothing.
                Assert.Equal(6, histogram.Sum());
            }
        }

        [Fact]
        public void IndexedBitmapFromAFileWithAShortPaletteIsCopiedWithItsColours()
        {
            string file = Path.Combine(Path.GetTempPath(), "h026pal" + Guid.NewGuid().ToString("N") + ".gif");
            using (var drawn = new Bitmap(4, 4))
            {
                drawn.SetPixel(1, 1, Color.Red);
                // Saving as GIF yields an indexed bitmap with a palette of fewer than 256 entries
                // when loaded back.
                drawn.Save(file, ImageFormat.Gif);
            }
            try
            {
                using (var loaded = new Bitmap(file))
                using (Bitmap copy = ImageUtilities.CopyBitmap(loaded))
                {
                    Assert.True(loaded.Palette.Entries.Length < 256);
                    Assert.Equal(loaded.PixelFormat, copy.PixelFormat);
                    // The copy must keep the indexed format and the colours of both the red pixel
                    // and a plain one.
                    Assert.Equal(loaded.GetPixel(1, 1), copy.GetPixel(1, 1));
                    Assert.Equal(loaded.GetPixel(0, 0), copy.GetPixel(0, 0));
                }
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void OneBitConversionsKeepTheirThresholds()
        {
            using (var bitmap = new Bitmap(3, 1, PixelFormat.Format24bppRgb))
            {
                bitmap.SetPixel(0, 0, Color.Black);
                bitmap.SetPixel(1, 0, Color.FromArgb(1, 0, 0));
                bitmap.SetPixel(2, 0, Color.FromArgb(77, 77, 77));
                using (Bitmap anyLight = ImageUtilities.SimpleBitmapTo1Bpp(bitmap))
                using (Bitmap bright = ImageUtilities.BitmapTo1Bpp(bitmap))
                {
                    Assert.Equal(PixelFormat.Format1bppIndexed, anyLight.PixelFormat);
                    // SimpleBitmapTo1Bpp turns any non-black pixel white, even (1, 0, 0).
                    Assert.Equal(new[] { 0, 255, 255 }, new[] { anyLight.GetPixel(0, 0).R, anyLight.GetPixel(1, 0).R, anyLight.GetPixel(2, 0).R }.Select(b => (int)b));
                    // BitmapTo1Bpp keeps the nearly black (1, 0, 0) black and turns (77, 77, 77)
                    // white.
                    Assert.Equal(new[] { 0, 0, 255 }, new[] { bright.GetPixel(0, 0).R, bright.GetPixel(1, 0).R, bright.GetPixel(2, 0).R }.Select(b => (int)b));
                }
            }
        }

        [Fact]
        public void StopWatchMeasuresElapsedTime()
        {
            var watch = new StopWatch();
            watch.Start("test");
            // Right after Start, and before Stop, the reported time is 0.
            Assert.Equal(0, watch.Seconds);
            Thread.Sleep(50);
            watch.Stop();
            Assert.InRange(watch.Seconds, 0.04, 5.0);
        }

        [Fact]
        public void DiskReportsFreeSpaceAndUsableDirectories()
        {
            float free = Disk.GetFreeMegabytes("/");
            float expected = new DriveInfo("/").TotalFreeSpace / 1048576f;
            // DriveInfo gives bytes, divided by 1048576 for megabytes; the result must be within
            // 10 % plus 1 MB.
            Assert.InRange(free, expected * 0.9f - 1, expected * 1.1f + 1);

            string dir = Path.GetTempPath();
            Assert.True(Disk.CanUseDirectory(dir));
            Assert.False(Disk.CanUseDirectory(Path.Combine(dir, Guid.NewGuid().ToString("N"))));
            // The temp folder is usable, while a folder that does not exist and the root are not.
            Assert.False(Disk.CanUseDirectory(Path.DirectorySeparatorChar.ToString()));
        }

        [Fact]
        public void DriveWhoseBusCannotBeQueriedCountsAsRemovable()
        {
            // "/" counts as removable and not USB.
            Assert.True(DeviceInformation.IsRemovable("/"));
            Assert.False(DeviceInformation.IsUsbDevice("/"));
        }

        [Fact]
        public void ConfigReaderCollectsRepeatedPropertiesAndInnerText()
        {
            string file = Path.Combine(Path.GetTempPath(), "h026hw" + Guid.NewGuid().ToString("N") + ".xml");
            File.WriteAllText(file, "<Device><Stage><Axis name=\"X\" max=\"100\"/><Axis name=\"Y\" max=\"50\"/></Stage>" +
                "<Camera><!-- c --><Model>DFC</Model></Camera></Device>");
            try
            {
                var reader = new ClassXMLConfigReader();
                var axes = reader.GetDeviceCoreProperty(file, "Stage", "Axis");
                Assert.Equal(2, axes.Count);
                // Each Axis element gives one list of its attribute values in document order.
                Assert.Equal(new object[] { "X", "100" }, ((System.Collections.ArrayList)axes[0]).ToArray());
                Assert.Equal(new object[] { "Axis", "name", "Y", "max", "50" },
                    ((System.Collections.ArrayList)reader.GetDeviceCoreProperty(file, "Stage", "**")[1]).ToArray());
                // For a child with inner text, the text is returned and the comment node is
                // skipped.
                Assert.Equal(new object[] { "DFC" }, reader.GetDeviceCoreProperty(file, "Camera", "Model").ToArray());
                Assert.Equal("Model", reader.GetDeviceCoreNode(file, "Camera", "Model").Name);
                // A missing file gives an empty result and a missing section a null node, not
                // exceptions.
                Assert.Empty(reader.GetDeviceCoreProperty(file + ".missing", "Stage", "Axis"));
                Assert.Null(reader.GetDeviceCoreNode(file, "Lamp", "Power"));
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void ConfigReaderFindsTheUnitWithTheGivenAttributeValue()
        {
            var doc = new System.Xml.XmlDocument();
            doc.LoadXml("<ahmconfig><configurations><unit id=\"IMAGING-IMAGE-ACQUISITION\" name=\"simcam\"/>" +
                "<unit id=\"MICROSCOPE\" name=\"detect-a-discovery\"/></configurations></ahmconfig>");
            var reader = new ClassXMLConfigReader();
            // The section and node names are both "configurations", which returns that element
            // itself.
            var configurations = reader.GetDeviceCoreNode(doc.DocumentElement, "configurations", "configurations");

            Assert.Equal("detect-a-discovery",
                reader.FindSubNodeWithAttribute(configurations, "unit", "id", "MICROSCOPE").GetAttribute("name"));
        }

        [Fact]
        public void HistogramFillsTheAreaUnderTheCurveUpToItsTallestBin()
        {
            using (var control = new ImageHistogramCtrl())
            {
                var histogram = new int[256];
                // One filled bin makes bin 200 the tallest, so its column reaches the top of the
                // curve.
                histogram[200] = 10000;
                control.Histogram = histogram;
                var box = (PictureBox)control.Controls[0];
                MethodInfo paint = typeof(ImageHistogramCtrl).GetMethod("pictureBox1_Paint", BindingFlags.NonPublic | BindingFlags.Instance);
                using (var bitmap = new Bitmap(box.Width, box.Height))
                {
                    using (var g = Graphics.FromImage(bitmap))
                        paint.Invoke(control, new object[] { box, new PaintEventArgs(g, new Rectangle(Point.Empty, box.Size)) });
                    // Bin 200 sits at 5 + 200 * (298 - 10) / 255 = 231 and reaches the top.
                    Assert.Equal(Color.Gray.ToArgb(), bitmap.GetPixel(231, 2).ToArgb());
                    // At x 60, above empty bins, the top row stays the white background.
                    Assert.Equal(Color.White.ToArgb(), bitmap.GetPixel(60, 2).ToArgb());

                    // With false colour on, the area under the curve is redrawn in red instead of
                    // grey.
                    control.ApplyFalseColour(true, Color.Red, false);
                    using (var g = Graphics.FromImage(bitmap))
                        paint.Invoke(control, new object[] { box, new PaintEventArgs(g, new Rectangle(Point.Empty, box.Size)) });
                    Assert.Equal(Color.Red.ToArgb(), bitmap.GetPixel(231, 2).ToArgb());
                }
            }
        }
        [Fact]
        public void NewFolderNameRejectsCharactersInvalidInFileNames()
        {
            // The form type is not public, so it is fetched by name and created through its
            // non-public constructor.
            Type formType = typeof(FolderViewControl).Assembly.GetType("VelmeTro.Framework.NewFolderNameForm");
            using (var form = (Form)Activator.CreateInstance(formType, true))
            {
                MethodInfo keyPress = formType.GetMethod("FolderNameTextBox_KeyPress", BindingFlags.NonPublic | BindingFlags.Instance);
                Func<char, bool> rejected = c =>
                {
                    var e = new KeyPressEventArgs(c);
                    keyPress.Invoke(form, new object[] { form, e });
                    // Handled set by the handler means the key was rejected.
                    return e.Handled;
                };
                Assert.True(rejected(Path.GetInvalidFileNameChars()[0]));
                Assert.True(rejected('/'));
                Assert.False(rejected('a'));
                // Letters and backspace pass, so editing still works.
                Assert.False(rejected('\b'));
            }
        }

        [Fact]
        public void FolderTreeListsAFolderMadeForTheRunOpensTheDriveAndSelectsTheFolderItIsSentTo()
        {
            string desktop = Path.Combine(Path.GetTempPath(), "h026desk" + Guid.NewGuid().ToString("N"));
            string made = Path.Combine(desktop, "Made for the run");
            Directory.CreateDirectory(made);
            string oldDesktop = Environment.GetEnvironmentVariable("XDG_DESKTOP_DIR");
            // The desktop is pointed at a fresh folder holding one subfolder made for the run.
            Environment.SetEnvironmentVariable("XDG_DESKTOP_DIR", desktop);
            try
            {
                using (var form = new Form())
                {
                    var folders = new FolderViewControl { Dock = DockStyle.Fill };
                    form.Controls.Add(folders);
                    form.Show();
                    folders.InitialiseFolderTree();
                    var tree = (RALVONOTreeView)folders.Controls[0];
                    DateTime end = DateTime.Now.AddSeconds(20);
                    // The tree is disabled while it fills; messages are pumped for up to 20 s
                    // until it becomes enabled.
                    while (!tree.Enabled && DateTime.Now < end)
                    {
                        Application.DoEvents();
                        Thread.Sleep(20);
                    }
                    TreeNode desktopNode = tree.Nodes[0];
                    Assert.Equal("Desktop", desktopNode.Text);
                    TreeNode madeNode = desktopNode.Nodes.Cast<TreeNode>().FirstOrDefault(n => n.Text == "Made for the run");
                    Assert.NotNull(madeNode);
                    // Folder nodes store their path with a trailing separator in Tag.
                    Assert.Equal(made + Path.DirectorySeparatorChar, madeNode.Tag);

                    // My Computer's drive "/" lists its folders.
                    TreeNode drive = tree.Nodes[0].Nodes[1].Nodes.Cast<TreeNode>().First(n => (string)n.Tag == "/");
                    Assert.NotEmpty(drive.Nodes);

                    // The default / last folder, given as it is stored (no trailing separator), is selected.
                    folders.ExpandTofolder(made);
                    // The path is given without the trailing separator, but the selected folder
                    // reports it with one.
                    Assert.Equal(made + Path.DirectorySeparatorChar, folders.SelectedFolder);
                }
            }
            finally
            {
                Environment.SetEnvironmentVariable("XDG_DESKTOP_DIR", oldDesktop);
                Directory.Delete(desktop, true);
            }
        }

        [Fact]
        public void InsertedTabPageTakesItsPlaceAmongTheTabs()
        {
            using (var tabs = new RALVONOTabControlImaging())
            {
                var a = new RALVONOTabPageImaging("A");
                var b = new RALVONOTabPageImaging("B");
                var c = new RALVONOTabPageImaging("C");
                tabs.TabPages.Add(a);
                tabs.TabPages.Add(c);
                // Insert must also reorder the child controls, so B is placed between A and C
                // among the tabs.
                tabs.TabPages.Insert(1, b);
                Assert.Equal(new[] { "A", "B", "C" }, tabs.Controls.Cast<Control>().Select(p => p.Text));
                tabs.TabPages.Remove(c);
                Assert.Equal(new[] { "A", "B" }, tabs.Controls.Cast<Control>().Select(p => p.Text));
                // After C is removed, B keeps index 1.
                Assert.Equal(1, tabs.TabPages.IndexOf(b));
            }
        }
    }
}
