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
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.DLOClass, typeof(SalesTaxCodeDLO))]
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.KeyClass, typeof(KeyInfo<Guid>))]
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.FactoryClass, typeof(SalesTaxCodeFactory))]
    public partial class SalesTaxCode : MaintenanceBusinessObject, IKeyedData<KeyInfo<Guid>>
    {
        public SalesTaxCode()
        {
            MergeRule = TableMergeRule.Normal;
        }

        public SalesTaxCode(KeyInfoBase key)
            : base(key)
        {
            MergeRule = TableMergeRule.Normal;
        }

        public SalesTaxCode(ITracksChanges parent, string parentPropertyName)
            : base(parent, parentPropertyName)
        {
            MergeRule = TableMergeRule.Normal;
        }

        public SalesTaxCode(SalesTaxCodeDHO dho)
        {
            SetDHO(dho);
            MergeRule = TableMergeRule.Normal;
        }

        public SalesTaxCode(ITracksChanges parent, string parentPropertyName, SalesTaxCodeDHO dho)
            : base(parent, parentPropertyName)
        {
            SetDHO(dho);
            MergeRule = TableMergeRule.Normal;
        }

        protected SalesTaxCodeDHO MyDHO
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return DHO as SalesTaxCodeDHO; }
        }

        protected override EntityDLO DLO
        {
            get { return SalesTaxCodeDLO.Instance; }
        }

        protected override EntityDHO CreateDHO()
        {
            return new SalesTaxCodeDHO();
        }

        protected override Entity NewBasedOnCurrent()
        {
            return new SalesTaxCode(DHO.Key);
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

        public bool TaxFreight
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.TaxFreight; }
            set
            {
                if (TaxFreight != value)
                {
                    PrePropertySet("TaxFreight", TaxFreight, value);
                    try
                    {
                        MyDHO.TaxFreight = value;
                    }
                    finally
                    {
                        PostPropertySet("TaxFreight", value);
                    }
                }
            }
        }

        /// <summary>The ID of the code's authority in the given row; empty past the last one.</summary>
        public string GetTaxAuthorityCode(int row)
        {
            string[] authorities = SalesTaxAuthorities;
            if (authorities == null || row < 0 || row >= authorities.Length || authorities[row] == null)
            {
                return String.Empty;
            }
            return authorities[row];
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
                case "ID": return PropertyEnums.SalesTaxCodeProperty.ID;
                case "Guid": return PropertyEnums.SalesTaxCodeProperty.Guid;
                case "Description": return PropertyEnums.SalesTaxCodeProperty.Description;
                case "TaxFreight": return PropertyEnums.SalesTaxCodeProperty.TaxFreight;
                default: throw new ArgumentOutOfRangeException("Property " + propertyName + " is unknown.");
            }
        }

        public static void DeleteSalesTaxCode(String iD)
        {
            SalesTaxCodeDLO.Instance.Delete(new KeyInfo<String>(iD));
        }

        public override void Load(String iD)
        {
            base.Load(new KeyInfo<String>(iD));
            PostPropertySet(String.Empty, null);
        }

        public static bool DoesSalesTaxCodeExist(String iD)
        {
            return DoesEntityExist(new KeyInfo<String>(iD), SalesTaxCodeDLO.Instance);
        }

        public static void DeleteSalesTaxCode(Guid guid)
        {
            SalesTaxCodeDLO.Instance.Delete(new KeyInfo<Guid>(guid));
        }

        public override void Load(Guid guid)
        {
            base.Load(new KeyInfo<Guid>(guid));
            PostPropertySet(String.Empty, null);
        }

        public static bool DoesSalesTaxCodeExist(Guid guid)
        {
            return DoesEntityExist(new KeyInfo<Guid>(guid), SalesTaxCodeDLO.Instance);
        }

        private static bool s_registeredForLegacyEvents = false;

        private static void OnLegacyNotificationEvent(object sender, LegacyChangeNotificationEventArgs e)
        {
            KeyInfo<Guid> key = new KeyInfo<Guid>(e.Data.GuidKey);
            switch (e.Type)
            {
                case AMNotificationType.AMInsert:
                    OnStaticSavedEvent(typeof(SalesTaxCode), true, key, e.Data.Status);
                    break;
                case AMNotificationType.AMUpdate:
                    OnStaticSavedEvent(typeof(SalesTaxCode), false, key, e.Data.Status);
                    break;
                case AMNotificationType.AMDelete:
                    OnStaticDeletedEvent(typeof(SalesTaxCode), key, e.Data.Status);
                    break;
            }
        }

        protected override void OnSaved(BatchSequence sequence)
        {
            base.OnSaved(sequence);
            AMNotificationType type = IsAdded ? AMNotificationType.AMInsert : AMNotificationType.AMUpdate;
            EventDispatcher.Instance.TransmitAMNotification(typeof(SalesTaxCode), type, new KeyInfo<String>(ID), KeyAsBaseType as KeyInfo<Guid>);
        }

        protected override void OnDeleted(KeyInfoBase key, BatchSequence sequence)
        {
            base.OnDeleted(key, sequence);
            EventDispatcher.Instance.TransmitAMNotification(typeof(SalesTaxCode), AMNotificationType.AMDelete, new KeyInfo<String>(ID), KeyAsBaseType as KeyInfo<Guid>);
        }

        public static event SavedEventHandler SalesTaxCodeSaved
        {
            add
            {
                AddStaticSavedEventHandler(value, typeof(SalesTaxCode));
                if (!s_registeredForLegacyEvents)
                {
                    EventDispatcher.Instance.AddNotificationHandler(OnLegacyNotificationEvent, typeof(SalesTaxCode));
                    s_registeredForLegacyEvents = true;
                }
            }
            remove
            {
                RemoveStaticSavedEventHandler(value, typeof(SalesTaxCode));
                if (!HasStaticSavedEventHandler(typeof(SalesTaxCode)) && !HasStaticDeletedEventHandler(typeof(SalesTaxCode)))
                {
                    EventDispatcher.Instance.RemoveNotificationHandler(OnLegacyNotificationEvent, typeof(SalesTaxCode));
                    s_registeredForLegacyEvents = false;
                }
            }
        }

        public static event DeletedEventHandler SalesTaxCodeDeleted
        {
            add
            {
                AddStaticDeletedEventHandler(value, typeof(SalesTaxCode));
                if (!s_registeredForLegacyEvents)
                {
                    EventDispatcher.Instance.AddNotificationHandler(OnLegacyNotificationEvent, typeof(SalesTaxCode));
                    s_registeredForLegacyEvents = true;
                }
            }
            remove
            {
                RemoveStaticDeletedEventHandler(value, typeof(SalesTaxCode));
                if (!HasStaticSavedEventHandler(typeof(SalesTaxCode)) && !HasStaticDeletedEventHandler(typeof(SalesTaxCode)))
                {
                    EventDispatcher.Instance.RemoveNotificationHandler(OnLegacyNotificationEvent, typeof(SalesTaxCode));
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
        /// The codes of the sales tax agencies the code is made of: the filled-in entries of
        /// <see cref="SalesTaxAuthorities"/>, trimmed, in their order.
        /// </summary>
        public List<string> SalesTaxAuthoritiesValidList
        {
            get
            {
                List<string> codes = new List<string>();
                foreach (string code in SalesTaxAuthorities)
                {
                    if (!String.IsNullOrEmpty(code) && code.Trim().Length > 0)
                        codes.Add(code.Trim());
                }
                return codes;
            }
        }

    }
}
