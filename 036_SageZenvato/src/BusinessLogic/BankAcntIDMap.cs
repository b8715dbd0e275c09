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
    public partial class BankAcntIDMap : ZenvatoBusinessObject, IKeyedData<KeyInfo<int>>
    {
        public BankAcntIDMap()
        {
            MergeRule = TableMergeRule.Normal;
        }

        public BankAcntIDMap(KeyInfoBase key)
            : base(key)
        {
            MergeRule = TableMergeRule.Normal;
        }

        public BankAcntIDMap(ITracksChanges parent, string parentPropertyName)
            : base(parent, parentPropertyName)
        {
            MergeRule = TableMergeRule.Normal;
        }

        public BankAcntIDMap(BankAcntIDMapDHO dho)
        {
            SetDHO(dho);
            MergeRule = TableMergeRule.Normal;
        }

        public BankAcntIDMap(ITracksChanges parent, string parentPropertyName, BankAcntIDMapDHO dho)
            : base(parent, parentPropertyName)
        {
            SetDHO(dho);
            MergeRule = TableMergeRule.Normal;
        }

        protected BankAcntIDMapDHO MyDHO
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return DHO as BankAcntIDMapDHO; }
        }

        protected override EntityDLO DLO
        {
            get { return BankAcntIDMapDLO.Instance; }
        }

        protected override EntityDHO CreateDHO()
        {
            return new BankAcntIDMapDHO();
        }

        protected override Entity NewBasedOnCurrent()
        {
            return new BankAcntIDMap(DHO.Key);
        }

        public int RecordNumber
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

        public System.Guid BKAcctID
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.BKAcctID; }
            set
            {
                if (!object.Equals(BKAcctID, value))
                {
                    PrePropertySet("BKAcctID", BKAcctID, value);
                    try
                    {
                        MyDHO.BKAcctID = value;
                    }
                    finally
                    {
                        PostPropertySet("BKAcctID", value);
                    }
                }
            }
        }

        public System.Guid S50AcctID
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.S50AcctID; }
            set
            {
                if (!object.Equals(S50AcctID, value))
                {
                    PrePropertySet("S50AcctID", S50AcctID, value);
                    try
                    {
                        MyDHO.S50AcctID = value;
                    }
                    finally
                    {
                        PostPropertySet("S50AcctID", value);
                    }
                }
            }
        }

        public override List<KeyInfoBase> GetKeys()
        {
            List<KeyInfoBase> retVal = new List<KeyInfoBase>();
            retVal.Add(new KeyInfo<Int32>(RecordNumber));
            List<KeyInfoBase> keys = base.GetKeys();
            if (keys != null)
                retVal.AddRange(keys);
            return retVal;
        }

        public static Enum EnumFromPropertyName(string propertyName)
        {
            switch (propertyName)
            {
                case "RecordNumber": return PropertyEnums.BankAcntIDMapProperty.RecordNumber;
                case "BKAcctID": return PropertyEnums.BankAcntIDMapProperty.BKAcctID;
                case "S50AcctID": return PropertyEnums.BankAcntIDMapProperty.S50AcctID;
                default: throw new ArgumentOutOfRangeException("Property " + propertyName + " is unknown.");
            }
        }

        public static void DeleteBankAcntIDMap(Int32 recordNumber)
        {
            BankAcntIDMapDLO.Instance.Delete(new KeyInfo<Int32>(recordNumber));
        }

        public void Load(Int32 recordNumber)
        {
            base.Load(new KeyInfo<Int32>(recordNumber));
            PostPropertySet(String.Empty, null);
        }

        public static bool DoesBankAcntIDMapExist(Int32 recordNumber)
        {
            return DoesEntityExist(new KeyInfo<Int32>(recordNumber), BankAcntIDMapDLO.Instance);
        }

        private static bool s_registeredForLegacyEvents = false;

        private static void OnLegacyNotificationEvent(object sender, LegacyChangeNotificationEventArgs e)
        {
            KeyInfoBase key = e.Data.IDKey;
            switch (e.Type)
            {
                case AMNotificationType.AMInsert:
                    OnStaticSavedEvent(typeof(BankAcntIDMap), true, key, e.Data.Status);
                    break;
                case AMNotificationType.AMUpdate:
                    OnStaticSavedEvent(typeof(BankAcntIDMap), false, key, e.Data.Status);
                    break;
                case AMNotificationType.AMDelete:
                    OnStaticDeletedEvent(typeof(BankAcntIDMap), key, e.Data.Status);
                    break;
            }
        }

        protected override void OnSaved(BatchSequence sequence)
        {
            base.OnSaved(sequence);
            AMNotificationType type = IsAdded ? AMNotificationType.AMInsert : AMNotificationType.AMUpdate;
            EventDispatcher.Instance.TransmitAMNotification(typeof(BankAcntIDMap), type, new KeyInfo<Int32>(RecordNumber), KeyAsBaseType as KeyInfo<Guid>);
        }

        protected override void OnDeleted(KeyInfoBase key, BatchSequence sequence)
        {
            base.OnDeleted(key, sequence);
            EventDispatcher.Instance.TransmitAMNotification(typeof(BankAcntIDMap), AMNotificationType.AMDelete, new KeyInfo<Int32>(RecordNumber), KeyAsBaseType as KeyInfo<Guid>);
        }

        public static event SavedEventHandler BankAcntIDMapSaved
        {
            add
            {
                AddStaticSavedEventHandler(value, typeof(BankAcntIDMap));
                if (!s_registeredForLegacyEvents)
                {
                    EventDispatcher.Instance.AddNotificationHandler(OnLegacyNotificationEvent, typeof(BankAcntIDMap));
                    s_registeredForLegacyEvents = true;
                }
            }
            remove
            {
                RemoveStaticSavedEventHandler(value, typeof(BankAcntIDMap));
                if (!HasStaticSavedEventHandler(typeof(BankAcntIDMap)) && !HasStaticDeletedEventHandler(typeof(BankAcntIDMap)))
                {
                    EventDispatcher.Instance.RemoveNotificationHandler(OnLegacyNotificationEvent, typeof(BankAcntIDMap));
                    s_registeredForLegacyEvents = false;
                }
            }
        }

        public static event DeletedEventHandler BankAcntIDMapDeleted
        {
            add
            {
                AddStaticDeletedEventHandler(value, typeof(BankAcntIDMap));
                if (!s_registeredForLegacyEvents)
                {
                    EventDispatcher.Instance.AddNotificationHandler(OnLegacyNotificationEvent, typeof(BankAcntIDMap));
                    s_registeredForLegacyEvents = true;
                }
            }
            remove
            {
                RemoveStaticDeletedEventHandler(value, typeof(BankAcntIDMap));
                if (!HasStaticSavedEventHandler(typeof(BankAcntIDMap)) && !HasStaticDeletedEventHandler(typeof(BankAcntIDMap)))
                {
                    EventDispatcher.Instance.RemoveNotificationHandler(OnLegacyNotificationEvent, typeof(BankAcntIDMap));
                    s_registeredForLegacyEvents = false;
                }
            }
        }

        public KeyInfo<int> Key
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return (KeyInfo<int>)MyDHO.Key; }
        }

    }
}
