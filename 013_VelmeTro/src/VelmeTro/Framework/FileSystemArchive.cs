/*
 * Stores a tree of LasGroup folders and image files under a root directory, reaching disk only
 * through an IFileSystem with paths resolved against Root. Each group maps to a folder whose
 * ".meta" subfolder holds one file per metadata key, written by the ILasObjectIO registered under
 * that same key; an image's metadata goes in ".meta\<image name>" beside the image. Save walks a
 * group depth first, writing folders, metadata, images and then child groups, while the
 * IArchiveItemUpdater members read the other way, rebuilding child groups, images and group types
 * from disk. Both Root and Name must be set before use; whichever is set second triggers the first
 * save of the root.
 */
using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Collections.Generic;
using System.IO;
using VelmeTro.Framework.DataIOSerialisationObjects;
using VelmeTro.Framework.IO;
using VelmeTro.Framework.Utilities;

namespace VelmeTro.Framework
{
    /// <summary>
    /// An implementation of <see cref="IArchive"/> that uses
    /// a file system as backing store.
    /// </summary>
    [DebuggerDisplay("{Name} : {m_root.m_groupOfLASGroups.Count} groups")]
    public class FileSystemArchive : IArchive, IArchiveItemUpdater
    {        
            /// <summary>
            /// Name of the per-group folder that holds metadata files. Folder listings skip any
            /// folder ending with it, so it is never read back as a child group.
            /// </summary>
            private const string META_FOLDER = ".meta";

            private string m_rootPath;
            private LasGroup m_root;
            private LasGroup m_current;
            private ILasObjectIOFinder m_ioFinder;
            private IFileSystem m_fileSystem;
            /// <summary>
            /// Registers the two IO handlers this class looks up by name: "GroupInfo" for the XML
            /// list of child names and types, and "Core.LasImage" for image pixel data. Metadata
            /// saved later under these keys resolves to these handlers.
            /// </summary>
            public FileSystemArchive(ILasObjectIOFinder ioFinder, IFileSystem fileSystem)
            {
                  m_ioFinder = ioFinder;
                  Type rootMetaType = typeof(RootMetadata[]);
                  m_ioFinder.RegisterIO("GroupInfo", new XmlObjectIO(rootMetaType));
                  m_ioFinder.RegisterIO("Core.LasImage", new LasImageIO());

                  FileSystem = fileSystem;
          }
    	#region IArchive Members
            /// <summary>
            /// A null path throws ArgumentNullException and an empty one throws ArgumentException.
            /// Setting a valid path calls wireUpRootGroup, which saves the tree only if a root
            /// group also exists.
            /// </summary>
            public string Root
            {
                  [DebuggerStepThrough]
                  get { return m_rootPath; }
                  [DebuggerStepThrough]
                  set
                  {
                        if (value == null)
                        {
                              throw new ArgumentNullException("value");
                        }
                        if (value.Length == 0)
                        {
                              throw new ArgumentException("cannot be empty", "value");
                        }
                        m_rootPath = value;
                        wireUpRootGroup();
                  }
            }
            /// <summary>
            /// Returns "" until a root group exists. Setting it builds a fresh root LasGroup,
            /// replacing any previous tree in memory, and makes it the current group. It then
            /// registers this archive as the root's item updater and calls wireUpRootGroup, so
            /// setting Name after Root performs the first save.
            /// </summary>
            public string Name
            {
                  [DebuggerStepThrough]
                  get
                  {
                        if (m_root == null)
                        {
                              return "";
                        }
                        return m_root.Name;
                  }
                  [DebuggerStepThrough]
                  set
                  {
                        if (String.IsNullOrEmpty(value))
                        {
                              throw new ArgumentException("value for Name must be valid");
                        }
                        m_root = new LasGroup(value);
                        m_root.IsRoot = true;
                        CurrentGroup = m_root;
                        m_root.ItemUpdater = this;
                        wireUpRootGroup();
                  }
            }
            /// <summary>
            /// Walks the path one separator-delimited segment at a time from the root, adding a
            /// child to the in-memory tree when its folder exists on disk but the group is not yet
            /// known. For example, "Scans\Day1" on Windows checks "Scans" under the root and then
            /// "Day1" under Scans. If Day1 is neither in memory nor a folder, the method returns
            /// null, even though Scans may already have been added along the way.
            /// </summary>
            public LasGroup GetGroup(string path)
            {
                  if (String.IsNullOrEmpty(path))
                  {
                        // default to root if no path given.
                        return RootGroup;
                  }
                  string[] hierarchy = path.Split(Path.DirectorySeparatorChar);
                  LasGroup group = RootGroup;
                  foreach (string name in hierarchy)
                  {
                        if (!DoesGroupExist(group, name))
                        {
                              string groupPath = Path.Combine(group.PathToRoot, name);
                              if (!FolderExists(groupPath))
                              {
                                    return null;
                              }
                              group.Groups.Add(name);
                        }
                        group = GetGroupByName(group, name);
                  }
                  return group;
            }

