using System;

namespace VelmeTro.Collections
{
	/// <summary>
	/// Flags, which set what operation did the ThumbnailCollection do
	/// </summary>
	public enum EnumThumbnailCollectionAction
	{
		/// <summary>
		/// Not marked Flags: 3 equals 1|2, so values must not be combined.
		/// </summary>
		NoAction		=	0,
		ActionRemovedRange	=	1,
		ActionAddedRange 	=	2,
		ActionRemovedAtPos 	=	3,
		ActionAddedAtPos 	=	4
	}
}
