using System;
using System.Collections.Generic;
using System.Text;
using System.Collections;
using System.IO;
using ZenvatoBusinessLogic = Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.Common;

namespace ZenvatoBackup
{
    /// <summary>
    /// ZenvatoBackup inherits from Backup and adds common features like
    ///  archive backup, form backup, transaction center backup.
    /// </summary>
    public class ZenvatoBackup : Backup
    {
        private static readonly string TRANSACTION_CENTERBACKUP = "Transcenter.sdb";
        private static readonly string TRANSACTION_CENTERFILE = "Transcenter.sdf";

        // note:  generated BackupFileList uses case sensitive string comparison
        // both file name and path strings to avoid unintentionally leaving some files behind.
        // i.e. COMPANY.DAT not covered by *.DAT

        private static readonly string COMPANY_FILE = "COMPANY.DAT";
        private static readonly string COMPANY_SESSION_FILE = "COSESS.DAT";
        private static readonly string COMPANY_FILE_TEMP = "COMPANYX.DAT";
        private static readonly string LOCATOR_FILE = "~PVSW~.LOC";

        private static readonly string PATH_FORMS = @"Forms\";
        private static readonly string PATH_LETTERS = @"Letters\";
        private static readonly string PATH_HISTORIES = @"HISTORIES\";
        private static readonly string PATH_DRAFTS = @"DRAFTS\";
        private static readonly string PATH_ARCHIVES = @"Archives\";

        /// <summary>
        /// Exclusion patterns are relative to the company folder, so only the Archives subtree is
        /// skipped. Archives get their own zip files instead.
        /// </summary>
        private static readonly string ARCHIVE_EXCLUSION = PATH_ARCHIVES + @"*.*";
        private static readonly string ATTACHMENT_EXCLUSION = @"ATTACHMENTS\*.*";

        private static readonly string FORM_FILE_PATTERN = @"???00*.frm";
        private static readonly string PRINTER_FILE_PATTERN = @"???00*.PTR";

        /// <summary>
        /// Minimum PAW version for which an archive backup writes "ARCHIVE" into the zip comment.
        /// The parsed version text is compared as a decimal.
        /// </summary>
        private static readonly int ARCHIVE_VERSION_NUMBER = 15;
        /// <summary>
        /// Separator for the zip comment fields. It is a bare "\n", not Environment.NewLine.
        /// </summary>
        private static readonly string NEWLINE_ONLY = "\n";

        // /////////////////////////////////////////////
        // static members
        private static readonly string ZENVATO_DETAILS_INI = @"Details.ini";
        private static readonly string INI_BACKUP_SECTION = "BackupReminder";
        private static readonly string INI_LAST_DATE = "LastBackupDate";
        private static readonly string INI_INCLUDE_ARCHIVES = "IncludeArchivesInBackup";
        private static readonly string INI_INCLUDE_ATTACHMENTS = "IncludeAttachmentsInBackup";
        public static bool DoingRestore = false;
        // ////////////////////////////////////////////

        private string m_archivePath = string.Empty;
        private string m_companyPath = string.Empty;
        private ZenvatoBackup[] m_archives = null;
        private ZenvatoBackup m_parent = null;
        private System.Diagnostics.Process m_process = new System.Diagnostics.Process();
        private bool m_backupSuccess = true;
        private BackupConfig m_backupConfig;
        private bool m_isArchive;
        /// <summary>
        /// Default constructor.  not availbable to external access.
        /// </summary>
        private ZenvatoBackup():base()
        {
        }
        /// <summary>
        /// Creates a new instance of ZenvatoBackup using a supplied BackupConfig.
        ///  This is the constructor to create a "main" backup.
        /// </summary>
        /// <param name="config">BackupConfig for locating files and prefill methods.</param>
        public ZenvatoBackup(BackupConfig config)
        {
            Config = config;
            this.ArchivePath = string.Empty;
        }

