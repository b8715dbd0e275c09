/*
 * Builds one HTTP call to the BelviVan API from a BelviVanOAuth session and runs it with Send. The
 * constructor picks the base URL and API environment, fetches the app's client ID and secret
 * through interop, and takes the access token and owner ID from the OAuth object. Send builds an
 * HttpWebRequest, sets headers under m_retryLock, writes any body and returns the response text,
 * also storing it in Result. Failures leave Send as exceptions, most of them tagged with
 * DisplayName in Source.
 */
using System;
using System.IO;
using System.Net;
using System.Threading;
using Sage.Zenvato.BusinessLogic.OAuth;
using Sage.Zenvato.InterOp.Managed;
using Sage.Zenvato.BelviVan.DataTypes;
using Sage.DALRONO.RALNONO.Framework.Common;

namespace Sage.Zenvato.BelviVan.BusinessLogic
{
    /// <summary>
    /// One API call with OAuth headers; on 401 it renews the token and retries once, and on 429 it
    /// throws BelviVanRateLimitException.
    /// </summary>
    public class BelviVanRequest : APIRequest
    {
        #region Public Properties
        /// <summary>
        /// In this class it is used as the exception Source and in log lines; empty unless a caller
        /// sets it.
        /// </summary>
        public string DisplayName
        {
            get;
            set;
        }
        /// <summary>
        /// Set at the end of a successful Send; every failure path throws before reaching it.
        /// </summary>
        public string Result
        {
            get;
            protected set;
        }
        public Object ReferenceData
        {
            get;
            set;
        }
        protected BelviVanOAuth OAuth
        {
            get;
            set;
        }
        #endregion Public Properties


        #region Multi-thread safe section

        /// <summary>
        /// Lock used for thread safety needed for call back from other task
        /// </summary>
        private Object m_retryLock = new Object();
         
        #endregion  //Multi-thread safe section  

        #region Public Constructors
        /// <summary>
        /// The access token and owner ID are captured from oauth here; a token renewed later
        /// reaches this request through the 401 branch of Send, which copies both again.
        /// </summary>
        public BelviVanRequest(BelviVanOAuth oauth, String method, String resourceName, Boolean coreRequest = false)
            : base(oauth.AccessToken, oauth.OwnerID)
        {
            string baseUrl;
            BelviVanAPIEnvironment.APIEnvironments apiEnv;
            BelviVanAPIEnvironment.DetermineBaseURLAndEnv(coreRequest, out baseUrl, out apiEnv);

            // Set Sage API info
            String ApiClientID = String.Empty;
            String ApiClientSecret = String.Empty;
            GeneralInterop.GetS1AppInfo((int)apiEnv, ref ApiClientID, ref ApiClientSecret);


            BaseUrl = baseUrl;
            SigningSecret = ApiClientSecret;
            SubscriptionKey = String.Empty;
            // The subscription key is the client ID for every environment except Other, where it
            // stays empty; the client secret becomes the signing secret in all cases.
            if (BelviVanAPIEnvironment.APIEnvironments.Other != apiEnv)
            {
                SubscriptionKey = ApiClientID;                
            }
            UserAgent = "SyveVik";
            Method = method;
            ResourceName = resourceName;
            DisplayName = String.Empty;
            OAuth = oauth;
        }

        public BelviVanRequest(BelviVanOAuth oauth, String method, String resourceName, Guid guid, Boolean coreRequest = false)
            : this(oauth, method, resourceName, coreRequest)
        {
            // The Guid is appended as 32 hex digits with no hyphens, e.g.
            // 3f2504e0-4f89-11d3-9a0c-0305e82c3301 becomes 3f2504e04f8911d39a0c0305e82c3301.
            ResourceNameAppend = guid.ToString().Replace("-", "");
        }
        #endregion Public Constructors

