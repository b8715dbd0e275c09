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
    public partial class BelviVanAcntIDMap : ZenvatoBusinessObject, IKeyedData<KeyInfo<int>>
    {
        public BelviVanAcntIDMap()
        {
            MergeRule = TableMergeRule.Normal;
        }

        public BelviVanAcntIDMap(KeyInfoBase key)
            : base(key)
        {
            MergeRule = TableMergeRule.Normal;
        }

        public BelviVanAcntIDMap(ITracksChanges parent, string parentPropertyName)
            : base(parent, parentPropertyName)
        {
            MergeRule = TableMergeRule.Normal;
        }

        public BelviVanAcntIDMap(BelviVanAcntIDMapDHO dho)
        {
            SetDHO(dho);
            MergeRule = TableMergeRule.Normal;
        }

        public BelviVanAcntIDMap(ITracksChanges parent, string parentPropertyName, BelviVanAcntIDMapDHO dho)
            : base(parent, parentPropertyName)
        {
            SetDHO(dho);
            MergeRule = TableMergeRule.Normal;
        }

        protected BelviVanAcntIDMapDHO MyDHO
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return DHO as BelviVanAcntIDMapDHO; }
        }

        protected override EntityDLO DLO
        {
            get { return BelviVanAcntIDMapDLO.Instance; }
        }

        protected override EntityDHO CreateDHO()
        {
            return new BelviVanAcntIDMapDHO();
        }

        protected override Entity NewBasedOnCurrent()
        {
            return new BelviVanAcntIDMap(DHO.Key);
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

        public Guid BelviVanAcntID
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.BelviVanAcntID; }
            set
            {
                if (BelviVanAcntID != value)
                {
                    PrePropertySet("BelviVanAcntID", BelviVanAcntID, value);
                    try
                    {
                        MyDHO.BelviVanAcntID = value;
                    }
                    finally
                    {
                        PostPropertySet("BelviVanAcntID", value);
                    }
                }
            }
        }

        public Guid AccountID
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.AccountID; }
            set
            {
                if (AccountID != value)
                {
                    PrePropertySet("AccountID", AccountID, value);
                    try
                    {
                        MyDHO.AccountID = value;
                    }
                    finally
                    {
                        PostPropertySet("AccountID", value);
                    }
                }
            }
        }

        public override List<KeyInfoBase> GetKeys()
        {
            List<KeyInfoBase> retVal = new List<KeyInfoBase>();
            retVal.Add(new KeyInfo<Int32>(RecordNumber));
            retVal.Add(new KeyInfo<Guid>(BelviVanAcntID));
            List<KeyInfoBase> keys = base.GetKeys();
            if (keys != null)
                retVal.AddRange(keys);
            return retVal;
        }

        public static Enum EnumFromPropertyName(string propertyName)
        {
            switch (propertyName)
            {
                case "RecordNumber": return PropertyEnums.BelviVanAcntIDMapProperty.RecordNumber;
                case "BelviVanAcntID": return PropertyEnums.BelviVanAcntIDMapProperty.BelviVanAcntID;
                case "AccountID": return PropertyEnums.BelviVanAcntIDMapProperty.AccountID;
                default: throw new ArgumentOutOfRangeException("Property " + propertyName + " is unknown.");
            }
        }

        public static void DeleteBelviVanAcntIDMap(Int32 recordNumber)
        {
            BelviVanAcntIDMapDLO.Instance.Delete(new KeyInfo<Int32>(recordNumber));
        }

        public void Load(Int32 recordNumber)
        {
            base.Load(new KeyInfo<Int32>(recordNumber));
            PostPropertySet(String.Empty, null);
        }

        public static bool DoesBelviVanAcntIDMapExist(Int32 recordNumber)
        {
            return DoesEntityExist(new KeyInfo<Int32>(recordNumber), BelviVanAcntIDMapDLO.Instance);
        }

        public static void DeleteBelviVanAcntIDMap(Guid belviVanAcntID)
        {
            BelviVanAcntIDMapDLO.Instance.Delete(new KeyInfo<Guid>(belviVanAcntID));
        }

        public void Load(Guid belviVanAcntID)
        {
            base.Load(new KeyInfo<Guid>(belviVanAcntID));
            PostPropertySet(String.Empty, null);
        }

        public static bool DoesBelviVanAcntIDMapExist(Guid belviVanAcntID)
        {
            return DoesEntityExist(new KeyInfo<Guid>(belviVanAcntID), BelviVanAcntIDMapDLO.Instance);
        }

        private static bool s_registeredForLegacyEvents = false;

        private static void OnLegacyNotificationEvent(object sender, LegacyChangeNotificationEventArgs e)
        {
            KeyInfoBase key = e.Data.IDKey;
            switch (e.Type)
            {
                case AMNotificationType.AMInsert:
                    OnStaticSavedEvent(typeof(BelviVanAcntIDMap), true, key, e.Data.Status);
                    break;
                case AMNotificationType.AMUpdate:
                    OnStaticSavedEvent(typeof(BelviVanAcntIDMap), false, key, e.Data.Status);
                    break;
                case AMNotificationType.AMDelete:
                    OnStaticDeletedEvent(typeof(BelviVanAcntIDMap), key, e.Data.Status);
                    break;
            }
        }

        protected override void OnSaved(BatchSequence sequence)
        {
            base.OnSaved(sequence);
            AMNotificationType type = IsAdded ? AMNotificationType.AMInsert : AMNotificationType.AMUpdate;
            EventDispatcher.Instance.TransmitAMNotification(typeof(BelviVanAcntIDMap), type, new KeyInfo<Int32>(RecordNumber), KeyAsBaseType as KeyInfo<Guid>);
        }

        protected override void OnDeleted(KeyInfoBase key, BatchSequence sequence)
        {
            base.OnDeleted(key, sequence);
            EventDispatcher.Instance.TransmitAMNotification(typeof(BelviVanAcntIDMap), AMNotificationType.AMDelete, new KeyInfo<Int32>(RecordNumber), KeyAsBaseType as KeyInfo<Guid>);
        }

        public static event SavedEventHandler BelviVanAcntIDMapSaved
        {
            add
            {
                AddStaticSavedEventHandler(value, typeof(BelviVanAcntIDMap));
                if (!s_registeredForLegacyEvents)
                {
                    EventDispatcher.Instance.AddNotificationHandler(OnLegacyNotificationEvent, typeof(BelviVanAcntIDMap));
                    s_registeredForLegacyEvents = true;
                }
            }
            remove
            {
                RemoveStaticSavedEventHandler(value, typeof(BelviVanAcntIDMap));
                if (!HasStaticSavedEventHandler(typeof(BelviVanAcntIDMap)) && !HasStaticDeletedEventHandler(typeof(BelviVanAcntIDMap)))
                {
                    EventDispatcher.Instance.RemoveNotificationHandler(OnLegacyNotificationEvent, typeof(BelviVanAcntIDMap));
                    s_registeredForLegacyEvents = false;
                }
            }
        }

        public static event DeletedEventHandler BelviVanAcntIDMapDeleted
        {
            add
            {
                AddStaticDeletedEventHandler(value, typeof(BelviVanAcntIDMap));
                if (!s_registeredForLegacyEvents)
                {
                    EventDispatcher.Instance.AddNotificationHandler(OnLegacyNotificationEvent, typeof(BelviVanAcntIDMap));
                    s_registeredForLegacyEvents = true;
                }
            }
            remove
            {
                RemoveStaticDeletedEventHandler(value, typeof(BelviVanAcntIDMap));
                if (!HasStaticSavedEventHandler(typeof(BelviVanAcntIDMap)) && !HasStaticDeletedEventHandler(typeof(BelviVanAcntIDMap)))
                {
                    EventDispatcher.Instance.RemoveNotificationHandler(OnLegacyNotificationEvent, typeof(BelviVanAcntIDMap));
                    s_registeredForLegacyEvents = false;
                }
            }
        }

        public KeyInfo<int> Key
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return (KeyInfo<int>)MyDHO.Key; }
        }

        /// <summary>
        /// The record number of the map whose <paramref name="propertyName"/> column holds
        /// <paramref name="value"/>, or 0 when there is none.
        /// </summary>
        private static int FindRecordNumber(string propertyName, Guid value)
        {
            EntityDLO dlo = BelviVanAcntIDMapDLO.Instance;
            using (DbOperationContext operation = DbManager.Instance.GetOperationContext(true))
            {
                System.Data.IDbCommand command = operation.CreateCommand();
                command.CommandText = "SELECT " + dlo.ColumnNameFromProperty("RecordNumber") + " FROM " + dlo.TableName +
                    " WHERE " + dlo.ColumnNameFromProperty(propertyName) + " = ?";
                EntityDLO.AddGuidParameter(command, ":" + propertyName, value);
                object result = command.ExecuteScalar();
                return (result == null || result is DBNull) ? 0 : Convert.ToInt32(result);
            }
        }

        /// <summary>
        /// Loads the map of a local account; throws <see cref="RecordNotFoundException"/> when
        /// the account has none.
        /// </summary>
        public static BelviVanAcntIDMap LoadByAccountID(Guid accountID)
        {
            int recordNumber = FindRecordNumber("AccountID", accountID);
            if (recordNumber == 0)
                throw new RecordNotFoundException(accountID.ToString(), "No account map for the account.");
            return new BelviVanAcntIDMap(new KeyInfo<int>(recordNumber));
        }

    }
}
