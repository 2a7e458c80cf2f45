using System;

namespace VelmeTro.Framework
{
	/// <summary>
	/// The accessLevel enum defines the access rights of the user.
	/// </summary>
	public enum accessLevel
	{
		/// <summary>
		/// Unknown comes first and so takes the value 0, making it the default for an unassigned
		/// access level.
		/// </summary>
		Unknown,
		/// <summary>
		/// This is the default level for any user
		/// </summary>
		User,
		/// <summary>
		/// The levels increase in privilege in declaration order, so any comparison based on that
		/// order depends on the sequence being kept.
		/// </summary>
		Supervisor,
		/// <summary>
		/// This access level is used by a service engineer to calibrate the instrument
		/// </summary>
		ServiceEngineer,
		/// <summary>
		/// This access level is used by the developers to debug the code online
		/// </summary>
		Developer
	};

    /// <summary>
    /// Enum for the different create mode of users in the UserManager
    /// </summary>
    public enum createMode {
        /// <summary>
        /// Unknown takes the value 0, so a create mode that has not been set reads as Unknown.
        /// </summary>
        Unknown,

        /// <summary>
        /// Registering users as Single
        /// </summary>
        Single,
        /// <summary>
        /// Registering users as Multiple
        /// </summary>
        Multiple
    };

    /// <summary>
    /// Enum for the different log mode of user access in the UserManager
    /// </summary>
    public enum logMode {
        /// <summary>
        /// Unknown takes the value 0, which is kept apart from Off so that an unset log mode is not
        /// mistaken for logging being turned off.
        /// </summary>
        Unknown,
        Off,
        User,
        Developer
    };
}
