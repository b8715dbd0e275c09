/*
 * Sends HTTP requests through HttpWebRequest and returns a WebResult that carries the status code,
 * a message and the response text. The instance keeps a URL, a header dictionary and a body in
 * fields. Each verb method and its overloads store their arguments in those fields and then pass
 * into SendWebRequest, so values set by one call stay in place for the next. SendWebRequest,
 * UploadFile and Download build a fresh request on every attempt and apply headers through
 * SetWebRequestHeader. They loop again only on a timeout or a 408 status, for at most Retry extra
 * attempts. Gzip handling of bodies follows the request's Accept-Encoding header and the
 * response's Content-Encoding, and errors are logged and written into the result instead of being
 * thrown.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.IO;
using System.Text;
using System.Threading;
using Sage.DALRONO.RALNONO.Framework.Common;
using System.IO.Compression;

namespace Sage.WebRequest.Framework
{
    /// <summary>
    /// API call helper class
    /// </summary>
    public sealed class WebRequestFramework : IWebRequestFramework
    {
        /// <summary>
        /// Wait time in milliseconds before a retry
        /// </summary>
        private const int WAIT_TIME = 3000;

        /// <summary>
        /// This is used to control how much gets written to the request stream before the expect100continue header is added 
        /// to the request.
        /// If the message body is more than this much then there will be a delay in which receipt is acknowledged from the remote server
        /// during the uploading.
        /// </summary>
        private const int EXPECT100CONTINUE_FILE_SIZE_THRESHOLD = 50000;

        /// <summary> url </summary>
        private string m_url;

        /// <summary>Http headers</summary>
        private Dictionary<String, String> m_header;

        /// <summary>
        /// Body
        /// </summary>
        private string m_body;

        /// <summary>
        /// Constructor
        /// </summary>
        public WebRequestFramework()
        {
            // Timeout is in milliseconds, so 100000 is 100 seconds. It applies to each request in
            // SendWebRequest and to the response wait in UploadFile. Retry 3 allows up to four
            // attempts: the first one plus three retries.
            this.Timeout = 100000;
            this.Retry = 3;
        }

        /// <summary>
        /// Retry count
        /// </summary>
        public int Retry { get; set; }

        /// <summary>
        /// Timeout
        /// </summary>
        public int Timeout { get; set; }

        /// <summary>
        /// API call url
        /// </summary>
        public string URL
        {
            // Every request method reads this URL. The three-argument overloads overwrite it, so a
            // later parameterless call goes to whichever URL was stored last.
            get { return m_url; }
            set { m_url = value; }
        }

        /// <summary>
        /// Http header properties
        /// </summary>
        public Dictionary<String, String> Header
        {
            // Write-only. The dictionary is kept by reference and read on every attempt in
            // SetWebRequestHeader, so changes the caller makes to it later show up in later
            // requests.
            set { m_header = value; }
        }

        /// <summary>
        /// Body
        /// </summary>
        public string Body
        {
            // Write-only and kept for later calls. SendWebRequest sends it only for POST, PATCH,
            // PUT and DELETE. UploadFile and Download do not send it, although their 408 log lines
            // print it.
            set { m_body = value; }
        }


        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="url">API call url</param>
        public WebRequestFramework(string url)
            : this()
        {
            // this() runs first, so the default Timeout and Retry are in place before the URL is
            // stored.
            this.URL = url;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="url">API call url</param>
        /// <param name="header">Header properties</param>
        /// <param name="body">Body</param>
        public WebRequestFramework(string url, Dictionary<String, String> header, string body)
            : this(url, header)
        {
            // Chains through the url/header constructor, which in turn runs the default one, so
            // the defaults and all three fields end up set.
            m_body = body;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="url"  >API call url</param>
        /// <param name="header">Header properties</param>
        public WebRequestFramework(string url, Dictionary<String, String> header)
            : this()
        {
            this.URL = url;
            // The header dictionary is stored by reference, not copied.
            m_header = header;
        }

        #region API method calls

        /// <summary>
        /// POST API call
        /// </summary>
        public WebResult Post()
        {
            // Sends with the URL, body and header the instance holds at this moment.
            ZenvatoLogFile.Instance.Info(LogFile.LogCategory.Default, "Started Post");
            return SendWebRequest("POST");
        }

        /// <summary>
        ///  POST API call
        /// </summary>
        /// <param name="body">body</param>
        /// <param name="header">header</param>
        public WebResult Post(string body, Dictionary<String, String> header)
        {
            ZenvatoLogFile.Instance.Info(LogFile.LogCategory.Default, "Started Post(string,Dictionary<string,string>)");
            // Storing into the fields means this body and header stay in place for later
            // parameterless calls on this instance.
            m_body = body;
            m_header = header;
            return Post();
        }

        /// <summary>
        /// POST API call
        /// </summary>
        /// <param name="url">url</param>
        /// <param name="body">body</param>
        /// <param name="header">header</param>
        public WebResult Post(string url, string body, Dictionary<String, String> header)
        {
            ZenvatoLogFile.Instance.Info(LogFile.LogCategory.Default, "Started Post(string,string,Dictionary<string,string>)");
            // The URL is overwritten as well, so the URL property returns the new value
            // afterwards.
            m_url = url;
            m_body = body;
            m_header = header;
            return Post();
        }

        /// <summary>
        /// GET API call
        /// </summary>
        public WebResult Get()
        {
            ZenvatoLogFile.Instance.Info(LogFile.LogCategory.Default, "Started Get");
            // GET runs through the same path, but SendWebRequest never writes m_body for it, so
            // any body stored for GET is kept but not sent.
            return SendWebRequest("GET");
        }

        /// <summary>
        /// GET API call
        /// </summary>
        /// <param name="body">body</param>
        /// <param name="header">header</param>
        public WebResult Get(string body, Dictionary<String, String> header)
        {
            ZenvatoLogFile.Instance.Info(LogFile.LogCategory.Default, "Started Get(string,Dictionary<string,string>)");
            // The body is stored for later calls even though GET does not transmit it.
            m_body = body;
            m_header = header;
            return Get();
        }

        /// <summary>
        /// GET API call
        /// </summary>
        /// <param name="url">url</param>
        /// <param name="body">body</param>
        /// <param name="header">header</param>
        public WebResult Get(string url, string body, Dictionary<String, String> header)
        {
            ZenvatoLogFile.Instance.Info(LogFile.LogCategory.Default, "Started Get(string,string,Dictionary<string,string>)");
            // URL, body and header all persist on the instance after this call returns.
            m_url = url;
            m_body = body;
            m_header = header;
            return Get();
        }

        /// <summary>
        /// DELETE API call
        /// </summary>
        public WebResult Delete()
        {
            ZenvatoLogFile.Instance.Info(LogFile.LogCategory.Default, "Started Delete");
            // DELETE is one of the four methods for which SendWebRequest writes m_body to the
            // request stream.
            return SendWebRequest("DELETE");
        }

        /// <summary>
        /// DELETE API call
        /// </summary>
        /// <param name="body">body</param>
        /// <param name="header">header</param>
        public WebResult Delete(string body, Dictionary<String, String> header)
        {
            ZenvatoLogFile.Instance.Info(LogFile.LogCategory.Default, "Started Delete(string,Dictionary<string,string>)");
            // Replaces the stored body and header before sending.
            m_body = body;
            m_header = header;
            return Delete();
        }

        /// <summary>
        /// DELETE API call
        /// </summary>
        /// <param name="url">url</param>
        /// <param name="body">body</param>
        /// <param name="header">header</param>
        public WebResult Delete(string url, string body, Dictionary<String, String> header)
        {
            ZenvatoLogFile.Instance.Info(LogFile.LogCategory.Default, "Started Delete(string,string,Dictionary<string,string>)");
            m_url = url;
            m_body = body;
            m_header = header;
            return Delete();
        }

        /// <summary>
        /// PUT API call
        /// </summary>
        public WebResult Put()
        {
            ZenvatoLogFile.Instance.Info(LogFile.LogCategory.Default, "Started Put");
            // PUT sends m_body, compressed if the Accept-Encoding header is exactly gzip.
            return SendWebRequest("PUT");
        }

        /// <summary>
        /// PUT API call
        /// </summary>
        /// <param name="body">body</param>
        /// <param name="header">header</param>
        public WebResult Put(string body, Dictionary<String, String> header)
        {
            ZenvatoLogFile.Instance.Info(LogFile.LogCategory.Default, "Started Put(string,Dictionary<string,string>)");
            m_body = body;
            m_header = header;
            return Put();
        }

        /// <summary>
        /// PUT API call
        /// </summary>
        /// <param name="url">url</param>
        /// <param name="body">body</param>
        /// <param name="header">header</param>
        public WebResult Put(string url, string body, Dictionary<String, String> header)
        {
            ZenvatoLogFile.Instance.Info(LogFile.LogCategory.Default, "Started Put(string,string,Dictionary<string,string>)");
            m_url = url;
            m_body = body;
            m_header = header;
            return Put();
        }

        /// <summary>
        /// PATCH API call
        /// </summary>
        public WebResult Patch()
        {
            ZenvatoLogFile.Instance.Info(LogFile.LogCategory.Default, "Started Patch");
            // PATCH follows the same body-writing path as POST and PUT.
            return SendWebRequest("PATCH");
        }

        /// <summary>
        /// PATCH API call
        /// </summary>
        /// <param name="body">body</param>
        /// <param name="header">header</param>
        public WebResult Patch(string body, Dictionary<String, String> header)
        {
            ZenvatoLogFile.Instance.Info(LogFile.LogCategory.Default, "Started Patch(string,Dictionary<string,string>)");
            m_body = body;
            m_header = header;
            return Patch();
        }

        /// <summary>
        /// PATCH API call
        /// </summary>
        /// <param name="url">url</param>
        /// <param name="body">body</param>
        /// <param name="header">header</param>
        public WebResult Patch(string url, string body, Dictionary<String, String> header)
        {
            ZenvatoLogFile.Instance.Info(LogFile.LogCategory.Default, "Started Patch(string,string,Dictionary<string,string>)");
            m_url = url;
            m_body = body;
            m_header = header;
            return Patch();
        }

        /// <summary>
        /// Upload File API call
        /// </summary>
        /// <param name="localFile">Source file</param>
        /// <param name="destinationUrl">Destination url</param>
        public WebResult UploadFile(string localFile, string destinationUrl)
        {
            // Cleared at the start of each pass and set only by a 408 status or a timeout. These
            // are the only cases that loop again.
            bool retry = false;
            // With Retry = 3, passes run with retrycount 0, 1, 2 and 3. ++retrycount reaches 4
            // after the fourth pass and ends the loop, so there are four attempts at most.
            int retrycount = 0;
            // One result object is reused across attempts, so a field the last attempt does not
            // write keeps its value from an earlier attempt.
            WebResult result = new WebResult();

            do
            {
                retry = false;
                try
                {
                    // FileInfo supplies the length before anything is sent. ContentLength must be
                    // known before the request stream opens, because write buffering is switched
                    // off below.
                    FileInfo fi = new FileInfo(localFile);

                    //Create request
                    HttpWebRequest webRequest = System.Net.WebRequest.Create(destinationUrl) as HttpWebRequest;
                    // Headers come from m_header, so a header stored by an earlier verb call also
                    // applies to this upload.
                    SetWebRequestHeader(webRequest);
                    webRequest.ContentLength = fi.Length;
                    // The upload always uses PUT against destinationUrl. The URL property is
                    // neither read nor changed.
                    webRequest.Method = "PUT";

                    //If you want to reuse the connection by setting the KeepAlive value to true and
                    //specifying that you always buffer the client request,
                    //you can eliminate the problem of timing issues.

                    webRequest.KeepAlive = true;
                    // The timeout is infinite while the request stream is obtained and written.
                    // Each write is limited by ReadWriteTimeout of 60 seconds, and the configured
                    // Timeout is applied only afterwards, for GetResponse.
                    webRequest.Timeout = System.Threading.Timeout.Infinite;
                    // With buffering off, the file goes straight to the connection instead of
                    // being held in memory. That is why ContentLength was set first.
                    webRequest.AllowWriteStreamBuffering = false;
                    webRequest.ReadWriteTimeout = 60 * 1000;
                    bool expect100Continue = false;

                    //Write data to append in request stream
                    using (FileStream fs = File.OpenRead(localFile))
                    {
                        int length = 0;
                        // The file is copied in 1024-byte chunks, with a new buffer allocated for
                        // each chunk.
                        int size = 1024;

                        using (Stream stream = webRequest.GetRequestStream())
                        {
                            //Read the file and write each chuck to request stream
                            do
                            {
                                byte[] buffer = new byte[size];
                                // Read returns 0 at end of file, which ends the loop. A short read
                                // writes only the bytes actually read, for example 300 of 1024 on
                                // the last chunk.
                                length = fs.Read(buffer, 0, size);
                                expect100Continue = length > EXPECT100CONTINUE_FILE_SIZE_THRESHOLD;
                                if (length > 0)
                                {
                                    stream.Write(buffer, 0, length);
                                }
                            } while (length > 0);
                        }
                    }

                    webRequest.ServicePoint.Expect100Continue = expect100Continue;
                    // Puts the configured Timeout (100000 ms by default) back in place for the
                    // wait on the response.
                    webRequest.Timeout = this.Timeout;

                    HttpWebResponse response = webRequest.GetResponse() as HttpWebResponse;
                    // The status is recorded before the 408 check. Description and Data are left
                    // unset on success.
                    result.HttpStatusCode = response.StatusCode;

                    //Retry
                    if (response.StatusCode == HttpStatusCode.RequestTimeout)
                    {
                        ZenvatoLogFile.Instance.Info(LogFile.LogCategory.Default, string.Format("Request timeout.Body{0}", m_body));
                        // A 408 retries immediately, without the WAIT_TIME pause used for timeout
                        // exceptions.
                        retry = true;
                    }
                    // The response is closed whether or not a retry follows.
                    response.Close();
                }
                catch (TimeoutException tex)
                {
                    ZenvatoLogFile.Instance.InfoFormat(LogFile.LogCategory.Default, "Upload() - Timeout Exception. {0} try {1}", retrycount, tex.Message);
                    // A TimeoutException retries after a 3000 ms pause.
                    retry = true;
                    Thread.Sleep(WAIT_TIME);
                }
                catch (WebException wex)
                {
                    ZenvatoLogFile.Instance.InfoFormat(LogFile.LogCategory.Default, "WebException:{0}", wex.Message);
                    // The status is compared by its enum name, so only WebExceptionStatus.Timeout
                    // leads to a retry. Any other status ends the loop after this attempt.
                    if (wex.Status.ToString().ToUpper() == "TIMEOUT")
                    {
                        ZenvatoLogFile.Instance.InfoFormat(LogFile.LogCategory.Default, "Timeout - retrycount {0}, Sleep for {1} milliseconds", retrycount, WAIT_TIME);
                        retry = true;
                        Thread.Sleep(WAIT_TIME);
                        result.Description = wex.Message;
                    }
                    else if (wex.Response != null)
                    {
                        // When the server sent an error response, its body is read into Data. Its
                        // status code is not kept, because the lines below replace it with Unused.
                        using (WebResponse resp = wex.Response)
                        {
                            HttpWebResponse httpResponse = (HttpWebResponse)resp;
                            using (Stream stream = resp.GetResponseStream())
                            {
                                using (StreamReader sr = new StreamReader(stream))
                                {
                                    string responseData = sr.ReadToEnd();
                                    result.Data = responseData;
                                    ZenvatoLogFile.Instance.InfoFormat(LogFile.LogCategory.Default, "WebException:{0}", responseData);
                                }
                            }
                        }
                    }

                    // Runs for every WebException, so the message and the Unused status overwrite
                    // what an earlier attempt stored.
                    result.Description = wex.Message;
                    result.HttpStatusCode = HttpStatusCode.Unused;
                }
                catch (Exception ex)
                {
                    // Any other failure, such as a missing local file when its length is read, is
                    // recorded and not retried.
                    ZenvatoLogFile.Instance.ErrorFormat(LogFile.LogCategory.Default, "Exception:{0}", ex.Message);
                    result.Description = ex.Message;
                    result.Data = null;
                    result.HttpStatusCode = HttpStatusCode.Unused;
                }

                // Leaving here keeps retrycount from advancing after a successful or non-retryable
                // attempt.
                if (retry == false)
                    break;

            } while (++retrycount <= this.Retry);

            return result;
        }

        /// <summary>
        ///  Download file API call
        /// </summary>
        /// <param name="sourceUrl">Source file</param>
        /// <param name="destination">Download destination</param>
        /// <param name="bufferSize">Default 1024</param>
        public WebResult Download(string sourceUrl, string destination, int bufferSize = 1024)
        {
            // Unlike UploadFile, the retry test sits in the while condition. The continue
            // statements in the catch blocks jump straight to it after finally has closed the
            // streams.
            WebResult returnResult = new WebResult();
            Boolean retry = false;
            int retryCount = 0;
            long fileSize = 0;
            // Declared outside the loop so the finally block can close them no matter how far the
            // attempt got.
            Stream responseStream = null;
            Stream localStream = null;
            HttpWebResponse httpWebResponse = null;
            do
            {
                try
                {
                    // Prepare web request.
                    retry = false;
                    // Headers come from m_header. Timeout is not assigned here, so this request
                    // uses the library default rather than this.Timeout.
                    HttpWebRequest webRequest = System.Net.WebRequest.Create(sourceUrl) as HttpWebRequest;
                    SetWebRequestHeader(webRequest);
                    // No body is sent with this GET, so the 100-Continue handshake is turned off.
                    webRequest.ServicePoint.Expect100Continue = false;

                    // Get response stream.
                    httpWebResponse = webRequest.GetResponse() as HttpWebResponse;
                    // The copy only happens when the response is an HttpWebResponse.
                    if (httpWebResponse != null)
                    {
                        responseStream = httpWebResponse.GetResponseStream();

                        // Create a local file.
                        localStream = File.Create(destination);

                        // Loop through the stream and write locally.
                        byte[] downloadBuffer = new byte[bufferSize];
                        int bytesSize;

                        do
                        {
                            // The stream.Read method reads data into the buffer.
                            // It returns the number of bytes read from the stream, or 0 if the end of the stream is reached.
                            bytesSize = responseStream.Read(downloadBuffer, 0, downloadBuffer.Length);
                            // When Read reaches the end it returns 0, and this Write then writes
                            // nothing. A bufferSize of 0 makes the first Read return 0, which
                            // leaves an empty file.
                            localStream.Write(downloadBuffer, 0, bytesSize);
                            fileSize += bytesSize;
                        }
                        while (bytesSize > 0);

                        // Status and description are recorded only after the whole body has been
                        // copied.
                        returnResult.HttpStatusCode = httpWebResponse.StatusCode;
                        returnResult.Description = httpWebResponse.StatusDescription;


                        //Retry
                        if (httpWebResponse.StatusCode == HttpStatusCode.RequestTimeout)
                        {
                            ZenvatoLogFile.Instance.Info(LogFile.LogCategory.Default, string.Format("Request timeout.Body{0}", m_body));
                            // A 408 sets retry, and the while condition then repeats the download
                            // without a pause.
                            retry = true;
                        }
                    }

                }
                catch (TimeoutException tex)
                {
                    ZenvatoLogFile.Instance.InfoFormat(LogFile.LogCategory.Default, "(Download() - Timeout Exception. {0} try {1}", retryCount, tex.Message);
                    // Retries without the WAIT_TIME pause that UploadFile and SendWebRequest apply
                    // to the same exception.
                    retry = true;
                    continue;
                }
                catch (WebException wex)
                {
                    ZenvatoLogFile.Instance.InfoFormat(LogFile.LogCategory.Default, "WebException:{0}", wex.Message);
                    if (wex.Status.ToString().ToUpper() == "TIMEOUT")
                    {
                        ZenvatoLogFile.Instance.InfoFormat(LogFile.LogCategory.Default, "Timeout - retrycount {0}, Sleep for {1} milliseconds", retryCount, WAIT_TIME);
                        retry = true;
                        Thread.Sleep(WAIT_TIME);
                        returnResult.Description = wex.Message;
                    }
                    else if (wex.Response != null)
                    {
                        // An error response body goes into Data. As in UploadFile, its status is
                        // replaced by Unused below.
                        using (WebResponse resp = wex.Response)
                        {
                            HttpWebResponse httpResponse = (HttpWebResponse)resp;
                            using (Stream stream = resp.GetResponseStream())
                            {
                                using (StreamReader sr = new StreamReader(stream))
                                {
                                    string responseData = sr.ReadToEnd();
                                    returnResult.Data = responseData;
                                    ZenvatoLogFile.Instance.InfoFormat(LogFile.LogCategory.Default, "WebException:{0}", responseData);
                                }
                            }
                        }
                    }
                    returnResult.Description = wex.Message;
                    returnResult.HttpStatusCode = HttpStatusCode.Unused;
                    // continue reaches the while condition. retry is true only for the Timeout
                    // status, so any other web error ends the loop.
                    continue;
                }
                catch (Exception ex)
                {
                    ZenvatoLogFile.Instance.ErrorFormat(LogFile.LogCategory.Default, "Exception:{0}", ex.Message);
                    returnResult.Description = ex.Message;
                    returnResult.Data = null;
                    returnResult.HttpStatusCode = HttpStatusCode.Unused;
                    // retry was cleared at the start of the try and stays false, so the loop ends
                    // and this message is returned.
                    continue;
                }
                finally
                {
                    // Runs on success, after each catch and before every continue, so the response
                    // and file handles are released before any retry.
                    if (httpWebResponse != null)
                        httpWebResponse.Close();
                    if (responseStream != null)
                        responseStream.Close();
                    if (localStream != null)
                        localStream.Close();
                }

            } while (retry == true && ++retryCount <= Retry);

            return returnResult;
        }

        #endregion

        #region PRIVATE


        /// <summary>
        /// Set request header values
        /// </summary>
        /// <param name="request">Request</param>
        private void SetWebRequestHeader(HttpWebRequest request)
        {
            // Without a header dictionary the request keeps the library defaults.
            if (m_header == null)
            {
                return;
            }

            try
            {
                foreach (KeyValuePair<string, string> item in m_header)
                {
                    // Keys are matched case-insensitively by upper-casing, so "content-type" and
                    // "Content-Type" both reach ContentType. If keys differ only in case,
                    // whichever is enumerated last wins.
                    switch (item.Key.ToUpper())
                    {
                        case "ACCEPT":
                            //field value is disallowed. Use the appropriate header property instead.
                            request.Accept = item.Value;
                            break;
                        case "CONNECTION":
                            //field value is disallowed. Use the appropriate header property instead.. it does so by setting the KeepAlive property if the header is set to either "Keep-alive" or "close".
                            request.Connection = item.Value;
                            break;
                        case "EXPECT":
                            //field value is disallowed. Use the appropriate header property instead.
                            request.Expect = item.Value;
                            break;
                        case "DATE":
                            //field value is disallowed. Use the appropriate header property instead.
                            request.Date = DateTime.Parse(item.Value);
                            break;
                        case "HOST":
                            //field value is disallowed. Use the appropriate header property instead.
                            request.Host = item.Value;
                            break;
                        case "IF-MODIFIED-SINCE":
                            //field value is disallowed. Use the appropriate header property instead.
                            request.IfModifiedSince = DateTime.Parse(item.Value);
                            break;
                        case "REFERER":
                            //field value is disallowed. Use the appropriate header property instead.
                            request.Referer = item.Value;
                            break;
                        case "TRANSFER-ENCODING":
                            //field value is disallowed. Use the appropriate header property instead.
                            request.TransferEncoding = item.Value;
                            break;
                        case "USER-AGENT":
                            //field value is disallowed. Use the appropriate header property instead.
                            request.UserAgent = item.Value;
                            break;
                        case "CONTENT-TYPE":
                            // HttpWebRequest also refuses Content-Type in Headers, so it goes
                            // through the ContentType property.
                            request.ContentType = item.Value;
                            break;
                        // A Content-Length entry is ignored. UploadFile sets ContentLength from
                        // the file size, and SendWebRequest leaves the length to HttpWebRequest.
                        case "CONTENT-LENGTH":
                            //field value is disallowed. Use the appropriate header property instead.
                            break;
                        default:
                            // Every other key goes into the general Headers collection. This
                            // includes Accept-Encoding, which HasHeaderGzip reads later.
                            request.Headers.Add(item.Key, item.Value);
                            break;
                    }
                }

            }
            catch (Exception ex)
            {
                ZenvatoLogFile.Instance.ErrorFormat(LogFile.LogCategory.Default, "Invalid header property.{0}", ex.Message);
                // In SendWebRequest, UploadFile and Download this lands in the general Exception
                // catch, so a bad header value ends that call without a retry.
                throw ex;
            }

        }

        /// <summary>
        /// Send request
        /// </summary>
        /// <param name="requestType">Request type</param>
        private WebResult SendWebRequest(string requestType)
        {
            ZenvatoLogFile.Instance.Info(LogFile.LogCategory.Default, "Started SendWebRequest");
            ZenvatoLogFile.Instance.Debug(LogFile.LogCategory.Default, string.Format("URL:{0}", (URL == null) ? "null" : URL));
            ZenvatoLogFile.Instance.Debug(LogFile.LogCategory.Default, string.Format("body:{0}", (m_body == null) ? "null" : m_body));
            // Same retry scheme as UploadFile: at most Retry + 1 attempts, which is four by
            // default.
            bool retry = false;
            int retrycount = 0;
            WebResult result = new WebResult();

            do
            {
                try
                {
                    retry = false;
                    // A new request is created on each attempt, because an HttpWebRequest can be
                    // sent only once.
                    HttpWebRequest request = System.Net.WebRequest.Create(URL) as HttpWebRequest;
                    // The cast gives null when the URL's scheme produces a non-HTTP request, and
                    // the call then returns at once without retrying. A null URL throws instead
                    // and is handled by the general catch.
                    if (request == null)
                    {
                        ZenvatoLogFile.Instance.Error(LogFile.LogCategory.Default, "WebRequest returned null");
                        result.Description = "Invalid WebReqeust. WebRquest returned null";
                        result.HttpStatusCode = HttpStatusCode.Unused;
                        return result;
                    }

                    // Headers go on before the body is written, so GetRequestStream can see an
                    // Accept-Encoding entry.
                    SetWebRequestHeader(request);

                    request.Method = requestType;
                    // Covers obtaining the request stream and the response, in milliseconds.
                    request.Timeout = this.Timeout;

                    bool expect100Continue = false;

                    // Write the body.
                    if (requestType.ToUpper() == "POST" ||
                        requestType.ToUpper() == "PATCH" ||
                        requestType.ToUpper() == "PUT"   ||
                        requestType.ToUpper() == "DELETE")
                    {
                        // Only these four methods carry m_body. The handshake is turned on only
                        // for a body longer than 50000 characters: 60000 turns it on, but exactly
                        // 50000 does not.
                        expect100Continue = m_body != null && m_body.Length > EXPECT100CONTINUE_FILE_SIZE_THRESHOLD;

                        // StreamWriter encodes the body as UTF-8, and the stream gzips it when
                        // HasHeaderGzip is true. Closing the writer also closes the underlying
                        // stream, which completes the gzip data before the response is requested.
                        StreamWriter writer = new StreamWriter(GetRequestStream(request));
                        writer.Write(m_body);
                        writer.Flush();
                        writer.Close();
                    }

                    // The setting lives on the ServicePoint, which requests to the same host
                    // share, so it also affects later requests to that host.
                    request.ServicePoint.Expect100Continue = expect100Continue;

                    using (HttpWebResponse response = request.GetResponse() as HttpWebResponse)
                    {
                        // Get the response stream
                        Stream responseStream = GetResponseStream(response);
                        // GetResponseStream has already unwrapped gzip when the response declares
                        // it, so the text read here is plain.
                        StreamReader content = new StreamReader(responseStream);
                        string responseData = content.ReadToEnd();
                        content.Close();
                        responseStream.Close();

                        result.Data = responseData;
                        // On success, Data, status and description all come from this response and
                        // replace values left by an earlier attempt.
                        result.HttpStatusCode = response.StatusCode;
                        result.Description = response.StatusDescription;

                        //Retry
                        if (response.StatusCode == HttpStatusCode.RequestTimeout)
                        {
                            ZenvatoLogFile.Instance.Info(LogFile.LogCategory.Default, string.Format("Request timeout.Body{0}", m_body));
                            // A 408 retries immediately, without a pause.
                            retry = true;
                        }
                    }
                }
                catch (TimeoutException tex)
                {
                    ZenvatoLogFile.Instance.InfoFormat(LogFile.LogCategory.Default, "SendWebRequest() - Timeout Exception. {0} try {1}", retrycount, tex.Message);
                    retry = true;
                    // Timeout exceptions wait 3000 ms before the next attempt.
                    Thread.Sleep(WAIT_TIME);
                }
                catch (WebException wex)
                {
                    ZenvatoLogFile.Instance.InfoFormat(LogFile.LogCategory.Default, "WebException:{0}", wex.Message);
                    // Only the Timeout status retries. For any other status the loop ends after
                    // this attempt.
                    if (wex.Status.ToString().ToUpper() == "TIMEOUT")
                    {
                        ZenvatoLogFile.Instance.InfoFormat(LogFile.LogCategory.Default, "Timeout - retrycount {0}, Sleep for {1} milliseconds", retrycount, WAIT_TIME);
                        retry = true;
                        Thread.Sleep(WAIT_TIME);
                        result.Description = wex.Message;
                    }
                    else if (wex.Response != null)
                    {
                        using (WebResponse resp = wex.Response)
                        {
                            // Here the server's error status, for example 404 or 500, is kept in
                            // HttpStatusCode together with the error body in Data.
                            HttpWebResponse httpResponse = (HttpWebResponse)resp;
                            using (Stream stream = resp.GetResponseStream())
                            {
                                using (StreamReader sr = new StreamReader(stream))
                                {
                                    string responseData = sr.ReadToEnd();
                                    result.Data = responseData;
                                    result.HttpStatusCode = httpResponse.StatusCode;
                                    ZenvatoLogFile.Instance.InfoFormat(LogFile.LogCategory.Default, "WebException:{0}", responseData);
                                }
                            }
                        }
                    }
                    else
                    {
                        // Without any response the status is Unused.
                        result.HttpStatusCode = HttpStatusCode.Unused;
                    }
                    // Description always holds the exception message, even when an error body was
                    // read.
                    result.Description = wex.Message;
                }
                catch (Exception ex)
                {
                    ZenvatoLogFile.Instance.ErrorFormat(LogFile.LogCategory.Default, "Exception:{0}", ex.Message);
                    result.Description = ex.Message;
                    result.Data = null;
                    result.HttpStatusCode = HttpStatusCode.Unused;
                }

                // Exits before retrycount advances when no retry is wanted.
                if (retry == false)
                    break;

            } while (++retrycount <= this.Retry);

            // Holds whatever the final attempt stored, plus any field it left untouched from
            // earlier attempts.
            return result;
        }

        /// <summary>
        /// Get response stream
        /// </summary>
        /// <param name="response">Http Web response</param>
        /// <returns>Stream</returns>
        private Stream GetResponseStream(HttpWebResponse response)
        {
            Stream stream = null;
            // Matched exactly after lower-casing, so "gzip" or "GZIP" is decompressed, while
            // "deflate" is passed through as is.
            if (response.ContentEncoding.ToLower() == "gzip")
                stream = new GZipStream(response.GetResponseStream(), CompressionMode.Decompress);
            else
                stream = response.GetResponseStream();

            return stream;
        }


        /// <summary>
        /// Get request stream
        /// </summary>
        /// <param name="request">Http Web request</param>
        /// <returns>Stream</returns>
        private Stream GetRequestStream(HttpWebRequest request)
        {
            Stream stream = null;

            // Compression of the outgoing body depends on the request's own Accept-Encoding
            // header, which is supplied through m_header.
            if (HasHeaderGzip(request) == true)
                stream = new GZipStream(request.GetRequestStream(), CompressionMode.Compress);
            else
                stream = request.GetRequestStream();

            return stream;
        }

        /// <summary>
        /// Check if request header has GZIP
        /// </summary>
        /// <param name="request">Http Web request</param>
        private bool HasHeaderGzip(HttpWebRequest request)
        {
            // A request without headers returns false.
            if (request != null && request.Headers.Count > 0)
            {
                //Sample value gzip, deflate, br
                string acceptEncodingValue = request.Headers["Accept-Encoding"];
                if (!string.IsNullOrEmpty(acceptEncodingValue))
                {
                    // Only an exact "gzip" counts after trimming and lower-casing: " GZIP " gives
                    // true, but "gzip, deflate, br" gives false.
                    if (acceptEncodingValue.Trim().ToLower() == "gzip")
                        return true;
                }
            }
            return false;
        }

        #endregion
    }
}
