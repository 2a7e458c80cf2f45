/*
 * Exercises the annotation and image-info code in the framework assembly, partly through
 * reflection on types and methods that are not public. One test saves two annotation objects to a
 * temporary .LAN file, loads that file twice into one annotation manager and expects the count to
 * stay at two. Another switches an initialised annotation view from Manual to Stored mode. The
 * last writes an image's info with an empty description and reads it back. Each test that writes a
 * file deletes it in a finally block.
 */
using System;
using System.IO;
using System.Reflection;
using Xunit;

namespace VelmeTro.Tests
{
    public class Part004ViewTests
    {
        [Fact]
        public void LoadingTheAnnotationFileAgainDoesNotDoubleTheObjects()
        {
            var container = new LTANNLib.LEADRasterAnnotationClass();
            container.AnnCreate((short)LTANNLib.AnnObjectType.annLINE, true, true);
            container.AnnCreate((short)LTANNLib.AnnObjectType.annTEXT, true, true);
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".tif.LAN");
            Assembly asm = typeof(VelmeTro.Framework.LineDrawMode).Assembly;
            // SaveAnnotations is invoked with a null target, so it is static. It writes the file
            // before the try, which leaves the finally block only the deleting.
            asm.GetType("VelmeTro.Framework.AnnotationDataFile").GetMethod("SaveAnnotations").Invoke(null, new object[] { container, file });
            try
            {
                // GetUninitializedObject builds the module without running any constructor. The
                // module only has to exist as the manager's first constructor argument.
                object module = System.Runtime.Serialization.FormatterServices.GetUninitializedObject(asm.GetType("VelmeTro.Framework.AnnotationModule"));
                object manager = Activator.CreateInstance(asm.GetType("VelmeTro.Framework.LeadtoolsAnnotation.LeadAnnotationManager"),
                    BindingFlags.Public | BindingFlags.Instance, null, new[] { module, new LTANNLib.LEADRasterAnnotationClass() }, null);
                // An opened image's file is read once on load and once more when the calibration mode is reset to Stored.
                MethodInfo load = manager.GetType().GetMethod("LoadAnnotationFile");
                load.Invoke(manager, new object[] { file });
                load.Invoke(manager, new object[] { file });
                // Two objects were saved, so a count of 2 after two loads means the second load
                // replaced the objects rather than adding to them. A count of 4 would mean
                // doubling.
                Assert.Equal(2, manager.GetType().GetMethod("GetTotalAnnotationObjectCount").Invoke(manager, null));
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void ResettingTheCalibrationModeToStoredLeavesManualMode()
        {
            // The Annotation tab measuring in Manual mode; a still image loaded resets the mode to Stored.
            var view = new VelmeTro.Framework.AnnotationView();
            view.Initialise();
            view.CalibrationMode = VelmeTro.Framework.CalibrationModeOption.Manual;
            view.SetCalibrationMode(VelmeTro.Framework.CalibrationModeOption.Stored);
            Assert.Equal(VelmeTro.Framework.CalibrationModeOption.Stored, view.CalibrationMode);
        }

        [Fact]
        public void AnEmptyDescriptionReadsBackEmpty()
        {
            // Shown in the Annotation tab's description box and label.
            string image = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".tif");
            VelmeTro.Framework.ImageInfoFile.SaveImageInfo(image, "10:00", "1.1.2020", "", "");
            try
            {
                Assert.Equal("", VelmeTro.Framework.ImageInfoFile.ReadImageInfo(image).ImageDescription);
            }
            finally
            {
                // The info lives in a separate file whose name is derived from the image path.
                // That file, not the image (which is never created), is the one removed.
                File.Delete(VelmeTro.Framework.ImageInfoFile.GetInfoFileName(image));
            }
        }
    }
}
