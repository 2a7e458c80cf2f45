using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using VelmeTro.GUI;
using VelmeTro.Framework.Resources;
using VelmeTro.SubControls;


namespace VelmeTro.Framework
{
    /// <summary>
    /// A class encapsulating the context menu according for FileManagement.
    /// </summary>
    internal class FileManagementContextMenuDecorator
    {
        #region Variables/Constants

            // Pointer to manager
            IFrameworkServices _framework;

            // Context Menu
            RALVONOContextMenu _contextMenu;

            // Send to Menu
            MenuCommand _sendToMenuCommand;

            // Open Menu
            MenuCommand _openMenuCommand;

            // Open With Menu
            MenuCommand _openWithMenuCommand;

        #endregion

        #region Constructors/Destructor

            /// <summary>
            /// Default constructor. 
            /// </summary>
            /// <param name="framework">The framework services.</param>
            /// <param name="contextMenu">The context menu to extend.</param>
            public FileManagementContextMenuDecorator(IFrameworkServices framework, RALVONOContextMenu contextMenu)
            {
                // Framework services are kept so that SelectedImageFiles can read the displayed
                // image filename on every query rather than caching a selection.
                _framework = framework;
                _contextMenu = contextMenu;
                // Sub-items are rebuilt on each Popup, so Send To and Open With always reflect the
                // current image and the shell's current lists.
                _contextMenu.Popup += contextMenu_Popup;
            }

        #endregion

        #region Operations

            /// <summary>
            /// Add the Send To option to the Context Menu.
            /// </summary>
            public void AddSendToContextMenuItem()
            {
                // The item starts with no children; AddSendToContextMenuItems fills it each time
                // the menu pops up.
                _sendToMenuCommand = new MenuCommand();
                _sendToMenuCommand.Text = ImageViewerViewStrings.SendTo;
                _contextMenu.MenuCommands.Add(_sendToMenuCommand);
            }
            /// <summary>
            /// Add the Open option to the Context Menu.
            /// </summary>
            public void AddOpenContextMenuItem()
            {
                // Only this item handles its own click; the other two items act only through the
                // sub-items added at popup time.
                _openMenuCommand = new MenuCommand();
                _openMenuCommand.Text = ImageViewerViewStrings.Open;
                _openMenuCommand.Click += _openMenuCommand_Click;
                _contextMenu.MenuCommands.Add(_openMenuCommand);
            }

            /// <summary>
            /// Add the Open With option to the Context Menu.
            /// </summary>
            public void AddOpenWithContextMenuItem()
            {
                // Children are added at popup time, and the Choose Program entry is always
                // appended after them.
                _openWithMenuCommand = new MenuCommand();
                _openWithMenuCommand.Text = ImageViewerViewStrings.OpenWith;
                _contextMenu.MenuCommands.Add(_openWithMenuCommand);
            }

            /// <summary>
            /// Opens the displayed file in its default program; with no existing displayed file the
            /// click does nothing.
            /// </summary>
            void _openMenuCommand_Click(object sender, EventArgs e)
            {
                // The count is only ever 0 or 1, so this check also means the displayed file
                // exists on disk right now.
                if (SelectedImageFiles.Count == 1)
                {
                    try
                    {
                        FileManagement.OpenWithDefaultApplication(SelectedImageFile);
                    }
                    catch(Exception ex)
                    {
                        // Failure to launch is shown to the user with the exception message
                        // instead of leaving the menu handler.
                        RALVONOMessageBox.Show( ImageViewerViewStrings.OpenDefaultApplicationError, ex.Message );
                    }
                }
            }

        #endregion

        #region Properties

            /// <summary>
            /// Set the Send To Menu Command enabled state.
            /// </summary>
            bool SendToMenuCommandEnabled
            {
                // Write-only setters: any Add...ContextMenuItem method not yet called leaves its
                // field null, and the update is skipped.
                set
                {
                    if(_sendToMenuCommand != null)
                    {
                        _sendToMenuCommand.Enabled = value;
                    }
                }
            }

            /// <summary>
            /// Set the Open Menu Command enabled state.
            /// </summary>
            bool OpenMenuCommandEnabled
            {
                set
                {
                    if (_openMenuCommand != null)
                    {
                        _openMenuCommand.Enabled = value;
                    }
                }
            }