            /// <summary>
            /// Receives images, or their unrooted parent groups, that are saved without a place in
            /// the archive. It stays null until Name is set, and setting it to null throws.
            /// </summary>
            public LasGroup CurrentGroup
            {
                  [DebuggerStepThrough]
                  get { return m_current; }
                  [DebuggerStepThrough]
                  set
                  {
                        if (value == null)
                        {
                              throw new ArgumentNullException("value");
                        }
                        m_current = value;
                  }
            }
            public LasGroup RootGroup
            {
                  [DebuggerStepThrough]
                  get { return m_root; }
            }
            public LasGroupCollection Groups
            {
                  [DebuggerStepThrough]
                  get { return RootGroup.Groups; }
            }

            /// <summary>
            /// Looks only at direct children, not grandchildren, and compares types ignoring case,
            /// so "Scan" matches "SCAN". A null groupType matches children whose type is also null.
            /// </summary>
            public ReadOnlyCollection<LasGroup> FindGroups(LasGroup group, string groupType)
            {
                  Collection<LasGroup> coll = new Collection<LasGroup>();
                  foreach (LasGroup child in group.Groups)
                  {
                        if (String.Compare(child.GroupType, groupType, true) == 0)
                        {
                              coll.Add(child);
                        }
                  }
                  return new ReadOnlyCollection<LasGroup>(coll);
            }
            public ReadOnlyCollection<LasGroup> FindGroups(string groupType)
            {
                  return FindGroups(RootGroup, groupType);
            }
            /// <summary>
            /// The steps run in a fixed order. First, the group is attached under the root when its
            /// parent chain does not reach the root. Then its folder and .meta folder are created,
            /// before any metadata or image file is written into them. Recursion into children
            /// comes last, so a parent's GroupInfo file already lists its children before their own
            /// folders are saved.
            /// </summary>
            public void Save(LasGroup group)
            {
                  if (group == null)
                  {
                        throw new ArgumentNullException("group");
                  }
                  EnsureGroupIsInRoot(group);
                  EnsureFolderExists(group);
                  SaveMetadata(group);
                  
                  foreach (ILasImage image in group.Images)
                  {
                        Save(image);
                  }
                  foreach (LasGroup child in group.Groups)
                  {
                        Save(child);
                  }
            }
            /// <summary>
            /// An image without a parent joins CurrentGroup, and an image whose parent is not
            /// rooted has that parent added to CurrentGroup instead. Nothing is written when the
            /// image has no image data. Otherwise the pixel file goes to &lt;parent
            /// path&gt;\&lt;image name&gt; and its metadata into &lt;parent
            /// path&gt;\.meta\&lt;image name&gt;, with both folders created first.
            /// </summary>
            public void Save(ILasImage image)
            {
                  if (image == null)
                  {
                        throw new ArgumentNullException("image");
                  }
                  if (image.Parent == null)
                  {
                        // assign to current group if not assigned to group yet.
                        CurrentGroup.Add(image);
                  }
                  else if (!image.Parent.IsRooted)
                  {
                        // set to current group if group not yet in archive. (maintains old behaviour, may not work)
                        CurrentGroup.Add(image.Parent);
                  }

                  if (image.HasImageData)
                  {
                        ILasObjectIO io = m_ioFinder.GetIO("Core.LasImage");
                        string filename = Path.Combine(image.Parent.PathToRoot, image.Name);
                        EnsureFolderExists(image.Parent.PathToRoot);
                        using (Stream output = CreateWriteStream(filename))
                        {
                              io.Save(image, output);
                        }
                        EnsureFolderExists(GetImageMetadataPath(image));
                        SaveMetadata(image.Metadata);
                  }

            }
            /// <summary>
            /// When the image has a parent, this removes its metadata folder and pixel file and
            /// detaches it from the parent. It then clears the image's metadata and disposes the
            /// image if it is disposable. An image without a parent is only cleared and disposed.
            /// </summary>
            public void Delete(ILasImage image)
            {
                  if (image == null)
                  {
                        throw new ArgumentNullException("image");
                  }
                  if (image.Parent != null)
                  {
                        string imageMetaDataPath = GetImageMetadataPath(image);
                        if (FolderExists(imageMetaDataPath))
                        {
                              DeleteFolder(imageMetaDataPath);
                              image.Metadata.Clear();
                        }
                        string fullImagePath = Path.Combine(image.Parent.PathToRoot, image.Name);
                        if (FileExists(fullImagePath))
                        {
                              DeleteFile(fullImagePath);
                        }
                        image.Parent.Images.Remove(image);
                  }
                  image.Metadata.Clear();
                  IDisposable disposable = image as IDisposable;
                  if (disposable != null)
                  {
                        disposable.Dispose();
                  }
            }
            /// <summary>
            /// Deletes the group's folder with everything in it on disk, including child groups and
            /// images. In memory, the group is detached from its parent and emptied; images it held
            /// are removed from its list but not disposed.
            /// </summary>
            public void Delete(LasGroup group)
            {
                  if (group == null)
                  {
                        throw new ArgumentNullException("group");
                  }
                  if (FolderExists(group.PathToRoot))
                  {
                        DeleteFolder(group.PathToRoot);
                  }
                  
                  if (group.Parent != null)
                  {
                        group.Parent.Groups.Remove(group);
                  }
                  group.Groups.Clear();
                  group.Metadata.Clear();
                  group.Images.Clear();
            }
            /// <summary>
            /// Returns the free space in kilobytes
            /// </summary>
            /// <returns>number of kbytes</returns>
            public virtual float FreeSpace()
            {
                // Converts the megabytes free on the drive holding Root into kilobytes. For a root
                // of "C:\arc" with 2.5 MB free on "C:\", this gives 2560.
                return Disk.GetFreeMegabytes(Path.GetPathRoot(Root)) * 1024f;
            }

