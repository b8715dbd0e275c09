using System;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.Common.Collections;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;
using Sage.Zenvato.DataAccess;
using Sage.Zenvato.DataAccess.Collections;
using PropertyEnums = Sage.Zenvato.DataTypes.PropertyEnums;

namespace Sage.Zenvato.BusinessLogic.Collections
{
    /// <summary>The outside programs' access records of the company (PaymentModel reads them all).</summary>
    [BindableEntityList(typeof(APIApplicationAccess))]
    public class APIApplicationAccessList : ZenvatoEntityList
    {
        public APIApplicationAccessList() : this(new EntityDHOList(new APIApplicationAccessDHODataSource())) { }

        public APIApplicationAccessList(EntityDHOList dhos) : base(dhos) { }

        protected override Enum EnumFromPropertyName(string propertyName)
        {
            return (PropertyEnums.APIApplicationAccessProperty)Enum.Parse(typeof(PropertyEnums.APIApplicationAccessProperty), propertyName);
        }

        protected override Entity TransformDHO(EntityDHO dho)
        {
            return new APIApplicationAccess((APIApplicationAccessDHO)dho);
        }

        protected override void SignupForEntitySavedEvent()
        {
        }

        protected override void SignupForEntityDeletedEvent()
        {
        }

        protected override EntityDLO DLO
        {
            get { return APIApplicationAccessDLO.Instance; }
        }
    }
}
