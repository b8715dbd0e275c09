using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net;
using System.Security;
using System.Threading;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using Sage.Zenvato.Common;
using Sage.Zenvato.DataAccess;
using Sage.Zenvato.Domain;
using Sage.Zenvato.BusinessLogic.Collections.Generic;
using Sage.Zenvato.BelviVan.BusinessLogic;
using Sage.Zenvato.BelviVan.DataTypes;

using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

using ValidationException = Sage.DALRONO.RALNONO.Framework.DataTypes.ValidationException;
using ZenvatoDomainValidationException = Sage.Zenvato.Domain.Exceptions.ValidationException;
using Sage.Zenvato.BelviVan.UI;
using Sage.Zenvato.BusinessLogic.Query;
using Sage.Zenvato.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic.Collections.Generic;

namespace Sage.Zenvato.BelviVan.Sync
{
    public abstract class SyncBase
    {
        /// <summary>
        /// Guards the rate-limit queue, RateLimitExceeded updates from thread-pool callbacks, and
        /// the AsyncFailure flag. The foreground resend loop reads the queue without this lock.
        /// </summary>
        private object m_rateLimitLock = new object();
        private List<string> m_updatedAtTokenNames;
        /// <summary>
        /// Static, so setting ForceFullSync on one instance affects every sync class in the
        /// process.
        /// </summary>
        private static bool ms_forceFullSync = false;

        protected HashSet<string> m_sage50UploadedRecords = new HashSet<string>();
        private Queue<BelviVanRequest> m_failedRateLimitReqs;
        private bool m_asyncFailure = false;

        protected abstract void ProcessDownloadedEntity(Guid belviVanGuid, string entityJson);

        #region Public API
        /// <summary>
        /// Used to determine if downloaded records are actually changed on server and thus, need to be updated locally.
        /// </summary>
        public DateTime? DownloadAsOfDate { get; set; }

        /// <summary>
        /// Used to determine if uploaded records are actually changed locally and thus, need to be updated on the server.
        /// </summary>
        public DateTime? UploadAsOfDate { get; set; }

        /// <summary>
        /// Set to 'true' if desire to update (EVEN IF EXISTING RECORD IS NEWER) when processing incoming (server) records.
        /// *** Only to be used for debugging!
        /// </summary>
        public bool ForceFullSync
        {
            get { return ms_forceFullSync; }
            set 
            {
                ms_forceFullSync = value;
                // Clearing both dates turns off the updated_or_created_since filter on downloads
                // and the date check on uploads, so every record is compared and sent.
                if (ms_forceFullSync)
                {
                    DownloadAsOfDate = null;
                    UploadAsOfDate = null;
                }
            }
        }

        /// <summary>
        /// Set to prevent MostRecentQuery from being run a few times during upload processes.
        /// NOTE: Make sure that a Matching filter is or has been applied!
        /// </summary>
        public IEnumerable<DataRow> UnfilteredMostRecentData { get; set; }

        public event EventHandler<BelviVanRequest> RequestCompleted;
        #endregion

        #region BelviVanService SyncAll API
        /// <summary>
        /// Build a GUID to data map of SO records that may need to be updated
        /// </summary>
        /// <returns></returns>
        public Dictionary<Guid, BelviVanKeyInfo> DownloadAllDictionary()
        {
            return DownloadAllList().ToDictionary(p => p.GUID, p => p);
        }

        /// <summary>
        /// Specialized download raw JSON method used specifically for VSTO integration logic....
        /// </summary>
        /// <param name="guid"></param>
        /// <returns></returns>
        public string DownloadRawByKey(Guid guid)
        {
            BelviVanRequest req = new BelviVanRequest(OAuth, "GET", ResourceName, guid, IsCoreResource);
            AddRecordFilters(req);
            return ExecuteRequest(req);
        }

        /// <summary>
        /// Used for quick download of a single record...Added to support new LinkRecords...
        /// </summary>
        /// <param name="auth"></param>
        /// <param name="resourceName"></param>
        /// <param name="guid"></param>
        /// <param name="isCore"></param>
        /// <returns></returns>
        public static string QuickDownloadRawByKey(BelviVanOAuth auth, String resourceName, Guid guid, bool isCore)
        {
            BelviVanRequest req = new BelviVanRequest(auth, "GET", resourceName, guid, isCore);
            return req.Send(true);
        }

        /// <summary>
        /// Build list of (GUID and date) associated with all SO records
        /// </summary>
        /// <returns></returns>
        public virtual List<BelviVanKeyInfo> DownloadAllList()
        {
            List<BelviVanKeyInfo> result = new List<BelviVanKeyInfo>();
            bool finished = false;
            int page = 1;
            while (!finished)
            {
                // Pages are numbered from 1. The loop ends when a page has an empty or missing
                // $next, and it throws if a page has no $items.
                string json = DownloadPageList(false, out finished, page);
                result.AddRange(JsonConvert.DeserializeObject<List<BelviVanKeyInfo>>(json));
                page++;
            }

            return result;
        }

