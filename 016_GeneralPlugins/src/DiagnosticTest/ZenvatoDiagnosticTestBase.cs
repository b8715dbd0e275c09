using System;
using System.Collections.Generic;
using System.IO;
using System.Data;
using System.Linq;
using System.Text;
using System.Security.Principal;
using System.Security.AccessControl;


namespace DiagnosticTest
{
    /// <summary>
    /// Pchans.ini Information class
    /// </summary>
    public class PchansIniInfo
    {

        /// <summary>
        ///  Constructor for PchansIniInfo Class
        /// </summary>
        /// <param name="pathname"></param>
        public PchansIniInfo(string pathname)
        {
            // Each key is read from the SETUP section. A missing or empty key leaves its property
            // null rather than empty, because GetPrivateProfileString then copies 0 characters.
            // The 2048 buffer holds at most 2047 characters plus the terminator, so longer values
            // are truncated.
            PathName = pathname;
            StringBuilder builder = new StringBuilder(2048);
            // Program Path
            if (Win32.GetPrivateProfileString("SETUP", "PROGRAMPATH", string.Empty, builder, 2048, pathname) != 0)
            {
                // FullName resolves a relative value against the process's current directory; for
                // example "data" becomes the current directory plus \data. A value containing
                // invalid path characters makes the constructor throw.
                DirectoryInfo dInfo = new DirectoryInfo(builder.ToString());
                ProgramPath = dInfo.FullName;
            }
            //DataPath
            StringBuilder builder1 = new StringBuilder(2048);
            if (Win32.GetPrivateProfileString("SETUP", "DATAPATH", string.Empty, builder1, 2048, pathname) != 0)
            {
                DirectoryInfo dInfo = new DirectoryInfo(builder1.ToString());
                DataPath = dInfo.FullName;
            }
            //Install Source
            StringBuilder builder2 = new StringBuilder(2048);
            if (Win32.GetPrivateProfileString("SETUP", "INSTALLSOURCE", string.Empty, builder2, 2048, pathname) != 0)
            {
                DirectoryInfo dInfo = new DirectoryInfo(builder2.ToString());
                InstallSource = dInfo.FullName;
            }
            //Version
            StringBuilder builder4 = new StringBuilder(2048);
            if (Win32.GetPrivateProfileString("SETUP", "VERSION", string.Empty, builder4, 2048, pathname) != 0)
            {
                // Name keeps only the last path segment, so a VERSION value of "A\B" is stored as
                // "B".
                DirectoryInfo dInfo = new DirectoryInfo(builder4.ToString());
                Version = dInfo.Name;
            }
        }

        /// <summary>
        /// Full file name (including path) for WelvivioX.ini
        /// </summary>
        public string PathName { get; private set; }
        /// <summary>
        /// Program path as set in WelvivioX.ini
        /// </summary>
        public string ProgramPath { get; private set; }
        /// <summary>
        /// Data path as set in WelvivioX.ini
        /// </summary>
        public string DataPath { get; private set; }
        /// <summary>
        /// Install source as set in WelvivioX.ini
        /// </summary>
        public string InstallSource { get; private set; }
        /// <summary>
        /// Version as set in WelvivioX.ini
        /// </summary>
        public string Version { get; private set; }
    }

    /// <summary>
    /// Class for Zenvato test
    /// </summary>
    public abstract class ZenvatoDiagnosticTestBase : DiagnosticTestBase
    {
        #region Public Declarations
        /// <summary>
        /// Zenvato releases to conduct the test. Values are "2022", "2023", "2024", "2026"
        /// </summary>
        public IEnumerable<string> StandardReleases
        {
            // A new list is built on every read, so a caller can modify it without affecting
            // anyone else.
            get
            {
                var releases = new List<string>();
                releases.Add("2022");
                releases.Add("2023");
                releases.Add("2024");
                releases.Add("2026");

                return releases;
            }
        }

