#pragma warning disable 1591

namespace VelmeTro.GUI
{
  using System;
  using System.Collections;
  using System.Drawing;
  using System.Windows.Forms;
  using VelmeTro.GUI;
  using VelmeTro.General;
  using VelmeTro.Win32;

  /// <summary>
  /// Summary description for DialogForm.
  /// </summary>
  public class RALVONOFileSaveDialogForm : RALVONOForm
  {
    private RALVONOFileSaveDialog.DelegateCreateImage m_CreateImage;

    /// <summary>
    /// Preview thumbnail
    /// </summary>
    private RALVONOThumbnail m_PreviewThumb;

    /// <summary>
    /// 
    /// </summary>
    private System.Windows.Forms.TreeNode NodeSelected;

    /// <summary>
    /// 
    /// </summary>
    private RALVONOLabel LabelLookIn;
    /// <summary>
    /// 
    /// </summary>
    private RALVONOLabel LabelFileName;

    /// <summary>
    /// 
    /// </summary>
    private RALVONOLabel LabelFileType;

    /// <summary>
    /// 
    /// </summary>
    private RALVONOLabel LabelDescription;
    /// <summary>
    /// 
    /// </summary>
    private RALVONOTextBox TBFileName;

    /// <summary>
    /// 
    /// </summary>
    private RALVONOComboBox COBFileType;
    /// <summary>
    /// 
    /// </summary>
    private RALVONOButton SaveBtn;
    /// <summary>
    /// 
    /// </summary>
    private RALVONOButton CancelBtn;
    /// <summary>
    /// 
    /// </summary>
    private RALVONOButton BtnFolderUp;
    /// <summary>
    /// 
    /// </summary>
    private RALVONOCheckBox CheckPreview;
    /// <summary>
    /// 
    /// </summary>
    private RALVONOListBox ListBox;
    /// <summary>
    /// 
    /// </summary>
    private RALVONOTreeComboBox m_ComboTreeBox;
    /// <summary>
    /// 
    /// </summary>
    private int ButtonWidth = 100;

    /// <summary>
    /// 
    /// </summary>
    private int topSpace; // the top space for the window

    /// <summary>
    /// 
    /// </summary>
    private int leftSpace; // the left space for the window

    /// <summary>
    /// 
    /// </summary>
    private int rightSpace; // the right space for the window

    /// <summary>
    /// current files in this directory
    /// </summary>
    private ArrayList m_FilesDataList;

    /// <summary>
    /// current directories in this directory
    /// </summary>
    private ArrayList m_CurrentDirectories;

    /// <summary>
    /// the extensions in properties
    /// </summary>
    private ArrayList m_FileExtensions;

    /// <summary>
    /// the selected FileName
    /// </summary>
    private string m_FileName;

    /// <summary>
    /// the selected Path
    /// </summary>
    private string m_PathName;

    /// <summary>
    /// Default Extension for Save (*.*) or other
    /// </summary>
    private string m_DefaultExt;

    /// <summary>
    /// List of selected FileNames
    /// </summary>
    private ArrayList m_FileNames;

    /// <summary>
    /// List of selected PathNames
    /// </summary>
    private ArrayList m_PathNames;

    /// <summary>
    /// Filter for ComboBox
    /// </summary>
    private string m_Filter;

    /// <summary>
    /// start path
    /// </summary>
    private string m_InitialDirectory;

    /// <summary>
    /// does the fileDialog allow multiSelect
    /// </summary>
    private bool m_bMultiSelect = false;

    /// <summary>
    /// should the fileDialog checks for non existing files
    /// </summary>
    private bool m_bFileExists;

    /// <summary>
    /// does the FileDialog add the extension automatically
    /// </summary>
    private bool m_bAddExtension;

    /// <summary>
    /// should FileDialog check if the selected directories exists
    /// </summary>
    private bool m_bCheckPathExists;

    /// <summary>
    /// Tree Node for MyComputer
    /// </summary>
    private System.Windows.Forms.TreeNode NodeMyComputer;

    /// <summary>
    /// Tree Node for Desktop
    /// </summary>
    private System.Windows.Forms.TreeNode NodeDesktop;

    /// <summary>
    /// Tree Node for MyNetworkPlaces
    /// </summary>
    private System.Windows.Forms.TreeNode NodeMyNetworkPlaces;

    /// <summary>
    /// Tree Node for MyDocuments
    /// </summary>
    private System.Windows.Forms.TreeNode NodeMyDocuments;

    /// <summary>
    /// Instance of SystemImageList
    /// </summary>
    private SystemImageList SystemImageList = null;

    /// <summary>
    /// Desktop shell object
    /// </summary>
    private Shell32Namespaces _shell = new Shell32Namespaces();

