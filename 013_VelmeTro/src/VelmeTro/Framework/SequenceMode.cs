/*
 * Wraps one sequence provider as a drop-down command, taking its text from the provider's display
 * name and every image state from its small icon, both read once when the command is built.
 */
using SubControlsLib = VelmeTro.SubControls;

namespace VelmeTro.Framework
{
	/// <summary>
	/// Drop down command that selects a sequence.
	/// </summary>
	public class SequenceMode : SubControlsLib.AppDropDownCommand
	{
		private ISequenceProvider m_sequence;
		
		public SequenceMode( ISequenceProvider sequence ) : base()
		{
			m_sequence = sequence;

			this.Text  = sequence.DisplayName;
			this.Image = sequence.SmallIcon;
			this.RunningImage = sequence.SmallIcon;
			this.SelectedImage = sequence.SmallIcon;
            this.SelectedImage = sequence.SmallIcon;
            this.SelectedRunningImage = sequence.SmallIcon;
		}


		public ISequenceProvider Sequence
		{
			get{ return m_sequence; }
		}
	}
}
