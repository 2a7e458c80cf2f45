/*
 * Keeps an ordered list of save/restore extensions and passes each XmlDocument snapshot to all of
 * them, calling Save, Load or PreLoad on each in registration order. Registering rejects null and
 * skips duplicates. The parameterless constructor starts with an empty list and a file-based
 * snapshot loader, while the internal constructor lets callers supply both.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Xml;
using VelmeTro.Framework.SaveRestore;

namespace VelmeTro.Framework {
	internal class SaveRestoreExtensionManager : ISaveRestoreExtensionManager {

		private readonly List<ISaveRestoreExtension> _extensions;
		private readonly Func<string, XmlDocument> _loadSnapshotData;

		public SaveRestoreExtensionManager() : this(
				new List<ISaveRestoreExtension>(),
				LoadSnapshotFile
			) {}

		/// <summary>
		/// Reads and parses the XML file at filePath; the reader is disposed even when Load throws,
		/// and file or parse errors propagate to the caller.
		/// </summary>
		private static XmlDocument LoadSnapshotFile(string filePath) {
			var snapshotData = new XmlDocument();
			using (var reader = XmlReader.Create(filePath)) {
				snapshotData.Load(reader);
			}
			return snapshotData;
		}

		internal SaveRestoreExtensionManager(List<ISaveRestoreExtension> extensions, Func<string, XmlDocument> loadSnapshotData) {
			_extensions = extensions;
			_loadSnapshotData = loadSnapshotData;
		}

		public void RegisterExtension(ISaveRestoreExtension extension) {
			if (extension == null) {
				throw new ArgumentNullException("extension");
			}

			// The same instance registered twice stays a single entry, so it is called once per
			// snapshot.
			if (!_extensions.Contains(extension)) {
				_extensions.Add(extension);
			}
		}

		public void UnregisterExtension(ISaveRestoreExtension extension) {
			_extensions.Remove(extension);
		}

		public void Clear() {
			_extensions.Clear();
		}

		public void CallSaveOnExtensions(XmlDocument snapshotData) {
			if (snapshotData == null) {
				throw new ArgumentNullException("snapshotData");
			}

			// If an extension throws, ForEach stops there and later extensions are not called.
			_extensions.ForEach(extender => extender.Save(snapshotData));
		}

		public void CallLoadOnExtensions(XmlDocument snapshotData) {
			if (snapshotData == null) {
				throw new ArgumentNullException("snapshotData");
			}

			_extensions.ForEach(extender => extender.Load(snapshotData));
		}

		public void CallPreLoadOnExtensions(XmlDocument snapshotData) {
			if (snapshotData == null) {
				throw new ArgumentNullException("snapshotData");
			}

			_extensions.ForEach(extender => extender.PreLoad(snapshotData));
		}
	}
}