    /// <summary>
    /// shows all shell objects otherwise only file system objects will be shown
    /// </summary>
    private bool _showAllShellObjects = true;

    /// <summary>
    /// 
    /// </summary>
    ArrayList m_RootNodes = null;

    // ---------------------------
    public RALVONOFileSaveDialogForm(RALVONOFileSaveDialog.DelegateCreateImage CallCreatePreviewImage)
      : base()
    {
      m_CreateImage = CallCreatePreviewImage;
      m_FileNames = new ArrayList();
      m_PathNames = new ArrayList();
      this.Resizeable = false;
      this.Size = new Size(600, 300);
      this.Text = ResourceObjects.Instance.S_SaveFileDialog_Caption;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.topSpace = 10;
      this.leftSpace = rightSpace = 5;
      // Initialize must run before Filter is set, because setting Filter parses into the
      // extensions list and fills the combo box created there.
      this.Initialize();
      this.Multiselect = false;
      this.Filter = ResourceObjects.Instance.S_FileDialog_Filter;
      this.DefaultExt = "*.*";

      this.DialogResult = DialogResult.None;
      if (this.SystemImageList == null)
      {
        this.SystemImageList = new SystemImageList(SystemImageListSize.SmallIcons);
        SystemImageListHelper.SetTreeViewImageList(this.m_ComboTreeBox.InternalTreeView.Handle,
          this.SystemImageList, false);
        this.m_ComboTreeBox.ImageList = null; // We need to do this, otherwise will the 
        // Image list we set above removed by the parent calls.
        // Instead, we set the ImageList directly on the TreeView
        this.m_ComboTreeBox.InternalTreeView.SystemImageList = this.SystemImageList;
      }
      // The tree needs the system image list, so it is built only after the list is assigned.
      this.RefreshTree();
    }
    // ---------------------------


    /// <summary>
    /// Deconstructor
    /// </summary>
    ~RALVONOFileSaveDialogForm()
    {

    }


    /// <summary>
    /// Parse the FilterString, divide the filterStrings at the '|' and put it in the extensions List 
    /// </summary>
    private void ParseFilterString()
    {
      m_FileExtensions.Clear();
      char[] splitter = { '|' };
      string[] extensionStrings = Filter.Split(splitter);
      // The filter alternates description and pattern, e.g. "Images|*.bmp;*.png|All|*.*" gives two
      // pairs; an odd trailing piece with no pattern is ignored.
      for (int i = 0; i < extensionStrings.Length - 1; i += 2)
      {
        m_FileExtensions.Add(new FileExtensionData(extensionStrings[i], extensionStrings[i + 1]));
      }

      // fill the list in ComboBox
      this.FillComboBoxFileType();
    }

    /// <summary>
    /// Initialize all components and events
    /// </summary>
    protected void Initialize()
    {
      // create lists
      this.m_FilesDataList = new ArrayList();
      this.m_FileExtensions = new ArrayList();

      // create components
      m_ComboTreeBox = new RALVONOTreeComboBox();
      ListBox = new RALVONOListBox();
      m_PreviewThumb = new RALVONOThumbnail();
      TBFileName = new RALVONOTextBox();
      COBFileType = new RALVONOComboBox();
      SaveBtn = new RALVONOButton();
      CancelBtn = new RALVONOButton();
      CheckPreview = new RALVONOCheckBox();
      LabelFileName = new RALVONOLabel();
      LabelFileType = new RALVONOLabel();
      LabelDescription = new RALVONOLabel();
      LabelLookIn = new RALVONOLabel();
      BtnFolderUp = new RALVONOButton();

      // initialize manually
      this.CheckPreview.Checked = true;

      // initialize preview thumb
      this.m_PreviewThumb.SizeType = ThumbnailSize.Large;
      this.m_PreviewThumb.ImageName = "";
      this.m_PreviewThumb.ImageName = "";
      this.m_PreviewThumb.FormatName = "";
      this.m_PreviewThumb.Selected = false;
      this.m_PreviewThumb.IsSelectable = false;

      // set Text to Components
      this.LabelLookIn.Text = ResourceObjects.Instance.S_FileDialog_SearchIn;
      this.LabelFileName.Text = ResourceObjects.Instance.S_FileDialog_FileName;
      this.LabelFileType.Text = ResourceObjects.Instance.S_FileDialog_FileType;
      this.LabelDescription.Text = ResourceObjects.Instance.S_FileDialog_Description;
      this.CancelBtn.Text = ResourceObjects.Instance.S_Cancel;
      this.CancelBtn.Click += new EventHandler(this.CancelBtn_Click);
      this.SaveBtn.Text = ResourceObjects.Instance.S_Save;
      this.SaveBtn.Click += new EventHandler(this.SaveBtn_Click);
      this.CheckPreview.Text = ResourceObjects.Instance.S_Preview;
      this.BtnFolderUp.Text = ResourceObjects.Instance.S_FolderUp;

      // events
      this.COBFileType.Click += new EventHandler(this.COBFileType_Click);
      this.COBFileType.SelectedIndexChanged += new EventHandler(this.COBFileType_SelectedIndexChanged);
      this.ListBox.SelectedIndexChanged += new EventHandler(this.ListBox_SelectedIndexChanged);
      this.m_ComboTreeBox.SelectedNodeChanged += new EventHandler(this.m_ComboTreeBox_SelectedNodeChanged);
      this.CheckPreview.Click += new EventHandler(this.CheckPreview_Click);
      this.BtnFolderUp.Click += new EventHandler(this.BtnFolderUp_Click);
      this.TBFileName.KeyDown += new KeyEventHandler(this.TBFileName_KeyDown);
      this.TBFileName.TextChanged += new EventHandler(this.TBFileName_TextChanged);

      // Controls deklarations
      Controls.Add(this.m_ComboTreeBox);
      Controls.Add(this.ListBox);
      Controls.Add(this.m_PreviewThumb);
      Controls.Add(this.LabelLookIn);
      Controls.Add(this.LabelFileType);
      Controls.Add(this.LabelFileName);
      Controls.Add(this.TBFileName);
      Controls.Add(this.CheckPreview);
      Controls.Add(this.COBFileType);
      Controls.Add(this.SaveBtn);
      Controls.Add(this.CancelBtn);
      Controls.Add(this.BtnFolderUp);

      // Layout is suspended here and not resumed in this method; controls are positioned later in
      // OnLoad.
      SuspendLayout();
    }

