/*
 * Holds a named image set: its folder path plus file names added one at a time or in batches, in
 * insertion order. Callers read entries back by index as full paths built from the folder.
 */
using System;
using System.Collections;
using System.IO;

namespace VelmeTro.Framework
{
	/// <summary>
	/// An image set with multiple images
	/// </summary>
	public class ImageSetData
	{	
		private string		imageSetName;
		private string		fullImageSetPath;
		/// <summary>
		/// Created on the first add, so before any add it stays null and the count reads 0.
		/// </summary>
		private ArrayList	imageFileNames;
		
		public ImageSetData(string theImageSetName, string theFullImageSetPath)
		{
			imageSetName		= theImageSetName;
			fullImageSetPath	= theFullImageSetPath;
		}

		public string ImageSetName
		{
			get { return imageSetName; }
		}

		public string FullImageSetPath
		{
			get 
			{ return fullImageSetPath; }
		}

		public int ImageFileNameCount
		{
			get { return imageFileNames != null ? imageFileNames.Count : 0; }
		}
		
		public void AddImage(string imageFileName)
		{
			if (imageFileNames == null)
			{
				imageFileNames = new ArrayList();
			}

			if (imageFileNames != null)
			{
				imageFileNames.Add(imageFileName);
			}
		}
		
		public void AddImageRange(string[] imageRangeFileNames)
		{
			if (imageFileNames == null)
			{
				imageFileNames = new ArrayList();
			}

			if (imageFileNames != null)
			{
				imageFileNames.AddRange(imageRangeFileNames);
			}
		}

		public void Clear()
		{
			if (imageFileNames != null)
			{
				// Empties the names but keeps the list; it does nothing before the first add.
				imageFileNames.Clear();
			}
		}

		public override string ToString()
		{
			return imageSetName;
		}

		public override int GetHashCode()
		{
			// The hash comes from the set name alone, the same text ToString returns.
			return imageSetName.GetHashCode();
		}

		public string GetImageFileName(int imageIndex)
		{
			// An empty string is returned for an out-of-range index, no images, or a non-string
			// entry.
			string imageFileName = "";
			if (imageFileNames != null  &&
				imageIndex >= 0  &&  
				imageIndex < imageFileNames.Count)
			{
				string fileName = imageFileNames[imageIndex] as string;
				if (fileName != null)
				{
					// For example, folder "C:\sets\x" and entry "a.png" give "C:\sets\x\a.png".
					imageFileName =	Path.Combine(fullImageSetPath, fileName);
				}
			}

			return imageFileName;
		}
	}
}
