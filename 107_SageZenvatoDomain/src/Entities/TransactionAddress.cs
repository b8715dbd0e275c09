using Sage.Zenvato.DataTypes;
using Sage.Zenvato.Domain.Exceptions;
using Sage.Zenvato.Domain.Validations;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using System;
using System.Collections.Generic;

namespace Sage.Zenvato.Domain.Entities
{
    /// <summary>
    /// <para>Definition for the TransactionAddress Entity.</para>
    /// <para>Abstract base class for all transaction operations (quotes, invoices, etc)
    /// that provides a external interface for address object properites.</para>
    /// <para>This is used to handle the various scenarios for how the Ship To Address and
    /// Sold To address can be defined on the various transactions.</para>
    /// <para>Following is a list of possable scenarios and behaviors</para>
    /// <list type="bullet">
    /// <item><description>Customers have multiple contacts setup on the Addresses tab of the Edit Customer window (may only have 1).</description></item>
    /// <item><description>Each contact can have one or many Ship To Addresses setup on the Addresses tab (may only have 1). *contact specific*</description></item>
    /// <item><description>Vendors can have multiple Ship From Addresses setup on the Addresses tab of Edit Vendor (may only have 1). *vendor specific*.</description></item>
    /// <item><description>Only one Ship To address and Sold To Address can be assigned to a transaction along with one Bill From Address.</description></item>
    /// <item><description>Ship To Address defaults to Ship To address chosen on Transaction Defaults under Pay or Sales Journals. Initially default is Primary Contact</description></item>
    /// <item><description>When Select Customer is called (either because there is no default from the TransactionDefaults or It was deleted), the default Ship To should be the primary address/contact of the chosen customer.  This could require getting default transaction settings.</description></item>
    /// <item><description>When Concrete AttachChildAddresses (for example) is called, it should go and get the default Bill From Address based on the new Vendor.  If Vendor is null, primary is assumed. If Vendor does not have a ship from setup, then Default transaction ship from is used.  If not ship from is defined anywhere, then the selected vendors primary address is used (may not pay attention to default transaction defaults if the vendor has no ship from)</description></item>
    /// <item><description>If Ship To Address and Sold To are set to Change To Primary (Which is Ship To = SoldTo), then set the Destination Name = Company Name</description></item>
    /// <item><description>If continue with changes (following condition above) and do Change Primary or Change Secondary and Ship To = SoldTo, copy (overwrite).</description></item>
    /// </list>
    /// </summary>
    public class TransactionAddress : DomainAddress
    {
        /// <summary>
        /// This is the same object that was handed to the base constructor. Every address property
        /// below reads and writes through it, so this class keeps no address values of its own.
        /// </summary>
        private Sage.Zenvato.BusinessLogic.NameAndAddress m_boTransactionAddress;

        /// <summary>
        /// Keys are the names of wrapped-entity properties and values are domain property names.
        /// They are identical today, which is why DoesAddressPropertyExist can search the values.
        /// If a domain name is ever renamed, both that lookup and GetPropertyFromWrappedProperty
        /// have to agree on which side holds the new name.
        /// </summary>
        private static Dictionary<string, string> s_propertyToWrappedPropertyList =
                new Dictionary<string, string>
                    {
                        { "Address1", "Address1" },
                        { "Address2", "Address2" },
                        { "City", "City" },
                        { "State", "State" },
                        { "Zip", "Zip" },
                        { "Country", "Country" },
                    };

        /// <summary>
        /// zenvatoEntity must not be null. Every property getter and setter dereferences it without
        /// a check.
        /// </summary>
        internal TransactionAddress(CompanyContext owningContext, Sage.Zenvato.BusinessLogic.NameAndAddress zenvatoEntity)
            : base(owningContext, zenvatoEntity)
        {
            m_boTransactionAddress = zenvatoEntity;
        }

        /// <summary>
        /// Each field goes through its own setter, so each one that changes raises its own change
        /// notification, up to six in all. A null address throws NullReferenceException here,
        /// before any field is copied.
        /// </summary>
        public void Load(Address address)
        {
            Address1 = address.Address1;
            Address2 = address.Address2;
            City = address.City;
            State = address.State;
            Zip = address.Zip;
            Country = address.Country;
        }

        #region INameAndAddress Implementations

