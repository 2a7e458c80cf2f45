using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Moq;
using VelmeTro.Framework;
using VelmeTro.Framework.DisplayEngine;
using Xunit;

namespace VelmeTro.Tests
{
    [Collection("hardware")]
    public class Part004CalibrationTests
    {
        /// <summary>
        /// Preferences → Magnification: the row's Length cell puts the distance line on the live viewer and the
        /// typed length calibrates the row; its factor is the camera's pixel size over the micrometres per pixel.
        /// </summary>
        [Fact]
        public void TypedLengthOverTheLiveLineGivesThePixelSizeOverMicronsPerPixel()
        {
            // A 640x480 live viewer showing a 320x240 image (zoom 2), the Options menu and the magnification page.
            var viewer = new ImageOverlayViewer { Size = new Size(640, 480) };
            viewer.CreateControl();
            viewer.BackgroundImage = new Bitmap(320, 240);
            var imageViewer = new Mock<IImageViewer>();
            imageViewer.Setup(v => v.DxViewer).Returns(viewer);
            var options = new ToolStripMenuItem("Options");
            var mainForm = new Form();
            var gui = new Mock<IGUIManager>();
            gui.Setup(g => g.ImageViewer).Returns(imageViewer.Object);
            gui.Setup(g => g.OptionsMenu).Returns(options);
            gui.Setup(g => g.GetMainForm()).Returns(mainForm);
            var rows = new List<MagnificationSetting> { new MagnificationSetting("10", "10", 1.0) { Unit = UnitStrings.Microns } };
            var page = new Mock<IMagnificationPreferencesView>();
            page.Setup(p => p.Magnifications).Returns(rows);
            page.Setup(p => p.MagnificationTabPage).Returns(new TabPage("Magnification"));

            // The plug-ins as LAS EZ creates them, with the simulated camera (6.45 um pixels) connected.
            PluginManager manager;
            Mock<IFrameworkServices> services;
            OwnerApplication owner;
            Part024StartTests.CameraPlugins(new UserManager(), gui.Object, out manager, out services, out owner);
            var preferences = (PreferencesView)manager.CreatePlugin("PreferencesView", owner);
            preferences.AddMagnificationPage(page.Object, delegate { });
            preferences.Activate();
            Assert.NotNull(manager.CreatePlugin("LiveAnnotationViewPlugIn", owner));

            // Options → Preferences (modeless), the row's Length cell double-clicked, 500 um typed.
            options.DropDownItems[0].PerformClick();
            page.Raise(p => p.ShowDistanceLine += null, new RowEventArgs(0, 1));
            page.Raise(p => p.LengthValueChanged += null, new RowEventArgs(0, 500));

            // The line spans half the image, 160 pixels, 320 display pixels (the line adds 2; this viewer's zoom
            // factor is 1): 500 um / 322 pixels, and 6.45 / (500 / 322) = 4.1538.
            Assert.Equal(500.0 / 322, rows[0].CalibrationValue, 6);
            Assert.Equal(4.1538, rows[0].MagnificationFactor);

            // The row's magnification retyped (its calibration zeroed, the line gone), the line shown again for a
            // 250 um length, and OK clicked: OK calibrates the row with that line.
            page.Raise(p => p.MagnificationTextChanged += null, new RowEventArgs(0, 0));
            page.Raise(p => p.ShowDistanceLine += null, new RowEventArgs(0, 250));
            ((Button)mainForm.OwnedForms[0].AcceptButton).PerformClick();
            Assert.Equal(250.0 / 322, rows[0].CalibrationValue, 6);
        }
    }
}