    /// <summary>
    /// OverrideMethod of OnPaint
    /// </summary>
    /// <param name="e"></param>
    protected override void OnPaint(PaintEventArgs e)
    {
      base.OnPaint(e);
      RALVONOColor color = new RALVONOColor(Enabled);
      Graphics g = e.Graphics;
      // clear rectangle area on dialog if preview should be not visible
      if (!this.CheckPreview.Checked)
      {

        // Paints over a 100 by 100 area to the right of the list when preview is off; the offsets
        // are relative to the list box, not the thumbnail.
        g.FillRectangle(new SolidBrush(color.GetDustyGray()), new Rectangle(ListBox.Right + 28, ListBox.Top + 30,
          100, 100));
      }
    }

    #region [Methods]

    /// <summary>
    /// override the OnLoad Handler
    /// </summary>
    /// <param name="e"></param>
    protected override void OnLoad(EventArgs e)
    {
      base.OnLoad(e);
      CalculateWindowPosition();
    }

    /// <summary>
    /// 
    /// </summary>
    public void Dispose()
    {
      if (this.SystemImageList != null)
      {
        this.SystemImageList.Dispose();
      }
    }

    #endregion

    #region [Additional databinding for shell view]

    /// <summary>
    /// refresh the tree and shell objekts!
    /// </summary>
    public void RefreshTree()
    {
      if (m_RootNodes == null)
      {
        m_RootNodes = new ArrayList();
      }
      else if (m_RootNodes.Count > 0)
      {
        m_RootNodes.Clear();
      }

      this.m_ComboTreeBox.Nodes.Clear();
      Shell32.Folder2 desktop = (Shell32.Folder2)_shell.GetDesktop();
      SpecialTreeNodeData spe = new SpecialTreeNodeData(desktop.Self);
      NodeDesktop = new TreeNode();
      NodeDesktop.Tag = spe;
      NodeDesktop.Text = "Desktop";
      // Icon indices come from the system image list set on the tree view, so node icons match the
      // shell's own.
      NodeDesktop.ImageIndex = this.SystemImageList.IconIndex(desktop.Self.Path, true);
      NodeDesktop.SelectedImageIndex = NodeDesktop.ImageIndex;
      this.m_ComboTreeBox.Nodes.Add(NodeDesktop);
      NodeMyComputer = new TreeNode();
      NodeMyComputer.Text = "MyComputer";
      NodeMyNetworkPlaces = new TreeNode();
      NodeMyNetworkPlaces.Text = "My Network Places";
      NodeMyDocuments = new TreeNode();
      NodeMyDocuments.Text = "My Documents";

      foreach (Shell32.FolderItem fi in desktop.Items())
      {
        if (fi.IsFolder == true)
        {
          TreeNode child = new TreeNode();
          child.Text = fi.Name;

          // Special folders are matched by their English display names, so on a localised shell
          // these branches are not taken and such folders fall through to the generic branch.
          if (fi.Name.Equals("My Computer"))
          {
            SpecialTreeNodeData tag = new SpecialTreeNodeData(fi);
            NodeMyComputer.Text = child.Text;
            NodeMyComputer.Tag = tag;
            NodeMyComputer.ImageIndex =
              this.SystemImageList.IconIndex(fi.Path, true);
            NodeMyComputer.SelectedImageIndex = NodeMyComputer.ImageIndex;
            NodeDesktop.Nodes.Add(NodeMyComputer);
            m_RootNodes.Add(NodeMyComputer);
            // ab hier sind alle childs von "My Computer"
            if (_shell.Shell.NameSpace(Shell32.ShellSpecialFolderConstants.ssfDRIVES).Title == fi.Name)
            {
              FillMyComputer(fi);
            }
          }
          else if (fi.Name.Equals("My Documents"))
          {
            SpecialTreeNodeData tag = new SpecialTreeNodeData(fi);
            NodeMyDocuments.Text = child.Text;
            NodeMyDocuments.Tag = tag;
            NodeMyDocuments.ImageIndex = this.SystemImageList.IconIndex(fi.Path, true);
            NodeMyDocuments.SelectedImageIndex = NodeMyDocuments.ImageIndex;
            NodeDesktop.Nodes.Add(NodeMyDocuments);
            m_RootNodes.Add(NodeMyDocuments);
          }
          else if (fi.Name.Equals("My Network Places"))
          {

            SpecialTreeNodeData tag = new SpecialTreeNodeData(fi);
            NodeMyNetworkPlaces.Text = child.Text;
            NodeMyNetworkPlaces.Tag = tag;
            NodeMyNetworkPlaces.ImageIndex = this.SystemImageList.IconIndex(fi.Path, true);
            NodeMyNetworkPlaces.SelectedImageIndex = NodeMyNetworkPlaces.ImageIndex;
            NodeDesktop.Nodes.Add(NodeMyNetworkPlaces);
            m_RootNodes.Add(NodeMyNetworkPlaces);
          }
          else if ((fi.IsFolder == true) && (fi.IsBrowsable == false) && (!fi.Name.Equals("Recycle Bin")))
          {
            SpecialTreeNodeData tag = new SpecialTreeNodeData(fi);
            child.Tag = tag;
            child.ImageIndex = this.SystemImageList.IconIndex(fi.Path, true);
            child.SelectedImageIndex = child.ImageIndex;
            NodeDesktop.Nodes.Add(child);
            m_RootNodes.Add(child);
          }
        }
      }
    }

