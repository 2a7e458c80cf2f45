using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using VelmeTro.Framework;
using VelmeTro.General;
using VelmeTro.GUI;
using VelmeTro.SubControls;
using VelmeTro.Win32;
using Xunit;

namespace VelmeTro.Tests
{
    /// <summary>The gallery and dialogs of part 014 as the viewer's gallery (013) uses them, under Xvfb.</summary>
    public class Part014GalleryTests
    {
        const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

        [DllImport("libX11.so.6")] static extern IntPtr XOpenDisplay(IntPtr name);
        [DllImport("libX11.so.6")] static extern int XSendEvent(IntPtr display, IntPtr window, bool propagate, IntPtr mask, long[] xevent);
        [DllImport("libX11.so.6")] static extern int XCloseDisplay(IntPtr display);
        [DllImport("libX11.so.6")] static extern int XSetInputFocus(IntPtr display, IntPtr window, int revertTo, IntPtr time);

        /// <summary>A left click at (x, y) of the control as the X server hands it to the program (motion, press, release).</summary>
        static void XClick(Control control, int x, int y)
        {
            IntPtr display = XOpenDisplay(IntPtr.Zero);
            foreach (int type in new[] { 6, 4, 5 })
            {
                var xevent = new long[24]; // XMotionEvent, XButtonEvent: type, window, x|y, state|button, same_screen
                xevent[0] = type; xevent[4] = (long)control.Handle; xevent[8] = x | (long)y << 32;
                xevent[10] = type == 6 ? 0 : (type == 5 ? 0x100 : 0) | 1L << 32; xevent[11] = 1;
                XSendEvent(display, control.Handle, false, IntPtr.Zero, xevent);
            }
            XCloseDisplay(display);
        }

        /// <summary>
        /// Runs the test on the gallery of the viewer (and its thumbnail panel), docked at the bottom of a form: an image
        /// in view, then more imported. The gallery ends as the program ends it (Destroy, its threads' quit) before the
        /// form is disposed.
        /// </summary>
        static void GalleryWith(int images, Action<ImageGalleryControl, Control> test)
        {
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "part014-" + Guid.NewGuid().ToString("N"))).FullName;
            var files = Enumerable.Range(0, images).Select(i => Path.Combine(folder, "image" + i + ".png")).ToList();
            foreach (string file in files)
                using (var bitmap = new Bitmap(64, 48))
                using (Graphics g = Graphics.FromImage(bitmap))
                {
                    g.Clear(Color.Red);
                    bitmap.Save(file);
                }
            using (var form = new Form { Size = new Size(700, 300) })
            {
                var gallery = new ImageGalleryControl { Dock = DockStyle.Bottom };
                form.Controls.Add(gallery);
                form.Show();
                try
                {
                    gallery.Add(files[0]);
                    WaitFor(() => gallery.Thumbnails.Count >= 1);
                    gallery.AddFilesFromList(files.Skip(1).ToList());
                    WaitFor(() => gallery.Thumbnails.Count >= images);
                    Assert.Equal(images, gallery.Thumbnails.Count);
                    // the thumbnails the gallery draws (up to m_End) have their images from its thumbnail thread
                    WaitFor(() => gallery.Thumbnails.Cast<ImageThumbnailControl>().Take((int)typeof(RALVONOGallery).GetField("m_End", Any).GetValue(gallery) + 1).All(t => !t.HasDefaultImage));
                    test(gallery, (Control)typeof(RALVONOGallery).GetField("Panel", Any).GetValue(gallery));
                }
                finally { gallery.Destroy(); }
            }
        }

        internal static void WaitFor(Func<bool> condition)
        {
            for (DateTime until = DateTime.Now.AddSeconds(20); !condition() && DateTime.Now < until; System.Threading.Thread.Sleep(20))
                Application.DoEvents();
        }

        [Fact]
        public void AThumbnailsMenuRunsTheItemClickedFirst()
        {
            GalleryWith(4, (gallery, panel) =>
            {
                RALVONOContextMenu menu = gallery.Thumbnails[0].RALVONOContextMenu;
                Part014Tests.Later(300, () =>
                {
                    object popup = typeof(RALVONOContextMenu).GetField("m_PopupMenu", Any).GetValue(menu);
                    var dropDown = (ToolStripDropDown)typeof(PopupMenu).GetField("m_DropDown", Any).GetValue(popup);
                    ToolStripItem selectAll = dropDown.Items[0];
                    XClick(dropDown, selectAll.Bounds.X + 10, selectAll.Bounds.Y + selectAll.Height / 2);
                });
                // a menu the click did not reach is closed after a while
                Part014Tests.Later(2000, () => menu.Hide());

                // the right click on the first thumbnail that opens the menu
                WindowsAPI.SendMessage(panel.Handle, 0x0204, 2, Tools.MAKEWPARAM(20, 20));
                WindowsAPI.SendMessage(panel.Handle, 0x0205, 0, Tools.MAKEWPARAM(20, 20));

                Assert.Equal(4, gallery.SelectedItems.Count);
            });
        }

        [Fact]
        public void AMessageBoxOverADialogClosesByItsCloseButton()
        {
            DialogResult answer = DialogResult.None;
            using (var dialog = new RALVONOForm { Size = new Size(300, 200) })
            {
                Part014Tests.Later(300, () =>
                {
                    // the dialog has the keyboard, as the X server gives it (xdotool windowfocus; no window manager)
                    IntPtr display = XOpenDisplay(IntPtr.Zero);
                    XSetInputFocus(display, dialog.Handle, 2, IntPtr.Zero);
                    XCloseDisplay(display);
                    RALVONOMessageBox box = null;
                    Part014Tests.Later(300, () =>
                    {
                        box = Part014Tests.OpenMessageBox();
                        Part014Tests.Click(box.Controls.OfType<PictureBox>().Single(p => p.Name == "CloseBtnBox"), 5, 5);
                    });
                    // a box the close button did not close is answered OK after a while
                    Part014Tests.Later(2000, () => { if (!box.IsDisposed && box.Visible) box.DialogResult = DialogResult.OK; });
                    answer = RALVONOMessageBox.Show(dialog, "The name is not a valid file name.", "Rename", MessageBoxButtons.OKCancel, MessageBoxIcon.Error);
                    dialog.DialogResult = DialogResult.OK;
                });
                dialog.ShowDialog();
            }
            Assert.Equal(DialogResult.Cancel, answer);
        }

        [Fact]
        public void EveryThumbnailInViewIsDrawnWhenMoreAreAddedThanFit()
        {
            GalleryWith(8, (gallery, panel) =>
            {
                Application.DoEvents();
                using (var shown = new Bitmap(panel.Width, panel.Height))
                {
                    panel.DrawToBitmap(shown, new Rectangle(Point.Empty, panel.Size));
                    int step = gallery.Thumbnails[0].Width + 1;
                    // each thumbnail whose middle is in view shows its red image (at the left of its text)
                    for (int x = step / 2; x < panel.Width; x += step)
                        Assert.True(Enumerable.Range(0, panel.Height).Any(y => shown.GetPixel(x - step / 4, y).ToArgb() == Color.Red.ToArgb()), "thumbnail at " + x);
                }
            });
        }
    }
}
