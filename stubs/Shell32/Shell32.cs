// Stand-in for the COM library "Microsoft Shell Controls and Automation" (Shell32 interop) that the
// file dialogs of part 014 browse with: folders and folder items backed by the file system, the
// desktop as the user's home folder, and "My Computer" (ssfDRIVES) listing the mounted drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace Shell32
{
	public enum ShellSpecialFolderConstants
	{
		ssfDESKTOP = 0,
		ssfPERSONAL = 5,
		ssfDRIVES = 17,
		ssfNETWORK = 18
	}

	public interface FolderItem
	{
		string Name { get; }
		string Path { get; }
		bool IsFolder { get; }
		bool IsFileSystem { get; }
		bool IsBrowsable { get; }
		object GetFolder { get; }
	}

	public interface Folder
	{
		string Title { get; }
		FolderItem Self { get; }
		FolderItems Items();
	}

	public interface Folder2 : Folder
	{
	}

	public interface FolderItems : IEnumerable
	{
	}

	public interface IShellDispatch5
	{
		Folder NameSpace(object dir);
	}

	/// <summary>A file or directory, or one of the two virtual folders.</summary>
	internal class ShellItem : FolderItem, Folder2
	{
		private readonly string path;
		private readonly string name;
		private readonly bool drives;

		internal ShellItem(string path, string name, bool drives)
		{
			this.path = path;
			this.name = name;
			this.drives = drives;
		}

		internal ShellItem(string path) : this(path, System.IO.Path.GetFileName(path.TrimEnd('/', '\\')).Length > 0 ? System.IO.Path.GetFileName(path.TrimEnd('/', '\\')) : path, false)
		{
		}

		public string Name { get { return name; } }
		public string Path { get { return path; } }
		public bool IsFolder { get { return drives || Directory.Exists(path); } }
		public bool IsFileSystem { get { return !drives; } }
		public bool IsBrowsable { get { return false; } }
		public object GetFolder { get { return this; } }
		public string Title { get { return name; } }
		public FolderItem Self { get { return this; } }

		public FolderItems Items()
		{
			List<FolderItem> items = new List<FolderItem>();
			if (drives)
			{
				foreach (DriveInfo drive in DriveInfo.GetDrives())
					if (drive.IsReady && drive.DriveType != DriveType.Ram && drive.DriveType != DriveType.Unknown)
						items.Add(new ShellItem(drive.RootDirectory.FullName, drive.Name, false));
			}
			else if (Directory.Exists(path))
			{
				if (path == ShellDispatch.DesktopPath)
					items.Add(ShellDispatch.Drives);
				foreach (string dir in Directory.GetDirectories(path))
					items.Add(new ShellItem(dir));
				foreach (string file in Directory.GetFiles(path))
					items.Add(new ShellItem(file));
			}
			return new ItemList(items);
		}

		private class ItemList : FolderItems
		{
			private readonly List<FolderItem> items;

			internal ItemList(List<FolderItem> items)
			{
				this.items = items;
			}

			public IEnumerator GetEnumerator()
			{
				return items.GetEnumerator();
			}
		}
	}

	/// <summary>The shell application object.</summary>
	public class ShellDispatch : IShellDispatch5
	{
		/// <summary>
		/// The desktop here is the user's profile folder, not the Desktop folder that Windows shows
		/// as the desktop namespace, so listing it gives the home directory with My Computer added
		/// first.
		/// </summary>
		internal static readonly string DesktopPath = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
		internal static readonly FolderItem Drives = new ShellItem("::drives", "My Computer", true);

		public Folder NameSpace(object dir)
		{
			// Every special-folder number other than ssfDRIVES, ssfPERSONAL and ssfNETWORK
			// included, gives this Desktop item, whereas Windows returns the Documents or Network
			// folder for those two.
			if (dir is ShellSpecialFolderConstants || dir is int)
			{
				if (Convert.ToInt32(dir) == (int)ShellSpecialFolderConstants.ssfDRIVES)
					return (Folder)Drives;
				return new ShellItem(DesktopPath, "Desktop", false);
			}
			string path = dir as string;
			return path != null && Directory.Exists(path) ? new ShellItem(path) : null;
		}
	}
}
