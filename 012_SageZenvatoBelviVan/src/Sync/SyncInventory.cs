/*
 * Matches inventory items between the local books and the remote service, shared by the product
 * and service subclasses. A download runs ProcessDownloadedEntity, which calls TryLoadExistingItem
 * to match the item by its remote GUID, then by the JSON's source_guid, then by a FindEntity
 * search. It then either uploads the local item under the remote key, or fills the item from the
 * JSON and saves it. Uploads locate items through TryLoadMappedEntityInfo or LoadEntityInfo and
 * check them with ValidateForUpload. PostException turns the missing-description error from that
 * check into its own status message.
 */
using System;
using System.Linq;
using System.Text;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using KeyInfo = Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<System.Guid>;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.BusinessLogic.Query;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.BelviVan.BusinessLogic;
using Sage.Zenvato.BelviVan.DataMapping;
using Sage.Zenvato.BelviVan.DataTypes;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;
using Sage.Zenvato.Common;
using Sage.Zenvato.UI;
using Sage.Zenvato.BelviVan.UI;

namespace Sage.Zenvato.BelviVan.Sync
{
    public abstract class SyncInventory : SyncBase
    {
        /// <summary>
        /// Chooses the class of newly created items and the contract resolver used to read
        /// downloaded JSON.
        /// </summary>
        public abstract bool IsService { get;}

        protected override string EntityDisplayName
        {
            get { return ResourceManager.Instance.GetString("BelviVan.DownloadSummary.Status.InventoryDisplayName"); }
        }

        /// <summary>
        /// Matches when the item's ID equals any of four strings: the raw item_code, the raw
        /// description, and each with every non-letter, non-digit character removed. Example:
        /// item_code "AB-12 X" also matches the ID "AB12X". The description is read even when
        /// item_code is absent, but the result is null in that case.
        /// </summary>
        protected override FilterExpression BuildSearchFilter<ENTITY_TYPE>(object filterData)
        {
            JObject item = filterData as JObject;

            FilterExpression filter = null;

            var id = item.SelectToken("item_code");
            //we strip all nonstandard characters from the description fields before querying for the search
            string name = item.SelectToken("description").ToString();
            if (id != null)
            {
                String idString = id.ToString();

                String idFilter = new String(idString.Where(c => Char.IsLetterOrDigit(c)).ToArray());
                String nameFilter = new String(name.Where(c => Char.IsLetterOrDigit(c)).ToArray());

                filter =
                    FilterExpression.OrElse(
                        FilterExpression.OrElse(
                            FilterExpression.Equal(FilterExpression.Property("ID"), FilterExpression.Constant(idString)),
                            FilterExpression.Equal(FilterExpression.Property("ID"), FilterExpression.Constant(name))),
                        //some entities stripped out nonstandard characters on save so we need to apply those here
                        FilterExpression.OrElse(
                            FilterExpression.Equal(FilterExpression.Property("ID"), FilterExpression.Constant(idFilter)),
                            FilterExpression.Equal(FilterExpression.Property("ID"), FilterExpression.Constant(nameFilter)))
                        );

            }

            return filter;
        }

        /// <summary>
        /// The parsed JSON is passed down so matching does not download the entity again.
        /// </summary>
        protected override void ProcessDownloadedEntity(Guid belviVanGuid, string entityJson)
        {
            JObject obj = JObject.Parse(entityJson);
            InventoryItem inventoryItem = null;
            bool reKeyed = false;
            if (!TryLoadExistingItem(belviVanGuid, obj, out inventoryItem, out reKeyed))
            {
                inventoryItem = new InventoryItem();

                // Only unmatched items reach here, so the item gets a generated ID, forced custom
                // validation, a class taken from IsService and a GUID taken from the JSON "id".
                inventoryItem.ForceIdGeneration = true;
                inventoryItem.ForceCustomValidation = true;
                if( IsService )
                    inventoryItem.ClassAndDefaults = InventoryItemType.Service;
                else
                    inventoryItem.ClassAndDefaults = InventoryItemType.StockItem;

                inventoryItem.Guid = Guid.Parse(obj.SelectToken("id").ToString());
            }

            // in the event that we have a new match and a key match, we want to update the item vs. creating a new item
            if (reKeyed && !inventoryItem.IsAdded)
            {
                // An existing local item found only by search is not overwritten with remote data.
                // Instead it is uploaded with a key that carries the downloaded GUID, which links
                // the two records.
                UploadEntity(inventoryItem, inventoryItem.Guid.ToString(), inventoryItem.ID,
                    new BelviVanKeyInfo() { GUID = belviVanGuid }, false);
            }
            else
            {
                // A matched item is overwritten only when AllowRecordUpdate accepts the JSON; a
                // new item is always filled and saved.
                if (inventoryItem.IsAdded || AllowRecordUpdate(obj))
                {
                    // This is set again because loaded items did not go through the creation
                    // branch above.
                    inventoryItem.ForceCustomValidation = true;
                    if (IsService)
                        JsonConvert.PopulateObject(entityJson, inventoryItem, new JsonSerializerSettings() { ContractResolver = ServiceContractResolver.DownloadInstance });
                    else
                        JsonConvert.PopulateObject(entityJson, inventoryItem, new JsonSerializerSettings() { ContractResolver = ProductContractResolver.DownloadInstance });

                    // The item is saved only after PopulateObject has copied the fields allowed by
                    // the chosen resolver.
                    inventoryItem.Save();
                }
            }
        }

