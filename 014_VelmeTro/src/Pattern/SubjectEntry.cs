using System;

namespace VelmeTro.Pattern
{
#region SubjectEntry
	/// <summary>
	/// SubjectEntry, Data access, only for the subject
	/// </summary>
	public class SubjectEntry
	{
		#region instance data
		static ulong	StaticCount	= 1;
		object			TheValue;	// the value
		Status			TheStatus;	// status of this entry
		ulong			TheID;		// unique ID
		string			TheName;	// unique Name
		Subject			OwnerSubject;	// reference to subject

		#endregion

		#region construction
		/// <summary>
		/// Connstructor
		/// </summary>
		/// <param name="ASubject">
		/// Reference to Subject
		/// </param>
		/// <param name="ParentStatus">
		/// Reference to parents status instance
		/// </param>
		/// <param name="name">
		/// Name of entry
		/// </param>
		/// <param name="InitalValue">
		/// Initial Value
		/// </param>
		public SubjectEntry(Subject ASubject, Status ParentStatus, string name, object InitalValue)
		{
			// Shared by all subjects and increased before use, so the first entry gets ID 2.
			StaticCount++;
			TheID			= StaticCount;
			OwnerSubject	= ASubject;
			TheStatus		= new Status(ParentStatus);
			TheValue		= null;
			TheName			= name;
			// TheValue is null, so this skips the type check; a value neither cloneable nor
			// convertible is not stored and leaves the status at 1.
			Set(InitalValue);
		}
		#endregion


		/// <summary>
		/// Entry Name
		/// </summary>
		public string Name
		{
			get{return TheName;}
		}

		/// <summary>
		/// Change manager property of subject
		/// </summary>
		public ChangeManager		ChangeManager
		{
			get
			{
				return OwnerSubject.ChangeManager;
			}
		}
		/// <summary>
		/// status property
		/// </summary>
		public ulong		Status
		{
			get
			{
				return TheStatus.Value;
			}
		}

		/// <summary>
		/// Access ID property
		/// </summary>
		public ulong		ID
		{
			get
			{
				return TheID;
			}
		}

		/// <summary>
		/// Set value
		/// </summary>
		/// <param name="NewValue"></param>
		/// <returns></returns>
		public bool Set(object NewValue)
		{
			// Once a value is stored, new values must have the exact same runtime type, so an int
			// entry refuses a long.
			if (TheValue != null)
				if (!NewValue.GetType().Equals(TheValue .GetType()))
					return false;
			// An equal value succeeds without changing the status, so no notification follows.
			if (TheValue != null)
				if (TheValue.Equals(NewValue))
					return true;
			// Checked first, so a type that is both, such as string, goes through Clone.
			if (NewValue is ICloneable)
			{
				TheStatus.Change();
				TheValue	= ((ICloneable) NewValue).Clone();
				return true;
			}
			if (NewValue is IConvertible)
			{
				TheStatus.Change();
				TheValue	= ((IConvertible) NewValue).ToType(NewValue.GetType(), null);
				return true;
			}
			return false;
		}
		/// <summary>
		/// get value
		/// </summary>
		/// <returns></returns>
		public  object	Get()
		{
			if (TheValue == null)
				return null;
			if (TheValue is ICloneable)
				return ((ICloneable)TheValue).Clone();
			if (TheValue is IConvertible)
				return ((IConvertible)TheValue).ToType(TheValue.GetType(), null);
			return null;
		}
	}
	#endregion
}
