using System.IO;

using Shell32;

namespace VelmeTro.GUI
{
    /// <summary>
    /// Holds data of a tree node that refers to a Shell32 folder item.
    /// </summary>
    public class SpecialTreeNodeData
    {
        #region Private member
        private string _path;
        private string _name;
        private FolderItem _folderItem;

        #endregion


        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="fi">The Shell32 FolderItem</param>
        public SpecialTreeNodeData(FolderItem fi)
        {
            // fi must not be null. Name and FullPath are read once here, so later changes to them
            // do not touch Item.
            this.Name = fi.Name;
            this.FullPath = fi.Path;
            this._folderItem = fi;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="fi">The Shell32 FolderItem</param>
        /// <param name="IsSpecialFolder">Whether this folder is a "special" folder or not</param>
        public SpecialTreeNodeData(FolderItem fi, bool IsSpecialFolder)
        {
            this.Name = fi.Name;
            this.FullPath = fi.Path;
            this._folderItem = fi;
        }

        /// <summary>
        /// This constructor leaves Item null, and Item has no setter, so only Name and FullPath can
        /// be filled afterwards.
        /// </summary>
        public SpecialTreeNodeData()
        {

        }
        #endregion


        #region Properties


        /// <summary>
        /// The full path the file / directory we contain info on
        /// </summary>
        public string FullPath
        {
            get { return this._path; }
            set { _path = value; }
        }


        /// <summary>
        /// Just the name of the file / directory we contain info on
        /// </summary>
        public string Name
        {
            get { return this._name; }
            set { _name = value; }
        }

        /// <summary>
        /// The Shell32 FolderItem (get only)
        /// </summary>
        public FolderItem Item
        {
            // Item is read-only and can only be set through the constructors.
            get { return _folderItem; }
        }

        #endregion
    }
}
