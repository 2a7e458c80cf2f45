using System.Windows.Forms;

namespace VelmeTro.General
{
  /// <summary>
  /// Enabler class is used to enabling/disabling GUI controls
  /// </summary>
  public interface IEnabler
	{
		/// <summary>
		/// Enable GUI control
		/// </summary>
		/// <param name="control"></param>
		void Enable( Control control );
	}
}