    /// <summary>
    /// fill "My Computer" with DrivesData!
    /// </summary>
    /// <param name="folderItem"></param>
    protected virtual void FillMyComputer(Shell32.FolderItem folderItem)
    {
      Logicaldisk.LogicaldiskCollection drives = null;
      foreach (Shell32.FolderItem fi in ((Shell32.Folder)folderItem.GetFolder).Items())
      {
        if ((_showAllShellObjects == true) ||
          (fi.IsFileSystem == true))
        {
          // The drive collection is never assigned in this method, so this check is skipped and
          // every item passes; when it is set, only file-system items whose path equals a drive
          // name plus a backslash are shown.
          if (fi.IsFileSystem == true && drives != null)
          {
            bool skip = true;
            foreach (Logicaldisk drv in drives)
            {
              if (drv.Name + "\\" == fi.Path)
              {
                skip = false;
                break;
              }
            }
            if (skip)
            {
              continue;
            }
          }
          TreeNode child = new TreeNode();
          SpecialTreeNodeData tag = new SpecialTreeNodeData(fi);
          child.ImageIndex = this.SystemImageList.IconIndex(fi.Path, true);
          child.SelectedImageIndex = child.ImageIndex;
          child.Text = fi.Name;
          child.Tag = tag;
          NodeMyComputer.Nodes.Add(child);
          // Preselects the C: drive by its display text, either "Local Disk (C:)" or "C:" style;
          // setting SelectedNode raises the tree handler and fills the list view.
          if (child.Text.EndsWith("(C:)") || child.Text.StartsWith("C:"))
          {
            this.m_ComboTreeBox.SelectedNode = child;
          }
        }
      }
    }

