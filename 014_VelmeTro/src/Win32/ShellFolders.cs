using System;
using System.Collections;
using System.IO;
using Shell32;

namespace VelmeTro.Win32
{
	/// <summary>
	/// The shell object and the desktop folder the file dialogs start from.
	/// </summary>
	public class Shell32Namespaces
	{
		private readonly IShellDispatch5 shell = new ShellDispatch();

		public IShellDispatch5 Shell
		{
			get { return shell; }
		}

		public Folder GetDesktop()
		{
			return shell.NameSpace(ShellSpecialFolderConstants.ssfDESKTOP);
		}
	}

	/// <summary>
	/// A file or folder as the file dialogs list it; lists sort by name.
	/// </summary>
	public class FileData : IComparable
	{
		private readonly FolderItem item;

		public FileData(FolderItem item)
		{
			this.item = item;
		}

		public string Name
		{
			get { return item.Name; }
		}

		public string FullName
		{
			get { return item.Path; }
		}

		public FolderItem Shell32FolderItem
		{
			get { return item; }
		}

		public int CompareTo(object obj)
		{
			return string.Compare(Name, ((FileData)obj).Name, StringComparison.CurrentCultureIgnoreCase);
		}
	}

	/// <summary>
	/// The folders and the files of a folder; files only with one of the extensions (".jpg",
	/// or "*.*" for all), folders always.
	/// </summary>
	public class FileExplorer
	{
		private readonly ArrayList fileList = new ArrayList();
		private readonly ArrayList dirList = new ArrayList();

		public FileExplorer(FolderItem folderItem, bool fileSystemOnly, ArrayList extensions)
		{
			Folder folder = folderItem.GetFolder as Folder;
			if (folder == null)
				return;
			foreach (FolderItem item in folder.Items())
			{
				if (fileSystemOnly && !item.IsFileSystem)
					continue;
				if (item.IsFolder)
					dirList.Add(new FileData(item));
				else if (extensions.Contains("*.*") || extensions.Contains(Path.GetExtension(item.Path).ToLowerInvariant()) || extensions.Contains(Path.GetExtension(item.Path)))
					fileList.Add(new FileData(item));
			}
		}

		public ArrayList FileList
		{
			get { return fileList; }
		}

		public ArrayList DirList
		{
			get { return dirList; }
		}
	}
}
