#region System

using System;
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Management;
using System.Management.Instrumentation;
using System.Reflection;
using System.Resources;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;

#endregion

using VelmeTro.Framework.Diagnostics;
using VelmeTro.General;
using VelmeTro.GUI;
using VelmeTro.SubControls;

namespace VelmeTro.Framework
{
	public class FolderViewControl : UserControl
	{
		#region Variables
		
		private bool includeSubDirs;
		
		// Define tracing switch to use in Routine Tracing

		private TraceSwitch _traceSwitcher = new TraceSwitch("FolderViewControl",
			"The Alrinor 'FolderViewControl' Tracer");

		
		// Define event raising for updating the treeview

		private UpdateTreeEventHandler updateTreeViewHandler;
		
		// Define event raising for handling change in selected node

		private EventHandler selectedFolderChangedHandler;
		
		// Define event raising for handling double click on the tree view

		private FolderViewEventHandler doubleClickHandler;
		
		#endregion

		#region Constructor

		/// <summary>
		/// Class constructor
		/// </summary>
		public FolderViewControl()
		{
			IxleNor.Enter(_traceSwitcher.TraceVerbose, "FolderViewControl.FolderViewControl()");
			
			IxleNor.Trace(_traceSwitcher.TraceVerbose, "$Header: /RALVONO/Libraries/FolderViewControl/FolderViewControl.cs 25    17/03/05 10:23 devuser $");
			
			// This must run first, since it creates folderView, contextMenu1 and the menu items
			// used below.
			InitializeComponent();

			// Set the context menu of the tree view

			folderView.RALVONOContextMenu = contextMenu1;
			
			// This overrides the Dock value that InitializeComponent loads from resources.
			folderView.Dock = DockStyle.Fill;

			// Subscribe all events associated with the tree view

			SubscribeTreeEvents();

			folderView.Region = Region;
			folderView.Show();

			// This is separate from the local resource manager in InitializeComponent. It supplies
			// the root names, the placeholder text and the error prefix.
			this.resources = new ResourceManager(
				"VelmeTro.Framework.Resources.FolderViewControlResources",
				Assembly.GetExecutingAssembly());
			
			// Several handlers spot the two virtual roots by comparing node.Text with these
			// strings, so they must equal the text given to those nodes in
			// CreateFolderTreeBackground.
			DeskTop = resources.GetString("DeskTop");
			MyComputer = resources.GetString("MyComputer");

			IxleNor.Leave(_traceSwitcher.TraceVerbose, "FolderViewControl.FolderViewControl()");
		}

		#endregion

		#region Properties

		/// <summary>
		/// The full folder path of the currently selected folder in the treeview.
		/// </summary>
		public string SelectedFolder
		{
			// When nothing is selected, or while the tree is still being built, this returns the
			// pending expand target, which may be null. Paths taken from a node tag end with a
			// separator.
			get
			{
				string folderPath = null;
				
				if (folderView.SelectedNode != null)
				{
					folderPath	= folderView.SelectedNode.Tag as string;
				}
				else if ((expandToFolder != null) || (treeViewInitialised == false))
				{
					folderPath = expandToFolder;
				}
				
				return folderPath;
			}
		}

		/// <summary>
		/// Indicates if to provide the generated image list with subdirectories
		/// </summary>
		[DefaultValue(false)]
		public bool IncludeSubDirs
		{
			get
			{
				return includeSubDirs;
			}
			set
			{
				includeSubDirs = value;
				// This keeps the menu check mark in step with the flag; the click handler does the
				// reverse.
				menuItem_IncludeSubDirs.Checked  = value;
			}
		}

		#endregion

		#region Methods
 
		/// <summary>
		/// The indexs of the individual bitmaps in the imagelist imageList1.
		/// </summary>
		private const int CDDriveIconIndex = 0;
		/// <summary>
		/// These are positions in the image strip loaded into imageList1 and must follow its order.
		/// AfterExpand appends more images after these at run time.
		/// </summary>
		const int ClosedFolderIconIndex = 1;
		private const int ComputerIconIndex = 2;
		private const int DesktopIconIndex  = 3;
		const int DriveIconIndex = 4;
		private const int NetworkDriveIconIndex = 5;
		private const int MyDocumentsIconIndex = 6;
		private const int OpenFolderIconIndex = 11;
		private const int RemovableDriveIconIndex = 12;

		/// <summary>
		/// ManagementObject DriveType properties
		/// </summary>
		private const int Removable = 2;
		/// <summary>
		/// Values of Win32_LogicalDisk.DriveType, compared in CreateFolderTreeBackground.
		/// </summary>
		private const int LocalDisk = 3;
		private const int Network = 4;
		private const int CD = 5;

		/// <summary>
		/// SHGetFileInfo flags used to retrieve the small icon of a folder
		/// </summary>
		private const uint SHGFI_ICON = 0x100;
		private const uint SHGFI_SMALLICON = 0x1;

		/// <summary>
		/// This is the threshold of characters above which we will need to display/have the tool tip.
		/// </summary>
		private const int thresholdForToolTipDisplay = 24;

		/// <summary>
		/// Display names of the Desktop and My Computer nodes.
		/// </summary>
		private readonly string DeskTop;
		private readonly string MyComputer;

		/// <summary>
		/// Component designer generated code
		/// </summary>
		private System.ComponentModel.IContainer components;

		private RALVONOContextMenu contextMenu1;

		/// <summary>
		/// The thread that builds the folder tree in the background
		/// </summary>
		private Thread createTreeThread;

		/// <summary>
		/// The path of the expand to folder
		/// </summary>
		private string expandToFolder;

		/// <summary>
		/// The main tree view 
		/// </summary>
		private RALVONOTreeView folderView;

		/// <summary>
		/// An image list associated with the tree nodes
		/// </summary>
		private ImageList imageList1;

		private ToolTip m_ToolTip;

		/// <summary>
		/// The lib' UI menu items
		/// </summary>
		private MenuCommand menuItem_CreateNew;
		private MenuCommand menuItem_IncludeSubDirs;
		private MenuCommand menuItem_Refresh;
		private MenuCommand menuItem_Rename;