    /// <summary>
    /// fill the ListView with files and folders
    /// </summary>
    /// <param name="strFullPath"></param>
    /// <param name="item"></param>
    private void FillListView(string strFullPath, Shell32.FolderItem Item)
    {
      try
      {
        FileExplorer fe = new FileExplorer(Item, true, this.GetSelectedFileExtensions());
        m_FilesDataList = fe.FileList;
        m_CurrentDirectories = fe.DirList;
        // sort the list
        try
        {
          m_FilesDataList.Sort();
          m_CurrentDirectories.Sort();
        }
        catch (Exception /* e */)
        {
          // do nothing
        }

        ListBox.Items.Clear();

        // fill the directories first
        foreach (FileData fd in m_CurrentDirectories)
        {
          ListBoxItemData lbid = new ListBoxItemData();
          lbid.Name = fd.Name;
          lbid.FullName = fd.FullName;
          lbid.ItemDescription = "Dir";
          lbid.Shell32FolderItem = fd.Shell32FolderItem;
          ListBox.Items.Add(lbid);
        }

        // than fill the files
        foreach (FileData fd in fe.FileList)
        {
          ListBoxItemData lbid = new ListBoxItemData();
          lbid.Name = fd.Name;
          lbid.ItemDescription = "File";
          lbid.Shell32FolderItem = fd.Shell32FolderItem;
          ListBox.Items.Add(lbid);
        }
        ListBox.DisplayMember = "Name";
      }
      catch (Exception ex)
      {
        string src = ex.Source;
      }
    }


    /// <summary>
    /// Fill the FileTypes for ComboBox
    /// </summary>
    private void FillComboBoxFileType()
    {
      COBFileType.Items.Clear();
      foreach (FileExtensionData fed in this.m_FileExtensions)
      {
        COBFileType.Items.Add(fed.Description);
      }

      // set the first item as selected item
      COBFileType.SelectedIndex = 0;

    }

    /// <summary>
    /// returns the selected extensions the files in ListView, 
    /// to view it with FileExplorer Class
    /// </summary>
    /// <returns></returns>
    private ArrayList GetSelectedFileExtensions()
    {
      ArrayList retVal = new ArrayList();
      string selected = "";
      string ext;
      // Patterns are stripped of their leading '*' so "*.bmp; *.png" becomes ".bmp" and ".png",
      // while "*.*" is kept whole as the match-all marker.
      char[] starter = { '*' };
      selected = (string)COBFileType.SelectedItem;
      string exten = "";
      // first get the extensions as a string, for requested description
      foreach (FileExtensionData fed in m_FileExtensions)
      {
        if (fed.Description.Equals(selected))
        {
          exten = fed.Extension;
          break;
        }
      }
      char[] splitter = { ';' };
      // than divide the String and add it in the new ArrayList
      foreach (string s in exten.Split(splitter))
      {
        ext = s.Trim();
        if (!ext.Equals("*.*"))
        {
          ext = ext.TrimStart(starter);
        }
        retVal.Add(ext);
      }

      return retVal;
    }


    /// <summary>
    ///  calculate all positions for components
    /// </summary>
    private void CalculateWindowPosition()
    {
      System.Drawing.Rectangle bounds = this.ClientRectangle;
      // Controls are placed below the custom caption area, which is part of the client rectangle.
      int topPosition = this.CaptionRect.Height + this.topSpace;

      // ListBox situate in the middle between the top and the bottom
      ListBox.Location = new Point(leftSpace, topPosition + LabelLookIn.Height);
      // Sizes are fixed and larger than the 600 by 300 window set in the constructor, so layout
      // does not follow the window size.
      ListBox.Size = new Size(440, 300);
      ListBox.VisibleItems = 10;

      // labels
      LabelLookIn.Location = new Point(leftSpace, topPosition);
      LabelLookIn.AutoSize = true;

      // comboBox
      m_ComboTreeBox.Location = new Point(62, LabelLookIn.Top - 2);
      //correction for komponent heights not to small
      m_ComboTreeBox.Size = new Size(270,
                                     m_ComboTreeBox.Height
                                     );
      // buttons
      BtnFolderUp.Location = new Point(m_ComboTreeBox.Right + 5, LabelLookIn.Top - 2);
      BtnFolderUp.Size = new Size(this.ButtonWidth, BtnFolderUp.Height);

      // labels
      LabelFileName.AutoSize = true;
      LabelFileName.Location = new Point(leftSpace, ListBox.Bottom + 10);
      LabelFileType.AutoSize = true;
      LabelFileType.Location = new Point(leftSpace, LabelFileName.Bottom + 5);

      // TextBox

      TBFileName.Location = new Point(62, LabelFileName.Top);
      TBFileName.Size = new Size(270, TBFileName.Height);
      COBFileType.Location = new Point(62, LabelFileType.Top - 2);
      COBFileType.Size = new Size(270, COBFileType.Height);

      //buttons
      SaveBtn.Size = new Size(ButtonWidth, SaveBtn.Height);
      SaveBtn.Location = new Point(ListBox.Right - SaveBtn.Width, TBFileName.Top - 2);

      CancelBtn.Size = new Size(ButtonWidth, CancelBtn.Height);
      CancelBtn.Location = new Point(ListBox.Right - CancelBtn.Width, SaveBtn.Bottom + 2);


      // CheckBox
      CheckPreview.Location = new Point(SaveBtn.Right + 30, this.SaveBtn.Top);

      // Thumbnail
      this.m_PreviewThumb.Location = new Point(bounds.Right - rightSpace - this.m_PreviewThumb.Width, ListBox.Top);

    }