            public void Open()
            {
                  // nothing required
            }
            /// <summary>
            /// Closing persists the whole tree by saving from the root group.
            /// </summary>
            public void Close()
            {
                  Save(RootGroup);
            }

            public IFileSystem FileSystem
            {
                  get { return m_fileSystem; }
                  protected set { m_fileSystem = value; }
            }

            /// <summary>
            /// These protected virtual helpers take paths relative to Root and resolve them through
            /// GetFullPath before calling FileSystem, so a subclass can redirect any single
            /// operation.
            /// </summary>
            protected virtual bool FolderExists(string path)
            {
                  string fullpath = GetFullPath(path);
                  return FileSystem.FolderExists(fullpath);
            }
            protected virtual bool FileExists(string path)
            {
                  string fullpath = GetFullPath(path);
                  return FileSystem.FileExists(fullpath);
            }
            protected virtual void CreateFolder(string path)
            {
                  string fullpath = GetFullPath(path);
                  FileSystem.CreateFolder(fullpath);
            }
            protected virtual void DeleteFile(string path)
            {
                  string fullpath = GetFullPath(path);
                  FileSystem.DeleteFile(fullpath);
            }
            protected virtual void DeleteFolder(string path)
            {
                  string fullpath = GetFullPath(path);
                  FileSystem.DeleteFolder(fullpath);
            }
            protected virtual List<string> GetFolders(string path)
            {
                  string fullpath = GetFullPath(path);
                  return new List<string>(FileSystem.GetFolders(fullpath));
            }
            protected virtual List<string> GetFiles(string path)
            {
                  string fullpath = GetFullPath(path);
                  return new List<string>(FileSystem.GetFiles(fullpath));
            }
            /// <summary>
            /// Returns Stream.Null instead of throwing when the file is absent. Callers detect a
            /// missing file by comparing the result with Stream.Null by reference.
            /// </summary>
            protected virtual Stream CreateReadStream(string path)
            {
                  if (!FileExists(path))
                  {
                        return Stream.Null;
                  }
                  string fullpath = GetFullPath(path);
                  return FileSystem.OpenStream(fullpath);
            }
            /// <summary>
            /// Writing uses the same OpenStream call as reading, so any old bytes past the new
            /// content remain unless the writer removes them; the ILasObjectIO writers shown call
            /// SetLength after writing to do this.
            /// </summary>
            protected virtual Stream CreateWriteStream(string path)
            {
                  string fullpath = GetFullPath(path);
                  return FileSystem.OpenStream(fullpath);
            }
            /// <summary>
            /// DirectoryInfo.Name gives the last path segment, so "C:\arc\Scans" becomes "Scans".
            /// </summary>
            protected virtual string GetDirectoryName(string folder)
            {
                  DirectoryInfo dInfo = new DirectoryInfo(folder);
                  return dInfo.Name;
            }
            /// <summary>
            /// Yields folders lazily and skips any whose path ends with ".meta", so a folder named
            /// "x.meta" is skipped as well.
            /// </summary>
            private IEnumerable<string> GetFoldersIgnoreMeta(string path)
            {
                  List<string> dirs = GetFolders(path);
                  for (int i = 0; i < dirs.Count; i++)
                  {
                        if (!dirs[i].EndsWith(META_FOLDER))
                        {
                              yield return dirs[i];
                        }
                  }
            }

