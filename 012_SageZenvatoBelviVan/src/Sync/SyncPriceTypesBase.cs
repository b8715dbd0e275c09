/*
 * Uploads the locally defined price levels to the remote price-type list. UploadAll matches them
 * by position: the first ten levels are paired with the downloaded entries, each pair is updated,
 * and any extra levels are created. The requests are tracked as asynchronous and the method
 * returns their combined result.
 */
using System;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using KeyInfo=Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<System.Guid>;

using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.Common;
using Sage.Zenvato.BelviVan.BusinessLogic;
using Sage.Zenvato.BelviVan.DataMapping;
using Sage.Zenvato.BelviVan.DataTypes;
using Sage.Zenvato.BelviVan.UI;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Sage.Zenvato.BelviVan.Sync
{
    public abstract class SyncPriceTypesBase : SyncBase
    {
        protected override bool ForceTrackAsyncUpload
        {
            get { return true; }
        }

        public override bool UploadAll()
        {
            // The status text key contains the concrete subclass name, for example
            // "BelviVan.DownloadSummary.Status.SyncProductPriceTypes.Upload".
            string resource = string.Format("{0}.{1}.{2}", "BelviVan.DownloadSummary.Status", this.GetType().Name, "Upload");

            DownloadSummaryModel.PostStatus(this, BelviVanDownloadStatusType.Informational, BelviVanDownloadErrorType.None, ResourceManager.Instance.GetString(resource), null);

            InvDefaults invDefaults = InvDefaults.Instance;
            invDefaults.Load();

            var existingItems = DownloadAllList();
            StartTrackingAsyncReqs();
            // At most ten levels are sent, even when more are defined locally.
            for (int i = 0; i < 10 && i < invDefaults.PriceLevel.Length; i++)
            {
                var priceType = new
                {
                    name = invDefaults.PriceLevel[i].Name,
                    active = invDefaults.PriceLevel[i].Enabled
                };

                var priceTypeJson = JObject.Parse(JsonConvert.SerializeObject(priceType, new JsonSerializerSettings() { ContractResolver = InventoryPriceTypeContractResolver.Instance }));

                // Entries are paired by index, so with 3 remote entries and 5 levels, indexes 0–2
                // update the existing GUIDs and indexes 3–4 create new entries.
                if (i < existingItems.Count)
                {
                    UpdateByGuid(existingItems[i].GUID, priceTypeJson.ToString(), "");
                }
                else
                {
                    UploadRawNewEntity(priceTypeJson.ToString(), "", null);
                }
            }

            return FinishTrackingAsyncReqs();
        }
    }
}
