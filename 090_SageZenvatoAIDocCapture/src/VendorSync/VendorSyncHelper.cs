/*
 * Maps vendors to the request model of the remote vendor service, sends them through
 * PurchaseAutomationService and records the per-vendor upload status in local AIDocVendorSync
 * records keyed by vendor Guid. The bulk dialog calls the mapping, lookup and status-update
 * methods batch by batch. UploadVendor and DeleteVendor use the same pieces for a single vendor
 * and block on the async service call. Both log any failure with the action taken, and with the
 * service's failing message when a ProcessingException is in the chain, then rethrow.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.Common;
using Sage.Zenvato.Common.Filter;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.BusinessLogic.AIDocCapture;
using Sage.Zenvato.BusinessLogic.Collections;
using Sage.Zenvato.DataAccess.Query;
using Privolia.AIDocCapture.Model;
using AIDocVendorSync = Sage.Zenvato.BusinessLogic.AIDocVendorSync;
using PropertyEnums = Sage.Zenvato.DataTypes.PropertyEnums;
namespace Sage.Zenvato.AIDocCapture.VendorSync
{
    public static partial class VendorSyncHelper
    {
        /// <summary>
        /// The "o" round-trip format writes the full date, the time with seven fractional digits
        /// and, where the kind has one, the offset.
        /// </summary>
        private const string ISO8601_DATETIME_FORMAT = "o";
        private const string VENDOR_SYNC_STATUS_SUCCESS = "success";
        
        /// <summary>
        /// Updates the AIDocVendorSync records based on vendor sync results.
        /// </summary>
        /// <param name="vendorSyncResults">List of vendor sync results to process.</param>
        public static void UpdateVendorSyncStatuses(List<VendorSyncResult> vendorSyncResults, Dictionary<Guid, AIDocVendorSync> existingSyncRecords)
        {
            foreach (VendorSyncResult vendorSyncResult in vendorSyncResults)
            {
                // On a miss TryGetValue leaves syncRecord null, which selects the create branch
                // below.
                existingSyncRecords.TryGetValue(vendorSyncResult.VendorId, out AIDocVendorSync syncRecord);
                if (syncRecord != null)
                {
                    AIDocVendorSync aidocVendorSync = new AIDocVendorSync();
                    // A fresh instance is loaded by record number and only LastUploadStatus is
                    // changed before saving, rather than saving the looked-up instance.
                    aidocVendorSync.Load(syncRecord.RecordNumber);
                    // The status enum is stored as its short numeric value.
                    aidocVendorSync.LastUploadStatus = (short)vendorSyncResult.Status;
                    aidocVendorSync.Save();
                }
                else
                {
                    // If no sync record exists, create a new one
                    AIDocVendorSync newAIDocVendorSync = new AIDocVendorSync
                    {
                        VendorGuid = vendorSyncResult.VendorId,
                        LastUploadStatus = (short)vendorSyncResult.Status
                    };
                    // The new record holds only the vendor Guid and the status; any other fields
                    // keep their defaults.
                    newAIDocVendorSync.Save();
                }
            }
        }

        public static AIDoc_VendorSync MapToAIDCVendorSync(Vendor vendor)
        {
            var result = new AIDoc_VendorSync
            {
                Name = vendor.Description,
                UniqueId = vendor.Guid.ToString(),
                CreatedAt = vendor.VendorSince?.ToString(ISO8601_DATETIME_FORMAT),
                IsActive = !vendor.IsInactive,
                Emails = CollectNonEmpty(vendor.Email),
                Urls = CollectNonEmpty(vendor.WebAddress),
                PhoneNumbers = CollectNonEmpty(vendor.PhoneNumber, vendor.PhoneNumber2)
            };

            var addresses = new List<AIDoc_Address>();
            
            foreach (Address address in vendor.Addresses)
            {
                // An address is sent when at least one of its six fields has non-blank text; fully
                // blank addresses are dropped.
                if (!string.IsNullOrWhiteSpace(address.Country) ||
                    !string.IsNullOrWhiteSpace(address.City) ||
                    !string.IsNullOrWhiteSpace(address.Zip) ||
                    !string.IsNullOrWhiteSpace(address.State) ||
                    !string.IsNullOrWhiteSpace(address.Address1) ||
                    !string.IsNullOrWhiteSpace(address.Address2))
                {
                    addresses.Add(new AIDoc_Address
                    {
                        Country = address.Country,
                        City = address.City,
                        PostalCode = address.Zip,
                        Province = address.State,
                        Lines = CollectNonEmpty(address.Address1, address.Address2),
                    });
                }
            }
            
            // When no address qualifies, Addresses is left at the model's default instead of being
            // set to an empty list.
            if (addresses.Count > 0)
            {
                result.Addresses = addresses;
            }
            
            return result;
        }

        public static Dictionary<Guid, AIDocVendorSync> GetAIDocVendorSyncsByGuids(List<Guid> vendorGuids)
        {
            var dictionary = new Dictionary<Guid, AIDocVendorSync>();
            // A null or empty Guid list returns an empty dictionary without running a query.
            if (vendorGuids != null && vendorGuids.Count > 0)
            {
                var collection = new AIDocVendorSyncList();
                collection.Filter = new PropertyFilter(
                    PropertyEnums.AIDocVendorSyncProperty.VENDORGUID,
                    PropertyFilter.ComparisonOperator.In,
                    vendorGuids);
                
                foreach (AIDocVendorSync syncRecord in collection)
                {
                    // When several records share a Guid, the one read last wins.
                    dictionary[syncRecord.VendorGuid] = syncRecord;
                }
            }
            return dictionary;
        }

        /// <summary>
        /// Retrieves an AIDocVendorSync record by vendor GUID.
        /// </summary>
        /// <param name="vendorGuid">The vendor GUID to search for.</param>
        /// <returns>The AIDocVendorSync record if found; otherwise, null.</returns>
        public static AIDocVendorSync GetAIDocVendorSync(Guid vendorGuid)
        {
            var collection = new AIDocVendorSyncList();
            collection.Filter = new PropertyFilter(
                Sage.Zenvato.DataTypes.PropertyEnums.AIDocVendorSyncProperty.VENDORGUID,
                PropertyFilter.ComparisonOperator.EqualTo,
                vendorGuid);
            
            if (collection.Count > 0)
            {
                // When several records match, the first one in the collection is returned.
                return collection[0];
            }
            
            return null;
        }

        private static List<string> CollectNonEmpty(params string[] values)
        {
            // Order is kept, so ("a", " ", "b") gives ["a", "b"].
            return values.Where(v => !string.IsNullOrWhiteSpace(v)).ToList();
        }

        public static List<VendorSyncResult> SyncVendorsToAIDC(List<AIDoc_VendorSync> vendorSyncList)
        {
            var purchaseAutomationService = new Privolia.AIDocCapture.PurchaseAutomationService();
            var aidocCustomerUniqueId = Privolia.AIDocCapture.Interfaces.ProductFunctions.Instance.AIDocCustomerUniqueID;

            // Blocks the calling thread until the service responds; ExtractVendorSyncResults then
            // turns the response into per-vendor results.
            var syncResults = purchaseAutomationService.SyncVendors(aidocCustomerUniqueId, vendorSyncList)
                .GetAwaiter()
                .GetResult();

            return ExtractVendorSyncResults(syncResults);
        }

        /// <summary>
        /// Synchronizes a single vendor's information with the AIDC service.
        /// </summary>
        /// <param name="vendor">The vendor to synchronize.</param>
        public static void UploadVendor(Vendor vendor)
        {
            try
            {
                var vendorSyncRequest = MapToAIDCVendorSync(vendor);
                var vendorSyncResults = SyncVendorsToAIDC(new List<AIDoc_VendorSync> { vendorSyncRequest });

                // Update AIDocVendorSync records with batch results
                Dictionary<Guid, AIDocVendorSync> aidocVendorSyncsByGuids =
                    GetAIDocVendorSyncsByGuids(vendorSyncResults.Select(r => r.VendorId).ToList());

                // Writes a status record for every result returned, whether the upload succeeded
                // or failed.
                UpdateVendorSyncStatuses(vendorSyncResults, aidocVendorSyncsByGuids);
            }
            catch (Exception ex)
            {
                LogVendorSyncException(ex, vendor, VendorSyncAction.Upsert);
                throw;
            }
        }

        public static void DeleteVendor(Vendor vendor)
        {
            try
            {
                var vendorSyncRequest = MapToAIDCVendorSync(vendor);
                // Need to mark as inactive for the AIDC server to be updated.
                vendorSyncRequest.IsActive = false;
                
                var vendorSyncResults = SyncVendorsToAIDC(new List<AIDoc_VendorSync> { vendorSyncRequest });

                // An empty result list is turned into an exception, so the delete never counts as
                // successful without a reply.
                if (!vendorSyncResults.Any())
                {
                    throw new InvalidOperationException(
                        $"No sync results returned for vendor delete. VendorId: {vendor.ID}");
                }

                // Only the first result is examined, since exactly one vendor was sent.
                var vendorSyncResult = vendorSyncResults.First();

                if (vendorSyncResult.Status != AIDocVendorSyncUploadStatus.SUCCESS)
                {
                    throw new InvalidOperationException(
                        $"Failed to delete vendor in AIDC. VendorId: {vendor.ID}, Status: {vendorSyncResult.Status}");
                }

                // The local sync record is removed only after the service has reported SUCCESS; if
                // none exists, nothing more is done.
                AIDocVendorSync aidocVendorSync = GetAIDocVendorSync(vendorSyncResult.VendorId);
                if (aidocVendorSync != null)
                {
                    AIDocVendorSync aidocVendorSyncToDelete = new AIDocVendorSync();
                    aidocVendorSyncToDelete.Load(aidocVendorSync.RecordNumber);
                    aidocVendorSyncToDelete.Delete();
                }
            }
            catch (Exception ex)
            {
                // Exceptions thrown above for missing or failed results are logged here with the
                // Delete action as well.
                LogVendorSyncException(ex, vendor, VendorSyncAction.Delete);
                throw;
            }
        }

        private static void LogVendorSyncException(Exception ex, Vendor vendor, VendorSyncAction action)
        {
            var processingException = FindProcessingException(ex);
            
            if (processingException != null)
            {
                // The full exception text is logged, not just the processing exception found in
                // the chain.
                ZenvatoLogFile.Instance.ErrorFormat(LogFile.LogCategory.ThreadPool,
                    "Vendor sync to AIDC failed. Action: {0}, VendorId: {1}, Reason: {2}, Exception: {3}", 
                    action, vendor.ID, processingException.FailingMessage, ex.ToString());
            }
            else
            {
                ZenvatoLogFile.Instance.ErrorFormat(LogFile.LogCategory.ThreadPool,
                    "Vendor sync to AIDC failed. Action: {0}, VendorId: {1}, Exception: {2}", 
                    action, vendor.ID, ex.ToString());
            }
        }

        private static Privolia.UI.Controls.ProcessingException FindProcessingException(Exception ex)
        {
            // Walks the InnerException chain from the outer exception inward; an
            // InvalidOperationException wrapping a ProcessingException returns the inner one.
            Exception current = ex;
            while (current != null)
            {
                if (current is Privolia.UI.Controls.ProcessingException processingException)
                {
                    return processingException;
                }
                current = current.InnerException;
            }
            return null;
        }
    }

    /// <summary>
    /// Result of a vendor sync operation for a single vendor.
    /// </summary>
    public class VendorSyncResult
    {
        /// <summary>
        /// Matched against AIDocVendorSync.VendorGuid when looking up and creating status records.
        /// </summary>
        public Guid VendorId { get; set; }
        /// <summary>
        /// Saved as a short in LastUploadStatus; DeleteVendor requires SUCCESS before deleting the
        /// local record.
        /// </summary>
        public AIDocVendorSyncUploadStatus Status { get; set; }
    }
}
