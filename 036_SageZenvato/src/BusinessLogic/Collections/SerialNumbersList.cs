using System;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.Common.Collections;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;
using Sage.Zenvato.DataAccess;
using Sage.Zenvato.DataAccess.Collections;

namespace Sage.Zenvato.BusinessLogic.Collections
{
    /// <summary>A list of the product's registered serial numbers (<see cref="SerialNumbers"/>, read from the global database).</summary>
    [BindableEntityList(typeof(SerialNumbers))]
    public class SerialNumbersList : ZenvatoEntityList
    {
        public SerialNumbersList()
            : base(new EntityDHOList(new SerialNumbersDHODataSource()))
        {
        }

        protected override Enum EnumFromPropertyName(string propertyName)
        {
            return SerialNumbers.EnumFromPropertyName(propertyName);
        }

        protected override Entity TransformDHO(EntityDHO dho)
        {
            return new SerialNumbers(this, "Data", (SerialNumbersDHO)dho);
        }

        public new SerialNumbers this[int index]
        {
            get { return (SerialNumbers)ListInterface[index]; }
            set { ListInterface[index] = value; }
        }

        protected override void SignupForEntitySavedEvent()
        {
        }

        protected override void SignupForEntityDeletedEvent()
        {
        }

        protected override EntityDLO DLO
        {
            get { return SerialNumbersDLO.Instance; }
        }
    }
}
