using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Text.RegularExpressions;

using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.BusinessLogic.Legacy;
using Sage.Zenvato.Common;
using Sage.Zenvato.DataAccess;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.BusinessLogic
{
    /// <summary>
    /// The company's job settings (labor burden and retainage accounts and percents, job custom field
    /// labels): the one row of JobDefaultsDHO/DLO.
    /// </summary>
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.DLOClass, typeof(JobDefaultsDLO))]
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.KeyClass, typeof(KeyInfo<Guid>))]
    public partial class JobDefaults : ZenvatoBusinessObject, IKeyedData<KeyInfo<Guid>>
    {
        private static JobDefaults s_instance;

        static JobDefaults()
        {
            CompanyContext.Instance.CompanyClosed += new CompanyClosedEventHandler(OnCompanyClosed);
        }

        public JobDefaults()
        {
            MergeRule = TableMergeRule.Normal;
        }

        public JobDefaults(KeyInfoBase key)
            : base(key)
        {
            MergeRule = TableMergeRule.Normal;
        }

        public JobDefaults(ITracksChanges parent, string parentPropertyName)
            : base(parent, parentPropertyName)
        {
            MergeRule = TableMergeRule.Normal;
        }

        public JobDefaults(JobDefaultsDHO dho)
        {
            SetDHO(dho);
            MergeRule = TableMergeRule.Normal;
        }

        public JobDefaults(ITracksChanges parent, string parentPropertyName, JobDefaultsDHO dho)
            : base(parent, parentPropertyName)
        {
            SetDHO(dho);
            MergeRule = TableMergeRule.Normal;
        }

        protected JobDefaultsDHO MyDHO
        {
            [DebuggerStepThrough]
            get { return DHO as JobDefaultsDHO; }
        }

        public KeyInfo<Guid> Key
        {
            [DebuggerStepThrough]
            get { return (KeyInfo<Guid>)MyDHO.Key; }
        }

        protected override EntityDLO DLO
        {
            get { return JobDefaultsDLO.Instance; }
        }

        protected override EntityDHO CreateDHO()
        {
            return new JobDefaultsDHO();
        }

        public ushort AccountingModule
        {
            [DebuggerStepThrough]
            get { return MyDHO.AccountingModule; }
            set
            {
                if (AccountingModule != value)
                {
                    PrePropertySet("AccountingModule", AccountingModule, value);
                    try
                    {
                        MyDHO.AccountingModule = value;
                    }
                    finally
                    {
                        PostPropertySet("AccountingModule", value);
                    }
                }
            }
        }

        public int AppLaborBurdenAccnt
        {
            [DebuggerStepThrough]
            get { return MyDHO.AppLaborBurdenAccnt; }
            set
            {
                if (AppLaborBurdenAccnt != value)
                {
                    PrePropertySet("AppLaborBurdenAccnt", AppLaborBurdenAccnt, value);
                    try
                    {
                        MyDHO.AppLaborBurdenAccnt = value;
                    }
                    finally
                    {
                        PostPropertySet("AppLaborBurdenAccnt", value);
                    }
                }
            }
        }

        public Guid Guid
        {
            [DebuggerStepThrough]
            get { return MyDHO.Guid; }
            set
            {
                if (Guid != value)
                {
                    PrePropertySet("Guid", Guid, value);
                    try
                    {
                        MyDHO.Guid = value;
                    }
                    finally
                    {
                        PostPropertySet("Guid", value);
                    }
                }
            }
        }

        public int LaborBurdenAccnt
        {
            [DebuggerStepThrough]
            get { return MyDHO.LaborBurdenAccnt; }
            set
            {
                if (LaborBurdenAccnt != value)
                {
                    PrePropertySet("LaborBurdenAccnt", LaborBurdenAccnt, value);
                    try
                    {
                        MyDHO.LaborBurdenAccnt = value;
                    }
                    finally
                    {
                        PostPropertySet("LaborBurdenAccnt", value);
                    }
                }
            }
        }

        public decimal LaborBurdenPercent
        {
            [DebuggerStepThrough]
            get { return MyDHO.LaborBurdenPercent; }
            set
            {
                if (LaborBurdenPercent != value)
                {
                    PrePropertySet("LaborBurdenPercent", LaborBurdenPercent, value);
                    try
                    {
                        MyDHO.LaborBurdenPercent = value;
                    }
                    finally
                    {
                        PostPropertySet("LaborBurdenPercent", value);
                    }
                }
            }
        }

        public int PayRetainageAccnt
        {
            [DebuggerStepThrough]
            get { return MyDHO.PayRetainageAccnt; }
            set
            {
                if (PayRetainageAccnt != value)
                {
                    PrePropertySet("PayRetainageAccnt", PayRetainageAccnt, value);
                    try
                    {
                        MyDHO.PayRetainageAccnt = value;
                    }
                    finally
                    {
                        PostPropertySet("PayRetainageAccnt", value);
                    }
                }
            }
        }

        public uint ProgBillingMethod
        {
            [DebuggerStepThrough]
            get { return MyDHO.ProgBillingMethod; }
            set
            {
                if (ProgBillingMethod != value)
                {
                    PrePropertySet("ProgBillingMethod", ProgBillingMethod, value);
                    try
                    {
                        MyDHO.ProgBillingMethod = value;
                    }
                    finally
                    {
                        PostPropertySet("ProgBillingMethod", value);
                    }
                }
            }
        }

        public int RecRetainageAccnt
        {
            [DebuggerStepThrough]
            get { return MyDHO.RecRetainageAccnt; }
            set
            {
                if (RecRetainageAccnt != value)
                {
                    PrePropertySet("RecRetainageAccnt", RecRetainageAccnt, value);
                    try
                    {
                        MyDHO.RecRetainageAccnt = value;
                    }
                    finally
                    {
                        PostPropertySet("RecRetainageAccnt", value);
                    }
                }
            }
        }

        public decimal RetainagePercent
        {
            [DebuggerStepThrough]
            get { return MyDHO.RetainagePercent; }
            set
            {
                if (RetainagePercent != value)
                {
                    PrePropertySet("RetainagePercent", RetainagePercent, value);
                    try
                    {
                        MyDHO.RetainagePercent = value;
                    }
                    finally
                    {
                        PostPropertySet("RetainagePercent", value);
                    }
                }
            }
        }

        public bool ShowAPJobWarningForTrx
        {
            [DebuggerStepThrough]
            get { return MyDHO.ShowAPJobWarningForTrx; }
            set
            {
                if (ShowAPJobWarningForTrx != value)
                {
                    PrePropertySet("ShowAPJobWarningForTrx", ShowAPJobWarningForTrx, value);
                    try
                    {
                        MyDHO.ShowAPJobWarningForTrx = value;
                    }
                    finally
                    {
                        PostPropertySet("ShowAPJobWarningForTrx", value);
                    }
                }
            }
        }

        public bool ShowARJobWarningForTrx
        {
            [DebuggerStepThrough]
            get { return MyDHO.ShowARJobWarningForTrx; }
            set
            {
                if (ShowARJobWarningForTrx != value)
                {
                    PrePropertySet("ShowARJobWarningForTrx", ShowARJobWarningForTrx, value);
                    try
                    {
                        MyDHO.ShowARJobWarningForTrx = value;
                    }
                    finally
                    {
                        PostPropertySet("ShowARJobWarningForTrx", value);
                    }
                }
            }
        }

        /// <summary>
        /// The labels of the job custom fields and whether each is in use.
        /// </summary>
        public CustomFieldData[] CustomFields
        {
            [DebuggerStepThrough]
            get { return MyDHO.CustomFields; }
            set
            {
                if (!object.Equals(CustomFields, value))
                {
                    PrePropertySet("CustomFields", CustomFields, value);
                    try
                    {
                        MyDHO.CustomFields = value;
                    }
                    finally
                    {
                        PostPropertySet("CustomFields", value);
                    }
                }
            }
        }

        protected override Entity NewBasedOnCurrent()
        {
            return new JobDefaults(DHO.Key);
        }

        /// <summary>
        /// Returns the enum for property name.
        /// </summary>
        public static Enum EnumFromPropertyName(string propertyName)
        {
            switch (propertyName)
            {
                case "AccountingModule": return Sage.Zenvato.DataTypes.PropertyEnums.JobDefaultsProperty.AccountingModule;
                case "AppLaborBurdenAccnt": return Sage.Zenvato.DataTypes.PropertyEnums.JobDefaultsProperty.AppLaborBurdenAccnt;
                case "Guid": return Sage.Zenvato.DataTypes.PropertyEnums.JobDefaultsProperty.Guid;
                case "LaborBurdenAccnt": return Sage.Zenvato.DataTypes.PropertyEnums.JobDefaultsProperty.LaborBurdenAccnt;
                case "LaborBurdenPercent": return Sage.Zenvato.DataTypes.PropertyEnums.JobDefaultsProperty.LaborBurdenPercent;
                case "PayRetainageAccnt": return Sage.Zenvato.DataTypes.PropertyEnums.JobDefaultsProperty.PayRetainageAccnt;
                case "ProgBillingMethod": return Sage.Zenvato.DataTypes.PropertyEnums.JobDefaultsProperty.ProgBillingMethod;
                case "RecRetainageAccnt": return Sage.Zenvato.DataTypes.PropertyEnums.JobDefaultsProperty.RecRetainageAccnt;
                case "RetainagePercent": return Sage.Zenvato.DataTypes.PropertyEnums.JobDefaultsProperty.RetainagePercent;
                case "Revision": return Sage.Zenvato.DataTypes.PropertyEnums.JobDefaultsProperty.Revision;
                case "ShowAPJobWarningForTrx": return Sage.Zenvato.DataTypes.PropertyEnums.JobDefaultsProperty.ShowAPJobWarningForTrx;
                case "ShowARJobWarningForTrx": return Sage.Zenvato.DataTypes.PropertyEnums.JobDefaultsProperty.ShowARJobWarningForTrx;
                default: throw new ArgumentOutOfRangeException("Property " + propertyName + " is unknown.");
            }
        }

        /// <summary>
        /// The job defaults of the open company (its one row), loaded on first use and dropped when the
        /// company closes.
        /// </summary>
        public static JobDefaults Instance
        {
            get
            {
                if (s_instance == null)
                {
                    KeyInfoBase key;
                    using (DbOperationContext dbOperation = DbManager.Instance.GetOperationContext(true))
                    {
                        bool isLast;
                        key = JobDefaultsDLO.Instance.GetFirstKey(out isLast, null, dbOperation);
                    }
                    s_instance = key != null ? new JobDefaults(key) : new JobDefaults();
                }
                return s_instance;
            }
        }

        private static void OnCompanyClosed(object sender, EventArgs e)
        {
            s_instance = null;
        }
    }
}