    /// <summary>
    /// is selected ListItem a FileName
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    bool IsItAFileName(string name)
    {
      bool retVal = false;
      // Scans the whole list without stopping; the result is true when any file has this exact,
      // case-sensitive name.
      foreach (FileData fd in this.m_FilesDataList)
      {
        if (fd.Name.Equals(name))
        {
          retVal = true;
        }
      }
      return retVal;
    }

    /// <summary>
    /// is it a folder with childs or not
    /// </summary>
    /// <param name="fi"></param>
    /// <returns></returns>
    private bool IsFolderWithChilds(Shell32.FolderItem fi)
    {
      // With all shell objects shown, every item counts as having children.
      return ((_showAllShellObjects == true) || ((fi.IsFileSystem == true) &&
        (fi.IsFolder == true) && (fi.IsBrowsable == false)));
    }

    #endregion

    #region [Properties]

    /// <summary>
    /// Get or Set the selected FileName (only first)
    /// </summary>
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
    /// Get or Set the PathName of selected File (first)
    /// </summary>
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


    /// <summary>
    /// Get Set the Extension for Save
    /// </summary>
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

    /// <summary>
    /// Get the List of selected FileNames
    /// </summary>
    public ArrayList FileNames
    {
      get
      {
        return m_FileNames;
      }
    }

    /// <summary>
    /// Get the List of selected PathNames
    /// </summary>
    public ArrayList PathNames
    {
      get
      {
        return m_PathNames;
      }
    }

    /// <summary>
    /// Get or Set the Filter for ComboBox
    /// </summary>
    public string Filter
    {
      get
      {
        return m_Filter;
      }
      set
      {
        // Reparsing only on change keeps the selected file type when the same filter is set again;
        // a change resets the selection to the first type.
        if (value != m_Filter)
        {
          this.m_Filter = value;
          this.ParseFilterString();
        }
      }

    }

    /// <summary>
    /// Get or Set the current Path for this dialog
    /// </summary>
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

    /// <summary>
    /// Get or Set the Value, the dialog can have more files selected
    /// </summary>
    public bool Multiselect
    {
      get
      {
        return m_bMultiSelect;
      }
      set
      {
        m_bMultiSelect = value;
        // The list box exists only after Initialize, so a value set earlier is stored but not
        // applied to the control.
        if (ListBox != null)
        {
          if (value)
          {
            ListBox.SelectionMode = SelectionMode.MultiSimple;
          }
          else
          {
            ListBox.SelectionMode = SelectionMode.One;
          }
        }
      }
    }

    /// <summary>
    /// Get or Set the Value to check, file exists or not
    /// </summary>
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
    /// <summary>
    /// Get or Set the Value to check ob the directory exists or not
    /// </summary>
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

    /// <summary>
    /// Get or Set the Value to add the Extension
    /// </summary>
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


    #region  [Eventhandler]

