using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel;
using System.Linq;
using System.Collections.Generic;

using Sage.DALRONO.RALNONO.Framework;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

using Sage.Zenvato.DataTypes;
using Sage.Zenvato.Domain.Collections.Generic;
using Sage.Zenvato.Domain.DataTypes;
using Sage.Zenvato.Domain.Exceptions;
using Sage.Zenvato.Domain.Validations;
using Sage.Zenvato.Domain.Factories;
using ValidationException = Sage.Zenvato.Domain.Exceptions.ValidationException;

namespace Sage.Zenvato.Domain.Entities
{
    /// <summary>
    /// <para>
    /// The VendorContact object represents a contact of a vendor.
    /// </para>
    /// </summary>
    /// <remarks>
    /// <para>
    /// <para>The VendorContact object represents a contact of a vendor..</para>
	/// <para>
    /// For performance, do not call the framework methods after data fetch is completed. The cache has been cleared and this will be a even slower than before. You have to make use of the new
    /// LoadEntity equivalent methods on EntityList objects.
    /// </para>
    /// <para>
    /// Article "Entities That Implement Existence Checking":
    /// Entities in the master table domain implement IEntityLoadByName/Id tuple and IEntityLoadById. Any entity can be loaded by a name or an ID. Reference and load an entity to find terms
    /// such as Net 30, or a rep by their name or ID.
	/// </para>
    ///  <para>
    /// Article "Add Custom Fields to a Zenvato Company or to a master":
    /// Custom fields are fields that are added to a Zenvato Company or to a master to store information that does not have a corresponding standard field.
	/// </para>
    /// <para>
    /// Guide <see cref="Sage.Zenvato.Domain.Entities.VendorContact" path="/remarks/para[@id='MasterTableDomainGuide']/node()" /> describes the general concepts of objects in the master domain.
    /// </para>
    /// <para>
    /// Article "Masters and Transactions": masters and transactions are foundational concepts
    /// underpinning ACS.  Masters are records that represent real-world entities or relationships to real-world entities. Transactions are records that represent business activities.  For example,
    /// a customer is a master, but a sales order is a transaction because it records the purchase of goods or services by that customer at a point in time.
    /// </para>
	/// </remarks>
	[RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.WrappedClass, typeof(Sage.Zenvato.BusinessLogic.Address))]
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.FactoryClass, typeof(VendorContactFactory))]
    public class VendorContact : Contact
    {
        #region Constructors

        /// <summary>
        /// The constructor wraps an Address record, and the contact's name lives in that record's
        /// Name.
        /// </summary>
        internal VendorContact(CompanyContext owningContext, Sage.Zenvato.BusinessLogic.Address zenvatoEntity)
            : base(owningContext, zenvatoEntity)
        {
            // Splits the stored Name into its parts, or into CompanyName, as soon as the object
            // exists, so the getters below have values to read.
            ParseFullName();
        }
        private Sage.Zenvato.BusinessLogic.Vendor MyVendor
        {
            // The vendor is two levels above the wrapped address. The phone numbers and
            // LastSavedAt read from it.
            get { return (Sage.Zenvato.BusinessLogic.Vendor)this.VendorAddress.MyEntity.Parent.Parent; }
        }	    
        #endregion
	
		#region Properties

        /// <summary>
        /// The Key entity reference instance for the VendorContact entity object that can be used for serialization.
        /// </summary>
        public EntityReference<VendorContact> Key
        {
            // Casts the base key. This holds because GenerateKeyFromWrappedEntity always creates
            // an EntityReference of VendorContact.
            get { return (EntityReference<VendorContact>)KeyAsBaseType; }
        }

        /// <summary>
        /// This method should only be called from the BaseDomainEntity.
        /// Entity objects are responsible for implementing this method to return their actual key type.
        /// </summary>
        protected override EntityReference GenerateKeyFromWrappedEntity()
        {
            return EntityReference.Create<VendorContact>(WrappedEntity.GetKeys());
        }

        /// <summary>
        /// This is the instance of the data layer object that this object represents.
        /// </summary>
        internal Sage.Zenvato.BusinessLogic.Address MyEntity
        {
            // The wrapped entity is always the Address given to the constructor or set through
            // VendorAddress.
            get { return (Sage.Zenvato.BusinessLogic.Address)WrappedEntity; }
        }

        /// <summary>
        /// Gets the address of the contact.
        /// </summary>
        public override Sage.Zenvato.Domain.Entities.Address Address
        {
            // The base Address is served by the vendor-specific wrapper.
            get { return this.VendorAddress; }
        }

        /// <summary>
        /// Gets or sets the vendor address of the contact.
        /// </summary>
        public VendorAddress VendorAddress
        {
            get
            {
                if (m_vendorAddress == null)
                {
                    // Wraps the same Address record as the contact, so changes through either
                    // object reach the same data.
                    m_vendorAddress = new VendorAddress(Context, this.MyEntity);
                }

                return m_vendorAddress;
            }
            set
            {
                // Both the wrapped component and the cache are cleared first. Setting null leaves
                // the contact without an address.
                WrappedComponent = null;
                m_vendorAddress = null;
                if (value != null)
                {
                    WrappedComponent = value.MyEntity;
                    m_vendorAddress = value;
                    // The name is parsed again, because a new address brings its own Name.
                    ParseFullName();
                }
            }
        }

        private VendorAddress m_vendorAddress;

        /// <inheritdoc />
        public override PhoneNumberList PhoneNumbers
        {
            get
            {
                if (m_phoneNumbers == null)
                {
                    // Built once and cached. Later changes on the vendor are not seen until the
                    // object is rebuilt.
                    m_phoneNumbers = new PhoneNumberList(Context);

                    // Get the phone numbers from master Vendor entity
                    m_phoneNumbers.Add(new PhoneNumber(PhoneNumberType.PhoneNumber1, this.MyVendor.PhoneNumber));                    
                    // The numbers are copies taken from the vendor master, so editing this list
                    // does not change the vendor.
                    m_phoneNumbers.Add(new PhoneNumber(PhoneNumberType.PhoneNumber2, this.MyVendor.PhoneNumber2));                    
                    m_phoneNumbers.Add(new PhoneNumber(PhoneNumberType.Fax1, this.MyVendor.FAXNumber));                    
                }
                return m_phoneNumbers;
            }

        }

        /// <inheritdoc />
        public override string CompanyName
        {
            get { return m_companyName; }
            set
            {
                // Equal values are skipped, so no change notification fires and Name is not
                // rebuilt.
                if (this.m_companyName != value)
                {
                    m_companyName = value;
                    PostPropertySet("CompanyName", value);
                }
            }
        }

        /// <inheritdoc />
        public override string Email
        {
            get { return m_email; }
            set
            {
                if (this.m_email != value)
                {
                    m_email = value;
                    PostPropertySet("Email", value);
                }
            }
        }

        /// <inheritdoc />
        public override string FirstName
        {
            get { return m_firstName; }
            set
            {
                if (this.m_firstName != value)
                {
                    m_firstName = value;
                    PostPropertySet("FirstName", value);
                }
            }
        }

        /// <inheritdoc />
        public override string Name
        {
            get { return MyEntity.Name; }
            set
            {
                // The whole name is written straight to the record and then split again.
                // PostPropertySet is not called here, so OnPropertyChanged does not rebuild it.
                MyEntity.Name = value;
                ParseFullName();
            }
        }

        /// <inheritdoc />
        public override string LastName
        {
            get { return m_lastName; }
            set
            {
                if (this.m_lastName != value)
                {
                    m_lastName = value;
                    PostPropertySet("LastName", value);
                }
            }
        }

        /// <inheritdoc />
        // Not supported for vendor contacts; a default is returned.
        public override GenderType Gender
        {
            get { return GenderType.NotSpecified; }
            // The assignment is ignored. The getter always returns None.
            set { GenderType value2 = this.Gender; }
        }

        /// <inheritdoc />
        public override Guid Guid
        {
            get { return MyEntity.Guid; }
            set
            {
                // Equal values are skipped, so no property change is posted.
                if (Guid != value)
                {
                    MyEntity.Guid = value;
                    PostPropertySet("Guid", value);
                }
            }
        }

        /// <inheritdoc />
        public override bool IsPrimaryContact
        {
            // all analysis of this legacy primary contact flag implies that it is generally unused.
            // the primary contact for a vendor address is stored on the vendor address instance.
            get { return this.VendorAddress.MyEntity.SlotNumber == 0; }
            // The assignment is ignored. The value always follows the address slot number.
            set { bool value2 = this.IsPrimaryContact; }
        }

        /// <inheritdoc />
        public override string MiddleInitial
        {
            get { return m_middleInitial; }
            set
            {
                if (this.m_middleInitial != value)
                {
                    // The middle initial is limited to one character. A longer value throws a
                    // ValidationException and the field keeps its old value.
                    ValidateStringLengthAttribute validationBridge = new ValidateStringLengthAttribute() { MaxLength = 1 };
                    Sage.DALRONO.RALNONO.Framework.DataTypes.ValidationProblem wrappedProblem = ValidationHelpers.ValidateStringLength(
                        MyEntity,
                        "MiddleInitial",
                        value,
                        validationBridge);
                    if (wrappedProblem != null)
                    {
                        ValidationProblem problem = ValidationConversion.ConvertWrappedProblem(this, wrappedProblem);
                        // A wrapped problem that does not convert into a domain problem does not
                        // block the set.
                        if (problem != null)
                        {
                            throw new ValidationException(new ValidationProblemList() { problem });
                        }
                    }

                    m_middleInitial = value;
                    PostPropertySet("MiddleInitial", value);
                }
            }
        }

        /// <inheritdoc />
        public override NameToUseOnFormsType NameToUseOnForms
        {
            get { return NameToUseOnFormsType.CompanyName; }
            // The assignment is ignored. Forms always use the company name.
            set { NameToUseOnFormsType value2 = this.NameToUseOnForms; }
        }

        /// <inheritdoc />
        public override string Notes
        {
            get { return String.Empty; }
            // The assignment is ignored. Notes always read as empty.
            set { string value2 = this.Notes; }
        }

        /// <inheritdoc />
        public override string Prefix
        {
            get { return m_prefix; }
            set
            {
                if (this.m_prefix != value)
                {
                    m_prefix = value;
                    PostPropertySet("Prefix", value);
                }
            }
        }

        /// <inheritdoc />
        public override string Suffix
        {
            get { return m_suffix; }
            set
            {
                if (this.m_suffix != value)
                {
                    m_suffix = value;
                    PostPropertySet("Suffix", value);
                }
            }
        }

        /// <inheritdoc />
        public override string Title
        {
            get { return String.Empty; }
            // The assignment is ignored. Title always reads as empty.
            set { string value2 = this.Title; }
        }

        /// <inheritdoc />
        public override DateTime LastSavedAt
        {
            get
            {
                // default implementation for VendorContact is the last-saved-at date for the Vendor Master record as a whole
                return MyVendor.LastSavedAt;
            }
        }

        private string m_prefix;
        private string m_firstName;
        private string m_middleInitial;
        private string m_lastName;
        private string m_suffix;
        private string m_email;
        private string m_companyName;

        /// <summary>
        /// A name is either split into its parts or kept whole as the company name, never both.
        /// This keeps the two forms of Name apart.
        /// </summary>
        private void ParseFullName()
        {
            // Store the record in its correct state. If we don't parse then it's the company name
            if (CheckAndParseFullName(Name, ref m_prefix, ref m_firstName, ref m_middleInitial, ref m_lastName, ref m_suffix))
            {
                m_companyName = null;
            }
            else
            {
                // If the name cannot be split, the whole Name becomes the company name and every
                // part is nulled.
                m_companyName = Name;
                ClearNameParts();
            }
        }
        private string BuildName()
        {
            string name = Prefix;
            // Adds a period after a prefix unless it already ends in one. For example, "Dr"
            // becomes "Dr.".
            if (!String.IsNullOrEmpty(Prefix) && (Prefix[Prefix.Length - 1] != '.'))
            {
                name += ".";
            }

            if (!string.IsNullOrEmpty(FirstName))
            {
                // A space is added only between non-empty pieces, so missing parts never leave
                // double or leading spaces.
                if (!String.IsNullOrEmpty(name))
                {
                    name += " ";
                }
                name += FirstName;
            }

            // Middle initial is capped to 1 char
            if (!String.IsNullOrEmpty(MiddleInitial))
            {
                if (!String.IsNullOrEmpty(name))
                {
                    name += " ";
                }
                name += MiddleInitial;
                // The initial always gets a period. For example, "Dr", "Jane", "Q", "Doe", "Jr"
                // gives "Dr. Jane Q. Doe, Jr".
                name += ".";
            }

            if (!String.IsNullOrEmpty(LastName))
            {
                if (!String.IsNullOrEmpty(name))
                {
                    name += " ";
                }
                name += LastName;
            }

            // drop a trailing comma, since one is added in front of the suffix
            if (!string.IsNullOrEmpty(name) && !String.IsNullOrEmpty(Suffix) && (name[name.Length - 1] == ','))
            {
                // Only one trailing comma is removed, and only when a suffix follows.
                name = name.Remove(name.Length - 1);
            }

            if (!string.IsNullOrEmpty(Suffix))
            {
                if (!String.IsNullOrEmpty(name))
                {
                    // If every other part is empty, the suffix stands alone with no leading comma.
                    name += ", ";
                }
                name += Suffix;
            }

            return name;
        }
        private void ClearNameParts()
        {
            m_prefix = null;
            m_suffix = null;
            m_firstName = null;
            m_middleInitial = null;
            m_lastName = null;
        }

        /// <summary>
        /// The "NOMAPPING_" key is not a data-layer name, so only the domain name VendorAddress is
        /// listed for the existence check.
        /// </summary>
        private static Dictionary<string, string> s_propertyToWrappedPropertyList =
            new Dictionary<string, string>()
            {
                { "NOMAPPING_VendorAddress", "VendorAddress" }
            };

        #endregion
		
		#region Methods

        /// <summary>
        /// Called when the entity has been disconnected from the underlying DAL entity.
        /// </summary>
        protected override void DetachFromDataSource()
        {
            // The cached address wrapper is dropped before the base detaches, so it is not reused
            // with a stale record.
            m_vendorAddress = null;
            base.DetachFromDataSource();
        }

        /// <inheritdoc />
        // These are fields that are specific to contacts and are not on the address
        public override void LoadDefaults()
        {
            base.LoadDefaults();
            // The contact-only fields start as empty strings rather than null, so BuildName and
            // the equality checks compare real values.
            m_prefix = string.Empty;
            m_firstName = string.Empty;
            m_middleInitial = string.Empty;
            m_lastName = string.Empty;
            m_suffix = string.Empty;
            m_email = string.Empty;
            m_companyName = string.Empty;
        }

        /// <inheritdoc />
        protected override void OnPropertyChanged(string propertyName)
        {
            switch (propertyName)
            {
            case "Prefix":
            case "FirstName":
            case "MiddleInitial":
            case "LastName":
            case "Suffix":
                // Ensure that the company name contributes to the assembled name from it's underlying fields.
                m_companyName = null;
                this.MyEntity.Name = BuildName();
                break;
            case "CompanyName":
                // The company name replaces Name whole, and the parts are cleared so the two forms
                // never mix.
                this.MyEntity.Name = CompanyName;
                ClearNameParts();
                break;
            }
            // The base runs after Name has been updated, so its listeners see the rebuilt value.
            base.OnPropertyChanged(propertyName);
        }

        /// <inheritdoc />
        protected override void ParseFullName(String name)
        {
            // Only the stored Name is parsed. Parsing an arbitrary string always throws.
            throw new NotImplementedException ("Parsing a random name is not allowed!");
        }

        internal override string GetAlternatePropertyFromWrappedProperty(string propertyName)
        {
            // MiddleInitial maps to itself and does not go to the base mapping.
            if (propertyName == "MiddleInitial")
                return propertyName;

            return base.GetAlternatePropertyFromWrappedProperty(propertyName);
        }

        internal override string GetPropertyFromWrappedProperty(string wrappedPropertyName)
        {
            string retVal = string.Empty;
            if (!s_propertyToWrappedPropertyList.TryGetValue(wrappedPropertyName, out retVal))
            {
                retVal = base.GetPropertyFromWrappedProperty(wrappedPropertyName);
            }

            // fall back to the vendor address when nothing matched on the contact itself
            if (String.IsNullOrEmpty(retVal) && this.VendorAddress != null)
            {
                retVal = this.VendorAddress.GetPropertyFromWrappedProperty(wrappedPropertyName);
            }
            return retVal;
        }

		#endregion

        #region Static Methods

        /// <summary>
        /// Given a VendorContact type property, maps it (if required) to a BLL domain path to a property
        /// </summary>
        /// <param name="propertyPath">The property path to map</param>
        /// <returns>The mapped property path</returns>
        internal static string MapVendorContactPropertyPath(string propertyPath)
        {
            string returnValue = string.Empty;

            switch (GetPropertyNameFromPropertyPath(propertyPath))
            {
            // The contact's Key filters and sorts on the Guid column of the address record.
            case "Key": returnValue = "Guid"; break;
            default: returnValue = Contact.MapContactPropertyPath(propertyPath); break;
            }
            return returnValue;
        }

        /// <summary>
        /// Given a VendorContact type property, maps it (if required) to a Entity (BLL) type property
        /// </summary>
        /// <param name="propertyPath">The property path to map</param>
        /// <param name="value">The property value to map</param>
        /// <returns>The mapped property value</returns>
        internal static object TransformVendorContactPropertyValue(string propertyPath, object value)
        {
            object returnValue = value;

            switch (GetPropertyNameFromPropertyPath(propertyPath))
            {
            case "Key":
                // Key filters must use an EntityReference of VendorContact. Any other value
                // throws.
                if (value is EntityReference<VendorContact>)
                {
                    KeyInfo<Guid> key = ((EntityReference<VendorContact>)value).GetKey<KeyInfo<Guid>>();
                    // A reference without a Guid key is passed on unchanged.
                    if (null != key)
                    {
                        returnValue = key.Key;
                    }
                }
                else
                {
                    throw new ArgumentException(string.Format(
                        "Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'",
                        propertyPath));
                }
                break;
            default: returnValue = Contact.TransformContactPropertyValue(propertyPath, value); break;
            }
            return returnValue;
        }

        /// <summary>
        /// Translates a property expression into a BLL filter expression given a domain property path
        /// </summary>
        /// <param name="propExpr">Property expression</param>
        /// <param name="propertyPath">Domain type property path</param>
        /// <returns>The translated filter expression</returns>
        internal static FilterExpression TranslateVendorContactPropertyFilterExpression(PropertyFilterExpression propExpr, string propertyPath)
        {
            FilterExpression fe = null;
            switch (GetPropertyNameFromPropertyPath(propertyPath))
            {
                // A Key filter passes through, because its value was already turned into a Guid.
                case "Key": fe = propExpr; break;
                default: fe = Contact.TranslateContactPropertyFilterExpression(propExpr, propertyPath); break;
            }
            return fe;
        }

        /// <summary>
        /// Translates a property expression into a BLL sort expression given a domain property path
        /// </summary>
        /// <param name="domainPropertyPath">Domain type property path</param>
        /// <param name="bllPropertyPath">BLL type property path</param>
        /// <param name="isAscending">If the sort is order by ascending or by descending</param>
        /// <returns>The translated sort expression</returns>
        internal static SortExpression TranslateVendorContactSorter(string domainPropertyPath, string bllPropertyPath, bool isAscending)
        {
            SortExpression se = null;
            switch (GetPropertyNameFromPropertyPath(domainPropertyPath))
            {
                case "Key":
                    // Key sorts directly on the mapped column.
                    if (isAscending)
                    {
                        se = SortExpression.OrderByAscending(bllPropertyPath);
                    }
                    else
                    {
                        se = SortExpression.OrderByDescending(bllPropertyPath);
                    }
                    break;
                default: se = Contact.TranslateContactSorter(domainPropertyPath, bllPropertyPath, isAscending); break;
            }
            return se;
        }

        /// <summary>
        /// Determines if a specified property is defined for this entity.
        /// </summary>
        /// <param name="propertyName">The property name to check.</param>
        /// <returns>True if the property path is valid for a VendorContact</returns>
        internal static bool DoesVendorContactPropertyExist(string propertyName)
        {
            // Only the domain names (the values) are checked against the name passed in.
            return s_propertyToWrappedPropertyList.ContainsValue(propertyName) || Contact.DoesContactPropertyExist(propertyName);
        }

        #endregion
    }
}