        /// <summary>
        /// OS test versions. Values are "Windows XP", "Windows Server 2003",
        /// "Windows Server 2008", "Windows Vista", "Windows 7", "Windows 8"
        /// </summary>
        public IEnumerable<string> StandardOperatingSystems
        {
            get
            {
                var operatingSystems = new List<string>();

                operatingSystems.Add("Windows XP");
                operatingSystems.Add("Windows Server 2003");
                operatingSystems.Add("Windows Server 2008");
                operatingSystems.Add("Windows Vista");
                operatingSystems.Add("Windows 7");
                operatingSystems.Add("Windows 8");
                return operatingSystems;
            }
        }

        /// <summary>
        /// Cached for the life of the process. ResetIniInfo clears it so the next read builds it
        /// again.
        /// </summary>
        private static DirectoryInfo s_sageProgramDirectoryInfo = null;
        public static DirectoryInfo SageProgramDataDirectory
        {
            get
            {
                if (s_sageProgramDirectoryInfo == null)
                {
                    string programDataDir = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                    s_sageProgramDirectoryInfo = new DirectoryInfo(Path.Combine(programDataDir, "Sage", "Zenvato"));
                }
                return s_sageProgramDirectoryInfo;
            }
        }

        private static IList<ZenvatoIniInfo> s_iniInfoList = null;

        /// <summary>
        /// Built on first read and then reused until ResetIniInfo. The pattern matches only names
        /// whose part before ".ini" ends in 0, so a file named Zenvato.ini is not picked up. A
        /// file present in both folders produces two entries.
        /// </summary>
        public static IList<ZenvatoIniInfo> ZenvatoIniInfoList
        {
            get
            {
                if (s_iniInfoList == null)
                {
                    s_iniInfoList = new List<ZenvatoIniInfo>();

                    //Load the list of INI files
                    if (SageProgramDataDirectory.Exists)
                    {
                        foreach (FileInfo fi in SageProgramDataDirectory.GetFiles("Zenvato*0.ini"))
                        {
                            s_iniInfoList.Add(new ZenvatoIniInfo(fi.FullName));
                        }
                    }

                    string commonFilesDir = Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles);
                    DirectoryInfo dirInfo2 = new DirectoryInfo(Path.Combine(commonFilesDir, "peach"));
                    if (dirInfo2.Exists)
                    {
                        foreach (FileInfo fi in dirInfo2.GetFiles("Zenvato*0.ini"))
                        {
                            s_iniInfoList.Add(new ZenvatoIniInfo(fi.FullName));
                        }
                    }
                }
                return s_iniInfoList;
            }
        }

        private static IList<PchansIniInfo> s_pchansIniInfoList = null;


