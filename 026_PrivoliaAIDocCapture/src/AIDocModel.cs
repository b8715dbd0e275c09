using Privolia.AIDocCapture.Model;
using System;

namespace Privolia.AIDocCapture
{
    /// <summary>
    /// FileStatus enum
    /// </summary>
    public enum FileStatus
    {

        /// <summary>
        /// An enum constant representing the no error option - Used for WindowsControl to pipeline file path states
        /// </summary>
        NO_ERROR,

        /// <summary>
        /// An enum constant representing the duplicate file location option - Used for WindowsControl to pipeline
        /// </summary>
        DUPLICATE_FILE_LOCATION,

        /// <summary>
        /// An enum constant representing the invalid file extension option - Used for WindowsControl to pipeline
        /// </summary>
        INVALID_FILE_EXTENSION,

        /// <summary>
        /// An enum constant representing the file size exceeded option - Used for WindowsControl to pipeline
        /// </summary>
        FILE_SIZE_EXCEEDED,

        /// <summary>
        /// An enum constant representing the max file selection limit exceeded option - Used for WindowsControl to pipeline
        /// </summary>
        MAX_FILE_SELCTION_LIMIT_EXCEEDED,

        /// <summary>
        /// An enum constant representing the unknown error option - Used for Custom Alerts
        /// </summary>
        UNKNOWN_ERROR,

        /// <summary>
        /// An enum constant representing the duplicate upload option - Used for StatusForm
        /// </summary>
        DUPLICATE_UPLOAD,

        /// <summary>
        /// An enum constant representing the virus detected option - Used for StatusForm
        /// </summary>
        VIRUS_DETECTED,

        /// <summary>
        /// An enum constant representing the file content error option - Used for StatusForm
        /// </summary>
        FILE_CONTENT_ERROR,

        /// <summary>
        /// An enum constant representing the file unreadable option - Used for StatusForm
        /// </summary>
        FILE_UNREADABLE,

        /// <summary>
        /// An enum constant representing the file too large option - Used for StatusForm
        /// </summary>
        FILE_TOO_LARGE,

        /// <summary>
        /// An enum constant representing the file unavailable option - Used for StatusForm
        /// </summary>
        FILE_UNAVAILABLE,

        /// <summary>
        /// An enum constant representing the authorization failure option - Used for StatusForm
        /// </summary>
        AUTHENTICATION_FAILURE,

        /// <summary>
        /// An enum constant representing the server unavailable option - Used for StatusForm
        /// </summary>
        SERVER_UNAVAILABLE,

        /// <summary>
        /// An enum constant representing the conflict error option - Used for StatusForm
        /// </summary>
        CONFLICT_ERROR,

        /// <summary>
        /// An enum constant representing the record not found option - Used for StatusForm
        /// </summary>
        RECORD_NOT_FOUND,
    }

    /// <summary>
    /// Form Type enum
    /// </summary>
    public enum FormType
    {

        /// <summary>
        /// An enum constant representing the file selection status option - Used for Alert types
        /// </summary>
        FILE_SELECTION_STATUS,

        /// <summary>
        /// An enum constant representing the file upload status option - Used for Alert types
        /// </summary>
        FILE_UPLOAD_STATUS,

        /// <summary>
        /// An enum constant representing the transaction validation status option - Used for Alert types
        /// </summary>
        TRANSACTION_VALIDATION_STATUS,

        /// <summary>
        /// An enum constant representing the transaction posted status option - Used for ErrorAlert Type
        /// </summary>
        TRANSACTION_POSTED_ERROR_STATUS,
    }
}
