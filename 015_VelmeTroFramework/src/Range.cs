namespace VelmeTro.Framework
{
    /// <summary>
    /// An index range of an IIndexTracker: Min is the first index, Max is one past the last.
    /// </summary>
    public class Range
    {
        private readonly int min;
        private readonly int max;

        public Range(int min, int max)
        {
            this.min = min;
            this.max = max;
        }

        public int Min
        {
            get { return min; }
        }

        public int Max
        {
            get { return max; }
        }
    }
}
