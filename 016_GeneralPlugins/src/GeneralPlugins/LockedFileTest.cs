/*
 * Looks for files in a data folder that another process holds open, by trying to open each one
 * with no sharing allowed. The folder comes either from every entry of the base class's INI list
 * or from one folder picked in the options dialog. The m_checkIniFiles flag, set by SetOptions,
 * chooses between these and also makes the dialog start at the newest INI data path. For each
 * folder, ExecuteLockedFileTest first vets the drive, then gets candidate files from
 * GetFilesToCheckLockedFiles and tests each one. Without a prior SetOptions call, the default flag
 * makes Execute scan the INI data paths.
 */
using System;
using System.Collections.Generic;
using Microsoft.VisualBasic;
using System.IO;
using DiagnosticTest;
using System.Windows.Forms;

namespace GeneralPlugins
{
    public class LockedFileTest : ZenvatoDiagnosticTestBase, IDiagnosticTest
    {

        public string Name { get { return "Locked Files Check"; } }
        public string Description { get { return "Check for locked/open files in the data path"; } }
        public string Category { get { return "File Status"; } }

        public IEnumerable<string> Releases
        {
            get { return StandardReleases; }
        }

        public IEnumerable<string> Products
        {
            get { return new List<string>(); }
        }

        public IEnumerable<string> OperatingSystems
        {
            get { return StandardOperatingSystems; }
        }

        public string Version { get { return "1.0"; } }
        /// <summary>
        /// True by default, so a run without the options dialog scans the INI data paths.
        /// </summary>
        private bool m_checkIniFiles = true;
        /// <summary>
        /// Read by Execute only when m_checkIniFiles is false; empty until SetOptions stores a
        /// choice.
        /// </summary>
        private string m_folderPath = string.Empty;

        public override bool HasOptions
        {
            get { return (true); }
        }

        public override void SetOptions()
        {
            // Read on every call, so the dialog's default always reflects the current newest INI
            // data path.
            string iniPath = GetNewestIniDataPath();
            // While INI checking is on, the remembered folder is replaced so the dialog opens at
            // the INI path.
            if (m_checkIniFiles)
            {
                m_folderPath = iniPath;
            }
            using (FolderBrowserDlg fDlg = new FolderBrowserDlg())
            {
                fDlg.CheckIniFiles = this.m_checkIniFiles;
                fDlg.SelectedPath = m_folderPath;
                fDlg.DefaultIniDataPath = iniPath;
                fDlg.Description = "Which folder do you want to run the locked files test on?";
                fDlg.Text = string.Format("{0} Options", Name);
                DialogResult res = fDlg.ShowDialog();
                // Only OK copies the folder and flag back; Cancel leaves both fields as they were.
                if (res == DialogResult.OK)
                {
                    m_folderPath = fDlg.SelectedPath;
                    m_checkIniFiles = fDlg.CheckIniFiles;
                }
            }
        }
        public bool Execute()
        {
            bool success = false;
            if (m_checkIniFiles)
            {
                if (ZenvatoIniInfoList.Count > 0)
                {
                    foreach (ZenvatoIniInfo pIni in ZenvatoIniInfoList)
                    {
                        // Each entry is scanned in turn, and success is set once the list is
                        // non-empty, even if some paths cannot be checked.
                        ExecuteLockedFileTest(pIni.DataPath);
                    }
                    success = true;
                }
                else
                {
                    WriteLine();
                    WriteFormatLine("A Zenvato or Sage 50 data path could not be detected.  Click Options to choose a folder manually");
                }
            }
            else
            {
                // The stored folder is passed on as is; the drive check inside decides whether it
                // can be scanned.
                ExecuteLockedFileTest(m_folderPath);
                success = true;
            }

            return success;
        }

