using System.Collections;

namespace VelmeTro.Framework
{
	/// <summary>
	/// Holds an ArrayList of file names the user selected in this FolderView control.
	/// </summary>
	public class FolderViewEventArgs : System.EventArgs
	{
		public FolderViewEventArgs(ArrayList data)
		{
			// The list is stored as given, not copied, so later changes by the sender show through
			// Files.
			Files = data;
		}

		public ArrayList Files
		{
			get;
			private set;
		}
	}
}