        #region Public Methods
        /// <summary>
        /// authFailureRetry is true only on the outer call. The retry passes false, so a second 401
        /// is handled as a plain error and at most one token renewal happens per call.
        /// </summary>
        public String Send(bool authFailureRetry = true)
        {
            var returnResult = String.Empty;
            var failureRetried = false;
            var target = (HttpWebRequest) System.Net.WebRequest.Create(GetCompleteUrl());

            // Shares m_retryLock with the token update in the 401 branch, so header building does
            // not interleave with another thread replacing the token and owner ID on this
            // instance.
            Monitor.Enter(m_retryLock);
            try
            {
                // Update setheader as interlocked too as it will be called in the callback
                SetHeaders(target);
            }
            finally
            {
                Monitor.Exit(m_retryLock);
            }

            // HttpWebRequest.Timeout is in milliseconds, so this is 75 seconds.
            target.Timeout = 75000;

            // The method is set for every request, with or without a body.
            target.Method = Method;
            if (SendBody)
            {
                target.Method = Method;
                target.ContentType = ContentType;
                var writer = new StreamWriter(target.GetRequestStream());
                writer.Write(BodyToString());
                writer.Close();
            }

            HttpWebResponse response = null;

            try
            {
                // GetResponse throws WebException for error statuses such as 401, 429 or 500, so
                // those cases arrive in the catch below rather than in the status check after it.
                response = (HttpWebResponse) target.GetResponse();
            }
            catch (WebException ex)
            {
                // Special handling for 401 along with token renewal occurs here
                if (ex.Response != null)
                {
                    // Stays 0 when the response is not an HTTP response; 0 matches neither 401 nor
                    // 429, so it falls to the body-reading branch.
                    var statusAsInt = 0;
                    HttpWebResponse resp = ex.Response as HttpWebResponse;
                    if(resp != null)
                    {
                        statusAsInt = (int) resp.StatusCode;
                    }

                    if (authFailureRetry && (statusAsInt == (int)System.Net.HttpStatusCode.Unauthorized))
                    {
                        ZenvatoLogFile.Instance.ErrorFormat(LogFile.LogCategory.CSBL, String.Format("BelviVan Authorization Failure WARNING - source: {0}", DisplayName));
                        Monitor.Enter(m_retryLock);
                        try
                        {
                            OAuth.IsAuthorized();
                            AccessToken = OAuth.AccessToken;
                            OwnerID = OAuth.OwnerID;
                        }
                        finally
                        {
                            Monitor.Exit(m_retryLock);
                        }

                        // The retry's result becomes this call's result. failureRetried stops the
                        // rethrow below and skips the status check, since response is still null
                        // here. Exceptions from the retry propagate straight out.
                        returnResult = Send(false);
                        failureRetried = true;

                    }
                    else if (statusAsInt == 429)
                    {
                        ZenvatoLogFile.Instance.ErrorFormat(LogFile.LogCategory.CSBL, String.Format("BelviVan Rate Limit WARNING - source: {0}", DisplayName));
                        // Thrown from inside a catch clause, so the catch (Exception) below does
                        // not see it and its Source is not overwritten.
                        throw new BelviVanRateLimitException(this);
                    }
                    else
                    {
                        String errorString = String.Empty;
                        // If we got here, no retry and not a rate limit exception
                        try
                        {
                            // Any failure while reading the error body is swallowed, which leaves
                            // errorString empty.
                            var strm = ex.Response.GetResponseStream();
                            if (strm != null)
                            {
                                using (StreamReader reader = new StreamReader(strm))
                                {
                                    errorString = reader.ReadToEnd();
                                }
                            }
                        }
                        catch
                        {
                        }
                        if (!String.IsNullOrEmpty(errorString))
                        {
                            // A readable error body becomes the message. The original WebException
                            // is kept as the inner exception, and the status code goes into
                            // HelpLink as text, e.g. "500".
                            throw new WebException(errorString, ex)
                            {
                                Source = DisplayName,
                                HelpLink = statusAsInt.ToString()
                            };
                        }
                    }

                }

                // Reached when there was no response at all, such as a timeout, or when a non-429
                // error body was empty or unreadable; the original exception is rethrown with only
                // Source changed.
                if (!failureRetried)
                {
                    ex.Source = DisplayName;
                    throw;
                }
            }
            catch (Exception ex)
            {
                // Only GetResponse sits in this try, so this covers its other exception types,
                // rethrown with only Source changed.
                ex.Source = DisplayName;
                throw;
            }

            if (!failureRetried)
            {
                // Only 200 and 201 bodies are read. Any other status that GetResponse returns
                // without throwing, e.g. 204, becomes a WebException carrying the status
                // description.
                if ((response.StatusCode == HttpStatusCode.OK) || (response.StatusCode == HttpStatusCode.Created))
                {
                    StreamReader reader = new StreamReader(response.GetResponseStream());
                    returnResult = reader.ReadToEnd();
                    reader.Close();
                }
                else
                {
                    throw new WebException(String.Format("Request failed with status: {0}", response.StatusDescription)) { Source = DisplayName };                    
                }
            }
            Result = returnResult;

            return returnResult;
        }
        #endregion Public Methods       
    }
}
