namespace VelmeTro.Framework
{
  using System;

  /// <summary>Event arguments for the under/over exposure changed event.</summary>
  public class UnderOverExposureEventArgs : EventArgs
  {
    /// <summary>Initializes a new instance of the <see cref="T:UnderOverExposureEventArgs"/> class.</summary>
    /// <param name="enabled">Is under/over exposure display enabled.</param>
    /// <param name="lower">The lower threshold.</param>
    /// <param name="upper">The upper threshold.</param>
    public UnderOverExposureEventArgs(bool enabled, int lower, int upper)
    {
      // The constructor stores the thresholds as given, with no check that lower is below upper or
      // within any range, so handlers must not assume an ordered pair.
      this.UnderOverExposureEnabled = enabled;
      this.LowerThreshold = lower;
      this.UpperThreshold = upper;
    }

    /// <summary>Gets a value indicating whether under/over exposure display is enabled or not.</summary>
    public bool UnderOverExposureEnabled { get; private set; }

    /// <summary>Gets the threshold in which is considered underexposured.</summary>
    public int LowerThreshold { get; private set; }

    /// <summary>Gets the threshold in which is considered overexposured.</summary>
    public int UpperThreshold { get; private set; }
  }
  /// <summary>
  /// AutoChangedEventArgs
  /// </summary>
  public class AutoChangedEventArgs : EventArgs
  {
    /// <summary>
    /// Auto changed event arguments
    /// </summary>
    /// <param name="enabled">if true autoexposure enabled</param>
    public AutoChangedEventArgs(bool enabled)
    {
      // Only the new on/off state travels with the event; the exposure value it settles on is not
      // part of it.
      this.Enabled = enabled;
    }

    /// <summary>
    /// Gets if autoexposure enabled
    /// </summary>
    public bool Enabled { get; private set; }
  }

  /// <summary>
  /// Gamma Changed Event Args
  /// </summary>
  public class GammaChangedEventArgs : EventArgs
  {
    /// <summary>
    /// Gamma Changed Event Args
    /// </summary>
    /// <param name="gamma">gamma value</param>
    public GammaChangedEventArgs(double gamma)
    {
      // Properties have private setters, so a handler sees the value the raiser passed and cannot
      // alter it for later handlers.
      this.Gamma = gamma;
    }

    /// <summary>
    /// Gets For gamma value
    /// </summary>
    public double Gamma { get; private set; }
  }

  /// <summary>
  /// Gain Changed Event Args
  /// </summary>
  public class GainChangedEventArgs : EventArgs
  {
    /// <summary>
    /// Gain Changed Event Args
    /// </summary>
    /// <param name="gain">gain value</param>
    public GainChangedEventArgs(double gain)
    {
      // Gain is carried as a double with no range check; any value the raiser passes reaches every
      // handler unchanged.
      this.Gain = gain;
    }

    /// <summary>
    /// Gets For gain value
    /// </summary>
    public double Gain { get; private set; }
  }

  /// <summary>Event arguments for the exposure changed event.</summary>
  public class ExposureChangedEventArgs : EventArgs
  {
    /// <summary>Initializes a new instance of the <see cref="T:ExposureChangedEventArgs"/> class.</summary>
    /// <param name="exposure">indicates exposure value.</param>
    public ExposureChangedEventArgs(double exposure)
    {
      // The value is passed through as given; its unit is whatever the raiser uses, since nothing
      // here converts it.
      this.Exposure = exposure;
    }

    /// <summary>Gets a value indicating the exposure value.</summary>
    public double Exposure { get; private set; }
  }
}
