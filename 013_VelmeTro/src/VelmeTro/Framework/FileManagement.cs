/*
 * Turns Windows shell and registry data into file actions: it opens a file with its default
 * program or the system chooser, lists and starts "Open With" programs, and sends files to SendTo
 * entries or drives. The Open With path runs GetOpenWithItems, then ApplicationCommands and
 * AssociatedApplicationNames to read OpenWithList keys, then ApplicationCommand to read each
 * program's shell command, then GetOpenWithItem to resolve the executable, its description and its
 * icon. The chosen item's command string is later passed to OpenWith, which starts the process.
 * The SendTo path builds ShellItem objects from PIDLs through ShellHelper and drops a COM data
 * object onto the target's drop target. No state is kept between calls, so each call reads the
 * registry or shell again.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Text;
using System.Windows.Forms;
using VelmeTro.GUI;
using ShellDll;
using VelmeTro.Framework.Utilities;

namespace VelmeTro.Framework
{
    /// <summary>
    /// Holds only constants and static members, so callers need no instance or setup and can call
    /// members in any order.
    /// </summary>
    public class FileManagement
    {
        #region private constants
        //"Content Type"
        const string _extensionContentTypeKeyName = "Content Type";
        //"SystemFileAssociations\\"
        const string _systemFileAssociationsKeyName = @"SystemFileAssociations\";
        //"Software\\Microsoft\\Windows\\CurrentVersion\\Explorer\\FileExts\\"
        const string _currentUserExtensionKeyName = @"Software\Microsoft\Windows\CurrentVersion\Explorer\FileExts\";
        //"OpenWithList"
        const string _openWithListKeyName = "OpenWithList";
        //"Applications"
        const string _applicationsKeyName = "Applications";
        //"shell\\open\\command"
        const string _applicationOpenCommandKeyName = @"shell\Open\command";
        //"shell\\edit\\command"
        const string _applicationEditCommandKeyName = @"shell\Edit\command";
        //"\\command"
        const string _commandKeyName = @"\command";
        //"shell"
        const string _shellKeyName = "shell";
        /// <summary>
        /// Besides marking program names in OpenWithList values, its length of four is used to cut
        /// a command string just after the extension in GetPathFromOpenCommand.
        /// </summary>
        const string _exeExtensionName = ".exe";
        /// <summary>
        /// A command containing this exact lower-case name is run through the system copy of
        /// rundll32 by OpenWith.
        /// </summary>
        const string _rundll32ExecutableName = "rundll32.exe";
        const string _shelldll32DllName = "shell32.dll";
        #endregion

        #region "Open With"
        /// <summary>
        /// Select file association to open the file.
        /// </summary>
        /// <param name="file">file path</param>
        public static void OpenWithChooseApplication(string file)
        {
            // Both rundll32 and shell32.dll are taken from the system folder, so neither is found
            // through the PATH search.
            string system = Environment.GetFolderPath(Environment.SpecialFolder.System);
            string args = string.Format(" {0}, OpenAs_RunDLL {1}", Path.Combine(system, _shelldll32DllName), file);
            Process.Start(new ProcessStartInfo(Path.Combine(system, _rundll32ExecutableName), args));
        }

        /// <summary>
        /// Open the file with default application if there is one. Otherwise display select file association.
        /// </summary>
        /// <param name="file">file path</param>
        public static void OpenWithDefaultApplication(string file)
        {
            try
            {
                // Starting a document path rather than a program lets the shell pick the program
                // registered for the extension.
                Process.Start(file);
            }
            catch (Win32Exception)
            {
                // Only a Win32Exception is caught here, which is what the shell raises when no
                // program is found; the message then names the extension, for example ".tif".
                // Other exception types reach the caller.
                string extension = Path.GetExtension(file);
                RALVONOMessageBox.Show(
                    string.Format(BasicProcessingViewStrings.NoDefaultAppForImage, extension),
                    BasicProcessingViewStrings.ImageDisplayError,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// /// Send list of files to specified shellItem
        /// Target shellItem can be a folder like target folder or stabt.

/// For example :
/// FileHelper.SendFilesTo(selectedFiles, FileHelper.SendToItems[1]); //Send to Shortcut of the Desktop
/// FileHelper.SendFilesTo(selectedFiles, FileHelper.SendToItems[2]); //Send to Mail Recipient of the Desktop
/// FileHelper.SendFilesTo(selectedFiles, FileHelper.SendToItems[3]); //Send to Recovery Folder of the Desktop/// 
/// </summary>
/// <param name="files">List of files to target</param>
/// <param name="targetShellItem">Target shellItem to send our files</param>
/// <returns>true on success</returns>
        public static bool SendFilesTo(List<string> files, ShellItem targetShellItem)
        {
            // Both pointers start at zero so the finally block can tell which COM references were
            // obtained and release only those.
            IntPtr iDataObjectPtr = IntPtr.Zero;
            IntPtr iDropTargetPtr = IntPtr.Zero;

            try
            {
                // Each file becomes a ShellItem relative to its parent folder, kept in list order,
                // and the items are bundled into one data object.
                var shellItems = GetShellItems(files);
                iDataObjectPtr = ShellHelper.GetIDataObject(shellItems);

                ShellDll.IDropTarget iDropTarget;
                // The raw drop target pointer is kept so it can be released below even if DoDrop
                // throws.
                ShellHelper.GetIDropTarget(targetShellItem, out iDropTargetPtr, out iDropTarget);

                if (ShellHelper.DoDrop(iDropTargetPtr, iDataObjectPtr))
                {
                    return true;
                }
            }
            finally
            {
                // Releasing here balances the references from GetIDataObject and GetIDropTarget
                // after a success, a failed drop or an exception; an exception still reaches the
                // caller once cleanup is done.
                if (iDataObjectPtr != IntPtr.Zero)
                {
                    Marshal.Release(iDataObjectPtr);
                }

                if (iDropTargetPtr != IntPtr.Zero)
                {
                    Marshal.Release(iDropTargetPtr);
                }
            }

            // Reached only when DoDrop reports failure.
            return false;
        }

        /// <summary>
        /// Get collection of send to items
        /// For example :
        /// FileHelper.SendFilesTo(selectedFiles, FileHelper.SendToItems[1]); //Send to Shortcut of the Desktop
        /// FileHelper.SendFilesTo(selectedFiles, FileHelper.SendToItems[2]); //Send to Mail Recipient of the Desktop
        /// FileHelper.SendFilesTo(selectedFiles, FileHelper.SendToItems[3]); //Send to Recovery Folder of the Desktop
        /// </summary>
        public static List<ShellItem> SendToItems
        {
            // The list is rebuilt on every read, so an index into one result can point elsewhere
            // in a later one if the SendTo folder or the drives change in between.
            get
            {
                List<ShellItem> shellItems = new List<ShellItem>();

                var sendToShellFolderPtr = ShellHelper.SendToShellFolderPtr;
                var sendToFolder = ShellHelper.SendToFolder;

                // Both flags are set so that files and folders in SendTo are listed together.
                const ShellAPI.SHCONTF flags = ShellAPI.SHCONTF.FOLDERS | ShellAPI.SHCONTF.NONFOLDERS;
                IntPtr enumIdListPtr;

                // The enumerator is used only on a zero (S_OK) result; on any other result the
                // list holds only drive entries.
                if (sendToFolder.EnumObjects(IntPtr.Zero, flags, out enumIdListPtr) == 0)
                {
                    CreateShellItems(enumIdListPtr, sendToShellFolderPtr, shellItems);
                }

                // Drives are appended after the SendTo folder entries, so those entries always
                // come first.
                AddSendToDrives(shellItems);

                return shellItems;
            }
        }

        /// <summary>
        /// Get available applications to Open With for a file path.
        /// </summary>
        /// <param name="filePath"></param>
        public static List<OpenWithFileInfo> GetOpenWithItems(string filePath)
        {
            // Commands arrive in the order AssociatedApplicationNames builds: the system-wide
            // association first, then the current user key, then the extension key.
            List<OpenWithFileInfo> openWithInfo = new List<OpenWithFileInfo>();
            List<string> fileExtensionCommands = ApplicationCommands(Path.GetExtension(filePath));

            foreach (string fileExtensionCommand in fileExtensionCommands)
            {
                // this guard only allows 5 unique "Open With" items to decrease the chance of a user
                // from mistakenly opening the file in a wrong and/or unfriendly program
                if (openWithInfo.Count == 5)
                {
                    break;
                }

                // Null when the command's program is not on disk or has no file description; such
                // commands are skipped and do not count toward the limit of five.
                OpenWithFileInfo? item = GetOpenWithItem(fileExtensionCommand);
                // Uniqueness is by exact command string, so one program listed under two names
                // with identical commands appears once, while commands with different argument
                // text give two entries.
                if (item.HasValue && isUnique(openWithInfo, item.Value))
                {
                    openWithInfo.Add(item.Value);
                }
            }
            return openWithInfo;
        }

        public static void OpenWith(string command, string file)
        {
            // This path is used only when the command does not go through rundll32.
            string programPath = GetPathFromOpenCommand(command);
            string dllEXEPath = GetDLLEXEPathFromOpenCommand(command);
            
            if (!string.IsNullOrEmpty(dllEXEPath))
            {
                // Example: for the command "C:\Windows\System32\rundll32.exe"
                // "C:\Apps\view.dll",Show %1 the text after rundll32.exe starts with the closing
                // quote, which TrimStart removes. That leaves  "C:\Apps\view.dll",Show %1, and %1
                // is then replaced with the file path.
                string dllCommand = command.Substring(command.IndexOf(_rundll32ExecutableName, StringComparison.Ordinal) + _rundll32ExecutableName.Length).TrimStart('"');
                programPath = dllEXEPath;
                // In this branch the file path is inserted at %1 without added quotes.
                file = dllCommand.Replace("%1", file);
            }
            else
            {
                // Any %1 or other arguments in the registered command are dropped in this branch;
                // the program gets only the quoted file path.
                file = "\"" + file + "\"";
            }

            Process theProcess = new Process();
            // The working directory is set to the program's folder while FileName holds only the
            // program's bare name.
            theProcess.StartInfo.WorkingDirectory = Path.GetDirectoryName(programPath);
            theProcess.StartInfo.FileName =Path.GetFileName(programPath);
            theProcess.StartInfo.Arguments = file;
            theProcess.StartInfo.CreateNoWindow = false;
            theProcess.Start();
        }

        /// <summary>
        /// Compares Command strings with ordinal, case-sensitive equality against each item already
        /// collected.
        /// </summary>
        private static bool isUnique(List<OpenWithFileInfo> openWithItems, OpenWithFileInfo openWithItem)
        {
            foreach (OpenWithFileInfo item in openWithItems)
            {
                if (item.Command == openWithItem.Command)
                {
                    return false;
                }
            }
            return true;
        }

        private static void CreateShellItems(IntPtr enumIDListPtr, IntPtr pSendToFolder, List<ShellItem> shellItems)
        {
            // The raw enumerator pointer is wrapped as a managed IEnumIDList so that Next can be
            // called on it.
            var enumIDList = (IEnumIDList)Marshal.GetTypedObjectForIUnknown(enumIDListPtr, typeof(IEnumIDList));

            IntPtr pidl;
            int fetched;

            // Next returns zero while it still yields an item. Each PIDL is paired with the SendTo
            // folder pointer as its parent.
            while (enumIDList.Next(1, out pidl, out fetched) == 0)
            {
                shellItems.Add(new ShellItem(pidl, pSendToFolder));
            }
        }

        private static ShellItem[] GetShellItems(List<string> files)
        {
            // One item per file in input order; an empty list gives an empty array.
            ShellItem[] shellItems = new ShellItem[files.Count];

            int i = 0;
            foreach (string file in files)
            {
                shellItems[i] = GetShellItem(file);
                i++;
            }

            return shellItems;
        }

        private static ShellItem GetShellItem(string file)
        {
            // The directory PIDL is used for the parent item below. GetParentShellFolderPtr splits
            // the file's full PIDL into the parent folder interface and the child's relative PIDL.
            var filePIDL = ShellHelper.PIDLFromPath(file);
            var directoryPIDL = ShellHelper.PIDLFromPath(Path.GetDirectoryName(file));

            var pParentIDLFolder = IntPtr.Zero;
            var pChildIDL = IntPtr.Zero;
            ShellHelper.GetParentShellFolderPtr(filePIDL, ref pParentIDLFolder, ref pChildIDL);

            var parentShellItem = new ShellItem(directoryPIDL.Ptr, pParentIDLFolder);
            // The child item is built from the parent item and the relative PIDL returned above.
            var shellItem = new ShellItem(parentShellItem, pChildIDL);

            return shellItem;
        }

        private static void AddSendToDrives(List<ShellItem> shellItems)
        {
            // Every drive DriveInfo reports is passed on; AddDriveShellItem decides for each drive
            // whether it becomes an entry.
            DriveInfo[] driveInfo = DriveInfo.GetDrives();
            foreach (DriveInfo info in driveInfo)
            {
                AddDriveShellItem(shellItems, info);
            }
        }

        private static void AddDriveShellItem(List<ShellItem> shellItems, DriveInfo driveInfo)
        {
            if (driveInfo != null)
            {
                bool addDrive = true;

                // A fixed drive is added only when DeviceInformation.IsRemovable reports it as
                // removable; every other drive type passes this step.
                if (driveInfo.DriveType == DriveType.Fixed)
                {
                    addDrive = DeviceInformation.IsRemovable(driveInfo.Name);
                }

                if (addDrive)
                {
                    // A drive for which no PIDL is returned is skipped.
                    var pidl = ShellHelper.PIDLFromPath(driveInfo.Name);
                    if (pidl != null)
                    {
                        // Drive items are parented to the desktop folder, and their Text, such as
                        // "DVD RW Drive (E:)", is what IsWritableDrive inspects.
                        var shellItem = new ShellItem(pidl.Ptr, ShellHelper.DesktopShellFolderPtr);
                        addDrive = IsWritableDrive(shellItem.Text);

                        if (addDrive)
                        {
                            shellItems.Add(shellItem);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Checks that the item can be sent to
        /// As an example: "SendTo" in Windows 7 has 2 CD/DVD ROM options.
        /// One RW type; which is writable and one "(D:)"; which is not writable.
        /// 
        /// If user sends file to No RW type, error dialog displayed.
        /// </summary>
        /// <param name="driveDisplayName">the text from the shellItem being checked</param>
        /// <returns></returns>
        private static bool IsWritableDrive(string driveDisplayName)
        {
            bool retVal = true;

            // Examples: "DVD RW Drive (E:)" gives true, "DVD Drive (D:)" gives false and "Local
            // Disk (C:)" gives true. The matches are case-sensitive substrings, so any name
            // containing "CD" or "DVD" but not "RW" is rejected.
            if (driveDisplayName.Contains("DVD") || driveDisplayName.Contains("CD"))
            {
                if (!driveDisplayName.Contains("RW"))
                    retVal = false;
            }

            return retVal;
        }

        public static List<string> AssociatedApplicationNames(string fileExtension)
        {
            List<string> applicationNames = new List<string>();

            // A null or empty extension gives an empty list.
            if (!string.IsNullOrEmpty(fileExtension))
            {
                RegistryKey systemDefaultKey = GetSystemDefaultFileAssociationKey(fileExtension);
                // Nothing is collected unless the extension's content type maps to a
                // SystemFileAssociations key. Without one the list stays empty even when the user
                // or class keys have OpenWithList entries.
                if (systemDefaultKey != null)
                {
                    // Names from the three sources are appended in this order and may repeat;
                    // GetOpenWithItems later removes entries whose commands match.
                    ApplicationNamesFromKey(applicationNames, systemDefaultKey);

                    // A missing key gives null here, which ApplicationNamesFromKey ignores.
                    RegistryKey currentUserKey = Registry.CurrentUser.OpenSubKey(_currentUserExtensionKeyName + fileExtension);
                    ApplicationNamesFromKey(applicationNames, currentUserKey);

                    RegistryKey classesRootKey = Registry.ClassesRoot.OpenSubKey(fileExtension);
                    ApplicationNamesFromKey(applicationNames, classesRootKey);
                }
            }

            return applicationNames;
        }

        private static RegistryKey GetSystemDefaultFileAssociationKey(string fileExtension)
        {
            RegistryKey systemDefaultKey = null;

            RegistryKey fileExtensionKey = Registry.ClassesRoot.OpenSubKey(fileExtension);
            if (fileExtensionKey != null)
            {
                object fileExtensionContentType = fileExtensionKey.GetValue(_extensionContentTypeKeyName);
                if (fileExtensionContentType != null)
                {
                    string contextType = fileExtensionContentType.ToString();
                    // Example: the Content Type "image/jpeg" becomes "image", which opens
                    // SystemFileAssociations\image; a value without a '/' is used whole.
                    int index = contextType.IndexOf('/');
                    if (index != -1)
                    {
                        contextType = contextType.Substring(0, index);
                    }

                    systemDefaultKey = Registry.ClassesRoot.OpenSubKey(_systemFileAssociationsKeyName + contextType);
                }
            }

            return systemDefaultKey;
        }

        private static void ApplicationNamesFromKey(List<string> applicationNames, RegistryKey fileExtensionKey)
        {
            if (fileExtensionKey != null)
            {
                RegistryKey openWithListKey = fileExtensionKey.OpenSubKey(_openWithListKeyName);
                if (openWithListKey != null)
                {
                    // When sub-keys exist, their names are taken as program names and the key's
                    // values are ignored.
                    string[] subKeys = openWithListKey.GetSubKeyNames();
                    if (subKeys != null && subKeys.Length > 0)
                    {
                        applicationNames.AddRange(subKeys);
                    }
                    else
                    {
                        // Otherwise a value's data is kept only if it contains ".exe" or ".EXE".
                        // For example "app.exe" is kept, while "App.Exe" and data naming no
                        // program are skipped.
                        string[] valueKeys = openWithListKey.GetValueNames();
                        if (valueKeys != null)
                        {
                            foreach (string valueKey in valueKeys)
                            {
                                object applicationName = openWithListKey.GetValue(valueKey);
                                string applicationNameString = applicationName.ToString();

                                if (!string.IsNullOrEmpty(applicationNameString))
                                {
                                    if (applicationNameString.Contains(_exeExtensionName) ||
                                        applicationNameString.Contains(_exeExtensionName.ToUpper()))
                                    {
                                        applicationNames.Add(applicationNameString);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        private static List<string> ApplicationCommands(string fileExtension)
        {
            List<string> applicationCommands = new List<string>();

            List<string> applicationNames = AssociatedApplicationNames(fileExtension);

            foreach (string applicationName in applicationNames)
            {
                // Names with no usable command come back as empty strings and are dropped here.
                string openCommand = ApplicationCommand(applicationName);
                if (!string.IsNullOrEmpty(openCommand))
                {
                    applicationCommands.Add(openCommand);
                }
            }

            return applicationCommands;
        }

        private static string ApplicationCommand(string applicationName)
        {
            string applicationCommand = string.Empty;

            RegistryKey applicationsKey = Registry.ClassesRoot.OpenSubKey(_applicationsKeyName);
            if (applicationsKey != null)
            {
                RegistryKey specificApplicationKey = applicationsKey.OpenSubKey(applicationName);
                if (specificApplicationKey != null)
                {
                    RegistryKey shellKey = specificApplicationKey.OpenSubKey(_shellKeyName);
                    if (shellKey != null)
                    {
                        // A shell key with no verb sub-keys gives an empty command.
                        string[] subKeys = shellKey.GetSubKeyNames();
                        if (subKeys != null && subKeys.Length > 0)
                        {
                            // The Open verb is tried first, then Edit, then the first verb sub-key
                            // in registry order. Registry key names are case-insensitive, so
                            // "open" also matches.
                            RegistryKey applicationOpenCommandKey = specificApplicationKey.OpenSubKey(_applicationOpenCommandKeyName);
                            if (applicationOpenCommandKey != null)
                            {
                                applicationCommand = GetApplicationCommandFromKey(applicationCommand, applicationOpenCommandKey);
                            }
                            else
                            {
                                RegistryKey applicationEditCommandKey = specificApplicationKey.OpenSubKey(_applicationEditCommandKeyName);
                                if (applicationEditCommandKey != null)
                                {
                                    applicationCommand = GetApplicationCommandFromKey(applicationCommand, applicationEditCommandKey);
                                }
                                else
                                {
                                    // Builds a path such as "print\command" relative to the shell
                                    // key.
                                    string commandString = subKeys[0] + _commandKeyName;
                                    RegistryKey commandKey = shellKey.OpenSubKey(commandString);
                                    if (commandKey != null)
                                    {
                                        applicationCommand = GetApplicationCommandFromKey(applicationCommand, commandKey);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return applicationCommand;
        }

        private static string GetApplicationCommandFromKey(string applicationCommand,RegistryKey applicationCommandKey)
        {
            // GetValue(null) reads the key's default value; when that is absent, the value passed
            // in (empty here) is returned unchanged.
            object key = applicationCommandKey.GetValue(null);
            if (key != null)
                applicationCommand = key.ToString();
            return applicationCommand;
        }

        private static string GetPathFromOpenCommand(string openCommand)
        {
            string programPath = string.Empty;

            if (!string.IsNullOrEmpty(openCommand))
            {
                // Example: "C:\Apps\viewer.exe" "%1" loses its quotes and becomes
                // C:\Apps\viewer.exe %1. Its last '.' starts ".exe", so cutting at index + 4 gives
                // C:\Apps\viewer.exe. Because the last dot in the whole string is used, a dot in
                // the arguments moves the cut there.
                programPath = openCommand.Replace("\"", "");

                int index = programPath.LastIndexOf('.');
                // A command with no dot, or with its only dot at the start, is returned with just
                // its quotes removed.
                if (index > 0)
                {
                    programPath = programPath.Substring(0, Math.Min(index + _exeExtensionName.Length, programPath.Length));
                    // Removing "rundll32.exe" leaves any folder part that stood in front of it.
                    programPath = programPath.Replace(_rundll32ExecutableName, "");
                    // Short 8.3 names are expanded here; when GetLongPathName writes nothing, the
                    // trimmed path is returned as it is.
                    string longPath = GetLongFilePathName(programPath);
                    if (!string.IsNullOrEmpty(longPath))
                    {
                        return longPath;
                    }
                }
            }

            return programPath;
        }

        private static string GetDLLEXEPathFromOpenCommand(string openCommand)
        {
            // The match is ordinal and case-sensitive, so a command naming "RUNDLL32.EXE" is not
            // treated as a DLL command.
            if (openCommand.Contains(_rundll32ExecutableName))
            {
                string system = Environment.GetFolderPath(Environment.SpecialFolder.System);
                return Path.Combine(system, _rundll32ExecutableName);
            }
            return string.Empty;
        }

        private static OpenWithFileInfo? GetOpenWithItem(string openCommand)
        {
            OpenWithFileInfo? openWithItem = null;
            string fullFilePath = GetPathFromOpenCommand(openCommand);

            // A path that does not exist gives null, as does a file with no FileDescription; only
            // past both checks are an icon and an item built.
            if (File.Exists(fullFilePath))
            {
                string name;
                var info = FileVersionInfo.GetVersionInfo(fullFilePath);
                if (info.FileDescription != null)
                {
                    name = info.FileDescription;
                }
                else
                {
                    return null;
                }

                // Asks the shell for the file's small icon; the attributes flag is passed as well.
                FileIcon.SHGetFileInfoConstants flags =
                    FileIcon.SHGetFileInfoConstants.SHGFI_ICON | FileIcon.SHGetFileInfoConstants.SHGFI_ATTRIBUTES |
                    FileIcon.SHGetFileInfoConstants.SHGFI_SMALLICON;

                var fileIcon = new FileIcon(fullFilePath, flags);
                Icon smallIcon = fileIcon.ShellIcon;

                // The fallbacks run in order: the shell's small icon, then an icon extracted from
                // the file, then the associated icon. SmallIcon can still be null if all three
                // fail.
                if (smallIcon == null)
                {
                    smallIcon = FileIcon.ExtractIconFromFile(fullFilePath);
                    if (smallIcon == null)
                    {
                        smallIcon = FileIcon.FindAssocIcon(fullFilePath);
                    }
                }

                // Command keeps the full registered command, not the resolved path, so OpenWith
                // can read its arguments and rundll32 form again.
                openWithItem = new OpenWithFileInfo(name, smallIcon, openCommand);
            }

            return openWithItem;
        }

        private static string GetLongFilePathName(string shortFilePathName)
        {
            // The buffer holds 255 characters. The return value is not read, so when the call
            // writes nothing an empty string comes back, and GetPathFromOpenCommand then keeps its
            // own path.
            StringBuilder longFileName = new StringBuilder(255);
            ShellAPI.GetLongPathName(shortFilePathName, longFileName, longFileName.Capacity);
            return longFileName.ToString();
        }

        /// <summary>
        /// Pairs a display name and icon with the registered command. Command is the key for
        /// uniqueness in GetOpenWithItems and the input to OpenWith.
        /// </summary>
        public struct OpenWithFileInfo
        {
            readonly string _name;
            Icon _smallIcon;
            string _command;

            public OpenWithFileInfo(string name, Icon smallIcon, string command)
            {
                _name = name;
                _smallIcon = smallIcon;
                _command = command;
            }

            public string Name
            {
                get { return _name; }
            }

            public Icon SmallIcon
            {
                get { return _smallIcon; }
            }

            public string Command
            {
                get { return _command; }
            }
        }
        #endregion
    }
}
