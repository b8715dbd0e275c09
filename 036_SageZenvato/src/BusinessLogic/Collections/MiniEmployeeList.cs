using System;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.Common.Collections;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;
using Sage.Zenvato.DataAccess;
using Sage.Zenvato.DataAccess.Collections;

namespace Sage.Zenvato.BusinessLogic.Collections
{
    /// <summary>A list of the business entity MiniEmployee (the short records the ID lookups show).</summary>
    [BindableEntityList(typeof(MiniEmployee))]
    public class MiniEmployeeList : ZenvatoEntityList
    {
        public MiniEmployeeList() : this(new EntityDHOList(new MiniEmployeeDHODataSource())) { }

        public MiniEmployeeList(EntityDHOList dhos) : base(dhos) { }

        public MiniEmployeeList(bool wantsPages, bool async)
            : this(new MiniEmployeeDHODataSource(async), wantsPages) { }

        public MiniEmployeeList(MiniEmployeeDHODataSource dataSource, bool wantsPages)
            : base(new EntityDHOList(dataSource), wantsPages) { }

        protected override Enum EnumFromPropertyName(string propertyName)
        {
            return MiniEmployee.EnumFromPropertyName(propertyName);
        }

        protected override Entity TransformDHO(EntityDHO dho)
        {
            return new MiniEmployee(this, "Data", (MiniEmployeeDHO)dho);
        }

        public new MiniEmployee this[int index]
        {
            get { return (MiniEmployee)base.ListInterface[index]; }
            set { base.ListInterface[index] = value; }
        }

        protected override void SignupForEntitySavedEvent()
        {
        }

        protected override void SignupForEntityDeletedEvent()
        {
        }

        protected override EntityDLO DLO
        {
            get { return MiniEmployeeDLO.Instance; }
        }
    }
}