        /// <summary>
        /// Download (from SO) and then locally process all records
        /// </summary>
        public virtual bool DownloadAndProcessAll()
        {
            DownloadSummaryModel.PostStatus(this, BelviVanDownloadStatusType.Informational, BelviVanDownloadErrorType.None, ResourceManager.Instance.GetString(("BelviVan.DownloadSummary.Status." + this.GetType().Name + ".Download")));

            InitializeDomainContext();
            bool result = true;

            //main push of downloaded records...
            try
            {
                bool finished = false;
                int page = 1;
                while (!finished)
                {
                    string json = DownloadPageList(true, out finished, page);

                    JArray ja = JArray.Parse(json);
                    foreach (JToken jt in ja)
                    {
                        result &= ProcessDownloadedJson(jt);
                    }
                    page++;
                }
            }
            catch (Exception ex)
            {
                result = false;
                DownloadSummaryModel.PostStatus(this, ex, String.Empty);
            }
            finally
            {
                CleanupDomainContext();
            }

            return result;
        }
        #endregion

        #region Update, Upload
        /// <summary>
        /// Update a dependency resource directly in BelviVan - without affecting the active download/synced date
        /// </summary>
        /// <param name="guid"></param>
        /// <param name="json"></param>
        public void UpdateByGuid(Guid guid, string json, string displayName = "")
        {
            BelviVanRequest belviVanRequest = new BelviVanRequest(OAuth, "PUT", ResourceName, guid, IsCoreResource);
            belviVanRequest.DisplayName = displayName;
            JObject resBody = new JObject();
            resBody[EntityName] = JObject.Parse(json);
            belviVanRequest.SetBodyOverride(resBody.ToString());

            AddRecordFilters(belviVanRequest);
            ExecuteRequestAsync(belviVanRequest);
        }

        /// <summary>
        /// Directly upload a new dependency resource directly to BelviVan - without affecting the active download/synced date
        /// </summary>
        /// <param name="json"></param>
        public void UploadRawNewEntity(string json, string displayName = "", object referenceData = null)
        {
            BelviVanRequest belviVanRequest = new BelviVanRequest(OAuth, "POST", ResourceName, IsCoreResource);
            belviVanRequest.DisplayName = displayName;
            belviVanRequest.ReferenceData = referenceData;
            JObject resBody = new JObject();
            resBody[EntityName] = JObject.Parse(json);
            belviVanRequest.SetBodyOverride(resBody.ToString());

            AddRecordFilters(belviVanRequest);
            ExecuteRequestAsync(belviVanRequest);
        }

        public bool Synchronize(out DateTime downloadStartTime)
        {
            // Uploads run first, so the downloads below can skip the records this run just sent
            // (see m_sage50UploadedRecords).
            bool result = UploadAll();

            // Captured between the upload and the download phases; a caller can store it as the
            // next DownloadAsOfDate.
            downloadStartTime = DateTime.UtcNow;
            result &= DownloadAndProcessNonUploaded();

            return result;
        }

        public virtual bool UploadAll()
        {
            DownloadSummaryModel.PostStatus(this, BelviVanDownloadStatusType.Informational, BelviVanDownloadErrorType.None, ResourceManager.Instance.GetString(("BelviVan.DownloadSummary.Status." + this.GetType().Name + ".Upload")));

            bool result = true;

            try
            {
                // Cleared at the start of every upload, so DownloadAndProcessNonUploaded only
                // skips records sent by the most recent UploadAll.
                m_sage50UploadedRecords.Clear();

                //Note: Bulk download and save all IDs before upload to prevent duplication of records...
                //      Note: Downloading full dependency at one time is faster over network..
                InitializeDomainContext();
                // Downloads the full server list without the date filter, so a local record that
                // is already on the server is updated rather than posted a second time.
                List<BelviVanKeyInfo> knownIds = ForceDownloadAllList();

                //Note: Start up wait timer for async upload processes...
                StartTrackingAsyncReqs();

                //Primary data push...
                result &= UploadMostRecent(knownIds);

                //Secondary data push
                result &= UploadKnownEntities(knownIds);

                //Note: Check and Finish syncing up async requests...
                result &= FinishTrackingAsyncReqs();
            }
            catch (Exception ex)
            {
                result = false;
                DownloadSummaryModel.PostStatus(this, ex, String.Empty);
            }
            finally
            {
                CleanupDomainContext();
            }

            return result;
        }

        public static void AsyncRequest_Send(object payload)
        {
            BelviVanRequest belviVanRequest = (payload as BelviVanRequest);
            belviVanRequest.Send(true);
        }

        public void AsyncRequest_Success(object payload)
        {
            AsyncRequestTracker.Signal();
            OnRequestCompleted(this, payload as BelviVanRequest);
        }

        public void AsyncRequest_Failure(object error)
        {
            // Signal is called only once the failure is recorded, so FinishTrackingAsyncReqs
            // finds the queued request to resend, or AsyncFailure set.
            BelviVanRateLimitException rateLimitExc = (error as BelviVanRateLimitException);
            if(rateLimitExc != null)
            {
                lock (m_rateLimitLock)
                {
                    RateLimitExceeded = true;
                    FailedRateLimitRequests.Enqueue(rateLimitExc.FailedRequest);

                    //Stop any  existing background ThreadPool tasks...
                    ZenvatoThreadPool.Instance.ClearOnlyPendingRequests(ZenvatoThreadPool.ThreadPoolGroupIds.BelviVanIntegration);
                }
                AsyncRequestTracker.Signal();
            }
            else
            {
                AsyncFailure = true;
                AsyncRequestTracker.Signal();

                Exception ex = (error as Exception);
                // Assumes every non-rate-limit error arrives as an Exception; any other payload
                // type would make ex null.
                DownloadSummaryModel.PostStatus(this, ex, ex.Source);
            }
        }

