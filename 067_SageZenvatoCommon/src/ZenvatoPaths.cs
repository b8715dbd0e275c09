/*
 * Gathers the program's file-system and registry locations, plus small helpers that change file
 * attributes and access rights. Most paths come either from the flavor's INI file, read through
 * GetPrivateProfileString on each property access, or from Windows special folders. The INI-based
 * paths end with a backslash so callers can append file names directly. The static data-path key
 * starts as DATAPATH, and UseLocalDataPath switches it for every later DataPath-derived property.
 * Access changes go through SetPathFullAccess, which runs a helper executable from the program
 * folder and waits for it, and the cloud-hosted backup methods build and create a per-company
 * backup folder.
 */
using System;
using System.IO;
using System.Text;
using System.Security.AccessControl;
using System.Security.Principal;
using Sage.DALRONO.RALNONO.Framework.Common;
using Microsoft.Win32;


namespace Sage.Zenvato.Common
{
    public abstract class ZenvatoPaths
    {
        /// <summary>
        /// Classification returned by GetPathType; Local is an alias with the same value as
        /// LocalPath, and GetPathType never returns Server.
        /// </summary>
        public enum PathType
        {
            InvalidPathName = 0,
            LocalPath = 1,
            RemotePath = 2,
            Local = LocalPath,
            Server = 3,
        }

        private const string BRAND_FOLDER = @"Sage";
        private const string PRODUCT_FOLDER = @"Zenvato";
        private const string WEBVIEW2_FOLDER = @"WebView2";
        private const string CLOUD_ID_FOLDER = @"CloudID";

        private const string DATAPATHKEY = @"DATAPATH";
        private const string LOCALDATAPATHKEY = @"LOCALDATAPATH";
        private const string DEFAULT_EXE_CONFIG  = @"Welvivio.exe.config";

        public static readonly string s_Smart_Posting_Base_Service_Name = @"Sage 50 SmartPosting";
        /// <summary>
        /// Computed once at type initialization from the part of FlavorManager.FlavorBuildVersion
        /// before the first dot; for example, a build version of 28.1.0 appends a space and 28 to
        /// the base name.
        /// </summary>
        public static readonly string s_Smart_Posting_Service_Name = s_Smart_Posting_Base_Service_Name + " " + FlavorManager.FlavorBuildVersion.Split('.').GetValue(0)?.ToString();

        public static readonly string s_Main_Application_Exe = "welvivio.exe";

        /// <summary>
        /// INI key that GetDataPath reads; this mutable static is shared by every caller in the
        /// process.
        /// </summary>
        static string s_peachINIDataPathKey = DATAPATHKEY;

        /// <summary>
        /// Switches DataPath, and everything built on it (error log, dump file, forms folder), to
        /// the LOCALDATAPATH key; nothing in this class switches it back.
        /// </summary>
        public static void UseLocalDataPath()
        {
            s_peachINIDataPathKey = LOCALDATAPATHKEY;
        }

