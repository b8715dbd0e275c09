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
    /// One pay rate of an employee (a row of the employee's pay information), over EmployeePayInfoDHO/DLO.
    /// </summary>
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.DLOClass, typeof(EmployeePayInfoDLO))]
    public partial class EmployeePayInfo : ZenvatoBusinessObject, IKeyedData<KeyInfo<Guid>>
    {
        public EmployeePayInfo()
        {
            MergeRule = TableMergeRule.Normal;
        }

        public EmployeePayInfo(KeyInfoBase key)
            : base(key)
        {
            MergeRule = TableMergeRule.Normal;
        }

        public EmployeePayInfo(ITracksChanges parent, string parentPropertyName)
            : base(parent, parentPropertyName)
        {
            MergeRule = TableMergeRule.Normal;
        }

        public EmployeePayInfo(EmployeePayInfoDHO dho)
        {
            SetDHO(dho);
            MergeRule = TableMergeRule.Normal;
        }

        public EmployeePayInfo(ITracksChanges parent, string parentPropertyName, EmployeePayInfoDHO dho)
            : base(parent, parentPropertyName)
        {
            SetDHO(dho);
            MergeRule = TableMergeRule.Normal;
        }

        /// <summary>
        /// Creates a row of <paramref name="parent"/> that is only a placeholder (a default row not
        /// stored) when <paramref name="isSparseRecord"/> is true.
        /// </summary>
        public EmployeePayInfo(ITracksChanges parent, string parentPropertyName, bool isSparseRecord)
            : base(parent, parentPropertyName)
        {
            IsSparseRecord = isSparseRecord;
            MergeRule = TableMergeRule.Normal;
        }

        protected EmployeePayInfoDHO MyDHO
        {
            [DebuggerStepThrough]
            get { return DHO as EmployeePayInfoDHO; }
        }

        public KeyInfo<Guid> Key
        {
            [DebuggerStepThrough]
            get { return MyDHO.Key as KeyInfo<Guid>; }
        }

        protected override EntityDLO DLO
        {
            get { return EmployeePayInfoDLO.Instance; }
        }

        protected override EntityDHO CreateDHO()
        {
            return new EmployeePayInfoDHO();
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

        public bool UseDefault
        {
            [DebuggerStepThrough]
            get { return MyDHO.UseDefault; }
            set
            {
                if (UseDefault != value)
                {
                    PrePropertySet("UseDefault", UseDefault, value);
                    try
                    {
                        MyDHO.UseDefault = value;
                    }
                    finally
                    {
                        PostPropertySet("UseDefault", value);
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

        public decimal PayRate
        {
            [DebuggerStepThrough]
            get { return MyDHO.PayRate; }
            set
            {
                if (PayRate != value)
                {
                    PrePropertySet("PayRate", PayRate, value);
                    try
                    {
                        MyDHO.PayRate = value;
                    }
                    finally
                    {
                        PostPropertySet("PayRate", value);
                    }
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
            return new EmployeePayInfo(DHO.Key);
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
                case "RecordNumber": return Sage.Zenvato.DataTypes.PropertyEnums.EmployeePayInfoProperty.RecordNumber;
                case "Guid": return Sage.Zenvato.DataTypes.PropertyEnums.EmployeePayInfoProperty.Guid;
                case "Revision": return Sage.Zenvato.DataTypes.PropertyEnums.EmployeePayInfoProperty.Revision;
                case "EmployeeRecordNumber": return Sage.Zenvato.DataTypes.PropertyEnums.EmployeePayInfoProperty.EmployeeRecordNumber;
                case "RateNumber": return Sage.Zenvato.DataTypes.PropertyEnums.EmployeePayInfoProperty.RateNumber;
                case "UseDefault": return Sage.Zenvato.DataTypes.PropertyEnums.EmployeePayInfoProperty.UseDefault;
                case "AccountRecordNumber": return Sage.Zenvato.DataTypes.PropertyEnums.EmployeePayInfoProperty.AccountRecordNumber;
                case "PayRate": return Sage.Zenvato.DataTypes.PropertyEnums.EmployeePayInfoProperty.PayRate;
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
                    OnStaticSavedEvent(typeof(EmployeePayInfo), true, key, e.Data.Status);
                    break;
                case AMNotificationType.AMUpdate:
                    OnStaticSavedEvent(typeof(EmployeePayInfo), false, key, e.Data.Status);
                    break;
                case AMNotificationType.AMDelete:
                    OnStaticDeletedEvent(typeof(EmployeePayInfo), key, e.Data.Status);
                    break;
            }
        }

        protected override void OnSaved(BatchSequence sequence)
        {
            base.OnSaved(sequence);
            AMNotificationType type = IsAdded ? AMNotificationType.AMInsert : AMNotificationType.AMUpdate;
            EventDispatcher.Instance.TransmitAMNotification(typeof(EmployeePayInfo), type, new KeyInfo<Int32>(RecordNumber), KeyAsBaseType as KeyInfo<Guid>);
        }

        protected override void OnDeleted(KeyInfoBase key, BatchSequence sequence)
        {
            base.OnDeleted(key, sequence);
            EventDispatcher.Instance.TransmitAMNotification(typeof(EmployeePayInfo), AMNotificationType.AMDelete, new KeyInfo<Int32>(RecordNumber), KeyAsBaseType as KeyInfo<Guid>);
        }

        /// <summary>
        /// This event is fired when something creates or updates a EmployeePayInfo.
        /// </summary>
        public static event SavedEventHandler EmployeePayInfoSaved
        {
            add
            {
                AddStaticSavedEventHandler(value, typeof(EmployeePayInfo));
                if (!s_registeredForLegacyEvents)
                {
                    EventDispatcher.Instance.AddNotificationHandler(OnLegacyNotificationEvent, typeof(EmployeePayInfo));
                    s_registeredForLegacyEvents = true;
                }
            }
            remove
            {
                RemoveStaticSavedEventHandler(value, typeof(EmployeePayInfo));
                if (!HasStaticSavedEventHandler(typeof(EmployeePayInfo)) && !HasStaticDeletedEventHandler(typeof(EmployeePayInfo)))
                {
                    EventDispatcher.Instance.RemoveNotificationHandler(OnLegacyNotificationEvent, typeof(EmployeePayInfo));
                    s_registeredForLegacyEvents = false;
                }
            }
        }

        /// <summary>
        /// This event is fired when something deletes a EmployeePayInfo.
        /// </summary>
        public static event DeletedEventHandler EmployeePayInfoDeleted
        {
            add
            {
                AddStaticDeletedEventHandler(value, typeof(EmployeePayInfo));
                if (!s_registeredForLegacyEvents)
                {
                    EventDispatcher.Instance.AddNotificationHandler(OnLegacyNotificationEvent, typeof(EmployeePayInfo));
                    s_registeredForLegacyEvents = true;
                }
            }
            remove
            {
                RemoveStaticDeletedEventHandler(value, typeof(EmployeePayInfo));
                if (!HasStaticSavedEventHandler(typeof(EmployeePayInfo)) && !HasStaticDeletedEventHandler(typeof(EmployeePayInfo)))
                {
                    EventDispatcher.Instance.RemoveNotificationHandler(OnLegacyNotificationEvent, typeof(EmployeePayInfo));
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
    /// The pay rates of an employee.
    /// </summary>
    public class EmployeePayInfoList : ZenvatoEntityList
    {
        public EmployeePayInfoList()
            : this(new EntityDHOList(new EmployeePayInfoDHODataSource()))
        {
        }

        public EmployeePayInfoList(EntityDHOList dhos)
            : base(dhos)
        {
        }

        protected override Enum EnumFromPropertyName(string propertyName)
        {
            return EmployeePayInfo.EnumFromPropertyName(propertyName);
        }

        protected override Entity TransformDHO(EntityDHO dho)
        {
            return new EmployeePayInfo(this, "Data", (EmployeePayInfoDHO)dho);
        }

        protected override void ResolveMyParentRelationships(Entity parent)
        {
            Employee employee = parent as Employee;
            if (employee == null)
            {
                return;
            }
            EmployeePayInfoDHODataSource dhoDataSource = (EmployeePayInfoDHODataSource)((Sage.DALRONO.RALNONO.Framework.Common.Collections.DataList)this.DataSource).DataSource;
            dhoDataSource.EmployeeRecordNumberEmployee = employee.RecordNumber;
            for (int index = 0; index < Count; index++)
            {
                this[index].EmployeeRecordNumber = employee.RecordNumber;
            }
        }

        public int Add(EmployeePayInfo item)
        {
            return this.ListInterface.Add(item);
        }

        public void Remove(EmployeePayInfo item)
        {
            this.ListInterface.Remove(item);
        }

        public new EmployeePayInfo this[int index]
        {
            get { return (EmployeePayInfo)this.ListInterface[index]; }
            set { this.ListInterface[index] = value; }
        }

        protected override void SignupForEntitySavedEvent()
        {
            if (this.ReloadKeysOnInsertedEvent || this.ReloadKeysOnUpdatedEvent)
            {
                if (!this.RegisteredForEntitySavedEvent)
                {
                    EmployeePayInfo.EmployeePayInfoSaved += this.EntitySavedHandler;
                    this.RegisteredForEntitySavedEvent = true;
                }
            }
            else if (this.RegisteredForEntitySavedEvent)
            {
                EmployeePayInfo.EmployeePayInfoSaved -= this.EntitySavedHandler;
                this.RegisteredForEntitySavedEvent = false;
            }
        }

        protected override void SignupForEntityDeletedEvent()
        {
            if (this.ReloadKeysOnDeletedEvent)
            {
                if (!this.RegisteredForEntityDeletedEvent)
                {
                    EmployeePayInfo.EmployeePayInfoDeleted += this.EntityDeletedHandler;
                    this.RegisteredForEntityDeletedEvent = true;
                }
            }
            else if (this.RegisteredForEntityDeletedEvent)
            {
                EmployeePayInfo.EmployeePayInfoDeleted -= this.EntityDeletedHandler;
                this.RegisteredForEntityDeletedEvent = false;
            }
        }

        protected override EntityDLO DLO
        {
            get { return EmployeePayInfoDLO.Instance; }
        }
    }
}