        /// <summary>
        /// Constructor to support IsArchive properties  and archive backup zip file
        ///  creation.
        /// </summary>
        /// <param name="config">BackupConfig containing backup settings.</param>
        /// <param name="archiveOverridePath">Override for the base archive path.</param>
        private ZenvatoBackup(BackupConfig config, string archiveOverridePath)
        {
            Config = config;
            ArchivePath = archiveOverridePath;
        }

        /// <summary>
        /// BackupConfig provides all the initial values need to start a backup.
        /// </summary>
        private BackupConfig Config
        {
            get { return m_backupConfig; }
            set { m_backupConfig =value; }
        }

        /// <summary>
        /// Flags the instance as an archive.  This effectively causes BackupFileName to
        ///  be generated automatically.  Archive backups use attributes of the archive
        ///  file names to generate unique zip file names.s
        /// </summary>
        public bool IsArchive
        {
            get { return m_isArchive; }
            set { m_isArchive = value; }
        }

        /// <summary>
        /// The ArchivePath allows an override to a the base Archive path.
        /// </summary>
        private string ArchivePath
        {
            get { return m_archivePath ; }
            set
            {
                string temp = value;
                // Forces a trailing separator so later string concatenation, such as ArchivePath +
                // file, forms a valid path. A null value would throw here.
                if (!temp.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
                    temp = temp + Path.DirectorySeparatorChar.ToString();
                m_archivePath = temp;
            }
        }

        /// <summary>
        /// Server name is used to access the company
        /// </summary>
        private string ServerName
        {
            get { return Config.DBNServer; }
            set { Config.DBNServer = value; }
        }

        /// <summary>
        /// User id used to authenticate the company database access.
        /// </summary>
        private string User
        {
            get { return Config.UserId; }
            set { Config.UserId = value; }
        }

        /// <summary>
        /// Password may be be empty for null which is interpretted as the defualt for
        ///  the organization.
        /// </summary>
        private string Password
        {
            get { return Config.Password; }
            set { Config.Password = value; }
        }

        /// <summary>
        /// Name of the database
        /// </summary>
        private string DatabaseName
        {
            get { return Config.DBN; }
            set { Config.DBN = value; }
        }

        /// <summary>
        /// BackupArchives if TRUE will backup any company archive files as well
        ///  as the main company database.
        /// </summary>
        private bool BackupArchives
        {
            get { return Config.IncludeArchives; }
            set { Config.IncludeArchives = value; }
        }

        /// <summary>
        /// IncludeCompanyName tells the backup process to use the company name
        ///  to generate a unique file name for the backup file.
        /// </summary>
        private bool IncludeCompanyName
        {
            get { return Config.IncludeCompanyName; }
            set { Config.IncludeCompanyName = value; }
        }

        /// <summary>
        /// CompanyPath gets/sets the full path to the directory containing 
        ///  the company database files.
        /// </summary>
        private string CompanyPath
        {
            get { return m_companyPath; }
            set
            {
                string temp = value;
                // Same rule as ArchivePath: callers join file names directly onto CompanyPath, so
                // it must end with a separator.
                if (!temp.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
                    temp = temp + Path.DirectorySeparatorChar.ToString();
                m_companyPath = temp;
            }
        }

        private ZenvatoBackup Parent
        {
            get { return m_parent; }
            set { m_parent = value; }
        }

        public override bool StartBackup(List<string> fileNamesProcessed)
        {
            // The handler is attached for the whole run and removed at the end. If an exception
            // escapes before the removal, the handler stays attached.
            base.OnFinished += new Backup.FinishedHandler(ZenvatoBackup_OnFinished);
            // Starts pessimistic. Only a ResultSuccess from OnFinished or from base.StartBackup
            // sets this back to true.
            m_backupSuccess = false;

            //start archives first, if they exist and are included
            if (ProcessArchives(this))
            {
                // Archives are zipped before the main database. The first failing archive stops
                // the remaining archives, but the main backup still runs.
                foreach (ZenvatoBackup archive in m_archives)
                {
                    if (archive.DoDatabaseBackup(fileNamesProcessed) == false) break;
                    fileNamesProcessed.Add(archive.BackupFileName);

                }
            }
            //reset and do main db.
            this.IsArchive = false;
            // Restores the main-company state, because ProcessArchives may have set archive paths.
            // Without this, the main zip would be named and filled as an archive.
            this.CompanyPath = m_backupConfig.CompanyPath;
            this.ArchivePath = string.Empty;
            if (DoDatabaseBackup(fileNamesProcessed))
                fileNamesProcessed.Add(BackupFileName);
            base.OnFinished -= new Backup.FinishedHandler(ZenvatoBackup_OnFinished);
            return m_backupSuccess;
        }

        private bool DoDatabaseBackup(List<string> fileNamesProcessed)
        {
            // Main backups get a freshly dated name here. Archive names were already set in
            // ProcessArchives, and any existing file with that name is deleted first.
            if (this.IsArchive == false)
                BackupFileName = Config.BackupPath + BuildBackupFileName(ArchivePath, Config.CompanyName, Config.Suffix);
            else
                if(System.IO.File.Exists(BackupFileName)) System.IO.File.Delete(BackupFileName);//must delete before backup

            CopyFormFiles();
            if (!CopyTransactionFiles())
            {
                m_backupSuccess = false;
                return false;
            }

            // With recursion on, everything under CompanyPath goes into the zip except what
            // AddToZipExclusionList removes.
            RecurseDirectories = true; // note: relies on good default exlusion list
            FileNames.Add(CompanyPath);
            Comment = BuildZipComment();
            RelativePaths = true;

            //currently, Zenvato V1 puts a 1 byte .DAT file in the directory
            //when backup runs exclusively.  google search reveals users find this
            //file and think it's corrupt and delete it.  To avoid this, copy the file to
            //a dummy file for backup and restore exlusively.  Unintended side
            //effects: dummy file is left behind on restore.

            File.Copy(CompanyPath + COMPANY_FILE, CompanyPath + COMPANY_FILE_TEMP, true);

            // Must run before base.StartBackup so that locks, caches, live COMPANY.DAT and the
            // Archives folder stay out of the zip. Attachments are added only when
            // IncludeAttachments is set.
            AddToZipExclusionList(Config.IncludeAttachments);

            // The handler is subscribed on every call and never removed. Each archive pass adds
            // another subscription on the shared zip utility.
            m_zipUtility.ZipMessageEvent += new ZipUtility.ZipMessageHandler(m_zipUtility_ZipMessageEvent);
            m_backupSuccess = base.StartBackup(fileNamesProcessed);

            return m_backupSuccess;
        }

        void ZenvatoBackup_OnFinished(object obj, Backup.ResultCode resultCode)
        {
            m_backupSuccess = resultCode == Backup.ResultCode.ResultSuccess;
        }

        private void m_zipUtility_ZipMessageEvent(object sender, ZipUtilityEventArgs e)
        {
            // because zipUtility is running /asynchronously/,
            // must bubble the exception like this and let backupController
            // handle. this forces the thread to exit.
            if (e.OcurredException != null)
                throw (new ZipUtilityIOException());
                
        }

        /// <summary>
        /// Copies the default form and printer templates into the company folder so they are
        /// included in the zip. Any IO error is swallowed, and the method returns false.
        /// </summary>
        private bool CopyFormFiles() 
        {
            string templatePath = ZenvatoPaths.DataPath + PATH_FORMS;
            string destPath = this.CompanyPath;
            bool success = true;

            try 
            {
                //synchronize default form files
                ArrayList files = new ArrayList(Directory.GetFiles(templatePath, FORM_FILE_PATTERN));
                //also synchronize default printer files
                ArrayList printerFiles = new ArrayList(Directory.GetFiles(templatePath, PRINTER_FILE_PATTERN));
                files.AddRange(printerFiles);
                
                foreach(string file in (string[])files.ToArray(typeof(string))) 
                {
                    FileInfo fileInfo = new FileInfo(file);
                    File.Copy(templatePath + fileInfo.Name, destPath + fileInfo.Name, true);
                }
            }
            catch 
            {
                // swallow file not found
                success = false;
            }
            return success;
        }

        /// <summary>
        /// Recursive copy. File.Copy is called without overwrite, so it throws if a target file
        /// already exists.
        /// </summary>
        private static void CopyDirectory(string sourceDirectory, string targetDirectory)
        {
            // Create the target directory if it doesn't exist
            if (!Directory.Exists(targetDirectory))
            {
                Directory.CreateDirectory(targetDirectory);
            }

            // Copy all files
            foreach (string file in Directory.GetFiles(sourceDirectory))
            {
                string targetFile = Path.Combine(targetDirectory, Path.GetFileName(file));
                File.Copy(file, targetFile);
            }

            // Recursively copy all subdirectories
            foreach (string subDirectory in Directory.GetDirectories(sourceDirectory))
            {
                string targetSubDirectory = Path.Combine(targetDirectory, Path.GetFileName(subDirectory));
                CopyDirectory(subDirectory, targetSubDirectory);
            }
        }

        private bool CopyTransactionFiles() 
        {
            bool success = true;
            try 
            {
                if (File.Exists(CompanyPath + TRANSACTION_CENTERFILE)) 
                {
                    // The live Transcenter.sdf is excluded from the zip, so its copy under the
                    // .sdb name is what gets backed up.
                    File.Copy(CompanyPath + TRANSACTION_CENTERFILE, CompanyPath + TRANSACTION_CENTERBACKUP, true);
                }
            }
            catch 
            {
                success = false;
            }

            return success;
        }

        /// <summary>
        /// Create an ArrayList of filenames for the basePath directory. 
        /// </summary>
        /// <param name="basePath"></param>
        /// <returns></returns>
        public ArrayList BackupFileList(string basePath)
        {
            // Only the top level of the company folder is listed. Letters, HISTORIES and DRAFTS
            // are then walked recursively. Other subfolders, including Archives, are not counted.
            this.RecurseDirectories = false;
            ArrayList mainDbList = this.BuildFileList(basePath);
            this.RecurseDirectories = true;
            ArrayList attachmentList = this.BuildFileList(basePath + PATH_LETTERS);
            ArrayList historiesList = this.BuildFileList(basePath + PATH_HISTORIES);
            ArrayList draftsList = this.BuildFileList(basePath + PATH_DRAFTS);
            mainDbList.AddRange(attachmentList);
            mainDbList.AddRange(historiesList);
            mainDbList.AddRange(draftsList);
            return mainDbList;
        }

        /// <summary>
        /// When called, attempts to process each archive directory.
        /// </summary>
        /// <param name="parent"></param>
        /// <returns></returns>
        private bool ProcessArchives(ZenvatoBackup parent) 
        {

            bool success = false;
            string archiveRootdir = Config.CompanyPath + PATH_ARCHIVES;

            string [] dirnames = null;

            // Each subfolder of Archives is treated as one archive. No folders or an IO error make
            // this return false, and the caller then skips the archive loop.
            if (parent.BackupArchives && Directory.Exists(archiveRootdir)) 
            {
                try 
                {
                    // get directories in archive path, which are effectively 
                    // named archive files
                    dirnames = Directory.GetDirectories(archiveRootdir);

                    if (dirnames != null) 
                    {
                        // create the archive backup object
                        m_archives = new ZenvatoBackup[dirnames.Length];
                    }
                }
                catch 
                {
                    // swallow directory not found io exception
                }
                finally 
                {
                    // success is true only when the array was created and at least one folder
                    // exists. An empty Archives folder gives false.
                    success =  (m_archives != null && m_archives.Length > 0) &&
                                ( dirnames != null && dirnames.Length > 0);
                }

                if (success) 
                {
                    //set some members needed to make a backup happen
                    for (int i = 0; i < m_archives.Length; i++) 
                    {
                        m_archives[i] = new ZenvatoBackup(Config, dirnames[i]);

                        // a series of trivial /compiler satisfying/ sets.
                        m_archives[i].Parent = this;
                        m_archives[i].IsArchive = true;
                        m_archives[i].CompanyPath = dirnames[i];
                        m_archives[i].ArchivePath = dirnames[i];

                        // transfer pertinent backup options
                        m_archives[i].BackupArchives = this.BackupArchives;
                        m_archives[i].IncludeCompanyName = this.IncludeCompanyName;

                        DirectoryInfo archiveDir = new DirectoryInfo(dirnames[i]);
                        // Archive names get no suffix. For example, folder 05-16-2016 gives
                        // BU-MMddyy-ARCHIVE-05-16-2016.ptb when the company name is off.
                        m_archives[i].BackupFileName = Config.BackupPath + m_archives[i].BuildBackupFileName(archiveDir.Name, Config.CompanyName, string.Empty);
                    }                    
                }
            }
            return success;
        }

        private string BuildZipComment() 
        {
            // The algorithm for generating the zip comment is somewhat tricky.
            // the structure of the comment is an ordered collection:
            //
            // fields 1 - 6 are set for all archives.
            // except field 7
            //
            // MSAA46.COM Legacy Option.  Zenvato2, Zenvato 11 Custom Code restore utility
            //  looks for a PAW version number, archive status, and nothing else. 
            //  if a field starts with PAW, 
            //  Peachtre2 will choke if the PAW version < 12
            //  Zenvato2 will choke if the company path is NOT a directory.
            //  Zenvato2 consumes field2 and field3 for archive /tag/ and /descrition/ caption. <shrug>
            //
            // 1.  version field is 2 chars. 
            // 2.  if field1 starts with PAW and field2 == ARCHIVE, field3 is interpretted as
            //      being a archive description, if not NULL. 
            // 3.  if only field is non-PAW, sentinel is field3 == ARCHIVE to recognize archive.  
            //      will ignore field4 - 6, and restore forces company path to current archive and
            //      copies the next reference text into field3. 
            // 4.  field 5 is actually used to make a decision if the backup is actually a company 
            //      -- ARCHIVED company -- otherwise a regular backup/restore with reference text
            //      in DBN and then back to  regular restore.
            //      if field2 == ARCHIVE && field3 == descriptor, fields 4-6 required.
            // 7.  field 7 is the first line of the path name, but this field is implemented as a 
            //      a pointer and length, not a string. The path length can actually be over 150? 
            //      for this reason it is ignored. Good thing.  It can be presumed the presence
            //      of the company path isn't even checked. <shrug>

            string version = string.Empty;
            string archiveStatus =string.Empty;
            string archiveDescription = string.Empty;
            string companyName =string.Empty;
            string companyGUID = string.Empty;

            companyName = Config.CompanyName;

            companyGUID = Config.CompanyGuid;

            // Convert.ToDecimal throws on non-numeric version text, which fails the backup. Only
            // archive instances, whose Parent is set, can be marked ARCHIVE.
            string versionText = ZenvatoBusinessLogic.CompanyContext.ParseVersionTxt(Config.CompanyPath);
            version = string.Format("PAW{0}", versionText);

            // archives require a minimum version.  include archive information
            decimal versionNumber = Convert.ToDecimal(versionText);

            // MSAA46.COM expects archives, if company path exists
            if (Parent != null && versionNumber >= ARCHIVE_VERSION_NUMBER)
            {
                archiveStatus = "ARCHIVE";
                if (Sage.Zenvato.BusinessLogic.Company.InstanceAllocated)
                {
                    archiveDescription = ZenvatoBusinessLogic.Company.Instance.ArchiveDescription;
                }
                else
                {
                    archiveDescription =  string.Format("Archived company {0}", Config.CompanyName);
                }
            }
            else 
            {
                // MSAA46.COM expects non-archive not PAW
                archiveStatus += "NONARCHIVE";
                archiveDescription = "NULL";
            }
            // Layout: PAW<ver>\nSTATUS\nDESCRIPTION\nCompanyName\nGUID\n. Each field, including
            // the last, ends with "\n".
            return string.Format(
                "{1}{0}{2}{0}{3}{0}{4}{0}{5}{0}", 
                NEWLINE_ONLY, // field separator
                version,
                archiveStatus, // used to check archive
                archiveDescription,
                companyName, 
                companyGUID
                );

        }

        /// <summary>
        /// Adds exclusionary patterns its instance of DotNetZipUtility.
        /// </summary>
        /// <param name="indcludeAttachments">True to include attachments directory.</param>
        private void AddToZipExclusionList(bool indcludeAttachments)
        {
            base.AddToExclusionList("*.LCK");
            base.AddToExclusionList("*.PTL");
            base.AddToExclusionList("*.PTB");
            base.AddToExclusionList("*.CAC");
            base.AddToExclusionList(COMPANY_FILE);
            base.AddToExclusionList(COMPANY_SESSION_FILE);
            base.AddToExclusionList(TRANSACTION_CENTERFILE);
            base.AddToExclusionList(LOCATOR_FILE);
            base.AddToExclusionList(ARCHIVE_EXCLUSION);
            if (!indcludeAttachments)
                base.AddToExclusionList(ATTACHMENT_EXCLUSION);

        }

       /// <summary>
        /// Overloaded version of BuildBackupFileName() uses company name from context to build
        ///  the backup zip file.
        /// </summary>
        /// <param name="archiveDirectoryName">Directory name of archive directory ie 05-16-2016.</param>
        /// <returns>"BU + company name + current date + archive directory name + .ptb"</returns>
        public string BuildBackupFileName(string archiveDirectoryName)
        {
            string namePrefix = "BU";
            if (IncludeCompanyName && ZenvatoBusinessLogic.Company.InstanceAllocated)
                namePrefix = ZenvatoBusinessLogic.Company.Instance.CompanyName;

            return BuildBackupFileName(archiveDirectoryName, namePrefix, Config.Suffix);
        }

        /// <summary>
        /// Builds a zip file name, by company name, current date, and optional archive directory
        ///  name.
        /// </summary>
        /// <param name="archiveDirectoryName">Directory name of archive directory ie 05-16-2016.</param>
        /// <param name="namePrefix">Name of the company or other name prefix.</param>
        /// <param name="suffix">File suffix ie 02</param>
        /// <returns>"BU + company name + current date + archive directory name + .ptb"</returns>
        public string BuildBackupFileName(string archiveDirectoryName, string namePrefix, string suffix)
        {
            string archiveName = "";
            // The company name is used only when IncludeCompanyName is set and the name is
            // non-empty. Otherwise the prefix is "BU".
            if (!IncludeCompanyName || String.IsNullOrEmpty(namePrefix))
                namePrefix = "BU";

            archiveName = DefaultFileName(namePrefix,suffix);
            // The archive tag is added only for archive instances with BackupArchives on. An empty
            // archive name produces a plain dated name.
            if (!String.IsNullOrEmpty(archiveDirectoryName) && IsArchive && BackupArchives)
            {
                archiveName = archiveName + "-ARCHIVE-" + archiveDirectoryName;
            }

            archiveName += ".ptb";
            return archiveName;
        }

        private string DefaultFileName(string fileName, string suffix)
        {
            string defaultName = string.Empty;
            // The date uses the local clock. For example, 5 March 2024 gives 030524, so names
            // repeat only within the same day.
            string today = System.DateTime.Now.ToString("MMddyy"); //static date format

            if (fileName.Length > 0)
                defaultName = fileName + "-" + today;
            else
                defaultName = today;
            // sanitize
            defaultName = System.Text.RegularExpressions.Regex.Replace(defaultName, "[?:\\/*\"<>|\\\\]", string.Empty);
            return defaultName + suffix;
        }

        internal string EstimateBackupSize(string destinationFile)
        {
            int Compress_factor = 4;
            ArrayList fileList = BackupFileList(Config.CompanyPath);
            double sizeMB = TotalFileSize(fileList);
            // Assumes 4:1 compression. For example, 400 MB of source data is estimated at 100 MB.
            sizeMB = (sizeMB / 1024 / 1024) / Compress_factor;

            // UNC paths (\\server) skip the removable-drive check. The destination must be at
            // least 2 characters long, or Substring throws.
            if (destinationFile.Substring(0, 2) != @"\\")
            {
                DriveInfo diDest = new DriveInfo(destinationFile);
                if (diDest.DriveType == DriveType.Removable)
                {
                    // this shows... while compress backup file is smaller than the sourcefile,
                    // it's happened that the compressed file size > media size. (when a 630k floppy set as a destination)
                    // That would induce an failure and rollback-deletion.
                    // Further, the same size Database just modified the achiev-flag, the compressed size ratio changed.
                    decimal numberOfDisk = (decimal)sizeMB / (decimal)(diDest.TotalSize / (1024 * 1024));

                    return string.Format(ResourceManager.Instance.GetString("Backup.BackupDisketteWarning"),
                                Sage.Zenvato.BusinessLogic.Company.Instance.CompanyName, numberOfDisk);
                }
            }
            // Sizes above 1 MB show whole MB, and smaller sizes show one decimal, for example 0.3.
            string format = sizeMB > 1 ? "{0:0}" : "{0:0.0}";
            return string.Format(ResourceManager.Instance.GetString("Backup.BackupFileSize"), string.Format(format, sizeMB));
        }
        internal double EstimateBackupSizeDouble(string destinationFile)
        {
            int Compress_factor = 4;
            ArrayList fileList = BackupFileList(Config.CompanyPath);
            double size = TotalFileSize(fileList);
            // Returns bytes divided by 4, with no MB conversion, unlike EstimateBackupSize.
            return size / Compress_factor;
        }

        /// <summary>
        /// Gets a value from the Details.ini file
        /// </summary>
        /// <param name="companyPath">Full path to the files including
        /// the trailing slash.</param>
        /// <returns></returns>
        public static string GetBackupOption(string companyPath, string key, string defaultValue)
        {
            IniFile iniFile = new IniFile(companyPath + ZENVATO_DETAILS_INI);
            return iniFile.ReadValue(INI_BACKUP_SECTION, key, defaultValue);

        }

        /// <summary>
        /// Sets the value of the Details.ini file.
        /// </summary>
        /// <param name="companyPath"></param>
        /// <param name="key"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public static bool SetBackupOption(string companyPath, string key, string value)
        {
            IniFile iniFile = new IniFile(companyPath + ZENVATO_DETAILS_INI);
            bool success = false;
            try
            {
               // Write failures are swallowed. The result is false on failure and is never thrown.
               success =  iniFile.WriteValue(INI_BACKUP_SECTION, key, value);
            }
            catch //swallow write fail.
            {
            }

            return success;
        }

        /// <summary>
        /// Updates the details.ini date and counters.
        /// </summary>
        /// <param name="includeArchives">True if backup included archives.</param>
        /// <param name="includeAttachments">True if backup included attachments</param>
        /// <returns></returns>
        public bool UpdateDetailsINI(bool includeArchives, bool includeAttachments)
        {
            bool success = false;

            bool dateWrite = false;
            bool archiveWrite = false;
            bool attachmentWrite = false;
            
            try
            {
                string today = System.DateTime.Now.ToString("MM/dd/yy"); 

                dateWrite = SetBackupOption(Config.CompanyPath, 
                    INI_LAST_DATE, today);
                
                archiveWrite = SetBackupOption(Config.CompanyPath, 
                    INI_INCLUDE_ARCHIVES, includeArchives ? "1" :"0");

                attachmentWrite = SetBackupOption(Config.CompanyPath, 
                    INI_INCLUDE_ATTACHMENTS, includeAttachments ? "1" : "0");
                // The non-short-circuit & makes the result true only if all three writes
                // succeeded. A failed write still returns false without throwing.
                success =  dateWrite & archiveWrite & attachmentWrite;
            }
            catch (Exception)
            {
                throw new BackupUpdateIniFailedException();
            }

            return success;
        }
    }
}