        public void AsyncRequest_Abort(object payload)
        {
            lock (m_rateLimitLock)
            {
                BelviVanRequest belviVanRequest = (payload as BelviVanRequest);

                // RateLimitExceeded is read under the same lock that AsyncRequest_Failure holds
                // while it sets the flag and clears the pool, so aborts caused by that clear see
                // true.
                if (RateLimitExceeded)
                {
                    //If aborting due to rate limit exceeded handler, then re-store for later submission...
                    FailedRateLimitRequests.Enqueue(belviVanRequest);
                }
                else
                {
                    //Otherwise, alert developer of issue....
                    ZenvatoLogFile.Instance.ErrorFormat(LogFile.LogCategory.BelviVan, "BelviVan request for {0} aborted UNEXPECTED", belviVanRequest.DisplayName);
                }
            }

            AsyncRequestTracker.Signal();
        }

        public void StartTrackingAsyncReqs()
        {
            // Tracking is only set up for background uploads, and only when the config or the
            // subclass asks for it. Otherwise FinishTrackingAsyncReqs does not wait at all.
            if (BelviVanConfigFile.Instance.PerformAsyncUploads)
            {
                if (BelviVanConfigFile.Instance.TrackAsyncUploadResults || ForceTrackAsyncUpload)
                {
                    if (AsyncRequestTracker == null)
                    {
                        // Created with count 0. The first tracked request uses Reset(1) because
                        // TryAddCount fails on a set event (see UpdateAsyncRequestTracker).
                        AsyncRequestTracker = new CountdownEvent(0);
                    }

                    // Reset(0) also covers a tracker left over from an earlier run that was never
                    // finished.
                    AsyncRequestTracker.Reset(0);
                    AsyncFailure = false;
                }
            }
        }

        public bool FinishTrackingAsyncReqs()
        {
            // Without a tracker, untracked background uploads may still be running when this
            // returns. AsyncFailure then reflects only failures reported so far.
            if (CurrentlyTrackingAsyncRequests)
            {
                try
                {
                    //Wait until all upload requests are completed...
                    AsyncRequestTracker.Wait();
                }
                finally
                {
                    AsyncRequestTracker.Dispose();
                    AsyncRequestTracker = null;
                }
            }

            //Note: Trigger any rate limit exceeded event handling prior to moving to next resource class...
            CheckAndDoRateLimitDelay();

            return !AsyncFailure;
        }

        protected string DownloadPageRaw(bool includeAttributes = false, int page = 1)
        {
            BelviVanRequest belviVanRequest = new BelviVanRequest(OAuth, "GET", ResourceName, IsCoreResource);
            AddListFilters(belviVanRequest, includeAttributes);
            if (includeAttributes)
            {
                belviVanRequest.AddUrlParam("nested_attributes", "all");
                belviVanRequest.AddUrlParam("attributes", "all");
            }
            // 180 items per page; page 1 is requested without a page parameter.
            belviVanRequest.AddUrlParam("items_per_page", "180");

            if(page != 1)
            {
                belviVanRequest.AddUrlParam("page", page.ToString());
            }

            return ExecuteRequest(belviVanRequest);
        }

        protected string DownloadPageList(bool includeAttributes, out bool finished, int page = 1)
        {
            JObject jo = JObject.Parse(DownloadPageRaw(includeAttributes, page));

            var items = jo.SelectToken("$items");
            var nextPage = jo.SelectToken("$next");

            // Pagination depends only on $next. $items is returned as a JSON array string and is
            // not checked for emptiness.
            if (nextPage == null || String.IsNullOrEmpty(nextPage.ToString()))
            {
                finished = true;
            }
            else
            {
                finished = false;
            }

            return items.ToString();
        }

        /// <summary>
        /// Find existing entity in either the PAW/MAW/DAW/TAW (to facilitate determination of whether to add or update existing entity info)...
        /// </summary>
        /// <typeparam name="ENTITY_TYPE"></typeparam>
        /// <param name="filterData"></param>
        /// <param name="entity"></param>
        /// <returns></returns>
        protected bool FindEntity<ENTITY_TYPE>(object filterData, out ENTITY_TYPE entity) where ENTITY_TYPE : Sage.Zenvato.BusinessLogic.ZenvatoBusinessObject, Sage.DALRONO.RALNONO.Framework.DataTypes.IKeyedData<KeyInfo<Guid>>
        {
            LoadModifiers loadMods = new LoadModifiers();
            loadMods.Filters = BuildSearchFilter<ENTITY_TYPE>(filterData);
            // A null filter means no search is possible, and the method reports not found.
            if (loadMods.Filters != null)
            {
                //NOTE: Data sources are used by list objects to build child list objects.
                //      It is valid for multiple lists to use the same data source.
                var datasource = new Sage.Zenvato.BusinessLogic.Collections.Generic.PagingEntityDataSource<KeyInfo<Guid>, ENTITY_TYPE>(Sage.Zenvato.BusinessLogic.CompanyContext.Instance);

                var briefList = new Sage.DALRONO.RALNONO.Framework.BusinessLogic.Collections.Generic.PersistentList<KeyInfo<Guid>, ENTITY_TYPE>();
                briefList.Initialize(datasource, null);
                briefList.Load(loadMods);

                PostFindListFilter(briefList, filterData); // Added to allow sync objects the ability to determine via DAW searches (e.g., Upload...)

                if (briefList.Count == 1)
                {
                    entity = briefList.First();
                    return true;
                }
                else if (briefList.Count > 0)
                {
                    // More than one local match is an error rather than a choice between them, so
                    // the caller cannot update the wrong entity.
                    throw new BelviVanException(new BelviVanDownloadStatus(BelviVanDownloadErrorType.DuplicateMatchError));
                }
            }

            entity = default(ENTITY_TYPE);
            return false;
        }

