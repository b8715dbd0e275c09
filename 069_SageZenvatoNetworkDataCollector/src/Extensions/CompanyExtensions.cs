/*
 * Extension methods on Company run the cloud sync cycle for the open company. They resolve the
 * tenant-based ERP key and access token, extract accounting data and attachments into packages
 * through the connector SDK, upload ready packages, reconcile local sync statuses with server
 * results, and wipe local sync data. ExtractData also writes the company's own row in the Columns
 * layout, which customer rows reuse. UpdateSyncStatuses, ExtractAccountingData, UploadPackages and
 * ExtractAttachments each run inside ExceptionHandler and return false when an exception escapes,
 * so callers see failure as a result rather than a throw. Sync state is shared through
 * TaskDataManager, the hash store and the .dat files under Paths.DatFileFolder.
 */
using Newtonsoft.Json;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.BusinessLogic.Collections;
using Sage.Zenvato.BusinessLogic.SageNetwork;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.Zenvato.Network.DataCollector.BusinessLogic;
using Sage.Zenvato.Network.DataCollector.DataTypes;
using Sage.Zenvato.Network.DataCollector.Helpers;
using Sage.Zenvato.Network.DataCollector.SageNetworkModels;
using SageConnectorSDK.NetStandard20;
using SageConnectorSDK.NetStandard20.Enums;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Sage.Zenvato.Network.DataCollector.Extensions
{
    public static class CompanyExtensions
    {
        /// <summary>
        /// Column order here is the field order of every company and customer CSV line. ExtractData
        /// in this file and in CustomerExtensions append values by position, so adding or moving a
        /// name here needs the same change in both.
        /// </summary>
        internal static readonly string[] Columns =
        {
            "erpKey",
            "parentCompanyErpKey",
            "primaryContactErpKey",
            "companyName",
            "companyType",
            "isActive",
            "defaultCurrencyCode",
            "address1",
            "address2",
            "city",
            "stateRegion",
            "postalCode",
            "country",
            "phoneNumber",
            "faxNumber",
            "taxId",
            "emailAddress",
            "onMatchAction"
        };

        /// <summary>
        /// Catches any exception from action and writes it to both the general log and the sync log
        /// without rethrowing. The task methods below therefore keep their initial false result
        /// instead of throwing.
        /// </summary>
        private static void ExceptionHandler(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                SageNetworkLogFile.Instance.Exception(string.Format("Unexpected Exception\n{0}", e));

                SageNetworkSyncLogFile.LogSyncError(string.Format("Unexpected Exception\n{0}", e));
            }
        }

        /// <summary>
        /// The ERP key is the tenant ID from system preferences as a GUID string, so the key does
        /// not depend on which company is passed. A missing tenant ID or an empty GUID throws
        /// ArgumentNullException naming the company.
        /// </summary>
        public static string GetErpKey(this Company company)
        {
            var dataSetId = company.GetDataSetId();

            if (dataSetId == null || dataSetId.Equals(Guid.Empty))
            {
                throw new ArgumentNullException("dataSetId", "The company " + company.CompanyName + " does not have a valid Tenant ID");
            }

            return dataSetId.Value.ToString();
        }

        /// <summary>
        /// Builds the company's CSV row in Columns order. Parent and primary contact keys are left
        /// empty, the type is fixed to Company, isActive is always true, the currency is fixed to
        /// USD and onMatchAction is Update. The returned record carries the caller's erpKey, the
        /// company revision as an int and the company Guid as Key.
        /// </summary>
        internal static ExtractedRecord ExtractData(this Company company, string erpKey)
        {
            var line = new CsvLineBuilder(Columns.Length);

            line.AppendField(erpKey, 100);                  // erpKey
            line.AppendField(string.Empty);                 // parentCompanyErpKey
            line.AppendField(string.Empty);                 // primaryContactErpKey
            line.AppendField(company.CompanyName, 100);      // companyName
            line.AppendField("Company", 20);                // companyType
            line.AppendField(true);                         // isActive
            line.AppendField("USD", 3);                     // defaultCurrencyCode
            line.AppendField(company.Name.Address1, 170);    // address1
            line.AppendField(company.Name.Address2, 170);    // address2
            line.AppendField(company.Name.City, 100);        // city
            line.AppendField(company.Name.State, 50);        // stateRegion
            line.AppendField(company.Name.Zip, 10);          // postalCode
            line.AppendField(company.Name.Country, 100);     // country
            line.AppendField(company.PhoneNumber, 20);      // phoneNumber
            line.AppendField(company.FAXNumber, 20);        // faxNumber
            line.AppendField(company.FederalEIN, 30);       // taxId
            line.AppendField(company.Email, 254);           // emailAddress
            line.AppendField("Update");                     // onMatchAction

            return new ExtractedRecord
            {
                CsvLine = line.ToString(),
                ErpKey = erpKey,
                Revision = company.Revision.ToInt(),
                Key = company.Guid
            };
        }

        /// <summary>
        /// Reads the tenant ID from a new preferences instance on each call, so it sees the value
        /// stored at that moment. Null or empty yields null, while a string that is not a GUID
        /// makes the Guid constructor throw FormatException. The company argument is not used.
        /// </summary>
        public static Guid? GetDataSetId(this Company company)
        {
            SageNetworkSystemPreferences systemPreference = new SageNetworkSystemPreferences();
            if (!string.IsNullOrEmpty(systemPreference.TenantID))
                return new Guid(systemPreference.TenantID);
            else
                return null;
        }

        /// <summary>
        /// All four checks must hold. Because &amp;&amp; stops at the first false, the tenant
        /// lookup runs only for an eligible, non-deleted, entitled company.
        /// </summary>
        public static bool UsingSageNetwork(this Company comp) =>
            Company.IsEligibleForCloudFeatures() && !comp.IsDeleted && SageNetworkModel.IsEntitled() && comp.GetDataSetId() != null;

        /// <summary>
        /// A null or empty token marks the network model as needing reauthorization before
        /// InvalidTokenException is thrown. The flag is therefore set even when the caller catches
        /// the exception.
        /// </summary>
        public static string GetAccessToken(this Company company)
        {
            SageNetworkAuthModel sageNetworkAuthModel = new SageNetworkAuthModel();
            var accessToken = sageNetworkAuthModel.GetAccessToken(false);

            if (string.IsNullOrEmpty(accessToken))
            {
                SageNetworkModel.SetReauthorizationNeeded(true);
                throw new InvalidTokenException();
            }

            return accessToken;
        }

        public static string GetDataPath(this Company company)
        {
            return Win32.GetLongPathName(CompanyContext.Instance.CompanyDataPath);
        }

        /// <summary>
        /// Reconciles every active sync status with the server. Returns true only when no completed
        /// sync is in the Failed state and nothing threw.
        /// </summary>
        public static bool UpdateSyncStatuses(this Company company)
        {
            bool isSuccess = false;

            ExceptionHandler(
                () => 
                {
                    // The async work runs on the thread pool and is blocked on with
                    // GetAwaiter().GetResult(), which rethrows the original exception.
                    // ExceptionHandler then catches it, and isSuccess stays false.
                    Task.Run(async () =>
                    {
                        if (ConfigHelper.GetConnectorConfigurationLevel() == ConfigHelper.ConnectorConfiguration.Development)
                        {
                            SageNetworkLogFile.Instance.Warning("Connecting to production in debug mode");
                        }

                        // Update the status to InProgress, Success, or Fail in both the database and file system in case something gets out of sync.
                        SageNetworkStatusList activeStatuses = TaskDataManager.GetActiveSyncStatuses();
                        // Server states must be refreshed before the loop, because GetServerState
                        // below picks each branch from them.
                        await SageNetworkHelper.RefreshServerSyncStates(activeStatuses);

                        var isSyncFailure = false;
                        string logFailures = string.Empty;
                        foreach (SageNetworkStatus status in activeStatuses)
                        {
                            // Only statuses whose server state is in CompletedServerStatuses are
                            // processed here; the rest are left for a later pass.
                            if (SageNetworkHelper.CompletedServerStatuses.Contains(status.GetServerState()))
                            {
                                // GetDataSetId().Value requires a tenant ID to be set. The fetched
                                // task's included data is then searched for per-file errors.
                                var response = await SyncService.GetSyncTask(status.ServerKey, company.GetDataSetId().Value);
                                // The local .dat package of a finished sync is deleted whatever
                                // the outcome of that sync.
                                FileHelper.SafeDelete(Path.Combine(Paths.DatFileFolder, string.Format("{0}.dat", status.LocalKey)));

                                var errors = ExtractErrorsFromSyncResult(response.Value?.Included);

                                if (status.GetServerState() == SyncStatus.Failed)
                                {
                                    isSyncFailure = true;

                                    if (errors?.Count > 0)
                                    {
                                        // Failures build up in one string. A failed sync with no
                                        // reported errors sets the failure flag but adds no text.
                                        logFailures += $@"Sync {status.LocalKey} failed with the following errors: {string.Join(", ", errors.Select(kvp => $"{kvp.Key}: {string.Join(", ", kvp.Value)}"))}";
                                    }
                                }

                                // Exactly one of three branches runs. A Reconciled sync drops its
                                // reference-deleted hashes. A non-reconciled sync whose report
                                // names files, say a.csv and b.csv, passes those two keys to
                                // DeleteNonErrored. A non-reconciled sync with no errors, failed
                                // or not, has its whole sync record deleted.
                                if (status.GetServerState() == SyncStatus.Reconciled)
                                {
                                    SageNetworkLogFile.Instance.Debug(string.Format("Removing deleted reference hashes for {0} from {1}", status.LocalKey, company.GetDataPath()));
                                    HashFileHelper.DeleteReferenceDeleted(status.LocalKey);
                                }
                                else if (errors?.Count > 0)
                                {
                                    SageNetworkLogFile.Instance.Debug(string.Format("Removing non errored hashes for {0} from {1}", status.LocalKey, company.GetDataPath()));
                                    HashFileHelper.DeleteNonErrored(status.LocalKey, errors.Keys.ToList());
                                }
                                else
                                {
                                    SageNetworkLogFile.Instance.Warning(string.Format("Deleting failed Sync {0} from {1}", status.LocalKey, company.GetDataPath()));
                                    TaskDataManager.DeleteSync(status);
                                }
                            }
                        }

                        if (isSyncFailure)
                        {
                            SageNetworkLogFile.Instance.Warning(logFailures);

                            SageNetworkSyncLogFile.LogSyncError(logFailures);
                        }

                        // Delete any orphaned sync statuses
                        SageNetworkLogFile.Instance.Debug("Deleting orphaned Sync Status from " + company.GetDataPath());
                        // Runs on every pass, even when no status had completed.
                        TaskDataManager.DeleteOrphanedSyncStatusRecords();

                        // Set last, so an exception anywhere earlier leaves the result false.
                        isSuccess = !isSyncFailure;
                    }).GetAwaiter().GetResult();
                }
            );

            return isSuccess;
        }

        /// <summary>
        /// Returns true once extraction finishes without an exception. The two flags below are read
        /// before any extraction, so they describe the state left by earlier runs, not this one.
        /// </summary>
        public static bool ExtractAccountingData(this Company company, CancellationToken token)
        {
            bool isTaskSuccessful = false;

            ExceptionHandler(
                () => 
                {
                var thereIsNoExtractOnDisk      = !SageNetworkHash.DoesAnyExist();
                var wasLastExtractCommitted     = TaskDataManager.WasLastDataSyncCompleted();
                var connectorSdkDataSource      = new ConnectorDataSource(token);

                // The adapter wraps the same data source and counts written rows in
                // LifetimeRowCount. It is disposed only after every extraction call below.
                using (var connectorSdkAdapter = new ConnectorFileAdapter(connectorSdkDataSource, PackageType.Data, token))
                {
                    //
                    // NOTE: Here we extract all the "master record" types, as the SageConnector SDK calls them
                    //

                    connectorSdkDataSource.ExtractData();

                    //
                    // NOTE: Here we extract all the "transactional record" types, as the SageConnector SDK calls them
                    //

                    if (thereIsNoExtractOnDisk)
                    {
                        // With no extract on disk, the current GL period is extracted right after
                        // the master records.
                        connectorSdkDataSource.ExtractData(GLPeriods.Instance.CurrentPeriod);
                    }

                    //
                    // Sometimes we can start the extraction in the middle of someone working on a transaction.
                    // In this case we can extract a bunch of uncommitted or unpopulated statistical data.  This
                    // happens because the routines called from the login screen have not yet exited when the
                    // SageNetwork connector is created in another thread.
                    //
                    // In that case, we'll check here to see if:
                    //
                    //      1. Last extract was committed / sent to the cloud
                    //      2. This extract row count is less than the configured minimum
                    //
                    // If so, start exporting multi year periods in order of closeness to use, giving preference
                    // to committing an extract to the cloud over waiting for someone to post a journal entry.
                    // This doesn't completely close that window, but gets close enough because it's a quick
                    // operation.
                    //

                    if ((!thereIsNoExtractOnDisk && wasLastExtractCommitted) ||
                        (thereIsNoExtractOnDisk && connectorSdkAdapter.LifetimeRowCount < ConfigHelper.MinExtractedRows))
                    {
                        // The periods come nearest-first from GetPrioritizedPeriodNumbers, so the
                        // periods closest to the current one are extracted before distant ones.
                        var prioritizedPeriodNumbers = GLPeriods.Instance.GetPrioritizedPeriodNumbers();
                        SageNetworkLogFile.Instance.Debug("Exporting periods in this order: [" + string.Join(", ", prioritizedPeriodNumbers) + "]");

                        // Stops as soon as the row count reaches MinExtractedRows or the list runs
                        // out. With a minimum of 1000 and periods yielding 600 and then 500 rows,
                        // only the two nearest periods are extracted.
                        for (int i = 0; i < prioritizedPeriodNumbers.Count && connectorSdkAdapter.LifetimeRowCount < ConfigHelper.MinExtractedRows; ++i)
                        {
                            connectorSdkDataSource.ExtractData(prioritizedPeriodNumbers[i]);
                        }

                        // Logged only when rows were collected; isTaskSuccessful is still set when
                        // none were.
                        if (connectorSdkAdapter.LifetimeRowCount > 0)
                        {
                            SageNetworkLogFile.Instance.Info(string.Format("Collected {0} rows from {1}", connectorSdkAdapter.LifetimeRowCount, company.GetDataPath()));
                        }
                    }

                    isTaskSuccessful = true;
                }
                }
            );

            return isTaskSuccessful;
        }

        /// <summary>
        /// Uploads at most the first ready package per call and returns that upload's result. A
        /// null or empty list of ready packages counts as success.
        /// </summary>
        public static bool UploadPackages(this Company company, DbCancellationTokenSource tokenSource)
        {
            bool isSuccesfulUpload = false;
            bool isTaskSuccessful = false;

            ExceptionHandler(
                () => 
                {
                    Task.Run(async () =>
                    {
                        if (ConfigHelper.GetConnectorConfigurationLevel() == ConfigHelper.ConnectorConfiguration.Development)
                        {
                            SageNetworkLogFile.Instance.Warning("Connecting to production in debug mode");
                        }

                        SageNetworkStatusList readyforUploadStatuses = TaskDataManager.GetReadyToUploadStatuses();
                        if (readyforUploadStatuses?.Count > 0)
                        {
                            // Index 0 selects the first ready status. The Uploaded check below
                            // reads that status's local state after the upload.
                            isSuccesfulUpload = await SageNetworkHelper.UploadSyncFile(readyforUploadStatuses, 0, tokenSource.Token);
                            if (readyforUploadStatuses[0].GetLocalState() == LocalStates.Uploaded)
                            {
                                SageNetworkLogFile.Instance.Info(string.Format("Uploaded package {0} from {1}", readyforUploadStatuses[0].LocalKey, company.GetDataPath()));
                            }
                        }
                        else
                        {
                            isSuccesfulUpload = true;
                        }

                        // With more than one package waiting, cancelling the shared token source
                        // makes the caller rebuild its queue, and a later call uploads the next
                        // package. This call still returns its own upload result.
                        if (readyforUploadStatuses?.Count > 1)
                        {
                            // cancel this task to force reevaluation of the work queue
                            SageNetworkLogFile.Instance.Info("There is more that one upload waiting. Canceling so that we reprocess " + company.GetDataPath());
                            tokenSource.Cancel();
                        }
                    }).GetAwaiter().GetResult();

                    // Assigned after the blocking wait, so an exception in the task skips it and
                    // the method returns false.
                    isTaskSuccessful = isSuccesfulUpload;
                }
            );

            return isTaskSuccessful;
        }

        /// <summary>
        /// Extracts attachments into an Attachments package and logs the row count as PDFs. Returns
        /// true unless an exception escapes.
        /// </summary>
        public static bool ExtractAttachments(this Company company, CancellationToken token)
        {
            bool isTaskSuccessful = false;

            ExceptionHandler(
                () => 
        {
                    SageNetworkLogFile.Instance.Debug("Extracting Attachments");

                var connectorSdkDataSource      = new ConnectorDataSource(token);

                using (var connectorSdkAdapter = new ConnectorFileAdapter(connectorSdkDataSource, PackageType.Attachments, token))
                {
                    connectorSdkDataSource.ExtractAttachments();
                    SageNetworkLogFile.Instance.Info(string.Format("Collected {0} PDFs from {1}", connectorSdkAdapter.LifetimeRowCount, CompanyContext.Instance.CompanyDataPath));
                }

                    isTaskSuccessful = true;
                }
            );

            return isTaskSuccessful;
        }

        /// <summary>
        /// Removes every sync, all hashes and all status records inside one transaction. When
        /// disconnect is true, the system preferences read by GetDataSetId are deleted afterwards,
        /// outside that transaction.
        /// </summary>
        public static void DeleteSageNetworkData(this Company company, bool disconnect)
        {
            TransactionHelper.RunInTransaction(() =>
            {
                SageNetworkLogFile.Instance.Warning($"Deleting local Sage Connect data from  {company.GetDataPath()} disconnect {disconnect}");

                // Remove any uploaded or downloaded files for all syncs
                SageNetworkLogFile.Instance.Debug("Deleting company sync files");

                var statuses = new SageNetworkStatusList();

                statuses.ReloadKeysOnSavedAndDeletedEvent = false;
                statuses.LoadAll();
                foreach (SageNetworkStatus status in statuses)
                {
                    // Each sync is deleted through TaskDataManager first; the hash and status
                    // tables are then cleared as a whole.
                    TaskDataManager.DeleteSync(status);
                }

                // Delete the hash table
                SageNetworkLogFile.Instance.Debug("Clearing the hash table");
                SageNetworkHash.DeleteAll();

                // Delete status table
                SageNetworkLogFile.Instance.Debug("Clearing the status table");
                SageNetworkStatus.DeleteAll();
            });

            // Delete system preference information
            if (disconnect)
                SageNetworkSystemPreferences.Delete();
        }

        /// <summary>
        /// Deletes each sync that TaskDataManager reports as incomplete and logs a warning per
        /// sync. An empty list does nothing.
        /// </summary>
        public static void DeleteIncompleteSyncsData(this Company company)
        {
            var incompleteStatuses = TaskDataManager.GetIncompleteSyncStatuses();

            foreach (SageNetworkStatus status in incompleteStatuses)
            {
                SageNetworkLogFile.Instance.Warning(String.Format("Deleting incomplete Sync {0} from {1}", status.LocalKey, company.GetDataPath()));

                TaskDataManager.DeleteSync(status);
            }
        }

        /// <summary>
        /// Merges per-file errors from every included item and every report section into one map
        /// keyed by file name. For example, sections reporting a.csv: [x] and a.csv: [y] give
        /// a.csv: [x, y]. A null or empty array gives an empty map, never null.
        /// </summary>
        private static Dictionary<string, List<string>> ExtractErrorsFromSyncResult(object[] includedDataArray)
        {
            var errorFileMap = new Dictionary<string, List<string>>();

            if (includedDataArray != null && includedDataArray.Length > 0)
            {
                foreach (var includedDataItem in includedDataArray)
                {
                    // Each item is turned back into JSON text with ToString and deserialized as
                    // IncludedData. An item without attributes or a report adds nothing.
                    var includedData = JsonConvert.DeserializeObject<IncludedData>(includedDataItem.ToString());
                    var report = includedData?.Attributes?.Report;
                    if (report != null)
                    {
                        foreach (var section in report.GetAllReportSections())
                        {
                            // Errors dictionary in ReportSection is already initialized
                            foreach (var filenameErrorMap in section.Errors)
                            {
                                if (!errorFileMap.ContainsKey(filenameErrorMap.Key))
                                {
                                    errorFileMap[filenameErrorMap.Key] = new List<string>();
                                }

                                foreach (var error in filenameErrorMap.Value)
                                {
                                    errorFileMap[filenameErrorMap.Key].Add(error);
                                }
                            }
                        }
                    }
                }
            }

            return errorFileMap;
        }
    }
}
