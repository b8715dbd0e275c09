using System;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.Common.Collections;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;
using Sage.Zenvato.DataAccess;
using Sage.Zenvato.DataAccess.Collections;

namespace Sage.Zenvato.BusinessLogic.Collections
{
    /// <summary>A list of the business entity Employee (the company's EmployeeDHODataSource rows).</summary>
    [BindableEntityList(typeof(Employee))]
    public partial class EmployeeList : ZenvatoEntityList
    {
        public EmployeeList() : base(new EntityDHOList(new EmployeeDHODataSource())) { }

        protected override Enum EnumFromPropertyName(string propertyName)
        {
            return Employee.EnumFromPropertyName(propertyName);
        }

        protected override Entity TransformDHO(EntityDHO dho)
        {
            return new Employee(this, "Data", (EmployeeDHO)dho);
        }

        public new Employee this[int index]
        {
            get { return (Employee)base.ListInterface[index]; }
            set { base.ListInterface[index] = value; }
        }

        protected override void SignupForEntitySavedEvent()
        {
            if (ReloadKeysOnInsertedEvent || ReloadKeysOnUpdatedEvent)
            {
                if (!RegisteredForEntitySavedEvent)
                {
                    Employee.EmployeeSaved += EntitySavedHandler;
                    RegisteredForEntitySavedEvent = true;
                }
            }
            else if (RegisteredForEntitySavedEvent)
            {
                Employee.EmployeeSaved -= EntitySavedHandler;
                RegisteredForEntitySavedEvent = false;
            }
        }

        protected override void SignupForEntityDeletedEvent()
        {
            if (ReloadKeysOnDeletedEvent)
            {
                if (!RegisteredForEntityDeletedEvent)
                {
                    Employee.EmployeeDeleted += EntityDeletedHandler;
                    RegisteredForEntityDeletedEvent = true;
                }
            }
            else if (RegisteredForEntityDeletedEvent)
            {
                Employee.EmployeeDeleted -= EntityDeletedHandler;
                RegisteredForEntityDeletedEvent = false;
            }
        }

        public int Add(Employee entity)
        {
            return ListInterface.Add(entity);
        }

        protected override EntityDLO DLO
        {
            get { return EmployeeDLO.Instance; }
        }
    }
}
