using System;
using System.Drawing;

namespace VelmeTro.Imaging
{
    /// <summary>
    ///    Provides functionality associated with recording a video stream of images to file using the movie recorder 
    ///    within the <i>Core-Library</i>.
    /// </summary>
    /// <remarks>
    ///    If a recording is currently in progress when a method that would alter its configuration is called, the output file 
    ///    is closed, the recorder configured and then the recording is re-started.
    /// </remarks>
    public interface IMovieRecorder : IMovieProcessor
     {
        /// <summary> Gets/sets the output file used by a movie recorder. </summary>
        string OutputFilename { get; set; }

        /// <summary> Gets / sets the compression type used (if any). </summary>
        /// <seealso cref="CompressionAlgorithm"/>
        CompressionAlgorithm CompressionType { get; set; }

        /// <summary>
        ///   Gets/sets the level of compression used (values are 0..255).
        ///  Large   values result in smaller output files but decreased image quality.
        /// </summary>
        double CompressionQuality { get; set; }

        /// <summary>
        ///    Gets/sets the identifier that specifies the point in the video stream used to synchronise all the
        ///    processors in a given <i>movie scene</i>.
        /// </summary>
        TickCount RecordingSyncPoint { get; set; }

        /// <summary>
        ///    Gets/sets whether to embed the original stream time stamps of received images (as a
        ///    displayable <i>burn-in</i> block in each image) before recording.
        /// </summary>
        /// <remarks> This is particularly useful for correlating image data with other data sampled using 
        ///    separate <i>clocks</i>, because it provides a common basis on which to synchronise the various data streams. 
        ///    Normally embedded using white text on a black background, this time stamp may be configured to use any font 
        ///    and any colour. The placement of the time stamp is always at the top-left corner of the image on which it 
        ///    appears. </remarks>
        bool TimeStampEnabled { get; set; }

        /// <summary>  Gets/sets the colour of the <i>burn-in</i> text in the TimeStamp property. </summary>
        /// <seealso cref="Color"/>
        Color TimeStampColour { get; set; }

        /// <summary> Gets/sets the font of the <i>burn-in</i> text in the TimeStamp property. </summary>
        /// <seealso cref="Font"/>
        Font TimeStampFont { get; set; }

        /// <summary>
        ///   Gets/sets the precision used when embedding the <i>burn-in</i> text in image content using the TimeStamp property.
        /// </summary>
        /// <value>
        ///  The value is a <i>negative power-of-10 number</i> representing the number of digits after the decimal point   
        ///  in the time stamp. Default value is 5 (i.e., 10(-5) seconds).
        /// </value>
        uint TimeStampPrecision { get; set; }

        /// <summary>
        ///    Gets/sets whether to add the start time of the recording (session) to all time stamps embedded in the recording.
        /// </summary>
        /// <value> This applies when <see cref="TimeStampEnabled" />, is also set to true. </value>
        bool OffsetTimeStamp { get; set; }

        /// <summary> Gets/sets the maximum recording time of the movie file. </summary>
        /// <seealso cref="TimeSpan"/>
        TimeSpan MaxRecordingDuration { get; set; }
     }
}