            /// <summary>
            /// Set the Open With Menu Command enabled state.
            /// </summary>
            bool OpenWithMenuCommandEnabled
            {
                set
                {
                    if(_openWithMenuCommand != null)
                    {
                        _openWithMenuCommand.Enabled = value;
                    }
                }
            }
        #endregion

        #region Event Handling

            /// <summary>
            /// Handling of "Context Menu Popup" event.<br></br>
            /// Context Menu about to appear on screen.
            /// </summary>
            /// <param name="sender">Who sent the event.</param>
            /// <param name="e">No arguments.</param>
            void contextMenu_Popup(object sender, EventArgs e)
            {
                // Enable/disable the menu items
                EnableDisableMenuItems();

                // Here the context menu is populated at runtime with file operations and also a list of installed programs which can open
                // the user selected file(s).
                AddSendToContextMenuItems(_sendToMenuCommand);
                AddOpenWithContextMenuItems(_openWithMenuCommand);
            }

        #endregion

        #region Non-Public Methods

            /// <summary>
            /// Enable/disable the Menu Items according to the current Image Selection.
            /// </summary>
            void EnableDisableMenuItems()
            {
                // SelectedImageFiles is rebuilt on each read and checks the disk, so this count
                // can differ from a later read in a click handler.
                switch (SelectedImageFiles.Count)
                {
                    case 0:
                        // No Image selected
                        EnableMenuItemsForNoSelect();
                        break;
                    case 1:
                        // Single Image selected
                        EnableMenuItemsForSingleSelect();
                        break;
                    // The multi-select branch cannot be reached while SelectedImageFiles yields at
                    // most one file, but it keeps Send To enabled for that case.
                    default:
                        // Multiple Images Selected
                        EnableMenuItemsForMultiSelect();
                        break;
                }
            }

            /// <summary>
            /// Send To takes a list of files; Open and Open With act on a single path, so they are
            /// disabled here.
            /// </summary>
            void EnableMenuItemsForMultiSelect()
            {
                SendToMenuCommandEnabled = true;
                OpenMenuCommandEnabled = false;
                OpenWithMenuCommandEnabled = false;
            }

            void EnableMenuItemsForSingleSelect()
            {
                SendToMenuCommandEnabled = true;
                OpenMenuCommandEnabled = true;
                OpenWithMenuCommandEnabled = true;
            }

            /// <summary>
            /// With no existing displayed file, every item is greyed out, although its sub-items
            /// are still rebuilt.
            /// </summary>
            void EnableMenuItemsForNoSelect()
            {
                SendToMenuCommandEnabled = false;
                OpenMenuCommandEnabled = false;
                OpenWithMenuCommandEnabled = false;
            }

            /// <summary>
            /// Populate the Send To Menu Item with a list of available locations to send
            /// the images.
            /// </summary>
            /// <param name="sendToMenuItem">The Send To Menu Item to popluate.</param>
            void AddSendToContextMenuItems(MenuCommand sendToMenuItem)
            {
                // Protect against null
                if (sendToMenuItem != null)
                {
                    // Clear the existing Send To Menu Items
                    sendToMenuItem.MenuCommands.Clear();

                    // Get a list of the Send To menu items
                    List<ShellDll.ShellItem> sendToMenuItemsInfo = FileManagement.SendToItems;

                    // Add the Context Menu Shell Items
                    AddContextMenuShellItems(sendToMenuItem, sendToMenuItemsInfo);
                }
            }

            /// <summary>
            /// Populate a context menu (and submenus) with a list of available locations to send
            /// the images.
            /// </summary>
            /// <param name="menuItem">The Context Menu to add the items to.</param>
            /// <param name="items">The list of items to add</param>
            void AddContextMenuShellItems(MenuCommand menuItem, List<ShellDll.ShellItem> items)
            {
                // A new ImageList is built on each popup, and each sub-item's ImageIndex refers to
                // a position in it.
                ImageList imageList = new ImageList();
                imageList.ColorDepth = ColorDepth.Depth24Bit;

                // The index advances only for items that have an icon, so it stays in step with
                // the ImageList; items without an icon get no menu entry at all.
                int index = 0;
                foreach (ShellDll.ShellItem item in items)
                {
                    // Example: with three shell items where the second has no icon, two entries
                    // are made, using image indices 0 and 1.
                    if (item.SmallIcon != null)
                    {
                        imageList.Images.Add(item.SmallIcon);
                        AddContextMenuShellItem(menuItem, imageList, index, item);
                        index++;
                    }
                }
            }