    private void ListBox_SelectedIndexChanged(object sender, EventArgs e)
    {
      // get the selected item in ListBox
      string name = "";
      ListBoxItemData item = (ListBoxItemData)this.ListBox.SelectedItem;
      // try to find item in MyComputer child Nodes
      TreeNode tn;
      bool existsInMyComputer = false;
      foreach (TreeNode tnMy in m_RootNodes)
      {
        SpecialTreeNodeData spMy = (SpecialTreeNodeData)tnMy.Tag;
        if (spMy.FullPath == item.Shell32FolderItem.Path)
        {
          tn = tnMy;
          this.m_ComboTreeBox.SelectedNode = tn;
          existsInMyComputer = true;
          break;
        }
      }
      {
        // Even after a match among the root nodes, the drives folder is still searched; a path
        // found there selects the matching drive node, refills the list view and returns before
        // the text box is updated.
        Shell32.Folder desktopFolder = (Shell32.Folder2)this._shell.Shell.NameSpace(Shell32.ShellSpecialFolderConstants.ssfDRIVES);
        // try to find item in desktop links
        foreach (Shell32.FolderItem fi in desktopFolder.Items())
        {
          if (fi.Path == item.Shell32FolderItem.Path)
          {
            foreach (TreeNode childNode in this.NodeMyComputer.Nodes)
            {
              if (childNode.Text == fi.Name)
              {
                this.m_ComboTreeBox.SelectedNode = childNode;
              }
            }

            this.FillListView(null, fi);
            return;
          }
        }
      }
      if (!existsInMyComputer)
      {
        // get item in ListBox is a Directory
        if (item.ItemDescription.Equals("Dir"))
        {
          // create a new Node
          TreeNode tn1 = new TreeNode(item.Name);
          // read childs in this new node
          SpecialTreeNodeData sp = new SpecialTreeNodeData(item.Shell32FolderItem);
          tn1.ImageIndex = this.SystemImageList.IconIndex(sp.FullPath, true);
          tn1.SelectedImageIndex = tn1.ImageIndex;
          tn1.Tag = sp;
          // add the node into TreeView
          if (!this.m_ComboTreeBox.Nodes.Contains(tn1))
          {
            // Adding under the selected node before reselecting builds the tree one level per
            // opened folder.
            this.m_ComboTreeBox.SelectedNode.Nodes.Add(tn1);
          }

          this.FillListView(sp.FullPath, sp.Item);
          this.m_ComboTreeBox.SelectedNode = tn1;
        }
        // if the item is file, set the content in TextBox
        else if (Multiselect && ListBox.SelectionMode == SelectionMode.MultiSimple)
        {
          this.m_FileNames.Clear();
          foreach (object o in ListBox.SelectedItems)
          {
            string selectedName = ((ListBoxItemData)o).Name;
            if (IsItAFileName(selectedName))
            {
              this.m_FileNames.Add(selectedName);
              name = name + selectedName + ";";
            }
          }
          this.PathNames.Clear();
          // Full paths are looked up by name, so the first file with that name supplies the path.
          for (int j = 0; j < this.m_FileNames.Count; j++)
          {
            string n = (string)m_FileNames[j];
            foreach (FileData fd in m_FilesDataList)
            {
              if (fd.Name == n)
              {
                this.PathNames.Add(fd.FullName);
                break;
              }
            }
          }


        }
        else
        {
          foreach (FileData fd in m_FilesDataList)
          {
            // is it a file?, yes, than set content in TextBox
            if (IsItAFileName(item.Name) && item.Name.Equals(fd.Name))
            {
              name = FileName = fd.Name;
              PathName = fd.FullName;
            }
          }
        }
        // set the Image (only implemented for 32BitImages
        if (this.PathName != null && !this.PathName.Equals("") && this.m_CreateImage != null)
        {
          // now we use the new function CreateImage (creator Delegate)
          Image img = this.m_CreateImage(this);

          // check if img is null to know if we got the image or not
          if (img != null)
          {
            this.m_PreviewThumb.Image = img;
            this.m_PreviewThumb.ImageName = this.FileName;
            // Shows the resolution as "horizontal*vertical", e.g. "96*96".
            this.m_PreviewThumb.FormatName = img.HorizontalResolution.ToString() + "*" + img.VerticalResolution.ToString();
          }
        }
      }
      // sort pathnames
      this.PathNames.Sort();
      // content in TextBox
      this.TBFileName.Text = name;
    }


    /// <summary>
    /// Cancel eventhandler
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void CancelBtn_Click(object sender, EventArgs e)
    {
      this.DialogResult = DialogResult.Cancel;
      Close();
    }

    /// <summary>
    /// Save eventhandler
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void SaveBtn_Click(object sender, EventArgs e)
    {
      this.FileName = this.TBFileName.Text;
      if (this.AddExtension && this.FileName.Length > 0 && this.DefaultExt != null &&
        this.DefaultExt != "*.*" && this.FileName.IndexOf('.') < 0)
      {
        this.FileName += "." + this.DefaultExt.TrimStart('*', '.');
      }
      this.DialogResult = DialogResult.OK;
      Close();
    }
    /// <summary>
    /// Comobox Eventhandler
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void COBFileType_Click(object sender, EventArgs e)
    {

    }



