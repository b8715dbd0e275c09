using System;
using System.Collections.Generic;
using System.Linq;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;

namespace Sage.Zenvato.Domain.Entities
{
    /// <summary>
    /// Contact person belonging to a customer
    /// </summary>
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.WrappedClass, typeof(Sage.Zenvato.BusinessLogic.Contact))]
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.FactoryClass, typeof(Sage.Zenvato.Domain.Factories.CustomerContactFactory))]
    public class CustomerContact : Contact
    {
        #region Private Members

        /// <summary>
        /// Backing store for CustomerAddress
        /// </summary>
        private CustomerAddress m_customerAddress;

        /// <summary>
        /// Backing store for CustomerEntity
        /// </summary>
        private EntityReference<Customer> m_customerEntityReference;

        #endregion

        #region Property Overrides
        /// <summary>
        /// Address
        /// </summary>
        public override Address Address
        {
            get
            {
                return CustomerAddress;
            }

        }

        public override PhoneNumberList PhoneNumbers
        {
            get
            {
                // The list is loaded on demand, so merely reading phone numbers never touches the
                // record's phone fields.
                if (m_phoneNumbers == null)
                {
                    LoadPhoneNumbersFromMyEntity();
                }
                return m_phoneNumbers;
            }
        }

        public string FaxNumber
        {
            get
            {
                // First throws if there is no Fax entry. The lazily loaded list always has one, so
                // this returns the stored or edited fax number, which may be null.
                return PhoneNumbers.First(p => p.Type == Sage.Zenvato.DataTypes.PhoneNumberType.Fax1).Number;
            }
            set
            {
                AddPhoneNumber(Sage.Zenvato.DataTypes.PhoneNumberType.Fax1, value);
            }
        }

        public string PhoneNumber1
        {
            get
            {
                // Same rule as FaxNumber: this relies on the loaded list always holding one
                // Business1 entry.
                return PhoneNumbers.First(p => p.Type == Sage.Zenvato.DataTypes.PhoneNumberType.PhoneNumber1).Number;
            }
            set
            {
                AddPhoneNumber(Sage.Zenvato.DataTypes.PhoneNumberType.PhoneNumber1, value);
            }
        }

        public string PhoneNumber2
        {
            get
            {
                // Same rule as FaxNumber: this relies on the loaded list always holding one
                // Business2 entry.
                return PhoneNumbers.First(p => p.Type == Sage.Zenvato.DataTypes.PhoneNumberType.PhoneNumber2).Number;
            }
            set
            {
                AddPhoneNumber(Sage.Zenvato.DataTypes.PhoneNumberType.PhoneNumber2, value);
            }
        }

        /// <summary>
        /// Load all phone numbers from MyEntity
        /// </summary>
        private void LoadPhoneNumbersFromMyEntity()
        {
            // The list is built once, on first access, from the three stored fields. Later changes
            // go to the list, not the record, until PreSave copies them back. It always holds
            // exactly one entry each for Business1, Business2 and Fax, in that order.
            m_phoneNumbers = new PhoneNumberList(Context);

            m_phoneNumbers.Add(new PhoneNumber(Sage.Zenvato.DataTypes.PhoneNumberType.PhoneNumber1, MyEntity.Telephone1));
            m_phoneNumbers.Add(new PhoneNumber(Sage.Zenvato.DataTypes.PhoneNumberType.PhoneNumber2, MyEntity.Telephone2));
            m_phoneNumbers.Add(new PhoneNumber(Sage.Zenvato.DataTypes.PhoneNumberType.Fax1, MyEntity.Fax));
        }

        /// <summary>
        /// Add a phone number to the list
        /// </summary>
        /// <param name="type">one of the PhoneNumberType selections</param>
        /// <param name="number">the phone number to be saved</param>
        /// <returns>true if a phone number of the given type was updated</returns>
        public bool AddPhoneNumber(Sage.Zenvato.DataTypes.PhoneNumberType type, string number)
        {
            // The list may not be built yet if a setter runs before any getter, so it is loaded
            // here first. Otherwise the update would be lost when the list is built later from the
            // record.
            if (m_phoneNumbers == null)
            {
                LoadPhoneNumbersFromMyEntity();
            }

            bool rtn = false;
            // This only updates an existing entry and never adds one, despite the method name. It
            // returns false when no entry has the given type. Because the loaded list always holds
            // one entry per type, the three property setters always find a match. Only the first
            // entry of a type is changed.
            foreach (PhoneNumber phoneNumber in m_phoneNumbers)
            {
                if (phoneNumber.Type == type)
                {
                    phoneNumber.Number = number;
                    rtn = true;
                    break;
                }
            }
            return rtn;
        }

        /// <summary>
        /// Gets and sets the name of the company to which this contact belongs
        /// </summary>
        public override string CompanyName
        {
            get
            {
                return MyEntity.CompanyName;
            }
            set
            {
                try
                {
                    // The value is written and the change is posted only when it actually differs,
                    // so assigning the same value does not mark the contact modified. Any failure
                    // is rethrown as a domain exception; the same pattern is repeated in the
                    // setters below.
                    if (CompanyName != value)
                    {
                        MyEntity.CompanyName = value;
                        PostPropertySet("CompanyName", value);
                    }
                }
                catch (Exception ex)
                {
                    throw Exceptions.ExceptionTranslator.TranslateDomainException(this, ex);
                }
            }
        }

        /// <summary>
        /// Gets and sets the email address of this contact
        /// </summary>
        public override string Email
        {
            get
            {
                return MyEntity.Email;
            }
            set
            {
                try
                {
                    if (Email != value)
                    {
                        MyEntity.Email = value;
                        PostPropertySet("Email", value);
                    }
                }
                catch (Exception ex)
                {
                    throw Exceptions.ExceptionTranslator.TranslateDomainException(this, ex);
                }
            }
        }

        /// <summary>
        /// Gets and sets the first name of this contact
        /// </summary>
        public override string FirstName
        {
            get
            {
                return MyEntity.FirstName;
            }
            set
            {
                try
                {
                    if (FirstName != value)
                    {
                        MyEntity.FirstName = value;
                        PostPropertySet("FirstName", value);
                    }
                }
                catch (Exception ex)
                {
                    throw Exceptions.ExceptionTranslator.TranslateDomainException(this, ex);
                }
            }
        }

        /// <summary>
        /// Gets and sets the name of this CustomerContact
        /// </summary>
        public override String Name
        {
            get
            {
                return MyEntity.FullName;
            }
            set
            {
                // The full name is split by ParseFullName into its parts. FullName itself is
                // read-only on the wrapped entity from this class's view.
                ParseFullName(value);
            }
        }

        /// <summary>
        /// Gets and sets the last name of this contact
        /// </summary>
        public override string LastName
        {
            get
            {
                return MyEntity.LastName;
            }
            set
            {
                try
                {
                    if (LastName != value)
                    {
                        MyEntity.LastName = value;
                        PostPropertySet("LastName", value);
                    }
                }
                catch (Exception ex)
                {
                    throw Exceptions.ExceptionTranslator.TranslateDomainException(this, ex);
                }
            }
        }

        /// <summary>
        /// Gets and sets the gender of this contact
        /// </summary>
        public override Sage.Zenvato.DataTypes.GenderType Gender
        {
            get
            {
                return MyEntity.Gender;
            }
            set
            {
                try
                {
                    if (Gender != value)
                    {
                        MyEntity.Gender = value;
                        PostPropertySet("Gender", value);
                    }
                }
                catch (Exception ex)
                {
                    throw Exceptions.ExceptionTranslator.TranslateDomainException(this, ex);
                }
            }
        }

        /// <summary>
        /// Gets and sets the guid
        /// </summary>
        public override Guid Guid
        {
            get
            {
                return MyEntity.Guid;
            }
            set
            {
                try
                {
                    if (Guid != value)
                    {
                        MyEntity.Guid = value;
                        PostPropertySet("Guid", value);
                    }
                }
                catch (Exception ex)
                {
                    throw Exceptions.ExceptionTranslator.TranslateDomainException(this, ex);
                }
            }
        }

        /// <summary>
        /// True if this contact is the primary contact for the the company
        /// </summary>
        public override bool IsPrimaryContact
        {
            get
            {
                return MyEntity.IsPrimaryContact;
            }
            set
            {
                try
                {
                    if (IsPrimaryContact != value)
                    {
                        MyEntity.IsPrimaryContact = value;
                        PostPropertySet("IsPrimaryContact", value);
                    }
                }
                catch (Exception ex)
                {
                    throw Exceptions.ExceptionTranslator.TranslateDomainException(this, ex);
                }
            }
        }

        /// <summary>
        /// Gets and sets the middle initial of this contact
        /// </summary>
        public override string MiddleInitial
        {
            get
            {
                return MyEntity.MiddleInitial;
            }
            set
            {
                try
                {
                    if (MiddleInitial != value)
                    {
                        MyEntity.MiddleInitial = value;
                        PostPropertySet("MiddleInitial", value);
                    }
                }
                catch (Exception ex)
                {
                    throw Exceptions.ExceptionTranslator.TranslateDomainException(this, ex);
                }
            }
        }

        /// <summary>
        /// Gets and sets how to use the name on forms
        /// </summary>
        public override Sage.Zenvato.DataTypes.NameToUseOnFormsType NameToUseOnForms
        {
            get
            {
                return MyEntity.NameToUseOnForms;
            }
            set
            {
                try
                {
                    if (NameToUseOnForms != value)
                    {
                        MyEntity.NameToUseOnForms = value;
                        PostPropertySet("NameToUseOnForms", value);
                    }
                }
                catch (Exception ex)
                {
                    throw Exceptions.ExceptionTranslator.TranslateDomainException(this, ex);
                }
            }
        }

        /// <summary>
        /// Gets and sets the notes associated with this contact
        /// </summary>
        public override string Notes
        {
            get
            {
                return MyEntity.Notes;
            }
            set
            {
                try
                {
                    if (Notes != value)
                    {
                        MyEntity.Notes = value;
                        PostPropertySet("Notes", value);
                    }
                }
                catch (Exception ex)
                {
                    throw Exceptions.ExceptionTranslator.TranslateDomainException(this, ex);
                }
            }
        }

        /// <summary>
        /// Gets and sets the prefix of this contact
        /// </summary>
        public override string Prefix
        {
            get
            {
                return MyEntity.Prefix;
            }
            set
            {
                try
                {
                    if (Prefix != value)
                    {
                        MyEntity.Prefix = value;
                        PostPropertySet("Prefix", value);
                    }
                }
                catch (Exception ex)
                {
                    throw Exceptions.ExceptionTranslator.TranslateDomainException(this, ex);
                }
            }
        }

        /// <summary>
        /// Gets and sets the suffix of this contact
        /// </summary>
        public override string Suffix
        {
            get
            {
                return MyEntity.Suffix;
            }
            set
            {
                try
                {
                    if (Suffix != value)
                    {
                        MyEntity.Suffix = value;
                        PostPropertySet("Suffix", value);
                    }
                }
                catch (Exception ex)
                {
                    throw Exceptions.ExceptionTranslator.TranslateDomainException(this, ex);
                }
            }
        }

        /// <summary>
        /// Gets and sets the title of this contact
        /// </summary>
        public override string Title
        {
            get
            {
                return MyEntity.Title;
            }
            set
            {
                try
                {
                    if (Title != value)
                    {
                        MyEntity.Title = value;
                        PostPropertySet("Title", value);
                    }
                }
                catch (Exception ex)
                {
                    throw Exceptions.ExceptionTranslator.TranslateDomainException(this, ex);
                }
            }
        }

        /// <summary>
        /// Gets whether this Customer Contact is modified or not
        /// </summary>
        public override Boolean IsModified
        {
            get
            {
                // The address wraps its own entity, so a change made only to the address would not
                // show on the wrapped contact. This includes the address state. Reading Address
                // here may create the cached CustomerAddress.
                return WrappedComponent.IsModified || Address.IsModified;
            }
        }

        /// <summary>
        /// gets when the CustomerContact was last saved
        /// </summary>
        public override DateTime LastSavedAt
        {
            get
            {
                return MyEntity.LastSavedAt;
            }
        }

        #endregion

        #region Framework Methods

        /// <summary>
        /// Phone numbers live in the list until saved, so this copies each one back onto the
        /// matching Telephone1, Telephone2 or Fax field before the base save runs. Without it,
        /// edits made through PhoneNumber1, PhoneNumber2, FaxNumber or AddPhoneNumber would never
        /// reach the stored record. Types other than these three are skipped.
        /// </summary>
        internal override void PreSave()
        {
            foreach (PhoneNumber phoneNumber in PhoneNumbers)
            {
                switch (phoneNumber.Type)
                {
                    case Sage.Zenvato.DataTypes.PhoneNumberType.PhoneNumber1:
                        MyEntity.Telephone1 = phoneNumber.Number;
                        break;
                    case Sage.Zenvato.DataTypes.PhoneNumberType.PhoneNumber2:
                        MyEntity.Telephone2 = phoneNumber.Number;
                        break;
                    case Sage.Zenvato.DataTypes.PhoneNumberType.Fax1:
                        MyEntity.Fax = phoneNumber.Number;
                        break;
                }
            }

            // The base save runs after the copy so that it sees the updated phone fields on the
            // wrapped entity.
            base.PreSave();
        }

        internal override string GetAlternatePropertyFromWrappedProperty(string propertyName)
        {
            switch (propertyName)
            {
                // Changes to this wrapped property are surfaced to listeners as a change of
                // Address. The listed names are reported under the same name.
                case "LastNameOrCompanyOrAddress1":
                    return "Address";
                case "FirstName":
                case "LastName":
                case "MiddleInitial":
                case "Suffix":
                case "Prefix":
                case "Title":
                case "Email":
                case "Notes":
                case "CompanyName":
                    return propertyName;
                default:
                    return base.GetAlternatePropertyFromWrappedProperty(propertyName);
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor used to wrap an existing Zenvato.BusinessLogic.Contact
        /// </summary>
        /// <param name="owningContext">The context that this object is being accessed for</param>
        /// <param name="zenvatoEntity">Entity that this class wraps</param>
        internal CustomerContact(CompanyContext owningContext, Sage.Zenvato.BusinessLogic.Contact zenvatoEntity)
            : base(owningContext, zenvatoEntity)
        {
        }

        #endregion

        #region Framework Bindings

        /// <summary>
        /// Key for Customer Contact Entity
        /// </summary>
        public EntityReference<CustomerContact> Key
        {
            get
            {
                // The cast holds because GenerateKeyFromWrappedEntity always creates the key as
                // EntityReference<CustomerContact>.
                return (EntityReference<CustomerContact>)KeyAsBaseType;
            }
        }

        /// <summary>
        /// Generates the entity key based on the wrapped entity's properties.
        /// </summary>
        /// <returns>Key Information wrapped in EntityKey</returns>
        protected override EntityReference GenerateKeyFromWrappedEntity()
        {
            return EntityReference.Create<CustomerContact>(WrappedEntity.GetKeys());
        }

        /// <summary>
        /// Concrete type of the entity being wrapped by this class
        /// </summary>
        internal Sage.Zenvato.BusinessLogic.Contact MyEntity
        {
            get
            {
                return (Sage.Zenvato.BusinessLogic.Contact)WrappedEntity;
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets and sets the contact address of this contact
        /// </summary>
        public CustomerAddress CustomerAddress
        {
            get
            {
                if (m_customerAddress == null)
                {
                    // The address wrapper is created once per attachment and reused.
                    // DetachFromDataSource clears it.
                    m_customerAddress = new CustomerAddress(Context, MyEntity.ContactAddress);
                }

                return m_customerAddress;
            }
            set
            {
                // Setting drops the cache, so the next get wraps MyEntity.ContactAddress again. A
                // null value only clears the cache and leaves the stored address unchanged.
                m_customerAddress = null;
                if (value != null)
                {
                    MyEntity.ContactAddress = value.MyEntity;
                }
            }
        }

        public EntityReference<Customer> CustomerEntityReference
        {
            get
            {
                // The reference is built from the stored CustomerRecord on first read. A record
                // value of 0 still yields a reference built on key 0.
                if (m_customerEntityReference == null)
                {
                    m_customerEntityReference = EntityReference.Create<Customer>(new KeyInfo<Int32>(MyEntity.CustomerRecord));
                }

                return m_customerEntityReference;
            }
            set
            {
                // The comparison is by reference, so assigning an equal but distinct instance
                // still writes and raises the change notice.
                if (CustomerEntityReference != value)
                {
                    if (value != null && !value.IsEmpty)
                    {
                        // Only integer keys map to CustomerRecord. A reference holding any other
                        // key type fails the lookup and is reported as a missing record before
                        // anything is written.
                        KeyInfo<Int32> keyInfo = value.GetKey<KeyInfo<Int32>>();
                        if (null != keyInfo)
                        {
                            MyEntity.CustomerRecord = keyInfo.Key;
                        }
                        else
                        {
                            throw new RecordNotFoundException(value.ToString(), "");
                        }
                    }
                    else
                    {
                        // A null or empty reference unlinks the contact by storing 0 as the
                        // customer record.
                        MyEntity.CustomerRecord = 0;
                    }

                    // Update backing store.
                    m_customerEntityReference = value;
                    PostPropertySet("CustomerEntityReference", value);
                }
            }
        }

        /// <summary>
        /// Gets and sets whether this contact is the default shipto contact
        /// </summary>
        public bool IsDefaultShipTo
        {
            get
            {
                return MyEntity.IsDefaultShipTo;
            }
            set
            {
                try
                {
                    if (IsDefaultShipTo != value)
                    {
                        MyEntity.IsDefaultShipTo = value;
                        PostPropertySet("IsDefaultShipTo", value);
                    }
                }
                catch (Exception ex)
                {
                    throw Exceptions.ExceptionTranslator.TranslateDomainException(this, ex);
                }
            }
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Cached wrappers point at the old data source, so they are dropped before the base
        /// detaches. They are rebuilt lazily on next access. The phone number list is not cleared
        /// here.
        /// </summary>
        protected override void DetachFromDataSource()
        {
            // Clear the backing stores for related entities.
            m_customerAddress = null;
            m_customerEntityReference = null;

            base.DetachFromDataSource();
        }

        #endregion

        #region Static Framework Methods

        /// <summary>
        /// Map a domain property path to the respective BLL property.
        /// </summary>
        /// <param name="propertyPath">Property to map</param>
        /// <returns>The BLL property name</returns>
        internal static string MapCustomerContactPropertyPath(string propertyPath)
        {
            string mappedProperty = string.Empty;
            // Only the last property name of the path decides the mapping. Key maps to Guid, so
            // filters and sorts on Key use the record's Guid. Unknown names fall through to the
            // Contact mapping.
            switch (GetPropertyNameFromPropertyPath(propertyPath))
            {
                case "Key":
                    mappedProperty = "Guid";
                    break;
                case "CustomerEntityReference":
                    mappedProperty = "CustomerRecord";
                    break;
                case "IsDefaultShipTo":
                    mappedProperty = "IsDefaultShipTo";
                    break;
                default:
                    mappedProperty = Sage.Zenvato.Domain.Entities.Contact.MapContactPropertyPath(propertyPath);
                    break;
            }
            return mappedProperty;
        }

        /// <summary>
        /// Transform the property value in the domain layer to what is expected in the BLL layer.
        /// </summary>
        /// <param name="propertyPath">The property whose value is being modified.</param>
        /// <param name="value">The original value</param>
        /// <returns>The modified value</returns>
        internal static object TransformCustomerContactPropertyValue(string propertyPath, object value)
        {
            object modifiedValue = value;
            string propName = GetPropertyNameFromPropertyPath(propertyPath);
            switch (propName)
            {
                case "Key":
                    // Filters on Key must pass an EntityReference<CustomerContact>. Its Guid key
                    // becomes the value compared against the Guid field. If the reference holds no
                    // Guid key, the reference itself is passed through unchanged.
                    if (value is EntityReference<CustomerContact>)
                    {
                        KeyInfo<Guid> keyInfo = ((EntityReference<CustomerContact>)value).GetKey<KeyInfo<Guid>>();
                        if (null != keyInfo)
                        {
                            modifiedValue = keyInfo.Key;
                        }
                    }
                    else
                    {
                        throw new ArgumentException(string.Format("Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", propertyPath));
                    }
                    break;

                case "CustomerEntityReference":
                    // Filters on the customer link must pass an EntityReference<Customer>. Its
                    // integer key is compared against CustomerRecord; any other value type is
                    // rejected.
                    if (value is EntityReference<Customer>)
                    {
                        KeyInfo<Int32> keyInfo = ((EntityReference<Customer>)value).GetKey<KeyInfo<Int32>>();
                        if (null != keyInfo)
                        {
                            modifiedValue = keyInfo.Key;
                        }
                    }
                    else
                    {
                        throw new ArgumentException(string.Format("Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", propertyPath));
                    }
                    break;

                default:
                    modifiedValue = Sage.Zenvato.Domain.Entities.Contact.TransformContactPropertyValue(propertyPath, value);
                    break;
            }

            return modifiedValue;
        }

        /// <summary>
        /// Translate a filter expression that is built on a domain property to the respective property expression on the BLL.
        /// </summary>
        /// <param name="propExpr">The original property expression</param>
        /// <param name="propertyPath">The property to be filtered</param>
        /// <returns>The BLL provider compatible filter expression</returns>
        internal static FilterExpression TranslateCustomerContactPropertyFilterExpression(PropertyFilterExpression propExpr, string propertyPath)
        {
            FilterExpression blFilterExpr = null;

            // These properties map one to one onto record fields, so their filter passes through
            // as is. The value is converted separately by TransformCustomerContactPropertyValue.
            switch (GetPropertyNameFromPropertyPath(propertyPath))
            {
                case "Key":
                    blFilterExpr = propExpr;
                    break;
                case "CustomerEntityReference":
                case "IsDefaultShipTo":
                    blFilterExpr = propExpr;
                    break;
                default:
                    blFilterExpr = Contact.TranslateContactPropertyFilterExpression(propExpr, propertyPath);
                    break;
            }
            return blFilterExpr;
        }

        /// <summary>
        /// Translate a sort construct that is built on a domain property to the respective BLL filter object on the BLL.
        /// </summary>
        /// <param name="domainPropertyPath">The domain entity object's full path of the property</param>
        /// <param name="bllPropertyPath">The BLL provider compatible property path</param>
        /// <param name="isAscending">True to sort ascending</param>
        /// <returns>The BLL provider compatible sort expression</returns>
        internal static SortExpression TranslateCustomerContactSorter(string domainPropertyPath, string bllPropertyPath, bool isAscending)
        {
            SortExpression retval = null;
            // For the same properties, bllPropertyPath is already the mapped field, so it is
            // sorted on directly. The default case defers to Contact.
            switch (GetPropertyNameFromPropertyPath(domainPropertyPath))
            {
                case "Key":
                    retval = isAscending ? SortExpression.OrderByAscending(bllPropertyPath) : SortExpression.OrderByDescending(bllPropertyPath);
                    break;
                case "CustomerEntityReference":
                case "IsDefaultShipTo":
                    retval = isAscending ? SortExpression.OrderByAscending(bllPropertyPath) : SortExpression.OrderByDescending(bllPropertyPath);
                    break;
                default:
                    retval = Contact.TranslateContactSorter(domainPropertyPath, bllPropertyPath, isAscending);
                    break;
            }

            return retval;
        }
        #endregion

        #region Local Methods

        /// <summary>
        /// Gets a value indicating a domain exposed property which exists on this object that corresponds
        /// to the specified zenvato property.
        /// </summary>
        /// <param name="wrappedPropertyName">Wrapped property to search for</param>
        /// <returns>property name if found on this object, otherwise String.Empty</returns>
        internal override string GetPropertyFromWrappedProperty(string wrappedPropertyName)
        {
            string result = string.Empty;

            // Lookup order is this class's map, then Contact's map, then the address. This lets
            // address fields report changes as properties of this contact. An empty result means
            // no domain property corresponds.
            if (!s_propertyToWrappedPropertyList.TryGetValue(wrappedPropertyName, out result))
            {
                result = base.GetPropertyFromWrappedProperty(wrappedPropertyName);
            }

            // Reading CustomerAddress here may create the address wrapper. The null check only
            // guards a getter that never returns null.
            if (string.IsNullOrEmpty(result) && this.CustomerAddress != null)
            {
                result = this.CustomerAddress.GetPropertyFromWrappedProperty(wrappedPropertyName);
            }
            return result;
        }

        internal static bool DoesCustomerContactPropertyExist(string propertyName)
        {
            // Matched against the domain names, which are the dictionary values, not the wrapped
            // names used as keys.
            return (s_propertyToWrappedPropertyList.ContainsValue(propertyName) || Sage.Zenvato.Domain.Entities.Contact.DoesContactPropertyExist(propertyName));
        }
        #endregion

        #region Static Collection

        /// <summary>
        /// Property mapping between Domain Properties and BLL Properties
        /// </summary>
        private static Dictionary<string, string> s_propertyToWrappedPropertyList = new Dictionary<string, string>()
            { {"ContactAddress", "CustomerAddress" },
              {"CustomerRecord", "CustomerEntityReference" }, 
              {"IsDefaultShipTo", "IsDefaultShipTo" }
            };

        #endregion
    }
}
