using System;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.Zenvato.DataAccess;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.BusinessLogic
{
    /// <summary>
    /// A payroll tax table the user writes (the TaxTable record of the company): the formula a payroll
    /// field computes by, the government it is for, the filing status and residence it applies to.
    /// </summary>
    public partial class UserTaxTable : MaintenanceBusinessObject
    {
        public UserTaxTable()
        {
        }

        protected UserTaxTableDHO MyDHO
        {
            get { return (UserTaxTableDHO)DHO; }
        }

        protected override EntityDLO DLO
        {
            get { return UserTaxTableDLO.Instance; }
        }

        protected override EntityDHO CreateDHO()
        {
            return new UserTaxTableDHO();
        }

        /// <summary>The state and locality the table is for (the record's own data).</summary>
        public ResidenceCodeData Residence
        {
            get { return MyDHO.Residence; }
        }

        public string Name
        {
            get { return MyDHO.Name; }
            set
            {
                if (!Equals(Name, value))
                {
                    PrePropertySet("Name", Name, value);
                    try { MyDHO.Name = value; }
                    finally { PostPropertySet("Name", value); }
                }
            }
        }

        public short GovernmentType
        {
            get { return MyDHO.GovernmentType; }
            set
            {
                if (!Equals(GovernmentType, value))
                {
                    PrePropertySet("GovernmentType", GovernmentType, value);
                    try { MyDHO.GovernmentType = value; }
                    finally { PostPropertySet("GovernmentType", value); }
                }
            }
        }

        public short FilingStatus
        {
            get { return MyDHO.FilingStatus; }
            set
            {
                if (!Equals(FilingStatus, value))
                {
                    PrePropertySet("FilingStatus", FilingStatus, value);
                    try { MyDHO.FilingStatus = value; }
                    finally { PostPropertySet("FilingStatus", value); }
                }
            }
        }

        public TaxType TaxType
        {
            get { return MyDHO.TaxType; }
            set
            {
                if (!Equals(TaxType, value))
                {
                    PrePropertySet("TaxType", TaxType, value);
                    try { MyDHO.TaxType = value; }
                    finally { PostPropertySet("TaxType", value); }
                }
            }
        }

        public bool TaxReport
        {
            get { return MyDHO.TaxReport; }
            set
            {
                if (!Equals(TaxReport, value))
                {
                    PrePropertySet("TaxReport", TaxReport, value);
                    try { MyDHO.TaxReport = value; }
                    finally { PostPropertySet("TaxReport", value); }
                }
            }
        }

        public string Formula
        {
            get { return MyDHO.Formula; }
            set
            {
                if (!Equals(Formula, value))
                {
                    PrePropertySet("Formula", Formula, value);
                    try { MyDHO.Formula = value; }
                    finally { PostPropertySet("Formula", value); }
                }
            }
        }
    }
}
