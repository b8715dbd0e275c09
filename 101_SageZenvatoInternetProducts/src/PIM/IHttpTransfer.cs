//
// Description:
//   Provides access to a Zenvato Trading Partner to retrieve data from websites residing
//   on HTTP servers through a thin wrapper around HTTP.
//
using System;
using System.Runtime.InteropServices;

namespace Sage.Zenvato.InternetProducts.PIM
{

    /// <summary>
    /// Provides HTTP access to a Zenvato Trading Partner
    /// </summary>
    [Guid("5C45F3CC-2E53-46FB-9522-13CF6CF7AAAF")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IHttpTransfer
    {
         /// <summary>
        /// Adds an http header to the outbound list of http headers
        /// </summary>
        [DispId(1)]
        void HttpHeaders(string HeaderName, string Value);
        
        /// <summary>
        /// returns a flag indicating whether the transfer is connected
        /// </summary>
        [DispId(5)]
        bool Connected { get; }
        
        /// <summary>
        /// Opens a connection to a destination URL
        /// </summary>
        [DispId(3)]
        void HttpOpen(string url);
        
        /// <summary>
        /// Transmits a Payload to the server
        /// </summary>
        [DispId(4)]
        object HttpSend(object payload);
        
        /// <summary>
        /// Set or Get the HTTP method
        /// </summary>
        [DispId(6)]
        string HttpMethod { set; get; }
    }

    /// <summary>
    /// Events fired by the ZenvatoTradingPartner
    /// </summary>
    public interface IHttpTransferEvents
    {
        /// <summary>
        /// Raised when an upload to the remote server starts
        /// </summary>
        void HttpUploadStart(int lTotalBytesToSend);
        
        /// <summary>
        /// Raised to report upload progress
        /// </summary>
        void HttpUploadData(int lTotalBytesSent);
        
        /// <summary>
        /// Raised when the upload has completed
        /// </summary>
        void HttpUploadComplete();

        /// <summary>
        /// Raised when a download from the remote server starts
        /// </summary>
        void HttpDownloadStart(int lTotalBytesExpected);
        
        /// <summary>
        /// Raised to report download progress
        /// </summary>
        void HttpDownloadData(int lTotalBytesReceived);
        
        /// <summary>
        /// Raised when the download has completed
        /// </summary>
        void HttpDownloadComplete();
    }
}
