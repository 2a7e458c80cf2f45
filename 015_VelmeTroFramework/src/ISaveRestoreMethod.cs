namespace VelmeTro.Framework
{
	/// <summary>
	/// Allows implementing save/restore method to enable
	/// some feature before save or restore executes.
	/// Used in AutoFocus system.
	/// </summary>
	public interface ISaveRestoreMethod
	{
		/// <summary>
		/// Tell if we should enable dialog error processing.
		/// </summary>
		/// <param name="mode">True to enable, false otherwise.</param>
		void EnableInternalErrorProcessing(bool mode);
	}
}
