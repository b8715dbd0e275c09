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
    /// A raise of one of an employee's pay rates (old and new amount, date, note), over RaiseHistoryDHO/DLO.
    /// </summary>
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.DLOClass, typeof(RaiseHistoryDLO))]
    public partial class RaiseHistory : ZenvatoBusinessObject, IKeyedData<KeyInfo<Guid>>
    {
        public RaiseHistory()
        {
            MergeRule = TableMergeRule.Normal;
        }

        public RaiseHistory(KeyInfoBase key)
            : base(key)
        {
            MergeRule = TableMergeRule.Normal;
        }

        public RaiseHistory(ITracksChanges parent, string parentPropertyName)
            : base(parent, parentPropertyName)
        {
            MergeRule = TableMergeRule.Normal;
        }

        public RaiseHistory(RaiseHistoryDHO dho)
        {
            SetDHO(dho);
            MergeRule = TableMergeRule.Normal;
        }

        public RaiseHistory(ITracksChanges parent, string parentPropertyName, RaiseHistoryDHO dho)
            : base(parent, parentPropertyName)
        {
            SetDHO(dho);
            MergeRule = TableMergeRule.Normal;
        }

        protected RaiseHistoryDHO MyDHO
        {
            [DebuggerStepThrough]
            get { return DHO as RaiseHistoryDHO; }
        }

        public KeyInfo<Guid> Key
        {
            [DebuggerStepThrough]
            get { return MyDHO.Key as KeyInfo<Guid>; }
        }

        protected override EntityDLO DLO
        {
            get { return RaiseHistoryDLO.Instance; }
        }

        protected override EntityDHO CreateDHO()
        {
            return new RaiseHistoryDHO();
        }

        public decimal BaseAmount
        {
            [DebuggerStepThrough]
            get { return MyDHO.BaseAmount; }
            set
            {
                if (BaseAmount != value)
                {
                    PrePropertySet("BaseAmount", BaseAmount, value);
                    try
                    {
                        MyDHO.BaseAmount = value;
                    }
                    finally
                    {
                        PostPropertySet("BaseAmount", value);
                    }
                }
            }
        }

        public DateTime? DateLastRaise
        {
            [DebuggerStepThrough]
            get { return MyDHO.DateLastRaise; }
            set
            {
                if (DateLastRaise != value)
                {
                    PrePropertySet("DateLastRaise", DateLastRaise, value);
                    try
                    {
                        MyDHO.DateLastRaise = value;
                    }
                    finally
                    {
                        PostPropertySet("DateLastRaise", value);
                    }
                }
            }
        }

        public int EmpRecordNumber
        {
            [DebuggerStepThrough]
            get { return MyDHO.EmpRecordNumber; }
            set
            {
                if (EmpRecordNumber != value)
                {
                    PrePropertySet("EmpRecordNumber", EmpRecordNumber, value);
                    try
                    {
                        MyDHO.EmpRecordNumber = value;
                    }
                    finally
                    {
                        PostPropertySet("EmpRecordNumber", value);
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

        public decimal NewAmount
        {
            [DebuggerStepThrough]
            get { return MyDHO.NewAmount; }
            set
            {
                if (NewAmount != value)
                {
                    PrePropertySet("NewAmount", NewAmount, value);
                    try
                    {
                        MyDHO.NewAmount = value;
                    }
                    finally
                    {
                        PostPropertySet("NewAmount", value);
                    }
                }
            }
        }

        public decimal RaiseAmount
        {
            [DebuggerStepThrough]
            get { return MyDHO.RaiseAmount; }
            set
            {
                if (RaiseAmount != value)
                {
                    PrePropertySet("RaiseAmount", RaiseAmount, value);
                    try
                    {
                        MyDHO.RaiseAmount = value;
                    }
                    finally
                    {
                        PostPropertySet("RaiseAmount", value);
                    }
                }
            }
        }

        public string RaiseNote
        {
            [DebuggerStepThrough]
            get { return MyDHO.RaiseNote; }
            set
            {
                if (RaiseNote != value)
                {
                    PrePropertySet("RaiseNote", RaiseNote, value);
                    try
                    {
                        MyDHO.RaiseNote = value;
                    }
                    finally
                    {
                        PostPropertySet("RaiseNote", value);
                    }
                }
            }
        }

        public decimal RaisePercent
        {
            [DebuggerStepThrough]
            get { return MyDHO.RaisePercent; }
            set
            {
                if (RaisePercent != value)
                {
                    PrePropertySet("RaisePercent", RaisePercent, value);
                    try
                    {
                        MyDHO.RaisePercent = value;
                    }
                    finally
                    {
                        PostPropertySet("RaisePercent", value);
                    }
                }
            }
        }

        public uint Rate
        {
            [DebuggerStepThrough]
            get { return MyDHO.Rate; }
            set
            {
                if (Rate != value)
                {
                    PrePropertySet("Rate", Rate, value);
                    try
                    {
                        MyDHO.Rate = value;
                    }
                    finally
                    {
                        PostPropertySet("Rate", value);
                    }
                }
            }
        }

        protected override void ResetAsAddedInternal()
        {
            base.ResetAsAddedInternal();
            MyDHO.Guid = Guid.Empty;
        }

        protected override Entity NewBasedOnCurrent()
        {
            return new RaiseHistory(DHO.Key);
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
                case "BaseAmount": return Sage.Zenvato.DataTypes.PropertyEnums.RaiseHistoryProperty.BaseAmount;
                case "DateLastRaise": return Sage.Zenvato.DataTypes.PropertyEnums.RaiseHistoryProperty.DateLastRaise;
                case "EmpRecordNumber": return Sage.Zenvato.DataTypes.PropertyEnums.RaiseHistoryProperty.EmpRecordNumber;
                case "Guid": return Sage.Zenvato.DataTypes.PropertyEnums.RaiseHistoryProperty.Guid;
                case "NewAmount": return Sage.Zenvato.DataTypes.PropertyEnums.RaiseHistoryProperty.NewAmount;
                case "RaiseAmount": return Sage.Zenvato.DataTypes.PropertyEnums.RaiseHistoryProperty.RaiseAmount;
                case "RaiseNote": return Sage.Zenvato.DataTypes.PropertyEnums.RaiseHistoryProperty.RaiseNote;
                case "RaisePercent": return Sage.Zenvato.DataTypes.PropertyEnums.RaiseHistoryProperty.RaisePercent;
                case "Rate": return Sage.Zenvato.DataTypes.PropertyEnums.RaiseHistoryProperty.Rate;
                case "Revision": return Sage.Zenvato.DataTypes.PropertyEnums.RaiseHistoryProperty.Revision;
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
                    OnStaticSavedEvent(typeof(RaiseHistory), true, key, e.Data.Status);
                    break;
                case AMNotificationType.AMUpdate:
                    OnStaticSavedEvent(typeof(RaiseHistory), false, key, e.Data.Status);
                    break;
                case AMNotificationType.AMDelete:
                    OnStaticDeletedEvent(typeof(RaiseHistory), key, e.Data.Status);
                    break;
            }
        }

        protected override void OnSaved(BatchSequence sequence)
        {
            base.OnSaved(sequence);
            AMNotificationType type = IsAdded ? AMNotificationType.AMInsert : AMNotificationType.AMUpdate;
            EventDispatcher.Instance.TransmitAMNotification(typeof(RaiseHistory), type, new KeyInfo<Guid>(Guid), KeyAsBaseType as KeyInfo<Guid>);
        }

        protected override void OnDeleted(KeyInfoBase key, BatchSequence sequence)
        {
            base.OnDeleted(key, sequence);
            EventDispatcher.Instance.TransmitAMNotification(typeof(RaiseHistory), AMNotificationType.AMDelete, new KeyInfo<Guid>(Guid), KeyAsBaseType as KeyInfo<Guid>);
        }

        /// <summary>
        /// This event is fired when something creates or updates a RaiseHistory.
        /// </summary>
        public static event SavedEventHandler RaiseHistorySaved
        {
            add
            {
                AddStaticSavedEventHandler(value, typeof(RaiseHistory));
                if (!s_registeredForLegacyEvents)
                {
                    EventDispatcher.Instance.AddNotificationHandler(OnLegacyNotificationEvent, typeof(RaiseHistory));
                    s_registeredForLegacyEvents = true;
                }
            }
            remove
            {
                RemoveStaticSavedEventHandler(value, typeof(RaiseHistory));
                if (!HasStaticSavedEventHandler(typeof(RaiseHistory)) && !HasStaticDeletedEventHandler(typeof(RaiseHistory)))
                {
                    EventDispatcher.Instance.RemoveNotificationHandler(OnLegacyNotificationEvent, typeof(RaiseHistory));
                    s_registeredForLegacyEvents = false;
                }
            }
        }

        /// <summary>
        /// This event is fired when something deletes a RaiseHistory.
        /// </summary>
        public static event DeletedEventHandler RaiseHistoryDeleted
        {
            add
            {
                AddStaticDeletedEventHandler(value, typeof(RaiseHistory));
                if (!s_registeredForLegacyEvents)
                {
                    EventDispatcher.Instance.AddNotificationHandler(OnLegacyNotificationEvent, typeof(RaiseHistory));
                    s_registeredForLegacyEvents = true;
                }
            }
            remove
            {
                RemoveStaticDeletedEventHandler(value, typeof(RaiseHistory));
                if (!HasStaticSavedEventHandler(typeof(RaiseHistory)) && !HasStaticDeletedEventHandler(typeof(RaiseHistory)))
                {
                    EventDispatcher.Instance.RemoveNotificationHandler(OnLegacyNotificationEvent, typeof(RaiseHistory));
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
    /// The raise history of an employee.
    /// </summary>
    public class RaiseHistoryList : ZenvatoEntityList
    {
        public RaiseHistoryList(EntityDHOList dhos)
            : base(dhos)
        {
        }

        protected override Enum EnumFromPropertyName(string propertyName)
        {
            return RaiseHistory.EnumFromPropertyName(propertyName);
        }

        protected override Entity TransformDHO(EntityDHO dho)
        {
            return new RaiseHistory(this, "Data", (RaiseHistoryDHO)dho);
        }

        protected override void ResolveMyParentRelationships(Entity parent)
        {
            Employee employee = parent as Employee;
            if (employee == null)
            {
                return;
            }
            for (int index = 0; index < Count; index++)
            {
                this[index].EmpRecordNumber = employee.RecordNumber;
            }
        }

        public int Add(RaiseHistory item)
        {
            return this.ListInterface.Add(item);
        }

        public void Remove(RaiseHistory item)
        {
            this.ListInterface.Remove(item);
        }

        public new RaiseHistory this[int index]
        {
            get { return (RaiseHistory)this.ListInterface[index]; }
            set { this.ListInterface[index] = value; }
        }

        protected override void SignupForEntitySavedEvent()
        {
            if (this.ReloadKeysOnInsertedEvent || this.ReloadKeysOnUpdatedEvent)
            {
                if (!this.RegisteredForEntitySavedEvent)
                {
                    RaiseHistory.RaiseHistorySaved += this.EntitySavedHandler;
                    this.RegisteredForEntitySavedEvent = true;
                }
            }
            else if (this.RegisteredForEntitySavedEvent)
            {
                RaiseHistory.RaiseHistorySaved -= this.EntitySavedHandler;
                this.RegisteredForEntitySavedEvent = false;
            }
        }

        protected override void SignupForEntityDeletedEvent()
        {
            if (this.ReloadKeysOnDeletedEvent)
            {
                if (!this.RegisteredForEntityDeletedEvent)
                {
                    RaiseHistory.RaiseHistoryDeleted += this.EntityDeletedHandler;
                    this.RegisteredForEntityDeletedEvent = true;
                }
            }
            else if (this.RegisteredForEntityDeletedEvent)
            {
                RaiseHistory.RaiseHistoryDeleted -= this.EntityDeletedHandler;
                this.RegisteredForEntityDeletedEvent = false;
            }
        }

        protected override EntityDLO DLO
        {
            get { return RaiseHistoryDLO.Instance; }
        }
    }
}
