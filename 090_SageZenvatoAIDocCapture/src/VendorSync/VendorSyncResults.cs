// VendorSyncHelper.ExtractVendorSyncResults: the per-vendor outcome of a business upsert at the extraction
// service (its "results": one entry per vendor with the vendor's unique id, the vendor GUID, and a status).
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using Sage.Extraction.Model;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.AIDocCapture.VendorSync
{
    public static partial class VendorSyncHelper
    {
        /// <summary>
        /// One result per vendor the service answered for: "failed" is Failed, any other status (created,
        /// updated) Success. Entries whose unique id is not a vendor GUID are skipped.
        /// </summary>
        public static List<VendorSyncResult> ExtractVendorSyncResults(BaseDataSyncResponse response)
        {
            var results = new List<VendorSyncResult>();
            JToken token = response?.Results == null ? null : JToken.FromObject(response.Results);
            JArray entries = token as JArray ?? (token as JObject)?["results"] as JArray;
            foreach (JObject entry in entries ?? new JArray())
            {
                if (Guid.TryParse((string)entry["unique_id"], out Guid vendorId))
                {
                    results.Add(new VendorSyncResult
                    {
                        VendorId = vendorId,
                        Status = string.Equals((string)entry["status"], "failed", StringComparison.OrdinalIgnoreCase)
                            ? AIDocVendorSyncUploadStatus.Failed
                            : AIDocVendorSyncUploadStatus.Success,
                    });
                }
            }

            return results;
        }
    }
}