            /// <summary>
            /// Add an item to the context menu.
            /// </summary>
            /// <param name="parentItem">The parent item</param>
            /// <param name="imageList">The image list for the icons</param>
            /// <param name="imageIndex">The index of the icon in the image list for this item</param>
            /// <param name="item">The item to add</param>
            void AddContextMenuShellItem(MenuCommand parentItem, ImageList imageList, int imageIndex, ShellDll.ShellItem item)
            {
                if (parentItem != null)
                {
                    // Create a menu item
                    MenuCommand newMenuItem = new MenuCommand();
                    // The shell item is stored in Tag so SendToItemClick can recover the
                    // destination without a separate lookup.
                    newMenuItem.Text = item.Text;

                    if (imageList != null)
                    {
                        newMenuItem.ImageList = imageList;
                        newMenuItem.ImageIndex = imageIndex;
                    }

                    newMenuItem.Click += new EventHandler(SendToItemClick);
                    newMenuItem.Tag = item;

                    // Add the item to the parent
                    parentItem.MenuCommands.Add(newMenuItem);
                }
            }

            /// <summary>
            /// Add a list of shell menu items for opening the currently selected file to the context menu.
            /// </summary>
            /// <param name="openWithMenuItem">The parent item</param>
            /// <param name="items">The list of items to add</param>
            void AddContextMenuOpenWithItems(MenuCommand openWithMenuItem, List<FileManagement.OpenWithFileInfo> items)
            {
                // Same rule as the Send To list: entries without an icon are left out, so indices
                // stay aligned with the ImageList.
                ImageList imageList = new ImageList();
                imageList.ColorDepth = ColorDepth.Depth24Bit;

                int index = 0;
                foreach (FileManagement.OpenWithFileInfo item in items)
                {
                    if (item.SmallIcon != null)
                    {
                        // Add the icon to the image list
                        imageList.Images.Add(item.SmallIcon);

                        // Add the new item to the context menu
                        AddContextMenuOpenWithItem(openWithMenuItem, imageList, index, item);

                        index++;
                    }
                }
            }

            /// <summary>
            /// Add an item to the context menu.
            /// </summary>
            /// <param name="openWithMenuItem">The parent item</param>
            /// <param name="imageList">The image list for the icons</param>
            /// <param name="imageIndex">The index of the icon in the image list for this item</param>
            /// <param name="item">The item to add</param>
            void AddContextMenuOpenWithItem(MenuCommand openWithMenuItem, ImageList imageList, int imageIndex, FileManagement.OpenWithFileInfo item)
            {
                if (openWithMenuItem != null)
                {
                    // Create a menu item
                    MenuCommand newMenuItem = new MenuCommand();
                    // Tag holds the OpenWithFileInfo, and OpenWithItemClick reads its Command when
                    // the entry is clicked.
                    newMenuItem.Text = item.Name;

                    if (imageList != null)
                    {
                        newMenuItem.ImageList = imageList;
                        newMenuItem.ImageIndex = imageIndex;
                    }

                    newMenuItem.Click += new EventHandler(OpenWithItemClick);
                    newMenuItem.Tag = item;

                    // Add the item to the parent
                    openWithMenuItem.MenuCommands.Add(newMenuItem);
                }
            }

            /// <summary>
            /// Send the currently selected Image File to the specified destination.
            /// </summary>
            /// <param name="sender">The object raising the event.</param>
            /// <param name="e">No arguments.</param>
            void SendToItemClick(Object sender, EventArgs e)
            {
                // The destination comes from Tag, set when the entry was built; the selection is
                // read again at click time.
                if (sender is MenuCommand)
                {
                    MenuCommand item = sender as MenuCommand;
                    ShellDll.ShellItem targetLocation = item.Tag as ShellDll.ShellItem;

                    //Validate an image file has been selected.
                    if (SelectedImageFiles.Count > 0)
                    {
                        // Send the image(s) to the matching location
                        FileManagement.SendFilesTo(SelectedImageFiles, targetLocation);
                    }
                }
            }