        protected string ExecuteRequest(BelviVanRequest belviVanRequest)
        {
            string json = ExecuteRequestNoDelay(belviVanRequest);

            // With a non-null request, a rate-limited send is waited out and resent once.
            // retryJson stays null when no limit was hit.
            string retryJson = CheckAndDoRateLimitDelay(belviVanRequest);
            if(retryJson != null)
            {
                json = retryJson;
            }

            return json;
        }

        protected string ExecuteRequestNoDelay(BelviVanRequest belviVanRequest)
        {
            string json = String.Empty;
            
            try
            {
                json = belviVanRequest.Send(true);
                // Every send that succeeds clears the shared flag, including a send from another
                // sync instance.
                RateLimitExceeded = false;
            }
            catch(BelviVanRateLimitException)
            {
                RateLimitExceeded = true;
            }

            return json;
        }

        protected void ExecuteRequestAsync(BelviVanRequest belviVanRequest)
        {
            if (BelviVanConfigFile.Instance.PerformAsyncUploads)
            {
                //Note: Get any rate limit message back to main thread...
                CheckAndDoRateLimitDelay();

                //callback handler for uploader...
                WaitCallback completedCb = null;
                WaitCallback failureCb = null;
                WaitCallback abortCb = null;
                if (CurrentlyTrackingAsyncRequests)
                {
                    completedCb = new WaitCallback(AsyncRequest_Success);
                    failureCb = new WaitCallback(AsyncRequest_Failure);
                    abortCb = new WaitCallback(AsyncRequest_Abort);

                    UpdateAsyncRequestTracker();
                }

                //Dispatch task...
                ZenvatoThreadPool.Instance.Add(ZenvatoThreadPool.ThreadPoolGroupIds.BelviVanIntegration, new WaitCallback(AsyncRequest_Send), abortCb, belviVanRequest, completedCb, failureCb);
                
            }
            else
            {
                // The synchronous path goes through ExecuteRequest and so gets the single delayed
                // resend on a rate limit.
                ExecuteRequest(belviVanRequest);
                OnRequestCompleted(this, belviVanRequest);
            }
        }

        /// <summary>
        /// This is a simple logic to check for download and server record times to see if server is newer/actually updated...
        /// 
        /// Note: This is for Downloads! (Should work for byte and string JSON...)
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        protected bool AllowRecordUpdate(string json)
        {
            JObject obj = JObject.Parse(json);
            return AllowRecordUpdate(obj);
        }
        #endregion

        #region Helpers
        /// <summary>
        /// Handler for tracking reentrant requests for new async apis...
        /// </summary>
        private void UpdateAsyncRequestTracker()
        {
            // CountdownEvent refuses TryAddCount once its count has reached zero, so after every
            // earlier request has completed, the tracker is restarted at 1 instead.
            if (!AsyncRequestTracker.TryAddCount(1))
            {
                AsyncRequestTracker.Reset(1);
            }
        }

        protected string CheckAndDoRateLimitDelay(BelviVanRequest belviVanRequest = null)
        {
            string json = null;

            // Runs only after a rate-limit failure. It waits, then resends either the given
            // request or the queued background requests, and throws WebException if the server
            // limits the rate again.
            if(RateLimitExceeded)
            {
                //Note: Implement 'hard' rate limit handler that alerts user of rate limit exceeded and then waits for 60 seconds and then resubmits only one message...
                ManualResetEvent resetEvent = new ManualResetEvent(false);
                try
                {
                    ZenvatoLogFile.Instance.ErrorFormat(LogFile.LogCategory.BelviVan, "BelviVan Rate Limit DELAYING...");
                    // Blocks the calling thread for 65 seconds; the event is never signalled, so
                    // WaitOne always runs to its full timeout.
                    resetEvent.WaitOne(65 * 1000);
                }
                finally
                {
                    resetEvent.Dispose();
                    // RateLimitExceeded is cleared before the resend so that a fresh rate-limit
                    // failure during the resend sets it again and can be told apart from the one
                    // just waited out.
                    RateLimitExceeded = false;
                }

                if (belviVanRequest != null)
                {
                    // If the resend itself hits the rate limit, ExecuteRequestNoDelay returns an
                    // empty string, so the caller gets "" rather than the first (also empty)
                    // response.
                    json = string.Empty;
                    ZenvatoLogFile.Instance.ErrorFormat(LogFile.LogCategory.BelviVan, "BelviVan Rate Limit RESENDING request...");
                    json = ExecuteRequestNoDelay(belviVanRequest);
                }
                else
                {
                    if (FailedRateLimitRequests.Count > 0)
                    {
                        ZenvatoLogFile.Instance.ErrorFormat(LogFile.LogCategory.BelviVan, "BelviVan Rate Limit RESENDING request queue...");

                        //Note: If one fails with exceeded rate again, drop out and let that loop cycle trigger this same delay logic again...
                        while (!RateLimitExceeded && FailedRateLimitRequests.Count > 0)
                        {
                            // The response body is discarded here, and RequestCompleted is not
                            // raised for queued requests resent this way.
                            ExecuteRequestNoDelay(FailedRateLimitRequests.Dequeue());
                        }
                    }
                }
                
                // A second rate-limit failure right after the wait is treated as fatal for this
                // resource. The flag is reset first so that the next caller does not wait again.
                if (RateLimitExceeded)
                {
                    RateLimitExceeded = false;

                    //If it fails repeatedly, trigger processing barfer...
                    ZenvatoLogFile.Instance.ErrorFormat(LogFile.LogCategory.BelviVan, "BelviVan Rate Limit UNABLE TO RESOLVE!!!");

                    //Trigger processing warning...
                    throw new WebException("Rate Limit Exceeded: auto-handling FAILED!");
                } 
                else
                {
                    ZenvatoLogFile.Instance.ErrorFormat(LogFile.LogCategory.BelviVan, "BelviVan Rate Limit RESOLVED!");
                }
            }

            return json;
        }

