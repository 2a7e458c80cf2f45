/*
 * Two GUI tests: F5 on the full-screen item of the Options menu turns full screen off, and the
 * browse control's file info shows an uncalibrated image's size in pixels. Private fields of
 * GUIManager and BrowseControl are set or read by reflection.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using VelmeTro.Framework;
using VelmeTro.GUI;
using Xunit;

namespace VelmeTro.Tests
{
    public class Part013BrowseTests
    {
        const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

        [Fact]
        public void F5OnTheOptionsMenuTogglesFullScreen()
        {
            var gui = new GUIManager();
            var options = new ToolStripMenuItem("Options");
            // SetupFullScreenMenu adds its item to the menu held in this private field, so the
            // field is set first; the item then sits first in the drop-down.
            typeof(GUIManager).GetField("_optionsMenuItem", Any).SetValue(gui, options);
            typeof(GUIManager).GetMethod("SetupFullScreenMenu", Any).Invoke(gui, null);
            var fullScreen = (ToolStripMenuItem)options.DropDownItems[0];
            using (var form = new Form())
            {
                var menu = new MenuStrip();
                menu.Items.Add(options);
                form.Controls.Add(menu);
                form.MainMenuStrip = menu;
                // The form is shown so that its handle exists and the key goes through the form's
                // preprocessing, where main-menu shortcuts are matched.
                form.Show();
                gui.FullScreenModeEnabled = true;
                // Full screen is on (with no viewer form open, so only its check state turns over): F5 ends it.
                fullScreen.Checked = true;
                // A WM_KEYDOWN with F5 as wParam; PreProcessMessage passes it on to the menu
                // strip's shortcut handling.
                var key = Message.Create(form.Handle, 0x100 /* WM_KEYDOWN */, (IntPtr)Keys.F5, IntPtr.Zero);
                form.PreProcessMessage(ref key);
                Assert.False(fullScreen.Checked);
            }
        }

        [Fact]
        public void ImageSizeCalShowsWidthByHeight()
        {
            string file = Path.Combine(Path.GetTempPath(), "h013size" + Guid.NewGuid().ToString("N") + ".bmp");
            using (var bitmap = new Bitmap(640, 480)) bitmap.Save(file, System.Drawing.Imaging.ImageFormat.Bmp);
            try
            {
                using (var browse = new BrowseControl(null))
                {
                    // The file info panel is extended before the update that fills its text boxes.
                    browse.FileInfoPanel.PanelState = ControlPanelState.Extended;
                    browse.CurrentImageFile = file;
                    browse.UpdateDisplayedFileInfo();
                    var text = (RALVONOTextBox)typeof(BrowseControl).GetField("ralvonoTextBoxImSizeCal", Any).GetValue(browse);
                    // With no calibration beside the image, the 640x480 bitmap is shown as a size
                    // in pixels.
                    Assert.Equal("640 x 480 Pixels", text.Text);
                }
            }
            finally
            {
                File.Delete(file);
                // The file name plus ".xml" beside the image is deleted as well.
                File.Delete(file + ".xml");
            }
        }
    }
}
