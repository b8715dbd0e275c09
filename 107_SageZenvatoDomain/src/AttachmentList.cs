using System;
using System.Collections;
using System.Collections.Generic;
using bll = Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.Domain.Exceptions;
using Sage.Collaboration;
using Sage.Collaboration.Common;
using Sage.DALRONO.RALNONO.Framework;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.DALRONO.RALNONO.Framework.DataAccess;

namespace Sage.Zenvato.Domain
{
    /// <summary>
    /// Attachments are currently only supported on Tasks.
    /// </summary>
    public class AttachmentList : IEnumerable<Attachment>
    {
        private bll.AddAttachmentModel m_bllAttachmentModel;

        public AttachmentList(Guid ownerGuid, AttachmentItemType attachmentType)
        {
            // One model per owner and attachment type; all list operations act on its current
            // bundle.
            m_bllAttachmentModel = new bll.AddAttachmentModel(attachmentType, ownerGuid);
        }

        /// <summary>
        /// Number of attachments in this list
        /// </summary>
        public int Count
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return this.BllAttachmentList.Count; }
        }

        private bll.Collections.AttachmentList BllAttachmentList
        {
            get { return m_bllAttachmentModel.CurrentBundle.Attachments; }
        }

        /// <summary>
        /// Indexer that returns attachment at specified index (0 based) in the list
        /// </summary>
        /// <param name="index">0 based index of attachment to return</param>
        /// <returns>Attachment specified by index</returns>
        public Attachment this[int index]
        {
            get
            {
                // A new wrapper is created on every access, so two reads of the same index are not
                // reference-equal.
                return new Attachment(this, BllAttachmentList[index]);
            }
        }

        /// <summary>
        /// Add the specified attachment to the attachment list.
        /// </summary>
        /// <param name="fullAttachmentPath">Full path of the file to add as an attachment</param>
        public void Add(string fullAttachmentPath)
        {
            System.IO.FileInfo info = new System.IO.FileInfo(fullAttachmentPath);

            // Duplicates are detected by file name only, not by full path, so same-named files
            // from different folders collide.
            if (m_bllAttachmentModel.CheckForFileExistence(info.Name))
            {
                throw new AttachmentException("Duplicate file in attachment list.");
            }

            bll.Attachment attachment = new bll.Attachment();
            attachment.FileName = info.Name;
            // Casts the file length to uint, so files of 4 GB or more wrap around. For example,
            // 4,294,967,297 bytes is stored as 1.
            attachment.OriginalSize = (uint)info.Length;
            attachment.LastModified = info.LastWriteTime;
            attachment.BundleGuid = m_bllAttachmentModel.CurrentBundle.Guid;

            // A true return is treated as a failure here, so the compression step reports an error
            // when it returns true.
            if (m_bllAttachmentModel.AddAttachmentsInZip(new string[] { fullAttachmentPath }))
            {
                throw new AttachmentException("Error compressing file.");
            }

            bool isImexRdaLocked = false;

            // The lock is requested only for a company in Collaboration; in any other case the
            // saves run without a lock and nothing is released.
            try
            {
                //if Collaboration is running and the company is admitted into Collaboration, then lock the QB
                if (CollaborationUtil.Instance.IsCompanyInCollaboration())
                {
                    isImexRdaLocked = CollaborationUtil.Instance.RequestLock(1, CollaborationLockLayer.OuterLayerLock, false);
                    if (!isImexRdaLocked)
                    {
                        throw new ConcurrencyException("Unable to obtain Remote Data Access lock.", new TableLockedException("Unable to obtain Remote Data Access lock."));                
                    }
                }

                // Bundle first, then the attachment entry, then the list, then the upload. The
                // upload sends the bundle path only after everything is saved.
                m_bllAttachmentModel.CurrentBundle.Save();
                m_bllAttachmentModel.AddAttachment(attachment);
                m_bllAttachmentModel.SaveAttachmentList();
                CollaborationUtil.Instance.UploadAttachmentBundleChanges(m_bllAttachmentModel.AttachmentBundlePath);
            }
            finally
            {
                // Released only when this call acquired it, so a failed request never releases
                // another holder's lock.
                if (isImexRdaLocked)
                {
                    CollaborationUtil.Instance.ReleaseLock(1, CollaborationLockLayer.OuterLayerLock);
                }
            }
        }

        /// <summary>
        /// Updates the size and last modified date of an attachment in the attachment list if the attachment is replaced
        /// </summary>
        /// <param name="attachmentToUpdate">The file name and location of the original attachment.</param>
        /// <param name="newAttachmentInfoFile">The file name and location of the updated attachment.</param>
        public void Update(bll.Attachment attachmentToUpdate, string newAttachmentInfoFile)
        {
            bool isImexRdaLocked = false;

            try
            {
                //if Collaboration is running and the company is admitted into Collaboration, then lock the QB
                if (CollaborationUtil.Instance.IsCompanyInCollaboration())
                {
                    isImexRdaLocked = CollaborationUtil.Instance.RequestLock(1, CollaborationLockLayer.OuterLayerLock, false);
                    if (!isImexRdaLocked)
                    {
                        throw new ConcurrencyException("Unable to obtain Remote Data Access lock.", new TableLockedException("Unable to obtain Remote Data Access lock."));
                    }
                }

                // The old file leaves the zip before the new one is added; the new file's name
                // replaces the old name on the record.
                m_bllAttachmentModel.RemoveFilesFromZip(new string[] { attachmentToUpdate.FileName });

                System.IO.FileInfo info = new System.IO.FileInfo(newAttachmentInfoFile);
                attachmentToUpdate.FileName = info.Name;
                attachmentToUpdate.OriginalSize = (uint)info.Length;
                attachmentToUpdate.LastModified = info.LastWriteTime;
                attachmentToUpdate.BundleGuid = m_bllAttachmentModel.CurrentBundle.Guid;
                // Unlike Add, this return value is ignored.
                m_bllAttachmentModel.AddAttachmentsInZip(new string[] { newAttachmentInfoFile });
                m_bllAttachmentModel.CurrentBundle.Save();
                m_bllAttachmentModel.SaveAttachmentList();
                CollaborationUtil.Instance.UploadAttachmentBundleChanges(m_bllAttachmentModel.AttachmentBundlePath);
            }
            finally
            {
                if (isImexRdaLocked)
                {
                    CollaborationUtil.Instance.ReleaseLock(1, CollaborationLockLayer.OuterLayerLock);
                }
            }
        }

        /// <summary>
        /// Delete an attachment from the attachment list
        /// </summary>
        /// <param name="attachmentToRemove">Attachment to remove from the attachment list</param>
        public void Remove(bll.Attachment attachmentToRemove)
        {
            bool isImexRdaLocked = false;

            try
            {
                //if Collaboration is running and the company is admitted into Collaboration, then lock the QB
                if (CollaborationUtil.Instance.IsCompanyInCollaboration())
                {
                    isImexRdaLocked = CollaborationUtil.Instance.RequestLock(1, CollaborationLockLayer.OuterLayerLock, false);
                    if (!isImexRdaLocked)
                    {
                        throw new ConcurrencyException("Unable to obtain Remote Data Access lock.", new TableLockedException("Unable to obtain Remote Data Access lock."));
                    }
                }

                m_bllAttachmentModel.RemoveAttachment(attachmentToRemove);
                m_bllAttachmentModel.CurrentBundle.Save();
                m_bllAttachmentModel.SaveAttachmentList();
                CollaborationUtil.Instance.UploadAttachmentBundleChanges(m_bllAttachmentModel.AttachmentBundlePath);
            }
            finally
            {
                if (isImexRdaLocked)
                {
                    CollaborationUtil.Instance.ReleaseLock(1, CollaborationLockLayer.OuterLayerLock);
                }
            }
        }

        /// <summary>
        /// Changes the name of the specified attachment
        /// </summary>
        /// <param name="attachmentToRename">The file name and location of the attachment being renamed.</param>
        /// <param name="newName">Name change of attachment.</param>
        public void Rename(bll.Attachment attachmentToRename, string newName)
        {
            // Unlike Add, Update and Remove, this takes no remote-access lock and does not upload
            // the bundle.
            m_bllAttachmentModel.RenameFile(attachmentToRename.FileName, newName, false, ref attachmentToRename);
        }

        /// <summary>
        /// Delete all attachments in the attachment list
        /// </summary>
        public void Clear()
        {
            m_bllAttachmentModel.Clear();
        }

        internal void Extract(string zippedFileName, string extractToFullPath)
        {
            // The file must be extracted from the zip before it can be copied to the destination.
            m_bllAttachmentModel.ExtractFilesFromZip(new string[] { zippedFileName });
            m_bllAttachmentModel.CopyFile(zippedFileName, extractToFullPath);
        }

        #region IEnumerable<Attachment> Members

        public IEnumerator<Attachment> GetEnumerator()
        {            
            // Count is read on each pass, so changes to the list during enumeration change how
            // many items are yielded.
            for (int i = 0; i < BllAttachmentList.Count; i++)
            {
                yield return new Attachment(this, this.BllAttachmentList[i]);
            }
        }

        #endregion

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion
    }

}
