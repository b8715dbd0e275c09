using System;
using System.Collections.Generic;
using Sage.Zenvato.BusinessLogic;
using bll = Sage.Zenvato.BusinessLogic;

namespace Sage.Zenvato.Domain
{
    /// <summary>
    /// Each instance wraps one business-layer attachment and forwards every change through its
    /// owning list, which handles locking and upload.
    /// </summary>
    public class Attachment
    {
        private bll.Attachment m_wrappedBllAttachment;
        private AttachmentList m_myAttachmentList;

        internal Attachment(AttachmentList myAttachmentList, bll.Attachment bllAttachment)
        {
            m_wrappedBllAttachment = bllAttachment;
            m_myAttachmentList = myAttachmentList;
        }

        /// <summary>
        /// Contains the file name of the attachment that is displayed in the QIF
        /// </summary>
        public string Name
        {
            get { return m_wrappedBllAttachment.FileName; }
        }

        /// <summary>
        /// Contains the last modified date of the attachment
        /// </summary>
        public DateTime LastModified
        {
            get { return m_wrappedBllAttachment.LastModified; }
        }

        /// <summary>
        /// Contains the size of the attachment in bytes
        /// </summary>
        public UInt32 Size
        {
            get { return m_wrappedBllAttachment.OriginalSize; }
        }

        /// <summary>
        /// Change the name of the attachment.
        /// </summary>
        /// <param name="newName">New name to give the attachment</param>
        public void Rename(string newName)
        {
            try
            {
                m_myAttachmentList.Rename(m_wrappedBllAttachment, newName);
            }
            catch (Exception ex)
            {
                throw TranslateAttachmentException(ex);
            }
        }

        /// <summary>
        /// Change the contents of the attachment to the data retrieved from a different file. Note: The attachment retains the current name. 
        /// </summary>
        /// <param name="pathname">Full file pathname of the file from which to retrieve the new attachment contents</param>
        public void Update(string pathname)
        {
            try
            {
                m_myAttachmentList.Update(m_wrappedBllAttachment, pathname);
            }
            catch (Exception ex)
            {
                throw TranslateAttachmentException(ex);
            }
        }

        /// <summary>
        /// Retrieve the attachment to another file.
        /// </summary>
        /// <param name="pathname">Full file pathname into which to retrieve the attachment</param>
        public void Extract(string pathname)
        {
            try
            {
                // Extracts by the current name, so a rename should happen before any extract that
                // is meant to use the new name.
                m_myAttachmentList.Extract(Name, pathname);
            }
            catch (Exception ex)
            {
                throw TranslateAttachmentException(ex);
            }
        }

        /// <summary>
        /// Remove the attachment from the attachment list
        /// </summary>
        public void Remove()
        {
            try
            {
                m_myAttachmentList.Remove(m_wrappedBllAttachment);
            }
            catch (Exception ex)
            {
                throw TranslateAttachmentException(ex);
            }
        }

        private bll.Attachment WrappedBllAttachment
        {
            get
            {
                return m_wrappedBllAttachment;
            }
        }

        /// <summary>
        /// Currently returns the exception unchanged; the callers rethrow it with "throw ex"
        /// semantics, which resets the stack trace.
        /// </summary>
        internal Exception TranslateAttachmentException(Exception ex)
        {
            return ex;
        }
    }
}
