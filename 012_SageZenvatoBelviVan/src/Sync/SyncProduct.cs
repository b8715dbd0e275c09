/*
 * Syncs stock, non-stock and assembly inventory items as remote "products", building on the shared
 * inventory matching. The upload JSON adds a sales_prices array with one entry for each enabled
 * price level, linked by position to the remote price types. A static Find reuses one cached
 * instance so that callers outside a sync run can look up items.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

using KeyInfo=Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<System.Guid>;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.Common;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.BelviVan.BusinessLogic;
using Sage.Zenvato.BelviVan.DataMapping;
using Sage.Zenvato.BelviVan.DataTypes;
using Sage.Zenvato.BelviVan.UI;

namespace Sage.Zenvato.BelviVan.Sync
{
    public class SyncProduct : SyncInventory
    {
        /// <summary>
        /// Holds the single instance shared by Find. It is created on first use and then reused
        /// with the latest credentials.
        /// </summary>
        private static SyncProduct s_instance;

        public SyncProduct(BelviVanOAuth oauth)
        {
            OAuth = oauth;
        }

        protected override string ResourceName
        {
            get { return "products"; }
        }


        public override bool IsService
        {
            get { return false; }
        }

        protected override string EntityName
        {
            get { return "product"; }
        }

        protected override String PrepareForUpload(Object entity)
        {
            InventoryItem inventoryItem = entity as InventoryItem;
            ValidateForUpload(inventoryItem);
            return CreateJsonForUpload(inventoryItem);

        }

        protected override IEnumerable<DataRow> MostRecentFilter(IEnumerable<DataRow> mostRecentData)
        {
            // Only rows whose Class column is StockItem, NonStockItem or Assembly count as
            // products, so services and other classes are left out of the recent-items list.
            return mostRecentData.Where(dr => dr.Field<uint>((int)Zenvato.Domain.Maintenance.InventoryItem.Columns.Class) == (uint)InventoryItemType.StockItem ||
                        dr.Field<uint>((int)Zenvato.Domain.Maintenance.InventoryItem.Columns.Class) == (uint)InventoryItemType.NonStockItem ||
                        dr.Field<uint>((int)Zenvato.Domain.Maintenance.InventoryItem.Columns.Class) == (uint)InventoryItemType.Assembly);
        }

        public static InventoryItem Find(BelviVanOAuth oauth, Guid guid)
        {
            return GetInstance(oauth).FindItem(guid);
        }

        protected static SyncProduct GetInstance(BelviVanOAuth oauth)
        {
            if (s_instance == null)
            {
                s_instance = new SyncProduct(oauth);
            }
            else
            {
                // Overwriting OAuth means the cached instance always calls with the credentials
                // given most recently.
                s_instance.OAuth = oauth;
            }

            return s_instance;
        }

        private string CreateJsonForUpload(InventoryItem inventoryItem)
        {
            JObject product = JObject.Parse(JsonConvert.SerializeObject(inventoryItem, new JsonSerializerSettings() { ContractResolver = ProductContractResolver.UploadInstance }));

            // An empty sales_prices array is appended as the last JSON property and filled below.
            product.Last.AddAfterSelf(new JProperty("sales_prices", new object[] { }));

            var salesPrices = (JArray)product["sales_prices"];

            var priceTypesSync = new SyncProductPriceTypes(OAuth);
            var priceTypes = priceTypesSync.DownloadAllList();

            // Price levels are paired by index with the remote price types, which follows the
            // order SyncPriceTypesBase uploads them in. The loop stops at ten entries or when
            // either list runs out, and disabled levels are skipped.
            for (int i = 0; i < inventoryItem.PriceLevels.Length && i < 10 && i < priceTypes.Count; i++)
            {
                if (inventoryItem.PriceLevels[i].Enabled)
                {
                    var price = new JObject();
                    // The price type id is sent as the GUID with its dashes removed, 32 hex
                    // digits.
                    price.Add(new JProperty("product_sales_price_type_id", priceTypes[i].GUID.ToString().Replace("-", "")));
                    price.Add(new JProperty("price", inventoryItem.PriceLevels[i].UnitPrice));
                    price.Add(new JProperty("price_includes_tax", false));

                    salesPrices.Add(price);
                }
            }

            return product.ToString();
        }
    }
}
