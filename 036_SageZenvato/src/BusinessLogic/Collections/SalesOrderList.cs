using System;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.Common.Collections;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;
using Sage.Zenvato.DataAccess;

namespace Sage.Zenvato.BusinessLogic.Collections
{
    /// <summary>A list of <see cref="SalesOrder"/> entities (all of the company's), to which new ones are added and saved.</summary>
    [BindableEntityList(typeof(SalesOrder))]
    public class SalesOrderList : ZenvatoEntityList
    {
        public SalesOrderList()
            : base(new EntityDHOList(new Sage.Zenvato.DataAccess.Collections.SalesOrderDHODataSource()))
        {
        }

        protected override Enum EnumFromPropertyName(string propertyName)
        {
            return SalesOrder.EnumFromPropertyName(propertyName);
        }

        protected override Entity TransformDHO(EntityDHO dho)
        {
            return new SalesOrder(this, "Data", (SalesOrderDHO)dho);
        }

        public int Add(SalesOrder entity)
        {
            return ListInterface.Add(entity);
        }

        public new SalesOrder this[int index]
        {
            get { return (SalesOrder)ListInterface[index]; }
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
            get { return SalesOrderDLO.Instance; }
        }
    }
}
