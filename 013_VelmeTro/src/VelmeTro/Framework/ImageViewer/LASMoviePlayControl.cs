/*
 * Wraps a play/stop button, a position scroll bar and a time label in a user control. The button
 * click and scroll-bar value changes are relayed as the control's own events, and position, icon
 * and label are exposed as properties.
 */
namespace VelmeTro.Framework.ImageViewer
{
    using System;
    using System.Windows.Forms;

    public partial class LASMoviePlayControl : UserControl
    {
        public LASMoviePlayControl()
        {
            InitializeComponent();
            // Replaces the designer's maximum of 500, so positions run from 0 to 300.
            _progressTrack.Maximum = MaxMoviePosition;
        }

        public event EventHandler PlaybackPositionChanged;

        public event EventHandler TogglePlayStateRequested;

        public Panel MovieControl
        {
            get { return optionsPanel; }
        }

        public int PlaybackPosition
        {
            get { return _progressTrack.Value; }
            set { _progressTrack.Value = value; }
        }

        public bool IsPlaying
        {
            set
            {
                // Only swaps the icon, because the control keeps no play state itself. The host
                // must set this after handling TogglePlayStateRequested.
                _playBTN.Image = value ? BasicProcessingStrings._351_Stop : BasicProcessingStrings._092_play;
            }
        }

        public string DisplayTimeStamp
        {
            set { _timeStamp.Text = value; }
        }

        private void _progressTrack_ValueChanged(object sender, EventArgs e)
        {
            // Skipped when nothing has subscribed.
            if (PlaybackPositionChanged != null)
                PlaybackPositionChanged(this, EventArgs.Empty);
        }

        private void _playBTN_Click(object sender, EventArgs e)
        {
            if (TogglePlayStateRequested != null)
                TogglePlayStateRequested(this, EventArgs.Empty);
        }
    }
}