        protected void InitializeDomainContext()
        {
            if (DomainContextRequired)
            {
                CurrGlobalContext = new GlobalContextInternal();
                CurrCompanyContext = new CompanyContextInternal(CurrGlobalContext);
            }
        }

        protected void CleanupDomainContext()
        {
            if (CurrCompanyContext != null)
            {
                CurrCompanyContext.Dispose();
                CurrCompanyContext = null;
            }
            if (CurrGlobalContext != null)
            {
                CurrGlobalContext.Dispose();
                CurrGlobalContext = null;
            }
        }

        protected virtual bool IsCoreResource { get { return false; } }

        protected virtual void AddListFilters(BelviVanRequest belviVanRequest, bool allAttributesIncluded)
        {
            if (!BypassDateFilter)
            {
                AddListDateFilters(belviVanRequest);
            }

            // If there is a date filter (meaning this request is to update local data from server records)
            //  or this request is to create new server records,
            //  we can limit the JSON attributes to fields that we look at from the response.
            // Otherwise this request is a complete download of all server records, a potentially
            //  huge amount of data depending on what resource type it is and how much data they have.
            //  When that request is downloading complete records, but only to update the source_guid
            //  (which will allow us to properly upload new/changed data next time), we should ask for
            //  things basedd on the attribute="all" parameter.
            if (!allAttributesIncluded)
            {
                string reqdAttrs = String.Empty;

                // Without source GUIDs no attributes parameter is added, so the server returns its
                // default attribute set.
                if (UsesSourceGuid)
                {
                    string additionalAttrs = AdditionalListAttributes;
                    if (String.IsNullOrEmpty(additionalAttrs))
                    {
                        reqdAttrs = "source_guid";
                    }
                    else
                    {
                        reqdAttrs = String.Format("{0},{1}", "source_guid", additionalAttrs);
                    }
                }
                if (!String.IsNullOrEmpty(reqdAttrs))
                {
                    belviVanRequest.AddUrlParam("attributes", reqdAttrs);
                }
            }
        }

        protected virtual string AdditionalListAttributes { get { return String.Empty; } }

        /// <summary>
        /// Standardized method used to apply date filter when downloading BelviVan data
        /// </summary>
        /// <param name="belviVanRequest"></param>
        protected virtual void AddListDateFilters(BelviVanRequest belviVanRequest)
        {
            if (DownloadAsOfDate != null)
            {
                // request records that have been changed since the archive was created
                belviVanRequest.AddUrlParam("updated_or_created_since", DownloadAsOfDate.Value.ToString("s"));
            }
        }

        protected virtual void AddRecordFilters(BelviVanRequest belviVanRequest)
        {
            //Get full child records  (opposed to child IDs only)...
            belviVanRequest.AddUrlParam("nested_attributes", "all");
        }

        protected virtual string EntityName { get { throw new NotImplementedException(); } }
        protected abstract string ResourceName { get; }
        protected virtual string EntityDisplayName { get { throw new NotImplementedException(); } }

        #region Download related
        protected virtual bool AllowRecordUpdate(JObject obj)
        {
            bool result = true;

            if (DownloadAsOfDate != null)
            {
                DateTime? serverRecordsLastUpdated = ServerRecordLastUpdated(obj);
                if (!serverRecordsLastUpdated.HasValue)
                {
                    // A record with none of the updated-at tokens, or with tokens that cannot be
                    // parsed, is never updated while a download date is set.
                    result = false;
                }
                else
                {
                    if(ForceFullSync)
                    {
                        result = true;
                    }
                    else
                    {
                        //If the last updated record time is less than last time we downloaded and saved Sage 50 data, then don't bother with a full download....
                        DateTime lastDownload = DownloadAsOfDate.Value;
                        // Server records stamped before the last download are skipped. An equal
                        // timestamp still counts as changed.
                        if (serverRecordsLastUpdated < lastDownload)
                        {
                            result = false;
                        }
                    }
                }
            }
            return result;
        }
        #endregion

