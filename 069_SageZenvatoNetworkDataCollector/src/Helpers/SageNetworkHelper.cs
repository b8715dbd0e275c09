/*
 * Uploads locally built sync packages to the Sage Network service and refreshes their server-side
 * states. UploadSyncFile takes one status entry that is waiting for upload and creates an empty
 * sync on the server through CreateEmptySync. It then decrypts the .dat package, streams it to the
 * returned upload URL and finalises the sync task, saving the status list after each state change.
 * Any failure resets the entry to WaitingForUpload with an empty server key so the next pass
 * retries it. RefreshServerSyncStates queries the server for every entry's server key, copies
 * recognised states back and saves once at the end.
 */
using Sage.Zenvato.Network.DataCollector.BusinessLogic;
using Sage.Zenvato.Network.DataCollector.Extensions;
using SageConnectorSDK.NetStandard20;
using System;
using System.Linq;
using Sage.Zenvato.Network.DataCollector.DataTypes;
using System.Threading;
using System.Threading.Tasks;
using Sage.Zenvato.BusinessLogic;
using SageConnectorSDK.NetStandard20.Messages;
using Sage.Zenvato.BusinessLogic.Collections;
using SageConnectorSDK.NetStandard20.Enums;
using Newtonsoft.Json;
using SageConnectorSDK.NetStandard20.ApiRequest;
using SageConnectorSDK.NetStandard20.Models;
using System.IO;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.Network.DataCollector.Helpers
{
    internal static class SageNetworkHelper
    {
        /// <summary>
        /// Group three server statuses and thirteen local states for callers to test an entry's
        /// state against.
        /// </summary>
        public static readonly SyncStatus[] CompletedServerStatuses = { SyncStatus.Failed, SyncStatus.Completed, SyncStatus.ResetCancelled };
        public static readonly LocalStates[] IncompleteLocalStatuses = { LocalStates.WaitingForStage1, LocalStates.FileBeingBuilt, LocalStates.WaitingForObjectExtraction,
                    LocalStates.BusyWithObjectExtraction, LocalStates.WaitingForAttachmentCollection, LocalStates.BusyWithAttachmentCollection,
                    LocalStates.WaitingForUpload, LocalStates.Uploading, LocalStates.UploadingFailed, LocalStates.WaitingForRetry,
                    LocalStates.BusyWithStage2, LocalStates.WaitingForStage2, LocalStates.Uploaded };

        /// <summary>
        /// Builds the empty-sync message from the enum name of packageType and posts it for the
        /// data set. A null reply becomes a NetworkConnectorException, so callers get either a
        /// response or an exception.
        /// </summary>
        public static async Task<SyncResponseMessage> CreateEmptySync(Guid dataSetId, SyncType packageType)
        {
            Guid DataSetId = dataSetId;

            var emptySyncMessage = await SageConnectorSDK.NetStandard20.ApiRequest.SyncRequest.CreateEmptySyncMessage(packageType.ToString());

            var result = await SyncService.CreateEmptySync(DataSetId, emptySyncMessage);
            if (result == null)
            {
                throw new NetworkConnectorException("Failed to create a new sync task");
            }            
                return result;
        }

        /// <summary>
        /// Argument checks throw before any state is touched. Only an entry in WaitingForUpload,
        /// with the token not yet cancelled, is uploaded; any other entry returns true at once, so
        /// true means nothing is pending for this index, not that a file was sent. The token is
        /// checked only here and is not passed to the network calls.
        /// </summary>
        public async static Task<bool> UploadSyncFile(SageNetworkStatusList statuses, int index, CancellationToken token)
        {
            var success = false;
            if (statuses == null) 
            {
                throw new ArgumentNullException(nameof(statuses));
            }

            // Validate index before accessing
            if (index < 0 || index >= statuses.Count)
            {
                throw new ArgumentOutOfRangeException(nameof(index), "The index provided is out of range for the statuses list.");
            }

            var stat = statuses[index];
            if (stat == null)
            {
                throw new ArgumentNullException(nameof(stat));
            }

            if (stat.GetLocalState() == LocalStates.WaitingForUpload && (token.IsCancellationRequested == false ))
            {
                // The package is expected at DatFileFolder\<LocalKey>.dat. If it is missing, the
                // entry is marked Failed with an empty server key and saved, and false is returned
                // without a reset to WaitingForUpload, so later passes skip it.
                var datFilePathName = Path.Combine(Paths.DatFileFolder, $"{stat.LocalKey}.dat");

                // Check if .dat file exists before attempting upload
                if (!File.Exists(datFilePathName))
                {
                    // File deleted but was never marked as completed
                    stat.SetLocalState(LocalStates.Failed);
                    stat.ServerKey = Guid.Empty;
                    statuses.Save();

                    SageNetworkLogFile.Instance.Warning(
                        $"Package file missing for sync {stat.LocalKey}. Marked as Failed and skipped upload. Expected file: {datFilePathName}",
                        "");
                    return false;
                }
                try
                {
                    SageNetworkLogFile.Instance.Debug($"UploadSyncFile CreateEmptySync datasetId {CompanyExtensions.GetDataSetId(Company.Instance)} SyncType {stat.GetSyncType()}");

                    // Any exception from here on, including the NetworkConnectorException thrown
                    // for a null reply, is caught below and ends in the retry reset.
                    var result = await CreateEmptySync(CompanyExtensions.GetDataSetId(Company.Instance).Value, stat.GetSyncType());

                    // Read now because the finalising request needs the attachment id; the
                    // null-conditional chain leaves it null when any part of the reply is missing.
                    var attachmentId = result?.Data?.Relationships?.Attachment?.Data?.Id;

                    if (result != null)
                    {
                        // The server's sync id must parse as a Guid, or Guid.Parse throws into the
                        // general catch. Uploading is saved before any bytes are sent, so the
                        // stored state shows an upload in progress.
                        stat.ServerKey = Guid.Parse(result.Data.Id);
                        stat.SetLocalState(LocalStates.Uploading);
                        statuses.Save();
                        var outputMessage = $"Local key: {stat.LocalKey} Server key: {stat.ServerKey}";
                        // Each included item is deserialised again as an AttachmentMessage, and
                        // the first one's UploadUrl is used; with none, the URL is an empty
                        // string.
                        var upload = result.Included.Where(i => !string.IsNullOrWhiteSpace(i.ToString()))
                        .Select(d => JsonConvert.DeserializeObject<AttachmentMessage>(d.ToString())).ToArray();

                        var uploadUrl = upload?.FirstOrDefault()?.Attributes?.UploadUrl.ToString();
                        if (uploadUrl == null)
                        {
                            uploadUrl = "";
                        }
                        string requesturi = uploadUrl;
                        bool uploadSuccessful = false;
                        // The .dat file is decrypted with the connector key and the stored
                        // ZipFileHash. The upload runs inside the callback and blocks on Result
                        // while the stream is open. If the callback never runs, uploadSuccessful
                        // stays false and the exception below is thrown.
                        EncryptionHelper.DecryptFile(datFilePathName, ConnectorFileAdapter.Key, stat.ZipFileHash, (stream) =>
                        {
                            uploadSuccessful = SyncService.UploadZipFile(requesturi, stream, CompanyExtensions.GetDataSetId(Company.Instance).Value, result.Data.Id).Result;
                        });

                        if (uploadSuccessful)
                        {
                            SageNetworkLogFile.Instance.Debug($"UploadZipFile datasetId Success {CompanyExtensions.GetDataSetId(Company.Instance)} SyncType {stat.GetSyncType()} {outputMessage}");
                            // Uploaded is saved before the sync task is finalised. If finalising
                            // fails, the reset below still sends the entry back to
                            // WaitingForUpload, and the next pass creates a new server sync.
                            stat.SetLocalState(LocalStates.Uploaded);
                            statuses.Save();
                            // Finalize the attachment     
                            var request = SyncRequest.CreateUpdateSyncMessage(stat.ServerKey.ToString(), attachmentId).Result;

                            // Only a true result from UpdateSyncTask sets success; false throws
                            // and is caught below.
                            if (SyncService.UpdateSyncTask(CompanyExtensions.GetDataSetId(Company.Instance).Value, request).Result)
                            {
                                success = true;
                                SageNetworkLogFile.Instance.Debug($"UpdateSyncTask datasetId Success {CompanyExtensions.GetDataSetId(Company.Instance)} SyncType {stat.GetSyncType()} {outputMessage}");
                            }
                            else
                            {
                                // Upload trouble
                                throw new Exception($"UpdateSyncTask datasetId Failed {CompanyExtensions.GetDataSetId(Company.Instance)} SyncType {stat.GetSyncType()} {outputMessage}");
                            }
                        }
                        else
                        {
                            // Upload trouble
                            throw new Exception($"UploadZipFile datasetId Failed {CompanyExtensions.GetDataSetId(Company.Instance)} SyncType {stat.GetSyncType()} {outputMessage}");
                        }
                    }
                    else
                    {
                        SageNetworkLogFile.Instance.Warning($"CreateEmptySync returned null {CompanyExtensions.GetDataSetId(Company.Instance)} SyncType {stat.GetSyncType()}");
                    }
                }
                catch (InvalidTokenException tokenException)
                {
                    // A token failure resets the entry and saves at once, then writes the message
                    // to both logs; the reset after the catches repeats the same reset.
                    stat.SetLocalState(LocalStates.WaitingForUpload);
                    stat.ServerKey = Guid.Empty;
                    statuses.Save();
                    SageNetworkSyncLogFile.LogSyncError(tokenException.Message, true);
                }
                catch (Exception ex)
                {
                    // Other failures are logged with the full exception text, stack trace
                    // included, and left to the reset below.
                    SageNetworkSyncLogFile.LogSyncError($"Exception thrown while uploading  {datFilePathName}\n{ex}", true);
                }
                if (!success)  // could be server issue so retry next time
                {
                    // Every path that did not finalise, including a null reply and both catches,
                    // ends here with state WaitingForUpload, an empty server key and a save.
                    stat.SetLocalState(LocalStates.WaitingForUpload);
                    stat.ServerKey = Guid.Empty;
                    statuses.Save();
            
                }
            }
            else // Cater for incremental sync
            {
                // Entries in any other state, or any entry when the token is cancelled, count as
                // success so the caller moves on.
                success = true;
            }
            return success;
        }

        /// <summary>
        /// Does nothing without a data set id or with an empty list. Every entry's ServerKey is
        /// sent, empty keys included. The loop walks the server's results, not the local list, so
        /// entries the server omits keep their state.
        /// </summary>
        public async static Task RefreshServerSyncStates(SageNetworkStatusList statuses)
        {
            var dataSetId = CompanyExtensions.GetDataSetId(Company.Instance);
            if ((dataSetId != null) && (statuses.Count > 0))
            {
                var serverKeysToCheck = statuses.Select(p => p.ServerKey).ToList();
                SageNetworkLogFile.Instance.Debug($"Checking status of {serverKeysToCheck.Count()} syncs [{string.Join(", ", serverKeysToCheck)}]");
                var results = await SyncService.QuerySyncTasks(CompanyExtensions.GetDataSetId(Company.Instance).Value, serverKeysToCheck.ToArray());
                for (int n = 0; n < results.Length; n++)  // Need to review later - for now not carrying progress percentage
                {
                    var statusFromServer = results[n];
                    // A status name this client does not know is logged and skipped, so the rest
                    // of the refresh still runs and is saved.
                    if (!Enum.TryParse(statusFromServer.Attributes.Status, out SyncStatus state))
                    {
                        SageNetworkLogFile.Instance.Warning($"Unknown server status [{statusFromServer.Attributes.Status}] for package {statusFromServer.Id}", "");
                        continue;
                    }
                    SageNetworkLogFile.Instance.Debug($"Server response for package {statusFromServer.Id}: {state}");
                    // new Guid throws on an id that is not a Guid; that exception leaves the
                    // method before Save, so none of this pass's changes are stored. Only the
                    // first entry with a matching key is updated.
                    var stat = statuses.FirstOrDefault(p => p.ServerKey == new Guid(statusFromServer.Id));
                    if (stat != null)
                    {
                        // The state is set only when it differs, so changed entries log at Info
                        // and unchanged ones at Debug.
                        if (stat.GetServerState() != state)
                        {
                            stat.SetServerState(state);
                            SageNetworkLogFile.Instance.Info($"Updated ServerState of {stat.LocalKey} to [{state}] from {CompanyContext.Instance.CompanyDataPath}");
                        }
                        else
                            SageNetworkLogFile.Instance.Debug($"ServerState of {stat.LocalKey} remains unchanged [{state}] from {CompanyContext.Instance.CompanyDataPath}");
                    }
                    else
                    {
                        SageNetworkLogFile.Instance.Error("Received unexpected status update for Sync.  Server key: " + statusFromServer.Id + " was not requested from " + CompanyContext.Instance.CompanyDataPath);
                    }

                    // The whole server record is serialised into the log even for an unmatched id:
                    // at Error for Failed, otherwise at Debug.
                    if (state == SyncStatus.Failed)
                    {
                        SageNetworkLogFile.Instance.Error(JsonConvert.SerializeObject(statusFromServer));
                    }
                    else
                    {
                        SageNetworkLogFile.Instance.Debug(JsonConvert.SerializeObject(statusFromServer));
                    }
                }
                // One save after the loop stores all of this pass's state changes together.
                statuses.Save();
            }
        }
    }
}
