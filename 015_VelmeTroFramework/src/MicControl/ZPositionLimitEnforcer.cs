using System;

namespace VelmeTro.Framework.MicControl
{
    /// <summary>
    /// The bounds that the device kit imposes on a Z drive, read by <see cref="Focus"/> through its
    /// LimitEnforcer (Focus.LimitEnforcer.cs); NaN stands for no bound. No device kit reports bounds in this
    /// program (the focus classes read the hardware model's limits themselves), so none is imposed
    /// and Focus keeps its stored limits.
    /// </summary>
    public abstract class ZPositionLimitEnforcer
    {
        public double LowerLimit { get { return Double.NaN; } }

        public double UpperLimit { get { return Double.NaN; } }

        public void ObserveDeviceKit() { }

        public void Shutdown() { }
    }

    /// <summary>The bounds of the regular Z drive (KindOfActors.ZStage).</summary>
    public class ZRegularStageLimitEnforcer : ZPositionLimitEnforcer { }

    /// <summary>The bounds of the fine Z drive (KindOfActors.ZFineStage).</summary>
    public class ZFineStageLimitEnforcer : ZPositionLimitEnforcer { }
}
