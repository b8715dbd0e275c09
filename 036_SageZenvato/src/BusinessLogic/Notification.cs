using System;
using System.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.BusinessLogic.Collections;
using Sage.Zenvato.BusinessLogic.Legacy;
using Sage.Zenvato.DataAccess;
using Sage.Zenvato.DataTypes;
using PropertyEnums = Sage.Zenvato.DataTypes.PropertyEnums;

namespace Sage.Zenvato.BusinessLogic
{
    public partial class Notification : ZenvatoBusinessObject, IKeyedData<KeyInfo<Guid>>
    {
        public Notification()
        {
            MergeRule = TableMergeRule.Normal;
        }

        public Notification(KeyInfoBase key)
            : base(key)
        {
            MergeRule = TableMergeRule.Normal;
        }

        public Notification(ITracksChanges parent, string parentPropertyName)
            : base(parent, parentPropertyName)
        {
            MergeRule = TableMergeRule.Normal;
        }

        public Notification(NotificationDHO dho)
        {
            SetDHO(dho);
            MergeRule = TableMergeRule.Normal;
        }

        public Notification(ITracksChanges parent, string parentPropertyName, NotificationDHO dho)
            : base(parent, parentPropertyName)
        {
            SetDHO(dho);
            MergeRule = TableMergeRule.Normal;
        }

