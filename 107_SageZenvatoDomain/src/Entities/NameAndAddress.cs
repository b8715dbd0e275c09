using System.Collections.Generic;
using Sage.Zenvato.Domain.Exceptions;
using Sage.Zenvato.Domain.Factories;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;

namespace Sage.Zenvato.Domain.Entities
{  
    /// <summary>
    /// Name and Address class</summary>
    public class NameAndAddress : ValidatingComponent
    {
        #region Initialization and Wrapping
        /// <summary>
        /// Initialize an instance.</summary>
        /// <param name="owningContext">context in which the component resides.</param>
        /// <param name="zenvatoEntity">encapsulated ZenvatoBLL NameAndAddress instance</param>
        internal NameAndAddress(CompanyContext owningContext, Sage.Zenvato.BusinessLogic.NameAndAddress zenvatoEntity)
                : base(zenvatoEntity)
        {
            // Context has to be set before the line that builds the address, which reaches its
            // factories through Context.
            this.Context = owningContext;
            this.WrappedEntity = zenvatoEntity;
            // The address wrapper is made once, over the same data-types object, and Address
            // returns that same instance each time.
            m_address = this.Context.Factories.TransactionAddressFactory.Create(zenvatoEntity);
        }

        /// <summary>
        /// The context in which this domain entity resides.  May be null only if an entity 
        /// is not attached to anything</summary>
        protected CompanyContext Context
        {
            get { return m_owningContext; }
            private set { m_owningContext = value; }
        }

        #endregion Initialization and Wrapping

        /// <summary>
        /// Name of the Address</summary>
        public string Name
        {
            get { return this.WrappedEntity.Name; }
            set
            {
                try
                {
                    // Name changes are written only when different; unlike the transaction
                    // setters, no property-set notification is raised here.
                    if (!string.Equals(this.Name, value))
                    {
                        this.WrappedEntity.Name = value;
                    }
                }
                catch (System.Exception exc)
                {
                    throw ExceptionTranslator.TranslateDomainException(this, exc);
                }
            }
        }

        /// <summary>
        /// The Transaction Address</summary>
        public TransactionAddress Address
        {
            get { return m_address; }
        }

        /// <summary>
        /// Gets or sets the wrapped entity.</summary>
        protected Sage.Zenvato.BusinessLogic.NameAndAddress WrappedEntity { get; set; }

        internal Sage.Zenvato.BusinessLogic.NameAndAddress MyEntity
        {
            get { return this.WrappedEntity; }
        }

        /// <summary>
        /// Translates the wrapped property names from the other layers (ZenvatoDataTypes and Zenvato BLL)
        /// to Zenvato's standardized property names in the domain layer.</summary>
        /// <param name="wrappedPropertyName">being the transaction DLL's transaction entity's property path</param>
        /// <returns>The domain layer's standardized property name</returns>
        internal override string GetPropertyFromWrappedProperty(string wrappedPropertyName)
        {
            string mappedPropertyPath = string.Empty;

            if (!s_propertyToWrappedPropertyList.TryGetValue(wrappedPropertyName, out mappedPropertyPath))
            {
                // If not found, try to find it in the component
                mappedPropertyPath = base.GetPropertyFromWrappedProperty(wrappedPropertyName);
            }

            // Lookup order: own name map, then the base component, then the address component,
            // with the last step taken only when nothing was found so far.
            if (string.IsNullOrEmpty(mappedPropertyPath) && this.Address != null)
            {
                // If not found, try to find it in the address component
                mappedPropertyPath = Address.GetPropertyFromWrappedProperty(wrappedPropertyName);
            }

            return mappedPropertyPath;
        }

        /// <summary>
        /// Check for the existence of zenvato name and address property names.</summary>
        /// <param name="propertyName">the name of the property being searched for</param>
        /// <returns>true is the property is found, false otherwise</returns>
        internal static bool DoesAddressPropertyExist(string propertyName)
        {
            // Compares domain names, the dictionary values, and ignores names that only the nested
            // address defines.
            return (s_propertyToWrappedPropertyList.ContainsValue(propertyName));
        }
        /// <summary>name mapping</summary>
        private static Dictionary<string, string> s_propertyToWrappedPropertyList = new Dictionary<string, string>()
        {
            {"Name", "Name"},
            {"Address", "Address"},
        };

        private TransactionAddress m_address;
        private CompanyContext m_owningContext = null;
    }
}
