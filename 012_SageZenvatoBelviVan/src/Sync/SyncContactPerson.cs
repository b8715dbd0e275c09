/*
 * Gives the generic sync machinery the "contact_persons" resource and the OAuth credentials it
 * calls with. Downloaded contact persons are never turned into local records here, because the
 * download hook always throws.
 */
using System;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.BelviVan.BusinessLogic;
using Sage.Zenvato.BelviVan.DataTypes;
using Sage.Zenvato.BelviVan.DataMapping;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.Zenvato.Common;
using Sage.Zenvato.BelviVan.UI;
using KeyInfo=Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<System.Guid>;

namespace Sage.Zenvato.BelviVan.Sync
{
    public class SyncContactPerson : SyncBase
    {
        public SyncContactPerson(BelviVanOAuth oauth)
        {
            OAuth = oauth;
        }

        protected override string ResourceName
        {
            get { return "contact_persons"; }
        }

        protected override void ProcessDownloadedEntity(Guid entityID, string entityJson)
        {
            // Reaching this hook means the base sync tried to import a contact person, which this
            // class refuses by throwing NotImplementedException instead of creating or changing
            // any local record.
            throw new NotImplementedException("SyncContactPerson.ProcessDownloadedEntity not allowed!");
        }
    }
}
