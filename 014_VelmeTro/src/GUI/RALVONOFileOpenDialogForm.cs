/*
 * Implements a custom open-file dialog with a tree combo box of shell folders, a list of
 * subfolders and files filtered by file type, a file name box with prefix completion, and an
 * optional preview thumbnail. The constructor builds and wires the controls in Initialize, parses
 * Filter into the type combo, attaches the system small-icon list, and then builds the tree in
 * RefreshTree. The tree's selection-change handler refills the list, so navigation is driven by
 * setting the tree's SelectedNode. Choosing a list entry either opens that folder or records
 * FileName and PathName (FileNames and PathNames in multiselect) and asks the caller's delegate
 * for a preview image. OK and Cancel set DialogResult and close the form.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using VelmeTro.Win32;
using VelmeTro.General;


namespace VelmeTro.GUI
{
	/// <summary>
	/// Dialog form built on RALVONOForm; the caller reads FileName, PathName, FileNames or
	/// PathNames after it closes.
	/// </summary>
	public class RALVONOFileOpenDialogForm : RALVONOForm
	{
		/// <summary>
		/// Pixel width given to the OK, Cancel and folder-up buttons in CalculateWindowPosition.
		/// </summary>
		private int ButtonWidth = 100;
		/// <summary>
		/// Single-select result, set in ListBox_SelectedIndexChanged when a file entry is chosen.
		/// </summary>
		string m_FileName = "";
		string m_PathName = "";
		string m_DefaultExt = "";

		/// <summary>
		/// Called with this form once PathName is set, to build the preview image; when it is null,
		/// no preview is produced.
		/// </summary>
		private RALVONOFileOpenDialog.DelegateCreateImage m_CreateImage;

		private RALVONOThumbnail m_PreviewThumb;
		/// <summary>
		/// Tree node whose folder the list currently shows; it stays null until the first tree
		/// selection, and the folder-up and file-type handlers do nothing while it is null.
		/// </summary>
		private TreeNode NodeSelected;
		private RALVONOLabel LabelLookIn;
		private RALVONOLabel LabelFileName;
		private RALVONOLabel LabelFileType;
		private RALVONOLabel LabelDescription;
		private RALVONOTextBox TBFileName;
		private RALVONOComboBox COBFileType;
		private RALVONOButton OkBtn;
		private RALVONOButton CancelBtn;
		private RALVONOButton BtnFolderUp;
		private RALVONOCheckBox CheckPreview;
		private RALVONOListBox ListBox;
		private RALVONOTreeComboBox m_ComboTreeBox;

		/// <summary>
		/// Margins in pixels used by CalculateWindowPosition.
		/// </summary>
		private int topSpace;
		private int leftSpace;
		private int rightSpace;

		/// <summary>
		/// FileData for the files of the current folder, replaced by each FillListView; name
		/// lookups and completion search it.
		/// </summary>
		private ArrayList m_FilesDataList;
		/// <summary>
		/// Subfolder entries of the current folder from the last FillListView, searched by the file
		/// name completion.
		/// </summary>
		private ArrayList m_CurrentDirectories;

		/// <summary>
		/// Description and pattern pairs parsed from Filter, in filter order, matching the items of
		/// the type combo box.
		/// </summary>
		private ArrayList m_FileExtensions;
		
		/// <summary>
		/// Last prefix the completion searched for, so that a TextChanged carrying the same text
		/// does not search again.
		/// </summary>
		private string m_SearchString;

		/// <summary>
		/// Multiselect results; PathNames is sorted after each selection, so its order need not
		/// follow FileNames.
		/// </summary>
		private ArrayList m_FileNames;
		private ArrayList m_PathNames;
		private string m_Filter;
		private string m_InitialDirectory;
		private bool m_bMultiSelect;
		private bool m_bFileExists;
		private bool m_bAddExtension;
		private bool m_bCheckPathExists;

		/// <summary>
		/// Fixed nodes of the tree; NodeDesktop is its root, and the others are filled in when
		/// matching desktop items are found.
		/// </summary>
		private TreeNode NodeMyComputer;
		private TreeNode NodeDesktop;
		private TreeNode NodeMyNetworkPlaces;
		private TreeNode NodeMyDocuments;

		Shell32Namespaces _shell = new Shell32Namespaces();
		/// <summary>
		/// While true, FillMyComputer adds every item, not only file-system ones, and
		/// IsFolderWithChilds returns true.
		/// </summary>
		bool _showAllShellObjects = true;

		/// <summary>
		/// Small system icons for the tree nodes; its icon indexes are what the nodes' ImageIndex
		/// values refer to.
		/// </summary>
		private SystemImageList SystemImageList = null;
		/// <summary>
		/// Nodes placed directly under Desktop; a selected list item whose path equals one of
		/// theirs jumps to that node.
		/// </summary>
		private ArrayList m_RootNodes;
 
		public RALVONOFileOpenDialogForm( RALVONOFileOpenDialog.DelegateCreateImage CallCreatePreviewImage)  
		{
			// Initialize must run before Filter and Multiselect are set, because the Filter setter
			// fills COBFileType and the Multiselect setter configures ListBox.
			m_CreateImage = CallCreatePreviewImage;

			m_FileNames = new ArrayList( );
			m_PathNames = new ArrayList( );

			m_FileName = "";
			
			Resizeable = false;
			Size = new System.Drawing.Size(600, 300);
			Text = ResourceObjects.Instance.S_OpenFileDialog_Caption;
			MaximizeBox = false;
			MinimizeBox = false;
		
			topSpace = 10;
			
			leftSpace = rightSpace = 5;
			

			Initialize();

			m_SearchString = "";

			Multiselect = false;		// By default - not really needed as its the initialised value of bool anyway

			// The setter reparses only when the value differs from m_Filter, which is still null
			// here, so this fills the type combo box.
			Filter = ResourceObjects.Instance.S_FileDialog_Filter;
			DefaultExt = "*.*";

			// Stays None until OK or Cancel is clicked.
			DialogResult = DialogResult.None;

			// Set System Small Icon List to Treeview and ListBox
			if (SystemImageList == null)
			{
				// Created before RefreshTree, which calls IconIndex on it for every node.
				SystemImageList = new SystemImageList(SystemImageListSize.SmallIcons);

				// Binds the image list to the inner tree view through its window handle, so node
				// ImageIndex values select system icons.
				SystemImageListHelper.SetTreeViewImageList(m_ComboTreeBox.InternalTreeView.Handle, SystemImageList, false);

				// Must destroy any Imagelist assigned in the Editor
				m_ComboTreeBox.ImageList = null;
				m_ComboTreeBox.InternalTreeView.SystemImageList = SystemImageList;
			}
			
			// Fill Tree
			this.RefreshTree();
 		}
		~RALVONOFileOpenDialogForm()
		{
		}


		#region  Initialisations

		/// <summary>
		/// Creates the child controls, sets their text from ResourceObjects, wires their events and
		/// adds them to the form; positions are set later, in CalculateWindowPosition during
		/// OnLoad.
		/// </summary>
		protected void Initialize()
		{
			m_FilesDataList = new ArrayList();
			m_FileExtensions = new ArrayList();

			m_ComboTreeBox = new RALVONOTreeComboBox();
			ListBox = new RALVONOListBox();
			m_PreviewThumb = new RALVONOThumbnail();
			TBFileName = new RALVONOTextBox();
			COBFileType = new RALVONOComboBox();
			OkBtn = new RALVONOButton();
			CancelBtn = new RALVONOButton();
			CheckPreview = new RALVONOCheckBox();
			LabelFileName = new RALVONOLabel();
			LabelFileType = new RALVONOLabel();
			LabelDescription = new RALVONOLabel();
			LabelLookIn = new RALVONOLabel();
			BtnFolderUp = new RALVONOButton();
			//
			CheckPreview.Checked = true;
			//
			//
			m_PreviewThumb.SizeType = ThumbnailSize.Large;

			m_PreviewThumb.ImageName = "";
			m_PreviewThumb.ImageName = "";
			m_PreviewThumb.FormatName = "";

			m_PreviewThumb.Selected =false;
			// The preview thumbnail only displays the image and cannot be selected.
			m_PreviewThumb.IsSelectable=false;

			LabelLookIn.Text = ResourceObjects.Instance.S_FileDialog_SearchIn;
			LabelFileName.Text = ResourceObjects.Instance.S_FileDialog_FileName;
			LabelFileType.Text = ResourceObjects.Instance.S_FileDialog_FileType;
			LabelDescription.Text = ResourceObjects.Instance.S_FileDialog_Description;
			CancelBtn.Text = ResourceObjects.Instance.S_Cancel;
			CancelBtn.Click += new EventHandler(CancelBtn_Click);
			OkBtn.Text = ResourceObjects.Instance.S_OK;
			OkBtn.Click += new EventHandler(OkBtn_Click);
			CheckPreview.Text = ResourceObjects.Instance.S_Preview;
			BtnFolderUp.Text = ResourceObjects.Instance.S_FolderUp;

			COBFileType.Click += new EventHandler(COBFileType_Click);
			COBFileType.SelectedIndexChanged += new EventHandler(COBFileType_SelectedIndexChanged);
			ListBox.SelectedIndexChanged += new EventHandler(ListBox_SelectedIndexChanged);
			m_ComboTreeBox.SelectedNodeChanged +=new EventHandler(m_ComboTreeBox_SelectedNodeChanged);
			CheckPreview.Click +=new EventHandler(CheckPreview_Click);
			BtnFolderUp.Click +=new EventHandler(BtnFolderUp_Click);
			TBFileName.KeyDown +=new KeyEventHandler(TBFileName_KeyDown);
			TBFileName.TextChanged +=new EventHandler(TBFileName_TextChanged);

			Controls.Add(m_ComboTreeBox);
			Controls.Add(ListBox);
			Controls.Add(m_PreviewThumb);
			Controls.Add(LabelLookIn);
			Controls.Add(LabelFileType);
			Controls.Add(LabelFileName);
			Controls.Add(TBFileName);
			
			Controls.Add(CheckPreview);
			Controls.Add(COBFileType);
			Controls.Add(OkBtn);
			Controls.Add(CancelBtn);
			Controls.Add(BtnFolderUp);
			SuspendLayout();

		}
		#endregion

		/// <summary>
		/// With the preview unchecked, paints a 100 by 100 dusty-gray square to the right of the
		/// list, offset 28 right of its edge and 30 below its top; with the list at x 5 and 440
		/// wide, the square starts at x 473.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			RALVONOColor color = new RALVONOColor(Enabled);
			Graphics g = e.Graphics;
			
			if(!CheckPreview.Checked)
			{
				g.FillRectangle(new SolidBrush(color.GetDustyGray()),new Rectangle(ListBox.Right + 28,ListBox.Top + 30,100,100));
			}
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// Control positions depend on CaptionRect, so layout is done at load time rather than
			// in the constructor.
			CalculateWindowPosition();
		}

		/// <summary>
		/// Releases the system image list created in the constructor.
		/// </summary>
		public void Dispose()
		{
			if (SystemImageList != null)
			{
				SystemImageList.Dispose();
			}

		}

		#region	Filling Treeview

		// Fill the tree
		public void RefreshTree()
		{
			// Rebuilds the tree from scratch: empties the root node list and the tree, adds the
			// Desktop root, and then adds one child per matching desktop folder.
			if (m_RootNodes == null)
			{
				m_RootNodes = new ArrayList();
			}
			if (m_RootNodes.Count > 0)
			{
				m_RootNodes.Clear();
			}

			m_ComboTreeBox.Nodes.Clear();

			// The desktop shell folder; its Self item supplies the path used to look up the
			// Desktop icon.
			Shell32.Folder desktop = (Shell32.Folder2)_shell.GetDesktop();

			SpecialTreeNodeData sd = new SpecialTreeNodeData(desktop.Self);

			NodeDesktop = new TreeNode();
			NodeDesktop.Tag = sd;
			NodeDesktop.Text = ResourceObjects.Instance.S_Desktop;

			NodeDesktop.ImageIndex = SystemImageList.IconIndex(desktop.Self.Path, true);
			NodeDesktop.SelectedImageIndex = NodeDesktop.ImageIndex;

			m_ComboTreeBox.Nodes.Add(NodeDesktop);

			// My Computer Node
			NodeMyComputer = new TreeNode();
			NodeMyComputer.Text = ResourceObjects.Instance.S_MyComputer;

			// My Network Places Node
			NodeMyNetworkPlaces = new TreeNode();
			NodeMyNetworkPlaces.Text = ResourceObjects.Instance.S_MyNetworkPlaces;

            // Mein Dokumente Node
            NodeMyDocuments = new TreeNode();
            NodeMyDocuments.Text = ResourceObjects.Instance.S_MyDocuments;


			// Zugriff auf Arbeitsplatz
			Shell32.Folder shellFolder = (Shell32.Folder2)(((Shell32.IShellDispatch5)_shell.Shell).NameSpace(
				Shell32.ShellSpecialFolderConstants.ssfDRIVES));

			// Only folder items are considered, and each goes into the first branch whose name or
			// path test it passes.
			foreach (Shell32.FolderItem chfi in desktop.Items())
			{
				if (chfi.IsFolder)
				{
					TreeNode nodeTop = new TreeNode();
					nodeTop.Text = chfi.Name;

					// These are matched by display name or by the path of the matching special
					// folder. Other folders fall through to the
					// user-folder branch.
					if (chfi.Name.Equals("My Computer") || IsSpecialFolder(chfi, Shell32.ShellSpecialFolderConstants.ssfDRIVES))
					{
						SpecialTreeNodeData stn = new SpecialTreeNodeData(chfi);
						NodeMyComputer.Text = nodeTop.Text;
						NodeMyComputer.Tag = stn;
						NodeMyComputer.ImageIndex = SystemImageList.IconIndex(chfi.Path, true);
						NodeMyComputer.SelectedImageIndex = NodeMyComputer.ImageIndex;

						NodeDesktop.Nodes.Add(NodeMyComputer);
						m_RootNodes.Add(NodeMyComputer);

						// Drives are listed only when the item's name equals the title of the
						// drives namespace.
						if (((Shell32.IShellDispatch5)_shell.Shell).NameSpace(Shell32.ShellSpecialFolderConstants.ssfDRIVES).Title == chfi.Name)
						{
							FillMyComputer(chfi);						
						}
					}
					else if (chfi.Name.Equals("My Documents") || IsSpecialFolder(chfi, Shell32.ShellSpecialFolderConstants.ssfPERSONAL))
					{
						SpecialTreeNodeData stn = new SpecialTreeNodeData(chfi);

						NodeMyDocuments.Text = nodeTop.Text;
						NodeMyDocuments.Tag = stn;
						NodeMyDocuments.ImageIndex = SystemImageList.IconIndex(chfi.Path, true);
						NodeMyDocuments.SelectedImageIndex = NodeMyDocuments.ImageIndex;
						NodeDesktop.Nodes.Add(NodeMyDocuments);
						m_RootNodes.Add(NodeMyDocuments);

					}
					else if (chfi.Name.Equals("My Network Places") || IsSpecialFolder(chfi, Shell32.ShellSpecialFolderConstants.ssfNETWORK))
					{
						SpecialTreeNodeData stn = new SpecialTreeNodeData(chfi);

						NodeMyNetworkPlaces.Text = nodeTop.Text;
						NodeMyNetworkPlaces.Tag = stn;
						NodeMyNetworkPlaces.ImageIndex = SystemImageList.IconIndex(chfi.Path, true);
						NodeMyNetworkPlaces.SelectedImageIndex = NodeMyNetworkPlaces.ImageIndex;
						NodeDesktop.Nodes.Add(NodeMyNetworkPlaces);
						m_RootNodes.Add(NodeMyNetworkPlaces);

					}
					else if (chfi.IsFolder && !chfi.IsBrowsable && !chfi.Name.Equals("Recycle Bin"))
					{
						// Userfolder
						SpecialTreeNodeData stn = new SpecialTreeNodeData(chfi);
						nodeTop.Tag = stn;
						nodeTop.ImageIndex = SystemImageList.IconIndex(chfi.Path, true);
						nodeTop.SelectedImageIndex = nodeTop.ImageIndex;
						NodeDesktop.Nodes.Add(nodeTop);
						m_RootNodes.Add(nodeTop);
					}
				}
			}
		}

		/// <summary>
		/// Resolves the special folder id to its shell folder and compares its path with the item's
		/// path; a missing namespace or an empty path returns false, so an item with an empty path
		/// never matches.
		/// </summary>
		private bool IsSpecialFolder(Shell32.FolderItem fi, Shell32.ShellSpecialFolderConstants id)
		{
			Shell32.Folder f = ((Shell32.IShellDispatch5)_shell.Shell).NameSpace(id);
			return f != null && f.Self != null && f.Self.Path != null && f.Self.Path.Length > 0 && f.Self.Path.Equals(fi.Path);
		}

		// My Computer
		protected virtual void FillMyComputer(Shell32.FolderItem folderItem)
		{
			// Adds one node under My Computer per item of its folder; a node whose text ends in
			// "(C:)" or starts with "C:", such as "Local Disk (C:)", becomes the tree selection,
			// and when several match the last one wins.
			foreach (Shell32.FolderItem drive in ((Shell32.Folder)folderItem.GetFolder).Items())
			{
				if(_showAllShellObjects || drive.IsFileSystem)
				{
					TreeNode nodeTop = new TreeNode();

					SpecialTreeNodeData stn = new SpecialTreeNodeData(drive);
					nodeTop.ImageIndex = SystemImageList.IconIndex(drive.Path, true);
					nodeTop.SelectedImageIndex = nodeTop.ImageIndex;
					nodeTop.Text = drive.Name;
					nodeTop.Tag = stn;

					NodeMyComputer.Nodes.Add(nodeTop);
					if(nodeTop.Text.EndsWith("(C:)") || nodeTop.Text.StartsWith("C:"))
					{
						m_ComboTreeBox.SelectedNode = nodeTop;
					}
				}					
			}
		}
		#endregion

		#region Fill FileListView

		private void FillListView(string strFullPath, Shell32.FolderItem Item)
		{
			try
			{
				// FileExplorer lists the folder of Item, with files restricted to the extensions
				// of the type now chosen in COBFileType.
				FileExplorer fe = new FileExplorer(Item, true, GetSelectedFileExtensions());

				m_FilesDataList = fe.FileList;
				m_CurrentDirectories = fe.DirList;

				// If the entries cannot be sorted, the failure is ignored and the unsorted lists
				// are shown.
				try
				{
					m_FilesDataList.Sort();
					m_CurrentDirectories.Sort();
				}
				catch(Exception)
				{
				}

				ListBox.Items.Clear();
				
				// Directories are listed before files; their description "Dir" is what
				// ListBox_SelectedIndexChanged checks to open a folder rather than select a file.
				foreach(FileData fd in m_CurrentDirectories)
				{
					ListBoxItemData it = new ListBoxItemData();
					it.Name = fd.Name;
					it.FullName = fd.FullName;
					it.ItemDescription = "Dir";
					it.Shell32FolderItem = fd.Shell32FolderItem;
					ListBox.Items.Add(it);
				}
				
				// fe.FileList is the same list as m_FilesDataList, so the files appear in sorted
				// order.
				foreach(FileData fd in fe.FileList)
				{
					ListBoxItemData it = new ListBoxItemData();
					it.Name = fd.Name;
					it.ItemDescription = "File";
					it.Shell32FolderItem = fd.Shell32FolderItem;
					ListBox.Items.Add(it);
				}
				ListBox.DisplayMember = "Name";
			}
			catch (Exception ex)
			{
				string s = ex.Source;
			}
		}

		#endregion

		#region Fill Filetype ComboBox

		/// <summary>
		/// Adds one combo item per filter description, in filter order, then selects the first;
		/// while NodeSelected is null the type-change handler does nothing.
		/// </summary>
		private void FillComboBoxFileType()
		{
			COBFileType.Items.Clear();
			foreach(FileExtensionData fd in m_FileExtensions)
			{
				COBFileType.Items.Add(fd.Description);
			}
			COBFileType.SelectedIndex = 0;
		}

		/// <summary>
		/// Maps the chosen description to its pattern string and splits it on ';'; for "*.bmp;
		/// *.jpg" the result is ".bmp" and ".jpg", while "*.*" is kept whole; if no description
		/// matches, the result holds a single empty string.
		/// </summary>
		private ArrayList GetSelectedFileExtensions()
		{
			ArrayList ext = new ArrayList();
			string strFileType = (string)COBFileType.SelectedItem;
			string exts = "";
			foreach(FileExtensionData fd in m_FileExtensions)
			{
				if(fd.Description.Equals(strFileType))
				{
					exts = fd.Extension;
					break;
				}
			}

			char[] extelems = new char[1] {';'};
			char[] trimChar = new char[1] {'*'};

			string[] exta = exts.Split(extelems);
			string nextExt;
			foreach(string s in exta)
			{
				nextExt = s.Trim();
				if(!nextExt.Equals("*.*"))
				{
					nextExt = nextExt.TrimStart(trimChar);
				}
				ext.Add(nextExt);
			}
			return ext;
		}

		#endregion

		#region Calculating Windowposition 
		/// <summary>
		/// Lays out the controls from fixed pixel sizes: the list sits at x 5 and is 440 wide, so
		/// OK and Cancel are right-aligned to it at x 345; the tree combo box starts at x 62 and is
		/// 270 wide, so folder-up starts at x 337.
		/// </summary>
		private void CalculateWindowPosition()
		{
			Rectangle r = base.ClientRectangle;
			
			int top = CaptionRect.Height + topSpace;

			ListBox.Location = new Point(leftSpace, top + LabelLookIn.Height);
			ListBox.Size = new Size(440,300);
			ListBox.VisibleItems = 10;
			
			LabelLookIn.Location = new Point(leftSpace,top);
			LabelLookIn.AutoSize = true;

			m_ComboTreeBox.Location = new Point(62,LabelLookIn.Top - 2);
			m_ComboTreeBox.Size = new Size(270,m_ComboTreeBox.Height);
			
			BtnFolderUp.Location = new Point(m_ComboTreeBox.Right + 5,LabelLookIn.Top - 2);
			BtnFolderUp.Size = new Size(ButtonWidth,BtnFolderUp.Height);

			LabelFileName.AutoSize = true;
			LabelFileName.Location = new Point(leftSpace,ListBox.Bottom + 10);
			
			LabelFileType.AutoSize = true;
			LabelFileType.Location = new Point(leftSpace, LabelFileName.Bottom + 5);

			TBFileName.Location = new Point(62,LabelFileName.Top);
			TBFileName.Size = new Size(270, TBFileName.Height);
			
			COBFileType.Location = new Point(62,LabelFileType.Top - 2);
			COBFileType.Size = new Size(270, COBFileType.Height);
			
			OkBtn.Size = new Size(ButtonWidth, OkBtn.Height);
			OkBtn.Location = new Point(ListBox.Right - OkBtn.Width,TBFileName.Top - 2);
			
			CancelBtn.Size = new Size(ButtonWidth,CancelBtn.Height);
			CancelBtn.Location = new Point(ListBox.Right - CancelBtn.Width,OkBtn.Bottom + 2);
					
			CheckPreview.Location = new Point(OkBtn.Right + 30, OkBtn.Top);

			// The thumbnail is right-aligned to the client area, inset by rightSpace, and level
			// with the top of the list.
			m_PreviewThumb.Location = new Point(r.Right - rightSpace - m_PreviewThumb.Width,ListBox.Top);
			
		}
		#endregion
		
		/// <summary>
		/// Returns true if any file of the current folder has exactly this name; the comparison is
		/// case-sensitive, and folder names are not in this list.
		/// </summary>
		private bool IsItAFileName(string name)
		{
			bool bbreak = false;
			foreach(FileData fd in m_FilesDataList)
			{
				if(fd.Name.Equals(name))
				{
					bbreak = true;
				}
			}
			return bbreak;
		}

		/// <summary>
		/// Reads Filter as alternating description and pattern parts; "Images|*.bmp;*.jpg|All|*.*"
		/// gives two entries, and an odd trailing part is dropped because the loop stops at
		/// Length-1.
		/// </summary>
		private void ParseFilterString()
		{
			m_FileExtensions.Clear();
			IEnumerator e = this.Filter.GetEnumerator();
			char[] split = new char[]{'|'};
			string[] s = Filter.Split(split);
			for(int i = 0; i < s.Length-1; i+=2)
			{
				m_FileExtensions.Add(new FileExtensionData(s[i],s[i+1]));
							
			}	
			FillComboBoxFileType();

		}

		/// <summary>
		/// Whether a shell item is treated as a folder that can have children; while
		/// _showAllShellObjects is true, every item is.
		/// </summary>
		bool IsFolderWithChilds(Shell32.FolderItem fi)
		{
			if(_showAllShellObjects)
			{
				return true;
			}
			return fi.IsFileSystem && fi.IsFolder && ! fi.IsBrowsable;
		}
	

	#region Properties
		/// <summary>
		/// Name of File
		/// </summary>
		[Browsable(true)]
		public string FileName
		{
			get
			{
				return m_FileName;
			}
			set
			{
				m_FileName = value;
			}
		}

		/// <summary>
		/// Path of File
		/// </summary>
		[Browsable(true)]
		public string PathName
		{
			get
			{
				return m_PathName;
			}
			set
			{
				m_PathName = value;
			}
		}

		[Browsable(true)]
		public string DefaultExt
		{
			get
			{
				return m_DefaultExt;
			}
			set
			{
				m_DefaultExt = value;
			}
		}

		public ArrayList FileNames
		{
			get
			{
				return m_FileNames;
			}
		}
		public ArrayList PathNames
		{
			get
			{
				return m_PathNames;
			}
		}

		[Browsable(true)]
		public string Filter
		{
			get
			{
				return m_Filter;
			}
			set
			{
				// Reparses only on a real change, so assigning the same filter again keeps the
				// current type selection.
				if ( value != m_Filter )
				{
					m_Filter = value;
					ParseFilterString();
				}
			}
		}

		[Browsable(true)]
		public string InitialDirectory
		{
			get
			{
				return m_InitialDirectory;
			}
			set
			{
				m_InitialDirectory = value;
			}
		}

		[Browsable(true)]
		public bool Multiselect
		{
			get
			{
				return m_bMultiSelect;
			}
			set
			{
				m_bMultiSelect = value;
				// ListBox exists only after Initialize; before then, only the flag is stored.
				if ( ListBox != null )
				{
					if ( value )
					{
						// MultiSimple lets each click toggle an item's selection; multiselect
						// output below is produced only in this mode.
						ListBox.SelectionMode = SelectionMode.MultiSimple;
					}
					else
					{
						ListBox.SelectionMode = SelectionMode.One;
					
					}
					
				}
			}
		}

		[Browsable(true)]
		public bool CheckFileExists
		{
			get
			{
				return m_bFileExists;
			}
			set
			{
				m_bFileExists = value;
			}
		}

		[Browsable(true)]
		public bool CheckPathExists
		{
			get
			{
				return m_bCheckPathExists;
			}
			set
			{
				m_bCheckPathExists = value;
			}
		}



		[Browsable(true)]
		public bool AddExtension
		{
			get
			{
				return m_bAddExtension;
			}
			set
			{
				m_bAddExtension = value;
			}
		}
		#endregion 

		#region Eventhandler

		/// <summary>
		/// Works in order: it jumps to a root node whose path matches the item, then handles a
		/// matching drive of My Computer by selecting its node and returning, and otherwise opens a
		/// folder or records the selected files.
		/// </summary>
		private void ListBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{

			string names = "";
			ListBoxItemData s=(ListBoxItemData)ListBox.SelectedItem;
			if(s == null)
			{
				return;
			}
			bool dirFound = false;
			foreach(TreeNode tn in m_RootNodes)
			{
				SpecialTreeNodeData stnd = (SpecialTreeNodeData)tn.Tag;
				// Compares the shell path of each root node with that of the selected item.
				if(stnd.FullPath == s.Shell32FolderItem.Path)
				{
					m_ComboTreeBox.SelectedNode = tn;
					dirFound=true;
					break;
				}
			}
			Shell32.Folder shellFolder = (Shell32.Folder2)(((Shell32.IShellDispatch5)_shell.Shell).NameSpace(
				Shell32.ShellSpecialFolderConstants.ssfDRIVES));

			// Selected item is a drive of "My Computer"
            foreach (Shell32.FolderItem chfi in shellFolder.Items())
            {
                // A drive selected in the list selects the drive node whose text equals the drive
                // name, then lists the drive.
                if(chfi.Path == s.Shell32FolderItem.Path)
                {
					foreach(TreeNode tn in this.NodeMyComputer.Nodes)
					{
						if(tn.Text == chfi.Name)
						{
							m_ComboTreeBox.SelectedNode = tn;
						}
					}
                    FillListView(null, chfi);
                    return;
                }
            }



			// When a root node matched, nothing is recorded here, and the file name box is cleared
			// below because names stays empty.
			if(!dirFound)
			{
				if(s.ItemDescription.Equals("Dir"))
				{
					TreeNode t = new TreeNode(s.Name);
					SpecialTreeNodeData stn = new SpecialTreeNodeData(s.Shell32FolderItem);
					t.ImageIndex = SystemImageList.IconIndex(stn.FullPath, true);
					t.SelectedImageIndex = t.ImageIndex;
					t.Tag = stn;
					if(!m_ComboTreeBox.Nodes.Contains(t))
					{
						// The new folder node goes under the current tree selection, so the tree
						// follows the navigation path; the list is filled before the node is
						// selected.
						m_ComboTreeBox.SelectedNode.Nodes.Add(t);
					}
					FillListView(stn.FullPath, stn.Item);
					m_ComboTreeBox.SelectedNode = t;
				}
				else
				{
					// Multiselect Ausgabe
					if(Multiselect && ListBox.SelectionMode == SelectionMode.MultiSimple)
					{
						// Rebuilds FileNames from every selected item that is a file and joins the
						// names for the text box; selecting a.txt and b.txt gives "a.txt;b.txt;".
						m_FileNames.Clear();
						foreach(object stmp in ListBox.SelectedItems)
						{
							string itemName = ((ListBoxItemData)stmp).Name;
							if(IsItAFileName(itemName))
							{
								m_FileNames.Add(itemName);
								names += (itemName + ";");
							}
						}
						PathNames.Clear();
						for(int i = 0; i < m_FileNames.Count; i++)
						{
							string sname = (string)m_FileNames[i];
							// Each name takes the full path of the first file entry with that
							// name.
							foreach(FileData fd in m_FilesDataList)
							{
								if(fd.Name == sname)
								{
									PathNames.Add(fd.FullName);
									break;
								}
							}
						}
					}
					else
					{
						// Singlselect Ausgabe
						foreach(FileData fd in m_FilesDataList)
						{
							if(IsItAFileName(s.Name))
							{
								if(s.Name.Equals(fd.Name) )
								{
									// Records the name and full path of the file entry that
									// matches the selected item.
									names = FileName = fd.Name;
									PathName = fd.FullName;
								}
							}
						}
					}
					
					// Asks the delegate for a preview only when a path has been recorded; the
					// delegate receives this form so it can read PathName.
					if ( PathName != null && ! PathName.Equals("") )
					{
						if (m_CreateImage != null)
						{							
							Image img = m_CreateImage(this);
							if (img != null)
							{
								m_PreviewThumb.Image = img;
								m_PreviewThumb.ImageName = FileName;
								// The format text shows the image's resolution, for example
								// "96*96".
								m_PreviewThumb.FormatName = img.HorizontalResolution.ToString() + "*" + img.VerticalResolution.ToString();
							}
						}
					}
				}
			}

			PathNames.Sort();
			// This assignment raises TextChanged, so the prefix completion in
			// TBFileName_TextChanged runs on the new text.
			TBFileName.Text = names;

		}
		
		#endregion

		private void CancelBtn_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		private void OkBtn_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.OK;
			this.Close();
		}


		private void COBFileType_Click(object sender, System.EventArgs e)
		{

		}

		/// <summary>
		/// Tracks the folder shown in the list and prunes the tree: the children of the newly
		/// selected node, or of the old selection's root when the root changes, are cleared so that
		/// folders are added again as the user navigates; Desktop is never pruned.
		/// </summary>
		private void m_ComboTreeBox_SelectedNodeChanged(object sender, System.EventArgs e)
		{
			// First selection of comboboxtreeview
			if(NodeSelected==null)
			{
				// On the first call, old and new selections are the same node, so the same-root
				// branch below is taken.
				NodeSelected = m_ComboTreeBox.SelectedNode;
			}

			// My Computer lists its drives and returns, leaving NodeSelected and the tree
			// unchanged.
			if(m_ComboTreeBox.SelectedNode.Equals(NodeMyComputer))
			{
				SpecialTreeNodeData stn = (SpecialTreeNodeData) NodeMyComputer.Tag;	
				Shell32.FolderItem fi = stn.Item;
				FillListView(null, fi);
				return;
			}
			if(NodeSelected!=null)
			{	// find Root Node
				TreeNode RootNodeOfOldSelection = FindRootNode(NodeSelected);
				TreeNode RootNodeSelection = FindRootNode(m_ComboTreeBox.SelectedNode);

				// Damit beim raufnavigieren den ColBox Baum nicht löscht, der dann evtl. vollkommen neu
				// aufgebaut werden muss
				if(RootNodeOfOldSelection.Equals(RootNodeSelection))
				{
					//RootNode changed to "original" selection
					NodeSelected = m_ComboTreeBox.SelectedNode ;
					if(NodeSelected!=this.NodeDesktop)
					{
						NodeSelected.Nodes.Clear();
					}
				}
				else
				{
					//newRootSelection = Selection != Desktop
					if(RootNodeOfOldSelection!=this.NodeDesktop)
					{
						RootNodeOfOldSelection.Nodes.Clear();
					}
					NodeSelected = m_ComboTreeBox.SelectedNode ;
				}
				// The list comes from the node's shell item when it has one, and otherwise from
				// its stored path.
				SpecialTreeNodeData stn = (SpecialTreeNodeData)NodeSelected.Tag;
				Shell32.FolderItem fi = stn.Item;
				if(fi != null)
				{
					FillListView(null, fi);
				}
				else
				{
					FillListView(stn.FullPath, null);
				}
			}

			this.Invalidate();
		}

		/// <summary>
		///  Returns the upper root node
		/// </summary>
		/// <param name="tn"></param>
		/// <returns></returns>
		private TreeNode FindRootNode(TreeNode tn)
		{
			// Returns the branch a node belongs to: it climbs to the child of Desktop, but inside
			// My Computer it stops at the drive node; for a folder under "Local Disk (C:)" the
			// result is that drive node, and Desktop itself is returned unchanged.
			TreeNode tnout = tn;
			// The upward climb stops at the top of the tree.
			if(tnout.Parent!=null)
			{

				while (tnout.Parent != this.NodeDesktop && tnout.Parent != null)
				{
					tnout = tnout.Parent;
				}
				// Loop for hierarchy of "Mycomputer"
				// if Item is "Mycomputer"
				if(tnout==NodeMyComputer)
				{
					tnout = tn;	// New Start
					while (tnout.Parent != this.NodeMyComputer && tnout.Parent != null)
					{
						tnout = tnout.Parent;
					}
				}
			}	
			return tnout;
		}


		/// <summary>
		/// Refills the current folder with the newly chosen extensions; nothing happens before a
		/// folder has been shown.
		/// </summary>
		private void COBFileType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(NodeSelected!=null)
			{
				SpecialTreeNodeData stn = (SpecialTreeNodeData)NodeSelected.Tag;
				FillListView(stn.FullPath, stn.Item);
			}
		}

		/// <summary>
		/// Shows or hides the thumbnail; OnPaint draws the gray placeholder while the preview is
		/// unchecked.
		/// </summary>
		private void CheckPreview_Click(object sender, System.EventArgs e)
		{
			RALVONOCheckBox cb = (RALVONOCheckBox)sender;
			if(cb.Checked)
			{
				m_PreviewThumb.Visible = true;
			}
			else
			{
				m_PreviewThumb.Visible = false;
			}	
		}

		/// <summary>
		/// Moves up one tree level; it clears the children of the folder being left unless the
		/// parent is Desktop, selects the parent and lists it.
		/// </summary>
		private void BtnFolderUp_Click(object sender, System.EventArgs e)
		{
			if(NodeSelected!=null && NodeSelected.Parent!=null)
			{
				NodeSelected = NodeSelected.Parent;
				if(!NodeSelected.Equals(NodeDesktop))
				{
					// SelectedNode is still the child here, so going from a\b up to a clears the
					// nodes under b.
					m_ComboTreeBox.SelectedNode.Nodes.Clear();
				}
				m_ComboTreeBox.SelectedNode = NodeSelected;
				SpecialTreeNodeData stn = (SpecialTreeNodeData)NodeSelected.Tag;
				FillListView(NodeSelected.FullPath, stn.Item);
			}
		}

		/// <summary>
		/// Every key press empties the box before the key's character is entered, so the box holds
		/// just the new character, which TextChanged then uses as the search prefix.
		/// </summary>
		private void TBFileName_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			TBFileName.Text = "";
		}

		/// <summary>
		/// Prefix completion, case-sensitive, over folders and then files; the last match wins, so
		/// a file match overrides a folder match, and setting Text here re-enters this handler with
		/// the completed name as the new search string.
		/// </summary>
		private void TBFileName_TextChanged(object sender, System.EventArgs e)
		{
			if(TBFileName.Text.Length > 0 && !m_SearchString.Equals(TBFileName.Text))
			{
				m_SearchString = TBFileName.Text;
				foreach(FileData fd in m_CurrentDirectories)
				{
					if(fd.Name.StartsWith(m_SearchString))
					{
						TBFileName.Text = fd.Name;
					}
				}
				foreach(FileData fd in m_FilesDataList)
				{
					if(fd.Name.StartsWith(m_SearchString))
					{
						TBFileName.Text = fd.Name;
					}
				}
			}
		}		
	}

}
