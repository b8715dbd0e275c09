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
    /// The employee's own setting of one payroll field (account, calculation, default amount), over EmployeePayrollFieldDHO/DLO.
    /// </summary>
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.DLOClass, typeof(EmployeePayrollFieldDLO))]
    public partial class EmployeePayrollField : ZenvatoBusinessObject, IKeyedData<KeyInfo<Guid>>
    {
        public EmployeePayrollField()
        {
            MergeRule = TableMergeRule.Normal;
        }

        public EmployeePayrollField(KeyInfoBase key)
            : base(key)
        {
            MergeRule = TableMergeRule.Normal;
        }

        public EmployeePayrollField(ITracksChanges parent, string parentPropertyName)
            : base(parent, parentPropertyName)
        {
            MergeRule = TableMergeRule.Normal;
        }

        public EmployeePayrollField(EmployeePayrollFieldDHO dho)
        {
            SetDHO(dho);
            MergeRule = TableMergeRule.Normal;
        }

        public EmployeePayrollField(ITracksChanges parent, string parentPropertyName, EmployeePayrollFieldDHO dho)
            : base(parent, parentPropertyName)
        {
            SetDHO(dho);
            MergeRule = TableMergeRule.Normal;
        }

        /// <summary>
        /// Creates a row of <paramref name="parent"/> that is only a placeholder (a default row not
        /// stored) when <paramref name="isSparseRecord"/> is true.
        /// </summary>
        public EmployeePayrollField(ITracksChanges parent, string parentPropertyName, bool isSparseRecord)
            : base(parent, parentPropertyName)
        {
            IsSparseRecord = isSparseRecord;
            MergeRule = TableMergeRule.Normal;
        }

        protected EmployeePayrollFieldDHO MyDHO
        {
            [DebuggerStepThrough]
            get { return DHO as EmployeePayrollFieldDHO; }
        }

        public KeyInfo<Guid> Key
        {
            [DebuggerStepThrough]
            get { return MyDHO.Key as KeyInfo<Guid>; }
        }

        protected override EntityDLO DLO
        {
            get { return EmployeePayrollFieldDLO.Instance; }
        }

        protected override EntityDHO CreateDHO()
        {
            return new EmployeePayrollFieldDHO();
        }

        /// <summary>
        /// True for a default placeholder row that has not been made a real row (by ResetAsAdded).
        /// </summary>
        public bool IsSparseRecord { get; private set; }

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

        public int EmployeeRecordNumber
        {
            [DebuggerStepThrough]
            get { return MyDHO.EmployeeRecordNumber; }
            set
            {
                if (EmployeeRecordNumber != value)
                {
                    PrePropertySet("EmployeeRecordNumber", EmployeeRecordNumber, value);
                    try
                    {
                        MyDHO.EmployeeRecordNumber = value;
                    }
                    finally
                    {
                        PostPropertySet("EmployeeRecordNumber", value);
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

        public bool UseCustom
        {
            [DebuggerStepThrough]
            get { return MyDHO.UseCustom; }
            set
            {
                if (UseCustom != value)
                {
                    PrePropertySet("UseCustom", UseCustom, value);
                    try
                    {
                        MyDHO.UseCustom = value;
                    }
                    finally
                    {
                        PostPropertySet("UseCustom", value);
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

        protected override void ResetAsAddedInternal()
        {
            base.ResetAsAddedInternal();
            IsSparseRecord = false;
            MyDHO.Guid = Guid.Empty;
            MyDHO.RecordNumber = 0;
        }

        protected override Entity NewBasedOnCurrent()
        {
            return new EmployeePayrollField(DHO.Key);
        }

        public override List<KeyInfoBase> GetKeys()
        {
            List<KeyInfoBase> retVal = new List<KeyInfoBase>();
            retVal.Add(new KeyInfo<Guid>(Guid));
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
                case "RecordNumber": return Sage.Zenvato.DataTypes.PropertyEnums.EmployeePayrollFieldProperty.RecordNumber;
                case "Guid": return Sage.Zenvato.DataTypes.PropertyEnums.EmployeePayrollFieldProperty.Guid;
                case "EmployeeRecordNumber": return Sage.Zenvato.DataTypes.PropertyEnums.EmployeePayrollFieldProperty.EmployeeRecordNumber;
                case "FieldNumber": return Sage.Zenvato.DataTypes.PropertyEnums.EmployeePayrollFieldProperty.FieldNumber;
                case "UseCustom": return Sage.Zenvato.DataTypes.PropertyEnums.EmployeePayrollFieldProperty.UseCustom;
                case "AccountRecordNumber": return Sage.Zenvato.DataTypes.PropertyEnums.EmployeePayrollFieldProperty.AccountRecordNumber;
                case "Calculateable": return Sage.Zenvato.DataTypes.PropertyEnums.EmployeePayrollFieldProperty.Calculateable;
                case "CalculationName": return Sage.Zenvato.DataTypes.PropertyEnums.EmployeePayrollFieldProperty.CalculationName;
                case "DefaultAmount": return Sage.Zenvato.DataTypes.PropertyEnums.EmployeePayrollFieldProperty.DefaultAmount;
                case "ContraAccountRecordNumber": return Sage.Zenvato.DataTypes.PropertyEnums.EmployeePayrollFieldProperty.ContraAccountRecordNumber;
                case "Revision": return Sage.Zenvato.DataTypes.PropertyEnums.EmployeePayrollFieldProperty.Revision;
                default: throw new ArgumentOutOfRangeException("Property " + propertyName + " is unknown.");
            }
        }

        #region events for when the db is updated
        private static bool s_registeredForLegacyEvents = false;

        private static void OnLegacyNotificationEvent(object sender, LegacyChangeNotificationEventArgs e)
        {
            KeyInfo<Guid> key = new KeyInfo<Guid>(e.Data.GuidKey);
            switch (e.Type)
            {
                case AMNotificationType.AMInsert:
                    OnStaticSavedEvent(typeof(EmployeePayrollField), true, key, e.Data.Status);
                    break;
                case AMNotificationType.AMUpdate:
                    OnStaticSavedEvent(typeof(EmployeePayrollField), false, key, e.Data.Status);
                    break;
                case AMNotificationType.AMDelete:
                    OnStaticDeletedEvent(typeof(EmployeePayrollField), key, e.Data.Status);
                    break;
            }
        }

        protected override void OnSaved(BatchSequence sequence)
        {
            base.OnSaved(sequence);
            AMNotificationType type = IsAdded ? AMNotificationType.AMInsert : AMNotificationType.AMUpdate;
            EventDispatcher.Instance.TransmitAMNotification(typeof(EmployeePayrollField), type, new KeyInfo<Int32>(RecordNumber), KeyAsBaseType as KeyInfo<Guid>);
        }

        protected override void OnDeleted(KeyInfoBase key, BatchSequence sequence)
        {
            base.OnDeleted(key, sequence);
            EventDispatcher.Instance.TransmitAMNotification(typeof(EmployeePayrollField), AMNotificationType.AMDelete, new KeyInfo<Int32>(RecordNumber), KeyAsBaseType as KeyInfo<Guid>);
        }

        /// <summary>
        /// This event is fired when something creates or updates a EmployeePayrollField.
        /// </summary>
        public static event SavedEventHandler EmployeePayrollFieldSaved
        {
            add
            {
                AddStaticSavedEventHandler(value, typeof(EmployeePayrollField));
                if (!s_registeredForLegacyEvents)
                {
                    EventDispatcher.Instance.AddNotificationHandler(OnLegacyNotificationEvent, typeof(EmployeePayrollField));
                    s_registeredForLegacyEvents = true;
                }
            }
            remove
            {
                RemoveStaticSavedEventHandler(value, typeof(EmployeePayrollField));
                if (!HasStaticSavedEventHandler(typeof(EmployeePayrollField)) && !HasStaticDeletedEventHandler(typeof(EmployeePayrollField)))
                {
                    EventDispatcher.Instance.RemoveNotificationHandler(OnLegacyNotificationEvent, typeof(EmployeePayrollField));
                    s_registeredForLegacyEvents = false;
                }
            }
        }

        /// <summary>
        /// This event is fired when something deletes a EmployeePayrollField.
        /// </summary>
        public static event DeletedEventHandler EmployeePayrollFieldDeleted
        {
            add
            {
                AddStaticDeletedEventHandler(value, typeof(EmployeePayrollField));
                if (!s_registeredForLegacyEvents)
                {
                    EventDispatcher.Instance.AddNotificationHandler(OnLegacyNotificationEvent, typeof(EmployeePayrollField));
                    s_registeredForLegacyEvents = true;
                }
            }
            remove
            {
                RemoveStaticDeletedEventHandler(value, typeof(EmployeePayrollField));
                if (!HasStaticSavedEventHandler(typeof(EmployeePayrollField)) && !HasStaticDeletedEventHandler(typeof(EmployeePayrollField)))
                {
                    EventDispatcher.Instance.RemoveNotificationHandler(OnLegacyNotificationEvent, typeof(EmployeePayrollField));
                    s_registeredForLegacyEvents = false;
                }
            }
        }
        #endregion

    }
}

namespace Sage.Zenvato.BusinessLogic.Collections
{
    /// <summary>
    /// The payroll field settings of an employee.
    /// </summary>
    public class EmployeePayrollFieldList : ZenvatoEntityList
    {
        public EmployeePayrollFieldList()
            : this(new EntityDHOList(new EmployeePayrollFieldDHODataSource()))
        {
        }

        public EmployeePayrollFieldList(EntityDHOList dhos)
            : base(dhos)
        {
        }

        protected override Enum EnumFromPropertyName(string propertyName)
        {
            return EmployeePayrollField.EnumFromPropertyName(propertyName);
        }

        protected override Entity TransformDHO(EntityDHO dho)
        {
            return new EmployeePayrollField(this, "Data", (EmployeePayrollFieldDHO)dho);
        }

        protected override void ResolveMyParentRelationships(Entity parent)
        {
            Employee employee = parent as Employee;
            if (employee == null)
            {
                return;
            }
            EmployeePayrollFieldDHODataSource dhoDataSource = (EmployeePayrollFieldDHODataSource)((Sage.DALRONO.RALNONO.Framework.Common.Collections.DataList)this.DataSource).DataSource;
            dhoDataSource.EmployeeRecordNumberEmployee = employee.RecordNumber;
            for (int index = 0; index < Count; index++)
            {
                this[index].EmployeeRecordNumber = employee.RecordNumber;
            }
        }

        public int Add(EmployeePayrollField item)
        {
            return this.ListInterface.Add(item);
        }

        public void Remove(EmployeePayrollField item)
        {
            this.ListInterface.Remove(item);
        }

        public new EmployeePayrollField this[int index]
        {
            get { return (EmployeePayrollField)this.ListInterface[index]; }
            set { this.ListInterface[index] = value; }
        }

        protected override void SignupForEntitySavedEvent()
        {
            if (this.ReloadKeysOnInsertedEvent || this.ReloadKeysOnUpdatedEvent)
            {
                if (!this.RegisteredForEntitySavedEvent)
                {
                    EmployeePayrollField.EmployeePayrollFieldSaved += this.EntitySavedHandler;
                    this.RegisteredForEntitySavedEvent = true;
                }
            }
            else if (this.RegisteredForEntitySavedEvent)
            {
                EmployeePayrollField.EmployeePayrollFieldSaved -= this.EntitySavedHandler;
                this.RegisteredForEntitySavedEvent = false;
            }
        }

        protected override void SignupForEntityDeletedEvent()
        {
            if (this.ReloadKeysOnDeletedEvent)
            {
                if (!this.RegisteredForEntityDeletedEvent)
                {
                    EmployeePayrollField.EmployeePayrollFieldDeleted += this.EntityDeletedHandler;
                    this.RegisteredForEntityDeletedEvent = true;
                }
            }
            else if (this.RegisteredForEntityDeletedEvent)
            {
                EmployeePayrollField.EmployeePayrollFieldDeleted -= this.EntityDeletedHandler;
                this.RegisteredForEntityDeletedEvent = false;
            }
        }

        protected override EntityDLO DLO
        {
            get { return EmployeePayrollFieldDLO.Instance; }
        }
    }
}
