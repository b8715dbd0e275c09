using System;
using Sage.Zenvato.Common;

namespace Sage.Zenvato.BelviVan.DataTypes
{
    /// <summary>
    /// The outcome of one step of a download or upload: an error type (None for information),
    /// and the message that the download summary shows for it.
    /// </summary>
    public class BelviVanDownloadStatus
    {
        private const string RESOURCE_PREFIX = "BelviVan.DownloadSummary.Status.";

        public BelviVanDownloadStatus(BelviVanDownloadErrorType errorType)
        {
            ErrorType = errorType;
            StatusType = (errorType == BelviVanDownloadErrorType.None) ? BelviVanDownloadStatusType.Informational : BelviVanDownloadStatusType.Error;
        }

        public BelviVanDownloadErrorType ErrorType { get; private set; }

        public BelviVanDownloadStatusType StatusType { get; private set; }

        /// <summary>
        /// The message of the error type (resource "BelviVan.DownloadSummary.Status.&lt;type&gt;"),
        /// with the entity's name in place of {0}; the type's name when no text is found.
        /// </summary>
        public string TranslateStatus(string entityName)
        {
            string text = ResourceManager.Instance.GetString(RESOURCE_PREFIX + ErrorType.ToString(), false);
            if (String.IsNullOrEmpty(text))
            {
                text = ErrorType.ToString();
            }
            return String.Format(text, entityName ?? String.Empty);
        }
    }

    /// <summary>One line of the download summary grid (its column binds to Message).</summary>
    public class BelviVanDownloadStatusMessage
    {
        public BelviVanDownloadStatusMessage(string message)
        {
            Message = message;
        }

        public string Message { get; set; }

        public override string ToString()
        {
            return Message;
        }
    }
}
