/*
 * Specializes the inventory sync for service items by targeting the services resource, filtering
 * recent-change rows, and building upload JSON with a sales_rates array. PrepareForUpload
 * validates the item, then CreateJsonForUpload downloads the service price types on each call and
 * pairs them with the item's price levels by position. One shared instance backs the static Find.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.BelviVan.BusinessLogic;
using Sage.Zenvato.BelviVan.DataMapping;
using Sage.Zenvato.BelviVan.DataTypes;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.BelviVan.Sync
{
  public class SyncService : SyncInventory
  {
    #region SyncBase Virtuals

    static private SyncService s_instance = null;

    public SyncService(BelviVanOAuth oauth)
    {
      OAuth = oauth;
    }

    protected override string ResourceName { get { return "services"; } }
    public override bool IsService { get { return true; } }

    protected override string EntityName { get { return "service"; } }

    protected override string PrepareForUpload(object entity)
    {
      var item = entity as InventoryItem;
      ValidateForUpload(item);

      return CreateJsonForUpload(item);
    }

    protected override IEnumerable<DataRow> MostRecentFilter(IEnumerable<DataRow> mostRecentData)
    {
      // Keeps only rows whose third column is not 1, 3 or 9; Field<uint> requires that column to
      // hold an unsigned int.
      return mostRecentData.Where(dr => dr.Field<uint>(2) != 1 && dr.Field<uint>(2) != 3 && dr.Field<uint>(2) != 9);
    }

    public new static InventoryItem Find(BelviVanOAuth oauth, Guid guid)
    {
      return GetInstance(oauth).FindItem(guid);
    }

    #endregion

    static protected SyncService GetInstance(BelviVanOAuth oauth)
    {
      // Created on first use; later calls replace OAuth, so the shared instance uses the
      // credentials passed last.
      if (s_instance == null)
        s_instance = new SyncService(oauth);
      else
        s_instance.OAuth = oauth;

      return s_instance;
    }

    string CreateJsonForUpload(InventoryItem serviceItem)
    {
      // Create the json for the service and include any service_rates-Zenvato price-levels
      JObject jsonObj = JObject.Parse(JsonConvert.SerializeObject(serviceItem, new JsonSerializerSettings
      {
        ContractResolver = ServiceContractResolver.UploadInstance
      }));

      // Add the array of rates...its empty for now
      jsonObj.Last.AddAfterSelf(new JProperty(@"sales_rates"));

      // ...fill it in with any price-levels that are defined with a sales rate
      var jArr = (JArray)jsonObj[@"sales_rates"];

      // Remote the SalesRate from the JSON then it will be replaced with what we actually want
      var serviceTypes = new SyncServicePriceTypes(OAuth).DownloadAllList();
      // Price level i pairs with service type i; the loop stops at the shortest of price levels,
      // ten, or downloaded types, so 4 levels and 3 types give 3 rates.
      for (int i = 0; i < serviceItem.PriceLevels.Length && i < 10 && i < serviceTypes.Count; i++)
      {
        if (serviceItem.PriceLevels[i].Enabled)
        {
          // The type GUID goes out without hyphens, and every rate is marked as excluding tax.
          var salesRate = new JObject
          {
            new JProperty(@"service_rate_type_id", serviceTypes[i].GUID.ToString().Replace(@"-", string.Empty)),
            new JProperty(@"rate", serviceItem.PriceLevels[i].UnitPrice),
            new JProperty(@"rate_includes_tax", false)
          };
          jArr.Add(salesRate);
        }
      }

      return jsonObj.ToString();
    }

  }
}