        private void ExecuteLockedFileTest(string dataPath)
        {
            // The path is expanded first, so the drive lookup, the printed name and the file
            // listing all use the same text.
            dataPath = FileSystemUtilities.GetDirectoryFullPath(dataPath);

            var pathDriveType = FileSystemUtilities.GetDriveTypeForPath(dataPath);
            WriteLine();
            switch (pathDriveType)
            {
                case System.IO.DriveType.CDRom:
                case System.IO.DriveType.Fixed:
                case System.IO.DriveType.Ram:
                case System.IO.DriveType.Removable:
                    WriteFormatLine("Checking Data Path: {0} -- to look for opened files:", dataPath);
                    break;
                case System.IO.DriveType.Network:
                    string UNC = string.Empty;
                    switch (FileSystemUtilities.GetUniversalName(dataPath, ref UNC))
                    {
                        // Both results print the UNC form, but the files are still read through
                        // dataPath.
                        case FileSystemUtilities.UncResults.Success:
                        case FileSystemUtilities.UncResults.LocalPath:
                            WriteFormatLine("Checking Data Path: {0} -- to look for opened files:", UNC);
                            break;
                        // UNC errors end this path's scan, as do Unknown and NoRootDirectory
                        // drives below; any other UNC result, such as Empty, falls through and the
                        // scan goes on.
                        case FileSystemUtilities.UncResults.ConnectionError:
                            WriteFormatLine("Data Path: {0} -- This network connection does not exist. Impossible to look for opened files.", dataPath);
                            return;
                        case FileSystemUtilities.UncResults.OtherError:
                            WriteFormatLine("Data Path: {0} -- An error occur when try to obtain the UNC. Impossible to look for opened files.", dataPath);
                            return;
                    }
                    break;
                case System.IO.DriveType.Unknown:
                    WriteFormatLine("Data Path: {0} -- Unknown drive. Impossible to look for opened files.", dataPath);
                    return;
                case System.IO.DriveType.NoRootDirectory:
                    WriteFormatLine("Data Path: {0} -- This connection has an unknown drive. Impossible to look for open files.", dataPath);
                    return;
            }
            IList<string> pathsToCheck = GetFilesToCheckLockedFiles(dataPath);
            if (pathsToCheck.Count > 0)
            {
                WriteLine();
                bool lockedFiles = false;
                FileStream fs = null;

                foreach (string fileToCheck in pathsToCheck)
                {
                    // FileShare.None makes the open fail with IOException while another handle is
                    // open on the file; only that exception is reported as Open.
                    try
                    {
                        // Opens the file if it is available to read, otherwise, throws the exception
                        fs = File.Open(fileToCheck, System.IO.FileMode.Open, FileAccess.Read, FileShare.None);
                    }
                    catch (IOException)
                    {
                        WriteFormatLine("File Name: {0} -- Status: Open", fileToCheck);
                        lockedFiles = true;
                    }
                    finally
                    {
                        // Closes the stream at once so the check itself does not leave the file
                        // locked for the next checks.
                        if (fs != null)
                            fs.Close();
                    }
                }

                if (!lockedFiles)
                {
                    WriteLine("No open files were found");
                }
            }
            else
            {
                WriteLine();
                WriteLine("No files to check were found");
            }
        }

        /// <summary>
        /// Lists only the folder's top-level files and skips .TXT, .CHM and .HLP in any letter case
        /// through ToUpper, so "ReadMe.txt" is dropped and "Data.BTR" kept; a folder that does not
        /// exist gives an empty list.
        /// </summary>
        public IList<string> GetFilesToCheckLockedFiles(string dataPath)
        {
            IList<string> files = new List<string>();

            DirectoryInfo di = new DirectoryInfo(dataPath);
            if (di.Exists)
            {
                foreach (System.IO.FileInfo f in di.GetFiles())
                {
                    string ext = f.Extension.ToUpper();
                    if ((ext != ".TXT") && (ext != ".CHM") && (ext != ".HLP"))
                    {
                        files.Add(f.FullName);
                    }
                }
            }
            return (files);
        }

    }
}
