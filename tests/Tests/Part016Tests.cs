/*
 * Tests the simulated stand through the hardware model's own interfaces: unit lookup, z-drive
 * moves and limits, objective changes, camera properties, live streaming, autofocus, settings
 * snapshots, indexed properties and extension ranges. Every test shares one static model, so each
 * one that changes the stand puts the changed values back, in a finally block or at its end. Small
 * helpers find a named child unit, fetch an interface object by its id and poll until a condition
 * holds. The "hardware" collection keeps these tests from running in parallel with the other
 * classes in that collection, which drive the same simulated stand.
 */
using System;
using System.Drawing;
using System.Threading;
using VelmeTro.HardwareModel;
using VelmeTro.HardwareModel.Extensions;
using VelmeTro.HardwareModel.ImageSource;
using VelmeTro.ImageSrcUtil;
using VelmeTro.Imaging;
using Xunit;
using HwException = VelmeTro.HardwareModel.Exception;
using HwIID = VelmeTro.HardwareModel.IID;
using IsIID = VelmeTro.HardwareModel.ImageSource.IID;
using TID = VelmeTro.HardwareModel.TID;
using ImageConverter = VelmeTro.HardwareModel.ImageSource.ImageConverter;
using IsPID = VelmeTro.HardwareModel.ImageSource.PID;

namespace VelmeTro.Tests
{
    [Collection("hardware")]
    public class Part016Tests
    {
        /// <summary>
        /// Built once, on first use of the class, and shared by every test here, so a value one
        /// test leaves behind is what the next test finds.
        /// </summary>
        static readonly VelmeTro.HardwareModel.HardwareModel Model = Init();

        static VelmeTro.HardwareModel.HardwareModel Init()
        {
            // The image source wrapper is registered on the model before any test reaches it, so
            // the camera tests run against a model that already has it.
            VelmeTro.HardwareModel.HardwareModel m = VelmeTro.HardwareModel.HardwareModel.TheHardwareModelLAS();
            ImageSourceWrapper.Register(m);
            return m;
        }

        /// <summary>
        /// Searches only the direct children, in order, for an exact name match. It returns the
        /// first match, or null when no child has that name.
        /// </summary>
        static Unit Child(Unit parent, string name)
        {
            Units units = parent.GetUnits();
            for (int i = 0; i < units.NumUnits(); i++)
                if (units.GetUnit(i).GetName() == name) return units.GetUnit(i);
            return null;
        }

        /// <summary>
        /// FindInterface gives null for an id the unit lacks (the lookup test asserts this for
        /// snapshots), so a missing interface ends in a NullReferenceException here. An interface
        /// object of another type fails the cast instead.
        /// </summary>
        static T Get<T>(Unit unit, int iid) where T : class
        {
            return (T)unit.GetInterfaces().FindInterface(iid).GetObject();
        }

        /// <summary>
        /// Polls up to 500 times at 10 ms, about 5 s, without pumping messages. It then checks once
        /// more, so a timeout fails the test at the assert.
        /// </summary>
        static void WaitFor(Func<bool> done)
        {
            for (int i = 0; i < 500 && !done(); i++) Thread.Sleep(10);
            Assert.True(done());
        }

        [Fact]
        public void UnitLookupFindsTheStandAndItsComponentsAndRejectsUnknownNames()
        {
            // A name the model doesn't know throws instead of returning null, with the
            // unit-not-detected error code.
            Unit mic = Model.GetUnit("detect-a-discovery");
            Assert.True(mic.GetUnitType().IsA((int)TID.MICROSCOPE));
            Unit z = Child(mic, "zdrive");
            Assert.Equal((int)TID.MICROSCOPE_ZDRIVE, z.GetUnitType().ExposedTypeId());
            Assert.True(z.GetInterfaces().HasInterface((int)HwIID.IID_HALT_CONTROL_VALUE));
            Assert.Null(z.GetInterfaces().FindInterface((int)HwIID.IID_SNAPSHOTS));
            HwException e = Assert.Throws<HwException>(() => Model.GetUnit("no-such-unit"));
            Assert.Equal((int)EErrorCode.ERROR_CODE_UNIT_NOT_DETECTED, e.GetErrorCode());
        }

