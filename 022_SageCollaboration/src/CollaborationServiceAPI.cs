/*
 * Wraps the collaboration web service's REST endpoints as static methods that return a
 * CollaborationWebResult or a bool. The endpoints cover identity linking, clients, datasets and
 * their users, locks, rebases, payloads and file transfer. Most public methods follow one path:
 * reject null or empty required strings, strip trailing slashes from the root URL, build a path,
 * and send it through MakeWebRequestCall with a delegate chosen by HTTP verb. MakeWebRequestCall
 * repeats throttled (420, 429) and unavailable (502–504) calls with exponential backoff. Each
 * caller then maps the final status to a ReturnValue and deserializes the body with the static
 * serializer, which InitializeSerializer must set before any call that uses it.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using Sage.Collaboration.Common;
using Sage.Collaboration.Common.WebContracts;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.WebRequest.Framework;
using LogCategory = Sage.DALRONO.RALNONO.Framework.Common.LogFile.LogCategory;
#endregion

namespace Sage.Collaboration
{
    /// <summary>
    /// Holds no instance state, since every method and field is static. The serializer set through
    /// InitializeSerializer is therefore shared by every caller in the process.
    /// </summary>
    public class CollaborationServiceAPI 
    {
        /// <summary>
        /// The third argument is a serialized request body for the verb delegates and a local file
        /// path for the upload and download delegates. Because every delegate has this one shape,
        /// MakeWebRequestCall can retry any verb or file transfer the same way.
        /// </summary>
        private delegate WebResult DelegateMethod(string urlPath, Dictionary<string, string> header, string bodyOrPath);
        /// <summary>
        /// Stays null until InitializeSerializer assigns it. It is read only through the Serializer
        /// property, which throws while it is unset instead of returning null.
        /// </summary>
        private static ISerializer m_serializer;
        /// <summary>
        /// This is the default maxRetries for every MakeWebRequestCall caller except
        /// IsServiceUnavailable, whatever the verb. With 5, a request that keeps getting a
        /// retryable status is sent 6 times before its last result is returned.
        /// </summary>
        private const int NUMBER_OF_POST_RETRIES = 5;
        /// <summary>
        /// Used only by IsServiceUnavailable. One retry means at most two requests and, for a
        /// 502–504 status, a single 667 ms wait.
        /// </summary>
        private const int NUMBER_OF_UNAVAILABLE_RETRIES = 1; //Default literature suggest at least 10, setting it to 1 to avoid blocking other actions.
        /// <summary>
        /// Base delay for 502–504 statuses, doubled on each attempt: 667, 1334, 2668, 5336 and
        /// 10672 ms, or 20677 ms over five retries. The throttle path passes 1334 instead, twice
        /// this base.
        /// </summary>
        private const int BASE_RETRY_INTERVAL_MILLISECONDS = 667;

        /// <summary>
        /// Writes at Info level under the CloudConnector category. The dataset methods log their
        /// exception paths with ErrorFormat instead, so those failures appear at Error level.
        /// </summary>
        private static void Log(string message)
        {
            ZenvatoLogFile.Instance.Info(LogCategory.CloudConnector, message);
        }

        /// <summary>
        /// Builds a failure message by joining the result's Description and Data with a comma. For
        /// example, Description "Conflict" and Data "{x}" give "Conflict,{x}". A null Description
        /// gives ",{x}", a null Data leaves the Description alone, and a null result gives an empty
        /// string.
        /// </summary>
        private static string GetResponseError(WebResult result)
        {
            if (result == null)
            {
                return string.Empty;
            }

            // The ?? turns a missing Description into an empty string, so the Join below never
            // gets a null first element.
            string ret = result.Description ?? "";

            if (result.Data != null)
            {
                ret = string.Join(",", new string[] { ret, result.Data.ToString() });
            }
            return ret;
        }

        /// <summary>
        /// Removes every trailing slash so that callers appending "/segment" do not produce a
        /// double slash. For example, "root//" becomes "root" and "root" is unchanged. Null passes
        /// through as null instead of throwing.
        /// </summary>
        public static string TrimEndSlash(string url)
        {
            if (url == null)
                return null;
            return url.TrimEnd('/');
        }

        /// <summary>
        /// Returns true when any argument is null or empty, and also when there are no arguments at
        /// all, so an empty check counts as invalid. Whitespace-only strings count as present: " "
        /// passes. Callers build explicit string arrays, which bind straight to the params
        /// parameter.
        /// </summary>
        static bool AnyNullOrEmptyString(params string[] list)
        {
            bool result = false;

            if (list.Length == 0)
            {
                result = true;
            }
            else
            {
                result = list.Where(item => string.IsNullOrEmpty(item)).Any();
            }

            return result;
        }

        /// <summary>
        /// Reads the ApplicationCode of the diagnosis at index, the first one by default, from a
        /// deserialized error body. It returns an empty string when the collection is null, when
        /// Diagnoses is null, or when there are no more than index entries.
        /// GetReturnValueFromAppCode then maps that empty string to Failed.
        /// </summary>
        private static string GetApplicationCode(DiagnosisCollection collection, int index = 0)
        {
            if (collection == null)
            {
                return string.Empty;
            }

            // The Count > index test keeps the indexer in range. With one diagnosis, index 0 reads
            // it and index 1 falls to the empty-string branch.
            if (collection.Diagnoses != null && collection.Diagnoses.Count > index)
            {
                return collection.Diagnoses[index].ApplicationCode;
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Turns a server application code into a ReturnValue by exact, case-sensitive string
        /// match. Two spellings each lead to InvalidSyncState and to InvalidLock. "Invalid
        /// Request", unknown codes and null or blank input all give Failed. For example,
        /// "InvalidSyncStateTooOld" maps to InvalidSyncState, while "notuptodate" maps to Failed.
        /// </summary>
        private static ReturnValue GetReturnValueFromAppCode(string appCode)
        {
            // Blank input returns early, so the switch only sees real text.
            if (string.IsNullOrWhiteSpace(appCode))
            {
                return ReturnValue.Failed;
            }

            switch (appCode)
            {
                case "NotUpToDate":
                    return ReturnValue.NotUpToDate;
                case "InvalidSyncState":
                case "InvalidSyncStateTooOld":
                    return ReturnValue.InvalidSyncState;
                case "UnableToIgnoreExpire":
                    return ReturnValue.UnableToIgnoreExpire;
                case "Invalid Request":
                    return ReturnValue.Failed;
                case "InvalidLockId":
                case "InvalidLock":
                    return ReturnValue.InvalidLock;
                case "DatasetNotFound":
                    return ReturnValue.DatasetNotFound;
                default:
                    return ReturnValue.Failed;
            }
        }

        /// <summary>
        /// Sends one request through delegateMethod and repeats it while the status is retryable
        /// and the budget allows. Any other status, success included, is returned at once. When the
        /// budget runs out, the last retryable result, such as a 503, is what the caller receives.
        /// The attempts counter is shared by both kinds, so a 503 followed by a 429 makes the
        /// throttle wait 1334 × 2 = 2668 ms. If the delegate returns null, reading its status
        /// throws and the exception reaches the caller.
        /// </summary>
        private static WebResult MakeWebRequestCall(string urlPath, Dictionary<string, string> header, string bodyOrPath, DelegateMethod delegateMethod, [CallerMemberName] string methodName = "", int maxRetries = NUMBER_OF_POST_RETRIES)
        {
            int attempts = 0;
            WebResult result = null;
            bool retry = true;
            while (retry)
            {
                // Cleared at the top of each pass, so the loop continues only when a retryable
                // case below sets it again through RetryWaitHelper.
                retry = false;
                result = delegateMethod(urlPath, header, bodyOrPath);
                // Switching on the integer lets the code match 420, which has no named member
                // among the standard status codes, alongside the numeric 5xx values.
                switch ((int)result.HttpStatusCode)
                {
                    case 420:
                    case 429:
                        // Note: Custom code for throttle limit exceeded.
                        // Should return code Too Many Requests (429), but it is marked as reserved, the firewall block IIS and App from being called.
                        // When a service is down, WCF returns 420. 
                        retry = RetryWaitHelper(1334, attempts, maxRetries);
                        // The counter rises after the wait, so the first retry sleeps 1334 × 2^0
                        // ms. With maxRetries 5, the throttle waits are 1334, 2668, 5336, 10672
                        // and 21344 ms, about 41 seconds in total before the sixth response is
                        // returned.
                        attempts++;
                        break;
                    case 502:
                    case 503:
                    case 504:
                        // Service is not available. Retry and wait
                        retry = RetryWaitHelper(BASE_RETRY_INTERVAL_MILLISECONDS, attempts, maxRetries);
                        // Advances the same counter as the throttle branch, so unavailable and
                        // throttled responses draw on one retry budget per call.
                        attempts++;
                        break;
                    default:
                        break;
                }
            }
            return result;
        }

        /// <summary>
        /// Blocks the calling thread for the backoff and reports whether another attempt is
        /// allowed. The delay is waitTime milliseconds times 2^attempt. TimeSpan counts 100 ns
        /// ticks, 10000 per millisecond, hence the multiplier. For example, attempt 3 with 667
        /// gives 667 × 8 = 5336 ms. Once attempt reaches maxRetries, it returns false without
        /// sleeping.
        /// </summary>
        private static bool RetryWaitHelper(int waitTime, int attempt, int maxRetries)
        {
            bool retry = false;

            // attempt equal to maxRetries means the budget is spent. A maxRetries of 0 would send
            // each request once and never sleep.
            if (attempt < maxRetries)
            {
                retry = true;

                // Exponential backoff is an algorithm that uses feedback to multiplicatively decrease the rate of some process, in order to gradually find an acceptable rate.
                Thread.Sleep(new TimeSpan(Convert.ToInt64((10000 * waitTime) * Math.Pow(2, attempt))));
            }

            return retry;
        }

        /// <summary>
        /// Each delegate builds a new WebRequestFramework on every attempt, so a retry does not
        /// reuse state from the failed request. This one sends the body with POST.
        /// </summary>
        private static WebResult WebRequestPostDelegate(string urlPath, Dictionary<string, string> header, string body)
        {
            return new WebRequestFramework(urlPath, header, body).Post();
        }

        /// <summary>
        /// GET through the same constructor. Every GET caller in this class passes a null body.
        /// </summary>
        private static WebResult WebRequestGetDelegate(string urlPath, Dictionary<string, string> header, string body)
        {
            return new WebRequestFramework(urlPath, header, body).Get();
        }

        /// <summary>
        /// PATCH, used by UpdateClient and UpdateDataset with their serialized request bodies.
        /// </summary>
        private static WebResult WebRequestPatchDelegate(string urlPath, Dictionary<string, string> header, string body)
        {
            return new WebRequestFramework(urlPath, header, body).Patch();
        }

        /// <summary>
        /// DELETE. Every caller here passes a null body, so only the URL and header identify what
        /// is removed.
        /// </summary>
        private static WebResult WebRequestDeleteDelegate(string urlPath, Dictionary<string, string> header, string body)
        {
            return new WebRequestFramework(urlPath, header, body).Delete();
        }

        /// <summary>
        /// The third argument here is the local file to send, not a request body. The parameterless
        /// constructor is used, so the header goes on through the Header property. UploadFile takes
        /// the local path first and the destination URL second.
        /// </summary>
        private static WebResult WebRequestUploadFileDelegate(string urlPath, Dictionary<string, string> header, string path)
        {
            WebRequestFramework request = new WebRequestFramework();
            request.Header = header;
            return request.UploadFile(path, urlPath);
        }

        /// <summary>
        /// The header argument is not forwarded. The content at urlPath is written to the local
        /// path; DownloadFile, the only caller, passes a null header.
        /// </summary>
        private static WebResult WebRequestDownloadFileDelegate(string urlPath, Dictionary<string, string> header, string path)
        {
            return new WebRequestFramework().Download(urlPath, path, 1024);
        }

        /// <summary>
        /// PUT, used only by BeginLinkCloudIdentity, which sends no body.
        /// </summary>
        private static WebResult WebRequestPutDelegate(string urlPath, Dictionary<string, string> header, string body)
        {
            return new WebRequestFramework(urlPath, header, body).Put();
        }


        /// <summary>
        /// The getter throws InvalidOperationException while no serializer is set, so use before
        /// initialization fails loudly. Inside a method's try block, that exception is caught and
        /// becomes Failed. Where Serialize runs before the try (CreateClient, UpdateClient,
        /// CreateDataset, UpdateDataset), and in UploadFile, it reaches the caller instead. Reads
        /// and writes of the static field are not locked.
        /// </summary>
        static private ISerializer Serializer
        {
            get 
            {
                if (m_serializer == null)
                {
                    throw new System.InvalidOperationException("Serializer is not yet initialized");
                }
                return m_serializer; 
            }
            set { m_serializer = value; }
        }

        /// <summary>
        /// Must run before any method that serializes or deserializes. A later call replaces the
        /// serializer for every caller. Passing null makes the getter throw again.
        /// </summary>
        public static void InitializeSerializer(ISerializer serializer)
        {
            Serializer = serializer;
        }

        /// <summary>
        /// Begins linking the cloud identity, optionally for the given dataset.
        /// </summary>
        /// <param name="serviceRootURL">The root URL</param>
        /// <param name="header">The request header</param>
        /// <param name="datasetID">The dataset ID</param>
        /// <returns></returns>
        public static CollaborationWebResult BeginLinkCloudIdentity(string serviceRootURL, Dictionary<string, string> header, string datasetID)
        {
            // Only the root URL is required here. datasetID is optional and only chooses between
            // the two endpoint paths.
            if (AnyNullOrEmptyString(new string[] { serviceRootURL }))
            {
                ZenvatoLogFile.Instance.WarnFormat(LogCategory.CloudConnector,
                    "{0} - Invalid parameter", MethodBase.GetCurrentMethod().Name);
                return new CollaborationWebResult(ReturnValue.Failed, "Invalid parameter");
            }
            // The result starts as Failed with an empty message, so an exception caught below
            // still returns a well-formed Failed result.
            CollaborationWebResult returnResult = new CollaborationWebResult(ReturnValue.Failed, "");
            var trimServiceRootURL = TrimEndSlash(serviceRootURL);
            try
            {
                var urlPath = string.Empty;
 
                // A null or empty datasetID gives "/beginLinkingIdentity". Otherwise the id
                // becomes a path segment, so root "svc/" with "d7" gives
                // "svc/beginLinkingIdentity/d7" after the slash is trimmed.
                if (string.IsNullOrEmpty(datasetID))
                {
                    urlPath = trimServiceRootURL + "/beginLinkingIdentity";
                }
                else
                {
                     urlPath = trimServiceRootURL + "/beginLinkingIdentity/" + datasetID;
                }

                // PUT with no body, retried by MakeWebRequestCall on throttle and 5xx statuses.
                WebResult result = MakeWebRequestCall(urlPath, header, null,
                    WebRequestPutDelegate, methodName: MethodBase.GetCurrentMethod().Name);

                // Both 201 and 202 count as success and yield a BeginRegisterIdentity. Any other
                // status deserializes the body as a DiagnosisCollection for the caller to inspect.
                // ErrorMessage is not set on this path and keeps its empty value.
                switch ((int)result.HttpStatusCode)
                {
                    case 201:
                    case 202:
                        returnResult.CollaborationObject = Serializer.Deserialize(result.Data as string, typeof(BeginRegisterIdentity));
                        returnResult.ReturnValue = ReturnValue.Success;
                        break;
                    default:
                        returnResult.CollaborationObject = Serializer.Deserialize(result.Data as string, typeof(DiagnosisCollection));
                        returnResult.ReturnValue = ReturnValue.Failed;
                        break;
                }
            }
            catch (Exception e)
            {
                // Reached on transport or serializer failures, including an uninitialized
                // serializer. CollaborationObject may be unset here, so callers should check
                // ReturnValue first.
                returnResult.ReturnValue = ReturnValue.Failed;
                Log(string.Format("{0}: ReturnValue.{1} Exception {2}", MethodBase.GetCurrentMethod().Name, Enum.GetName(typeof(ReturnValue), returnResult.ReturnValue), e.Message));
            }
            return returnResult;
        }

        public static CollaborationWebResult CheckLinkedCloudIdentity(string serviceRootURL, Dictionary<string, string> header, string trackingID)
        {
            // Only the root URL is validated. trackingID is appended to the query string as given,
            // and a null trackingID produces an empty value after "trackingID=".
            if (AnyNullOrEmptyString(new string[] { serviceRootURL }))
            {
                ZenvatoLogFile.Instance.WarnFormat(LogCategory.CloudConnector, 
                    "{0} - Invalid parameter", MethodBase.GetCurrentMethod().Name);
                return new CollaborationWebResult(ReturnValue.Failed, "Invalid parameter");
            }
            CollaborationWebResult returnResult = new CollaborationWebResult(ReturnValue.Failed, "");
            var trimServiceRootURL = TrimEndSlash(serviceRootURL);
            try
            {
                WebResult result = MakeWebRequestCall(trimServiceRootURL + "/linkedIdentity?trackingID=" + trackingID, header, null,
                    WebRequestGetDelegate, methodName: MethodBase.GetCurrentMethod().Name);
                // 200 and 202 both count as success. Success and failure both deserialize the body
                // as RegisterIdentityTracking, so the object has the same shape either way and
                // only ReturnValue differs.
                switch ((int)result.HttpStatusCode)
                {
                    case 200:
                    case 202:
                        returnResult.CollaborationObject = Serializer.Deserialize(result.Data as string, typeof(RegisterIdentityTracking));
                        returnResult.ReturnValue = ReturnValue.Success;
                        break;
                    default:
                        returnResult.CollaborationObject = Serializer.Deserialize(result.Data as string, typeof(RegisterIdentityTracking));
                        returnResult.ReturnValue = ReturnValue.Failed;
                        break;
                }
            }
            catch (Exception e)
            {
                returnResult.ReturnValue = ReturnValue.Failed;
                Log(string.Format("{0}: ReturnValue.{1} Exception {2}", MethodBase.GetCurrentMethod().Name, Enum.GetName(typeof(ReturnValue), returnResult.ReturnValue), e.Message));
            }
            return returnResult;
        }

        public static bool IsServiceUnavailable(string serviceRootURL, Dictionary<string, string> header, string datasetId)
        {
            // Starts as true, so invalid parameters and any caught exception both report the
            // service as unavailable rather than available.
            bool result = true;
            // Unlike most methods, the dataset id is required too, because the probe targets a
            // specific dataset resource.
            if (AnyNullOrEmptyString(new string[] { serviceRootURL, datasetId }))
            {
                ZenvatoLogFile.Instance.WarnFormat(LogCategory.CloudConnector, 
                    "{0} - Invalid parameter", MethodBase.GetCurrentMethod().Name);
                return result;
            }
            var trimServiceRootURL = TrimEndSlash(serviceRootURL);
            try
            {
                // Uses NUMBER_OF_UNAVAILABLE_RETRIES, so a 503 followed by another 503 means two
                // requests and one 667 ms wait before the answer. The empty string fills the
                // methodName slot positionally, which lets maxRetries be passed as the sixth
                // argument.
                WebResult _getResult = MakeWebRequestCall(trimServiceRootURL + "/datasets/" + datasetId, header, null, WebRequestGetDelegate, String.Empty, NUMBER_OF_UNAVAILABLE_RETRIES);

                // Any status from 500 to 599, or a status of 0, which is not a real HTTP code,
                // counts as unavailable. A 404 or 403 means the service answered, so the method
                // returns false.
                result = ((int)_getResult.HttpStatusCode >= 500 && (int)_getResult.HttpStatusCode < 600) || (_getResult.HttpStatusCode == 0);
            }
            catch (Exception e)
            {
                Log(string.Format("{0}: ReturnValue.Failed Exception {1}", MethodBase.GetCurrentMethod().Name, e.Message));
            }
            return result;
        }

        #region Client Methods
        public static CollaborationWebResult CreateClient(string serviceRootURL, Dictionary<string, string> header, ClientRequest request)
        {
            // Rejects a null or empty root URL before any serialization or network work, returning
            // Failed with "Invalid parameter".
            if (AnyNullOrEmptyString(new string[] { serviceRootURL }))
            {
                ZenvatoLogFile.Instance.WarnFormat(LogCategory.CloudConnector, 
                    "{0} - Invalid parameter", MethodBase.GetCurrentMethod().Name);
                return new CollaborationWebResult(ReturnValue.Failed, "Invalid parameter");
            }
            CollaborationWebResult returnResult = new CollaborationWebResult(ReturnValue.Failed, "");

            // Serialize runs outside the try, so an uninitialized serializer throws out of this
            // method. A blank serialization stops with "No request parameters." without contacting
            // the service.
            string body = Serializer.Serialize(request);
            if (string.IsNullOrWhiteSpace(body))
            {
                returnResult.ReturnValue = ReturnValue.Failed;
                returnResult.ErrorMessage = "No request parameters.";
                return returnResult;
                }

            // The client collection endpoint is the trimmed root plus "/clients". POST to it
            // creates a client.
            string urlPath = string.Format("{0}/clients",
                TrimEndSlash(serviceRootURL));

            try
            {
                WebResult result = MakeWebRequestCall(urlPath, header, body,
                    WebRequestPostDelegate, methodName: MethodBase.GetCurrentMethod().Name);
                // ErrorMessage takes the server's Description before the status is examined, so
                // even a successful result carries that text.
                returnResult.ErrorMessage = result.Description;
                // Only 201 Created counts as success. Any other status, including 200, is treated
                // as a failure with a diagnosis body.
                if (result.HttpStatusCode == System.Net.HttpStatusCode.Created)
                {
                    returnResult.CollaborationObject = Serializer.Deserialize(result.Data as string, typeof(Client));
                    returnResult.ReturnValue = ReturnValue.Success;
                }
                else
                {
                    returnResult.CollaborationObject = Serializer.Deserialize(result.Data as string, typeof(DiagnosisCollection));
                    returnResult.ReturnValue = ReturnValue.Failed;
                }

                // Logs the mapped ReturnValue name and the raw status after the mapping, so the
                // log shows both the client-side and server-side outcome.
                Log(string.Format("{0}: ReturnValue.{1} HttpStatus {2}", MethodBase.GetCurrentMethod().Name,
                    Enum.GetName(typeof(ReturnValue), returnResult.ReturnValue), result.HttpStatusCode));
            }
            catch (Exception e)
            {
                // Exceptions here include a failed deserialization of the response body, which
                // turns even a 201 into Failed.
                returnResult.ReturnValue = ReturnValue.Failed;
                Log(string.Format("{0}: ReturnValue.{1} Exception {2}", MethodBase.GetCurrentMethod().Name,
                    Enum.GetName(typeof(ReturnValue), returnResult.ReturnValue), e.Message));
            }
            return returnResult;
        }
        public static CollaborationWebResult GetClients(string serviceRootURL, Dictionary<string, string> header)
        {
            // Only the root URL is needed because this lists every client the header's identity
            // can see.
            if (AnyNullOrEmptyString(new string[] { serviceRootURL }))
            {
                ZenvatoLogFile.Instance.WarnFormat(LogCategory.CloudConnector,
                    "{0} - Invalid parameter", MethodBase.GetCurrentMethod().Name);
                return new CollaborationWebResult(ReturnValue.Failed, "Invalid parameter");
            }
            CollaborationWebResult returnResult = new CollaborationWebResult(ReturnValue.Failed, "");

            string urlPath = string.Format("{0}/clients",
                TrimEndSlash(serviceRootURL));

            try
            {
                WebResult result = MakeWebRequestCall(urlPath, header, null,
                    WebRequestGetDelegate, methodName: MethodBase.GetCurrentMethod().Name);
                returnResult.ErrorMessage = result.Description;
                // 200 is the only success status. The as ClientCollection cast leaves null when
                // the serializer returns another type.
                if (result.HttpStatusCode == System.Net.HttpStatusCode.OK)
                {
                    returnResult.CollaborationObject = Serializer.Deserialize(result.Data as string, typeof(ClientCollection)) as ClientCollection;
                    returnResult.ReturnValue = ReturnValue.Success;
                }
                else
                {
                    returnResult.CollaborationObject = Serializer.Deserialize(result.Data as string, typeof(DiagnosisCollection));
                    returnResult.ReturnValue = ReturnValue.Failed;
                }

                Log(string.Format("{0}: ReturnValue.{1} HttpStatus {2}", MethodBase.GetCurrentMethod().Name,
                    Enum.GetName(typeof(ReturnValue), returnResult.ReturnValue), result.HttpStatusCode));
            }
            catch (Exception e)
            {
                returnResult.ReturnValue = ReturnValue.Failed;
                Log(string.Format("{0}: ReturnValue.{1} Exception {2}", MethodBase.GetCurrentMethod().Name, 
                    Enum.GetName(typeof(ReturnValue), returnResult.ReturnValue), e.Message));
            }
            return returnResult;
        }
        public static CollaborationWebResult GetClient(string serviceRootURL, Dictionary<string, string> header, string clientId)
        {
            // clientId is required because it becomes the last path segment of
            // "/clients/{clientId}".
            if (AnyNullOrEmptyString(new string[] { serviceRootURL, clientId}))
            {
                ZenvatoLogFile.Instance.WarnFormat(LogCategory.CloudConnector,
                    "{0} - Invalid parameter", MethodBase.GetCurrentMethod().Name);
                return new CollaborationWebResult(ReturnValue.Failed, "Invalid parameter");
            }
            CollaborationWebResult returnResult = new CollaborationWebResult(ReturnValue.Failed, "");

            string urlPath = string.Format("{0}/clients/{1}",
                TrimEndSlash(serviceRootURL), clientId);

            try
            {
                WebResult result = MakeWebRequestCall(urlPath, header, null,
                    WebRequestGetDelegate, methodName: MethodBase.GetCurrentMethod().Name);
                returnResult.ErrorMessage = result.Description;
                // 200 yields a Client. 404 shares the default branch, so a missing client and any
                // other failure both give Failed with a DiagnosisCollection.
                switch ((int)result.HttpStatusCode)
                {
                    case 200:
                        returnResult.CollaborationObject = Serializer.Deserialize(result.Data as string, typeof(Client));
                        returnResult.ReturnValue = ReturnValue.Success;
                        break;
                    case 404:
                    default:
                        returnResult.CollaborationObject = Serializer.Deserialize(result.Data as string, typeof(DiagnosisCollection));
                        returnResult.ReturnValue = ReturnValue.Failed;
                        break;
                }

                Log(string.Format("{0}: ReturnValue.{1} HttpStatus {2}", MethodBase.GetCurrentMethod().Name,
                    Enum.GetName(typeof(ReturnValue), returnResult.ReturnValue), result.HttpStatusCode));
            }
            catch (Exception e)
            {
                returnResult.ReturnValue = ReturnValue.Failed;
                Log(string.Format("{0}: ReturnValue.{1} Exception {2}", MethodBase.GetCurrentMethod().Name,
                    Enum.GetName(typeof(ReturnValue), returnResult.ReturnValue), e.Message));
            }
            return returnResult;
        }
        public static CollaborationWebResult UpdateClient(string serviceRootURL, Dictionary<string, string> header, string clientId, ClientRequest request)
        {
            // Both the root URL and clientId must be non-empty, since the PATCH targets a single
            // client resource.
            if (AnyNullOrEmptyString(new string[] { serviceRootURL, clientId  }))
            {
                ZenvatoLogFile.Instance.WarnFormat(LogCategory.CloudConnector,
                    "{0} - Invalid parameter", MethodBase.GetCurrentMethod().Name);
                return new CollaborationWebResult(ReturnValue.Failed, "Invalid parameter");
            }
            CollaborationWebResult returnResult = new CollaborationWebResult(ReturnValue.Failed, "");
            // As in CreateClient, Serialize runs before the try, so a serializer failure escapes
            // to the caller. Its blank-body message reads "Bad request parameters." rather than
            // "No request parameters.".
            string body = Serializer.Serialize(request);
            if (string.IsNullOrWhiteSpace(body))
            {
                returnResult.ReturnValue = ReturnValue.Failed;
                returnResult.ErrorMessage = "Bad request parameters.";
                return returnResult;
            }

            string urlPath = string.Format("{0}/clients/{1}",
                TrimEndSlash(serviceRootURL), clientId);

            try
            {
                WebResult result = MakeWebRequestCall(urlPath, header, body,
                    WebRequestPatchDelegate, methodName: MethodBase.GetCurrentMethod().Name);
                returnResult.ErrorMessage = result.Description;
                // A PATCH succeeds only on 200 OK, with the updated Client in the body.
                if (result.HttpStatusCode == System.Net.HttpStatusCode.OK)
                {
                    returnResult.CollaborationObject = Serializer.Deserialize(result.Data as string, typeof(Client));
                    returnResult.ReturnValue = ReturnValue.Success;
                }
                else
                {
                    returnResult.CollaborationObject = Serializer.Deserialize(result.Data as string, typeof(DiagnosisCollection));
                    returnResult.ReturnValue = ReturnValue.Failed;
                }

                Log(string.Format("{0}: ReturnValue.{1} HttpStatus {2}", MethodBase.GetCurrentMethod().Name,
                    Enum.GetName(typeof(ReturnValue), returnResult.ReturnValue), result.HttpStatusCode));
            }
            catch (Exception e)
            {
                returnResult.ReturnValue = ReturnValue.Failed;
                Log(string.Format("{0}: ReturnValue.{1} Exception {2}", MethodBase.GetCurrentMethod().Name,
                    Enum.GetName(typeof(ReturnValue), returnResult.ReturnValue), e.Message));
            }
            return returnResult;
        }
        public static CollaborationWebResult DeleteClient(string serviceRootURL, Dictionary<string, string> header, string clientId)
        {
            // Validates the same two strings as GetClient and UpdateClient before building the
            // same "/clients/{id}" path.
            if (AnyNullOrEmptyString(new string[] {  serviceRootURL, clientId }))
            {
                ZenvatoLogFile.Instance.WarnFormat(LogCategory.CloudConnector,
                    "{0} - Invalid parameter", MethodBase.GetCurrentMethod().Name);
                return new CollaborationWebResult(ReturnValue.Failed, "Invalid parameter");
            }
            CollaborationWebResult returnResult = new CollaborationWebResult(ReturnValue.Failed, "");

            string urlPath = string.Format("{0}/clients/{1}",
                TrimEndSlash(serviceRootURL), clientId);

            try
            {
                WebResult result = MakeWebRequestCall(urlPath, header, null,
                    WebRequestDeleteDelegate, methodName: MethodBase.GetCurrentMethod().Name);
                returnResult.ErrorMessage = result.Description;
                // 204 No Content is the only success status for DELETE. The success branch still
                // passes Data to the serializer as a Client.
                if (result.HttpStatusCode == System.Net.HttpStatusCode.NoContent)
                {
                    returnResult.CollaborationObject = Serializer.Deserialize(result.Data as string, typeof(Client));
                    returnResult.ReturnValue = ReturnValue.Success;
                }
                else
                {
                    returnResult.CollaborationObject = Serializer.Deserialize(result.Data as string, typeof(DiagnosisCollection));
                    returnResult.ReturnValue = ReturnValue.Failed;
                }

                Log(string.Format("{0}: ReturnValue.{1} HttpStatus {2}", MethodBase.GetCurrentMethod().Name,
                    Enum.GetName(typeof(ReturnValue), returnResult.ReturnValue), result.HttpStatusCode));
            }
            catch (Exception e)
            {
                returnResult.ReturnValue = ReturnValue.Failed;
                Log(string.Format("{0}: ReturnValue.{1} Exception {2}", MethodBase.GetCurrentMethod().Name,
                    Enum.GetName(typeof(ReturnValue), returnResult.ReturnValue), e.Message));
            }
            return returnResult;
        }
        #endregion
        #region Dataset Methods
        public static CollaborationWebResult CreateDataset(string serviceRootURL, Dictionary<string, string> header, DatasetRequest request)
        {
            // The dataset methods below differ from the client methods on failure. They replace
            // ErrorMessage with GetResponseError instead of deserializing a diagnosis body, and
            // they log exceptions at Error level.
            if (AnyNullOrEmptyString(new string[] { serviceRootURL }))
            {
                ZenvatoLogFile.Instance.WarnFormat(LogCategory.CloudConnector, 
                    "{0} - Invalid parameter", MethodBase.GetCurrentMethod().Name);
                return new CollaborationWebResult(ReturnValue.Failed, "Invalid parameter");
            }
            CollaborationWebResult returnResult = new CollaborationWebResult(ReturnValue.Failed, "");

            // Serialize sits outside the try here as well, so an uninitialized serializer or a
            // serializer exception reaches the caller.
            string body = Serializer.Serialize(request);
            if (string.IsNullOrWhiteSpace(body))
            {
                returnResult.ReturnValue = ReturnValue.Failed;
                returnResult.ErrorMessage = "No request parameters.";
                return returnResult;
            }

            string urlPath = string.Format("{0}/datasets",
                TrimEndSlash(serviceRootURL));

            try
            {
                WebResult result = MakeWebRequestCall(urlPath, header, body,
                    WebRequestPostDelegate, methodName: MethodBase.GetCurrentMethod().Name);
                returnResult.ErrorMessage = result.Description;
                // 201 Created yields the new Dataset. Any other status leaves CollaborationObject
                // unset and combines Description and Data into ErrorMessage.
                if (result.HttpStatusCode == System.Net.HttpStatusCode.Created)
                {
                    returnResult.CollaborationObject = Serializer.Deserialize(result.Data as string, typeof(Dataset));
                    returnResult.ReturnValue = ReturnValue.Success;
                }
                else
                {
                    returnResult.ReturnValue = ReturnValue.Failed;
                    returnResult.ErrorMessage = GetResponseError(result);
                }

                Log(string.Format("{0}: ReturnValue.{1} HttpStatus {2}", MethodBase.GetCurrentMethod().Name,
                    Enum.GetName(typeof(ReturnValue), returnResult.ReturnValue), result.HttpStatusCode));
            }
            catch (Exception e)
            {
                returnResult.ReturnValue = ReturnValue.Failed;
                // Uses ErrorFormat directly, not the Info-level Log helper, so exceptions in
                // dataset operations are recorded as errors.
                ZenvatoLogFile.Instance.ErrorFormat(LogCategory.CloudConnector, "{0}: ReturnValue.{1} Exception {2}", 
                    MethodBase.GetCurrentMethod().Name, Enum.GetName(typeof(ReturnValue), returnResult.ReturnValue), e.Message);
            }
            return returnResult;
        }
        public static CollaborationWebResult GetDatasets(string serviceRootURL, Dictionary<string, string> header)
        {
            // Lists datasets under "/datasets". Only the root URL is required.
            if (AnyNullOrEmptyString(new string[] { serviceRootURL}))
            {
                ZenvatoLogFile.Instance.WarnFormat(LogCategory.CloudConnector, 
                    "{0} - Invalid parameter", MethodBase.GetCurrentMethod().Name);
                return new CollaborationWebResult(ReturnValue.Failed, "Invalid parameter");
            }
            CollaborationWebResult returnResult = new CollaborationWebResult(ReturnValue.Failed, "");

            string urlPath = string.Format("{0}/datasets",
                TrimEndSlash(serviceRootURL));

            try
            {
                WebResult result = MakeWebRequestCall(urlPath, header, null,
                    WebRequestGetDelegate, methodName: MethodBase.GetCurrentMethod().Name);
                returnResult.ErrorMessage = result.Description;
                // 200 yields a DatasetCollection. Anything else leaves the object unset and puts
                // the combined description and data in ErrorMessage.
                if (result.HttpStatusCode == System.Net.HttpStatusCode.OK)
                {
                    returnResult.CollaborationObject = Serializer.Deserialize(result.Data as string, typeof(DatasetCollection));
                    returnResult.ReturnValue = ReturnValue.Success;
                }
                else
                {
                    returnResult.ReturnValue = ReturnValue.Failed;
                    returnResult.ErrorMessage = GetResponseError(result);
                }

                Log(string.Format("{0}: ReturnValue.{1} HttpStatus {2}", MethodBase.GetCurrentMethod().Name,
                    Enum.GetName(typeof(ReturnValue), returnResult.ReturnValue), result.HttpStatusCode));
            }
            catch (Exception e)
            {
                returnResult.ReturnValue = ReturnValue.Failed;
                ZenvatoLogFile.Instance.ErrorFormat(LogCategory.CloudConnector, "{0}: ReturnValue.{1} Exception {2}", 
                    MethodBase.GetCurrentMethod().Name, Enum.GetName(typeof(ReturnValue), returnResult.ReturnValue), e.Message);
            }
            return returnResult;
        }
        public static CollaborationWebResult GetDataset(string serviceRootURL, Dictionary<string, string> header, string datasetId)
        {
            // datasetId is required since it forms the "/datasets/{id}" path segment.
            if (AnyNullOrEmptyString(new string[] { serviceRootURL, datasetId}))
            {
                ZenvatoLogFile.Instance.WarnFormat(LogCategory.CloudConnector, 
                    "{0} - Invalid parameter", MethodBase.GetCurrentMethod().Name);
                return new CollaborationWebResult(ReturnValue.Failed, "Invalid parameter");
            }
            CollaborationWebResult returnResult = new CollaborationWebResult(ReturnValue.Failed, "");

            string urlPath = string.Format("{0}/datasets/{1}",
                TrimEndSlash(serviceRootURL), datasetId);

            try
            {
                WebResult result = MakeWebRequestCall(urlPath, header, null,
                    WebRequestGetDelegate, methodName: MethodBase.GetCurrentMethod().Name);
                returnResult.ErrorMessage = result.Description;
                // 403 and 404 both map to DatasetNotFound, so a caller cannot tell a forbidden
                // dataset from a missing one by ReturnValue alone. 400 and every other non-200
                // status give Failed. Every failure branch uses GetResponseError for the message.
                switch ((int)result.HttpStatusCode)
                {
                    case 200:
                        returnResult.CollaborationObject = Serializer.Deserialize(result.Data as string, typeof(Dataset));
                        returnResult.ReturnValue = ReturnValue.Success;
                        break;
                    case 400:
                      returnResult.ReturnValue = ReturnValue.Failed;
                      returnResult.ErrorMessage = GetResponseError(result);
                      break;
                    case 403:
                    case 404:
                        returnResult.ReturnValue = ReturnValue.DatasetNotFound;
                        returnResult.ErrorMessage = GetResponseError(result);
                        break;
                    default:
                        returnResult.ReturnValue = ReturnValue.Failed;
                        returnResult.ErrorMessage = GetResponseError(result);
                        break;
                }

                Log(string.Format("{0}: ReturnValue.{1} HttpStatus {2}", MethodBase.GetCurrentMethod().Name,
                    Enum.GetName(typeof(ReturnValue), returnResult.ReturnValue), result.HttpStatusCode));
            }
            catch (Exception e)
            {
                returnResult.ReturnValue = ReturnValue.Failed;
                ZenvatoLogFile.Instance.ErrorFormat(LogCategory.CloudConnector, "{0}: ReturnValue.{1} Exception {2}", 
                    MethodBase.GetCurrentMethod().Name, Enum.GetName(typeof(ReturnValue), returnResult.ReturnValue), e.Message);
            }
            return returnResult;
        }

        /// <summary>
        /// Retrieves the capability for a dataset
        /// </summary>
        /// <param name="serviceRootURL">Collaboration Service Url</param>
        /// <param name="header">Header info for REST requests</param>
        /// <param name="datasetId">Dataset Id</param>
        /// <returns>DatasetCapability.</returns>
        public static CollaborationWebResult GetDatasetCapability(string serviceRootURL, Dictionary<string, string> header, string datasetId)
        {
            // Requires both strings because the path is "/datasets/{id}/capabilities". A 200
            // yields a DatasetCapability, and anything else gives Failed with the combined error
            // text.
            if (AnyNullOrEmptyString(new string[] { serviceRootURL, datasetId }))
            {
                ZenvatoLogFile.Instance.WarnFormat(LogCategory.CloudConnector,
                    "{0} - Invalid parameter", MethodBase.GetCurrentMethod().Name);
                return new CollaborationWebResult(ReturnValue.Failed, "Invalid parameter");
            }
            CollaborationWebResult returnResult = new CollaborationWebResult(ReturnValue.Failed, "");

            string urlPath = string.Format("{0}/datasets/{1}/capabilities",
                TrimEndSlash(serviceRootURL), datasetId);

            try
            {
                WebResult result = MakeWebRequestCall(urlPath, header, null,
                    WebRequestGetDelegate, methodName: MethodBase.GetCurrentMethod().Name);
                returnResult.ErrorMessage = result.Description;
                if (result.HttpStatusCode == System.Net.HttpStatusCode.OK)
                {
                    returnResult.CollaborationObject = Serializer.Deserialize(result.Data as string, typeof(DatasetCapability));
                    returnResult.ReturnValue = ReturnValue.Success;
                }
                else
                {
                    returnResult.ReturnValue = ReturnValue.Failed;
                    returnResult.ErrorMessage = GetResponseError(result);
                }

                Log(string.Format("{0}: ReturnValue.{1} HttpStatus {2}", MethodBase.GetCurrentMethod().Name,
                    Enum.GetName(typeof(ReturnValue), returnResult.ReturnValue), result.HttpStatusCode));
            }
            catch (Exception e)
            {
                returnResult.ReturnValue = ReturnValue.Failed;
                ZenvatoLogFile.Instance.ErrorFormat(LogCategory.CloudConnector, "{0}: ReturnValue.{1} Exception {2}",
                    MethodBase.GetCurrentMethod().Name, Enum.GetName(typeof(ReturnValue), returnResult.ReturnValue), e.Message);
            }
            return returnResult;
        }

        public static CollaborationWebResult GetDatasetUsers(string registrationURL, Dictionary<string, string> header, string datasetId)
        {
            // This method names its root registrationURL, but it is trimmed and validated exactly
            // like serviceRootURL elsewhere.
            if (AnyNullOrEmptyString(new string[] { registrationURL, datasetId }))
            {
                ZenvatoLogFile.Instance.WarnFormat(LogCategory.CloudConnector,
                    "{0} - Invalid parameter", MethodBase.GetCurrentMethod().Name);
                return new CollaborationWebResult(ReturnValue.Failed, "Invalid parameter");
            }
            CollaborationWebResult returnResult = new CollaborationWebResult(ReturnValue.Failed, "");
            try
            {
                // Reads "/datasets/{id}/users". The retry policy is the default five attempts.
                WebResult result = MakeWebRequestCall(string.Format("{0}/datasets/{1}/users", TrimEndSlash(registrationURL), datasetId), header, null,
                    WebRequestGetDelegate, methodName: MethodBase.GetCurrentMethod().Name);
                returnResult.ErrorMessage = result.Description;
                if (result.HttpStatusCode == System.Net.HttpStatusCode.OK)
                {
                    // Stores the unwrapped users member, not the DatasetUserCollection itself, so
                    // callers receive the inner list. If deserialization gives null or another
                    // type, the member access throws and the catch reports Failed.
                    returnResult.CollaborationObject = (Serializer.Deserialize(result.Data as string, typeof(DatasetUserCollection)) as DatasetUserCollection).users;
                    returnResult.ReturnValue = ReturnValue.Success;
                }
                else
                {
                    returnResult.ReturnValue = ReturnValue.Failed;
                    returnResult.ErrorMessage = GetResponseError(result);
                }

                Log(string.Format("{0}: ReturnValue.{1} HttpStatus {2}", MethodBase.GetCurrentMethod().Name,
                    Enum.GetName(typeof(ReturnValue), returnResult.ReturnValue), result.HttpStatusCode));
            }
            catch (Exception e)
            {
                returnResult.ReturnValue = ReturnValue.Failed;
                ZenvatoLogFile.Instance.ErrorFormat(LogCategory.CloudConnector, "{0}: ReturnValue.{1} Exception {2}", 
                    MethodBase.GetCurrentMethod().Name, Enum.GetName(typeof(ReturnValue), returnResult.ReturnValue), e.Message);
            }
            return returnResult;
        }
        /// <summary>
        /// Remove the users from accessing the given dataset.
        /// </summary>
        /// <param name="registrationURL">Collaboration Registration Url</param>
        /// <param name="header"> Authorization info for REST requests</param>
        /// <param name="datasetId">The Dataset Id</param>
        /// <param name="user">Dataset User Info</param>
        /// <returns></returns>
        public static CollaborationWebResult RemoveDatasetUser(string registrationURL, Dictionary<string, string> header, string datasetId, DatasetUser user)
        {
            // Only registrationURL and datasetId are checked. The user's UUID is read inside the
            // try, so a null user surfaces as a caught exception and a Failed result.
            if (AnyNullOrEmptyString(new string[] { registrationURL, datasetId }))
            {
                ZenvatoLogFile.Instance.WarnFormat(LogCategory.CloudConnector,
                    "{0} - Invalid parameter", MethodBase.GetCurrentMethod().Name);
                return new CollaborationWebResult(ReturnValue.Failed, "Invalid parameter");
            }
            CollaborationWebResult returnResult = new CollaborationWebResult(ReturnValue.Failed, "");
            try
            {
                WebResult result = MakeWebRequestCall(string.Format("{0}/datasets/{1}/users/{2}", TrimEndSlash(registrationURL), datasetId, user.UUID), header, null,
                    WebRequestDeleteDelegate, methodName: MethodBase.GetCurrentMethod().Name);
                returnResult.ErrorMessage = result.Description;
                // Unlike most methods, this one separates 404 into NotFound and 401 into
                // Unauthorized. Every non-204 status also gets the combined error text from
                // GetResponseError.
                switch ((int)result.HttpStatusCode)
                {
                    case 204:
                        returnResult.ReturnValue = ReturnValue.Success;
                        break;
                    case 404:
                        returnResult.ReturnValue = ReturnValue.NotFound;
                        returnResult.ErrorMessage = GetResponseError(result);
                        break;
                    case 401:
                        returnResult.ReturnValue = ReturnValue.Unauthorized;
                        returnResult.ErrorMessage = GetResponseError(result);
                        break;
                    default:
                        returnResult.ReturnValue = ReturnValue.Failed;
                        returnResult.ErrorMessage = GetResponseError(result);
                        break;
                }

                Log(string.Format("{0}: ReturnValue.{1} HttpStatus {2}", MethodBase.GetCurrentMethod().Name,
                    Enum.GetName(typeof(ReturnValue), returnResult.ReturnValue), result.HttpStatusCode));
            }
            catch (Exception e)
            {
                returnResult.ReturnValue = ReturnValue.Failed;
                ZenvatoLogFile.Instance.ErrorFormat(LogCategory.CloudConnector, "{0}: ReturnValue.{1} Exception {2}", 
                    MethodBase.GetCurrentMethod().Name, Enum.GetName(typeof(ReturnValue), returnResult.ReturnValue), e.Message);
            }
            return returnResult;
        }
        public static CollaborationWebResult UpdateDataset(string serviceRootURL, Dictionary<string, string> header, string datasetId, DatasetRequest request)
        {
            // Validates only the root URL before serializing. datasetId is used directly in the
            // "/datasets/{id}" path below.
            if (AnyNullOrEmptyString(new string[] { serviceRootURL }))
            {
                ZenvatoLogFile.Instance.WarnFormat(LogCategory.CloudConnector, 
                    "{0} - Invalid parameter", MethodBase.GetCurrentMethod().Name);
                return new CollaborationWebResult(ReturnValue.Failed, "Invalid parameter");
            }
            CollaborationWebResult returnResult = new CollaborationWebResult(ReturnValue.Failed, "");

            // Serialization happens before the try, so serializer exceptions propagate. A blank
            // body returns Failed with "No request parameters." and sends nothing.
            string body = Serializer.Serialize(request);
            if (string.IsNullOrWhiteSpace(body))
            {
                returnResult.ReturnValue = ReturnValue.Failed;
                returnResult.ErrorMessage = "No request parameters.";
                return returnResult;
            }

            string urlPath = string.Format("{0}/datasets/{1}",
                TrimEndSlash(serviceRootURL), datasetId);

            try
            {
                WebResult result = MakeWebRequestCall(urlPath, header, body,
                    WebRequestPatchDelegate, methodName: MethodBase.GetCurrentMethod().Name);
                returnResult.ErrorMessage = result.Description;
                // 200 OK yields the updated Dataset. Other statuses give Failed with the combined
                // description and data.
                if (result.HttpStatusCode == System.Net.HttpStatusCode.OK)
                {
                    returnResult.CollaborationObject = Serializer.Deserialize(result.Data as string, typeof(Dataset));
                    returnResult.ReturnValue = ReturnValue.Success;
                }
                else
                {
                    returnResult.ReturnValue = ReturnValue.Failed;
                    returnResult.ErrorMessage = GetResponseError(result);
                }

                Log(string.Format("{0}: ReturnValue.{1} HttpStatus {2}", MethodBase.GetCurrentMethod().Name,
                    Enum.GetName(typeof(ReturnValue), returnResult.ReturnValue), result.HttpStatusCode));
            }
            catch (Exception e)
            {
                returnResult.ReturnValue = ReturnValue.Failed;
                ZenvatoLogFile.Instance.ErrorFormat(LogCategory.CloudConnector, "{0}: ReturnValue.{1} Exception {2}", 
                    MethodBase.GetCurrentMethod().Name, Enum.GetName(typeof(ReturnValue), returnResult.ReturnValue), e.Message);
            }
            return returnResult;
        }
        public static CollaborationWebResult DeleteDataset(string serviceRootURL, Dictionary<string, string> header, string datasetId)
        {
            // Both the root and the id are required, so a DELETE never targets the bare
            // "/datasets" collection.
            if (AnyNullOrEmptyString(new string[] { serviceRootURL, datasetId  }))
            {
                ZenvatoLogFile.Instance.WarnFormat(LogCategory.CloudConnector, 
                    "{0} - Invalid parameter", MethodBase.GetCurrentMethod().Name);
                return new CollaborationWebResult(ReturnValue.Failed, "Invalid parameter");
            }

            CollaborationWebResult returnResult = new CollaborationWebResult(ReturnValue.Failed, "");

            string urlPath = string.Format("{0}/datasets/{1}",
                TrimEndSlash(serviceRootURL), datasetId);

            try
            {
                WebResult result = MakeWebRequestCall(urlPath, header, null,
                    WebRequestDeleteDelegate, methodName: MethodBase.GetCurrentMethod().Name);
                returnResult.ErrorMessage = result.Description;
                // Both 200 and 204 count as success. Each success still passes Data to the
                // serializer as a Dataset, even though a 204 response carries no content.
                switch ((int)result.HttpStatusCode)
                {
                    case 200:
                    case 204:
                        returnResult.CollaborationObject = Serializer.Deserialize(result.Data as string, typeof(Dataset));
                        returnResult.ReturnValue = ReturnValue.Success;
                        break;
                    default:
                        returnResult.ReturnValue = ReturnValue.Failed;
                        returnResult.ErrorMessage = GetResponseError(result);
                        break;
                }

                Log(string.Format("{0}: ReturnValue.{1} HttpStatus {2}", MethodBase.GetCurrentMethod().Name,
                    Enum.GetName(typeof(ReturnValue), returnResult.ReturnValue), result.HttpStatusCode));
            }
            catch (Exception e)
            {
                returnResult.ReturnValue = ReturnValue.Failed;
                ZenvatoLogFile.Instance.ErrorFormat(LogCategory.CloudConnector, "{0}: ReturnValue.{1} Exception {2}", 
                    MethodBase.GetCurrentMethod().Name, Enum.GetName(typeof(ReturnValue), returnResult.ReturnValue), 
                    e.Message);
            }
            return returnResult;
        }

        #endregion
        #region Client/Service Methods
        public static CollaborationWebResult RequestLock(string serviceRootURL, Dictionary<string, string> header, string datasetId, LockRequest request)
        {
            // Lock, rebase and payload endpoints use "{root}/{datasetId}/..." with no "datasets"
            // segment, unlike the dataset endpoints above. "$service" is literal path text, since
            // string.Format only substitutes the numbered braces.
            if (AnyNullOrEmptyString(new string[] { serviceRootURL, datasetId }))
            {
                ZenvatoLogFile.Instance.WarnFormat(LogCategory.CloudConnector,
                    "{0} - Invalid parameter", MethodBase.GetCurrentMethod().Name);
                return new CollaborationWebResult(ReturnValue.Failed, "Invalid parameter");
            }
            CollaborationWebResult returnResult = new CollaborationWebResult(ReturnValue.Failed, "");

            try
            {
                // Serialize is called inside the try here, so an uninitialized serializer becomes
                // a logged Failed result instead of an exception.
                WebResult result = MakeWebRequestCall(string.Format("{0}/{1}/locks/$service/create", TrimEndSlash(serviceRootURL), datasetId), header,
                    Serializer.Serialize(request), WebRequestPostDelegate, methodName: MethodBase.GetCurrentMethod().Name);
                returnResult.ErrorMessage = result.Description;
                // 201 grants the lock. 202 means the caller should try again later, with a
                // LockRetry object and ReturnValue.Retry. Any other status reads the first
                // diagnosis's application code. For example, a body whose first code is
                // "InvalidLockId" gives InvalidLock, and an unreadable body gives Failed.
                switch ((int)result.HttpStatusCode)
                {
                    case 201:
                        returnResult.CollaborationObject = Serializer.Deserialize(result.Data as string, typeof(Lock));
                        returnResult.ReturnValue = ReturnValue.Success;
                        break;
                    case 202:
                        returnResult.CollaborationObject = Serializer.Deserialize(result.Data as string, typeof(LockRetry));
                        returnResult.ReturnValue = ReturnValue.Retry;
                        break;
                    default:
                        returnResult.CollaborationObject = Serializer.Deserialize(result.Data as string, typeof(DiagnosisCollection));
                        returnResult.ReturnValue = GetReturnValueFromAppCode(GetApplicationCode(returnResult.CollaborationObject as DiagnosisCollection));
                        returnResult.ErrorMessage = GetResponseError(result);
                        break;
                }

                Log(string.Format("{0}: ReturnValue.{1} HttpStatus {2}", MethodBase.GetCurrentMethod().Name,
                    Enum.GetName(typeof(ReturnValue), returnResult.ReturnValue), result.HttpStatusCode));
            }
            catch (Exception e)
            {
                returnResult.ReturnValue = ReturnValue.Failed;
                Log(string.Format("{0}: ReturnValue.{1} Exception {2}", MethodBase.GetCurrentMethod().Name,
                    Enum.GetName(typeof(ReturnValue), returnResult.ReturnValue), e.Message));
            }
            return returnResult;
        }

        public static CollaborationWebResult RefreshLock(string serviceRootURL, Dictionary<string, string> header, string datasetId, string lockId)
        {
            // lockId is required in addition to the root and dataset, since it is a path segment
            // of the refresh URL.
            if (AnyNullOrEmptyString(new string[] {  serviceRootURL, datasetId, lockId }))
            {
                ZenvatoLogFile.Instance.WarnFormat(LogCategory.CloudConnector,
                    "{0} - Invalid parameter", MethodBase.GetCurrentMethod().Name);
                return new CollaborationWebResult(ReturnValue.Failed, "Invalid parameter");
            }
            CollaborationWebResult returnResult = new CollaborationWebResult(ReturnValue.Failed, "");
            try
            {
                WebResult result = MakeWebRequestCall(string.Format("{0}/{1}/locks/{2}/$service/refresh", TrimEndSlash(serviceRootURL), datasetId, lockId), header, null,
                    WebRequestPostDelegate, methodName: MethodBase.GetCurrentMethod().Name);
                returnResult.ErrorMessage = result.Description;
                // Only 200 refreshes the lock and returns the updated Lock. 404 and every other
                // status give Failed with no object. ErrorMessage keeps just the server
                // Description.
                switch ((int)result.HttpStatusCode)
                {
                    case 200:
                        returnResult.CollaborationObject = Serializer.Deserialize(result.Data as string, typeof(Lock));
                        returnResult.ReturnValue = ReturnValue.Success;
                        break;
                    case 404:
                        returnResult.ReturnValue = ReturnValue.Failed;
                        break;
                    default:
                        returnResult.ReturnValue = ReturnValue.Failed;
                        break;
                }

                Log(string.Format("{0}: ReturnValue.{1} HttpStatus {2}", MethodBase.GetCurrentMethod().Name,
                    Enum.GetName(typeof(ReturnValue), returnResult.ReturnValue), result.HttpStatusCode));
            }
            catch (Exception e)
            {
                returnResult.ReturnValue = ReturnValue.Failed;
                Log(string.Format("{0}: ReturnValue.{1} Exception {2}", MethodBase.GetCurrentMethod().Name,
                    Enum.GetName(typeof(ReturnValue), returnResult.ReturnValue), e.Message));
            }
            return returnResult;
        }

        public static CollaborationWebResult ReleaseLock(string serviceRootURL, Dictionary<string, string> header, string datasetId, string lockId)
        {
            // Needs the same three strings as RefreshLock. The release is a DELETE on
            // "{root}/{datasetId}/locks/{lockId}".
            if (AnyNullOrEmptyString(new string[] {  serviceRootURL, datasetId, lockId }))
            {
                ZenvatoLogFile.Instance.WarnFormat(LogCategory.CloudConnector,
                    "{0} - Invalid parameter", MethodBase.GetCurrentMethod().Name);
                return new CollaborationWebResult(ReturnValue.Failed, "Invalid parameter");
            }
            CollaborationWebResult returnResult = new CollaborationWebResult(ReturnValue.Failed, "");
            try
            {
                WebResult result = MakeWebRequestCall(string.Format("{0}/{1}/locks/{2}", TrimEndSlash(serviceRootURL), datasetId, lockId), header, null,
                    WebRequestDeleteDelegate, methodName: MethodBase.GetCurrentMethod().Name);
                returnResult.ErrorMessage = result.Description;
                // 204 is the only success. 409 and all other statuses collapse into Failed, so a
                // conflict cannot be told apart by ReturnValue.
                switch ((int)result.HttpStatusCode)
                {
                    case 204:
                        returnResult.ReturnValue = ReturnValue.Success;
                        break;
                    case 409:
                        returnResult.ReturnValue = ReturnValue.Failed;
                        break;
                    default:
                        returnResult.ReturnValue = ReturnValue.Failed;
                        break;
                }

                Log(string.Format("{0}: ReturnValue.{1} HttpStatus {2}", MethodBase.GetCurrentMethod().Name,
                    Enum.GetName(typeof(ReturnValue), returnResult.ReturnValue), result.HttpStatusCode));
            }
            catch (Exception e)
            {
                returnResult.ReturnValue = ReturnValue.Failed;
                Log(string.Format("{0}: ReturnValue.{1} Exception {2}", MethodBase.GetCurrentMethod().Name,
                    Enum.GetName(typeof(ReturnValue), returnResult.ReturnValue), e.Message));
            }
            return returnResult;
        }
        public static CollaborationWebResult GetRebaseStatus(string serviceRootURL, Dictionary<string, string> header, string datasetId, RebaseStatusRequest request)
        {
            // Posts the serialized RebaseStatusRequest to the status endpoint for the dataset.
            if (AnyNullOrEmptyString(new string[] { serviceRootURL, datasetId }))
            {
                ZenvatoLogFile.Instance.WarnFormat(LogCategory.CloudConnector,
                    "{0} - Invalid parameter", MethodBase.GetCurrentMethod().Name);
                return new CollaborationWebResult(ReturnValue.Failed, "Invalid parameter");
            }
            CollaborationWebResult returnResult = new CollaborationWebResult(ReturnValue.Failed, "");
            try
            {
                WebResult result = MakeWebRequestCall(string.Format("{0}/{1}/rebases/$service/status", TrimEndSlash(serviceRootURL), datasetId), header,
                    Serializer.Serialize(request), WebRequestPostDelegate, methodName: MethodBase.GetCurrentMethod().Name);
                returnResult.ErrorMessage = result.Description;
                // 200 yields a RebaseStatus. Failure keeps only the Description in ErrorMessage,
                // without the Data part.
                if (result.HttpStatusCode == System.Net.HttpStatusCode.OK)
                {
                    returnResult.CollaborationObject = Serializer.Deserialize(result.Data as string, typeof(RebaseStatus));
                    returnResult.ReturnValue = ReturnValue.Success;
                }
                else
                {
                    returnResult.ReturnValue = ReturnValue.Failed;
                }

                Log(string.Format("{0}: ReturnValue.{1} HttpStatus {2}", MethodBase.GetCurrentMethod().Name,
                    Enum.GetName(typeof(ReturnValue), returnResult.ReturnValue), result.HttpStatusCode));
            }
            catch (Exception e)
            {
                returnResult.ReturnValue = ReturnValue.Failed;
                Log(string.Format("{0}: ReturnValue.{1} Exception {2}", MethodBase.GetCurrentMethod().Name,
                    Enum.GetName(typeof(ReturnValue), returnResult.ReturnValue), e.Message));
            }
            return returnResult;
        }
        public static CollaborationWebResult UploadRebase(string serviceRootURL, Dictionary<string, string> header, string datasetId, RebaseUploadRequest request)
        {
            // Same validation as the other rebase calls. The request object is serialized inside
            // the try.
            if (AnyNullOrEmptyString(new string[] { serviceRootURL, datasetId }))
            {
                ZenvatoLogFile.Instance.WarnFormat(LogCategory.CloudConnector,
                    "{0} - Invalid parameter", MethodBase.GetCurrentMethod().Name);
                return new CollaborationWebResult(ReturnValue.Failed, "Invalid parameter");
            }
            CollaborationWebResult returnResult = new CollaborationWebResult(ReturnValue.Failed, "");
            try
            {
                WebResult result = MakeWebRequestCall(string.Format("{0}/{1}/rebases/$service/push", TrimEndSlash(serviceRootURL), datasetId), header,
                    Serializer.Serialize(request), WebRequestPostDelegate, methodName: MethodBase.GetCurrentMethod().Name);
                returnResult.ErrorMessage = result.Description;
                // Only 201 Created counts as a successful rebase push, returning RebaseUploadInfo.
                if (result.HttpStatusCode == System.Net.HttpStatusCode.Created)
                {
                    returnResult.CollaborationObject = Serializer.Deserialize(result.Data as string, typeof(RebaseUploadInfo));
                    returnResult.ReturnValue = ReturnValue.Success;
                }
                else
                {
                    returnResult.ReturnValue = ReturnValue.Failed;
                    returnResult.ErrorMessage = GetResponseError(result);
                }

                Log(string.Format("{0}: ReturnValue.{1} HttpStatus {2}", MethodBase.GetCurrentMethod().Name,
                    Enum.GetName(typeof(ReturnValue), returnResult.ReturnValue), result.HttpStatusCode));
            }
            catch (Exception e)
            {
                returnResult.ReturnValue = ReturnValue.Failed;
                Log(string.Format("{0}: ReturnValue.{1} Exception {2}", MethodBase.GetCurrentMethod().Name,
                    Enum.GetName(typeof(ReturnValue), returnResult.ReturnValue), e.Message));
            }
            return returnResult;
        }
        public static CollaborationWebResult DownloadRebase(string serviceRootURL, Dictionary<string, string> header, string datasetId, RebaseDownloadRequest request)
        {
            // The pull is a POST with a serialized RebaseDownloadRequest, not a GET, so it goes
            // through the POST delegate and its retry policy.
            if (AnyNullOrEmptyString(new string[] { serviceRootURL, datasetId }))
            {
                ZenvatoLogFile.Instance.WarnFormat(LogCategory.CloudConnector,
                    "{0} - Invalid parameter", MethodBase.GetCurrentMethod().Name);
                return new CollaborationWebResult(ReturnValue.Failed, "Invalid parameter");
            }
            CollaborationWebResult returnResult = new CollaborationWebResult(ReturnValue.Failed, "");
            try
            {
                WebResult result = MakeWebRequestCall(string.Format("{0}/{1}/rebases/$service/pull", TrimEndSlash(serviceRootURL), datasetId), header,
                    Serializer.Serialize(request), WebRequestPostDelegate, methodName: MethodBase.GetCurrentMethod().Name);
                returnResult.ErrorMessage = result.Description;
                // 200 yields RebaseDownloadInfo. Other statuses give Failed with the combined
                // description and data.
                if (result.HttpStatusCode == System.Net.HttpStatusCode.OK)
                {
                    returnResult.CollaborationObject = Serializer.Deserialize(result.Data as string, typeof(RebaseDownloadInfo));
                    returnResult.ReturnValue = ReturnValue.Success;
                }
                else
                {
                    returnResult.ReturnValue = ReturnValue.Failed;
                    returnResult.ErrorMessage = GetResponseError(result);
                }

                Log(string.Format("{0}: ReturnValue.{1} HttpStatus {2}", MethodBase.GetCurrentMethod().Name,
                    Enum.GetName(typeof(ReturnValue), returnResult.ReturnValue), result.HttpStatusCode));
            }
            catch (Exception e)
            {
                returnResult.ReturnValue = ReturnValue.Failed;
                Log(string.Format("{0}: ReturnValue.{1} Exception {2}", MethodBase.GetCurrentMethod().Name,
                    Enum.GetName(typeof(ReturnValue), returnResult.ReturnValue), e.Message));
            }
            return returnResult;
        }
        public static CollaborationWebResult GetPayloadStatus(string serviceRootURL, Dictionary<string, string> header, string datasetId, PayloadStatusRequest request)
        {
            // Posts a PayloadStatusRequest for the dataset to the payload status endpoint.
            if (AnyNullOrEmptyString(new string[] { serviceRootURL, datasetId }))
            {
                ZenvatoLogFile.Instance.WarnFormat(LogCategory.CloudConnector,
                    "{0} - Invalid parameter", MethodBase.GetCurrentMethod().Name);
                return new CollaborationWebResult(ReturnValue.Failed, "Invalid parameter");
            }
            CollaborationWebResult returnResult = new CollaborationWebResult(ReturnValue.Failed, "");

            try
            {
                WebResult result = MakeWebRequestCall(string.Format("{0}/{1}/payloads/$service/status", TrimEndSlash(serviceRootURL), datasetId), header,
                    Serializer.Serialize(request), WebRequestPostDelegate, methodName: MethodBase.GetCurrentMethod().Name);
                returnResult.ErrorMessage = result.Description;
                // 403 maps to OutOfSync, which is distinct from the DatasetNotFound meaning that
                // GetDataset gives 403. 200 yields a PayloadStatus, and all other statuses give
                // Failed.
                switch ((int)result.HttpStatusCode)
                {
                    case 200:
                        returnResult.CollaborationObject = Serializer.Deserialize(result.Data as string, typeof(PayloadStatus));
                        returnResult.ReturnValue = ReturnValue.Success;
                        break;
                    case 403:
                        returnResult.ReturnValue = ReturnValue.OutOfSync;
                        break;
                    default:
                        returnResult.ReturnValue = ReturnValue.Failed;
                        break;
                }

                Log(string.Format("{0}: ReturnValue.{1} HttpStatus {2}", MethodBase.GetCurrentMethod().Name,
                    Enum.GetName(typeof(ReturnValue), returnResult.ReturnValue), result.HttpStatusCode));
            }
            catch (Exception e)
            {
                returnResult.ReturnValue = ReturnValue.Failed;
                Log(string.Format("{0}: ReturnValue.{1} Exception {2}", MethodBase.GetCurrentMethod().Name,
                    Enum.GetName(typeof(ReturnValue), returnResult.ReturnValue), e.Message));
            }
            return returnResult;
        }
        public static CollaborationWebResult UploadPayload(string serviceRootURL, Dictionary<string, string> header, string datasetId, PayloadUploadRequest request)
        {
            // Requires the root and dataset. The serialized PayloadUploadRequest is the POST body.
            if (AnyNullOrEmptyString(new string[] { serviceRootURL, datasetId }))
            {
                ZenvatoLogFile.Instance.WarnFormat(LogCategory.CloudConnector,
                    "{0} - Invalid parameter", MethodBase.GetCurrentMethod().Name);
                return new CollaborationWebResult(ReturnValue.Failed, "Invalid parameter");
            }
            CollaborationWebResult returnResult = new CollaborationWebResult(ReturnValue.Failed, "");
            try
            {
                WebResult result = MakeWebRequestCall(string.Format("{0}/{1}/payloads/$service/push", TrimEndSlash(serviceRootURL), datasetId), header,
                    Serializer.Serialize(request), WebRequestPostDelegate, methodName: MethodBase.GetCurrentMethod().Name);
                returnResult.ErrorMessage = result.Description;
                // Only 201 yields PayloadUploadInfo. 202 shares the default branch, so its body is
                // read as a DiagnosisCollection and mapped by application code. For example, a
                // first code of "NotUpToDate" gives NotUpToDate.
                switch ((int)result.HttpStatusCode)
                {
                    case 201:
                        returnResult.CollaborationObject = Serializer.Deserialize(result.Data as string, typeof(PayloadUploadInfo));
                        returnResult.ReturnValue = ReturnValue.Success;
                        break;
                    case 202:
                    default:
                        returnResult.CollaborationObject = Serializer.Deserialize(result.Data as string, typeof(DiagnosisCollection));
                        returnResult.ReturnValue = GetReturnValueFromAppCode(GetApplicationCode(returnResult.CollaborationObject as DiagnosisCollection));
                        returnResult.ErrorMessage = GetResponseError(result);
                        break;
                }

                Log(string.Format("{0}: ReturnValue.{1} HttpStatus {2}", MethodBase.GetCurrentMethod().Name,
                    Enum.GetName(typeof(ReturnValue), returnResult.ReturnValue), result.HttpStatusCode));
            }
            catch (Exception e)
            {
                returnResult.ReturnValue = ReturnValue.Failed;
                Log(string.Format("{0}: ReturnValue.{1} Exception {2}", MethodBase.GetCurrentMethod().Name,
                    Enum.GetName(typeof(ReturnValue), returnResult.ReturnValue), e.Message));
            }
            return returnResult;
        }
        public static CollaborationWebResult DownloadPayload(string serviceRootURL, Dictionary<string, string> header, 
            string datasetId, PayloadDownloadRequest request, int startIndex, int count)
        {
            // Beyond the strings, count must be at least 1 and startIndex at least 0, so a page
            // request of 0 items or a negative offset is rejected before any call.
            if (AnyNullOrEmptyString(new string[] { serviceRootURL, datasetId }) || count < 1 || startIndex < 0)
            {
                ZenvatoLogFile.Instance.WarnFormat(LogCategory.CloudConnector,
                    "{0} - Invalid parameter", MethodBase.GetCurrentMethod().Name);
                return new CollaborationWebResult(ReturnValue.Failed, "Invalid parameter");
            }
            CollaborationWebResult returnResult = new CollaborationWebResult(ReturnValue.Failed, "");
            try
            {
                // The page window goes in the query string. For example, root "svc/", dataset
                // "d1", startIndex 0 and count 50 give
                // "svc/d1/payloads/$service/pull?startIndex=0&count=50".
                WebResult result = MakeWebRequestCall(string.Format("{0}/{1}/payloads/$service/pull?startIndex={2}&count={3}", 
                    TrimEndSlash(serviceRootURL), datasetId, startIndex, count),
                header, Serializer.Serialize(request), WebRequestPostDelegate, methodName: MethodBase.GetCurrentMethod().Name);
                returnResult.ErrorMessage = result.Description;

                // 200 and 201 both yield a PayloadDownloadInfoCollection. 202 signals Retry with a
                // PayloadDownloadRetry. Other statuses only set ReturnValue from the first
                // diagnosis's application code and store no object.
                switch ((int)result.HttpStatusCode)
                {
                    case 200:
                        returnResult.CollaborationObject = Serializer.Deserialize(result.Data as string, typeof(PayloadDownloadInfoCollection));
                        returnResult.ReturnValue = ReturnValue.Success;
                        break;
                    case 201:
                        returnResult.CollaborationObject = Serializer.Deserialize(result.Data as string, typeof(PayloadDownloadInfoCollection));
                        returnResult.ReturnValue = ReturnValue.Success;
                        break;
                    case 202:
                        returnResult.CollaborationObject = Serializer.Deserialize(result.Data as string, typeof(PayloadDownloadRetry));
                        returnResult.ReturnValue = ReturnValue.Retry;
                        break;
                    default:
                        // The as cast gives null when the body is not a DiagnosisCollection, and
                        // GetApplicationCode then returns an empty string, which maps to Failed.
                        returnResult.ReturnValue = GetReturnValueFromAppCode(GetApplicationCode(Serializer.Deserialize(result.Data as string, typeof(DiagnosisCollection)) as DiagnosisCollection));
                        break;
                }

                Log(string.Format("{0}: ReturnValue.{1} HttpStatus {2}", MethodBase.GetCurrentMethod().Name,
                    Enum.GetName(typeof(ReturnValue), returnResult.ReturnValue), result.HttpStatusCode));
            }
            catch (Exception e)
            {
                returnResult.ReturnValue = ReturnValue.Failed;
                Log(string.Format("{0}: ReturnValue.{1} Exception {2}", MethodBase.GetCurrentMethod().Name,
                    Enum.GetName(typeof(ReturnValue), returnResult.ReturnValue), e.Message));
            }
            return returnResult;
        }
        #endregion
        public static CollaborationWebResult GetUsers(string serviceRootURL, Dictionary<string, string> header, string datasetID)
        {
            // Only the root URL is validated. The path is built by string concatenation from the
            // dataset id and "/users".
            if (AnyNullOrEmptyString(new string[] { serviceRootURL }))
            {
                ZenvatoLogFile.Instance.WarnFormat(LogCategory.CloudConnector, 
                    "{0} - Invalid parameter", MethodBase.GetCurrentMethod().Name);
                return new CollaborationWebResult(ReturnValue.Failed, "Invalid parameter");
            }
            CollaborationWebResult returnResult = new CollaborationWebResult(ReturnValue.Failed, "");
            var trimServiceRootURL = TrimEndSlash(serviceRootURL);
            try
            {
                WebResult result = MakeWebRequestCall(trimServiceRootURL + "/datasets/" + datasetID + "/users", header, null,
                    WebRequestGetDelegate, methodName: MethodBase.GetCurrentMethod().Name);
                // Unlike GetDatasetUsers, this keeps the whole DatasetUserCollection as the
                // object. It also writes no status log line on the non-exception path.
                if (result.HttpStatusCode == System.Net.HttpStatusCode.OK)
                {
                    returnResult.CollaborationObject = Serializer.Deserialize(result.Data as string, typeof(DatasetUserCollection));
                    returnResult.ReturnValue = ReturnValue.Success;
                }
                else
                {
                    returnResult.CollaborationObject = Serializer.Deserialize(result.Data as string, typeof(DiagnosisCollection));
                    returnResult.ReturnValue = ReturnValue.Failed;
                }
            }
            catch (Exception e)
            {
                returnResult.ReturnValue = ReturnValue.Failed;
                Log(string.Format("{0}: ReturnValue.{1} Exception {2}", MethodBase.GetCurrentMethod().Name,
                    Enum.GetName(typeof(ReturnValue), returnResult.ReturnValue), e.Message));
            }
            return returnResult;
        }
        public static CollaborationWebResult DeleteUser(string serviceRootURL, Dictionary<string, string> header, string datasetID, string userID)
        {
            // Checks only the root URL. The dataset and user ids are concatenated straight into
            // the DELETE path.
            if (AnyNullOrEmptyString(new string[] { serviceRootURL }))
            {
                ZenvatoLogFile.Instance.WarnFormat(LogCategory.CloudConnector,
                    "{0} - Invalid parameter", MethodBase.GetCurrentMethod().Name);
                return new CollaborationWebResult(ReturnValue.Failed, "Invalid parameter");
            }
            CollaborationWebResult returnResult = new CollaborationWebResult(ReturnValue.Failed, "");
            var trimServiceRootURL = TrimEndSlash(serviceRootURL);
            try
            {
                WebResult result = MakeWebRequestCall(trimServiceRootURL + "/datasets/" + datasetID + "/users/" + userID, header, null,
                    WebRequestDeleteDelegate, methodName: MethodBase.GetCurrentMethod().Name);
                // 204 No Content is the only success. No object is stored and ErrorMessage stays
                // empty on either branch.
                if (result.HttpStatusCode == System.Net.HttpStatusCode.NoContent)
                {
                    returnResult.ReturnValue = ReturnValue.Success;
                }
                else
                {
                    returnResult.ReturnValue = ReturnValue.Failed;
                }
            }
            catch (Exception e)
            {
                returnResult.ReturnValue = ReturnValue.Failed;
                Log(string.Format("{0}: ReturnValue.{1} Exception {2}", MethodBase.GetCurrentMethod().Name,
                    Enum.GetName(typeof(ReturnValue), returnResult.ReturnValue), e.Message));
            }
            return returnResult;
        }
        public static CollaborationWebResult UploadCompletion(string completionUrlPath, Dictionary<string, string> header, Type type)
        {
            // completionUrlPath is a complete URL supplied by the caller, so it is used as given
            // without TrimEndSlash.
            if (AnyNullOrEmptyString(new string[] { completionUrlPath }))
            {
                ZenvatoLogFile.Instance.WarnFormat(LogCategory.CloudConnector,
                    "{0} - Invalid parameter", MethodBase.GetCurrentMethod().Name);
                return new CollaborationWebResult(ReturnValue.Failed, "Invalid parameter");
            }
            CollaborationWebResult returnResult = new CollaborationWebResult(ReturnValue.Failed, "");
            try
            {
                WebResult result = MakeWebRequestCall(completionUrlPath, header, null, 
                    WebRequestPostDelegate, methodName: MethodBase.GetCurrentMethod().Name);
                returnResult.ErrorMessage = result.Description;
                // 200 and 202 both count as success. On 200 the body is always deserialized into
                // type, while on 202 this happens only when type is non-null, so a 202 with a null
                // type gives Success with no object.
                switch ((int)result.HttpStatusCode)
                {
                    case 200:
                        returnResult.CollaborationObject = Serializer.Deserialize(result.Data as string, type);
                        returnResult.ReturnValue = ReturnValue.Success;
                        break;
                    case 202:
                        if (type != null)
                        {
                            returnResult.CollaborationObject = Serializer.Deserialize(result.Data as string, type);
                        }
                        returnResult.ReturnValue = ReturnValue.Success;
                        break;
                    default:
                        returnResult.ReturnValue = ReturnValue.Failed;
                        break;
                }

                Log(string.Format("{0}: ReturnValue.{1} HttpStatus {2}", MethodBase.GetCurrentMethod().Name,
                    Enum.GetName(typeof(ReturnValue), returnResult.ReturnValue), result.HttpStatusCode));
            }
            catch (Exception e)
            {
                returnResult.ReturnValue = ReturnValue.Failed;
                Log(string.Format("{0}: ReturnValue.{1} Exception {2}", MethodBase.GetCurrentMethod().Name,
                    Enum.GetName(typeof(ReturnValue), returnResult.ReturnValue), e.Message));
            }
            return returnResult;
        }

        public static CollaborationWebResult UploadCancellation(string urlPath, Dictionary<string, string> header)
        {
            // urlPath is a full caller-supplied URL, used untrimmed like the completion path.
            if (AnyNullOrEmptyString(new string[] { urlPath }))
            {
                ZenvatoLogFile.Instance.WarnFormat(LogCategory.CloudConnector,
                    "{0} - Invalid parameter", MethodBase.GetCurrentMethod().Name);
                return new CollaborationWebResult(ReturnValue.Failed, "Invalid parameter");
            }
            CollaborationWebResult returnResult = new CollaborationWebResult(ReturnValue.Failed, "");
            try
            {
                WebResult result = MakeWebRequestCall(urlPath, header, null,
                    WebRequestPostDelegate, methodName: MethodBase.GetCurrentMethod().Name);
                returnResult.ErrorMessage = result.Description;
                // The cancellation POST succeeds only on 204 No Content. Any other status gives
                // Failed with the server Description.
                if (result.HttpStatusCode == System.Net.HttpStatusCode.NoContent)
                {
                    returnResult.ReturnValue = ReturnValue.Success;
                }
                else
                {
                    returnResult.ReturnValue = ReturnValue.Failed;
                }

                Log(string.Format("{0}: ReturnValue.{1} HttpStatus {2}", MethodBase.GetCurrentMethod().Name,
                    Enum.GetName(typeof(ReturnValue), returnResult.ReturnValue), result.HttpStatusCode));
            }
            catch (Exception e)
            {
                returnResult.ReturnValue = ReturnValue.Failed;
                Log(string.Format("{0}: ReturnValue.{1} Exception {2}", MethodBase.GetCurrentMethod().Name,
                    Enum.GetName(typeof(ReturnValue), returnResult.ReturnValue), e.Message));
            }
            return returnResult;
        }
        /// <summary>
        /// Convenience overload that runs the full upload and discards the error code, leaving only
        /// the bool.
        /// </summary>
        public static bool UploadFile(string localFilePath, string destinationUrl, Dictionary<string, string> header)
        {
            ReturnValue errorCode = ReturnValue.Success;
            return UploadFile(localFilePath, destinationUrl, header, out errorCode);
        }
        /// <summary>
        /// Neither validates its arguments nor catches exceptions, so request or serializer
        /// failures reach the caller. Only 200 OK returns true. The error code comes from the first
        /// diagnosis in the response body.
        /// </summary>
        public static bool UploadFile(string localFilePath, string destinationUrl, Dictionary<string, string> header, out ReturnValue errorCode)
        {
            // localFilePath travels in the body-or-path slot, and the upload delegate reads it as
            // the file to send. Throttle and 5xx responses are retried with the usual backoff.
            WebResult result = MakeWebRequestCall(destinationUrl, header, localFilePath,
                WebRequestUploadFileDelegate, methodName: MethodBase.GetCurrentMethod().Name);

            if (result.HttpStatusCode == System.Net.HttpStatusCode.OK)
            {
                errorCode = ReturnValue.Success;
                return true;
            }
            else
            {
                // For now only diagnoses information from the code would be available.
                errorCode = GetReturnValueFromAppCode(GetApplicationCode(Serializer.Deserialize(result.Data as string, typeof(DiagnosisCollection)) as DiagnosisCollection));
                // errorCode is assigned on both branches, as an out parameter must be. The failure
                // is logged only at Debug level, naming the source file and destination.
                ZenvatoLogFile.Instance.DebugFormat(LogCategory.CloudConnector, "UploadFile() - Failed to upload from {0} to {1}", localFilePath, destinationUrl);
                return false;
            }

        }

        /// <summary>
        /// Sends no header, and the download delegate ignores the header anyway. Only 200 OK
        /// returns true, and the file at sourceUrl is written to localFilePath.
        /// </summary>
        public static bool DownloadFile(string sourceUrl, string localFilePath)
        {
            // No try block here either, so exceptions from the download reach the caller.
            // Retryable statuses are repeated up to the default five times.
            WebResult result = MakeWebRequestCall(sourceUrl, null, localFilePath,
                WebRequestDownloadFileDelegate, methodName: MethodBase.GetCurrentMethod().Name);
            if (result.HttpStatusCode == System.Net.HttpStatusCode.OK)
            {
                return true;
            }
            else
            {
                // A non-200 result is only logged at Debug level. The caller learns of the failure
                // from the false return value.
                ZenvatoLogFile.Instance.DebugFormat(LogCategory.CloudConnector, "DownloadFile() - Failed to download from {0} to {1}", sourceUrl, localFilePath);
                return false;
            }
        }
    }
}
