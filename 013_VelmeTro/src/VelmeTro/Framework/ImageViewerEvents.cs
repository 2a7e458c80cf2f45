using System;
using System.Windows.Forms;

namespace VelmeTro.Framework
{
    /// <summary>
    /// Image view state event handler
    /// </summary>
    public delegate void ImageStateEventHandler(object sender, ImageStateEventArgs e);

    /// <summary>
    /// Index tracker changed event handler
    /// </summary>
    public delegate void IndexTrackerChangedEventHandler(object sender, IndexTrackerChangedEventArgs e);

    /// <summary>
    /// Live calibration event handler
    /// </summary>
    public delegate void LiveCalibrationChangedEventHandler (object sender, LiveCalibrationEventArgs e);
}
