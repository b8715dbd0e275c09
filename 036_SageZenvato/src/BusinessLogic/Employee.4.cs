using System;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.BusinessLogic.Collections;
using Sage.Zenvato.DataAccess;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.BusinessLogic
{
    // The part of Employee that the other three files use and do not hold: its constructors, its
    // data holder and table class, its keys, and the wrappers of the employee record's fields and
    // child lists that Employee.2.cs does not cover.
    public partial class Employee
    {
        private static bool s_registeredForLegacyEvents = false;

        public Employee()
        {
        }

        public Employee(KeyInfoBase key)
            : base(key)
        {
        }

        public Employee(ITracksChanges parent, string parentPropertyName)
            : base(parent, parentPropertyName)
        {
        }

        public Employee(EmployeeDHO dho)
        {
            SetDHO(dho);
        }

        public Employee(ITracksChanges parent, string parentPropertyName, EmployeeDHO dho)
            : base(parent, parentPropertyName)
        {
            SetDHO(dho);
        }

        protected EmployeeDHO MyDHO
        {
            get { return (EmployeeDHO)DHO; }
        }

        protected override EntityDLO DLO
        {
            get { return EmployeeDLO.Instance; }
        }

        public KeyInfo<Guid> Key
        {
            get { return (KeyInfo<Guid>)MyDHO.Key; }
        }

        public int RecordNumber
        {
            get { return MyDHO.RecordNumber; }
        }
    }
}
