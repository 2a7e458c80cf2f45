using System;
using System.Collections;

namespace VelmeTro.Pattern
{
#region Subject
	/// <summary>
	/// Subject class
	/// </summary>
	public class Subject
	{
		#region instance data
		private Hashtable				NamedEntries;	// entries are organized in a dictionary (name, SubjectEntry)
		private	ArrayList				ArrayEntries;	// entries are organized array
		private	Status					TheStatus;	// current status
		private	Status					StructureStatus;	// current status for structure
		private ChangeManager			TheChangeManager;
		#endregion

		#region construction / destruction
		/// <summary>
		/// default constructor,initialisation of all variables
		/// Create a root node
		/// </summary>
		public Subject()
		{
			NamedEntries		= new Hashtable();			// entries are organized in a dictionary (name, SubjectEntry)
			ArrayEntries		= new ArrayList();			
			TheStatus			= new Status(null);	// current status
			// Both statuses chain to TheStatus, as do entry statuses, so Status counts value and
			// structure changes alike.
			StructureStatus		= new Status(TheStatus);		// current status
			TheChangeManager	= new ChangeManager(this);
		}
	
		#endregion

		/// <summary>
		/// Add new entry to subject
		/// </summary>
		/// <param name="name">
		/// Name (could be an empty string)
		/// </param>
		/// <param name="InitalValue">
		/// Initial Value
		/// </param>
		/// <returns></returns>
		public SubjectID	AddEntry(string name, object InitalValue)
		{
			// A duplicate name adds nothing and returns null; a null name makes Hashtable throw.
			if (NamedEntries.Contains(name))
				return null;
			SubjectEntry	CE	= new SubjectEntry(this, TheStatus, name, InitalValue); // in data pool
			ArrayEntries.Add(CE);
			NamedEntries.Add(name, CE);
			SubjectID		CEI	= new SubjectID(CE);	// access
			// Example: a new subject has Status 1; adding an entry with a storable initial value
			// raises it to 2, this line to 3.
			StructureStatus.Change();
			return CEI;
		}
		/// <summary>
		/// Get an Observer access to an entry (by search for the name)
		/// </summary>
		/// <param name="name">
		/// Name
		/// </param>
		/// <returns>
		/// Entry ID, null if name not found
		/// </returns>
		public SubjectID	GetEntry(string name)
		{
			// Every found name yields a new SubjectID object, never one handed out before.
			SubjectID	CEI	= null;
			try
			{
				// A null name makes the Hashtable indexer throw; the catch turns that into a null
				// result.
				if (NamedEntries[name] != null)
					CEI	= new SubjectID((SubjectEntry) NamedEntries[name]);
			}
			catch
			{
				CEI		= null;
			}
			return CEI;
		}

		
		/// <summary>
		/// Indexer to get an entry ID (to access value through observer interface)
		/// </summary>
		public virtual  object	this[int index]{ get{return new SubjectID((SubjectEntry)ArrayEntries[index]);}}

		/// <summary>
		/// Number enries
		/// </summary>
		public int	Count	{ get{ return ArrayEntries.Count;}}

		/// <summary>
		/// ChangeManager data property
		/// </summary>
		public ChangeManager		ChangeManager
		{
			get
			{
				return TheChangeManager;
			}
		}
		
		/// <summary>
		/// Status data property
		/// </summary>
		public ulong		Status
		{
			get{return TheStatus.Value;}
		}

	}
	#endregion
}
