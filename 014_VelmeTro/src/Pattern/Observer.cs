using System;
using System.Collections;
using System.Runtime.CompilerServices;

namespace VelmeTro.Pattern
{
	/// <summary>
	/// EventArgs used by the Observer to notify its Clients
	/// </summary>
	public class ObserverUpdateArgs : EventArgs
	{
		#region construction

		public ObserverUpdateArgs()
		{
		}
		#endregion
	}
	/// <summary>
	/// Observer class
	/// </summary>
	public class Observer: IDisposable
	{
		#region events
 
		/// <summary>
		/// Delegate for update notification
		/// </summary>
		public event 	ObserverUpdateHandler	UpdateEvent;

		#endregion

		#region instance data

		private ArrayList			MyIDList;			// list of entry IDs
		/// <summary>
		/// Each change manager appears once, even when several registered IDs share it, so Update
		/// polls each subject once.
		/// </summary>
		private ArrayList			MyChangeManagerList;	// all registered changemanaers

		#endregion

		#region construction / destruction

		/// <summary>
		/// Initialisation / construction
		/// </summary>
		public Observer()
		{
			MyIDList				= new ArrayList();
			MyChangeManagerList		= new ArrayList();
		}
		/// <summary>
		/// Deinitialisaton / destruction
		/// </summary>
		~Observer()
		{
		}
		#endregion
		/// <summary>
		/// Notification method called by ChangeManagers
		/// </summary>
		public void OnChangeManagerUpdate()
		{	// Notify Client/Controller
			ObserverUpdateArgs	args		= new ObserverUpdateArgs();
			// This runs inside the change manager's loop; a handler that changes a value causes
			// another round.
			if (UpdateEvent != null)
				UpdateEvent(this,args);
		}
		/// <summary>
		/// Update entry list - possible value changed
		/// </summary>
		public void		Update()
		{
			// Notifications come only from ChangeManager.Update; this polls every subject this
			// observer is registered with.
			foreach (ChangeManager CM in MyChangeManagerList)
				CM.Update();
		}
		
		/// <summary>
		/// Get value of an entry
		/// </summary>
		/// <param name="ID">
		/// Entry ID
		/// </param>
		/// <returns>
		/// Value of that entry
		/// </returns>
		public object	 GetValue(SubjectID ID)
		{
			return ID.ObserverAccess.Get();
		}
		/// <summary>
		/// Set a new Value to an entry
		/// </summary>
		/// <param name="ID">Entry ID</param>
		/// <param name="Value">Value to be stored</param>
		/// <returns></returns>
		public bool	 SetValue(SubjectID ID, object Value)
		{
			return ID.ObserverAccess.Set(Value);
		}
		/// <summary>
		/// Register observer for a list entry
		/// </summary>
		/// <param name="ID">Entry ID</param>
		/// <returns>
		/// True if successfull
		/// </returns>
		public  bool	Register(SubjectID ID)
		{
			// Matches by reference, so a second SubjectID for the same entry passes; the change
			// manager still keeps this observer once.
			if (MyIDList.Contains(ID)) // already registered
				return true;
			if (!ID.ChangeManager.AddObserver(ID, this))
				return false;
			// Recorded only after the change manager accepted this observer.
			MyIDList.Add(ID);
			UpdateChangeManagerList();
			return true;
		}
	
		/// <summary>
		/// Unregister observer 
		/// </summary>
		public void  Dispose()
		{
			// switch off entries as well
			foreach (SubjectID SID in MyIDList)
				SID.ChangeManager.RemoveObserver(SID, this);
		}

		#region private stuff
		/// <summary>
		/// Update list of subject managers, according to registered entries
		/// </summary>
		private 	void				UpdateChangeManagerList()
		{
			// Rebuilt from scratch so the list matches MyIDList after every registration.
			MyChangeManagerList.Clear();
			foreach (SubjectID ID in MyIDList)
			{
				if (!MyChangeManagerList.Contains(ID.ChangeManager))
					MyChangeManagerList.Add(ID.ChangeManager);
			}
		}
		#endregion
	}

}
