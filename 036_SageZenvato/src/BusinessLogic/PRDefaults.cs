using System;
using System.Collections.Generic;
using System.Data;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.BusinessLogic.Collections;
using Sage.Zenvato.DataAccess;

namespace Sage.Zenvato.BusinessLogic
{
    /// <summary>
    /// The company's payroll defaults (the General_PR record): among them the default payroll
    /// fields every employee starts from.
    /// </summary>
    public partial class PRDefaults : ZenvatoBusinessObject, IKeyedData<KeyInfo<Guid>>
    {
        /// <summary>Payroll fields of the employee part (numbered 1 on).</summary>
        public const int NumberOfEmployeeFields = PRDefaultsDHO.NUMBER_OF_EMPLOYEE_PR_FIELDS;

        /// <summary>Payroll fields of the company part (numbered after the employee fields).</summary>
        public const int NumberOfCompanyFields = PRDefaultsDHO.NUMBER_OF_COMPANY_PR_FIELDS;

        private static PRDefaults s_instance;
        private DefaultPayrollFieldList m_fields;

        public PRDefaults()
        {
        }

        /// <summary>The open company's payroll defaults, read on first use.</summary>
        public static PRDefaults Instance
        {
            get
            {
                if (s_instance == null)
                {
                    PRDefaults defaults = new PRDefaults();
                    defaults.Load(new KeyInfo<Guid>(ReadGuid()));
                    s_instance = defaults;
                    CompanyContext.Instance.CompanyClosed += delegate { s_instance = null; };
                }
                return s_instance;
            }
        }

        private static Guid ReadGuid()
        {
            using (DbOperationContext operation = PRDefaultsDLO.Instance.GetDbOperationContext(true))
            {
                IDbCommand command = operation.CreateCommand();
                command.CommandText = "SELECT \"GUID\" FROM \"General_PR\"";
                using (IDataReader reader = command.ExecuteReader())
                {
                    if (!reader.Read())
                    {
                        throw new InvalidOperationException("The company has no payroll defaults.");
                    }
                    object value = reader.GetValue(0);
                    return value is Guid ? (Guid)value : new Guid((byte[])value);
                }
            }
        }

        protected PRDefaultsDHO MyDHO
        {
            get { return (PRDefaultsDHO)DHO; }
        }

        protected override EntityDLO DLO
        {
            get { return PRDefaultsDLO.Instance; }
        }

        protected override EntityDHO CreateDHO()
        {
            return PRDefaultsDLO.Instance.CreateDHO();
        }

        public KeyInfo<Guid> Key
        {
            get { return (KeyInfo<Guid>)MyDHO.Key; }
        }

        /// <summary>The default payroll fields, by field number.</summary>
        public DefaultPayrollFieldList Fields
        {
            get
            {
                if (m_fields == null)
                {
                    m_fields = new DefaultPayrollFieldList(MyDHO.Fields);
                    m_fields.SetParentInfo(this, "Fields");
                    if (!MyDHO.Fields.HasAnyDataBeenLoaded)
                    {
                        m_fields.LoadAll();
                    }
                }
                return m_fields;
            }
        }

        /// <summary>The custom fields of the employee records (label and whether in use).</summary>
        public CustomFieldData[] CustomFields
        {
            get { return MyDHO.CustomFields; }
            set
            {
                if (!Equals(CustomFields, value))
                {
                    PrePropertySet("CustomFields", CustomFields, value);
                    try { MyDHO.CustomFields = value; }
                    finally { PostPropertySet("CustomFields", value); }
                }
            }
        }

        public override List<KeyInfoBase> GetKeys()
        {
            return new List<KeyInfoBase> { new KeyInfo<Guid>(MyDHO.Guid) };
        }
    }
}
