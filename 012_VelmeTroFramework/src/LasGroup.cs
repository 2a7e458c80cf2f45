using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Globalization;
using System.Text;

namespace VelmeTro.Framework
{
    /// <summary> 
    /// A group of LasImages or a group of LasGroups.
    /// </summary>       
    [DebuggerDisplay("{m_name} : parent {m_parent}, {m_groupOfLASGroups.Count} children, {m_groupOfLASImages.Count} images")]
    public class LasGroup : IArchiveItem
    {
        #region Constructors

        /// <summary>
        /// Constructor for a LasGroup object.  Create a typeless(text type is "General") empty group with no parent.
        /// </summary>
        public LasGroup()
        {
            // Only inserting and removing are hooked. Parent links are set when a child is
            // inserted and cleared when it is removed.
            m_groupOfLASImages = new LasImageCollection();
            m_groupOfLASImages.ItemInserting += delegate(int index, ILasImage image) { ImageAdded(image); };
            m_groupOfLASImages.ItemRemoving += delegate(int index, ILasImage image) { ImageRemoved(image); };
            m_groupOfLASGroups = new LasGroupCollection();
            m_groupOfLASGroups.ItemInserting += delegate(int index, LasGroup group) { GroupAdded(group); };
            m_groupOfLASGroups.ItemRemoving += delegate(int index, LasGroup group) { GroupRemoved(group); };
            // This group owns its metadata. Keys that are not loaded yet are fetched through this
            // group's ItemUpdater.
            m_metaData = new LasMetadata(this);
            // Default type. Add(LasGroup) rejects groups whose type is null or empty.
            m_groupType = CommonKeys.General;
            // Used only for the exception messages in Add and GetImage.
            m_resourceManager = new ResourceManager("VelmeTro.Framework.DataIO.ResourceTable", Assembly.GetExecutingAssembly());
        }

        /// <summary> 
        /// Constructor for a LasGroup object. Create a typeless(text type is "General") group with no parent.
        /// </summary>       
        /// <param name="name"> The name of the group to be created </param>
        public LasGroup(string name)
            : this()
        {
            // Name is the lookup key in LasGroupCollection and has no setter, so it is fixed once
            // the group is constructed. The parameterless constructor leaves it null.
            m_name = name;
        }

        /// <summary> 
        /// Constructor for a LasGroup object. Create a typed group with no parent.
        /// </summary>
        /// <param name="name"> The name of the group to be created </param>      
        /// <param name="type"> The type of the group to be created </param>      
        public LasGroup(string name, string type)
            : this(name)
        {
            m_groupType = type;
        }
        #endregion

        #region Public methods and properties

        /// <summary> 
        /// Gets the name of the group. (Property)
        /// </summary>      
        public string Name
        {
            get { return m_name; }
        }

        /// <summary>
        /// Overriden to display group as a string
        /// </summary>
        /// <returns>Group details in text</returns>
        public override string ToString()
        {
            return Name;
        }

        /// <summary> 
        /// Gets the path of the group from the root. (Property)
        /// </summary>           
        public string PathToRoot
        {
            [DebuggerStepThrough]
            get
            {
                StringBuilder path = new StringBuilder(Name);
                LasGroup group = Parent;
                // Prefixes each ancestor's name and a separator. For example, root "A", child "B"
                // and this group "C" give A\B\C on Windows. The walk goes to the topmost parent
                // and does not stop at a group marked IsRoot.
                while (group != null)
                {
                    path.Insert(0, Path.DirectorySeparatorChar);
                    path.Insert(0, group.Name);
                    group = group.Parent;
                }

                return path.ToString();
            }
        }

        /// <summary> 
        /// Gets or sets whether the group is root group or not. (Property)
        /// </summary>      
        public bool IsRoot
        {
            [DebuggerStepThrough]
            get
            {
                return m_isRoot;
            }
            [DebuggerStepThrough]
            set
            {
                m_isRoot = value;
            }
        }

