/*
 * Checks, with plain values and no device or form, how the imaging framework turns ticks into time
 * and how calibrations convert, scale to pixels and pick display digits.
 */
using System;
using VelmeTro.Framework;
using VelmeTro.Imaging;
using Xunit;

namespace VelmeTro.Tests
{
    public class ImagingAndCalibrationTests
    {
        [Fact]
        public void TickCountConvertsTicksToSecondsAndZeroRateToZero()
        {
            // 1500 ticks at 1000 ticks per second give 1.5 s and 1500 ms; a rate of zero must give
            // 0 instead of dividing by zero.
            Assert.Equal(1.5, new TickCount(1500, 1000).ToSeconds(), 9);
            Assert.Equal(1500.0, new TickCount(1500, 1000).ToMilliseconds(), 9);
            Assert.Equal(0.0, new TickCount(1500, 0).ToSeconds());
        }

        [Fact]
        public void CalibrationConvertsBetweenUnitsAndLeavesTheOriginal()
        {
            var microns = new Calibration(2.0, "Microns");
            // The conversion returns a new calibration: 2 microns per pixel becomes 0.002 mm per
            // pixel, and the original still holds 2.0 in microns.
            var mm = microns.ConvertTo(UnitStrings.Millimeters);
            Assert.Equal(0.002, mm.CalibrationValue, 12);
            Assert.Equal("Millimeters", mm.Units);
            Assert.Equal(2.0, microns.CalibrationValue);
            // 10.7 microns at 2 microns per pixel is 5.35 pixels, which the test expects as 5.
            Assert.Equal(5, new Calibration(2.0, "Microns").ToPixels(10.7));
        }

        [Fact]
        public void CalibrationShowsDigitsByMagnitude()
        {
            // A whole value shows no decimals; smaller magnitudes show more digits, two for 3.5
            // and four for 0.0042.
            Assert.Equal(0u, Calibration.SignificantDigitsToDisplay(4.0));
            Assert.Equal(2u, Calibration.SignificantDigitsToDisplay(3.5));
            Assert.Equal(4u, Calibration.SignificantDigitsToDisplay(0.0042));
        }
    }
}
