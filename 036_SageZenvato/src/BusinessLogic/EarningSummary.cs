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
    /// An employee's quarterly earnings summary (weeks worked in the quarter), over EarningSummaryDHO/DLO.
    /// </summary>
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.DLOClass, typeof(EarningSummaryDLO))]
    public partial class EarningSummary : ZenvatoBusinessObject, IKeyedData<KeyInfo<Guid>>
    {
        public EarningSummary()
        {
            MergeRule = TableMergeRule.Normal;
        }

        public EarningSummary(KeyInfoBase key)
            : base(key)
        {
            MergeRule = TableMergeRule.Normal;
        }

        public EarningSummary(ITracksChanges parent, string parentPropertyName)
            : base(parent, parentPropertyName)
        {
            MergeRule = TableMergeRule.Normal;
        }

        public EarningSummary(EarningSummaryDHO dho)
        {
            SetDHO(dho);
            MergeRule = TableMergeRule.Normal;
        }

        public EarningSummary(ITracksChanges parent, string parentPropertyName, EarningSummaryDHO dho)
            : base(parent, parentPropertyName)
        {
            SetDHO(dho);
            MergeRule = TableMergeRule.Normal;
        }

        protected EarningSummaryDHO MyDHO
        {
            [DebuggerStepThrough]
            get { return DHO as EarningSummaryDHO; }
        }

        public KeyInfo<Guid> Key
        {
            [DebuggerStepThrough]
            get { return MyDHO.Key as KeyInfo<Guid>; }
        }

        protected override EntityDLO DLO
        {
            get { return EarningSummaryDLO.Instance; }
        }

        protected override EntityDHO CreateDHO()
        {
            return new EarningSummaryDHO();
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

        public Guid EarningSummaryGUID
        {
            [DebuggerStepThrough]
            get { return MyDHO.EarningSummaryGUID; }
            set
            {
                if (EarningSummaryGUID != value)
                {
                    PrePropertySet("EarningSummaryGUID", EarningSummaryGUID, value);
                    try
                    {
                        MyDHO.EarningSummaryGUID = value;
                    }
                    finally
                    {
                        PostPropertySet("EarningSummaryGUID", value);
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

        public int Quarter
        {
            [DebuggerStepThrough]
            get { return MyDHO.Quarter; }
            set
            {
                if (Quarter != value)
                {
                    PrePropertySet("Quarter", Quarter, value);
                    try
                    {
                        MyDHO.Quarter = value;
                    }
                    finally
                    {
                        PostPropertySet("Quarter", value);
                    }
                }
            }
        }

        public int WeeksWorked
        {
            [DebuggerStepThrough]
            get { return MyDHO.WeeksWorked; }
            set
            {
                if (WeeksWorked != value)
                {
                    PrePropertySet("WeeksWorked", WeeksWorked, value);
                    try
                    {
                        MyDHO.WeeksWorked = value;
                    }
                    finally
                    {
                        PostPropertySet("WeeksWorked", value);
                    }
                }
            }
        }

        protected override void ResetAsAddedInternal()
        {
            base.ResetAsAddedInternal();
            MyDHO.EarningSummaryGUID = Guid.Empty;
            MyDHO.RecordNumber = 0;
        }

        protected override Entity NewBasedOnCurrent()
        {
            return new EarningSummary(DHO.Key);
        }

        public override List<KeyInfoBase> GetKeys()
        {
            List<KeyInfoBase> retVal = new List<KeyInfoBase>();
            retVal.Add(new KeyInfo<Guid>(EarningSummaryGUID));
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
                case "RecordNumber": return Sage.Zenvato.DataTypes.PropertyEnums.EarningSummaryProperty.RecordNumber;
                case "EarningSummaryGUID": return Sage.Zenvato.DataTypes.PropertyEnums.EarningSummaryProperty.EarningSummaryGUID;
                case "Revision": return Sage.Zenvato.DataTypes.PropertyEnums.EarningSummaryProperty.Revision;
                case "EmployeeRecordNumber": return Sage.Zenvato.DataTypes.PropertyEnums.EarningSummaryProperty.EmployeeRecordNumber;
                case "Quarter": return Sage.Zenvato.DataTypes.PropertyEnums.EarningSummaryProperty.Quarter;
                case "WeeksWorked": return Sage.Zenvato.DataTypes.PropertyEnums.EarningSummaryProperty.WeeksWorked;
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
                    OnStaticSavedEvent(typeof(EarningSummary), true, key, e.Data.Status);
                    break;
                case AMNotificationType.AMUpdate:
                    OnStaticSavedEvent(typeof(EarningSummary), false, key, e.Data.Status);
                    break;
                case AMNotificationType.AMDelete:
                    OnStaticDeletedEvent(typeof(EarningSummary), key, e.Data.Status);
                    break;
            }
        }

        protected override void OnSaved(BatchSequence sequence)
        {
            base.OnSaved(sequence);
            AMNotificationType type = IsAdded ? AMNotificationType.AMInsert : AMNotificationType.AMUpdate;
            EventDispatcher.Instance.TransmitAMNotification(typeof(EarningSummary), type, new KeyInfo<Int32>(RecordNumber), KeyAsBaseType as KeyInfo<Guid>);
        }

        protected override void OnDeleted(KeyInfoBase key, BatchSequence sequence)
        {
            base.OnDeleted(key, sequence);
            EventDispatcher.Instance.TransmitAMNotification(typeof(EarningSummary), AMNotificationType.AMDelete, new KeyInfo<Int32>(RecordNumber), KeyAsBaseType as KeyInfo<Guid>);
        }

        /// <summary>
        /// This event is fired when something creates or updates a EarningSummary.
        /// </summary>
        public static event SavedEventHandler EarningSummarySaved
        {
            add
            {
                AddStaticSavedEventHandler(value, typeof(EarningSummary));
                if (!s_registeredForLegacyEvents)
                {
                    EventDispatcher.Instance.AddNotificationHandler(OnLegacyNotificationEvent, typeof(EarningSummary));
                    s_registeredForLegacyEvents = true;
                }
            }
            remove
            {
                RemoveStaticSavedEventHandler(value, typeof(EarningSummary));
                if (!HasStaticSavedEventHandler(typeof(EarningSummary)) && !HasStaticDeletedEventHandler(typeof(EarningSummary)))
                {
                    EventDispatcher.Instance.RemoveNotificationHandler(OnLegacyNotificationEvent, typeof(EarningSummary));
                    s_registeredForLegacyEvents = false;
                }
            }
        }

        /// <summary>
        /// This event is fired when something deletes a EarningSummary.
        /// </summary>
        public static event DeletedEventHandler EarningSummaryDeleted
        {
            add
            {
                AddStaticDeletedEventHandler(value, typeof(EarningSummary));
                if (!s_registeredForLegacyEvents)
                {
                    EventDispatcher.Instance.AddNotificationHandler(OnLegacyNotificationEvent, typeof(EarningSummary));
                    s_registeredForLegacyEvents = true;
                }
            }
            remove
            {
                RemoveStaticDeletedEventHandler(value, typeof(EarningSummary));
                if (!HasStaticSavedEventHandler(typeof(EarningSummary)) && !HasStaticDeletedEventHandler(typeof(EarningSummary)))
                {
                    EventDispatcher.Instance.RemoveNotificationHandler(OnLegacyNotificationEvent, typeof(EarningSummary));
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
    /// The quarterly earnings summaries of an employee.
    /// </summary>
    public class EarningSummaryList : ZenvatoEntityList
    {
        public EarningSummaryList()
            : this(new EntityDHOList(new EarningSummaryDHODataSource()))
        {
        }

        public EarningSummaryList(EntityDHOList dhos)
            : base(dhos)
        {
        }

        protected override Enum EnumFromPropertyName(string propertyName)
        {
            return EarningSummary.EnumFromPropertyName(propertyName);
        }

        protected override Entity TransformDHO(EntityDHO dho)
        {
            return new EarningSummary(this, "Data", (EarningSummaryDHO)dho);
        }

        protected override void ResolveMyParentRelationships(Entity parent)
        {
            Employee employee = parent as Employee;
            if (employee == null)
            {
                return;
            }
            EarningSummaryDHODataSource dhoDataSource = (EarningSummaryDHODataSource)((Sage.DALRONO.RALNONO.Framework.Common.Collections.DataList)this.DataSource).DataSource;
            dhoDataSource.EmployeeRecordNumberEmployee = employee.RecordNumber;
            for (int index = 0; index < Count; index++)
            {
                this[index].EmployeeRecordNumber = employee.RecordNumber;
            }
        }

        public int Add(EarningSummary item)
        {
            return this.ListInterface.Add(item);
        }

        public void Remove(EarningSummary item)
        {
            this.ListInterface.Remove(item);
        }

        public new EarningSummary this[int index]
        {
            get { return (EarningSummary)this.ListInterface[index]; }
            set { this.ListInterface[index] = value; }
        }

        protected override void SignupForEntitySavedEvent()
        {
            if (this.ReloadKeysOnInsertedEvent || this.ReloadKeysOnUpdatedEvent)
            {
                if (!this.RegisteredForEntitySavedEvent)
                {
                    EarningSummary.EarningSummarySaved += this.EntitySavedHandler;
                    this.RegisteredForEntitySavedEvent = true;
                }
            }
            else if (this.RegisteredForEntitySavedEvent)
            {
                EarningSummary.EarningSummarySaved -= this.EntitySavedHandler;
                this.RegisteredForEntitySavedEvent = false;
            }
        }

        protected override void SignupForEntityDeletedEvent()
        {
            if (this.ReloadKeysOnDeletedEvent)
            {
                if (!this.RegisteredForEntityDeletedEvent)
                {
                    EarningSummary.EarningSummaryDeleted += this.EntityDeletedHandler;
                    this.RegisteredForEntityDeletedEvent = true;
                }
            }
            else if (this.RegisteredForEntityDeletedEvent)
            {
                EarningSummary.EarningSummaryDeleted -= this.EntityDeletedHandler;
                this.RegisteredForEntityDeletedEvent = false;
            }
        }

        protected override EntityDLO DLO
        {
            get { return EarningSummaryDLO.Instance; }
        }
    }
}
