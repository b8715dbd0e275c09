using System.Collections.Generic;

namespace Sage.WebRequest.Framework
{
    /// <summary>
    /// Web request framework interface
    /// </summary>
    public interface IWebRequestFramework
    {
        /// <summary>
        /// Url
        /// </summary>
        string URL { get; set; }

        /// <summary>
        /// Retry count
        /// </summary>
        int Retry { get; set; }

        /// <summary>
        /// Timeout milliseconds
        /// </summary>
        int Timeout { get; set; }

        /// <summary>
        ///  Http header
        /// </summary>
        Dictionary<string, string> Header { set; }

        /// <summary>
        /// Request body
        /// </summary>
        string Body { set; }

        /// <summary>
        /// POST API call
        /// </summary>
        WebResult Post();

        /// <summary>
        /// POST API call
        /// </summary>
        /// <param name="body">body</param>
        /// <param name="header">header</param>
        WebResult Post(string body, Dictionary<string, string> header);

        /// <summary>
        /// GET API call
        /// </summary>
        WebResult Get();

        /// <summary>
        /// GET API call
        /// </summary>
        /// <param name="body">body</param>
        /// <param name="header">header</param>
        WebResult Get(string body, Dictionary<string, string> header);

        /// <summary>
        /// DELETE API call
        /// </summary>
        WebResult Delete();

        /// <summary>
        /// DELETE API call
        /// </summary>
        /// <param name="body">body</param>
        /// <param name="header">header</param>
        WebResult Delete(string body, Dictionary<string, string> header);

        /// <summary>
        /// PUT API call
        /// </summary>
        WebResult Put();

        /// <summary>
        /// PUT API call
        /// </summary>
        /// <param name="body">body</param>
        /// <param name="header">header</param>
        WebResult Put(string body, Dictionary<string, string> header);

        /// <summary>
        /// PATCH API call
        /// </summary>
        WebResult Patch();

        /// <summary>
        /// PATCH API call
        /// </summary>
        /// <param name="body">body</param>
        /// <param name="header">header</param>
        WebResult Patch(string body, Dictionary<string, string> header);

        /// <summary>
        /// Upload file
        /// </summary>
        /// <param name="localFile">Source file</param>
        /// <param name="destinationUrl">Destination url</param>
        WebResult UploadFile(string localFile, string destinationUrl);

        /// <summary>
        /// Download file
        /// </summary>
        /// <param name="sourceUrl">Source file</param>
        /// <param name="destination">Download destination</param>
        /// <param name="bufferSize">Default 1024</param>
        WebResult Download(string sourceUrl, string destination, int bufferSize = 1024);
    }
}