        protected NotificationDHO MyDHO
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return DHO as NotificationDHO; }
        }

        protected override EntityDLO DLO
        {
            get { return NotificationDLO.Instance; }
        }

        protected override EntityDHO CreateDHO()
        {
            return new NotificationDHO();
        }

        protected override Entity NewBasedOnCurrent()
        {
            return new Notification(DHO.Key);
        }

        public Int32 RecordNumber
        {
            [System.Diagnostics.DebuggerStepThrough]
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
            [System.Diagnostics.DebuggerStepThrough]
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

        public Int32 Status
        {
            [System.Diagnostics.DebuggerStepThrough]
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

        public Guid UserGuidKey
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.UserGuidKey; }
            set
            {
                if (UserGuidKey != value)
                {
                    PrePropertySet("UserGuidKey", UserGuidKey, value);
                    try
                    {
                        MyDHO.UserGuidKey = value;
                    }
                    finally
                    {
                        PostPropertySet("UserGuidKey", value);
                    }
                }
            }
        }

        public Int32 AlertType
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.AlertType; }
            set
            {
                if (AlertType != value)
                {
                    PrePropertySet("AlertType", AlertType, value);
                    try
                    {
                        MyDHO.AlertType = value;
                    }
                    finally
                    {
                        PostPropertySet("AlertType", value);
                    }
                }
            }
        }

        public DateTime InsertDateTime
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.InsertDateTime; }
            set
            {
                if (InsertDateTime != value)
                {
                    PrePropertySet("InsertDateTime", InsertDateTime, value);
                    try
                    {
                        MyDHO.InsertDateTime = value;
                    }
                    finally
                    {
                        PostPropertySet("InsertDateTime", value);
                    }
                }
            }
        }

        public string ModifiedBy
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.ModifiedBy; }
            set
            {
                if (ModifiedBy != value)
                {
                    PrePropertySet("ModifiedBy", ModifiedBy, value);
                    try
                    {
                        MyDHO.ModifiedBy = value;
                    }
                    finally
                    {
                        PostPropertySet("ModifiedBy", value);
                    }
                }
            }
        }

        public DateTime ModifyDateTime
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.ModifyDateTime; }
            set
            {
                if (ModifyDateTime != value)
                {
                    PrePropertySet("ModifyDateTime", ModifyDateTime, value);
                    try
                    {
                        MyDHO.ModifyDateTime = value;
                    }
                    finally
                    {
                        PostPropertySet("ModifyDateTime", value);
                    }
                }
            }
        }

        public Int32 PostOrder
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.PostOrder; }
            set
            {
                if (PostOrder != value)
                {
                    PrePropertySet("PostOrder", PostOrder, value);
                    try
                    {
                        MyDHO.PostOrder = value;
                    }
                    finally
                    {
                        PostPropertySet("PostOrder", value);
                    }
                }
            }
        }

        public Int32 MessageKey
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.MessageKey; }
            set
            {
                if (MessageKey != value)
                {
                    PrePropertySet("MessageKey", MessageKey, value);
                    try
                    {
                        MyDHO.MessageKey = value;
                    }
                    finally
                    {
                        PostPropertySet("MessageKey", value);
                    }
                }
            }
        }

        public Int32 AdditionalMessageKey
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.AdditionalMessageKey; }
            set
            {
                if (AdditionalMessageKey != value)
                {
                    PrePropertySet("AdditionalMessageKey", AdditionalMessageKey, value);
                    try
                    {
                        MyDHO.AdditionalMessageKey = value;
                    }
                    finally
                    {
                        PostPropertySet("AdditionalMessageKey", value);
                    }
                }
            }
        }

        public string RuleDescription
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.RuleDescription; }
            set
            {
                if (RuleDescription != value)
                {
                    PrePropertySet("RuleDescription", RuleDescription, value);
                    try
                    {
                        MyDHO.RuleDescription = value;
                    }
                    finally
                    {
                        PostPropertySet("RuleDescription", value);
                    }
                }
            }
        }

        public override List<KeyInfoBase> GetKeys()
        {
            List<KeyInfoBase> retVal = new List<KeyInfoBase>();
            retVal.Add(new KeyInfo<Int32>(RecordNumber));
            retVal.Add(new KeyInfo<Guid>(Guid));
            List<KeyInfoBase> keys = base.GetKeys();
            if (keys != null)
                retVal.AddRange(keys);
            return retVal;
        }

        public static Enum EnumFromPropertyName(string propertyName)
        {
            switch (propertyName)
            {
                case "RecordNumber": return PropertyEnums.NotificationProperty.RecordNumber;
                case "Guid": return PropertyEnums.NotificationProperty.Guid;
                case "Status": return PropertyEnums.NotificationProperty.Status;
                case "UserGuidKey": return PropertyEnums.NotificationProperty.UserGuidKey;
                case "AlertType": return PropertyEnums.NotificationProperty.AlertType;
                case "InsertDateTime": return PropertyEnums.NotificationProperty.InsertDateTime;
                case "ModifiedBy": return PropertyEnums.NotificationProperty.ModifiedBy;
                case "ModifyDateTime": return PropertyEnums.NotificationProperty.ModifyDateTime;
                case "PostOrder": return PropertyEnums.NotificationProperty.PostOrder;
                case "MessageKey": return PropertyEnums.NotificationProperty.MessageKey;
                case "AdditionalMessageKey": return PropertyEnums.NotificationProperty.AdditionalMessageKey;
                case "RuleDescription": return PropertyEnums.NotificationProperty.RuleDescription;
                default: throw new ArgumentOutOfRangeException("Property " + propertyName + " is unknown.");
            }
        }

        public static void DeleteNotification(Int32 recordNumber)
        {
            NotificationDLO.Instance.Delete(new KeyInfo<Int32>(recordNumber));
        }

        public void Load(Int32 recordNumber)
        {
            base.Load(new KeyInfo<Int32>(recordNumber));
            PostPropertySet(String.Empty, null);
        }

        public static bool DoesNotificationExist(Int32 recordNumber)
        {
            return DoesEntityExist(new KeyInfo<Int32>(recordNumber), NotificationDLO.Instance);
        }

        public static void DeleteNotification(Guid guid)
        {
            NotificationDLO.Instance.Delete(new KeyInfo<Guid>(guid));
        }

        public void Load(Guid guid)
        {
            base.Load(new KeyInfo<Guid>(guid));
            PostPropertySet(String.Empty, null);
        }

        public static bool DoesNotificationExist(Guid guid)
        {
            return DoesEntityExist(new KeyInfo<Guid>(guid), NotificationDLO.Instance);
        }

        private static bool s_registeredForLegacyEvents = false;

        private static void OnLegacyNotificationEvent(object sender, LegacyChangeNotificationEventArgs e)
        {
            KeyInfo<Guid> key = new KeyInfo<Guid>(e.Data.GuidKey);
            switch (e.Type)
            {
                case AMNotificationType.AMInsert:
                    OnStaticSavedEvent(typeof(Notification), true, key, e.Data.Status);
                    break;
                case AMNotificationType.AMUpdate:
                    OnStaticSavedEvent(typeof(Notification), false, key, e.Data.Status);
                    break;
                case AMNotificationType.AMDelete:
                    OnStaticDeletedEvent(typeof(Notification), key, e.Data.Status);
                    break;
            }
        }

        protected override void OnSaved(BatchSequence sequence)
        {
            base.OnSaved(sequence);
            AMNotificationType type = IsAdded ? AMNotificationType.AMInsert : AMNotificationType.AMUpdate;
            EventDispatcher.Instance.TransmitAMNotification(typeof(Notification), type, new KeyInfo<Int32>(RecordNumber), KeyAsBaseType as KeyInfo<Guid>);
        }

        protected override void OnDeleted(KeyInfoBase key, BatchSequence sequence)
        {
            base.OnDeleted(key, sequence);
            EventDispatcher.Instance.TransmitAMNotification(typeof(Notification), AMNotificationType.AMDelete, new KeyInfo<Int32>(RecordNumber), KeyAsBaseType as KeyInfo<Guid>);
        }

        public static event SavedEventHandler NotificationSaved
        {
            add
            {
                AddStaticSavedEventHandler(value, typeof(Notification));
                if (!s_registeredForLegacyEvents)
                {
                    EventDispatcher.Instance.AddNotificationHandler(OnLegacyNotificationEvent, typeof(Notification));
                    s_registeredForLegacyEvents = true;
                }
            }
            remove
            {
                RemoveStaticSavedEventHandler(value, typeof(Notification));
                if (!HasStaticSavedEventHandler(typeof(Notification)) && !HasStaticDeletedEventHandler(typeof(Notification)))
                {
                    EventDispatcher.Instance.RemoveNotificationHandler(OnLegacyNotificationEvent, typeof(Notification));
                    s_registeredForLegacyEvents = false;
                }
            }
        }

        public static event DeletedEventHandler NotificationDeleted
        {
            add
            {
                AddStaticDeletedEventHandler(value, typeof(Notification));
                if (!s_registeredForLegacyEvents)
                {
                    EventDispatcher.Instance.AddNotificationHandler(OnLegacyNotificationEvent, typeof(Notification));
                    s_registeredForLegacyEvents = true;
                }
            }
            remove
            {
                RemoveStaticDeletedEventHandler(value, typeof(Notification));
                if (!HasStaticSavedEventHandler(typeof(Notification)) && !HasStaticDeletedEventHandler(typeof(Notification)))
                {
                    EventDispatcher.Instance.RemoveNotificationHandler(OnLegacyNotificationEvent, typeof(Notification));
                    s_registeredForLegacyEvents = false;
                }
            }
        }

        public KeyInfo<Guid> Key
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return (KeyInfo<Guid>)MyDHO.Key; }
        }

        /// <summary>
        /// Deletes every notification addressed to a user (when the user is deleted).
        /// </summary>
        public static void DeleteNotificationsForUser(DbOperationContext dbOperation, Guid userGuid)
        {
            EntityDLO dlo = NotificationDLO.Instance;
            System.Data.IDbCommand command = dbOperation.CreateCommand();
            command.CommandText = "DELETE FROM " + dlo.TableName + " WHERE " + dlo.ColumnNameFromProperty("UserGuidKey") + " = ?";
            System.Data.IDbDataParameter param = command.CreateParameter();
            param.DbType = System.Data.DbType.Guid;
            param.Value = userGuid;
            command.Parameters.Add(param);
            command.ExecuteNonQuery();
        }

    }
}