        /// <summary>
        /// Gets and sets the first line of the address.
        /// </summary>
        /// <remarks>
        /// <para>Calling Set on the property with an input identical to the
        /// current value is a no-op.</para>
        /// </remarks>
		/// <tag version="8.0.1">More Info:  PostPropertySet is not required if underlying wrapped domain entity property
		///          will always raise a notification for property changes.  This applies to this and all other wrapped entity properties.</tag>
        public override string Address1
        {
            get
            {
                return m_boTransactionAddress.Address1;
            }
            set
            {
                try
                {
                    // The current value is compared with the new one, either of which may be
                    // null. Assigning a value equal to the current one raises no
                    // notification.
                    if (!String.Equals(m_boTransactionAddress.Address1, value))
                    {
                        m_boTransactionAddress.Address1 = value;
                        // The notification is raised only after the wrapped entity holds the new
                        // value, so handlers that read Address1 see the update.
                        PostPropertySet("Address1", value);
                    }
                }
                catch(Exception ex)
                {
                    // Any failure from the wrapped entity's setter, or from a listener called
                    // during PostPropertySet, reaches the caller as the translated exception, with
                    // this entity passed as its source.
                    throw ExceptionTranslator.TranslateDomainException(this, ex);
                }
            }
        }

        /// <summary>
        /// Gets and sets the second line of the address.
        /// </summary>
        /// <remarks>
        /// <para>Calling Set on the property with an input identical to the
        /// current value is a no-op.</para>
        /// </remarks>
        /// <tag version="8.0.1">More Info:  PostPropertySet is not required if underlying wrapped domain entity property
        ///          will always raise a notification for property changes.  This applies to this and all other wrapped entity properties.</tag>
        public override string Address2
        {
            get
            {
                return m_boTransactionAddress.Address2;
            }
            set
            {
                try
                {
                    if (!String.Equals(m_boTransactionAddress.Address2, value))
                    {
                        m_boTransactionAddress.Address2 = value;
                        PostPropertySet("Address2", value);
                    }
                }
                catch (Exception ex)
                {
                    throw ExceptionTranslator.TranslateDomainException(this, ex);
                }
            }
        }

        /// <summary>
        /// Gets and sets the city of the address.
        /// </summary>
        /// <remarks>
        /// <para>Calling Set on the property with an input identical to the
        /// current value is a no-op.</para>
        /// </remarks>
        /// <tag version="8.0.1">More Info:  PostPropertySet is not required if underlying wrapped domain entity property
        ///          will always raise a notification for property changes.  This applies to this and all other wrapped entity properties.</tag>
        public override string City
        {
            get
            {
                return m_boTransactionAddress.City;
            }
            set
            {
                try
                {
                    if (!String.Equals(m_boTransactionAddress.City, value))
                    {
                        m_boTransactionAddress.City = value;
                        PostPropertySet("City", value);
                    }
                }
                catch (Exception ex)
                {
                    throw ExceptionTranslator.TranslateDomainException(this, ex);
                }
            }
        }

        /// <summary>
        /// Gets and sets the state (or other province, or other region) of the address
        /// </summary>
        /// <remarks>
        /// <para>Calling Set on the property with an input identical to the
        /// current value is a no-op.</para>
        /// </remarks>
        /// <tag version="8.0.1">More Info:  PostPropertySet is not required if underlying wrapped domain entity property
        ///          will always raise a notification for property changes.  This applies to this and all other wrapped entity properties.</tag>
        public override string State
        {
            get
            {
                return m_boTransactionAddress.State;
            }
            set
            {
                try
                {
                    if (!String.Equals(m_boTransactionAddress.State, value))
                    {
                        m_boTransactionAddress.State = value;
                        PostPropertySet("State", value);
                    }
                }
                catch (Exception ex)
                {
                    throw ExceptionTranslator.TranslateDomainException(this, ex);
                }
            }
        }

        /// <summary>
        /// Gets and sets the zip code (or postal code) of the address.
        /// </summary>
        /// <remarks>
        /// <para>Calling Set on the property with an input identical to the
        /// current value is a no-op.</para>
        /// </remarks>
        /// <tag version="8.0.1">More Info:  PostPropertySet is not required if underlying wrapped domain entity property
        ///          will always raise a notification for property changes.  This applies to this and all other wrapped entity properties.</tag>
        public override string Zip
        {
            get
            {
                return m_boTransactionAddress.Zip;
            }
            set
            {
                try
                {
                    if (!String.Equals(m_boTransactionAddress.Zip, value))
                    {
                        m_boTransactionAddress.Zip = value;
                        PostPropertySet("Zip", value);
                    }
                }
                catch (Exception ex)
                {
                    throw ExceptionTranslator.TranslateDomainException(this, ex);
                }
            }
        }