            /// <summary>
            /// Path.Combine returns the second argument unchanged when it is already rooted, so
            /// absolute paths pass through as they are.
            /// </summary>
            private string GetFullPath(string path)
            {
                  return Path.Combine(Root, path);
            }
            /// <summary>
            /// Creates both the group folder and its .meta subfolder, because metadata writes open
            /// files inside .meta without creating any folders.
            /// </summary>
            private void EnsureFolderExists(LasGroup group)
            {
                  EnsureFolderExists(group.PathToRoot);
                  EnsureFolderExists(GetMetadataPath(group));
            }
            private void EnsureFolderExists(string path)
            {
                  if (!FolderExists(path))
                  {
                        CreateFolder(path);
                  }
            }
            /// <summary>
            /// Follows Parent links upward. If the root is never reached, the group is attached
            /// directly under the root, wherever its own parent was.
            /// </summary>
            private void EnsureGroupIsInRoot(LasGroup group)
            {
                  for (LasGroup current = group; current != null; current = current.Parent)
                  {
                        if (current == m_root)
                        {
                              return;
                        }
                  }
                  SetGroupByName(group);
            }
            private bool DoesGroupExist(string name)
            {
                  return DoesGroupExist(this.RootGroup, name);
            }
            private bool DoesGroupExist(LasGroup group, string name)
            {
                  return GetGroupByName(group, name) != null;
            }
            private void SetGroupByName(LasGroup group)
            {
                  this.SetGroupByName(this.RootGroup, group);
            }
            /// <summary>
            /// Nothing changes when the parent is the group itself or already holds this exact
            /// instance under its name. A different group with the same name is removed and
            /// replaced. For example, saving an unrooted group "Scans" while the root already has
            /// another "Scans" swaps the root's child for the new one.
            /// </summary>
            private void SetGroupByName(LasGroup parent, LasGroup group)
            {
                  if (parent == group)
                  {
                        //if you try and set a group of root, return the same
                        return;
                  }
                  if (parent.Groups.Contains(group.Name))
                  {
                        if (parent.Groups[group.Name] == group)
                        {
                              return;
                        }
                        parent.Groups.Remove(group.Name);
                  }
                  parent.Groups.Add(group);
            }
            private LasGroup GetGroupByName(LasGroup group, string name)
            {
                  if (group.Groups.Contains(name))
                  {
                        return group.Groups[name];
                  }
                  return null;
            }
            /// <summary>
            /// The metadata file for a group key is &lt;group path&gt;\.meta\&lt;key&gt;.
            /// </summary>
            private static string GetMetadataItemPath(LasGroup group, string key)
            {
                  string metaFolder = GetMetadataPath(group);
                  return Path.Combine(metaFolder, key);
            }
            private static string GetMetadataPath(LasGroup group)
            {
                  return Path.Combine(group.PathToRoot, META_FOLDER);
            }
            private static string GetMetadataImageItemPath(ILasImage image, string key)
            {
                  string metaFolder = GetImageMetadataPath(image);
                  return Path.Combine(metaFolder, key);
            }
            /// <summary>
            /// The image metadata folder is &lt;parent path&gt;\.meta\&lt;image name&gt;, so the
            /// image needs a non-null Parent here.
            /// </summary>
            private static string GetImageMetadataPath(ILasImage image)
            {
                  return Path.Combine(Path.Combine(image.Parent.PathToRoot, META_FOLDER), image.Name);
            }
            /// <summary>
            /// Rebuilds the "GroupInfo" entry from the current children before writing, so the file
            /// on disk lists exactly the children present at save time.
            /// </summary>
            private void SaveMetadata(LasGroup group)
            {
                  group.Metadata["GroupInfo"] = PrepareGroupInfoMetadata(group);
                  SaveMetadata(group.Metadata);
            }
            /// <summary>
            /// Writes every key the metadata lists, each to its own file, for the item that owns
            /// this metadata.
            /// </summary>
            private void SaveMetadata(LasMetadata metadata)
            {
                  foreach (string metadataItemKey in metadata.ListKeys())
                  {
                        SaveMetadataItem(metadata.Owner, metadataItemKey);
                  }
            }
            /// <summary>
            /// The serialiser is looked up by the key itself, so each key needs an IO registered in
            /// the finder under the same string. The target path depends on whether the item is a
            /// group or an image.
            /// </summary>
            private void SaveMetadataItem(IArchiveItem item, string key)
            {
                  if (item == null)
                  {
                        throw new ArgumentNullException("group");
                  }
                  if (string.IsNullOrEmpty(key))
                  {
                        throw new ArgumentException("key must have  valid value");
                  }

                   object metaDataItem = item.Metadata[key];
                   ILasObjectIO io = m_ioFinder.GetIO(key);
                  string path = null;
                  if (item is LasGroup)
                  {
                        path = GetMetadataItemPath(item as LasGroup, key);
                  }
                  else if (item is ILasImage)
                  {
                        path = GetMetadataImageItemPath(item as ILasImage, key);
                  }

                  using (Stream output = CreateWriteStream(path))
                  {
                        io.Save(metaDataItem, output);
                  }                   
            }
            private void LoadMetadata(LasGroup group)
            {
                  foreach (string file in GetFiles(GetMetadataPath(group)))
                  {
                        LoadMetadataItem(group, file);
                  }
            }
            private object LoadMetadataItem(LasGroup group, string key)
            {
                  string path = GetMetadataItemPath(group, key);
                  return FillMetadataItemFromFile(group.Metadata, key, path);
            }
            private object LoadMetadataItem(ILasImage image, string key)
            {
                  string path = GetMetadataImageItemPath(image, key);
                  return FillMetadataItemFromFile(image.Metadata, key, path);
            }
            /// <summary>
            /// If the file is missing, any already loaded entry for the key is removed so memory
            /// follows disk, and the method returns null. Otherwise the file is deserialised and
            /// added under the key.
            /// </summary>
            private object FillMetadataItemFromFile(LasMetadata metadata, string key, string file)
            {
                  object metaDataItem = null;
                  ILasObjectIO io = m_ioFinder.GetIO(key);
                  using (Stream input = CreateReadStream(file))
                  {
                        if (input == Stream.Null)
                        {
                              if (metadata.KeyLoaded(key))
                              {
                                    metadata.DeleteMetadata(key);
                              }
                        }
                        else
                        {
                              metaDataItem = io.Load(input);
                              metadata.Add(key, metaDataItem);
                        }
                  }
                  return metaDataItem;
            }
            /// <summary>
            /// Children are synced first, so the type mapping applied in the last step also reaches
            /// groups just found on disk.
            /// </summary>
            private void RefreshGroups(LasGroup group)
            {
                  ReSyncSubGroupList(group);
                  RefreshImageList(group);
                  SetupTypeForGroups(group);
            }
            private bool IsImageFile(string image)
            {
                  return true;
            }
            private string NameFromPath(string image)
            {
                  // The image name is the file name, as images are saved under their name.
                  return Path.GetFileName(image);
            }
            /// <summary>
            /// Only adds groups for folders not yet known. Groups in memory without a folder are
            /// kept, and nothing happens when the group's own folder is missing.
            /// </summary>
            private void ReSyncSubGroupList(LasGroup group)
            {
                  if (!FolderExists(group.PathToRoot))
                  {
                        return;
                  } 
                  foreach (string groupFolder in GetFoldersIgnoreMeta(group.PathToRoot))
                  {
                        string name = GetDirectoryName(groupFolder);
                        if (!DoesGroupExist(group, name))
                        {
                              SetGroupByName(group, new LasGroup(name));
                        }
                  }
            }
            /// <summary>
            /// Each file directly in the group folder becomes an image named after its file name,
            /// unless an image of that name already exists. The .meta folder is a folder, so it is
            /// not listed here.
            /// </summary>
            private void RefreshImageList(LasGroup group)
            {
                  foreach (string image in GetFiles(group.PathToRoot))
                  {
                        if (IsImageFile(image))
                        {
                              string name = NameFromPath(image);
                              if (!group.Images.Contains(name))
                              {
                                    group.Add(new LasImage(name));
                              }
                        }
                  }
            }
            /// <summary>
            /// Children that are absent from the stored GroupInfo keep their current type.
            /// </summary>
            private void SetupTypeForGroups(LasGroup group)
            {
                  Dictionary<string, string> mapping = GetGroupNameToTypeMap(group);
                  foreach (LasGroup child in group.Groups)
                  {
                        if (mapping.ContainsKey(child.Name))
                        {
                              child.GroupType = mapping[child.Name];
                        }
                  }
            }
            /// <summary>
            /// A missing GroupInfo file gives an empty map. If two entries share a name, the later
            /// one wins.
            /// </summary>
            private Dictionary<string, string> GetGroupNameToTypeMap(LasGroup group)
            {
                  RootMetadata[] rootInfo = LoadMetadataItem(group, "GroupInfo") as RootMetadata[];
                  Dictionary<string, string> infoMap = new Dictionary<string, string>();
                  if (rootInfo != null)
                  {
                        foreach (RootMetadata info in rootInfo)
                        {
                              infoMap[info.Name] = info.GroupType;
                        }
                  }
                  return infoMap;
            }
            /// <summary>
            /// Creates one entry per child, in enumeration order. RootMetadata's setters throw on
            /// an empty name or type, so a child whose GroupType is null or empty makes this
            /// method, and therefore Save, throw ArgumentNullException.
            /// </summary>
            private RootMetadata[] PrepareGroupInfoMetadata(LasGroup group)
            {
                  RootMetadata[] info = new RootMetadata[group.Groups.Count];
                  int i = 0;
                  foreach (LasGroup child in group.Groups)
                  {
                        info[i] = new RootMetadata(child.Name, child.GroupType);
                        i++;
                  }
                  return info;
            }
            /// <summary>
            /// Runs only once both a root group and a root path exist. The root is saved when it
            /// has no GroupInfo entry or an empty one, which creates the folder tree and metadata
            /// for a new archive.
            /// </summary>
            private void wireUpRootGroup()
            {
                  if (m_root != null && !String.IsNullOrEmpty(m_rootPath))
                  {
                        RootMetadata[] info = RootGroup.Metadata["GroupInfo"] as RootMetadata[];
                        if (info == null || info.Length == 0)
                        {
                              Save(m_root);
                        }
                  }
            }

