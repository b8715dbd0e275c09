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
using Sage.Zenvato.BusinessLogic.Collections;
using Sage.Zenvato.Common;
using Sage.Zenvato.DataAccess;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.BusinessLogic
{
    /// <summary>
    /// One pay type of the company's payroll (a salary or hourly rate with its wage account), over
    /// PayTypesDHO/PayTypesDLO.
    /// </summary>
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.DLOClass, typeof(PayTypesDLO))]
    public partial class PayTypes : ZenvatoBusinessObject, IKeyedData<KeyInfo<int>>
    {
        public PayTypes()
        {
            MergeRule = TableMergeRule.Normal;
        }

        public PayTypes(KeyInfoBase key)
            : base(key)
        {
            MergeRule = TableMergeRule.Normal;
        }

        public PayTypes(ITracksChanges parent, string parentPropertyName)
            : base(parent, parentPropertyName)
        {
            MergeRule = TableMergeRule.Normal;
        }

        public PayTypes(PayTypesDHO dho)
        {
            SetDHO(dho);
            MergeRule = TableMergeRule.Normal;
        }

        public PayTypes(ITracksChanges parent, string parentPropertyName, PayTypesDHO dho)
            : base(parent, parentPropertyName)
        {
            SetDHO(dho);
            MergeRule = TableMergeRule.Normal;
        }

        protected PayTypesDHO MyDHO
        {
            [DebuggerStepThrough]
            get { return DHO as PayTypesDHO; }
        }

        public KeyInfo<int> Key
        {
            [DebuggerStepThrough]
            get { return MyDHO.Key as KeyInfo<int>; }
        }

        protected override EntityDLO DLO
        {
            get { return PayTypesDLO.Instance; }
        }

        protected override EntityDHO CreateDHO()
        {
            return new PayTypesDHO();
        }

        public int RecordNumber
        {
            [DebuggerStepThrough]
            get { return MyDHO.RecordNumber; }
            set
            {
                if (RecordNumber != value)
                {
                    PrePropertySet("RecordNumber", RecordNumber, value);
                    try
                    {
                        MyDHO.RecordNumber = value;
                    }
                    finally
                    {
                        PostPropertySet("RecordNumber", value);
                    }
                }
            }
        }

        public string Name
        {
            [DebuggerStepThrough]
            get { return MyDHO.Name; }
            set
            {
                if (Name != value)
                {
                    PrePropertySet("Name", Name, value);
                    try
                    {
                        MyDHO.Name = value;
                    }
                    finally
                    {
                        PostPropertySet("Name", value);
                    }
                }
            }
        }

        public int AccountRecordNumber
        {
            [DebuggerStepThrough]
            get { return MyDHO.AccountRecordNumber; }
            set
            {
                if (AccountRecordNumber != value)
                {
                    PrePropertySet("AccountRecordNumber", AccountRecordNumber, value);
                    try
                    {
                        MyDHO.AccountRecordNumber = value;
                    }
                    finally
                    {
                        PostPropertySet("AccountRecordNumber", value);
                    }
                }
            }
        }

        public int WageType
        {
            [DebuggerStepThrough]
            get { return MyDHO.WageType; }
            set
            {
                if (WageType != value)
                {
                    PrePropertySet("WageType", WageType, value);
                    try
                    {
                        MyDHO.WageType = value;
                    }
                    finally
                    {
                        PostPropertySet("WageType", value);
                    }
                }
            }
        }

        public int RateNumber
        {
            [DebuggerStepThrough]
            get { return MyDHO.RateNumber; }
            set
            {
                if (RateNumber != value)
                {
                    PrePropertySet("RateNumber", RateNumber, value);
                    try
                    {
                        MyDHO.RateNumber = value;
                    }
                    finally
                    {
                        PostPropertySet("RateNumber", value);
                    }
                }
            }
        }

        public int RateOrderNumber
        {
            [DebuggerStepThrough]
            get { return MyDHO.RateOrderNumber; }
            set
            {
                if (RateOrderNumber != value)
                {
                    PrePropertySet("RateOrderNumber", RateOrderNumber, value);
                    try
                    {
                        MyDHO.RateOrderNumber = value;
                    }
                    finally
                    {
                        PostPropertySet("RateOrderNumber", value);
                    }
                }
            }
        }

        public int Category
        {
            [DebuggerStepThrough]
            get { return MyDHO.Category; }
            set
            {
                if (Category != value)
                {
                    PrePropertySet("Category", Category, value);
                    try
                    {
                        MyDHO.Category = value;
                    }
                    finally
                    {
                        PostPropertySet("Category", value);
                    }
                }
            }
        }

        public string ExpansionBuffer
        {
            [DebuggerStepThrough]
            get { return MyDHO.ExpansionBuffer; }
            set
            {
                if (ExpansionBuffer != value)
                {
                    PrePropertySet("ExpansionBuffer", ExpansionBuffer, value);
                    try
                    {
                        MyDHO.ExpansionBuffer = value;
                    }
                    finally
                    {
                        PostPropertySet("ExpansionBuffer", value);
                    }
                }
            }
        }

        protected override Entity NewBasedOnCurrent()
        {
            return new PayTypes(DHO.Key);
        }

        public override List<KeyInfoBase> GetKeys()
        {
            List<KeyInfoBase> retVal = new List<KeyInfoBase>();
            retVal.Add(new KeyInfo<int>(RecordNumber));
            List<KeyInfoBase> keys = base.GetKeys();
            if (keys != null)
            {
                retVal.AddRange(keys);
            }
            return retVal;
        }

        /// <summary>
        /// Returns the enum for property name.
        /// </summary>
        public static Enum EnumFromPropertyName(string propertyName)
        {
            switch (propertyName)
            {
                case "RecordNumber": return Sage.Zenvato.DataTypes.PropertyEnums.PayTypesProperty.RecordNumber;
                case "Name": return Sage.Zenvato.DataTypes.PropertyEnums.PayTypesProperty.Name;
                case "AccountRecordNumber": return Sage.Zenvato.DataTypes.PropertyEnums.PayTypesProperty.AccountRecordNumber;
                case "WageType": return Sage.Zenvato.DataTypes.PropertyEnums.PayTypesProperty.WageType;
                case "RateNumber": return Sage.Zenvato.DataTypes.PropertyEnums.PayTypesProperty.RateNumber;
                case "RateOrderNumber": return Sage.Zenvato.DataTypes.PropertyEnums.PayTypesProperty.RateOrderNumber;
                case "Category": return Sage.Zenvato.DataTypes.PropertyEnums.PayTypesProperty.Category;
                case "ExpansionBuffer": return Sage.Zenvato.DataTypes.PropertyEnums.PayTypesProperty.ExpansionBuffer;
                default: throw new ArgumentOutOfRangeException("Property " + propertyName + " is unknown.");
            }
        }

        /// <summary>
        /// The pay types of one wage type (salary or hourly), in rate number order.
        /// </summary>
        public static PayTypesList GetPayTypeByWageType(WageTypes wageType)
        {
            EntitySortOrder order = new EntitySortOrder();
            order.SortOrders.Add(new PropertySortOrder(Sage.Zenvato.DataTypes.PropertyEnums.PayTypesProperty.RateNumber, PropertySortDirection.Ascending));

            PayTypesList list = new PayTypesList();
            using (DbOperationContext dbOperation = DbManager.Instance.GetOperationContext(true))
            {
                foreach (EntityDHO dho in PayTypesDLO.Instance.LoadAll(order, dbOperation))
                {
                    PayTypesDHO payType = (PayTypesDHO)dho;
                    if (payType.WageType == (int)wageType)
                    {
                        list.Add(new PayTypes(payType));
                    }
                }
            }
            return list;
        }
    }
}

namespace Sage.Zenvato.BusinessLogic.Collections
{
    /// <summary>
    /// A set of pay types (those of one wage type).
    /// </summary>
    public partial class PayTypesList : List<PayTypes>
    {
    }
}