		private readonly ResourceManager resources;

		/// <summary>
		/// Set by the background thread once the node tree is built, and cleared before a root
		/// refresh. While false, InitialiseFolderTree may start a build and ExpandTofolder only
		/// stores its target.
		/// </summary>
		private bool treeViewInitialised;

		/// <summary>
		/// A delegate for UpdateTreeEventHandler event
		/// </summary>
		private delegate void UpdateTreeEventHandler(object sender, UpdateTreeEventArgs e);

		/// <summary>
		/// A delegate for the UI thread change events
		/// </summary>
		public delegate void FolderViewEventHandler(object sender, FolderViewEventArgs e);

		/// <summary>
		/// Updates the treeview
		/// </summary>
		/// <param name="sender">The FolderViewControl object that event originates in e.g. this 
		/// FolderViewControl</param>
		/// <param name="e">The UpdateTreeEventArgs object that event originates with</param>
		private void FolderViewControl_UpdateTreeView(object sender, UpdateTreeEventArgs e)
		{
			// Runs on the UI thread through BeginInvoke. Clearing first removes the placeholder
			// node. The pending target is then applied again, because ExpandTofolder calls made
			// during the build only stored the path. Finally the tree that InitialiseFolderTree
			// disabled is enabled again.
			folderView.Nodes.Clear();
			if (e.Parent != null)
			{
				UpdateTree(e.Parent, e.Child, e.Add);
			}
			else
			{
				UpdateTree(e.Child, e.Add);
			}
			ExpandTofolder(expandToFolder);
			folderView.Enabled = true;
		}

