using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace VelmeTro.Win32
{
	public enum SystemImageListSize
	{
		LargeIcons = 0,
		SmallIcons = 1
	}

	/// <summary>
	/// The icons the system associates with files and folders, one index per distinct icon.
	/// </summary>
	public class SystemImageList : IDisposable
	{
		private readonly SystemImageListSize size;
		private readonly ImageList imageList = new ImageList();
		private readonly Dictionary<string, int> indexByKey = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);

		public SystemImageList(SystemImageListSize size)
		{
			this.size = size;
			imageList.ColorDepth = ColorDepth.Depth32Bit;
			imageList.ImageSize = Size;
		}

		public Size Size
		{
			get { return size == SystemImageListSize.SmallIcons ? SystemInformation.SmallIconSize : SystemInformation.IconSize; }
		}

		/// <summary>The list the tree views draw from.</summary>
		public ImageList ImageList
		{
			get { return imageList; }
		}

		public Icon Icon(int index)
		{
			if (index < 0 || index >= imageList.Images.Count)
				return null;
			return System.Drawing.Icon.FromHandle(((Bitmap)imageList.Images[index]).GetHicon());
		}

		/// <summary>Index of the icon for the file or folder; folders share one icon, files one per extension.</summary>
		public int IconIndex(string fileName, bool forceLoadFromDisk)
		{
			bool isFolder = Directory.Exists(fileName);
			string key = isFolder ? "<folder>" : Path.GetExtension(fileName);
			int index;
			if (indexByKey.TryGetValue(key, out index))
				return index;
			Icon icon = null;
			if (!isFolder && forceLoadFromDisk && File.Exists(fileName))
			{
				try { icon = System.Drawing.Icon.ExtractAssociatedIcon(fileName); }
				catch (Exception) { }
			}
			Icon fallback = isFolder ? SystemIcons.WinLogo : SystemIcons.Application;
			imageList.Images.Add(key, (icon ?? fallback).ToBitmap());
			index = imageList.Images.Count - 1;
			indexByKey[key] = index;
			return index;
		}

		public void Dispose()
		{
			imageList.Dispose();
		}
	}

	public class SystemImageListHelper
	{
		/// <summary>Lets the tree view draw its node images from the system image list.</summary>
		public static void SetTreeViewImageList(IntPtr treeViewHandle, SystemImageList sysImageList, bool forStateImages)
		{
			TreeView treeView = Control.FromHandle(treeViewHandle) as TreeView;
			if (treeView == null)
				return;
			if (forStateImages)
				treeView.StateImageList = sysImageList.ImageList;
			else
				treeView.ImageList = sysImageList.ImageList;
		}
	}
}
