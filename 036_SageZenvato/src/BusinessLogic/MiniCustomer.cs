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
    public partial class MiniCustomer : ZenvatoBusinessObject, IKeyedData<KeyInfo<Guid>>
    {
        public MiniCustomer()
        {
            MergeRule = TableMergeRule.Normal;
        }

        public MiniCustomer(KeyInfoBase key)
            : base(key)
        {
            MergeRule = TableMergeRule.Normal;
        }

        public MiniCustomer(ITracksChanges parent, string parentPropertyName)
            : base(parent, parentPropertyName)
        {
            MergeRule = TableMergeRule.Normal;
        }

        public MiniCustomer(MiniCustomerDHO dho)
        {
            SetDHO(dho);
            MergeRule = TableMergeRule.Normal;
        }

        public MiniCustomer(ITracksChanges parent, string parentPropertyName, MiniCustomerDHO dho)
            : base(parent, parentPropertyName)
        {
            SetDHO(dho);
            MergeRule = TableMergeRule.Normal;
        }

        protected MiniCustomerDHO MyDHO
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return DHO as MiniCustomerDHO; }
        }

        protected override EntityDLO DLO
        {
            get { return MiniCustomerDLO.Instance; }
        }

        protected override EntityDHO CreateDHO()
        {
            return new MiniCustomerDHO();
        }

        protected override Entity NewBasedOnCurrent()
        {
            return new MiniCustomer(DHO.Key);
        }

        public string Description
        {
            [System.Diagnostics.DebuggerStepThrough]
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

        public string ID
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.ID; }
            set
            {
                if (ID != value)
                {
                    PrePropertySet("ID", ID, value);
                    try
                    {
                        MyDHO.ID = value;
                    }
                    finally
                    {
                        PostPropertySet("ID", value);
                    }
                }
            }
        }

        public bool Inactive
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.Inactive; }
            set
            {
                if (Inactive != value)
                {
                    PrePropertySet("Inactive", Inactive, value);
                    try
                    {
                        MyDHO.Inactive = value;
                    }
                    finally
                    {
                        PostPropertySet("Inactive", value);
                    }
                }
            }
        }

        public string PhoneNumber
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.PhoneNumber; }
            set
            {
                if (PhoneNumber != value)
                {
                    PrePropertySet("PhoneNumber", PhoneNumber, value);
                    try
                    {
                        MyDHO.PhoneNumber = value;
                    }
                    finally
                    {
                        PostPropertySet("PhoneNumber", value);
                    }
                }
            }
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

        public override List<KeyInfoBase> GetKeys()
        {
            List<KeyInfoBase> retVal = new List<KeyInfoBase>();
            retVal.Add(new KeyInfo<String>(ID));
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
                case "Description": return PropertyEnums.MiniCustomerProperty.Description;
                case "Guid": return PropertyEnums.MiniCustomerProperty.Guid;
                case "ID": return PropertyEnums.MiniCustomerProperty.ID;
                case "Inactive": return PropertyEnums.MiniCustomerProperty.Inactive;
                case "PhoneNumber": return PropertyEnums.MiniCustomerProperty.PhoneNumber;
                case "RecordNumber": return PropertyEnums.MiniCustomerProperty.RecordNumber;
                default: throw new ArgumentOutOfRangeException("Property " + propertyName + " is unknown.");
            }
        }

        public static void DeleteMiniCustomer(String iD)
        {
            MiniCustomerDLO.Instance.Delete(new KeyInfo<String>(iD));
        }

        public void Load(String iD)
        {
            base.Load(new KeyInfo<String>(iD));
            PostPropertySet(String.Empty, null);
        }

        public static bool DoesMiniCustomerExist(String iD)
        {
            return DoesEntityExist(new KeyInfo<String>(iD), MiniCustomerDLO.Instance);
        }

        public static void DeleteMiniCustomer(Int32 recordNumber)
        {
            MiniCustomerDLO.Instance.Delete(new KeyInfo<Int32>(recordNumber));
        }

        public void Load(Int32 recordNumber)
        {
            base.Load(new KeyInfo<Int32>(recordNumber));
            PostPropertySet(String.Empty, null);
        }

        public static bool DoesMiniCustomerExist(Int32 recordNumber)
        {
            return DoesEntityExist(new KeyInfo<Int32>(recordNumber), MiniCustomerDLO.Instance);
        }

        public static void DeleteMiniCustomer(Guid guid)
        {
            MiniCustomerDLO.Instance.Delete(new KeyInfo<Guid>(guid));
        }

        public void Load(Guid guid)
        {
            base.Load(new KeyInfo<Guid>(guid));
            PostPropertySet(String.Empty, null);
        }

        public static bool DoesMiniCustomerExist(Guid guid)
        {
            return DoesEntityExist(new KeyInfo<Guid>(guid), MiniCustomerDLO.Instance);
        }

        private static bool s_registeredForLegacyEvents = false;

        private static void OnLegacyNotificationEvent(object sender, LegacyChangeNotificationEventArgs e)
        {
            KeyInfo<Guid> key = new KeyInfo<Guid>(e.Data.GuidKey);
            switch (e.Type)
            {
                case AMNotificationType.AMInsert:
                    OnStaticSavedEvent(typeof(MiniCustomer), true, key, e.Data.Status);
                    break;
                case AMNotificationType.AMUpdate:
                    OnStaticSavedEvent(typeof(MiniCustomer), false, key, e.Data.Status);
                    break;
                case AMNotificationType.AMDelete:
                    OnStaticDeletedEvent(typeof(MiniCustomer), key, e.Data.Status);
                    break;
            }
        }

        protected override void OnSaved(BatchSequence sequence)
        {
            base.OnSaved(sequence);
            AMNotificationType type = IsAdded ? AMNotificationType.AMInsert : AMNotificationType.AMUpdate;
            EventDispatcher.Instance.TransmitAMNotification(typeof(MiniCustomer), type, new KeyInfo<String>(ID), KeyAsBaseType as KeyInfo<Guid>);
        }

        protected override void OnDeleted(KeyInfoBase key, BatchSequence sequence)
        {
            base.OnDeleted(key, sequence);
            EventDispatcher.Instance.TransmitAMNotification(typeof(MiniCustomer), AMNotificationType.AMDelete, new KeyInfo<String>(ID), KeyAsBaseType as KeyInfo<Guid>);
        }

        public static event SavedEventHandler MiniCustomerSaved
        {
            add
            {
                AddStaticSavedEventHandler(value, typeof(MiniCustomer));
                if (!s_registeredForLegacyEvents)
                {
                    EventDispatcher.Instance.AddNotificationHandler(OnLegacyNotificationEvent, typeof(MiniCustomer));
                    s_registeredForLegacyEvents = true;
                }
            }
            remove
            {
                RemoveStaticSavedEventHandler(value, typeof(MiniCustomer));
                if (!HasStaticSavedEventHandler(typeof(MiniCustomer)) && !HasStaticDeletedEventHandler(typeof(MiniCustomer)))
                {
                    EventDispatcher.Instance.RemoveNotificationHandler(OnLegacyNotificationEvent, typeof(MiniCustomer));
                    s_registeredForLegacyEvents = false;
                }
            }
        }

        public static event DeletedEventHandler MiniCustomerDeleted
        {
            add
            {
                AddStaticDeletedEventHandler(value, typeof(MiniCustomer));
                if (!s_registeredForLegacyEvents)
                {
                    EventDispatcher.Instance.AddNotificationHandler(OnLegacyNotificationEvent, typeof(MiniCustomer));
                    s_registeredForLegacyEvents = true;
                }
            }
            remove
            {
                RemoveStaticDeletedEventHandler(value, typeof(MiniCustomer));
                if (!HasStaticSavedEventHandler(typeof(MiniCustomer)) && !HasStaticDeletedEventHandler(typeof(MiniCustomer)))
                {
                    EventDispatcher.Instance.RemoveNotificationHandler(OnLegacyNotificationEvent, typeof(MiniCustomer));
                    s_registeredForLegacyEvents = false;
                }
            }
        }

        public KeyInfo<Guid> Key
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return (KeyInfo<Guid>)MyDHO.Key; }
        }

    }
}