        /// <summary>
        /// Gets and sets the name of the country for the address
        /// </summary>
        /// <remarks>
        /// <para>Calling Set on the property with an input identical to the
        /// current value is a no-op.</para>
        /// </remarks>
        /// <tag version="8.0.1">More Info:  PostPropertySet is not required if underlying wrapped domain entity property
        ///          will always raise a notification for property changes.  This applies to this and all other wrapped entity properties.</tag>
        public override string Country
        {
            get
            {
                return m_boTransactionAddress.Country;
            }
            set
            {
                try
                {
                    if (!String.Equals(m_boTransactionAddress.Country, value))
                    {
                        m_boTransactionAddress.Country = value;
                        PostPropertySet("Country", value);
                    }
                }
                catch (Exception ex)
                {
                    throw ExceptionTranslator.TranslateDomainException(this, ex);
                }
            }
        }

        /// <summary>
        /// Transaction addresses have no tax code of their own. The getter always returns an empty
        /// string and any assigned value is discarded without raising a notification.
        /// </summary>
        public override string SalesTaxCode
        {
            get { return String.Empty; }
            set { }
        }

        #endregion

        #region MapPropertyPath

        /// <summary>
        /// Converts an external domain property path into the corresponding internal wrapped entity property path for the value object.
        /// </summary>
        /// <param name="propertyPath">A property path for the domain transaction address.  This can be just the property name or it
        /// can even be a delimited collection of property names that indicates a depth of where the property being referenced lies.</param>
        /// <returns>The mapped property path for the wrapped entity.</returns>
        internal static string MapAddressPropertyPath(string propertyPath)
        {
            string mappedPropertyPath = String.Empty;

            // Only the last name in a delimited path is matched here. For a nested path such as
            // one ending in "City", the result is just "City", not the full path.
            switch (GetPropertyNameFromPropertyPath(propertyPath))
            {
                case "Address1":
                    mappedPropertyPath = "Address1";
                    break;
                case "Address2":
                    mappedPropertyPath = "Address2";
                    break;
                case "City":
                    mappedPropertyPath = "City";
                    break;
                case "State":
                    mappedPropertyPath = "State";
                    break;
                case "Zip":
                    mappedPropertyPath = "Zip";
                    break;
                case "Country":
                    mappedPropertyPath = "Country";
                    break;
                // Names this class does not know are resolved by DomainAddress using the original
                // full path, not just its last segment.
                default:
                    // If not in this component, then check the base
                    mappedPropertyPath = DomainAddress.MapDomainAddressPropertyPath(propertyPath);
                    break;
            }

            return mappedPropertyPath;
        }
        #endregion

        /// <summary>
        /// Transforms the value of a property on the transaction address value object from the format of the domain (external) transaction address
        /// to the format of the wrapped entity's transaction address.
        /// </summary>
        /// <param name="propertyPath">A property path, directly to a property on this transaction address (not multi-level, is just the property name).</param>
        /// <param name="value">The domain (external) value to transform into the correct format for the wrapped entity to use.</param>
        /// <returns>The transformed value of the property on the wrapped entity's transaction address.</returns>
        internal static object TransformAddressPropertyValue(string propertyPath, object value)
        {
            GetPropertyNameFromPropertyPath(propertyPath);

            return TransformBaseDomainEntityPropertyValue(propertyPath, value);
        }

        #region GetPropertyFromWrappedProperty

        /// <summary>
        /// Given a property on the wrapped entity, will find the same property in the external set of domain
        /// properties.  This external domain property will be used as a property path from the domain context to follow from the collection
        /// of domain entities in the transaction to the specific entity that contains the property.
        /// </summary>
        /// <param name="wrappedPropertyName">A single property (NOT a property path) of the wrapped entity to find its external
        /// mapping from.</param>
        /// <returns>The external property path from the domain context to follow to arrive at the appropriate
        /// entity so that the owning entity can route property set notifications to it.
        /// </returns>
        internal override string GetPropertyFromWrappedProperty(string wrappedPropertyName)
        {
            string domainProperty = String.Empty;

            // TryGetValue sets domainProperty to null when the name is not found. The base class
            // lookup then supplies the result, and that result can itself be null.
            if (!s_propertyToWrappedPropertyList.TryGetValue(wrappedPropertyName, out domainProperty))
            {
                // If not in this component, then check the base
                domainProperty = base.GetPropertyFromWrappedProperty(wrappedPropertyName);
            }

            return domainProperty;
        }

        #endregion

        #region DoesAddressPropertyExist

        /// <summary>
        /// Does a give Address Property exist in this component.
        /// </summary>
        /// <param name="propertyName">The property name of interest</param>
        /// <returns>True if exists; otherwise, false</returns>
        internal static bool DoesAddressPropertyExist(string propertyName)
        {
            // Because each key equals its value, this search returns the same answer as a key
            // lookup. It does not consult DomainAddress, so base address properties report false.
            return s_propertyToWrappedPropertyList.ContainsValue(propertyName);
        }

        #endregion
    }
}