        /// <summary> 
        /// Gets whether this group is contained in a root group (including itself).(Property)
        /// </summary>           
        public bool IsRooted
        {
            [DebuggerStepThrough]
            get
            {
                //check if this group is a root
                for ( LasGroup scan = this; scan != null; scan = scan.Parent)
                {
                    // A group counts as rooted if any group on its Parent chain, at any depth, has
                    // IsRoot set.
                    if (scan.IsRoot)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary> 
        /// Returns the child groups of this group. (Property)
        /// </summary>             
        public LasGroupCollection Groups
        {
            get
            {
                // The first read of Groups or Images asks the updater to load this group's
                // children from the archive. Later reads return the cached collections until
                // ForceRefresh.
                UpdateIfRequired();
                return m_groupOfLASGroups;
            }
        }

        /// <summary> 
        /// Returns the child images of this group. (Property)
        /// </summary>             
        public LasImageCollection Images
        {
            get
            {
                UpdateIfRequired();
                return m_groupOfLASImages;
            }
        }

        /// <summary> 
        /// Gets or sets the parent of this group. (Property)
        /// </summary>                   
        public LasGroup Parent
        {
            [DebuggerStepThrough]
            get
            {
                return m_parent;
            }
            [DebuggerStepThrough]
            private set
            {
                m_parent = value;
            }
        }

        /// <summary> 
        /// Gets or sets the group type of this group. (Property)
        /// </summary>                   
        public string GroupType
        {
            [DebuggerStepThrough]
            get
            {
                return m_groupType;
            }
            [DebuggerStepThrough]
            set
            {
                m_groupType = value;
            }
        }        

        /// <summary>
        /// Metadata accessor
        /// </summary>
        public LasMetadata Metadata
        {
            [DebuggerStepThrough]
            get
            {
                return m_metaData;
            }
        }

        /// <summary> 
        /// Gets or sets the updater object for this group. (Property)
        /// </summary>      
        public IArchiveItemUpdater ItemUpdater
        {
            get
            {
                // The updater is inherited from the parent on first access and then cached. A root
                // group never inherits one, so its updater must be set directly. A cached updater
                // is kept if the group later moves.
                if (m_ItemUpdater == null && Parent != null && !IsRoot)
                {
                    m_ItemUpdater = Parent.ItemUpdater;
                }
                return m_ItemUpdater;
            }
            set
            {
                m_ItemUpdater = value;
            }
        }

        /// <summary>
        /// force images and groups from the archive to be refreshed
        /// </summary>
        public void ForceRefresh()
        {
            // Clearing the flag makes the next read of Groups or Images reload this group.
            m_checkedForUpdates = false;

            try
            {
                // While this flag is set, UpdateIfRequired does nothing, so Groups returns the
                // current children without reloading them. Each child then clears its own flag
                // recursively.
                m_isUpdating = true;
                foreach (LasGroup group in this.Groups)
                {
                    group.ForceRefresh();
                }
            }
            finally
            {
                m_isUpdating = false;
            }
        }

        /// <summary> 
        /// Adds an ILasImage as a child to the lasGroup.
        /// </summary>
        /// <param name="image">An ILasImage to be added to the lasGroup</param>
        /// <exception cref="System.ArgumentException">Thrown if contraint for image names being unique is not met.</exception>
        public void Add(ILasImage image)
        {
            if (image == null)
            {
                throw new ArgumentNullException("image");
            }

            // Images are keyed by name, so an empty name is rejected here. A duplicate name makes
            // the collection throw ArgumentException.
            if (string.IsNullOrEmpty(image.Name))
            {
                throw new InvalidOperationException(m_resourceManager.GetString( "InvalidAddImageHasNoName", CultureInfo.CurrentUICulture));
            }

            // The ItemInserting handler sets Parent again. Images that are not LasImage get no
            // parent link.
            LasImage limage = image as LasImage;
            if (limage != null)
            {
                limage.Parent = this;
            }

            // This adds to the field directly and skips UpdateIfRequired. Add(LasGroup) goes
            // through Groups instead, which may load children from the archive first.
            m_groupOfLASImages.Add(image);
        }

        /// <summary> 
        /// Adds an LasGroup as a child to the lasGroup.
        /// </summary>
        /// <param name="group">An LasGroup to be added to the lasGroup</param>
        /// <exception cref="System.ArgumentException">Thrown if contraint for group names being unique is not met.</exception>
        public void Add(LasGroup group)
        {
            if (group == null)
            {
                throw new ArgumentNullException("group");
            }

            // Only the type is checked here. A duplicate group name throws ArgumentException from
            // the collection.
            if (string.IsNullOrEmpty(group.GroupType))
            {
                throw new InvalidOperationException(m_resourceManager.GetString("InvalidAddNoGroup", CultureInfo.CurrentUICulture));
            }

            Groups.Add(group);
        }

        /// <summary> 
        /// Removes a ILasImage from the lasGroup.
        /// </summary>
        /// <param name="ilasImage">An ilasImage to be removed from the lasGroup</param>        
        [Obsolete("use Images property")]
        public void Remove(ILasImage ilasImage)
        {
            // Removes by name, so whichever stored image has that name is removed, not necessarily
            // this instance. A null argument throws NullReferenceException.
            m_groupOfLASImages.Remove(ilasImage.Name);
        }

        /// <summary> 
        /// Removes an LasGroup from the lasGroup.
        /// </summary>
        /// <param name="lasGroup">A LasGroup to be removed from the lasGroup</param>        
        [Obsolete("use Groups property")]
        public void Remove(LasGroup lasGroup)
        {
            m_groupOfLASGroups.Remove(lasGroup.Name);
        }

        /// <summary> 
        /// Removes all LasImages from the lasGroup.
        /// </summary>
        [Obsolete("use Images property")]
        public void ClearImages()
        {
            m_groupOfLASImages.Clear();
        }

        /// <summary>
        /// Gets an ILasImage from the lasGroup.
        /// </summary>
        /// <param name="imageIndex">The index of the ILasImage to be retrieved.</param>
        /// <returns>An image within this group.</returns>
        [Obsolete("Image order cannot be guarantied")]
        public LasImage GetImage(int imageIndex)
        {
            LasImage limage = null;
            // An out-of-range index returns null instead of throwing. The foreach casts each item
            // to LasImage, so any other ILasImage at or before the index throws
            // InvalidCastException.
            if (imageIndex >= 0 && imageIndex < m_groupOfLASImages.Count)
            {
                int i = 0;
                foreach (LasImage image in m_groupOfLASImages)
                {
                    if (i == imageIndex)
                    {
                        limage = image;
                        break;
                    }
                    i++;
                }
            }
            return limage;
        }

        /// <summary>
        /// Gets an image of type LasImage from the lasGroup.
        /// </summary>
        /// <param name="imageName">The name of the ILasImage to be fetched.</param>
        /// <returns>An image within this group or <see langword="null"/> if not exit.</returns>
        /// <exception cref="System.ArgumentException">Thrown if any of the method's arguments are invalid.</exception>
        [Obsolete("use Images property")]
        public LasImage GetImage(string imageName)
        {
            if (string.IsNullOrEmpty(imageName))
            {
                throw new InvalidOperationException(m_resourceManager.GetString("InvalidGetImageHasNoName", CultureInfo.CurrentUICulture));
            }

            if ( !m_groupOfLASImages.Contains( imageName))
            {
                return null;
            }

            // Returns null for a stored image that is not a LasImage, the same as for a missing
            // name.
            return m_groupOfLASImages[imageName] as LasImage;
        }

        /// <summary> 
        /// Gets a set of ILasImages
        /// </summary>
        /// <returns>An array of ILasImages</returns>
        [Obsolete("use Images property")]
        public LasImage[] GetAllImages()
        {
            LasImage[] lasImageList = new LasImage[m_groupOfLASImages.Count];
            int imageIndex = 0;
            foreach (ILasImage image in m_groupOfLASImages)
            {
                // Items that are not LasImage become null entries, so the array length always
                // equals the image count.
                lasImageList[imageIndex] = image as LasImage;
                imageIndex++;
            }
            return lasImageList;            
        }

        #endregion

        #region Private methods

        private void UpdateIfRequired()
        {
            // Re-entrant calls return without loading, for example when Groups or Images is read
            // from inside UpdateGroup.
            if (m_isUpdating)
            {
                return;
            }

            try
            {
                m_isUpdating = true;
                if (!m_checkedForUpdates && ItemUpdater != null)
                {
                    ItemUpdater.UpdateGroup(this);

                    // Set only after UpdateGroup returns. If UpdateGroup throws, the group is
                    // loaded again on the next access.
                    m_checkedForUpdates = true;
                }
            }
            finally
            {
                m_isUpdating = false;
            }
        }

        private void GroupAdded( LasGroup group)
        {
            // Keeps Parent in step with membership. ItemUpdater inheritance and PathToRoot both
            // follow this link.
            group.Parent = this;
        }

        private void GroupRemoved(LasGroup group)
        {
            group.Parent = null;
        }

        private void ImageAdded(ILasImage image)
        {
            LasImage limage = image as LasImage;
            if (limage != null)
            {
                limage.Parent = this;
            }
        }

        private void ImageRemoved(ILasImage image)
        {
            LasImage limage = image as LasImage;
            if (limage != null)
            {
                limage.Parent = null;
            }
        }

        #endregion

        #region Member variables

        private LasImageCollection m_groupOfLASImages;

        private LasGroupCollection m_groupOfLASGroups;

        private IArchiveItemUpdater m_ItemUpdater;

        private LasMetadata m_metaData;

        private string m_name;

        private string m_groupType;

        private LasGroup m_parent;

        private bool m_isRoot;

        private bool m_isUpdating;

        private bool m_checkedForUpdates; // initial update required?

        private ResourceManager m_resourceManager;

        #endregion
    }
}
