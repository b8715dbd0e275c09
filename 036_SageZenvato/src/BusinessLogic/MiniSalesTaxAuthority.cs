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
    public partial class MiniSalesTaxAuthority : ZenvatoBusinessObject
    {
        public MiniSalesTaxAuthority()
        {
            MergeRule = TableMergeRule.Normal;
        }

        public MiniSalesTaxAuthority(KeyInfoBase key)
            : base(key)
        {
            MergeRule = TableMergeRule.Normal;
        }

        public MiniSalesTaxAuthority(ITracksChanges parent, string parentPropertyName)
            : base(parent, parentPropertyName)
        {
            MergeRule = TableMergeRule.Normal;
        }

        public MiniSalesTaxAuthority(MiniSalesTaxAuthorityDHO dho)
        {
            SetDHO(dho);
            MergeRule = TableMergeRule.Normal;
        }

        public MiniSalesTaxAuthority(ITracksChanges parent, string parentPropertyName, MiniSalesTaxAuthorityDHO dho)
            : base(parent, parentPropertyName)
        {
            SetDHO(dho);
            MergeRule = TableMergeRule.Normal;
        }

        protected MiniSalesTaxAuthorityDHO MyDHO
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return DHO as MiniSalesTaxAuthorityDHO; }
        }

        protected override EntityDLO DLO
        {
            get { return MiniSalesTaxAuthorityDLO.Instance; }
        }

        protected override EntityDHO CreateDHO()
        {
            return new MiniSalesTaxAuthorityDHO();
        }

        protected override Entity NewBasedOnCurrent()
        {
            return new MiniSalesTaxAuthority(DHO.Key);
        }

        public System.Guid Guid
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.Guid; }
            set
            {
                if (!object.Equals(Guid, value))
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

        public SalesTaxRateData Rate
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.Rate; }
            set
            {
                if (!object.Equals(Rate, value))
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
                case "Guid": return PropertyEnums.MiniSalesTaxAuthorityProperty.Guid;
                case "ID": return PropertyEnums.MiniSalesTaxAuthorityProperty.ID;
                case "Description": return PropertyEnums.MiniSalesTaxAuthorityProperty.Description;
                default: throw new ArgumentOutOfRangeException("Property " + propertyName + " is unknown.");
            }
        }

        public static void DeleteMiniSalesTaxAuthority(String iD)
        {
            MiniSalesTaxAuthorityDLO.Instance.Delete(new KeyInfo<String>(iD));
        }

        public void Load(String iD)
        {
            base.Load(new KeyInfo<String>(iD));
            PostPropertySet(String.Empty, null);
        }

        public static bool DoesMiniSalesTaxAuthorityExist(String iD)
        {
            return DoesEntityExist(new KeyInfo<String>(iD), MiniSalesTaxAuthorityDLO.Instance);
        }

        public static void DeleteMiniSalesTaxAuthority(Guid guid)
        {
            MiniSalesTaxAuthorityDLO.Instance.Delete(new KeyInfo<Guid>(guid));
        }

        public void Load(Guid guid)
        {
            base.Load(new KeyInfo<Guid>(guid));
            PostPropertySet(String.Empty, null);
        }

        public static bool DoesMiniSalesTaxAuthorityExist(Guid guid)
        {
            return DoesEntityExist(new KeyInfo<Guid>(guid), MiniSalesTaxAuthorityDLO.Instance);
        }

        private static bool s_registeredForLegacyEvents = false;

        private static void OnLegacyNotificationEvent(object sender, LegacyChangeNotificationEventArgs e)
        {
            KeyInfo<Guid> key = new KeyInfo<Guid>(e.Data.GuidKey);
            switch (e.Type)
            {
                case AMNotificationType.AMInsert:
                    OnStaticSavedEvent(typeof(MiniSalesTaxAuthority), true, key, e.Data.Status);
                    break;
                case AMNotificationType.AMUpdate:
                    OnStaticSavedEvent(typeof(MiniSalesTaxAuthority), false, key, e.Data.Status);
                    break;
                case AMNotificationType.AMDelete:
                    OnStaticDeletedEvent(typeof(MiniSalesTaxAuthority), key, e.Data.Status);
                    break;
            }
        }

        protected override void OnSaved(BatchSequence sequence)
        {
            base.OnSaved(sequence);
            AMNotificationType type = IsAdded ? AMNotificationType.AMInsert : AMNotificationType.AMUpdate;
            EventDispatcher.Instance.TransmitAMNotification(typeof(MiniSalesTaxAuthority), type, new KeyInfo<String>(ID), KeyAsBaseType as KeyInfo<Guid>);
        }

        protected override void OnDeleted(KeyInfoBase key, BatchSequence sequence)
        {
            base.OnDeleted(key, sequence);
            EventDispatcher.Instance.TransmitAMNotification(typeof(MiniSalesTaxAuthority), AMNotificationType.AMDelete, new KeyInfo<String>(ID), KeyAsBaseType as KeyInfo<Guid>);
        }

        public static event SavedEventHandler MiniSalesTaxAuthoritySaved
        {
            add
            {
                AddStaticSavedEventHandler(value, typeof(MiniSalesTaxAuthority));
                if (!s_registeredForLegacyEvents)
                {
                    EventDispatcher.Instance.AddNotificationHandler(OnLegacyNotificationEvent, typeof(MiniSalesTaxAuthority));
                    s_registeredForLegacyEvents = true;
                }
            }
            remove
            {
                RemoveStaticSavedEventHandler(value, typeof(MiniSalesTaxAuthority));
                if (!HasStaticSavedEventHandler(typeof(MiniSalesTaxAuthority)) && !HasStaticDeletedEventHandler(typeof(MiniSalesTaxAuthority)))
                {
                    EventDispatcher.Instance.RemoveNotificationHandler(OnLegacyNotificationEvent, typeof(MiniSalesTaxAuthority));
                    s_registeredForLegacyEvents = false;
                }
            }
        }

        public static event DeletedEventHandler MiniSalesTaxAuthorityDeleted
        {
            add
            {
                AddStaticDeletedEventHandler(value, typeof(MiniSalesTaxAuthority));
                if (!s_registeredForLegacyEvents)
                {
                    EventDispatcher.Instance.AddNotificationHandler(OnLegacyNotificationEvent, typeof(MiniSalesTaxAuthority));
                    s_registeredForLegacyEvents = true;
                }
            }
            remove
            {
                RemoveStaticDeletedEventHandler(value, typeof(MiniSalesTaxAuthority));
                if (!HasStaticSavedEventHandler(typeof(MiniSalesTaxAuthority)) && !HasStaticDeletedEventHandler(typeof(MiniSalesTaxAuthority)))
                {
                    EventDispatcher.Instance.RemoveNotificationHandler(OnLegacyNotificationEvent, typeof(MiniSalesTaxAuthority));
                    s_registeredForLegacyEvents = false;
                }
            }
        }

    }
}
