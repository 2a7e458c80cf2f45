/*
 * Checks the still-image viewer and its gallery against real LEAD images. One test copies a solid
 * image and pastes it between two others; another feeds the gallery a file list in which one path
 * does not exist. The gallery test pumps the message loop until thumbnails appear.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Leadtools;
using VelmeTro.Framework;
using Xunit;

namespace VelmeTro.Tests
{
    /// <summary>The still-image viewer of part 013 on the LEAD raster view.</summary>
    public class Part013ViewerTests
    {
        /// <summary>
        /// A 64x48 image of one colour; the RasterImage is built while the bitmap and its Graphics
        /// are still open.
        /// </summary>
        static RasterImage Solid(Color color)
        {
            using (var bitmap = new Bitmap(64, 48))
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.Clear(color);
                return new RasterImage(bitmap);
            }
        }

        [Fact]
        public void AnImageCopiedInTheViewerIsPastedOverAnotherOne()
        {
            var services = new TestServices { UserManager = new UserManager() };
            // Points the user manager's private preference file into the test's own application
            // data folder.
            typeof(UserManager).GetField("userPrefsFile", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(services.UserManager, Path.Combine(services.UserAppDataPath, "User Preferences.xml"));
            using (var gallery = new ImageGalleryControl())
            using (var viewer = new LASImageViewerControl(gallery, null, services))
            {
                viewer.State = ImageViewerState.Still;
                // Red is shown and copied, then blue replaces it, so only the clipboard still
                // holds red at the paste.
                viewer.ShowImage(Solid(Color.Red), "red.png");
                viewer.CopyStillImageToClipboard();
                viewer.ShowImage(Solid(Color.Blue), "blue.png");

                viewer.PasteFromClipboard();

                using (RasterImage shown = viewer.GetCurrentStillImage())
                {
                    // Any pixel of the solid image would do; (10, 10) lies inside the 64x48 area.
                    RasterColor pixel = shown.GetPixelColor(10, 10);
                    Assert.Equal(new[] { 255, 0, 0 }, new int[] { pixel.R, pixel.G, pixel.B });
                }
            }
        }

        [Fact]
        public void AFileGoneBeforeTheGalleryBuildsItsThumbnailIsLeftOut()
        {
            string folder = new TestServices().UserAppDataPath;
            string image = Path.Combine(folder, "image.png");
            using (var bitmap = new Bitmap(64, 48))
                bitmap.Save(image);
            using (var form = new Form { Size = new Size(700, 300) })
            {
                var gallery = new ImageGalleryControl { Dock = DockStyle.Bottom };
                form.Controls.Add(gallery);
                form.Show();
                try
                {
                    // gone.png is never written, only image.png, and it comes first in the list.
                    gallery.AddFilesFromList(new List<string> { Path.Combine(folder, "gone.png"), image });
                    // Waits up to 20 seconds for at least one thumbnail; exactly one must then be
                    // there.
                    Part014GalleryTests.WaitFor(() => gallery.Thumbnails.Count >= 1);
                    Assert.Equal(1, gallery.Thumbnails.Count);
                }
                finally { gallery.Destroy(); }
            }
        }
    }
}