		/// <summary>
		/// Add or removes nodes to the treeview that corresponds to the physical folder structure.
		/// </summary>
		/// <param name="node">Indicates the node to be added or removed</param>
		/// <param name="add">Indicates weither to add the node or remove the node</param>
		private void UpdateTree(TreeNode node, bool add)
		{
			try 
			{
				DirectoryInfo di = new DirectoryInfo(node.Tag as string);
				// When the tree is empty, the node becomes the root whatever its path. Otherwise
				// it goes under the node whose tag equals its parent directory path, and is
				// dropped if no such node exists. Errors, including a null tag, are ignored.
				if (folderView.Nodes.Count == 0)
				{
					folderView.Nodes.Add(node);
				}
				else if (di.Parent != null)	
				{
					TreeNode parent = FindNodeWithTag(di.Parent.FullName);
					if (parent != null)
					{
						if (add)
						{
							parent.Nodes.Add(node);
						}
						else
						{
							parent.Nodes.Remove(node);
						}
					}
				}
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Add or removes nodes to the treeview that corresponds to the physical folder strcuture.
		/// </summary>
		/// <param name="parent"> The parent node</param>
		/// <param name="child"> The child node to add or remove</param>
		/// <param name="add">Indicates weither to add the node or remove the node</param>
		private void UpdateTree(TreeNode parent , TreeNode child, bool add)
		{
			try
			{
				// A null parent does nothing, and errors from the collection are ignored.
				if (parent != null)
				{
					if (add)
					{
						parent.Nodes.Add(child);
					}
					else
					{
						parent.Nodes.Remove(child);
					}
				}
			}
			catch
			{
			}
		}
		
		/// <summary>
		/// The only subscriber is FolderViewControl_UpdateTreeView. It is added in
		/// InitialiseFolderTree and removed before a root refresh, so repeated builds invoke it
		/// once.
		/// </summary>
		private event UpdateTreeEventHandler UpdateTreeView
		{
			add
			{
				this.updateTreeViewHandler += value;
			}
			remove
			{
				this.updateTreeViewHandler -= value;
			}
		}

		/// <summary>
		/// Initialise and build the folder tree
		/// </summary>
		private void CreateFolderTreeBackground()
		{
			// Runs on createTreeThread, so it builds a detached TreeNode hierarchy and never
			// touches folderView. The finished Desktop root is handed to the UI thread in one
			// piece at the end. If anything throws, the tree keeps only the placeholder node but
			// is enabled again.
			try
			{
				string DeskTopPath = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);

				//If the parent is DeskTop, add the myComputer

				TreeNode deskTopNode = new TreeNode(DeskTop, DesktopIconIndex, DesktopIconIndex);
				SetNodeTag(deskTopNode,DeskTopPath);

				//Add My documents Node
				FileInfo fin = new FileInfo(
					GetSpecialFolderLocation.SpecialFolderLocation(
					GetSpecialFolderLocation.FolderID.MyDocuments));

				TreeNode myDocumentNode = new TreeNode(fin.Name, MyDocumentsIconIndex, MyDocumentsIconIndex);
				SetNodeTag(myDocumentNode, fin.FullName);

				// Loads one level of children so the node shows an expand button.
				GetSubDirectoryNodes(myDocumentNode, fin.FullName, false);

				deskTopNode.Nodes.Add(myDocumentNode);

				//Add the myComputerNode node
				
				string myComputerPath = Environment.GetFolderPath(Environment.SpecialFolder.MyComputer);

				// The order of these Adds is relied on: FindNodeFromPath reaches My Documents as
				// Nodes[0].Nodes[0] and My Computer as Nodes[0].Nodes[1]. The Desktop's own
				// subfolders are loaded last, after both.
				TreeNode myComputerNode = new TreeNode(MyComputer, ComputerIconIndex, ComputerIconIndex);
				SetNodeTag(myComputerNode,myComputerPath);

				deskTopNode.Nodes.Add(myComputerNode);

				//Grab the drive information
				ManagementObjectCollection moc = GetDrives();

				//Itterate through the collection and add the drives to the tree


				foreach (ManagementObject so in moc)
				{
                    String displayName = null;		// the text name for the node
                    
                    int driveType = int.Parse(so["DriveType"].ToString());
					int iImageIconIndex;
					int iSelectedImageIconIndex;

					switch (driveType)
					{
						case Removable:
							iImageIconIndex = RemovableDriveIconIndex;
							iSelectedImageIconIndex = RemovableDriveIconIndex;
							displayName = so["Description"].ToString();
							break;
						case LocalDisk:
							iImageIconIndex = DriveIconIndex;
							iSelectedImageIconIndex = DriveIconIndex;
							try
							{
								// When VolumeName is null, ToString throws and Description is used
								// instead.
								displayName = so["VolumeName"].ToString();
							}
							catch
							{
								displayName = so["Description"].ToString();
							}
							break;
						case CD:
							iImageIconIndex = CDDriveIconIndex;
							iSelectedImageIconIndex = CDDriveIconIndex;
							try
							{
								displayName = so["VolumeName"].ToString();
							}
							catch
							{
								displayName = so["Description"].ToString();
							}
							break;
						case Network:
							iImageIconIndex = NetworkDriveIconIndex;
							iSelectedImageIconIndex = NetworkDriveIconIndex;
							// Example: ProviderName "\\server\share" splits at its last backslash
							// into "share on '\\server'", and the drive letter is appended below.
							// With no ProviderName the name stays null and the node shows only "
							// (Z:)"-style text.
							if (so["ProviderName"] != null)
							{
								string remotepath = so["ProviderName"].ToString();
								int idx = remotepath.LastIndexOf("\\");
								displayName = remotepath.Substring(idx + 1, remotepath.Length  - idx - 1);
								displayName += @" on '";
								displayName += remotepath.Substring(0, idx);
								displayName += @"'";
							}
							break;
						default:
							iImageIconIndex = ClosedFolderIconIndex ;
							iSelectedImageIconIndex = OpenFolderIconIndex;
							displayName = so["Description"].ToString();
							break;
					}

					// An unlabelled volume has an empty VolumeName, so it also falls back to
					// Description.
					if (displayName == "")
					{
						displayName = so["Description"].ToString();
					}

					// Name is the drive letter such as "C:". SetNodeTag turns it into "C:\", the
					// same form as DriveInfo.Name.
					string path = so["Name"].ToString();
					displayName += (" ("+path+")");

					TreeNode childNode = new TreeNode(displayName, iImageIconIndex , iSelectedImageIconIndex);
					myComputerNode.Nodes.Add(childNode);
					SetNodeTag(childNode,path);

					GetSubDirectoryNodes(childNode, (string)childNode.Tag, false);
				}

				GetSubDirectoryNodes(deskTopNode, DeskTopPath, false);

				// This is set before the hand-off, so the ExpandTofolder call in the UI handler
				// proceeds instead of only storing the path.
				treeViewInitialised = true;

				object[] pList = new object[] {this, new UpdateTreeEventArgs(null,deskTopNode,true)};
				// BeginInvoke needs the window handle. InitialiseFolderTree starts this thread
				// only once IsHandleCreated is true.
				BeginInvoke(updateTreeViewHandler, pList);

			}
			catch (Exception exception)
			{
				IxleNor.Trace(_traceSwitcher.TraceError,
					"Error in CreateFolderTreeBackground.\nMessage {0}\nSource {1}\nStack Trace {2}",
					exception.Message, exception.Source, exception.StackTrace);
				// Without a handle BeginInvoke would throw, so in that case the tree stays
				// disabled.
				if (IsHandleCreated)
				{
					BeginInvoke((MethodInvoker)delegate { folderView.Enabled = true; });
				}
			}
		}

		/// <summary>
		/// If the path does not end with a backslash we append the tree node path information
		/// so we are consistent throughout the treeview.
		/// </summary>
		private static void SetNodeTag(TreeNode node, string path)
		{
			// Every tag ends with the separator, e.g. "C:\Data" becomes "C:\Data\". Tag lookups,
			// the StartsWith prefix tests, SyncNodeWithFileSystem and the drive match in
			// IsNodeADrive all depend on this form.
			if (!path.EndsWith(Path.DirectorySeparatorChar.ToString()))
			{
				path = path + Path.DirectorySeparatorChar;
			}
			node.Tag = path;
		}

		/// <summary>
		/// Recursive call which populates the treenode parentNode with its child node
		/// if it does exist and the name of the subdirectory when creating the new child
		/// node is not in the parentNode.Nodes collection    
		/// </summary>
		private void GetSubDirectoryNodes(TreeNode parentNode, string fullName, bool getChildNodes)
		{
			IxleNor.Enter(_traceSwitcher.TraceVerbose,
				"GetSubDirectoryNodes( parentNode {0}, fullName {1}, getChildNodes{2})",
				parentNode.ToString(), fullName, getChildNodes.ToString());

			try 
			{
				if (Directory.Exists(fullName))
				{
					DirectoryInfo parentDir = new DirectoryInfo(fullName);
					if (parentDir.Exists)
					{
						DirectoryInfo[] subdirs = parentDir.GetDirectories();
						for(int i = 0 ; i < subdirs.Length ; i++)
						{
							DirectoryInfo subdir = subdirs[i];
							if ((subdir.Attributes & (FileAttributes.System| FileAttributes.Hidden)) == 0)  	//Add only those that are not hidden or system files
							{
								TreeNode node = new TreeNode(subdir.Name, ClosedFolderIconIndex, OpenFolderIconIndex);
								node.Collapse();
								if (!parentNode.Nodes.Contains(node))
								{
									parentNode.Nodes.Add(node);
								}
								SetNodeTag(node, subdir.FullName);
							}
						}
					}
				}
			}
			catch (Exception exception)
			{
				IxleNor.Trace(_traceSwitcher.TraceVerbose,
					"Error in GetSubDirectoryNodes.\nMessage {0}\nSource {1}\nStack Trace {2}",
					exception.Message, exception.Source, exception.StackTrace);
			}

			IxleNor.Leave(_traceSwitcher.TraceVerbose,
				"GetSubDirectoryNodes( parentNode {0}, fullName {1}, getChildNodes{2})",
				parentNode.ToString(), fullName, getChildNodes.ToString());
		}

		/// <summary>
		/// Handles the After_Expand method of the TreeView. 
		/// Assigns the Image of the folder to that of the Open folder when expaneded.
		/// </summary>
		private void folderView_AfterExpand(object sender, TreeViewEventArgs e)
		{
			IxleNor.Enter(_traceSwitcher.TraceVerbose,
				"folderView_AfterExpand( sender {0}, e {1})",
				sender.ToString(), e.ToString());

			try
			{
				// Only the selected node gets the shell icon. A new image is appended to
				// imageList1 on each such expand, and that last index becomes the node's selected
				// image. If the icon cannot be obtained, the open-folder icon is used.
				if (e.Node.IsSelected)
				{
					if ((e.Node.Text != DeskTop))
					{
						int closedImageIndex;
						try
						{
							SHFILEINFO fileInfo = new SHFILEINFO();
							string sPath = e.Node.Tag as string;
						
							Win32.SHGetFileInfo(sPath, 0, ref fileInfo, (uint)Marshal.SizeOf(fileInfo), SHGFI_ICON | SHGFI_SMALLICON);

							using (Icon oIcon = Icon.FromHandle(fileInfo.hIcon))
							{
								imageList1.Images.Add(oIcon);
							}
							closedImageIndex = imageList1.Images.Count - 1;
						}
						catch
						{
							closedImageIndex = OpenFolderIconIndex;
						}
						if (e.Node.Text != DeskTop && e.Node.Text != MyComputer)
						{
							e.Node.SelectedImageIndex = closedImageIndex;
						}
					}

				}
			}
			catch (Exception exception)
			{
				IxleNor.Trace(_traceSwitcher.TraceError,
					"Error in folderView_AfterExpand.\nMessage {0}\nSource {1}\nStack Trace {2}",
					exception.Message, exception.Source, exception.StackTrace);
			}

			IxleNor.Leave(_traceSwitcher.TraceVerbose,
				"folderView_AfterExpand( sender {0}, e {1})",
				sender.ToString(), e.ToString());
		}

		/// <summary>
		/// Handles the folderView_BeforeExpand event of the TreeView. 
		/// </summary>
		private void folderView_BeforeExpand(object sender, TreeViewCancelEventArgs e)
		{
			IxleNor.Enter(_traceSwitcher.TraceVerbose,
				"folderView_BeforeExpand( sender {0}, e {1})",
				sender.ToString(), e.ToString());
			try
			{
				// The children of Desktop and My Computer were loaded during the build. For every
				// other node, each child gets its first level loaded so it shows an expand button,
				// or is reconciled with the disk if it already has children.
				if (e.Node.Text != DeskTop && e.Node.Text != MyComputer)
				{
					foreach (TreeNode node in e.Node.Nodes)
					{
						if (node.Nodes.Count == 0)
						{
							GetSubDirectoryNodes(node, (string)node.Tag, true);
						}
						else
						{
							SyncNodeWithFileSystem(node);
						}
					}
				}
			}
			catch (Exception exception)
			{
				IxleNor.Trace(_traceSwitcher.TraceError,
					"Error in folderView_BeforeExpand.\nMessage {0}\nSource {1}\nStack Trace {2}",
					exception.Message, exception.Source, exception.StackTrace);
			}
			IxleNor.Leave(_traceSwitcher.TraceVerbose,
				"folderView_BeforeExpand( sender {0}, e {1})",
				sender.ToString(), e.ToString());
		}

		/// <summary>
		/// Event handler for selected folder changed
		/// </summary>
		public event EventHandler SelectedfolderChanged
		{
			add 
			{
				this.selectedFolderChangedHandler += value;
			}
			remove
			{
				this.selectedFolderChangedHandler -= value;
			}
		}

		/// <summary>
		/// Handles the folderView_AfterSelect method of the TreeView. 
		/// </summary>
		private void folderView_AfterSelect(object sender, TreeViewEventArgs e)
		{
			IxleNor.Enter(_traceSwitcher.TraceVerbose,
				"folderView_AfterSelect( sender {0}, e {1})",
				sender.ToString(), e.ToString());
			
			// The tree view's sender and arguments are forwarded, so subscribers receive the tree
			// view rather than this control.
			if (selectedFolderChangedHandler != null)
			{
				selectedFolderChangedHandler(sender, e);
			}

			IxleNor.Leave(_traceSwitcher.TraceVerbose,
				"folderView_AfterSelect( sender {0}, e {1})",
				sender.ToString(), e.ToString());
		}

		/// <summary>
		/// Responds to the double click event on the folder viewer.
		/// </summary>
		private void folderView_DoubleClick(object sender, System.EventArgs e)
		{
			IxleNor.Enter(_traceSwitcher.TraceVerbose,
				"folderView_DoubleClick( sender {0}, e {1})",
				sender.ToString(), e.ToString());

			// Handlers always receive an empty list.
			ArrayList arySelFiles = new ArrayList();

			OnDoubleClick(new FolderViewEventArgs(arySelFiles));

			IxleNor.Leave(_traceSwitcher.TraceVerbose,
				"folderView_DoubleClick( sender {0}, e {1})",
				sender.ToString(), e.ToString());
		}

		/// <summary>
		/// A delegate for the UI thread change events
		/// </summary>
		public event FolderViewEventHandler DoubleClick 
		{
			add
			{
				this.doubleClickHandler += value;
			}
			remove
			{
				this.doubleClickHandler -= value;
			}
		}

		/// <summary>
		/// Handles the on double click event of the FolderViewControl
		/// </summary>
		protected void OnDoubleClick (FolderViewEventArgs e)
		{
			if (doubleClickHandler != null)
			{
				doubleClickHandler(this, e);
			}
		}

		/// <summary>
		///  Display the tooltip when mouse breezes over truncated folder names
		/// </summary>
		private void folderView_MouseMove (object sender, MouseEventArgs e)
		{
			TreeNode currentNode = folderView.GetNodeAt(e.X,e.Y);
			if (currentNode != null)
			{
				string currentToolTip = m_ToolTip.GetToolTip(folderView);
				if (currentToolTip != currentNode.Text)
				{
					string newTip = (currentNode.Text.Length > thresholdForToolTipDisplay) ?
						currentNode.Text : null;

					m_ToolTip.SetToolTip(folderView, newTip);
				}
			}
			else
			{
				m_ToolTip.SetToolTip(folderView, null);
			}
		}

		/// <summary>
		/// Handles the View Context menu custom commands 'Refresh' executed in the
		/// folder view treeview to re-populate the treenode child branches.
		/// </summary>
		private void menuItem_Refresh_Click(object sender, EventArgs e)
		{
			// A null sender skips the refresh.
			if (sender != null)
			{
				IxleNor.Enter(_traceSwitcher.TraceVerbose,
					"menuItem_Refresh_Click(sender {0}, e {1})",
					sender.ToString(), e.ToString());
				
				RefreshNodeAfterSelect(folderView.SelectedNode);

				IxleNor.Leave(_traceSwitcher.TraceVerbose,
					"menuItem_Refresh_Click(sender {0}, e {1})",
					sender.ToString(), e.ToString());
			}
		}

		/// <summary>
		/// Refresh's the specified node and its child nodes.
		/// </summary>
		private void RefreshNodeAfterSelect(TreeNode node)
		{
			if (node != null)
			{
				// Refreshing a virtual root rebuilds the whole tree on the background thread. The
				// handler is detached first because InitialiseFolderTree attaches it again. Any
				// other node just has its children reloaded, one level deep.
				if ((node.Text == DeskTop) || (node.Text == MyComputer))
				{
					updateTreeViewHandler -= new UpdateTreeEventHandler(FolderViewControl_UpdateTreeView);
					treeViewInitialised = false;
					InitialiseFolderTree();
				}
				else
				{
					node.Nodes.Clear();
					string fullPathForChildren = node.Tag as string;
					GetSubDirectoryNodes(node, fullPathForChildren, true);
				}
			}
		}

		/// <summary>
		/// Refresh's the specified node and its child nodes.
		/// </summary>
		private void RefreshNode(TreeNode node)
		{
			// Called while walking toward a path, so each node on the way reflects the disk before
			// it is searched.
			if ((node.Text != DeskTop) && (node.Text != MyComputer))
			{
				if (node.Nodes.Count == 0)
				{
					GetSubDirectoryNodes(node, (string)node.Tag, true);
				}
				SyncNodeWithFileSystem(node);
			}
		}

		/// <summary>
		/// Synchronize the child nodes of the node to reflect the current file system.
		/// Nodes corresponding to folders which no loner exist are deleted. Nodes
		/// corresponding to new folders are added.
		/// </summary>
		/// <param name="root">Node whose children we are synchronizing.</param>
		private void SyncNodeWithFileSystem(TreeNode root)
		{
			// Throws if the folder no longer exists or cannot be read.
			string folder = (string)root.Tag;

			StringCollection dirs = new StringCollection();
			dirs.AddRange(Directory.GetDirectories(folder));

			// Add the directory separator character to all directories
			// so we standardise the way we are returning the information
			// as str.Count return directories with and without <dir>\ for 
			// child directories.
			for (int i = 0; i < dirs.Count; i++)
			{
				// Directory.GetDirectories returns paths without a trailing separator. Appending
				// one makes them comparable to node tags.
				dirs[i] = dirs[i] + Path.DirectorySeparatorChar;
			}

			// build a list of TreeNodes to remove in a seperate pass.  It is not
			// safe to remove nodes from the TreeNodeCollection at the same time
			// we are iterating through it.
			ArrayList removeList = new ArrayList();
			foreach (TreeNode node in root.Nodes)
			{
				string key = (string)node.Tag;
				// The comparison is exact and case-sensitive, so a tag differing only in case
				// counts as removed and its folder is added again.
				if (dirs.Contains(key))
				{
					dirs.Remove(key);
				}
				else 
				{
					//we found a TreeNode whose key did not appear in the file system.
					removeList.Add(node);
				}
			}
			foreach (TreeNode node in removeList)
			{
				root.Nodes.Remove(node);
			}

			//
			// the strings remaining in 'dirs' are the names of newly discovered
			// directories.  Add these to the TreeView.
			//
			foreach (string name in dirs)
			{
				// Example: "C:\Data\New\" is trimmed to "C:\Data\New", giving the node text "New".
				string nodename = name.TrimEnd(Path.DirectorySeparatorChar);
				int iChar = nodename.LastIndexOf(Path.DirectorySeparatorChar) + 1;
				if (iChar > 0)
				{
					nodename = nodename.Substring(iChar, nodename.Length - iChar);
				}
				int iNode = root.Nodes.Add(new TreeNode(nodename, ClosedFolderIconIndex, OpenFolderIconIndex));
				SetNodeTag(root.Nodes[iNode], name);
				GetSubDirectoryNodes(root.Nodes[iNode], name, false);
			}
			// The folder ends with a separator, so "C:\Data\" matches a target of "C:\Data\X" but
			// not "C:\Database".
			if (expandToFolder != null && expandToFolder.StartsWith(folder))
			{
				root.Expand();
			}
		}

		/// <summary>
		/// Creates a new folder in the selected folders context.
		/// </summary>
		private void menuItem_CreateNew_Click(object sender, EventArgs e)
		{
			TreeNode selectedNode = folderView.SelectedNode;
			if (selectedNode == null)
			{
				return;
			}
			string parentPath = selectedNode.Tag as string;
			string folderNamePath = parentPath;
			if (folderNamePath != null && !folderNamePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
			{
				folderNamePath = folderNamePath + Path.DirectorySeparatorChar;
			}

			// Proposes "New Folder", or "New Folder N" where N is one more than the number of
			// existing folders matching "New Folder*". With "New Folder" and "New Folder 2"
			// present, N is 3.
			string folderName = "New Folder";

			if (parentPath != null)
			{
				DirectoryInfo selectedFolder = new DirectoryInfo(parentPath);
				Exception exception = null;
				try
				{
					DirectoryInfo[] folders = selectedFolder.GetDirectories("New Folder*");
					if (folders.Length > 0)
					{
						int count = folders.Length + 1;
						folderName = "New Folder" + " " + count;
					}

					NewFolderNameForm dlg = new NewFolderNameForm();
					dlg.FolderName = folderName;
					DialogResult result = dlg.ShowDialog(ParentForm);
					if (result == DialogResult.OK)
					{
						folderName = dlg.FolderName;
						folderNamePath = folderNamePath + folderName;
						Directory.CreateDirectory(folderNamePath);
						menuItem_Refresh_Click(sender, e);
					}
				} 
				catch(PathTooLongException pathException)
				{
					exception = pathException;
				}
				catch(IOException ioException)
				{
					exception = ioException;
				}
				catch(UnauthorizedAccessException noAccessException)
				{
					exception = noAccessException;
				}
				catch(ArgumentException argumentException)
				{
					exception = argumentException;
				}
				// Only the four caught exception kinds reach the user here; any other kind
				// propagates.
				if (exception != null)
				{
					string message = String.Format("{0}{1}{2}", resources.GetString("ioExceptionMsg"), Environment.NewLine, exception.Message);
					RALVONOMessageBox.Show(this.ParentForm, message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
		}
			
		/// <summary>
		/// Return a ManagementObjectCollection of all the drives
		/// </summary>

		protected ManagementObjectCollection GetDrives()
		{
			IxleNor.Enter(_traceSwitcher.TraceVerbose,	"ManagementObjectCollection GetDrives()");
			
			//Search out all the logical drives installed on the machine
			ManagementObjectSearcher moc = new ManagementObjectSearcher("SELECT * From Win32_LogicalDisk ");
			ManagementObjectCollection retval = moc.Get();

			IxleNor.Leave(_traceSwitcher.TraceVerbose,	"ManagementObjectCollection GetDrives()");
			return retval;
		}

		/// <summary>
		/// Enables or disables including the creation of a virtual folder containing all subdirectories.
		/// </summary>
		private void menuItem_IncludeSubDirs_Click(object sender, EventArgs e)
		{
			IxleNor.Enter(_traceSwitcher.TraceVerbose,
				"menuItem_IncludeSubDirs_Click(sender {0}, e {1})",
				sender.ToString(), e.ToString());
			
			menuItem_IncludeSubDirs.Checked = !menuItem_IncludeSubDirs.Checked;
			includeSubDirs = menuItem_IncludeSubDirs.Checked;

			IxleNor.Leave(_traceSwitcher.TraceVerbose,
				"menuItem_IncludeSubDirs_Click(sender {0}, e {1})",
				sender.ToString(), e.ToString());
		}

		/// <summary>
		/// Renames the currently selected folder.
		/// </summary>
		private void menuItem_Rename_Click(object sender, EventArgs e)
		{
			TreeNode selectedNode = folderView.SelectedNode;
			// IsNodeADrive also returns true for the virtual roots and untagged nodes, so none of
			// them can be renamed.
			if (selectedNode == null || IsNodeADrive (selectedNode) == true)
			{
				// If the selected node is a drive then it can not be renamed so return 
				// before doing a rename and freeing up the selection.

				return;
			}
			string folderName = selectedNode.Text;
			using (NewFolderNameForm dlg = new NewFolderNameForm())
			{
				dlg.FolderName = folderName;
				DialogResult result = dlg.ShowDialog(ParentForm);
				if (result == DialogResult.OK)
				{
					folderName = dlg.FolderName;
				}
			}

			// A cancelled dialog leaves the name unchanged, which this check treats as nothing to
			// do.
			if (string.IsNullOrEmpty(selectedNode.Text) || folderName == selectedNode.Text)
			{
				return;
			}

			string selectedPath = selectedNode.Tag as string;
			string parentPath = selectedNode.Parent.Tag as string;
			if (parentPath != null && !parentPath.EndsWith(Path.DirectorySeparatorChar.ToString()))
			{
				parentPath = parentPath + Path.DirectorySeparatorChar;
			}
			// Example: parent "C:\Data" and name "Old" give "C:\Data\Old\".
			parentPath = parentPath + folderName + Path.DirectorySeparatorChar;

			try 
			{
				if (selectedPath != null)
				{
					Directory.Move(selectedPath, parentPath);
				}
				// The parent is selected and refreshed so the renamed folder reappears, then it is
				// selected again by its new name.
				folderView.SelectedNode = selectedNode.Parent;
				menuItem_Refresh_Click(sender, e);
				if (folderView.SelectedNode == null)
				{
					return;
				}
				int count =folderView.SelectedNode.Nodes.Count;
				for (int i = 0; i < count; i++)
				{
					TreeNode node = folderView.SelectedNode.Nodes[i];
					if (node.Text == folderName)
					{
						folderView.SelectedNode = node;
						break;
					}
				}
			}
			catch(ArgumentNullException nullException)
			{
				IxleNor.Trace(_traceSwitcher.TraceError,
					"Rename Exception.\nMessage: {0}\nSource: {1}\nStack Trace : {2}",
					nullException.Message, nullException.Source, nullException.StackTrace);
			}
			catch(PathTooLongException tooLongException)
			{
				IxleNor.Trace(_traceSwitcher.TraceError,
					"Rename Exception.\nMessage: {0}\nSource: {1}\nStack Trace : {2}",
					tooLongException.Message, tooLongException.Source, tooLongException.StackTrace);
			}
			catch(DirectoryNotFoundException notFoundException)
			{
				IxleNor.Trace(_traceSwitcher.TraceError,
					"Rename Exception.\nMessage: {0}\nSource: {1}\nStack Trace : {2}",
					notFoundException.Message, notFoundException.Source, notFoundException.StackTrace);
			}
			catch(IOException ioException)
			{
				IxleNor.Trace(_traceSwitcher.TraceError,
					"Rename Exception.\nMessage: {0}\nSource: {1}\nStack Trace : {2}",
					ioException.Message, ioException.Source, ioException.StackTrace);
			}
			catch(UnauthorizedAccessException noAccessException)
			{
				IxleNor.Trace(_traceSwitcher.TraceError,
					"Rename Exception.\nMessage: {0}\nSource: {1}\nStack Trace : {2}",
					noAccessException.Message, noAccessException.Source, noAccessException.StackTrace);
			}
			catch(ArgumentException argumentException)
			{
				IxleNor.Trace(_traceSwitcher.TraceError,
					"Rename Exception.\nMessage: {0}\nSource: {1}\nStack Trace : {2}",
					argumentException.Message, argumentException.Source, argumentException.StackTrace);
			}
		}

		/// <summary>
		/// Determins if the node corresponds to a drive.
		/// </summary>
		private bool IsNodeADrive (TreeNode node)
		{
			// Also true for a null node, the virtual roots and untagged nodes. The drive match is
			// case-insensitive and relies on tags ending in a separator, as DriveInfo.Name does.
			if (node==null || node.Text == DeskTop || node.Text == MyComputer)
			{
				return true;
			}
			
			string path = node.Tag as string;

			if (string.IsNullOrEmpty(path))
			{
				return true;
			}

			DriveInfo[] drives = DriveInfo.GetDrives();
			foreach (DriveInfo drive in drives)
			{
				if (drive.Name.Equals(path, StringComparison.InvariantCultureIgnoreCase))
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Subscribe all events associated with the tree view
		/// </summary>
		private void SubscribeTreeEvents()
		{
			folderView.BeforeExpand += new TreeViewCancelEventHandler(folderView_BeforeExpand);
			folderView.AfterExpand += new TreeViewEventHandler(folderView_AfterExpand);
			folderView.DoubleClick += new EventHandler(folderView_DoubleClick);
			folderView.AfterSelect += new TreeViewEventHandler(folderView_AfterSelect);
			folderView.MouseMove+=new MouseEventHandler(folderView_MouseMove);
		}

		private void InitTreeThread()
		{
			// A background thread, so an unfinished build does not keep the process alive.
			createTreeThread = new Thread(new ThreadStart(CreateFolderTreeBackground));
			createTreeThread.IsBackground = true;
			createTreeThread.Name = "Create Directory Tree Thread";
		}

		/// <summary>
		/// Initialise and build the folder tree
		/// </summary>
		public void InitialiseFolderTree()
		{
			IxleNor.Enter(_traceSwitcher.TraceVerbose, "InitialiseFolderTree");
			// A build starts only when a handle exists and the tree is not yet built. A build that
			// is still running is not started again.
			if (this.IsHandleCreated && !treeViewInitialised)
			{
				if (createTreeThread == null || !createTreeThread.IsAlive)
				{
					updateTreeViewHandler += new UpdateTreeEventHandler(FolderViewControl_UpdateTreeView);
					folderView.Nodes.Clear();
					folderView.Nodes.Add(resources.GetString("folderView.Nodes"));
					InitTreeThread();
					// The tree stays disabled until the built tree arrives or the build fails.
					folderView.Enabled = false;

					if (createTreeThread != null)
					{
						createTreeThread.Start();
					}
				}
			}
			IxleNor.Leave(_traceSwitcher.TraceVerbose, "InitialiseFolderTree");
		}

		public void Show()
		{
			if ((folderView != null) && (!folderView.Visible))
			{
				folderView.Show();
			}
		}

		/// <summary>
		/// This is a recursive function that expands the foldertreeview and its subnodes
		/// in a manner to get to the subdirectory structure being expanded to.
		/// </summary>
		public void ExpandTofolder(string folderName)
		{
			IxleNor.Enter(_traceSwitcher.TraceVerbose,
				"ExpandToFolder( folderName: {0} )", folderName);
			// The target is stored even before the tree exists, and the build hand-off calls this
			// again with it. Once found, every ancestor is expanded, the node is selected and its
			// children are reloaded.
			SuspendLayout();
			expandToFolder = folderName;

			if (folderName != null && treeViewInitialised)
			{
				if (!folderName.EndsWith(Path.DirectorySeparatorChar.ToString()))
				{
					folderName = folderName +  Path.DirectorySeparatorChar;
				}
				
				TreeNode node = FindNodeFromPath(folderName);
				
				if (node != null)
				{
					TreeNode parentNode = node;
					while (parentNode != null)
					{
						parentNode.Expand();
						parentNode = parentNode.Parent;
					}
					node.EnsureVisible();
					folderView.SelectedNode = node;
					RefreshNodeAfterSelect(node);
				}
			}
			ResumeLayout(true);
			IxleNor.Leave(_traceSwitcher.TraceVerbose,
				"ExpandToFolder( folderName: {0} )", folderName);
		}

		/// <summary>
		///  Find the node from the specified path
		/// </summary>
		private TreeNode FindNodeFromPath(string path)
		{

			// Relies on the fixed layout built in CreateFolderTreeBackground. My Documents paths
			// are searched first, then Desktop paths, and everything else under My Computer. The
			// path must already end with a separator.
			TreeNode parentFolderNode;
			if (path.StartsWith(Environment.GetFolderPath(Environment.SpecialFolder.Personal)))
			{
				parentFolderNode = folderView.Nodes[0].Nodes[0]; // My Documents
			}
			else if (path.StartsWith(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory)))
			{
				parentFolderNode = folderView.Nodes[0]; // Window Desktop
			}
			else
			{
				parentFolderNode = folderView.Nodes[0].Nodes[1];	//	MyComputer
			}
			return FindNodeWithTag(parentFolderNode, path);
		}

		/// <summary>
		/// Finds the node to be expanded to based on a folder path.
		/// </summary>
		/// <returns>The node with the corresponding tag otherwise null.</returns>
		private TreeNode FindNodeWithTag(string tag )
		{
			TreeNode lastFoundNode = null;

			foreach (TreeNode rootNode in folderView.Nodes)
			{
				if (rootNode.Tag as string == tag)
				{
					lastFoundNode = rootNode;
					break;
				}
				
				lastFoundNode = FindNodeWithTag(rootNode, tag);
				if (lastFoundNode != null)
				{
					break;
				}
			}

			return lastFoundNode;
		}

		/// <summary>
		/// Finds the node to be expanded to based on a folder path.
		/// </summary>
		/// <returns>The node with the corresponding tag otherwise null.</returns>
		private TreeNode FindNodeWithTag(TreeNode parentNode, string tag )
		{
			TreeNode lastFoundNode = null;

			foreach (TreeNode node in parentNode.Nodes)
			{
				if (node.Tag as string == tag)
				{
					lastFoundNode = node;
					break;
				}
				// Descends only into nodes whose tag is a prefix of the target. Each one is
				// refreshed on the way, so folders created since loading can still be found.
				// Because tags end with a separator, the prefix covers whole directory names.
				if (tag.StartsWith(node.Tag as string))
				{
					RefreshNode(node);
					lastFoundNode = FindNodeWithTag(node, tag);
					if (lastFoundNode != null)
					{
						break;
					}
				}
			}

			return lastFoundNode;
		}


        #region Overrided operation

		/// <summary>
		/// Free the object and it's resources
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			IxleNor.Enter(_traceSwitcher.TraceVerbose,
				"FolderViewControl.Dispose( disposing( {0}) )", disposing);

			if(disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}

			base.Dispose(disposing);

			IxleNor.Leave(_traceSwitcher.TraceVerbose,
				"FolderViewControl.Dispose( disposing( {0}) )", disposing);
		}

        #endregion

		/// <summary>
        /// This function destroys any objects that are not captured by the 
        /// generic or designer generated Dispose functions
		/// </summary>
		public void Destroy()
		{
			IxleNor.Enter(_traceSwitcher.TraceVerbose,
				"FolderViewControl.Destroy()");


			IxleNor.Leave(_traceSwitcher.TraceVerbose,
				"FolderViewControl.Destroy()");
		}

		/// <summary>
		/// This routine takes an array of controls and adds them to the 
		/// control collection of this user control. This is useful when 
		/// trying to assemble complex user controls where the compiler 
		/// does not allow us to add controls to the collection property 
		/// of this usercontrol e.g. The ExplorerForm is one such case.
		/// </summary>
		/// <param name="aryOfObj">The array of controls to add</param>
		public void AddControl (Control[] aryOfObj)
		{
			IxleNor.Enter(_traceSwitcher.TraceVerbose,
				"FolderViewControl.AddControl( aryOfObj({0}) )", aryOfObj);

			Controls.AddRange(aryOfObj);

			IxleNor.Leave(_traceSwitcher.TraceVerbose,
				"FolderViewControl.AddControl()");
		}

		#endregion

        #region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FolderViewControl));
			this.folderView = new VelmeTro.GUI.RALVONOTreeView();
			this.m_ToolTip = new ToolTip();
			m_ToolTip.AutoPopDelay = 3000;
			m_ToolTip.ShowAlways = true;
			m_ToolTip.ReshowDelay = 1000;
			m_ToolTip.InitialDelay = 2000;
			
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.contextMenu1 = new VelmeTro.GUI.RALVONOContextMenu();
			this.menuItem_Refresh = new VelmeTro.SubControls.MenuCommand();
			this.menuItem_CreateNew = new VelmeTro.SubControls.MenuCommand();
			this.menuItem_Rename = new VelmeTro.SubControls.MenuCommand();
			this.menuItem_IncludeSubDirs = new VelmeTro.SubControls.MenuCommand();
			this.SuspendLayout();
			// 
			// folderView
			// 
			this.folderView.AccessibleDescription = resources.GetString("folderView.AccessibleDescription");
			this.folderView.AccessibleName = resources.GetString("folderView.AccessibleName");
			this.folderView.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("folderView.Anchor")));
			this.folderView.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("folderView.BackgroundImage")));
			this.folderView.BackColor = new RALVONOColor().GetAgateGray();
			this.folderView.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("folderView.Dock")));
			this.folderView.Enabled = ((bool)(resources.GetObject("folderView.Enabled")));
			this.folderView.Font = FontHelper.F02_Medium;
			this.folderView.ImageList = this.imageList1;
			this.folderView.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("folderView.ImeMode")));
			this.folderView.Indent = 19;
			this.folderView.ItemHeight = 18;
			this.folderView.LabelEdit = false;
			this.folderView.Location = ((System.Drawing.Point)(resources.GetObject("folderView.Location")));
			this.folderView.Name = "folderView";
			this.folderView.PathSeparator = "\\";
			this.folderView.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("folderView.RightToLeft")));
			this.folderView.SelectedImageIndex = 0;
			this.folderView.Size = ((System.Drawing.Size)(resources.GetObject("folderView.Size")));
			this.folderView.TabIndex = ((int)(resources.GetObject("folderView.TabIndex")));
			this.folderView.Text = resources.GetString("folderView.Text");
			this.folderView.Visible = ((bool)(resources.GetObject("folderView.Visible")));
			this.folderView.AfterExpand += new System.Windows.Forms.TreeViewEventHandler(this.folderView_AfterExpand);
			// 
			// imageList1
			// 
			this.imageList1.ImageSize = ((System.Drawing.Size)(resources.GetObject("imageList1.ImageSize")));
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// contextMenu1
			// 
			this.contextMenu1.MenuCommands.AddRange(new VelmeTro.SubControls.MenuCommand[] {
																										this.menuItem_Refresh,
																										this.menuItem_CreateNew,
																										this.menuItem_Rename,
																										this.menuItem_IncludeSubDirs});
			// 
			// menuItem_Refresh
			// 
			this.menuItem_Refresh.Text = resources.GetString("menuItem_Refresh.Text");
			this.menuItem_Refresh.Click += new System.EventHandler(this.menuItem_Refresh_Click);
			// 
			// menuItem_CreateNew
			// 
			this.menuItem_CreateNew.Text = resources.GetString("menuItem_CreateNew.Text");
			this.menuItem_CreateNew.Click += new System.EventHandler(this.menuItem_CreateNew_Click);
			// 
			// menuItem_Rename
			// 
			this.menuItem_Rename.Text = resources.GetString("menuItem_Rename.Text");
			this.menuItem_Rename.Click += new EventHandler(this.menuItem_Rename_Click);
			// 
			// menuItem_IncludeSubDirs
			// 
			
			this.menuItem_IncludeSubDirs.Text = resources.GetString("menuItem_IncludeSubDirs.Text");
			this.menuItem_IncludeSubDirs.Checked = false;
			this.includeSubDirs = this.menuItem_IncludeSubDirs.Checked;
			this.menuItem_IncludeSubDirs.Click += new System.EventHandler(this.menuItem_IncludeSubDirs_Click);
			// 
			// FolderViewControl
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackColor = System.Drawing.SystemColors.Control;
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.folderView);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "FolderViewControl";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.ResumeLayout(false);

		}
		#endregion
	}
}
