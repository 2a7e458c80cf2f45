namespace VelmeTro.Framework.SaveRestore
{
	/// <summary>
	/// Interface that allows to register and Unregister ISaveRestoreExtension callback objects.
	/// </summary>
	public interface ISaveRestoreExtensionManager
	{
		/// <summary>
		/// Register new Save/Restore extension class.
		/// </summary>
		/// <param name="extension">ISaveRestoreExtension callback object to add.</param>
		void RegisterExtension(ISaveRestoreExtension extension);
        
		/// <summary>
		/// Unregister previously added Save/Restore extension objects.
		/// </summary>
		/// <param name="extension">ISaveRestoreExtension callback object to remove.</param>
		void UnregisterExtension(ISaveRestoreExtension extension);
	}
}
