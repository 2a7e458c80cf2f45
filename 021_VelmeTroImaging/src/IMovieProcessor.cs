using System;

namespace VelmeTro.Imaging
{
    /// <summary>
    ///   Provides functionality associated with low level control of movie player and movie recorder components.
    /// </summary>
    public interface IMovieProcessor
    {
        /// <summary>
        ///   Gets the reference time of a movie processor, i.e.,  the time at the start
        ///   of a video file playback or the time at the start of a video stream record.
        /// </summary>
        /// <value>
        ///   Used in conjunction with the stream time stamp of received images to determine an <i>absolute </i>time for an input image.
        /// </value>
        /// <seealso cref="TickCount"/>
        TickCount ReferenceTime { get; }

        /// <summary> Gets the number of image frames that have been processed. </summary>
        /// <value>Total number of image frames processed by a movie processor.</value>
        ulong ProcessedImageCount { get; }

        /// <summary> Gets the (absolute) time at which the first image was processed. </summary>
        /// <seealso cref="TickCount"/>
        TickCount FirstImageProcessedTime { get; }

        /// <summary>  Gets the (absolute) time at which the last (most recent) image was processed. </summary>
        /// <seealso cref="TickCount"/>
        TickCount LatestImageProcessedTime { get; }

        /// <summary> Gets the embedded time of the first image. </summary>
        /// <seealso cref="TimeSpan"/>
        TimeSpan FirstImageTimeStamp { get; }

        /// <summary> Gets the embedded time of the latest (most recent) image. </summary>
        /// <seealso cref="TimeSpan"/>
        TimeSpan LatestImageTimeStamp { get; }

        /// <summary> Resets all image counters associated with a movie processor. </summary>
        void ResetImageCounters();
    }
}
