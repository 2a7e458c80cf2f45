namespace VelmeTro.Pattern
{
#region SubjectID

	/// <summary>
	/// SubjectID:	limited access rights for observers
	/// </summary>
	public class SubjectID
	{
		#region instance data

		/// <summary>
		/// Equals is not overridden, so two SubjectIDs for the same entry count as different in
		/// ArrayList lookups.
		/// </summary>
		SubjectEntry		RefEntry;	// reference to subject entry

		#endregion

		#region entry point for observers

		/// <summary>
		/// accessor for observer, to get/set the value and get status values
		/// </summary>
		public SubjectEntry		ObserverAccess
		{
			// Gives the whole entry, including Set, which Observer uses for GetValue and SetValue.
			get{return RefEntry;}
		}


		#endregion

		#region construction

		/// <summary>
		/// construction/intialiisation
		/// </summary>
		/// <param name="Entry"></param>
		public SubjectID(SubjectEntry Entry)
		{
			RefEntry = Entry;
		}
		#endregion

		/// <summary>
		/// get reference to subject's change manager
		/// </summary>
		public ChangeManager		ChangeManager
		{
			get
			{
				return RefEntry.ChangeManager;
			}
		}
		
		/// <summary>
		/// Get unique ID
		/// </summary>
		public ulong	ID { get{return RefEntry.ID;}}
	}
	

	#endregion
}