        #region Upload related
        /// <summary>
        /// Determines how to find existing Sage 50 record (based on SO URL)...
        /// </summary>
        /// <param name="filterData"></param>
        /// <returns></returns>
        protected virtual FilterExpression BuildSearchFilter<ENTITY_TYPE>(object filterData) where ENTITY_TYPE : Sage.Zenvato.BusinessLogic.ZenvatoBusinessObject, Sage.DALRONO.RALNONO.Framework.DataTypes.IKeyedData<KeyInfo<Guid>>
        {
            throw new NotImplementedException("BuildSearchFilter");
        }

        /// <summary>
        /// Allows when conditional logic within a build search filter results in a different result
        /// </summary>
        /// <typeparam name="ENTITY_TYPE"></typeparam>
        /// <param name="list"></param>
        /// <param name="filterData"></param>
        protected virtual void PostFindListFilter<ENTITY_TYPE>(PersistentList<KeyInfo<Guid>, ENTITY_TYPE> list, object filterData) where ENTITY_TYPE : Sage.Zenvato.BusinessLogic.ZenvatoBusinessObject, Sage.DALRONO.RALNONO.Framework.DataTypes.IKeyedData<KeyInfo<Guid>>
        {
            //Do nothing...
        }

        /// <summary>
        /// Populates the json attribute names used to determine when a server record was last updated.
        /// </summary>
        /// <param name="updatedAtTokenNames"></param>
        protected virtual void PopulateUpdatedAtTokenNames(List<string> updatedAtTokenNames)
        {
            updatedAtTokenNames.Add("updated_at");
        }
        #endregion
        #endregion

        #region Override Properties
        protected virtual bool DomainContextRequired { get { return false; } }
        #endregion

        #region Event Handlers
        protected virtual void OnRequestCompleted(object sender, BelviVanRequest args)
        {
            if (RequestCompleted != null)
                RequestCompleted(sender, args);
        }
        #endregion

        #region Shared Upload Code
        protected virtual string UnknownEntityResource { get { throw new NotImplementedException(); } }

        protected virtual void PostException(Exception ex, string displayName, string activity)
        {
            DownloadSummaryModel.PostStatus(this, ex, displayName);
        }
        #region MostRecent (derived) Support
        protected virtual int NumberOfMostRecentEntities { get { throw new NotImplementedException(); } }
        protected virtual MostRecentQueryManager.QueryTypes MostRecentQueryType { get { throw new NotImplementedException(); } }
        protected virtual IEnumerable<DataRow> MostRecentFilter(IEnumerable<DataRow> mostRecentData)
        {
            return mostRecentData;
        }
        #endregion
        protected virtual object LoadEntityInfo(Guid entityGuid, out string entityID, out DateTime entityUpdated)
        {
            throw new NotImplementedException();
        }
        protected virtual bool TryLoadMappedEntityInfo(BelviVanKeyInfo keyInfo, out object entity, ref string entityUploadID, ref string entityID, ref DateTime entityUpdated)
        {
            throw new NotImplementedException();
        }

        protected virtual string PrepareForUpload(object entity)
        {
#pragma warning disable IDE0060 // Remove unused parameter
            throw new NotImplementedException();
#pragma warning restore IDE0060 // Remove unused parameter
        }

        protected virtual bool UsesSourceGuid { get { return false; } }
        protected virtual bool ForceTrackAsyncUpload { get { return false; } }
        protected virtual List<BelviVanKeyInfo> DownloadAllListPostFilter() { return DownloadAllList(); }
        #region Upload logic
        protected void UploadEntity(object entity, string entityUploadID, string entityID, BelviVanKeyInfo serverKey, bool showStatus = true)
        {
            if (showStatus)
            {
                string statusMsg = String.Format(ResourceManager.Instance.GetString("BelviVan.DownloadSummary.Status.Information.Upload"), this.EntityDisplayName, entityID);
                DownloadSummaryModel.PostStatus(this, BelviVanDownloadStatusType.Informational, BelviVanDownloadErrorType.None, statusMsg);
            }
            
            string json = PrepareForUpload(entity);
            
            if (serverKey == null)
            {
                UploadRawNewEntity(json, entityID);
            }
            else
            {
                UpdateByGuid(serverKey.GUID, json, entityID);
            }
            // Recorded before the background upload finishes or fails, so a failed upload still
            // stops this record from being downloaded in the same run.
            m_sage50UploadedRecords.Add(entityUploadID);
        }
        #region MostRecent Support
        protected List<KeyValuePair<Guid, string>>  LoadMostRecentList()
        {
            List<KeyValuePair<Guid, string>> mostRecentList = null;

            // Cached across calls; the caller must clear or reset UnfilteredMostRecentData when
            // the data changes.
            if (UnfilteredMostRecentData == null)
            {
                //Execute query returns the specified N count records for resource (i.e., ordered by last changed updated date)...
                MostRecentQuerySettings settings = new MostRecentQuerySettings { NumberOfRecords = this.NumberOfMostRecentEntities };
                MostRecentQueryManager queryManager = new MostRecentQueryManager(settings, this.MostRecentQueryType);

                DataTable dt = queryManager.Execute().Tables[0];
                UnfilteredMostRecentData = dt.Rows.OfType<DataRow>();
            }

            //Added ability to apply different most recent filters (i.e., for distinction between Contacts and CPs downport)...
            IEnumerable<DataRow> filteredMostRecentData = MostRecentFilter(UnfilteredMostRecentData);

            if (UsesSourceGuid)
            {
                // Column 0 must hold the GUID bytes; column 1 holds the upload name used when
                // source GUIDs are not in use.
                mostRecentList = filteredMostRecentData.Select(dr => new KeyValuePair<Guid, string>(new Guid(dr.Field<byte[]>(0)), null)).ToList();
            }
            else
            {
                mostRecentList = filteredMostRecentData.Select(dr => new KeyValuePair<Guid, string>(new Guid(dr.Field<byte[]>(0)), dr.Field<string>(1))).ToList();
            }

            return mostRecentList;
        }