        [Fact]
        public void FocusMovesStopAtTheLimitsRaiseEventsAndHalt()
        {
            Unit z = Child(Model.GetUnit("detect-a-discovery"), "zdrive");
            BasicControlValue bcv = Get<BasicControlValue>(z, (int)HwIID.IID_BASIC_CONTROL_VALUE);
            LimitControlValue limits = Get<LimitControlValue>(z, (int)HwIID.IID_LIMIT_CONTROL_VALUE);
            EventSource events = Get<EventSource>(z, (int)HwIID.IID_EVENT_SOURCE);
            // Starts at -1 so the later check for 30000 proves the event actually fired.
            int last = -1;
            EventSource.ValueChangedEventHandler handler = (unit, iid, value) => last = value;
            events.Subscribe(handler);
            try
            {
                // Lowering the maximum to 30000 makes the request for 40000 clamp to 30000, and
                // the event reports the clamped value.
                limits.SetMaxControlValue(30000);
                bcv.SetControlValue(40000);
                Assert.Equal(30000, bcv.GetControlValue());
                Assert.Equal(30000, last);
                // With this converter, 30000 raw units read as 3000.0 microns, checked to 6
                // decimal places.
                MetricsConverter um = bcv.GetMetricsConverters().FindMetricsConverter((int)EMetricsId.METRICS_MICRONS);
                Assert.Equal(3000.0, um.GetMetricsValue(bcv.GetControlValue()), 6);

                // 29000 lies inside the lowered limit, so the asynchronous move completes there
                // and the drive no longer reports itself as changing.
                AsyncResult move = Get<BasicControlValueAsync>(z, (int)HwIID.IID_BASIC_CONTROL_VALUE_ASYNC).SetControlValueAsync(29000);
                WaitFor(() => move.GetState() == (int)AsyncResult.EState.COMPLETED);
                Assert.Equal(29000, bcv.GetControlValue());
                Assert.False(Get<BasicControlState>(z, (int)HwIID.IID_BASIC_CONTROL_STATE).IsChanging());

                // Halting right after starting towards the minimum stops the drive above zero. The
                // value read after the halt must not move during the next 50 ms.
                Get<DirectedControlValueAsync>(z, (int)HwIID.IID_DIRECTED_CONTROL_VALUE_ASYNC).StartTowardsMin();
                Get<HaltControlValue>(z, (int)HwIID.IID_HALT_CONTROL_VALUE).Halt();
                int halted = bcv.GetControlValue();
                Thread.Sleep(50);
                Assert.Equal(halted, bcv.GetControlValue());
                Assert.True(halted > 0);
            }
            finally
            {
                events.UnSubscribe(handler);
                // Restores the drive's own maximum so later tests on the shared model are not
                // clamped at 30000.
                limits.SetMaxControlValue(bcv.MaxControlValue());
            }
        }

        [Fact]
        public void ObjectiveChangeSelectsTheMagnificationThatScalesTheImage()
        {
            Unit nose = Child(Model.GetUnit("detect-a-discovery"), "nosepiece");
            BasicControlValue position = Get<BasicControlValue>(nose, (int)HwIID.IID_BASIC_CONTROL_VALUE);
            Properties props = Get<Properties>(nose, (int)HwIID.IID_PROPERTIES);
            PropertyValueArray objectives = (PropertyValueArray)props.FindProperty((int)MICPROPID.PROP_OBJECTIVES).GetValue();
            ImageGrabber grabber = Get<ImageGrabber>(Model.GetUnit("simcam"), (int)IsIID.IID_IMAGE_GRABBER);

            // Puts the focus at 25000, the position where the autofocus test expects its search to
            // end, so both images are compared at good focus.
            Get<BasicControlValue>(Child(Model.GetUnit("detect-a-discovery"), "zdrive"), (int)HwIID.IID_BASIC_CONTROL_VALUE).SetControlValue(25000);
            position.SetControlValue(1);
            double low = Sharpness(grabber.GrabImage());
            position.SetControlValue(5);
            // Nosepiece positions start at 1 while the objectives array is zero-based, so position
            // 5 reads entry 4. That entry nests an objective whose magnification is a string.
            Properties entry = ((PropertyValueProperties)objectives.GetValue(position.GetControlValue() - 1)).GetProperties();
            Properties objective = ((PropertyValueProperties)entry.FindProperty((int)MICPROPID.PROP_OBJECTIVE).GetValue()).GetProperties();
            Assert.Equal("40", ((PropertyValueString)objective.FindProperty((int)MICPROPID.PROP_MAGNIFICATION).GetValue()).GetValue());
            // the pattern is magnified: fewer edges per image than at 2.5x
            Assert.True(Sharpness(grabber.GrabImage()) < low);
            // Leaves the nosepiece at position 3, the same position the snapshot test restores.
            position.SetControlValue(3);
        }

