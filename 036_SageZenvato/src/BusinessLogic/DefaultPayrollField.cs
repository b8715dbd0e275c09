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
using Sage.Zenvato.DataAccess.Collections;
using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;
using Sage.Zenvato.Common;
using Sage.Zenvato.DataAccess;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.BusinessLogic
{
    /// <summary>
    /// The company's setting of one payroll field (the payroll defaults' field list): its description,
    /// accounts, calculation and the fields it is figured on, over DefaultPayrollFieldDHO/DLO.
    /// </summary>
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.DLOClass, typeof(DefaultPayrollFieldDLO))]
    public partial class DefaultPayrollField : ZenvatoBusinessObject
    {
        public DefaultPayrollField()
        {
            MergeRule = TableMergeRule.Normal;
        }

        public DefaultPayrollField(KeyInfoBase key)
            : base(key)
        {
            MergeRule = TableMergeRule.Normal;
        }

        public DefaultPayrollField(ITracksChanges parent, string parentPropertyName)
            : base(parent, parentPropertyName)
        {
            MergeRule = TableMergeRule.Normal;
        }

        public DefaultPayrollField(DefaultPayrollFieldDHO dho)
        {
            SetDHO(dho);
            MergeRule = TableMergeRule.Normal;
        }

        public DefaultPayrollField(ITracksChanges parent, string parentPropertyName, DefaultPayrollFieldDHO dho)
            : base(parent, parentPropertyName)
        {
            SetDHO(dho);
            MergeRule = TableMergeRule.Normal;
        }

        protected DefaultPayrollFieldDHO MyDHO
        {
            [DebuggerStepThrough]
            get { return DHO as DefaultPayrollFieldDHO; }
        }

        protected override EntityDLO DLO
        {
            get { return DefaultPayrollFieldDLO.Instance; }
        }

        protected override EntityDHO CreateDHO()
        {
            return new DefaultPayrollFieldDHO();
        }

        public ushort Module
        {
            [DebuggerStepThrough]
            get { return MyDHO.Module; }
            set
            {
                if (Module != value)
                {
                    PrePropertySet("Module", Module, value);
                    try
                    {
                        MyDHO.Module = value;
                    }
                    finally
                    {
                        PostPropertySet("Module", value);
                    }
                }
            }
        }

        public int FieldNumber
        {
            [DebuggerStepThrough]
            get { return MyDHO.FieldNumber; }
            set
            {
                if (FieldNumber != value)
                {
                    PrePropertySet("FieldNumber", FieldNumber, value);
                    try
                    {
                        MyDHO.FieldNumber = value;
                    }
                    finally
                    {
                        PostPropertySet("FieldNumber", value);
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

        public string Description
        {
            [DebuggerStepThrough]
            get { return MyDHO.Description; }
            set
            {
                if (Description != value)
                {
                    PrePropertySet("Description", Description, value);
                    try
                    {
                        MyDHO.Description = value;
                    }
                    finally
                    {
                        PostPropertySet("Description", value);
                    }
                }
            }
        }

        public bool Memo
        {
            [DebuggerStepThrough]
            get { return MyDHO.Memo; }
            set
            {
                if (Memo != value)
                {
                    PrePropertySet("Memo", Memo, value);
                    try
                    {
                        MyDHO.Memo = value;
                    }
                    finally
                    {
                        PostPropertySet("Memo", value);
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

        public bool Calculateable
        {
            [DebuggerStepThrough]
            get { return MyDHO.Calculateable; }
            set
            {
                if (Calculateable != value)
                {
                    PrePropertySet("Calculateable", Calculateable, value);
                    try
                    {
                        MyDHO.Calculateable = value;
                    }
                    finally
                    {
                        PostPropertySet("Calculateable", value);
                    }
                }
            }
        }

        public string CalculationName
        {
            [DebuggerStepThrough]
            get { return MyDHO.CalculationName; }
            set
            {
                if (CalculationName != value)
                {
                    PrePropertySet("CalculationName", CalculationName, value);
                    try
                    {
                        MyDHO.CalculationName = value;
                    }
                    finally
                    {
                        PostPropertySet("CalculationName", value);
                    }
                }
            }
        }

        public decimal DefaultAmount
        {
            [DebuggerStepThrough]
            get { return MyDHO.DefaultAmount; }
            set
            {
                if (DefaultAmount != value)
                {
                    PrePropertySet("DefaultAmount", DefaultAmount, value);
                    try
                    {
                        MyDHO.DefaultAmount = value;
                    }
                    finally
                    {
                        PostPropertySet("DefaultAmount", value);
                    }
                }
            }
        }

        public bool Employer
        {
            [DebuggerStepThrough]
            get { return MyDHO.Employer; }
            set
            {
                if (Employer != value)
                {
                    PrePropertySet("Employer", Employer, value);
                    try
                    {
                        MyDHO.Employer = value;
                    }
                    finally
                    {
                        PostPropertySet("Employer", value);
                    }
                }
            }
        }

        public bool RunningBalance
        {
            [DebuggerStepThrough]
            get { return MyDHO.RunningBalance; }
            set
            {
                if (RunningBalance != value)
                {
                    PrePropertySet("RunningBalance", RunningBalance, value);
                    try
                    {
                        MyDHO.RunningBalance = value;
                    }
                    finally
                    {
                        PostPropertySet("RunningBalance", value);
                    }
                }
            }
        }

        public int ContraAccountRecordNumber
        {
            [DebuggerStepThrough]
            get { return MyDHO.ContraAccountRecordNumber; }
            set
            {
                if (ContraAccountRecordNumber != value)
                {
                    PrePropertySet("ContraAccountRecordNumber", ContraAccountRecordNumber, value);
                    try
                    {
                        MyDHO.ContraAccountRecordNumber = value;
                    }
                    finally
                    {
                        PostPropertySet("ContraAccountRecordNumber", value);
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

        public int Subcategory
        {
            [DebuggerStepThrough]
            get { return MyDHO.Subcategory; }
            set
            {
                if (Subcategory != value)
                {
                    PrePropertySet("Subcategory", Subcategory, value);
                    try
                    {
                        MyDHO.Subcategory = value;
                    }
                    finally
                    {
                        PostPropertySet("Subcategory", value);
                    }
                }
            }
        }

        public int Sequence
        {
            [DebuggerStepThrough]
            get { return MyDHO.Sequence; }
            set
            {
                if (Sequence != value)
                {
                    PrePropertySet("Sequence", Sequence, value);
                    try
                    {
                        MyDHO.Sequence = value;
                    }
                    finally
                    {
                        PostPropertySet("Sequence", value);
                    }
                }
            }
        }

        public PRStatusTracking Status
        {
            [DebuggerStepThrough]
            get { return MyDHO.Status; }
            set
            {
                if (Status != value)
                {
                    PrePropertySet("Status", Status, value);
                    try
                    {
                        MyDHO.Status = value;
                    }
                    finally
                    {
                        PostPropertySet("Status", value);
                    }
                }
            }
        }

        public int RelatedField
        {
            [DebuggerStepThrough]
            get { return MyDHO.RelatedField; }
            set
            {
                if (RelatedField != value)
                {
                    PrePropertySet("RelatedField", RelatedField, value);
                    try
                    {
                        MyDHO.RelatedField = value;
                    }
                    finally
                    {
                        PostPropertySet("RelatedField", value);
                    }
                }
            }
        }

        /// <summary>
        /// The payroll fields this field's amount is figured on.
        /// </summary>
        public BitSet<PRFieldSetData> FieldsForGross
        {
            get { return new BitSet<PRFieldSetData>(this, "FieldsForGross", MyDHO.FieldsForGross); }
            set
            {
                PrePropertySet("FieldsForGross", FieldsForGross, value);
                try
                {
                    MyDHO.FieldsForGross = value == null ? null : value.Data;
                }
                finally
                {
                    PostPropertySet("FieldsForGross", value);
                }
            }
        }

        protected override Entity NewBasedOnCurrent()
        {
            return new DefaultPayrollField(DHO.Key);
        }

        /// <summary>
        /// Returns the enum for property name.
        /// </summary>
        public static Enum EnumFromPropertyName(string propertyName)
        {
            switch (propertyName)
            {
                case "Module": return Sage.Zenvato.DataTypes.PropertyEnums.DefaultPayrollFieldProperty.Module;
                case "FieldNumber": return Sage.Zenvato.DataTypes.PropertyEnums.DefaultPayrollFieldProperty.FieldNumber;
                case "Guid": return Sage.Zenvato.DataTypes.PropertyEnums.DefaultPayrollFieldProperty.Guid;
                case "Revision": return Sage.Zenvato.DataTypes.PropertyEnums.DefaultPayrollFieldProperty.Revision;
                case "Description": return Sage.Zenvato.DataTypes.PropertyEnums.DefaultPayrollFieldProperty.Description;
                case "Memo": return Sage.Zenvato.DataTypes.PropertyEnums.DefaultPayrollFieldProperty.Memo;
                case "AccountRecordNumber": return Sage.Zenvato.DataTypes.PropertyEnums.DefaultPayrollFieldProperty.AccountRecordNumber;
                case "Calculateable": return Sage.Zenvato.DataTypes.PropertyEnums.DefaultPayrollFieldProperty.Calculateable;
                case "CalculationName": return Sage.Zenvato.DataTypes.PropertyEnums.DefaultPayrollFieldProperty.CalculationName;
                case "DefaultAmount": return Sage.Zenvato.DataTypes.PropertyEnums.DefaultPayrollFieldProperty.DefaultAmount;
                case "Employer": return Sage.Zenvato.DataTypes.PropertyEnums.DefaultPayrollFieldProperty.Employer;
                case "RunningBalance": return Sage.Zenvato.DataTypes.PropertyEnums.DefaultPayrollFieldProperty.RunningBalance;
                case "ContraAccountRecordNumber": return Sage.Zenvato.DataTypes.PropertyEnums.DefaultPayrollFieldProperty.ContraAccountRecordNumber;
                case "Category": return Sage.Zenvato.DataTypes.PropertyEnums.DefaultPayrollFieldProperty.Category;
                case "Subcategory": return Sage.Zenvato.DataTypes.PropertyEnums.DefaultPayrollFieldProperty.Subcategory;
                case "Sequence": return Sage.Zenvato.DataTypes.PropertyEnums.DefaultPayrollFieldProperty.Sequence;
                case "Status": return Sage.Zenvato.DataTypes.PropertyEnums.DefaultPayrollFieldProperty.Status;
                case "RelatedField": return Sage.Zenvato.DataTypes.PropertyEnums.DefaultPayrollFieldProperty.RelatedField;
                default: throw new ArgumentOutOfRangeException("Property " + propertyName + " is unknown.");
            }
        }

    }
}

namespace Sage.Zenvato.BusinessLogic.Collections
{
    /// <summary>
    /// The payroll fields of the payroll defaults.
    /// </summary>
    public class DefaultPayrollFieldList : ZenvatoEntityList
    {
        public DefaultPayrollFieldList()
            : this(new EntityDHOList(new DefaultPayrollFieldDHODataSource()))
        {
        }

        public DefaultPayrollFieldList(EntityDHOList dhos)
            : base(dhos)
        {
        }

        protected override Enum EnumFromPropertyName(string propertyName)
        {
            return DefaultPayrollField.EnumFromPropertyName(propertyName);
        }

        protected override Entity TransformDHO(EntityDHO dho)
        {
            return new DefaultPayrollField(this, "Data", (DefaultPayrollFieldDHO)dho);
        }

        public int Add(DefaultPayrollField field)
        {
            return this.ListInterface.Add(field);
        }

        public new DefaultPayrollField this[int index]
        {
            get { return (DefaultPayrollField)this.ListInterface[index]; }
            set { this.ListInterface[index] = value; }
        }

        protected override void SignupForEntitySavedEvent()
        {
        }

        protected override void SignupForEntityDeletedEvent()
        {
        }

        protected override EntityDLO DLO
        {
            get { return DefaultPayrollFieldDLO.Instance; }
        }
    }
}
