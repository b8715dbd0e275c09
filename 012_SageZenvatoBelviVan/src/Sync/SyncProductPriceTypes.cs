/*
 * Points the shared price-type sync at the product sales price type resource and its singular
 * entity name; any download passed to ProcessDownloadedEntity throws NotImplementedException.
 */
using Newtonsoft.Json.Linq;
using Sage.Zenvato.BusinessLogic.Collections;
using Sage.Zenvato.Common;
using Sage.Zenvato.BelviVan.BusinessLogic;

namespace Sage.Zenvato.BelviVan.Sync
{
  public class SyncProductPriceTypes : SyncPriceTypesBase
  {
    public SyncProductPriceTypes(BelviVanOAuth oauth)
    {
      OAuth = oauth;
    }

    protected override string ResourceName { get { return @"product_sales_price_types"; } }
    protected override string EntityName { get { return @"product_sales_price_type"; } }

    protected override void ProcessDownloadedEntity(System.Guid belviVanGuid, string entityJson)
    {
      throw new System.NotImplementedException();
    }
  }
}
