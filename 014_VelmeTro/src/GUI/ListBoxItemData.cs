using Shell32;
using VelmeTro.BaseControls;

namespace VelmeTro.GUI
{
	/// <summary>
	/// Hold data for listbox items containing folders.
	/// </summary>
	public class ListBoxItemData:VelmeTro.BaseControls.ListBoxItem
	{
        /// <summary>
        /// Holds Shell32 Folder item.
        /// </summary>
		private FolderItem fi;

        #region Properties

        /// <summary>
        /// The Shell32 folder item.
        /// </summary>
        public FolderItem Shell32FolderItem
		{
			// Nothing ties this item to Name, FullName or ItemDescription. Each value is set
			// separately and may be null.
			get{return fi;}
			set{fi=value;}
		}

        /// <summary>
        /// Name of the specific item.
        /// </summary>
        private string m_Name;
        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        /// <summary>
        /// Full name of the item
        /// </summary>
         private string m_FullName;
        /// <summary>
        /// FullName is not derived from Shell32FolderItem. Whoever fills the item must keep the two
        /// consistent.
        /// </summary>
        public string FullName
        {
            get { return m_FullName; }
            set { m_FullName = value; }
        }

        /// <summary>
        /// Item description.
        /// </summary>
        private string m_ItemDescription;
        public string ItemDescription
        {
            get { return m_ItemDescription; }
            set { m_ItemDescription = value; }
        }
#endregion
	}
}