        /// <summary>
        /// The source GUID is tried first when present, then the key's GUID. The ref outputs change
        /// only on a successful load, so callers keep their values when this returns false.
        /// </summary>
        protected override bool TryLoadMappedEntityInfo(BelviVanKeyInfo keyInfo, out Object inventoryItem, ref String inventoryItemUploadID, ref String inventoryItemID, ref DateTime inventoryItemUpdated)
        {
            InventoryItem item = new InventoryItem();

            inventoryItem = null;

            if ((keyInfo.SourceGuid != null && item.TryLoad(new KeyInfo(keyInfo.SourceGuid.Value))) || item.TryLoad(new KeyInfo(keyInfo.GUID)))
            {
                inventoryItem = item;
                inventoryItemUploadID = item.Guid.ToString();
                inventoryItemID = item.ID;
                inventoryItemUpdated = item.LastSavedAt;
            }
            return inventoryItem != null;
        }


        protected override Object LoadEntityInfo(Guid entityGuid, out String entityID, out DateTime entityUpdated)
        {
            // FindItem throws InventoryNotFoundError instead of returning null, so the fields
            // below are read only from a found item.
            InventoryItem inventoryItem = FindItem(entityGuid);
            entityID = inventoryItem.ID;
            entityUpdated = inventoryItem.LastSavedAt;
            return inventoryItem;
        }

        protected override MostRecentQueryManager.QueryTypes MostRecentQueryType
        {
            get { return MostRecentQueryManager.QueryTypes.InventoryItem; }
        }

        protected override int NumberOfMostRecentEntities
        {
            get { return BelviVanConfigFile.Instance.NumRecentUploadItems; }
        }

        protected override String UnknownEntityResource
        {
            get { return "BelviVan.SyncInventory.Error.UnknownInventoryItem"; }
        }

        protected override void PostException(Exception ex, string displayName, string activity)
        {
            BelviVanException soeException = ex as BelviVanException;
            // Only the missing-description error, raised by ValidateForUpload, gets a special
            // message. Its resource key is built from the error name, and the text is formatted
            // with activity as {0} and displayName as {1}. Every other exception goes to the
            // generic status post.
            if (soeException != null && soeException.Status.ErrorType == BelviVanDownloadErrorType.MissingInventoryItemDescriptionError)
            {
                string resource = string.Format("BelviVan.DownloadSummary.Status.{0}", soeException.Status.ErrorType.ToString());

                var message = string.Format(ResourceManager.Instance.GetString(resource), activity, displayName);

                DownloadSummaryModel.PostStatus(this, soeException.Status.StatusType, soeException.Status.ErrorType, message, null);
            }
            else
            {
                DownloadSummaryModel.PostStatus(this, ex, displayName);
            }
        }

        protected override bool UsesSourceGuid
        {
            get { return true; }
        }

        /// <summary>
        /// Matching runs in three steps, and reKeyed is true only when the third, a search, finds
        /// the item. Example: no local item has the remote GUID or the source_guid, but FindEntity
        /// finds one by its fields, so the result is true and reKeyed is true.
        /// </summary>
        protected bool TryLoadExistingItem(Guid belviVanGuid, JObject obj, out InventoryItem matchingItem, out bool reKeyed)
        {
            matchingItem = null;
            reKeyed = false;

            InventoryItem existingItem = new InventoryItem();
            if (existingItem.TryLoad(new KeyInfo(belviVanGuid)))
            {
                matchingItem = existingItem;
            }
            else
            {
                // Callers such as FindItem pass null, so the JSON is downloaded only when the
                // direct GUID load fails.
                if (obj == null)
                {
                    obj = JObject.Parse(DownloadRawByKey(belviVanGuid));
                }

                Guid sourceGuid;

                var sourceGuidString = obj["source_guid"];
                // A missing or unparsable source_guid falls through to the search rather than
                // failing.
                if (sourceGuidString != null && Guid.TryParse(sourceGuidString.ToString(), out sourceGuid) && existingItem.TryLoad(new KeyInfo(sourceGuid)))
                {
                    matchingItem = existingItem;
                }
                else if (FindEntity<InventoryItem>(obj, out existingItem))
                {
                    matchingItem = existingItem;
                    reKeyed = true;
                }
            }

            // Success depends on whether any of the three steps set matchingItem.
            return matchingItem != null;
        }


        protected InventoryItem FindItem(Guid guid)
        {
            InventoryItem matchingItem = null;

            bool reKeyed;
            // The duplicate-item search flag is ignored here; only whether a match exists matters.
            if (!TryLoadExistingItem(guid, null, out matchingItem, out reKeyed))
            {
                throw new BelviVanException(new BelviVanDownloadStatus(BelviVanDownloadErrorType.InventoryNotFoundError), null);
            }

            return matchingItem;
        }

        /// <summary>
        /// An empty or null description fails here, before any JSON is built, and PostException
        /// then reports it with its own message.
        /// </summary>
        protected virtual void ValidateForUpload(InventoryItem item)
        {
            if (String.IsNullOrEmpty(item.Description))
                throw new BelviVanException(new BelviVanDownloadStatus(BelviVanDownloadErrorType.MissingInventoryItemDescriptionError), null);

        }
    }
}
