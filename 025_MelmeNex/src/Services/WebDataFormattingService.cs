using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Net;
using System.Text;
using Newtonsoft.Json;
using MelmeNex.Core;
using MelmeNex.Shared.Logging;

namespace MelmeNex.Services
{
	/// <summary>
	/// Service for transmitting information in Json format to a configurable address.
	/// </summary>
	[System.ComponentModel.Composition.Export(typeof(IAdvisorService))]
	public class WebDataFormattingService : AdvisorComponentBase, IAdvisorChainedService
	{
		/// <summary>
		/// The service classification before composition.
		/// </summary>
		public const string CLASSIFICATION = "MelmeNex.WebDataFormattingAction";

		#region Constructor

		/// <summary>
		/// Constructor
		/// </summary>
		public WebDataFormattingService()
		{
			Classification = CLASSIFICATION;
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Gets the classification of this service.
		/// </summary>
		/// <value>A string that identifes the type of service in relation to other services available for
		/// discovery.</value>
		public string Classification
		{
			get;
			private set;
		}

		/// <summary>
		/// Handles the given classification.
		/// </summary>
		/// <param name="verifyClassification">Classification to verify.</param>
		/// <returns><b>true</b> if the service handles the given classification, otherwise <b>false</b>.</returns>
		public bool HandlesThisClassification(string verifyClassification)
		{
			return verifyClassification == Classification;
		}

		/// <summary>
		/// Execute the WebDataFormattingService.
		/// </summary>
		/// <param name="sender">Caller of the execution method.</param>
		/// <exception cref="NotImplementedException">This method is not implemented.</exception>
		public void Execute(object sender)
		{
			throw new NotImplementedException("Not available for this service.");
		}

		/// <summary>
		/// Execute the WebDataFormattingService.
		/// </summary>
		/// <param name="arg">Argument for service execution (data).</param>
		/// <param name="stepArgs">Dictionary of service invocation arguments from Process.</param>
		/// <param name="returnValues">Name value pairs of data to store for process or chaining.</param>
		/// <returns>Chained service results.</returns>
		/// <exception cref="ArgumentNullException">Improper arguments passed to execute().</exception>
		public ChainedSrvcResult Execute(object arg, Dictionary<string, object> stepArgs, Dictionary<string, object> returnValues)
		{
			if (stepArgs == null)
			{
				throw new ArgumentNullException(GetType().Name + ": Improper arguments passed to execute().");
			}

			// Only a WebException is wrapped as a RuleExecutionException that stops the rule; a
			// missing web communication service, a failed compression or bad JSON in the response
			// escapes unwrapped.
			try
			{
				HttpWebResponse httpResponse = null;
				httpResponse = this.HandleWebRequest(stepArgs);
				
				// A null response means no POST was sent, either because the request type was not
				// POST or no request object came back, so ResponseData is then left unset rather
				// than set to null.
				if (httpResponse != null)
				{
					object responseData = this.HandleWebResponse(httpResponse, stepArgs);

					//Expose response body back to rule engine
					returnValues["ResponseData"] = responseData;
				}
				
				// The result is always 1 once no exception is thrown, whether or not anything was
				// sent.
				return new ChainedSrvcResult(1);
			}
			catch (WebException wex)
			{
				throw new RuleExecutionException(GetType().Name + "Web Error.", RuleExecutionState.Stopped, wex);
			}
		}
		#endregion

		#region Private methods
		private HttpWebResponse HandleWebRequest(Dictionary<string, object> stepArgs)
		{

			IAdvisorService webCommunSrvc = AdvisorSystem.Instance.RequestService("WebCommunication");
			IAdvisorWebCommunicationService webCommunSrvcInst = webCommunSrvc as IAdvisorWebCommunicationService;
			if (webCommunSrvcInst == null)
			{
				throw new InvalidOperationException(GetType().Name + ": Web communication service not available.");
			}

			Uri endpoint = WebDataFormattingService.GetEndpoint(stepArgs);
			string webRequestType = WebDataFormattingService.GetRequestType(stepArgs);

			HttpWebRequest webRequest = this.GetHttpRequest(webCommunSrvcInst, endpoint, webRequestType);

			HttpWebResponse httpResponse = null;
			// The method comparison ignores case, so "post" also passes; any other method sends
			// nothing and returns null.
			if (webRequest != null && string.Compare(webRequest.Method, "POST", true) == 0)
			{
				// The customer argument is always passed as an empty string and is not read inside
				// SetupDataForPost.
				SetupDataForPost(webRequest, string.Empty, stepArgs);
				httpResponse = WebDataFormattingService.TransmitToEndpoint(webCommunSrvcInst, webRequest);
			}
			
			return httpResponse;
		}

		/// <summary>
		/// Used when the webrequest method is POSt. Setup the data going out of the endpoint
		/// </summary>
		/// <param name="webRequest"></param>
		/// <param name="customer">the customer id.</param>
		private void SetupDataForPost(HttpWebRequest webRequest, string customer, Dictionary<string, object> stepArgs)
		{
			webRequest.ContentType = "text/plain;text/kvp";
			object data = null;
			// With no "DataSource" entry, or a null one, nothing is written to the request body.
			stepArgs.TryGetValue("DataSource", out data);
			object returnData = data;
			if ( returnData != null)
			{
				StringBuilder newMessage = new StringBuilder();
				string raw = GenerateGeneralJson(returnData);
				// Check to see if we are to Compress the Data
				data = null;
				stepArgs.TryGetValue("WebDataFormattingAction.Compress", out data);
				bool compressData = false;
				// The flag must be a string that bool.TryParse accepts, such as "true" or "True";
				// a boxed bool is not a string, so it reads as false and the data goes out
				// uncompressed.
				bool.TryParse(data as string, out compressData);
				string ruledata = string.Empty;
				if (compressData == true)
				{
					ruledata = Compress(raw);
				}
				else
				{
					ruledata = raw;
				}
				// Need to add the 'Ruledata=' for the datakeeper to read the data
				newMessage.Append(string.Format("{0}={1}", "Ruledata", ruledata));
				
				// ContentLength is set from the UTF-8 byte count the StreamWriter sends, and it is
				// set before the request stream is opened, as HttpWebRequest requires.
				webRequest.ContentLength = Encoding.UTF8.GetByteCount(newMessage.ToString());
	            // Disposing the writer also closes the request stream, which must happen before
	            // the response is read.
	            using (StreamWriter requestWriter = new StreamWriter(webRequest.GetRequestStream()))
	            {
	                requestWriter.Write(newMessage.ToString());
	            }
	        }
		}

		private object HandleWebResponse(HttpWebResponse httpResponse, Dictionary<string, object> stepArgs)
		{
			string dataFromResponse = GetDataFromResponse(httpResponse);
			
			AdvisorTraceSource.Instance.TraceDebug(GetType().Name + "Contents of web response: " + dataFromResponse);

			string results = string.Empty;

			//Parse the web response to get the data from the endpoint
			int pos = dataFromResponse.IndexOf("Ruledata=");
			if (pos > -1)
			{
				//Look for equal sign
				int eqpos = dataFromResponse.Substring(pos).IndexOf("=");
				// Keeps everything after the marker, for example "x\nRuledata=[{\"a\":1}]\nend"
				// yields "[{\"a\":1}]".
				results = dataFromResponse.Substring(pos + eqpos + 1);
				// Only "\n" ends the value, so with CRLF line endings a trailing "\r" stays in the
				// data.
				int endpos = results.IndexOf("\n");
				if (endpos > -1)
				{
					results = results.Substring(0, endpos);
				}
			}
			
			string rawdata = string.Empty;
			//Check for values other than string.Empty to see if data was found in the response
			if (!String.IsNullOrEmpty(results))
			{
				// Check to see if we are to Decompress the Data
				object data = null;
				stepArgs.TryGetValue("WebDataFormattingAction.Decompress", out data);
				bool uncompressData = false;
				bool.TryParse(data as string, out uncompressData);
				// Like Compress, the Decompress flag counts only as a string that parses to true.
				if (uncompressData == true)
				{
					rawdata = Decompress(results);
				}
				else
				{
					rawdata = results;
				}
			}
			// With no marker or an empty value, rawdata is an empty string and goes to Json.NET
			// unchanged; the result must deserialize as a DataTable.
			var returnData = DeserializeGeneralJson<DataTable>(rawdata);
			

			return returnData;
		}

		/// <summary>
        /// Gets the Endpoint given the attibutes.
        /// </summary>
        /// <param name="stepArgs">Attributes list</param>
        /// <returns>Endpoint URL</returns>
        protected static System.Uri GetEndpoint(Dictionary<string, object> stepArgs)
        {
            string endpoint = string.Empty;
            if (stepArgs != null && stepArgs.ContainsKey("UriEndPoint"))
            {
                endpoint = stepArgs["UriEndPoint"] as string;
            }

            System.Uri uri = null;
            // A missing, non-string or relative value gives a null Uri, which is passed on to the
            // web communication service as is.
            if (System.Uri.IsWellFormedUriString(endpoint, UriKind.Absolute))
            {
                uri = new Uri(endpoint);
            }

            return uri;
        }

        /// <summary>
        /// Gets the RequestType given the attibutes.
        /// </summary>
        /// <param name="stepArgs">Attributes list</param>
        /// <returns>Web Request Type</returns>
        protected static string GetRequestType(Dictionary<string, object> stepArgs)
        {
            string webRequestType = string.Empty;
            if (stepArgs != null && stepArgs.ContainsKey("WebRequestType"))
            {
                // A non-string value becomes null, not an empty string.
                webRequestType = stepArgs["WebRequestType"] as string;
            }

            return webRequestType;
        }
        
        /// <summary>
        /// Utility to get the response.
        /// </summary>
        /// <param name="webResponse">Response from the Web communication services endpoint</param>
        /// <returns>Response contents from endpoint</returns>
        protected static string GetDataFromResponse(HttpWebResponse webResponse)
        {
            string data = string.Empty;
            Stream responseStream = webResponse.GetResponseStream();
            using (StreamReader reader = new StreamReader(responseStream))
            {
                data = reader.ReadToEnd();
                // The response is closed inside the using block, once the body has been read in
                // full.
                webResponse.Close();
            }

            return data;
        }

        /// <summary>
        /// Gets the Http Web request.
        /// </summary>
        /// <param name="webCommunSrvc">Web Communication service</param>
        /// <param name="endpoint">End Point Uri</param>
        /// <param name="webRequestType">Web request type</param>
        /// <returns>Http Request object</returns>
        protected virtual HttpWebRequest GetHttpRequest(IAdvisorWebCommunicationService webCommunSrvc, Uri endpoint, string webRequestType)
        {
            HttpWebRequest httpRequest = webCommunSrvc.GetHttpRequestObject(endpoint, webRequestType);

            return httpRequest;
        }

        /// <summary>
        /// Transmits the payload to the endpoint.
        /// </summary>
        /// <param name="webCommunSrvc">Web Communication service</param>
        /// <param name="httpRequest">Http Web request object</param>
        /// <returns>A wrapped http response object</returns>
        protected static HttpWebResponse TransmitToEndpoint(IAdvisorWebCommunicationService webCommunSrvc, 
            HttpWebRequest httpRequest)
        {
            HttpWebResponse httpResponse = webCommunSrvc.PushData(httpRequest);

            return httpResponse;
        }

		/// <summary>
		/// Serializes an object to a JSON string
		/// </summary>
		/// <param name="data">The object to be serialized.</param>
		/// <returns>The JSON string</returns>
		protected static string GenerateGeneralJson(object data)
		{
			string jsonData = null;
			if (data != null)
			{
				jsonData = JsonConvert.SerializeObject(data);
			}

			return jsonData;
		}

		/// <summary>
		/// Deserializes a JSON string to an object.
		/// </summary>
		/// <param name="data">The JSON string to restore</param>
		/// <returns>The object that deserialize based on the JSON string</returns>
		protected static T DeserializeGeneralJson<T>(string data)
		{
			T returnData = JsonConvert.DeserializeObject<T>(data);

			return returnData;
		}
		
		/// <summary>
		/// Use the compression service to compress the data
		/// </summary>
		/// <param name="data"> data to be compressed</param>
		/// <returns>The compressed data string</returns>
		protected virtual string Compress(string data)
		{
			// Compress and Decompress call the same chained service and differ only in the
			// CompressFlag value; the data goes in under "TheData" and is read back from
			// "TheDataOut".
			IAdvisorService compressingService = AdvisorSystem.Instance.RequestService("MelmeNex.GzipCompressionAction");
			IAdvisorChainedService compressor = compressingService as IAdvisorChainedService;
			if (compressor == null)
			{
				throw new InvalidOperationException(GetType().Name + ": Could not find service for compression.");
			}

			Dictionary<string, object> arguments = new Dictionary<string, object>();
			Dictionary<string, object> returnValues = new Dictionary<string, object>(1);

			// Gathering the input/output details.
			arguments["TheData"] = data;
			arguments["GzipCompressionAction.DataSourceName"] = "TheData";
			arguments["GzipCompressionAction.DataTargetName"] = "TheDataOut";
			arguments["GzipCompressionAction.CompressFlag"] = "Compress";

			compressor.Execute(null, arguments, returnValues);

			object rt = null;
			returnValues.TryGetValue("TheDataOut", out rt);
			// Returns null when the service sets no string under "TheDataOut".
			return rt as string;
		}

		/// <summary>
		/// Use the compression service to decompress the data
		/// </summary>
		/// <param name="data"> data to be decompressed</param>
		/// <returns>The decompressed data string</returns>
		protected virtual string Decompress(string data)
		{
			IAdvisorService decompressingService = AdvisorSystem.Instance.RequestService("MelmeNex.GzipCompressionAction");
			IAdvisorChainedService decompressor = decompressingService as IAdvisorChainedService;
			if (decompressor == null)
			{
				throw new InvalidOperationException(GetType().Name + ": Could not find service for decompression.");
			}

			Dictionary<string, object> arguments = new Dictionary<string, object>();
			Dictionary<string, object> returnValues = new Dictionary<string, object>(1);

			// Gathering the input/output details.
			arguments["TheData"] = data;
			arguments["GzipCompressionAction.DataSourceName"] = "TheData";
			arguments["GzipCompressionAction.DataTargetName"] = "TheDataOut";
			arguments["GzipCompressionAction.CompressFlag"] = "Decompress";

			decompressor.Execute(null, arguments, returnValues);

			object rt = null;
			returnValues.TryGetValue("TheDataOut", out rt);
			return rt as string;
		}
		
		private void LogResponseData(object data)
		{
			object outData = string.Empty;

			ICollection responseCollection = null;

			// DataSet and DataTable implement IListSource, so their rows are counted through
			// GetList.
			if (data is IListSource)
			{
				//Response data is a dataset
				System.Collections.IList ds = ((IListSource)data).GetList();
				if (ds != null)
				{
					responseCollection = ds;
				}
			}
			else if (data is ICollection)
			{
			    //Response data is a collection
				responseCollection = (ICollection)data;
			}

			if (responseCollection != null)
			{
				outData = string.Format("Data content is a collection. Count: {0}.", responseCollection.Count);
			}
			else
			{
			    //Probably a string or object
				outData = string.Format("Data content returned to expression: {0}.",
                    data.ToString());
			}

			AdvisorTraceSource.Instance.TraceDebug(GetType().Name + outData);
		}
		#endregion
    }
}