        protected bool UploadMostRecent(List<BelviVanKeyInfo> knownIds)
        {
            bool result = true;

            //Determine list of stuff we need to upload to BelviVan...
            List<KeyValuePair<Guid, string>> mostRecentList = LoadMostRecentList();

            foreach (KeyValuePair<Guid, string> mostRecent in mostRecentList)
            {
                Guid entityGuid = mostRecent.Key;
                string entityUploadID = mostRecent.Key.ToString();
                if (!UsesSourceGuid)
                {
                    entityUploadID = mostRecent.Value;
                }

                object entity = null;
                string entityID = null;
                BelviVanKeyInfo serverKey = null;
                try
                {
                    // A server record matches by source GUID, by its own GUID, or (without source
                    // GUIDs) by name. The first match wins.
                    serverKey = knownIds.FirstOrDefault(c => ((UsesSourceGuid && (c.SourceGuid == entityGuid)) || (c.GUID == entityGuid) || (!UsesSourceGuid && (c.Name == entityUploadID))));

                    DateTime entityUpdated;
                    entity = LoadEntityInfo(entityGuid, out entityID, out entityUpdated);

                    // New records are always sent. Existing ones are sent only when there is no
                    // upload date or the local change is later than it.
                    if (serverKey == null || !UploadAsOfDate.HasValue || entityUpdated > UploadAsOfDate.Value)
                    {
                        //Perform upload...
                        UploadEntity(entity, entityUploadID, entityID, serverKey);
                    }
                }
                catch (Exception ex)
                {
                    result = false;
                    PostException(ex, ((entity == null) ? ResourceManager.Instance.GetString(UnknownEntityResource, false) : entityID), ResourceManager.Instance.GetString("BelviVan.DownloadSummary.Status.Uploading"));
                }
                finally
                {
                    //Note: Removing them from downloaded ID list will assist in exiting loop when no more records are left...
                    if(serverKey != null)
                    {
                        // Removed even when loading or uploading failed, so UploadKnownEntities
                        // does not try this server record again.
                        knownIds.Remove(serverKey);
                    }
                }
            }

            return result;
        }
        #endregion
        protected bool UploadKnownEntities(List<BelviVanKeyInfo> knownIds)
        {
            bool result = true;

            //Now, work from known map of SO key info to see if everything's got a current counterpart in Sage 50
            foreach (BelviVanKeyInfo keyInfo in knownIds)
            {
                try
                {
                    object entity;
                    string entityUploadID = String.Empty;
                    string entityID = String.Empty;
                    DateTime entityUpdated = DateTime.MinValue;

                    if (TryLoadMappedEntityInfo(keyInfo, out entity, ref entityUploadID, ref entityID, ref entityUpdated))
                    {
                        if (!UploadAsOfDate.HasValue || entityUpdated > UploadAsOfDate.Value)
                        {
                            //Perform upload...
                            UploadEntity(entity, entityUploadID, entityID, keyInfo);
                        }
                    }
                }
                catch (Exception ex)
                {
                    result = false;
                    PostException(ex, keyInfo.Name, ResourceManager.Instance.GetString("BelviVan.DownloadSummary.Status.Uploading"));
                }
            }

            return result;
        }
        #endregion

        public bool DownloadAndProcessNonUploaded()
        {
            DownloadSummaryModel.PostStatus(this, BelviVanDownloadStatusType.Informational, BelviVanDownloadErrorType.None, ResourceManager.Instance.GetString(("BelviVan.DownloadSummary.Status." + this.GetType().Name + ".Download")));
            
            InitializeDomainContext();
            bool result = true;

            //main push of downloaded records...
            try
            {
                List<BelviVanKeyInfo> downloadFinal = DownloadAllListPostFilter();

                foreach (BelviVanKeyInfo data in downloadFinal)
                {
                    try
                    {
                        // The key has the same form as entityUploadID: a GUID string when source
                        // GUIDs are used, otherwise the record's name.
                        if (!(m_sage50UploadedRecords.Contains(data.GUID.ToString()) || (UsesSourceGuid && data.SourceGuid.HasValue && m_sage50UploadedRecords.Contains(data.SourceGuid.ToString())) ||
                            (!UsesSourceGuid && m_sage50UploadedRecords.Contains(data.Name))))
                        {
                            string statusMsg = String.Format(ResourceManager.Instance.GetString("BelviVan.DownloadSummary.Status.Information.Download"), this.EntityDisplayName, data.Name);
                            DownloadSummaryModel.PostStatus(this, BelviVanDownloadStatusType.Informational, BelviVanDownloadErrorType.None, statusMsg);

                            //Note: Full record download as part of this synchronization is often required...
                            //      Ex - Adding of a given CP will typically need physical addresses info....
                            string entityJson = DownloadRawByKey(data.GUID);
                            ProcessDownloadedEntityWithValidation(data.GUID, entityJson);
                        }
                    }
                    catch (Exception ex)
                    {
                        result = false;
                        PostException(ex, data.Name, ResourceManager.Instance.GetString("BelviVan.DownloadSummary.Status.Downloading"));
                    }
                }
            }
            catch (Exception ex)
            {
                result = false;
                DownloadSummaryModel.PostStatus(this, ex, String.Empty);
            }
            finally
            {
                CleanupDomainContext();
            }

            return result;
        }

