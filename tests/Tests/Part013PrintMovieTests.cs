/*
 * Drives larger parts of the framework as a user would: a printed page with header and footer
 * drawn into a PostScript file through libgdiplus, a hand-built uncompressed AVI played, paused
 * and resumed in the image viewer, and the exit question asked when the main form closes. Private
 * members are reached by reflection, Pump runs the message loop while a condition is awaited, and
 * timers close message boxes so that no modal box blocks a test.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Moq;
using VelmeTro.Framework;
using VelmeTro.Framework.ImageViewer;
using VelmeTro.GUI;
using VelmeTro.Imaging;
using Xunit;
using VelmeTro.SubControls;
using LiveViewer = VelmeTro.Framework.LiveImageViewer.LiveImageViewer;
using TheFramework = VelmeTro.Framework.Framework;

namespace VelmeTro.Tests
{
    /// <summary>
    /// In the same collection as the other tests that use the simulated device.
    /// </summary>
    [Collection("hardware")]
    public class Part013PrintMovieTests
    {
        /// <summary>
        /// Public and private instance members, for the fields, handlers and methods these tests
        /// reach.
        /// </summary>
        const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

        // Mono's printer graphics: libgdiplus draws the page into a PostScript file (no printer needed).
        [DllImport("gdiplus")] static extern int GdipGetPostScriptGraphicsContext(string file, int width, int height, double dpiX, double dpiY, ref IntPtr graphics);
        /// <summary>
        /// Writes the page drawn on the context to the file; it is called before the Graphics over
        /// the context is disposed.
        /// </summary>
        [DllImport("gdiplus")] static extern int GdipGetPostScriptSavePage(IntPtr graphics);

        static void Pump(Func<bool> until, double seconds = 3)
        {
            // Runs Application.DoEvents every 10 ms until the condition holds or the time runs
            // out; it does not fail on timeout, so the caller asserts afterwards.
            for (DateTime end = DateTime.Now.AddSeconds(seconds); !until() && DateTime.Now < end; System.Threading.Thread.Sleep(10)) Application.DoEvents();
        }

        [Fact]
        public void ThePrintedPageHoldsTheHeaderAtTheTopAndTheFooterAtTheBottomMargin()
        {
            var users = new UserManager();
            var folder = new TestServices();
            // The preferences file is moved into the TestServices folder before the six header and
            // footer texts are saved.
            typeof(UserManager).GetField("userPrefsFile", Any).SetValue(users, Path.Combine(folder.UserAppDataPath, "User Preferences.xml"));
            foreach (string line in new[] { "header", "footer" })
                foreach (string place in new[] { "left", "centre", "right" })
                    users.SaveUserPreference(line + place + "TextDefinition", place + " " + line, null);
            var services = new Mock<IFrameworkServices>();
            services.Setup(s => s.UserManager).Returns(users);
            services.Setup(s => s.GUIManager.ImageViewer).Returns(new Mock<IImageViewer>().Object);
            var model = new Mock<IImagePrinterModel>();
            var document = new PrintDocument();
            model.Setup(m => m.Document).Returns(document);
            model.Setup(m => m.PrintHeader).Returns(true);
            model.Setup(m => m.PrintFooter).Returns(true);
            Type presenter = typeof(ImagePrinterModel).Assembly.GetType("VelmeTro.Framework.ImagePrinterPresenter");
            // The presenter type is internal; creating it over the mocked model is what makes the
            // document draw the header and footer, and the instance itself is not kept.
            Activator.CreateInstance(presenter, Any, null, new object[] { new Mock<IImagePrinterView>().Object, model.Object, null, services.Object }, null);

            // A letter page as Mono's printing makes it (in points, 300 dpi), its page printed as the document prints it.
            string file = Path.Combine(folder.UserAppDataPath, "page.ps");
            IntPtr context = IntPtr.Zero;
            // 612 x 792 points is an 8.5 x 11 inch page.
            GdipGetPostScriptGraphicsContext(file, 612, 792, 300, 300, ref context);
            using (Graphics g = Graphics.FromHdc(context))
            {
                // The protected OnPrintPage is invoked directly; in hundredths of an inch the
                // margins run from 100 to 750 across and 100 to 1000 down, one inch on each side
                // of an 8.5 x 11 page.
                typeof(PrintDocument).GetMethod("OnPrintPage", Any).Invoke(document, new object[] { new PrintPageEventArgs(g, new Rectangle(100, 100, 650, 900), new Rectangle(0, 0, 850, 1100), new PageSettings()) });
                GdipGetPostScriptSavePage(context);
            }

            // What the page shows, in points from the bottom left: from the 1 inch margins at left, top (720) and bottom (72).
            var box = Regex.Matches(File.ReadAllText(file), @"%%BoundingBox: (\d+) (\d+) (\d+) (\d+)").Cast<System.Text.RegularExpressions.Match>().Last();
            int[] bounds = Enumerable.Range(1, 4).Select(i => int.Parse(box.Groups[i].Value)).ToArray();
            // 72 points is the one-inch left margin; the top of the drawing should reach close to
            // 720 (792 minus 72) and its bottom near 72, with room for the text's own extent.
            Assert.InRange(bounds[0], 72, 80);
            Assert.InRange(bounds[1], 70, 90);
            Assert.InRange(bounds[2], 530, 545);
            Assert.InRange(bounds[3], 700, 720);
        }

        [Fact]
        public void AnUncompressedMovieInTheViewerPlaysAtItsFrameRateStopsAndGoesOnToItsEnd()
        {
            PluginManager manager;
            Mock<IFrameworkServices> services;
            OwnerApplication owner;
            var gui = new Mock<IGUIManager>();
            var main = new Form();
            gui.Setup(g => g.GetMainForm()).Returns(main);
            Part024StartTests.CameraPlugins(new UserManager(), gui.Object, out manager, out services, out owner);
            var view = (ImageViewerView)manager.CreatePlugin("ImageViewerView", owner);
            // The viewer control, its movie bar, play button and live viewer are private fields;
            // play calls the button's click handler directly.
            var viewer = (LASImageViewerControl)typeof(ImageViewerView).GetField("theViewerControl", Any).GetValue(view);
            var bar = (LASMoviePlayControl)typeof(LASImageViewerControl).GetField("_moviePlayerControl", Any).GetValue(viewer);
            var button = (Control)typeof(LASMoviePlayControl).GetField("_playBTN", Any).GetValue(bar);
            var live = (LiveViewer)typeof(LASImageViewerControl).GetField("_dxViewer", Any).GetValue(viewer);
            Action play = () => typeof(LASMoviePlayControl).GetMethod("_playBTN_Click", Any).Invoke(bar, new object[] { button, EventArgs.Empty });
            Func<int> shown = () =>
            {
                var renderer = (IImageStreamRenderer)typeof(LiveViewer).GetProperty("ActiveLiveRenderer", Any).GetValue(live);
                // The red value at (0,0) gives the frame index: grey 40k + 40 divided by 40, minus
                // 1, is k, and -1 means no image yet.
                using (var image = (Bitmap)renderer.GetCurrentImage()) return image == null ? -1 : image.GetPixel(0, 0).R / 40 - 1;
            };
            // An uncompressed AVI of 6 grey 8 x 8 frames (frame k at grey 40 k + 40), 50 ms each.
            var movi = new MemoryStream();
            var m = new BinaryWriter(movi);
            // Each frame chunk is "00db", its size of 192 bytes (8 x 8 pixels at 3 bytes) and the
            // pixel bytes.
            for (int k = 0; k < 6; k++) { m.Write("00db".ToCharArray()); m.Write(192); m.Write(Enumerable.Repeat((byte)(40 * k + 40), 192).ToArray()); }
            var avi = new MemoryStream();
            var w = new BinaryWriter(avi);
            // The RIFF size 152 + movi length covers "AVI " (4), the hdrl list (8 + 128) and the
            // movi list header (12).
            w.Write("RIFF".ToCharArray()); w.Write(152 + (int)movi.Length); w.Write("AVI LIST".ToCharArray()); w.Write(128); w.Write("hdrlavih".ToCharArray());
            // The main header is 56 bytes: 50000 microseconds per frame (50 ms), 12 zero bytes, 6
            // frames and 36 zero bytes.
            w.Write(56); w.Write(50000); w.Write(new byte[12]); w.Write(6); w.Write(new byte[36]);
            // The stream list holds only a 40-byte bitmap header: size 40, width and height 8, one
            // plane and 24 bits per pixel.
            w.Write("LIST".ToCharArray()); w.Write(52); w.Write("strlstrf".ToCharArray()); w.Write(40); w.Write(40); w.Write(8); w.Write(8); w.Write((short)1); w.Write((short)24); w.Write(new byte[24]);
            w.Write("LIST".ToCharArray()); w.Write(4 + (int)movi.Length); w.Write("movi".ToCharArray()); w.Write(movi.ToArray());
            string movie = Path.Combine(services.Object.UserAppDataPath, "movie.avi");
            File.WriteAllBytes(movie, avi.ToArray());
            // A movie that fails to play says so in a message box: answered, so that the test goes on.
            var answer = new Timer { Interval = 200 };
            // Runs on the UI thread every 200 ms and closes any open message box, so a failed
            // playback cannot block the test.
            answer.Tick += (s, e) => { foreach (var box in Application.OpenForms.OfType<RALVONOMessageBox>().ToList()) box.Close(); };
            answer.Start();
            try
            {
                viewer.ShowImage(movie, true);
                Assert.Equal(ImageViewerState.Still, viewer.State);

                DateTime start = DateTime.Now;
                play();
                Pump(() => shown() >= 2);
                Assert.True(shown() >= 2, "frame shown: " + shown());
                // Two 50 ms frame steps take at least 100 ms; 90 ms leaves some tolerance.
                Assert.True(DateTime.Now - start >= TimeSpan.FromMilliseconds(90), "two frames in " + (DateTime.Now - start));
                Assert.NotNull(((ToolBarBtn)button).Image);

                play(); // the button shows Stop while the movie plays
                // Pressing the button while the movie plays pauses it.
                Assert.Equal(MoviePlayerState.Paused, live.MoviePlayer.PlayerState);
                Pump(() => false, 0.1);
                int stopped = shown();
                // After settling for 0.1 s the frame and position are captured, and they must not
                // change over the next second.
                double position = live.MoviePlayer.PlaybackPosition;
                Pump(() => false, 1);
                Assert.Equal(stopped, shown());
                Assert.Equal(position, live.MoviePlayer.PlaybackPosition);

                // Playing again resumes from the pause and runs on to frame 5, the last, after
                // which the viewer returns to Still and the player to Stopped.
                play();
                Pump(() => shown() == 5);
                Assert.Equal(5, shown());
                Pump(() => viewer.State == ImageViewerState.Still);
                Assert.Equal(ImageViewerState.Still, viewer.State);
                Assert.Equal(MoviePlayerState.Stopped, live.MoviePlayer.PlayerState);
                Assert.NotNull(((ToolBarBtn)button).Image);
            }
            finally
            {
                answer.Dispose();
                manager.DestroyPlugin(view);
                main.Dispose();
            }
        }

        [Fact]
        public void ExitAsksWhetherToQuitTheProgramWithOneQuestionMark()
        {
            var timer = new Timer { Interval = 200 };
            string question = null;
            timer.Tick += (s, e) =>
            {
                // Only visible boxes are answered; setting DialogResult on a modal form closes it
                // with No.
                foreach (var box in Application.OpenForms.OfType<RALVONOMessageBox>().Where(f => f.Visible).ToList())
                {
                    string text = box.Controls.OfType<Label>().First().Text;
                    // Only the text that asks about quitting is recorded, so other boxes answered
                    // on the way do not count.
                    if (text.Contains("quit")) question = text;
                    box.DialogResult = DialogResult.No; // also the hardware set-up's, when no device configuration is found
                }
            };
            Form main = null;
            try
            {
                var framework = new TheFramework();
                // Initialise is given a splash screen in its private field before it runs.
                typeof(TheFramework).GetField("splash", Any).SetValue(framework, new SplashScreen());
                timer.Start();
                typeof(TheFramework).GetMethod("Initialise", Any).Invoke(framework, null);
                main = ((GUIManager)framework.GUIManager).GetMainForm();
                // Closing the main form raises the quit question, which the timer records and
                // answers No.
                main.Close();

                // The exact text also checks that the question ends with a single question mark.
                Assert.Equal("Would you like to quit the program?", question);
            }
            finally
            {
                timer.Dispose();
                if (main != null) main.Dispose();
            }
        }
    }
}