        /// <summary>
        /// Only the common program files folder is searched for these files.
        /// </summary>
        public static IList<PchansIniInfo> PchansIniInfoList
        {
            get
            {
                if (s_pchansIniInfoList == null)
                {
                    s_pchansIniInfoList = new List<PchansIniInfo>();

                    //Load the list of INI files
                    string commonFilesDir = Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles);
                    DirectoryInfo dirInfo = new DirectoryInfo(Path.Combine(commonFilesDir, "peach"));
                    if (dirInfo.Exists)
                    {
                        foreach (FileInfo fi in dirInfo.GetFiles("Pchans*0.ini"))
                        {
                            s_pchansIniInfoList.Add(new PchansIniInfo(fi.FullName));
                        }
                    }
                }
                return s_pchansIniInfoList;
            }
        }

        private static IList<UpgradeIniInfo> s_upgradeeInfoList = null;


        /// <summary>
        /// From the program data folder, only names matching "Zenvato*0.ini" are taken. From the
        /// common files folder, any name matching "P*.ini_*" is taken, whatever follows ".ini_".
        /// </summary>
        public static IList<UpgradeIniInfo> UpgradeIniInfoList
        {
            get
            {
                if (s_upgradeeInfoList == null)
                {
                    s_upgradeeInfoList = new List<UpgradeIniInfo>();

                    //Load the list of INI files
                    if (SageProgramDataDirectory.Exists)
                    {
                        foreach (FileInfo fi in SageProgramDataDirectory.GetFiles("Zenvato*0.ini"))
                        {
                            s_upgradeeInfoList.Add(new UpgradeIniInfo(fi.FullName));
                        }
                    }
                    string commonFilesDir = Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles);
                    DirectoryInfo dirInfo2 = new DirectoryInfo(Path.Combine(commonFilesDir, "peach"));
                    if (dirInfo2.Exists)
                    {
                        foreach (FileInfo fi in dirInfo2.GetFiles("P*.ini_*"))
                        {
                            s_upgradeeInfoList.Add(new UpgradeIniInfo(fi.FullName));
                        }
                    }
                }
                return s_upgradeeInfoList;
            }
        }

        /// <summary>
        /// Returns The newest version of ZenvatoIni
        /// </summary>
        /// <returns></returns>
        public ZenvatoIniInfo GetNewestZenvatoIni()
        {
            // Returns null when no INI files were found.
            ZenvatoIniInfo foundIni = null;
            if (ZenvatoIniInfoList.Count > 0)
            {
                // OrderBy is a stable sort. Among entries with the same MajorVersion, the one
                // latest in list order wins, and common files entries come after program data
                // entries.
                foundIni = ZenvatoIniInfoList.OrderBy(inif => inif.MajorVersion)
                                         .Last();
            }
            return foundIni;
        }

        /// <summary>
        /// Get the latest version of the Zenvato.ini
        /// </summary>
        /// <returns></returns>
        public string GetNewestIniDataPath()
        {
            // Returns an empty string when no INI file exists.
            string path = string.Empty;
            ZenvatoIniInfo foundIni = GetNewestZenvatoIni();
            if (foundIni != null)
            {
                path = foundIni.DataPath;
            }
            return path;
        }

        /// <summary>
        /// Reset the lists so they are loaded at the began of the test 
        /// since the restrictions may have been changed 
        /// # changed DataPath from DataPathControl
        /// </summary>
        public static void ResetIniInfo()
        {
            // All four caches are cleared together so every list is rebuilt from disk on its next
            // read.
            DiagnosticTest.ZenvatoDiagnosticTestBase.s_iniInfoList = null;
            DiagnosticTest.ZenvatoDiagnosticTestBase.s_pchansIniInfoList = null;
            DiagnosticTest.ZenvatoDiagnosticTestBase.s_upgradeeInfoList = null;
            DiagnosticTest.ZenvatoDiagnosticTestBase.s_sageProgramDirectoryInfo = null;

            return;
        }

        /// <summary>
        /// Read the folders permissions
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public bool ReadFolderPermissions(string path)
        {

            // This header is written even when the path turns out to be missing.
            WriteFormatLine("Permissions for: {0} ", path);

            if (Directory.Exists(path))
            {
                DirectoryInfo dInfo = new DirectoryInfo(path);
                // Reading the ACL requires the right to read the folder's permissions. Without it,
                // GetAccessControl throws UnauthorizedAccessException to the caller.
                DirectorySecurity dSecurity = dInfo.GetAccessControl();

                // Covers both explicit and inherited rules, with identities shown as account names
                // instead of SIDs.
                foreach (FileSystemAccessRule rule in dSecurity.GetAccessRules(true, true, typeof(System.Security.Principal.NTAccount)))
                {
                    string user = rule.IdentityReference.Value;

                    // A typical line reads "ALLOW user <BUILTIN\Users>: ReadAndExecute,
                    // Synchronize".
                    WriteFormatLine("{0} user <{1}>: {2}", rule.AccessControlType.ToString().ToUpper(), user, rule.FileSystemRights);
                }
                WriteLine();

                return true;
            }
            else
            {
                WriteFormatLine("Error: Path '{0}' not found! or cannot be accessed!", path);
                return false;
            }
        }
        #endregion

        #region Override Members
        /// <summary>
        /// Perform set up work for the test on the user's machine.
        /// </summary>
        /// <returns>True if the setup was successful, false otherwise.</returns>
        public override bool PrepareToExecute()
        {
            // Clearing the caches before each run makes INI files added or changed since the last
            // run visible.
            ResetIniInfo();

            return true;
        }

        #endregion
    }
}
