/*
 * Hands out annotation tags that advance by two and jump past the range 9993 to 11000, which holds
 * the fixed tags declared here, so generated tags never equal a fixed one.
 */
namespace VelmeTro.Framework.LeadtoolsAnnotation
{
    /// <summary>
    /// Generates unique identifiers, or tags, for identifying annotations.
    /// </summary>
    internal class AnnotationTagManager
    {
        public const int MicronMarkerTag = 9994;
        public const int ImageDateTimeTag = 9996;
        public const int ImageNameTag = 9998;
        public const int ImageDescriptionTag = 10000;
        public const int CalibrationRulerTag = 10003;
        public const int CalibrationRulerLabelTag = 10004;
        public const int MicronMarkerLabelTag = 10005;

        public const int MinimumFixedTag = 9994;
        public const int MaximumFixedTag = 11000;

        private int _nextTag = 2;

        public AnnotationTagManager() : this(0) {}

        /// <summary>
        /// The first tag returned is maxExistingTag + 2, e.g. 100 gives 102; the default
        /// constructor passes 0, so tags then start at 2.
        /// </summary>
        public AnnotationTagManager(int maxExistingTag)
        {
            _nextTag = IncrementTag(maxExistingTag);
        }

        public int GetNextTag()
        {
            int result = _nextTag;
            _nextTag = IncrementTag(_nextTag);
            return result;
        }

        /// <summary>
        /// Example: 9992 + 2 = 9994 falls in the reserved range and becomes 11001, after which tags
        /// continue 11003, 11005 and so on.
        /// </summary>
        private static int IncrementTag(int tag)
        {
            tag += 2;
            if (tag >= (MinimumFixedTag - 1) && tag <= MaximumFixedTag)
            {
                tag = MaximumFixedTag + 1;
            }

            return tag;
        }
    }
}
