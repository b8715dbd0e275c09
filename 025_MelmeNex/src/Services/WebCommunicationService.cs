namespace MelmeNex.Services
{
    using MelmeNex.Core;
    using System;
    using System.Net;
    using MelmeNex.Shared.Logging;
    using System.IO;

    /// <summary>
    /// Service to handle communications with the web.
    /// </summary>
    public class WebCommunicationService : AdvisorComponentBase, IAdvisorWebCommunicationService
    {
        #region Fields
        
        /// <summary>
        /// Classification for this type of service
        /// </summary>
        public const string CLASSIFICATION = "WebCommunication";

        /// <summary>
        /// Single instance of this service
        /// </summary>
        private static WebCommunicationService s_instance = new WebCommunicationService();

        #endregion

        /// <summary>
        /// Private ctor
        /// </summary>
        private WebCommunicationService()
        {
            Classification = CLASSIFICATION;
        }

        /// <summary>
        /// Determines if this service handles the same classification as that being 
        /// looked for.
        /// </summary>
        /// <param name="verifyClassification">Classification to be verified.</param>
        /// <returns>bool indicates whether the classification types match.</returns>
        public bool HandlesThisClassification(string verifyClassification)
        {
            // The == operator compares the strings ordinally and case-sensitively.
            return (verifyClassification == Classification);
        }

        /// <summary>
        /// Execute
        /// </summary>
        /// <param name="sender"></param>
        public void Execute(object sender)
        {
            // Always throws; this service is used only through its request methods.
            throw new System.NotImplementedException("Not available for this service.");
        }

        #region IWebCommunicationService Members

        /// <summary>
        /// Classification
        /// </summary>
        public string Classification { get; private set; }


        /// <summary>
        /// Reference to the single instance of this service.
        /// </summary>
        public static WebCommunicationService Instance
        {
            get { return s_instance; }
        }

        /// <summary>
        /// Creates an HTTP request for the endpoint
        /// </summary>
        /// <param name="endpoint"></param>
        /// <param name="webRequestType"></param>
        /// <returns></returns>
        public virtual HttpWebRequest GetHttpRequestObject(Uri endpoint, string webRequestType)
        {
            if (endpoint == null || string.IsNullOrEmpty(webRequestType))
            {
                throw new ArgumentNullException(this.GetType().Name + ": endpoint and webRequestType must not be null or empty");

            }

            // For a URI whose scheme does not yield an HttpWebRequest, this cast throws
            // InvalidCastException.
            HttpWebRequest request = (HttpWebRequest)HttpWebRequest.Create(endpoint);
            request.Method = webRequestType;            

            return request;
        }


        /// <summary>
        /// Sends the given request.
        /// </summary>
        /// <param name="request">The request to send</param>
        /// <returns>The response object if one was received, null otherwise.</returns>
        public HttpWebResponse PushData(HttpWebRequest request)
        {
            HttpWebResponse response = null;
            try
            {
                // GetResponse throws WebException for error status codes, so those return null as
                // well; the caller owns disposing a returned response.
                response = (HttpWebResponse)request.GetResponse();

            }
            catch (Exception ex)
            {
                AdvisorTraceSource.Instance.TraceError("Error pushing accountant data: " + ex.Message);
            }

            return response;
        }

        /// <summary>
        /// Gets info from web
        /// </summary>
        /// <param name="info"></param>
        /// <param name="endpoint"></param>
        /// <returns></returns>
        public object GetRules(string info, Uri endpoint)
        {
            try
            {
                // Exceptions here, including a null endpoint, are caught below and only traced.
                HttpWebRequest request = (HttpWebRequest)HttpWebRequest.Create(endpoint);
                request.Method = "POST";
                request.ContentType = @"text/json";
                // Disposing the writer closes the request stream, which has to happen before
                // GetResponse sends the request.
                using (StreamWriter writer = new StreamWriter(request.GetRequestStream()))
                {
                    writer.Write(info);
                }
                HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                using (StreamReader sr = new StreamReader(response.GetResponseStream()))
                {
                    var text = sr.ReadToEnd();
                    AdvisorTraceSource.Instance.TraceInfo("Response: " + text);
                }
            }
            catch (Exception ex)
            {
                AdvisorTraceSource.Instance.TraceError("Error retrieving rules: " + ex.Message);                
            }

            // The response text is only traced; null is returned on success and failure alike.
            return null;
        }

        #endregion
    }    
}
