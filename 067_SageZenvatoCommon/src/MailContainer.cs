using System;
using System.Collections.Generic;
using System.IO;

namespace Sage.Zenvato.Common
{
    /// <summary>
    /// Contains the data need to send an email
    /// <para>MailTo, MailCc, MailBcc are in the form : "person1&lt;email1&gt;, person2&lt;email2&gt;, ... personN&lt;emailN&gt;"</para>
    /// <para>MailAttach is filled with the full path file name of files to be attached to the email</para>
    /// </summary>
    [Serializable]
    public class MailContainer
    {
        /// <summary>
        /// Attachment info for an email.
        /// </summary>
        [Serializable]
        public class MailAttachment
        {
            /// <summary>
            /// Path and File Name of a file
            /// </summary>
            public string AttachPathFileName { get; set; }
            /// <summary>
            /// Name of the attached file when viewing.
            /// </summary>
            public string AttachName { get; set; }

            /// <summary>
            /// Both properties start as null.
            /// </summary>
            public MailAttachment()
            { }
        }

        /// <summary>
        /// A string list in the form : "person1&lt;email1&gt;, person2&lt;email2&gt;, ... personN&lt;emailN&gt;"
        /// </summary>
        public List<string> MailTo;
        /// <summary>
        /// A string list in the form : "person1&lt;email1&gt;, person2&lt;email2&gt;, ... personN&lt;emailN&gt;"
        /// </summary>
        public List<string> MailCc;
        /// <summary>
        /// A string list in the form : "person1&lt;email1&gt;, person2&lt;email2&gt;, ... personN&lt;emailN&gt;"
        /// </summary>
        public List<string> MailBcc;

        /// <summary>
        /// Subject of the mail. Should already have replaced any MailMerge tokens with real data
        /// </summary>
        public string MailSubject;
        /// <summary>
        /// Body of the mail. Should already have replaced any MailMerge tokens with real data
        /// </summary>
        public string MailBody;

        /// <summary>
        /// A List of attached files for the mail.
        /// </summary>
        public List<MailAttachment> MailAttach;

        /// <summary>
        /// False after construction and after Clean.
        /// </summary>
        public bool UseSendMailDirect;

        /// <summary>
        /// Constructor for MailContainer. 
        /// MailAttach is initialized to an empty list.
        /// </summary>
        public MailContainer()
        {
            // Every list starts empty rather than null, so callers can add to them without checks.
            MailTo = new List<string>();
            MailCc = new List<string>();
            MailBcc = new List<string>();

            MailAttach = new List<MailAttachment>();

            MailSubject = string.Empty;
            MailBody = string.Empty;

            UseSendMailDirect = false;
        }

        /// <summary>
        /// Restores the constructor's state but keeps the same list instances. Any reference a
        /// caller holds to MailTo, MailAttach and so on is emptied too.
        /// </summary>
        public void Clean()
        {
            MailTo.Clear();
            MailCc.Clear();
            MailBcc.Clear();

            MailAttach.Clear();

            MailSubject = string.Empty;
            MailBody = string.Empty;

            UseSendMailDirect = false;
        }
    }
}
