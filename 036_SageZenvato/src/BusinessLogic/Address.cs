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
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.DLOClass, typeof(AddressDLO))]
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.KeyClass, typeof(KeyInfo<Guid>))]
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.FactoryClass, typeof(AddressFactory))]
    public partial class Address : ZenvatoBusinessObject, IKeyedData<KeyInfo<Guid>>
    {
        public Address()
        {
            MergeRule = TableMergeRule.Normal;
        }

        public Address(KeyInfoBase key)
            : base(key)
        {
            MergeRule = TableMergeRule.Normal;
        }

        public Address(ITracksChanges parent, string parentPropertyName)
            : base(parent, parentPropertyName)
        {
            MergeRule = TableMergeRule.Normal;
        }

        public Address(AddressDHO dho)
        {
            SetDHO(dho);
            MergeRule = TableMergeRule.Normal;
        }

        public Address(ITracksChanges parent, string parentPropertyName, AddressDHO dho)
            : base(parent, parentPropertyName)
        {
            SetDHO(dho);
            MergeRule = TableMergeRule.Normal;
        }

        protected AddressDHO MyDHO
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return DHO as AddressDHO; }
        }

        protected override EntityDLO DLO
        {
            get { return AddressDLO.Instance; }
        }

        protected override EntityDHO CreateDHO()
        {
            return new AddressDHO();
        }

        protected override Entity NewBasedOnCurrent()
        {
            return new Address(DHO.Key);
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

        public int CustomerRecordNumber
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.CustomerRecordNumber; }
            set
            {
                if (CustomerRecordNumber != value)
                {
                    PrePropertySet("CustomerRecordNumber", CustomerRecordNumber, value);
                    try
                    {
                        MyDHO.CustomerRecordNumber = value;
                    }
                    finally
                    {
                        PostPropertySet("CustomerRecordNumber", value);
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

        public uint SlotNumber
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.SlotNumber; }
            set
            {
                if (SlotNumber != value)
                {
                    PrePropertySet("SlotNumber", SlotNumber, value);
                    try
                    {
                        MyDHO.SlotNumber = value;
                    }
                    finally
                    {
                        PostPropertySet("SlotNumber", value);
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

        public string SalesTaxCode
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.SalesTaxCode; }
            set
            {
                if (SalesTaxCode != value)
                {
                    PrePropertySet("SalesTaxCode", SalesTaxCode, value);
                    try
                    {
                        MyDHO.SalesTaxCode = value;
                    }
                    finally
                    {
                        PostPropertySet("SalesTaxCode", value);
                    }
                }
            }
        }

        private NameAndAddress m_addressData;
        public NameAndAddress AddressData
        {
            get
            {
                if (m_addressData == null || m_addressData.Data != MyDHO.AddressData)
                    m_addressData = new NameAndAddress(this, "AddressData", MyDHO.AddressData);
                return m_addressData;
            }
            set
            {
                if (m_addressData != value)
                {
                    PrePropertySet("AddressData", AddressData, value);
                    try
                    {
                        m_addressData = value;
                        if (m_addressData != null)
                        {
                            m_addressData.SetParentInfo(this, "AddressData");
                            MyDHO.AddressData = m_addressData.Data;
                        }
                        else
                        {
                            MyDHO.AddressData = null;
                        }
                    }
                    finally
                    {
                        PostPropertySet("AddressData", value);
                    }
                }
            }
        }

        /// <summary>The address's data, which a contact showing this address shares.</summary>
        internal AddressDHO AddressDHO
        {
            get { return MyDHO; }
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
                case "RecordNumber": return PropertyEnums.AddressProperty.RecordNumber;
                case "Guid": return PropertyEnums.AddressProperty.Guid;
                case "CustomerRecordNumber": return PropertyEnums.AddressProperty.CustomerRecordNumber;
                case "VendorRecordNumber": return PropertyEnums.AddressProperty.VendorRecordNumber;
                case "SlotNumber": return PropertyEnums.AddressProperty.SlotNumber;
                case "Description": return PropertyEnums.AddressProperty.Description;
                case "SalesTaxCode": return PropertyEnums.AddressProperty.SalesTaxCode;
                default: throw new ArgumentOutOfRangeException("Property " + propertyName + " is unknown.");
            }
        }

        public static void DeleteAddress(Int32 recordNumber)
        {
            AddressDLO.Instance.Delete(new KeyInfo<Int32>(recordNumber));
        }

        public void Load(Int32 recordNumber)
        {
            base.Load(new KeyInfo<Int32>(recordNumber));
            PostPropertySet(String.Empty, null);
        }

        public static bool DoesAddressExist(Int32 recordNumber)
        {
            return DoesEntityExist(new KeyInfo<Int32>(recordNumber), AddressDLO.Instance);
        }

        public static void DeleteAddress(Guid guid)
        {
            AddressDLO.Instance.Delete(new KeyInfo<Guid>(guid));
        }

        public void Load(Guid guid)
        {
            base.Load(new KeyInfo<Guid>(guid));
            PostPropertySet(String.Empty, null);
        }

        public static bool DoesAddressExist(Guid guid)
        {
            return DoesEntityExist(new KeyInfo<Guid>(guid), AddressDLO.Instance);
        }

        private static bool s_registeredForLegacyEvents = false;

        private static void OnLegacyNotificationEvent(object sender, LegacyChangeNotificationEventArgs e)
        {
            KeyInfo<Guid> key = new KeyInfo<Guid>(e.Data.GuidKey);
            switch (e.Type)
            {
                case AMNotificationType.AMInsert:
                    OnStaticSavedEvent(typeof(Address), true, key, e.Data.Status);
                    break;
                case AMNotificationType.AMUpdate:
                    OnStaticSavedEvent(typeof(Address), false, key, e.Data.Status);
                    break;
                case AMNotificationType.AMDelete:
                    OnStaticDeletedEvent(typeof(Address), key, e.Data.Status);
                    break;
            }
        }

        protected override void OnSaved(BatchSequence sequence)
        {
            base.OnSaved(sequence);
            AMNotificationType type = IsAdded ? AMNotificationType.AMInsert : AMNotificationType.AMUpdate;
            EventDispatcher.Instance.TransmitAMNotification(typeof(Address), type, new KeyInfo<Int32>(RecordNumber), KeyAsBaseType as KeyInfo<Guid>);
        }

        protected override void OnDeleted(KeyInfoBase key, BatchSequence sequence)
        {
            base.OnDeleted(key, sequence);
            EventDispatcher.Instance.TransmitAMNotification(typeof(Address), AMNotificationType.AMDelete, new KeyInfo<Int32>(RecordNumber), KeyAsBaseType as KeyInfo<Guid>);
        }

        public static event SavedEventHandler AddressSaved
        {
            add
            {
                AddStaticSavedEventHandler(value, typeof(Address));
                if (!s_registeredForLegacyEvents)
                {
                    EventDispatcher.Instance.AddNotificationHandler(OnLegacyNotificationEvent, typeof(Address));
                    s_registeredForLegacyEvents = true;
                }
            }
            remove
            {
                RemoveStaticSavedEventHandler(value, typeof(Address));
                if (!HasStaticSavedEventHandler(typeof(Address)) && !HasStaticDeletedEventHandler(typeof(Address)))
                {
                    EventDispatcher.Instance.RemoveNotificationHandler(OnLegacyNotificationEvent, typeof(Address));
                    s_registeredForLegacyEvents = false;
                }
            }
        }

        public static event DeletedEventHandler AddressDeleted
        {
            add
            {
                AddStaticDeletedEventHandler(value, typeof(Address));
                if (!s_registeredForLegacyEvents)
                {
                    EventDispatcher.Instance.AddNotificationHandler(OnLegacyNotificationEvent, typeof(Address));
                    s_registeredForLegacyEvents = true;
                }
            }
            remove
            {
                RemoveStaticDeletedEventHandler(value, typeof(Address));
                if (!HasStaticSavedEventHandler(typeof(Address)) && !HasStaticDeletedEventHandler(typeof(Address)))
                {
                    EventDispatcher.Instance.RemoveNotificationHandler(OnLegacyNotificationEvent, typeof(Address));
                    s_registeredForLegacyEvents = false;
                }
            }
        }

        public KeyInfo<Guid> Key
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return (KeyInfo<Guid>)MyDHO.Key; }
        }

        public string Name
        {
            get { return MyDHO.AddressData.Name; }
            set
            {
                if (Name != value)
                {
                    PrePropertySet("Name", Name, value);
                    try
                    {
                        MyDHO.AddressData.Name = value;
                    }
                    finally
                    {
                        PostPropertySet("Name", value);
                    }
                }
            }
        }

        public string Address1
        {
            get { return MyDHO.AddressData.Address1; }
            set
            {
                if (Address1 != value)
                {
                    PrePropertySet("Address1", Address1, value);
                    try
                    {
                        MyDHO.AddressData.Address1 = value;
                    }
                    finally
                    {
                        PostPropertySet("Address1", value);
                    }
                }
            }
        }

        public string Address2
        {
            get { return MyDHO.AddressData.Address2; }
            set
            {
                if (Address2 != value)
                {
                    PrePropertySet("Address2", Address2, value);
                    try
                    {
                        MyDHO.AddressData.Address2 = value;
                    }
                    finally
                    {
                        PostPropertySet("Address2", value);
                    }
                }
            }
        }

        public string City
        {
            get { return MyDHO.AddressData.City; }
            set
            {
                if (City != value)
                {
                    PrePropertySet("City", City, value);
                    try
                    {
                        MyDHO.AddressData.City = value;
                    }
                    finally
                    {
                        PostPropertySet("City", value);
                    }
                }
            }
        }

        public string State
        {
            get { return MyDHO.AddressData.State; }
            set
            {
                if (State != value)
                {
                    PrePropertySet("State", State, value);
                    try
                    {
                        MyDHO.AddressData.State = value;
                    }
                    finally
                    {
                        PostPropertySet("State", value);
                    }
                }
            }
        }

        public string Zip
        {
            get { return MyDHO.AddressData.Zip; }
            set
            {
                if (Zip != value)
                {
                    PrePropertySet("Zip", Zip, value);
                    try
                    {
                        MyDHO.AddressData.Zip = value;
                    }
                    finally
                    {
                        PostPropertySet("Zip", value);
                    }
                }
            }
        }

        public string Country
        {
            get { return MyDHO.AddressData.Country; }
            set
            {
                if (Country != value)
                {
                    PrePropertySet("Country", Country, value);
                    try
                    {
                        MyDHO.AddressData.Country = value;
                    }
                    finally
                    {
                        PostPropertySet("Country", value);
                    }
                }
            }
        }

    }
}
