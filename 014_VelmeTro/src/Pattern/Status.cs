namespace VelmeTro.Pattern
{
	#region Status
	/// <summary>
	/// Status with hierarchy, to track changes in entries
	/// </summary>
	public class Status
	{
		#region instance data
 
		ulong		TheStatus;	// own value
		Status		TheParent;	// value of parent

		#endregion

		#region construction

		/// <summary>
		/// New Status instance with reference of its parent
		/// </summary>
		/// <param name="Parent">
		/// Reference to parent
		/// </param>
		public Status(Status Parent)
		{
			// Starts at 1, above the 0 a ChangeManager starts with.
			TheStatus	= 1;
			TheParent	= Parent;
		}
		#endregion

		#region value processing

		/// <summary>
		/// Get own status property
		/// </summary>
		public ulong		Value
		{
			get
			{
				return TheStatus;
			}
		}

		/// <summary>
		/// Increase status value
		/// </summary>
		public void			Change()
		{
			// Each change also raises every ancestor by one, so a root counts all changes beneath
			// it.
			TheStatus++;
			if (TheParent != null)
				TheParent.Change();
		}
		#endregion
	}
	#endregion
}
