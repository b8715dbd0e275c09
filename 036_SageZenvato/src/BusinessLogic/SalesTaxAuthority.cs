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
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.DLOClass, typeof(SalesTaxAuthorityDLO))]
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.KeyClass, typeof(KeyInfo<Guid>))]
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.FactoryClass, typeof(SalesTaxAuthorityFactory))]
    public partial class SalesTaxAuthority : MaintenanceBusinessObject, IKeyedData<KeyInfo<Guid>>
    {
        public SalesTaxAuthority()
        {
            MergeRule = TableMergeRule.Normal;
        }

        public SalesTaxAuthority(KeyInfoBase key)
            : base(key)
        {
            MergeRule = TableMergeRule.Normal;
        }

        public SalesTaxAuthority(ITracksChanges parent, string parentPropertyName)
            : base(parent, parentPropertyName)
        {
            MergeRule = TableMergeRule.Normal;
        }

        public SalesTaxAuthority(SalesTaxAuthorityDHO dho)
        {
            SetDHO(dho);
            MergeRule = TableMergeRule.Normal;
        }

        public SalesTaxAuthority(ITracksChanges parent, string parentPropertyName, SalesTaxAuthorityDHO dho)
            : base(parent, parentPropertyName)
        {
            SetDHO(dho);
            MergeRule = TableMergeRule.Normal;
        }

        protected SalesTaxAuthorityDHO MyDHO
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return DHO as SalesTaxAuthorityDHO; }
        }

        protected override EntityDLO DLO
        {
            get { return SalesTaxAuthorityDLO.Instance; }
        }

        protected override EntityDHO CreateDHO()
        {
            return new SalesTaxAuthorityDHO();
        }

        protected override Entity NewBasedOnCurrent()
        {
            return new SalesTaxAuthority(DHO.Key);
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

        public int GLAcntNumber
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.GLAcntNumber; }
            set
            {
                if (GLAcntNumber != value)
                {
                    PrePropertySet("GLAcntNumber", GLAcntNumber, value);
                    try
                    {
                        MyDHO.GLAcntNumber = value;
                    }
                    finally
                    {
                        PostPropertySet("GLAcntNumber", value);
                    }
                }
            }
        }

        public int VendorRecordNumber
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.VendorRecordNumber; }
            set
            {
                if (VendorRecordNumber != value)
                {
                    PrePropertySet("VendorRecordNumber", VendorRecordNumber, value);
                    try
                    {
                        MyDHO.VendorRecordNumber = value;
                    }
                    finally
                    {
                        PostPropertySet("VendorRecordNumber", value);
                    }
                }
            }
        }

        public DateTime LastModified
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.LastModified; }
            set
            {
                if (LastModified != value)
                {
                    PrePropertySet("LastModified", LastModified, value);
                    try
                    {
                        MyDHO.LastModified = value;
                    }
                    finally
                    {
                        PostPropertySet("LastModified", value);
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

        /// <summary>The vendor the tax is paid to, named by its ID (the authority keeps its record number).</summary>
        public string VendorID
        {
            set
            {
                Vendor vendor = new Vendor();
                vendor.Load(value);
                VendorRecordNumber = vendor.RecordNumber;
            }
        }

        /// <summary>The GL account the tax is booked to, named by its ID (the authority keeps its record number).</summary>
        public string GLAccountID
        {
            set
            {
                Account account = new Account();
                account.Load(value);
                GLAcntNumber = account.GLAccountNumber;
            }
        }

        /// <summary>
        /// The ID of the sales tax code made of this authority alone: the code of the same ID. When
        /// there is none and <paramref name="AddNew"/> is set, that code is made and saved; else the
        /// answer is empty.
        /// </summary>
        public string GetSalesTaxCodeID(bool AddNew)
        {
            if (SalesTaxCode.DoesSalesTaxCodeExist(ID))
            {
                return ID;
            }
            if (!AddNew)
            {
                return String.Empty;
            }
            SalesTaxCode code = new SalesTaxCode();
            code.ID = ID;
            code.Description = Description;
            code.SalesTaxAuthorities[0] = ID;
            code.Save();
            return code.ID;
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
                case "ID": return PropertyEnums.SalesTaxAuthorityProperty.ID;
                case "Guid": return PropertyEnums.SalesTaxAuthorityProperty.Guid;
                case "Description": return PropertyEnums.SalesTaxAuthorityProperty.Description;
                case "GLAcntNumber": return PropertyEnums.SalesTaxAuthorityProperty.GLAcntNumber;
                case "VendorRecordNumber": return PropertyEnums.SalesTaxAuthorityProperty.VendorRecordNumber;
                case "LastModified": return PropertyEnums.SalesTaxAuthorityProperty.LastModified;
                default: throw new ArgumentOutOfRangeException("Property " + propertyName + " is unknown.");
            }
        }

        public static void DeleteSalesTaxAuthority(String iD)
        {
            SalesTaxAuthorityDLO.Instance.Delete(new KeyInfo<String>(iD));
        }

        public override void Load(String iD)
        {
            base.Load(new KeyInfo<String>(iD));
            PostPropertySet(String.Empty, null);
        }

        public static bool DoesSalesTaxAuthorityExist(String iD)
        {
            return DoesEntityExist(new KeyInfo<String>(iD), SalesTaxAuthorityDLO.Instance);
        }

        public static void DeleteSalesTaxAuthority(Guid guid)
        {
            SalesTaxAuthorityDLO.Instance.Delete(new KeyInfo<Guid>(guid));
        }

        public override void Load(Guid guid)
        {
            base.Load(new KeyInfo<Guid>(guid));
            PostPropertySet(String.Empty, null);
        }

        public static bool DoesSalesTaxAuthorityExist(Guid guid)
        {
            return DoesEntityExist(new KeyInfo<Guid>(guid), SalesTaxAuthorityDLO.Instance);
        }

        private static bool s_registeredForLegacyEvents = false;

        private static void OnLegacyNotificationEvent(object sender, LegacyChangeNotificationEventArgs e)
        {
            KeyInfo<Guid> key = new KeyInfo<Guid>(e.Data.GuidKey);
            switch (e.Type)
            {
                case AMNotificationType.AMInsert:
                    OnStaticSavedEvent(typeof(SalesTaxAuthority), true, key, e.Data.Status);
                    break;
                case AMNotificationType.AMUpdate:
                    OnStaticSavedEvent(typeof(SalesTaxAuthority), false, key, e.Data.Status);
                    break;
                case AMNotificationType.AMDelete:
                    OnStaticDeletedEvent(typeof(SalesTaxAuthority), key, e.Data.Status);
                    break;
            }
        }

        protected override void OnSaved(BatchSequence sequence)
        {
            base.OnSaved(sequence);
            AMNotificationType type = IsAdded ? AMNotificationType.AMInsert : AMNotificationType.AMUpdate;
            EventDispatcher.Instance.TransmitAMNotification(typeof(SalesTaxAuthority), type, new KeyInfo<String>(ID), KeyAsBaseType as KeyInfo<Guid>);
        }

        protected override void OnDeleted(KeyInfoBase key, BatchSequence sequence)
        {
            base.OnDeleted(key, sequence);
            EventDispatcher.Instance.TransmitAMNotification(typeof(SalesTaxAuthority), AMNotificationType.AMDelete, new KeyInfo<String>(ID), KeyAsBaseType as KeyInfo<Guid>);
        }

        public static event SavedEventHandler SalesTaxAuthoritySaved
        {
            add
            {
                AddStaticSavedEventHandler(value, typeof(SalesTaxAuthority));
                if (!s_registeredForLegacyEvents)
                {
                    EventDispatcher.Instance.AddNotificationHandler(OnLegacyNotificationEvent, typeof(SalesTaxAuthority));
                    s_registeredForLegacyEvents = true;
                }
            }
            remove
            {
                RemoveStaticSavedEventHandler(value, typeof(SalesTaxAuthority));
                if (!HasStaticSavedEventHandler(typeof(SalesTaxAuthority)) && !HasStaticDeletedEventHandler(typeof(SalesTaxAuthority)))
                {
                    EventDispatcher.Instance.RemoveNotificationHandler(OnLegacyNotificationEvent, typeof(SalesTaxAuthority));
                    s_registeredForLegacyEvents = false;
                }
            }
        }

        public static event DeletedEventHandler SalesTaxAuthorityDeleted
        {
            add
            {
                AddStaticDeletedEventHandler(value, typeof(SalesTaxAuthority));
                if (!s_registeredForLegacyEvents)
                {
                    EventDispatcher.Instance.AddNotificationHandler(OnLegacyNotificationEvent, typeof(SalesTaxAuthority));
                    s_registeredForLegacyEvents = true;
                }
            }
            remove
            {
                RemoveStaticDeletedEventHandler(value, typeof(SalesTaxAuthority));
                if (!HasStaticSavedEventHandler(typeof(SalesTaxAuthority)) && !HasStaticDeletedEventHandler(typeof(SalesTaxAuthority)))
                {
                    EventDispatcher.Instance.RemoveNotificationHandler(OnLegacyNotificationEvent, typeof(SalesTaxAuthority));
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