        /// <summary>
        /// Adds up the absolute green difference between horizontal neighbours on every second row.
        /// More or harder edges give a larger sum: a row 0, 255, 0, 255 adds 3 × 255 = 765.
        /// </summary>
        static double Sharpness(IImage image)
        {
            using (Bitmap b = (Bitmap)ImageConverter.ToImage(image))
            {
                double s = 0;
                for (int y = 0; y < b.Height; y += 2)
                    for (int x = 1; x < b.Width; x++)
                        s += Math.Abs(b.GetPixel(x, y).G - b.GetPixel(x - 1, y).G);
                return s;
            }
        }

        [Fact]
        public void CameraPropertySetIsReadBackAndLimitedByItsRange()
        {
            // The value is set through one lookup and read back through a fresh lookup, so the
            // check sees what the camera stored and not just the object that was set.
            Properties props = Get<Properties>(Model.GetUnit("simcam"), (int)HwIID.IID_PROPERTIES);
            Property saturation = props.FindProperty((int)IsPID.PID_COLOUR_SATURATION);
            Assert.Equal(typeof(PropertyValueFloat), saturation.GetValue().GetType());
            ((PropertyValueFloat)saturation.GetValue()).SetValue(1.5);
            Assert.Equal(1.5, ((PropertyValueFloat)props.FindProperty((int)IsPID.PID_COLOUR_SATURATION).GetValue()).GetValue());
            // The range info gives the upper bound of 2.0 and the access rights, and its default
            // value is written back at the end.
            PropertyInfoRange range = (PropertyInfoRange)saturation.GetInfo();
            Assert.Equal(2.0, ((PropertyValueFloat)range.MaxValue()).GetValue());
            Assert.Equal((int)Property.EAccessRights.READWRITE, range.GetAccessRights());
            ((PropertyValueFloat)saturation.GetValue()).SetValue(((PropertyValueFloat)range.GetDefaultValue()).GetValue());
        }

        /// <summary>
        /// Keeps only the width of the most recent image it receives.
        /// </summary>
        class Receiver : IImageReceiver
        {
            public int Width;
            public void NewImage(IImage image) { Width = image.GetImageInfo().GetWidth(); }
        }

        [Fact]
        public void LiveStreamDeliversFramesToTheSiteUntilStopped()
        {
            IImageStream stream = Get<IImageStream>(Model.GetUnit("simcam"), (int)IsIID.IID_LIVE_IMAGE_STREAM);
            Assert.IsAssignableFrom<BasicImageStream>(stream);
            BasicStreamSite site = new BasicStreamSite();
            Receiver receiver = new Receiver();
            bool stopped = false;
            site.ImageReceiver = receiver;
            site.StreamStopped += (s, e) => stopped = true;
            // The receiver and the stopped handler are wired to the site before the stream starts,
            // so the first frame and the stop are both seen.
            site.SetStream((BasicImageStream)stream);
            IImageFormatControl format = (IImageFormatControl)stream.GetImageControl();
            // Format 1 delivers 320-pixel-wide frames. Format 0, restored in the finally block, is
            // the one the autofocus test grabs at 640.
            format.SetFormat(1);
            stream.StartStream();
            try
            {
                WaitFor(() => receiver.Width == 320);
                Assert.True(stream.IsStreamRunning());
            }
            finally
            {
                stream.StopStream();
                format.SetFormat(0);
                site.Dispose();
            }
            // Checked after StopStream and Dispose, so the StreamStopped event may come from
            // either call.
            Assert.True(stopped);
        }

        [Fact]
        public void AutofocusBringsTheSnapshotIntoFocus()
        {
            Unit z = Child(Model.GetUnit("detect-a-discovery"), "zdrive");
            BasicControlValue bcv = Get<BasicControlValue>(z, (int)HwIID.IID_BASIC_CONTROL_VALUE);
            ImageGrabber grabber = Get<ImageGrabber>(Model.GetUnit("simcam"), (int)IsIID.IID_IMAGE_GRABBER);
            // 10000 lies far from the sharp position, so the grabbed image is the blurred
            // reference.
            bcv.SetControlValue(10000);
            IImage blurred = grabber.GrabImage();
            Assert.Equal(640, blurred.GetImageInfo().GetWidth());
            Assert.Equal((int)ImageType.IMAGE_TYPE_BGR24, blurred.GetImageInfo().GetType());
            Unit dcaf = Model.GetUnit("dcaf");
            DCAutofocusInit init = Get<DCAutofocusInit>(dcaf, (int)HwIID.IID_DCAUTOFOCUS_INIT);
            // The autofocus unit is given the camera as its image source before it runs, because
            // its search judges focus from that camera's images.
            init.SetImageSource(Model.GetUnit("simcam"));
            Get<Autofocus>(dcaf, (int)HwIID.IID_AUTOFOCUS).RunAutofocus((int)EAutofocusMode.AFMODE_FLAG_START_GLOBAL);
            // A global start must bring the drive within 100 units of 25000 and more than double
            // the sharpness. The drive stays there afterwards.
            Assert.InRange(bcv.GetControlValue(), 24900, 25100);
            Assert.True(Sharpness(grabber.GrabImage()) > 2 * Sharpness(blurred));
        }

