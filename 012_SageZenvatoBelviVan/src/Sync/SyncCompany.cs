/*
 * Reads the single business record of the connected account from the core "business" resource.
 * Both download methods request one raw page and deserialize the whole response as one object,
 * which they return as a one-item list of either key info or the full company. Per-entity
 * processing throws an exception, and list requests get no date filters.
 */
using System;
using System.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.Domain;
using Sage.Zenvato.Domain.Entities;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.BelviVan.BusinessLogic;
using Sage.Zenvato.BelviVan.DataTypes;
using Sage.Zenvato.BelviVan.DataMapping;
using Sage.Zenvato.BelviVan.UI;
using Sage.Zenvato.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Sage.Zenvato.BelviVan.Sync
{
    public class SyncCompany : SyncBase
    {
        public SyncCompany(BelviVanOAuth oauth)
        {
            OAuth = oauth;
        }

		protected override string ResourceName
		{
			get { return "business"; }
		}

		protected override bool IsCoreResource
		{
			get { return true; }
		}

        /// <summary>
        /// Always returns exactly one item, because the whole response is read as one object and
        /// not as an array of entries.
        /// </summary>
        public override List<BelviVanKeyInfo> DownloadAllList()
        {
            string responseText = DownloadPageRaw(false, 1);
            
            return new List<BelviVanKeyInfo> { JsonConvert.DeserializeObject<BelviVanKeyInfo>(responseText) };
        }

        public List<BelviVanCompany> DownloadCompanyList()
        {
            string responseText = DownloadPageRaw(false, 1);

            return new List<BelviVanCompany> { JsonConvert.DeserializeObject<BelviVanCompany>(responseText) };
        }

        protected override void ProcessDownloadedEntity(Guid entityID, string entityJson)
        {
            throw new NotImplementedException("SyncCompany.ProcessDownloadedEntity not allowed!");
        }

        protected override void AddListDateFilters(BelviVanRequest belviVanRequest)
        {
            // Do nothing, there are no date filters for this list
        }
    }
}
