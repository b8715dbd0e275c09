/*
 * Provides the abstract domain base for contacts over a business-logic Contact, leaving subclasses
 * to define how each property reads and writes. PreSave copies the phone-number list into the
 * wrapped contact's telephone and fax fields. When the validating component is an address whose
 * parent is a vendor, PreSave copies the same list into that vendor's phone fields before the base
 * save step runs. Name parsing splits a full name with StandardNameParser. The static path, value,
 * filter, sort and existence helpers hand everything to the BaseDomainEntity versions, so contacts
 * add no property translation of their own.
 */
using System;
using Sage.DALRONO.RALNONO.Framework;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.Common.Collections;
using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.Common;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.Domain.Exceptions;
using Sage.Zenvato.Domain.Factories;
using ZenvatoContact = Sage.Zenvato.BusinessLogic.Contact;
using BLAddress = Sage.Zenvato.BusinessLogic.Address;

namespace Sage.Zenvato.Domain.Entities
{
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.WrappedClass, typeof(Sage.Zenvato.BusinessLogic.Contact))]
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.FactoryClass, typeof(Sage.Zenvato.Domain.Factories.ContactFactory))]
    public abstract class Contact : BaseDomainEntity
    {
        /// <summary>
        /// Address, PhoneNumbers and LastSavedAt are read-only at this level, while the other
        /// properties are read-write and defined by each subclass.
        /// </summary>
        public abstract Address Address { get; }
        public abstract PhoneNumberList PhoneNumbers { get; }

        public abstract String CompanyName { get; set; }
        public abstract String Email { get; set; }
        public abstract String FirstName { get; set; }
        public abstract String Name { get; set; }
        public abstract String LastName { get; set; }
        public abstract Sage.Zenvato.DataTypes.GenderType Gender { get; set; }
        public abstract System.Guid Guid { get; set; }
        public abstract Boolean IsPrimaryContact { get; set; }
        public abstract String MiddleInitial { get; set; }
        public abstract NameToUseOnFormsType NameToUseOnForms { get; set; }
        public abstract String Notes { get; set; }
        public abstract String Prefix { get; set; }
        public abstract String Suffix { get; set; }
        public abstract String Title { get; set; }
        public abstract DateTime LastSavedAt { get; }

        /// <summary>
        /// Reset to null by DetachFromDataSource.
        /// </summary>
        internal PhoneNumberList m_phoneNumbers;

        internal Contact(CompanyContext owningContext, Sage.Zenvato.BusinessLogic.ZenvatoBusinessObject entity)
            : base(owningContext, entity)
        {
        }

        /// <summary>
        /// MyEntity reads WrappedEntity, while MyContact and MyAddress read
        /// WrappedValidatingComponent. Each is null when that object is not of the cast type.
        /// </summary>
        internal ZenvatoContact MyEntity
        {
            get { return this.WrappedEntity as ZenvatoContact; }
        }

        private ZenvatoContact MyContact
        {
            get { return this.WrappedValidatingComponent as ZenvatoContact; }
        }

        private BLAddress MyAddress
        {
            get { return this.WrappedValidatingComponent as BLAddress; }
        }

        /// <summary>
        /// The vendor is reachable only through an address's parent. It is null when there is no
        /// address or the parent is not a Vendor.
        /// </summary>
        private Sage.Zenvato.BusinessLogic.Vendor MyVendor
        {
            get 
            {
                BLAddress address = MyAddress;
                if (address != null)
                {
                    return address.Parent as Sage.Zenvato.BusinessLogic.Vendor;
                }

                return null;
            }
        }

        //
        // properties

        public string FormsName
        {
            // Chooses CompanyName or Name by NameToUseOnForms; any other enum value gives an empty
            // string.
            get
            {
                switch (NameToUseOnForms)
                {
                    case NameToUseOnFormsType.CompanyName:
                    {
                        return CompanyName;
                    }
                    case NameToUseOnFormsType.ContactName:
                    {
                        return Name;
                    }
                    default:
                    {
                        return string.Empty;
                    }
                }
            }
        }

        /// <summary>
        /// Gives the business-logic type this entity wraps.
        /// </summary>
        public static Type BOEntityType()
        {
            return typeof(ZenvatoContact);
        }

        /// <summary>
        /// The cached phone list is cleared before the base detach runs.
        /// </summary>
        protected override void DetachFromDataSource()
        {
            m_phoneNumbers = null;
            base.DetachFromDataSource();
        }

        /// <summary>
        /// Equality requires the other object to be a Contact and the base comparison to succeed.
        /// Both checks run, and either one failing gives false.
        /// </summary>
        public override bool Equals(object obj)
        {
            bool retVal = true;

            if (!(obj is Contact)) retVal = false;

            if (!base.Equals(obj)) retVal = false;

            return retVal;
        }

        public override int GetHashCode()
        {
            // This reads the PhoneNumbers property, so the subclass's list takes part in the hash.
            return this.PhoneNumbers.GetHashCode() + base.GetHashCode();
        }

        /// <summary>
        /// Only PhoneNumber1, PhoneNumber2 and Fax1 entries are copied, and other types are
        /// ignored. If two entries share a type, the later one in the list wins because it is
        /// written last.
        /// </summary>
        internal override void PreSave()
        {
            Sage.Zenvato.BusinessLogic.Contact bl_contact = MyContact;

            if (bl_contact != null)
            {
                foreach (PhoneNumber phoneNumber in this.PhoneNumbers)
                {
                    switch (phoneNumber.Type)
                    {
                        case PhoneNumberType.PhoneNumber1:
                        {
                            bl_contact.Telephone1 = phoneNumber.Number;
                            break;
                        }
                        case PhoneNumberType.PhoneNumber2:
                        {
                            bl_contact.Telephone2 = phoneNumber.Number;
                            break;
                        }
                        case PhoneNumberType.Fax1:
                        {
                            bl_contact.Fax = phoneNumber.Number;
                            break;
                        }
                    }
                }
            }

            // The same three types are copied again under the vendor's field names, but only when
            // the address's parent is a vendor.
            Sage.Zenvato.BusinessLogic.Vendor bl_vendor = MyVendor;

            if (bl_vendor != null)
            {
                foreach (PhoneNumber phoneNumber in this.PhoneNumbers)
                {
                    switch (phoneNumber.Type)
                    {
                        case PhoneNumberType.PhoneNumber1:
                            {
                                bl_vendor.PhoneNumber = phoneNumber.Number;
                                break;
                            }
                        case PhoneNumberType.PhoneNumber2:
                            {
                                bl_vendor.PhoneNumber2 = phoneNumber.Number;
                                break;
                            }
                        case PhoneNumberType.Fax1:
                            {
                                bl_vendor.FAXNumber = phoneNumber.Number;
                                break;
                            }
                    }
                }
            }

            // The base PreSave runs last, so it sees the phone fields already copied.
            base.PreSave();
        }

        //
        // ---- helper methods ----
        //

        protected virtual void ParseFullName(string name)
        {
            // The parsed parts are trimmed and assigned through the property setters whatever
            // Parse returns.
            Zenvato.Common.StandardNameParser zenvatoNameParser = new Zenvato.Common.StandardNameParser();

            zenvatoNameParser.Parse(name);

            this.Prefix = zenvatoNameParser.Prefix.Trim();
            this.FirstName = zenvatoNameParser.FirstName.Trim();
            this.MiddleInitial = zenvatoNameParser.MiddleInitial.Trim();
            this.LastName = zenvatoNameParser.LastName.Trim();
            this.Suffix = zenvatoNameParser.Suffix.Trim();
        }

        /// <summary>
        /// Parses the full name without setting the property fields.
        /// </summary>
        protected bool CheckAndParseFullName(string name,
            ref string prefix, ref string first, ref string mid, ref string last, ref string suffix)
        {
            // Unlike ParseFullName, the ref arguments are written only when Parse returns true. On
            // false, the caller's values stay as they were and no property is touched.
            Zenvato.Common.StandardNameParser zenvatoNameParser = new Zenvato.Common.StandardNameParser();

            bool retVal = zenvatoNameParser.Parse(name);

            if (retVal)
            {
                prefix = zenvatoNameParser.Prefix.Trim();
                first = zenvatoNameParser.FirstName.Trim();
                mid = zenvatoNameParser.MiddleInitial.Trim();
                last = zenvatoNameParser.LastName.Trim();
                suffix = zenvatoNameParser.Suffix.Trim();
            }

            return retVal;
        }

        internal static string MapContactPropertyPath(string propertyPath)
        {
            string retval = string.Empty;

            BaseDomainEntity.GetPropertyNameFromPropertyPath(propertyPath);
            // Contact maps no property of its own, so the path gets the base entity mapping.
            retval = BaseDomainEntity.MapBaseDomainEntityPropertyPath(propertyPath);

            return retval;
        }

        internal static object TransformContactPropertyValue(string propertyPath, object value)
        {
            object retval = value;

            // The value is passed to the base transform, and its result is returned.
            BaseDomainEntity.GetPropertyNameFromPropertyPath(propertyPath);
            // Contact has no value transforms of its own.
            retval = BaseDomainEntity.TransformBaseDomainEntityPropertyValue(propertyPath, value);

            return retval;
        }

        internal static FilterExpression TranslateContactPropertyFilterExpression(PropertyFilterExpression propExpr, string propertyPath)
        {
            // The filter, sort and existence checks below likewise add nothing to the base entity
            // rules.
            return BaseDomainEntity.TranslateBaseDomainEntityPropertyFilterExpression(propExpr, propertyPath);
        }

        internal static SortExpression TranslateContactSorter(string domainPropertyPath, string bllPropertyPath, bool isAscending)
        {
            return BaseDomainEntity.TranslateBaseDomainEntitySorter(domainPropertyPath, bllPropertyPath, isAscending);
        }

        internal static bool DoesContactPropertyExist(string propertyName)
        {
            return BaseDomainEntity.DoesBaseDomainEntityPropertyExist(propertyName);
        }
    }
}
