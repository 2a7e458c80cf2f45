using System;
using System.Collections;

namespace VelmeTro.Pattern
{
#region ChangeManager
	/// <summary>
	/// Class handling the notification between Subject I/Fs and Observer I/Fs
	/// </summary>
	public class ChangeManager
	{
		#region instance data

		private Subject				OwnerSubject;	// The Subject we are managing
		private ArrayList			ObserverList;	// The registered Observers
		/// <summary>
		/// Starts at 0 while a Status starts at 1, so the first Update always notifies every
		/// observer.
		/// </summary>
		private ulong				LastSubjectStatus; // Status value of last notification
		private bool				bUpdateInProgress;	// recusrion block
		#endregion

		#region construction / destruction

		/// <summary>
		/// Create a new instance of ChangeManager
		/// </summary>
		/// <param name="Subject">
		/// Subject holding the data
		/// </param>
		public ChangeManager(Subject Subject)
		{
			OwnerSubject		= Subject;	
			ObserverList		= new ArrayList();
			LastSubjectStatus	= 0;
			bUpdateInProgress	= false;
		}

		#endregion

		#region observer handling

		/// <summary>
		/// Register a new Observer
		/// </summary>
		/// <param name="Observer">
		/// Observer to be registered
		/// </param>
		/// <returns>
		/// true  - if Observer is registered
		/// false - otherwise
		/// </returns>
		public bool		AddObserver(SubjectID ID, Observer NewObserver)
		{
			// added check (wrong ID could be used by code)
			if (ID.ChangeManager != this)
				return false;

			// A repeated registration is accepted but not stored twice, so each observer gets one
			// call per round.
			if (ObserverList.Contains(NewObserver))	// already registered?
				return true;
			ObserverList.Add(NewObserver);
			return true;
		}

		/// <summary>
		/// Remove an Observer from the list of Observers
		/// </summary>
		/// <param name="Observer">
		/// The Observer to be removed
		/// </param>
		/// <returns>
		/// true if Observer is removed
		/// false - otherwise
		/// </returns>
		public bool		RemoveObserver(SubjectID ID, Observer Observer)
		{
			if (!ObserverList.Contains(Observer))	// observer is registered?
				return true;
			ObserverList.Remove(Observer);
			return true;
		}

		#endregion

		#region notification

		/// <summary>
		/// Update Method, checks the Subjects Status value with the last one
		/// notify observers if status has changed. Is triggered by Observers.
		/// </summary>
		public void		Update()
		{
			// A handler that calls Update again returns here; the outer loop still picks up its
			// change in the next round.
			if (bUpdateInProgress)		// no recursion
				return;
			bUpdateInProgress	= true;
			try
			{
			bool bContinue		= true;
			do
			{
				// Rounds repeat until one ends with the status unchanged.
				if (LastSubjectStatus != OwnerSubject.Status) // changed since last notification
				{
					LastSubjectStatus	= OwnerSubject.Status;
					// Handlers must not add or remove observers here, as the ArrayList enumerator
					// throws when its list changes.
					foreach(Observer OI in ObserverList) // notify all registered observers
					{
						OI.OnChangeManagerUpdate();
					}
				}
				else
					bContinue	= false;
			}while (bContinue);
			}
			finally
			{
			bUpdateInProgress	= false;
			}
		}

		#endregion
	}
	#endregion
}
