/*
 * Checks Windows permissions on one or more data folders and writes what it finds to the test
 * output. Execute chooses the folders: either the DATAPATH of each entry in ZenvatoIniInfoList, or
 * a single folder picked through SetOptions and FolderBrowserDlg. For each folder,
 * ExecutePermissionTest runs three checks: a folder permission read, an NTFS check that SYSTEM
 * holds an Allow FullControl rule, and a share check that reads the share's security descriptor
 * over WMI and lists the Everyone entries. SetOptions writes the two option fields and Execute
 * reads them, so a manual folder is tested only after SetOptions has stored it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Security.AccessControl;
using System.Management;
using DiagnosticTest;

namespace GeneralPlugins
{
    class DatapathPermissions : ZenvatoDiagnosticTestBase, IDiagnosticTest
    {
        /// <summary>
        /// Starts true, so until the options dialog changes it, Execute tests the data paths from
        /// the INI list and ignores m_folderPath.
        /// </summary>
        private bool m_checkIniFiles = true;
        /// <summary>
        /// Folder tested when m_checkIniFiles is false; it stays empty until SetOptions assigns it.
        /// </summary>
        private String m_folderPath = String.Empty;

        /// <summary>
        /// Access-mask bits as they appear in the accessmask of a WMI share ACE. Several names
        /// share one bit (FILE_READ_DATA and FILE_LIST_DIRECTORY are both 0x1), so in comparisons
        /// they are interchangeable.
        /// </summary>
        [Flags]
        public enum SharingFolderRights
        {
            FILE_READ_DATA = 0x00000001,      // winnt
            FILE_LIST_DIRECTORY = 0x00000001,      // winnt
            FILE_WRITE_DATA = 0x00000002,      // winnt
            FILE_ADD_FILE = 0x00000002,      // winnt
            FILE_APPEND_DATA = 0x00000004,      // winnt
            FILE_ADD_SUBDIRECTORY = 0x00000004,      // winnt
            FILE_READ_EA = 0x00000008,      // winnt
            FILE_WRITE_EA = 0x00000010,      // winnt
            FILE_EXECUTE = 0x00000020,      // winnt
            FILE_TRAVERSE = 0x00000020,      // winnt
            FILE_DELETE_CHILD = 0x00000040,      // winnt
            FILE_READ_ATTRIBUTES = 0x00000080,      // ntddk wdm ntifs
            FILE_WRITE_ATTRIBUTES = 0x00000100,      // ntddk wdm nt
            DELETE = 0x00010000,      // winnt
            READ_CONTROL = 0x00020000,      // winnt
            WRITE_DAC = 0x00040000,      // winnt
            WRITE_OWNER = 0x00080000,      // winnt
            /// <summary>
            /// The composites below are ORs of these bits: Read = 0x1200A9, Change_Read = 0x1301BF,
            /// and FullControl = 0x1F01FF, which includes every bit listed here.
            /// </summary>
            SYNCHRONIZE = 0x00100000,      // winnt

            /// <summary>
            /// Share permission value for Read access.
            /// </summary>
            Read = FILE_LIST_DIRECTORY | FILE_READ_EA | FILE_EXECUTE | FILE_READ_ATTRIBUTES | READ_CONTROL | SYNCHRONIZE,

            /// <summary>
            /// Share permission value for Change and Read access.
            /// </summary>
            Change_Read = FILE_LIST_DIRECTORY | FILE_ADD_FILE | FILE_ADD_SUBDIRECTORY | FILE_READ_EA | FILE_WRITE_EA | 
                          FILE_EXECUTE | FILE_READ_ATTRIBUTES | FILE_WRITE_ATTRIBUTES | DELETE | READ_CONTROL | SYNCHRONIZE,
            /// <summary>
            /// This is the confirmed value when the user has FullControl permission. 
            /// </summary>
            FullControl = FILE_LIST_DIRECTORY | FILE_ADD_FILE | FILE_ADD_SUBDIRECTORY | FILE_READ_EA | FILE_WRITE_EA | 
                          FILE_EXECUTE | FILE_TRAVERSE | FILE_DELETE_CHILD | FILE_READ_ATTRIBUTES | FILE_WRITE_ATTRIBUTES | DELETE |
                          READ_CONTROL | WRITE_DAC | WRITE_OWNER | SYNCHRONIZE
        }

        /// <summary>
        /// One share ACE for the requested trustee. Its access mask is cast to SharingFolderRights
        /// and its ACE type to AccessControlType, where type 0 maps to Allow and 1 to Deny.
        /// </summary>
        public class Permission
        {
            SharingFolderRights m_right;
            AccessControlType m_accessControlType;

            public Permission(SharingFolderRights right, AccessControlType accessControlType)
            {
                m_right = right;
                m_accessControlType = accessControlType;
            }

            public AccessControlType AccessControlType
            {
                get { return m_accessControlType; }
                set { m_accessControlType = value; }
            }
            public SharingFolderRights Right
            {
                get { return m_right; }
                set { m_right = value; }
            }
        }

        /// <summary>
        /// Used when the WMI connection throws a COMException. Both templates go to
        /// FileSystemUtilities.ErrorMessageToUserAdministrator as they are and are not formatted
        /// here.
        /// </summary>
        private const string WMI_ERROR_RPC_SERVER_UNAVAILABLE = "<Unable to fetch server path. It could be the firewall is blocking remote access to the machine, or you lack the access rights to the machine.{0}>";
        private const string WMI_ERROR_ACCESS_DENIED = "<Unable to fetch server path. It is likely you lack the access rights to the machine.{0}>";


        #region IDiagnosticTest Members
        public string Name  {  get { return "Data Path Permission Check";  }  }
        public string Description { get { return "Check the folder permissions on the datapath."; } }
        public string Category { get { return "Network Access"; } }
        public IEnumerable<string> Releases { get { return StandardReleases; } }
        public IEnumerable<string> Products { get { return new List<string>(new string[0]); } }
        public IEnumerable<string> OperatingSystems { get { return StandardOperatingSystems; } }
        public string Version {  get { return "1.0"; }  }
        #endregion

        #region ZenvatoDiagnosticTestBase members and options
        /// <summary>
        ///    Indicates that the diagnostic has options.
        /// </summary>
        public override bool HasOptions { get { return true; } }
        /// <summary>
        /// Shows the options dialog and stores the choice; Cancel leaves both fields unchanged.
        /// </summary>
        public override void SetOptions()
        {
            string zenvatoLatest = GetNewestIniDataPath();
            // In INI mode any earlier manual folder is replaced by the newest INI data path, so
            // the dialog opens showing that path.
            if (m_checkIniFiles)
            {
                // set the latest version started available. 
                m_folderPath = zenvatoLatest;

            }

            using (FolderBrowserDlg dlg = new FolderBrowserDlg())
            {
                // CheckIniFiles is set before SelectedPath because setting it can fire the
                // dialog's radio handler, which copies DefaultIniDataPath (not yet assigned at
                // this point) into the text box. The SelectedPath assignment that follows puts the
                // intended text back.
                dlg.CheckIniFiles = m_checkIniFiles;
                dlg.SelectedPath = m_folderPath;
                dlg.DefaultIniDataPath = zenvatoLatest;
                dlg.Description = "Which folder do you want to run the permission test on?";
                dlg.Text = String.Format("{0} Options", this.Name);

                // Show testform as a modal dialog and determine if DialogResult = OK.
                if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // In manual-folder mode, the dialog's OnClosing has already checked this path
                    // and expanded it to a full path.
                    m_folderPath = dlg.SelectedPath;
                    m_checkIniFiles = dlg.CheckIniFiles;
                }
            }
        }
        #endregion

        /// <summary>
        /// Returns true only if every tested folder passes. In INI mode an empty INI list gives
        /// false, while an entry without DATAPATH is reported but leaves the result unchanged. With
        /// two entries where the first passes and the second fails, status goes true, true, false.
        /// </summary>
        public bool Execute()
        {
            bool permissionStatus;

            permissionStatus = false;
            // check permissions for the datapath in the ini files 
            if (m_checkIniFiles)
            {
                if (ZenvatoIniInfoList.Count > 0)
                {
                    permissionStatus = true;
                    foreach (ZenvatoIniInfo item in ZenvatoIniInfoList)
                    {
                        WriteLine();
                        WriteFormatLine("Ini File: {0}", item.PathName);
                        if (!String.IsNullOrEmpty(item.DataPath))
                        {
                            // The &= lets every remaining folder still be tested after a failure,
                            // while the result stays false.
                            permissionStatus &= ExecutePermissionTest(item.DataPath);
                        }
                        else
                        {
                            WriteFormatLine("Error: DATAPATH tag not found in the Zenvato or Tallyworks 50 INI file.");
                        }
                    }
                }
                else
                {
                    WriteFormatLine("A Zenvato or Tallyworks 50 data path could not be detected.  Click Options to choose a folder manually");
                }

            }
            else
            {
                // In manual mode the result is that of the single chosen folder.
                permissionStatus = ExecutePermissionTest(m_folderPath);
            }
            return permissionStatus;
        }

        /// <summary>
        /// Non-short-circuit &amp;= makes all three checks run and print their output even when an
        /// earlier one fails.
        /// </summary>
        private  bool ExecutePermissionTest(String path)
        {
            bool result;

            result = true;
            result &= ReadFolderPermissions(path); 
            result &= HasSystemUserFullControl(path);
            result &= HasEveryoneFullControlOnSharingTab(path);

            return result;
        }

        /// <summary>
        /// Passes only when an explicit or inherited Allow rule for NT AUTHORITY\SYSTEM grants
        /// exactly FullControl. On failure it prints the rules found for SYSTEM.
        /// </summary>
        private bool HasSystemUserFullControl(String path)
        {
            bool status;
            NTAccount user;
            string permissions;

            user = new NTAccount(@"NT AUTHORITY\SYSTEM");
            permissions = string.Empty;

            status = HasFullControl(path, user, ref permissions);
            if (status)
            {
                WriteFormatLine("The user SYSTEM has FULLCONTROL in {0}", path);
            }
            else
            {
                WriteFormatLine("The user SYSTEM does not have FULLCONTROL in {0}", path);
                // HasFullControl always hands back a non-empty string, so this branch prints
                // either the rule list or the 'not found' line.
                if (!string.IsNullOrEmpty(permissions))
                {
                    WriteFormatLine("Actual Permission for SYSTEM:");
                    WriteFormatLine(permissions);
                }
            }
            return status;
        }

        /// <summary>
        /// Walks the folder's access rules and adds one line per rule for the given user to
        /// permissions. Returns true if any of those rules is an Allow rule whose rights equal
        /// FullControl exactly. If the folder does not exist, no rules are read and the result is
        /// false with the 'not found' text.
        /// </summary>
        private bool HasFullControl(string path, NTAccount user, ref string permissions)
        {
            bool hasFullControl;
            StringBuilder sb;
            DirectoryInfo di;

            hasFullControl = false;
            sb = new StringBuilder();
            
            di = new DirectoryInfo(path);
            if (di.Exists && user != null)
            {
                // GetAccessRules(true, true, typeof(NTAccount)) returns both explicit and
                // inherited rules, with identities translated to account names so they can be
                // compared with user.
                foreach (FileSystemAccessRule rule in di.GetAccessControl().GetAccessRules(true, true, typeof(NTAccount)))
                {
                    if (rule.IdentityReference.Equals(user))
                    {
                        sb.AppendLine(String.Format(" - {0}: {1}", rule.AccessControlType, rule.FileSystemRights));
                        // Added check on AccessControlType to eliminate false positives
                        if (rule.AccessControlType == AccessControlType.Allow && rule.FileSystemRights == FileSystemRights.FullControl)
                        {
                            hasFullControl = true;
                        }
                    }
                }
            }

            permissions = sb.ToString();
            // The builder is empty only when no rule matched the user or the folder does not
            // exist.
            if (permissions.Count() <= 0)
            {
                permissions = String.Format(" - Permissions not found  for {0}", user.Value);
            }

            return hasFullControl;
        }

        /// <summary>
        /// Lists the Everyone entries of the share's security descriptor. Returns false only when
        /// the share lookup reports an error; it returns true whether or not Everyone has
        /// FullControl, so this check changes the overall result only through lookup errors.
        /// </summary>
        private bool HasEveryoneFullControlOnSharingTab(string path)
        {
            List<Permission> perms;
            String error;

            WriteLine();
            WriteFormatLine("Sharing Permissions for EVERYONE user:");

            // "EveryOne" is compared case-insensitively with each trustee, and a trustee that has
            // a domain is compared as domain\name.
            error = GetSharingPermissions(path, "EveryOne", out perms);
            if (!string.IsNullOrEmpty(error))
            {
                WriteFormatLine("Error: {0}", error);
                return false;
            }

            
            if (perms.Count > 0)
            {
                // Requires an Allow entry whose mask equals FullControl (0x1F01FF) exactly; a
                // Change_Read mask of 0x1301BF falls into the non-FullControl branch.
                if ((from p in perms
                     where p.Right == SharingFolderRights.FullControl && p.AccessControlType == AccessControlType.Allow
                     select p).Count() > 0)
                {
                    WriteFormatLine("The user EVERYONE has FULLCONTROL in {0}", path);
                    
                }
                else
                {
                    WriteFormatLine("The user EVERYONE does not have FULLCONTROL in {0}", path);
                    if (perms != null)
                    {
                        WriteFormatLine("Actual Permissions for EVERYONE:");
                        foreach (Permission p in perms)
                        {
                            WriteFormatLine(" - {0}: {1}", p.AccessControlType, p.Right.ToString());
                        }
                    }
                }
 
            }
            else
            {
                WriteFormatLine("Permissions not found  for EVERYONE user");
            }

            return true;
        }

        /// <summary>
        /// Finds the server hosting path and the share name that exposes it, then queries
        /// Win32_LogicalShareSecuritySetting for that share through WMI on that server. Every DACL
        /// entry whose trustee matches userName is collected. Returns an empty string on success,
        /// otherwise an error message; permissions is always a new list, possibly empty.
        /// </summary>
        private string  GetSharingPermissions(string path, string userName, out List<Permission> permissions)
        {
            string foundUser;
            String error;
            String serverName;
            String networkFolderName;
            String query;
            ManagementScope scope;
            string uncPath;
            uint maStruct;
            uint aceType;

            error = String.Empty;
            permissions = new  List<Permission>();

            // Get the name of the computer on which the folder resides
            serverName = FileSystemUtilities.GetServerNameForPath(path);
            // Without a server name no WMI scope can be built, so the method stops here and
            // returns an empty list.
            if (string.IsNullOrEmpty(serverName))
            {
                error = String.Format("Path '{0}' not found! or cannot be accessed!", path);
                return error;
            }

            // Get the actual shared folder name path is shared on the network
            networkFolderName = FileSystemUtilities.GetSharedFolderName(path, serverName);
            // The query still runs with an empty name. This error is returned unless a caught
            // exception replaces it, so the caller treats a folder with no share as an error.
            if(string.IsNullOrEmpty(networkFolderName))
            {
                error = String.Format("Sharing permissions were not found for {0}", path); 
            }

            // WMI query 
            query = String.Format("SELECT * FROM Win32_LogicalShareSecuritySetting WHERE Name='{0}'",
                                   networkFolderName == null ? String.Empty : networkFolderName.Replace(@"\", @"\\").Replace("'", @"\'"));

            // WMI scope to target the computer hosting the selected folder 
            scope = new ManagementScope(@"\\" + serverName + @"\root\cimv2");
            // The share name was escaped for the WQL string literal (each backslash doubled, each
            // quote prefixed with a backslash). Connect, the query and each InvokeMethod can
            // throw, and each caught exception type maps to one of the two messages.
            try
            {
                // WMI connection to the remote machine
                scope.Connect();

                // invoke the WMI query
                ManagementObjectSearcher moSearch = new ManagementObjectSearcher(scope, new ObjectQuery(query));
                foreach (ManagementObject mObject in moSearch.Get())
                {
                    InvokeMethodOptions methodOptions = new InvokeMethodOptions();

                    // Remote invoke the GetSecurityDescriptor method on the host computer
                    ManagementBaseObject remoteSecurityDescriptor = mObject.InvokeMethod("GetSecurityDescriptor", null, methodOptions);

                    // A share whose descriptor or DACL is missing is skipped and adds no entries.
                    ManagementBaseObject sd = remoteSecurityDescriptor["Descriptor"] as ManagementBaseObject;
                    ManagementBaseObject[] dacl = sd == null ? null : sd["DACL"] as ManagementBaseObject[];
                    if (dacl == null)
                    {
                        continue;
                    }

                    foreach (ManagementBaseObject ace in dacl)
                    {
                        ManagementBaseObject trustee = ace["Trustee"] as ManagementBaseObject;
                        String domain = (String)trustee["Domain"];
                        String accountName = (String)trustee["Name"];

                        // With a domain, the trustee is matched as domain\name, so a plain
                        // userName matches only trustees whose Domain is empty.
                        if (!String.IsNullOrEmpty(domain))
                        {
                            accountName = String.Format(@"{0}\{1}", domain, accountName);
                        }

                        if (String.Equals(accountName, userName, StringComparison.CurrentCultureIgnoreCase))
                        {
                            // The raw mask is cast unchanged, so any bits outside the named
                            // members stay in the value and make an equality test with FullControl
                            // fail.
                            maStruct = (UInt32)ace["accessmask"];
                            aceType = (UInt32)ace["AceType"];
                            Permission p = new Permission((SharingFolderRights)maStruct, (AccessControlType)aceType);
                            permissions.Add(p);
                        }
                    }
                }
            }
            catch (COMException ex)
            {
                // A COMException gets the RPC-unavailable text; UnauthorizedAccessException and
                // ManagementException both get the access-denied text.
                error = FileSystemUtilities.ErrorMessageToUserAdministrator(WMI_ERROR_RPC_SERVER_UNAVAILABLE);
            }
            catch (UnauthorizedAccessException ex)
            {
                error = FileSystemUtilities.ErrorMessageToUserAdministrator(WMI_ERROR_ACCESS_DENIED);
            }
            catch (ManagementException ex)
            {
                error = FileSystemUtilities.ErrorMessageToUserAdministrator(WMI_ERROR_ACCESS_DENIED);
            }
            // After an exception, entries added before it stay in permissions, but the non-empty
            // error makes the caller report the error and ignore them.
            return error;
        }
    }
}
