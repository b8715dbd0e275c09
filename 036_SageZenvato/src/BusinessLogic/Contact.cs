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
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.DLOClass, typeof(ContactDLO))]
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.KeyClass, typeof(KeyInfo<Guid>))]
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.FactoryClass, typeof(ContactFactory))]
    public partial class Contact : ZenvatoBusinessObject, IKeyedData<KeyInfo<Guid>>
    {
        public Contact()
        {
            MergeRule = TableMergeRule.Normal;
        }

        public Contact(KeyInfoBase key)
            : base(key)
        {
            MergeRule = TableMergeRule.Normal;
        }

        public Contact(ITracksChanges parent, string parentPropertyName)
            : base(parent, parentPropertyName)
        {
            MergeRule = TableMergeRule.Normal;
        }

        public Contact(ContactDHO dho)
        {
            SetDHO(dho);
            MergeRule = TableMergeRule.Normal;
        }

        public Contact(ITracksChanges parent, string parentPropertyName, ContactDHO dho)
            : base(parent, parentPropertyName)
        {
            SetDHO(dho);
            MergeRule = TableMergeRule.Normal;
        }

        protected ContactDHO MyDHO
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return DHO as ContactDHO; }
        }

        protected override EntityDLO DLO
        {
            get { return ContactDLO.Instance; }
        }

        protected override EntityDHO CreateDHO()
        {
            return new ContactDHO();
        }

        protected override Entity NewBasedOnCurrent()
        {
            return new Contact(DHO.Key);
        }

        public string CompanyName
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.CompanyName; }
            set
            {
                if (CompanyName != value)
                {
                    PrePropertySet("CompanyName", CompanyName, value);
                    try
                    {
                        MyDHO.CompanyName = value;
                    }
                    finally
                    {
                        PostPropertySet("CompanyName", value);
                    }
                }
            }
        }

        public int CustomerRecord
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.CustomerRecord; }
            set
            {
                if (CustomerRecord != value)
                {
                    PrePropertySet("CustomerRecord", CustomerRecord, value);
                    try
                    {
                        MyDHO.CustomerRecord = value;
                    }
                    finally
                    {
                        PostPropertySet("CustomerRecord", value);
                    }
                }
            }
        }

        public string Email
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.Email; }
            set
            {
                if (Email != value)
                {
                    PrePropertySet("Email", Email, value);
                    try
                    {
                        MyDHO.Email = value;
                    }
                    finally
                    {
                        PostPropertySet("Email", value);
                    }
                }
            }
        }

        public string Fax
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.Fax; }
            set
            {
                if (Fax != value)
                {
                    PrePropertySet("Fax", Fax, value);
                    try
                    {
                        MyDHO.Fax = value;
                    }
                    finally
                    {
                        PostPropertySet("Fax", value);
                    }
                }
            }
        }

        public string FirstName
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.FirstName; }
            set
            {
                if (FirstName != value)
                {
                    PrePropertySet("FirstName", FirstName, value);
                    try
                    {
                        MyDHO.FirstName = value;
                    }
                    finally
                    {
                        PostPropertySet("FirstName", value);
                    }
                }
            }
        }

        public GenderType Gender
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.Gender; }
            set
            {
                if (Gender != value)
                {
                    PrePropertySet("Gender", Gender, value);
                    try
                    {
                        MyDHO.Gender = value;
                    }
                    finally
                    {
                        PostPropertySet("Gender", value);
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

        public bool IsDefaultShipTo
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.IsDefaultShipTo; }
            set
            {
                if (IsDefaultShipTo != value)
                {
                    PrePropertySet("IsDefaultShipTo", IsDefaultShipTo, value);
                    try
                    {
                        MyDHO.IsDefaultShipTo = value;
                    }
                    finally
                    {
                        PostPropertySet("IsDefaultShipTo", value);
                    }
                }
            }
        }

        public bool IsPrimaryContact
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.IsPrimaryContact; }
            set
            {
                if (IsPrimaryContact != value)
                {
                    PrePropertySet("IsPrimaryContact", IsPrimaryContact, value);
                    try
                    {
                        MyDHO.IsPrimaryContact = value;
                    }
                    finally
                    {
                        PostPropertySet("IsPrimaryContact", value);
                    }
                }
            }
        }

        public string LastName
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.LastName; }
            set
            {
                if (LastName != value)
                {
                    PrePropertySet("LastName", LastName, value);
                    try
                    {
                        MyDHO.LastName = value;
                    }
                    finally
                    {
                        PostPropertySet("LastName", value);
                    }
                }
            }
        }

        public DateTime LastSavedAt
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.LastSavedAt; }
            set
            {
                if (LastSavedAt != value)
                {
                    PrePropertySet("LastSavedAt", LastSavedAt, value);
                    try
                    {
                        MyDHO.LastSavedAt = value;
                    }
                    finally
                    {
                        PostPropertySet("LastSavedAt", value);
                    }
                }
            }
        }

        public string MiddleInitial
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.MiddleInitial; }
            set
            {
                if (MiddleInitial != value)
                {
                    PrePropertySet("MiddleInitial", MiddleInitial, value);
                    try
                    {
                        MyDHO.MiddleInitial = value;
                    }
                    finally
                    {
                        PostPropertySet("MiddleInitial", value);
                    }
                }
            }
        }

        public NameToUseOnFormsType NameToUseOnForms
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.NameToUseOnForms; }
            set
            {
                if (NameToUseOnForms != value)
                {
                    PrePropertySet("NameToUseOnForms", NameToUseOnForms, value);
                    try
                    {
                        MyDHO.NameToUseOnForms = value;
                    }
                    finally
                    {
                        PostPropertySet("NameToUseOnForms", value);
                    }
                }
            }
        }

        public string Notes
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.Notes; }
            set
            {
                if (Notes != value)
                {
                    PrePropertySet("Notes", Notes, value);
                    try
                    {
                        MyDHO.Notes = value;
                    }
                    finally
                    {
                        PostPropertySet("Notes", value);
                    }
                }
            }
        }

        public string Prefix
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.Prefix; }
            set
            {
                if (Prefix != value)
                {
                    PrePropertySet("Prefix", Prefix, value);
                    try
                    {
                        MyDHO.Prefix = value;
                    }
                    finally
                    {
                        PostPropertySet("Prefix", value);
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

        public string Suffix
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.Suffix; }
            set
            {
                if (Suffix != value)
                {
                    PrePropertySet("Suffix", Suffix, value);
                    try
                    {
                        MyDHO.Suffix = value;
                    }
                    finally
                    {
                        PostPropertySet("Suffix", value);
                    }
                }
            }
        }

        public string Telephone1
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.Telephone1; }
            set
            {
                if (Telephone1 != value)
                {
                    PrePropertySet("Telephone1", Telephone1, value);
                    try
                    {
                        MyDHO.Telephone1 = value;
                    }
                    finally
                    {
                        PostPropertySet("Telephone1", value);
                    }
                }
            }
        }

        public string Telephone2
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.Telephone2; }
            set
            {
                if (Telephone2 != value)
                {
                    PrePropertySet("Telephone2", Telephone2, value);
                    try
                    {
                        MyDHO.Telephone2 = value;
                    }
                    finally
                    {
                        PostPropertySet("Telephone2", value);
                    }
                }
            }
        }

        public string Title
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.Title; }
            set
            {
                if (Title != value)
                {
                    PrePropertySet("Title", Title, value);
                    try
                    {
                        MyDHO.Title = value;
                    }
                    finally
                    {
                        PostPropertySet("Title", value);
                    }
                }
            }
        }

        /// <summary>Sets the contact up as its customer's or vendor's primary contact, from the defaults.</summary>
        public void LoadDefaultValuesPrimaryContact()
        {
            LoadDefaults();
            IsPrimaryContact = true;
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
                case "AddressRecordNumber": return PropertyEnums.ContactProperty.AddressRecordNumber;
                case "CompanyName": return PropertyEnums.ContactProperty.CompanyName;
                case "CustomerRecord": return PropertyEnums.ContactProperty.CustomerRecord;
                case "Email": return PropertyEnums.ContactProperty.Email;
                case "Fax": return PropertyEnums.ContactProperty.Fax;
                case "FirstName": return PropertyEnums.ContactProperty.FirstName;
                case "Gender": return PropertyEnums.ContactProperty.Gender;
                case "Guid": return PropertyEnums.ContactProperty.Guid;
                case "IsDefaultShipTo": return PropertyEnums.ContactProperty.IsDefaultShipTo;
                case "IsPrimaryContact": return PropertyEnums.ContactProperty.IsPrimaryContact;
                case "LastName": return PropertyEnums.ContactProperty.LastName;
                case "LastSavedAt": return PropertyEnums.ContactProperty.LastSavedAt;
                case "MiddleInitial": return PropertyEnums.ContactProperty.MiddleInitial;
                case "NameToUseOnForms": return PropertyEnums.ContactProperty.NameToUseOnForms;
                case "Notes": return PropertyEnums.ContactProperty.Notes;
                case "Prefix": return PropertyEnums.ContactProperty.Prefix;
                case "RecordNumber": return PropertyEnums.ContactProperty.RecordNumber;
                case "Suffix": return PropertyEnums.ContactProperty.Suffix;
                case "Telephone1": return PropertyEnums.ContactProperty.Telephone1;
                case "Telephone2": return PropertyEnums.ContactProperty.Telephone2;
                case "Title": return PropertyEnums.ContactProperty.Title;
                default: throw new ArgumentOutOfRangeException("Property " + propertyName + " is unknown.");
            }
        }

        public static void DeleteContact(Int32 recordNumber)
        {
            ContactDLO.Instance.Delete(new KeyInfo<Int32>(recordNumber));
        }

        public void Load(Int32 recordNumber)
        {
            base.Load(new KeyInfo<Int32>(recordNumber));
            PostPropertySet(String.Empty, null);
        }

        public static bool DoesContactExist(Int32 recordNumber)
        {
            return DoesEntityExist(new KeyInfo<Int32>(recordNumber), ContactDLO.Instance);
        }

        public static void DeleteContact(Guid guid)
        {
            ContactDLO.Instance.Delete(new KeyInfo<Guid>(guid));
        }

        public void Load(Guid guid)
        {
            base.Load(new KeyInfo<Guid>(guid));
            PostPropertySet(String.Empty, null);
        }

        public static bool DoesContactExist(Guid guid)
        {
            return DoesEntityExist(new KeyInfo<Guid>(guid), ContactDLO.Instance);
        }

        private static bool s_registeredForLegacyEvents = false;

        private static void OnLegacyNotificationEvent(object sender, LegacyChangeNotificationEventArgs e)
        {
            KeyInfo<Guid> key = new KeyInfo<Guid>(e.Data.GuidKey);
            switch (e.Type)
            {
                case AMNotificationType.AMInsert:
                    OnStaticSavedEvent(typeof(Contact), true, key, e.Data.Status);
                    break;
                case AMNotificationType.AMUpdate:
                    OnStaticSavedEvent(typeof(Contact), false, key, e.Data.Status);
                    break;
                case AMNotificationType.AMDelete:
                    OnStaticDeletedEvent(typeof(Contact), key, e.Data.Status);
                    break;
            }
        }

        protected override void OnSaved(BatchSequence sequence)
        {
            base.OnSaved(sequence);
            AMNotificationType type = IsAdded ? AMNotificationType.AMInsert : AMNotificationType.AMUpdate;
            EventDispatcher.Instance.TransmitAMNotification(typeof(Contact), type, new KeyInfo<Int32>(RecordNumber), KeyAsBaseType as KeyInfo<Guid>);
        }

        protected override void OnDeleted(KeyInfoBase key, BatchSequence sequence)
        {
            base.OnDeleted(key, sequence);
            EventDispatcher.Instance.TransmitAMNotification(typeof(Contact), AMNotificationType.AMDelete, new KeyInfo<Int32>(RecordNumber), KeyAsBaseType as KeyInfo<Guid>);
        }

        public static event SavedEventHandler ContactSaved
        {
            add
            {
                AddStaticSavedEventHandler(value, typeof(Contact));
                if (!s_registeredForLegacyEvents)
                {
                    EventDispatcher.Instance.AddNotificationHandler(OnLegacyNotificationEvent, typeof(Contact));
                    s_registeredForLegacyEvents = true;
                }
            }
            remove
            {
                RemoveStaticSavedEventHandler(value, typeof(Contact));
                if (!HasStaticSavedEventHandler(typeof(Contact)) && !HasStaticDeletedEventHandler(typeof(Contact)))
                {
                    EventDispatcher.Instance.RemoveNotificationHandler(OnLegacyNotificationEvent, typeof(Contact));
                    s_registeredForLegacyEvents = false;
                }
            }
        }

        public static event DeletedEventHandler ContactDeleted
        {
            add
            {
                AddStaticDeletedEventHandler(value, typeof(Contact));
                if (!s_registeredForLegacyEvents)
                {
                    EventDispatcher.Instance.AddNotificationHandler(OnLegacyNotificationEvent, typeof(Contact));
                    s_registeredForLegacyEvents = true;
                }
            }
            remove
            {
                RemoveStaticDeletedEventHandler(value, typeof(Contact));
                if (!HasStaticSavedEventHandler(typeof(Contact)) && !HasStaticDeletedEventHandler(typeof(Contact)))
                {
                    EventDispatcher.Instance.RemoveNotificationHandler(OnLegacyNotificationEvent, typeof(Contact));
                    s_registeredForLegacyEvents = false;
                }
            }
        }

        public KeyInfo<Guid> Key
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return (KeyInfo<Guid>)MyDHO.Key; }
        }

        private Address m_contactAddress;
        /// <summary>
        /// The address of the contact: one of its customer's addresses.
        /// </summary>
        public Address ContactAddress
        {
            get
            {
                if (m_contactAddress == null && MyDHO.ContactAddress != null)
                {
                    m_contactAddress = new Address(this, "ContactAddress", MyDHO.ContactAddress);
                    PropertyInitialized("ContactAddress");
                }
                return m_contactAddress;
            }
            set
            {
                PrePropertySet("ContactAddress", m_contactAddress, value);
                try
                {
                    m_contactAddress = value;
                    MyDHO.ContactAddress = value == null ? null : value.AddressDHO;
                }
                finally { PostPropertySet("ContactAddress", value); }
            }
        }

        /// <summary>
        /// The name of the contact as it is written out: first name, middle initial, last name.
        /// </summary>
        public string FullName
        {
            get
            {
                List<string> parts = new List<string>();
                foreach (string part in new string[] { FirstName, MiddleInitial, LastName })
                {
                    if (!String.IsNullOrEmpty(part) && part.Trim().Length > 0)
                        parts.Add(part.Trim());
                }
                return String.Join(" ", parts.ToArray());
            }
        }

        protected override void AttachToDataSource(EntityDHO dho)
        {
            m_contactAddress = null;
            base.AttachToDataSource(dho);
        }

    }
}