            /// <summary>
            /// Open the currently selected Image File with the selected program.
            /// </summary>
            /// <param name="sender">The object raising the event.</param>
            /// <param name="e">No arguments.</param>
            void OpenWithItemClick(Object sender, EventArgs e)
            {
                if (sender is MenuCommand)
                {
                    MenuCommand item = sender as MenuCommand;
                    // A direct cast: Tag on entries wired to this handler always holds an
                    // OpenWithFileInfo, as set in AddContextMenuOpenWithItem.
                    FileManagement.OpenWithFileInfo openWithTemplate = (FileManagement.OpenWithFileInfo)item.Tag;

                    //Validate an image file has been selected.
                    if (!string.IsNullOrEmpty(SelectedImageFile))
                    {
                        // Open the image with the selected program
                        FileManagement.OpenWith(openWithTemplate.Command, SelectedImageFile);
                    }
                }
            }

            /// <summary>
            /// Populate the Context Menu item with a list of programs to open
            /// the currently selected Image File.
            /// </summary>
            /// <param name="openWithMenuItem">The Context Menu item to add the programs to.</param>
            void AddOpenWithContextMenuItems(MenuCommand openWithMenuItem)
            {
                // Protect against null
                if (openWithMenuItem != null)
                {
                    // Clear the existing Open With Menu Items
                    openWithMenuItem.MenuCommands.Clear();

                    // Add the Open With items if there is an image selected
                    if (!string.IsNullOrEmpty(SelectedImageFile))
                    {
                        // Get a list of the File Types the image can be opened with
                        List<FileManagement.OpenWithFileInfo> openWithMenuItemsInfo = FileManagement.GetOpenWithItems(SelectedImageFile);
                                    
                        // Add the Shell Items
                        AddContextMenuOpenWithItems(openWithMenuItem, openWithMenuItemsInfo);
                    }

                    // Add the Choose Open With Program Menu options
                    AddOpenWithChooseProgramContextMenuItem(openWithMenuItem);
                }
            }

            /// <summary>
            /// Adds the Choose Program item to the context menu and handles the event.
            /// </summary>
            /// <param name="openWithMenuItem">The Open With Menu Command to add the Choose Program to.</param>
            void AddOpenWithChooseProgramContextMenuItem(MenuCommand openWithMenuItem)
            {
                // The "-" text marks a separator line between the listed programs and Choose
                // Program.
                MenuCommand separator = new MenuCommand("-");
                openWithMenuItem.MenuCommands.Add(separator);

                // Choose Program is added even when no image is selected; its handler then does
                // nothing.
                MenuCommand chooseProgram = new MenuCommand();
                chooseProgram.Text = ImageViewerViewStrings.ChooseProgram;
                chooseProgram.Click += new EventHandler(OpenWithChooseProgramMenuCommand_Click);
                openWithMenuItem.MenuCommands.Add(chooseProgram);
            }

            /// <summary>
            /// Allows the user to choose a program to open the currently selected Image File.
            /// </summary>
            /// <param name="sender">The object raising the event.</param>
            /// <param name="e">No arguments.</param>
            void OpenWithChooseProgramMenuCommand_Click(object sender, EventArgs e)
            {
                //Validate an image file has been selected.
                if (!string.IsNullOrEmpty(SelectedImageFile))
                {
                    // Allow the user to select the program
                    FileManagement.OpenWithChooseApplication(SelectedImageFile);
                }
            }

        #endregion
            /// <summary>
            /// Gets file path of the currently selected image.
            /// </summary>
            string SelectedImageFile
            {
                // Returns the single path only when exactly one file is selected, and string.Empty
                // otherwise, so callers test with IsNullOrEmpty.
                get
                {
                    string selectedImage = string.Empty;

                    if (SelectedImageFiles.Count == 1)
                    {
                        selectedImage = SelectedImageFiles[0];
                    }

                    return selectedImage;
                }
            }

            /// <summary>
            /// Gets a list of selected image files in the image view area.
            /// </summary>
            List<string> SelectedImageFiles
            {
                // Each read creates a new list from the viewer's displayed file, so it holds zero
                // or one path and nothing is cached between calls.
                get
                {
                    // Get a list of the image file names
                    List<string> selectedImageNames = new List<string>();

                    // If open in a subwindow, the selection is not extended to the app window
                    string image = _framework.GUIManager.ImageViewer.DisplayedImageFilename;

                    // Validate the file exists
                    if(!string.IsNullOrEmpty(image))
                    {
                        // A file that has been deleted or moved since it was displayed counts as
                        // no selection.
                        if(System.IO.File.Exists(image))
                        {
                            // Add the selected image to the list
                            selectedImageNames.Add(image);
                        }
                    }


                    return selectedImageNames;
                }
            }
    }
}
