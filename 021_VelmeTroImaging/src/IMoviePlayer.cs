using System;

namespace VelmeTro.Imaging
{
    /// <summary>
    ///   Specifies the <i>playback</i> state of a movie player.
    /// </summary>
    public enum MoviePlayerState
    {
        /// <summary> A movie player is playing back a movie in real time. </summary>
        Playing,

        /// <summary> A movie player is paused at a point during playback. </summary>
        Paused,

        /// <summary> A movie player is not playing back a movie. </summary>
        Stopped,
    }

    /// <summary>
    ///   Provides functionality associated with playing a movie using the movie player within the 
    ///   <i>Core-Library</i>.
    /// </summary>
    public interface IMoviePlayer : IMovieProcessor
    {
        /// <summary>
        ///    Gets/sets the full path to a movie (video) file to load (and play)
        ///    using the movie processor.
        /// </summary>
        /// <remarks> If a video file is already loaded when the property is set, then the
        ///    previous file is closed and the new file is opened. </remarks>
        string MovieClipFilename{ get; set; }

        /// <summary>
        ///    Initiates playback of a movie file.
        /// </summary>
        /// <remarks>
        ///    If playback has already been started, <see cref="StartPlayback" /> has no effect.
        /// </remarks>
        void StartPlayback();

        /// <summary>
        ///    Pauses playback of a movie file.
        /// </summary>
        /// <remarks>
        ///    <see cref="PausePlayback" /> has no effect unless playback has previously been
        ///    started by call to <see cref="StartPlayback" />.
        /// </remarks>
        void PausePlayback();

        /// <summary>
        ///    Halts playback of a movie file.
        /// </summary>
        void StopPlayback();

        /// <summary>
        ///    Obtains the internal playback state of the movie player.
        /// </summary>
        MoviePlayerState PlayerState { get; }

        /// <summary> Gets/sets the current (normalised) playback position in a movie file. </summary>
        /// <value>Normalised frame position in the range (0..1).</value>
        double PlaybackPosition { get; set; }

        /// <summary> Gets/sets the playback rate of a movie file. </summary>
        /// <value>
        ///    For user practicality, this value is intended to be applied as a multiplier to the nominal 
        ///    playback rate of the media. A value of 1.0 (i.e., 100 percent) results in normal playback speed. 
        ///    Intermediate values such as 0.5 and 2 can also be used.
        /// </value>
        double PlaybackRate { get; set; }

        /// <summary> Obtains the duration of a movie file. </summary>
        /// <seealso cref="TimeSpan"/>
        TimeSpan PlaybackDuration { get; }

        /// <summary>  Obtains the length of a movie file in frames. </summary>
        ulong PlaybackLength { get; }

        /// <summary>  Notifies any registrants of the playback completion event. </summary>
        event EventHandler PlaybackCompleted;
    }
}