    #endregion

    #region IArchiveItemUpdater Members

    /// <summary>
    /// Rereads the group from disk: child folders, image files and child group types.
    /// </summary>
    void IArchiveItemUpdater.UpdateGroup(LasGroup group)
    {
        RefreshGroups(group);
    }

    /// <summary>
    /// Only concrete LasImage instances are supported. An image without a parent is first added to
    /// CurrentGroup so that its file path can be built. If &lt;parent path&gt;\&lt;image name&gt;
    /// does not exist, the image is left unchanged; otherwise its LeadTools image is replaced by
    /// the loaded one.
    /// </summary>
    void IArchiveItemUpdater.UpdateImage(ILasImage image)
    {
            ILasObjectIO io = m_ioFinder.GetIO("Core.LasImage");
            LasImage leadImage = image as LasImage;
            if (leadImage == null)
            {
                  throw new ArgumentException("Concrete image type is not understood");
            }
            // Get proper child group
            if (image.Parent == null)
            {
                  CurrentGroup.Add(image);
            }

            using (Stream input = CreateReadStream(image.Parent.PathToRoot + Path.DirectorySeparatorChar + image.Name))
            {
                  if (input == Stream.Null)
                  {
                        return;
                  }                                   
                  leadImage.LeadtoolsImage = io.Load(input) as Leadtools.IRasterImage;
            }
    }

    /// <summary>
    /// Reloads one metadata key from disk, using the group path layout for groups and the image
    /// layout for anything else.
    /// </summary>
    void IArchiveItemUpdater.UpdateMetadata(IArchiveItem item, string key)
    {
            if (item is LasGroup)
            {
                  LoadMetadataItem(item as LasGroup, key);
            }
            else
            {
                  LoadMetadataItem(item as LasImage, key);
            }
    }


    #endregion
    }
}
