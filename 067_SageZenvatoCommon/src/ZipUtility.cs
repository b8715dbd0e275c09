using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using Ionic.Zip;

namespace Sage.Zenvato.Common
{
    /// <summary>
    /// Reports an error met on one file while a zip is written or read.
    /// </summary>
    public class ZipUtilityEventArgs : EventArgs
    {
        public ZipUtilityEventArgs(string fileName, Exception ocurredException)
        {
            FileName = fileName;
            OcurredException = ocurredException;
        }

        public string FileName { get; private set; }
        public Exception OcurredException { get; private set; }
    }

    /// <summary>
    /// Zips files and folders into BackupFileName and unzips it into DestinationPath (DotNetZip).
    /// FileNames holds files, folders or wildcard patterns; names matching the exclusion list
    /// (a file name or a folder name, wildcards allowed) stay out of the zip.
    /// </summary>
    public class ZipUtility
    {
        public enum ResultCode
        {
            Successful,
            SUCCESS = Successful,
            OperationCompletedNoError = Successful,
            FailedOverwrite,
            FailedReadFile,
            FailedCreateZip,
            FailedComplete,
            FailedGeneral
        }

        public delegate void ZipMessageHandler(object sender, ZipUtilityEventArgs e);

        public event ZipMessageHandler ZipMessageEvent;

        private readonly List<Regex> m_exclusions = new List<Regex>();

        public ZipUtility()
        {
            ExtractPaths = true;
        }

        public string BackupFileName { get; set; }
        public string DestinationPath { get; set; }
        public ArrayList FileNames { get; set; }
        public bool RecurseDirectories { get; set; }
        /// <summary>True: a folder's files go in under paths relative to that folder.</summary>
        public bool RelativePath { get; set; }
        /// <summary>True: unzipped files keep the folders they have in the zip.</summary>
        public bool ExtractPaths { get; set; }
        public string Comment { get; set; }

        public void AddToExclusionList(string pattern)
        {
            m_exclusions.Add(new Regex("^" + Regex.Escape(pattern).Replace(@"\*", ".*").Replace(@"\?", ".") + "$",
                RegexOptions.IgnoreCase));
        }

        /// <summary>
        /// Reads the comment of an existing zip into Comment.
        /// </summary>
        public void LoadZip(string zipFileName)
        {
            using (ZipFile zip = ZipFile.Read(zipFileName))
            {
                Comment = zip.Comment;
            }
        }

        public ResultCode Compress()
        {
            List<KeyValuePair<string, string>> entries = new List<KeyValuePair<string, string>>();
            try
            {
                foreach (object item in FileNames ?? new ArrayList())
                {
                    Collect((string)item, entries);
                }
            }
            catch (Exception ex)
            {
                Raise(null, ex);
                return ResultCode.FailedReadFile;
            }

            try
            {
                using (ZipFile zip = new ZipFile())
                {
                    zip.UseZip64WhenSaving = Zip64Option.AsNecessary;
                    foreach (KeyValuePair<string, string> entry in entries)
                    {
                        zip.AddFile(entry.Key, entry.Value);
                    }
                    zip.Comment = Comment;
                    zip.Save(BackupFileName);
                }
            }
            catch (IOException ex)
            {
                Raise(BackupFileName, ex);
                return ResultCode.FailedReadFile;
            }
            catch (Exception ex)
            {
                Raise(BackupFileName, ex);
                return ResultCode.FailedCreateZip;
            }
            return ResultCode.Successful;
        }

        public ResultCode DeCompress()
        {
            if (!File.Exists(BackupFileName))
            {
                Raise(BackupFileName, new FileNotFoundException(null, BackupFileName));
                return ResultCode.FailedReadFile;
            }
            try
            {
                using (ZipFile zip = ZipFile.Read(BackupFileName))
                {
                    Comment = zip.Comment;
                    zip.FlattenFoldersOnExtract = !ExtractPaths;
                    foreach (ZipEntry entry in zip)
                    {
                        try
                        {
                            entry.Extract(DestinationPath, ExtractExistingFileAction.OverwriteSilently);
                        }
                        catch (IOException ex)
                        {
                            Raise(entry.FileName, ex);
                            return ResultCode.FailedOverwrite;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Raise(BackupFileName, ex);
                return ResultCode.FailedGeneral;
            }
            return ResultCode.Successful;
        }

        // Adds (file on disk, folder in the zip) pairs for one FileNames item.
        private void Collect(string item, List<KeyValuePair<string, string>> entries)
        {
            if (Directory.Exists(item))
            {
                AddFolder(item, RelativePath ? string.Empty : ArchiveFolder(item), entries);
                return;
            }
            string folder = Path.GetDirectoryName(Path.GetFullPath(item));
            string pattern = Path.GetFileName(item);
            if (pattern.IndexOfAny(new[] { '*', '?' }) < 0 && !File.Exists(item))
            {
                throw new FileNotFoundException(null, item);
            }
            foreach (string file in Directory.GetFiles(folder, pattern))
            {
                if (!IsExcluded(Path.GetFileName(file)))
                {
                    entries.Add(new KeyValuePair<string, string>(file, RelativePath ? string.Empty : ArchiveFolder(folder)));
                }
            }
        }

        private void AddFolder(string folder, string inZip, List<KeyValuePair<string, string>> entries)
        {
            foreach (string file in Directory.GetFiles(folder))
            {
                if (!IsExcluded(Path.GetFileName(file)))
                {
                    entries.Add(new KeyValuePair<string, string>(file, inZip));
                }
            }
            if (!RecurseDirectories)
            {
                return;
            }
            foreach (string sub in Directory.GetDirectories(folder))
            {
                string name = Path.GetFileName(sub);
                if (!IsExcluded(name))
                {
                    AddFolder(sub, inZip.Length == 0 ? name : inZip + "/" + name, entries);
                }
            }
        }

        private bool IsExcluded(string name)
        {
            return m_exclusions.Exists(r => r.IsMatch(name));
        }

        // The full path without its root, as zips hold absolute paths.
        private static string ArchiveFolder(string folder)
        {
            string full = Path.GetFullPath(folder);
            return full.Substring(Path.GetPathRoot(full).Length).Replace('\\', '/');
        }

        private void Raise(string fileName, Exception ex)
        {
            ZipMessageHandler handler = ZipMessageEvent;
            if (handler != null)
            {
                handler(this, new ZipUtilityEventArgs(fileName, ex));
            }
        }
    }
}
