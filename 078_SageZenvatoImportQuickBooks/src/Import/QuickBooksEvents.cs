using System;
using System.Data;
using System.IO;

namespace Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks
{
    /// <summary>
    /// Where the reading of the source company stands. An entity's start and end are the data
    /// load's start and end: the wizard takes the loading's last Complete (at 100 percent) as
    /// CompleteLoadData.
    /// </summary>
    public enum CachingStatus
    {
        Started,
        InProgress,
        Complete,
        Error,
        Aborted,
        StartLoadData = Started,
        CompleteLoadData = Complete
    }

    /// <summary>Connecting to the company: its status, and the exception of a failure.</summary>
    public class CachingStatusEventArgs : EventArgs
    {
        public CachingStatusEventArgs(CachingStatus status, Exception exception = null)
        {
            Status = status;
            Exception = exception;
        }

        public CachingStatus Status { get; }

        public Exception Exception { get; }
    }

    /// <summary>The reading of one entity: its status, percentage and, once complete, its data.</summary>
    public class DataCachingProgressEventArgs : EventArgs
    {
        public CachingStatus Status { get; set; }

        public int PercentComplete { get; set; }

        public string StatusText { get; set; }

        public DataSet DataSet { get; set; }
    }

    public delegate void CachingStatusHandler(object sender, CachingStatusEventArgs e);

    public delegate void CachingProgressHandler(object sender, DataCachingProgressEventArgs e);

    /// <summary>Called once the company file is free (no other program holds it open).</summary>
    public delegate void BlockUntilOpenHandler();

    /// <summary>The company file could not be opened.</summary>
    public class QBDatabaseConnectionException : ApplicationException
    {
        public QBDatabaseConnectionException(string message, Exception inner = null) : base(message, inner) { }
    }

    /// <summary>The company file may not be read by this user.</summary>
    public class QBSecurityException : ApplicationException
    {
        public QBSecurityException(string message, Exception inner = null) : base(message, inner) { }
    }

    /// <summary>The company file is of a version the conversion does not read.</summary>
    public class QBVersionNotSupportedException : ApplicationException
    {
        public QBVersionNotSupportedException(string message) : base(message) { }
    }

    /// <summary>The company file or one of its entity files is not in the expected form.</summary>
    public class QuickBookFileFormatException : ApplicationException
    {
        public QuickBookFileFormatException(string message, Exception inner = null) : base(message, inner) { }
    }

    public enum SearchStatus
    {
        SearchStarted,
        Suspended,
        Resumed,
        SearchComplete
    }

    public class SearchArgs : EventArgs
    {
        public SearchArgs(SearchStatus status) { SearchStatus = status; }

        public SearchStatus SearchStatus { get; }
    }

    public class DatabaseFoundArgs : EventArgs
    {
        public DatabaseFoundArgs(FileInfo fileInfo, string version)
        {
            FileInfo = fileInfo;
            Version = version;
        }

        public FileInfo FileInfo { get; }

        public string Version { get; }
    }

    public delegate void DatabaseFoundHandler(object sender, DatabaseFoundArgs e);

    public delegate void SearchStartedHandler(object sender, EventArgs e);

    public delegate void SearchingHandler(object sender, SearchArgs e);

    public delegate void SearchEndedHandler(object sender, SearchArgs e);
}
