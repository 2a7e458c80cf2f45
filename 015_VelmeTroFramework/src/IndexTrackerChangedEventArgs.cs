using System;

namespace VelmeTro.Framework
{
    /// <summary>
    /// Carries the new index of an IIndexTracker.
    /// </summary>
    public class IndexTrackerChangedEventArgs : EventArgs
    {
        private readonly int index;

        public IndexTrackerChangedEventArgs(int index)
        {
            this.index = index;
        }

        public int Index
        {
            get { return index; }
        }
    }
}
