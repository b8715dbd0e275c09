using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.BusinessLogic
{
    /// <summary>
    /// The files attached to one item (a task, an employee's photo, a review, ...): the item's
    /// attachment bundle, whose files are kept in one zip file in the company's ATTACHMENTS folder
    /// (the folder a backup leaves out unless attachments are included), and a temporary folder
    /// the files are extracted to.
    /// </summary>
    public class AddAttachmentModel
    {
        private const string AttachmentsFolderName = "ATTACHMENTS";

        public AddAttachmentModel(AttachmentItemType itemType, Guid itemGuid)
        {
            CurrentBundle = AttachmentBundle.Get(itemGuid);
            if (CurrentBundle.IsAdded)
            {
                CurrentBundle.ItemType = itemType;
            }
            if (string.IsNullOrEmpty(CurrentBundle.ZipFileName))
            {
                CurrentBundle.ZipFileName = CurrentBundle.Guid.ToString("N") + ".zip";
            }
        }

        public AttachmentBundle CurrentBundle { get; private set; }

        /// <summary>The bundle's zip file.</summary>
        public string AttachmentBundlePath
        {
            get { return Path.Combine(AttachmentsFolder, CurrentBundle.ZipFileName); }
        }

        /// <summary>The folder the bundle's files are extracted to.</summary>
        public string TempFilePath
        {
            get { return Path.Combine(Path.GetTempPath(), AttachmentsFolderName, CurrentBundle.Guid.ToString("N")); }
        }

        private static string AttachmentsFolder
        {
            get { return Path.Combine(CompanyContext.Instance.CompanyDataPath, AttachmentsFolderName); }
        }

        /// <summary>True when the bundle already holds a file of that name.</summary>
        public bool CheckForFileExistence(string fileName)
        {
            foreach (Attachment attachment in CurrentBundle.Attachments)
            {
                if (string.Equals(attachment.FileName, fileName, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>Copies the files into the bundle's zip; true when one of them could not be added.</summary>
        public bool AddAttachmentsInZip(string[] fullFilePaths)
        {
            try
            {
                foreach (string path in fullFilePaths)
                {
                    AddAttachmentInZip(path, true);
                }
                return false;
            }
            catch (IOException)
            {
                return true;
            }
            catch (UnauthorizedAccessException)
            {
                return true;
            }
        }

        /// <summary>Copies one file into the bundle's zip, replacing a file of the same name when asked to.</summary>
        public void AddAttachmentInZip(string fullFilePath, bool replace)
        {
            string name = Path.GetFileName(fullFilePath);
            using (ZipArchive zip = OpenZip(ZipArchiveMode.Update))
            {
                ZipArchiveEntry existing = zip.GetEntry(name);
                if (existing != null)
                {
                    if (!replace)
                    {
                        return;
                    }
                    existing.Delete();
                }
                zip.CreateEntryFromFile(fullFilePath, name);
            }
        }

        public void AddAttachment(Attachment attachment)
        {
            CurrentBundle.Attachments.Add(attachment);
        }

        /// <summary>Stores the bundle's attachment records.</summary>
        public void SaveAttachmentList()
        {
            CurrentBundle.Attachments.Save();
        }

        public void RemoveFilesFromZip(string[] fileNames)
        {
            if (!File.Exists(AttachmentBundlePath))
            {
                return;
            }
            using (ZipArchive zip = OpenZip(ZipArchiveMode.Update))
            {
                foreach (string name in fileNames)
                {
                    ZipArchiveEntry entry = zip.GetEntry(name);
                    if (entry != null)
                    {
                        entry.Delete();
                    }
                }
            }
        }

        /// <summary>Takes the attachment's file out of the zip and the attachment out of the bundle.</summary>
        public void RemoveAttachment(Attachment attachment)
        {
            RemoveFilesFromZip(new string[] { attachment.FileName });
            CurrentBundle.RemoveAttachment(attachment);
        }

        /// <summary>
        /// Gives an attached file a new name, in the zip and on its record; the records are stored
        /// at once when saveNow is true.
        /// </summary>
        public void RenameFile(string fileName, string newName, bool saveNow, ref Attachment attachment)
        {
            if (File.Exists(AttachmentBundlePath))
            {
                using (ZipArchive zip = OpenZip(ZipArchiveMode.Update))
                {
                    ZipArchiveEntry entry = zip.GetEntry(fileName);
                    if (entry != null)
                    {
                        ZipArchiveEntry renamed = zip.CreateEntry(newName);
                        using (Stream from = entry.Open())
                        using (Stream to = renamed.Open())
                        {
                            from.CopyTo(to);
                        }
                        entry.Delete();
                    }
                }
            }
            attachment.FileName = newName;
            if (saveNow)
            {
                SaveAttachmentList();
            }
        }

        /// <summary>Removes every attachment of the bundle and its zip file, and stores that.</summary>
        public void Clear()
        {
            foreach (Attachment attachment in CurrentBundle.Attachments.Cast<Attachment>().ToList())
            {
                CurrentBundle.RemoveAttachment(attachment);
            }
            SaveAttachmentList();
            if (File.Exists(AttachmentBundlePath))
            {
                File.Delete(AttachmentBundlePath);
            }
        }

        /// <summary>Extracts the named files of the zip into the temporary folder.</summary>
        public void ExtractFilesFromZip(string[] fileNames)
        {
            Directory.CreateDirectory(TempFilePath);
            using (ZipArchive zip = OpenZip(ZipArchiveMode.Read))
            {
                foreach (string name in fileNames)
                {
                    ZipArchiveEntry entry = zip.GetEntry(name);
                    if (entry != null)
                    {
                        entry.ExtractToFile(Path.Combine(TempFilePath, name), true);
                    }
                }
            }
        }

        /// <summary>Copies an extracted file from the temporary folder to the destination.</summary>
        public void CopyFile(string fileName, string destinationPath)
        {
            File.Copy(Path.Combine(TempFilePath, fileName), destinationPath, true);
        }

        /// <summary>The names of the bundle's files.</summary>
        public List<string> GetFileListForBundle()
        {
            List<string> names = new List<string>();
            foreach (Attachment attachment in CurrentBundle.Attachments)
            {
                names.Add(attachment.FileName);
            }
            return names;
        }

        /// <summary>Deletes the attachment bundle of the item, its records and its zip file.</summary>
        public static void DeleteAttachmentBundle(Guid itemGuid)
        {
            AttachmentBundle bundle = AttachmentBundle.Get(itemGuid);
            if (bundle.IsAdded)
            {
                return;
            }
            string zipPath = string.IsNullOrEmpty(bundle.ZipFileName) ? null : Path.Combine(AttachmentsFolder, bundle.ZipFileName);
            bundle.Delete();
            if (zipPath != null && File.Exists(zipPath))
            {
                File.Delete(zipPath);
            }
        }

        private ZipArchive OpenZip(ZipArchiveMode mode)
        {
            if (mode != ZipArchiveMode.Read && !File.Exists(AttachmentBundlePath))
            {
                Directory.CreateDirectory(AttachmentsFolder);
                using (ZipFile.Open(AttachmentBundlePath, ZipArchiveMode.Create))
                {
                }
            }
            return ZipFile.Open(AttachmentBundlePath, mode);
        }
    }
}
