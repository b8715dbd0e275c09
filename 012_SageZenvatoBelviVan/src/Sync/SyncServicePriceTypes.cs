/*
 * Binds the shared price-type sync to the "service_rate_types" resource, with "service_rate_type"
 * as the entity name, and stores the given OAuth token; all other behaviour comes from
 * SyncPriceTypesBase.
 */
using System;
using JProp = Newtonsoft.Json.Linq.JProperty;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.BelviVan.BusinessLogic;
using Sage.Zenvato.BelviVan.DataMapping;
using Sage.Zenvato.BelviVan.DataTypes;
using Sage.Zenvato.BelviVan.UI;
using Sage.Zenvato.Domain;
using Sage.Zenvato.Domain.Entities;
using Newtonsoft.Json;

namespace Sage.Zenvato.BelviVan.Sync
{
    public class SyncServicePriceTypes : SyncPriceTypesBase
    {
        public SyncServicePriceTypes(BelviVanOAuth oauth)
        {
            OAuth = oauth;
        }

        protected override string ResourceName
        {
            get { return "service_rate_types"; }
        }

        protected override string EntityName
        {
            get { return "service_rate_type"; }
        }

        protected override void ProcessDownloadedEntity(Guid belviVanGuid, string entityJson)
        {
            throw new NotImplementedException();
        }
    }
}
