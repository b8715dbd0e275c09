/*
 * Wraps a business-logic employee record as a domain entity. Simple properties read and write the
 * wrapped record's fields, and a change is reported through PostPropertySet only when the value
 * actually differs. Phone numbers are copied lazily into a cached list, which DetachFromDataSource
 * drops. The static helpers turn domain property paths, filter values, filters and sort requests
 * into their wrapped-entity forms and pass any name they don't recognise to BaseDomainEntity. The
 * dictionary at the end maps wrapped field names to domain names for the reverse lookup and the
 * existence check.
 */
using System;
using System.Collections.Generic;

using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

using Sage.Zenvato.DataTypes;
using Sage.Zenvato.Domain.Factories;
using Sage.Zenvato.Domain.Exceptions;

namespace Sage.Zenvato.Domain.Entities
{
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.FactoryClass, typeof(Sage.Zenvato.Domain.Factories.EmployeeFactory))]
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.WrappedClass, typeof(Sage.Zenvato.BusinessLogic.Employee))]
    public class Employee : BaseDomainEntity
    {
        /// <summary>
        /// Internal, so instances are only created inside this assembly; the context and wrapped
        /// record are handed straight to the base entity.
        /// </summary>
        internal Employee(CompanyContext owningContext, Sage.Zenvato.BusinessLogic.Employee zenvatoEntity) : base(owningContext, zenvatoEntity)
        {
        }

        /// <remarks>
        /// This method will never return <b>null</b>, but its <see cref="Sage.Sage.DALRONO.RALNONO.Framework.BusinessLogic.EntityReference.IsEmpty">IsEmpty</see> 
        /// property will return <b>true</b> if the <see cref="Sage.Sage.DALRONO.RALNONO.Framework.BusinessLogic.EntityReference.Key">Key</see>
        /// property is a dirty instance of the related entity type being referenced.
        ///    <para>
        ///        This method will return an instance of type <see cref="Sage.Sage.DALRONO.RALNONO.Framework.BusinessLogic.EntityReference">EntityReference</see>.
        ///    </para>
        /// </remarks>
        public EntityReference<Employee> Key
        {
            // The `as` cast yields null rather than throwing if the base key is not an
            // EntityReference<Employee>.
            get { return KeyAsBaseType as EntityReference<Employee>; }
        }
        /// <summary>
        /// Builds the key from the wrapped record's own keys, as an
        /// EntityReference&lt;Employee&gt;, which is the type the Key getter casts back to.
        /// </summary>
        protected override EntityReference GenerateKeyFromWrappedEntity()
        {
            return EntityReference.Create<Employee>(this.WrappedEntity.GetKeys());
        }

        internal Sage.Zenvato.BusinessLogic.Employee MyEntity
        {
            // A hard cast: if the wrapped entity is some other business-logic type, this throws
            // InvalidCastException instead of returning null.
            get { return (Zenvato.BusinessLogic.Employee)WrappedEntity; }
        }

        public string Email
        {
            get { return MyEntity.Email; }
            set
            {
                // Setter pattern shared by every simple property here: write to the wrapped record
                // and call PostPropertySet only when the new value differs, so assigning the same
                // value, or null over null, does nothing. Any exception from either step is
                // replaced by ExceptionTranslator's domain exception.
                try
                {
                    // Unbound fields don't have getters that will recurse here.
                    if (this.Email != value)
                    {
                        MyEntity.Email = value;
                        PostPropertySet("Email", value );
                    }
                }
                catch (Exception e)
                {
                    // The translated exception is thrown in place of the original, so callers see
                    // a domain-level exception type.
                    throw ExceptionTranslator.TranslateDomainException(this, e);
                }
            }
        }

        public string ID
        {
            // String comparison by value, so an equal ID held in a different string object is not
            // treated as a change.
            get { return MyEntity.ID; }
            set
            {
                try
                {
                    // Unbound fields don't have getters that will recurse here.
                    if (this.ID != value)
                    {
                        MyEntity.ID = value;
                        PostPropertySet("ID", value );
                    }
                }
                catch (Exception e)
                {
                    throw ExceptionTranslator.TranslateDomainException(this, e);
                }
            }
        }

        public bool IsInactive
        {
            get { return MyEntity.Inactive; }
            set
            {
                try
                {
                    // Unbound fields don't have getters that will recurse here.
                    if (this.IsInactive != value)
                    {
                        // The domain name IsInactive is stored in the wrapped field Inactive;
                        // PostPropertySet gets the domain name.
                        MyEntity.Inactive = value;
                        PostPropertySet("IsInactive", value );
                    }
                }
                catch (Exception e)
                {
                    throw ExceptionTranslator.TranslateDomainException(this, e);
                }
            }
        }

        public bool IsSalesRepresentative
        {
            get { return MyEntity.IsSalesRep; }
            set
            {
                try
                {
                    // Unbound fields don't have getters that will recurse here.
                    if (this.IsSalesRepresentative != value)
                    {
                        // Stored in the wrapped field IsSalesRep.
                        MyEntity.IsSalesRep = value;
                        PostPropertySet("IsSalesRepresentative", value );
                    }
                }
                catch (Exception e)
                {
                    throw ExceptionTranslator.TranslateDomainException(this, e);
                }
            }
        }

        public string Name
        {
            get { return MyEntity.EmployeeName; }
            set
            {
                try
                {
                    // Unbound fields don't have getters that will recurse here.
                    if (this.Name != value)
                    {
                        // Stored in the wrapped field EmployeeName.
                        MyEntity.EmployeeName = value;
                        PostPropertySet("Name", value );
                    }
                }
                catch (Exception e)
                {
                    throw ExceptionTranslator.TranslateDomainException(this, e);
                }
            }
        }
        protected override void DetachFromDataSource()
        {
            // Cleared before the base detach so the next PhoneNumbers read rebuilds the list from
            // whatever the wrapped record then holds.
            m_phoneNumbers = null;
            base.DetachFromDataSource();
        }
        /// <summary>
        /// Maps a domain property name to the wrapped record's field name. For example,
        /// "IsSalesRepresentative" gives "IsSalesRep". The result is the literal for the case, not
        /// a rewritten copy of the whole path.
        /// </summary>
        internal static string MapEmployeePropertyPath(string propertyPath)
        {
            string newPath = String.Empty;
            switch (BaseDomainEntity.GetPropertyNameFromPropertyPath(propertyPath))
            {
                case "Key":
                    // The domain Key is stored in the wrapped field "Guid".
                    newPath = "Guid";
                    break;
                case "Email":
                    newPath = "Email";
                    break;
                case "ID":
                    newPath = "ID";
                    break;
                case "IsInactive":
                    newPath = "Inactive";
                    break;
                case "IsSalesRepresentative":
                    newPath = "IsSalesRep";
                    break;
                case "Name":
                    newPath = "EmployeeName";
                    break;
                default:
                    // Names not handled here, including PhoneNumbers, fall through to the base
                    // entity's mapping.
                    newPath = BaseDomainEntity.MapBaseDomainEntityPropertyPath(propertyPath);
                    break;
            }
            return newPath;
        }
        /// <summary>
        /// Converts a filter value into the form the wrapped field holds. Only Key is converted
        /// here; every other property is handed to the base transform.
        /// </summary>
        internal static object TransformEmployeePropertyValue(string propertyPath, object value)
        {
            object o = value;
            if(BaseDomainEntity.GetPropertyNameFromPropertyPath(propertyPath) == "Key")
            {
                // Any other value, null included, fails this test and throws, because Key filters
                // must use an EntityReference<Employee>.
                if(value is EntityReference<Employee>)
                {
                    KeyInfo<Guid> subkey = ((EntityReference<Employee>)value).GetKey<KeyInfo<Guid>>();
                    // If the reference has no Guid key, the reference object itself is passed on
                    // unchanged.
                    if(null != subkey)
                    {
                        o = subkey.Key;
                    }
                }
                else
                {
                    throw new ArgumentException(string.Format("Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", propertyPath));
                }
            }
            else
            {
                o = BaseDomainEntity.TransformBaseDomainEntityPropertyValue(propertyPath, value);
            }
            return o;
            
        }
        /// <summary>
        /// Every property handled here keeps its filter expression as given; only unknown names are
        /// translated by the base entity.
        /// </summary>
        internal static FilterExpression TranslateEmployeePropertyFilterExpression(PropertyFilterExpression propExpr, string propertyPath)
        {
			FilterExpression expr = null;
            switch(BaseDomainEntity.GetPropertyNameFromPropertyPath(propertyPath))
            {
                case "Key":
                    expr = propExpr;
                    break;
				case "Email":
				case "ID":
				case "IsInactive":
				case "IsSalesRepresentative":
				case "Name":
					expr = propExpr;
					break;
                default:
                    expr = BaseDomainEntity.TranslateBaseDomainEntityPropertyFilterExpression(propExpr, propertyPath);
                    break;
            }
            return expr;
        }
        /// <summary>
        /// The domain path only selects the case; the sort itself always uses bllPropertyPath,
        /// ascending or descending as requested.
        /// </summary>
        internal static SortExpression TranslateEmployeeSorter(string domainPropertyPath, string bllPropertyPath, bool isAscending)
        {
            SortExpression selector = null;
            switch(BaseDomainEntity.GetPropertyNameFromPropertyPath(domainPropertyPath))
            {
                case "Key":
                    if(isAscending)
                    {
                        selector = SortExpression.OrderByAscending(bllPropertyPath);
                    }
                    else
                    {
                        selector = SortExpression.OrderByDescending(bllPropertyPath);
                    }
                    break;
				case "Email":
				case "ID":
				case "IsInactive":
				case "IsSalesRepresentative":
				case "Name":
					if(isAscending)
					{
						selector = SortExpression.OrderByAscending(bllPropertyPath);
					}
					else
					{
						selector = SortExpression.OrderByDescending(bllPropertyPath);
					}
					break;
                default:
                    selector = BaseDomainEntity.TranslateBaseDomainEntitySorter(domainPropertyPath, bllPropertyPath, isAscending);
                    break;
            }
            return selector;
        }
        /// <summary>
        /// Reverse lookup from a wrapped field name to the domain name. For example, "EmployeeName"
        /// gives "Name"; a miss asks the base entity.
        /// </summary>
        internal override String GetPropertyFromWrappedProperty(string wrappedPropertyName)
        {
            string wrappedValue = string.Empty;
            if(!Employee.s_propertyToWrappedPropertyList.TryGetValue(wrappedPropertyName, out wrappedValue))
            {
				wrappedValue = base.GetPropertyFromWrappedProperty(wrappedPropertyName);
            }
			return wrappedValue;
        }
        /// <summary>
        /// Checks the dictionary's values, which are domain names, so "Name" is found but
        /// "EmployeeName" is not.
        /// </summary>
        internal static new bool DoesEmployeePropertyExist(string propertyName)
		{
            return (Employee.s_propertyToWrappedPropertyList.ContainsValue(propertyName)
                    || BaseDomainEntity.DoesBaseDomainEntityPropertyExist(propertyName));
		}
        /// <summary>
        /// Keys are wrapped field names and values are domain names. The PhoneNumbers entry lets
        /// DoesEmployeePropertyExist report it, although MapEmployeePropertyPath has no case for
        /// it.
        /// </summary>
        static Dictionary<String, String> s_propertyToWrappedPropertyList = new Dictionary<String,String>
															  {
																  {"Email", "Email"},
																  {"ID", "ID"},
																  {"Inactive", "IsInactive"},
																  {"IsSalesRep", "IsSalesRepresentative"},
																  {"EmployeeName", "Name"},
																  {"NOMAPPING_PhoneNumbers", "PhoneNumbers"}
															  };
        public PhoneNumberList PhoneNumbers
        {
            get {
                // Built on first read from the three wrapped phone fields, in the order
                // PhoneNumber1, PhoneNumber2, Mobile1. After that the cached list is returned, so
                // later changes to those fields are not seen until DetachFromDataSource clears it.
                if(m_phoneNumbers == null)
                {
                    m_phoneNumbers = new PhoneNumberList(this.Context);
                    m_phoneNumbers.Add(new PhoneNumber(PhoneNumberType.PhoneNumber1, MyEntity.PhoneNumber));
                    m_phoneNumbers.Add(new PhoneNumber(PhoneNumberType.PhoneNumber2, MyEntity.PhoneWork));
                    m_phoneNumbers.Add(new PhoneNumber(PhoneNumberType.Mobile1, MyEntity.PhoneMobile));
                }
                return m_phoneNumbers;
            }
        }
        /// <summary>
        /// Null until the first PhoneNumbers read and again after detach.
        /// </summary>
        private PhoneNumberList m_phoneNumbers;
    }
}
