using System;
using System.Net;
using System.IO;
using Sage.BusinessMonitor.Shared;
using Sage.BusinessMonitor.Shared.Logging;
using MelmeNex.Core;

namespace Sage.BusinessMonitor.AdvisorServices
{
    /// <summary>
    /// Struct to hold the data being uploaded
    /// </summary>
    public struct UploadDataStruct
    {
        /// <summary>
        /// The as_of in the format MM/dd/yyyy
        /// </summary>
        public string AsOf;

        /// <summary>
        /// The machine guid to help identify where this upload was initiated
        /// </summary>
        public string MachineGuid;

        /// <summary>
        /// The base64 token
        /// </summary>
        public string Token;

        /// <summary>
        /// The endpoint URI
        /// </summary>
        public string URL;

        /// <summary>
        /// The encrypted IV
        /// </summary>
        public string InitializationVector;

        /// <summary>
        /// The base64 encrypted compressed json data blob
        /// </summary>
        public string Payload;


        /// <summary>
        /// Constructor for the struct
        /// </summary>
        public UploadDataStruct(string asof, string machineguid, string token, string url, string iv, string payload)
        {
            AsOf = asof;
            MachineGuid = machineguid;
            Token = token;
            URL = url;
            InitializationVector = iv;
            Payload = payload;
        }
    }

    /// <summary>
    /// Class to help upload data and handle the http requests
    /// </summary>
    public class Uploader
    {
        /// <summary>
        /// Upload datablob with pairing token embedded in the headers
        /// </summary>
        /// <param name="dataStruct">The data to be uploaded together with token, endpoint and initialization vector</param>
        public static void MakeRequest(UploadDataStruct dataStruct)
        {
            var success = false;
            // Two attempts in all; with retries = 2 the traces read try 0 and then try 1.
            var retries = 2;
            for (int tries = retries; tries > 0; tries--)
            {
                try
                {
                    // Any exception here, including token parsing or the company check, uses up
                    // one attempt.
                    methodTry(dataStruct);
                    success = true;
                    break;
                }
                catch (Exception ex)
                {
                    // retries - tries gives the zero-based attempt number for the trace.
                    BusinessMonitorTraceSource.Instance.TraceException(String.Format("MakeRequest failed for try number {0}", retries - tries), ex);
                    continue;
                }
            }
            if (!success)
            {
                // The attempt exceptions are only traced and are not carried on this error, so the
                // detail lives in the trace log alone.
                throw new RuleExecutionException("Unspecified http error occurred.", RuleExecutionState.Failure);
            }
        }
        private static void methodTry(UploadDataStruct dataStruct)
        {
            CompanyUniquenessValidator validator = new CompanyUniquenessValidator(BizmonPairingController.Instance.BusinessMonitorPairing);
            // A failed uniqueness check returns without throwing, so MakeRequest counts it as
            // success and nothing is uploaded.
            if (!validator.validateCompanyUniqueness())
            {
                BusinessMonitorTraceSource.Instance.TraceDebug("Aborting upload because duplicate company was detected.");
                return;
            }

            Token token = new Token();
            // The token is initialized from the struct's token string before the call, and the API
            // receives the Token object rather than the raw header value.
            token.Initialize(dataStruct.Token);

            var service = new UploadObject(dataStruct);
            service.doWebServiceCall(token);
        }

        /// <summary>
        /// A class to hold the properties and methods of the uploader object
        /// </summary>
        private class UploadObject
        {
            #region constructors

            public UploadObject(UploadDataStruct ds)
            {
                dataStruct = ds;
            }

            #endregion constructors

            #region member methods

            /// <summary>
            /// Construct the pairing token header string for the web service call.
            /// </summary>
            public string TokenHeader()
            {
                // Header text in "Name: value" form with the raw pairing token.
                return "X-Pair-Code: " + dataStruct.Token;
            }
            public string IVHeader()
            {
                return "X-IV-String: " + dataStruct.InitializationVector;
            }

            public void doWebServiceCall(Token token)
            {
                BizMonAPI.UploadData(dataStruct.AsOf, dataStruct.MachineGuid, dataStruct.URL, token, dataStruct.Payload, dataStruct.InitializationVector);
            }

            
            // Adds the payload to the webrequest
            private void addPayloadToWebRequest(WebRequest request)
            {
                // The payload is expected to be base64; decoding here only validates it and the
                // result is discarded, so bad input throws before the stream is opened.
                string postdata = dataStruct.Payload;

                // It will throw an exception itself if there is a problem
                Convert.FromBase64String(postdata);

                // Set the content length
                request.ContentLength = postdata.Length;

                using (var streamWriter = new StreamWriter(request.GetRequestStream()))
                {
                    streamWriter.Write(postdata);
                }
            }

            private UploadObject deserializeResponse(String serializedResponse)
            {
                // Replaces the stored token with the one carried in the response.
                dataStruct.Token = Token.deserializeToken(serializedResponse).PairingToken;
                response = serializedResponse;
                Console.WriteLine("Response: " + response);

                return this;
            }
            #endregion member methods

            #region member data

            private UploadDataStruct dataStruct;
            public string response;

            #endregion member data
        } // class UploadObject
    } // class Uploader
} // namespace Sage.BusinessMonitor.AdvisorServices