        #region HELPERS
        /// <summary>
        /// Pass-through method to force download of all records - not only those changed since last run...
        /// </summary>
        /// <returns></returns>
        protected List<BelviVanKeyInfo> ForceDownloadAllList()
        {
            List<BelviVanKeyInfo> results = null;

            // The flag is instance state, so the list is unfiltered only while this call runs. The
            // finally block restores date-filtered listing even when it throws.
            BypassDateFilter = true;
            try
            {
                results = DownloadAllList();
            }
            finally
            {
                BypassDateFilter = false;
            }

            return results;
        }

        /// <summary>
        /// Determine the most 'newest' update date based on SO object attributes...
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        protected DateTime? ServerRecordLastUpdated(JObject obj)
        {
            DateTime? serverUpdateDate = null;

            foreach (string tokenName in UpdatedAtTokenNames)
            {
                var token = obj.SelectToken(tokenName);
                DateTime tokenUpdated;

                if (token != null && DateTime.TryParse(token.ToString(), out tokenUpdated))
                {
                    // The latest of all the listed timestamps wins, e.g. updated_at 10:00 and a
                    // child timestamp at 11:00 give 11:00.
                    if (!serverUpdateDate.HasValue || serverUpdateDate.Value < tokenUpdated)
                    {
                        serverUpdateDate = tokenUpdated;
                    }
                }
            }

            return serverUpdateDate;
        }
        #endregion
        #endregion

        #region Wrapped Downloads
        private bool ProcessDownloadedJson(JToken entity)
        {
            bool result = true;

            string displayed_as = string.Empty;
            try
            {
                // Throws if displayed_as is missing; the catch then reports the error with an
                // empty name.
                displayed_as = entity.SelectToken("displayed_as").ToString();
                string displayStatus = String.Format(ResourceManager.Instance.GetString("BelviVan.DownloadSummary.Status.Information.Download"), this.EntityDisplayName, displayed_as);
                DownloadSummaryModel.PostStatus(this, BelviVanDownloadStatusType.Informational, BelviVanDownloadErrorType.None, displayStatus);

                string idTxt = entity.SelectToken("id").ToString();

                ProcessDownloadedEntityWithValidation(Guid.Parse(idTxt), entity.ToString());
            }
            catch (Exception ex)
            {
                result = false;
                DownloadSummaryModel.PostStatus(this, ex, displayed_as);
            }

            return result;
        }

        private void ProcessDownloadedEntityWithValidation(Guid belviVanGuid, string entityJson)
        {
            try
            {
                ProcessDownloadedEntity(belviVanGuid, entityJson);
            }
            catch (Exception caught)
            {
                // Searches the InnerException chain for the first validation exception and
                // rethrows that one, so status reporting shows the validation message rather than
                // a wrapper. Other errors keep their original stack.
                for (Exception ex = caught; ex != null; ex = ex.InnerException)
                {
                    if (ex is ZenvatoDomainValidationException || ex is ValidationException)
                    {
                        throw ex;
                    }
                }
                throw;
            }
        }
        #endregion

        #region Properties
        protected BelviVanOAuth OAuth { get; set; }

        protected List<string> UpdatedAtTokenNames
        {
            get
            {
                // Filled on first use through the virtual populate method, then cached for this
                // instance.
                if (m_updatedAtTokenNames == null)
                {
                    m_updatedAtTokenNames = new List<string>();
                    PopulateUpdatedAtTokenNames(m_updatedAtTokenNames);
                }

                return m_updatedAtTokenNames;
            }
        }
        protected CountdownEvent AsyncRequestTracker { get; set; }
        protected bool CurrentlyTrackingAsyncRequests { get { return AsyncRequestTracker != null; } }
        /// <summary>
        /// Static, so every sync subclass shares the same rate-limit state. A limit hit while
        /// syncing one resource makes the next resource wait before it sends anything.
        /// </summary>
        protected static bool RateLimitExceeded { get; set; }
        protected Queue<BelviVanRequest> FailedRateLimitRequests
        {
            get
            {
                if(m_failedRateLimitReqs == null)
                {
                    m_failedRateLimitReqs = new Queue<BelviVanRequest>();
                }
                return m_failedRateLimitReqs;
            }
        }
        protected bool AsyncFailure
        {
            get
            {
                bool failure;

                // Not a lock statement: an exception between Enter and Exit would leave the lock
                // held.
                Monitor.Enter(m_rateLimitLock);
                failure = m_asyncFailure;
	            Monitor.Exit(m_rateLimitLock);

                return failure;
            }

            set
            {
                Monitor.Enter(m_rateLimitLock);
                m_asyncFailure = value;
	            Monitor.Exit(m_rateLimitLock);
            }
        }

        protected GlobalContextInternal CurrGlobalContext { get; set; }
        protected CompanyContextInternal CurrCompanyContext { get; set; }
        protected bool BypassDateFilter { get; set; }
        #endregion
    }
}
