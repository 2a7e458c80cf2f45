using System.Xml;
using VelmeTro.Framework.Camera;

namespace VelmeTro.Framework.SaveRestore
{
	/// <summary>
	/// Allows to implement extensions for the Session save/restore functionality.
	/// The extension will be called when saving and restoring a Session.
	/// The caller should implement this interface and register itself in the
	/// RALVONOCameraServices using ISaveRestoreExtensionManager.
	/// </summary>
	public interface ISaveRestoreExtension
	{
		/// <summary>
		/// Called when saving the session.
		/// </summary>
		/// <param name="snapshotData">Session data to save to.</param>
		void Save(XmlDocument snapshotData);

		/// <summary>
		/// Called when restoring the session.
		/// You can use this method to save historical data used when restoring several values on the same property.
		/// </summary>
		/// <param name="snapshotData">Session data to restore from.</param>
		void PreLoad(XmlDocument snapshotData);
		
		/// <summary>
		/// Called when restoring the session.
		/// </summary>
		/// <param name="snapshotData">Session data to restore from.</param>
		void Load(XmlDocument snapshotData);
	
	}
}
