/*
 * Tests of framework pieces one at a time. They cover predictive focus over a triangulated mesh,
 * the Delaunay property of the triangulation, per-user stored calibrations, focus limits, slider
 * texts, unit abbreviations and scale-bar decimals. They also cover discovery devices built from
 * the simulated microscope. Non-public factories and fields are reached by reflection. The device
 * tests remove interfaces or types from shared SimWorld units and restore them in finally.
 * InCircle and HullSize check the triangulation by brute force, and TestTarget and PlainFocus are
 * minimal implementations of the interfaces under test.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using HardwareSim;
using Triangulation.Mathematics;
using VelmeTro.Framework;
using VelmeTro.Framework.MicControl;
using VelmeTro.Framework.MicControl.Discovery;
using VelmeTro.GUI;
using Xunit;

namespace VelmeTro.Tests
{
    [Collection("hardware")]
    public class Part015Tests
    {
        [Fact]
        public void PredictiveFocusInterpolatesInsideTheMeasuredMesh()
        {
            // z = 1 + x + 3y on the corners and the middle of a square, with the middle raised by 2.
            var focus = new PredictiveFocus();
            focus.SetPoints(new[]
            {
                new Point3D(0, 0, 1), new Point3D(10, 0, 11), new Point3D(0, 10, 31),
                new Point3D(10, 10, 41), new Point3D(5, 5, 23)
            });
            double z = 0;
            // The middle point is itself measured: 1 + 5 + 3·5 = 21, raised by 2, gives 23.
            Assert.True(focus.GetZ(5, 5, ref z));
            Assert.Equal(23, z, 6);
            // On the edge (0,0)-(10,0), halfway: only the corners count there.
            Assert.True(focus.GetZ(5, 0, ref z));
            // Halfway between the corner values 1 at (0,0) and 11 at (10,0) gives 6.
            Assert.Equal(6, z, 6);
        }

        [Fact]
        public void PredictiveFocusTakesTheTriangleThatHoldsThePoint()
        {
            // (15,30) lies in the triangle (10,20)-(0,40)-(40,40), on the line through the edge
            // (0,0)-(10,20) of its neighbour but past that edge's end; only the first triangle counts.
            var focus = new PredictiveFocus();
            focus.SetPoints(new[]
            {
                new Point3D(0, 0, 0), new Point3D(10, 20, 0), new Point3D(40, 40, 0), new Point3D(0, 40, 100)
            });
            double z = 0;
            Assert.True(focus.GetZ(15, 30, ref z));
            Assert.Equal(25, z, 6);
        }

        [Fact]
        public void PredictiveFocusNeedsThreeDistinctPoints()
        {
            var focus = new PredictiveFocus();
            // The first two points coincide, leaving two distinct points. SetPoints must throw
            // with a message that starts "Not enough points" and ends with the required count 3.
            var ex = Assert.Throws<ArgumentException>(() => focus.SetPoints(new[]
            {
                new Point3D(0, 0, 1), new Point3D(0, 0, 1), new Point3D(1, 1, 1)
            }));
            Assert.StartsWith("Not enough points", ex.Message);
            Assert.EndsWith("3", ex.Message);
        }

        [Fact]
        public void TriangulationOfRandomPointsIsDelaunay()
        {
            // Fixed seed 7 makes the 60 points the same on every run; coordinates lie in [0,100)
            // rounded to two decimals.
            var rnd = new Random(7);
            var pts = new List<Vector>();
            for (int i = 0; i < 60; i++)
            {
                pts.Add(new Vector(Math.Round(rnd.NextDouble() * 100, 2), Math.Round(rnd.NextDouble() * 100, 2)));
            }
            Triangle[] tris = new TriangulationCmd(pts.ToArray()).Run();
            // Euler: a triangulation of n points with h on the hull has 2n - 2 - h triangles.
            Assert.Equal(2 * pts.Count - 2 - HullSize(pts), tris.Length);
            foreach (Triangle t in tris)
            {
                foreach (Vector p in pts)
                {
                    // Every point, including the triangle's own corners, must lie outside or on
                    // each circumcircle; InCircle's tolerance lets the corners pass.
                    Assert.False(InCircle(t, p[0], p[1]), "point inside a circumcircle");
                }
            }
        }

        [Fact]
        public void StoredCalibrationIsKeptPerUserWithItsUnitsNormalised()
        {
            // A fresh directory per run keeps values stored by earlier runs out of the test.
            string dir = Path.Combine(Path.GetTempPath(), "p015cal" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            var anna = new GeneralCalibrationParser(dir, "anna");
            anna.SaveCalibrationValue("10x", new Calibration(0.65, "MILLIMETERS"));
            // The second save for the same user and key uses another spelling of the units. The
            // later value 0.5 must win, with units read back as "Millimeters".
            anna.SaveCalibrationValue("10x", new Calibration(0.5, "millimeters"));

            // A new parser instance reads from the directory, so the value must have been written
            // there, not only kept in memory.
            Calibration read = new GeneralCalibrationParser(dir, "anna").GetStoredCalibrationValue("10x");
            Assert.Equal(0.5, read.CalibrationValue);
            Assert.Equal("Millimeters", read.Units);
            // Another user, or another name, gets the default of one micron per pixel.
            Calibration other = new GeneralCalibrationParser(dir, "ben").GetStoredCalibrationValue("10x");
            Assert.Equal(1.0, other.CalibrationValue);
            Assert.Equal("Microns", other.Units);
        }

        [Fact]
        public void FocusIgnoresHardwareLimitsItCannotSupport()
        {
            var focus = new PlainFocus();
            // PlainFocus cannot use hardware limits, so the true written here reads back false.
            focus.UseHardwareLimits = true;
            Assert.False(focus.UseHardwareLimits);
            Assert.Same(Focus.DefaultComponentType, focus.ComponentType);
        }

        [Fact]
        public void SliderShowsTheFormattedValueOfItsTargetOrTheRawIndex()
        {
            // The range is 0 to 1000 at index 250. TestTarget turns index 250 into 2.5, the value
            // the gamma tracker's text must match, while the plain tracker shows the raw "250".
            var target = new TestTarget(new VelmeTro.Framework.Range(0, 1000), 250);
            using (var gamma = new CameraGammaTracker())
            using (var plain = new RALVONOIndexTracker())
            {
                gamma.Target = target;
                Assert.Equal(new GammaScaleConvertor().Format(2.5), gamma.FormatValueText(250));
                plain.Target = target;
                Assert.Equal("250", plain.FormatValueText(250));
            }
        }

        [Fact]
        public void CalibrationUnitsAbbreviateAnySpellingAndScaleBarDecimalsFollowTheLength()
        {
            var model = new CalibrationModel();
            // Spelling and case do not matter; units without an abbreviation give an empty string.
            Assert.Equal("mm", model.GetUnitsAbbreviation("Millimetres"));
            Assert.Equal("\u00b5m", model.GetUnitsAbbreviation("MICRONS"));
            Assert.Equal("", model.GetUnitsAbbreviation("Furlongs"));

            // Fewer decimals as the length grows: 150 has none, 12.3 one, 5 two, 0.5 three.
            Assert.Equal(0u, GDIScaleBar.NumberOfDecimalPlaces(150));
            Assert.Equal(1u, GDIScaleBar.NumberOfDecimalPlaces(12.3));
            Assert.Equal(2u, GDIScaleBar.NumberOfDecimalPlaces(5));
            Assert.Equal(3u, GDIScaleBar.NumberOfDecimalPlaces(0.5));
        }

        [Fact]
        public void DiscoveryFocusKeepsToTheHardwareLimitsWhenAskedTo()
        {
            var microscope = SimulatedMicroscope();
            Type discoveryFocus = typeof(Focus).Assembly.GetType("VelmeTro.Framework.MicControl.Discovery.DiscoveryFocus");
            // DiscoveryFocus and its static Create are non-public, so they are reached by
            // reflection with the simulated microscope and the default component type.
            var focus = (Focus)discoveryFocus.GetMethod("Create", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static)
                .Invoke(null, new object[] { microscope, Focus.DefaultComponentType });

            // Hardware limits: the upper one is the stored focus plane (the zero of the user
            // positions), the lower one the Z-LOWER threshold; software limits are then ignored.
            focus.UseHardwareLimits = true;
            focus.UpperLimit = 1000;
            // With hardware limits on, the 1000 written is ignored and the upper limit reads 0.
            Assert.Equal(0, focus.UpperLimit, 6);
            Assert.True(focus.LowerLimit < 0);

            focus.EnforceLimits = true;
            // With enforcement on, 10 lies above the upper limit 0 and is refused, while −10 must
            // be accepted without throwing.
            Assert.Throws<ArgumentOutOfRangeException>(() => focus.MoveTo(10));
            focus.MoveTo(-10);
            // Waits up to 300 × 10 ms = 3 s for the move to end before the settings this test
            // changed are switched back off.
            for (int i = 0; i < 300 && focus.IsMoving; i++) System.Threading.Thread.Sleep(10);
            focus.EnforceLimits = false;
            focus.UseHardwareLimits = false;
        }

        /// <summary>The microscope model of the simulated stand, built as the hardware model gives it now.</summary>
        private static MicroscopeBaseClass SimulatedMicroscope()
        {
            // A new MicroscopeBaseClass is built on each call from the "detect-a-discovery" unit,
            // with null as second argument and the framework's HWModelWrpStrings resources.
            var root = VelmeTro.HardwareModel.HardwareModel.TheHardwareModelLAS().GetUnit("detect-a-discovery");
            return new MicroscopeBaseClass(root, null,
                new System.Resources.ResourceManager("VelmeTro.Framework.Resources.HWModelWrpStrings", typeof(MicroscopeBaseClass).Assembly));
        }

        [Fact]
        public void FilterTurretWithoutControlIsBuiltAndKeepsThePositionItIsGiven()
        {
            SimUnit filters = SimWorld.Find("il-turret");
            // The removed interface is kept so finally can put it back under key 0x100.
            SimInterface control = filters.Ifs[0x100];
            // motorized, but it neither reports nor takes a position
            filters.Ifs.Remove(0x100);
            FilterTurret turret = null;
            FilterTurret.PositionChangedEventHandler listener = (sender, e) => { };
            try
            {
                turret = (FilterTurret)typeof(DiscoveryFilterTurret).GetMethod("GetObject", BindingFlags.NonPublic | BindingFlags.Static)
                    .Invoke(null, new object[] { SimulatedMicroscope() });
                Assert.True(turret.IsMotorized);
                // The position is set before the listener is attached. The turret cannot report a
                // position, so reading back 2 shows it keeps the value it was given.
                turret.Position = 2;
                FilterTurret.PositionChanged += listener;
                Assert.Equal(2, turret.Position);
            }
            finally
            {
                // PositionChanged is static, so the listener must be detached or it would stay
                // attached after the test.
                FilterTurret.PositionChanged -= listener;
                if (turret != null) turret.Destroy();
                filters.Ifs[0x100] = control;
            }
        }

        [Fact]
        public void ShutterWithoutControlIsNotHandedOut()
        {
            Type discoveryShutter = typeof(Shutter).Assembly.GetType("VelmeTro.Framework.MicControl.Discovery.DiscoveryShutter");
            // The static _shutters field is cleared before each Create and again at the end, so no
            // call sees a value left by an earlier one.
            FieldInfo shutters = discoveryShutter.GetField("_shutters", BindingFlags.NonPublic | BindingFlags.Static);
            SimUnit unit = SimWorld.Find("il-shutter");
            SimInterface control = unit.Ifs[0x100];
            int[] types = unit.Types;
            unit.Ifs.Remove(0x100);
            try
            {
                // motorized and coded as the stand says, and with neither
                foreach (int[] isa in new[] { types, new int[0] })
                {
                    unit.Types = isa;
                    shutters.SetValue(null, null);
                    Assert.Null(discoveryShutter.GetMethod("Create", BindingFlags.NonPublic | BindingFlags.Static)
                        .Invoke(null, new object[] { SimulatedMicroscope(), null }));
                }
            }
            finally
            {
                shutters.SetValue(null, null);
                unit.Types = types;
                unit.Ifs[0x100] = control;
            }
        }

        /// <summary>
        /// Fixed range, settable index, value = index / 100, and no-op default and change event.
        /// </summary>
        private class TestTarget : IIndexTracker
        {
            private readonly VelmeTro.Framework.Range range;
            public TestTarget(VelmeTro.Framework.Range range, int index) { this.range = range; Index = index; }
            public VelmeTro.Framework.Range Range { get { return range; } }
            public int Index { get; set; }
            public double ValueFromIndex(int index) { return index / 100.0; }
            public void SetToDefault() { }
            public event IndexTrackerChangedEventHandler IndexChanged { add { } remove { } }
        }

        /// <summary>
        /// A Focus with range 0 to 100 that never moves and has no async support, so only the base
        /// class decides the limit and component-type behaviour.
        /// </summary>
        private class PlainFocus : Focus
        {
            public override void Destroy() { }
            public override double Position { get { return 0; } }
            public override void MoveTo(double position) { }
            public override void MoveRelative(double difference) { }
            public override double MaxPosition { get { return 100; } }
            public override double MinPosition { get { return 0; } }
            public override bool IsMoving { get { return false; } }
            public override double Resolution { get { return 0.1; } }
            public override bool SupportsAsync { get { return false; } }
        }

        /// <summary>
        /// Computes the circumcentre (ux, uy) by the closed formula and takes the radius as the
        /// distance to the first corner. Triangle (0,0), (2,0), (0,2) gives d = 8, centre (1,1) and
        /// r = √2. A point counts as inside only if it is closer than r by a relative margin of
        /// 1e-5, so points on the circle, such as the corners, are outside.
        /// </summary>
        private static bool InCircle(Triangle t, double x, double y)
        {
            double ax = t.Point1.X, ay = t.Point1.Y, bx = t.Point2.X, by = t.Point2.Y, cx = t.Point3.X, cy = t.Point3.Y;
            double d = 2 * (ax * (by - cy) + bx * (cy - ay) + cx * (ay - by));
            double ux = ((ax * ax + ay * ay) * (by - cy) + (bx * bx + by * by) * (cy - ay) + (cx * cx + cy * cy) * (ay - by)) / d;
            double uy = ((ax * ax + ay * ay) * (cx - bx) + (bx * bx + by * by) * (ax - cx) + (cx * cx + cy * cy) * (bx - ax)) / d;
            double r = Math.Sqrt((ax - ux) * (ax - ux) + (ay - uy) * (ay - uy));
            return Math.Sqrt((x - ux) * (x - ux) + (y - uy) * (y - uy)) < r * (1 - 1e-5);
        }

        /// <summary>
        /// Point i counts as a hull point when, for some other point j, no point lies to the right
        /// of the directed line from i to j. For the corners of a unit square plus its centre this
        /// gives 4, since from the centre every direction has points on both sides.
        /// </summary>
        private static int HullSize(List<Vector> pts)
        {
            int h = 0;
            for (int i = 0; i < pts.Count; i++)
            {
                for (int j = 0; j < pts.Count; j++)
                {
                    if (i == j) continue;
                    bool allLeft = true;
                    foreach (Vector p in pts)
                    {
                        // c is the cross product of j − i and p − i; a negative value puts p to
                        // the right of the line i→j.
                        double c = (pts[j][0] - pts[i][0]) * (p[1] - pts[i][1]) - (pts[j][1] - pts[i][1]) * (p[0] - pts[i][0]);
                        if (c < 0) { allLeft = false; break; }
                    }
                    // One such j is enough, so the search for i stops and i is counted once.
                    if (allLeft) { h++; break; }
                }
            }
            return h;
        }
    }
}