        [Fact]
        public void SettingsSnapshotWrittenToXmlRestoresTheStand()
        {
            Unit mic = Model.GetUnit("detect-a-discovery");
            BasicControlValue nose = Get<BasicControlValue>(Child(mic, "nosepiece"), (int)HwIID.IID_BASIC_CONTROL_VALUE);
            // The snapshot factory comes from the persistence unit, and its unit list holds only
            // the microscope, so only that unit is saved and restored.
            Snapshots factory = Get<Snapshots>(Model.GetUnit("ahmpersist"), (int)HwIID.IID_SNAPSHOTS);
            UnitList units = factory.CreateUnitList();
            units.AddUnit(mic);
            string file = System.IO.Path.GetTempFileName();
            try
            {
                nose.SetControlValue(2);
                Snapshot saved = factory.CreateSnapshot();
                saved.ReadFromUnitList(1, units);
                // Written and read back under the same path inside the XML file. Moving the
                // nosepiece to 4 in between proves the value comes from the file.
                saved.WriteToXMLFile(file, "settings/Customer");
                nose.SetControlValue(4);
                Snapshot loaded = factory.CreateSnapshot();
                loaded.ReadFromXMLFile(file, "settings/Customer");
                loaded.WriteToUnitList(1, units);
                Assert.Equal(2, nose.GetControlValue());
            }
            finally
            {
                System.IO.File.Delete(file);
                // Removes the temporary file and resets the nosepiece to 3 whatever the outcome.
                nose.SetControlValue(3);
            }
        }

        [Fact]
        public void IndexedPropertyHelpersSelectOptionsByZeroBasedIndex()
        {
            Properties props = Get<Properties>(Model.GetUnit("simcam"), (int)HwIID.IID_PROPERTIES);
            Property depth = props.FindProperty((int)IsPID.PID_GRABBED_PIXEL_DEPTH);
            // The depth has two options, at indices 0 and 1. Index 1 reads "8", and index 2 is
            // rejected with an ArgumentException instead of being clamped.
            Assert.Equal(2, IndexedProperty.GetNumOptions(depth));
            IndexedProperty.SetCurrentIndex(depth, 1);
            Assert.Equal(1, IndexedProperty.GetCurrentIndex(depth));
            Assert.Equal("8", ((PropertyValueString)IndexedProperty.GetValueFromIndex(depth, 1)).GetValue());
            Assert.Throws<ArgumentException>(() => IndexedProperty.SetCurrentIndex(depth, 2));
            IndexedProperty.SetCurrentIndex(depth, 0);
            Assert.Equal(0, IndexedProperty.GetCurrentIndex(depth));
        }

        /// <summary>
        /// Claims the inclusive interface-id range from MinIId to MaxIId. For example, 0x7150 falls
        /// inside 0x7100–0x71FF.
        /// </summary>
        class Extension : IWrapperExtension
        {
            public int MinIId { get; set; }
            public int MaxIId { get; set; }
            public string UnifiedName { get; set; }
            public bool SupportsIId(int iid) { return iid >= MinIId && iid <= MaxIId; }
            public unsafe object __Wrap(void* pv) { return null; }
        }

        [Fact]
        public void ExtensionRangesThatOverlapAnyRegisteredRangeAreRejected()
        {
            // The two ranges don't overlap, so both register. The returned ids are kept to
            // unregister them in the finally block.
            int high = Model.RegisterExtension(new Extension { MinIId = 0x7100, MaxIId = 0x71FF, UnifiedName = "high" });
            int low = Model.RegisterExtension(new Extension { MinIId = 0x7000, MaxIId = 0x70FF, UnifiedName = "low" });
            try
            {
                // A range inside an already registered one throws. Registering an identical range
                // and name again returns -2 instead of throwing.
                Assert.Throws<HwException>(() => Model.RegisterExtension(new Extension { MinIId = 0x7150, MaxIId = 0x7160, UnifiedName = "other" }));
                Assert.Equal(-2, Model.RegisterExtension(new Extension { MinIId = 0x7000, MaxIId = 0x70FF, UnifiedName = "low" }));
            }
            finally
            {
                Model.UnregisterExtension(high);
                Model.UnregisterExtension(low);
            }
        }
    }
}