    /// <summary>
    /// Event handler for moving in Controlbox
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void m_ComboTreeBox_SelectedNodeChanged(object sender, EventArgs e)
    {
      // The first tree selection after start-up only seeds the remembered node; the comparison
      // below then sees old and new roots as equal.
      if (NodeSelected == null)
      {
        NodeSelected = this.m_ComboTreeBox.SelectedNode;
      }
      // Hard coded option for "My Computer"
      if (this.m_ComboTreeBox.SelectedNode.Equals(NodeMyComputer))
      {
        SpecialTreeNodeData tag = (SpecialTreeNodeData)NodeMyComputer.Tag;
        Shell32.FolderItem fi = tag.Item;
        this.FillListView(null, fi);
        return;
      }
      else if (NodeSelected != null)
      {
        TreeNode tnOld = this.FindRootNode(NodeSelected);
        TreeNode tnNew = this.FindRootNode(m_ComboTreeBox.SelectedNode);
        // Moving within the same root keeps the tree but drops the children of the newly selected
        // node, since the list view is refilled for it and new child nodes are added as folders
        // are opened.
        if (tnOld.Equals(tnNew))
        {
          NodeSelected = this.m_ComboTreeBox.SelectedNode;
          NodeSelected.Nodes.Clear();
        }
        else
        {
          // do not collapse desktop
          if (tnOld != NodeDesktop)
          {
            tnOld.Nodes.Clear();
          }
          NodeSelected = this.m_ComboTreeBox.SelectedNode;
        }

        // A node tag holds either a shell item or only a full path; the list view is filled from
        // whichever is present.
        SpecialTreeNodeData tag = (SpecialTreeNodeData)NodeSelected.Tag;
        if (tag.Item != null)
        {
          this.FillListView(null, tag.Item);
        }
        else
        {
          this.FillListView(tag.FullPath, null);
        }
      }
      this.Invalidate();
    }

    /// <summary>
    /// find root node
    /// </summary>
    /// <param name="tn"></param>
    private TreeNode FindRootNode(TreeNode tn)
    {
      // get root node
      TreeNode activeFolder = tn;
      // Caps the upward walk at ten steps in total, shared by both loops below, so a node that
      // never reaches the desktop (or My Computer) stops after ten parents instead of looping; at
      // the cap the node returned is whatever ancestor was reached.
      int index = 10;
      while (activeFolder.Parent != null && activeFolder.Parent != this.NodeDesktop && index != 0)
      {
        activeFolder = activeFolder.Parent;
        index--;
      }
      // node is located in MyComputer 
      if (activeFolder == this.NodeMyComputer)
      {
        activeFolder = tn;
        while (activeFolder.Parent != this.NodeMyComputer && index != 0)
        {
          activeFolder = activeFolder.Parent;
          index--;
        }
      }
      return activeFolder;
    }

    /// <summary>
    /// Handler to change the Extension-Types for shown files
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void COBFileType_SelectedIndexChanged(object sender, EventArgs e)
    {

      // Changing the file type before any tree node is selected only changes the combo; the list
      // is filled on the next node selection.
      if (NodeSelected != null)
      {
        SpecialTreeNodeData tag = (SpecialTreeNodeData)NodeSelected.Tag;
        FillListView(tag.FullPath, tag.Item);
      }
    }
    /// <summary>
    /// Enable or disble preview
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void CheckPreview_Click(object sender, EventArgs e)
    {
      RALVONOCheckBox cb = (RALVONOCheckBox)sender;
      if (cb.Checked)
      {
        this.m_PreviewThumb.Visible = true;
      }
      else
      {
        m_PreviewThumb.Visible = false;
      }
    }

    /// <summary>
    /// Handler for shifting the root eventhandler
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void BtnFolderUp_Click(object sender, EventArgs e)
    {
      // root selected? the Parent node is not equal null!
      if (this.NodeSelected != null && this.NodeSelected.Parent != null)
      {
        this.NodeSelected = this.NodeSelected.Parent;
        // dont erase "desktop" childs
        if (!this.NodeSelected.Equals(this.NodeDesktop))
        {
          // Clears the children of the node being left, so going up collapses the branch just
          // viewed.
          this.m_ComboTreeBox.SelectedNode.Nodes.Clear();
        }
        this.m_ComboTreeBox.SelectedNode = NodeSelected;

        // set  a instance of SpecialTreeNodeData to get, if the item a Path, or Item is
        SpecialTreeNodeData sp = (SpecialTreeNodeData)NodeSelected.Tag;
        this.FillListView(this.NodeSelected.FullPath, sp.Item);
      }
    }

    /// <summary>
    /// clear the selected name in TextBox on key down
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void TBFileName_KeyDown(object sender, KeyEventArgs e)
    {
      // A key press while the box shows the selected name empties it first, so typed text replaces
      // rather than edits the selected name.
      if (this.TBFileName.Text == this.FileName)
      {
        this.TBFileName.Text = "";
      }
    }

    /// <summary>
    /// empty handler -> visual studio padding
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void TBFileName_TextChanged(object sender, EventArgs e)
    {
    }
    #endregion

  }
}

#pragma warning restore 1591