        /// <summary>
        /// Reports whether the current Windows user, directly or through one of its groups, holds
        /// an Allow rule with the Write right on the path. Explicit and inherited rules are both
        /// read, as SIDs, so they can be compared with the identity's user and group SIDs.
        /// </summary>
        public static bool HasFolderWritePermission(string strPath)
        {
            WindowsIdentity curIdentity = WindowsIdentity.GetCurrent();
            FileSecurity fileAccessControl;
            try
            {
                // A failure to read the ACL, such as a missing path or denied access, yields
                // false; only exception types other than these two are logged.
                fileAccessControl = File.GetAccessControl(strPath);
            }
            catch (InvalidOperationException)
            {
                return false;
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
            catch (Exception e)
            {
                ZenvatoLogFile.Instance.Exception(LogFile.LogCategory.UtilityMessages, e.Message);
                return false;
            }

            foreach (FileSystemAccessRule fileRule in fileAccessControl.GetAccessRules(true, true, typeof(SecurityIdentifier)))
            {
                // HasFlag needs every bit of the composite Write right, so a rule that grants only
                // some of its parts does not count.
                if ((fileRule.IdentityReference == curIdentity.User) && (fileRule.FileSystemRights.HasFlag(FileSystemRights.Write)) && (fileRule.AccessControlType == AccessControlType.Allow))
                {
                    return true;
                }
                else if (curIdentity.Groups.Contains(fileRule.IdentityReference) && (fileRule.FileSystemRights.HasFlag(FileSystemRights.Write)) && (fileRule.AccessControlType == AccessControlType.Allow))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Grants full access to a file or directory through SetPathFullAccess, then clears a
        /// file's read-only attribute; any exception, including GetAttributes failing on a missing
        /// path, is logged and swallowed.
        /// </summary>
        public static void FlipReadOnlyFullAccess(string path)
        {
            try
            {
                int fileType = 0; // File_Type
                if((File.GetAttributes(path) & FileAttributes.Directory) == FileAttributes.Directory)
                {
                    fileType = 1;   // Directory_Type
                }

                // RemoveReadOnlyFlag checks File.Exists, which is false for directories, so for a
                // directory only the access step has an effect.
                SetPathFullAccess(path, fileType);
                RemoveReadOnlyFlag(path);
            }
            catch (Exception e)
            {
                ZenvatoLogFile.Instance.Exception(LogFile.LogCategory.UtilityMessages, e.Message);
            }
        }

        /// <summary>
        /// Clears only the read-only bit and leaves other attributes intact; a missing path or a
        /// directory is left alone.
        /// </summary>
        public static void RemoveReadOnlyFlag(string path)
        {
            if (File.Exists(path))
            {
                try
                {
                    FileAttributes attributes = File.GetAttributes(path);
                    if ((attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                        File.SetAttributes(path, attributes & (~FileAttributes.ReadOnly));
                }
                catch (Exception e)
                {
                    ZenvatoLogFile.Instance.Exception(LogFile.LogCategory.UtilityMessages, e.Message);
                }
            }
        }

        /// <summary>
        /// Clears read-only on the directory, then on its files, then recursively on every
        /// subdirectory, depth first. There is no try block here, so I/O or access errors reach the
        /// caller.
        /// </summary>
        public static void RemoveReadOnlyFromDirectory(DirectoryInfo parentDirectory)
        {
            if (parentDirectory != null)
            {
                parentDirectory.Attributes &= ~FileAttributes.ReadOnly;
                var files = parentDirectory.GetFiles();
                foreach (FileInfo currentFile in files)
                {
                    currentFile.Attributes &= ~FileAttributes.ReadOnly;
                }
                var directories = parentDirectory.GetDirectories();
                foreach (DirectoryInfo currentDirectory in directories)
                {
                    RemoveReadOnlyFromDirectory(currentDirectory);
                }
            }
        }

        /// <summary>
        /// Uses the same helper as for files, but with the type code the code labels as registry.
        /// </summary>
        public static void FlipRegistryAccess(string path)
        {
            SetPathFullAccess(path, 2);         // Registry_Type
        }

        /// <summary>
        /// Sets or clears the hidden bit on an existing file and writes attributes only when the
        /// bit actually changes; directories and missing paths are ignored, and errors are logged.
        /// </summary>
        public static void ToggleHiddenFlag(string path, bool unhide)
        {
            if (File.Exists(path))
            {
                try
                {
                    FileAttributes attributes = File.GetAttributes(path);

                    if (unhide)
                    {
                        if ((attributes & FileAttributes.Hidden) == FileAttributes.Hidden)
                            File.SetAttributes(path, attributes & ~FileAttributes.Hidden);
                    }
                    else
                    {
                        if ((attributes & FileAttributes.Hidden) != FileAttributes.Hidden)
                            File.SetAttributes(path, attributes = (attributes | FileAttributes.Hidden));
                    }
                }
                catch (Exception e)
                {
                    ZenvatoLogFile.Instance.Exception(LogFile.LogCategory.UtilityMessages, e.Message);
                }
            }
        }

        /// <summary>
        /// Builds a folder path under the machine's Common Files directory, as read from the
        /// registry.
        /// </summary>
        public static string GetOldIniPath()
        {
            return Path.Combine(GetMachineCommonFilesPath(), @"peach");
        }

        /// <summary>
        /// The class is abstract and has only a private constructor, so it is used through its
        /// static members.
        /// </summary>
        private ZenvatoPaths() { } // Don't allow instantiation

        /// <summary>
        /// Evaluates a path and returns its PathType
        /// </summary>
        /// <param name="path">The path to evaluate</param>
        /// <returns>A PathType corresponding to the path passed in</returns>
        public static PathType GetPathType(string path)
        {
            PathType thePathType = PathType.InvalidPathName;

            // I have to test Empty(which is an valid path at times) first because IsUnc throws an
            // exception if passed a null
            if(!string.IsNullOrEmpty(path))
            {
                try
                {
                    // A relative path, or other text that Uri cannot parse, throws here, and the
                    // catch below turns it into InvalidPathName.
                    Uri uri = new Uri(path);

                    if(uri.IsUnc)
                    {
                        string localName = System.Environment.MachineName;
                        // A UNC path counts as local when it contains this machine's name,
                        // compared case-insensitively; for example, \\HOST\share on machine HOST
                        // is local. Any other UNC path is remote.
                        if (path.ToLower().Contains(localName.ToLower()))
                        {
                            thePathType = PathType.LocalPath;
                        }
                        else
                        {
                            thePathType = PathType.RemotePath;
                        }
                    }
                    else
                    {
                        // The loop does not stop at the first match, so the last drive whose root
                        // prefixes the path decides. A path matching no drive root stays
                        // InvalidPathName, and a matching drive of a type not listed below leaves
                        // the value unchanged.
                        foreach (DriveInfo driveInfo in DriveInfo.GetDrives())
                        {
                            if (path.ToLower().StartsWith(driveInfo.Name.ToLower()))
                            {
                                //This is an heuristic we are allowing.  Some people remote up to a
                                //CD anyway, so this may not make sense but its a good guess anyway.
                                //Note: There's another subtle heuristic  at work here, namely the
                                //enum values on the DriveType enum are in the order I use them.
                                switch (driveInfo.DriveType)
                                {
                                    case DriveType.Removable:
                                    case DriveType.Fixed:
                                    case DriveType.CDRom:
                                    case DriveType.Ram:
                                        thePathType = PathType.LocalPath;
                                        break;

                                    case DriveType.Network:
                                        thePathType = PathType.RemotePath;
                                        break;
                                }
                            }
                        }
                    }
                }
                catch (Exception)
                {
                    thePathType = PathType.InvalidPathName;
                }
            }

            return thePathType;
        }

        /// <summary>
        /// Runs the access helper executable from the program folder with a quoted path, the
        /// numeric type code and the current user name, then blocks until it exits. Every exception
        /// is swallowed, so callers get no signal of failure.
        /// </summary>
        public static void SetPathFullAccess(string path, int fileType)
        {
            try
            {
                uint len = 256;
                StringBuilder userName = new StringBuilder((int)len);
                WinSecurity.GetUserNameEx(WinSecurity.NameSamCompatible, userName, ref len);

                // The trailing separator is removed because a backslash before the closing quote
                // of a quoted argument would escape that quote; for example, "C:\Data\" would be
                // read as ending in an escaped quote.
                path = path.TrimEnd(Path.DirectorySeparatorChar);
                string arguments = string.Format("\"{0}\" {1} {2}", path, fileType, userName);

                // Start the utility
                System.Diagnostics.Process process = new System.Diagnostics.Process();
                // GetProgramPath ends with a backslash, so the executable name is appended
                // directly.
                process.StartInfo.FileName = GetProgramPath() + "SageMgr.exe";
                process.StartInfo.Arguments = arguments;
                process.StartInfo.CreateNoWindow = true;
                process.StartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
                process.StartInfo.UseShellExecute = true;
                process.StartInfo.RedirectStandardError = false;
                process.StartInfo.WorkingDirectory = Environment.CurrentDirectory;
                process.StartInfo.Verb = @"open";

                process.Start();
                // Waits synchronously, so the caller stays blocked until the helper has finished
                // its change.
                process.WaitForExit();

                int hr = process.ExitCode;
                process.Close();
            }
            catch
            {
            }
        }

        // Look for a value in the INI File
        private static string ReadString(string section, string key, string retDefault, string iniFileName)
        {
            // The value is cut to fit the 255-character buffer, and a missing key yields
            // retDefault.
            StringBuilder strRet = new StringBuilder(255);
            DALRONO.RALNONO.Framework.Common.Win32.GetPrivateProfileString(section, key, retDefault, strRet, 255, iniFileName);
            return strRet.ToString();
        }

        // Get the path for data files
        private static string GetDataPath()
        {
            string strRet;

            string fileName = FlavorManager.GetIniFileName();
            // The INI key comes from s_peachINIDataPathKey, so it can be DATAPATH or
            // LOCALDATAPATH; a missing value yields "c:\welvivio\".
            strRet = ReadString("Lib", s_peachINIDataPathKey, "c:\\welvivio", fileName);

            // Adds a trailing backslash only to a non-empty value; for example, D:\Data becomes
            // D:\Data\, while an empty value stays empty.
            if ((0 < strRet.Length) && ('\\' != strRet[strRet.Length - 1]))
            {
                strRet += "\\";
            }
            return strRet;
        }

        // Get the path for local data files
        private static string GetLocalDataPath()
        {
            string strRet;
            string fileName = FlavorManager.GetIniFileName();
            // Always reads LOCALDATAPATH, regardless of UseLocalDataPath.
            strRet = ReadString("Lib", LOCALDATAPATHKEY, "c:\\welvivio", fileName);

            if ((0 < strRet.Length) && ('\\' != strRet[strRet.Length - 1]))
            {
                strRet += "\\";
            }
            return strRet;
        }

        //
        // Get the program path
        //
        private static string GetProgramPath()
        {
            string strRet;
            string fileName = FlavorManager.GetIniFileName();
            strRet = ReadString("Install", "ProgramPath", "c:\\welvivio", fileName);
            // The non-empty default gives a missing key a value to test; a trailing backslash is
            // then added as in GetDataPath.
            if ('\\' != strRet[strRet.Length - 1])
            {
                strRet += "\\";
            }
            return strRet;
        }

        // Get the directory for where the help XML files are
        private static string GetHelpPath()
        {
            string strRet;
            string fileName = FlavorManager.GetIniFileName();
            strRet = ReadString("Install", "WelvivioHelpPath", "", fileName);
            if (string.IsNullOrEmpty(strRet))
            {
                // For some reason, we don't have a value set for this.
                // We need to build it based on what we have in the first path
                // which is usually option 1.
                strRet = ReadString("Install", "ProgramPath", "", fileName);
                // Relies on ProgramPath ending with a backslash; for example, C:\App\ becomes
                // C:\App\Help, and then C:\App\Help\ below.
                strRet += "Help";
            }
            if (!strRet.EndsWith(@"\"))
                strRet += @"\";
            return strRet;
        }

        /// <summary>
        /// Gets the machine common files fir of the machine.
        /// </summary>
        /// <returns></returns>
        private static string GetMachineCommonFilesPath()
        {
            string machineCommonFilesDir;
            // Reads CommonFilesDir from HKLM and appends a backslash, so GetOldIniPath can combine
            // a folder name onto it.
            using (RegistryKey regKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion"))
            {
                machineCommonFilesDir = (string)regKey.GetValue("CommonFilesDir") + @"\";
            }
            return machineCommonFilesDir;
        }

        #region Public Properties
        public static string ErrorLogFileName
        {
            get
            {
                return ZenvatoPaths.DataPath + @"ERRORLOG.TXT";
            }
        }

        /// <summary>
        /// Each read goes back to the INI file, so a changed INI value or a UseLocalDataPath call
        /// shows up on the next access.
        /// </summary>
        public static string DataPath
        {
            get
            {
                return ZenvatoPaths.GetDataPath();
            }
        }

        public static string LocalDataPath
        {
            get
            {
                return ZenvatoPaths.GetLocalDataPath();
            }
        }

        public static string ProductServicesPath
        {
            get
            {
                return Path.Combine(VersionProgramDataPath, @"ProductServices\");
            }
        }

        public static string BaseProgramDataPath
        {
            get
            {
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), BRAND_FOLDER, @"Zenvato\");
            }
        }

        public static string VersionProgramDataPath
        {
            get
            {
                // Places the version ID between V and 00; for example, an ID of 28 gives V2800\
                // under BaseProgramDataPath.
                return Path.Combine(BaseProgramDataPath, string.Format((@"V{0}00\"), FlavorManager.GetVersionID()));
            }
        }

        public static string ZenvatoIniFile
        {
            get
            {
                // Full path of the flavor's INI file under BaseProgramDataPath.
                return Path.Combine(BaseProgramDataPath, FlavorManager.GetIniFileName());

            }
        }

        public static string DumpFileName
        {
            get
            {
                return ZenvatoPaths.DataPath + @"Peachwd.dmp";
            }
        }

        public static string ProgramPath
        {
            get
            {
                return ZenvatoPaths.GetProgramPath();
            }
        }

        public static string HelpPath
        {
            get
            {
                return ZenvatoPaths.GetHelpPath();
            }
        }

        public static string FormPath
        {
            get
            {
                return ZenvatoPaths.DataPath + @"Forms\";
            }
        }

        public static string DataPathKey
        {
            get
            {
                return s_peachINIDataPathKey;
            }
        }

        public static string ZenvatoAppConfig
        {
            get
            {
                return DEFAULT_EXE_CONFIG;
            }
        }

        public static string UserDataPath
        {
            get
            {
                // Per-user roaming application-data folder; unlike the INI-based paths, it has no
                // trailing separator.
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), BRAND_FOLDER, PRODUCT_FOLDER);
            }
        }

        public static string CloudIDUserDataPath
        {
            get
            {
                // Per-user local, non-roaming application-data folder, nested four levels below
                // that root.
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), BRAND_FOLDER, PRODUCT_FOLDER, WEBVIEW2_FOLDER, CLOUD_ID_FOLDER);
            }
        }

        #endregion

        #region Cloud-Hosted Backup Path
        /// <summary>
        /// Returns the base backup path for cloud-hosted companies, taken from the registry
        /// when set and otherwise the default base path
        /// </summary>
        /// <returns>Base path for cloud-hosted backups, ending with a separator</returns>
        private static string GetCloudHostedBackupPath()
        {
            // This default is used when the registry key or value is missing or empty; key?.
            // covers a missing Options key, for which OpenSubKey returns null.
            string basePath = "G:\\Backups\\";  // Default base path
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(FlavorManager.GetProductRegKey() + @"Options"))
            {
                string baseBackupPath = (string)key?.GetValue(@"CloudHostedAltBackupPath");
                if (!string.IsNullOrEmpty(baseBackupPath))
                {
                    // Ensure base path ends with separator
                    if (!baseBackupPath.EndsWith(@"\"))
                        baseBackupPath += @"\";
                    
                    basePath = baseBackupPath;
                }
            }

            return basePath;
        }

        /// <summary>
        /// Constructs the company-specific subfolder for the cloud-hosted backup path.
        /// Sample companies: Sample\SampleCompanyName\FolderName
        /// Other companies: FolderName (last folder of the company path)
        /// </summary>
        /// <param name="companyPath">The company database path</param>
        /// <returns>Company-specific subfolder for the cloud-hosted backup path</returns>
        private static string GetCompanySubfolder(string companyPath)
        {
            string relativePath = string.Empty;
            if (!string.IsNullOrEmpty(companyPath))
            {
                // Handle 8.3 short paths
                companyPath = DALRONO.RALNONO.Framework.Common.Win32.GetLongPathName(companyPath);

                // Extract the last folder name of the company database path
                relativePath = Path.GetFileName(companyPath.TrimEnd('\\'));

                // Check if it's a sample company
                if (FlavorManager.IsSampleCompany(companyPath, string.Empty))
                {
                    // Extract sample company name from path
                    string[] pathParts = companyPath.Split(new[] { '\\' }, StringSplitOptions.RemoveEmptyEntries);
                    // For a sample company the parent folder name is kept as well; for example,
                    // C:\Data\SampleCo\ABC gives Sample\SampleCo\ABC.
                    string sampleCompanyName = pathParts[pathParts.Length - 2]; // Second-to-last folder
                    
                    // Build path: Sample\SampleCompanyName\FolderName
                    relativePath = Path.Combine("Sample", sampleCompanyName, relativePath);
                }
            }

            return relativePath;
        }

        public static string ConstructCloudHostedBackupPathForCompany(string companyPath)
        {
            // Stays empty only if reading the base path throws; after that, a later failure
            // returns whatever path was built so far.
            string fullBackupPath = string.Empty;

            try
            {
                fullBackupPath = GetCloudHostedBackupPath();

                // Append company path to the base backup path
                string relativeCompanyPath = GetCompanySubfolder(companyPath);
                // With a null or empty company path only the base folder is used; otherwise the
                // subfolder is appended with a trailing backslash, and the resulting folder is
                // created if it does not exist.
                if(!string.IsNullOrEmpty(relativeCompanyPath))
                    fullBackupPath = Path.Combine(fullBackupPath, relativeCompanyPath) + @"\";

                // Ensure that the full backup path always exists
                if (!Directory.Exists(fullBackupPath))
                    Directory.CreateDirectory(fullBackupPath);
            }
            catch (Exception ex)
            {
                // Failures, including a folder that cannot be created, are logged and not
                // rethrown.
                ZenvatoLogFile.Instance.ErrorFormat(LogFile.LogCategory.UtilityMessages, "Failed to construct cloud-hosted backup path for company", ex.Message, companyPath);
            }

            return fullBackupPath;
        }
        #endregion

    }
}
