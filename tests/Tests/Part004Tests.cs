/*
 * Drives the imaging and annotation code on tiny known images: processing commands, annotation
 * files saved and loaded, live annotations burned in or saved beside a capture, manual
 * calibration, the processing tab and scale-bar rounding. TwoPixels builds a fresh 2x1 image for
 * each case, Pixel reads a colour back through a GDI+ conversion, and AssertPixel compares the
 * channels. Internal types such as AnnotationDataFile and LeadAnnotationManager, and private
 * members of LASProcessingCtrl, are reached by reflection through the assembly that holds
 * LineDrawMode. NewAnnotationManager builds a manager over an empty container for the tests that
 * need one.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using Leadtools;
using Leadtools.ImageProcessing;
using Leadtools.ImageProcessing.Color;
using Xunit;

namespace VelmeTro.Tests
{
    public class Part004Tests
    {
        /// <summary>
        /// Two clearly different colours, so after a flip, crop or rotation each pixel's source can
        /// be told apart.
        /// </summary>
        static readonly Color A = Color.FromArgb(10, 20, 30), B = Color.FromArgb(200, 100, 50);

        /// <summary>A 2x1 image: A on the left, B on the right.</summary>
        static RasterImage TwoPixels()
        {
            using (var bmp = new Bitmap(2, 1, PixelFormat.Format24bppRgb))
            {
                bmp.SetPixel(0, 0, A);
                bmp.SetPixel(1, 0, B);
                return new RasterImage(bmp);
            }
        }

        static Color Pixel(IRasterImage image, int x, int y)
        {
            // Each read converts the whole image to a GDI+ bitmap and disposes that bitmap once
            // the single pixel is taken.
            using (var bmp = (Bitmap)image.ConvertToGdiPlusImage()) return bmp.GetPixel(x, y);
        }

        static void AssertPixel(int r, int g, int b, Color c)
        {
            // Comparing arrays reports all three channels when it fails and leaves alpha out of
            // the check.
            Assert.Equal(new[] { r, g, b }, new[] { (int)c.R, (int)c.G, (int)c.B });
        }

        [Fact]
        public void ProcessingCommandsChangeTheKnownPixels()
        {
            IRasterImage image = TwoPixels();
            // Inversion takes each channel from 255: A (10,20,30) becomes (245,235,225).
            new InvertCommand().Run(image);
            AssertPixel(245, 235, 225, Pixel(image, 0, 0));

            image = TwoPixels();
            // The rectangle starts at x 1 and is 1 wide, so only the right pixel stays and B
            // becomes pixel 0.
            new CropCommand(new Rectangle(1, 0, 1, 1)).Run(image);
            Assert.Equal(1, image.Width);
            AssertPixel(B.R, B.G, B.B, Pixel(image, 0, 0));

            image = TwoPixels();
            // At contrast 1000 the darker A is driven to black and B to (255,72,0), the values the
            // test expects.
            new ChangeContrastCommand { Contrast = 1000 }.Run(image);
            AssertPixel(0, 0, 0, Pixel(image, 0, 0));
            AssertPixel(255, 72, 0, Pixel(image, 1, 0));

            image = TwoPixels();
            // Brightness 100 raises A from (10,20,30) to (36,46,56), 26 on each channel.
            new ContrastBrightnessIntensityCommand { Brightness = 100 }.Run(image);
            AssertPixel(36, 46, 56, Pixel(image, 0, 0));

            image = TwoPixels();
            new ConvertToColoredGrayCommand().Run(image);
            // A is expected to become the grey 18 on all three channels.
            AssertPixel(18, 18, 18, Pixel(image, 0, 0));
        }

        [Fact]
        public void AnnotationsSavedBesideTheImageComeBackWhenLoaded()
        {
            // The ruler is tagged 7 and the text object 8; the text holds characters that need
            // escaping in markup, so the saved file must keep them intact.
            var container = new LTANNLib.LEADRasterAnnotationClass();
            container.AnnCreate((short)LTANNLib.AnnObjectType.annRULER, true, true);
            int ruler = container.AnnObject;
            var xs = new LTRASTERVARIANTLib.LEADRasterVariant { ItemCount = 2 };
            var ys = new LTRASTERVARIANTLib.LEADRasterVariant { ItemCount = 2 };
            // The ruler runs from (10,20) to (40.5,60): dx 30.5 and dy 40 give sqrt(930.25 + 1600)
            // = 50.30, the distance checked after loading.
            xs.set_FloatItemValue(0, 10); xs.set_FloatItemValue(1, 40.5f);
            ys.set_FloatItemValue(0, 20); ys.set_FloatItemValue(1, 60);
            container.AnnSetPoints(ruler, xs, ys, 2);
            container.AnnSetTag(ruler, 7);
            container.AnnCreate((short)LTANNLib.AnnObjectType.annTEXT, true, true);
            container.AnnSetText(container.AnnObject, "label < & >", false);
            container.AnnSetTag(container.AnnObject, 8);

            // The image file is never written; only its name is used to derive the annotation file
            // name.
            string image = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".tif");
            // AnnotationDataFile is looked up by name in the assembly holding LineDrawMode, and
            // its static methods are invoked with a null target.
            Type dataFile = typeof(VelmeTro.Framework.LineDrawMode).Assembly.GetType("VelmeTro.Framework.AnnotationDataFile");
            string file = (string)dataFile.GetMethod("GetAnnotationFileName").Invoke(null, new object[] { image });
            dataFile.GetMethod("SaveAnnotations").Invoke(null, new object[] { container, file });
            try
            {
                // Loaded through the annotation manager, as the Annotation tab does for an opened image.
                object manager = NewAnnotationManager();
                Type m = manager.GetType();
                m.GetMethod("LoadAnnotationFile").Invoke(manager, new object[] { file });
                // Looking the ruler up by tag 7 in the reloaded container shows that tags survive
                // the save and load.
                int loadedRuler = (int)m.GetMethod("GetAnnotationFromTag").Invoke(manager, new object[] { 7 });
                Assert.Equal(LTANNLib.AnnObjectType.annRULER, m.GetMethod("DoAnnGetType").Invoke(manager, new object[] { loadedRuler }));
                Assert.Equal(50.3, (double)m.GetMethod("DoAnnGetDistance").Invoke(manager, new object[] { loadedRuler }), 2);
                // The text object is expected back as the ruler's label object rather than looked
                // up by its own tag.
                int label = (int)m.GetMethod("GetLabelObject").Invoke(manager, new object[] { loadedRuler });
                Assert.Equal("label < & >", m.GetMethod("DoAnnGetText").Invoke(manager, new object[] { label }));
            }
            finally
            {
                // Only the annotation file needs deleting, since the image file was never created.
                File.Delete(file);
            }
        }
    
        [Fact]
        public void LiveAnnotationsAreBurnedIntoTheCapturedImage()
        {
            // Live annotation vertices are normalised to the image (0..1).
            var model = new VelmeTro.Framework.LiveAnnotation.LiveAnnotationModel(5);
            // Vertices are fractions of the image, so on 40x20 the line at y 0.5 runs along row 10
            // from x 2 to x 30, 3 pixels wide.
            model.AddAnnotation(new VelmeTro.Framework.LiveAnnotation.PolylineAnnotation(Color.Red, 3, new[] { new PointF(0.05f, 0.5f), new PointF(0.75f, 0.5f) }));
            using (var bmp = new Bitmap(40, 20, PixelFormat.Format24bppRgb))
            {
                IRasterImage image = new RasterImage(bmp);
                model.BurnAnnotationsIntoImage(image);
                // (16,10) lies on the red line; (16,3) is well outside its width and keeps the
                // black of the new bitmap.
                Color c = Pixel(image, 16, 10);
                Assert.True(c.R > 200 && c.G < 60 && c.B < 60, c.ToString());
                AssertPixel(0, 0, 0, Pixel(image, 16, 3));
            }
        }

        [Fact]
        public void LiveAnnotationsSavedWithTheCapturedImageLoadAsFreehandLines()
        {
            var model = new VelmeTro.Framework.LiveAnnotation.LiveAnnotationModel(5);
            // On a 40x20 image the middle vertex (0.375, 0.2) is (15, 4), the point checked after
            // loading.
            var vertices = new[] { new PointF(0.05f, 0.5f), new PointF(0.375f, 0.2f), new PointF(0.75f, 0.6f) };
            model.AddAnnotation(new VelmeTro.Framework.LiveAnnotation.PolylineAnnotation(Color.Red, 3, vertices));
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(dir);
            string imageFile = Path.Combine(dir, "capture.tif");
            try
            {
                using (var bmp = new Bitmap(40, 20, PixelFormat.Format24bppRgb))
                {
                    // The bitmap is written as a TIFF first so the capture exists; the annotations
                    // are then loaded from its name plus ".LAN".
                    bmp.Save(imageFile, ImageFormat.Tiff);
                    model.SaveAnnotationsWithImage(new RasterImage(bmp), imageFile, true);
                }
                var loaded = new LTANNLib.LEADRasterAnnotationClass();
                Assert.Equal(0, loaded.AnnLoad(imageFile + ".LAN", 0));
                var handles = new System.Collections.Generic.List<int>();
                // AnnEnumerate raises OnAnnEnumerate for each object, so the handle list shows
                // that exactly one object was saved.
                loaded.OnAnnEnumerate += handles.Add;
                loaded.AnnEnumerate(loaded.AnnContainer, 0, null);
                int h = Assert.Single(handles);
                // The type is read from the AnnType property after AnnGetType, not from a return
                // value.
                loaded.AnnGetType(h);
                Assert.Equal(LTANNLib.AnnObjectType.annFREEHAND, loaded.AnnType);
                var xs = new LTRASTERVARIANTLib.LEADRasterVariant();
                var ys = new LTRASTERVARIANTLib.LEADRasterVariant();
                loaded.AnnGetPointX(h, xs);
                loaded.AnnGetPointY(h, ys);
                Assert.Equal(3, xs.ItemCount);
                Assert.Equal(15f, xs.get_FloatItemValue(1), 3);
                Assert.Equal(4f, ys.get_FloatItemValue(1), 3);
            }
            finally
            {
                // The recursive delete removes the TIFF and its .LAN file together.
                Directory.Delete(dir, true);
            }
        }
    
        [Fact]
        public void ManualCalibrationIsTheRulerLengthOverItsPixelsSavedToTheSelectedImages()
        {
            var view = new Moq.Mock<VelmeTro.Framework.IAnnotationView>();
            // 50 microns over 200 pixels is 0.25 microns per pixel, the value expected for each
            // file and for the manager.
            view.SetupGet(v => v.CalibrationRulerPixelCount).Returns(200);
            view.SetupGet(v => v.CalibrationRulerLength).Returns(50.0);
            view.SetupGet(v => v.CalibrationUnitsName).Returns("Microns");
            var thumbs = new System.Collections.ArrayList();
            foreach (string name in new[] { "a.tif", "b.tif" })
            {
                var thumb = new Moq.Mock<VelmeTro.Framework.IImageThumbnail>();
                thumb.SetupGet(t => t.ImageFilename).Returns(name);
                thumbs.Add(thumb.Object);
            }
            var gallery = new Moq.Mock<VelmeTro.Framework.IImageGallery>();
            gallery.SetupGet(g => g.SelectedThumbnails).Returns(thumbs);
            var saved = new System.Collections.Generic.Dictionary<string, VelmeTro.Framework.Calibration>();
            var io = new Moq.Mock<VelmeTro.Framework.ICalibrationIO>();
            // The callback records each save by file name, so the test sees which selected images
            // received which calibration.
            io.Setup(c => c.SaveCalibration(Moq.It.IsAny<string>(), Moq.It.IsAny<VelmeTro.Framework.Calibration>()))
              .Callback<string, VelmeTro.Framework.Calibration>((f, c) => saved[f] = c);
            var manager = new Moq.Mock<VelmeTro.Framework.ILeadAnnotationManager>();
            // SetupProperty makes Calibration a stored property, so the value the controller
            // assigns can be read back.
            manager.SetupProperty(m => m.Calibration);

            var controller = new VelmeTro.Framework.UpdateCalibrationController(
                new Moq.Mock<VelmeTro.Framework.IAnnotationModule>().Object, view.Object, gallery.Object, io.Object, manager.Object);
            Assert.True(controller.ApplyManualCalibration());
            // Both selected thumbnails receive the calibration.
            Assert.Equal(new[] { "a.tif", "b.tif" }, saved.Keys);
            Assert.Equal(0.25, saved["b.tif"].CalibrationValue, 9);
            Assert.Equal("Microns", manager.Object.Calibration.Units);
            Assert.Equal(0.25, manager.Object.Calibration.CalibrationValue, 9);

            // A ruler of no pixels calibrates nothing.
            view.SetupGet(v => v.CalibrationRulerPixelCount).Returns(0);
            saved.Clear();
            // With a pixel count of zero the controller returns false and saves nothing.
            Assert.False(controller.ApplyManualCalibration());
            Assert.Empty(saved);
        }
    
        [Fact]
        public void ProcessTabFlipsAndRotatesTheImage()
        {
            // DefaultValue.Mock makes nested members return mocks, so GUIManager.GetMainForm can
            // be set up in one expression.
            var framework = new Moq.Mock<VelmeTro.Framework.IFrameworkServices> { DefaultValue = Moq.DefaultValue.Mock };
            framework.Setup(f => f.GUIManager.GetMainForm()).Returns(new System.Windows.Forms.Form());
            var ctrl = new VelmeTro.Framework.LASProcessingCtrl(framework.Object);
            ctrl.OriginalImage = TwoPixels();
            const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
            // The private flipHorizBtn is passed as the sender of FlipImage, and the sender picks
            // the horizontal flip.
            object flipHorizontal = typeof(VelmeTro.Framework.LASProcessingCtrl).GetField("flipHorizBtn", Private).GetValue(ctrl);
            typeof(VelmeTro.Framework.LASProcessingCtrl).GetMethod("FlipImage", Private).Invoke(ctrl, new[] { flipHorizontal, EventArgs.Empty });
            // Flipping swaps the two pixels to [B A]; the test disposes each image it reads from
            // Processed.
            using (RasterImage flipped = ctrl.Processed)
            {
                AssertPixel(B.R, B.G, B.B, Pixel(flipped, 0, 0));
            }

            // A quarter turn clockwise of the flipped image [B A] stands B on top of A.
            ((System.Windows.Forms.NumericUpDown)typeof(VelmeTro.Framework.LASProcessingCtrl).GetField("rotate", Private).GetValue(ctrl)).Value = 90;
            using (RasterImage rotated = ctrl.Processed)
            {
                Assert.Equal(new[] { 1, 2 }, new[] { rotated.Width, rotated.Height });
                AssertPixel(B.R, B.G, B.B, Pixel(rotated, 0, 0));
                AssertPixel(A.R, A.G, A.B, Pixel(rotated, 0, 1));
            }
        }
    
        /// <summary>The annotation manager (internal) over a fresh container.</summary>
        static object NewAnnotationManager()
        {
            Assembly asm = typeof(VelmeTro.Framework.LineDrawMode).Assembly;
            // GetUninitializedObject makes an AnnotationModule without running any constructor;
            // the tests only pass it to the manager.
            object module = System.Runtime.Serialization.FormatterServices.GetUninitializedObject(asm.GetType("VelmeTro.Framework.AnnotationModule"));
            // The manager type is internal but its constructor is public, hence the Public and
            // Instance binding flags.
            return Activator.CreateInstance(asm.GetType("VelmeTro.Framework.LeadtoolsAnnotation.LeadAnnotationManager"),
                BindingFlags.Public | BindingFlags.Instance, null, new[] { module, new LTANNLib.LEADRasterAnnotationClass() }, null);
        }

        [Fact]
        public void ScaleBarLengthSnapsToOneTwoOrFiveTimesAPowerOfTen()
        {
            object manager = NewAnnotationManager();
            MethodInfo snap = manager.GetType().GetMethod("NearestAcceptableMicronMarkerLengthValue", BindingFlags.NonPublic | BindingFlags.Static);
            // The expected snaps are 370 to 200, 460 to 500, 150 to 100, 1.7 to 1 and 25 to 20,
            // each 1, 2 or 5 times a power of ten.
            Assert.Equal(new[] { 200f, 500f, 100f, 1f, 20f }, new[] { 370f, 460f, 150f, 1.7f, 25f }.Select(v => (float)snap.Invoke(null, new object[] { v })).ToArray());

            // Calibrated, the bar is a fifth of the image rounded in calibrated units: 1500 px wide at
            // 0.5 um per pixel proposes 150 um, shown as 100 um, drawn 200 px long.
            manager.GetType().GetProperty("ImageWidth").SetValue(manager, 1500f, null);
            manager.GetType().GetProperty("Calibration").SetValue(manager, new VelmeTro.Framework.Calibration(0.5, "Microns"), null);
            // The method takes a float by reference, so it is found with MakeByRefType, and Invoke
            // copies the written value back into args[0].
            MethodInfo defaultLength = manager.GetType().GetMethod("DefaultMicronMarkerLengthInPixels", BindingFlags.NonPublic | BindingFlags.Instance,
                null, new[] { typeof(float).MakeByRefType() }, null);
            var args = new object[] { 0f };
            Assert.Equal(200f, (float)defaultLength.Invoke(manager, args), 3);
            // args[0] holds the snapped length in calibrated units, while the return value is the
            // bar length in pixels.
            Assert.Equal(100f, (float)args[0], 3);
        }
    }
}
