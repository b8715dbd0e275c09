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
    public partial class MiniSalesTaxCode : ZenvatoBusinessObject, IKeyedData<KeyInfo<Guid>>
    {
        public MiniSalesTaxCode()
        {
            MergeRule = TableMergeRule.Normal;
        }

        public MiniSalesTaxCode(KeyInfoBase key)
            : base(key)
        {
            MergeRule = TableMergeRule.Normal;
        }

        public MiniSalesTaxCode(ITracksChanges parent, string parentPropertyName)
            : base(parent, parentPropertyName)
        {
            MergeRule = TableMergeRule.Normal;
        }

        public MiniSalesTaxCode(MiniSalesTaxCodeDHO dho)
        {
            SetDHO(dho);
            MergeRule = TableMergeRule.Normal;
        }

        public MiniSalesTaxCode(ITracksChanges parent, string parentPropertyName, MiniSalesTaxCodeDHO dho)
            : base(parent, parentPropertyName)
        {
            SetDHO(dho);
            MergeRule = TableMergeRule.Normal;
        }

        protected MiniSalesTaxCodeDHO MyDHO
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return DHO as MiniSalesTaxCodeDHO; }
        }

        protected override EntityDLO DLO
        {
            get { return MiniSalesTaxCodeDLO.Instance; }
        }

        protected override EntityDHO CreateDHO()
        {
            return new MiniSalesTaxCodeDHO();
        }

        protected override Entity NewBasedOnCurrent()
        {
            return new MiniSalesTaxCode(DHO.Key);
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

        public string[] SalesTaxAuthorities
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.SalesTaxAuthorities; }
            set
            {
                if (!object.Equals(SalesTaxAuthorities, value))
                {
                    PrePropertySet("SalesTaxAuthorities", SalesTaxAuthorities, value);
                    try
                    {
                        MyDHO.SalesTaxAuthorities = value;
                    }
                    finally
                    {
                        PostPropertySet("SalesTaxAuthorities", value);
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

        public override List<KeyInfoBase> GetKeys()
        {
            List<KeyInfoBase> retVal = new List<KeyInfoBase>();
            retVal.Add(new KeyInfo<String>(ID));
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
                case "ID": return PropertyEnums.MiniSalesTaxCodeProperty.ID;
                case "Description": return PropertyEnums.MiniSalesTaxCodeProperty.Description;
                case "Guid": return PropertyEnums.MiniSalesTaxCodeProperty.Guid;
                default: throw new ArgumentOutOfRangeException("Property " + propertyName + " is unknown.");
            }
        }

        public static void DeleteMiniSalesTaxCode(String iD)
        {
            MiniSalesTaxCodeDLO.Instance.Delete(new KeyInfo<String>(iD));
        }

        public void Load(String iD)
        {
            base.Load(new KeyInfo<String>(iD));
            PostPropertySet(String.Empty, null);
        }

        public static bool DoesMiniSalesTaxCodeExist(String iD)
        {
            return DoesEntityExist(new KeyInfo<String>(iD), MiniSalesTaxCodeDLO.Instance);
        }

        public static void DeleteMiniSalesTaxCode(Guid guid)
        {
            MiniSalesTaxCodeDLO.Instance.Delete(new KeyInfo<Guid>(guid));
        }

        public void Load(Guid guid)
        {
            base.Load(new KeyInfo<Guid>(guid));
            PostPropertySet(String.Empty, null);
        }

        public static bool DoesMiniSalesTaxCodeExist(Guid guid)
        {
            return DoesEntityExist(new KeyInfo<Guid>(guid), MiniSalesTaxCodeDLO.Instance);
        }

        private static bool s_registeredForLegacyEvents = false;

        private static void OnLegacyNotificationEvent(object sender, LegacyChangeNotificationEventArgs e)
        {
            KeyInfo<Guid> key = new KeyInfo<Guid>(e.Data.GuidKey);
            switch (e.Type)
            {
                case AMNotificationType.AMInsert:
                    OnStaticSavedEvent(typeof(MiniSalesTaxCode), true, key, e.Data.Status);
                    break;
                case AMNotificationType.AMUpdate:
                    OnStaticSavedEvent(typeof(MiniSalesTaxCode), false, key, e.Data.Status);
                    break;
                case AMNotificationType.AMDelete:
                    OnStaticDeletedEvent(typeof(MiniSalesTaxCode), key, e.Data.Status);
                    break;
            }
        }

        protected override void OnSaved(BatchSequence sequence)
        {
            base.OnSaved(sequence);
            AMNotificationType type = IsAdded ? AMNotificationType.AMInsert : AMNotificationType.AMUpdate;
            EventDispatcher.Instance.TransmitAMNotification(typeof(MiniSalesTaxCode), type, new KeyInfo<String>(ID), KeyAsBaseType as KeyInfo<Guid>);
        }

        protected override void OnDeleted(KeyInfoBase key, BatchSequence sequence)
        {
            base.OnDeleted(key, sequence);
            EventDispatcher.Instance.TransmitAMNotification(typeof(MiniSalesTaxCode), AMNotificationType.AMDelete, new KeyInfo<String>(ID), KeyAsBaseType as KeyInfo<Guid>);
        }

        public static event SavedEventHandler MiniSalesTaxCodeSaved
        {
            add
            {
                AddStaticSavedEventHandler(value, typeof(MiniSalesTaxCode));
                if (!s_registeredForLegacyEvents)
                {
                    EventDispatcher.Instance.AddNotificationHandler(OnLegacyNotificationEvent, typeof(MiniSalesTaxCode));
                    s_registeredForLegacyEvents = true;
                }
            }
            remove
            {
                RemoveStaticSavedEventHandler(value, typeof(MiniSalesTaxCode));
                if (!HasStaticSavedEventHandler(typeof(MiniSalesTaxCode)) && !HasStaticDeletedEventHandler(typeof(MiniSalesTaxCode)))
                {
                    EventDispatcher.Instance.RemoveNotificationHandler(OnLegacyNotificationEvent, typeof(MiniSalesTaxCode));
                    s_registeredForLegacyEvents = false;
                }
            }
        }

        public static event DeletedEventHandler MiniSalesTaxCodeDeleted
        {
            add
            {
                AddStaticDeletedEventHandler(value, typeof(MiniSalesTaxCode));
                if (!s_registeredForLegacyEvents)
                {
                    EventDispatcher.Instance.AddNotificationHandler(OnLegacyNotificationEvent, typeof(MiniSalesTaxCode));
                    s_registeredForLegacyEvents = true;
                }
            }
            remove
            {
                RemoveStaticDeletedEventHandler(value, typeof(MiniSalesTaxCode));
                if (!HasStaticSavedEventHandler(typeof(MiniSalesTaxCode)) && !HasStaticDeletedEventHandler(typeof(MiniSalesTaxCode)))
                {
                    EventDispatcher.Instance.RemoveNotificationHandler(OnLegacyNotificationEvent, typeof(MiniSalesTaxCode));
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
