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
    public partial class SagePDSIDMap : ZenvatoBusinessObject, IKeyedData<KeyInfo<int>>
    {
        public SagePDSIDMap()
        {
            MergeRule = TableMergeRule.Normal;
        }

        public SagePDSIDMap(KeyInfoBase key)
            : base(key)
        {
            MergeRule = TableMergeRule.Normal;
        }

        public SagePDSIDMap(ITracksChanges parent, string parentPropertyName)
            : base(parent, parentPropertyName)
        {
            MergeRule = TableMergeRule.Normal;
        }

        public SagePDSIDMap(SagePDSIDMapDHO dho)
        {
            SetDHO(dho);
            MergeRule = TableMergeRule.Normal;
        }

        public SagePDSIDMap(ITracksChanges parent, string parentPropertyName, SagePDSIDMapDHO dho)
            : base(parent, parentPropertyName)
        {
            SetDHO(dho);
            MergeRule = TableMergeRule.Normal;
        }

        protected SagePDSIDMapDHO MyDHO
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return DHO as SagePDSIDMapDHO; }
        }

        protected override EntityDLO DLO
        {
            get { return SagePDSIDMapDLO.Instance; }
        }

        protected override EntityDHO CreateDHO()
        {
            return new SagePDSIDMapDHO();
        }

        protected override Entity NewBasedOnCurrent()
        {
            return new SagePDSIDMap(DHO.Key);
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

        public Guid PDSID
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.PDSID; }
            set
            {
                if (PDSID != value)
                {
                    PrePropertySet("PDSID", PDSID, value);
                    try
                    {
                        MyDHO.PDSID = value;
                    }
                    finally
                    {
                        PostPropertySet("PDSID", value);
                    }
                }
            }
        }

        public Guid S50JournalID
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.S50JournalID; }
            set
            {
                if (S50JournalID != value)
                {
                    PrePropertySet("S50JournalID", S50JournalID, value);
                    try
                    {
                        MyDHO.S50JournalID = value;
                    }
                    finally
                    {
                        PostPropertySet("S50JournalID", value);
                    }
                }
            }
        }

        public short CheckState
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.CheckState; }
            set
            {
                if (CheckState != value)
                {
                    PrePropertySet("CheckState", CheckState, value);
                    try
                    {
                        MyDHO.CheckState = value;
                    }
                    finally
                    {
                        PostPropertySet("CheckState", value);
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
                case "RecordNumber": return PropertyEnums.SagePDSIDMapProperty.RecordNumber;
                case "PDSID": return PropertyEnums.SagePDSIDMapProperty.PDSID;
                case "S50JournalID": return PropertyEnums.SagePDSIDMapProperty.S50JournalID;
                case "CheckState": return PropertyEnums.SagePDSIDMapProperty.CheckState;
                default: throw new ArgumentOutOfRangeException("Property " + propertyName + " is unknown.");
            }
        }

        public static void DeleteSagePDSIDMap(Int32 recordNumber)
        {
            SagePDSIDMapDLO.Instance.Delete(new KeyInfo<Int32>(recordNumber));
        }

        public void Load(Int32 recordNumber)
        {
            base.Load(new KeyInfo<Int32>(recordNumber));
            PostPropertySet(String.Empty, null);
        }

        public static bool DoesSagePDSIDMapExist(Int32 recordNumber)
        {
            return DoesEntityExist(new KeyInfo<Int32>(recordNumber), SagePDSIDMapDLO.Instance);
        }

        private static bool s_registeredForLegacyEvents = false;

        private static void OnLegacyNotificationEvent(object sender, LegacyChangeNotificationEventArgs e)
        {
            KeyInfoBase key = e.Data.IDKey;
            switch (e.Type)
            {
                case AMNotificationType.AMInsert:
                    OnStaticSavedEvent(typeof(SagePDSIDMap), true, key, e.Data.Status);
                    break;
                case AMNotificationType.AMUpdate:
                    OnStaticSavedEvent(typeof(SagePDSIDMap), false, key, e.Data.Status);
                    break;
                case AMNotificationType.AMDelete:
                    OnStaticDeletedEvent(typeof(SagePDSIDMap), key, e.Data.Status);
                    break;
            }
        }

        protected override void OnSaved(BatchSequence sequence)
        {
            base.OnSaved(sequence);
            AMNotificationType type = IsAdded ? AMNotificationType.AMInsert : AMNotificationType.AMUpdate;
            EventDispatcher.Instance.TransmitAMNotification(typeof(SagePDSIDMap), type, new KeyInfo<Int32>(RecordNumber), KeyAsBaseType as KeyInfo<Guid>);
        }

        protected override void OnDeleted(KeyInfoBase key, BatchSequence sequence)
        {
            base.OnDeleted(key, sequence);
            EventDispatcher.Instance.TransmitAMNotification(typeof(SagePDSIDMap), AMNotificationType.AMDelete, new KeyInfo<Int32>(RecordNumber), KeyAsBaseType as KeyInfo<Guid>);
        }

        public static event SavedEventHandler SagePDSIDMapSaved
        {
            add
            {
                AddStaticSavedEventHandler(value, typeof(SagePDSIDMap));
                if (!s_registeredForLegacyEvents)
                {
                    EventDispatcher.Instance.AddNotificationHandler(OnLegacyNotificationEvent, typeof(SagePDSIDMap));
                    s_registeredForLegacyEvents = true;
                }
            }
            remove
            {
                RemoveStaticSavedEventHandler(value, typeof(SagePDSIDMap));
                if (!HasStaticSavedEventHandler(typeof(SagePDSIDMap)) && !HasStaticDeletedEventHandler(typeof(SagePDSIDMap)))
                {
                    EventDispatcher.Instance.RemoveNotificationHandler(OnLegacyNotificationEvent, typeof(SagePDSIDMap));
                    s_registeredForLegacyEvents = false;
                }
            }
        }

        public static event DeletedEventHandler SagePDSIDMapDeleted
        {
            add
            {
                AddStaticDeletedEventHandler(value, typeof(SagePDSIDMap));
                if (!s_registeredForLegacyEvents)
                {
                    EventDispatcher.Instance.AddNotificationHandler(OnLegacyNotificationEvent, typeof(SagePDSIDMap));
                    s_registeredForLegacyEvents = true;
                }
            }
            remove
            {
                RemoveStaticDeletedEventHandler(value, typeof(SagePDSIDMap));
                if (!HasStaticSavedEventHandler(typeof(SagePDSIDMap)) && !HasStaticDeletedEventHandler(typeof(SagePDSIDMap)))
                {
                    EventDispatcher.Instance.RemoveNotificationHandler(OnLegacyNotificationEvent, typeof(SagePDSIDMap));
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
